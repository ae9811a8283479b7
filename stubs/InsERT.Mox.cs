// Stand-in for the ERP SDK's business-object layer (InsERT.Mox.*), which can't be had here:
// a plain in-memory version written from the importer's calls. A business object wraps one
// entity (Dane); Zapisz() checks it against the rules of its kind and stores it in the company
// database held by the Uchwyt, or returns false and leaves the entity in InvalidData with the
// reasons in Errors and MemberErrors. Edits act on the entity itself; nothing is rolled back.
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Mox.BusinessObjects;

namespace InsERT.Mox.BusinessObjects
{
    public interface IBusinessObject
    {
        IEnumerable<Encja> InvalidData { get; }
    }

    public class UnitOfWork
    {
        public List<object> Participants { get; } = new List<object>();
    }

    /// <summary>An entity that a business object saves: its Id is given on the first save.</summary>
    public abstract class Encja
    {
        public int Id { get; internal set; }
        public List<string> Errors { get; } = new List<string>();
        internal readonly List<KeyValuePair<string, string>> BledyPol = new List<KeyValuePair<string, string>>();
        /// <summary>Each group's Key is the message, its elements the names of the members at fault.</summary>
        public ILookup<string, string> MemberErrors => BledyPol.ToLookup(b => b.Key, b => b.Value);
    }

    /// <summary>A read-only view of the saved entities of one kind.</summary>
    public class ZbiorDanych<T>
    {
        readonly List<T> lista;

        internal ZbiorDanych(List<T> lista)
        {
            this.lista = lista;
        }

        public IEnumerable<T> Wszystkie()
        {
            return lista.ToArray();
        }
    }
}

namespace InsERT.Mox.ObiektyBiznesowe
{
    public interface IObiektBiznesowy : IBusinessObject, IDisposable
    {
        UnitOfWork UnitOfWork { get; }
        bool Zapisz();
    }

    public abstract class ObiektBiznesowy<T> : IObiektBiznesowy where T : Encja
    {
        protected ObiektBiznesowy(T dane)
        {
            Dane = dane;
            UnitOfWork.Participants.Add(this);
        }

        public T Dane { get; }
        public UnitOfWork UnitOfWork { get; } = new UnitOfWork();

        public IEnumerable<Encja> InvalidData
        {
            get { return Dane.Errors.Count + Dane.BledyPol.Count > 0 ? new Encja[] { Dane } : new Encja[0]; }
        }

        public bool Zapisz()
        {
            Dane.Errors.Clear();
            Dane.BledyPol.Clear();
            Sprawdz();
            if (InvalidData.Any())
                return false;
            Zachowaj();
            return true;
        }

        protected void BladPola(string komunikat, string pole)
        {
            Dane.BledyPol.Add(new KeyValuePair<string, string>(komunikat, pole));
        }

        /// <summary>Adds an error for each rule that the entity breaks.</summary>
        protected abstract void Sprawdz();
        protected abstract void Zachowaj();

        public void Dispose()
        {
        }
    }
}

namespace InsERT.Mox.Product
{
    public enum ProductId
    {
        Subiekt
    }
}
