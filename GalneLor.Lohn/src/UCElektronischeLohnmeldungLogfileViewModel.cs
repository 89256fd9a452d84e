/*
 * Loads the transmitter call log when the view is loaded and lets the user open one entry in a
 * modal detail window. OnLoaded first reads the job heads of the current calendar year into a
 * dictionary keyed by job ID. It then turns each detail row of that year into a display row that
 * also carries its head's job key and declare ID. The selection decides whether LogDetailCommand
 * can run. LogDetailExecute dims the main module through a messenger message while the dialog is
 * open and restores full opacity afterwards, and AOCleanup drops the list and the messenger
 * registrations.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    /// <summary>
    /// ELM log screen (module window LOElektronischeLohnmeldungLogfile): every transmitter call stored
    /// in AMAMOLOTransmitterJobDetail for the current calendar year, newest first; LogDetailCommand
    /// opens the selected call's request and response in WIEektronischeLohnmeldungLogDetailView, as
    /// the declaration screen does for its newest entry.
    /// </summary>
    public class UCElektronischeLohnmeldungLogfileViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Starts as an empty collection so the binding has a list before OnLoaded runs; AOCleanup
        /// sets it to null.
        /// </summary>
        private ObservableCollection<AOTransStrukELMLogDetail> _listLogDetail = new ObservableCollection<AOTransStrukELMLogDetail>();
        private AOTransStrukELMLogDetail _selectedLogDetail;

        public UCElektronischeLohnmeldungLogfileViewModel()
        {
            LoadedCommand = new RelayCommand(OnLoaded);
            // The can-execute check reads SelectedLogDetail, so it only updates when the
            // SelectedLogDetail setter calls NotifyCanExecuteChanged.
            LogDetailCommand = new RelayCommand(LogDetailExecute, () => SelectedLogDetail != null);
        }

        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand LogDetailCommand { get; private set; }

        public ObservableCollection<AOTransStrukELMLogDetail> ListLogDetail
        {
            get { return _listLogDetail; }
            set { SetProperty(ref _listLogDetail, value); }
        }

        public AOTransStrukELMLogDetail SelectedLogDetail
        {
            get { return _selectedLogDetail; }
            set
            {
                // SetProperty returns true only for a different value, so reselecting the same row
                // does not requery the command.
                if (SetProperty(ref _selectedLogDetail, value))
                {
                    LogDetailCommand.NotifyCanExecuteChanged();
                }
            }
        }

        public void OnLoaded()
        {
            try
            {
                using AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
                AOMandantLohnContextCore.CheckDbConnectionOpen(lContext);

                // Heads are keyed by job ID. ToDictionary throws on a duplicate ID, which the
                // catch below logs, and the list then keeps its previous contents. A detail whose
                // job has no head from this year gets empty JobKey and DeclareID.
                var lKoepfe = AMADBLOTransmitterJobKopf.SelectAll(lContext, AALGlobal.GLLOKalenderJahr).ToDictionary(k => k.AMATKJobID);
                // The whole collection is replaced rather than refilled, so the setter raises
                // PropertyChanged once for the new list. The function number is cast to the enum
                // and printed by name; a number without an enum member prints as digits.
                ListLogDetail = new ObservableCollection<AOTransStrukELMLogDetail>(AMADBLOTransmitterJobDetail.SelectAll(lContext)
                    .Where(d => d.AMAKJJahr == AALGlobal.GLLOKalenderJahr)
                    .OrderByDescending(d => d.AMATDJobStart)
                    .Select(d => new AOTransStrukELMLogDetail
                    {
                        Jahr = d.AMAKJJahr,
                        JobID = d.AMATKJobID,
                        JobDetailID = d.AMATDJobDetailID,
                        JobStartDatum = d.AMATDJobStart,
                        JobEndeDatum = d.AMATDJobEnde,
                        AufgerufeneFunktion = ((AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp)d.AMATDBrirelioFunktion).ToString(),
                        RequestID = d.AMATDRequestID,
                        ResponseID = d.AMATDResponseID,
                        JobKey = lKoepfe.TryGetValue(d.AMATKJobID, out AMAMOLOTransmitterJobKopf k1) ? k1.AMAMTKJobKey : string.Empty,
                        DeclareID = lKoepfe.TryGetValue(d.AMATKJobID, out AMAMOLOTransmitterJobKopf k2) ? k2.AMAMTKDeclareID : string.Empty,
                        Request = d.AMATDRequest,
                        Response = d.AMATDResponse,
                        TransmitterJobDetail = d,
                    }));
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception. After a failure the screen keeps
                // the list it had before.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        private void LogDetailExecute()
        {
            // The main module is dimmed to the current global opacity before the modal window
            // opens.
            WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            try
            {
                WIEektronischeLohnmeldungLogDetailView lView = new WIEektronischeLohnmeldungLogDetailView();
                // If the view did not create its own view model, one is created and attached here,
                // so lVM is set in either case.
                if (lView.DataContext is not WIEektronischeLohnmeldungLogDetailViewModel lVM)
                {
                    lVM = new WIEektronischeLohnmeldungLogDetailViewModel();
                    lView.DataContext = lVM;
                }
                // The entry is handed over before ShowDialog, so the detail view model has it when
                // the window loads.
                lVM.StartLogDetail = SelectedLogDetail;
                lView.Owner = Application.Current.MainWindow;
                lView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                lVM.StartOwnerWindow = lView;
                // ShowDialog blocks until the window is closed, and only then does the finally
                // block run.
                lView.ShowDialog();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // Full opacity is restored in finally, so the module is not left dimmed when
                // opening the dialog throws.
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        public void AOCleanup()
        {
            ListLogDetail = null;
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
