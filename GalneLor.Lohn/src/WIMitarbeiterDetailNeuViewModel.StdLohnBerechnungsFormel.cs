/*
 * Holds two private helpers of the view model. GetStdLohnBerechhungsFormel reads the three
 * surcharge flags of an AALStrukStdLohnBerechnungsFlag (Ferien, Feiertag, 13. Monatslohn). When
 * two or three of them are active it also reads the matching Inkl flags, and it returns a fixed
 * integer code for the combination without touching any view-model state. AlleMitarbeiterQSTLesen
 * rebuilds the shared ListQSTMitarbeiter collection from the database for the current Mitarbeiter,
 * wraps each record with a display period and type, and then selects the first entry as
 * AktuelleQSTMitarbeiter. Both methods catch every exception and write it to AALGlobalLog instead
 * of passing it on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalneLor.Resources;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>Liest die Stundenlohn-Berechnungs-Formel</summary>
        /// <param name="pGetStdLohnBerechungsformel">Stundenlohn-Bechnungs-Formel</param>
        /// <returns>StdLohnBerechhungsFormel</returns>
        private int GetStdLohnBerechhungsFormel(AALStrukStdLohnBerechnungsFlag pGetStdLohnBerechungsformel)
        {
            // Starts at 0, which is returned for a null flag set and when an exception is thrown
            // before any code is assigned. For a non-null flag set exactly one of the eight
            // branches below matches, because together they cover every true/false combination of
            // the three surcharge flags, and none of them yields 0.
            int mReturnValue = 0;
            try
            {
                if (pGetStdLohnBerechungsformel != null)
                {
                    // Schauen ob etwa Stundenansatz inkl... dabei ist
                    if (pGetStdLohnBerechungsformel.StdLohnFerienZuschlagAktiv == false &&
                        pGetStdLohnBerechungsformel.StdLohnFeiertagsZuschlagAktiv == false &&
                        pGetStdLohnBerechungsformel.StdLohn13MonatslohnZuschlagAktiv == false)
                    {
                        // No surcharge is active. In this branch and in the three single-surcharge
                        // branches that follow, the Inkl flags are never read, so they cannot
                        // change the result.
                        mReturnValue = 10000;
                    }
                    else if (pGetStdLohnBerechungsformel.StdLohnFerienZuschlagAktiv == true &&
                             pGetStdLohnBerechungsformel.StdLohnFeiertagsZuschlagAktiv == false &&
                             pGetStdLohnBerechungsformel.StdLohn13MonatslohnZuschlagAktiv == false)
                    {
                        mReturnValue = 11000;
                    }
                    else if (pGetStdLohnBerechungsformel.StdLohnFerienZuschlagAktiv == false &&
                             pGetStdLohnBerechungsformel.StdLohnFeiertagsZuschlagAktiv == true &&
                             pGetStdLohnBerechungsformel.StdLohn13MonatslohnZuschlagAktiv == false)
                    {
                        mReturnValue = 10100;
                    }
                    else if (pGetStdLohnBerechungsformel.StdLohnFerienZuschlagAktiv == false &&
                             pGetStdLohnBerechungsformel.StdLohnFeiertagsZuschlagAktiv == false &&
                             pGetStdLohnBerechungsformel.StdLohn13MonatslohnZuschlagAktiv == true)
                    {
                        mReturnValue = 10010;
                    }
                    else if (pGetStdLohnBerechungsformel.StdLohnFerienZuschlagAktiv == true &&
                             pGetStdLohnBerechungsformel.StdLohnFeiertagsZuschlagAktiv == true &&
                             pGetStdLohnBerechungsformel.StdLohn13MonatslohnZuschlagAktiv == false)
                    {
                        // Ferien and Feiertag are active, so the base code 21100 can be replaced
                        // by an Inkl variant. The two checks are not exclusive: if both Inkl flags
                        // are set, the later one wins and 21103 is returned. Inkl flags that
                        // involve 13. Monatslohn are ignored here.
                        mReturnValue = 21100;
                        // Ferien inkl
                        if (pGetStdLohnBerechungsformel.StdLohnFerienInklFeiertagAktiv == true)
                        {
                            mReturnValue = 21101;
                        }

                        // Feiertag inkl
                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInklFerienAktiv == true)
                        {
                            mReturnValue = 21103;
                        }
                    }
                    else if (pGetStdLohnBerechungsformel.StdLohnFerienZuschlagAktiv == false &&
                             pGetStdLohnBerechungsformel.StdLohnFeiertagsZuschlagAktiv == true &&
                             pGetStdLohnBerechungsformel.StdLohn13MonatslohnZuschlagAktiv == true)
                    {
                        // Feiertag and 13. Monatslohn are active. As above, the second check runs
                        // after the first, so with both Inkl flags set the result is 20116. Flags
                        // involving Ferien are not read.
                        mReturnValue = 20110;

                        // 13. Monatslohn Feiertag inkl.
                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInkl13MonatslohnAktiv == true)
                        {
                            mReturnValue = 20114;
                        }

                        // Feiertage inkl. 13. Monatslohn
                        if (pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFeiertagAktiv == true)
                        {
                            mReturnValue = 20116;
                        }
                    }
                    else if (pGetStdLohnBerechungsformel.StdLohnFerienZuschlagAktiv == true &&
                             pGetStdLohnBerechungsformel.StdLohnFeiertagsZuschlagAktiv == false &&
                             pGetStdLohnBerechungsformel.StdLohn13MonatslohnZuschlagAktiv == true)
                    {
                        // Ferien and 13. Monatslohn are active. With both Inkl flags set, the
                        // later check wins and gives 21015. Feiertag-related Inkl flags play no
                        // part in this branch.
                        mReturnValue = 21010;

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInkl13MonatslohnAktiv == true)
                        {
                            mReturnValue = 21012;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFerienAktiv == true)
                        {
                            mReturnValue = 21015;
                        }
                    }
                    else if (pGetStdLohnBerechungsformel.StdLohnFerienZuschlagAktiv == true &&
                             pGetStdLohnBerechungsformel.StdLohnFeiertagsZuschlagAktiv == true &&
                             pGetStdLohnBerechungsformel.StdLohn13MonatslohnZuschlagAktiv == true)
                    {
                        // All three surcharges are active. The checks below run one after another
                        // without else, so each match overwrites the earlier code. The single-flag
                        // checks come first, then pairs, then triples, so any matching pair beats
                        // every single and any matching triple beats every pair.
                        mReturnValue = 31110;

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInklFeiertagAktiv == true)
                        {
                            mReturnValue = 31111;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInklFerienAktiv == true)
                        {
                            mReturnValue = 31113;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFerienAktiv == true)
                        {
                            mReturnValue = 31115;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInkl13MonatslohnAktiv == true)
                        {
                            // This check comes after the 13MonatslohnInklFerien test, so when both
                            // of these single flags are set the result is 31112, not 31115. Within
                            // one group the position of a check in this order decides, not its
                            // numeric value.
                            mReturnValue = 31112;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInkl13MonatslohnAktiv == true)
                        {
                            mReturnValue = 31114;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFeiertagAktiv == true)
                        {
                            mReturnValue = 31116;
                        }

                        // The pair checks start here. Example: only FerienInklFeiertag and
                        // FeiertagInkl13Monatslohn are set. The single checks give 31111 and then
                        // 31114, the matching pair check further down gives 311114, and no triple
                        // matches, so 311114 is returned. When several pairs match and no triple
                        // does, the last matching pair in this order decides.
                        if (pGetStdLohnBerechungsformel.StdLohnFerienInklFeiertagAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFerienAktiv == true)
                        {
                            mReturnValue = 311115;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInklFeiertagAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFerienInkl13MonatslohnAktiv == true)
                        {
                            mReturnValue = 311112;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInklFeiertagAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFeiertagInkl13MonatslohnAktiv == true)
                        {
                            mReturnValue = 311114;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInklFeiertagAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFeiertagAktiv == true)
                        {
                            mReturnValue = 311116;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInklFerienAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFerienAktiv == true)
                        {
                            mReturnValue = 311135;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInkl13MonatslohnAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFeiertagInklFerienAktiv == true)
                        {
                            mReturnValue = 311123;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInklFerienAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFeiertagInkl13MonatslohnAktiv == true)
                        {
                            mReturnValue = 311134;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInklFerienAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFeiertagAktiv == true)
                        {
                            mReturnValue = 311136;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInkl13MonatslohnAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFerienAktiv == true)
                        {
                            mReturnValue = 311145;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFerienAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFeiertagAktiv == true)
                        {
                            mReturnValue = 311156;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInkl13MonatslohnAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFeiertagInkl13MonatslohnAktiv == true)
                        {
                            mReturnValue = 311124;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInkl13MonatslohnAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFeiertagAktiv == true)
                        {
                            mReturnValue = 311126;
                        }

                        // The triple checks start here. Only six three-flag combinations are
                        // tested, and a flag set that matches none of them keeps the last pair or
                        // single code. If two triples both match, for example with
                        // FerienInklFeiertag, FerienInkl13Monatslohn, FeiertagInkl13Monatslohn and
                        // 13MonatslohnInklFeiertag all set, the later one (3111126) wins.
                        if (pGetStdLohnBerechungsformel.StdLohnFerienInklFeiertagAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFerienAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFeiertagAktiv == true)
                        {
                            mReturnValue = 3111156;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInklFerienAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFerienAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFeiertagAktiv == true)
                        {
                            mReturnValue = 3111356;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInklFeiertagAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFerienInkl13MonatslohnAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFeiertagInkl13MonatslohnAktiv == true)
                        {
                            mReturnValue = 3111124;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInklFeiertagAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFerienInkl13MonatslohnAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFeiertagAktiv == true)
                        {
                            mReturnValue = 3111126;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFeiertagInklFerienAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFeiertagInkl13MonatslohnAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohn13MonatslohnInklFerienAktiv == true)
                        {
                            mReturnValue = 3111345;
                        }

                        if (pGetStdLohnBerechungsformel.StdLohnFerienInkl13MonatslohnAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFeiertagInklFerienAktiv == true &&
                            pGetStdLohnBerechungsformel.StdLohnFeiertagInkl13MonatslohnAktiv == true)
                        {
                            mReturnValue = 3111234;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the innermost exception and returns normally with whatever mReturnValue
                // holds at that point, so callers cannot tell a failure from a null input that
                // returns 0.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return mReturnValue;
        }

        /// <summary>Liest alle QST im QSTHandle des Global struct</summary>
        /// <param name="pContextMandantLohn">Datenbankcontext</param>
        private void AlleMitarbeiterQSTLesen(AOMandantLohnContextCore pContextMandantLohn)
        {
            // The wait cursor is set before the try, so the finally block resets it in every case,
            // including when loading fails.
            AALGlobal.SetMouseCursorToWait();
            try
            {
                // The list is cleared first so it shows only the records loaded by this call. If
                // SelectAll or a later step throws, the list stays empty or partly filled and the
                // selection below is not updated.
                ListQSTMitarbeiter.Clear();

                // Loads the QST records of the view model's Mitarbeiter through the given context.
                // A null result leaves the list empty. Entries keep the order in which SelectAll
                // returns them, because nothing sorts them here.
                ObservableCollection<AMAMOLOMitarbeiterQST> mListQST = AMADBLOMitarbeiterQST.SelectAll(pContextMandantLohn, Mitarbeiter);
                if (mListQST != null)
                {
                    foreach (var loopAMAMOLOMitarbeiterQST in mListQST)
                    {
                        AALStrukQSTMitarbeiter mQST = new AALStrukQSTMitarbeiter();
                        // A missing period ID is turned into 0 by GetValueOrDefault before the
                        // name lookup. The next line joins the period name and the year with one
                        // space, so a name P with year Y gives "P Y".
                        string mBezPeriode = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(loopAMAMOLOMitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault());
                        mQST.GueltigAb = mBezPeriode + " " + loopAMAMOLOMitarbeiterQST.AMAMQJJahr;
                        mQST.Typ = AOLOTools.GetMitarbeiterQSTTypMitEMAGrund(loopAMAMOLOMitarbeiterQST);
                        // Keeps a reference to the loaded record next to the derived display
                        // values GueltigAb and Typ.
                        mQST.MitarbeiterQST = loopAMAMOLOMitarbeiterQST;
                        ListQSTMitarbeiter.Add(mQST);
                    }
                }

                // Selects the first loaded entry, or the default value when the list is empty, so
                // after a successful load the earlier selection is never kept.
                if(ListQSTMitarbeiter != null)
                    AktuelleQSTMitarbeiter = ListQSTMitarbeiter.FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Errors are logged here and not rethrown, so the caller sees no failure and the
                // view keeps whatever state the list reached.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                // Runs even after an exception and undoes the wait cursor set at the start of the
                // method.
                AALGlobal.SetMouseCursorToNull();
            }
        }
    }
}
