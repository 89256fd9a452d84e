/*
 * Pairs a given QSTResultat with the current client's company address in a one-element list for a
 * report data binder. The static factory looks up the address only when a payroll client is
 * loaded, and logs exceptions instead of rethrowing them.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Center.Unternehmen;
using GalneLor.Report.Lohn.Transmitter;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Report.Lohn.Auswertungen.Transmitter
{
    public class ResultQST
    {
        /// <summary>
        /// Both properties start non-null, so a skipped or empty address lookup still leaves usable
        /// objects for binding.
        /// </summary>
        public ResultQST()
        {
            Unternehmensadresse = new Unternehmensadresse();
            QSTResult = new QSTResultat();
        }

        public Unternehmensadresse Unternehmensadresse { get; set; }
        public QSTResultat QSTResult { get; set; }

        public static List<ResultQST> GetDatenQSTResult(QSTResultat pQSTResult)
        {
            List<ResultQST> lcRQList = new List<ResultQST>();
            ResultQST lcRQ = new ResultQST();

            try
            {
                if (AALGlobal.GLMandantLohn != null)
                {
                    //Hole die Adresse vom Unternehmen
                    Unternehmensadresse pUAdress = Unternehmensadresse.GetDatenUnternehmensAdresse(new AAPMOMandant { AAPMAMandantID = AALGlobal.GLAktuelleMandantenID }, true);

                    // A null lookup keeps the empty default address.
                    if(pUAdress != null)
                    {
                        lcRQ.Unternehmensadresse = pUAdress;
                    }
                }

                //Wir muessen eine Liste erstellen weil der Datenbinder nur eine Liste versteht
                lcRQ.QSTResult = pQSTResult;
                lcRQList.Add(lcRQ);
            }
            catch (Exception ex)
            {
                // An exception before the Add leaves the returned list empty.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return lcRQList;
        }
    }
}
