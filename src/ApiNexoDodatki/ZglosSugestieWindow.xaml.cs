/*
 * Dialog for sending a suggestion. It collects the message, category, e-mail and phone from the
 * XAML controls. Together with the stored NIP and the program's Wersja and Symbol, it passes them
 * to ApiZenrilor.WyslijSugestie with the fixed type "Sugestia". Only a true result closes the
 * window. A false result or an exception keeps the window open with the typed text intact, so the
 * user can resend.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ApiNexoDodatki
{
    /// <summary>
    /// Logika interakcji dla klasy ZglosSugestieWindow.xaml
    /// </summary>
    public partial class ZglosSugestieWindow : Window
    {
        string nip ;
        DaneProgramu daneProgramu;
        /// <summary>
        /// When kategoria names an element found by FindName, that element is preselected in the
        /// combo box. A null or empty name, an unknown name or a failed lookup keeps the current
        /// selection, because the catch swallows the error.
        /// </summary>
        public ZglosSugestieWindow(string nip, DaneProgramu daneProgramu, string kategoria = "")
        {
            InitializeComponent();
            this.nip = nip;
            this.daneProgramu = daneProgramu;
            if (kategoria != null && kategoria != "")
            {
                try
                {
                    object o = comboBoxKategoria.FindName(kategoria);
                    if (o != null)
                    {
                        comboBoxKategoria.SelectedItem = o;
                    }
                }
                catch { }
            }
        }
        private void buttonAnuluj_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void buttonWyslij_Click(object sender, RoutedEventArgs e)
        {
            // NIP jest unikalnym identyfikatorem w systemie, wysłany w przypadku wysyłania maila przez program
            // Dane pobierane w oknie XAML (kategoria sugestii, treść i e-mail)

            if (textBoxWiadomosc.Text != "")
            {
                // Exceptions from reading the category item or from the send call land in the
                // catch below; their message is shown and nothing is closed.
                try
                {
                    if (ApiZenrilor.WyslijSugestie(textBoxWiadomosc.Text, daneProgramu.Wersja, daneProgramu.Symbol, (comboBoxKategoria.SelectedValue as ComboBoxItem).Content.ToString(), nip, textBoxEmail.Text, textBoxTelefon.Text, "Sugestia"))
                    {
                        MessageBox.Show("Wygląda na to, że wiadomość została wysłana poprawnie.\n\nDziękujemy za zgłoszenie!", "Wysłano", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("Niestety nie udało się wysłać zgłoszenia :(\n\nSpróbuj ponownie, a jeżeli nadal będzie pojawiał się błąd, to prosimy o wysłanie sugestii na nasz adres mailowy: info@wsparcie.example.", "Nie wysłano", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Wystąpił błąd przy wysyłaniu:\n"+ex.Message+"\n\nSpróbuj ponownie, a jeżeli nadal będzie pojawiał się błąd, to prosimy o wysłanie sugestii na nasz adres mailowy: info@wsparcie.example.", "Nie wysłano", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                // Only an exactly empty message reaches this branch; whitespace alone passes the
                // check.
                MessageBox.Show("Chyba zapomniałeś wpisać treść :)", "Nie wysłano", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
