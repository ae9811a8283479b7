/*
 * Feeds rows of named fields through Wiersz into a counterparty draft (PreKontrahent) and a
 * settlement, then lets wyszukiwacz find, add, update or settle, and reads the results back from
 * the in-memory company database in baza. Tests that depend on lookup set
 * WyszukiwaczUstawienia.KluczWyszukiwania before reading their rows. Also covered: a save rejected
 * by the amount rule, and the licence check giving demo mode.
 */
using System;
using System.Linq;
using Xunit;

namespace Nexo_Importer.Tests
{
    /// <summary>
    /// baza, rozrachunki and wyszukiwacz are inherited from TestImportu.
    /// </summary>
    public class ImportRozrachunkowTests : TestImportu
    {
        [Fact]
        public void WierszTworzyPodmiotIRozrachunek_KolejnyWierszZnajdujeIAktualizujePodmiot()
        {
            WyszukiwaczUstawienia.KluczWyszukiwania = EKluczWyszukiwania.NIP;
            var kontrahent = new PreKontrahent();
            var rozrachunek = rozrachunki.Utworz();
            // Parsing checked here: "Z" gives the Zobowiazanie subtype, dates are day.month.year,
            // "1 234,50 zł" becomes 1234.50 (space grouping, comma decimal, currency dropped),
            // "230.85" with a dot also parses, and "eur" matches EUR regardless of case.
            var wynik = Wiersz(kontrahent, rozrachunek,
                ("Rodzaj", "Z"), ("Dokument", "FV 1/2024"), ("Data dokumentu", "15.03.2024"), ("Data powstania", "16.03.2024"),
                ("Termin płatności", "29.03.2024"), ("Kwota", "1 234,50 zł"), ("Kwota VAT", "230.85"), ("Tytułem", "Towar"),
                ("MPP", "tak"), ("Waluta", "eur"), ("Podmiot-NIP", "525-000-12-34"), ("Podmiot-Nazwa", "Hurtownia Kowalski"),
                ("Podmiot-Ulica", "Długa"), ("Podmiot-Nr domu", "5"), ("Podmiot-Nr lokalu", "2"), ("Podmiot-Kod pocztowy", "00-001"),
                ("Podmiot-Miejscowość", "Warszawa"), ("Podmiot-Kraj", "Polska"), ("Podmiot-Email", "biuro@kowalski.example"),
                ("Podmiot-Telefon", "600-100 200"), ("Podmiot-Rachunek Bankowy Nazwa", "Główny"),
                ("Podmiot-Rachunek Bankowy Numer", "12 1020 0000 0000 0000 0000 0002"));

            // Only the own company exists yet, so a lookup by NIP finds nothing.
            Assert.Null(wyszukiwacz.ZnajdzPodmiot(kontrahent, wynik.PW));
            // This adds the counterparty, so the database holds two: the own company and this one.
            rozrachunek.Dane.Podmiot = wyszukiwacz.DodajPodmiot(kontrahent);
            Assert.True(rozrachunek.Zapisz());

            var zapisany = baza.Rozrachunki.Single();
            Assert.Same(baza.Podtypy.Zobowiazanie, zapisany.Podtyp);
            Assert.Equal("FV 1/2024", zapisany.DokumentZrodlowy);
            Assert.Equal(new DateTime(2024, 3, 15), zapisany.DataDokumentuZrodlowego);
            Assert.Equal(new DateTime(2024, 3, 16), zapisany.DataPowstania);
            Assert.Equal(new DateTime(2024, 3, 29), zapisany.TerminPlatnosci);
            Assert.Equal(1234.50m, zapisany.Kwota);
            Assert.Equal(230.85m, zapisany.KwotaVAT);
            Assert.Equal("Towar", zapisany.Tytul);
            Assert.True(zapisany.WymagaRozliczeniaPodzielonaPlatnoscia);
            Assert.Equal("EUR", zapisany.Waluta.Symbol);

            var podmiot = zapisany.Podmiot;
            Assert.Contains(podmiot, baza.Podmioty);
            // The separators in "525-000-12-34" are stripped; the phone "600-100 200" is stored as
            // digits only.
            Assert.Equal("5250001234", podmiot.NIP);
            Assert.Equal("Hurtownia Kowalski", podmiot.NazwaSkrocona);
            var adres = podmiot.AdresPodstawowy.Szczegoly;
            Assert.Equal(new[] { "Długa", "5", "2", "00-001", "Warszawa" }, new[] { adres.Ulica, adres.NrDomu, adres.NrLokalu, adres.KodPocztowy, adres.Miejscowosc });
            Assert.Equal("Polska", podmiot.PanstwoRejestracji.Nazwa);
            Assert.Equal("600100200", podmiot.Kontakty.Single(k => k.Rodzaj == baza.RodzajeKontaktu.Telefon && k.Podstawowy).Wartosc);
            // NumerBezSeparatorow strips spaces itself, so this holds whether or not the import
            // kept them.
            Assert.Equal("12102000000000000000000002", podmiot.Rachunki.Single().NumerBezSeparatorow);

            var kolejny = new PreKontrahent();
            // The NIP is given without dashes and the e-mail in another case, but the row must
            // still reach the same counterparty.
            Wiersz(kolejny, rozrachunki.Utworz(), ("Podmiot-NIP", "5250001234"), ("Podmiot-Email", "BIURO@kowalski.example"), ("Podmiot-Miejscowość", "Kraków"));
            var znaleziony = wyszukiwacz.ZnajdzPodmiot(kolejny);
            Assert.Same(podmiot, znaleziony);

            // Only the supplied field changes: the city becomes Kraków and the street stays Długa.
            var zaktualizowany = wyszukiwacz.AktualizujPodmiot(znaleziony, kolejny);
            Assert.Equal("Kraków", zaktualizowany.AdresPodstawowy.Szczegoly.Miejscowosc);
            Assert.Equal("Długa", zaktualizowany.AdresPodstawowy.Szczegoly.Ulica);
            // The differently cased e-mail adds no second contact; the stored value keeps its
            // original case.
            var email = Assert.Single(zaktualizowany.Kontakty, k => k.Rodzaj == baza.RodzajeKontaktu.Email);
            Assert.Equal("biuro@kowalski.example", email.Wartosc);
            Assert.True(email.Podstawowy);
            // Still two counterparties, so the second row added none.
            Assert.Equal(2, baza.Podmioty.Count);
        }

        [Fact]
        public void RozliczenieNaleznosciZapisujeWplywNaCalaKwote()
        {
            WyszukiwaczUstawienia.KluczWyszukiwania = EKluczWyszukiwania.Nazwa;
            var kontrahent = new PreKontrahent();
            var rozrachunek = rozrachunki.Utworz();
            // "500,25" parses to 500.25, and "Rozliczony" = "tak" sets wynik.CzyRozliczyc.
            var wynik = Wiersz(kontrahent, rozrachunek, ("Dokument", "FV 7"), ("Kwota", "500,25"), ("Data powstania", "02.01.2024"),
                ("Podmiot-Nazwa", "Jan Nowak"), ("Rozliczony", "tak"));
            rozrachunek.Dane.Podmiot = wyszukiwacz.DodajPodmiot(kontrahent);
            Assert.True(rozrachunek.Zapisz());
            Assert.True(wynik.CzyRozliczyc);

            // Settling creates an inflow for the whole amount on the own company's first account.
            // It takes the document as its title and the creation date as its date.
            wyszukiwacz.RozliczRozrachunek(rozrachunek.Dane);

            var operacja = baza.OperacjeBankowe.Single();
            Assert.Equal(500.25m, operacja.Kwota);
            Assert.True(operacja.Wplyw);
            Assert.Same(rozrachunek.Dane.Podmiot, operacja.Kontrahent);
            Assert.Same(baza.Podmioty.First(p => p.NazwaSkrocona == "Moja Firma").Rachunki.First(), operacja.Rachunek);
            Assert.Equal("FV 7", operacja.Tytul);
            Assert.Equal(new DateTime(2024, 1, 2), operacja.Data);
            // The operation's save adds its amount to the settlement's KwotaRozliczona.
            Assert.Equal(500.25m, baza.Rozrachunki.Single().KwotaRozliczona);
        }

        [Fact]
        public void RozrachunekBezKwotyNieZapisujeSie_BledyNazywajaPole()
        {
            var rozrachunek = rozrachunki.Utworz();
            Wiersz(new PreKontrahent(), rozrachunek, ("Dokument", "FV 8"), ("Kwota", "0"));
            // The own company is set as the counterparty, so the amount rule is the only one that
            // fails.
            rozrachunek.Dane.Podmiot = baza.Podmioty.First();

            Assert.False(rozrachunek.Zapisz());
            rozrachunek.WypiszBledy();

            // The reported error names the entity type and the failing member.
            Assert.Contains("Rozrachunek: Kwota", Rozszerzenia.getBledy());
            // A failed save stores nothing.
            Assert.Empty(baza.Rozrachunki);
        }

        [Fact]
        public void BezWaznejLicencjiProgramDzialaJakoDemo()
        {
            UstawieniaGlobalne.PodanyKlucz = "KLUCZ-1234";
            // The licence server stub throws, and the check turns that into false rather than an
            // exception.
            Assert.False(UstawieniaGlobalne.CzyWaznaLicencja("1112223344"));
        }
    }
}
