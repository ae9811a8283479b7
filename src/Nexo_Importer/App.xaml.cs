using System;
using System.Windows;

namespace Nexo_Importer
{
    /// <summary>
    /// The start: Nexo_Importer.exe serwer baza login hasło nip klucz [użytkownikSQL hasłoSQL].
    /// Without an SQL user the database is reached with Windows authentication.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            string[] a = e.Args;
            if (a.Length < 6)
            {
                MessageBox.Show("Użycie: Nexo_Importer.exe serwer baza login hasło nip klucz [użytkownikSQL hasłoSQL]", "Import rozrachunków");
                Shutdown();
                return;
            }
            if (a.Length >= 8)
                DanePolaczeniaZeStartu.Ustaw(a[0], a[1], a[2], a[3], false, a[6], a[7]);
            else
                DanePolaczeniaZeStartu.Ustaw(a[0], a[1], a[2], a[3]);
            UstawieniaGlobalne.PodanyKlucz = a[5];
            bool demo = !UstawieniaGlobalne.CzyWaznaLicencja(a[4]);
            try
            {
                new MainWindow(demo, a[4], a[1]).Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Błąd", MessageBoxButton.OK, MessageBoxImage.Error);
                Shutdown();
            }
        }
    }
}
