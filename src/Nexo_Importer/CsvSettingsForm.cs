/*
 * Dialog that sets how a CSV file is read: encoding, column separator and text qualifier. On Load
 * and on every change to those controls, ustawParametry copies the choices into the public fields
 * column, text and encode. podglad then reloads a preview of the file at path through
 * wizardForm.GetDataTableFromCsv. After OK, the caller reads the three fields.
 */
using System.Data;
using System;
using System.Windows.Forms;

namespace Nexo_Importer
{
    public partial class CsvSettingsForm : Form
    {
        MainWindow wizardForm;
        public char column;
        public char text;
        public string encode;
        string path;

        public CsvSettingsForm(MainWindow wizardForm, string path)
        {
            InitializeComponent();

            this.wizardForm = wizardForm;
            this.path = path;

            comboBoxKodowanie.SelectedIndex = 0;
            comboBoxSeparator.SelectedIndex = 0;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {

            ustawParametry();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Only one radio button in the group can be checked, so only one assignment takes effect;
        /// the Średnik default gives ';'. Any qualifier other than a double quote gives '\''.
        /// Example: Tabulator with ' gives column '\t' and text '\''.
        /// </summary>
        private void ustawParametry()
        {
            if (radioButtonPrzecinek.Checked)
            {
                column = ',';
            }
            if (radioButtonSpacja.Checked)
            {
                column = ' ';
            }
            if (radioButtonSrednik.Checked)
            {
                column = ';';
            }
            if (radioButtonTabulator.Checked)
            {
                column = '\t';
            }

            if (comboBoxSeparator.Text == "\"")
            {
                text = '\"';
            }
            else
            {
                text = '\'';
            }

            encode = comboBoxKodowanie.Text;
        }


        /// <summary>
        /// Needs ustawParametry to have run first. It lists at most five column names and the
        /// first-column value of at most five rows, then disposes the table.
        /// </summary>
        private void podglad()
        {
            dgvKolumny.Rows.Clear();
            dgvTresc.Rows.Clear();
            // wczytanie csv
            DataTable csv = wizardForm.GetDataTableFromCsv(path, column, text, encode, true);
            for (int i = 0; i < csv.Columns.Count && i < 5; i++)
            {
                dgvKolumny.Rows.Add(csv.Columns[i].ColumnName);
            }
            for (int i = 0; i < csv.Rows.Count && i < 5; i++)
            {
                dgvTresc.Rows.Add(csv.Rows[i][0]);
            }
            csv.Dispose();
        }

        private void CsvSettingsForm_Load(object sender, EventArgs e)
        {
            ustawParametry();
            podglad();
        }

        private void buttonAnuluj_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Also wired to the separator combo box and to all four column-separator radio buttons.
        /// </summary>
        private void comboBoxKodowanie_SelectedIndexChanged(object sender, EventArgs e)
        {
            ustawParametry();
            podglad();
        }
    }
}
