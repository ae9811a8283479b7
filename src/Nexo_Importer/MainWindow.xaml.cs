/*
 * Drives a WPF window that reads a spreadsheet or CSV file into a DataTable, lets the user map
 * each column to a settlement field, and imports every row as a settlement document through the
 * Sfera connection opened in the constructor. Loading runs przegladajButton_Click →
 * wczytajButton_Click → the XLS, XLSX or CSV reader → PrzyporzadkujPolaDoKolumn, which fills
 * wiersze, the grid's item source. importButton_Click checks the mapping and options, then a
 * BackgroundWorker walks dTable row by row, builds a counterparty and a settlement from the mapped
 * cells, saves it, and reports each WynikOperacji to the UI thread for the counters and
 * RaportWindow. Mappings can be saved and reopened as one-line schema files, and some window
 * options persist in user settings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using ApiNexoDodatki;
using InsERT.Moria.Sfera;
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Mox.Product;
using OfficeOpenXml;
using System.IO;
using System.Data.OleDb;
using System.Data;
using Microsoft.Win32;
using System.Linq;
using GenericParsing;
using System.Text;
using System.Diagnostics;
using System.Net.Sockets;
using System.Net;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Controls;
using InsERT.Moria.API;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Rozrachunki;

namespace Nexo_Importer
{
    /// <summary>
    /// Logika interakcji dla klasy MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region POLA
        /// <summary>
        /// Grid rows, one per source column in column order, rebuilt by PrzyporzadkujPolaDoKolumn
        /// on every load; the import, the schema save and open, and the reset buttons all rely on
        /// index i here matching column i of dTable.
        /// </summary>
        public List<DGVRow> wiersze { get; set; }
        /// <summary>
        /// OLE DB connection used only by the .xls reader; replaced on each .xls load and disposed
        /// when the window closes.
        /// </summary>
        OleDbConnection excelConn;
        /// <summary>
        /// Sfera handle opened in the constructor and used for the NIP check, the log and the
        /// import; closed in kreatorWindow_Closing.
        /// </summary>
        InsERT.Moria.Sfera.Uchwyt sfera;
        /// <summary>
        /// Data of the sheet or CSV currently loaded; the source's first row becomes the column
        /// names, so row 0 here is source row 2.
        /// </summary>
        private DataTable dTable = new DataTable();
        private List<string> ComboboxLista = new List<string>();
        /// <summary>
        /// Field chosen for each column, copied from the grid in column order by
        /// importButton_Click.
        /// </summary>
        private string[] schemat = new string[350];
        private bool demo;
        private List<string> ceny = new List<string>();
        public RaportWindow raportWindow;
        private static bool Wczytano = false;
        private static bool ZapisanoSchematLokalnie = false;
        /// <summary>
        /// Column delimiter and, on the next line, text qualifier used to read schema files,
        /// matching the ';'-separated, quoted line that zapiszSchematButton_Click writes.
        /// </summary>
        private static char CsvKolumna = ';';
        private static char CsvSeparator = '"';
        private static string CsvKodowanie = "UTF-8";
        private static bool CsvPierwszyHeader = true;
        /// <summary>
        /// Last schema file read by otworzSchematButton_Click, held as a table whose row 0 has one
        /// chosen field per column.
        /// </summary>
        private static DataTable wczytanySchematDT = null;
        public static decimal Precision = 1.00000000000000m;
        public bool bladSubiekta;
        /// <summary>
        /// File name without its folder, used in the suggested schema file name.
        /// </summary>
        private string nazwaWczytanegoPlikuExcela = "";
        /// <summary>
        /// Tax number passed at start, or "demo"; sent with the log and used for the licence and
        /// NIP checks.
        /// </summary>
        private string nip = "demo";
        /// <summary>
        /// Runs importWorker_DoWork off the UI thread; its progress and completion handlers are
        /// attached in the constructor.
        /// </summary>
        private BackgroundWorker importWorker = new BackgroundWorker();
        /// <summary>
        /// Created in UruchomSfere over the same handle; during import it maps cell values onto the
        /// settlement and finds, updates or adds counterparties.
        /// </summary>
        private Wyszukiwacz wyszukiwacz;
        /// <summary>
        /// Snapshot of the grid rows taken by PobierzSchematImportu just before each import.
        /// </summary>
        static private List<DGVRow> SchematImportu = new List<DGVRow>();
        /// <summary>
        /// Set by the constructor's version check when a newer version is published;
        /// labelZglosBlad_MouseUp then refuses error reports.
        /// </summary>
        private bool czyJestNowszaWersja;
        #endregion

        #region KONSTRUKTORY
        /// <summary>
        /// Konstruktor głównego okna
        /// </summary>
        public MainWindow(bool demo, string nip, string nazwaPodmiotu = "", string wersjaNexo = "")
        {
            InitializeComponent();

            // UruchomSfere, called next, throws on a failed connection, a wrong password or a
            // refused login, and that exception leaves this constructor.
            labelWersja.Text = "Wersja: " + UstawieniaGlobalne.Wersja;
            
            // Uruchom Sfere
            sfera = UruchomSfere(
                DanePolaczeniaZeStartu.Serwer,
                DanePolaczeniaZeStartu.Baza,
                DanePolaczeniaZeStartu.LoginNexo,
                DanePolaczeniaZeStartu.HasloNexo,
                DanePolaczeniaZeStartu.Autentykacja,
                DanePolaczeniaZeStartu.BazaUser,
                DanePolaczeniaZeStartu.BazaPassword);

            this.demo = demo;
            this.nip = nip;

            // The handlers are attached once here; importButton_Click only starts the worker, and
            // cancellation support is what lets zatrzymajButton_Click stop it between rows.
            importWorker.DoWork += importWorker_DoWork;
            importWorker.RunWorkerCompleted += importWorker_RunWorkerCompleted;
            importWorker.ProgressChanged += importWorker_ProgressChanged;
            importWorker.WorkerReportsProgress = true;
            importWorker.WorkerSupportsCancellation = true;

            #region SPRAWDZENIE NOWSZEJ WERSJI
            // Versions are compared as integers after the dots are removed: local "1.2.3" gives
            // 123 and a published "1.2.4" gives 124, so the label turns red and names the newer
            // version, while equal numbers turn it green. A parse failure is swallowed and leaves
            // the label as it is.
            if (UstawieniaGlobalne.InfoOWersji != null && UstawieniaGlobalne.InfoOWersji[0] != null)
            {
                try
                {
                    int intWersja = int.Parse(UstawieniaGlobalne.Wersja.Replace(".", ""));
                    int intWersjaSprawdzana = int.Parse(UstawieniaGlobalne.InfoOWersji[0].Replace(".", ""));

                    if (intWersjaSprawdzana == intWersja)
                        labelWersja.Foreground = Brushes.DarkGreen;
                    else if (intWersja < intWersjaSprawdzana)
                    {
                        labelWersja.Foreground = Brushes.DarkRed;
                        labelWersja.Text += " (jest już " + UstawieniaGlobalne.InfoOWersji[0] + ")";
                        this.czyJestNowszaWersja = true;
                     }
                }
                catch
                {
                }
            }
            #endregion

            try
            {
                this.Title += " (" + nazwaPodmiotu + ", wersja: " + wersjaNexo + ")";
            }
            catch(Exception)
            { }
            // Restores saved combo and checkbox states while UI_Zaladowane is still false, so the
            // selection-changed events these assignments raise do not write the settings straight
            // back.
            UI_Wczytaj();
            Wczytano = true;
            // Called without awaiting; failures in its sending block are swallowed there.
            WyslijLog();
        }
        #endregion

        #region WINDOW
        /// <summary>
        /// Runs after the first render. Demo mode shows the 5-row limit and the buy link; otherwise
        /// the entered NIP, with dashes removed, must match the open company or the process exits.
        /// Only then is the promo page loaded and UI_Zaladowane set, which turns on saving of the
        /// window options.
        /// </summary>
        private void kreatorWindow_ContentRendered(object sender, EventArgs e)
        {
            if(demo)
            {
                MessageBox.Show("Program działa w wersji demo. \n\nTo znaczy, że można importować do 5 rozrachunków. \nJeśli chcesz skorzystać z pełnej funkcjonalności musisz zakupić licencję.", "Wersja demo", MessageBoxButton.OK, MessageBoxImage.Warning);
                kupLabel.Visibility = Visibility.Visible;
            }
            else
            {
                nip = nip.Replace("-", "");

                if (!czyNipPoprawny(nip))
                {
                    MessageBox.Show("Podany NIP nie odpowiada numerowi NIP wybranego podmiotu w Subiekcie nexo. Sprawdź poprawność numeru NIP. \n\nAby skorzystaj z wersji demonstracyjnej wpisz \"demo\" w pola NIP i Klucz.", "Błąd", MessageBoxButton.OK, MessageBoxImage.Error);
                    Environment.Exit(0);
                }          
            }
            Zaladuj();
            UI_Zaladowane = true;
        }

        /// <summary>
        /// Sends a usage record: the public address from ApiZenrilor, or the first IPv4 address of
        /// this machine if that call throws, plus host name, database name, tax number and version.
        /// It runs from the constructor, so nip still holds any dashes as entered. When the
        /// company's formatted NIP differs from nip, it is appended in parentheses to the database
        /// name, for example "Baza(NIP)".
        /// </summary>
        private async void WyslijLog()
        {
            string ip = "nie pobrano";
           
            try
            {
                ip = ApiZenrilor.GetPublicIP();
            }
            catch
            {
                var host = Dns.GetHostEntry(Dns.GetHostName());
                var adres = host.AddressList.Where(a => a.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();
                if (adres != null)
                    ip = adres.ToString();
            }

            try
            {
                var host = Dns.GetHostEntry(Dns.GetHostName());

                string bazaPodmiotuStrumienia = sfera.PodajPolaczenie().Database;              
                try
                {
                    string NipBazyBrany = sfera.PodajObiektTypu<InsERT.Moria.Klienci.IPodmioty>().ZnajdzMojaFirme().Dane.NIPSformatowany;
                    if(NipBazyBrany != nip)
                    {
                        bazaPodmiotuStrumienia += "(" + NipBazyBrany + ")";
                    }
                }
                catch { }

                ApiZenrilor.WyslijLog(UstawieniaGlobalne.Pobierz_DaneDodatku().Symbol, nip, UstawieniaGlobalne.Wersja, ip, host.HostName, bazaPodmiotuStrumienia);
            }
            catch
            { }
}

        /// <summary>
        /// Navigates the embedded browser to the promo address through the dispatcher;
        /// ContentRendered does not await it.
        /// </summary>
        private async Task Zaladuj()
        {
            await Dispatcher.InvokeAsync(() => webBrowser.Navigate(UstawieniaGlobalne.PromoLink));
        }
        /// <summary>
        /// Closes the Sfera connection and handle, ignoring errors, and the OLE DB connection;
        /// Environment.Exit then ends the whole process, including an open report window and a
        /// running import.
        /// </summary>
        private void kreatorWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if(sfera != null)
                {
                    sfera.PodajPolaczenie().Close();
                    sfera.Dispose();            
                }
            }
            catch 
            { }

            if (excelConn != null)
                excelConn.Dispose();

            Environment.Exit(0);
        }
        #endregion

        #region UŻYTKOWE
        /// <summary>
        /// Accepts when the entered value, stripped of spaces and dashes, appears within the NIP or
        /// the EU NIP stored for the open company.
        /// </summary>
        private bool czyNipPoprawny(string nip)
        {
            var podmioty = sfera.PodajObiektTypu<InsERT.Moria.Klienci.IPodmioty>();
            nip = nip.Replace(" ", "").Replace("-", "");
            var firma = podmioty.ZnajdzMojaFirme();
            if (firma.Dane.NIP.Contains(nip) || firma.Dane.NIPUE.Contains(nip))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Opens the Sfera session in three steps, each of which throws on failure: connect to the
        /// database, check the operator password, then log the operator in. A connection error is
        /// rethrown as a plain Exception with a hint appended; a wrong password or a refused login
        /// throws ArgumentException. On success it also creates wyszukiwacz over the new handle,
        /// which the import needs.
        /// </summary>
        public Uchwyt UruchomSfere(
            string serwer,
            string baza,
            string login,
            string loginPass,
            bool autentykacja = true,
            string user = "sa",
            string pass = ""
            )
        {
            DanePolaczenia dane;
            Uchwyt uch;
            try
            {
                // With autentykacja true only server and database are passed, with true; otherwise
                // the SQL user and password from the arguments are added.
                if (autentykacja)
                    dane = DanePolaczenia.Jawne(serwer, baza, true);
                else
                    dane = DanePolaczenia.Jawne(serwer, baza, false, user, pass);
                uch = new MenedzerPolaczen().Polacz(dane, ProductId.Subiekt);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message + "\n\nSpróbuj dostosować program do wybranego podmiotu.\nKliknij w przycisk \"Dostosuj do wersji podmiotu\".");
            }

            // Sprawdź poprawność hasła
            if (!uch.SprawdzHaslo(login, loginPass))
            {
                // A wrong password ends here, before any login is attempted, so it gets its own
                // message apart from a refused login.
                throw new ArgumentException("Nieprawidłowa nazwa lub hasło użytkownika.");
            }

            // Zaloguj operatora Subiekta (ważne, by zrobić to przed rozpoczęciem pracy w Sferze)
            if (!uch.ZalogujOperatora(login, loginPass))
            {
                throw new ArgumentException("Nie udało się zalogować mimo poprawnego hasła.\n\nByć może przekroczono liczbę stanowisk.");
            }
            wyszukiwacz = new Wyszukiwacz(uch);
            return uch;
        }

        #endregion

        #region KLIKNIĘCIA
            
        /// <summary>
        /// Lets the user pick a .xlsx, .xls or .csv file; the stream is opened only to confirm the
        /// file can be read, then closed. Clearing arkuszeCombo makes the reader refill the sheet
        /// list for the new file before wczytajButton_Click loads it.
        /// </summary>
        private void przegladajButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();            
            dlg.Filter = "Wszystkie dostępne |*.xlsx;*.xls;*.csv| Skoroszyt Excel (*.xlsx)|*.xlsx| Skoroszyt Excel 97-2003 (*.xls)|*.xls| Plik CSV (*.csv)|*.csv";
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() == true)
            {
                try
                {
                    sciezkaTextBox.Text = dlg.FileName;
                    nazwaWczytanegoPlikuExcela = dlg.SafeFileName;
                    wczytajButton.IsEnabled = true;
                    System.IO.Stream plik = dlg.OpenFile();
                    if (plik != null)
                    {
                        plik.Dispose();
                        arkuszeCombo.Items.Clear();
                        wczytajButton_Click(sender, e);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Loads the file named in sciezkaTextBox. A non-null sender marks a user action: only then
        /// are errors shown and, on the first load, the field list built.
        /// arkuszeCombo_SelectionChanged calls it with null, so switching sheets reloads without
        /// messages.
        /// </summary>
        private void wczytajButton_Click(object sender, RoutedEventArgs e)
        {
            bool wyswietlajMessageBox = sender != null;
            try
            {                
                String path = sciezkaTextBox.Text.ToLower();               
                if(sender != null && ComboboxLista.Count() == 0)
                {
                    GenerujListy();
                }
                // The file format is chosen by the last letter of the path: "s" for .xls read
                // through OLE DB, "x" for .xlsx read through EPPlus, "v" for .csv read with the
                // settings chosen in CsvSettingsForm.
                if (path[path.Length - 1].Equals('s'))
                {
                    this.wczytajXLS(path, wyswietlajMessageBox);
                }
                else if (path[path.Length - 1].Equals('x'))
                {
                    wczytajXLSX(path, wyswietlajMessageBox);
                }
                else if (path[path.Length - 1].Equals('v'))
                {
                    wczytajCSV(path, wyswietlajMessageBox);
                }
                // Enabled after any load attempt, because each reader catches and reports its own
                // errors.
                zapiszSchematButton.IsEnabled = true;
                otworzSchematButton.IsEnabled = true;

            }
            catch (Exception ex)
            {
                if (sender != null)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #endregion

        #region FUNKCJE

        /// <summary>
        /// Copies a worksheet into a table of strings: sheet row 1 gives the column names and each
        /// later row a data row, with empty cells stored as "". Indexes run from 1 on the sheet and
        /// from 0 in the DataRow, hence dr[j - 1].
        /// </summary>
        DataTable WorksheetToDataTable(ExcelWorksheet oSheet)
        {
            var rows = oSheet.Dimension.End.Row;
            var columns = oSheet.Dimension.End.Column;
            int columnAdd = 1;
            var dt = new DataTable(oSheet.Name);
            DataRow dr = null;
            for (int i = 1; i <= rows; i++)
            {
                if (i > 1) dr = dt.Rows.Add();
                for (int j = 1; j <= columns; j++)
                {
                    if (i == 1)
                    {
                        if (oSheet.Cells[i, j].Value != null)
                        {
                            string rowColumn = oSheet.Cells[i, j].Value.ToString();
                            // A repeated header gets a numbered suffix: with columnAdd at 1, a
                            // second "Kwota" becomes "Kwota_2", and a third becomes "Kwota_3"
                            // because the "_2" is stripped before the next number is added.
                            while (dt.Columns.Contains(rowColumn))//if the name is dublicated
                            {
                                rowColumn = rowColumn.Replace("_" + columnAdd.ToString(), "") + "_" + (++columnAdd).ToString();
                            }
                            dt.Columns.Add(rowColumn);
                        }
                        else
                        {
                            // An empty header is added with an empty name, which DataTable
                            // replaces with a default ColumnN name.
                            dt.Columns.Add("");
                        };
                    }
                    else
                    {
                        if (oSheet.Cells[i, j].Value != null)
                        {
                            dr[j - 1] = oSheet.Cells[i, j].Value.ToString();
                        }
                        else
                        {
                            dr[j - 1] = "";
                        };
                    }
                }
                // The check follows the row just read, so the last row kept is sheet row 120001,
                // which is 120000 data rows after the header.
                if (i > 120000) break;
            }
            return dt;
        }
        /// <summary>
        /// Reads an .xls sheet through the Jet OLE DB provider; HDR=YES takes the first row as
        /// column names and IMEX=1 reads mixed-type columns as text. The sheet list comes from the
        /// schema table's TABLE_NAME values and is filled only while the combo is empty, so a
        /// reload keeps the user's sheet choice.
        /// </summary>
        private void wczytajXLS(String source, bool wyswietlajMessageBox = true)
        {
            dataGridView1.ItemsSource = null;
            DataTable dt1 = null;
            try
            {
                string connectionString = null;

                OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
                builder.Provider = "Microsoft.Jet.OleDb.4.0";
                builder.DataSource = source;
                builder["Extended Properties"] = "Excel 8.0;HDR=YES;IMEX=1";
                connectionString = builder.ConnectionString;
                excelConn?.Close();
                excelConn = new OleDbConnection(connectionString);
                excelConn.Open();
                dt1 = excelConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                if(arkuszeCombo.Items.Count == 0)
                {
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        arkuszeCombo.Items.Add(dt1.Rows[i]["TABLE_NAME"].ToString());
                    }
                    arkuszeCombo.SelectedIndex = 0;
                }
                
                String sheetName = arkuszeCombo.Text;
                            
                // The sheet name from the combo goes in brackets both in the query and as the
                // DataSet table name, and the same bracketed name fetches the table back.
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter("select * from [" + sheetName + "]", excelConn);
                DataSet ds = new DataSet();
                dataAdapter.Fill(ds, "[" + sheetName + "]");

                // Closed right after the fill; the rows stay in the DataSet.
                excelConn.Close();

                dTable = ds.Tables["[" + sheetName + "]"];
                PrzyporzadkujPolaDoKolumn();
            }
            catch (Exception ex)
            {
                if(wyswietlajMessageBox)
                    MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Reads an .xlsx file with EPPlus; worksheets are addressed from 1 here, so combo index 0
        /// maps to Worksheets[1].
        /// </summary>
        private void wczytajXLSX(String source, bool wyswietlajMessageBox = true)
        {
            dataGridView1.ItemsSource = null;

            try
            {
                using (ExcelPackage excelPackage = new ExcelPackage(new System.IO.FileInfo(source)))
                {
                    if (arkuszeCombo.Items.Count == 0)
                    {
                        for (int i = 0; i < excelPackage.Workbook.Worksheets.Count; i++)
                        {
                            arkuszeCombo.Items.Add(excelPackage.Workbook.Worksheets[i + 1].Name);
                        }
                        arkuszeCombo.SelectedIndex = 0;
                    }

                    dTable = WorksheetToDataTable(excelPackage.Workbook.Worksheets[arkuszeCombo.SelectedIndex + 1]);
                    PrzyporzadkujPolaDoKolumn();
                }
            }
            catch (Exception ex)
            {
                if (wyswietlajMessageBox)
                    MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Asks for delimiter, text qualifier and encoding in CsvSettingsForm; if the dialog is not
        /// confirmed, the grid stays empty while dTable keeps whatever was loaded before.
        /// </summary>
        private void wczytajCSV(String source, bool wyswietlajMessageBox = true)
        {
            dataGridView1.ItemsSource = null;

            try
            {
                CsvSettingsForm form = new CsvSettingsForm(this, source);
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    dTable = GetDataTableFromCsv(source, form.column, form.text, form.encode, CsvPierwszyHeader);
                    PrzyporzadkujPolaDoKolumn();
                }
            }
            catch (Exception ex)
            {
                if (wyswietlajMessageBox)
                    MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds one grid row per dTable column and guesses its field from ComboboxLista, ignoring
        /// case: an exact name match first, then the shortest field that contains the column name,
        /// then the longest field contained in the column name, else the first list entry. For
        /// example a column "NIP" gets "Podmiot-NIP", and "Kwota brutto" gets "Kwota", since "Kwota
        /// VAT" is not contained in it.
        /// </summary>
        private void PrzyporzadkujPolaDoKolumn()
        {
            wiersze = new List<DGVRow>();
           
            for (int i = 0; i < dTable.Columns.Count; i++)
            {
                SchematRow schemat = new SchematRow();
                // Every row shares the same ComboboxLista instance as its choices.
                schemat.ListaPolTw = ComboboxLista;                
                var znaleziono = ComboboxLista.Where(c => c.ToLower() == dTable.Columns[i].ColumnName.ToLower()).FirstOrDefault();

                if(znaleziono == null)              
                    znaleziono = ComboboxLista.OrderBy(c => c.Length).FirstOrDefault(c => c.ToLower().Contains(dTable.Columns[i].ColumnName.ToLower()));
                
                
                if (znaleziono == null)
                    znaleziono = ComboboxLista.OrderByDescending(c => c.Length).FirstOrDefault(c => dTable.Columns[i].ColumnName.ToLower().Contains(c.ToLower()));
            
                if(znaleziono != null)
                    schemat.WybranePole = znaleziono;
                else                    
                    schemat.WybranePole = schemat.ListaPolTw[0];

                wiersze.Add(new DGVRow() { ColExcel = dTable.Columns[i].ColumnName, schemat = schemat, Index = i }) ;
            }
            dataGridView1.ItemsSource = wiersze;
        }
        /// <summary>
        /// Fills the mapping choices; wczytajButton_Click calls it only while the list is empty.
        /// "---" is the one field SprawdzPolaSchematu lets several columns share and the value the
        /// reset button sets. After sorting, the order and first entry follow the current culture's
        /// string comparison, not the order added here.
        /// </summary>
        private void GenerujListy()
        {
            ComboboxLista.Add("Rodzaj");
            ComboboxLista.Add("Dokument");
            ComboboxLista.Add("Data dokumentu");
            ComboboxLista.Add("Data powstania");
            ComboboxLista.Add("Termin płatności");
            ComboboxLista.Add("Kwota");
            ComboboxLista.Add("Kwota VAT");
            ComboboxLista.Add("Tytułem");
            ComboboxLista.Add("MPP");
            ComboboxLista.Add("Waluta");
            ComboboxLista.Add("Rozliczony");
            ComboboxLista.Add("Podmiot-NIP");
            ComboboxLista.Add("Podmiot-Symbol");
            ComboboxLista.Add("Podmiot-Nazwa");   

            ComboboxLista.Add("Podmiot-Ulica");
            ComboboxLista.Add("Podmiot-Nr domu");
            ComboboxLista.Add("Podmiot-Nr lokalu");
            ComboboxLista.Add("Podmiot-Kod pocztowy");
            ComboboxLista.Add("Podmiot-Miejscowość");
            ComboboxLista.Add("Podmiot-Kraj");         
            ComboboxLista.Add("Podmiot-REGON");             
            ComboboxLista.Add("Podmiot-Email");
            ComboboxLista.Add("Podmiot-Telefon");
            ComboboxLista.Add("Podmiot-PW");

            ComboboxLista.Add("Podmiot-Rachunek Bankowy Nazwa");
            ComboboxLista.Add("Podmiot-Rachunek Bankowy Numer");

            ComboboxLista.Add("---");

            ComboboxLista.Sort();
        }
        
        #endregion

        #region OBSŁUGA IMPORTU

        /// <summary>
        /// Checks the mapping and starts the import. Scanning the grid in column order, it needs a
        /// Dokument column, a Kwota column and a column matching the lookup key chosen in
        /// rozpoznajCombo, and stops scanning once all three are seen. The key is checked first, so
        /// a missing key is reported even when Dokument or Kwota is missing as well; a null sender
        /// suppresses the messages.
        /// </summary>
        private void importButton_Click(object sender, RoutedEventArgs e)
        {
            bool czyPoleKlucza = false, czyDokument = false, czyKwota = false;
            var WybranyKluczWyszukiwania = rozpoznajCombo.SelectedValue.ToString();

            for (int i = 0; i < dTable.Columns.Count; i++)
            {
                schemat[i] = (dataGridView1.Items[i] as DGVRow).schemat.WybranePole;
                if (schemat[i] == "Dokument")
                {
                    czyDokument = true;
                } else if (schemat[i] == "Kwota") {
                    czyKwota = true;
                }
                //sprawdź czy wybrano przynajmniej pole po którym można rozpoznawać podmiot
                if ((WybranyKluczWyszukiwania == "NIP") && (schemat[i] == "Podmiot-NIP"))
                {
                    czyPoleKlucza = true;
                    // The chosen key is stored in the static WyszukiwaczUstawienia settings rather
                    // than passed to the worker.
                    WyszukiwaczUstawienia.KluczWyszukiwania = EKluczWyszukiwania.NIP;
                }
                else if ((WybranyKluczWyszukiwania == "Symbol") && (schemat[i] == "Podmiot-Symbol"))
                {
                    czyPoleKlucza = true;
                    WyszukiwaczUstawienia.KluczWyszukiwania = EKluczWyszukiwania.Symbol;
                }
                else if ((WybranyKluczWyszukiwania == "E-mail") && (schemat[i] == "Podmiot-Email"))
                {
                    czyPoleKlucza = true;
                    WyszukiwaczUstawienia.KluczWyszukiwania = EKluczWyszukiwania.Email;
                }
                else if ((WybranyKluczWyszukiwania == "Nazwa") && (schemat[i] == "Podmiot-Nazwa"))
                {
                    czyPoleKlucza = true;
                    WyszukiwaczUstawienia.KluczWyszukiwania = EKluczWyszukiwania.Nazwa;
                }
                else if ((WybranyKluczWyszukiwania == "Dowolne Pole Własne zwykłe") && (schemat[i] == "Podmiot-PW"))
                {
                    czyPoleKlucza = true;
                    WyszukiwaczUstawienia.KluczWyszukiwania = EKluczWyszukiwania.PW;
                }
                if(czyDokument && czyKwota && czyPoleKlucza)
                {
                    break;
                }

            }
            if (!czyPoleKlucza)
            {
                if(sender != null)
                MessageBox.Show("Nie ustawiono na schemacie pola, według którego rozpoznawany ma być podmiot.\n\nWybrałeś do rozpoznawania pole \"" + WybranyKluczWyszukiwania + "\" zatem na schemacie należy również takie pole wskazać.", 
                    "Błąd", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if(czyKwota && czyDokument)
            {
               // A running import is not restarted. The counters are reset to "0" here because
               // importWorker_ProgressChanged parses and increments their text.
               if(!importWorker.IsBusy)
               { 
                    raportWindow = new RaportWindow();
                    pomyslnieLabel.Content = "0";
                    blednieLabel.Content = "0";
                    // Options and the schema snapshot are taken on the UI thread before the worker
                    // starts.
                    PobierzUstawieniaZGUI();                   
                    PobierzSchematImportu();
                    if (SprawdzPolaSchematu())
                    {
                        if(!importWorker.IsBusy)
                        {
                            ZmienStanUI(false);
                            // The licence is checked again at every import; if that fails, demo
                            // stays on for the rest of the session, so this and later imports stop
                            // after 5 rows. The import still starts.
                            if (!demo && !UstawieniaGlobalne.CzyWaznaLicencja(nip))
                            {
                                demo = true;
                                kupLabel.Visibility = Visibility.Visible;
                                if(sender != null)
                                {
                                    MessageBox.Show("Nie udało się pobrać danych licencji. Być może w trakcie działania programu licencja właśnie wygasła lub nastąpił problem z połączeniem internetowym lub chwilowo nie działa serwer licencji.\n\nProgram przechodzi w tryb demo. Jeżeli posiadasz aktywną licencję, uruchom program ponownie i sprawdź status licencji.",
                                    "Błąd licencji", MessageBoxButton.OK, MessageBoxImage.Error);
                                }
                                
                            }
                            importWorker.RunWorkerAsync();
                        }
                    }
                }
            }
            else
            {
                if(sender != null)
                MessageBox.Show("Nie wybrano wszystkich obowiązkowych pól: Dokument i Kwota.", "Błąd", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Runs on the worker thread and imports each dTable row in turn, stopping on cancellation
        /// or, in demo mode, after rows 0 to 4. Each row gets a fresh settlement and counterparty
        /// draft; every mapped cell goes to wyszukiwacz.ZnajdzCeche with its field name, and the
        /// errors it returns are collected on the row's WynikOperacji. An exception marks that row
        /// as Blad and the loop goes on with the next one.
        /// </summary>
        private void importWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var rozrachunki = sfera.PodajObiektTypu<IRozrachunki>();
            // Points wyszukiwacz at the handle and marks the operation as an import in the shared
            // settings before the loop.
            wyszukiwacz.sfera = sfera;
            WyszukiwaczUstawienia.RodzajOperacji = ERodzajOperacji.Import;

            for(int wiersz = 0; wiersz < dTable.Rows.Count; wiersz++)
            {
                if (importWorker.CancellationPending || (demo && wiersz >= 5))
                {
                    break;
                }

                WynikOperacji operacja = new WynikOperacji();
                // Row 0 of dTable is row 2 of the source, since row 1 held the headers.
                operacja.WierszExcela = wiersz + 2;
                IRozrachunek rozrachunek = rozrachunki.Utworz();
                PreKontrahent kontrahent = new PreKontrahent();
                try
                {
                    // The default kind from rodzajeCombo is applied before the mapped columns are
                    // processed.
                    wyszukiwacz.ZnajdzCeche("Rodzaj", WyszukiwaczUstawienia.RodzajDomyslny, kontrahent, rozrachunek);

                    for (int kol = 0; kol < dTable.Columns.Count; kol++)
                    {                
                        string pole = (dataGridView1.Items[kol] as DGVRow).schemat.WybranePole;
                        string wartosc = dTable.Rows[wiersz].ItemArray[kol].ToString();                             
                        operacja.DodajBledyPodOperacji(wyszukiwacz.ZnajdzCeche(pole, wartosc, kontrahent, rozrachunek));                 
                    }
                    // Read after all columns are applied, so the report shows the title the mapped
                    // cells produced.
                    operacja.Dokument = rozrachunek.Dane.DokumentZrodlowy;

                    // An existing counterparty is reused and, with the option on, updated from the
                    // row; otherwise a new one is added, and a failure there ends the row with a
                    // prefixed message.
                    Podmiot p = wyszukiwacz.ZnajdzPodmiot(kontrahent, operacja.PW);
                    if (p != null)
                    {
                        if(WyszukiwaczUstawienia.AktualizujDaneKontrahenta)
                        {                            
                            p = wyszukiwacz.AktualizujPodmiot(p, kontrahent);
                        }
                        rozrachunek.Dane.Podmiot = p;
                    }
                    else
                    {
                        try
                        {
                            rozrachunek.Dane.Podmiot = wyszukiwacz.DodajPodmiot(kontrahent);
                        }
                        catch(Exception ex)
                        {
                            throw new Exception("Błąd podczas dodawania podmiotu: " + ex.Message);
                        }
                    }
                    // The report name comes from the counterparty actually assigned, whether found
                    // or added.
                    operacja.Nazwa = rozrachunek.Dane.Podmiot.NazwaSkrocona;


                    // With duplicate control on and a non-blank title, the row is rejected when a
                    // settlement of the same subtype already has that title, compared ignoring
                    // case, and has either no counterparty or this row's counterparty.
                    if (WyszukiwaczUstawienia.KontrolaDuplikacji && !string.IsNullOrWhiteSpace(rozrachunek.Dane.DokumentZrodlowy))
                    {
                        var dokument = rozrachunki.Dane.Wszystkie().FirstOrDefault(x => (x.Podmiot_Id == null || x.Podmiot_Id == rozrachunek.Dane.Podmiot_Id) && x.Podtyp.Id == rozrachunek.Dane.Podtyp.Id && x.DokumentZrodlowy.ToLower() == rozrachunek.Dane.DokumentZrodlowy.ToLower());
                        if (dokument != null)
                            throw new Exception("Kontrola duplikacji - istnieje już rozrachunek tego rodzaju, dla tego podmiotu i o takim tytule");
                    }    
                    

                    // A saved row counts as Dodano even if settling it afterwards fails; that
                    // error is only recorded in Bledy. Settling runs when the row asked for it or
                    // the global option is on.
                    if (rozrachunek.Zapisz())
                    {
                        operacja.Status = EStatusOperacji.Dodano;
                        try
                        {
                            if (operacja.CzyRozliczyc || WyszukiwaczUstawienia.UstawJakoRozliczone)
                            {                                
                                wyszukiwacz.RozliczRozrachunek(rozrachunek.Dane);
                            }
                        }
                        catch (Exception ex)
                        {
                            operacja.Bledy = "Rozrachunek zapisano, ale wystąpił błąd podczas jego rozliczania: " + ex.Message;
                        }

                    }

                    else
                    {
                        // On a failed save the validation messages are gathered through
                        // WypiszBledy and Rozszerzenia.getBledy and rethrown, so the catch below
                        // treats them like any other error.
                        rozrachunek.WypiszBledy();
                        operacja.Bledy = Rozszerzenia.getBledy();
                        throw new Exception(operacja.Bledy);
                    }
                }
                catch (Exception ex)
                {
                    // Rows that failed before a counterparty was set appear as "(---)" in the
                    // report.
                    if (operacja.Nazwa == null || (operacja.Nazwa != null && operacja.Nazwa == ""))
                        operacja.Nazwa = "(---)";
                    
                    if (rozrachunek != null)
                    {
                        rozrachunek.WypiszBledy();
                        operacja.Bledy = ex.Message + "\n" + Rozszerzenia.getBledy();
                    }
                    else
                        operacja.Bledy = ex.Message;

                    operacja.Status = EStatusOperacji.Blad;
                    if (rozrachunek != null)
                        rozrachunek.Dispose();
                    // Clears the shared error text so the next row starts without this row's
                    // messages.
                    Rozszerzenia.bledy = null;
                }
                finally
                {
                    try { rozrachunek.Dispose(); }
                    catch { }
                }

                if (operacja != null)
                {
                    operacja.WierszExcela = wiersz + 2;
                }

                // The percentage uses the row index before counting this row, so with 4 rows it
                // reports 0, 25, 50 and 75, and RunWorkerCompleted sets 100. The WynikOperacji
                // travels to the UI thread as UserState.
                importWorker.ReportProgress((wiersz * 100 / dTable.Rows.Count), operacja);
            }
        }
        /// <summary>
        /// Runs on the UI thread: adds the row to the report and increments the success or error
        /// counter by parsing its label text; any status other than Blad counts as success.
        /// </summary>
        private void importWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            WynikOperacji operacja = e.UserState as WynikOperacji;
            progressBar.Value = e.ProgressPercentage >= 100 ? 100 : e.ProgressPercentage;
            if(operacja != null)
            {    
                raportWindow.DodajInfo(operacja);
                if(operacja.Status != EStatusOperacji.Blad)
                {
                    int wartoscPom = int.Parse(pomyslnieLabel.Content.ToString());
                    pomyslnieLabel.Content = (wartoscPom + 1).ToString();
                    
                }
                else
                {
                    int wartoscBlad = int.Parse(blednieLabel.Content.ToString());
                    blednieLabel.Content = (wartoscBlad + 1).ToString();
                }
            }
      
        }
        /// <summary>
        /// Runs after completion or cancellation: unlocks the controls and shows the report for
        /// this run.
        /// </summary>
        private void importWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.Value = 100;
            ZmienStanUI(true);
            raportWindow.Show();
        }
        private void pokazButton_Click(object sender, RoutedEventArgs e)
        {
            if(raportWindow != null)
            {
                raportWindow.Show();
            }
        }
        private void zatrzymajButton_Click(object sender, RoutedEventArgs e)
        {
            importWorker.CancelAsync();
        }
        /// <summary>
        /// Copies the window options into the static WyszukiwaczUstawienia before the import;
        /// IsChecked.Value throws if a checkbox is in the null state.
        /// </summary>
        private void PobierzUstawieniaZGUI()
        {
            WyszukiwaczUstawienia.RodzajDomyslny = rodzajeCombo.Text;
            WyszukiwaczUstawienia.UstawJakoRozliczone = ustawJakoRozliczoneCheckBox.IsChecked.Value;
            WyszukiwaczUstawienia.AktualizujDaneKontrahenta = aktualizujKhCheckBox.IsChecked.Value;
            WyszukiwaczUstawienia.KontrolaDuplikacji = kontrolaDuplikacjiCheckBox.IsChecked.Value;
        }
        /// <summary>
        /// Rebuilds SchematImportu from the grid rows, one per dTable column.
        /// </summary>
        private List<DGVRow> PobierzSchematImportu()
        {
            SchematImportu = new List<DGVRow>();

            for (int i = 0; i < dTable.Columns.Count; i++)
            {
                SchematImportu.Add(dataGridView1.Items[i] as DGVRow);
            }
            return SchematImportu;
        }
        /// <summary>
        /// Rejects a mapping in which any field other than "---" is chosen for more than one
        /// column; for example two columns set to "Kwota" give a count of 2 and a warning. Groups
        /// are checked largest first, so the warning names the most repeated field apart from
        /// "---".
        /// </summary>
        private bool SprawdzPolaSchematu()
        {
            var res = from t in wiersze
                      group t by t.schemat.WybranePole into sums
                      let count = sums.Count()
                      let pole = sums.Key
                      select new { pole, ile = count };
            foreach (var item in res.OrderByDescending(x=>x.ile))
            {
                if (item.ile > 1)
                {
                        if (!JestPolemMulti(item.pole))
                        {
                            MessageBox.Show("Pole \"" + item.pole + "\" wybrano kilkukrotnie na schemacie.\n\nPopraw schemat i przypisz to pole tylko do jednej kolumny.", "Błędny schemat", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }
                }      
            }

            return true;
        }
        /// <summary>
        /// Only "---" may be chosen for several columns.
        /// </summary>
        private bool JestPolemMulti(string nazwa)
        {
            if (nazwa == "---")
            {
                return true;
            }
            return false;
        }
       
        /// <summary>
        /// Locks or unlocks the inputs for an import; the stop button is not locked and is shown in
        /// bold while the import runs.
        /// </summary>
        private void ZmienStanUI(bool stan)
        {
            importButton.IsEnabled = stan;
            przegladajButton.IsEnabled = stan;
            wczytajButton.IsEnabled = stan;
            dataGridView1.IsEnabled = stan;
            rozpoznajCombo.IsEnabled = stan;     
            if(!stan)
            {
                zatrzymajButton.FontWeight = FontWeights.Bold;
            }
            else
            {
                zatrzymajButton.FontWeight = FontWeights.Normal;
            }
            pokazButton.IsEnabled = stan;
            rodzajeCombo.IsEnabled = stan;
            arkuszeCombo.IsEnabled = stan;
            aktualizujKhCheckBox.IsEnabled = stan;
            ustawJakoRozliczoneCheckBox.IsEnabled = stan;
            kontrolaDuplikacjiCheckBox.IsEnabled = stan;
        }
        #endregion
        /// <summary>
        /// Opens a fixed web page in the default browser.
        /// </summary>
        private void Strona_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example");
        }

        /// <summary>
        /// Opens a new message with a preset subject in the default mail client.
        /// </summary>
        private void Email_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start("mailto:contact@vendor.example?subject=W sprawie programu Subiekt Nexo Import XLS - Rozrachunki");
        }

        private void Kup_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/realizacje/programy/subiekt_nexo_import_rozrachunkow.html");
        }
        
        /// <summary>
        /// Opens the link's address through the shell and marks the navigation as handled so the
        /// window does not navigate itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Writes the current mapping as one line of quoted fields joined by ';', for example
        /// columns mapped to Rodzaj and Kwota give "Rodzaj";"Kwota" once the trailing ';' is
        /// removed. otworzSchematButton_Click reads this format back.
        /// </summary>
        private void zapiszSchematButton_Click(object sender, RoutedEventArgs e)
        {
            string wiersz = "";

            for (int i = 0; i < wiersze.Count(); i++)
            {
                wiersz += "\"" + wiersze.ElementAt(i).schemat.WybranePole + "\";";
            }
            wiersz = wiersz.Remove(wiersz.Length - 1);

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Pliki schematów|*.impsch";
            dlg.Title = "Zapisz schemat importu";
            dlg.FileName = "Schemat importu " + nazwaWczytanegoPlikuExcela + ".impsch";
            Nullable<bool> result = dlg.ShowDialog();

            if (result == true)
            {
                try
                {
                    System.IO.File.WriteAllText(dlg.FileName, wiersz);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
         }

        /// <summary>
        /// Needs a loaded file, since the schema is applied to wiersze. The file is parsed with ';'
        /// and '"' and no header row, so its single line becomes row 0.
        /// </summary>
        private void otworzSchematButton_Click(object sender, RoutedEventArgs e)
        {
            if(wiersze != null)
            { 
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "Plik schematu importu |*.impsch";
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;
                Nullable<bool> result = dlg.ShowDialog();
                if (result == true)
                {                
                    try
                    {
                        if (dlg.FileName != null)
                        {                           
                            wczytanySchematDT = GetDataTableFromCsv(dlg.FileName, CsvKolumna, CsvSeparator, kodowanie: CsvKodowanie, firstRowHeader: false);                          
                            WczytajSchematNaDGV();                          
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            else
            {
                MessageBox.Show("Musisz wczytać plik, który chce importować");
            }
        }

        /// <summary>
        /// Applies row 0 of the loaded schema to the grid column by column, up to the smaller of
        /// the two column counts. On a count mismatch it asks first, unless wyswietlajBledy is
        /// false. Setting ItemsSource to null and back makes the grid show the new selections.
        /// </summary>
        private void WczytajSchematNaDGV(bool wyswietlajBledy = true)
        {
            if (wczytanySchematDT != null)
            {
                int countWczytany = wczytanySchematDT.Columns.Count;
                var czyKontynuowac = true;
                if (wyswietlajBledy && countWczytany != wiersze.Count)
                {
                    if (MessageBox.Show("Ilość kolumn w pliku importu i w pliku schematu się nie zgadza. Czy chcesz otworzyć ten schemat mimo to?", "Czy na pewno chcesz otworzyć?",
                                                                   MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                    {
                        czyKontynuowac = false;
                    }
                }
                if (czyKontynuowac)
                {
                    for (int i = 0; i < countWczytany; i++)
                    {
                        if (wiersze.Count > i && wczytanySchematDT.Columns.Count > i)
                        {
                            wiersze[i].schemat.WybranePole = wczytanySchematDT.Rows[0][i].ToString();
                        }
                    }
                    dataGridView1.ItemsSource = null;
                    dataGridView1.ItemsSource = wiersze;
                }
            }
        }
        
        /// <summary>
        /// Resets every column to the first entry of the sorted field list.
        /// </summary>
        private void wyczyscSchematButton_Click(object sender, RoutedEventArgs e)
        {
            if(wiersze != null)
            {
                for (int i = 0; i < wiersze.Count(); i++)
                {
                    wiersze[i].schemat.WybranePole = ComboboxLista.FirstOrDefault();
                }
                dataGridView1.ItemsSource = null;
                dataGridView1.ItemsSource = wiersze;
            }
        }
        
        /// <summary>
        /// Parses a delimited file with GenericParser into a DataTable using the given delimiter,
        /// text qualifier and encoding name; Encoding.GetEncoding throws for an unknown name, which
        /// the callers catch and show. With firstRowHeader false every line is a data row.
        /// </summary>
        public DataTable GetDataTableFromCsv(string path, char column, char text, string kodowanie = "utf-8", bool firstRowHeader = true)
        {
            DataTable dt;
            using (GenericParserAdapter parser = new GenericParserAdapter(path))
            {
                parser.MaxBufferSize = 98000;
                parser.MaxRows = 0;
                var encoding = Encoding.GetEncoding(kodowanie);
                parser.SetDataSource(path, encoding);
                parser.ColumnDelimiter = column;
                parser.TextQualifier = text;
                parser.FirstRowHasHeader = firstRowHeader;
                dt = parser.GetDataTable();
            }

            return dt;
        }

        

        /// <summary>
        /// Opens the suggestion form modally with the tax number and the add-in data.
        /// </summary>
        private void labelWyslijSugestie_MouseUp(object sender, MouseButtonEventArgs e)
        {         
            ApiNexoDodatki.ZglosSugestieWindow zsw = new ApiNexoDodatki.ZglosSugestieWindow(nip, UstawieniaGlobalne.Pobierz_DaneDodatku(), "");
            zsw.ShowDialog();
        }
        /// <summary>
        /// Error reports are refused while the constructor's version check has found a newer
        /// version.
        /// </summary>
        private void labelZglosBlad_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if(czyJestNowszaWersja)
            {
                MessageBox.Show("Przed zgłoszeniem błędu zaktualizuj program do najnowszej wersji", "Zaktualizuj program", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                ApiNexoDodatki.ZglosBladWindow zgloszenie = new ApiNexoDodatki.ZglosBladWindow(nip, UstawieniaGlobalne.Pobierz_DaneDodatku(), "");
                zgloszenie.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reloads the file for the newly chosen sheet with a null sender, so errors stay silent
        /// and the field list is not rebuilt.
        /// </summary>
        private void arkuszeCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            wczytajButton_Click(null, null);
        }

        /// <summary>
        /// Cancels the new browser window and passes the browser's StatusText to Process.Start
        /// instead.
        /// </summary>
        private void webBrowser_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.WebBrowser wb = sender as System.Windows.Forms.WebBrowser;
            if (wb != null)
            {
                e.Cancel = true;
                Process.Start(wb.StatusText);
            }
        }
        #region UI ZAPIS I WCZYTANIE
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            
            
        }
        /// <summary>
        /// Saves the selected kind, the lookup key and two of the checkboxes to user settings; does
        /// nothing until UI_Zaladowane is set, and any error is ignored.
        /// </summary>
        private void UI_Zapisz()
        {
            if (UI_Zaladowane)
            {
                try
                {
                    Nexo_Importer.Properties.Settings.Default.UI_RodzajIdx = rodzajeCombo.SelectedIndex;
                    Nexo_Importer.Properties.Settings.Default.UI_RozpoznawanieIdx = rozpoznajCombo.SelectedIndex;
                    Nexo_Importer.Properties.Settings.Default.UI_AktualizujKh = aktualizujKhCheckBox.IsChecked.Value;
                    Nexo_Importer.Properties.Settings.Default.UI_KontrolaDuplikacji = kontrolaDuplikacjiCheckBox.IsChecked.Value;

                    Nexo_Importer.Properties.Settings.Default.Save();

                }
                catch (Exception)
                { }
            }
        }
        /// <summary>
        /// A settings error is swallowed; controls assigned before it keep their new state and the
        /// rest keep their XAML defaults.
        /// </summary>
        private void UI_Wczytaj()
        {
            try { 
                rodzajeCombo.SelectedIndex = Nexo_Importer.Properties.Settings.Default.UI_RodzajIdx;
                rozpoznajCombo.SelectedIndex = Nexo_Importer.Properties.Settings.Default.UI_RozpoznawanieIdx;
                aktualizujKhCheckBox.IsChecked = Nexo_Importer.Properties.Settings.Default.UI_AktualizujKh;
                kontrolaDuplikacjiCheckBox.IsChecked = Nexo_Importer.Properties.Settings.Default.UI_KontrolaDuplikacji;
            }
            catch(Exception)
            {

            }
        }
        /// <summary>
        /// Option changes are saved only after the first render.
        /// </summary>
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(UI_Zaladowane)
                UI_Zapisz();
        }
        /// <summary>
        /// False until ContentRendered, so changes made while the window is being built are not
        /// saved.
        /// </summary>
        private Boolean UI_Zaladowane = false;
        #endregion 

        #region Przycisk Reset (DataGridView)
        /// <summary>
        /// The row index comes from the clicked button's ToolTip text; when it parses, that row is
        /// reset to "---" and the grid is re-bound.
        /// </summary>
        private void dgvButtonReset_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button b = sender as Button;
                int wiersz;
                if(!string.IsNullOrWhiteSpace(b?.ToolTip?.ToString()))
                {
                    if(int.TryParse(b.ToolTip.ToString(),out wiersz))
                    {                        
                        if (wiersz > -1 && wiersz <= wiersze.Count)
                        {
                            var pustePole = ComboboxLista.FirstOrDefault(x => x == "---");
                            if (pustePole != null)
                            {
                                wiersze[wiersz].schemat.WybranePole = pustePole;                                
                                dataGridView1.ItemsSource = null;
                                dataGridView1.ItemsSource = wiersze;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        private void DgvComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Checkbox changes are saved only after the first render.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if(UI_Zaladowane)
                UI_Zapisz();
        }
    }
}
