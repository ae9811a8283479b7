/*
 * Static options read and written across the program. They keep their values for the life of the
 * process, so each import sees whatever was last set.
 */
using System.Collections.Generic;
using InsERT.Moria.PolaWlasne2;

namespace Nexo_Importer
{
    public static class WyszukiwaczUstawienia
    {
        public static bool UstawJakoRozliczone = false;
        private static string standardJm = "szt";

        public static string RodzajDomyslny = "Należność";

        public static EKluczWyszukiwania KluczWyszukiwania = EKluczWyszukiwania.Symbol;
        public static ERodzajOperacji RodzajOperacji = ERodzajOperacji.Import;
        public static ERodzajDokonywanejOperacji RealizowanaOperacja = ERodzajDokonywanejOperacji.Import;

        /// <summary>
        /// Null until assigned, so readers must handle the null case.
        /// </summary>
        public static IEnumerable<IZaawansowanePoleWlasne> PolaAdv = null;

        public static bool AktualizujDaneKontrahenta = false;
     
        public static bool KontrolaDuplikacji = true;
    }
}
