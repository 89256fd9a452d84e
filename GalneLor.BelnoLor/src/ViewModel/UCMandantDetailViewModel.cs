using GalneLor.AALKlassen;
using GalneLor.BelnoLor.View;
using GalneLor.Center;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GalneLor.BelnoLor.ViewModel {
    /// <summary>
    /// Diese Klasse ist das ViewModel von <see cref="GalneLor.BelnoLor.View.UCMandantDetail"/> und wird in diesem Anwendungsfall für die Neuanlage von Mandanten und das anzeigen/ändern eines bestehenden Mandanten verwendet.
    /// </summary>
    public class UCMandantDetailViewModel : ObservableRecipient, IAOCleanup, System.ComponentModel.IDataErrorInfo {
        /// <summary>
        ///  Diese Liste speichert für die validierten Properties, ob die Validierung erfolgreich war.
        ///  Sind alle Werte true, wird die Eigenschaft <see cref="AllPropertiesValid"/> entsprechend gesetzt
        /// </summary>
        Dictionary<string, bool> ValidProperties;
        
        /// <summary>
        /// Speichert die höchste Mandantennummer aus der Mandantendatenbank.
        /// </summary>
        int HoechsteMandantID;

        public const string MandantIDPropertyName = "MandantID";
        /// <summary>
        /// Wird für das Binding MandantID und <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private int _mandantID;

        public const string MandantTypPropertyName = "MandantTyp";
        /// <summary>
        /// Speichert den Mandantentyp <see cref="AAPMOMandant.AAPMAMandantTyp"/>.
        /// </summary>
        private int? _mandantTyp = 0;

        public const string ListTypPropertyName = "ListTyp";
        /// <summary>
        /// Beinhaltet alle gültigen Mandantentypen.
        /// </summary>
        private List<AALMandantenTyp> _listTyp = AALMandantenTyp.GetListMandatenTyp();

        public const string SelectedTypPropertyName = "SelectedTyp";
        /// <summary>
        /// Der in der Auswahlliste zu <see cref="MandantTyp"/> passende Eintrag aus <see cref="ListTyp"/>.
        /// </summary>
        private AALMandantenTyp _selectedTyp = new AALMandantenTyp();

        public const string FirmennamePropertyName = "Firmenname";
        /// <summary>
        /// Wird für das Binding und die Funktion <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private string _firmenname = string.Empty;

        public const string FirmennameZusatz1PropertyName = "FirmennameZusatz1";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt und kann einen zusätzlichen Text des Firmennamens beinhalten.
        /// </summary>
        private string _firmennamenZusatz1 = string.Empty;

        public const string NamePropertyName = "Name";
        /// <summary>
        /// Wird für das Binding und die Funktion <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private string _name = string.Empty;

        public const string VornamePropertyName = "Vorname";
        /// <summary>
        /// Wird für das Binding und die Funktion <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private string _vorname = string.Empty;

        public const string SchweizerAdressePropertyName = "SchweizerAdresse";
        /// <summary>
        /// Gibt an, ob der ausgewählte Staat die Schweiz ist.
        /// </summary>
        private bool _schweizerAdresse = true;

        public const string ZusatzPropertyName = "Zusatz";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _zusatz = string.Empty;

        public const string StrassePropertyName = "Strasse";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _strasse = string.Empty;

        public const string PostfachPropertyName = "Postfach";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _postfach = "";

        public const string LokalitaetPropertyName = "Lokalitaet";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _lokalitaet = string.Empty;

        public const string OrdnungsNrPlzPropertyName = "OrdnungsNrPlz";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> und der Funktion <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private int? _ordnungsNrPlz;


        public const string OrdnungsNrPlzSelectedItemPropertyName = "OrdnungsNrPlzSelectedItem";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/>.
        /// </summary>
        private ASYMOPlz _ordnungsNrPlzSelectedItem;

        public const string ListPlzPropertyName = "ListPlz";

        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/>.
        /// </summary>
        private ObservableCollection<ASYMOPlz> _listPlz = new ObservableCollection<ASYMOPlz>();

        public const string PlzPropertyName = "Plz";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> und <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private string _plz = string.Empty;

        public const string OrtPropertyName = "Ort";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> und <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private string _ort = string.Empty;

        public const string LandCDPropertyName = "LandCD";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> und <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private string _landCD = string.Empty;

        public const string TextLandPropertyName = "TextLand";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _textLand = string.Empty;

        public const string ListAdressStaatenPropertyName = "ListAdressStaaten";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private ObservableCollection<ASYMOStaaten> _listAdressStaaten = new ObservableCollection<ASYMOStaaten>();
        public const string SelectedAdressStaatPropertyName = "SelectedAdressStaat";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private ASYMOStaaten _selectedAdressStaat;

        public const string UIDBFSPropertyName = "UIDBFS";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> und <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private string _uidBFS = string.Empty;

        public const string UIDBFSIsEnabledPropertyName = "UIDBFSIsEnabled";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private bool _uidBFSIsEnabled = true;

        public const string UIDBFSUnbekanntPropertyName = "UIDBFSUnbekannt";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private bool? _uidBFSUnbekannt = false;

        public const string Telefon1PropertyName = "Telefon1";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _telefon1 = string.Empty;

        public const string Telefon2PropertyName = "Telefon2";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _telefon2 = string.Empty;

        public const string FaxPropertyName = "Fax";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _fax = string.Empty;

        public const string EMailPropertyName = "EMail";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> und <see cref="ValidationMandantDetail(string)"/> benutzt.
        /// </summary>
        private string _eMail = string.Empty;

        public const string StatusPropertyName = "Status";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private bool? _status = false;
        public const string HofkundePropertyName = "Hofkunde";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private bool? _hofkunde = false;

        public const string SachbearbeiterPropertyName = "Sachbearbeiter";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _sachberarbeiter = string.Empty;

        public const string ListSachbearbeiterPropertyName = "ListSachbearbeiter";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private ObservableCollection<string> _listSachbearbeiter = new ObservableCollection<string>();

        public const string SelectedSachbearbeiterPropertyName = "SelectedSachbearbeiter";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _selectedSachbearbeiter = string.Empty;

        public const string Text1PropertyName = "Text1";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _text1 = string.Empty;

        public const string Text2PropertyName = "Text2";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _text2 = string.Empty;

        public const string ModulFibuAktivPropertyName = "ModulFibuAktiv";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private bool? _modulFibuAktiv = true;

        public const string ModulLohnAktivPropertyName = "ModulLohnAktiv";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private bool? _modulLohnAktiv = true;

        public const string TitelPropertyName = "Titel";
        /// <summary>
        /// Wird für <see cref="UCMandantDetail.PropertyChanged"/> benutzt.
        /// </summary>
        private string _titel = string.Empty;

        public const string AllPropertiesValidPropertyName = "AllPropertiesValid";
        /// <summary>
        /// Bestätigt ob alle Validierungen stimmen. Falls ja, dann wird die <see cref="RelayCommand"/> (<see cref="SpeichernCommand"/>) bestätigt.
        /// Diese Eigenschaft wird in <see cref="ValidateProperties"/> gesetzt.<br/>
        /// Für <see cref="UCMandantDetail.PropertyChanged"/>
        /// </summary>
        private bool _allPropertiesValid;

        public const string NurAnzeigenPropertyName = "NurAnzeigen";
        /// <summary>
        /// Gibt an, ob der angemeldete Benutzer den Mandanten nur anzeigen darf. Wird in <see cref="SetNurAnzeigen"/> gesetzt.
        /// Für Bindung das <see cref="UCMandantDetail.PropertyChanged"/>
        /// </summary>
        private bool _nurAnzeigen;

        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";
        /// <summary>
        /// Invesiert <see cref="NurAnzeigen"/> zu Umfärbung das <see cref="UCMandantDetail.PropertyChanged"/>
        /// </summary>
        private bool _nurAnzeigenInvers;

        public const string NeuModusPropertyName = "NeuModus";
        /// <summary>
        /// Für Standarwerte und Binding
        /// </summary>
        private bool _neuModus;

        public const string ToolTipNotizPropertyName = "ToolTipNotiz";
        /// <summary>
        /// Für Binding
        /// </summary>
        private string _toolTipNotiz = string.Empty;

        public const string ToolTipTextHoechsteMandantIDPropertyName = "ToolTipTextHoechsteMandantID";
        /// <summary>
        /// Für Binding
        /// </summary>
        private string _toolTipTextHoechsteMandantID = AOResource.TXT_Hoechste_Freie_MandantenID;

        public const string ImageInterneBemerkungenPropertyName = "ImageInterneBemerkungen";
        /// <summary>
        /// Speichert der Wert für Binding mit dem Bild vorhanden Source <see cref="cImageInterneBemerkungenVorhanden"/> zur Anzeige Mandant hat eine interne Bemerkung
        /// </summary>
        private ImageSource _imageInterneBemerkungen;

        private AAPMOMandant OldMandant = new AAPMOMandant();

        /// <summary>
        /// Diese Konstante enthälte die Bild Quelle zum ZUrdnen an <see cref="_imageInterneBemerkungen"/> Mandant hat eine interne Bemerkung
        /// </summary>
        private ImageSource cImageInterneBemerkungenVorhanden = new BitmapImage(new Uri("pack://application:,,,/GalneLor.Resources;component/Images/Paperclip.png"));

        /// <summary>
        /// Diese Konstante enthälte die Bild Quelle zum ZUrdnen an <see cref="_imageInterneBemerkungen"/> Mandant hat keine interne Bemerkung
        /// </summary>
        private ImageSource cImageInterneBemerkungenNichtVorhanden = new BitmapImage(new Uri("pack://application:,,,/GalneLor.Resources;component/Images/Align-justify.png"));

        public const string EnterKeyTraversalPropertyName = "EnterKeyTraversal";
        /// <summary>
        /// Speichert die Eigenschaft zur UMschaltung Tastaturverhalten Enter ist gleich Tab
        /// </summary>
        private bool _enterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

        public UCMandantDetailViewModel() {



            //Register to him
            WeakReferenceMessenger.Default.Register<SetDatenMandantDetailUCMandantDetailViewModelMessage>(this, (r, m) => {
                SetDatenMandantDetail(m.Mandant);

            });

            LoadedCommand = new RelayCommand(OnLoaded);
            AbbruchCommand = new RelayCommand(AbbruchExecute, AbbruchCanExecute);
            SpeichernCommand = new RelayCommand(SpeichernExecute, SpeichernCanExecute);
            NotizWindowCommand = new RelayCommand(NotizWindowExecute, NotizWindowCanExecute);
            HoechsteMandantIDCommand = new RelayCommand(SetHoechsteMandantIDExecute);

            ValidProperties = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Wird im xaml mit UCMandantDetail.DataContext bekannt gegeben und das in diesem Fall LoadedCommand mit LoadedBefehl verknüpft wird. 
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Das xaml-Element (Button) AbbruchBTN wird mit AbbruchCommand verknüpft
        /// </summary>
        public RelayCommand AbbruchCommand { get; private set; }

        /// <summary>
        /// Das xaml-Element (Button) SpeichernBTN  wird mit SpeichernCommand verknüpft
        /// </summary>
        public RelayCommand SpeichernCommand { get; private set; }


        /// <summary>
        /// Das xaml-Element (Button) NotizBTN wird mit NotizWindowCommand verknüpft
        /// </summary>
        public RelayCommand NotizWindowCommand { get; private set; }

        /// <summary>
        /// Das xaml-Element (Button) EintragHoechsteMitarbeiterIDBTN wird mit <see cref="HoechsteMandantIDCommand"/> verknüpft
        /// </summary>
        public RelayCommand HoechsteMandantIDCommand { get; private set; }

        public string HIErsteller { get; set; }
        public DateTime? HIErstellDatum { get; set; }
        public string HIAenderer { get; set; }
        public DateTime? HIAenderungsDatum { get; set; }

        public int MandantID {
            get => _mandantID;
            set {
                if (_mandantID == value) return;
                _mandantID = value;
                OnPropertyChanged(MandantIDPropertyName);
            }
        }

        public int? MandantTyp {
            get => _mandantTyp;
            set {
                if (_mandantTyp == value) return;
                _mandantTyp = value;
                OnPropertyChanged(MandantTypPropertyName);
            }
        }
        public List<AALMandantenTyp> ListTyp {
            get => _listTyp;
            set {
                if (_listTyp == value) return;
                _listTyp = value;
                OnPropertyChanged(ListTypPropertyName);
            }
        }
        public AALMandantenTyp SelectedTyp {
            get => _selectedTyp;
            set {
                if (_selectedTyp == value) return;
                _selectedTyp = value;
                OnPropertyChanged(SelectedTypPropertyName);
            }
        }

        public string Firmenname {
            get => _firmenname;
            set {
                if (_firmenname == value) return;
                _firmenname = value;
                OnPropertyChanged(FirmennamePropertyName);
                OnPropertyChanged(NamePropertyName);
            }
        }
        public string FirmennameZusatz1 {
            get => _firmennamenZusatz1;
            set {
                if (_firmennamenZusatz1 == value) return;
                _firmennamenZusatz1 = value;
                OnPropertyChanged(FirmennameZusatz1PropertyName);
            }
        }
        public string Name {
            get => _name;
            set {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged(NamePropertyName);
                OnPropertyChanged(FirmennamePropertyName);
                OnPropertyChanged(VornamePropertyName);
            }
        }
        public string Vorname {
            get => _vorname;
            set {
                if (_vorname == value) return;
                _vorname = value;
                OnPropertyChanged(VornamePropertyName);
                OnPropertyChanged(NamePropertyName);
            }
        }
        public bool SchweizerAdresse {
            get => _schweizerAdresse;
            set {
                if (_schweizerAdresse == value) return;
                _schweizerAdresse = value;
                OnPropertyChanged(SchweizerAdressePropertyName);
            }
        }
        public string Zusatz {
            get => _zusatz;
            set {
                if (_zusatz == value) return;
                _zusatz = value;
                OnPropertyChanged(ZusatzPropertyName);
            }
        }
        public string Strasse {
            get => _strasse;
            set {

                if (_strasse == value) return;
                _strasse = value;
                OnPropertyChanged(StrassePropertyName);
            }
        }
        public string Postfach {
            get => _postfach;
            set {
                if (_postfach == value) return;
                _postfach = value;
                OnPropertyChanged(PostfachPropertyName);
            }
        }
        public string Lokalitaet {
            get => _lokalitaet;
            set {
                if (_lokalitaet == value) return;
                _lokalitaet = value;
                OnPropertyChanged(LokalitaetPropertyName);
            }
        }
        public int? OrdnungsNrPlz {
            get => _ordnungsNrPlz;
            set {
                if (_ordnungsNrPlz == value) return;
                _ordnungsNrPlz = value;
                OnPropertyChanged(OrdnungsNrPlzPropertyName);
            }
        }

        /// <summary>
        /// Fängt die ausgewählte Plz aus <see cref="UCMandantDetail.cboxOrdnungsNrPlz"/> als <see cref="ASYMOPlz"/> ab.
        /// </summary>
        public ASYMOPlz OrdnungsNrPlzSelectedItem {
            get => _ordnungsNrPlzSelectedItem;
            set {
                if (_ordnungsNrPlzSelectedItem == value) return;
                _ordnungsNrPlzSelectedItem = value;
                OnPropertyChanged(OrdnungsNrPlzSelectedItemPropertyName);
            }
        }

        public ObservableCollection<ASYMOPlz> ListPlz {
            get => _listPlz;
            set {
                if (_listPlz == value) return;
                _listPlz = value;
                OnPropertyChanged(ListPlzPropertyName);
            }
        }
        public string Plz {
            get => _plz;
            set {
                if (_plz == value) return;
                _plz = value;
                OnPropertyChanged(PlzPropertyName);
            }
        }
        public string Ort {
            get => _ort;
            set {
                if (_ort == value) return;
                _ort = value;
                OnPropertyChanged(OrtPropertyName);
            }
        }
        public string LandCD {
            get => _landCD;
            set {
                if (_landCD == value) return;
                _landCD = value;
                OnPropertyChanged(LandCDPropertyName);
            }
        }
        public string TextLand {
            get => _textLand;
            set {
                if (_textLand == value) return;
                _textLand = value;
                OnPropertyChanged(TextLandPropertyName);
            }
        }
        public ObservableCollection<ASYMOStaaten> ListAdressStaaten {
            get => _listAdressStaaten;
            set {
                if (_listAdressStaaten == value) return;
                _listAdressStaaten = value;
                OnPropertyChanged(ListAdressStaatenPropertyName);
            }
        }

        /// <summary>
        /// Fängt den ausgewählten Staat der Adresse ab und stellt die Felder für Schweizer bzw. ausländische Adressen um.
        /// </summary>
        public ASYMOStaaten SelectedAdressStaat {
            get => _selectedAdressStaat;
            set {
                if (_selectedAdressStaat == value) return;
                // Switching the country resets the address fields of the other mode. Leaving CH
                // drops the lookup postcode; entering CH clears the free-text Plz and Ort.
                _selectedAdressStaat = value;
                OnPropertyChanged(SelectedAdressStaatPropertyName);
                // Cleared first so that a null selection leaves no stale country text. The
                // CH/foreign switch below runs only for a non-null selection.
                TextLand = string.Empty;
                if (_selectedAdressStaat != null) {
                    TextLand = _selectedAdressStaat.ASYSTBezeichnung;

                    if (_selectedAdressStaat.ASYSTStaatCode != "CH") {
                        SchweizerAdresse = false;
                        OrdnungsNrPlzSelectedItem = null;
                        OrdnungsNrPlz = null;
                    } else {
                        SchweizerAdresse = true;
                        Plz = string.Empty;
                        Ort = string.Empty;
                    }
                    // These are raised unconditionally so the Plz, Ort and OrdnungsNrPlz rules,
                    // which depend on the country, are re-evaluated even when the values did not
                    // change.
                    OnPropertyChanged(PlzPropertyName);
                    OnPropertyChanged(OrtPropertyName);
                    OnPropertyChanged(OrdnungsNrPlzPropertyName);
                }
            }
        }
        public string UIDBFS {
            get => _uidBFS;
            set {
                if (_uidBFS == value) return;
                _uidBFS = value;
                OnPropertyChanged(UIDBFSPropertyName);
            }
        }
        public bool UIDBFSIsEnabled {
            get => _uidBFSIsEnabled;
            set {
                if (_uidBFSIsEnabled == value) return;
                _uidBFSIsEnabled = value;
                OnPropertyChanged(UIDBFSIsEnabledPropertyName);
            }
        }
        public bool? UIDBFSUnbekannt {
            get => _uidBFSUnbekannt;
            set {
                if (_uidBFSUnbekannt == value) return;
                _uidBFSUnbekannt = value;
                OnPropertyChanged(UIDBFSUnbekanntPropertyName);
                // Ticking "unknown" empties the UID and locks the field. Unticking only unlocks it
                // and leaves the field empty.
                if (_uidBFSUnbekannt == true) {
                    UIDBFS = string.Empty;
                    UIDBFSIsEnabled = false;
                } else {
                    UIDBFSIsEnabled = true;
                }
                // Raised even when UIDBFS was not changed, because the required-rule for the UID
                // depends on the "unknown" flag.
                OnPropertyChanged(UIDBFSPropertyName);
            }
        }
        public string Telefon1 {
            get => _telefon1;
            set {
                if (_telefon1 == value) return;
                _telefon1 = value;
                OnPropertyChanged(Telefon1PropertyName);
            }
        }
        public string Telefon2 {
            get => _telefon2;
            set {
                if (_telefon2 == value) return;
                _telefon2 = value;
                OnPropertyChanged(Telefon2PropertyName);
            }
        }
        public string Fax {
            get => _fax;
            set {
                if (_fax == value) return;
                _fax = value;
                OnPropertyChanged(FaxPropertyName);
            }
        }
        public string EMail {
            get => _eMail;
            set {
                if (_eMail == value) return;
                _eMail = value;
                OnPropertyChanged(EMailPropertyName);
            }
        }
        public bool? Status {
            get => _status;
            set {
                if (_status == value) return;
                _status = value;
                OnPropertyChanged(StatusPropertyName);
            }
        }
        public bool? Hofkunde {
            get => _hofkunde;
            set {
                if (_hofkunde == value) return;
                _hofkunde = value;
                OnPropertyChanged(HofkundePropertyName);
            }
        }
        public string Sachbearbeiter {
            get => _sachberarbeiter;
            set {
                if (_sachberarbeiter == value) return;
                _sachberarbeiter = value;
                OnPropertyChanged(SachbearbeiterPropertyName);
            }
        }
        public ObservableCollection<string> ListSachbearbeiter {
            get => _listSachbearbeiter;
            set { 
                if (_listSachbearbeiter == value) return;
                _listSachbearbeiter = value;
                OnPropertyChanged(ListSachbearbeiterPropertyName);
            }
        }

        public string SelectedSachbearbeiter {
            get => _selectedSachbearbeiter;
            set {
                if (_selectedSachbearbeiter == value) return;
                _selectedSachbearbeiter = value;
                OnPropertyChanged(SelectedSachbearbeiterPropertyName);
            }
        }

        public string Text1 {
            get => _text1;
            set {
                if (_text1 == value) return;
                _text1 = value;
                OnPropertyChanged(Text1PropertyName);
            }
        }
        public string Text2 {
            get => _text2;
            set {
                if (_text2 == value) return;
                _text2 = value;
                OnPropertyChanged(Text2PropertyName);
            }
        }
        public bool? ModulFibuAktiv {
            get => _modulFibuAktiv;
            set {
                if (_modulFibuAktiv == value) return;
                _modulFibuAktiv = value;
                OnPropertyChanged(ModulFibuAktivPropertyName);
            }
        }
        public bool? ModulLohnAktiv {
            get => _modulLohnAktiv;
            set {
                if (_modulLohnAktiv == value) return;
                _modulLohnAktiv = value;
                OnPropertyChanged(ModulLohnAktivPropertyName);
            }
        }
        public string Titel {
            get => _titel;
            set {
                if (_titel == value) return;
                _titel = value;
                OnPropertyChanged(TitelPropertyName);
            }
        }

        public bool AllPropertiesValid {
            get => _allPropertiesValid;
            set {
                if (_allPropertiesValid == value) return;
                _allPropertiesValid = value;
                OnPropertyChanged(AllPropertiesValidPropertyName);
            }
        }

        public bool NurAnzeigen {
            get => _nurAnzeigen;
            set {
                if (_nurAnzeigen == value) return;
                _nurAnzeigen = value;
                OnPropertyChanged(NurAnzeigenPropertyName);
            }
        }
        public bool NurAnzeigenInvers {
            get => _nurAnzeigenInvers;
            set {
                if (_nurAnzeigenInvers == value) return;
                _nurAnzeigenInvers = value;
                OnPropertyChanged(NurAnzeigenInversPropertyName);
            }
        }
        public bool NeuModus {
            get => _neuModus;
            set {
                if (_neuModus == value) return;
                _neuModus = value;
                OnPropertyChanged(NeuModusPropertyName);
            }
        }

        public string ToolTipNotiz {
            get => _toolTipNotiz;
            set {
                if (_toolTipNotiz == value) return;
                _toolTipNotiz = value;
                OnPropertyChanged(ToolTipNotizPropertyName);
            }
        }
        public string ToolTipTextHoechsteMandantID {
            get => _toolTipTextHoechsteMandantID;
            set {
                if (_toolTipTextHoechsteMandantID == value) return;
                _toolTipTextHoechsteMandantID = value;
                OnPropertyChanged(ToolTipTextHoechsteMandantIDPropertyName);
            }
        }

        /// <summary>
        /// Speichert der Wert für Binding mit dem Bild vorhanden Source <see cref="cImageInterneBemerkungenVorhanden"/> oder <see cref="cImageInterneBemerkungenNichtVorhanden"/> für den Mandanten.
        /// </summary>
        public ImageSource ImageInterneBemerkungen {
            get => _imageInterneBemerkungen;
            set {
                if (_imageInterneBemerkungen == value) return;
                _imageInterneBemerkungen = value;
                OnPropertyChanged(ImageInterneBemerkungenPropertyName);
            }
        }
        public bool EnterKeyTraversal {
            get => _enterKeyTraversal;
            set {
                if (_enterKeyTraversal == value) return;
                _enterKeyTraversal = value;
                OnPropertyChanged(EnterKeyTraversalPropertyName);
            }
        }

        /// <summary>
        /// Wird Befehl von <see cref="LoadedCommand"/> in der XAML-Datei <see cref="UCMandantDetail.DataContext"/> gebunden wird. 
        /// </summary>
        private void OnLoaded() {
            // Unregister first: the Loaded event can fire more than once, and registering the same
            // recipient and message type twice throws in WeakReferenceMessenger.
            WeakReferenceMessenger.Default.Unregister<OnSaveWIMandantMemoWindowMessage>(this);
            WeakReferenceMessenger.Default.Register<OnSaveWIMandantMemoWindowMessage>(this, (r, m) => {
                OnSaveMandantMemo(m.MandantID);
            });
            // Marks the form as having pending changes while it is open. It is reset on cancel and
            // after a successful save.
            AALGlobal.GLDatenGeaendert = true;
            EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
            using (AOApplikationContextCore contextApp = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString)) {
                AOApplikationContextCore.CheckDbConnectionOpen(contextApp);
                AlleSachbearbeiterLesen(contextApp);
                if (NeuModus) {
                    GetHoechsteMandantenID(contextApp);
                    // The resource text is followed by the number and a closing parenthesis. For
                    // example, with HoechsteMandantID 57 the text ends in " 57)".
                    ToolTipTextHoechsteMandantID = AOResource.TXT_Hoechste_Freie_MandantenID + " " + HoechsteMandantID.ToString() + ")";
                }
            }

            using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString)) {
                AOSystemContextCore.CheckDbConnectionOpen(contextSystem);
                ListPlz = ASYDBPlz.SelectAllFromListOrDB(contextSystem);
                ListAdressStaaten = ASYDBStaaten.SelectAllFromListOrDB(contextSystem, AALGlobal.GLBenutzerKonfigurationen.Sprache, false);
            }
            // Does nothing while MandantID is 0, so a new mandant keeps whatever image is set.
            SetImageInterneBemerkungen(MandantID);
            // The permission must be known before SetTitel, which picks the title and tooltip from
            // NurAnzeigen.
            SetNurAnzeigen();
            SetTitel();
            SetFocus();
        }

        /// <summary>
        /// Wird Befehl von <see cref="AbbruchCommand"/> in der XAML-Datei <see cref="UCMandantDetail.DataContext"/> gebunden wird. 
        /// </summary>
        private void AbbruchExecute() {
            // Cancel closes the detail view and refreshes the list. SpeichernExecute reuses this
            // after a successful write.
            var mess = WeakReferenceMessenger.Default.Send<UnLoadLockContentUCMainMandantViewModelMessage>(new UnLoadLockContentUCMainMandantViewModelMessage("unShowMandantDetail"));
            var mess1 = WeakReferenceMessenger.Default.Send<RefreshGridUCMandantViewModelMessage>(new RefreshGridUCMandantViewModelMessage());
            AALGlobal.GLDatenGeaendert = false;

        }

        /// <summary>
        /// Keine Frontend Schaltung und wird bestätigt
        /// </summary>
        public bool AbbruchCanExecute() {
            return true;
        }

        /// <summary>
        /// Wird im xaml der Befehl von <see cref="SpeichernCommand"/>.
        /// </summary>
        private void SpeichernExecute() {


            AALGlobal.SetMouseCursorToWait();
            try {
                var model = new AAPMOMandant();
                //Mandant
                model.AAPMAMandantID = MandantID;
                // A missing or 0 type is stored as 1, the same default used when loading and in
                // InitProperties.
                if (MandantTyp == null || MandantTyp == 0) { MandantTyp = 1; }
                model.AAPMAMandantTyp = MandantTyp;
                //Mandant
                model.AAPMAFirmenname = Firmenname.Trim();
                model.AAPMAFirmennameZusatz1 = FirmennameZusatz1.Trim();
                model.AAPMAName = Name.Trim();
                model.AAPMAVorname = Vorname.Trim();
                model.AAPMAZusatz = Zusatz.Trim();
                model.AAPMAStrasse = Strasse.Trim();
                model.AAPMAPostfach = Postfach.Trim();
                model.AAPMALokalitaet = Lokalitaet.Trim();
                model.AAPMAOrdnungsNrPlz = OrdnungsNrPlz;
                model.ASYMOAdressePlz = OrdnungsNrPlzSelectedItem;
                // If a lookup postcode is chosen, Plz and Ort come from the lookup entry and the
                // free-text fields are ignored. A positive ID with no selected item leaves the
                // model's Plz and Ort unset.
                if (OrdnungsNrPlz > 0) {
                    if (OrdnungsNrPlzSelectedItem != null) {
                        model.AAPMAPlz = OrdnungsNrPlzSelectedItem.ASYPZPlz.ToString();
                        model.AAPMAOrt = OrdnungsNrPlzSelectedItem.ASYPZOrt27;
                    }
                } else {
                    model.AAPMAPlz = Plz.Trim();
                    model.AAPMAOrt = Ort.Trim();
                }
                model.AAPMALandCD = LandCD;
                model.AAPMAUIDBFSPraefix = string.Empty;
                model.AAPMAUIDBFS = 0;
                // Any UID entered is stored with the prefix "CHE" plus the number split off by
                // UIDBFSSplitNummer. An empty UID is stored as an empty prefix and 0, which
                // loading reads back as no UID.
                if (!string.IsNullOrEmpty(UIDBFS)) {
                    model.AAPMAUIDBFSPraefix = "CHE";
                    model.AAPMAUIDBFS = AALGlobal.UIDBFSSplitNummer(UIDBFS);
                }
                model.AAPMAUIDBFSUnbekannt = UIDBFSUnbekannt;
                model.AAPMATelefon1 = Telefon1.Trim();
                model.AAPMATelefon2 = Telefon2.Trim();
                model.AAPMAFax = Fax.Trim();
                model.AAPMAEMail = EMail;
                model.AAPMAStatus = Status;
                model.AAPMAHofKunde = Hofkunde;
                // The chosen list entry wins. Otherwise the typed text is saved.
                if (!string.IsNullOrEmpty(SelectedSachbearbeiter)) {
                    model.AAPMASachbearbeiter = SelectedSachbearbeiter;
                } else {
                    model.AAPMASachbearbeiter = Sachbearbeiter.Trim();
                }
                model.AAPMAText1 = Text1.Trim();
                model.AAPMAText2 = Text2.Trim();
                model.AAPMAModulFibuAktiv = ModulFibuAktiv;
                model.AAPMAModulLohnAktiv = ModulLohnAktiv;
                using (var context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString)) {
                    AOApplikationContextCore.CheckDbConnectionOpen(context);
                    AAPDBMandant.InsertOderUpdate(context, model, NeuModus);
                    context.SaveChanges();
                }
                // Close and refresh first, then tell the list to replace the edited row or add the
                // new one.
                AbbruchExecute();
                AALGlobal.GLDatenGeaendert = false;
                if (!NeuModus) { //bearbeiten
                    var mess = WeakReferenceMessenger.Default.Send<SetOrAddInListUCMandantViewModelMessage>(new SetOrAddInListUCMandantViewModelMessage(model, MessageEnumListAction.Update, true));
                } else {
                    var mess1 = WeakReferenceMessenger.Default.Send<SetOrAddInListUCMandantViewModelMessage>(new SetOrAddInListUCMandantViewModelMessage(model, MessageEnumListAction.Add, false));
                }
            } catch (Microsoft.EntityFrameworkCore.DbUpdateException ex) {
                _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.GetBaseException().ToString(), AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
                OnPropertyChanged(MandantIDPropertyName);
                if (NeuModus) {
                    using (AOApplikationContextCore contextApp = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString)) {
                        AOApplikationContextCore.CheckDbConnectionOpen(contextApp);
                        GetHoechsteMandantenID(contextApp);
                        ToolTipTextHoechsteMandantID = AOResource.TXT_Hoechste_Freie_MandantenID + " " + HoechsteMandantID.ToString() + ")";
                    }
                }

            } catch (Exception ex) {
                _ = WinUIMessageBox.Show(Application.Current.MainWindow, ex.GetBaseException().ToString(), AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
            } finally {
                AALGlobal.SetMouseCursorToNull();
                SetFocus();
            }
        }
        /// <summary>
        /// Prüfung der Berechtigung mit <see cref="SetNurAnzeigen()"/> und Validierung <see cref="AllPropertiesValid"/> 
        /// </summary>
        public bool SpeichernCanExecute() {

            // Read-only users can never save, whatever the validation result.
            if (NurAnzeigen) {
                return false;
            }
            return AllPropertiesValid;
        }

        /// <summary>
        /// Wird Befehl von <see cref="NotizWindowCommand"/>.
        /// Ist das Fenster der internen Bemerkungen noch nicht in <see cref="GalneLor.AALKlassen.AALWindow"/> geöffnet, wird es geöffnet und dort eingetragen, sonst aktiviert.<br/>
        /// </summary>
        private void NotizWindowExecute() {
            var mess = WeakReferenceMessenger.Default.Send<SetFocusEelementUCMandantDetailViewModelMessage>(new SetFocusEelementUCMandantDetailViewModelMessage("textEditName"));
            if (this != null) {
                AALGlobal.SetMouseCursorToWait();
                // At most one note window per mandant: an existing one is brought to the front,
                // otherwise a new one is opened and registered.
                if (!AALWindow.FensterSuchenUndAktivieren(MandantID, AALWindow.WindowTyp.MandantInterneBemerkung)) {
                    WIMandantMemoWindow wIMandantMemoWindow = new WIMandantMemoWindow(MandantID);
                    wIMandantMemoWindow.Title = AAPDBMandant.AdresseToString(new AAPMOMandant() { AAPMAMandantID = MandantID }, false,true);
                    wIMandantMemoWindow.Show();
                    AALWindow.FensterInListeEintragen(MandantID, AALWindow.WindowTyp.MandantInterneBemerkung, wIMandantMemoWindow);
                }
                AALGlobal.SetMouseCursorToNull();
            }



        }

        /// <summary>
        /// Keine Frontend Schaltung und wird bestätigt
        /// </summary>
        public bool NotizWindowCanExecute() {
            return true;
        }

        private void SetHoechsteMandantIDExecute() {
            // Proposes the next number after the highest one read. This is valid only after
            // GetHoechsteMandantenID has run, which happens in new mode on load and after a failed
            // save.
            MandantID = HoechsteMandantID + 1;
        }
        /// <summary>
        /// Holt die Berechtigung des angemeldeten Benutzers für die Mandanten. Darf er Mandanten nur anzeigen, wird <see cref="NurAnzeigen"/> gesetzt.
        /// </summary>
        private void SetNurAnzeigen() {
            NurAnzeigen = false;
            NurAnzeigenInvers = true;
            // Permission lookup for the mandant object. Only the exact code Anzeigen makes the
            // form read-only; every other code leaves it editable.
            var lnrzugriff = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 10, 101000, 101010);
            if (lnrzugriff == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen) {
                NurAnzeigen = true;
                NurAnzeigenInvers = false;
            }
            // CanExecute depends on NurAnzeigen, so the button must be re-queried after it
            // changes.
            SpeichernCommand.NotifyCanExecuteChanged();

        }

        /// <summary>
        /// Prüft ob ein Neuanlage ist und Stellt es mit NeuModus fest und in neuanlage. <see cref="NeuModus"/><br/>
        /// Zuweisung von <see cref="Titel"/> und <see cref="ToolTipNotiz"/> über <see cref="AOResource"/>
        /// </summary>
        private void SetTitel() {
            // The note tooltip is set only for existing mandants, since a new one has no ID for
            // notes yet.
            if (!NeuModus) {
                if (NurAnzeigen) {
                    Titel = AOResource.ACE_MandantDetail_Titel_Anzeigen;
                    ToolTipNotiz = AOResource.TXT_Mandanten_Interne_Bemerkung_Anzeigen;
                } else {
                    Titel = AOResource.ACE_MandantDetail_Titel_Aendern;
                    ToolTipNotiz = AOResource.TXT_Interne_Bemerkung_Aendern;
                }
            } else {
                Titel = AOResource.ACE_MandantDetail_Titel_Neu;
            }

        }

        /// <summary>
        /// Setz den Fokus für die Tastatur grundsätzlich auf für Neuanlage textEditNummer
        /// und Bearbeiten auf textEditFirmenname für den Mandanten
        /// </summary>
        private void SetFocus() {
            if (NeuModus) {
                var mess = WeakReferenceMessenger.Default.Send<SetFocusEelementUCMandantDetailViewModelMessage>(new SetFocusEelementUCMandantDetailViewModelMessage("textEditNummer"));
            } else {
                var mess = WeakReferenceMessenger.Default.Send<SetFocusEelementUCMandantDetailViewModelMessage>(new SetFocusEelementUCMandantDetailViewModelMessage("textEditFirmenname"));
            }
        }

        /// <summary>
        /// Initialisiert die Properties ohne Sender Werte
        /// </summary>
        private void InitProperties() {
            MandantID = 0;
            MandantTyp = 1;
            if (ListTyp != null && ListTyp.Count > 0) {
                SelectedTyp = ListTyp.Find(f => f.ID == MandantTyp);
            }
            Firmenname = string.Empty;
            FirmennameZusatz1 = string.Empty;
            Name = string.Empty;
            Vorname = string.Empty;
            Zusatz = string.Empty;
            Strasse = string.Empty;
            Postfach = string.Empty;
            Lokalitaet = string.Empty;
            Plz = string.Empty;
            OrdnungsNrPlz = null;
            Ort = string.Empty;
            LandCD = string.Empty;
            UIDBFS = string.Empty;
            UIDBFSUnbekannt = false;
            Telefon1 = string.Empty;
            Telefon2 = string.Empty;
            Fax = string.Empty;
            EMail = string.Empty;
            Sachbearbeiter = string.Empty;
            SelectedSachbearbeiter = string.Empty;
            Status = true;
            Hofkunde = false;
            ModulFibuAktiv = true;
            ModulLohnAktiv = true;
            Text1 = string.Empty;
            Text2 = string.Empty;
        }

        /// <summary>
        /// Liest alle gespeicherten Sachbearbeiter über <see cref="AAPDBMandant.SelectAllSachbearbeiter"/> und schreibt sie in die Liste <see cref="ListSachbearbeiter"/>
        /// </summary>

        private void AlleSachbearbeiterLesen(AOApplikationContextCore pContextApplikation) {
            //Für die Comboboxedit das Sachbearbeiter
            ListSachbearbeiter.Clear();
            ListSachbearbeiter = AAPDBMandant.SelectAllSachbearbeiter(pContextApplikation);
        }

        /// <summary>
        /// Stellt die höchste Mandantennummer fest und speichert sie in <see cref="HoechsteMandantID"/>.
        /// </summary>
        /// <param name="pContextApplikation"></param>
        private void GetHoechsteMandantenID(AOApplikationContextCore pContextApplikation) {
            HoechsteMandantID = AAPDBMandant.SelectHoechsteMandantID(pContextApplikation);
        }

        /// <summary>
        /// Vergleicht aktuelle Mandantennummer der interen Bemerkungen und wenn stimmt, wird neue Bild gesetzt
        /// </summary>
        /// <param name="pMandantID"></param>
        private void OnSaveMandantMemo(int pMandantID) {
            if (MandantID == pMandantID) {
                SetImageInterneBemerkungen(pMandantID);
            }
        }

        /// <summary>
        /// Prüft ob in der Datenbank die interne Bemerkung vorhanden ist und zeigt mit dem Image im Button an.
        /// </summary>
        /// <param name="pMandantID"></param>
        private void SetImageInterneBemerkungen(int pMandantID) {
            if (pMandantID > 0) {
                using (AOApplikationContextCore context = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString)) {
                    AOApplikationContextCore.CheckDbConnectionOpen(context);
                    bool vorhanden = AAPDBMandantMemo.Exist(context, pMandantID);
                    if (vorhanden) {
                        ImageInterneBemerkungen = cImageInterneBemerkungenVorhanden;
                    } else {
                        ImageInterneBemerkungen = cImageInterneBemerkungenNichtVorhanden;
                    }
                }
            }
        }

        /// <summary>
        /// Das Dictonary <see cref="ValidProperties"/> wird mit den entsprechenden Bindings und ihren Startwerten initialisiert.
        /// </summary>
        private void InitValidateDictonary() {
            // Clear first, because Add throws on a duplicate key and this method runs for every
            // mandant that is loaded. Keys starting as false block saving until WPF has validated
            // them once; keys starting as true are optional or depend on the country.
            ValidProperties.Clear();
            ValidProperties.Add(MandantIDPropertyName, false);
            ValidProperties.Add(FirmennamePropertyName, false);
            ValidProperties.Add(NamePropertyName, false);
            ValidProperties.Add(LandCDPropertyName, false);
            ValidProperties.Add(OrdnungsNrPlzPropertyName, true);
            ValidProperties.Add(PlzPropertyName, true);
            ValidProperties.Add(OrtPropertyName, true);
            ValidProperties.Add(UIDBFSPropertyName, false);
            ValidProperties.Add(EMailPropertyName, true);




        }
        /// <summary>
        /// Prüft die <see cref="ValidProperties"/> Values in dem Dictonary ob alle Values true sind und setzt <see cref="AllPropertiesValid"/> entsprechend.
        /// </summary>
        private void ValidateProperties() {

            // A single false entry disables saving. An empty dictionary falls through and counts
            // as valid.
            foreach (var item in ValidProperties.Values) {
                if (item == false) {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;

        }

        /// <summary>
        /// Liest den Mandanten aus der Datenbank und zeigt seine Felder an.<br/>
        /// Ist der Mandant nicht vorhanden, wird <see cref="NeuModus"/> auf true gesetzt, sonst auf false.
        /// </summary>
        /// <param name="pMandant"></param>
        public void SetDatenMandantDetail(AAPMOMandant pMandant) {
            // Resets fields and validation state before loading, so nothing from the previously
            // shown mandant survives.
            InitProperties();
            InitValidateDictonary();
            using (AOApplikationContextCore pContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString)) {
                AOApplikationContextCore.CheckDbConnectionOpen(pContextApplikation);


                AAPMOMandant mandant = new AAPMOMandant();
                mandant = AAPDBMandant.SelectOne(pContextApplikation, pMandant);
                // If the lookup finds nothing, the form switches to new mode; the next branch
                // handles that case.
                NeuModus = false;
                if (mandant != null) {

                    //MandantDaten
                    MandantID = mandant.AAPMAMandantID;
                    MandantTyp = mandant.AAPMAMandantTyp;
                    if (MandantTyp == null || MandantTyp == 0) { MandantTyp = 1; }
                    if (ListTyp != null && ListTyp.Count > 0) {
                        SelectedTyp = ListTyp.Find(f => f.ID == MandantTyp);
                    }
                    Firmenname = mandant.AAPMAFirmenname;
                    FirmennameZusatz1 = mandant.AAPMAFirmennameZusatz1;
                    Name = mandant.AAPMAName;
                    Vorname = mandant.AAPMAVorname;
                    Zusatz = mandant.AAPMAZusatz;
                    Strasse = mandant.AAPMAStrasse;
                    Postfach = mandant.AAPMAPostfach;
                    Lokalitaet = mandant.AAPMALokalitaet;
                    Plz = mandant.AAPMAPlz;
                    LandCD = mandant.AAPMALandCD;
                    OrdnungsNrPlz = mandant.AAPMAOrdnungsNrPlz;
                    // The stored Plz and Ort are shown only when there is no lookup postcode.
                    // Otherwise the lookup entry supplies them, and the free-text fields stay
                    // empty.
                    if (OrdnungsNrPlz == null || OrdnungsNrPlz == 0) {
                        Plz = mandant.AAPMAPlz;
                        Ort = mandant.AAPMAOrt;
                    } else {
                        Plz = string.Empty;
                        Ort = string.Empty;
                    }
                    UIDBFS = string.Empty;
                    if (mandant.AAPMAUIDBFS > 0) {
                        UIDBFS = mandant.AAPMAUIDBFSPraefix + mandant.AAPMAUIDBFS.ToString();
                    }
                    UIDBFSUnbekannt = mandant.AAPMAUIDBFSUnbekannt;
                    Telefon1 = mandant.AAPMATelefon1;
                    Telefon2 = mandant.AAPMATelefon2;
                    Fax = mandant.AAPMAFax;
                    EMail = mandant.AAPMAEMail;
                    Status = mandant.AAPMAStatus;
                    Hofkunde = mandant.AAPMAHofKunde;
                    Sachbearbeiter = mandant.AAPMASachbearbeiter;
                    Text1 = mandant.AAPMAText1;
                    Text2 = mandant.AAPMAText2;
                    ModulFibuAktiv = mandant.AAPMAModulFibuAktiv;
                    ModulLohnAktiv = mandant.AAPMAModulLohnAktiv;
                } else { // wenn nicht vorhanden, Neu anlegen
                    NeuModus = true;
                    // Raised so the ID uniqueness rule, which applies only in new mode, is
                    // evaluated right away.
                    OnPropertyChanged(MandantIDPropertyName);
                    using (AOSystemContextCore contextSystem = new AOSystemContextCore(AALGlobal.GLDatenbankSystemConnectionString)) {
                        AOSystemContextCore.CheckDbConnectionOpen(contextSystem);
                        ListAdressStaaten = ASYDBStaaten.SelectAllFromListOrDB(contextSystem, AALGlobal.GLBenutzerKonfigurationen.Sprache, false);
                    }
                    // A new mandant defaults to Switzerland, if CH is among the loaded countries.
                    if (ListAdressStaaten.Count > 0) {
                        foreach (var item in ListAdressStaaten) {
                            if (item != null && item.ASYSTStaatCode == "CH") {
                                LandCD = item.ASYSTStaatCode;
                                break;
                            }
                        }
                    }
                }
                mandant = null;
            }

        }

        public string ValidationMandantDetail(string name) {
            string result = null;

            // The ID is checked only when creating a mandant. An existing mandant keeps its ID, so
            // looking it up would always find itself and report it as a duplicate.
            if (name == MandantIDPropertyName && NeuModus) {
                // An int can never give an empty string from ToString, so only the value 0
                // triggers the required message here.
                if (_mandantID == 0 || string.IsNullOrEmpty(_mandantID.ToString())) { return AOResource.VAL_MandantID_Muss; }
                using (AOApplikationContextCore pContextApplikation = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString)) {
                    AOApplikationContextCore.CheckDbConnectionOpen(pContextApplikation);
                    var model = AAPDBMandant.SelectOne(pContextApplikation, new AAPMOMandant { AAPMAMandantID = _mandantID });
                    // This is a database round trip on every validation pass of MandantID. A hit
                    // means the number is already taken.
                    if (model != null && MandantID == model.AAPMAMandantID) { return AOResource.VAL_MandantID_Eindeutig; }
                }

            }
            // Firmenname and Name share one rule: at least one of them must be filled. That is why
            // each setter also raises PropertyChanged for the other, so both error markers clear
            // together.
            if (name == FirmennamePropertyName && string.IsNullOrWhiteSpace(_firmenname) && string.IsNullOrWhiteSpace(_name)) { return AOResource.VAL_Firmenname_UndOder_Name_Muss; }
            if (name == NamePropertyName) {
                if (string.IsNullOrWhiteSpace(_firmenname) && string.IsNullOrWhiteSpace(_name)) { return AOResource.VAL_Firmenname_UndOder_Name_Muss; }
                // If Vorname is filled, Name is required, and the next check demands the reverse.
                // The Vorname setter raises Name, and Name raises Vorname, so both fields
                // revalidate.
                if (string.IsNullOrWhiteSpace(_name) && !string.IsNullOrWhiteSpace(_vorname)) { return AOResource.VAL_Name_muss_wenn_Vorname_erfasst; }
            }
            if (name == VornamePropertyName) {
                if (string.IsNullOrWhiteSpace(_vorname) && !string.IsNullOrWhiteSpace(_name)) { return AOResource.VAL_Vorname_muss_wenn_Name_erfasst; }
            }
            if (name == LandCDPropertyName && string.IsNullOrEmpty(_landCD)) { return AOResource.VAL_Land_Muss; }
            // For Swiss addresses the postcode must come from the lookup list (OrdnungsNrPlz).
            // Null or 0 counts as missing.
            if (name == OrdnungsNrPlzPropertyName && _landCD != null && _landCD == "CH") {
                if (_ordnungsNrPlz == null || _ordnungsNrPlz == 0 || string.IsNullOrEmpty(_ordnungsNrPlz.ToString())) { return AOResource.VAL_Plz_Muss; }
            }
            // Free-text Plz and Ort are required only for a non-empty country other than CH. With
            // no country set, only the LandCD rule fires.
            if (name == PlzPropertyName && !string.IsNullOrEmpty(_landCD) && _landCD !="CH" && string.IsNullOrWhiteSpace(_plz)) { return AOResource.VAL_Plz_Muss; }
            if (name == OrtPropertyName && !string.IsNullOrEmpty(_landCD) && _landCD != "CH" && string.IsNullOrWhiteSpace(_ort)) { return AOResource.VAL_Ort_Muss; }
            if (name == EMailPropertyName && !string.IsNullOrWhiteSpace(_eMail) && !AOUValidate.IsEmailFormat(_eMail)) {
                return AOResource.VAL_EMail_FormatUngueltig;
            }
            if (name == UIDBFSPropertyName) {
                // If "unknown" is not ticked, a UID is required. A null UIDBFSUnbekannt skips this
                // requirement.
                if (_uidBFSUnbekannt != null && (bool)_uidBFSUnbekannt == false && string.IsNullOrWhiteSpace(_uidBFS)) { return AOResource.VAL_UIDBFSNummer_Muss; }
                // The check digit is tested only at exactly 15 characters. Shorter or longer input
                // passes this test.
                if (!string.IsNullOrEmpty(_uidBFS) && _uidBFS.Length == 15 && !AOUValidate.IsUIDBFSPruefZifferOK(_uidBFS)) { return string.Format(AOResource.VAL_UIDBFS_NichtGueltig, _uidBFS); }
            }
            return result;

        }

        /// <summary>
        /// There is no object-level error; all messages are per property through the indexer.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// Wird für die Validierung verwendet. Es wird <see cref="ValidationMandantDetail(string)"/> aufgerufen und <see cref="ValidProperties"/> für das Property gesetzt.  
        /// Danach wird <see cref="ValidateProperties"/> aufgerufen.<br/>
        /// Hier findet das Binding aus der XAML-Datei <see cref="UCMandantDetail.DataContext"/> ab Binding_PropertyName statt. 
        /// </summary>
        /// <param name="name"></param>
        /// <returns>Strin.</returns>
        public string this[string name] {
            // IDataErrorInfo indexer: every time WPF queries a property, the result is recorded in
            // ValidProperties and AllPropertiesValid is recomputed. Each call therefore also
            // refreshes the save button's CanExecute, so validation and save enablement always
            // move together.
            get {
                string msg = null;
                msg = ValidationMandantDetail(name);

                // The indexer assignment adds the key if it is missing. Any bound property queried
                // through validation thus joins the dictionary with its own result, not only the
                // keys from InitValidateDictonary. For properties with no rule in
                // ValidationMandantDetail, msg is null, so they enter as true.
                ValidProperties[name] = string.IsNullOrEmpty(msg) ? true : false;

                ValidateProperties();
                SpeichernCommand.NotifyCanExecuteChanged();

                return msg;
            }

        }
        #region IAOCleanup
        public void AOCleanup() {

            // Resets the bound values and drops all message registrations so the messenger no
            // longer delivers to this instance.
            InitProperties();

            WeakReferenceMessenger.Default.Unregister<SetDatenMandantDetailUCMandantDetailViewModelMessage>(this);

            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
        #endregion
    }

}
