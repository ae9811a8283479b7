// Stand-in for the ERP SDK's connection layer (InsERT.Moria.Sfera, InsERT.Moria.API), which can't
// be had here, and for the company database behind it (InsERT.Moria.Firma.BazaFirmy). Polacz()
// opens no server: it gives a Uchwyt over a new in-memory company database that holds what a
// fresh one has, with one operator (login "operator", password "haslo").
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using InsERT.Moria.Firma;
using InsERT.Moria.Klienci;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Rozrachunki;
using InsERT.Mox.BusinessObjects;
using InsERT.Mox.Product;

namespace InsERT.Moria.API
{
    public class DanePolaczenia
    {
        public string Serwer { get; private set; }
        public string Baza { get; private set; }
        public bool AutentykacjaWindows { get; private set; }
        public string Uzytkownik { get; private set; }
        public string Haslo { get; private set; }

        public static DanePolaczenia Jawne(string serwer, string baza, bool autentykacjaWindows, string uzytkownik = null, string haslo = null)
        {
            return new DanePolaczenia { Serwer = serwer, Baza = baza, AutentykacjaWindows = autentykacjaWindows, Uzytkownik = uzytkownik, Haslo = haslo };
        }
    }

    public class MenedzerPolaczen
    {
        public Sfera.Uchwyt Polacz(DanePolaczenia dane, ProductId produkt)
        {
            if (string.IsNullOrWhiteSpace(dane.Serwer) || string.IsNullOrWhiteSpace(dane.Baza))
                throw new ArgumentException("Nie podano serwera lub bazy danych.");
            return new Sfera.Uchwyt(dane);
        }
    }
}

namespace InsERT.Moria.Sfera
{
    public class Uchwyt : IDisposable
    {
        readonly API.DanePolaczenia dane;
        readonly object[] menedzery;

        internal Uchwyt(API.DanePolaczenia dane)
        {
            this.dane = dane;
            Baza = new BazaFirmy();
            menedzery = new object[]
            {
                new Podmioty(Baza), new Rozrachunki.Rozrachunki(Baza), new PodtypyRozrachunkow(Baza), new Bank.OperacjeBankowe(Baza),
                new RodzajeKontaktu(Baza), new Panstwa(Baza), new Waluty.Waluty(Baza),
            };
        }

        /// <summary>The in-memory company database behind this handle.</summary>
        public BazaFirmy Baza { get; }

        public T PodajObiektTypu<T>()
        {
            return menedzery.OfType<T>().First();
        }

        /// <summary>A connection built from the connection data; it is not opened.</summary>
        public SqlConnection PodajPolaczenie()
        {
            var budowniczy = new SqlConnectionStringBuilder { DataSource = dane.Serwer, InitialCatalog = dane.Baza, IntegratedSecurity = dane.AutentykacjaWindows };
            if (!dane.AutentykacjaWindows)
            {
                budowniczy.UserID = dane.Uzytkownik;
                budowniczy.Password = dane.Haslo;
            }
            return new SqlConnection(budowniczy.ConnectionString);
        }

        public bool SprawdzHaslo(string login, string haslo)
        {
            string zapisane;
            return Baza.Operatorzy.TryGetValue(login ?? "", out zapisane) && zapisane == haslo;
        }

        public bool ZalogujOperatora(string login, string haslo)
        {
            return SprawdzHaslo(login, haslo);
        }

        public void Dispose()
        {
        }
    }
}

namespace InsERT.Moria.Firma
{
    /// <summary>One company database: what is saved lives in these lists.</summary>
    public class BazaFirmy
    {
        int ostatnieId;

        public List<Podmiot> Podmioty { get; } = new List<Podmiot>();
        public List<Rozrachunek> Rozrachunki { get; } = new List<Rozrachunek>();
        public List<OperacjaBankowa> OperacjeBankowe { get; } = new List<OperacjaBankowa>();
        public List<Waluta> Waluty { get; } = new List<Waluta>();
        public List<Panstwo> Panstwa { get; } = new List<Panstwo>();
        public RodzajeKontaktuDomyslne RodzajeKontaktu { get; }
        public PodtypyRozrachunkowDomyslne Podtypy { get; }
        internal Dictionary<string, string> Operatorzy { get; } = new Dictionary<string, string> { { "operator", "haslo" } };

        internal BazaFirmy()
        {
            Waluty.Add(new Waluta { Symbol = "PLN", Nazwa = "Złoty polski", Aktywna = true });
            Waluty.Add(new Waluta { Symbol = "EUR", Nazwa = "Euro", Aktywna = true });
            Waluty.Add(new Waluta { Symbol = "USD", Nazwa = "Dolar amerykański", Aktywna = false });
            Panstwa.Add(new Panstwo { Nazwa = "Polska", KodPanstwaUE = "PL" });
            Panstwa.Add(new Panstwo { Nazwa = "Niemcy", KodPanstwaUE = "DE" });
            Panstwa.Add(new Panstwo { Nazwa = "Czechy", KodPanstwaUE = "CZ" });
            Panstwa.Add(new Panstwo { Nazwa = "Norwegia", KodPanstwaUE = "" });
            RodzajeKontaktu = new RodzajeKontaktuDomyslne
            {
                Email = new RodzajKontaktu { Id = 1, Nazwa = "e-mail" },
                Telefon = new RodzajKontaktu { Id = 2, Nazwa = "telefon" },
            };
            int podtyp = 0;
            Func<string, PodtypRozrachunku> nowy = nazwa => new PodtypRozrachunku { Id = ++podtyp, Nazwa = nazwa };
            Podtypy = new PodtypyRozrachunkowDomyslne
            {
                Naleznosc = nowy("Należność"),
                Zobowiazanie = nowy("Zobowiązanie"),
                SplataNaleznosci = nowy("Spłata należności"),
                SplataZobowiazania = nowy("Spłata zobowiązania"),
                KorektaZmniejszajacaZobowiazanie = nowy("Korekta zmniejszająca zobowiązanie"),
                NaleznoscZOdsetekIKar = nowy("Należność z tytułu odsetek i kar"),
                KorektaZmniejszajacaNaleznosc = nowy("Korekta zmniejszająca należność"),
                ZobowiazanieZOdsetekIKar = nowy("Zobowiązanie z tytułu odsetek i kar"),
            };
            var mojaFirma = new Podmiot { NazwaSkrocona = "Moja Firma", NIP = "1112223344", NIPUE = "PL1112223344", NIPSformatowany = "111-222-33-44", Firma = new MojaFirma() };
            mojaFirma.Sygnatura.PelnaSygnatura = "MOJA FIRMA";
            mojaFirma.Rachunki.Add(new RachunekBankowy { Nazwa = "Rachunek podstawowy", Numer = "11 1020 0000 0000 0000 0000 0001" });
            Zachowaj(Podmioty, mojaFirma);
        }

        /// <summary>Gives a new entity its Id and adds it; a saved one is already in the list.</summary>
        internal void Zachowaj<T>(List<T> lista, T encja) where T : Encja
        {
            if (encja.Id == 0)
            {
                encja.Id = ++ostatnieId;
                lista.Add(encja);
            }
        }
    }
}
