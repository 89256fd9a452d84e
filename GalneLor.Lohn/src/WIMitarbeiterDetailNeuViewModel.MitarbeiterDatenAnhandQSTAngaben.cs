/*
 * Fills the employee detail view from QST records when QST master data is locked. The newest QST
 * record is picked by year, then period, then QST ID, and its workload, workplace, working-time,
 * marital-status and residence values are copied into the view-model properties. For an existing
 * employee, the same values are then written onto the Mitarbeiter entity and saved through a new
 * database context. The pending-change flag is captured first and restored afterwards, so this
 * copy does not count as a user edit if none was pending.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Properties

        #endregion Properties

        #region AMAMOLOMitarbeiter

        /// <summary>
        /// Does nothing unless pQSTStammdatenSperren is true and the list holds at least one entry;
        /// a null or empty list leaves all properties unchanged.
        /// </summary>
        private void SetMitarbeiterDatenAnhandQSTAngaben(bool pQSTStammdatenSperren
                                                        , List<AALStrukQSTMitarbeiter>? pListStrukQSTMitarbeiter)
        {
            AMAMOLOMitarbeiterQST? _mitarbeiterQST = null;

            bool _DataChanged;

            try
            {
                // Captured before any property is assigned, so the check at the end can restore
                // the state from before the copy.
                _DataChanged = MDataChanged;

                if (pQSTStammdatenSperren)
                {
                    if (pListStrukQSTMitarbeiter != null && pListStrukQSTMitarbeiter.Count() > 0)
                    {
                        // Sorting descending on all three keys puts the latest record first: given
                        // (2023, period 12) and (2024, period 1), the 2024 record wins; equal year
                        // and period fall back to the higher QST ID.
                        _mitarbeiterQST = pListStrukQSTMitarbeiter
                            .OrderByDescending(o => o.MitarbeiterQST.AMAMQJJahr)
                            .ThenByDescending(o => o.MitarbeiterQST.AMAMQPeriodeID)
                            .ThenByDescending(o => o.MitarbeiterQST.AMAMQQSTID)
                            .FirstOrDefault()?.MitarbeiterQST;

                        if (_mitarbeiterQST is not null)
                        {
                            BeschaeftigungsGrad = _mitarbeiterQST.AMAMQBeschaeftigungsGrad;
                            ArbeitsstaetteID = _mitarbeiterQST.AMAMQArbeitsstaetteID;
                            ArbeitsstaetteDetailID = _mitarbeiterQST.AMAMQArbeitsstaetteDetailID;

                            // Must run after both IDs above are set, because the combobox key is
                            // built from their current values.
                            ArbeitsstaetteDetailKeyCombobox = AALGlobalLohn.ConcatArbeitsortUndDetailID(ArbeitsstaetteID, ArbeitsstaetteDetailID);
                            
                            IndivArbeitsZeitProWoche = _mitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche;
                            IndivLektionenProWoche = _mitarbeiterQST.AMAMQSTIndivLektionenProWoche;
                            FerientageProJahr = _mitarbeiterQST.AMAMQSTFerientagProJahr;

                            if (ListZivilstand is not null)
                            {
                                // Find returns null when no entry has the stored ID, which clears
                                // the selection; if ListZivilstand is null, the previous selection
                                // is kept.
                                ZivilstandSelectedItem = ListZivilstand.Find(f => f.ID == _mitarbeiterQST.AMAMQSTZivilstand); 
                            }

                            ZivilstandGueltigAb = _mitarbeiterQST.AMAMQSTZivilstandGueltigAb;

                            Zusatz = _mitarbeiterQST.AMAMQSTWohnsitzZusatz;
                            Strasse = _mitarbeiterQST.AMAMQSTWohnsitzStrasse;
                            Postfach = _mitarbeiterQST.AMAMQSTWohnsitzPostfach;
                            Lokalitaet = _mitarbeiterQST.AMAMQSTWohnsitzLokalitaet;
                            Plz = _mitarbeiterQST.AMAMQSTWohnsitzPlz;
                            OrdnungsNrPlz = _mitarbeiterQST.AMAMQSTWohnsitzOrdnungsNrPlz;
                            Ort = _mitarbeiterQST.AMAMQSTWohnsitzOrt;
                            LandCD = _mitarbeiterQST.AMAMQSTWohnsitzLandCD;

                            // Only status 3 keeps the record's commune number and canton code;
                            // every other status clears the commune and sets the canton code to
                            // "EX".
                            if (_mitarbeiterQST.AMAMQSTWohnsitzStatus == 3)
                            {
                                WohnGemeindeNr = _mitarbeiterQST.AMAMQSTWohnsitzGemeindeNr;
                                WohnkantonCD = _mitarbeiterQST.AMAMQSTWohnsitzKantonCD;
                            }
                            else
                            {
                                WohnGemeindeNr = null;
                                WohnkantonCD = "EX";
                            }

                            // Only existing employees are written to the database; in new mode the
                            // values stay in the view model alone, and Mitarbeiter is asserted
                            // non-null here.
                            if (MNeuModus == false)
                            {
                                Mitarbeiter!.AMAMIBeschaeftigungsGrad = BeschaeftigungsGrad;
                                Mitarbeiter.AMAMIArbeitsstaetteID = ArbeitsstaetteID;
                                Mitarbeiter.AMAMIArbeitsstaetteDetailID = ArbeitsstaetteDetailID;

                                Mitarbeiter.AMAMIIndivArbeitsZeitProWoche = IndivArbeitsZeitProWoche;
                                Mitarbeiter.AMAMIIndivLektionenProWoche = IndivLektionenProWoche;
                                Mitarbeiter.AMAMIFerientagProJahr = FerientageProJahr;

                                // The entity takes the ID of the matched list entry, or 0 when the
                                // Find above found none or the list was null.
                                if (ZivilstandSelectedItem is not null)
                                {
                                    Mitarbeiter.AMAMIZivilstand = ZivilstandSelectedItem.ID;
                                }
                                else
                                {
                                    Mitarbeiter.AMAMIZivilstand = 0;
                                }
                                Mitarbeiter.AMAMIZivilstandGueltigAb = ZivilstandGueltigAb;

                                Mitarbeiter.AMAMIZusatz = Zusatz;
                                Mitarbeiter.AMAMIStrasse = Strasse;
                                Mitarbeiter.AMAMIPostfach = Postfach;
                                Mitarbeiter.AMAMILokalitaet = Lokalitaet;
                                Mitarbeiter.AMAMIPlz = Plz;
                                Mitarbeiter.AMAMIOrdnungsNrPlz = OrdnungsNrPlz;
                                Mitarbeiter.AMAMIOrt = Ort;
                                Mitarbeiter.AMAMILandCD = LandCD;
                                Mitarbeiter.AMAMIGemeindeNr = WohnGemeindeNr;
                                Mitarbeiter.AMAMIWohnkantonCD = WohnkantonCD;

                                // A separate context is opened for this save and disposed at the
                                // end of the using block, independent of any other context in the
                                // view model.
                                using (AOMandantLohnContextCore _dbcontext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                {
                                    AOMandantLohnContextCore.CheckDbConnectionOpen(_dbcontext);

                                    AMADBLOMitarbeiter.Update(_dbcontext, Mitarbeiter, false);

                                    _dbcontext.SaveChanges();
                                }
                            }

                            // Cleared whether or not the save branch ran, since the workload now
                            // mirrors the QST record.
                            MDataChangedBeschaeftigungsgrad = false;

                            // The flag is reset only if no changes were pending before the copy;
                            // edits made earlier stay marked as unsaved.
                            if (_DataChanged == false)
                            {
                                MDataChanged = false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so properties assigned before the
                // exception keep their new values.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        #endregion AMAMOLOMitarbeiter
    }
}
