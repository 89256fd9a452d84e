/*
 * Collects application-wide constants in one static class: text placeholders in double angle
 * brackets, aliases for the WPF modifier keys, paired key gestures and bare keys for common
 * commands, and an enum for where an e-mail template is opened from. All fields are set once, when
 * the class is first used.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System.Windows;
using System.Windows.Input;
using Image = System.Windows.Controls.Image;

namespace GalneLor.Utilities
{
    public static class AOUGlobalDefition
    {
        /// <summary>
        /// The static field initializer creates this instance when the class is first accessed;
        /// being private, it can be reached only from inside this class.
        /// </summary>
        private static AOUPlatzhalterLohnabrechnung _platzhalter = new AOUPlatzhalterLohnabrechnung();

        /// <summary>
        /// Each interpolation joins three literals, yielding "&lt;&lt;Jahr&gt;&gt;". These fields
        /// are not readonly, so any caller can reassign them at run time.
        /// </summary>
        public static string GLUPlatzhalter_Jahr = $"{ "<<" }{ "Jahr" }{ ">>" }";
        public static string GLUPlatzhalter_Abrechnungsperiode = $"{ "<<" }{ "Abrechnungsperiode" }{ ">>" }";
        public static string GLUPlatzhalter_Briefanrede = $"{ "<<" }{ "Briefanrede" }{ ">>" }";

        /// <summary>
        /// These alias the framework's ModifierKeys values under the shared naming scheme.
        /// </summary>
        public static readonly ModifierKeys GLUModifierKeyShift = ModifierKeys.Shift;
        public static readonly ModifierKeys GLUModifierKeyControl = ModifierKeys.Control;
        public static readonly ModifierKeys GLUModifierKeyAlt = ModifierKeys.Alt;
        public static readonly ModifierKeys GLUModifierKeyNone = ModifierKeys.None;

        /// <summary>
        /// Each command has a KeyGesture that includes its modifier and a bare Key, for example
        /// Ctrl+S and Key.S for saving. The bare key alone does not tell a handler whether Ctrl was
        /// held.
        /// </summary>
        public static readonly KeyGesture GLUKeyGestureSpeichern = new KeyGesture(Key.S, ModifierKeys.Control);
        public static readonly Key GLUKeySpeichern = Key.S;
        public static readonly KeyGesture GLUKeyGestureAbbruch = new KeyGesture(Key.Escape, ModifierKeys.None);
        public static readonly Key GLUKeyAbbruch = Key.Escape;
        public static readonly KeyGesture GLUKeyGestureAktualisieren = new KeyGesture(Key.F5, ModifierKeys.None);
        public static readonly Key GLUKeyAktualisieren = Key.F5;
        public static readonly KeyGesture GLUKeyGestureKopieren = new KeyGesture(Key.K, ModifierKeys.Control);
        public static readonly Key GLUKeyKopieren = Key.K;
        public static readonly KeyGesture GLUKeyGestureErfassen = new KeyGesture(Key.N, ModifierKeys.Control);
        public static readonly Key GLUKeyErfassen = Key.N;
        public static readonly KeyGesture GLUKeyGestureAendern = new KeyGesture(Key.O, ModifierKeys.Control);
        public static readonly Key GLUKeyAendern = Key.O;
        /// <summary>
        /// Loeschen and Entfernen both resolve to Delete with no modifier, so input bindings cannot
        /// tell the two apart by key.
        /// </summary>
        public static readonly KeyGesture GLUKeyGestureLoeschen = new KeyGesture(Key.Delete, ModifierKeys.None);
        public static readonly Key GLUKeyLoeschen = Key.Delete;
        public static readonly KeyGesture GLUKeyGestureEntfernen = new KeyGesture(Key.Delete, ModifierKeys.None);
        public static readonly Key GLUKeyEntfernen = Key.Delete;
        public static readonly KeyGesture GLUKeyGestureZuteilen = new KeyGesture(Key.T, ModifierKeys.Control);
        public static readonly Key GLUKeyZuteilen = Key.T;
        public static readonly KeyGesture GLUKeyGestureUebernehmen = new KeyGesture(Key.U, ModifierKeys.Control);
        public static readonly Key GLUKeyUebernehmen = Key.U;
        public static readonly KeyGesture GLUKeyGestureZurueck = new KeyGesture(Key.Z, ModifierKeys.Control);
        public static readonly Key GLUKeyZurueck = Key.Z;
        public static readonly KeyGesture GLUKeyGestureErledigt = new KeyGesture(Key.E, ModifierKeys.Control);
        public static readonly Key GLUKeyErledigt = Key.E;

        /// <summary>
        /// Mögliche Einstiege E-Mail Vorlage.
        /// </summary>
        public enum GLUEnumEMailVorlageAufruf
        {
            /// <summary>
            /// Zero is the default value of this enum type, so an uninitialized field of this type
            /// reads as NichtDefiniert.
            /// </summary>
            NichtDefiniert = 0,
            Stammdaten = 10,
            Lohnabrechnung = 20
        }
    }
}
