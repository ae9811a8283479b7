/*
 * Shows operation results as rows in a grid window. Each WynikOperacji passed to DodajInfo is
 * turned into a DGVRow of display strings plus a numeric colour code. Closing the window only
 * hides it, so the same instance, with all its rows, can be shown again.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Nexo_Importer {
    /// <summary>
    /// Interaction logic for RaportWindow.xaml
    /// </summary>
    public partial class RaportWindow : Window {
        public RaportWindow() {
            InitializeComponent();
            // In WPF, NaN row height means automatic height, so rows grow to fit multi-line error
            // text.
            dataGridView1.RowHeight = Double.NaN;
        }
        static private int rowIndex = 2;
        public class DGVRow {

            public string wiersz { get; set; }
            public string symbol { get; set; }
            public string nazwa { get; set; }
            public string status { get; set; }
            public string wiadomosc { get; set; }
            /// <summary>
            /// Colour code set by DodajInfo: 1 means no errors, 2 means a non-error status but with
            /// error text, and 3 means the status is Blad.
            /// </summary>
            public int kolor { get; set; }

            public DGVRow() { }
        }

        public void DodajInfo(WynikOperacji wynikOperacji) {
            DGVRow row = new DGVRow();
            row.wiersz = wynikOperacji.WierszExcela.ToString();
            row.symbol = wynikOperacji.Dokument;
            row.nazwa = wynikOperacji.Nazwa;
            row.wiadomosc = wynikOperacji.Bledy;
            // Example: a status other than Blad with Bledy "x" gives 2. Blad gives 3 whatever the
            // text is. Any other status with null or "" text gives 1.
            if (wynikOperacji.Status != EStatusOperacji.Blad && wynikOperacji.Bledy != "" && wynikOperacji.Bledy != null) {
                row.kolor = 2;
            } else {
                if (wynikOperacji.Status == EStatusOperacji.Blad) {
                    row.kolor = 3;
                } else {
                    row.kolor = 1;
                }

            }

            row.status = wynikOperacji.Status.ToString();
            // Rows go straight into Items, so the grid must not also have an ItemsSource bound.
            dataGridView1.Items.Add(row);
        }


        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // Cancelling the close keeps the window object alive, and hiding it keeps its rows for
            // the next showing.
            e.Cancel = true;
            this.Hide();
        }
    }
}
