namespace ApiNexoDodatki
{
    /// <summary>
    /// The add-on's identity as the support windows send it: symbol, version and name.
    /// </summary>
    public class DaneProgramu
    {
        public string Symbol { get; set; }
        public string Wersja { get; set; }
        public string Nazwa { get; set; }
    }
}
