/*
 * A message object holding text, an item name, a number, a total and result flags; czyscMsg clears
 * only the text.
 */
namespace Nexo_Importer
{
    class WiadomoscDoBG
    {
        public string wiadomosc { get; set; }
        public bool usuniety = false;
        public string nazwaTw { get; set; }
        public bool aktualizacja { get; set; }

        public int nr { get; set; }
        public bool sukces { get; set; }
        public int suma { get; set; }

        public void czyscMsg()
        {
            wiadomosc = null;
        }
    }
}
