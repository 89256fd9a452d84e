/*
 * Keeps a static registry of open windows, each keyed by an ID plus a WindowTyp. A caller can look
 * up a pair to restore and focus a window that is already open instead of opening a second one,
 * register a newly opened window, and remove the entry again. All methods work on the one shared
 * public list.
 */
using System.Collections.Generic;
using System.Windows;

namespace GalneLor.AALKlassen
{
    public class AALWindow
    {
        public enum WindowTyp
        {
            /// <summary>
            /// This is the only named value; 0, the default of the enum, has no name.
            /// </summary>
            MandantInterneBemerkung = 1,
        }

        private int ID { get; set; }
        private Window OpenWindow { get; set; }

        private WindowTyp OpenWindowTyp { get; set; }

        /// <summary>
        /// Public and static, so any code can change it directly, and it stays alive for the whole
        /// process.
        /// </summary>
        public static List<AALWindow> AALListWindow = new();

        public AALWindow()
        {

        }

        /// <summary>
        /// Löscht alle Einträge in der Liste.
        /// </summary>
        public static void ListeLoeschen()
        {
            AALListWindow.Clear();
        }

        /// <summary>
        /// Sucht in der Liste nach einem Window-Objekt und aktiviert dieses.
        /// </summary>
        public static bool FensterSuchenUndAktivieren(int pID, WindowTyp pOpenWindowTyp)
        {
            bool tReturn = false;

            // Only the first matching entry is activated, because nothing prevents duplicate pairs
            // from being registered.
            foreach (var item in AALListWindow)
            {
                if (item.ID == pID && item.OpenWindowTyp == pOpenWindowTyp)
                {
                    // A minimized window is restored first, because Activate alone would leave it
                    // minimized.
                    if (item.OpenWindow.WindowState == WindowState.Minimized)
                    {
                        item.OpenWindow.WindowState = WindowState.Normal;
                    }

                    item.OpenWindow.Activate();
                    return true;
                }
            }

            // Reached only when no entry matches, so the result is false.
            return tReturn;
        }

        /// <summary>
        /// Erstellt einen Eintrag in der Liste.
        /// </summary>
        public static void FensterInListeEintragen(int pID, WindowTyp pOpenWindowTyp, Window pOpenWindow)
        {
            // There is no duplicate check: registering the same ID and type twice adds a second
            // entry.
            AALWindow tWindow = new AALWindow();
            tWindow.ID = pID;
            tWindow.OpenWindow = pOpenWindow;
            tWindow.OpenWindowTyp = pOpenWindowTyp;
            AALListWindow.Add(tWindow);
        }

        /// <summary>
        /// Löscht einen Eintrag in der Liste.
        /// </summary>
        public static void FensterAusListeLoeschen(int pID, WindowTyp pOpenWindowTyp)
        {
            foreach (var item in AALListWindow)
            {
                if (item.ID == pID && item.OpenWindowTyp == pOpenWindowTyp)
                {
                    // Removing during foreach works only because the method returns at once; going
                    // on with the loop would throw an InvalidOperationException.
                    AALListWindow.Remove(item);
                    return;
                }
            }
        }
    }
}
