/*
 * Keeps process-wide add-in settings and the license check. CzyWaznaLicencja fills the shared
 * program data through Pobierz_DaneDodatku, fetches the license for a tax number and compares it
 * with PodanyKlucz, so that key must be set before the check runs. IsAdministrator and ElevateApp
 * let callers test for admin rights and relaunch the program elevated.
 */
using System;
using System.Windows;
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Threading;

namespace Nexo_Importer
{
    public static class UstawieniaGlobalne
    {
        public static string Wersja = "1.2.2";
        public static string[] InfoOWersji = new[] {"Wersja dodatku: 1.2.2", "Data kompilacji: " + DateTime.Now.ToString(), "Dodatek kompatybilny z Nexo: 20.525.10844 i nowszy", String.Empty };
        public static string PromoLink = "http://www.promo-dodatki.example/promo_launcher/nexo.php?dodatek=impRozrach_NEXO";
        public static string LinkKup = "";
        public static string LinkPobierz = "";
        public static string PodanyKlucz = "";

        /// <summary>
        /// A single shared instance; every call to Pobierz_DaneDodatku overwrites its fields and
        /// returns this same object.
        /// </summary>
        private static ApiNexoDodatki.DaneProgramu DaneDodatku = new ApiNexoDodatki.DaneProgramu();

        public static ApiNexoDodatki.DaneProgramu Pobierz_DaneDodatku()
        {
            DaneDodatku.Symbol = "impRozrach_NEXO";
            DaneDodatku.Wersja = Wersja;
            DaneDodatku.Nazwa = "Subiekt nexo PRO - Import Rozrachunków z Excela";
          

            return DaneDodatku;
        }

        /// <summary>
        /// Returns true only for a non-demo tax number whose license has a non-empty key equal to
        /// PodanyKlucz, is not blocked, and has WaznaDo on or after DataDzis, so a license ending
        /// today still passes; any exception yields false.
        /// </summary>
        public static bool CzyWaznaLicencja(string nip)
        {
            bool wynik = false;
            try
            {
                if (nip != "demo")
                {
                    var dane = Pobierz_DaneDodatku();
                    if (dane != null)
                    {
                        var licencja = ApiZenrilor.PobierzLicencje(nip, dane.Symbol);
                        if (licencja.Klucz != null && licencja.Klucz != "" && licencja.Klucz == PodanyKlucz && licencja.WaznaDo >= licencja.DataDzis)
                        {
                            if (!licencja.Zablokowana)
                            {
                                wynik = true;
                            }
                            else
                            {
                                wynik = false;
                            }
                        }
                    }
                }
            }
            catch
            { }
            return wynik;
        }

        public static bool IsAdministrator()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Output and error are redirected only when shell execute is off, because redirection
        /// cannot be combined with the shell.
        /// </summary>
        private static Process RunAsElevated(string path, string args = "", bool UseShellExecute = true)
        {
            return Process.Start(new ProcessStartInfo(path)
            {
                UseShellExecute = UseShellExecute,
                Verb = "runas",
                Arguments = args,
                RedirectStandardError = !UseShellExecute,
                RedirectStandardOutput = !UseShellExecute
            });
        }

        /// <summary>
        /// Starts the entry assembly again with the runas verb and the dostosuj argument, waits one
        /// second, then shuts down the current application.
        /// </summary>
        public static void ElevateApp()
        {
            RunAsElevated(Assembly.GetEntryAssembly().Location, "dostosuj");
            Thread.Sleep(1000);
            Application.Current.Shutdown();
        }
    }
}
