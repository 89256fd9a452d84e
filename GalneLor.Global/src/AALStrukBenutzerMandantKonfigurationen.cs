/*
 * Groups one user's settings for one client into three sections, each created by the constructor
 * so that none is null on a fresh instance.
 */
using System.Xml.Serialization;
using System.Security.Cryptography;

using Microsoft.Win32;
using GalneLor.Resources;


namespace GalneLor.Global
{
    public class AALStrukBenutzerMandantKonfigurationen
    {
        public AALStrukBenutzerMandantKonfigurationen()
        {
            ALLGBenutzerMandantKonfigurationen = new AALStrukALLGBenutzerMandantKonfigurationen();
            LOHNBenutzerMandantKonfigurationen = new AALStrukLOHNBenutzerMandantKonfigurationen();
            FIBUBenutzerMandantKonfigurationen = new AALStrukFIBUBenutzerMandantKonfigurationen();
        }


        public AALStrukALLGBenutzerMandantKonfigurationen ALLGBenutzerMandantKonfigurationen { get; set; }
        public AALStrukLOHNBenutzerMandantKonfigurationen LOHNBenutzerMandantKonfigurationen { get; set; }
        public AALStrukFIBUBenutzerMandantKonfigurationen FIBUBenutzerMandantKonfigurationen { get; set; }

    }

    /// <summary>
    /// Its only setting is LetztesAktiveModul, which starts as an empty string.
    /// </summary>
    public class AALStrukALLGBenutzerMandantKonfigurationen
    {
        public AALStrukALLGBenutzerMandantKonfigurationen()
        {
            LetztesAktiveModul = string.Empty;
        }

        public string LetztesAktiveModul { get; set; }
    }

    public class AALStrukLOHNBenutzerMandantKonfigurationen
    {

        public AALStrukLOHNBenutzerMandantKonfigurationen()
        {
            // The selection status is stored as the int value of
            // AALGlobal.EnumMitarbeiterAuswahlStatus.
            MitarbeiterAuswahlStatus = (int)AALGlobal.EnumMitarbeiterAuswahlStatus.MitarbeiterAktiv;
            LetztesKalenderjahr = 0;

            ZahlungsauftragAvisierungsSteuerung = 0;
            ZahlungsauftragVertrauchlicheDaten = true;
            LohnausweisDruckpositionAdresse = (int)GalneLor.Global.AALGlobal.DruckPositionAdresse.Links;
            // The two sort settings and FibuSchnittstelle start null, unlike the sibling section
            // objects, so readers must handle null before using them.
            LohnausweisSortierung = null;
            LohnabrechnungSortierung = null;
            FibuSchnittstelle = null;
        }

        public int MitarbeiterAuswahlStatus { get; set; }
        public int LetztesKalenderjahr { get; set; }

        /// <summary>
        /// Several members are nullable even though the constructor sets values, so a later
        /// assignment can still clear them to null.
        /// </summary>
        public int? ZahlungsauftragAvisierungsSteuerung { get; set; }

        public bool? ZahlungsauftragVertrauchlicheDaten { get; set; }

        public int? LohnausweisDruckpositionAdresse { get; set; }

        public int? LohnausweisSortierung { get; set; }
        public int? LohnabrechnungSortierung { get; set; }

        public AALStrukLOHNBenutzerMandantKonfigurationenFibuSchnittstelle FibuSchnittstelle { get; set; }
     
    }

   
}
