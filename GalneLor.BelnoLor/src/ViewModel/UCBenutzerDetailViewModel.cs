using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using DevExpress.Xpf.WindowsUI;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.Generic;
using static GalneLor.Resources.Resources.AOResource;
using System.Collections.ObjectModel;
using System;
using System.ComponentModel;
using System.Windows;
using static GalneLor.Utilities.AOUValidate;
using static GalneLor.Model.AAPMOSicherheitsGrBerechtigungsObj;

namespace GalneLor.BelnoLor.ViewModel
{
    /// <summary>
    /// View model of the user detail form. Validation runs through the IDataErrorInfo indexer, and
    /// saving is allowed only when every tracked field is valid and the form is not display-only.
    /// </summary>
    public class UCBenutzerDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Maps a property name to the result of its last validation. AllPropertiesValid is true
        /// only if every entry is true. The indexer writes an entry for any name it is asked about,
        /// but names outside the seven set in InitValidateDictonary always get null from
        /// ValidationBenutzerDetail and so can never block saving.
        /// </summary>
        private Dictionary<string, bool> ValidProperties;
        private bool NeuModus;
        /// <summary>
        /// Snapshot of the loaded values, filled by SetDatenBenutzerDetail and read by
        /// ObjektGeaendert.
        /// </summary>
        private AAPMOBenutzer OldBenutzer = new AAPMOBenutzer();

        public UCBenutzerDetailViewModel()
        {
            //MVVM Message Registrieren
            WeakReferenceMessenger.Default.Register<SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage>(this, (r, m) =>
            {
                SetDatenBenutzerDetail(m.Benutzer);
            });

            //Commands
            LoadedCommand = new RelayCommand(OnLoaded);
            MouseDownKennwortImageCommand = new RelayCommand(MouseDownKennwortExecute);
            MouseUpKennwortImageCommand = new RelayCommand(MouseUpKennwortExecute);
            MouseDownKennwortBestaetigenImageCommand = new RelayCommand(MouseDownKennwortBestaetigenExecute);
            MouseUpKennwortBestaetigenImageCommand = new RelayCommand(MouseUpKennwortBestaetigenExecute);
            AbbruchCommand = new RelayCommand(AbbruchExecute, AbbruchCanExecute);
            SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);

            //Validierung init
            ValidProperties = new Dictionary<string, bool>();
            // The dictionary must exist before this call fills it.
            InitValidateDictonary();
        }

        /// <summary>
        /// Load Command dieser View
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// MouseDown Kennwort Image Command
        /// </summary>
        public RelayCommand MouseDownKennwortImageCommand { get; private set; }

        /// <summary>
        /// MouseUp Kennwort Image Command
        /// </summary>
        public RelayCommand MouseUpKennwortImageCommand { get; private set; }

        /// <summary>
        /// MouseDown Kennwort Bestaetigen Image Command
        /// </summary>
        public RelayCommand MouseDownKennwortBestaetigenImageCommand { get; private set; }

        /// <summary>
        /// MouseUp Kennwort Bestaetigen Image Command
        /// </summary>
        public RelayCommand MouseUpKennwortBestaetigenImageCommand { get; private set; }

        /// <summary>
        /// Abbrechen Command
        /// </summary>
        public RelayCommand AbbruchCommand { get; private set; }

        /// <summary>
        /// Speichern Command
        /// </summary>
        public RelayCommand SpeichernCommand { get; private set; }

        /// <summary>
        /// HIErsteller
        /// </summary>
        public string HIErsteller { get; set; }

        /// <summary>
        /// HIErstellDatum
        /// </summary>
        public DateTime? HIErstellDatum { get; set; }

        /// <summary>
        /// HIAenderer
        /// </summary>
        public string HIAenderer { get; set; }

        /// <summary>
        /// HIAenderungsDatum
        /// </summary>
        public DateTime? HIAenderungsDatum { get; set; }
            
        /// <summary>
        /// The <see cref="KennwortMaxAnzahlZeichen" /> property's name.
        /// </summary>
        public const string KennwortMaxAnzahlZeichenPropertyName = "KennwortMaxAnzahlZeichen";

        private int _kennwortMaxAnzahlZeichen = 12;

        /// <summary>
        /// Sets and gets the KennwortMaxAnzahlZeichen property.
        /// </summary>
        public int KennwortMaxAnzahlZeichen
        {
            get
            {
                return _kennwortMaxAnzahlZeichen;
            }

            set
            {
                if (_kennwortMaxAnzahlZeichen == value)
                {
                    return;
                }

                _kennwortMaxAnzahlZeichen = value;
                OnPropertyChanged(KennwortMaxAnzahlZeichenPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="BenutzerID" /> property's name.
        /// </summary>
        public const string BenutzerIDPropertyName = "BenutzerID";

        private int _benutzerID;

        /// <summary>
        /// Sets and gets the BenutzerID property.
        /// </summary>
        public int BenutzerID
        {
            get
            {
                return _benutzerID;
            }

            set
            {
                if (_benutzerID == value)
                {
                    return;
                }

                _benutzerID = value;
                OnPropertyChanged(BenutzerIDPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="AnmeldeName" /> property's name.
        /// </summary>
        public const string AnmeldeNamePropertyName = "AnmeldeName";

        private string _anmeldeName = "";

        /// <summary>
        /// Sets and gets the AnmeldeName property.
        /// </summary>
        public string AnmeldeName
        {
            get
            {
                return _anmeldeName;
            }

            set
            {
                if (_anmeldeName == value)
                {
                    return;
                }

                _anmeldeName = value;
                OnPropertyChanged(AnmeldeNamePropertyName);
            }
        }

        /// <summary>
        /// The <see cref="Name" /> property's name.
        /// </summary>
        public const string NamePropertyName = "Name";

        private string _name = "";

        /// <summary>
        /// Sets and gets the Name property.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (_name == value)
                {
                    return;
                }

                _name = value;
                OnPropertyChanged(NamePropertyName);
            }
        }

        /// <summary>
        /// The <see cref="Vorname" /> property's name.
        /// </summary>
        public const string VornamePropertyName = "Vorname";

        private string _vorname = "";

        /// <summary>
        /// Sets and gets the Vorname property.
        /// </summary>
        public string Vorname
        {
            get
            {
                return _vorname;
            }

            set
            {
                if (_vorname == value)
                {
                    return;
                }

                _vorname = value;
                OnPropertyChanged(VornamePropertyName);
            }
        }

        /// <summary>
        /// The <see cref="EMail" /> property's name.
        /// </summary>
        public const string EMailPropertyName = "EMail";

        private string _eMail = "";

        /// <summary>
        /// Sets and gets the EMail property.
        /// </summary>
        public string EMail
        {
            get
            {
                return _eMail;
            }

            set
            {
                if (_eMail == value)
                {
                    return;
                }

                _eMail = value;
                OnPropertyChanged(EMailPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="Abteilung" /> property's name.
        /// </summary>
        public const string AbteilungPropertyName = "Abteilung";

        private string _abteilung = "";

        /// <summary>
        /// Sets and gets the Abteilung property.
        /// </summary>
        public string Abteilung
        {
            get
            {
                return _abteilung;
            }

            set
            {
                if (_abteilung == value)
                {
                    return;
                }

                _abteilung = value;
                OnPropertyChanged(AbteilungPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="Status" /> property's name.
        /// </summary>
        public const string StatusPropertyName = "Status";

        private bool _status;

        /// <summary>
        /// Sets and gets the Status property.
        /// </summary>
        public bool Status
        {
            get
            {
                return _status;
            }

            set
            {
                if (_status == value)
                {
                    return;
                }

                _status = value;
                OnPropertyChanged(StatusPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="BenutzerTyp" /> property's name.
        /// </summary>
        public const string BenutzerTypPropertyName = "BenutzerTyp";

        private int _benutzerTyp;

        /// <summary>
        /// Sets and gets the BenutzerTyp property.
        /// </summary>
        public int BenutzerTyp
        {
            get
            {
                return _benutzerTyp;
            }

            set
            {
                if (_benutzerTyp == value)
                {
                    return;
                }

                _benutzerTyp = value;
                OnPropertyChanged(BenutzerTypPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="KennwortToolTipText" /> property's name.
        /// </summary>
        public const string KennwortToolTipTextPropertyName = "KennwortToolTipText";

        private string _kennwortToolTipText = AOResource.TXT_Passwort_Anzeigen;

        /// <summary>
        /// Sets and gets the KennwortToolTipText property.
        /// </summary>
        public string KennwortToolTipText
        {
            get
            {
                return _kennwortToolTipText;
            }

            set
            {
                if (_kennwortToolTipText == value)
                {
                    return;
                }

                _kennwortToolTipText = value;
                OnPropertyChanged(KennwortToolTipTextPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="LabelKennwort" /> property's name.
        /// </summary>
        public const string LabelKennwortPropertyName = "LabelKennwort";

        private string _labelKennwort = AOResource.TXT_Passwort;

        /// <summary>
        /// Sets and gets the LabelKennwort property.
        /// </summary>
        public string LabelKennwort
        {
            get
            {
                return _labelKennwort;
            }

            set
            {
                if (_labelKennwort == value)
                {
                    return;
                }

                _labelKennwort = value;
                OnPropertyChanged(LabelKennwortPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="Kennwort" /> property's name.
        /// </summary>
        public const string KennwortPropertyName = "Kennwort";

        private string _kennwort = "";

        /// <summary>
        /// Sets and gets the Kennwort property.
        /// </summary>
        public string Kennwort
        {
            get
            {
                return _kennwort;
            }

            set
            {
                if (_kennwort == value)
                {
                    return;
                }

                _kennwort = value;
                OnPropertyChanged(KennwortPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="VisibilityKennwortLabel" /> property's name.
        /// </summary>
        public const string VisibilityKennwortLabelPropertyName = "VisibilityKennwortLabel";

        private bool _visibilityKennwortLabel = true;

        /// <summary>
        /// Sets and gets the VisibilityKennwortLabel property.
        /// </summary>
        public bool VisibilityKennwortLabel
        {
            get
            {
                return _visibilityKennwortLabel;
            }

            set
            {
                if (_visibilityKennwortLabel == value)
                {
                    return;
                }

                _visibilityKennwortLabel = value;
                OnPropertyChanged(VisibilityKennwortLabelPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="VisibilityKennwort" /> property's name.
        /// </summary>
        public const string VisiblityKennwortPropertyName = "VisibilityKennwort";

        private bool _visibilityKennwort = true;

        /// <summary>
        /// Sets and gets the VisibilityKennwort property.
        /// </summary>
        public bool VisibilityKennwort
        {
            get
            {
                return _visibilityKennwort;
            }

            set
            {
                if (_visibilityKennwort == value)
                {
                    return;
                }

                _visibilityKennwort = value;
                OnPropertyChanged(VisiblityKennwortPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="VisibilityKennwortText" /> property's name.
        /// </summary>
        public const string VisibilityKennwortTextPropertyName = "VisibilityKennwortText";

        private bool _visibilityKennwortText;

        /// <summary>
        /// Sets and gets the VisibilityKennwortText property.
        /// </summary>
        public bool VisibilityKennwortText
        {
            get
            {
                return _visibilityKennwortText;
            }

            set
            {
                if (_visibilityKennwortText == value)
                {
                    return;
                }

                _visibilityKennwortText = value;
                OnPropertyChanged(VisibilityKennwortTextPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="VisibilityKennwortImage" /> property's name.
        /// </summary>
        public const string VisibilityKennwortImagePropertyName = "VisibilityKennwortImage";

        private bool _VisibilityKennwortImage;

        /// <summary>
        /// Sets and gets the VisibilityKennwortImage property.
        /// </summary>
        public bool VisibilityKennwortImage
        {
            get
            {
                return _VisibilityKennwortImage;
            }

            set
            {
                if (_VisibilityKennwortImage == value)
                {
                    return;
                }

                _VisibilityKennwortImage = value;
                OnPropertyChanged(VisibilityKennwortImagePropertyName);
            }
        }

        /// <summary>
        /// The <see cref="LabelKennwortBestaetigen" /> property's name.
        /// </summary>
        public const string LabelKennwortBestaetigenPropertyName = "LabelKennwortBestaetigen";

        private string _labelKennwortBestaetigen = AOResource.TXT_ErneutNeuesKennwort;

        /// <summary>
        /// Sets and gets the LabelKennwortBestaetigen property.
        /// </summary>
        public string LabelKennwortBestaetigen
        {
            get
            {
                return _labelKennwortBestaetigen;
            }

            set
            {
                if (_labelKennwortBestaetigen == value)
                {
                    return;
                }

                _labelKennwortBestaetigen = value;
                OnPropertyChanged(LabelKennwortBestaetigenPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="KennwortBestaetigen" /> property's name.
        /// </summary>
        public const string KennwortBestaetigenPropertyName = "KennwortBestaetigen";

        private string _kennwortBestaetigen = "";

        /// <summary>
        /// Sets and gets the KennwortBestaetigen property.
        /// </summary>
        public string KennwortBestaetigen
        {
            get
            {
                return _kennwortBestaetigen;
            }

            set
            {
                if (_kennwortBestaetigen == value)
                {
                    return;
                }

                _kennwortBestaetigen = value;
                OnPropertyChanged(KennwortBestaetigenPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="VisibilityKennwortBestaetigenLabel" /> property's name.
        /// </summary>
        public const string VisibilityKennwortBestaetigenLabelPropertyName = "VisibilityKennwortBestaetigenLabel";

        private bool _visibilityKennwortBestaetigenLabel = true;

        /// <summary>
        /// Sets and gets the VisibilityKennwortBestaetigenLabel property.
        /// </summary>
        public bool VisibilityKennwortBestaetigenLabel
        {
            get
            {
                return _visibilityKennwortBestaetigenLabel;
            }

            set
            {
                if (_visibilityKennwortBestaetigenLabel == value)
                {
                    return;
                }

                _visibilityKennwortBestaetigenLabel = value;
                OnPropertyChanged(VisibilityKennwortBestaetigenLabelPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="VisibilityKennwortBestaetigen" /> property's name.
        /// </summary>
        public const string VisibilityKennwortBestaetigenPropertyName = "VisibilityKennwortBestaetigen";

        private bool _visibilityKennwortBestaetigen = true;

        /// <summary>
        /// Sets and gets the VisibilityKennwortBestaetigen property.
        /// </summary>
        public bool VisibilityKennwortBestaetigen
        {
            get
            {
                return _visibilityKennwortBestaetigen;
            }

            set
            {
                if (_visibilityKennwortBestaetigen == value)
                {
                    return;
                }

                _visibilityKennwortBestaetigen = value;
                OnPropertyChanged(VisibilityKennwortBestaetigenPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="VisibilityKennwortBestaetigenText" /> property's name.
        /// </summary>
        public const string VisibilityKennwortBestaetigenTextPropertyName = "VisibilityKennwortBestaetigenText";

        private bool _visibilityKennwortBestaetigenText;

        /// <summary>
        /// Sets and gets the VisibilityKennwortBestaetigenText property.
        /// </summary>
        public bool VisibilityKennwortBestaetigenText
        {
            get
            {
                return _visibilityKennwortBestaetigenText;
            }

            set
            {
                if (_visibilityKennwortBestaetigenText == value)
                {
                    return;
                }

                _visibilityKennwortBestaetigenText = value;
                OnPropertyChanged(VisibilityKennwortBestaetigenTextPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="VisibilityKennwortBestaetigenImage" /> property's name.
        /// </summary>
        public const string VisibilityKennwortBestaetigenImagePropertyName = "VisibilityKennwortBestaetigenImage";

        private bool _visibilityKennwortBestaetigenImage;

        /// <summary>
        /// Sets and gets the VisibilityKennwortBestaetigenImage property.
        /// </summary>
        public bool VisibilityKennwortBestaetigenImage
        {
            get
            {
                return _visibilityKennwortBestaetigenImage;
            }

            set
            {
                if (_visibilityKennwortBestaetigenImage == value)
                {
                    return;
                }

                _visibilityKennwortBestaetigenImage = value;
                OnPropertyChanged(VisibilityKennwortBestaetigenImagePropertyName);
            }
        }

        /// <summary>
        /// The <see cref="SicherheitsGruppeID" /> property's name.
        /// </summary>
        public const string SicherheitsGruppePropertyName = "SicherheitsGruppeID";

        private int? _sicherheitsGruppeID = default(int?);

        /// <summary>
        /// Sets and gets the SicherheitsGruppeID property.
        /// </summary>
        public int? SicherheitsGruppeID
        {
            get
            {
                return _sicherheitsGruppeID;
            }

            set
            {
                if (_sicherheitsGruppeID == value)
                {
                    return;
                }

                _sicherheitsGruppeID = value;
                OnPropertyChanged(SicherheitsGruppePropertyName);
            }
        }

        /// <summary>
        /// The <see cref="Titel" /> property's name.
        /// </summary>
        public const string TitelPropertyName = "Titel";

        private string _titel = "";

        /// <summary>
        /// Sets and gets the Titel property.
        /// </summary>
        public string Titel
        {
            get
            {
                return _titel;
            }

            set
            {
                if (_titel == value)
                {
                    return;
                }

                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="AllPropertiesValid" /> property's name.
        /// </summary>
        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";

        private bool _allPropertiesValid = false;

        /// <summary>
        /// Sets and gets the AllPropertiesValid property.
        /// </summary>
        public bool AllPropertiesValid
        {
            get
            {
                return _allPropertiesValid;
            }

            set
            {
                if (_allPropertiesValid == value)
                {
                    return;
                }

                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="ListSicherheitsGruppe" /> property's name.
        /// </summary>
        public const string ListSicherheitsGruppePropertyName = "ListSicherheitsGruppe";

        private ObservableCollection<AAPMOSicherheitsGruppe> _listSicherheitsGruppe = new ObservableCollection<AAPMOSicherheitsGruppe>();

        /// <summary>
        /// Sets and gets the ListSicherheitsGruppe property.
        /// </summary>
        public ObservableCollection<AAPMOSicherheitsGruppe> ListSicherheitsGruppe
        {
            get
            {
                return _listSicherheitsGruppe;
            }

            set
            {
                if (_listSicherheitsGruppe == value)
                {
                    return;
                }

                _listSicherheitsGruppe = value;
                OnPropertyChanged(ListSicherheitsGruppePropertyName);
            }
        }

        /// <summary>
        /// The <see cref="NurAnzeigen" /> property' name.
        /// </summary>
        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        private bool _nurAnzeigen = false;

        /// <summary>
        /// Sets and gets the NurAnzeigen property.
        /// </summary>
        public bool NurAnzeigen
        {
            get
            {
                return _nurAnzeigen;
            }

            set
            {
                if (_nurAnzeigen == value)
                {
                    return;
                }

                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="NurAnzeigenInvers" /> property's name.
        /// </summary>
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

        private bool _nurAnzeigenInvers = false;

        /// <summary>
        /// Sets and gets the NurAnzeigenInvers property.
        /// </summary>
        public bool NurAnzeigenInvers
        {
            get
            {
                return _nurAnzeigenInvers;
            }

            set
            {
                if (_nurAnzeigenInvers == value)
                {
                    return;
                }

                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="FieldsEnabledAdminBenutzer" /> property's name.
        /// </summary>
        public const string FieldsEnabledAdminBenutzerPropertyName = "FieldsEnabledAdminBenutzer";

        private bool _fieldsEnabledAdminBenutzer = false;

        /// <summary>
        /// Sets and gets the FieldsEnabledAdminBenutzer property.
        /// </summary>
        public bool FieldsEnabledAdminBenutzer
        {
            get
            {
                return _fieldsEnabledAdminBenutzer;
            }

            set
            {
                if (_fieldsEnabledAdminBenutzer == value)
                {
                    return;
                }

                _fieldsEnabledAdminBenutzer = value;
                OnPropertyChanged(FieldsEnabledAdminBenutzerPropertyName);
            }
        }

        /// <summary>
        /// The <see cref="EnterKeyTraversal" /> property's name.
        /// </summary>
        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";

        /// <summary>
        /// The initializer reads the setting at construction. OnLoaded reads it again so later
        /// changes to the setting still apply.
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        /// <summary>
        /// Sets and gets the EnterKeyTraversal property.
        /// </summary>
        public bool EnterKeyTraversal
        {
            get
            {
                return _enterKeyTraversal;
            }

            set
            {
                if (_enterKeyTraversal == value)
                {
                    return;
                }

                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        /// <summary>
        /// Ausführung der initialen Load Kommandos für das UCBenutzerDetailViewModel
        /// </summary>
        private void OnLoaded()
        {
            // The global changed flag is set as soon as the form is shown. AbbruchExecute and a
            // successful save set it back to false.
            AALGlobal.GLDatenGeaendert = true;

            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

            AlleSicherheitsGruppenLesen();
            // SetNurAnzeigen has to run before SetTitel, because the title for an existing user
            // depends on NurAnzeigen.
            SetNurAnzeigen();
            SetTitel();
            SetFocus();
        }

        /// <summary>
        /// Kennwort Anzeigen
        /// </summary>
        private void MouseDownKennwortExecute()
        {
            // Only swap to the plain-text view when there is something to show. With an empty
            // password the masked box stays visible.
            if (!string.IsNullOrEmpty(Kennwort))
            {
                VisibilityKennwort = false;
                VisibilityKennwortText = true;
            }
        }

        /// <summary>
        /// Kennwort Anzeigen Beenden
        /// </summary>
        private void MouseUpKennwortExecute()
        {
            // Swap back to the masked box, under the same empty-text guard as MouseDown.
            if (!string.IsNullOrEmpty(Kennwort))
            {
                VisibilityKennwort = true;
                VisibilityKennwortText = false;
            }
        }

        /// <summary>
        /// KennwortBestaetigen Anzeigen 
        /// </summary>
        private void MouseDownKennwortBestaetigenExecute()
        {
            if (!string.IsNullOrEmpty(KennwortBestaetigen))
            {
                VisibilityKennwortBestaetigen = false;
                VisibilityKennwortBestaetigenText = true;
            }
        }

        /// <summary>
        /// KennwortBestaetigen Anzeigen Beenden
        /// </summary>
        private void MouseUpKennwortBestaetigenExecute()
        {
            if (!string.IsNullOrEmpty(KennwortBestaetigen))
            {
                VisibilityKennwortBestaetigen = true;
                VisibilityKennwortBestaetigenText = false;
            }
        }

        /// <summary>
        /// Ausführung des Kommandos zu Abbruch
        /// </summary>
        private void AbbruchExecute()
        {
            //* Usercontrol (Anderer Ansatz) in der UCABelnoLorViewModel 
            //* anzeigen
            UnLoadLockContentUCMainBenutzerViewModelMessage msg = WeakReferenceMessenger.Default.Send(new UnLoadLockContentUCMainBenutzerViewModelMessage("unShowBenutzerDetail"));
            //Damit es bei der erneuten Anzeige die Meldung nicht Kommt, muss das Flag gesetzt werden 
            AALGlobal.GLDatenGeaendert = false;
        }

        /// <summary>
        /// Abfrage, ob die Aktion Abbruch überhaupt ausgeführt werden kann
        /// </summary>
        /// <returns></returns>
        public bool AbbruchCanExecute()
        {
            // Cancelling is always allowed.
            return true;
        }

        /// <summary>
        /// Ausführung des Kommandos zu Save
        /// </summary>
        void SpeichernExecute()
        {
            //HasError Check
            OnPropertyChanged(AnmeldeNamePropertyName);
           
            //Prüfung aller Properties, ob gültige Werte vorliegen -> Prüfung
            if (AllPropertiesValid)
            {
                //MouseCursor to Wait
                AALGlobal.SetMouseCursorToWait();

                //Objekt aus den Properties erstellen
                AAPMOBenutzer benutzer = new AAPMOBenutzer();

                benutzer.AAPBEBenutzerID = BenutzerID;
                benutzer.AAPBEBenutzer = AnmeldeName;
                benutzer.AAPBEName = Name;
                benutzer.AAPBEVorname = Vorname;
                benutzer.AAPBEPasswort = Kennwort;
                benutzer.AAPBEEMail = EMail;
                benutzer.AAPBEAbteilung = Abteilung;
                benutzer.AAPBEStatus = Status;
                benutzer.AAPBEBenutzerTyp = BenutzerTyp;
                benutzer.AAPSGSicherheitsGrID = SicherheitsGruppeID;

                //Den Neu Modus bestimmen für die Refresh Benutzerliste
                NeuModus = false;
                // ID 0 marks a record not yet stored. NeuModus is fixed before the save and later
                // chooses between an Add and an Update message to the list.
                if (benutzer.AAPBEBenutzerID == 0)
                {
                    NeuModus = true;
                }

                // A failure in the database access or in the follow-up messages is shown in a
                // message box. The cursor and focus are restored in every case.
                try
                {
                    //Datenbank nutzen
                    using (var ctx = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(ctx);
                        // Prüfung, ob ein INSERT oder UPDATE durchgeführt werden soll
                        AAPDBBenutzer.InsertOderUpdate(ctx, benutzer);

                        //SaveChanges ausführen
                        ctx.SaveChanges();

                        //wenn eigenen Benutzer geändert wird
                        if (AALGlobal.GLAppKonfigurationDB.AAPAKBenutzerVerwaltungAktiv && benutzer.AAPBEBenutzerID == AALGlobal.GLAngemeldeterBenutzer.AAPBEBenutzerID)
                        {
                            // The cached signed-in user is reloaded only when user administration
                            // is active and the saved record is that user, so global state
                            // reflects the edit.
                            AALGlobal.GLAngemeldeterBenutzer = AAPDBBenutzer.SelectOne(ctx, benutzer);
                        }

                        //Window schließen und Hauptmaske aufbauen
                        AbbruchExecute();

                        //Sicherheitsgruppen holen
                        if (benutzer.AAPSGSicherheitsGrID != null)
                        {
                            // The group is loaded so the list message carries the full
                            // security-group object. The cast cannot throw because of the null
                            // check above.
                            AAPMOSicherheitsGruppe sichGrp = new AAPMOSicherheitsGruppe();
                            sichGrp.AAPSGSicherheitsGrID = (int)benutzer.AAPSGSicherheitsGrID;
                            benutzer.AAPMOSicherheitsGruppe = AAPDBSicherheitsGruppe.SelectOne(ctx, sichGrp);
                        }

                        //Liste aktualisieren
                        //Prüfung, ob es eine Änderung oder ein neuer Benutzer ist
                        if (!NeuModus)
                        {
                            //Änderung
                            SetOrAddInListUCBenutzerViewModelMessage msgUpdate = WeakReferenceMessenger.Default.Send(new SetOrAddInListUCBenutzerViewModelMessage(benutzer, MessageEnumListAction.Update, true));
                        }
                        else
                        {
                            //Neuer Eintrag
                            SetOrAddInListUCBenutzerViewModelMessage msgUpdate = WeakReferenceMessenger.Default.Send(new SetOrAddInListUCBenutzerViewModelMessage(benutzer, MessageEnumListAction.Add, false));
                        }

                        //Flag wieder zurücksetzen da ja Speicherung schon erfolgte
                        AALGlobal.GLDatenGeaendert = false;
                    }
                }
                catch (Microsoft.EntityFrameworkCore.DbUpdateException dbUpEx)
                {
                    // Raising the change for AnmeldeName makes the binding run the indexer again,
                    // so the uniqueness lookup marks the field and updates AllPropertiesValid. The
                    // start of SpeichernExecute does the same before AllPropertiesValid is read.
                    // Every DbUpdateException is reported here with the login-name text.
                    OnPropertyChanged(AnmeldeNamePropertyName);
                    WinUIMessageBox.Show(Application.Current.MainWindow
                        , AOResource.MSG_Box_BenutzerAnmeldename_EX_Text
                        , AOResource.MSG_Box_Datensatz_SpeicherFehler
                        , MessageBoxButton.OK
                        , MessageBoxImage.Error
                        );
                }

                catch (Exception ex)
                {
                    // The innermost exception's full text is shown.
                    WinUIMessageBox.Show(Application.Current.MainWindow
                        , ex.GetBaseException().ToString()
                        , AOResource.MSG_Box_Login_Fehler_Titel
                        , MessageBoxButton.OK
                        , MessageBoxImage.Error
                        );
                }

                finally
                {
                    //SetMouseCursor to null
                    AALGlobal.SetMouseCursorToNull();

                    //SetFocus
                    SetFocus();
                }
            }
            else
            {
                //SetMouseCursor to null
                AALGlobal.SetMouseCursorToNull();

                //SetFocus
                SetFocus();
            }
        }

        /// <summary>
        /// Abfrage, ob die Aktion Speichern überhaupt ausgeführt werden kann
        /// </summary>
        /// <returns></returns>
        public bool SpeichernCanExecute()
        {
            // Display-only mode disables saving whatever the validation state is.
            if (NurAnzeigen)
            {                
                return false;
            }
            else
            {
                return AllPropertiesValid;
            }
        }

        /// <summary>
        /// Nur Anzeigen bestimmen anhand der Sicherheitsgruppe
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Start fully editable and then restrict. The cast of the signed-in user's security
            // group ID requires a value; casting a null int? throws InvalidOperationException.
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            FieldsEnabledAdminBenutzer = true;

            //Lese die Sicherheitsgruppenberechtigung
            AktivitaetsCode benutzerGruppeRecht = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID
                                                       , 10
                                                                                       , 100000
                                                                                       , 100020
                                                       );
            if (benutzerGruppeRecht == AktivitaetsCode.Anzeigen)
            {
                //Nur Anzeige wird freigegeben-> Nur Anzeigen
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
                FieldsEnabledAdminBenutzer = false;
            }
            else
            {
                //Falls es ein Admin Benutzer ist -> Einige Felder dürfen nicht änderbar sein
                if(BenutzerID > 0 && BenutzerTyp == (int)AAPMOBenutzer.AAPMOBenutzerTyp.Admin)
                {
                    FieldsEnabledAdminBenutzer = false;
                }
            }

            //SpeichernButton anpassen durch Command
            SpeichernCommand.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Titel einstzen
        /// </summary>
        private void SetTitel()
        {
            // An ID above 0 means an existing user. Otherwise the title is the one for a new user.
            if(BenutzerID > 0)
            {
                if (NurAnzeigen)
                {
                    Titel = AOResource.ACE_BenutzerDetail_Titel_Anzeigen;
                }
                else
                {
                    Titel = AOResource.ACE_BenutzerDetail_Titel_Aendern;
                }
            }
            else
            {
                Titel = AOResource.ACE_BenutzerDetail_Titel_Neu;
            }
        }

        /// <summary>
        /// Focus 
        /// </summary>
        private void SetFocus()
        {
            //TextBox Anmeldename holen für den Focus
            SetFocusEelementUCBenutzerDetailViewModelMessage msg = WeakReferenceMessenger.Default.Send(new SetFocusEelementUCBenutzerDetailViewModelMessage("textEditAnmeldename"));
        }

        /// <summary>
        /// Alle Properties initialisieren 
        /// </summary>
        private void InitProperties()
        {
            BenutzerID = 0;
            AnmeldeName = "";
            Name = "";
            Vorname = "";
            Kennwort = "";
            KennwortBestaetigen = "";
            EMail = "";
            Abteilung = "";
            // A reset user starts as active.
            Status = true;
            BenutzerTyp = 0;
            SicherheitsGruppeID = default(int?);
        }

        private void InitValidateDictonary()
        {
            // Clearing before adding lets this run again on every load without a duplicate-key
            // exception. Required fields start as false, so Speichern stays disabled until the
            // binding has validated each of them. EMail starts as true because it is optional.
            ValidProperties.Clear();

            ValidProperties.Add(AnmeldeNamePropertyName, false);
            ValidProperties.Add(NamePropertyName, false);
            ValidProperties.Add(VornamePropertyName, false);
            ValidProperties.Add(EMailPropertyName, true); //default = true -> optional
            ValidProperties.Add(KennwortPropertyName, false);
            ValidProperties.Add(KennwortBestaetigenPropertyName, false);
            ValidProperties.Add(SicherheitsGruppePropertyName, false);
        }

        /// <summary>
        /// Die Liste der Propertyvalidierung durchgehen
        /// Kontrollieren, ob alle True -> keine Fehler
        /// </summary>
        private void ValidateProperties()
        {
            // Any single false entry makes the form invalid.
            foreach(bool Value in ValidProperties.Values)
            {
                if (!Value)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }

            // This is reached only when no entry is false.
            AllPropertiesValid = true;
        }

        /// <summary>
        /// Daten in den Properties aktualisieren
        /// </summary>
        /// <param name="Benutzer">Benutzer Objekt</param>
        public void SetDatenBenutzerDetail(AAPMOBenutzer Benutzer)
        {
            //ReInit
            InitProperties();
            // This resets validity so flags from the previously shown user do not carry over.
            InitValidateDictonary();
            
            //Werte direkt aus der DB lesen
            AAPMOBenutzer neuerBenutzer = new AAPMOBenutzer();
            
            //Datenbank nutzen
            using (var ctx = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(ctx);
                neuerBenutzer = AAPDBBenutzer.SelectOne(ctx, Benutzer);
            }

            // If no record is found, the fields keep the values set by InitProperties, and the
            // form behaves as a new user with ID 0.
            if (neuerBenutzer != null)
            {
                //neue Werte
                BenutzerID = neuerBenutzer.AAPBEBenutzerID;
                AnmeldeName = neuerBenutzer.AAPBEBenutzer;
                Name = neuerBenutzer.AAPBEName;
                Vorname = neuerBenutzer.AAPBEVorname;
                // The stored password also fills the confirmation, so an unchanged existing user
                // passes the match check without retyping.
                Kennwort = neuerBenutzer.AAPBEPasswort;
                KennwortBestaetigen = neuerBenutzer.AAPBEPasswort;
                EMail = neuerBenutzer.AAPBEEMail;
                Abteilung = neuerBenutzer.AAPBEAbteilung;
                Status = neuerBenutzer.AAPBEStatus;
                BenutzerTyp = neuerBenutzer.AAPBEBenutzerTyp;
                SicherheitsGruppeID = neuerBenutzer.AAPSGSicherheitsGrID;
            }

            //Alte Werte für die Prüfung Änderung sichern
            OldBenutzer.AAPBEBenutzerID = BenutzerID;
            OldBenutzer.AAPBEBenutzer = AnmeldeName;
            OldBenutzer.AAPBEName = Name;
            OldBenutzer.AAPBEVorname = Vorname;
            OldBenutzer.AAPBEPasswort = Kennwort;
            OldBenutzer.AAPBEEMail = EMail;
            OldBenutzer.AAPBEAbteilung = Abteilung;
            OldBenutzer.AAPBEStatus = Status;
            OldBenutzer.AAPBEBenutzerTyp = BenutzerTyp;
            OldBenutzer.AAPSGSicherheitsGrID = SicherheitsGruppeID;

            //Referenz löschen
            neuerBenutzer = null;
        }

        /// <summary>
        /// Prüfung, ob das Objekt geändert wurde
        /// </summary>
        /// <returns>True - geändert / False - Gleich</returns>
        private bool ObjektGeaendert()
        {
            bool Aenderung = false;

            AAPMOBenutzer Benutzer = new AAPMOBenutzer();

            Benutzer.AAPBEBenutzerID = BenutzerID;
            Benutzer.AAPBEBenutzer = AnmeldeName;
            Benutzer.AAPBEName = Name;
            Benutzer.AAPBEVorname = Vorname;
            Benutzer.AAPBEPasswort = Kennwort;
            Benutzer.AAPBEEMail = EMail;
            Benutzer.AAPBEAbteilung = Abteilung;
            Benutzer.AAPBEStatus = Status;
            Benutzer.AAPBEBenutzerTyp = BenutzerTyp;
            Benutzer.AAPSGSicherheitsGrID = SicherheitsGruppeID;

            // Returns at the first differing field. The string comparisons are ordinal and
            // case-sensitive.
            if (Benutzer.AAPBEBenutzerID != OldBenutzer.AAPBEBenutzerID)
            {
                return true;
            }

            if (Benutzer.AAPBEBenutzer != OldBenutzer.AAPBEBenutzer)
            {
                return true;
            }

            if (Benutzer.AAPBEName != OldBenutzer.AAPBEName)
            {
                return true;
            }

            if (Benutzer.AAPBEVorname != OldBenutzer.AAPBEVorname)
            {
                return true;
            }

            if (Benutzer.AAPBEPasswort != OldBenutzer.AAPBEPasswort)
            {
                return true;
            }

            if (Benutzer.AAPBEEMail != OldBenutzer.AAPBEEMail)
            {
                return true;
            }

            if (Benutzer.AAPBEAbteilung != OldBenutzer.AAPBEAbteilung)
            {
                return true;
            }

            if (Benutzer.AAPBEStatus != OldBenutzer.AAPBEStatus)
            {
                return true;
            }

            if (Benutzer.AAPBEBenutzerTyp != OldBenutzer.AAPBEBenutzerTyp)
            {
                return true;
            }

            if(Benutzer.AAPSGSicherheitsGrID != OldBenutzer.AAPSGSicherheitsGrID)
            {
                return true;
            }

            // This is reached only when every field matches, so it always returns false here.
            return Aenderung;
        }

        /// <summary>
        /// Alle Sicherheitsgruppen lesen und in Collection ablegen
        /// </summary>
        private void AlleSicherheitsGruppenLesen()
        {
            //Datenbank nutzen
            using (var ctx = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
            {
                AOApplikationContextCore.CheckDbConnectionOpen(ctx);
                // The collection the view holds is emptied first. Then it is replaced by the new
                // one, and the setter raises the change.
                ListSicherheitsGruppe.Clear();
                ListSicherheitsGruppe = AAPDBSicherheitsGruppe.SelectAll(ctx, true);                
            }
        }

        /// <summary>
        /// Eingabeprüfung
        /// </summary>
        /// <param name="name">Propertyname für Validation</param>
        /// <returns>Fehlermeldung</returns>
        public string ValidationBenutzerDetail(string name)
        {
            string ret = null;

            if (name == AnmeldeNamePropertyName)
            {
                //Darf nicht null sein
                if (string.IsNullOrWhiteSpace(_anmeldeName))
                {
                    return AOResource.VAL_Anmeldename_Muss;
                }
                else
                {
                    //Nicht doppelt vorhanden
                    using (var ctx = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                    {
                        AOApplikationContextCore.CheckDbConnectionOpen(ctx);

                        // The lookup searches by login name with ID 0. A hit that carries a
                        // different ID means another user already has this name. A hit with
                        // BenutzerID itself is the record being edited and is accepted. Each call
                        // opens its own context, so this query runs on every validation of the
                        // field.
                        AAPMOBenutzer Test = new AAPMOBenutzer()
                        {
                            AAPBEBenutzerID = 0
                            ,
                            AAPBEBenutzer = _anmeldeName
                        };

                        AAPMOBenutzer NeuerBenutzerTest = AAPDBBenutzer.SelectOne(ctx, Test);

                        if (NeuerBenutzerTest != null)
                        {
                            if (BenutzerID != NeuerBenutzerTest.AAPBEBenutzerID)
                            {
                                return AOResource.VAL_Anmeldename_NichtEindeutig;
                            }
                        }
                    }
                }
            }

            if (name == NamePropertyName)
            {
                //Darf nicht null sein
                if (string.IsNullOrWhiteSpace(_name))
                {
                    return AOResource.VAL_Name_Muss;
                }
            }

            if (name == VornamePropertyName)
            {
                //Darf nicht null sein
                if (string.IsNullOrWhiteSpace(_vorname))
                {
                    return AOResource.VAL_Vorname_Muss;
                }
            }

            if (name == EMailPropertyName)
            {
                //Darf null sein, aber falls was drin ist Format prüfen
                if (!string.IsNullOrWhiteSpace(EMail))
                {
                    if (!IsEmailFormat(EMail))
                    {
                        return AOResource.VAL_EMail_FormatUngueltig;
                    }
                }
            }

            if(name == SicherheitsGruppePropertyName)
            {
                // Both null and 0 count as no security group selected.
                if(SicherheitsGruppeID == null || SicherheitsGruppeID == 0)
                {
                    return AOResource.VAL_SicherheitsGruppe_Muss;
                }
            }

            if (name == KennwortPropertyName)
            {
                // The reveal image is shown only while the field holds non-blank text.
                VisibilityKennwortImage = false;

                if (!string.IsNullOrWhiteSpace(_kennwort))
                {
                    VisibilityKennwortImage = true;
                }

                //Prüfung, ob Kennwort das Minimum und Maximum erfüllt
                ret = ValidateKennwort(_kennwort);

                //Prüfung, ob KennwortBestaetigen schon gefüllt ist und nicht übereinstimmt, dann Check durchführen in KennwortBestaetigen
                //Loop verhindern
                if (string.IsNullOrEmpty(ret) && !string.IsNullOrWhiteSpace(_kennwortBestaetigen))
                {
                    // A valid password with a filled confirmation makes the binding query the
                    // indexer again for KennwortBestaetigen, so the match check picks up the new
                    // password. The confirmation branch never raises a change for Kennwort, which
                    // keeps the two from re-triggering each other endlessly.
                    OnPropertyChanged(KennwortBestaetigenPropertyName);
                }
            }

            if (name == KennwortBestaetigenPropertyName)
            {
                VisibilityKennwortBestaetigenImage = false;

                if (!string.IsNullOrWhiteSpace(_kennwortBestaetigen))
                {
                    VisibilityKennwortBestaetigenImage = true;
                }                

                //Prüfung, ob Kennwort das Minimum und Maximum erfüllt
                ret = ValidateKennwort(_kennwortBestaetigen);

                //Prüfung, ob das Kennwort mit dem Wiederholungskennwort übereinstimmt
                if(string.IsNullOrEmpty(ret) && !string.IsNullOrWhiteSpace(_kennwort))
                {
                    // Both values are trimmed before the comparison, so "abc " and "abc" count as
                    // equal, while case still matters. This check runs only when the confirmation
                    // passes ValidateKennwort and the password is not blank.
                    if (!string.Equals(_kennwort.Trim(), _kennwortBestaetigen.Trim()))
                    {
                        return AOResource.MSG_Box_Login_PasswortAendern_ErneutPasswort_Fehler_Text;
                    }
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Fehler ausgabe zu diesem Userconotrol/View
        /// </summary>
        public string Error
        {
            // No form-level error is reported. Errors come only per field through the indexer.
            get { return null; }
        }

        /// <summary>
        /// Indexer -> Validierung für die einzelnen Felder auslösen
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public string this[string name]
        {
            // The binding calls this getter for every validated field. Besides returning the
            // message, it records the field's result in ValidProperties, recomputes
            // AllPropertiesValid and re-evaluates SpeichernCommand. A null or empty result means
            // no error.
            get
            {
                string result = null;

                //Validierung der Eingabe
                result = ValidationBenutzerDetail(name);

                if(string.IsNullOrEmpty(result))
                {
                    //Validierung der einzelnen Property ist OK
                    ValidProperties[name] = true;
                }
                else
                {
                    //Mindestens ein Fehler vorhanden
                    ValidProperties[name] = false;
                }

                //Prüfen, ob alle Properties OK sind
                ValidateProperties();

                //Commands neu auswerten
                SpeichernCommand.NotifyCanExecuteChanged();

                return result;
            }
        }


        /// <summary>
        /// Cleanup Methode für die Instance des UCBenutzerDetailViewModel
        /// </summary>
        public void AOCleanup()
        {
            //UnRegister from MVVM
            WeakReferenceMessenger.Default.Unregister<SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage>(this);
            // UnregisterAll also removes any other registrations of this recipient on the
            // Messenger property, which defaults to WeakReferenceMessenger.Default.
            this.Messenger.UnregisterAll(this);
            this.OnDeactivated();
        }
    }
}
