/*
 * Holds one institution of an ELM reporting job for the screens, pairing the stored transmitter
 * row and its insurance with release, status and error data, plus the button flags and texts the
 * view binds to. The members up to ResponseOrFaultCode are plain auto-properties that raise no
 * change notification. The display members after them go through SetProperty of
 * ObservableRecipient. The nested enum gives the 4.0 GetResult state names the numbers of the
 * transmitter processing-status enum, so casting between the two keeps the value.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GalneLor.Model;
using System;

namespace GalneLor.Global
{
    /// <summary>
    /// One institution (insurer, tax office ...) of an electronic reporting job as the ELM screens
    /// show it: the stored row, its release data and the display flags and texts of its buttons.
    /// The display members raise PropertyChanged.
    /// </summary>
    public class AOTransStrukELMJobInstitution : ObservableRecipient
    {
        /// <summary>
        /// These plain properties raise no PropertyChanged, so a change made after the view has
        /// bound does not reach the view through the binding.
        /// </summary>
        public int JobID { get; set; }
        public int JobInstitutionID { get; set; }
        /// <summary>
        /// The stored row and its insurance are held by reference, and no code here copies their
        /// fields into the display members; whoever fills this object must set those members
        /// itself.
        /// </summary>
        public AMAMOLOTransmitterJobInstitution TransmitterJobInstitution { get; set; }
        public AMAMOLOVersicherung Versicherung { get; set; }
        public string InstitutionName { get; set; }
        public string FreigabeURL { get; set; }
        public string FreigabeKey { get; set; }
        public string FreigabePasswort { get; set; }
        public DateTime? FreigabeBisDatum { get; set; }
        public bool InstitutionMitFreigabe { get; set; }
        public DateTime? LetzteStatusAbfragesDatum { get; set; }
        public string GetStatusVerarbeitungsStatus { get; set; }
        public string Fehlermeldung { get; set; }
        public string FehlermeldungDetail { get; set; }
        public string ResponseOrFaultCode { get; set; }

        /// <summary>
        /// SetProperty compares the new value with the backing field by default equality and raises
        /// PropertyChanged only when they differ, so assigning the same text twice sends one
        /// notification at most.
        /// </summary>
        private string _statusmeldung;
        public string Statusmeldung { get => _statusmeldung; set => SetProperty(ref _statusmeldung, value); }
        /// <summary>
        /// The three message flags are separate fields, so a job can show errors, warnings and
        /// infos at the same time.
        /// </summary>
        private bool _jobMeldungenFehlerVorhanden;
        public bool JobMeldungenFehlerVorhanden { get => _jobMeldungenFehlerVorhanden; set => SetProperty(ref _jobMeldungenFehlerVorhanden, value); }
        private bool _jobMeldungenWarnungVorhanden;
        public bool JobMeldungenWarnungVorhanden { get => _jobMeldungenWarnungVorhanden; set => SetProperty(ref _jobMeldungenWarnungVorhanden, value); }
        private bool _jobMeldungenInfoVorhanden;
        public bool JobMeldungenInfoVorhanden { get => _jobMeldungenInfoVorhanden; set => SetProperty(ref _jobMeldungenInfoVorhanden, value); }
        /// <summary>
        /// Every Show flag starts false, so each button stays hidden until code sets its own flag;
        /// a change notifies only that one property.
        /// </summary>
        private bool _showFreigebenButton;
        public bool ShowFreigebenButton { get => _showFreigebenButton; set => SetProperty(ref _showFreigebenButton, value); }
        private bool _showResultatsabfrageButton;
        public bool ShowResultatsabfrageButton { get => _showResultatsabfrageButton; set => SetProperty(ref _showResultatsabfrageButton, value); }
        private bool _showResultatsabfrageVerzichtenButton;
        public bool ShowResultatsabfrageVerzichtenButton { get => _showResultatsabfrageVerzichtenButton; set => SetProperty(ref _showResultatsabfrageVerzichtenButton, value); }
        private bool _showResultatAnzeigeButton;
        public bool ShowResultatAnzeigeButton { get => _showResultatAnzeigeButton; set => SetProperty(ref _showResultatAnzeigeButton, value); }
        private bool _showWeiterverarbeitungButton;
        public bool ShowWeiterverarbeitungButton { get => _showWeiterverarbeitungButton; set => SetProperty(ref _showWeiterverarbeitungButton, value); }
        private bool _showDruckAuswertungButton;
        public bool ShowDruckAuswertungButton { get => _showDruckAuswertungButton; set => SetProperty(ref _showDruckAuswertungButton, value); }
        private bool _showDruckResultatButton;
        public bool ShowDruckResultatButton { get => _showDruckResultatButton; set => SetProperty(ref _showDruckResultatButton, value); }
        /// <summary>
        /// The button texts start as null, not as an empty string, until they are assigned.
        /// </summary>
        private string _resultatsabfrageButtonText;
        public string ResultatsabfrageButtonText { get => _resultatsabfrageButtonText; set => SetProperty(ref _resultatsabfrageButtonText, value); }
        private string _weiterverarbeitungButtonText;
        public string WeiterverarbeitungButtonText { get => _weiterverarbeitungButtonText; set => SetProperty(ref _weiterverarbeitungButtonText, value); }
        private string _druckAuswertungButtonText;
        public string DruckAuswertungButtonText { get => _druckAuswertungButtonText; set => SetProperty(ref _druckAuswertungButtonText, value); }
        private string _druckResultatButtonText;
        public string DruckResultatButtonText { get => _druckResultatButtonText; set => SetProperty(ref _druckResultatButtonText, value); }
        /// <summary>
        /// Stored and notified like the other display flags; no code in this class reads it.
        /// </summary>
        private bool _nurAnzeigenInvers;
        public bool NurAnzeigenInvers { get => _nurAnzeigenInvers; set => SetProperty(ref _nurAnzeigenInvers, value); }

        /// <summary>
        /// The names the 4.0 result query uses for the GetResult state (AMATIGetResultVerarbeitungsStatus);
        /// each stands for the number of its AMAMOEnumTrasmitterVerarbeitungsStatus value.
        /// </summary>
        public enum InstitutionGetResultVerarbeitungsStatus
        {
            /// <summary>Not queried yet.</summary>
            AMA_EMI_ELMInstitutionGetResultVerarbeitungsStatus_NichtVerarbeitet = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt,
            /// <summary>Processed (also after a fault once the data were already processed there).</summary>
            AMA_EMI_ELMInstitutionGetResultVerarbeitungsStatus_Verarbeitet = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Success,
            /// <summary>The query failed.</summary>
            AMA_EMI_ELMInstitutionGetResultVerarbeitungsStatus_Fehlgeschlagen = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.PROZESS_FEHLGESCHLAGEN,
        }
    }
}
