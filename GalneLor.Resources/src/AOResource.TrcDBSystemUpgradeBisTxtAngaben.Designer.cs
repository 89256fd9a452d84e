namespace GalneLor.Resources.Resources {
    public partial class AOResource {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Ende_Upgrade ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Ende_Upgrade {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Ende_Upgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_IBANLand_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_IBANLand_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_IBANLand_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Insert_LizenzTreuhand_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Insert_LizenzTreuhand_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Insert_LizenzTreuhand_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Kunde_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Kunde_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Kunde_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_KundenLiz_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_KundenLiz_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_KundenLiz_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Lizenz_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Lizenz_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Lizenz_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_LizenzTreuhand_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_LizenzTreuhand_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_LizenzTreuhand_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_LizenzTreuhandLogo_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_LizenzTreuhandLogo_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_LizenzTreuhandLogo_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_LizenzTreuhandMemo_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_LizenzTreuhandMemo_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_LizenzTreuhandMemo_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Logo_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Logo_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Logo_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Memo_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Memo_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Memo_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_RegAoKunde_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_RegAoKunde_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_RegAoKunde_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Staaten_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Staaten_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Staaten_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_BankenZusatzInfo_Speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_BankenZusatzInfo_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_BankenZusatzInfo_Speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_BankenZusatzInfo_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_BankenZusatzInfo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_BankenZusatzInfo_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_IBANLaend_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_IBANLaend_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_IBANLaend_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_IBANLand_Speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_IBANLand_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_IBANLand_Speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Initialisierung ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Initialisierung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Initialisierung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_InitialisierungBCBankenstamm ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_InitialisierungBCBankenstamm {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_InitialisierungBCBankenstamm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_InitialisierungGemeinden ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_InitialisierungGemeinden {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_InitialisierungGemeinden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_InitialisierungParameter ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_InitialisierungParameter {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_InitialisierungParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_InitialisierungPlz ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_InitialisierungPlz {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_InitialisierungPlz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_InitialisierungPLZGemeinde ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_InitialisierungPLZGemeinde {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_InitialisierungPLZGemeinde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_InitialisierungStaaten ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_InitialisierungStaaten {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_InitialisierungStaaten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_InitialisierungVersicherung ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_InitialisierungVersicherung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_InitialisierungVersicherung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_InitialisierungWaehrung ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_InitialisierungWaehrung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_InitialisierungWaehrung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Kunde_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Kunde_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Kunde_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Kunde_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Kunde_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Kunde_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_KundenLiz_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_KundenLiz_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_KundenLiz_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_KundenLiz_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_KundenLiz_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_KundenLiz_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Lizenz_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Lizenz_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Lizenz_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Lizenz_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Lizenz_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Lizenz_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Lizenz_XMLVerarbeitung ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Lizenz_XMLVerarbeitung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Lizenz_XMLVerarbeitung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_LizenzTreuhand_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_LizenzTreuhand_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_LizenzTreuhand_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_LizenzTreuhand_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_LizenzTreuhand_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_LizenzTreuhand_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_LizenzTreuhandLogo_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_LizenzTreuhandLogo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_LizenzTreuhandLogo_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_LizenzTreuhandMemo_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_LizenzTreuhandMemo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_LizenzTreuhandMemo_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Logo_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Logo_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Logo_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Logo_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Logo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Logo_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Memo_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Memo_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Memo_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Memo_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Memo_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Memo_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Neuerstellung ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Neuerstellung {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Neuerstellung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_RegAoKunde_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_RegAoKunde_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_RegAoKunde_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_RegAoKunde_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_RegAoKunde_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_RegAoKunde_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Staaten_Speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Staaten_Speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Staaten_Speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Staaten_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Staaten_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Staaten_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Treuhand_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Treuhand_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Treuhand_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Treuhand_XMLEinlesen ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Treuhand_XMLEinlesen {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Treuhand_XMLEinlesen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Start_Upgrade ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Start_Upgrade {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Start_Upgrade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Treuhand_KeineEintraege_imXML ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Treuhand_KeineEintraege_imXML {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Treuhand_KeineEintraege_imXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_Update_LizenzTreuhand_speichern ähnelt.
        /// </summary>
        public static string TRC_DBSystem_Update_LizenzTreuhand_speichern {
            get {
                return ResourceManager.GetString("TRC_DBSystem_Update_LizenzTreuhand_speichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_UpgradeVersion ähnelt.
        /// </summary>
        public static string TRC_DBSystem_UpgradeVersion {
            get {
                return ResourceManager.GetString("TRC_DBSystem_UpgradeVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_XML_File_Lizenz_nicht_gefunden ähnelt.
        /// </summary>
        public static string TRC_DBSystem_XML_File_Lizenz_nicht_gefunden {
            get {
                return ResourceManager.GetString("TRC_DBSystem_XML_File_Lizenz_nicht_gefunden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_XML_File_Raok_nicht_gefunden ähnelt.
        /// </summary>
        public static string TRC_DBSystem_XML_File_Raok_nicht_gefunden {
            get {
                return ResourceManager.GetString("TRC_DBSystem_XML_File_Raok_nicht_gefunden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_DBSystem_XML_File_Raok_VersionOK ähnelt.
        /// </summary>
        public static string TRC_DBSystem_XML_File_Raok_VersionOK {
            get {
                return ResourceManager.GetString("TRC_DBSystem_XML_File_Raok_VersionOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_Ende_PreLoad_DevExpressDLL ähnelt.
        /// </summary>
        public static string TRC_Ende_PreLoad_DevExpressDLL {
            get {
                return ResourceManager.GetString("TRC_Ende_PreLoad_DevExpressDLL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_InitialisierungsAssistent_Ende ähnelt.
        /// </summary>
        public static string TRC_InitialisierungsAssistent_Ende {
            get {
                return ResourceManager.GetString("TRC_InitialisierungsAssistent_Ende", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_InitialisierungsAssistent_Start ähnelt.
        /// </summary>
        public static string TRC_InitialisierungsAssistent_Start {
            get {
                return ResourceManager.GetString("TRC_InitialisierungsAssistent_Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_Level_Error ähnelt.
        /// </summary>
        public static string TRC_Level_Error {
            get {
                return ResourceManager.GetString("TRC_Level_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_Level_Info ähnelt.
        /// </summary>
        public static string TRC_Level_Info {
            get {
                return ResourceManager.GetString("TRC_Level_Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_Level_Warning ähnelt.
        /// </summary>
        public static string TRC_Level_Warning {
            get {
                return ResourceManager.GetString("TRC_Level_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_Mandant_geoeffnet ähnelt.
        /// </summary>
        public static string TRC_Mandant_geoeffnet {
            get {
                return ResourceManager.GetString("TRC_Mandant_geoeffnet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_Mandant_geschlossen ähnelt.
        /// </summary>
        public static string TRC_Mandant_geschlossen {
            get {
                return ResourceManager.GetString("TRC_Mandant_geschlossen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TRC_Start_PreLoad_DevExpressDLL ähnelt.
        /// </summary>
        public static string TRC_Start_PreLoad_DevExpressDLL {
            get {
                return ResourceManager.GetString("TRC_Start_PreLoad_DevExpressDLL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT ähnelt.
        /// </summary>
        public static string TXT {
            get {
                return ResourceManager.GetString("TXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_13Monatslohn ähnelt.
        /// </summary>
        public static string TXT_13Monatslohn {
            get {
                return ResourceManager.GetString("TXT_13Monatslohn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_13Monatslohn_ML ähnelt.
        /// </summary>
        public static string TXT_13Monatslohn_ML {
            get {
                return ResourceManager.GetString("TXT_13Monatslohn_ML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_15_Bemerkungen ähnelt.
        /// </summary>
        public static string TXT_15_Bemerkungen {
            get {
                return ResourceManager.GetString("TXT_15_Bemerkungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_2_Operand_IOP ähnelt.
        /// </summary>
        public static string TXT_2_Operand_IOP {
            get {
                return ResourceManager.GetString("TXT_2_Operand_IOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Ab ähnelt.
        /// </summary>
        public static string TXT_Ab {
            get {
                return ResourceManager.GetString("TXT_Ab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Ab_Gross ähnelt.
        /// </summary>
        public static string TXT_Ab_Gross {
            get {
                return ResourceManager.GetString("TXT_Ab_Gross", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abgerechnet ähnelt.
        /// </summary>
        public static string TXT_Abgerechnet {
            get {
                return ResourceManager.GetString("TXT_Abgerechnet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abgerechnete_Werte ähnelt.
        /// </summary>
        public static string TXT_Abgerechnete_Werte {
            get {
                return ResourceManager.GetString("TXT_Abgerechnete_Werte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abkuerzung_Arbeitgeber_Beitrag ähnelt.
        /// </summary>
        public static string TXT_Abkuerzung_Arbeitgeber_Beitrag {
            get {
                return ResourceManager.GetString("TXT_Abkuerzung_Arbeitgeber_Beitrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Ablaudatum ähnelt.
        /// </summary>
        public static string TXT_Ablaudatum {
            get {
                return ResourceManager.GetString("TXT_Ablaudatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AbPeriode ähnelt.
        /// </summary>
        public static string TXT_AbPeriode {
            get {
                return ResourceManager.GetString("TXT_AbPeriode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abrechnung_ueber_Lohnart ähnelt.
        /// </summary>
        public static string TXT_Abrechnung_ueber_Lohnart {
            get {
                return ResourceManager.GetString("TXT_Abrechnung_ueber_Lohnart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abrechnungsperiode ähnelt.
        /// </summary>
        public static string TXT_Abrechnungsperiode {
            get {
                return ResourceManager.GetString("TXT_Abrechnungsperiode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abrechnungsperiode_Monat ähnelt.
        /// </summary>
        public static string TXT_Abrechnungsperiode_Monat {
            get {
                return ResourceManager.GetString("TXT_Abrechnungsperiode_Monat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abrechnungsperioden ähnelt.
        /// </summary>
        public static string TXT_Abrechnungsperioden {
            get {
                return ResourceManager.GetString("TXT_Abrechnungsperioden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abrechnungsverfahren ähnelt.
        /// </summary>
        public static string TXT_Abrechnungsverfahren {
            get {
                return ResourceManager.GetString("TXT_Abrechnungsverfahren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abrechungsdatum ähnelt.
        /// </summary>
        public static string TXT_Abrechungsdatum {
            get {
                return ResourceManager.GetString("TXT_Abrechungsdatum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Absender ähnelt.
        /// </summary>
        public static string TXT_Absender {
            get {
                return ResourceManager.GetString("TXT_Absender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Absender_Aendern ähnelt.
        /// </summary>
        public static string TXT_Absender_Aendern {
            get {
                return ResourceManager.GetString("TXT_Absender_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Absender_Anzeigen ähnelt.
        /// </summary>
        public static string TXT_Absender_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Absender_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Absender_verwalten ähnelt.
        /// </summary>
        public static string TXT_Absender_verwalten {
            get {
                return ResourceManager.GetString("TXT_Absender_verwalten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abteilung ähnelt.
        /// </summary>
        public static string TXT_Abteilung {
            get {
                return ResourceManager.GetString("TXT_Abteilung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abteilung_Aendern ähnelt.
        /// </summary>
        public static string TXT_Abteilung_Aendern {
            get {
                return ResourceManager.GetString("TXT_Abteilung_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abteilung_Anzeigen ähnelt.
        /// </summary>
        public static string TXT_Abteilung_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_Abteilung_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abteilung_Erfassen ähnelt.
        /// </summary>
        public static string TXT_Abteilung_Erfassen {
            get {
                return ResourceManager.GetString("TXT_Abteilung_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abteilungsverwaltung ähnelt.
        /// </summary>
        public static string TXT_Abteilungsverwaltung {
            get {
                return ResourceManager.GetString("TXT_Abteilungsverwaltung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abzug_automatisch_ergaenzt ähnelt.
        /// </summary>
        public static string TXT_Abzug_automatisch_ergaenzt {
            get {
                return ResourceManager.GetString("TXT_Abzug_automatisch_ergaenzt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abzugsberechtigt ähnelt.
        /// </summary>
        public static string TXT_Abzugsberechtigt {
            get {
                return ResourceManager.GetString("TXT_Abzugsberechtigt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abzugsberechtigte_Kinder ähnelt.
        /// </summary>
        public static string TXT_Abzugsberechtigte_Kinder {
            get {
                return ResourceManager.GetString("TXT_Abzugsberechtigte_Kinder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Abzugsberechtigung_ignorieren ähnelt.
        /// </summary>
        public static string TXT_Abzugsberechtigung_ignorieren {
            get {
                return ResourceManager.GetString("TXT_Abzugsberechtigung_ignorieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Adress_Kontext ähnelt.
        /// </summary>
        public static string TXT_Adress_Kontext {
            get {
                return ResourceManager.GetString("TXT_Adress_Kontext", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Adresse ähnelt.
        /// </summary>
        public static string TXT_Adresse {
            get {
                return ResourceManager.GetString("TXT_Adresse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Adresse_Ansprechpartner ähnelt.
        /// </summary>
        public static string TXT_Adresse_Ansprechpartner {
            get {
                return ResourceManager.GetString("TXT_Adresse_Ansprechpartner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Adresse_aus_Unternhemen ähnelt.
        /// </summary>
        public static string TXT_Adresse_aus_Unternhemen {
            get {
                return ResourceManager.GetString("TXT_Adresse_aus_Unternhemen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Adresse_Beguenstigten ähnelt.
        /// </summary>
        public static string TXT_Adresse_Beguenstigten {
            get {
                return ResourceManager.GetString("TXT_Adresse_Beguenstigten", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Adresse_Dritter ähnelt.
        /// </summary>
        public static string TXT_Adresse_Dritter {
            get {
                return ResourceManager.GetString("TXT_Adresse_Dritter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Adresse_Lizenznehmer ähnelt.
        /// </summary>
        public static string TXT_Adresse_Lizenznehmer {
            get {
                return ResourceManager.GetString("TXT_Adresse_Lizenznehmer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Adresse_Mitarbeiter_uebernehmen ähnelt.
        /// </summary>
        public static string TXT_Adresse_Mitarbeiter_uebernehmen {
            get {
                return ResourceManager.GetString("TXT_Adresse_Mitarbeiter_uebernehmen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AdresseImAusland ähnelt.
        /// </summary>
        public static string TXT_AdresseImAusland {
            get {
                return ResourceManager.GetString("TXT_AdresseImAusland", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AdresseInDerSchweiz ähnelt.
        /// </summary>
        public static string TXT_AdresseInDerSchweiz {
            get {
                return ResourceManager.GetString("TXT_AdresseInDerSchweiz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Adresszusatz ähnelt.
        /// </summary>
        public static string TXT_Adresszusatz {
            get {
                return ResourceManager.GetString("TXT_Adresszusatz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aenderung_QST_Berechnungsmodell_nicht_moeglich ähnelt.
        /// </summary>
        public static string TXT_Aenderung_QST_Berechnungsmodell_nicht_moeglich {
            get {
                return ResourceManager.GetString("TXT_Aenderung_QST_Berechnungsmodell_nicht_moeglich", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aenderungen_beruecksichtigt_bis ähnelt.
        /// </summary>
        public static string TXT_Aenderungen_beruecksichtigt_bis {
            get {
                return ResourceManager.GetString("TXT_Aenderungen_beruecksichtigt_bis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AG_Anteil ähnelt.
        /// </summary>
        public static string TXT_AG_Anteil {
            get {
                return ResourceManager.GetString("TXT_AG_Anteil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_GalneLor_Datensicherung ähnelt.
        /// </summary>
        public static string TXT_GalneLor_Datensicherung {
            get {
                return ResourceManager.GetString("TXT_GalneLor_Datensicherung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHV_ALV ähnelt.
        /// </summary>
        public static string TXT_AHV_ALV {
            get {
                return ResourceManager.GetString("TXT_AHV_ALV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHV_ALV_Aendern ähnelt.
        /// </summary>
        public static string TXT_AHV_ALV_Aendern {
            get {
                return ResourceManager.GetString("TXT_AHV_ALV_Aendern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHV_ALV_Anzeigen ähnelt.
        /// </summary>
        public static string TXT_AHV_ALV_Anzeigen {
            get {
                return ResourceManager.GetString("TXT_AHV_ALV_Anzeigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHV_ALV_Erfassen ähnelt.
        /// </summary>
        public static string TXT_AHV_ALV_Erfassen {
            get {
                return ResourceManager.GetString("TXT_AHV_ALV_Erfassen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHV_ALV_Versicherer ähnelt.
        /// </summary>
        public static string TXT_AHV_ALV_Versicherer {
            get {
                return ResourceManager.GetString("TXT_AHV_ALV_Versicherer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHV_Mutation ähnelt.
        /// </summary>
        public static string TXT_AHV_Mutation {
            get {
                return ResourceManager.GetString("TXT_AHV_Mutation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHVALV_Sonderfall ähnelt.
        /// </summary>
        public static string TXT_AHVALV_Sonderfall {
            get {
                return ResourceManager.GetString("TXT_AHVALV_Sonderfall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHVBeitraege ähnelt.
        /// </summary>
        public static string TXT_AHVBeitraege {
            get {
                return ResourceManager.GetString("TXT_AHVBeitraege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHVFreibetrag ähnelt.
        /// </summary>
        public static string TXT_AHVFreibetrag {
            get {
                return ResourceManager.GetString("TXT_AHVFreibetrag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHVNummer ähnelt.
        /// </summary>
        public static string TXT_AHVNummer {
            get {
                return ResourceManager.GetString("TXT_AHVNummer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHVQST_Meldungen_beim_Mitarbeiter_als_erfolgt_kennzeichnen ähnelt.
        /// </summary>
        public static string TXT_AHVQST_Meldungen_beim_Mitarbeiter_als_erfolgt_kennzeichnen {
            get {
                return ResourceManager.GetString("TXT_AHVQST_Meldungen_beim_Mitarbeiter_als_erfolgt_kennzeichnen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AHVSonderfall ähnelt.
        /// </summary>
        public static string TXT_AHVSonderfall {
            get {
                return ResourceManager.GetString("TXT_AHVSonderfall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aktion_fuer_alle_Lohnabrechnungen_Lohnlauf ähnelt.
        /// </summary>
        public static string TXT_Aktion_fuer_alle_Lohnabrechnungen_Lohnlauf {
            get {
                return ResourceManager.GetString("TXT_Aktion_fuer_alle_Lohnabrechnungen_Lohnlauf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aktion_fuer_einzelne_Lohnabrechnungen ähnelt.
        /// </summary>
        public static string TXT_Aktion_fuer_einzelne_Lohnabrechnungen {
            get {
                return ResourceManager.GetString("TXT_Aktion_fuer_einzelne_Lohnabrechnungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aktiv ähnelt.
        /// </summary>
        public static string TXT_Aktiv {
            get {
                return ResourceManager.GetString("TXT_Aktiv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AktiveLizenz_Modul_abgelaufen ähnelt.
        /// </summary>
        public static string TXT_AktiveLizenz_Modul_abgelaufen {
            get {
                return ResourceManager.GetString("TXT_AktiveLizenz_Modul_abgelaufen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AktiveLizenz_Modul_suspendiert ähnelt.
        /// </summary>
        public static string TXT_AktiveLizenz_Modul_suspendiert {
            get {
                return ResourceManager.GetString("TXT_AktiveLizenz_Modul_suspendiert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aktivitaet ähnelt.
        /// </summary>
        public static string TXT_Aktivitaet {
            get {
                return ResourceManager.GetString("TXT_Aktivitaet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aktuelle_Periode ähnelt.
        /// </summary>
        public static string TXT_Aktuelle_Periode {
            get {
                return ResourceManager.GetString("TXT_Aktuelle_Periode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aktueller_Monat ähnelt.
        /// </summary>
        public static string TXT_Aktueller_Monat {
            get {
                return ResourceManager.GetString("TXT_Aktueller_Monat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aktueller_Verarbeitungsstatus ähnelt.
        /// </summary>
        public static string TXT_Aktueller_Verarbeitungsstatus {
            get {
                return ResourceManager.GetString("TXT_Aktueller_Verarbeitungsstatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Aktuelles_Jahr ähnelt.
        /// </summary>
        public static string TXT_Aktuelles_Jahr {
            get {
                return ResourceManager.GetString("TXT_Aktuelles_Jahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Akzeptierung ähnelt.
        /// </summary>
        public static string TXT_Akzeptierung {
            get {
                return ResourceManager.GetString("TXT_Akzeptierung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alle ähnelt.
        /// </summary>
        public static string TXT_Alle {
            get {
                return ResourceManager.GetString("TXT_Alle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alle_Berechtigungen_Setzen ähnelt.
        /// </summary>
        public static string TXT_Alle_Berechtigungen_Setzen {
            get {
                return ResourceManager.GetString("TXT_Alle_Berechtigungen_Setzen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alle_EMail_versendet ähnelt.
        /// </summary>
        public static string TXT_Alle_EMail_versendet {
            get {
                return ResourceManager.GetString("TXT_Alle_EMail_versendet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alle_Lohndaten_Mandanten_sichern ähnelt.
        /// </summary>
        public static string TXT_Alle_Lohndaten_Mandanten_sichern {
            get {
                return ResourceManager.GetString("TXT_Alle_Lohndaten_Mandanten_sichern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alle_Mitarbeiter ähnelt.
        /// </summary>
        public static string TXT_Alle_Mitarbeiter {
            get {
                return ResourceManager.GetString("TXT_Alle_Mitarbeiter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alle_mitarbeiter_EinAustritt_Kalenderjahr_Vorjahr ähnelt.
        /// </summary>
        public static string TXT_Alle_mitarbeiter_EinAustritt_Kalenderjahr_Vorjahr {
            get {
                return ResourceManager.GetString("TXT_Alle_mitarbeiter_EinAustritt_Kalenderjahr_Vorjahr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alle_QST_Detail_Angabe ähnelt.
        /// </summary>
        public static string TXT_Alle_QST_Detail_Angabe {
            get {
                return ResourceManager.GetString("TXT_Alle_QST_Detail_Angabe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alle_UVG_Codes_1_2_enden ähnelt.
        /// </summary>
        public static string TXT_Alle_UVG_Codes_1_2_enden {
            get {
                return ResourceManager.GetString("TXT_Alle_UVG_Codes_1_2_enden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alle_UVG_Codes_3_enden ähnelt.
        /// </summary>
        public static string TXT_Alle_UVG_Codes_3_enden {
            get {
                return ResourceManager.GetString("TXT_Alle_UVG_Codes_3_enden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alleinerziehend ähnelt.
        /// </summary>
        public static string TXT_Alleinerziehend {
            get {
                return ResourceManager.GetString("TXT_Alleinerziehend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Allgemeine_Angaben ähnelt.
        /// </summary>
        public static string TXT_Allgemeine_Angaben {
            get {
                return ResourceManager.GetString("TXT_Allgemeine_Angaben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AlsErsatzmeldungMarkieren ähnelt.
        /// </summary>
        public static string TXT_AlsErsatzmeldungMarkieren {
            get {
                return ResourceManager.GetString("TXT_AlsErsatzmeldungMarkieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AlsTestmeldungMarkieren ähnelt.
        /// </summary>
        public static string TXT_AlsTestmeldungMarkieren {
            get {
                return ResourceManager.GetString("TXT_AlsTestmeldungMarkieren", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alt ähnelt.
        /// </summary>
        public static string TXT_Alt {
            get {
                return ResourceManager.GetString("TXT_Alt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alte_Werte ähnelt.
        /// </summary>
        public static string TXT_Alte_Werte {
            get {
                return ResourceManager.GetString("TXT_Alte_Werte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alter ähnelt.
        /// </summary>
        public static string TXT_Alter {
            get {
                return ResourceManager.GetString("TXT_Alter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Alter_Von ähnelt.
        /// </summary>
        public static string TXT_Alter_Von {
            get {
                return ResourceManager.GetString("TXT_Alter_Von", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AltesKennwort ähnelt.
        /// </summary>
        public static string TXT_AltesKennwort {
            get {
                return ResourceManager.GetString("TXT_AltesKennwort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_ALVBeitraege ähnelt.
        /// </summary>
        public static string TXT_ALVBeitraege {
            get {
                return ResourceManager.GetString("TXT_ALVBeitraege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_ALVBeitragArbeitgeber ähnelt.
        /// </summary>
        public static string TXT_ALVBeitragArbeitgeber {
            get {
                return ResourceManager.GetString("TXT_ALVBeitragArbeitgeber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_ALVBeitragArbeitnehmer ähnelt.
        /// </summary>
        public static string TXT_ALVBeitragArbeitnehmer {
            get {
                return ResourceManager.GetString("TXT_ALVBeitragArbeitnehmer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_ALVHoechstlohn ähnelt.
        /// </summary>
        public static string TXT_ALVHoechstlohn {
            get {
                return ResourceManager.GetString("TXT_ALVHoechstlohn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_ALVSonderfall ähnelt.
        /// </summary>
        public static string TXT_ALVSonderfall {
            get {
                return ResourceManager.GetString("TXT_ALVSonderfall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_ALVZBeitraege ähnelt.
        /// </summary>
        public static string TXT_ALVZBeitraege {
            get {
                return ResourceManager.GetString("TXT_ALVZBeitraege", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_ALVZBeitragArbeitgeber ähnelt.
        /// </summary>
        public static string TXT_ALVZBeitragArbeitgeber {
            get {
                return ResourceManager.GetString("TXT_ALVZBeitragArbeitgeber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_ALVZBeitragArbeitnehmer ähnelt.
        /// </summary>
        public static string TXT_ALVZBeitragArbeitnehmer {
            get {
                return ResourceManager.GetString("TXT_ALVZBeitragArbeitnehmer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_ALVZHoechstlohn ähnelt.
        /// </summary>
        public static string TXT_ALVZHoechstlohn {
            get {
                return ResourceManager.GetString("TXT_ALVZHoechstlohn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AN_Anteil ähnelt.
        /// </summary>
        public static string TXT_AN_Anteil {
            get {
                return ResourceManager.GetString("TXT_AN_Anteil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Andere_Einkommen ähnelt.
        /// </summary>
        public static string TXT_Andere_Einkommen {
            get {
                return ResourceManager.GetString("TXT_Andere_Einkommen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Anderen_Datentraeger_waehlen ähnelt.
        /// </summary>
        public static string TXT_Anderen_Datentraeger_waehlen {
            get {
                return ResourceManager.GetString("TXT_Anderen_Datentraeger_waehlen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Anderweitig_verbucht ähnelt.
        /// </summary>
        public static string TXT_Anderweitig_verbucht {
            get {
                return ResourceManager.GetString("TXT_Anderweitig_verbucht", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_AnforderungsNiveau_Arbeitsplatz ähnelt.
        /// </summary>
        public static string TXT_AnforderungsNiveau_Arbeitsplatz {
            get {
                return ResourceManager.GetString("TXT_AnforderungsNiveau_Arbeitsplatz", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Angaben ähnelt.
        /// </summary>
        public static string TXT_Angaben {
            get {
                return ResourceManager.GetString("TXT_Angaben", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Angaben_Lohn_Anstellung ähnelt.
        /// </summary>
        public static string TXT_Angaben_Lohn_Anstellung {
            get {
                return ResourceManager.GetString("TXT_Angaben_Lohn_Anstellung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Angaben_Splittung ähnelt.
        /// </summary>
        public static string TXT_Angaben_Splittung {
            get {
                return ResourceManager.GetString("TXT_Angaben_Splittung", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Angaben_zu_den_Zahlungen ähnelt.
        /// </summary>
        public static string TXT_Angaben_zu_den_Zahlungen {
            get {
                return ResourceManager.GetString("TXT_Angaben_zu_den_Zahlungen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Angaben_zum_Buchungsbeleg ähnelt.
        /// </summary>
        public static string TXT_Angaben_zum_Buchungsbeleg {
            get {
                return ResourceManager.GetString("TXT_Angaben_zum_Buchungsbeleg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Angaben_zum_Grundlohn ähnelt.
        /// </summary>
        public static string TXT_Angaben_zum_Grundlohn {
            get {
                return ResourceManager.GetString("TXT_Angaben_zum_Grundlohn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Angaben_zum_Partner ähnelt.
        /// </summary>
        public static string TXT_Angaben_zum_Partner {
            get {
                return ResourceManager.GetString("TXT_Angaben_zum_Partner", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TXT_Angaben_zum_QuellensteuerKanton ähnelt.
        /// </summary>
        public static string TXT_Angaben_zum_QuellensteuerKanton {
            get {
                return ResourceManager.GetString("TXT_Angaben_zum_QuellensteuerKanton", resourceCulture);
            }
        }
    }
}
