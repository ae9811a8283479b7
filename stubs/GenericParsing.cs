// Stand-in for the GenericParsing library, which no registry here serves: the members that
// MainWindow.GetDataTableFromCsv calls, with the parsing handed to CsvHelper.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;

namespace GenericParsing
{
    public class GenericParserAdapter : IDisposable
    {
        string sciezka;
        Encoding kodowanie = Encoding.UTF8;

        public GenericParserAdapter(string path)
        {
            sciezka = path;
        }

        public int MaxBufferSize { get; set; } = 4096;
        /// <summary>0 or less reads every row.</summary>
        public int MaxRows { get; set; }
        public char ColumnDelimiter { get; set; } = ',';
        public char TextQualifier { get; set; } = '"';
        /// <summary>When false, the columns are named by position: Column1, Column2...</summary>
        public bool FirstRowHasHeader { get; set; }

        public void SetDataSource(string path, Encoding encoding)
        {
            sciezka = path;
            kodowanie = encoding;
        }

        public DataTable GetDataTable()
        {
            var konfiguracja = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = ColumnDelimiter.ToString(),
                Quote = TextQualifier,
                BufferSize = MaxBufferSize,
                BadDataFound = null,
            };
            var tabela = new DataTable();
            bool naglowek = FirstRowHasHeader;
            using (var czytnik = new StreamReader(sciezka, kodowanie))
            using (var parser = new CsvParser(czytnik, konfiguracja))
            {
                while ((MaxRows <= 0 || tabela.Rows.Count < MaxRows) && parser.Read())
                {
                    string[] pola = parser.Record;
                    while (tabela.Columns.Count < pola.Length)
                    {
                        string nazwa = naglowek ? pola[tabela.Columns.Count] : "Column" + (tabela.Columns.Count + 1);
                        if (tabela.Columns.Contains(nazwa))
                            tabela.Columns.Add();
                        else
                            tabela.Columns.Add(nazwa);
                    }
                    if (naglowek)
                        naglowek = false;
                    else
                        tabela.Rows.Add(pola);
                }
            }
            return tabela;
        }

        public void Dispose()
        {
        }
    }
}
