/*
 * Loads the electronic wage-report jobs (ELM) of the current calendar year from the client
 * database and turns each one into a row object for the view. It also keeps the focus, button
 * texts and institution buttons in step with that data. AlleMeldungenLesen fills
 * ListJahreslohnmeldung from GetLohnsmeldungsDaten and then sets the focus, which goes through
 * WeakReferenceMessenger messages to the view. InitData and AOCleanup only raise the
 * MJahreslohnmeldungenNeuLesen flag, and a successful read clears it again. A withholding-tax
 * correction message refreshes the "Weiterverarbeitung" button of each institution on the matching
 * job.
 */
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.ELM.V5_1;

namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel : ObservableRecipient, IAOCleanup
    {
        #region EventArgs

        /// <summary>
        /// Handles a withholding-tax correction result for one person. It finds the loaded job head
        /// whose year and job ID match the result, with a null year or ID compared as 0, and takes
        /// the first match. Any exception is logged with its base exception and not rethrown.
        /// </summary>
        private void OnChangedLOWeiterverarbeitungQSTKorrektur(AMAMOLOTransmitterJobInstQSTResultPers pTransmitterJobInstQSTResultPers)
        {
            try
            {
                if (pTransmitterJobInstQSTResultPers != null)
                { 
                    // Rows without a TransmitterJobKopf never match. If no row matches, nothing
                    // changes.
                    AOTransStrukELMJobKopf? nJobKopf = ListJahreslohnmeldung.Where(w =>
                    {
                        if (w.TransmitterJobKopf != null)
                        {
                            return w.TransmitterJobKopf.AMAKJJahr == pTransmitterJobInstQSTResultPers.AMAKJJahr.GetValueOrDefault()
                            && w.TransmitterJobKopf.AMATKJobID == pTransmitterJobInstQSTResultPers.AMATKJobID.GetValueOrDefault();
                        }
                        return false;

                    }).FirstOrDefault();
                    if (nJobKopf != null)
                    {
                        //Alle Weiterverarbeitungen der Person neu lessen und prüfen, ob ein Knopf "Weiterverarbeitung" wegmuss.
                        if (nJobKopf != null && nJobKopf.ListInstitution != null && nJobKopf.ListInstitution.Count > 0)
                        {
                            // The flag is recomputed for every institution of the job, not only
                            // the one the person belongs to. The V4 helper AOLOELM decides this
                            // whatever the job's ELM version is.
                            foreach(AOTransStrukELMJobInstitution _instItem in nJobKopf.ListInstitution)
                            {
                                if(_instItem.TransmitterJobInstitution != null)
                                {
                                    _instItem.ShowWeiterverarbeitungButton = AOLOELM.ShowWeiterverarbeitungButton(_instItem.TransmitterJobInstitution);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        #endregion

        #region ToolTip- und Mouse-Text

        //Private Methode
        private void CheckAktuellesKalenderjahrVorhanden()
        {
            // A calendar year of 0 counts as "no current year".
            if (AALGlobal.GLLOKalenderJahr == 0)
            {
                AktuellesKalenderjahrVorhanden = false;
                return;
            }
            AktuellesKalenderjahrVorhanden = true;

        }
        //Private Methode
        private void SetToolTipText()
        {
            // In read-only mode the edit button reads "Anzeigen" with its shortcut. Otherwise it
            // reads "Aendern", so the same button serves both modes.
            if (NurAnzeigen)
            {
                ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
                return;
            }
            ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
            ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;

        }

        #endregion

        #region "Speziell für die Ansicht"

        //Private Methode
        private void SetFocus()
        {
            // With at least one row, the first row gets the focus. With an empty or null list, the
            // focus goes to the button the view knows as "buttonELMJobErfassen", so the user can
            // create a job.
            if (ListJahreslohnmeldung != null && ListJahreslohnmeldung.Count > 0)
            {
                SetFocusAufErsteZeile();
                return;
            }
            WeakReferenceMessenger.Default.Send(new SetFocusEelementUCElektronischeLohnmeldungViewMessage("buttonELMJobErfassen"));
        }

        //Private Methode
        private void SetFocusAufErsteZeile()
        {
            if (ListJahreslohnmeldung != null && ListJahreslohnmeldung.Count > 0)
            {
                // Row index 0 is sent to the view, which does the actual row selection when it
                // receives the message.
                WeakReferenceMessenger.Default.Send(new SetFocusedRowUCElektronischeLohnmeldungViewMessage(0));
            }
        }

        #endregion

        #region "IAOCleanup/init Data"

        //Private Methode
        private void InitData()
        {
            // Reads no data itself. It only marks the list as stale through
            // MJahreslohnmeldungenNeuLesen, which GetLohnsmeldungsDaten resets to false after a
            // successful read.
            try
            {
                //Die vorhandenen Jahreslohnmeldungen neu lesen.
                MJahreslohnmeldungenNeuLesen = true;

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Replaces the whole collection instead of changing it in place, so the view gets a new
        /// ListJahreslohnmeldung, and the focus is set only after the new rows are there.
        /// </summary>
        private void AlleMeldungenLesen()
        {
            try
            {
                //Die vorhanden Jahreslohnmeldungen lesen.
                ListJahreslohnmeldung = new ObservableCollection<AOTransStrukELMJobKopf>(GetLohnsmeldungsDaten(AALGlobal.GLLOKalenderJahr));
                SetFocus();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Builds one row per stored transmitter job of pKalenderjahr whose process type is 200,
        /// 210, 300 or 310. Types 300 and 310 are labelled as monthly reports and 200 and 210 as
        /// annual reports. Any error is logged, and the list built so far is returned, which may be
        /// empty or partial.
        /// </summary>
        private List<AOTransStrukELMJobKopf> GetLohnsmeldungsDaten(int pKalenderjahr)
        {
            List<AOTransStrukELMJobKopf> _listJahreslohnmeldungen = new List<AOTransStrukELMJobKopf>();

            // The period list is loaded lazily on the first monthly job and then reused, so the
            // periods are read at most once per call.
            List<AMAMOLOAbrechnungsPeriode> _listPeriode = null;
            try
            {
                // The wait cursor is set before any database work. The finally block resets it
                // even if reading fails.
                AALGlobal.SetMouseCursorToWait();
                using (AOMandantLohnContextCore _mandantLohnContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    // One context is used for all the reads of this method and is disposed when
                    // the using block ends.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_mandantLohnContext);
                    List<AMAMOLOTransmitterJobKopf>? _listTransmitterJobKopf = new List<AMAMOLOTransmitterJobKopf>(AMADBLOTransmitterJobKopf.SelectAll(_mandantLohnContext, pKalenderjahr));
                    if (_listTransmitterJobKopf != null)
                    {
                        foreach (AMAMOLOTransmitterJobKopf _itemJobKopf in _listTransmitterJobKopf)
                        {
                            //Hier können nur Jahres- und Monats-, sowie Ersatzmeldungen abgrufen werden.
                            if (_itemJobKopf.AMATKVorgangsTyp == 200
                            || _itemJobKopf.AMATKVorgangsTyp == 210
                            || _itemJobKopf.AMATKVorgangsTyp == 300
                            || _itemJobKopf.AMATKVorgangsTyp == 310)
                            {
                                AOTransStrukELMJobKopf newJobKopf = new AOTransStrukELMJobKopf();
                                newJobKopf.JobID = _itemJobKopf.AMATKJobID;
                                newJobKopf.JobDatum = _itemJobKopf.AMAMTKJobDatum;
                                newJobKopf.Kalenderjahr = _itemJobKopf.AMAKJJahr;

                                // For monthly types the job's PeriodeID is looked up in the period
                                // list, by year and ID, to get a month name. If the job has no
                                // PeriodeID or no period matches, PeriodeID and Monat stay unset.
                                if (_itemJobKopf.AMATKVorgangsTyp == 300
                                || _itemJobKopf.AMATKVorgangsTyp == 310)
                                {
                                    //Abrechnungsmonat zu Meldung suchen
                                    if (_listPeriode == null)
                                    {
                                        // The periods are loaded for the year of the first monthly
                                        // job found. The lookup also filters on year, so a job of
                                        // another year would find no period.
                                        _listPeriode = new List<AMAMOLOAbrechnungsPeriode>(AMADBLOAbrechnungsPeriode.SelectAll(_mandantLohnContext, _itemJobKopf.AMAKJJahr, AALGlobal.GLBenutzerKonfigurationen.Sprache));
                                    }
                                    //Prüfen, ob für den JobKopf ein Monat (PeriodeID) gesetzt wurde
                                    if (_itemJobKopf.AMATKPeriodeID != null && _listPeriode != null && _listPeriode.Count > 0)
                                    {
                                        // If several periods share the same year and ID, the first
                                        // one is used.
                                        AMAMOLOAbrechnungsPeriode? nPeriode = _listPeriode.Where(w => w.AMAKJJahr == _itemJobKopf.AMAKJJahr && w.AMAAPPeriodeID == _itemJobKopf.AMATKPeriodeID).FirstOrDefault();
                                        if (nPeriode != null)
                                        {
                                            newJobKopf.PeriodeID = _itemJobKopf.AMATKPeriodeID;
                                            newJobKopf.Monat = nPeriode.Bezeichnung;
                                        }
                                    }
                                }

                                if (_itemJobKopf.AMATKVorgangsTyp == 300
                                || _itemJobKopf.AMATKVorgangsTyp == 310)
                                {
                                    newJobKopf.Meldungsart = AOResource.TXT_Monatsmeldung;
                                }
                                else if (_itemJobKopf.AMATKVorgangsTyp == 200
                                     || _itemJobKopf.AMATKVorgangsTyp == 210)
                                {
                                    newJobKopf.Meldungsart = AOResource.TXT_Jahresmeldung;
                                }
                                // Test reports get a suffix. For example, a monthly test job shows
                                // the monthly text followed by " (" plus the test text and ")".
                                if (_itemJobKopf.AMATKTestMeldung == true)
                                {
                                    newJobKopf.Meldungsart = newJobKopf.Meldungsart + " (" + AOResource.TXT_Test + ")";
                                }

                                newJobKopf.InterneBezeichnung = _itemJobKopf.AMATKInterneBezeichnung;
                                newJobKopf.ValPlauPruefungOK = _itemJobKopf.AMATKValPlauPruefungOK ?? false;
                                // The status button shows while the job is not marked finished,
                                // with null counting as not finished. It hides only when
                                // AMATKJobFinished is true.
                                if (_itemJobKopf.AMATKJobFinished == null || _itemJobKopf.AMATKJobFinished != true)
                                {
                                    newJobKopf.ShowGetStatusButton = true;
                                }
                                else
                                {
                                    newJobKopf.ShowGetStatusButton = false;
                                }

                                newJobKopf.JobFinished = _itemJobKopf.AMATKJobFinished ?? false;
                                newJobKopf.JobKey = _itemJobKopf.AMAMTKJobKey;
                                newJobKopf.DeclareID = _itemJobKopf.AMAMTKDeclareID;
                                
                                newJobKopf.ShowResultatAnzeigeButton = false;
                                // Only the automatic pair-comparison process shows the result
                                // button. The manual single-report process gets its own label, and
                                // any other value leaves Verfahren empty with no result button.
                                if (_itemJobKopf.AMATKELMVerfahren == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVerfahren.AutomatischPaarvergleich)
                                {
                                    newJobKopf.Verfahren = AOResource.TXT_Automatisch_PIV;
                                    newJobKopf.ShowResultatAnzeigeButton = true;
                                }
                                else if (_itemJobKopf.AMATKELMVerfahren == (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVerfahren.ManuellesEinzelmeldungsverfahren)
                                {
                                    newJobKopf.Verfahren = AOResource.TXT_Manuell_EIV;
                                }
                                else
                                {
                                    newJobKopf.Verfahren = String.Empty;
                                }

                                newJobKopf.Testmeldung = _itemJobKopf.AMATKTestMeldung ?? false;
                                 
                                // A substitution job ID points to the job this report replaces,
                                // looked up in the same year. Its date and time are formatted with
                                // the short culture patterns, joined by ", " and put into the
                                // Ersatzmeldung text. A null job date prints as the default
                                // DateTime.
                                if (_itemJobKopf.AMAMTKSubstitionJobID != null)
                                {
                                    AMAMOLOTransmitterJobKopf? ersatzMeldung = AMADBLOTransmitterJobKopf.SelectOne(_mandantLohnContext, new AMAMOLOTransmitterJobKopf { AMAKJJahr = _itemJobKopf.AMAKJJahr, AMATKJobID = _itemJobKopf.AMAMTKSubstitionJobID.GetValueOrDefault() });
                                    if (ersatzMeldung != null)
                                    {
                                        string _datum = ersatzMeldung.AMAMTKJobDatum.GetValueOrDefault().ToShortDateString();
                                        string _zeit = ersatzMeldung.AMAMTKJobDatum.GetValueOrDefault().ToShortTimeString();
                                        string _datumZeit = _datum + ", " + _zeit;
                                        newJobKopf.Ersatzmeldung = String.Format(AOResource.TXT_Ersatzmeldung_Vom, _datumZeit);
                                    }
                                }

                                //Gibt es für die Meldung Fehlermeldungen?
                                if (AMADBLOTransmitterJobKopfMeldung.CheckExist(_mandantLohnContext, _itemJobKopf, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehler) > 0)
                                {
                                    newJobKopf.JobMeldungenFehlerVorhanden = true;
                                }
                                else
                                {
                                    newJobKopf.JobMeldungenFehlerVorhanden = false;
                                }

                                if (AMADBLOTransmitterJobKopfMeldung.CheckExist(_mandantLohnContext, _itemJobKopf, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung) > 0)
                                {
                                    newJobKopf.JobMeldungenWarnungVorhanden = true;
                                }
                                else
                                {
                                    newJobKopf.JobMeldungenWarnungVorhanden = false;
                                }

                                if (AMADBLOTransmitterJobKopfMeldung.CheckExist(_mandantLohnContext, _itemJobKopf, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Info) > 0)
                                {
                                    newJobKopf.JobMeldungenInfoVorhanden = true;
                                }
                                else
                                {
                                    newJobKopf.JobMeldungenInfoVorhanden = false;
                                }

                                // Each row gets its own copy of the current inverse read-only
                                // state. Rows built earlier keep their value if NurAnzeigenInvers
                                // changes later.
                                newJobKopf.NurAnzeigenInvers = NurAnzeigenInvers;
                                newJobKopf.TransmitterJobKopf = _itemJobKopf;

                                // Institutions and the header status are built by the V4 helper
                                // for version "4.0" and by the V5_1 helper for "5.0". For any
                                // other version string, ListInstitution and Statusmeldung are not
                                // set here.
                                if (_itemJobKopf.AMATKELMVersion == "4.0")
                                {
                                    newJobKopf.ListInstitution = new ObservableCollection<AOTransStrukELMJobInstitution>(AOLOELM.TransmitterInstitutionInStruktur(_mandantLohnContext, _itemJobKopf.ListJobInstitution, NurAnzeigenInvers));

                                    newJobKopf.Statusmeldung = AOLOELM.GetTransmitterKopfStatusmeldung(_itemJobKopf);
                                }
                                else if (_itemJobKopf.AMATKELMVersion == "5.0")
                                {
                                    newJobKopf.ListInstitution = new ObservableCollection<AOTransStrukELMJobInstitution>(AOLOELMV5_1.TransmitterInstitutionInStruktur(_mandantLohnContext, _itemJobKopf.ListJobInstitution, NurAnzeigenInvers));

                                    newJobKopf.Statusmeldung = AOLOELMV5_1.GetTransmitterKopfStatusmeldung(_itemJobKopf);
                                }
                                _listJahreslohnmeldungen.Add(newJobKopf);
                            }
                        }
                    }
                    // Reached only when every job was processed without an exception. After a
                    // failure the flag stays as it was.
                    MJahreslohnmeldungenNeuLesen = false;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
            return _listJahreslohnmeldungen;
        }



        /// <summary>
        /// Puts the view model back to its start state. It marks the data for rereading, drops the
        /// current job and empties the list.
        /// </summary>
        public void AOCleanup()
        {
            InitData();
            AktuellerJobKopf = null;
            ListJahreslohnmeldung.Clear();

            // The handlers for the business-year change and the withholding-tax correction
            // messages are removed from the default messenger. Messenger.UnregisterAll then
            // removes anything still registered on the recipient's own messenger before the base
            // deactivation runs.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<OnChangedLOWeiterverarbeitungQSTKorrekturMessage>(this);

            Messenger.UnregisterAll(this);
            base.OnDeactivated();
        }

        #endregion
    }
}
