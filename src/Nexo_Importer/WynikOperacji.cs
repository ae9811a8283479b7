/*
 * Records the result of one import operation: document symbol, name, operation kind, status, error
 * text, flags, the PW value and the Excel row number. The constructors fill different subsets, and
 * WierszExcela stays 0 unless the int constructor is used. DodajBledyPodOperacji merges a
 * sub-operation's result into this one, so a parent result can collect errors and flags from its
 * parts.
 */
namespace Nexo_Importer {
    public class WynikOperacji {
        public string Dokument{ get; set; }
        public string Nazwa { get; set; }
        public ERodzajOperacji RodzajOperacji { get; set; }
        public EStatusOperacji Status { get; set; }
        public string Bledy { get; set; }
        public bool CzyUsunac { get; set; }
        public bool CzyRozliczyc { get; set; }
        public string PW { get; set; }
        public int WierszExcela { get; set; }

        public WynikOperacji() {
            CzyUsunac = false;
        }

        public WynikOperacji(int nrWierszExcela) {
            WierszExcela = nrWierszExcela;
        }

        public WynikOperacji(string symbol, string nazwa) {
            Dokument = symbol;
            Nazwa = nazwa;
        }

        public WynikOperacji(string symbol, string nazwa, ERodzajOperacji rodzajOperacji) {
            Dokument = symbol;
            Nazwa = nazwa;
            RodzajOperacji = rodzajOperacji;
        }

        public WynikOperacji(string symbol, string nazwa, ERodzajOperacji rodzajOperacji, EStatusOperacji status) {
            Dokument = symbol;
            Nazwa = nazwa;
            RodzajOperacji = rodzajOperacji;
            Status = status;
        }
        public void DodajBledyPodOperacji(WynikOperacji wynikPodOperacji) {
            if (wynikPodOperacji != null) {
                if (wynikPodOperacji.Bledy != null && wynikPodOperacji.Bledy != "") {
                    // Null concatenates as empty in C#. Example: Bledy null plus sub-errors "e"
                    // gives "\ne". Then Bledy "\ne" plus "f" gives "\ne\nf".
                    Bledy = Bledy + "\n" + wynikPodOperacji.Bledy;
                }
                // A true CzyRozliczyc and a non-empty PW are kept from any sub-result, so a later
                // column does not reset them.
                CzyRozliczyc = CzyRozliczyc || wynikPodOperacji.CzyRozliczyc;
                // When several sub-results carry a PW, the last one merged replaces the earlier
                // ones.
                if (!string.IsNullOrEmpty(wynikPodOperacji.PW))
                    PW = wynikPodOperacji.PW;
            }
        }
    }
}
