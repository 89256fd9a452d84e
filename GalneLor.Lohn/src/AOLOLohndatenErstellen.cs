/*
 * Starts a payroll run by inserting a new header or reusing the caller's, then fills per-employee
 * payroll data and marks the header with status 20. Exceptions after the header step are logged
 * rather than rethrown, and the header entry is returned either way.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using DevExpress.Data;
using System;
using System.Diagnostics;
using System.Windows;

namespace GalneLor.Lohn;



public static partial class AOLOLohndatenErstellen
{
    /// <summary>
    /// A new header is inserted before the try, so errors from that insert reach the caller.
    /// </summary>
    public static AMAMOLOLohndatenKopf LohnlaufStart(AALGlobalLohn.StructLohnlaufStart pStructLohnlaufStart, System.ComponentModel.BackgroundWorker pBackgroundWorker)
    {
        AMAMOLOLohndatenKopf lLohndatenKopfEintrag = null;
        ///Hauptstruktur erstellen
        if (pStructLohnlaufStart.LohnlaufNeu == true)
        {
            //Neuer Eintrag für diesen Lohnlauf
            lLohndatenKopfEintrag = LohndatenKopfInsert(pStructLohnlaufStart.LohndatenKopf);

        }
        else
        {
            lLohndatenKopfEintrag = pStructLohnlaufStart.LohndatenKopf;
        }

        try
        {
            if (lLohndatenKopfEintrag != null)
            {
                // The struct is rebuilt so that the employee insert gets lLohndatenKopfEintrag
                // instead of the caller's header, with every list passed through unchanged.
                LohndatenMitarbeiterInsert(new AALGlobalLohn.StructLohnlaufStart()
                {
                    LohndatenKopf = lLohndatenKopfEintrag,
                    LohnlaufNeu = pStructLohnlaufStart.LohnlaufNeu,
                    ListMitarbeiter = pStructLohnlaufStart.ListMitarbeiter,
                    ListMitarbeiterLABasenDetail = pStructLohnlaufStart.ListMitarbeiterLABasenDetail,
                    ListMitarbeiterOffeneVorschuss = pStructLohnlaufStart.ListMitarbeiterOffeneVorschuss,
                    ListFremdwaehrungsKurs = pStructLohnlaufStart.ListFremdwaehrungsKurs,
                    ListQSTMitarbeiterAnzahlTage = pStructLohnlaufStart.ListQSTMitarbeiterAnzahlTage,
                    ListQSTKorrektur = pStructLohnlaufStart.ListQSTKorrektur,
                    ListQSTNachAustrittBerechnungTyp = pStructLohnlaufStart.ListQSTNachAustrittBerechnungTyp
                }, pBackgroundWorker);
            }

            //Abschluss
            using (AOMandantLohnContextCore lDatenbankKontext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The status is set on the returned object as well as saved in a fresh context.
                lLohndatenKopfEintrag.AMALKVerarbeitungsStatus = 20;
                AMADBLOLohndatenKopf.Update(lDatenbankKontext, lLohndatenKopfEintrag, false);
                lDatenbankKontext.SaveChanges();
            }
        }
        catch (Exception ex)
        {
            // Only the base exception is logged, and the header is still returned.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
        }
        return lLohndatenKopfEintrag;
    }
}
