/*
 * Checks the import rules that reject bad input. Each bad cell passed to ZnajdzCeche throws a
 * message prefixed by the column name, and DodajPodmiot or ZnajdzPodmiot throw when a company's
 * data or its lookup key is incomplete. Other tests pin exact outcomes: an MPP flag cleared by 0,
 * a currency found by its full name, and no duplicate phone or bank account after a second import.
 * Each test starts from the fresh database and static settings set up by TestImportu.
 */
using System;
using System.Linq;
using Xunit;

namespace Nexo_Importer.Tests
{
    public class RegulyImportuTests : TestImportu
    {
        /// <summary>
        /// USD appears here as a rejected symbol, while NieaktywnaWalutaPasujeTylkoPelnaNazwa shows
        /// that its full name still resolves to USD.
        /// </summary>
        [Theory]
        [InlineData("Rodzaj", "X", "Nie rozpoznano rodzaju rozrachunku")]
        [InlineData("Kwota", " ", "Wartość kwoty nie może być pusta")]
        [InlineData("Kwota", "dużo", "Nie udało się odczytać wartości liczbowej")]
        [InlineData("Data dokumentu", "32.13.2024", "Nie udało się odczytać daty")]
        [InlineData("MPP", "może", "Błędna wartość")]
        [InlineData("Waluta", "XYZ", "Nie znaleziono waluty")]
        [InlineData("Waluta", "USD", "Nie znaleziono waluty")]
        public void BlednaKomorkaZatrzymujeWiersz(string pole, string wartosc, string komunikat)
        {
            var ex = Assert.Throws<Exception>(() => wyszukiwacz.ZnajdzCeche(pole, wartosc, new PreKontrahent(), rozrachunki.Utworz()));
            // StartsWith on the whole prefix fixes both the column name in the message and its
            // opening words; any detail after them may vary.
            Assert.StartsWith("Błąd podczas ustawiania " + pole + ": " + komunikat, ex.Message);
        }

        [Fact]
        public void MppZeroZnaczyNiewymagany()
        {
            var rozrachunek = rozrachunki.Utworz();
            wyszukiwacz.ZnajdzCeche("MPP", "1", new PreKontrahent(), rozrachunek);
            // Setting 1 first makes the assert meaningful: the 0 must clear a flag that was just
            // set, not merely leave it untouched.
            wyszukiwacz.ZnajdzCeche("MPP", "0", new PreKontrahent(), rozrachunek);
            Assert.False(rozrachunek.Dane.WymagaRozliczeniaPodzielonaPlatnoscia);
        }

        [Fact]
        public void NieaktywnaWalutaPasujeTylkoPelnaNazwa()
        {
            var rozrachunek = rozrachunki.Utworz();
            wyszukiwacz.ZnajdzCeche("Waluta", "Dolar amerykański", new PreKontrahent(), rozrachunek);
            Assert.Equal("USD", rozrachunek.Dane.Waluta.Symbol);
        }

        [Fact]
        public void NieznanyKrajNieTworzyPodmiotu()
        {
            var kontrahent = new PreKontrahent { Nazwa = "Atlantis Ltd", Panstwo = "atlantyda" };
            var ex = Assert.Throws<Exception>(() => wyszukiwacz.DodajPodmiot(kontrahent));
            Assert.Contains("Nie znaleziono państwa o nazwie \"atlantyda\"", ex.Message);
            // The database must still hold exactly one podmiot, so the failed country lookup saved
            // nothing new.
            Assert.Single(baza.Podmioty);
        }

        [Theory]
        [InlineData("Główny", null, "nie wskazano numeru rachunku")]
        [InlineData(null, "12 3456", "nie wskazano nazwy rachunku")]
        public void PolowaRachunkuBankowegoZatrzymujeWiersz(string nazwa, string numer, string komunikat)
        {
            // Only one half of the account is given; either half missing throws, and the message
            // names the missing half.
            var kontrahent = new PreKontrahent { Nazwa = "Firma", RachunekNazwa = nazwa, RachunekNumer = numer };
            var ex = Assert.Throws<Exception>(() => wyszukiwacz.DodajPodmiot(kontrahent));
            Assert.Contains(komunikat, ex.Message);
        }

        [Fact]
        public void PodmiotBezNazwyNieZapisujeSie()
        {
            // Without Nazwa the save fails and the message points at NazwaSkrocona, even though a
            // NIP is present.
            var ex = Assert.Throws<Exception>(() => wyszukiwacz.DodajPodmiot(new PreKontrahent { NIP = "1234567890" }));
            Assert.Contains("Podmiot: NazwaSkrocona", ex.Message);
        }

        [Theory]
        [InlineData(EKluczWyszukiwania.Symbol, "Pole Symbol jest puste")]
        [InlineData(EKluczWyszukiwania.NIP, "Pole NIP jest puste")]
        [InlineData(EKluczWyszukiwania.Nazwa, "Pole Nazwa jest puste")]
        [InlineData(EKluczWyszukiwania.Email, "nie podano adresu Email")]
        [InlineData(EKluczWyszukiwania.PW, "nie podano żadnej wartości dla pola Podmiot-PW")]
        public void PustyKluczWyszukiwaniaNieDodajePodmiotuPonownie(EKluczWyszukiwania klucz, string komunikat)
        {
            WyszukiwaczUstawienia.KluczWyszukiwania = klucz;
            // Nazwa is a single space and Symbol is empty, so a blank value must count as empty
            // for every key, each with its own message.
            var ex = Assert.Throws<Exception>(() => wyszukiwacz.ZnajdzPodmiot(new PreKontrahent { Nazwa = " ", Symbol = "" }, ""));
            Assert.Contains(komunikat, ex.Message);
        }

        [Fact]
        public void PustaKomorkaKluczaWyszukiwaniaZatrzymujeWiersz()
        {
            WyszukiwaczUstawienia.KluczWyszukiwania = EKluczWyszukiwania.NIP;
            // This check comes earlier, at cell time: with NIP as the key, an empty Podmiot-NIP
            // cell throws before any lookup.
            var ex = Assert.Throws<Exception>(() => wyszukiwacz.ZnajdzCeche("Podmiot-NIP", "", new PreKontrahent(), rozrachunki.Utworz()));
            Assert.Contains("Puste pole NIP", ex.Message);
        }

        [Fact]
        public void KontaktyIRachunkiNieDublujaSiePrzyKolejnymImporcie()
        {
            var dane = new PreKontrahent { Nazwa = "Firma", Telefon = "600 100 200", RachunekNazwa = "Główny", RachunekNumer = "12-3456" };
            var podmiot = wyszukiwacz.DodajPodmiot(dane);
            // The phone differs only in hyphens and the account number only in spacing, so both
            // must match the saved ones even though RachunekNazwa differs; only the email is new.
            var ponownie = new PreKontrahent { Telefon = "600-100-200", Email = "a@firma.example", RachunekNazwa = "Inny", RachunekNumer = "12 34 56" };
            wyszukiwacz.AktualizujPodmiot(podmiot, ponownie);

            Assert.Single(podmiot.Kontakty, k => k.Rodzaj == baza.RodzajeKontaktu.Telefon);
            // The email added on update must be marked Podstawowy.
            Assert.True(podmiot.Kontakty.Single(k => k.Rodzaj == baza.RodzajeKontaktu.Email).Podstawowy);
            Assert.Single(podmiot.Rachunki);
        }
    }
}
