using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

namespace GalneLor.Utilities
{
    /// <summary>
    /// AALVersion: the versions of the three databases and the entry points that create, upgrade
    /// and seed them (the start calls CreateOrUpgradDBSystem and CreateOrUpgradDBApplikation, a
    /// client's database is done by CreateOrUpgradDBMandantNEU).
    /// </summary>
    public static partial class AALVersion
    {
        #region Entry points

        /// <summary>
        /// Creates and seeds the system database, or upgrades it; then fills the program-wide lists.
        /// Flag true means the upgrade was not possible (Message tells why).
        /// </summary>
        public static AALStrukTest CreateOrUpgradDBSystem()
        {
            AALStrukTest result = CreateOrUpgradDBSystemCore();
            if (result.Flag != true && AktuelleDatenbankVersionSystem != GLProgrammDBVersionSystem)
            {
                AktuelleDatenbankVersionSystem = GLProgrammDBVersionSystem;
                ASYDBParameter.SetSystemDBParameter("SYDBVE", AktuelleDatenbankVersionSystem.ToString());
            }

            return result;
        }

        /// <summary>
        /// Creates and seeds the application database (modules, permissions, administrators), or
        /// upgrades it. Flag true means the upgrade was not possible.
        /// </summary>
        public static AALStrukTest CreateOrUpgradDBApplikation()
        {
            AALStrukTest result = CreateOrUpgradDBApplikationCore();
            if (result.Flag != true && AktuelleDatenbankVersionApplikation != GLProgrammDBVersionApplikation)
            {
                AktuelleDatenbankVersionApplikation = GLProgrammDBVersionApplikation;
                AAPDBParameter.SetApplikationDPParameter("APDBVE", AktuelleDatenbankVersionApplikation.ToString());
            }

            return result;
        }

        /// <summary>Deletes the database of a client (its files for a file database).</summary>
        public static void DeleteDBMandant(AAPMOMandant pMandant)
        {
            if (pMandant == null || pMandant.AAPMAMandantID <= 0)
            {
                return;
            }

            string connectionString = AOUTools.GetConnectionString(AOUTools.GetMandantDatenbankName(pMandant.AAPMAMandantID), pMandant.AAPMAMandantID);
            string alterConnectionString = AALGlobal.GLDatenbankMandantConnectionString;

            try
            {
                AALGlobal.GLDatenbankMandantConnectionString = connectionString;
                using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(connectionString))
                {
                    context.Database.EnsureDeleted();
                }

                AALGlobalLog.Write(TraceLevel.Info, "Mandant-Datenbank gelöscht: " + pMandant.AAPMAMandantID.ToString());
            }
            finally
            {
                AALGlobal.GLDatenbankMandantConnectionString = alterConnectionString;
            }
        }

        #endregion

        #region Seed data

        /// <summary>
        /// Fills a new system database from the data files shipped in AOImport/system: cantons,
        /// countries, postcodes, municipalities, banks, IBAN lengths and currencies.
        /// </summary>
        public static void InitialisierenSystemDB()
        {
            using AOSystemContextCore context = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString);
            AOSystemContextCore.CheckDbConnectionOpen(context);

            ASYDBKantone.InsertList(context, LeseXmlTabelle<ASYMOKantone>(Path.Combine(GLXMLFilePfadSystem, "kantone.xml")));
            ASYDBStaaten.InsertList(context, LeseXmlTabelle<ASYMOStaaten>(Path.Combine(GLXMLFilePfadSystem, "staaten.xml")));
            ASYDBPlz.InsertList(context, LeseXmlTabelle<ASYMOPlz>(Path.Combine(GLXMLFilePfadSystem, "plz.xml")));
            ASYDBUmwandlungPlzGemeinde.InsertList(context, LeseXmlTabelle<ASYMOUmwandlungPlzGemeinde>(Path.Combine(GLXMLFilePfadSystem, "gemeinden.xml")));
            ASYDBBCBankenstamm.InsertList(context, LeseXmlTabelle<ASYMOBCBankenstamm>(Path.Combine(GLXMLFilePfadSystem, "banken.xml")));
            ASYDBIBANLand.InsertList(context, LeseXmlTabelle<ASYMOIBANLand>(Path.Combine(GLXMLFilePfadSystem, "ibanland.xml")));
            ASYDBWaehrung.InsertList(context, LeseXmlTabelle<ASYMOWaehrung>(Path.Combine(GLXMLFilePfadSystem, "waehrung.xml")));

            context.SaveChanges();
        }

        /// <summary>
        /// Fills a new application database: activity codes, modules and their elements,
        /// permission groups and objects, the admin security group and its two administrators.
        /// </summary>
        public static void InitialisierenApplikationsDB()
        {
            using AOApplikationContextCore context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString);
            AOApplikationContextCore.CheckDbConnectionOpen(context);

            InitialisierenAPDB_AAPAktivitaetsCode(context);
            InitialisierenAPDB_AAPModul(context);
            InitialisierenAPDB_AAPModulEelement(context);
            InitialisierenAPDB_AAPMBerechtigungsObjektGruppe(context);
            InitialisierenAPDB_AAPBerechtigungsObjekt(context);

            AAPMOSicherheitsGruppe gruppe = InitialisierenAPDB_AAPSicherheitsGruppeAdmin(context);
            InitialisierenAPDB_AAPBenutzer_SuperAdminUser(context, gruppe);
            InitialisierenAPDB_AAPBenutzer_AdminUser(context, gruppe);

            context.SaveChanges();
        }

        /// <summary>
        /// Reads a data file of the form root/row/Column into entities: each element of a row sets
        /// the property of its name (invariant culture); unknown elements are ignored.
        /// </summary>
        internal static List<T> LeseXmlTabelle<T>(string pDatei) where T : new()
        {
            List<T> result = new List<T>();

            if (!File.Exists(pDatei))
            {
                AALGlobalLog.Write(TraceLevel.Warning, "Datei nicht gefunden: " + pDatei);
                return result;
            }

            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.Load(pDatei);

            foreach (XmlNode row in document.SelectNodes("/root/row"))
            {
                T item = new T();
                foreach (XmlNode field in row.ChildNodes)
                {
                    PropertyInfo property = typeof(T).GetProperty(field.Name);
                    if (property == null || !property.CanWrite || field.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    property.SetValue(item, ConvertXmlWert(field.InnerText, property.PropertyType));
                }

                result.Add(item);
            }

            return result;
        }

        private static object ConvertXmlWert(string pWert, Type pTyp)
        {
            Type typ = Nullable.GetUnderlyingType(pTyp) ?? pTyp;

            if (string.IsNullOrEmpty(pWert))
            {
                return typ == typeof(string) ? pWert : (Nullable.GetUnderlyingType(pTyp) != null ? null : Activator.CreateInstance(typ));
            }

            if (typ == typeof(bool))
            {
                return AOUTools.ConvertStringToBoolean(pWert);
            }

            if (typ == typeof(DateTime))
            {
                return DateTime.Parse(pWert, CultureInfo.InvariantCulture);
            }

            return Convert.ChangeType(pWert, typ, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
