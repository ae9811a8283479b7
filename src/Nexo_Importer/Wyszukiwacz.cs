/*
 * Turns imported text values into data for a subject (Podmiot) or a settlement (rozrachunek),
 * finds, creates or updates subjects through the InsERT Sfera managers, and can settle a
 * settlement with a bank operation. ZnajdzCeche is given one named field at a time and writes it
 * into a PreKontrahent or an IRozrachunek, returning a WynikOperacji that carries soft errors, the
 * custom-field key PW and the settle flag. ZnajdzPodmiot then looks for an existing active subject
 * by the key chosen in WyszukiwaczUstawienia.KluczWyszukiwania. AktualizujPodmiot and DodajPodmiot
 * both fill the subject through UzupelnijDanePodmiotu, save it and re-read it by Id. The managers
 * are taken once from the Uchwyt in the constructor and shared by every method.
 */
using InsERT.Mox.ObiektyBiznesowe;
using InsERT.Moria.Bank;
using InsERT.Moria.ModelDanych;
using InsERT.Moria.Rozrachunki;
using InsERT.Moria.Sfera;
using InsERT.Moria.Waluty;
using System;
using System.Collections.Generic;
using System.Linq;
using InsERT.Moria.Klienci;


namespace Nexo_Importer
{
    /// <summary>
    /// Holds the managers taken from one Sfera handle and uses them for lookups, edits and the bank
    /// operation, so an instance is bound to the handle it was built with.
    /// </summary>
    public class Wyszukiwacz
    {
        /// <summary>
        /// The managers below are set only in the constructor and read by all the other methods;
        /// none of them is refreshed afterwards.
        /// </summary>
        IPodmioty podmiotyManager;
        IOperacjeBankowe operacjeBankowe;
        IPodtypyRozrachunkow podtypy;
        IRodzajeKontaktu rodzajeKontaktu;
        IPanstwa panstwa;
        IWaluty walutyManager;

        /// <summary>
        /// Replacing this property after construction does not refetch the managers, which stay
        /// tied to the handle passed to the constructor.
        /// </summary>
        public Uchwyt sfera { get; set; }

        public decimal Precision = 1.00000000000000m;

        List<string> ZdjeciaLocalPath = new List<string>(); //lista lokalnych ścieżek do zdjęć produktu
        
        /// <summary>
        /// Every manager is requested from the handle here, once, so lookups and saves in this
        /// class all run against the same Sfera session.
        /// </summary>
        public Wyszukiwacz(Uchwyt sfera)
        {
            this.sfera = sfera;
            podmiotyManager = sfera.PodajObiektTypu<IPodmioty>();
            operacjeBankowe = sfera.PodajObiektTypu<IOperacjeBankowe>();
            podtypy = sfera.PodajObiektTypu<IPodtypyRozrachunkow>();
            rodzajeKontaktu = sfera.PodajObiektTypu<IRodzajeKontaktu>();
            panstwa = sfera.PodajObiektTypu<IPanstwa>();
            walutyManager = sfera.PodajObiektTypu<IWaluty>();
        }

        /// <summary>
        /// Uzupełnia informacje o podmiocie, lub o rozrachunku
        /// </summary>
        /// <param name="parametr"> Nazwa parametru</param>
        /// <param name="wartosc">Wartość we właściwym formacie (string/decimal/int etc.)</param>
        public WynikOperacji ZnajdzCeche(string parametr, string wartosc, PreKontrahent kh, IRozrachunek rozrachunek)
        {
            // The result is returned for every parameter name, including names the switch does not
            // know, which fall through and leave kh and rozrachunek unchanged.
            WynikOperacji result = new WynikOperacji();
            // Names are matched exactly and case-sensitively, so "podmiot-nip" does nothing; the
            // cases up to the region end write to kh, the later ones write to rozrachunek.Dane or
            // to the result.
            switch (parametr)
            {
                #region KH
                case "Podmiot-NIP":

                    try
                    {
                        // The cut to 16 characters happens before spaces and dashes are removed,
                        // so separators count toward the limit; a null value fails here and is
                        // reported through the outer catch with the field name.
                        if(wartosc.Length > 16)
                        {
                            wartosc = wartosc.Substring(0, 16);
                        }
                        // The empty test runs before Trim, so a value of only spaces passes it,
                        // becomes "" after cleaning, fails to parse, and is stored as an empty
                        // NIP; ZnajdzPodmiot then throws "Pole NIP jest puste" when NIP is the
                        // key.
                        if (wartosc != "")
                        {
                            // Removing spaces and dashes lets "123-456-78-90" become "1234567890"
                            // before the numeric pass.
                            wartosc = wartosc.Trim().Replace(" ", "").Replace("-", "");

                            try
                            {
                                // -1 marks a failed parse; the empty catch keeps text such as
                                // "PL1234567890" unchanged, because it cannot be read as a number
                                // and is stored as is.
                                long val = -1;
                                try
                                {
                                    // NumberStyles.Float accepts an exponent, so a spreadsheet
                                    // value such as "1E+3" comes out as "1000"; leading zeros are
                                    // also lost, as "0123" becomes "123".
                                    val = long.Parse(wartosc, System.Globalization.NumberStyles.Float);
                                }
                                catch (Exception)
                                {

                                }
                                // Only a successful non-negative parse replaces the text;
                                // otherwise the cleaned string is kept.
                                if (val > -1)
                                {
                                    wartosc = val.ToString();
                                }
                                kh.NIP = wartosc;
                            }
                            catch
                            {
                                result.Bledy += "Błędny NIP.\n";
                            }
                        }
                        else
                        {
                            // An empty NIP is an error only when NIP is the lookup key; for any
                            // other key the field is simply left unset.
                            if(WyszukiwaczUstawienia.KluczWyszukiwania == EKluczWyszukiwania.NIP)
                            {
                                throw new SystemException("Puste pole NIP; ");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        // Every error in this case is rewrapped with the field name, so the caller
                        // sees for example "Błąd podczas ustawiania Podmiot-NIP: Puste pole NIP;
                        // ".
                        throw new Exception("Błąd podczas ustawiania Podmiot-NIP: " + e.Message);
                    }
                    break;
                case "Podmiot-Symbol":
                    try
                    {
                        // The symbol is cut to 64 characters but, unlike the NIP, keeps its spaces
                        // and dashes.
                        if(wartosc.Length > 64)
                        {
                            wartosc = wartosc.Substring(0, 64);
                        }
                        if (wartosc != "")
                        {
                            // A value with a leading zero is kept as text so "00123" stays
                            // "00123"; any other value goes through the numeric pass below.
                            if(wartosc.StartsWith("0"))
                            {
                                kh.Symbol = wartosc; //nie konwertuj do Long, bo prefiksy
                            }
                            else
                            {
                                try
                                {
                                    long val = -1;
                                    try
                                    {
                                        // With the Float style, "1E+3" becomes "1000", while text
                                        // such as "A-12" fails to parse and is stored unchanged.
                                        val = long.Parse(wartosc, System.Globalization.NumberStyles.Float);
                                    }
                                    catch (Exception)
                                    {

                                    }
                                    if (val > -1)
                                    {
                                        wartosc = val.ToString();
                                    }
                                    kh.Symbol = wartosc;
                                }
                                catch
                                {
                                    result.Bledy += "Błędny Symbol.\n";
                                }
                            }
                            
                        }
                        else
                        {
                            // A symbol that is only spaces is not "" and does not reach this
                            // check; it is stored, and ZnajdzPodmiot rejects it later as empty.
                            if(WyszukiwaczUstawienia.KluczWyszukiwania == EKluczWyszukiwania.Symbol)
                            {
                                throw new SystemException("Puste pole Symbol; ");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Symbol: " + e.Message);
                    }
                    break;
                case "Podmiot-Nazwa":
                    try
                    {
                        // Blank names are skipped before the key check, so an empty name never
                        // throws here even when Nazwa is the key; ZnajdzPodmiot reports it
                        // instead.
                        if(!string.IsNullOrWhiteSpace(wartosc))//czasami nazwa może być pusta, a dane są w polach adresu
                        {
                            // Names are cut to 255 characters; UzupelnijDanePodmiotu copies this
                            // value into NazwaSkrocona.
                            if (wartosc.Length > 255)
                            {
                                wartosc = wartosc.Substring(0, 255);
                            }
                            if (wartosc != "")
                            {
                                try
                                {
                                    kh.Nazwa = wartosc;
                                }
                                catch (Exception e)
                                {
                                    result.Bledy += "Będna Nazwa: " + e.Message + "\n";
                                }
                            }
                            else
                            {
                                if (WyszukiwaczUstawienia.KluczWyszukiwania == EKluczWyszukiwania.Nazwa)
                                {
                                    throw new SystemException("Puste pole Nazwa; ");
                                }
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Nazwa: " + e.Message);
                    }
                    break;
                case "Podmiot-Ulica":
                    try
                    {
                        // A blank address part leaves the earlier value on kh untouched; non-blank
                        // values are cut to 64 characters for the street and the town and to 10
                        // for the house number, flat number and postal code.
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            if (wartosc.Length > 64)
                            {
                                wartosc = wartosc.Substring(0, 64);
                            }
                            kh.Ulica = wartosc;
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Ulica: " + e.Message);
                    }
                    break;
                case "Podmiot-Nr domu":
                    try
                    {
                        // Cut to 10 characters, so "12A/3 bud. B" is stored as "12A/3 bud.".
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            if (wartosc.Length > 10)
                            {
                                wartosc = wartosc.Substring(0, 10);
                            }
                            kh.NrDomu = wartosc;
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Nr domu: " + e.Message);
                    }
                    break;
                case "Podmiot-Nr lokalu":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            if (wartosc.Length > 10)
                            {
                                wartosc = wartosc.Substring(0, 10);
                            }
                            kh.NrLokalu = wartosc;
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Nr lokalu: " + e.Message);
                    }
                    break;
                case "Podmiot-Kod pocztowy":
                    try
                    {
                        // The postal code is not checked for format, only cut to 10 characters.
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            if (wartosc.Length > 10)
                            {
                                wartosc = wartosc.Substring(0, 10);
                            }
                            kh.KodPocztowy = wartosc;
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Kod pocztowy: " + e.Message);
                    }
                    break;
                case "Podmiot-Miejscowość":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            if (wartosc.Length > 64)
                            {
                                wartosc = wartosc.Substring(0, 64);
                            }
                            kh.Miejscowosc = wartosc;
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Miejscowość: " + e.Message);
                    }
                    break;
                case "Podmiot-Kraj":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            // The country is lowercased and trimmed here because
                            // UzupelnijDanePodmiotu compares it with the lowercased name and EU
                            // code of each country.
                            wartosc = wartosc.ToLower().Trim();
                            kh.Panstwo = wartosc;
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Kraj: " + e.Message);
                    }
                    break;
                case "Podmiot-REGON":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            // REGON is cut to 20 characters; a later failure to write it to the
                            // subject is ignored by UzupelnijDanePodmiotu.
                            if (wartosc.Length > 20)
                            {
                                wartosc = wartosc.Substring(0, 20);
                            }
                            kh.REGON = wartosc;
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-REGON: " + e.Message);
                    }
                    break;
                case "Podmiot-Email":
                    try
                    {
                        // The address is stored without a length cut or format check; the lookup
                        // and the duplicate check later compare it case-insensitively.
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            
                               kh.Email = wartosc;
                        }
                        else
                        {
                            // As with NIP, a blank email is an error only when Email is the lookup
                            // key.
                            if(WyszukiwaczUstawienia.KluczWyszukiwania == EKluczWyszukiwania.Email)
                            {
                                throw new SystemException("Puste pole Podmiot-Email; ");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Email: " + e.Message);
                    }
                    break;
                case "Podmiot-Telefon":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            // The phone is stored raw here; UzupelnijDanePodmiotu removes dashes
                            // and spaces before comparing and saving it.
                            kh.Telefon = wartosc;
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Telefon: " + e.Message);
                    }
                    break;
                case "Podmiot-PW":
                    try
                    {
                        if(!string.IsNullOrWhiteSpace(wartosc))
                        {
                            // PW is not stored on kh; ZnajdzPodmiot receives it only through its
                            // separate pw argument.
                            result.PW = wartosc; //zachowa do dalszego użytku (szukanie Kh)
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-PW: " + e.Message);
                    }
                    break;
                case "Podmiot-Rachunek Bankowy Numer":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            // Name and number of the account are kept apart here;
                            // UzupelnijDanePodmiotu throws when only one of them was given.
                            kh.RachunekNumer = wartosc;
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Rachunek Bankowy Numer: " + e.Message);
                    }
                    break;
                case "Podmiot-Rachunek Bankowy Nazwa":
                    try
                    {
                        if(!string.IsNullOrWhiteSpace(wartosc))
                        {
                            kh.RachunekNazwa = wartosc;
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Podmiot-Rachunek Bankowy Nazwa: " + e.Message);
                    }
                    break;
                #endregion

                #region Rozrachunek

                case "Rodzaj":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            // Matching is on the lowercased, trimmed value, so "SN " selects
                            // SplataNaleznosci; short codes, Polish words with diacritics and
                            // their plain-letter forms are accepted.
                            wartosc = wartosc.ToLower().Trim();
                            // Most tests are exact matches; only the two interest forms use
                            // Contains, so any longer text holding "należność z tytułu odsetek"
                            // selects the interest receivable.
                            if (wartosc == "n" || wartosc == "należność" || wartosc == "naleznosc")
                            {
                                rozrachunek.Dane.Podtyp = podtypy.DaneDomyslne.Naleznosc;
                            }
                            else if (wartosc == "z" || wartosc == "zobowiązanie" || wartosc == "zobowiazanie")
                            {
                                rozrachunek.Dane.Podtyp = podtypy.DaneDomyslne.Zobowiazanie;
                            }
                            else if (wartosc == "sn" || wartosc == "spłata należności" || wartosc == "splata naleznosci")
                            {
                                rozrachunek.Dane.Podtyp = podtypy.DaneDomyslne.SplataNaleznosci;
                            }
                            else if (wartosc == "sz" || wartosc == "spłata zobowiązań" || wartosc == "splata zobowiazan")
                            {
                                rozrachunek.Dane.Podtyp = podtypy.DaneDomyslne.SplataZobowiazania;
                            }
                            else if (wartosc == "n(k)" || wartosc == "nk" || wartosc == "korekta zmnieszająca zobowiązanie" || wartosc == "korekta zmnieszajaca zobowiazanie")
                            {
                                rozrachunek.Dane.Podtyp = podtypy.DaneDomyslne.KorektaZmniejszajacaZobowiazanie;
                            }
                            else if (wartosc == "n(o)" || wartosc == "no" || wartosc.Contains("należność z tytułu odsetek"))
                            {
                                rozrachunek.Dane.Podtyp = podtypy.DaneDomyslne.NaleznoscZOdsetekIKar;
                            }
                            else if (wartosc == "z(k)" || wartosc == "zk" || wartosc == "korekta zmniejszająca należność" || wartosc == "korekta zmniejszajaca naleznosc")
                            {
                                rozrachunek.Dane.Podtyp = podtypy.DaneDomyslne.KorektaZmniejszajacaNaleznosc;
                            }
                            else if (wartosc == "z(o)" || wartosc == "zo" || wartosc.Contains("zobowiązanie z tytułu odsetek"))
                            {
                                rozrachunek.Dane.Podtyp = podtypy.DaneDomyslne.ZobowiazanieZOdsetekIKar;
                            }
                            else
                            {
                                // Any text not listed above fails the field instead of leaving the
                                // subtype unchanged; a blank value leaves it unchanged.
                                throw new Exception("Nie rozpoznano rodzaju rozrachunku");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Rodzaj: " + e.Message);
                    }
                    break;
                case "Dokument":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            // The source document text is stored without trimming or a length cut.
                            rozrachunek.Dane.DokumentZrodlowy = wartosc;
                            
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Dokument: " + e.Message);
                    }
                    break;
                case "Data dokumentu":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            DateTime data;
                            // DateTime.TryParse uses the current culture, so the accepted date
                            // formats depend on the machine settings; a blank value leaves the
                            // date unset, unreadable text throws.
                            if (DateTime.TryParse(wartosc, out data))
                            {
                                rozrachunek.Dane.DataDokumentuZrodlowego = data;
                            }
                            else
                            {
                                throw new Exception("Nie udało się odczytać daty z wartości \"" + wartosc + "\"");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Data dokumentu: " + e.Message);
                    }
                    break;
                case "Data powstania":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            DateTime data;
                            if (DateTime.TryParse(wartosc, out data))
                            {
                                rozrachunek.Dane.DataPowstania = data;
                            }
                            else
                            {
                                throw new Exception("Nie udało się odczytać daty z wartości \"" + wartosc + "\"");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Data powstania: " + e.Message);
                    }
                    break;
                case "Termin płatności":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            DateTime data;
                            if (DateTime.TryParse(wartosc, out data))
                            {
                                // The due date goes to the first position; with no positions
                                // First() throws and the error is rewrapped with the field name.
                                rozrachunek.Dane.Pozycje.First().TerminPlatnosci = data;
                            }
                            else
                            {
                                throw new Exception("Nie udało się odczytać daty z wartości \"" + wartosc + "\"");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Termin płatności: " + e.Message);
                    }
                    break;
                case "Kwota":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            // CzyscDlaDecimal turns "1 234.50 PLN" into "1234,50";
                            // decimal.TryParse then reads it with the current culture, so the
                            // comma acts as decimal separator only where that culture uses one.
                            wartosc = CzyscDlaDecimal(wartosc);
                            decimal val;
                            if (decimal.TryParse(wartosc, out val))
                            {
                                rozrachunek.Dane.Kwota = val;
                            }
                            else
                            {
                                throw new Exception("Nie udało się odczytać wartości liczbowej \"" + wartosc + "\"");
                            }
                        }
                        else
                        {
                            // Unlike the other settlement fields, the amount is required: a blank
                            // value throws instead of being skipped.
                            throw new Exception("Wartość kwoty nie może być pusta");
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Kwota: " + e.Message);
                    }
                    break;
                case "Kwota VAT":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            wartosc = CzyscDlaDecimal(wartosc);
                            decimal val;
                            if (decimal.TryParse(wartosc, out val))
                            {
                                // VAT is written to the first position, so like the due date it
                                // needs at least one position.
                                rozrachunek.Dane.Pozycje.First().KwotaVAT = val;
                            }
                            else
                            {
                                throw new Exception("Nie udało się odczytać wartości liczbowej \"" + wartosc + "\"");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Kwota VAT: " + e.Message);
                    }
                    break;
                case "Tytułem":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            rozrachunek.Dane.Tytul = wartosc;
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Tytułem: " + e.Message);
                    }
                    break;
                case "MPP":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            wartosc = wartosc.ToLower().Trim();
                            // Accepted values are tak/t/y/yes/true/1/wymagany for true and
                            // nie/n/no/false/0/niewymagany for false. Anything else throws, so a
                            // typo never silently picks a value.
                            if (wartosc == "tak" || wartosc == "t" || wartosc == "y" || wartosc == "yes" ||
                                wartosc == "true" || wartosc == "1" || wartosc == "y" || wartosc == "wymagany")
                            {
                                rozrachunek.Dane.WymagaRozliczeniaPodzielonaPlatnoscia = true;
                            }
                            else if (wartosc == "nie" || wartosc == "n" || wartosc == "no" ||
                                wartosc == "false" || wartosc == "0" || wartosc == "niewymagany")
                            {
                                rozrachunek.Dane.WymagaRozliczeniaPodzielonaPlatnoscia = false;
                            }
                            else
                            {
                                throw new Exception("Błędna wartość. Pole przyjmuje: Tak/Nie/1/0/True/False/Wymagany/Niewymagany");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania MPP: " + e.Message);
                    }
                    break;
                case "Waluta":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            string oryginalnaWartosc = wartosc;
                            wartosc = wartosc.ToLower().Trim();
                            // The Aktywna test applies only to the symbol match; because of the
                            // brackets a match by name is accepted even for an inactive currency,
                            // and the first match in the list wins.
                            var waluta = walutyManager.Dane.Wszystkie().FirstOrDefault(x => (x.Aktywna && (x.Symbol.ToLower() == wartosc)) || (x.Nazwa.ToLower() == wartosc));
                            if (waluta != null)
                            {
                                rozrachunek.Dane.Waluta = waluta;
                            }
                            else
                            {
                                // The message shows the value as given, before lowercasing and
                                // trimming.
                                throw new Exception("Nie znaleziono waluty o symbolu \"" + oryginalnaWartosc + "\"");
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Waluta: " + e.Message);
                    }
                    break;
                case "Rozliczony":
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(wartosc))
                        {
                            wartosc = wartosc.ToLower().Trim();
                            // Only the true forms set CzyRozliczyc; any other text, including
                            // "nie" or a typo, leaves it false without an error, since the result
                            // starts with its default value.
                            if (wartosc == "tak" || wartosc == "t" || wartosc == "y" || wartosc == "yes" ||
                                wartosc == "true" || wartosc == "1" || wartosc == "y" || wartosc == "wymagany")
                            {
                                result.CzyRozliczyc = true;
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        throw new Exception("Błąd podczas ustawiania Waluta: " + e.Message);
                    }
                    break;
                    #endregion
            }

            // Errors gathered in Bledy are returned, not thrown; the thrown exceptions above stop
            // processing of the field.
            return result;
        }

        private string CzyscDlaDecimal(string wartosc)
        {
            // Lowercasing first lets "PLN" and "Zł" be removed as "pln" and "zł"; for example " 1
            // 250.00 zł" becomes "1250,00".
            return wartosc.ToLower().Trim().Replace(".", ",").Replace(" ", "").Replace("pln", "").Replace("zł", "");
        }


        /// <summary>
        /// Returns the first active subject that matches the key chosen in WyszukiwaczUstawienia,
        /// or null when none matches; a blank key value throws, and any key other than the five
        /// handled returns null.
        /// </summary>
        public Podmiot ZnajdzPodmiot(PreKontrahent kh, string pw = null)
        {
         
            try
            {
                if(WyszukiwaczUstawienia.KluczWyszukiwania == EKluczWyszukiwania.Symbol)
                {
                    // The symbol is compared case-insensitively with PelnaSygnatura, the same
                    // field DodajPodmiot sets from preKh.Symbol.
                    string wartosc = kh.Symbol?.ToLower();
                    if (string.IsNullOrWhiteSpace(wartosc))
                    {
                        throw new Exception("Pole Symbol jest puste");
                    }
                    return podmiotyManager.Dane.Wszystkie().FirstOrDefault(x => x.Aktywny && x.Sygnatura.PelnaSygnatura.ToLower() == wartosc);
                }
                else if(WyszukiwaczUstawienia.KluczWyszukiwania == EKluczWyszukiwania.NIP)
                {
                    string wartosc = kh.NIP?.ToLower();
                    if (string.IsNullOrWhiteSpace(wartosc))
                    {
                        throw new Exception("Pole NIP jest puste");
                    }
                    // The stored NIP is compared after the cleaning in ZnajdzCeche, so a subject
                    // saved as "123-456-78-90" does not match "1234567890".
                    return podmiotyManager.Dane.Wszystkie().FirstOrDefault(x => x.Aktywny && x.NIP.ToLower() == wartosc);
                }
                else if(WyszukiwaczUstawienia.KluczWyszukiwania == EKluczWyszukiwania.Nazwa)
                {
                    string wartosc = kh.Nazwa?.ToLower();
                    if (string.IsNullOrWhiteSpace(wartosc))
                    {
                        throw new Exception("Pole Nazwa jest puste");
                    }
                    // The name key is compared with NazwaSkrocona, the same field that
                    // UzupelnijDanePodmiotu writes from kh.Nazwa.
                    return podmiotyManager.Dane.Wszystkie().FirstOrDefault(x => x.Aktywny && x.NazwaSkrocona.ToLower() == wartosc); 
                }
                else if(WyszukiwaczUstawienia.KluczWyszukiwania == EKluczWyszukiwania.Email)
                {
                    string wartosc = kh.Email?.ToLower();
                    // Here and for PW only null or "" counts as empty, so a value of spaces is
                    // searched for rather than rejected.
                    if (!string.IsNullOrEmpty(wartosc))
                    {   
                        // Any contact of any kind whose value equals the address, ignoring case,
                        // matches.
                        return podmiotyManager.Dane.Wszystkie().FirstOrDefault(x => x.Aktywny && (x.Kontakty.Any(k => (k.Wartosc.ToLower() == wartosc))));
                    }
                    else
                    {
                        throw new Exception("Wybrano rozpoznawanie podmiotów wg adresu Email, a w pliku nie podano adresu Email");
                    }
                }
                else if(WyszukiwaczUstawienia.KluczWyszukiwania == EKluczWyszukiwania.PW)
                {
                    string wartosc = pw;
                    if (!string.IsNullOrEmpty(wartosc))
                    {
                        // PW is compared exactly, with case, against the eight custom fields, and
                        // a match in any one of them is enough.
                        return podmiotyManager.Dane.Wszystkie().FirstOrDefault(x => x.Aktywny && (
                        x.PolaWlasne.PoleWlasne1 == wartosc || 
                        x.PolaWlasne.PoleWlasne2 == wartosc ||
                        x.PolaWlasne.PoleWlasne3 == wartosc || 
                        x.PolaWlasne.PoleWlasne4 == wartosc ||
                        x.PolaWlasne.PoleWlasne5 == wartosc || 
                        x.PolaWlasne.PoleWlasne6 == wartosc ||
                        x.PolaWlasne.PoleWlasne7 == wartosc ||
                        x.PolaWlasne.PoleWlasne8 == wartosc));
                    }
                    else
                    {
                        throw new Exception("Wybrano rozpoznawanie podmiotów wg Pola własnego, a w pliku nie podano żadnej wartości dla pola Podmiot-PW");
                    }
                }

                return null;
            }
            catch(Exception e)
            {
                // Both the "empty field" errors and any lookup failure leave with this prefix, for
                // example "Błąd podczas wyszukiwania podmiotu: Pole NIP jest puste".
                throw new Exception("Błąd podczas wyszukiwania podmiotu: " + e.Message);
            }
            
        }

        /// <summary>
        /// Opens the editable form of an existing subject, applies the non-blank fields of
        /// noweDane, saves, releases it and returns the read-only subject fetched again by Id.
        /// </summary>
        public Podmiot AktualizujPodmiot(Podmiot istniejacy, PreKontrahent noweDane)
        {
            try
            {
                IPodmiot podmiot = podmiotyManager.Znajdz(istniejacy);

                try
                {
                    UzupelnijDanePodmiotu(podmiot, noweDane);
                }
                catch
                {
                    // The editable subject is released before the fill error goes on, and the
                    // outer catch then adds its prefix, giving for example "Błąd podczas
                    // aktualizowania danych podmiotu: Błąd podczas uzupełniania danych Podmiotu:
                    // Nie znaleziono państwa o nazwie "x"".
                    podmiot?.Dispose();
                    throw;
                }

                if (podmiot.Zapisz())
                {
                    // The Id is read before Dispose so the released object is not touched
                    // afterwards; the subject is then read again from the data set by that Id.
                    int idKh = podmiot.Dane.Id;
                    podmiot?.Dispose();
                    return podmiotyManager.Dane.Wszystkie().FirstOrDefault(x => x.Id == idKh);
                }
                else
                {
                    // WypiszBledy and Rozszerzenia.getBledy turn the save errors into the text of
                    // the exception that is thrown.
                    podmiot.WypiszBledy();
                    string bledy = Rozszerzenia.getBledy();
                    podmiot?.Dispose();
                    throw new Exception(bledy);
                }
            }
            catch(Exception e)
            {
               throw new Exception("Błąd podczas aktualizowania danych podmiotu: " + e.Message);
            }
        }


        /// <summary>
        /// Creates a new company subject, sets its full signature from the symbol when one was
        /// given, fills the other fields and saves; unlike AktualizujPodmiot, errors are not given
        /// an extra prefix here.
        /// </summary>
        public Podmiot DodajPodmiot(PreKontrahent preKh)
        {
            var podmiot = podmiotyManager.UtworzFirme();
            // A blank symbol leaves the signature to the default given by UtworzFirme.
            if (!string.IsNullOrWhiteSpace(preKh.Symbol))
            {
                podmiot.Dane.Sygnatura.PelnaSygnatura = preKh.Symbol;
            }
            
            try
            {
                UzupelnijDanePodmiotu(podmiot, preKh);
            }
            catch
            {
                podmiot.Dispose();
                throw;
            }

            if (podmiot.Zapisz())
            {
                // As in AktualizujPodmiot, the new Id is taken before Dispose and used to return
                // the saved subject.
                int idKh = podmiot.Dane.Id;
                podmiot.Dispose();
                return podmiotyManager.Dane.Wszystkie().FirstOrDefault(x => x.Id == idKh);
            }
            else
            {
                podmiot.WypiszBledy();
                string bledy = Rozszerzenia.getBledy();
                podmiot.Dispose();
                throw new Exception(bledy);
            }
        }

        /// <summary>
        /// Copies each non-blank field of preKh onto the subject; blank fields leave existing
        /// values in place, so an update never clears data.
        /// </summary>
        public void UzupelnijDanePodmiotu(IPodmiot podmiot, PreKontrahent preKh)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(preKh.Nazwa))
                {
                    podmiot.Dane.NazwaSkrocona = preKh.Nazwa;
                }
                if (!string.IsNullOrWhiteSpace(preKh.NIP))
                {
                    podmiot.Dane.NIP = preKh.NIP;
                }
                if (!string.IsNullOrWhiteSpace(preKh.Ulica))
                {
                    // The primary address is created only when the first address field needs it,
                    // so a subject with no address data gets none.
                    if (podmiot.Dane.AdresPodstawowy == null)
                    {
                        podmiot.DodajAdres();
                    }
                    podmiot.Dane.AdresPodstawowy.Szczegoly.Ulica = preKh.Ulica;
                }
                if (!string.IsNullOrWhiteSpace(preKh.NrDomu))
                {
                    if (podmiot.Dane.AdresPodstawowy == null)
                    {
                        podmiot.DodajAdres();
                    }
                    podmiot.Dane.AdresPodstawowy.Szczegoly.NrDomu = preKh.NrDomu;
                }
                if (!string.IsNullOrWhiteSpace(preKh.NrLokalu))
                {
                    if (podmiot.Dane.AdresPodstawowy == null)
                    {
                        podmiot.DodajAdres();
                    }
                    podmiot.Dane.AdresPodstawowy.Szczegoly.NrLokalu = preKh.NrLokalu;
                }
                if (!string.IsNullOrWhiteSpace(preKh.KodPocztowy))
                {
                    if (podmiot.Dane.AdresPodstawowy == null)
                    {
                        podmiot.DodajAdres();
                    }
                    podmiot.Dane.AdresPodstawowy.Szczegoly.KodPocztowy = preKh.KodPocztowy;
                }
                if (!string.IsNullOrWhiteSpace(preKh.Miejscowosc))
                {
                    if (podmiot.Dane.AdresPodstawowy == null)
                    {
                        podmiot.DodajAdres();
                    }
                    podmiot.Dane.AdresPodstawowy.Szczegoly.Miejscowosc = preKh.Miejscowosc;
                }
                if (!string.IsNullOrWhiteSpace(preKh.Panstwo))
                {
                    // A country matches when preKh.Panstwo equals its lowercased name or EU code;
                    // the first match is used.
                    var panstwo = panstwa.Dane.Wszystkie().FirstOrDefault(x => x.Nazwa.ToLower() == preKh.Panstwo 
                    || x.KodPanstwaUE.ToLower() == preKh.Panstwo);
                    if(panstwo != null)
                    {
                        // The country found is written both as the registration country and as the
                        // primary address country, which adds an address if there is none.
                        podmiot.Dane.PanstwoRejestracji = panstwo;
                        if (podmiot.Dane.AdresPodstawowy == null)
                        {
                            podmiot.DodajAdres();
                        }
                        podmiot.Dane.AdresPodstawowy.Panstwo = panstwo;
                    }
                    else
                    {
                        // An unknown country stops the whole fill, so fields after it, such as
                        // contacts and accounts, are not applied.
                        throw new Exception("Nie znaleziono państwa o nazwie \"" + preKh.Panstwo + "\"");
                    }
                }
                // The empty catch means a REGON that cannot be written is dropped without stopping
                // the fill.
                try
                {
                   if (!string.IsNullOrWhiteSpace(preKh.REGON))
                   {
                       podmiot.Dane.Firma.REGON = preKh.REGON;
                   }
                }
                catch (Exception)
                {

                }
                // The default contact kinds are read once and used both for the duplicate checks
                // and for the new contacts.
                var domyslneRodzajeKontaktu = rodzajeKontaktu.DaneDomyslne;
                try
                {
                   if (!string.IsNullOrWhiteSpace(preKh.Email))
                   {
                       // A new email is added only if the subject has no email contact with the
                       // same value, ignoring case.
                       if(!podmiot.Dane.Kontakty.Any(x => 
                       x.Wartosc.ToLower() == preKh.Email.ToLower() && x.Rodzaj.Id == domyslneRodzajeKontaktu.Email.Id))
                       {
                           var kontakt = new InsERT.Moria.ModelDanych.Kontakt();
                           podmiot.Dane.Kontakty.Add(kontakt);
                           kontakt.Wartosc = preKh.Email;
                           kontakt.Rodzaj = domyslneRodzajeKontaktu.Email;
                           
                           // The primary check finds the kind by the literal name "e-mail", while
                           // the duplicate check uses the kind Id; the new contact becomes primary
                           // only when no primary email is found.
                           if(podmiot.Dane.Kontakty.Where(x => (x.Rodzaj.Nazwa == "e-mail") && x.Podstawowy).FirstOrDefault() != null)
                           {
                               kontakt.Podstawowy = false;
                           }
                           else
                           {
                               kontakt.Podstawowy = true; 
                           }

                       }
                   }
                }
                catch(Exception e)
                {
                    throw new Exception("Nie udało się dodać adresu e-mail - " + e.Message);
                }
                try
                {
                   if (!string.IsNullOrWhiteSpace(preKh.Telefon))
                   {
                        // preKh.Telefon itself is rewritten, so the caller's object keeps the
                        // stripped form, for example "600-100 200" becomes "600100200".
                        preKh.Telefon = preKh.Telefon.Replace("-", "").Replace(" ", "");
                        if (!podmiot.Dane.Kontakty.Any(x => 
                            x.Wartosc.ToLower() == preKh.Telefon.ToLower() && x.Rodzaj.Id == domyslneRodzajeKontaktu.Telefon.Id))
                        {
                            var kontakt = new InsERT.Moria.ModelDanych.Kontakt();
                            podmiot.Dane.Kontakty.Add(kontakt);
                            kontakt.Wartosc = preKh.Telefon;
                            kontakt.Rodzaj = domyslneRodzajeKontaktu.Telefon;

                            // The same rule as for email applies, with the kind found by the name
                            // "telefon".
                            if (podmiot.Dane.Kontakty.Where(x => (x.Rodzaj.Nazwa == "telefon") && x.Podstawowy).FirstOrDefault() != null)
                            {
                                kontakt.Podstawowy = false;
                            }
                            else
                            {
                                kontakt.Podstawowy = true;
                            }
                        }
                    }
                }
                catch(Exception e)
                {
                    throw new Exception("Nie udało się dodać telefonu - " + e.Message);
                }
                // An account is added only when both its name and number are non-blank.
                if (!string.IsNullOrWhiteSpace(preKh.RachunekNazwa) && !string.IsNullOrWhiteSpace(preKh.RachunekNumer))
                {
                    var rachunek = new RachunekBankowy();
                    // An existing account blocks the add when either its name matches, ignoring
                    // case, or its separator-free number equals the given number without spaces
                    // and dashes; a match is not updated.
                    if (podmiot.Dane.Rachunki.FirstOrDefault(x => x.Nazwa.ToLower() == preKh.RachunekNazwa.ToLower() ||
                    x.NumerBezSeparatorow.ToLower() == preKh.RachunekNumer.ToLower().Replace(" ", "").Replace("-", "")) == null)
                    {
                        podmiot.Dane.Rachunki.Add(rachunek);
                        rachunek.Nazwa = preKh.RachunekNazwa;
                        rachunek.Numer = preKh.RachunekNumer;
                    }
                }
                else
                {
                    // These checks use IsNullOrEmpty for the name, so a name of only spaces given
                    // with a number falls through both branches and nothing is added or thrown.
                    if (!string.IsNullOrEmpty(preKh.RachunekNazwa) && string.IsNullOrWhiteSpace(preKh.RachunekNumer))
                    {
                        throw new Exception("Podano nazwę rachunku bankowego, ale nie wskazano numeru rachunku lub jest on pusty.\n");
                    }
                    else if (string.IsNullOrEmpty(preKh.RachunekNazwa) && !string.IsNullOrWhiteSpace(preKh.RachunekNumer))
                    {
                        throw new Exception("Podano numer rachunku bankowego, ale nie wskazano nazwy rachunku lub jest ona pusta.\n");
                    }
                }

            }
            catch(Exception e)
            {
                // Every failure in the fill, including the email and phone messages above, leaves
                // with this prefix.
                throw new Exception("Błąd podczas uzupełniania danych Podmiotu: " + e.Message);
            }
        }


        string CzyscCene(string cenaInput)
        {
            return cenaInput.ToUpper().Trim().Replace(".", ",").Replace("PLN", "").Replace("ZŁ", "").Replace(" ", "");
        }

        /// <summary>
        /// Sprawdza czy podany string reprezentuje wartość prawda/fałsz
        /// </summary>
        /// <param name="wartosc">string - wartosc komórki z Excela</param>
        /// <param name="zglaszajBlad">bool - czy zgłaszać wyjątek jeżeli wartosc to nie prawda/fałsz</param>
        /// <returns></returns>
        public bool? GetBoolValue(string wartosc, bool zglaszajBlad)
        {
            // Spaces inside the value are removed as well, so "T A K" reads as true; a null value
            // throws here.
            wartosc = wartosc.Trim().Replace(" ", "");

            // The match ignores case and accepts fewer forms than the MPP field, with no "yes",
            // "no" or "wymagany".
            if (wartosc == "1" || wartosc.ToUpper() == "TAK" || wartosc.ToUpper() == "TRUE" || wartosc.ToUpper() == "T" || wartosc.ToUpper() == "Y")
            {
                return true;
            }
            else if (wartosc == "0" || wartosc.ToUpper() == "NIE" || wartosc.ToUpper() == "FALSE" || wartosc.ToUpper() == "N")
            {
                return false;
            }
            else if (zglaszajBlad)
            {
                throw new Exception("Nieprawidłowa wartość. Dostępne, to: 1/TAK/TRUE/T/Y/0/NIE/FALSE/N");
            }

            // null is returned only for an unrecognised value when zglaszajBlad is false, which
            // includes an empty string.
            return null;//brak wartości
        }

        /// <summary>
        /// Pays a settlement in full through a new bank operation on the first account of the
        /// company marked as MojaFirma; First() throws if there is no such company or it has no
        /// account.
        /// </summary>
        public void RozliczRozrachunek(Rozrachunek rozrachunek)
        {
            var podmioty = podmiotyManager.Dane.WszystkieFirmy();
            
            Podmiot mojaFirma = podmioty
                .Where(f => f.Firma is MojaFirma)
                .First();
            
            using (IOperacjaBankowa operacja = operacjeBankowe.Utworz())
            {
                operacja.Dane.Rachunek = mojaFirma.Rachunki.First();
                
                operacja.Dane.Kwota = rozrachunek.Kwota;
                operacja.Dane.KwotaVAT = rozrachunek.KwotaVAT;
                operacja.Dane.Waluta = rozrachunek.Waluta;
                
                // The direction is set only for plain receivables (inflow) and liabilities
                // (outflow); for any other subtype Wplyw keeps the default of the new operation.
                if (rozrachunek.Podtyp.Id == podtypy.DaneDomyslne.Naleznosc.Id)
                {
                    operacja.Dane.Wplyw = true;
                }
                else if (rozrachunek.Podtyp.Id == podtypy.DaneDomyslne.Zobowiazanie.Id)
                {
                    operacja.Dane.Wplyw = false;
                }

                operacja.Dane.Kontrahent = rozrachunek.Podmiot;
                // The operation title is the source document number, not the settlement title.
                operacja.Dane.Tytul = rozrachunek.DokumentZrodlowy;
                
                // The date is taken from the first one set among document date, creation date and
                // due date; for example, with no document date but a creation date, the creation
                // date is used, and with none the default of the new operation remains.
                if (rozrachunek.DataDokumentuZrodlowego.HasValue)
                {
                    operacja.Dane.Data = rozrachunek.DataDokumentuZrodlowego.Value;
                }
                else if (rozrachunek.DataPowstania.HasValue)
                {
                    operacja.Dane.Data = rozrachunek.DataPowstania.Value;
                }
                else if (rozrachunek.TerminPlatnosci.HasValue)
                {
                    operacja.Dane.Data = rozrachunek.TerminPlatnosci.Value;
                }
                
                // The full amount of the settlement is settled against this operation before it is
                // saved.
                operacja.Rozrachunek.Rozlicz(rozrachunek, rozrachunek.Kwota); 
                if (operacja.Zapisz())
                {
                    return;
                }
                else
                {
                    // On a failed save the errors are collected into the exception text, in the
                    // same way as for subjects.
                    operacja.WypiszBledy();
                    string bledy = Rozszerzenia.getBledy();
                    operacja.Dispose();
                    throw new Exception(bledy);
                }   
            }
        }
        
    }
}
