/*
 * Gathers validation errors from business objects into one shared static string, bledy, which
 * getBledy reads back. The overload for IObiektBiznesowy reports the object itself, then every
 * other IBusinessObject taking part in its unit of work. Each call appends to the text and never
 * clears it.
 */
using System.Linq;
using InsERT.Mox.BusinessObjects;
using InsERT.Mox.ObiektyBiznesowe;

namespace Nexo_Importer {
    public static class Rozszerzenia {
        public static string bledy = "";
        internal static void WypiszBledy(this IObiektBiznesowy obiektBiznesowy) {
            // The cast binds this call to the IBusinessObject overload, not back to this method.
            WypiszBledy((IBusinessObject)obiektBiznesowy);

            {
                var bledneObiektySlownikowe = obiektBiznesowy.UnitOfWork.Participants
                   .OfType<IBusinessObject>()
                   .Where(bo => bo != obiektBiznesowy);

                foreach (var uczestnik in bledneObiektySlownikowe)
                    uczestnik.WypiszBledy();
            }
        }



        internal static void WypiszBledy(this IBusinessObject obiektBiznesowy) {
            // A null object adds nothing.
            if (obiektBiznesowy != null) {
                foreach (var encjaZBledami in obiektBiznesowy.InvalidData) {
                    
                    foreach (var error in encjaZBledami.Errors) {
                        // Entries are joined with no separator between them.
                        bledy += error.ToString();
                        bledy += " na encjach:" + encjaZBledami.GetType().Name;
                    }
                    foreach (var memberError in encjaZBledami.MemberErrors) {

                        bledy += memberError.Key.ToString();
                        bledy += "\nNa polach: ";

                        // Example: key K with members a and b on an entity of type T appends
                        // "K\nNa polach: T: a, T: b".
                        bledy += string.Join(", ", memberError.Select(b => encjaZBledami.GetType().Name + ": " + b));
                    }
                }
            }
        }
        internal static string getBledy() {
            return bledy;
        }
    }
}
