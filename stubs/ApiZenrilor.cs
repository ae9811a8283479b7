// Stand-in for the vendor's licence and support web service, which can't be reached here.
// The licence server always refuses, so the program runs as a demo. Suggestions, bug reports and
// the start-up log are appended to text files in the program's folder instead of being sent.
using System;
using System.IO;

public static class ApiZenrilor
{
    public class Licencja
    {
        public string Klucz { get; set; }
        public DateTime WaznaDo { get; set; }
        public DateTime DataDzis { get; set; }
        public bool Zablokowana { get; set; }
    }

    public static Licencja PobierzLicencje(string nip, string symbol)
    {
        throw new InvalidOperationException("Serwer licencji jest niedostępny.");
    }

    public static bool WyslijSugestie(string tresc, string wersja, string symbol, string kategoria, string nip, string email, string telefon, string rodzaj)
    {
        Dopisz("zgloszenia.txt", "[" + DateTime.Now + "] " + rodzaj + " / " + kategoria + "\n" + "Dodatek: " + symbol + " " + wersja
            + "\nNIP: " + nip + "\nE-mail: " + email + "\nTelefon: " + telefon + "\n" + tresc + "\n\n");
        return true;
    }

    public static void WyslijLog(string symbol, string nip, string wersja, string ip, string host, string baza)
    {
        Dopisz("log.txt", string.Join("\t", DateTime.Now, symbol, nip, wersja, ip, host, baza) + "\n");
    }

    /// <summary>There is no outside network here, so the caller falls back to a local address.</summary>
    public static string GetPublicIP()
    {
        throw new InvalidOperationException("Brak dostępu do sieci zewnętrznej.");
    }

    static void Dopisz(string plik, string tekst)
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, plik), tekst);
    }
}
