/// <summary>
/// Static holder for connection settings, writable only inside the assembly. Ustaw overwrites all
/// seven properties in one call, with Autentykacja defaulting to true and BazaUser to "sa". Before
/// Ustaw runs, the strings are null and Autentykacja is false.
/// </summary>
static class DanePolaczeniaZeStartu
{
    public static string Serwer { get; internal set; }
    public static string Baza { get; internal set; }
    public static string LoginNexo { get; internal set; }
    public static string HasloNexo { get; internal set; }
    public static bool Autentykacja { get; internal set; }
    public static string BazaUser { get; internal set; }
    public static string BazaPassword { get; internal set; }
    public static void Ustaw(string serwer, string baza, string login, string loginPass, bool autentykacja = true, string user = "sa", string pass = "")
    {
        Serwer = serwer;
        Baza = baza;
        LoginNexo = login; 
        HasloNexo = loginPass;
        Autentykacja = autentykacja;
        BazaUser = user;   
        BazaPassword  = pass; 
    }
}
