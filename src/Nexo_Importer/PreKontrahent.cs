/*
 * Holds a contractor's data as plain strings: symbol, name, address parts, country, tax and
 * registry numbers, contact details and one bank account number with its name. It does no
 * validation, and every field stays null until it is assigned.
 */
using InsERT.Moria.Firma;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Nexo_Importer {
    public class PreKontrahent {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public string Ulica { get; set; }
        public string NrDomu { get; set; }
        public string NrLokalu { get; set; }
        public string KodPocztowy { get; set; }
        public string Miejscowosc { get; set; }
        public string Panstwo { get; set; }
        public string NIP { get; set; }
        public string REGON { get; set; }
        public string Email { get; set; }
        public string Telefon { get; set; }

        public string RachunekNumer { get; set; }
        public string RachunekNazwa { get; set; }

        public PreKontrahent() {

        }
    }
}
