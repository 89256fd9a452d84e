using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// The enums the code reads from AALGlobal. Where the same thing is known under several names
    /// (a name sent and another handled, or a model enum with the same meaning) the names are
    /// given the same value, so one value means one thing across the code.
    /// </summary>
    public static partial class AALGlobal
    {
        /// <summary>
        /// Functions of the module ribbon and the content view. The screens are known by the names
        /// UCMainModulContentView handles; the names the ribbon sends and the screens send when they
        /// close are the same values.
        /// </summary>
        public enum AALAlleFunktionen
        {
            NichtDefiniert = 0,

            // Fibu
            FIPeriodenVerwaltung = 100,
            FIPeriodenverwaltung = FIPeriodenVerwaltung,
            Fenster = FIPeriodenVerwaltung,
            FIKontenVerwaltung = 101,
            FIKonten = FIKontenVerwaltung,
            fkt_Fibu_Kontenverwaltung = FIKontenVerwaltung,
            FIKontenfibuSchnellErfassung = 102,
            FIKontenplanImport = 103,

            // Lohn: master data and processing
            LOKalenderjahr = 200,
            LOKalenderjahrVerwaltung = LOKalenderjahr,
            LOKalenderjahrSetzen = LOKalenderjahr,
            Lohn_Einstellungen_Kalenderjahr = LOKalenderjahr,
            LOLohnVorerfassung = 201,
            LOLohnVorerfassungAsisstent = LOLohnVorerfassung,
            LOVorerfassungWindow = LOLohnVorerfassung,
            LOLohnVerarbeitung = 202,
            LOLohnArbeitung = LOLohnVerarbeitung,
            UCAuszahlungenAllgemein = LOLohnVerarbeitung,
            UCLoherhebungMonat = LOLohnVerarbeitung,
            LOLohnAuszahlung = 203,
            LOAuszahlungen = LOLohnAuszahlung,
            LOAuszahlungVerwalten = LOLohnAuszahlung,
            LOLohnBuchungsbeleg = 204,
            LOFibuBuchungsbeleg = LOLohnBuchungsbeleg,
            FensterBuchungsbeleg = LOLohnBuchungsbeleg,
            LOMitarbeiterstamm = 205,
            LOMitarbeiterStamm = LOMitarbeiterstamm,
            BT_lohn_MitarbeiterVerwalung = LOMitarbeiterstamm,
            LOUnternehmen = 206,
            LOUnternehmenKontenVerwaltungDritte = 207,
            LOFibuKontodifferenzenAuflisten = LOUnternehmenKontenVerwaltungDritte,
            LOVersicherungen = 208,
            LOHN_VERSICHERUNGENVIEW = LOVersicherungen,
            LOLohnartenstamm = 209,
            LOLohnartenStamm = LOLohnartenstamm,
            LOHNARTENSTAMMVIEW = LOLohnartenstamm,
            LOWeitereStammdaten = 210,
            LOCodeTabellen = LOWeitereStammdaten,
            App_Code_Tabellen_Aufruf = LOWeitereStammdaten,
            LOQuellensteuerKantoneTarife = 211,
            LOQuellensteuerKantonsTarif = LOQuellensteuerKantoneTarife,
            INT_Quellensteuerverwaltung = LOQuellensteuerKantoneTarife,
            LOQuellensteuerKorrekturen = 212,
            LOQuellensteuerKorrekturenAuflisten = LOQuellensteuerKorrekturen,
            CloseLOQuellensteuerKorrekturenView = LOQuellensteuerKorrekturen,
            LOQuellensteuerKorrekturenELM = 213,
            LOQuellensteuerKorrekturenAuflistenESuisse = LOQuellensteuerKorrekturenELM,
            ATModulPM = LOQuellensteuerKorrekturenELM,
            LOReportDesigner = 214,
            Report = LOReportDesigner,

            // Lohn: evaluations
            LOVerarbeitungElmAVHLohnbescheinigung = 300,
            LOAuswertungAHVLohnBescheinigung = LOVerarbeitungElmAVHLohnbescheinigung,
            LOVerarbeitungElmAVHFreiePersonenUndLohnsummen = 301,
            LOAuswertungAHVFreiePerson = LOVerarbeitungElmAVHFreiePersonenUndLohnsummen,
            LOVerarbeitungElmUVGJahresabrechnung = 302,
            LOAuswertungUVGJahresabrechnung = LOVerarbeitungElmUVGJahresabrechnung,
            LOVerarbeitungElmUVGZAbrechnung = 303,
            LOAuswertungUVGZAbrechnung = LOVerarbeitungElmUVGZAbrechnung,
            LOVErarbeitungElmKTGAbrechnung = 304,
            LOAuswertungKTGAbrechnung = LOVErarbeitungElmKTGAbrechnung,
            LOVerarbeitungElmFAKAbrechnung = 305,
            LOAuswertungFAKAbrechnung = LOVerarbeitungElmFAKAbrechnung,
            LOVerarbeitungElmFAKDetailAbrechnung = 306,
            LOAuswertungFAKDetailAbrechnung = LOVerarbeitungElmFAKDetailAbrechnung,
            LOVerarbeitungLohnausweis = 307,
            LOAuswertungLohnausweis = LOVerarbeitungLohnausweis,
            LOVerarbeitungElmAVVQuellensteuer = 308,
            LOAuswertungQuellensteuer = LOVerarbeitungElmAVVQuellensteuer,
            LOVerarbeitungElmAVVBfs = 309,
            LOAuswertungBfs = LOVerarbeitungElmAVVBfs,
            LOVerarbeitungElmAlleMeldungenXML = 310,
            LOAuswertungXml = LOVerarbeitungElmAlleMeldungenXML,
            LOVerarbeitungMonatlicheLohnartenRekap = 311,
            LOAuswertungMonatlicheLohnartenRekap = LOVerarbeitungMonatlicheLohnartenRekap,
            LOVerarbeitungAuswertungMonatlicheLohnkonten = 312,
            LOAuswertungLohnkonto = LOVerarbeitungAuswertungMonatlicheLohnkonten,

            // Lohn: ELM
            LOElektronischeLohnmeldung = 400,
            LOElektronischeMeldungAssistent = LOElektronischeLohnmeldung,
            LOELMDeleteFrame = LOElektronischeLohnmeldung,
            LOElektrnonischeLohnmeldungKonfiguration = 401,
            LOElektronischeLohnmeldungKonfiguration = LOElektrnonischeLohnmeldungKonfiguration,
            LOELMOnlineLohnsummenmeldungAPIMapingEinstellung = LOElektrnonischeLohnmeldungKonfiguration,
            ElektronischeLohnmeldungELMKonfiguration = LOElektrnonischeLohnmeldungKonfiguration,
            LOElektronischeLohnmeldungLogfile = 402,
            LOElektronischeLohnmeldungLogFile = LOElektronischeLohnmeldungLogfile,
            LOELMLog = LOElektronischeLohnmeldungLogfile,
            LohnmeldungWeiterverarbeitungEntscheidung = 403,

            // Lohn: backup
            LOVerarbeitungElmVerarbeitungDatensicherung = 500,
            LODatensicherungMandantErstellen = LOVerarbeitungElmVerarbeitungDatensicherung,
            LOVerarbeitungElmVerarbeitungDatenWiederherstellen = 501,
            LODatensicherungMandantZurueckholen = LOVerarbeitungElmVerarbeitungDatenWiederherstellen,
        }

        /// <summary>Modules known to the permission check (AAPMOModul).</summary>
        public enum AALAlleModule
        {
            NichtDefiniert = 0,
            Buchhaltung = AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Buchhaltung,
            Lohn = AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
        }

        /// <summary>Permission objects of the Lohn views (display group).</summary>
        public enum AALAlleFunktionenLohnDarsichtGruppe
        {
            NichtDefiniert = 0,
            LohnverarbeitungMonatbasiert_Ansicht_im_Anzeige_Modus_oeffnen = 1,
        }

        /// <summary>Permission group and sub group of the Lohn database objects.</summary>
        public enum AALLODbSicherheitsGruppe
        {
            NichtDefiniert = 0,
            Stammdaten = 1,
        }

        public enum AALLODbSicherheitsGruppeUntergruppe
        {
            NichtDefiniert = 0,
            Report = 1,
        }

        /// <summary>Modules of a client (backup selection, windows of the content view).</summary>
        public enum AALModul
        {
            NichtDefiniert = 0,
            Unbekannt = 1,
            Administration = 2,
            Fibu = 3,
            Kontenplan = 4,
            Lohn = 5,
            Lohnverarbeitung = 6,
            SMS = 7,
            ODT = 8,
        }

        /// <summary>
        /// Where the program was started from, which decides where "close" returns to: a module
        /// opened from a Center tile (Center) returns to the Center, one opened from the client
        /// administration (Wirtschaftsjahr) to that list.
        /// </summary>
        public enum AALStartModule
        {
            Center = 0,
            ACENetworkCenter = Center,
            ACEMandant = 2,
            Wirtschaftsjahr = ACEMandant,
            ACEModulNurLesend = 3,
        }

        /// <summary>Window layouts of the content view; stored by name (AALStrukBenutzerKonfigurationen.FensterDarstellung).</summary>
        public enum AALMDIStyle
        {
            Tabbed = 0,
            TabMDI = 1,
            FloatingDocuments = 2,
            Fullscreen = 3,
        }

        /// <summary>Part of a backup a table belongs to.</summary>
        public enum AALDatensicherungBereich
        {
            Allgemein = 0,
            System = 1,
            Applikation_Mandant = 2,
            Fibu = 3,
            Lohn = 4,
            Lohnbuchhaltung = 5,
        }

        /// <summary>
        /// The database system of the configuration (datenbankSystem). Only 2, 3 and 5 have a
        /// provider: 2 SQL Server (Express), 3 MySQL/MariaDB, 5 SQLite.
        /// </summary>
        public enum GLEnumDatenbankSystem
        {
            NichtDefiniert = 0,
            LOCAL = 1,
            MSSD = 2,
            MYSQ = 3,
            PGSQ = 4,
            SLTE = 5,
        }

        /// <summary>
        /// Database systems that keep their files in the database folder (the folders are created
        /// before the database): 1 local SQL Server, 4, and 5 the file database (SQLite).
        /// </summary>
        public enum AALEnumDBSystem
        {
            SQLServerLocalDB = GLEnumDatenbankSystem.LOCAL,
            SQLServerEXPDB = GLEnumDatenbankSystem.PGSQ,
            AccessMDB = GLEnumDatenbankSystem.SLTE,
        }

        /// <summary>Access control of the application (first-run wizard).</summary>
        public enum AALEnumZugriffskontrollArt
        {
            Keine = 0,
            Applikation = 1,
            Benutzer = 2,
        }

        /// <summary>ELM target systems (AOLOELMKonfigurationZielsystem IDs).</summary>
        public static class AALELMKonfigurationZielSystem
        {
            /// <summary>Production.</summary>
            public static class ID10 { public const int DefaultInt = 10; }
            /// <summary>Showcase.</summary>
            public static class ID20 { public const int DefaultInt = 20; }
            /// <summary>Production certificates (own URL).</summary>
            public static class ID30 { public const int DefaultInt = 30; }
            /// <summary>Test certificates (own URL).</summary>
            public static class ID40 { public const int DefaultInt = 40; }
        }

        /// <summary>Fixed values of the interoperability check (transmitter configuration and job rows).</summary>
        public enum IOP
        {
            ELMVerfahren0 = 0,
            VersionID1 = 1,
            BrirelioFunktion1Ping = AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.PING,
            BrirelioFunktion2Operand2 = AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.IOP,
            VorgangsTyp100Ping = 100,
            VorgangsTyp110Operand2 = 110,
        }

        /// <summary>SWIFT FIN character set X with the length of the field: 35 or 4 x 35 characters.</summary>
        public enum GLEnumSWIFTZeichensatz
        {
            FIN35x = 35,
            FIN4x35 = 140,
        }

        #region Lohn enums, same values as the model enums of the same meaning

        public enum LohnArt
        {
            NichtDefiniert = AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.NichtDefiniert,
            Monatslohn = AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Monatslohn,
            Stundenlohn = AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Stundenlohn,
            Jahreslohn = AMAMOLOMitarbeiter.AMAMOEnumArtDerLohnzahlung.Jahreslohn,
        }

        public enum LOLohnartAuszahlungsArt
        {
            AuszahlungsartNichtDefiniert = AMAMOLOMitarbeiter.AMAMOEnumArtDerAuszahlung.NichtDefiniert,
        }

        public enum StdLohnBerechnungsFormel
        {
            NichtDefiniert = AMAMOLOMitarbeiter.AMAMOEnumStdLohnBerechnungsformelNeu.NichtDefiniert,
        }

        public enum EnumMitarbeiterAuswahlStatus
        {
            MitarbeiterAktiv = AMAMOLOMitarbeiter.AMAMOEnumMitarbeiterAuswahlStatus.AlleAktiven,
        }

        public enum AALEnumVersicherung
        {
            ALV = AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV,
            Familienzulage = AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK,
            UVG = AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG,
            UVGZ = AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ,
            KTG = AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG,
            BVG = AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG,
        }

        public enum AMELOHNSTATUS
        {
            Pausiert = 0,
        }

        public enum DruckPositionAdresse
        {
            Links = 0,
            Rechts = 1,
        }

        public enum AdresseOberflaecheAnzeigeArt
        {
            Anzeigename = 0,
            Adresse = 1,
        }

        public enum DatenbanksicherungZielTyp
        {
            Download = AALStrukDatensicherungErstellen.AALEnumDatensicherungZielTyp.NichtDefiniert,
            Laufwerk = AALStrukDatensicherungErstellen.AALEnumDatensicherungZielTyp.Laufwerk,
            IndividuellerOrdner = AALStrukDatensicherungErstellen.AALEnumDatensicherungZielTyp.IndividuellerOrdner,
        }

        public enum AALEnumQSTAbrechnungsverfahren
        {
            OhneVollmacht_Tarif = AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTCode,
            MitVollmacht_Tarif = AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTVordefinierteKategorie,
            Privat_Versicherung = AMAMOLOMitarbeiter.AMAMOEnumQSTAbrechungsverfahren.QSTOffeneKategorie,
        }

        public enum AALEnumQSTKategorieTyp
        {
            Tarifliches_Mass = 1,
            Offenes_Mass = 2,
            Kirchensteuerzugehoerigkeit = 3,
            Praemienkategorie = 4,
        }

        public enum AALEnumQSTVordefinierteKategorie
        {
            Hauptansatz = 1,
            Mehrbezuege = 2,
            Nachzahlung = 3,
        }

        public enum AALEnumQSTDeklarationsKategorie
        {
            AustritteDuringJahr = AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt,
        }

        public enum AALEnumQSTSatzErmittlungsTyp
        {
            TarifZeitbezogen = AMAMOLOMitarbeiter.AMAMOEnumQSTSatzErmittlungsTyp.AutomatischGemaessTarifTabelle,
        }

        public enum AALEnumLohnartTyp
        {
            BerechnungsLohnart = AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege,
            LA_Fixum = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.FixerBetrag,
            LA_IFCA = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz,
            LA_Prozent = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent,
        }

        // The QST corrections find the settled QST line by these names: a deduction (BerechnungsLohnart) the
        // run computes by tariff (Standard) or at the employee's own rate (STDLStueSatzAusFixemBzw_EffAnsatz).
        public enum AALEnumLohnartberechnungsTyp
        {
            Standard = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST,
            STDLStueSatzAusFixemBzw_EffAnsatz = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.QSTManuell,
        }

        public enum AALEnumLohnartAutoGenSubTyp
        {
            StandardSpezialAbz_StandPrl_Qell = AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.QST,
        }

        #endregion
    }
}
