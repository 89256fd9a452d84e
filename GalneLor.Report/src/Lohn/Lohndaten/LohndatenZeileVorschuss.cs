/*
 * Turns the Vorschuss entries booked on one wage line into report rows with a label and an amount.
 * The static builder loads the entries for that line and adds one row per entry in the order they
 * are loaded. Repayments get a fixed label, and extraordinary repayments get a label with their
 * date. Errors are logged, and the rows built so far are returned.
 */
#region ***Using***

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Model;
using GalneLor.Datenbank;

#endregion

namespace GalneLor.Report.Lohn.Lohndaten
{
    #region ***Constructor - Description***
    public partial class LohndatenZeileVorschuss
    {
        #region ***Constructor***
        public LohndatenZeileVorschuss()
        {
            Betrag = default(Decimal?);
            Bezeichnung = string.Empty;

        }
        #endregion

        #region ***Properties***

        public Decimal? Betrag
        {
            get;
            set;
        }

        public string Bezeichnung
        {
            get;
            set;
        }

        #endregion
    }
    #endregion

    #region ***Report Klassen***
    public partial class LohndatenZeileVorschuss
    {
        #region ***Public Methods***
        /// <summary>
        /// A null wage line gives an empty list. Otherwise each loaded entry yields one row, even
        /// when no Vorschuss is linked to it.
        /// </summary>
        public static List<LohndatenZeileVorschuss> GetDatenListLohndatenZeileVorschuss(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenLA pLohndatenLA)
        {

            List<LohndatenZeileVorschuss> rlistLohndatenZeileVorschuss = new List<LohndatenZeileVorschuss>();
            try
            {
                if (pLohndatenLA != null)
                {

                    List<AMAMOLOLohndatenLAVorschuss> localListLohndatenZeileVorschuss = new List<AMAMOLOLohndatenLAVorschuss>(AMADBLOLohndatenLAVorschuss.SelectAll(pContextMandantLohn, pLohndatenLA));


                    foreach (AMAMOLOLohndatenLAVorschuss localLohndatenZeileVorschuss in localListLohndatenZeileVorschuss)
                    {
                        // If no Vorschuss is linked, this row is still added, with an empty label
                        // and a null amount.
                        LohndatenZeileVorschuss localReportZeile = new LohndatenZeileVorschuss();

                        if (localLohndatenZeileVorschuss.Vorschuss is not null)
                        {
                            // Vorschuss types other than the two repayment kinds keep the empty
                            // label but still get the amount.
                            if (localLohndatenZeileVorschuss.Vorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.Rueckzahlung)
                            {
                                localReportZeile.Bezeichnung = AOResource.TXT_Rueckzahlung;
                            }
                            else if (localLohndatenZeileVorschuss.Vorschuss.AMAMVVorschussTyp == (int)AMAMOLOMitarbeiterVorschuss.AMAMOEnumVorschussTyp.AusserordentlicheRueckzahlung)
                            {
                                // The date is shown as dd.MM.yyyy; a missing date falls back to
                                // the default DateTime and shows 01.01.0001.
                                localReportZeile.Bezeichnung = string.Format(AOResource.TXT_Ausserordentliche_Rueckzahlung_am, (localLohndatenZeileVorschuss.Vorschuss.AMAMVAusRueckZahlungdatum.GetValueOrDefault().Date.ToString("dd.MM.yyyy")));
                            }
                            localReportZeile.Betrag = localLohndatenZeileVorschuss.AMALVBetrag;
                        }

                        rlistLohndatenZeileVorschuss.Add(localReportZeile);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Logs the innermost exception; rows added before the failure are still returned.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            return rlistLohndatenZeileVorschuss;
        }
        #endregion

        #region ***Helper Methods***

        #endregion


        #region ***CRUD Methoden***

        #endregion
    }
    #endregion
}
