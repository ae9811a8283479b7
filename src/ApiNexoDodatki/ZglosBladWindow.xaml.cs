/*
 * Dialog for reporting an error. The send handler passes the typed message, the chosen category,
 * the optional e-mail and phone, the stored NIP and the program's Wersja and Symbol to
 * ApiZenrilor.WyslijSugestie, with the fixed type "Błąd". The window closes only when that call
 * returns true. A false result or an exception shows a warning and leaves the window open with the
 * text kept, so the user can try again.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ApiNexoDodatki
{
    /// <summary>
    /// Logika interakcji dla klasy ZglosBladWindow.xaml
    /// </summary>
    public partial class ZglosBladWindow : Window
    {
        string nip ;
        DaneProgramu daneProgramu;
        /// <summary>
        /// kategoria is looked up with FindName in the combo box's name scope, and a matching
        /// element becomes the selected item. A null or empty kategoria, an unknown name or any
        /// exception during the lookup leaves the selection as it was.
        /// </summary>
        public ZglosBladWindow(string nip, DaneProgramu daneProgramu, string kategoria = "")
        {
            InitializeComponent();          
            this.nip = nip;
            this.daneProgramu = daneProgramu;
            if (kategoria != null && kategoria != "")
            {
                try
                {
                    object o = comboBoxKategoria.FindName(kategoria);
                    if (o != null)
                    {
                        comboBoxKategoria.SelectedItem = o;
                    }
                }
                catch { }
            }
        }
        private void buttonAnuluj_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void buttonWyslij_Click(object sender, RoutedEventArgs e)
        {
            // NIP jest unikalnym identyfikatorem w systemie, wysłany w przypadku wysyłania maila przez program
            // Dane pobierane w oknie XAML (kategoria sugestii, treść i e-mail)
            if (textBoxWiadomosc.Text != "")
            {
                // Any exception while reading the selected category or while sending is caught
                // below and shown with its message.
                try
                {
                    if (ApiZenrilor.WyslijSugestie(textBoxWiadomosc.Text, daneProgramu.Wersja, daneProgramu.Symbol, (comboBoxKategoria.SelectedValue as ComboBoxItem).Content.ToString(), nip, textBoxEmail.Text, textBoxTelefon.Text, "Błąd"))
                    {
                        MessageBox.Show("Wygląda na to, że wiadomość została wysłana poprawnie.\n\nDziękujemy za zgłoszenie!", "Wysłano", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("Niestety nie udało się wysłać zgłoszenia :(\n\nSpróbuj ponownie, a jeżeli nadal będzie pojawiał się błąd, to prosimy o wysłanie bezpośrednio na nasz adres mailowy: info@wsparcie.example.", "Nie wysłano", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Wystąpił błąd przy wysyłaniu:\n"+ex.Message+"\n\nSpróbuj ponownie, a jeżeli nadal będzie pojawiał się błąd, to prosimy o wysłanie bezpośrednio na nasz adres mailowy: info@wsparcie.example.", "Nie wysłano", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                // Reached only for an exactly empty message; text made only of spaces still goes
                // to the send call.
                MessageBox.Show("Chyba zapomniałeś wpisać treść :)", "Nie wysłano", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
