using System;
using System.Collections.Generic;
using System.Diagnostics;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;

using DevExpress.Data;
using DevExpress.XtraReports.UI;

using GalneLor.Report.Lohn.Lohndaten;
using GalneLor.Report.Lohn.Lohnlauf;
using GalneLor.Report.Center.Unternehmen;

namespace GalneLor.Report.Lohn.Auswertungen.Lohnabrechnung
{
    public class Lohnabrechnung
    {
        public Lohnabrechnung() {
            Unternehmensadresse = new Unternehmensadresse();
            Lohnlauf = new GalneLor.Report.Lohn.Lohnlauf.Lohnlauf();
            ListeMitarbeiterLohndatenMitListeLohndaten = new List<MitarbeiterLohndatenMitListeLohndaten>();
        }

        #region Eigenschaften


        /// <summary>
        /// Die Stammdaten des Unternehmens
        /// </summary>
        public Unternehmensadresse Unternehmensadresse { get; set; }

        /// <summary>
        /// Stammdaten Lohnlauf
        /// </summary>
        public GalneLor.Report.Lohn.Lohnlauf.Lohnlauf Lohnlauf { get; set; }

        /// <summary>
        /// Liste mit den Mitarbeitern des Lohnlaufes und deren Lohndaten, die in der Lohnabrechnung verwendet werden sollen
        /// </summary>
        public List<MitarbeiterLohndatenMitListeLohndaten> ListeMitarbeiterLohndatenMitListeLohndaten {
            get;
            set;
        }
        #endregion


        #region Funktionen

        /// <summary>
        /// Liefert eine Liste aller Mitarbeiter mit den Lohndaten des Lohnlaufes anhand der übergebenenen ID des Lohnlaufes.
        /// </summary>
        /// <param name="pStrukAufrufDatenLohnabrechnung"> Parameter Lohndatenkopf muss gefüllt sein, dann werden alle Mitarbeiter des Lohnlaufes zurückgegeben, wenn Listenparameter Mitarbeiter nicht null ist, dann wird nur dieser bestimmte Mitarbeiter zurückgegeben</param>
        public static List<Lohnabrechnung> GetDatenLohnabrechnung(AALStrukAufrufDatenLohnabrechnung pStrukAufrufDatenLohnabrechnung) {
            // The result holds zero or one entry. It is a ListeLohnabrechnung so the report
            // designer gets the list type and the display names.
            ListeLohnabrechnung lohnabrechnung = new ListeLohnabrechnung();
            Lohnabrechnung lohnAbrechnung = new Lohnabrechnung();
            
            try
            {
				// Without a payroll header nothing is loaded and the empty list is returned.
				if (pStrukAufrufDatenLohnabrechnung != null && pStrukAufrufDatenLohnabrechnung.LohndatenKopf != null)
                {

                    using (AOMandantLohnContextCore? context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                            
                            AOMandantLohnContextCore.CheckDbConnectionOpen(context);

                            //hier noch das Unterneheimen aufrufen
                            if (AALGlobal.GLMandantLohn != null)
                            {
                                // The address is read by the current client ID, not through the
                                // context opened above, and only when GLMandantLohn is set.
                                // Otherwise the empty address from the constructor stays.
                                Unternehmensadresse? Unternehmen = Unternehmensadresse.GetDatenUnternehmensAdresse(new AAPMOMandant{ AAPMAMandantID = AALGlobal.GLAktuelleMandantenID }, true);

                                if (Unternehmen != null)
                                {
                                    lohnAbrechnung.Unternehmensadresse = Unternehmen;
                                }
                            }
                            //Lohnlaufstamm aufrufen
                            GalneLor.Report.Lohn.Lohnlauf.Lohnlauf? lohnlauf = GalneLor.Report.Lohn.Lohnlauf.Lohnlauf.GetDatenLohnlauf(context, pStrukAufrufDatenLohnabrechnung.LohndatenKopf);
                            // A null result keeps the empty instance created in the constructor,
                            // so the report never sees a null Lohnlauf or Unternehmensadresse.
                            if(lohnlauf != null)
                            {
                                lohnAbrechnung.Lohnlauf = lohnlauf;
                            }
                            //Mitarbeiteranzahl und deren Lohndaten für den jeweiligen Lohnlauf aufrufen
                            lohnAbrechnung.ListeMitarbeiterLohndatenMitListeLohndaten = MitarbeiterLohndatenMitListeLohndaten.GetDatenListMitarbeiter(context, pStrukAufrufDatenLohnabrechnung);

                            // This is added only after every load succeeded. An exception in any
                            // step leaves the returned list empty.
                            lohnabrechnung.Add(lohnAbrechnung);
                        }
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown, so a caller cannot tell a failure from a
                // missing payroll header.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
            }
            return lohnabrechnung;
        }

        #endregion

    }


    /// <summary>
    /// Diese Auflistung muss vorhanden sein, da das Center mit einem ObjectTypeDataSource arbeitet und der benötigt
    /// die Auflistung als Listtyp. Zusätzlich implementiert die Klasse die Schnittstelle IDisplayNameProvider!
    /// Mit diesem Interface lassen sich dann die Feldnamen und die Namen der DataSource im Designer mit einem sinnvolleren
    /// Wert überschreiben. Der übermittelte String kommt aus der Datenbank, wenn der User die Felder aus dem Center
    /// im Designer "darüber zieht" und absetzt!
    /// </summary>
    public class ListeLohnabrechnung : List<Lohnabrechnung>, DevExpress.Data.IDisplayNameProvider
    {
        public ListeLohnabrechnung()
        { }


        #region IDisplayNameProvider
        /// <summary>
        /// Stellt den Namen der DataSource bereit, der im Designer angezeigt wird
        /// </summary>
        string DevExpress.Data.IDisplayNameProvider.GetDataSourceDisplayName()
        {
            return "Lohnabrechnung";
        }

        /// <summary>
        ///  Stellt den Feldname bereit, der im Designer statt des Systemfeldnamen angezeigt wird.
        /// </summary>
        string DevExpress.Data.IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors) // lediglich der letzte Eintrag im Array ist von intersse
        {
            // Only the last accessor is looked up. For a field nested inside Lohnlauf, just the
            // field's own name decides the displayed text, whatever object holds it.
            return AORETool.GetReportFieldName(fieldAccessors[fieldAccessors.Length - 1]);
        }

        #endregion
    }
}
