/*
 * Represents one schema row for data binding: a selected field and the list of fields to choose
 * from. Both setters raise PropertyChanged only when the new value differs from the stored one, so
 * assigning the same value again notifies nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Nexo_Importer
{
    public class SchematRow : INotifyPropertyChanged
    {
        private string _WybranePole;
        public string WybranePole
        {
            get
            {
                return _WybranePole;
            }

            set
            {
                if (_WybranePole != value)
                {
                    _WybranePole = value;
                    FirePropertyChanged("WybranePole");
                }
            }
        }

        private List<string> _ListaPolTw;
        public List<string> ListaPolTw
        {
            get
            {
                return _ListaPolTw;
            }

            set
            {
                // This is a reference comparison. Assigning a different list instance raises the
                // event, but adding to or removing from the current list does not.
                if (_ListaPolTw != value)
                {
                    _ListaPolTw = value;
                    FirePropertyChanged("ListaPolTw");
                }
            }
        }

        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so subscribed handlers stay
        /// out of any serialized form.
        /// </summary>
        [field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;
        private void FirePropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
