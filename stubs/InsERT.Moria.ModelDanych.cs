// Stand-in for the ERP SDK's data model (InsERT.Moria.ModelDanych), which can't be had here:
// the entities and members that the importer reads and writes. Text properties start as "",
// never null, since the importer compares them with ToLower().
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Mox.BusinessObjects;

namespace InsERT.Moria.ModelDanych
{
    public class Podmiot : Encja
    {
        public bool Aktywny { get; set; } = true;
        public Sygnatura Sygnatura { get; } = new Sygnatura();
        public string NazwaSkrocona { get; set; } = "";
        public string NIP { get; set; } = "";
        public string NIPUE { get; set; } = "";
        public string NIPSformatowany { get; set; } = "";
        /// <summary>Set for a company; MojaFirma marks the database's own company.</summary>
        public FirmaPodmiotu Firma { get; set; }
        public List<Kontakt> Kontakty { get; } = new List<Kontakt>();
        public PolaWlasnePodmiotu PolaWlasne { get; } = new PolaWlasnePodmiotu();
        public Adres AdresPodstawowy { get; set; }
        public Panstwo PanstwoRejestracji { get; set; }
        public List<RachunekBankowy> Rachunki { get; } = new List<RachunekBankowy>();
    }

    public class Sygnatura
    {
        public string PelnaSygnatura { get; set; } = "";
    }

    public class FirmaPodmiotu
    {
        public string REGON { get; set; } = "";
    }

    public class MojaFirma : FirmaPodmiotu
    {
    }

    public class PolaWlasnePodmiotu
    {
        public string PoleWlasne1 { get; set; } = "";
        public string PoleWlasne2 { get; set; } = "";
        public string PoleWlasne3 { get; set; } = "";
        public string PoleWlasne4 { get; set; } = "";
        public string PoleWlasne5 { get; set; } = "";
        public string PoleWlasne6 { get; set; } = "";
        public string PoleWlasne7 { get; set; } = "";
        public string PoleWlasne8 { get; set; } = "";
    }

    public class Kontakt
    {
        public string Wartosc { get; set; } = "";
        public RodzajKontaktu Rodzaj { get; set; }
        public bool Podstawowy { get; set; }
    }

    public class RodzajKontaktu
    {
        public int Id { get; set; }
        public string Nazwa { get; set; } = "";
    }

    public class Adres
    {
        public SzczegolyAdresu Szczegoly { get; } = new SzczegolyAdresu();
        public Panstwo Panstwo { get; set; }
    }

    public class SzczegolyAdresu
    {
        public string Ulica { get; set; } = "";
        public string NrDomu { get; set; } = "";
        public string NrLokalu { get; set; } = "";
        public string KodPocztowy { get; set; } = "";
        public string Miejscowosc { get; set; } = "";
    }

    public class Panstwo
    {
        public string Nazwa { get; set; } = "";
        /// <summary>Empty for a country outside the EU.</summary>
        public string KodPanstwaUE { get; set; } = "";
    }

    public class RachunekBankowy
    {
        public string Nazwa { get; set; } = "";
        public string Numer { get; set; } = "";
        public string NumerBezSeparatorow
        {
            get { return Numer.Replace(" ", "").Replace("-", ""); }
        }
    }

    public class Waluta
    {
        public string Symbol { get; set; } = "";
        public string Nazwa { get; set; } = "";
        public bool Aktywna { get; set; }
    }

    public class PodtypRozrachunku
    {
        public int Id { get; set; }
        public string Nazwa { get; set; } = "";
    }

    public class Rozrachunek : Encja
    {
        public PodtypRozrachunku Podtyp { get; set; }
        public string DokumentZrodlowy { get; set; } = "";
        public DateTime? DataDokumentuZrodlowego { get; set; }
        public DateTime? DataPowstania { get; set; }
        public decimal Kwota { get; set; }
        public string Tytul { get; set; } = "";
        public bool WymagaRozliczeniaPodzielonaPlatnoscia { get; set; }
        public Waluta Waluta { get; set; }
        public Podmiot Podmiot { get; set; }
        public int? Podmiot_Id
        {
            get { return Podmiot?.Id; }
        }
        public List<PozycjaRozrachunku> Pozycje { get; } = new List<PozycjaRozrachunku>();
        public DateTime? TerminPlatnosci
        {
            get { return Pozycje.First().TerminPlatnosci; }
        }
        public decimal KwotaVAT
        {
            get { return Pozycje.First().KwotaVAT; }
        }
        /// <summary>How much of the amount saved bank operations have settled.</summary>
        public decimal KwotaRozliczona { get; internal set; }
    }

    public class PozycjaRozrachunku
    {
        public DateTime? TerminPlatnosci { get; set; }
        public decimal KwotaVAT { get; set; }
    }

    public class OperacjaBankowa : Encja
    {
        public RachunekBankowy Rachunek { get; set; }
        public decimal Kwota { get; set; }
        public decimal KwotaVAT { get; set; }
        public Waluta Waluta { get; set; }
        public bool Wplyw { get; set; }
        public Podmiot Kontrahent { get; set; }
        public string Tytul { get; set; } = "";
        public DateTime Data { get; set; } = DateTime.Today;
    }
}
