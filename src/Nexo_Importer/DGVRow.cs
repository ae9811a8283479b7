/*
 * Data holder pairing a ColExcel string and an Index with a SchematRow.
 */
namespace Nexo_Importer
{
    public class DGVRow
    {
        public string ColExcel { get; set; }
        public SchematRow schemat { get; set; }
        public int Index { get; set; }
    }
}
