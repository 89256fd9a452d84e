using GalneLor.Model;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;


namespace GalneLor.Global
{


    #region ClassAOTransStrukELMJobKopf

    /// <summary>
    /// Header of one electronic reporting job, holding identifying data, status text, message flags
    /// and display flags. Only the properties with a backing field and a name constant raise
    /// PropertyChanged.
    /// </summary>
    public class AOTransStrukELMJobKopf : ObservableRecipient
    {

        #region Variablen
        /// <summary>
        /// JobID through Verfahren are plain auto-properties without notification, so a view bound
        /// to them is not refreshed when they change after binding.
        /// </summary>
        public int JobID { get; set; }
        public DateTime? JobDatum { get; set; }
        public int Kalenderjahr { get; set; }
        public int? PeriodeID { get; set; }
        public string Monat { get; set; }

        public string Meldungsart { get; set; }

        public string InterneBezeichnung { get; set; }
        public string Verfahren { get; set; }

        /// <summary>
        /// Each name constant must match its property name exactly. If a property is renamed and
        /// its constant is left stale, bindings stop receiving updates.
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        private bool _nurAnzeigenInvers = false;
        public const string ShowGetStatusButtonPropertyName = "ShowGetStatusButton";

        private bool _showGetStatusButton = false;
        public const string JobFinishedPropertyName = "JobFinished";

        private bool _jobFinished = false;
        public const string ValPlauPruefungOKPropertyName = "ValPlauPruefungOK";

        private bool _valPlauPruefungOK = false;

        #region =========== Settings ==========

        /// <summary>
        /// Sets and gets the NurAnzeigenInvers property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }

            set
            {
                // Returning on an equal value skips the event, so bound views are not re-evaluated
                // for a no-op assignment.
                if (_nurAnzeigenInvers == value)
                {
                    return;
                }

                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }

        }
        /// <summary>
        /// Sets and gets the ShowGetStatusButton property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool ShowGetStatusButton
        {
            get { return _showGetStatusButton; }

            set
            {
                if (_showGetStatusButton == value)
                {
                    return;
                }

                _showGetStatusButton = value;
                OnPropertyChanged(ShowGetStatusButtonPropertyName);
            }

        }

        /// <summary>
        /// Sets and gets the JobFinished property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool JobFinished
        {
            get { return _jobFinished; }

            set
            {
                if (_jobFinished == value)
                {
                    return;
                }

                _jobFinished = value;
                OnPropertyChanged(JobFinishedPropertyName);
            }

        }

        /// <summary>
        /// Sets and gets the ValPlauPruefungOK property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool ValPlauPruefungOK
        {
            get { return _valPlauPruefungOK; }

            set
            {
                if (_valPlauPruefungOK == value)
                {
                    return;
                }

                _valPlauPruefungOK = value;
                OnPropertyChanged(ValPlauPruefungOKPropertyName);
            }

        }

        private string _statusmeldung = string.Empty;
        /// <summary>
        /// Sets and gets the Statusmeldung property.
        /// Changes to that property's value raise the PropertyChanged event.
        /// </summary>
        public const string StatusmeldungPropertyName = "Statusmeldung";
        public string Statusmeldung
        {
            get { return _statusmeldung; }

            set
            {
                // String == compares content, so assigning an equal text from another instance
                // raises nothing. Switching between null and string.Empty does raise the event.
                if (_statusmeldung == value)
                {
                    return;
                }

                _statusmeldung = value;
                OnPropertyChanged(StatusmeldungPropertyName);
            }

        }

        /// <summary>
        /// Sets and gets the JobMeldungenFehlerVorhanden property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public const string JobMeldungenFehlerVorhandenPropertyName = "JobMeldungenFehlerVorhanden";
        private bool _jobMeldungenFehlerVorhanden = false;
        public bool JobMeldungenFehlerVorhanden
        {
            get { return _jobMeldungenFehlerVorhanden; }

            set
            {
                if (_jobMeldungenFehlerVorhanden == value)
                {
                    return;
                }

                _jobMeldungenFehlerVorhanden = value;
                OnPropertyChanged(JobMeldungenFehlerVorhandenPropertyName);
            }

        }

        /// <summary>
        /// Sets and gets the JobMeldungenWarnungVorhanden property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public const string JobMeldungenWarnungVorhandenPropertyName = "JobMeldungenWarnungVorhanden";

        private bool _jobMeldungenWarnungVorhanden = false;

        public bool JobMeldungenWarnungVorhanden
        {
            get { return _jobMeldungenWarnungVorhanden; }

            set
            {
                if (_jobMeldungenWarnungVorhanden == value)
                {
                    return;
                }

                _jobMeldungenWarnungVorhanden = value;
                OnPropertyChanged(JobMeldungenWarnungVorhandenPropertyName);
            }

        }

        /// <summary>
        /// Sets and gets the JobMeldungenInfoVorhanden property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public const string JobMeldungenInfoVorhandenPropertyName = "JobMeldungenInfoVorhanden";
        private bool _jobMeldungenInfoVorhanden = false;
        public bool JobMeldungenInfoVorhanden
        {
            get { return _jobMeldungenInfoVorhanden; }

            set
            {
                if (_jobMeldungenInfoVorhanden == value)
                {
                    return;
                }

                _jobMeldungenInfoVorhanden = value;
                OnPropertyChanged(JobMeldungenInfoVorhandenPropertyName);
            }

        }

        /// <summary>
        /// Sets and gets the ListInstitution property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public const string ListInstitutionPropertyName = "ListInstitution";

        private ObservableCollection<AOTransStrukELMJobInstitution> _listInstitution;

        public ObservableCollection<AOTransStrukELMJobInstitution> ListInstitution
        {
            get { return _listInstitution; }

            set
            {
                // This compares references: assigning a different collection with the same items
                // still notifies. Adding or removing items is reported only by the collection's
                // own CollectionChanged, not by this property.
                if (_listInstitution == value)
                {
                    return;
                }

                _listInstitution = value;
                OnPropertyChanged(ListInstitutionPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the ShowResultatAnzeigeButton property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public const string ShowResultatAnzeigeButtonPropertyName = "ShowResultatAnzeigeButton";

        private bool _showResultatAnzeigeButton = false;

        public bool ShowResultatAnzeigeButton
        {
            get { return _showResultatAnzeigeButton; }

            set
            {
                if (_showResultatAnzeigeButton == value)
                {
                    return;
                }

                _showResultatAnzeigeButton = value;
                OnPropertyChanged(ShowResultatAnzeigeButtonPropertyName);
            }

        }

        public string JobKey { get; set; }

        public string DeclareID { get; set; }

        public string Ersatzmeldung { get; set; }
        public bool Testmeldung { get; set; }

        public AMAMOLOTransmitterJobKopf? TransmitterJobKopf { get; set; }

        public new event PropertyChangedEventHandler PropertyChanged
        {
            add { base.PropertyChanged += value; }
            remove { base.PropertyChanged -= value; }
        }

        #endregion

        #endregion

        #region  Constructors

        /// <summary>
        /// The backing fields already hold these defaults, so every guarded setter here returns
        /// early and constructing an instance raises no PropertyChanged.
        /// </summary>
        public AOTransStrukELMJobKopf()
        {
            JobID = 0;
            JobDatum = null;
            Kalenderjahr = 0;
            PeriodeID = null;
            // Text properties start as string.Empty rather than null, so they can be read without
            // null checks until something assigns null.
            Monat = string.Empty;
            Meldungsart = string.Empty;
            InterneBezeichnung = string.Empty;
            Verfahren = string.Empty;


            ValPlauPruefungOK = false;

            NurAnzeigenInvers = false;
            ShowGetStatusButton = false;
            JobFinished = false;
            JobKey = string.Empty;
            DeclareID = string.Empty;
            Statusmeldung = string.Empty;
            Ersatzmeldung = string.Empty;
            Testmeldung = false;
            JobMeldungenFehlerVorhanden = false;
            JobMeldungenWarnungVorhanden = false;
            JobMeldungenInfoVorhanden = false;
            TransmitterJobKopf = null;
            // ListInstitution stays null until assigned, so callers must create the collection
            // before adding institutions or iterating it.
            ListInstitution = null;

        }

        #endregion


    }

    #endregion


}
