using System.Globalization;
using System.Threading;
using InsERT.Moria.API;
using InsERT.Moria.Firma;
using InsERT.Moria.Rozrachunki;
using InsERT.Moria.Sfera;
using InsERT.Mox.Product;
using Nexo_Importer;
using Xunit;

// The import settings and the error buffer are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nexo_Importer.Tests
{
    /// <summary>
    /// A new company database from the stand-in, opened as MainWindow.UruchomSfere opens it, and a
    /// Wyszukiwacz over it, in the users' culture.
    /// </summary>
    public abstract class TestImportu
    {
        protected readonly Uchwyt sfera;
        protected readonly BazaFirmy baza;
        protected readonly Wyszukiwacz wyszukiwacz;
        protected readonly IRozrachunki rozrachunki;

        protected TestImportu()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
            sfera = new MenedzerPolaczen().Polacz(DanePolaczenia.Jawne("(local)", "Firma_Testowa", true), ProductId.Subiekt);
            Assert.True(sfera.ZalogujOperatora("operator", "haslo"));
            baza = sfera.Baza;
            wyszukiwacz = new Wyszukiwacz(sfera);
            rozrachunki = sfera.PodajObiektTypu<IRozrachunki>();
            WyszukiwaczUstawienia.RodzajDomyslny = "Należność";
            Rozszerzenia.bledy = "";
        }

        /// <summary>
        /// Maps one sheet row as importWorker_DoWork does: the default kind first, then each
        /// column in sheet order, every sub-result gathered into the row's result.
        /// </summary>
        protected WynikOperacji Wiersz(PreKontrahent kontrahent, IRozrachunek rozrachunek, params (string pole, string wartosc)[] kolumny)
        {
            var operacja = new WynikOperacji();
            wyszukiwacz.ZnajdzCeche("Rodzaj", WyszukiwaczUstawienia.RodzajDomyslny, kontrahent, rozrachunek);
            foreach (var (pole, wartosc) in kolumny)
                operacja.DodajBledyPodOperacji(wyszukiwacz.ZnajdzCeche(pole, wartosc, kontrahent, rozrachunek));
            return operacja;
        }
    }
}
