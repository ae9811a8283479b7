/*
 * Tests how single sheet columns, mapped through the base class's Wiersz helper, fill the
 * PreKontrahent, the rozrachunek and the row result. They also check that SchematRow raises
 * PropertyChanged for the view. The PW test relies on WyszukiwaczUstawienia being static, so the
 * key set in the test reaches the lookup.
 */
using System.Collections.Generic;
using InsERT.Moria.Klienci;
using Xunit;

namespace Nexo_Importer.Tests
{
    public class KolumnyWierszaTests : TestImportu
    {
        [Fact]
        public void KolumnyPwIRozliczonyPrzedInnymiKolumnamiLiczaSie()
        {
            // Saves a company whose PoleWlasne3 holds K-77 so that the lookup keyed on PW can
            // match it; if the save failed, the final Assert.Same would fail for an unrelated
            // reason.
            var staly = sfera.PodajObiektTypu<IPodmioty>().UtworzFirme();
            staly.Dane.NazwaSkrocona = "Stały klient";
            staly.Dane.PolaWlasne.PoleWlasne3 = "K-77";
            Assert.True(staly.Zapisz());
            // Set after the save and before the row is mapped, so the lookup at the end searches
            // by PW.
            WyszukiwaczUstawienia.KluczWyszukiwania = EKluczWyszukiwania.PW;

            var kontrahent = new PreKontrahent();
            // Podmiot-PW and Rozliczony come before Dokument and Kwota, so the asserts check that
            // values set by earlier columns survive the later columns mapped into the same result.
            var wynik = Wiersz(kontrahent, rozrachunki.Utworz(), ("Podmiot-PW", "K-77"), ("Rozliczony", "tak"), ("Dokument", "FV 9"), ("Kwota", "10"));

            Assert.Equal("K-77", wynik.PW);
            Assert.True(wynik.CzyRozliczyc);
            Assert.Same(staly.Dane, wyszukiwacz.ZnajdzPodmiot(kontrahent, wynik.PW));
        }

        [Fact]
        public void NowaListaPolIWybranePolePowiadamiajaWidok()
        {
            var schemat = new SchematRow();
            var zmienione = new List<string>();
            // Records each notified property name in order, so the assert checks both that each
            // setter notifies and that nothing else is raised between them.
            schemat.PropertyChanged += (s, e) => zmienione.Add(e.PropertyName);
            schemat.ListaPolTw = new List<string> { "Kwota", "Dokument" };
            schemat.WybranePole = "Kwota";
            Assert.Equal(new[] { nameof(SchematRow.ListaPolTw), nameof(SchematRow.WybranePole) }, zmienione);
        }

        [Fact]
        public void NowyPodmiotZSamymKrajemMaGoWRejestracjiINaAdresie()
        {
            var kontrahent = new PreKontrahent();
            // The country cell carries spaces around DE, so the value must be trimmed before the
            // code resolves to the country named Niemcy.
            Wiersz(kontrahent, rozrachunki.Utworz(), ("Podmiot-Nazwa", "Müller GmbH"), ("Podmiot-Kraj", " DE "));

            var podmiot = wyszukiwacz.DodajPodmiot(kontrahent);

            Assert.Equal("Niemcy", podmiot.PanstwoRejestracji.Nazwa);
            // Same rather than Equal: the registration country and the main address must share one
            // country object.
            Assert.Same(podmiot.PanstwoRejestracji, podmiot.AdresPodstawowy.Panstwo);
        }
    }
}
