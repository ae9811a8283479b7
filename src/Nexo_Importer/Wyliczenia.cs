namespace Nexo_Importer
{
    /// <summary>The counterparty field by which each row finds its counterparty.</summary>
    public enum EKluczWyszukiwania
    {
        Symbol,
        NIP,
        Email,
        Nazwa,
        PW
    }

    public enum ERodzajOperacji
    {
        Import
    }

    public enum ERodzajDokonywanejOperacji
    {
        Import
    }

    /// <summary>A row's outcome as the report shows it.</summary>
    public enum EStatusOperacji
    {
        Dodano,
        Blad
    }
}
