/*
 * Gathers everything one payment-order report needs into a single ZahlungsauftragDaten: the
 * calendar year, the current client's address and the payment order itself.
 * GetDatenZahlungsauftrag opens one payroll context that serves the year and order lookups. The
 * address lookup opens its own application context and works from the global client ID alone. The
 * result is returned in a ListeZahlungsauftrag, whose IDisplayNameProvider members supply the
 * DevExpress data source caption and field captions from resources.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Center.Unternehmen;
using GalneLor.Report.Lohn.Kalenderjahr;
using GalneLor.Report.Lohn.Auszahlung;
using DevExpress.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Auswertungen.Auszahlung
{
    /// <summary>
    /// Holds the parts of one payment-order record; the constructor creates an empty instance of
    /// each part before the lookups replace them.
    /// </summary>
    public class ZahlungsauftragDaten
    {
        #region Constructors

        public ZahlungsauftragDaten()
        {
            this.Unternehmensadresse = new Unternehmensadresse();
            this.AktuellesKalenderjahr = new Kalenderjahr.Kalenderjahr();
            this.Zahlungsauftrag = new GalneLor.Report.Lohn.Auszahlung.Zahlungsauftrag();
        }

        #endregion Constructors

        #region Public properties

        #region Unternehmen

        public Unternehmensadresse Unternehmensadresse { get; set; }

        public Kalenderjahr.Kalenderjahr AktuellesKalenderjahr { get; set; }

        #endregion Unternehmen

        #region Zahlungsauftrag

        public GalneLor.Report.Lohn.Auszahlung.Zahlungsauftrag Zahlungsauftrag { get; set; }

        #endregion Zahlungsauftrag

        #endregion Public properties


        /// <summary>
        /// pKalenderjahr is wrapped in a new AMAMOLOKalenderjahr that has only AMAKJJahr set. The
        /// list receives its single entry only after all three lookups finish; if one of them
        /// throws into this method, the exception is logged and an empty list is returned. The
        /// runtime type stays ListeZahlungsauftrag behind the List return type, so its display
        /// names still apply.
        /// </summary>
        public static List<ZahlungsauftragDaten> GetDatenZahlungsauftrag(int pKalenderjahr, AMAMOLOZahlungsAuftrag pZahlungsAuftrag)
        {
            ListeZahlungsauftrag lZahlungsauftrag = new ListeZahlungsauftrag();
            ZahlungsauftragDaten lDaten_Zahlungsauftrag = new ZahlungsauftragDaten();

            try
            {
                using (var lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);

                    lDaten_Zahlungsauftrag.AktuellesKalenderjahr = Kalenderjahr.Kalenderjahr.GetDatenKalenderjahr(pContextMandantLohn: lContextMandantLohn,
                                                                                                                    pKalenderjahr: new AMAMOLOKalenderjahr()
                                                                                                                    {
                                                                                                                        AMAKJJahr = pKalenderjahr,
                                                                                                                        AMAKJBezeichnung = String.Empty,
                                                                                                                    }
                                                                                                                    );


                    lDaten_Zahlungsauftrag.Unternehmensadresse = Unternehmensadresse.GetDatenUnternehmensAdresse(new AAPMOMandant() { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID });


                    lDaten_Zahlungsauftrag.Zahlungsauftrag = GalneLor.Report.Lohn.Auszahlung.Zahlungsauftrag.GetDatenZahlungsauftrag(pContextMandantLohn: lContextMandantLohn, pZahlungsAuftrag);

                    lZahlungsauftrag.Add(lDaten_Zahlungsauftrag);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return lZahlungsauftrag;
        }

    }

    #region Collectionklasse

    public class ListeZahlungsauftrag : System.Collections.Generic.List<ZahlungsauftragDaten>, IDisplayNameProvider
    {
        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            // The data source caption is the TXT_Zahlungsauftrag resource text.
            return GalneLor.Resources.Resources.AOResource.TXT_Zahlungsauftrag;
        }

        string IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
        {
            // Only the last accessor of the path is translated; for example, Unternehmensadresse
            // followed by Ort gets its caption from the name Ort alone.
            return AORETool.GetReportFieldName(fieldAccessors[fieldAccessors.Length - 1]);
        }
    }

    #endregion Collectionklasse
}
