// Stand-in for the ERP SDK's managers (InsERT.Moria.*), which can't be had here: the ones that
// Uchwyt.PodajObiektTypu<T>() hands out, all over the one in-memory BazaFirmy of that Uchwyt.
// Rules checked on save: a settlement needs a counterparty and an amount above zero; a
// counterparty needs NazwaSkrocona; a bank operation needs an account and an amount above zero.
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.Firma;
using InsERT.Moria.ModelDanych;
using InsERT.Mox.BusinessObjects;
using InsERT.Mox.ObiektyBiznesowe;

namespace InsERT.Moria.Klienci
{
    public interface IPodmiot : IObiektBiznesowy
    {
        Podmiot Dane { get; }
        void DodajAdres();
    }

    public interface IPodmioty
    {
        DanePodmiotow Dane { get; }
        IPodmiot ZnajdzMojaFirme();
        /// <summary>Opens a saved counterparty for editing.</summary>
        IPodmiot Znajdz(Podmiot podmiot);
        /// <summary>A new active company, with no address until DodajAdres().</summary>
        IPodmiot UtworzFirme();
    }

    public class DanePodmiotow : ZbiorDanych<Podmiot>
    {
        internal DanePodmiotow(List<Podmiot> lista) : base(lista)
        {
        }

        public IEnumerable<Podmiot> WszystkieFirmy()
        {
            return Wszystkie().Where(p => p.Firma != null);
        }
    }

    public interface IRodzajeKontaktu
    {
        RodzajeKontaktuDomyslne DaneDomyslne { get; }
    }

    public class RodzajeKontaktuDomyslne
    {
        public RodzajKontaktu Email { get; set; }
        public RodzajKontaktu Telefon { get; set; }
    }

    public interface IPanstwa
    {
        ZbiorDanych<Panstwo> Dane { get; }
    }

    class ObiektPodmiotu : ObiektBiznesowy<Podmiot>, IPodmiot
    {
        readonly BazaFirmy baza;

        internal ObiektPodmiotu(BazaFirmy baza, Podmiot dane) : base(dane)
        {
            this.baza = baza;
        }

        public void DodajAdres()
        {
            Dane.AdresPodstawowy = new Adres();
        }

        protected override void Sprawdz()
        {
            if (string.IsNullOrWhiteSpace(Dane.NazwaSkrocona))
                BladPola("Pole jest wymagane.", "NazwaSkrocona");
        }

        protected override void Zachowaj()
        {
            baza.Zachowaj(baza.Podmioty, Dane);
        }
    }

    class Podmioty : IPodmioty
    {
        readonly BazaFirmy baza;

        internal Podmioty(BazaFirmy baza)
        {
            this.baza = baza;
            Dane = new DanePodmiotow(baza.Podmioty);
        }

        public DanePodmiotow Dane { get; }

        public IPodmiot ZnajdzMojaFirme()
        {
            return Znajdz(baza.Podmioty.First(p => p.Firma is MojaFirma));
        }

        public IPodmiot Znajdz(Podmiot podmiot)
        {
            return new ObiektPodmiotu(baza, podmiot);
        }

        public IPodmiot UtworzFirme()
        {
            return new ObiektPodmiotu(baza, new Podmiot { Firma = new FirmaPodmiotu() });
        }
    }

    class RodzajeKontaktu : IRodzajeKontaktu
    {
        internal RodzajeKontaktu(BazaFirmy baza)
        {
            DaneDomyslne = baza.RodzajeKontaktu;
        }

        public RodzajeKontaktuDomyslne DaneDomyslne { get; }
    }

    class Panstwa : IPanstwa
    {
        internal Panstwa(BazaFirmy baza)
        {
            Dane = new ZbiorDanych<Panstwo>(baza.Panstwa);
        }

        public ZbiorDanych<Panstwo> Dane { get; }
    }
}

namespace InsERT.Moria.Rozrachunki
{
    public interface IRozrachunek : IObiektBiznesowy
    {
        Rozrachunek Dane { get; }
    }

    public interface IRozrachunki
    {
        ZbiorDanych<Rozrachunek> Dane { get; }
        /// <summary>A Należność in PLN with one position.</summary>
        IRozrachunek Utworz();
    }

    public interface IPodtypyRozrachunkow
    {
        PodtypyRozrachunkowDomyslne DaneDomyslne { get; }
    }

    public class PodtypyRozrachunkowDomyslne
    {
        public PodtypRozrachunku Naleznosc { get; set; }
        public PodtypRozrachunku Zobowiazanie { get; set; }
        public PodtypRozrachunku SplataNaleznosci { get; set; }
        public PodtypRozrachunku SplataZobowiazania { get; set; }
        public PodtypRozrachunku KorektaZmniejszajacaZobowiazanie { get; set; }
        public PodtypRozrachunku NaleznoscZOdsetekIKar { get; set; }
        public PodtypRozrachunku KorektaZmniejszajacaNaleznosc { get; set; }
        public PodtypRozrachunku ZobowiazanieZOdsetekIKar { get; set; }
    }

    class ObiektRozrachunku : ObiektBiznesowy<Rozrachunek>, IRozrachunek
    {
        readonly BazaFirmy baza;

        internal ObiektRozrachunku(BazaFirmy baza, Rozrachunek dane) : base(dane)
        {
            this.baza = baza;
        }

        protected override void Sprawdz()
        {
            if (Dane.Podmiot == null)
                BladPola("Pole jest wymagane.", "Podmiot");
            if (Dane.Kwota <= 0)
                BladPola("Kwota musi być większa od zera.", "Kwota");
        }

        protected override void Zachowaj()
        {
            baza.Zachowaj(baza.Rozrachunki, Dane);
        }
    }

    class Rozrachunki : IRozrachunki
    {
        readonly BazaFirmy baza;

        internal Rozrachunki(BazaFirmy baza)
        {
            this.baza = baza;
            Dane = new ZbiorDanych<Rozrachunek>(baza.Rozrachunki);
        }

        public ZbiorDanych<Rozrachunek> Dane { get; }

        public IRozrachunek Utworz()
        {
            var rozrachunek = new Rozrachunek { Podtyp = baza.Podtypy.Naleznosc, Waluta = baza.Waluty.First(w => w.Symbol == "PLN") };
            rozrachunek.Pozycje.Add(new PozycjaRozrachunku());
            return new ObiektRozrachunku(baza, rozrachunek);
        }
    }

    class PodtypyRozrachunkow : IPodtypyRozrachunkow
    {
        internal PodtypyRozrachunkow(BazaFirmy baza)
        {
            DaneDomyslne = baza.Podtypy;
        }

        public PodtypyRozrachunkowDomyslne DaneDomyslne { get; }
    }
}

namespace InsERT.Moria.Bank
{
    public interface IOperacjaBankowa : IObiektBiznesowy
    {
        OperacjaBankowa Dane { get; }
        RozliczeniaOperacji Rozrachunek { get; }
    }

    public interface IOperacjeBankowe
    {
        IOperacjaBankowa Utworz();
    }

    /// <summary>The settlements that an operation settles once it is saved.</summary>
    public class RozliczeniaOperacji
    {
        internal readonly List<KeyValuePair<Rozrachunek, decimal>> Pozycje = new List<KeyValuePair<Rozrachunek, decimal>>();

        public void Rozlicz(Rozrachunek rozrachunek, decimal kwota)
        {
            Pozycje.Add(new KeyValuePair<Rozrachunek, decimal>(rozrachunek, kwota));
        }
    }

    class ObiektOperacjiBankowej : ObiektBiznesowy<OperacjaBankowa>, IOperacjaBankowa
    {
        readonly BazaFirmy baza;

        internal ObiektOperacjiBankowej(BazaFirmy baza) : base(new OperacjaBankowa())
        {
            this.baza = baza;
        }

        public RozliczeniaOperacji Rozrachunek { get; } = new RozliczeniaOperacji();

        protected override void Sprawdz()
        {
            if (Dane.Rachunek == null)
                BladPola("Pole jest wymagane.", "Rachunek");
            if (Dane.Kwota <= 0)
                BladPola("Kwota musi być większa od zera.", "Kwota");
        }

        protected override void Zachowaj()
        {
            baza.Zachowaj(baza.OperacjeBankowe, Dane);
            foreach (var pozycja in Rozrachunek.Pozycje)
                pozycja.Key.KwotaRozliczona += pozycja.Value;
            Rozrachunek.Pozycje.Clear();
        }
    }

    class OperacjeBankowe : IOperacjeBankowe
    {
        readonly BazaFirmy baza;

        internal OperacjeBankowe(BazaFirmy baza)
        {
            this.baza = baza;
        }

        public IOperacjaBankowa Utworz()
        {
            return new ObiektOperacjiBankowej(baza);
        }
    }
}

namespace InsERT.Moria.Waluty
{
    public interface IWaluty
    {
        ZbiorDanych<Waluta> Dane { get; }
    }

    class Waluty : IWaluty
    {
        internal Waluty(BazaFirmy baza)
        {
            Dane = new ZbiorDanych<Waluta>(baza.Waluty);
        }

        public ZbiorDanych<Waluta> Dane { get; }
    }
}

namespace InsERT.Moria.Asortymenty
{
    public interface IAsortyment
    {
    }
}

namespace InsERT.Moria.PolaWlasne2
{
    public interface IZaawansowanePoleWlasne
    {
    }
}
