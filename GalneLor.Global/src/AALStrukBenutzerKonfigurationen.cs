/*
 * Holds per-user interface, database-backup and mail settings. The constructor fills every member,
 * so a fresh instance has a sender address list and an outgoing-server object rather than null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;

using Microsoft.Win32;
using GalneLor.Resources;


namespace GalneLor.Global
{
    public class AALStrukBenutzerKonfigurationen
    {
        public AALStrukBenutzerKonfigurationen()
        {
            Sprache = "de-CH";
            Theme = "VS2019Light";
            FontFamily = "Segoe UI";            
            // ZoomInProzent is a percentage, so 100 leaves the scale unchanged.
            ZoomInProzent = 100;            
            LetzteMandantenID = 0;
            MandantDirektAufrufAktiv = true;
            // Enum choices are stored as their int values, so a stored number has to be cast back
            // to AALGlobal.AdresseOberflaecheAnzeigeArt or AALGlobal.DatenbanksicherungZielTyp to
            // be read.
            LetzteMandantenAdresseAnzeigeArt = (int)AALGlobal.AdresseOberflaecheAnzeigeArt.Anzeigename;
            TastaturSteuerungEnterAlsTabAktiv = true;
            FensterDarstellung = "Tabbed";

            DBSicherungZielTyp = (int)AALGlobal.DatenbanksicherungZielTyp.Download;
            DBSicherungLaufwerk = string.Empty;
            DBSicherungVerzeichnis = string.Empty;

            DBSicherungBeiProgrammendeAktiv = false;
            DBSicherungDatumImDateinamenAktiv = true;
            DBSicherungZurueckHolenVerzsichnis = string.Empty;

            KonfigurationPostausgangsserver = new AALStrukBenutzerKonfigurationPostausgangsserver();

            // Starts as an empty list, so callers can add addresses without a null check.
            ListAbsenderEMailAdresse = [];

        }

        public string Sprache { get; set; }
        public string Theme { get; set; }
        public string FontFamily { get; set; }
        public double ZoomInProzent { get; set; }
        public int LetzteMandantenID { get; set; }
        public bool MandantDirektAufrufAktiv { get; set; }
        public int LetzteMandantenAdresseAnzeigeArt { get; set; }
        public bool TastaturSteuerungEnterAlsTabAktiv { get; set; }
        public string FensterDarstellung { get; set; }
        
        public int DBSicherungZielTyp { get; set; }
        
        public string DBSicherungLaufwerk { get; set; }
        public string DBSicherungVerzeichnis { get; set; }

        public bool DBSicherungBeiProgrammendeAktiv { get; set; }
        public bool DBSicherungDatumImDateinamenAktiv { get; set; }
        public string DBSicherungZurueckHolenVerzsichnis { get; set; }

        public AALStrukBenutzerKonfigurationPostausgangsserver KonfigurationPostausgangsserver { get; set; }

        public List<AALStrukBenutzerAbsenderEMailAdressen> ListAbsenderEMailAdresse { get; set; }

    }



}
