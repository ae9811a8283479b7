namespace Nexo_Importer
{
    partial class CsvSettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonOk = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvTresc = new System.Windows.Forms.DataGridView();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.Kolumny = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvKolumny = new System.Windows.Forms.DataGridView();
            this.buttonAnuluj = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxSeparator = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.radioButtonSpacja = new System.Windows.Forms.RadioButton();
            this.radioButtonSrednik = new System.Windows.Forms.RadioButton();
            this.radioButtonPrzecinek = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonTabulator = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxKodowanie = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTresc)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKolumny)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonOk.Location = new System.Drawing.Point(53, 346);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(103, 42);
            this.buttonOk.TabIndex = 19;
            this.buttonOk.Text = "Otwórz";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "Zawartość";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dgvTresc
            // 
            this.dgvTresc.AllowUserToAddRows = false;
            this.dgvTresc.AllowUserToDeleteRows = false;
            this.dgvTresc.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTresc.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1});
            this.dgvTresc.Location = new System.Drawing.Point(6, 19);
            this.dgvTresc.Name = "dgvTresc";
            this.dgvTresc.ReadOnly = true;
            this.dgvTresc.RowHeadersVisible = false;
            this.dgvTresc.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvTresc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvTresc.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvTresc.Size = new System.Drawing.Size(133, 141);
            this.dgvTresc.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dgvTresc);
            this.groupBox3.Location = new System.Drawing.Point(164, 166);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(145, 166);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Podgląd zawartości";
            // 
            // Kolumny
            // 
            this.Kolumny.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Kolumny.HeaderText = "Kolumny";
            this.Kolumny.Name = "Kolumny";
            this.Kolumny.ReadOnly = true;
            this.Kolumny.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dgvKolumny
            // 
            this.dgvKolumny.AllowUserToAddRows = false;
            this.dgvKolumny.AllowUserToDeleteRows = false;
            this.dgvKolumny.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvKolumny.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Kolumny});
            this.dgvKolumny.Location = new System.Drawing.Point(6, 19);
            this.dgvKolumny.Name = "dgvKolumny";
            this.dgvKolumny.ReadOnly = true;
            this.dgvKolumny.RowHeadersVisible = false;
            this.dgvKolumny.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvKolumny.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgvKolumny.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvKolumny.Size = new System.Drawing.Size(133, 141);
            this.dgvKolumny.TabIndex = 0;
            // 
            // buttonAnuluj
            // 
            this.buttonAnuluj.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonAnuluj.Location = new System.Drawing.Point(162, 346);
            this.buttonAnuluj.Name = "buttonAnuluj";
            this.buttonAnuluj.Size = new System.Drawing.Size(103, 42);
            this.buttonAnuluj.TabIndex = 18;
            this.buttonAnuluj.Text = "Anuluj";
            this.buttonAnuluj.UseVisualStyleBackColor = true;
            this.buttonAnuluj.Click += new System.EventHandler(this.buttonAnuluj_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dgvKolumny);
            this.groupBox2.Location = new System.Drawing.Point(9, 166);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(145, 166);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Podgląd kolumn:";
            // 
            // comboBoxSeparator
            // 
            this.comboBoxSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSeparator.FormattingEnabled = true;
            this.comboBoxSeparator.Items.AddRange(new object[] {
            "\"",
            "'"});
            this.comboBoxSeparator.Location = new System.Drawing.Point(107, 79);
            this.comboBoxSeparator.Name = "comboBoxSeparator";
            this.comboBoxSeparator.Size = new System.Drawing.Size(33, 21);
            this.comboBoxSeparator.TabIndex = 15;
            this.comboBoxSeparator.SelectedIndexChanged += new System.EventHandler(this.comboBoxKodowanie_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Separator tekstu: ";
            // 
            // radioButtonSpacja
            // 
            this.radioButtonSpacja.AutoSize = true;
            this.radioButtonSpacja.Location = new System.Drawing.Point(227, 19);
            this.radioButtonSpacja.Name = "radioButtonSpacja";
            this.radioButtonSpacja.Size = new System.Drawing.Size(58, 17);
            this.radioButtonSpacja.TabIndex = 3;
            this.radioButtonSpacja.Text = "Spacja";
            this.radioButtonSpacja.UseVisualStyleBackColor = true;
            this.radioButtonSpacja.CheckedChanged += new System.EventHandler(this.comboBoxKodowanie_SelectedIndexChanged);
            // 
            // radioButtonSrednik
            // 
            this.radioButtonSrednik.AutoSize = true;
            this.radioButtonSrednik.Checked = true;
            this.radioButtonSrednik.Location = new System.Drawing.Point(160, 19);
            this.radioButtonSrednik.Name = "radioButtonSrednik";
            this.radioButtonSrednik.Size = new System.Drawing.Size(61, 17);
            this.radioButtonSrednik.TabIndex = 2;
            this.radioButtonSrednik.TabStop = true;
            this.radioButtonSrednik.Text = "Średnik";
            this.radioButtonSrednik.UseVisualStyleBackColor = true;
            this.radioButtonSrednik.CheckedChanged += new System.EventHandler(this.comboBoxKodowanie_SelectedIndexChanged);
            // 
            // radioButtonPrzecinek
            // 
            this.radioButtonPrzecinek.AutoSize = true;
            this.radioButtonPrzecinek.Location = new System.Drawing.Point(82, 19);
            this.radioButtonPrzecinek.Name = "radioButtonPrzecinek";
            this.radioButtonPrzecinek.Size = new System.Drawing.Size(72, 17);
            this.radioButtonPrzecinek.TabIndex = 1;
            this.radioButtonPrzecinek.Text = "Przecinek";
            this.radioButtonPrzecinek.UseVisualStyleBackColor = true;
            this.radioButtonPrzecinek.CheckedChanged += new System.EventHandler(this.comboBoxKodowanie_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonSpacja);
            this.groupBox1.Controls.Add(this.radioButtonSrednik);
            this.groupBox1.Controls.Add(this.radioButtonPrzecinek);
            this.groupBox1.Controls.Add(this.radioButtonTabulator);
            this.groupBox1.Location = new System.Drawing.Point(9, 106);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(300, 54);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Separator kolumn";
            // 
            // radioButtonTabulator
            // 
            this.radioButtonTabulator.AutoSize = true;
            this.radioButtonTabulator.Location = new System.Drawing.Point(6, 19);
            this.radioButtonTabulator.Name = "radioButtonTabulator";
            this.radioButtonTabulator.Size = new System.Drawing.Size(70, 17);
            this.radioButtonTabulator.TabIndex = 0;
            this.radioButtonTabulator.Text = "Tabulator";
            this.radioButtonTabulator.UseVisualStyleBackColor = true;
            this.radioButtonTabulator.CheckedChanged += new System.EventHandler(this.comboBoxKodowanie_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label2.Location = new System.Drawing.Point(24, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(242, 23);
            this.label2.TabIndex = 12;
            this.label2.Text = "Ustawienia pliku CSV";
            // 
            // comboBoxKodowanie
            // 
            this.comboBoxKodowanie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxKodowanie.FormattingEnabled = true;
            this.comboBoxKodowanie.Items.AddRange(new object[] {
            "UTF-8",
            "UTF-16",
            "windows-1250",
            "ISO-8859-2"});
            this.comboBoxKodowanie.Location = new System.Drawing.Point(107, 52);
            this.comboBoxKodowanie.Name = "comboBoxKodowanie";
            this.comboBoxKodowanie.Size = new System.Drawing.Size(202, 21);
            this.comboBoxKodowanie.TabIndex = 11;
            this.comboBoxKodowanie.SelectedIndexChanged += new System.EventHandler(this.comboBoxKodowanie_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "Kodowanie:";
            // 
            // CsvSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 400);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.buttonAnuluj);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.comboBoxSeparator);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxKodowanie);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CsvSettingsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ustawienia odczytu CSV";
            this.Load += new System.EventHandler(this.CsvSettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTresc)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvKolumny)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridView dgvTresc;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Kolumny;
        private System.Windows.Forms.DataGridView dgvKolumny;
        private System.Windows.Forms.Button buttonAnuluj;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBoxSeparator;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioButtonSpacja;
        private System.Windows.Forms.RadioButton radioButtonSrednik;
        private System.Windows.Forms.RadioButton radioButtonPrzecinek;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonTabulator;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxKodowanie;
        private System.Windows.Forms.Label label1;
    }
}
