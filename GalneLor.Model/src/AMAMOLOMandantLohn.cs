using System;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalneLor.Model
{
    /// <summary>
    /// Payroll settings for a client, held as one row whose key the constructor sets to 0; the
    /// enum-typed options are stored as plain ints, so the enum member values are what the database
    /// holds.
    /// </summary>
    [Serializable]
    [Table("AMALOMandantLohn")]
    public class AMAMOLOMandantLohn : IAOCloneable
    {
        /// <summary>
        /// Must stay equal to the name in the Table attribute, since code that refers to the table
        /// by this constant and the EF mapping would otherwise point at different tables.
        /// </summary>
        public const string TABELLENNAME = "AMALOMandantLohn";

        #region "interns Enum"
        /// <summary>Rundenoptionen</summary>
        public enum AMAMOEnumRundung
        {
            /// <summary>
            /// Zero is the unset value in every enum here, so a column that is 0 or was never
            /// written reads back as NichtDefiniert.
            /// </summary>
            NichtDefiniert = 0,
            Rappen01 = 1,
            /// <summary>
            /// Per the Rundung column comment, this rounds to 0.05, e.g. 12.37 becomes 12.35 and
            /// 12.38 becomes 12.40; Rappen01 rounds to 0.01.
            /// </summary>
            Rappen05 = 2
        }

        /// <summary>Sortieroptionen via Standard</summary>
        public enum AMAMOEnumStandardSortierung
        {
            NichtDefiniert = 0,
            NameVorname = 1,
            PersonalNr = 2
        }

        /// <summary>Darstellungsoptionen Text NameVornam - VornamenName</summary>
        public enum AMAMOEnumDarstellungNameVorname
        {
            NichtDefiniert = 0,
            VornameNachname = 1,
            NachnameVorname = 2
        }

        /// <summary>Buchungssätze beitragssteuerung</summary>
        public enum AMAMOEnumBuchungsbelegBeitragsteuerung
        {
            NichtDefiniert = 0,
            /// <summary>
            /// These members use 10 and 20 instead of 1 and 2, so stored values are 10 and 20; a
            /// range or sequence check that assumes 1, 2 would reject them.
            /// </summary>
            NurANBeitraege = 10,
            ANundAGBeitraege = 20
        }

        /// <summary>Sortieroptionen bei Zahlungsaufträgen</summary>
        public enum AMAMOEnumZahlungsauftragSortierung
        {
            NichtDefiniert = 0,
            Personalnummer = 1,
            Betrag = 2,
            NameBeguenstigten = 3
        }

        /// <summary>Optionen zum Drucken eines Textes zur Lohnabrechnungszeile</summary>
        public enum AMAMOEnumTextZuLohnabrechungsZeile
        {
            NichtDefiniert = 0,
            KeinTextZuLohnabrechungsZeile = 1,
            TextZuLohnabrechungsZeileDruckNachBezeichnung = 2,
            TextZuLohnabrechungsZeileDruckUnterZeile = 3,
            TextZuLohnabrechungsZeileDruckLegende = 4
        }

        /// <summary>Steuerverwatung nach archiv.estv.admin.ch - Genehmigung</summary>
        public enum AMAMOEnumSteuerverwaltungGenehmigung
        {
            NichtDefiniert = 0,
            Keine = 1,
            Unternehmen = 2,
            Teilweise = 3
        }

        /// <summary>Lohnvereinbarung nach archiv.estv.admin.ch</summary>
        public enum AMAMOEnumLohnvereinbarung
        {
            NichtDefiniert = 0,
            Verbandsvertrag = 1,
            FirmenOderOeffentlicheVerwaltung = 2,
            KollektiverLohnvereinbarung = 3,
            Einzelvertraege = 4
        }

        /// <summary>RZ52 eingehalten</summary>
        public enum AMAMOEnumRz52Eingehalten
        {
            NichtDefiniert = 0,
            Eingehalten = 1,
            NichtEingehalten = 2
        }

        /// <summary>RZ30/150 Fibu</summary>
        public enum AMAMOEnumFibuVerknuepfung
        {
            NichtDefiniert = 0,
            VerknuepfungMitGalneLorFinanz = 1,
            KeineVerknuepfung = 2,
            VerknuepfungDritte = 3
        }

        #endregion

        /// <summary>
        /// Strings start as empty rather than null, so a new record can be read and saved without
        /// null checks; only the nullable columns start as null.
        /// </summary>
        public AMAMOLOMandantLohn()
        {
            //Default Konstruktor für AMAMOLOMandantLohn hier:

            this.AMAMLMandantLohnID = 0; //AlwaysZero PrimaryKey
            // The codes in these trailing comments are not used anywhere in code; they are kept
            // only as labels for each setting.
            this.AMAMLQSTAktiv = false; //QuellensteuerVerwendung JM0K187TZZ
            this.AMAMLQSTDetailAusgabeAktiv = false; //QuellensteuerDetailAusgabe JM0K187TZW
            this.AMAMLStandardSortierung = (int)AMAMOEnumStandardSortierung.NameVorname; //StandardSortierung JM0K187TZY
            this.AMAMLDarstellungNameVorname = (int)AMAMOEnumDarstellungNameVorname.VornameNachname;  //StandardAnsichtNameUndVorname JM0K187TZX
            // New clients round to 0.05 unless changed.
            this.AMAMLRundung = (int)AMAMOEnumRundung.Rappen05;//RundungNachZwanzisch JM0K187TZV
            this.AMAMLBuchungsbelegBeitragssteuerung = (int)AMAMOEnumBuchungsbelegBeitragsteuerung.NurANBeitraege;  //BuchungsbelegBeitragssteuerung JM0K187TZU
            this.AMAMLAusgabeLandBezeichnung = true; //AusgabeLandBezeichnung JM0K187TZT
            this.AMAMLFibuVerknuepfung = (int)AMAMOEnumFibuVerknuepfung.KeineVerknuepfung;//FibuVerknuepfung
            this.AMAMLFibuKonto = null;//FibuKonto
            this.AMAMLZahlungsauftragPfad = string.Empty; //ZahlungsauftragPfad JM0K187TZS
            // These two start as NichtDefiniert, unlike the sorting and name options above, so
            // reading code must handle 0.
            this.AMAMLZahlungsauftragSort = (int)AMAMOEnumZahlungsauftragSortierung.NichtDefiniert; //ZahlungsauftragSortierung JM0K187TZR
            this.AMAMLTextZuLohnabrechungsZeile = (int)AMAMOEnumTextZuLohnabrechungsZeile.NichtDefiniert; //TextZuLohnabrechungsZeileDing JM0K187TZQ
            this.AMAMLStellvertreterAktiv = false; //Adressenverwendung
            this.AMAMLStvFirmenname = string.Empty; //AdressenverwendungSTVFirmenname JM0K187TZO
            this.AMAMLStvFirmennameZusatz1 = string.Empty; //AdressenverwendungSTVFirmennameZusatz1 JM0K187TZN
            this.AMAMLStvName = string.Empty; //AdressenverwendungSTVName JM0K187TZM
            this.AMAMLStvVorname = string.Empty; //AdressenverwendungSTVVorname JM0K187TZL
            this.AMAMLStvZusatz = string.Empty; //AdressenverwendungSTVZusatz JM0K187TZK
            this.AMAMLStvStrasse = string.Empty; //AdressenverwendungSTVStrasse JM0K187TZJ
            this.AMAMLStvPostfach = string.Empty; //AdressenverwendungSTVPostfach JM0K187TZI
            this.AMAMLStvLokalitaet = string.Empty; //AdressenverwendungSTVLokalitaet JM0K187TZH
            this.AMAMLStvPlz = string.Empty; //AdressenverwendungSTVPlz JM0K187TZG
            this.AMAMLStvOrt = string.Empty; //AdressenverwendungSTVOrt JM0K187TZF
            this.AMAMLStvOrdnungsNrPlz = null; //AdressenverwendungSTVONrPlz JM0K187TZE
            this.AMAMLStvLandCD = string.Empty; //AdressenverwendungSTVLandCD JM0K187TZD
            this.ASYMOStvAdresseStaat = null; //FK_LAND
            this.AMAMLStvUIDEHRAPraefix = string.Empty; //STVUIDEHRaPraefix step3 JM0K187TZB
            this.AMAMLStvUIDEHRA = 0; //STVUIDEHRa step3 JM0K187TZC
            this.AMAMLStvUIDBFSPraefix = string.Empty; //step 3 JM0K187S0G
            this.AMAMLStvUIDBFS = 0; //JM0K187S0H
            this.AMAMLLohnvereinbarung = (int)AMAMOEnumLohnvereinbarung.NichtDefiniert; //JM0K187S0I
            this.AMAMLKontaktPersName = string.Empty; //Kontakt des Geschäftsführers
            this.AMAMLKontaktPersVorname = string.Empty; //Kontakt des Geschäftsführers
            this.AMAMLKontaktPersEMail = string.Empty; //Kontakt des Geschäftsführers
            this.AMAMLKontaktPersTelefon = string.Empty;//Kontakt des Geschäftsführers
            this.AMAMLKontaktPersMobile = string.Empty;//Kontakt des Geschäftsführers
            // The three settings below reuse AMAMOEnumSteuerverwaltungGenehmigung, and each has
            // its own canton code and date that start empty or null.
            this.AMAMLBedingungenRz52Eingehalten = (int)AMAMOEnumRz52Eingehalten.Eingehalten; //JM0K187S0K
            // These default to Keine (1), not to NichtDefiniert (0).
            this.AMAMLSpesenreglement = (int)AMAMOEnumSteuerverwaltungGenehmigung.Keine; //JM0K187S0L
            this.AMAMLSpesenreglementKantonCD = string.Empty; //step3 JM0K187S0M
            this.AMAMLSpesenreglementDatum = null; //step3 JM0K187S0N
            this.AMAMLPrivatGeschaeftswagen = (int)AMAMOEnumSteuerverwaltungGenehmigung.Keine; //JM0K187S0O
            this.AMAMLPrivatGeschaeftswagenKantonCD = string.Empty; //step3 JM0K187S0P
            this.AMAMLPrivatGeschaeftswagenDatum = null; //step3 JM0K187S0Q
            this.AMAMLMitarbeiterbeteiligung = (int)AMAMOEnumSteuerverwaltungGenehmigung.Keine; //JM0K187S0R
            this.AMAMLMitarbeiterbeteiligungKantonCD = string.Empty; //step3 JM0K187S0S 
            this.AMAMLMitarbeiterbeteiligungDatum = null; //step3 JM0K187S0U
            this.AMAMLWeitereGehaltsnebenleistung1 = string.Empty; //step3 JM0K187S0V
            this.AMAMLWeitereGehaltsnebenleistung2 = string.Empty; //step3 JM0K187S0W
            this.AMAMLKTGAbzugAufLohnausweis = false; //step3 JM0K187TZL
            this.AMAMLKTGTextAbzugAufLohnausweis = string.Empty; //step3 JM0K18800B
            this.AHIErsteller = string.Empty; //AMAMAMAErsteller JM0K187TZI
            this.AHIErstellDatum = null; //AMAMAMAErstelldatum JM0K187TZJ
            this.AHIAenderer = string.Empty; //AMAMAMAAender JM0K187TZK
            this.AHIAenderungsDatum = null; //AMAMAMAAenderungsdatum JM0K187TZL

        }

        /// <summary>
        /// The key is not generated by the database, so the caller must set it; the constructor
        /// leaves it at 0.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("AMAMLMandantLohnID", TypeName = "int", Order = 1)]
        public int AMAMLMandantLohnID { get; set; }

        /// <summary>QST-Berechnung wird laufend nachgeführt</summary>
        [Column("AMAMLQSTAktiv")]
        public bool AMAMLQSTAktiv { get; set; }

        /// <summary>QST_Liste in Lohnabrechnung ausgeben</summary>
        [Column("AMAMLQSTDetailAusgabeAktiv")]
        public bool? AMAMLQSTDetailAusgabeAktiv { get; set; }

        /// <summary>Standard-Sortierung 1 = Name, Vorname, 2 = PersNr</summary>
        [Column("AMAMLStandardSortierung", TypeName = "int")]
        public int? AMAMLStandardSortierung { get; set; }

        /// <summary>Standard-Darstellung voller Name 1 = Vorname, Name 2 = Name, Vorname</summary>
        [Column("AMAMLDarstellungNameVorname", TypeName = "int")]
        public int? AMAMLDarstellungNameVorname { get; set; }

        /// <summary>Runden (0=Nichtdefiniert, 1=Runden auf 0.01, 2=Runden auf 0.05)</summary>
        [Column("AMAMLRundung", TypeName = "int")]
        public int AMAMLRundung { get; set; }

        /// <summary>Buchungsbeleg-Art</summary>
        [Column("AMAMLBuchungsbelegBeitragssteuerung", TypeName = "int")]
        public int? AMAMLBuchungsbelegBeitragssteuerung { get; set; }

        /// <summary>FIBUVerknuepfung</summary>
        [Column("AMAMLFibuVerknuepfung", TypeName = "int")]
        public int AMAMLFibuVerknuepfung { get; set; }

        /// <summary>FIBU-Konto</summary>
        [MaxLength(20)]
        [Column("AMAMLFibuKonto", TypeName = "nvarchar")]
        public string AMAMLFibuKonto { get; set; }

        /// <summary>Am Ende der Lohnart neue Zeile mit [Land]</summary>
        [Column("AMAMLAusgabeLandBezeichnung")]
        public bool AMAMLAusgabeLandBezeichnung { get; set; }

        /// <summary>Zahlungsauftragspfad</summary>
        [MaxLength(200)]
        [Column("AMAMLZahlungsauftragPfad", TypeName = "nvarchar")]
        public string AMAMLZahlungsauftragPfad { get; set; }

        /// <summary>Zahlungsauftragssortierung</summary>
        [Column("AMAMLZahlungsauftragSort", TypeName = "int")]
        public int? AMAMLZahlungsauftragSort { get; set; }

        /// <summary>Legende</summary>
        [Column("AMAMLTextZuLohnabrechungsZeile", TypeName = "int")]
        public int? AMAMLTextZuLohnabrechungsZeile { get; set; }

        /// <summary>Anzahlungsverwendung, Wenn True, dann anderer Stellvertreter vorhanden - Wenn False, dann Standartwerte aus dem Mandanten verwenden</summary>
        [Column("AMAMLStellvertreterAktiv")]
        public bool AMAMLStellvertreterAktiv { get; set; }

        /// <summary>Firmenname der Zeile 1 - Stellvertreter</summary>
        [MaxLength(80)]
        [Column("AMAMLStvFirmenname", TypeName = "nvarchar")]
        public string AMAMLStvFirmenname { get; set; }

        /// <summary>Firmenname Zusatz 1 - Stellvertreter</summary>
        [MaxLength(80)]
        [Column("AMAMLStvFirmennameZusatz1", TypeName = "nvarchar")]
        public string AMAMLStvFirmennameZusatz1 { get; set; }

        /// <summary>Name (Kontaktperson - Stellvertreter)</summary>
        [MaxLength(50)]
        [Column("AMAMLStvName", TypeName = "nvarchar")]
        public string AMAMLStvName { get; set; }

        /// <summary>Vorname (Kontaktperson - Stellvertreter)</summary>
        [MaxLength(50)]
        [Column("AMAMLStvVorname", TypeName = "nvarchar")]
        public string AMAMLStvVorname { get; set; }

        /// <summary>Zusatz der Zeile 2 - Stellvertreter</summary>
        [MaxLength(50)]
        [Column("AMAMLStvZusatz", TypeName = "nvarchar")]
        public string AMAMLStvZusatz { get; set; }

        /// <summary>Strasse der Zeile 3 - Stellvertreter</summary>
        [MaxLength(50)]
        [Column("AMAMLStvStrasse", TypeName = "nvarchar")]
        public string AMAMLStvStrasse { get; set; }

        /// <summary>Postfach der Zeile 3 - Stellvertreter</summary>
        [MaxLength(20)]
        [Column("AMAMLStvPostfach", TypeName = "nvarchar")]
        public string AMAMLStvPostfach { get; set; }

        /// <summary>Ortslage der Zeile 3 - Stellvertreter</summary>
        [MaxLength(20)]
        [Column("AMAMLStvLokalitaet", TypeName = "nvarchar")]
        public string AMAMLStvLokalitaet { get; set; }

        /// <summary>PLZ der Zeile 4 - Stellvertreter</summary>
        [MaxLength(16)]
        [Column("AMAMLStvPlz", TypeName = "nvarchar")]
        public string AMAMLStvPlz { get; set; }

        /// <summary>Ort der Zeile 4 - Stellvertreter</summary>
        [MaxLength(50)]
        [Column("AMAMLStvOrt", TypeName = "nvarchar")]
        public string AMAMLStvOrt { get; set; }

        /// <summary>2 letzte PLZ Zahlen - Stellvertreter</summary>
        [Column("AMAMLStvOrdnungsNrPlz", TypeName = "int")]
        public int? AMAMLStvOrdnungsNrPlz { get; set; }

        /// <summary>LandCD entsprechend dem Landescode nach Internationalem-Standard-Code (ISO 3166-1 Alpha-2 }</summary>
        [MaxLength(2)]
        [Column("AMAMLStvLandCD", TypeName = "nvarchar")]
        public string AMAMLStvLandCD { get; set; }

        /// <summary>UIDNummer Teil des Betriebs, 2 Stellig nach Brirelio E-Aus300-St. 1.0</summary>
        [MaxLength(2)]
        [Column("AMAMLStvUIDEHRAPraefix", TypeName = "nvarchar")]
        public string AMAMLStvUIDEHRAPraefix { get; set; }

        /// <summary>UIDNummer Teil des Betriebs, 9 Stellig nach Brirelio E-Aus300-St. 1.0</summary>
        [Column("AMAMLStvUIDEHRA")]
        public long AMAMLStvUIDEHRA { get; set; }

        /// <summary>UIDNummer Teil des Betriebs, 3 Stellig nach Brirelio E-Aus300-St. 1.0</summary>
        [MaxLength(3)]
        [Column("AMAMLStvUIDBFSPraefix", TypeName = "nvarchar")]
        public string AMAMLStvUIDBFSPraefix { get; set; }

        /// <summary>UIDNummer Teil des Betriebs, 3 Stellig nach Brirelio E-Aus300-St. 1.0</summary>
        [Column("AMAMLStvUIDBFS", TypeName = "int")]
        public int AMAMLStvUIDBFS { get; set; }

        /// <summary>Lohnvereinbarung nach archiv.estv.admin.ch - Verwendung für SwissnetVersand-Web</summary>
        [Column("AMAMLLohnvereinbarung", TypeName = "int")]
        public int AMAMLLohnvereinbarung { get; set; }

        /// <summary>Name des Ansprechpartners der nach den Richtlinien des AVS für die folgenden Werte verwendet wird</summary>
        [MaxLength(50)]
        [Column("AMAMLKontaktPersName", TypeName = "nvarchar")]
        public string AMAMLKontaktPersName { get; set; }

        /// <summary>Vorname des Ansprechpartners der nach den Richtlinien des AVS für die folgenden Werte verwendet wird</summary>
        [MaxLength(50)]
        [Column("AMAMLKontaktPersVorname", TypeName = "nvarchar")]
        public string AMAMLKontaktPersVorname { get; set; }

        /// <summary>Email des Ansprechpartners der nach den Richtlinien des AVS für die folgenden Werte verwendet wird</summary>
        [MaxLength(50)]
        [Column("AMAMLKontaktPersEMail", TypeName = "nvarchar")]
        public string AMAMLKontaktPersEMail { get; set; }

        /// <summary>Telefonnummer des Ansprechpartners der nach den Richtlinien des AVS für die folgenden Werte verwendet wird</summary>
        [MaxLength(50)]
        [Column("AMAMLKontaktPersTelefon", TypeName = "nvarchar")]
        public string AMAMLKontaktPersTelefon { get; set; }

        /// <summary>Natel des Ansprechpartners der nach den Richtlinien des AVS für die folgenden Werte verwendet wird</summary>
        [MaxLength(50)]
        [Column("AMAMLKontaktPersMobile", TypeName = "nvarchar")]
        public string AMAMLKontaktPersMobile { get; set; }

        /// <summary>
        /// These values come from AMAMOEnumRz52Eingehalten.
        /// </summary>
        [Column("AMAMLBedingungenRz52Eingehalten")]
        public int AMAMLBedingungenRz52Eingehalten { get; set; }

        /// <summary>
        /// These values come from AMAMOEnumSteuerverwaltungGenehmigung and go with the canton code
        /// and date fields that follow.
        /// </summary>
        [Column("AMAMLSpesenreglement", TypeName = "int")]
        public int AMAMLSpesenreglement { get; set; }

        /// <summary>
        /// This is a two-character canton code, so it must match the canton reference
        /// ASYMOSpesenreglementKanton.
        /// </summary>
        [MaxLength(2)]
        [Column("AMAMLSpesenreglementKantonCD", TypeName = "nvarchar")]
        public string AMAMLSpesenreglementKantonCD { get; set; }

        [Column("AMAMLSpesenreglementDatum")]
        public DateTime? AMAMLSpesenreglementDatum { get; set; }

        [Column("AMAMLPrivatGeschaeftswagen", TypeName = "int")]
        public int AMAMLPrivatGeschaeftswagen { get; set; }

        [MaxLength(2)]
        [Column("AMAMLPrivatGeschaeftswagenKantonCD", TypeName = "nvarchar")]
        public string AMAMLPrivatGeschaeftswagenKantonCD { get; set; }

        [Column("AMAMLPrivatGeschaeftswagenDatum")]
        public DateTime? AMAMLPrivatGeschaeftswagenDatum { get; set; }

        [Column("AMAMLMitarbeiterbeteiligung", TypeName = "int")]
        public int AMAMLMitarbeiterbeteiligung { get; set; }

        [MaxLength(2)]
        [Column("AMAMLMitarbeiterbeteiligungKantonCD", TypeName = "nvarchar")]
        public string AMAMLMitarbeiterbeteiligungKantonCD { get; set; }

        [Column("AMAMLMitarbeiterbeteiligungDatum")]
        public DateTime? AMAMLMitarbeiterbeteiligungDatum { get; set; }

        [MaxLength(80)]
        [Column("AMAMLWeitereGehaltsnebenleistung1", TypeName = "nvarchar")]
        public string AMAMLWeitereGehaltsnebenleistung1 { get; set; }

        [MaxLength(80)]
        [Column("AMAMLWeitereGehaltsnebenleistung2", TypeName = "nvarchar")]
        public string AMAMLWeitereGehaltsnebenleistung2 { get; set; }

        [Column("AMAMLKTGAbzugAufLohnausweis")]
        public bool? AMAMLKTGAbzugAufLohnausweis { get; set; }

        [MaxLength(80)]
        [Column("AMAMLKTGTextAbzugAufLohnausweis", TypeName = "nvarchar")]
        public string AMAMLKTGTextAbzugAufLohnausweis { get; set; }

        #region InternalAllgemein

        /// <summary>Name des Erfassenden</summary>
        [MaxLength(20)]
        [Column("AHIErsteller", TypeName = "nvarchar")]
        public string AHIErsteller { get; set; }
        /// <summary>Erfassungsdatum</summary>
        [Column("AHIErstellDatum")]
        public DateTime? AHIErstellDatum { get; set; }
        /// <summary>Letzter Änderungsbenutzer</summary>
        [MaxLength(20)]
        [Column("AHIAenderer", TypeName = "nvarchar")]
        public string AHIAenderer { get; set; }
        /// <summary>letztes Änderungsdatum</summary>
        [Column("AHIAenderungsDatum")]
        public DateTime? AHIAenderungsDatum { get; set; }

        #endregion
        /// <summary>Referenz zu PLZ</summary>
        [XmlIgnore]
        [NotMapped]
        public virtual ASYMOPlz ASYMOStvAdressePlz { get; set; }
        /// <summary>Referenz zum Wohnsitzland</summary>
        [XmlIgnore]
        [NotMapped]
        public virtual ASYMOStaaten ASYMOStvAdresseStaat { get; set; }

        /// <summary>Referenz zu Kantone</summary>
        [XmlIgnore]
        [NotMapped]
        public virtual ASYMOKantone ASYMOSpesenreglementKanton { get; set; }
        /// <summary>Referenz zu Kantone</summary>
        [XmlIgnore]
        [NotMapped]
        public virtual ASYMOKantone ASYMOGeschaeftswagenKanton { get; set; }
        /// <summary>Referenz zu Kantone</summary>
        [XmlIgnore]
        [NotMapped]
        public virtual ASYMOKantone ASYMOMitarbeiterbeteiligungKanton { get; set; }

        /// <summary>
        /// This is a shallow copy, so the clone shares the referenced PLZ, country and canton
        /// objects with the source; the string fields are immutable, so sharing them is harmless.
        /// Casting to an unrelated T throws InvalidCastException.
        /// </summary>
        public T Clone<T>()
        {
            return (T)this.MemberwiseClone();
        }
        /// <summary>Tiefenklonen des Datensatzes/Objektes</summary>
        public T DeepClone<T>()
        {
            return AOUtilities.CloneObject<T>(this);
        }
    }
}
