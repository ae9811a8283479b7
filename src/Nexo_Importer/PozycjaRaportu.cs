/*
 * Pairs one assortment item with a report message and a removal flag. The three constructors
 * differ only in defaults: the message starts as an empty string rather than null, and the flag
 * starts as false unless it is passed in.
 */
using InsERT.Moria.Asortymenty;

namespace Nexo_Importer {
    public class PozycjaRaportu {
        public IAsortyment towar { get; set; }
        public string wiadomosc { get; set; }
        public bool usun { get; set; }
        public PozycjaRaportu(IAsortyment towar) {
            this.towar = towar;
            wiadomosc = "";
            usun = false;
        }
        public PozycjaRaportu(IAsortyment towar, string wiadomosc) {
            this.towar = towar;
            this.wiadomosc = wiadomosc;
            usun = false;
        }
        public PozycjaRaportu(IAsortyment towar, string wiadomosc, bool usun) {
            this.towar = towar;
            this.wiadomosc = wiadomosc;
            this.usun = usun;
        }
    }
}
