/*
 * Drives the module window's ribbon for one client. OnLoaded, run by LoadedCommand, registers
 * messenger handlers and reads the user's settings for the client. It then shows the Buchhaltung
 * and Lohn pages and items that rights and client flags allow, and picks the current period and
 * calendar year. Most menu commands just send a function id to the module content through the
 * messenger. A three-second timer polls an interface folder for chart-of-accounts archives, and
 * page changes after loading run a licence check. CloseExecute and AOCleanup undo the load:
 * settings saved, content released, timer stopped, handlers removed.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.BelnoLor.View;
using GalneLor.AALKlassen;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Global.Lizenzierung.V01;
using GalneLor.Lohn;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.Lizenzierung;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace GalneLor.BelnoLor.ViewModel
{
    public partial class UCMainModuleViewModel : ObservableRecipient, IAOCleanup, ISupportServices
    {

        #region private Fields

        /// <summary>
        /// Backing field of ServiceContainer. It stays null until that property is first read, and
        /// is then kept for the life of this view model.
        /// </summary>
        private IServiceContainer serviceContainer;

        /// <summary>
        /// Answer of the current close. CloseCallback sets it while the close-all-windows message
        /// is being handled, CloseExecute reads it right after, and the close-application
        /// notification handler in OnLoaded passes it back to its sender.
        /// </summary>
        private bool mAbbruchClose;
        /// <summary>
        /// The content view that each OnLoaded creates and publishes through ModulContent.
        /// CloseExecute calls its AOCleanup when it implements IAOCleanup, then drops it.
        /// </summary>
        private ContentControl mModulContent;

        // Notifikation Badge Kontenplan
        private int mAnzahlImportKontenplan;

        // Flag um Lizenzierungsprüfung auszuführen
        private bool mFlagCheckLizenzierung;

        // Timer für den Kontenplan-Import
        private DispatcherTimer mTimerKontenplanImport;

        #endregion

        #region Constructors

        /// <summary>
        /// The SetMandant handler is registered here rather than in OnLoaded. A client sent between
        /// creation and loading therefore already lands in Mandant, which OnLoaded then reads for
        /// every later step.
        /// </summary>
        public UCMainModuleViewModel()
        {
            //Nachrichten an das Hauptfenster
            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.SetMandantUCMainModuleViewModelMessage>(this);
            // The recipient-typed overload passes the view model in as r, so the lambda captures
            // nothing. The messenger's weak reference stays the only link from the messenger to
            // this instance.
            WeakReferenceMessenger.Default.Register<UCMainModuleViewModel, Utilities.AOMessage.SetMandantUCMainModuleViewModelMessage>(this, (r, m) =>
            {
                // WeakReferenceMessenger.Send calls handlers directly on the sender's thread, so
                // Mandant is set before the sender's Send call returns.
                r.SetMandant(m.Mandant);
            });

            //Commands
            LoadedCommand = new RelayCommand(OnLoaded);
            // CloseExecute has two overloads. RelayCommand takes an Action, so the parameterless
            // overload is the one bound here.
            CloseCommand = new RelayCommand(CloseExecute, CloseCanExecute);
            FernwartungGalneLorCommand = new RelayCommand(FernwartungGalneLorExecute, FernwartungGalneLorCanExecute);
            FernwartungFenteniaCommand = new RelayCommand(FernwartungFenteniaExecute, FernwartungFenteniaCanExecute);
            // Every CanExecute paired with a menu command in this class returns true. Whether an
            // item can be used is therefore decided by the IsVisible flags set from the user's
            // rights, not by the commands.
            FIPeriodenverwaltungCommand = new RelayCommand(FIPeriodenverwaltungExecute, FIPeriodenverwaltungCanExecute);
            FIKontenplanCommand = new RelayCommand(FIKontenplanExecute, FIKontenplanCanExecute);
            FIKontenplanImportCommand = new RelayCommand(FIKontenplanImportExecute, FIKontenplanImportCanExecute);
            LOKalenderjahrErfassenCommand = new RelayCommand(LOKalenderjahrErfassenExecute, LOKalenderjahrErfassenCanExecute);
            LOKalenderjahrCommand = new RelayCommand(LOKalenderjahrExecute, LOKalenderjahrCanExecute);
            LOPeriodenVerwaltungCommand = new RelayCommand(LOPeriodenVerwaltungExecute, LOPeriodenVerwaltungCanExecute);
            LOLohnVorerfassungCommand = new RelayCommand(LOLohnVorerfassungExecute, LOLohnVorerfassungCanExecute);
            LOLohnverarbeitungCommand = new RelayCommand(LOLohnverarbeitungExecute, LOLohnverarbeitungCanExecute);
            LOLohnAuszahlungCommand = new RelayCommand(LOLohnAuszahlungExecute, LOLohnAuszahlungCanExecute);
            LOLohnBuchungsbelegCommand = new RelayCommand(LOLohnBuchungsbelegExecute, LOLohnBuchungsbelegCanExecute);
            LOMitarbeiterStammCommand = new RelayCommand(LOMitarbeiterstammExecute, LOMitarbeiterstammCanExecute);
            LOLohnartenStammCommand = new RelayCommand(LOLohnartenstammExecute, LOLohnartenstammCanExecute);
            LOUnternehmenCommand = new RelayCommand(LOUnternehmenExecute, LOUnternehmenCanExecute);
            LOQuellensteuerKantoneTarifeCommand = new RelayCommand(LOQuellensteuerKantoneTarifeExecute, LOQuellensteuerKantoneTarifeCanExecute);
            LOQuellensteuerKorrekturenCommand = new RelayCommand(LOQuellensteuerKorrekturenExecute, LOQuellensteuerKorrekturenCanExecute);
            LOQuellensteuerKorrekturenELMCommand = new RelayCommand(LOQuellensteuerKorrekturenELMExecute, LOQuellensteuerKorrekturenELMCanExecute);
            LOFibuKontenplanDritteCommand = new RelayCommand(LOFibuKontenplanDritteExecute, LOFibuKontenplanDritteCanExecute);
            LOVersicherungenCommand = new RelayCommand(LOVersicherungenExecute, LOVersicherungenCanExecute);
            LOCodeTabellenCommand = new RelayCommand(LOCodeTabellenExecute, LOCodeTabellenCanExecute);
            LOReportDesignerCommand = new RelayCommand(LOReportDesignerExecute, LOReportDesignerCanExecute);
            LOAuswertungAHVLohnbescheinigungCommand = new RelayCommand(LOAuswertungAHVLohnbescheinigungExecute, LOAuswertungAHVLohnbescheinigungCanExecute);
            LOAuswertungAHVFreiePersonCommand = new RelayCommand(LOAuswertungAHVFreiePersonExecute, LOAuswertungAHVFreiePersonCanExecute);
            LOAuswertungUVGJahresabrechnungCommand = new RelayCommand(LOAuswertungUVGJahresabrechnungExecute, LOAuswertungUVGJahresabrechnungCanExecute);
            LOAuswertungUVGZAbrechnungCommand = new RelayCommand(LOAuswertungUVGZAbrechnungExecute, LOAuswertungUVGZAbrechnungCanExecute);
            LOAuswertungKTGAbrechnungCommand = new RelayCommand(LOAuswertungKTGAbrechnungExecute, LOAuswertungKTGAbrechnungCanExecute);
            LOAuswertungFAKAbrechnungCommand = new RelayCommand(LOAuswertungFAKAbrechnungExecute, LOAuswertungFAKAbrechnungCanExecute);
            LOAuswertungFAKDetailAbrechnungCommand = new RelayCommand(LOAuswertungFAKDetailAbrechnungExecute, LOAuswertungFAKDetailAbrechnungCanExecute);
            LOAuswertungLohnausweisCommand = new RelayCommand(LOAuswertungLohnausweisExecute, LOAuswertungLohnausweisCanExecute);
            LOAuswertungQuellensteuerCommand = new RelayCommand(LOAuswertungQuellensteuerExecute, LOAuswertungQuellensteuerCanExecute);
            LOAuswertungBfsCommand = new RelayCommand(LOAuswertungBfsExecute, LOAuswertungBfsCanExecute);
            LOAuswertungXMLCommand = new RelayCommand(LOAuswertungXMLExecute, LOAuswertungXMLCanExecute);
            LOAuswertungMonatlicheLohnartenRekapCommand = new RelayCommand(LOAuswertungMonatlicheLohnartenRekapExecute, LOAuswertungMonatlicheLohnartenRekapCanExecute);
            LOAuswertungLohnkontoCommand = new RelayCommand(LOAuswertungLohnkontoExecute, LOAuswertungLohnkontoCanExecute);
            LObarButtonItemELMLohnmeldungCommand = new RelayCommand(LObarButtonItemELMLohnmeldungExecute, LObarButtonItemELMLohnmeldungCanExecute);
            LOElektronischeLohnmeldungLogCommand = new RelayCommand(LOElektronischeLohnmeldungLogExecute, LOElektronischeLohnmeldungLogCanExecute);
            LOElektronischeLohnmeldungKonfigurationCommand = new RelayCommand(LOElektronischeLohnmeldungKonfigurationExecute, LOElektronischeLohnmeldungKonfigurationCanExecute);
            LODatensicherungErstellenCommand = new RelayCommand(LODatensicherungErstellenExecute, LODatensicherungErstellenCanExecute);
            LODatensicherungZurueckholenCommand = new RelayCommand(LODatensicherungZurueckholenExecute, LODatensicherungZurueckholenCanExecute);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Runs OnLoaded. That method unregisters each of its handlers before registering it again,
        /// so running this command a second time on the same instance does not meet the messenger's
        /// duplicate-registration error.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }

        public RelayCommand FernwartungGalneLorCommand { get; private set; }

        public RelayCommand FernwartungFenteniaCommand { get; private set; }

        /// <summary>
        /// Runs the parameterless CloseExecute. The same close is also reached by the
        /// UCMainModuleViewModelOnCloseApplication notification handled in OnLoaded.
        /// </summary>
        public RelayCommand CloseCommand { get; private set; }

        public RelayCommand FIPeriodenverwaltungCommand { get; private set; }

        public RelayCommand FIKontenplanCommand { get; private set; }

        public RelayCommand FIKontenplanImportCommand { get; private set; }

        public RelayCommand LOKalenderjahrErfassenCommand { get; private set; }

        public RelayCommand LOKalenderjahrCommand { get; private set; }

        public RelayCommand LOPeriodenVerwaltungCommand { get; private set; }

        public RelayCommand LOLohnVorerfassungCommand { get; private set; }

        public RelayCommand LOLohnverarbeitungCommand { get; private set; }

        public RelayCommand LOLohnAuszahlungCommand { get; private set; }

        public RelayCommand LOLohnBuchungsbelegCommand { get; private set; }

        public RelayCommand LOMitarbeiterCommand { get; private set; }

        public RelayCommand LOMitarbeiterStammCommand { get; private set; }

        public RelayCommand LOLohnartenStammCommand { get; private set; }

        public RelayCommand LOUnternehmenCommand { get; private set; }

        public RelayCommand LOQuellensteuerKantoneTarifeCommand { get; private set; }

        public RelayCommand LOQuellensteuerKorrekturenCommand { get; private set; }

        public RelayCommand LOQuellensteuerKorrekturenELMCommand { get; private set; }

        public RelayCommand LOFibuKontenplanDritteCommand { get; private set; }

        public RelayCommand LOVersicherungenCommand { get; private set; }

        public RelayCommand LOCodeTabellenCommand { get; private set; }

        public RelayCommand LOReportDesignerCommand { get; private set; }

        public RelayCommand LOAuswertungAHVLohnbescheinigungCommand { get; private set; }

        public RelayCommand LOAuswertungAHVFreiePersonCommand { get; private set; }

        public RelayCommand LOAuswertungUVGJahresabrechnungCommand { get; private set; }

        public RelayCommand LOAuswertungUVGZAbrechnungCommand { get; private set; }

        public RelayCommand LOAuswertungKTGAbrechnungCommand { get; private set; }

        public RelayCommand LOAuswertungFAKAbrechnungCommand { get; private set; }

        public RelayCommand LOAuswertungFAKDetailAbrechnungCommand { get; private set; }

        public RelayCommand LOAuswertungLohnausweisCommand { get; private set; }

        public RelayCommand LOAuswertungQuellensteuerCommand { get; private set; }

        public RelayCommand LOAuswertungBfsCommand { get; private set; }

        public RelayCommand LOAuswertungXMLCommand { get; private set; }

        public RelayCommand LOAuswertungMonatlicheLohnartenRekapCommand { get; private set; }

        public RelayCommand LOAuswertungLohnkontoCommand { get; private set; }

        public RelayCommand LObarButtonItemELMLohnmeldungCommand { get; private set; }

        public RelayCommand LOElektronischeLohnmeldungLogCommand { get; private set; }

        public RelayCommand LOElektronischeLohnmeldungKonfigurationCommand { get; private set; }

        public RelayCommand LODatensicherungErstellenCommand { get; private set; }

        public RelayCommand LODatensicherungZurueckholenCommand { get; private set; }

        #endregion

        #region Property's

        protected IServiceContainer ServiceContainer {
            get {
                // Created on first access and bound to this view model, so GetRequiredService can
                // find services registered for it.
                if(serviceContainer == null)
                    serviceContainer = new ServiceContainer(this);
                return serviceContainer;
            }
        }

        /// <summary>
        /// Explicit implementation for DevExpress ISupportServices. Service lookups through this
        /// view model, as in OnTimerTick and SendWindowsNotification, use the lazily created
        /// container above.
        /// </summary>
        IServiceContainer ISupportServices.ServiceContainer {
            get {
                return ServiceContainer;
            }
        }

        /// <summary>
        /// Each setter in this class passes a name constant like this one to OnPropertyChanged.
        /// Every constant's value must equal its property's name, or bindings on that property
        /// never see the change.
        /// </summary>
        public const string AUseWin8NotificationsIfAvailablePropertyName = "AUseWin8NotificationsIfAvailable";
        /// <summary>
        /// Copied from AALGlobal once, when the view model is created. Later changes to the global
        /// are not picked up, and setting this property does not write back to it.
        /// </summary>
        private bool _aUseWin8NotificationsIfAvailable = AALGlobal.GLUseWin8NotificationsIfAvailable;
        public bool AUseWin8NotificationsIfAvailable {
            get { return _aUseWin8NotificationsIfAvailable; }
            set {
                if(_aUseWin8NotificationsIfAvailable == value)
                    return;

                _aUseWin8NotificationsIfAvailable = value;
                OnPropertyChanged(AUseWin8NotificationsIfAvailablePropertyName);
            }
        }

        public const string MandantAngabenVisibilityPropertyName = "MandantAngabenVisibility";
        /// <summary>
        /// Starts true. It is written only through SetMandantAngabenVisibility, the handler for
        /// SetMandantAngabenVisibilityUCMainModuleViewModelMessage that OnLoaded registers.
        /// </summary>
        private bool _mandantAngabenVisibility = true;
        public bool MandantAngabenVisibility
        {
            get { return _mandantAngabenVisibility; }
            set
            {
                if (_mandantAngabenVisibility == value)
                    return;

                _mandantAngabenVisibility = value;
                OnPropertyChanged(MandantAngabenVisibilityPropertyName);
            }
        }

        public const string MandantPropertyName = "Mandant";
        /// <summary>
        /// Starts as an empty client rather than null. OnLoaded can therefore read AAPMAMandantID
        /// and the module flags even before a client was sent.
        /// </summary>
        private AAPMOMandant _mandant = new AAPMOMandant();
        public AAPMOMandant Mandant
        {
            get { return _mandant; }
            set
            {
                // Reference comparison: assigning the same instance again, even with changed
                // fields, raises no notification.
                if (_mandant == value)
                    return;

                _mandant = value;
                OnPropertyChanged(MandantPropertyName);
            }
        }

        public const string ModulContentPropertyName = "ModulContent";
        /// <summary>
        /// Starts as an empty ContentControl. OnLoaded replaces it with the module content view,
        /// and CloseExecute sets it to null.
        /// </summary>
        private ContentControl _modulContent = new ContentControl();
        public ContentControl ModulContent
        {
            get { return _modulContent; }
            set
            {
                if (_modulContent == value)
                    return;

                _modulContent = value;
                OnPropertyChanged(ModulContentPropertyName);
            }
        }

        public const string MandantenAngabenPropertyName = "MandantenAngaben";
        /// <summary>
        /// Address text of the client from AAPDBMandant.AdresseToString. OnLoaded rebuilds it with
        /// false as the third flag, and OnChangedLohnEinstellung rebuilds it with true.
        /// </summary>
        private string _mandantenAngaben = "";
        public string MandantenAngaben
        {
            get { return _mandantenAngaben; }
            set
            {
                if (_mandantenAngaben == value)
                    return;

                _mandantenAngaben = value;
                OnPropertyChanged(MandantenAngabenPropertyName);
            }
        }

        public const string SelectedRibbonPagePropertyName = "SelectedRibbonPage";
        /// <summary>
        /// Starts as a detached empty RibbonPage without a Tag. CheckLizenzierungModul does nothing
        /// while the Tag is null, and OnLoaded sets null here to clear the previous client's page.
        /// </summary>
        private RibbonPage _selectedRibbonPage = new RibbonPage();
        public RibbonPage SelectedRibbonPage
        {
            get { return _selectedRibbonPage; }
            set
            {
                if (_selectedRibbonPage == value)
                    return;

                _selectedRibbonPage = value;
                // The licence check below runs after the field and the notification are updated,
                // so CheckLizenzierungModul reads the Tag of the newly selected page.
                OnPropertyChanged(SelectedRibbonPagePropertyName);

                // Lizenzierung
                if(AALGlobal.GLLizenzierungAktiv && mFlagCheckLizenzierung)
                    CheckLizenzierungModul();

            }
        }

        public const string OpacityPropertyName = "Opacity";
        /// <summary>
        /// 1.0 means fully opaque. SetOpacity fills it from percent values carried by
        /// OpacityChangedUCMainModuleViewModelMessage.
        /// </summary>
        private double _opacity = 1.0;
        public double Opacity
        {
            get { return _opacity; }
            set
            {
                if (_opacity == value)
                    return;

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        #region Fibu

        public const string AktuellePeriodePropertyName = "AktuellePeriode";
        /// <summary>
        /// 0 stands for no period selected. The ListPerioden setter, PeriodeAktualisierenExecute
        /// after a restore and AOCleanup all set it to 0.
        /// </summary>
        private int _aktuellePeriode = 0;
        public int AktuellePeriode
        {
            get { return _aktuellePeriode; }
            set
            {
                if (_aktuellePeriode == value)
                    return;

                _aktuellePeriode = value;
                OnPropertyChanged(AktuellePeriodePropertyName);

                // The global copy is what other modules and CloseExecute read. It must always stay
                // equal to this property.
                AALGlobal.GLFIPeriodeID = value;

                // Message, dass sich die FIBu Periode geändert hat.
                Utilities.AOMessage.OnChangedFIPeriodeMessage onChangedFIPeriodeMessage = WeakReferenceMessenger.Default.Send<Utilities.AOMessage.OnChangedFIPeriodeMessage>();
            }
        }

        public const string ListPeriodenPropertyName = "ListPerioden";
        /// <summary>
        /// Replaced as a whole by OnLoaded and PeriodeAktualisierenExecute. The setter compares
        /// references, so each newly loaded collection always notifies.
        /// </summary>
        private ObservableCollection<AMAMOFIPeriode> _listPerioden = new ObservableCollection<AMAMOFIPeriode>();
        public ObservableCollection<AMAMOFIPeriode> ListPerioden
        {
            get { return _listPerioden; }
            set
            {
                if (_listPerioden == value)
                    return;

                _listPerioden = value;
                OnPropertyChanged(ListPeriodenPropertyName);

                // An empty list forces the period to 0 so no id from a previous client stays
                // selected. A null list leaves the period unchanged.
                if (_listPerioden != null && _listPerioden.Count == 0)
                    AktuellePeriode = 0;
            }
        }

        /// <summary>
        /// The constant is called FIIsVisiblePropertyName, but its value is FIRibbonPageIsVisible.
        /// The value is what OnPropertyChanged sends, and it matches the property's real name.
        /// </summary>
        public const string FIIsVisiblePropertyName = "FIRibbonPageIsVisible";
        private bool _fiRibbonPageIsVisible = false;
        public bool FIRibbonPageIsVisible
        {
            get { return _fiRibbonPageIsVisible; }
            set
            {
                if (_fiRibbonPageIsVisible == value)
                    return;

                _fiRibbonPageIsVisible = value;
                OnPropertyChanged(FIIsVisiblePropertyName);
            }
        }

        public const string FIRibbonPageIsSelectedPropertyName = "FIRibbonPageIsSelected";
        /// <summary>
        /// InitSelectedRibbonPage clears it, and OnLoaded sets it to false and then true to
        /// reselect the Buchhaltung page. The other IsSelected flags of this class follow the same
        /// pattern.
        /// </summary>
        private bool _fiRibbonPageIsSelected = false;
        public bool FIRibbonPageIsSelected
        {
            get { return _fiRibbonPageIsSelected; }
            set
            {
                if (_fiRibbonPageIsSelected == value)
                    return;

                _fiRibbonPageIsSelected = value;
                OnPropertyChanged(FIRibbonPageIsSelectedPropertyName);
            }
        }

        public const string FIPeriodenVerwaltungIsVisiblePropertyName = "FIPeriodenVerwaltungIsVisible";
        /// <summary>
        /// Written only by FIFunktionenJeNachBerechtigungAnzeigen, from its first permission
        /// lookup. It stays false for a user or client whose Buchhaltung page is hidden, because
        /// that method is then not called.
        /// </summary>
        private bool _fiPeriodenVerwaltungIsVisible = false;
        public bool FIPeriodenVerwaltungIsVisible
        {
            get { return _fiPeriodenVerwaltungIsVisible; }
            set
            {
                if (_fiPeriodenVerwaltungIsVisible == value)
                    return;

                _fiPeriodenVerwaltungIsVisible = value;
                OnPropertyChanged(FIPeriodenVerwaltungIsVisiblePropertyName);
            }
        }

        public const string FIKontenplanVerwaltungIsVisiblePropertyName = "FIKontenplanVerwaltungIsVisible";
        /// <summary>
        /// Like FIPeriodenVerwaltungIsVisible, this is written only by
        /// FIFunktionenJeNachBerechtigungAnzeigen, here from its second permission lookup.
        /// </summary>
        private bool _fiKontenplanVerwaltungIsVisible = false;
        public bool FIKontenplanVerwaltungIsVisible
        {
            get { return _fiKontenplanVerwaltungIsVisible; }
            set
            {
                if (_fiKontenplanVerwaltungIsVisible == value)
                    return;

                _fiKontenplanVerwaltungIsVisible = value;
                OnPropertyChanged(FIKontenplanVerwaltungIsVisiblePropertyName);
            }
        }

        public const string AnzahlImportKontenplanPropertyName = "AnzahlImportKontenplan";
        /// <summary>
        /// Null until the first timer tick. After that, each tick sets the number of waiting files,
        /// or 0 when none wait.
        /// </summary>
        private int? _anzahlImportKontenplan;
        public int? AnzahlImportKontenplan
        {
            get
            {
                return _anzahlImportKontenplan;
            }
            set
            {
                if (_anzahlImportKontenplan == value)
                    return;

                _anzahlImportKontenplan = value;
                OnPropertyChanged(AnzahlImportKontenplanPropertyName);
            }
        }

        public const string TooltipFibuBadgeAnzahlImportKontenplanPropertyName = "TooltipFibuBadgeAnzahlImportKontenplan";
        /// <summary>
        /// Filled by the timer with the singular or plural text. It is set to null when the badge
        /// hides.
        /// </summary>
        private string _tooltipFibuBadgeAnzahlImportKontenplan = string.Empty;
        public string TooltipFibuBadgeAnzahlImportKontenplan
        {
            get => _tooltipFibuBadgeAnzahlImportKontenplan;
            set
            {
                if (_tooltipFibuBadgeAnzahlImportKontenplan == value)
                    return;

                _tooltipFibuBadgeAnzahlImportKontenplan = value;
                OnPropertyChanged(TooltipFibuBadgeAnzahlImportKontenplanPropertyName);
            }
        }

        public const string VisibilityFibuBadgeAnzahlImportKontenplanPropertyName = "VisibilityFibuBadgeAnzahlImportKontenplan";
        /// <summary>
        /// Hidden, not Collapsed, so the badge keeps its layout space while invisible. Each tick
        /// sets it from the file count, and OnLoaded and AOCleanup hide it again.
        /// </summary>
        private Visibility _visibilityFibuBadgeAnzahlImportKontenplan = Visibility.Hidden;
        public Visibility VisibilityFibuBadgeAnzahlImportKontenplan
        {
            get => _visibilityFibuBadgeAnzahlImportKontenplan;
            set
            {
                if (_visibilityFibuBadgeAnzahlImportKontenplan == value)
                    return;

                _visibilityFibuBadgeAnzahlImportKontenplan = value;
                OnPropertyChanged(VisibilityFibuBadgeAnzahlImportKontenplanPropertyName);
            }
        }

        #endregion

        #region Bank

        public const string BEIsVisiblePropertyName = "BERibbonPageIsVisible";
        /// <summary>
        /// The initial true lasts only until OnLoaded sets this flag in its Bank permission block.
        /// </summary>
        private bool _beRibbonPageIsVisible = true;
        public bool BERibbonPageIsVisible
        {
            get { return _beRibbonPageIsVisible; }
            set
            {
                if (_beRibbonPageIsVisible == value)
                    return;

                _beRibbonPageIsVisible = value;
                OnPropertyChanged(BEIsVisiblePropertyName);
            }
        }

        public const string BERibbonPageIsSelectedPropertyName = "BERibbonPageIsSelected";
        private bool _beRibbonPageIsSelected = false;
        public bool BERibbonPageIsSelected
        {
            get { return _beRibbonPageIsSelected; }
            set
            {
                if (_beRibbonPageIsSelected == value)
                    return;

                _beRibbonPageIsSelected = value;
                OnPropertyChanged(BERibbonPageIsSelectedPropertyName);
            }
        }

        #endregion

        #region  Kasse

        public const string EBIsVisiblePropertyName = "EBRibbonPageIsVisible";
        /// <summary>
        /// The initial true lasts only until OnLoaded sets this flag in its Kasse permission block.
        /// </summary>
        private bool _eBRibbonPageIsVisible = true;
        public bool EBRibbonPageIsVisible
        {
            get { return _eBRibbonPageIsVisible; }
            set
            {
                if (_eBRibbonPageIsVisible == value)
                    return;

                _eBRibbonPageIsVisible = value;
                OnPropertyChanged(EBIsVisiblePropertyName);
            }
        }

        public const string EBRibbonPageIsSelectedPropertyName = "EBRibbonPageIsSelected";
        private bool _eBRibbonPageIsSelected = false;
        public bool EBRibbonPageIsSelected
        {
            get { return _eBRibbonPageIsSelected; }
            set
            {
                if (_eBRibbonPageIsSelected == value)
                    return;

                _eBRibbonPageIsSelected = value;
                OnPropertyChanged(EBRibbonPageIsSelectedPropertyName);
            }
        }

        #endregion

        #region Anlagebuchhaltung

        public const string FARibbonPageIsVisiblePropertyName = "FARibbonPageIsVisible";
        /// <summary>
        /// The initial true lasts only until OnLoaded sets this flag in its Anlagen permission
        /// block.
        /// </summary>
        private bool _faRibbonPageIsVisible = true;
        public bool FARibbonPageIsVisible
        {
            get { return _faRibbonPageIsVisible; }
            set
            {
                if (_faRibbonPageIsVisible == value)
                    return;

                _faRibbonPageIsVisible = value;
                OnPropertyChanged(FARibbonPageIsVisiblePropertyName);
            }
        }

        public const string FARibbonPageIsSelectedPropertyName = "FARibbonPageIsSelected";
        private bool _faRibbonPageIsSelected = false;
        public bool FARibbonPageIsSelected
        {
            get { return _faRibbonPageIsSelected; }
            set
            {
                if (_faRibbonPageIsSelected == value)
                    return;

                _faRibbonPageIsSelected = value;
                OnPropertyChanged(FARibbonPageIsSelectedPropertyName);
            }
        }

        #endregion

        #region Lohn

        public const string AktuellesKalenderJahrPropertyName = "AktuellesKalenderJahr";
        /// <summary>
        /// 0 means no year selected. KalenderjahrAktualisierenExecute sets 1900 as a passing value
        /// after a restore, before SetAktuellesKalenderjahr picks the real year.
        /// </summary>
        private int _aktuellesKalenderJahr = 0;
        public int AktuellesKalenderJahr
        {
            get { return _aktuellesKalenderJahr; }
            set
            {
                if (_aktuellesKalenderJahr == value)
                    return;

                _aktuellesKalenderJahr = value;
                OnPropertyChanged(AktuellesKalenderJahrPropertyName);

                // The global copy is used by payroll processing (LOLohnverarbeitungExecute) and
                // saved on close.
                AALGlobal.GLLOKalenderJahr = value;

                // LOHN-Message senden
                Utilities.AOMessage.OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage onChangedLOGeschaeftsJahrMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage());
            }
        }

        public const string ListKalenderJahrPropertyName = "ListKalenderJahr";
        /// <summary>
        /// Loaded unsorted. SetAktuellesKalenderjahr only searches it by value and takes its last
        /// fallback from the database, so the order of the entries does not matter.
        /// </summary>
        private ObservableCollection<AMAMOLOKalenderjahr> _listKalenderJahr = new ObservableCollection<AMAMOLOKalenderjahr>();
        public ObservableCollection<AMAMOLOKalenderjahr> ListKalenderJahr
        {
            get { return _listKalenderJahr; }
            set
            {
                if (_listKalenderJahr == value)
                    return;

                _listKalenderJahr = value;
                OnPropertyChanged(ListKalenderJahrPropertyName);

                // An empty list resets the year to 0, and a null list leaves it unchanged,
                // matching ListPerioden.
                if (_listKalenderJahr != null && _listKalenderJahr.Count == 0)
                    AktuellesKalenderJahr = 0;
            }
        }

        public const string LORibbonPageIsVisiblePropertyName = "LORibbonPageIsVisible";
        /// <summary>
        /// True only when the user has a payroll right other than KeinZugriff and the client has
        /// AAPMAModulLohnAktiv. OnLoaded sets it for each client.
        /// </summary>
        private bool _loRibbonPageIsVisible = false;
        public bool LORibbonPageIsVisible
        {
            get { return _loRibbonPageIsVisible; }
            set
            {
                if (_loRibbonPageIsVisible == value)
                    return;

                _loRibbonPageIsVisible = value;
                OnPropertyChanged(LORibbonPageIsVisiblePropertyName);
            }
        }

        public const string LORibbonPageIsSelectedPropertyName = "LORibbonPageIsSelected";
        private bool _loRibbonPageIsSelected = false;
        public bool LORibbonPageIsSelected
        {
            get { return _loRibbonPageIsSelected; }
            set
            {
                if (_loRibbonPageIsSelected == value)
                    return;

                _loRibbonPageIsSelected = value;
                OnPropertyChanged(LORibbonPageIsSelectedPropertyName);
            }
        }

        public const string LOKalenderjahrIsVisiblePropertyName = "LOKalenderjahrIsVisible";
        /// <summary>
        /// This flag and the item flags below are written by
        /// LOFunktionenJeNachBerechtigungAnzeigen. The withholding-tax, Kontenplan Dritte and
        /// booking-voucher flags are also rewritten by OnChangedLohnEinstellung through the same
        /// helper methods.
        /// </summary>
        private bool _loKalenderjahrIsVisible = false;
        public bool LOKalenderjahrIsVisible
        {
            get { return _loKalenderjahrIsVisible; }
            set
            {
                if (_loKalenderjahrIsVisible == value)
                    return;

                _loKalenderjahrIsVisible = value;
                OnPropertyChanged(LOKalenderjahrIsVisiblePropertyName);
            }
        }

        public const string LOMitarbeiterstammIsVisiblePropertyName = "LOMitarbeiterstammIsVisible";
        /// <summary>
        /// The only payroll item flag that starts true. It keeps that value until
        /// LOFunktionenJeNachBerechtigungAnzeigen sets it from the user's right.
        /// </summary>
        private bool _loMitarbeiterstammIsVisible = true;
        public bool LOMitarbeiterstammIsVisible
        {
            get { return _loMitarbeiterstammIsVisible; }
            set
            {
                if (_loMitarbeiterstammIsVisible == value)
                    return;

                _loMitarbeiterstammIsVisible = value;
                OnPropertyChanged(LOMitarbeiterstammIsVisiblePropertyName);
            }
        }

        public const string LOUnternehmenIsVisiblePropertyName = "LOUnternehmenIsVisible";
        private bool _loUnternehmenIsVisible = false;
        public bool LOUnternehmenIsVisible
        {
            get { return _loUnternehmenIsVisible; }
            set
            {
                if (_loUnternehmenIsVisible == value)
                    return;

                _loUnternehmenIsVisible = value;
                OnPropertyChanged(LOUnternehmenIsVisiblePropertyName);
            }
        }

        public const string LOVersicherungenIsVisiblePropertyName = "LOVersicherungenIsVisible";
        private bool _loVersicherungenIsVisible = false;
        public bool LOVersicherungenIsVisible
        {
            get { return _loVersicherungenIsVisible; }
            set
            {
                if (_loVersicherungenIsVisible == value)
                    return;

                _loVersicherungenIsVisible = value;
                OnPropertyChanged(LOVersicherungenIsVisiblePropertyName);
            }
        }

        public const string LOLohnartenstammIsVisiblePropertyName = "LOLohnartenstammIsVisible";
        private bool _loLohnartenstammIsVisible = false;
        public bool LOLohnartenstammIsVisible
        {
            get { return _loLohnartenstammIsVisible; }
            set
            {
                if (_loLohnartenstammIsVisible == value)
                    return;

                _loLohnartenstammIsVisible = value;
                OnPropertyChanged(LOLohnartenstammIsVisiblePropertyName);
            }
        }
        
        public const string LOQuellensteuerIsVisiblePropertyName = "LOQuellensteuerIsVisible";
        /// <summary>
        /// True only with a right other than KeinZugriff and a loaded payroll client whose
        /// AMAMLQSTAktiv is true. It is recomputed whenever the company payroll settings change.
        /// </summary>
        private bool _loQuellensteuerIsVisible = false;
        public bool LOQuellensteuerIsVisible
        {
            get { return _loQuellensteuerIsVisible; }
            set
            {
                if (_loQuellensteuerIsVisible == value)
                    return;

                _loQuellensteuerIsVisible = value;
                OnPropertyChanged(LOQuellensteuerIsVisiblePropertyName);
            }
        }

        public const string LOQuellensteuerKorrekturIsVisiblePropertyName = "LOQuellensteuerKorrekturIsVisible";
        /// <summary>
        /// Same rule as LOQuellensteuerIsVisible, but decided by a permission lookup of its own.
        /// </summary>
        private bool _loQuellensteuerKorrekturIsVisible = false;
        public bool LOQuellensteuerKorrekturIsVisible
        {
            get { return _loQuellensteuerKorrekturIsVisible; }
            set
            {
                if (_loQuellensteuerKorrekturIsVisible == value)
                    return;

                _loQuellensteuerKorrekturIsVisible = value;
                OnPropertyChanged(LOQuellensteuerKorrekturIsVisiblePropertyName);
            }
        }
        
        public const string LOKontenplanDritteIsVisiblePropertyName = "LOKontenplanDritteIsVisible";
        /// <summary>
        /// True only when the right allows it and the client's AMAMLFibuVerknuepfung is
        /// VerknuepfungDritte.
        /// </summary>
        private bool _loKontenplanDritteIsVisible = false;
        public bool LOKontenplanDritteIsVisible
        {
            get { return _loKontenplanDritteIsVisible; }
            set
            {
                if (_loKontenplanDritteIsVisible == value)
                    return;

                _loKontenplanDritteIsVisible = value;
                OnPropertyChanged(LOKontenplanDritteIsVisiblePropertyName);
            }
        }

        public const string LOCodeTabellenIsVisiblePropertyName = "LOCodeTabellenIsVisible";
        private bool _loCodeTabellenIsVisible = false;
        public bool LOCodeTabellenIsVisible
        {
            get { return _loCodeTabellenIsVisible; }
            set
            {
                if (_loCodeTabellenIsVisible == value)
                    return;

                _loCodeTabellenIsVisible = value;
                OnPropertyChanged(LOCodeTabellenIsVisiblePropertyName);
            }
        }

        public const string LOVorerfassungIsVisiblePropertyName = "LOVorerfassungIsVisible";
        private bool _loVorerfassungIsVisible = false;
        public bool LOVorerfassungIsVisible
        {
            get { return _loVorerfassungIsVisible; }
            set
            {
                if (_loVorerfassungIsVisible == value)
                    return;

                _loVorerfassungIsVisible = value;
                OnPropertyChanged(LOVorerfassungIsVisiblePropertyName);
            }
        }

        public const string LOVLohnVerarbeitungIsVisiblePropertyName = "LOVLohnVerarbeitungIsVisible";
        private bool _loVLohnVerarbeitungIsVisible = false;
        public bool LOVLohnVerarbeitungIsVisible
        {
            get { return _loVLohnVerarbeitungIsVisible; }
            set
            {
                if (_loVLohnVerarbeitungIsVisible == value)
                    return;

                _loVLohnVerarbeitungIsVisible = value;
                OnPropertyChanged(LOVLohnVerarbeitungIsVisiblePropertyName);
            }
        }

        public const string LOVLohnAuszahlungIsVisiblePropertyName = "LOVLohnAuszahlungIsVisible";
        private bool _loVLohnAuszahlungIsVisible = false;
        public bool LOVLohnAuszahlungIsVisible
        {
            get { return _loVLohnAuszahlungIsVisible; }
            set
            {
                if (_loVLohnAuszahlungIsVisible == value)
                    return;

                _loVLohnAuszahlungIsVisible = value;
                OnPropertyChanged(LOVLohnAuszahlungIsVisiblePropertyName);
            }
        }

        public const string LOVLohnBuchungsbelegIsVisiblePropertyName = "LOVLohnBuchungsbelegIsVisible";
        /// <summary>
        /// True for every Fibu link mode except KeineVerknuepfung, as long as the right allows it.
        /// It is recomputed when the company settings change.
        /// </summary>
        private bool _loVLohnBuchungsbelegIsVisible = false;
        public bool LOVLohnBuchungsbelegIsVisible
        {
            get { return _loVLohnBuchungsbelegIsVisible; }
            set
            {
                if (_loVLohnBuchungsbelegIsVisible == value)
                    return;

                _loVLohnBuchungsbelegIsVisible = value;
                OnPropertyChanged(LOVLohnBuchungsbelegIsVisiblePropertyName);
            }
        }

        public const string LOVAuswertungenIsVisiblePropertyName = "LOVAuswertungenIsVisible";
        /// <summary>
        /// A single lookup governs the whole evaluations group. The individual evaluation commands
        /// have no visibility flags of their own.
        /// </summary>
        private bool _loVAuswertungenIsVisible = false;
        public bool LOVAuswertungenIsVisible
        {
            get { return _loVAuswertungenIsVisible; }
            set
            {
                if (_loVAuswertungenIsVisible == value)
                    return;

                _loVAuswertungenIsVisible = value;
                OnPropertyChanged(LOVAuswertungenIsVisiblePropertyName);
            }
        }

        public const string LOVElektronischeLohndatenmeldungIsVisiblePropertyName = "LOVElektronischeLohndatenmeldungIsVisible";
        private bool _loVElektronischeLohndatenmeldungIsVisible = false;
        public bool LOVElektronischeLohndatenmeldungIsVisible
        {
            get { return _loVElektronischeLohndatenmeldungIsVisible; }
            set
            {
                if (_loVElektronischeLohndatenmeldungIsVisible == value)
                    return;

                _loVElektronischeLohndatenmeldungIsVisible = value;
                OnPropertyChanged(LOVElektronischeLohndatenmeldungIsVisiblePropertyName);
            }
        }

        public const string LOVDatensicherungErstellenIsVisiblePropertyName = "LOVDatensicherungErstellenIsVisible";
        private bool _loVDatensicherungErstellenIsVisible = false;
        public bool LOVDatensicherungErstellenIsVisible
        {
            get { return _loVDatensicherungErstellenIsVisible; }
            set
            {
                if (_loVDatensicherungErstellenIsVisible == value)
                    return;

                _loVDatensicherungErstellenIsVisible = value;
                OnPropertyChanged(LOVDatensicherungErstellenIsVisiblePropertyName);
            }
        }

        public const string LOVDatensicherungZurueckHolenIsVisiblePropertyName = "LOVDatensicherungZurueckHolenIsVisible";
        private bool _loVDatensicherungZurueckHolenIsVisible = false;
        public bool LOVDatensicherungZurueckHolenIsVisible
        {
            get { return _loVDatensicherungZurueckHolenIsVisible; }
            set
            {
                if (_loVDatensicherungZurueckHolenIsVisible == value)
                    return;

                _loVDatensicherungZurueckHolenIsVisible = value;
                OnPropertyChanged(LOVDatensicherungZurueckHolenIsVisiblePropertyName);
            }
        }

        public const string LOVDatensicherungPageGroupIsVisiblePropertyName = "LOVDatensicherungPageGroupIsVisible";
        /// <summary>
        /// Derived, not looked up: true when at least one of the two backup items is visible.
        /// </summary>
        private bool _loVDatensicherungPageGroupIsVisible = false;
        public bool LOVDatensicherungPageGroupIsVisible
        {
            get { return _loVDatensicherungPageGroupIsVisible; }
            set
            {
                if (_loVDatensicherungPageGroupIsVisible == value)
                    return;

                _loVDatensicherungPageGroupIsVisible = value;
                OnPropertyChanged(LOVDatensicherungPageGroupIsVisiblePropertyName);
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// The steps run in this order: handlers, settings for the client, permission-driven pages
        /// with their lists, then the licence flag and the restored page. The first page change
        /// that can start a licence check is therefore the reselection of the last module, after
        /// the licence file was read.
        /// </summary>
        private void OnLoaded()
        {
            // Flag Lizenz
            mFlagCheckLizenzierung = false;

            // Listener abmelden und neu registrieren
            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.SetMandantAngabenVisibilityUCMainModuleViewModelMessage>(this);
            // Each Register is preceded by an Unregister of the same message type. The messenger
            // refuses a second registration of one recipient for one message type, and a repeated
            // OnLoaded would otherwise cause one.
            WeakReferenceMessenger.Default.Register<UCMainModuleViewModel, Utilities.AOMessage.SetMandantAngabenVisibilityUCMainModuleViewModelMessage>(this, (r, m) =>
            {
                // Only sets MandantAngabenVisibility; the address text itself is not rebuilt.
                r.SetMandantAngabenVisibility(m.MandantenAngabenAnzeigen);
            });

            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.OnChangedLOUnternehmenEinstellungen>(this);
            WeakReferenceMessenger.Default.Register<UCMainModuleViewModel, Utilities.AOMessage.OnChangedLOUnternehmenEinstellungen>(this, (r, m) =>
            {
                // Runs OnChangedLohnEinstellung. It recomputes the payroll items that depend on
                // client settings and closes the windows of functions that were switched off.
                r.OnChangedLohnEinstellung();
            });

            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.RefreshKalenderjahrUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<UCMainModuleViewModel, Utilities.AOMessage.RefreshKalenderjahrUCMainModulViewModelMessage>(this, (r, m) =>
            {
                // The Action string is passed on as it is. Only LohnDatensicherungEingelesen makes
                // KalenderjahrAktualisierenExecute do more than reload and revalidate.
                r.KalenderjahrAktualisierenExecute(m.Action);
            });

            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.RefreshFIPeriodeUCMainModulViewModel>(this);
            WeakReferenceMessenger.Default.Register<UCMainModuleViewModel, Utilities.AOMessage.RefreshFIPeriodeUCMainModulViewModel>(this, (r, m) =>
            {
                // As for the calendar year, only the action LohnDatensicherungEingelesen makes
                // PeriodeAktualisierenExecute reset the period and announce new data.
                r.PeriodeAktualisierenExecute(m.Action);
            });


            // Everything from here on runs inside one try. An exception ends the rest of the load
            // and leaves later pages and lists as they were. It is only logged, and the cursor is
            // reset in finally.
            try
            {
                // Subscribe to recieve AONotificationMessageAction messages.
                WeakReferenceMessenger.Default.Unregister<AOMessage.AONotificationMessageAction>(this);
                // This overload has no recipient type, so the lambda captures this. The handler
                // also receives the UCMainModulContentViewCloseAllFenster notification that
                // CloseExecute sends with the same message type, and the name test keeps it out of
                // that one. The surrounding try covers only the registration, not later runs of
                // the handler.
                WeakReferenceMessenger.Default.Register<AOMessage.AONotificationMessageAction>(this, (r, msg) =>
                {
                    // The sender of this notification gets mAbbruchClose back through its
                    // callback, so it learns whether closing the module was cancelled by an open
                    // window.
                    if(msg.Notification == "UCMainModuleViewModelOnCloseApplication")
                    {
                        // CloseExecute sets mAbbruchClose synchronously via CloseCallback before
                        // the result is passed on in the next line.
                        CloseExecute("Dummy");
                        // Hands the sender the flag left by this close: true when a content window
                        // refused to close.
                        msg.CallBack(mAbbruchClose);
                    }
                });

                // Message for the Opacity for BelnoLor
                WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.OpacityChangedUCMainModuleViewModelMessage>(this);
                // LOLohnverarbeitungExecute sends this message from this same view model. It dims
                // the window before the validation dialog and restores it with 100 afterwards.
                WeakReferenceMessenger.Default.Register<UCMainModuleViewModel, Utilities.AOMessage.OpacityChangedUCMainModuleViewModelMessage>(this, (r, m) =>
                {
                    r.SetOpacity(m.Opacity);
                });

                // Content für UC
                mModulContent = new UCMainModulContentView();

                // The last client id is written to the user configuration so the next start can
                // preselect it.
                if (Mandant != null)
                {
                    // Written before anything else for the client is loaded, so the id is stored
                    // even when a later step of the load throws.
                    AALGlobal.GLBenutzerKonfigurationen.LetzteMandantenID = Mandant.AAPMAMandantID;
                    AOUKonfigurationsDateien.SetBenutzerKonfigurationen(AALGlobal.GLBenutzerKonfigurationen);
                }

                // Alle Mandanten Einstellungen für den Benutzer lesen
                AALGlobal.GLBenutzerMandantKonfigurationen = new AALStrukBenutzerMandantKonfigurationen();
                // The new empty object replaces the previous client's settings before the read for
                // this client's id. The later steps take the last period, year and active module
                // from its FIBU, LOHN and ALLG sections.
                AOUKonfigurationsDateien.GetBenutzerMandantKonfigurationen(Mandant.AAPMAMandantID);

                // Lizenzierung einlesen
                if (AALGlobal.GLLizenzierungAktiv)
                    AOULizenzierungXML.GetAOLizenzierungXML(AALGlobal.GLAOMaschinenFingerprint.Fingerprint);

                // Nachrichten an das Hauptfenster
                Utilities.AOMessage.OnChangedMandantMainCenterViewModelMessage onChangedMandantMainCenterViewModelMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OnChangedMandantMainCenterViewModelMessage(Mandant)); 
                
                ModulContent = mModulContent;
                // Setting null clears the previous client's page. The licence check is still off
                // at this point.
                SelectedRibbonPage = null;
                // The badge stays hidden until a timer tick finds files. When the Buchhaltung page
                // is not shown, no timer is started and the badge stays hidden.
                VisibilityFibuBadgeAnzahlImportKontenplan = Visibility.Hidden;

                // Clearing every selection flag makes the later false-then-true toggles start from
                // a known state.
                InitSelectedRibbonPage();

                // FIBU
                Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode fiBerechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Buchhaltung, 200000, 200010);
                // The module ribbon page appears only with a right other than KeinZugriff and the
                // module enabled for the client.
                if (fiBerechtigung == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
                {
                    // No right: the page is hidden, and neither the periods nor the import timer
                    // are loaded for this client.
                    FIRibbonPageIsVisible = false;
                }
                else if (Mandant.AAPMAModulFibuAktiv == false)
                {
                    // The right is present but the module is off for the client: the page is
                    // hidden too, and the same steps are skipped.
                    FIRibbonPageIsVisible = false;
                }
                else
                {
                    // The item flags are set before the page is made visible, so the page never
                    // appears with items this user may not use.
                    FIFunktionenJeNachBerechtigungAnzeigen();
                    FIRibbonPageIsVisible = true;

                    // Clearing the current instance first empties any bound view at once, before
                    // the new collection is assigned.
                    ListPerioden.Clear();

                    // Each query block uses its own short-lived context. SetAktuellePeriode opens
                    // another one when it has to ask the database, because this one is already
                    // disposed by then.
                    using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                        // The assignment goes through the setter. An empty result also resets
                        // AktuellePeriode to 0, which the stored period assigned after this block
                        // overwrites.
                        ListPerioden = AMADBFIPeriode.SelectAll(dbContext);

                        // Wichtig
                        if (ListPerioden is not null &&  ListPerioden.Count > 0)
                            ListPerioden = new ObservableCollection<AMAMOFIPeriode>(ListPerioden.OrderByDescending(o => o.AMAPEDatumVon).ThenByDescending(o => o.AMAPEDatumBis));
                    }
                    // The stored period is assigned first so the first test in SetAktuellePeriode
                    // can look it up in the list. Each assignment runs the setter, so the
                    // period-changed message may go out twice: once for the stored id, once for
                    // the chosen one. With an empty list SetAktuellePeriode changes nothing, and
                    // the stored id stays.
                    AktuellePeriode = AALGlobal.GLBenutzerMandantKonfigurationen.FIBUBenutzerMandantKonfigurationen.LetzteBuchfuehrungsPeriode;
                    // The stored period is checked against the loaded list. A missing or stale id
                    // falls back to the period containing today, then to the newest one.
                    SetAktuellePeriode();
                    // The import counter starts at 0, so files already waiting raise one
                    // notification on the first tick.
                    mAnzahlImportKontenplan = 0;
                    // Started only when the Buchhaltung page is shown.
                    // StartTimerTickKozenstammImport first stops a timer left over from an earlier
                    // load.
                    StartTimerTickKozenstammImport();
                }

                // LOHN
                Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode loBerechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn, 600000, 600010);
                // Same two-step rule as for Buchhaltung: both a right other than KeinZugriff and
                // AAPMAModulLohnAktiv are needed.
                if (loBerechtigung == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
                {
                    LORibbonPageIsVisible = false;
                }
                else if (Mandant.AAPMAModulLohnAktiv == false)
                {
                    LORibbonPageIsVisible = false;
                }
                else
                {
                    // Item flags are set before the page becomes visible, as for Buchhaltung. The
                    // withholding-tax and Fibu-link items also read GLMandantLohn at this point.
                    LOFunktionenJeNachBerechtigungAnzeigen();
                    LORibbonPageIsVisible = true;

                    // Clearing the old instance empties any bound list at once, before the new
                    // collection replaces it.
                    ListKalenderJahr.Clear();
                    using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                        // Unlike the periods, the years are not sorted, because
                        // SetAktuellesKalenderjahr does not depend on their order.
                        ListKalenderJahr = AMADBLOKalenderjahr.SelectAll(dbContext);
                    }
                    // The stored year goes in first, then SetAktuellesKalenderjahr checks it
                    // against the list. Like the period, each assignment is announced, so
                    // listeners may see the stored year before the chosen one.
                    AktuellesKalenderJahr = AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.LetztesKalenderjahr;
                    SetAktuellesKalenderjahr();
                }

                // KASSE
                Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode eBBerechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Kasse, 500000, 500010);
                if (eBBerechtigung == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
                {
                    EBRibbonPageIsVisible = false;
                }
                else
                {
                    EBRibbonPageIsVisible = false;
                }

                // Anlagen  
                Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode faBerechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Anlagen, 400000, 400010);
                if (faBerechtigung == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
                {
                    FARibbonPageIsVisible = false;
                }
                else
                {
                    FARibbonPageIsVisible = false;
                }

                // Bank      
                Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode beBerechtigung = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID, (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Bank, 300000, 300010);
                if (beBerechtigung == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
                {
                    BERibbonPageIsVisible = false;
                }
                else
                {
                    BERibbonPageIsVisible = false;
                }

                // Flag Lizenz
                mFlagCheckLizenzierung = true;

                // Without the ALLG section no page is selected at all, and every IsSelected flag
                // stays false from InitSelectedRibbonPage.
                if (AALGlobal.GLBenutzerMandantKonfigurationen is not null && AALGlobal.GLBenutzerMandantKonfigurationen.ALLGBenutzerMandantKonfigurationen is not null)
                {
                    // The names compared here are page Tags that CloseExecute stored as
                    // LetztesAktiveModul. They have to match the Tag values of the ribbon pages
                    // exactly.
                    if (AALGlobal.GLBenutzerMandantKonfigurationen.ALLGBenutzerMandantKonfigurationen.LetztesAktiveModul == "BUCHHALTUNG")
                    {
                        // A stored page that is hidden now, for lack of rights or because the
                        // module is off, is not selected, and no other page is chosen in its
                        // place.
                        if (FIRibbonPageIsVisible)
                        {
                            FIRibbonPageIsSelected = false;
                            // Setting the flag to false and then to true forces a change
                            // notification even when the page was already marked selected, so the
                            // view reselects the Buchhaltung page. A single assignment of true
                            // would be swallowed by the equality guard in the setter.
                            FIRibbonPageIsSelected = true;
                        }
                    }
                    else if (AALGlobal.GLBenutzerMandantKonfigurationen.ALLGBenutzerMandantKonfigurationen.LetztesAktiveModul == "LOHN")
                    {
                        if (LORibbonPageIsVisible)
                        {
                            LORibbonPageIsSelected = false;
                            // The same false-then-true toggle forces the Lohn page to be
                            // reselected even if the flag was already true, because the setter
                            // only raises a notification on a real change.
                            LORibbonPageIsSelected = true;
                        }
                    }
                    else
                    {
                        // Example: with nothing stored and both pages visible, Lohn is selected;
                        // with only Buchhaltung visible, Buchhaltung is selected; with neither
                        // visible, nothing is selected.
                        if (LORibbonPageIsVisible)
                        {
                            LORibbonPageIsSelected = false;
                            // With no stored module, or a stored name other than "BUCHHALTUNG" or
                            // "LOHN", the Lohn page is preferred over Buchhaltung. The toggle
                            // again guarantees a notification.
                            LORibbonPageIsSelected = true;
                        }
                        else if (FIRibbonPageIsVisible)
                        {
                            FIRibbonPageIsSelected = false;
                            FIRibbonPageIsSelected = true;
                        }
                    }
                }

                // Built after all pages are set. If an earlier step throws, the previous client's
                // address text stays.
                MandantenAngaben = AAPDBMandant.AdresseToString(Mandant, false, false);

                // Focus setzen
                Utilities.AOMessage.SetFocusEelementUCMainModuleViewMessage setFocusEelementUCMainModuleViewMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.SetFocusEelementUCMainModuleViewMessage("Dummy"));

            }
            catch (Exception ex)
            {
                // Errors during loading are only logged. The cursor is still reset in finally.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                // Resets the cursor whether or not loading failed. OnLoaded itself never sets the
                // wait cursor, so this clears any wait cursor still set when the load ends.
                AALGlobal.SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Clears every module page selection before the permission checks decide visibility.
        /// </summary>
        private void InitSelectedRibbonPage()
        {
            // Covers all five module pages, including Bank, Kasse and Anlagen, so no page stays
            // marked as selected from a previous client.
            FIRibbonPageIsSelected = false;
            BERibbonPageIsSelected = false;
            EBRibbonPageIsSelected = false;
            FARibbonPageIsSelected = false;
            LORibbonPageIsSelected = false;
        }

        #region Close

        /// <summary>
        /// Passed inside the close-all-windows message; a recipient answers true to cancel the
        /// close. If several recipients call it, each call overwrites the flag, so the last answer
        /// decides.
        /// </summary>
        private void CloseCallback(bool pResult)
        {
            // Reset first so a result from an earlier close cannot leak into this one. Only an
            // explicit true cancels.
            mAbbruchClose = false;

            if (pResult == true)
                mAbbruchClose = true;
        }

        /// <summary>
        /// Always true, so the close command is never disabled. A refusal shows up only inside
        /// CloseExecute, through mAbbruchClose.
        /// </summary>
        private bool CloseCanExecute()
        {
            return true;
        }

        /// <summary>
        /// The overload taking a string lets the notification handler in OnLoaded call close by a
        /// name. The argument is ignored.
        /// </summary>
        private void CloseExecute(string pAction)
        {
            CloseExecute();
        }

        /// <summary>
        /// The steps run in a fixed order: ask the content windows to close, make the optional
        /// backup, save the settings, clean up the content, reset the client's database version,
        /// tell the main window, clear the client and set the start module to read-only.
        /// </summary>
        private void CloseExecute()
        {
            // Alle offene Fenster im Content schliessen, wenn noch vorhanden.
            // Abfrage dieser Fenster, ob noch Änderungen vorhanden, die gespeichert sind. 
            AOMessage.AONotificationMessageAction actionNotificationMessage = WeakReferenceMessenger.Default.Send(new AOMessage.AONotificationMessageAction("UCMainModulContentViewCloseAllFenster", CloseCallback));
            // If any open window in the content refused to close, via the callback setting
            // mAbbruchClose, the whole close stops here. No backup, settings save or cleanup
            // happens.
            if (mAbbruchClose) return;

            // Datenbank sichern
            if (AALGlobal.GLBenutzerKonfigurationen.DBSicherungBeiProgrammendeAktiv)
                AOUDatensicherung.MandantDatensicherungErstellenDialog(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant);

            // Alle Einstellungen für den Benutzer schreiben
            if (SelectedRibbonPage is not null && SelectedRibbonPage.Tag is not null && AALGlobal.GLBenutzerMandantKonfigurationen is not null && AALGlobal.GLBenutzerMandantKonfigurationen.ALLGBenutzerMandantKonfigurationen is not null)
                AALGlobal.GLBenutzerMandantKonfigurationen.ALLGBenutzerMandantKonfigurationen.LetztesAktiveModul = SelectedRibbonPage.Tag.ToString();

            // Year and period are taken from the AALGlobal copies, which the AktuellesKalenderJahr
            // and AktuellePeriode setters keep in step.
            AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.LetztesKalenderjahr = AALGlobal.GLLOKalenderJahr;
            // Both values go into the settings that OnLoaded reads back as LetztesKalenderjahr and
            // LetzteBuchfuehrungsPeriode, so the next load of this client starts from them.
            AALGlobal.GLBenutzerMandantKonfigurationen.FIBUBenutzerMandantKonfigurationen.LetzteBuchfuehrungsPeriode = AALGlobal.GLFIPeriodeID;
            // Written under the same client id that OnLoaded used to read these settings, before
            // the content is cleaned up and the client is cleared.
            AOUKonfigurationsDateien.SetBenutzerMandantKonfigurationen(Mandant.AAPMAMandantID, AALGlobal.GLBenutzerMandantKonfigurationen);

            // IAOCleanup durchführen.
            IAOCleanup iAOCleanup = mModulContent as IAOCleanup;
            // Content that implements IAOCleanup gets the chance to release its own resources
            // before the reference is dropped.
            if (iAOCleanup != null)
                iAOCleanup.AOCleanup();

            // Both the field and the bound property are cleared so the view no longer holds the
            // content.
            mModulContent = null;
            // The next OnLoaded creates a fresh content view; this instance is not reused.
            ModulContent = null;

            // AktuelleDatenbankVersion auf 0 setzen
            AALVersion.AktuelleDatenbankVersionMandant = 0;

            // Nachrichten an das Hauptfenster
            switch (AALGlobal.GLStartModule)
            {
                // Which message closes the module depends on how the application was started.
                // Other start modes send nothing.
                case AALGlobal.AALStartModule.ACENetworkCenter:
                    // Kachel ACENetworkCenter anzeigen
                    WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.ActionTileCenterMainCenterModelMessage("center"));
                    break;

                case AALGlobal.AALStartModule.ACEMandant:
                    // Started from the client screen: the recipient of
                    // UnLoadLockContentUCMainMandantViewModelMessage gets the key
                    // unShowMandantModule to remove the module.
                    WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.UnLoadLockContentUCMainMandantViewModelMessage("unShowMandantModule"));
                    break;

                default:
                    break;
            }

            // Mandant löschen
            Utilities.AOMessage.OnChangedMandantMainCenterViewModelMessage onChangedMandantMainCenterViewModelMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OnChangedMandantMainCenterViewModelMessage(new AAPMOMandant()));

            // Modul nur gelesen
            AALGlobal.GLStartModule = AALGlobal.AALStartModule.ACEModulNurLesend;
        }

        #endregion
        #region FernwartungGalneLor

        /// <summary>
        /// Starts the remote support program and returns at once. A missing folder or file fails
        /// silently, any start error is only logged, and the wait cursor is reset in finally.
        /// </summary>
        private void FernwartungGalneLorExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();

                // The remote support tool starts only if both the folder and the executable exist.
                // Otherwise nothing happens and no message is shown.
                if (System.IO.Directory.Exists(AALGlobal.GLSoftwareFernwartungPfadName))
                {
                    if (AALGlobal.FileExist(AALGlobal.GLSoftwareFernwartungFilePfadAndNameSystem))
                    {
                        // The process is started without waiting for it, and its exit is not
                        // observed.
                        Process myProcess = new Process();
                        myProcess.StartInfo.FileName = AALGlobal.GLSoftwareFernwartungFilePfadAndNameSystem;
                        myProcess.Start();
                    }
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
        }

        private bool FernwartungGalneLorCanExecute()
        {
            return true;
        }

        #endregion
        #region FernwartungFentenia

        /// <summary>
        /// Same as FernwartungGalneLorExecute with the other executable. Both are checked against
        /// the same folder, GLSoftwareFernwartungPfadName.
        /// </summary>
        private void FernwartungFenteniaExecute()
        {
            try
            {
                AALGlobal.SetMouseCursorToWait();
                if (System.IO.Directory.Exists(AALGlobal.GLSoftwareFernwartungPfadName))
                {
                    if (AALGlobal.FileExist(AALGlobal.GLSoftwareFernwartungFenteniaFilePfadAndNameSystem))
                    {
                        Process myProcess = new Process();
                        myProcess.StartInfo.FileName = AALGlobal.GLSoftwareFernwartungFenteniaFilePfadAndNameSystem;
                        myProcess.Start();
                    }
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
        }

        private bool FernwartungFenteniaCanExecute()
        {
            return true;
        } 

        #endregion

        #region FIBU

        /// <summary>
        /// Reloads the periods with the same descending sort as OnLoaded.
        /// </summary>
        private void PeriodeAktualisierenExecute(string pAction)
        {
            // Reloads and revalidates for any action. After a restore the period is set to 0
            // first, so the following SetAktuellePeriode always changes it, and the chosen period
            // is announced even when it equals the one from before.
            ListPerioden.Clear();
            using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Unlike OnLoaded, the connection is not opened explicitly here before the query.
                ListPerioden = AMADBFIPeriode.SelectAll(dbContext);

                // Wichtig
                if (ListPerioden is not null && ListPerioden.Count > 0)
                    ListPerioden = new ObservableCollection<AMAMOFIPeriode>(ListPerioden.OrderByDescending(o => o.AMAPEDatumVon).ThenByDescending(o => o.AMAPEDatumBis));
            }

            // Nach der Datensicherung Einlesen
            if (pAction == "LohnDatensicherungEingelesen")
                AktuellePeriode = 0;

            // This runs before the data-changed message below, so listeners see the final period.
            SetAktuellePeriode();

            // Nach der Datensicherung Einlesen
            if (pAction == "LohnDatensicherungEingelesen")
            {
                // Nachricht senden, dass sich die Datenbasis für die FIBU geändert hat.
                Utilities.AOMessage.OnChangedFIAlleDatenUCMainModulViewModel onChangedFIAlleDatenUCMainModulViewModel = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OnChangedFIAlleDatenUCMainModulViewModel());
            }
        }

        /// <summary>
        /// Chooses the period in this order: stored id, period containing today, newest period. An
        /// empty or null list changes nothing.
        /// </summary>
        private void SetAktuellePeriode()
        {
            // Example with periods listed newest first as ids 12, 11 and 10: a stored 11 is kept.
            // A stored 3, with today inside period 12's dates, gives 12. A stored 3, with today in
            // none of them, gives the id returned by SelectNeuestePeriode.
            if (ListPerioden != null && ListPerioden.Count > 0)
            {
                // A single period is always taken, regardless of the stored id or today's date.
                if (ListPerioden.Count == 1)
                {
                    // Also replaces a stored id of 0 or one that belongs to another client.
                    AktuellePeriode = ListPerioden[0].AMAPEPeriodeID;
                }
                else
                {
                    bool found = false;

                    foreach (AMAMOFIPeriode periode in ListPerioden)
                    {
                        // A stored id is kept only if it occurs in the current list; its dates are
                        // not checked against today.
                        if (periode.AMAPEPeriodeID == AktuellePeriode)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        foreach (AMAMOFIPeriode periode in ListPerioden)
                        {
                            // The first period in list order that contains today wins. Because the
                            // list is sorted newest first, overlapping periods resolve to the
                            // later one.
                            if (AOUCalculateDate.Between(DateTime.Now, periode.AMAPEDatumVon, periode.AMAPEDatumBis))
                            {
                                found = true;
                                AktuellePeriode = periode.AMAPEPeriodeID;
                                break;
                            }
                        }
                    }

                    // When neither the stored id nor today's date match, the newest period comes
                    // from the database, not the list. If none is returned, AktuellePeriode keeps
                    // its unmatched value.
                    if (!found)
                    {
                        // Neuste Periode selektieren
                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                            // Needs its own open connection, because the context that filled the
                            // list was already disposed.
                            AMAMOFIPeriode neusteFIPeriode = AMADBFIPeriode.SelectNeuestePeriode(dbContext);
                            if (neusteFIPeriode is not null)
                                AktuellePeriode = neusteFIPeriode.AMAPEPeriodeID;
                        }
                    }
                }
            }
        }

        #region Menü FI Periode

        /// <summary>
        /// Sends the function id FIPeriodenverwaltung to the recipient of
        /// AllExecuteFunctionUCMainModulContentViewMMessage, and the returned message is not read.
        /// Every other menu Execute that sends this message follows the same pattern with its own
        /// id.
        /// </summary>
        private void FIPeriodenverwaltungExecute()
        {
            // allle Message an das UCMainModulContent-View
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.FIPeriodenverwaltung));
        } // FIPeriodenverwaltungExecute()

        private bool FIPeriodenverwaltungCanExecute()
        {
            return true;
        } // FIPeriodenverwaltungCanExecute()

        #endregion

        #region Menü FI Kontenplan

        private void FIKontenplanExecute()
        {
            // allle Message an das UCMainModulContent-View
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.FIKonten));
        } // FIKontenplanExecute()

        private bool FIKontenplanCanExecute()
        {
            return true;
        } // FIKontenplanCanExecute()

        private void FIKontenplanImportExecute()
        {
            // allle Message an das UCMainModulContent-View
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.FIKontenplanImport));
        } // FIKontenplanImportExecute()

        private bool FIKontenplanImportCanExecute()
        {
            return true;
        } // FIKontenplanImportCanExecute()

        #endregion

        #region Menü FI Buchungsfenster

        private bool FIBuchungsFensterCanExecute()
        {
            return true;
        } // FIBuchungsFensterCanExecute()

        #endregion

        #region Menü FI Buchungsjournal

        private bool FIBuchungsJournalCanExecute()
        {
            return true;
        } // FIBuchungsJournalCanExecute()

        #endregion

        #region Menü FI Funktion 3

        private bool FIFunktion3CanExecute()
        {
            return true;
        } // FIFunktion3CanExecute()

        #endregion

        #region Menü FI Anzeigemodus

        private bool FIAnzeigemodusCanExecute()
        {
            return true;
        } // FIAnzeigemodusCanExecute()

        #endregion

        /// <summary>
        /// Both items use the same first id with a different second id. Each lookup stands on its
        /// own, so a user may see one item without the other.
        /// </summary>
        private void FIFunktionenJeNachBerechtigungAnzeigen()
        {
            // The initial KeinZugriff is overwritten by each lookup below. Every item is visible
            // unless its right is KeinZugriff.
            Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode aktivitaet = Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff;

            // Periodenverwaltung
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Buchhaltung,
                                                                          201000, 201010);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
                FIPeriodenVerwaltungIsVisible = false;
            else
                FIPeriodenVerwaltungIsVisible = true;

            // Kontenplan
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Buchhaltung,
                                                                          201000, 201020);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
                FIKontenplanVerwaltungIsVisible = false;
            else
                FIKontenplanVerwaltungIsVisible = true;
        }

        /// <summary>
        /// Counts chart-of-accounts archives in the Fibu-to-Lohn subfolder of the configured
        /// interface folder.
        /// </summary>
        private int GetAnzahlImportKontenplan()
        {
            // Set by the first check that fails. Every later check and the file search are then
            // skipped, and the count stays 0.
            bool fehlerOhneMessage = false;
            int anzahlFile = 0;

            try
            {
                // Each level of the settings path is tested for null, and an empty folder string
                // counts as not configured.
                if (AALGlobal.GLBenutzerMandantKonfigurationen is not null && AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen is not null &&
                    AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle is not null && !string.IsNullOrEmpty(AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Verzeichnis))
                {
                    // Schnittstellenverzeichnis
                    string verzeichnis = AALGlobal.GLBenutzerMandantKonfigurationen.LOHNBenutzerMandantKonfigurationen.FibuSchnittstelle.Verzeichnis;

                    // Test das Verzeichnis existiert
                    if (!AALGlobal.PathExist(verzeichnis))
                    {
                        // Each failed precondition makes the method report 0 files without showing
                        // a message. Later checks are skipped once one fails.
                        fehlerOhneMessage = true;
                    }

                    // INI, wird Lohn und Fibu benötigt
                    if (!fehlerOhneMessage && !AALGlobal.FileExist(verzeichnis + "\\" + AALGlobal.GLFibuSchnittstelleINIFileName))
                    {
                        fehlerOhneMessage = true;
                    }

                    // Unterverzeichnis muss exsistieren
                    if (!fehlerOhneMessage && !AALGlobal.PathExist(verzeichnis + "\\" + AALGlobal.GLFibuSchnittstelleUnterVerzeichnisFibuToLohn))
                    {
                        fehlerOhneMessage = true;
                    }

                    // Eingabedateien zählen
                    string[] files = null;
                    // Example: with Kpl_a.zip, Kpl_b.zip.bak and Archiv.zip in the subfolder, the
                    // first two match and the count is 2. Files in deeper folders are never
                    // counted.
                    if (!fehlerOhneMessage)
                    {
                        // Only files in the top level of the subfolder count. The pattern
                        // "Kpl_*.zip*" also matches names with text after ".zip".
                        files = System.IO.Directory.GetFiles(verzeichnis + "\\" + AALGlobal.GLFibuSchnittstelleUnterVerzeichnisFibuToLohn, "Kpl_*.zip*", System.IO.SearchOption.TopDirectoryOnly);
                    }

                    if (files is not null && files.Count() > 0)
                    {
                        anzahlFile = files.Count();
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            // Returns 0 when no interface folder is configured, a precondition fails or an
            // exception is logged. The badge then hides instead of showing an error.
            return anzahlFile;
        }

        /// <summary>
        /// Starts the three-second poll that drives the import badge and notifications.
        /// </summary>
        private void StartTimerTickKozenstammImport()
        {
            // Each call replaces the timer: the old one is stopped and a new one gets its own Tick
            // handler, so only the newest timer ticks.
            try
            {
                if (mTimerKontenplanImport != null)
                    mTimerKontenplanImport.Stop();
                // The parameterless DispatcherTimer runs its Tick on the dispatcher of the thread
                // that creates it, so the handler can set bound properties directly.
                DispatcherTimer timer = new DispatcherTimer();
                mTimerKontenplanImport = timer;
                // A TimeSpan of (0 days, 0 h, 0 min, 3 s) means the import folder is polled every
                // three seconds on the UI dispatcher. Each call stops the previous timer and starts
                // a new one with its own handler.
                timer.Interval = new TimeSpan(0, 0, 0, 3);
                // While it runs, the timer keeps this view model reachable through its handler,
                // until AOCleanup stops it and clears the field.
                timer.Tick += new EventHandler(OnTimerTick);
                timer.Start();
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Every three seconds: count the waiting files, update the badge, and raise a notification
        /// when the count rose since the last tick.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            try
            {
                // The badge (visibility, count, tooltip) is always refreshed from the current file
                // count, independently of the pop-up decision below.
                int anzahTmpFile = GetAnzahlImportKontenplan();

                if (anzahTmpFile > 0)
                {
                    VisibilityFibuBadgeAnzahlImportKontenplan = Visibility.Visible;
                    AnzahlImportKontenplan = anzahTmpFile;

                    // The singular and plural resource texts are chosen by count. The count is
                    // passed as a string format argument.
                    if (anzahTmpFile == 1)
                    {
                        // Example: one waiting file uses the singular text with 1 filled in, three
                        // files use the plural text with 3.
                        TooltipFibuBadgeAnzahlImportKontenplan = string.Format(AOResource.TXT_Es_steht_Kontenplan_import_bereit, anzahTmpFile.ToString());
                    }
                    else
                    {
                        TooltipFibuBadgeAnzahlImportKontenplan = string.Format(AOResource.TXT_Es_stehen_Kontenplaene_import_bereit, anzahTmpFile.ToString());
                    }                    
                }
                else
                {
                    VisibilityFibuBadgeAnzahlImportKontenplan = Visibility.Hidden;
                    AnzahlImportKontenplan = 0;
                    // Count and tooltip are reset together with hiding, so a hidden badge never
                    // keeps a stale number.
                    TooltipFibuBadgeAnzahlImportKontenplan = null;
                }

                // A notification pops up only when the number of waiting files grows. If it stays
                // the same or shrinks, the counter just follows it, so a later increase notifies
                // again. Example: 0 -> 2 notifies, 2 -> 2 is silent, 2 -> 1 -> 3 notifies on the
                // step to 3.
                if (anzahTmpFile > mAnzahlImportKontenplan)
                {
                    // The new count is stored before the notification is built. If showing it
                    // fails, the same files do not trigger another attempt on the next tick.
                    mAnzahlImportKontenplan = anzahTmpFile;

                    // Requires the DevExpress INotificationService to be registered for this view
                    // model. GetRequiredService throws otherwise, which the catch below only logs.
                    var notificationService = this.GetRequiredService<INotificationService>();
                    string message = string.Empty;
                    string titel = string.Empty;
                    if (mAnzahlImportKontenplan == 1)
                    {
                        message = string.Format(AOResource.TXT_Es_steht_Kontenplan_import_bereit, mAnzahlImportKontenplan.ToString());
                        titel = AOResource.TXT_Titel_Konten_Import;

                    }
                    else
                    {
                        message = string.Format(AOResource.TXT_Es_stehen_Kontenplaene_import_bereit, mAnzahlImportKontenplan.ToString());
                        titel = AOResource.TXT_Neue_Fibu_Kontenplaene_verfuegbar;
                    }
                        
                    // Title and message only; the third text is empty.
                    var notification = notificationService.CreatePredefinedNotification(titel, message, string.Empty,null, null);
                    // The task from ShowAsync is not awaited, so the tick handler returns without
                    // waiting for the notification.
                    notification.ShowAsync();
                }
                else
                {
                    // Keeping the lower count here is what lets a later rise above it raise a new
                    // notification.
                    mAnzahlImportKontenplan = anzahTmpFile;
                }
            }
            catch (Exception ex)
            {
                // Tick errors are logged with the extra false argument so a recurring three-second
                // failure is written in that mode instead of the default.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
            }
        }

        #endregion

        #region LOHN

        /// <summary>
        /// Reloads the years. After a restore it also resets the year, sends data-changed messages
        /// and closes dependent windows.
        /// </summary>
        private void KalenderjahrAktualisierenExecute(string pAction)
        {
            // Reloads for any action. Only LohnDatensicherungEingelesen also resets the year and
            // tells the modules and open windows that the data changed.
            ListKalenderJahr.Clear();
            using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                ListKalenderJahr = AMADBLOKalenderjahr.SelectAll(dbContext);
            }

            // Nach der Datensicherung Einlesen  -> 1900 um in der Combobox die Ausgangsposition festzulegen 
            if (pAction == "LohnDatensicherungEingelesen")
                AktuellesKalenderJahr = 1900;

            // After a restore the year was set to 1900, so this call always changes it. The year
            // message then goes out for the chosen year even when it equals the year from before
            // the restore. Example with Y the current year and a list of Y-1, Y, Y+1, where Y was
            // shown before: Y to 1900 to Y, announced twice.
            SetAktuellesKalenderjahr();

            // Nach der Datensicherung Einlesen - Nachricht an die Module, dass evtl. neue Daten eingelesen wurden
            if (pAction == "LohnDatensicherungEingelesen")
            {
                // LOHN
                Utilities.AOMessage.OnChangedLOAlleDatenUCMainModulViewModelMessage onChangedLOAlleDatenUCMainModulViewModelMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OnChangedLOAlleDatenUCMainModulViewModelMessage());

                // FIBU
                Utilities.AOMessage.OnChangedFIAlleDatenUCMainModulViewModel onChangedFIAlleDatenUCMainModulViewModel = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OnChangedFIAlleDatenUCMainModulViewModel());

                // Fenster schliessen
                Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageELMKonfiguration = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOELMOnlineLohnsummenmeldungAPIMapingEinstellung));                 
                // After a restore, these windows are closed explicitly because their data may no
                // longer match the reloaded client.
                Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageUnternehmen = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOUnternehmen));

                // Quellensteuerkorrekturen - nicht für alle Mandanten
                if (AALGlobal.GLMandantLohn is not null)
                {
                    // Withholding-tax windows are closed only if the restored client has
                    // withholding tax switched off.
                    if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == false)
                    {
                        // These three ids are the windows whose items
                        // LOQuellensteuerJeNachBerechtigungAnzeigen and
                        // LOQuellensteuerKorrekturJeNachBerechtigungAnzeigen hide for a client
                        // without withholding tax.
                        Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageQuellensteuerKantonTarif = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKantonsTarif));
                        Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageQSTKorrekturen = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturenAuflisten));
                        Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageQSTKorrekturenEfolgen = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturenAuflistenESuisse));
                    }

                    // Fibu-Buchungsbeleg - nicht für alle Mandanten
                    if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)Model.AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.KeineVerknuepfung)
                    {
                        // KeineVerknuepfung is the case in which
                        // LOFibuBuchungsbelegJeNachBerechtigungAnzeigen hides the voucher item, so
                        // its window is closed as well.
                        Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageBuchungsbeleg = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOFibuBuchungsbeleg));
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the year in this order: stored year, current year, highest stored year.
        /// </summary>
        private void SetAktuellesKalenderjahr()
        {
            // Example with Y the current year and a list of Y-1, Y, Y+1: a stored Y+1 is kept, and
            // a stored Y-3 gives Y. With a list of Y-2, Y-1 and a stored Y-3, the year comes from
            // SelectHoechsteGeschaeftsJahr. With one year, that one is taken; with none, nothing
            // changes.
            if (ListKalenderJahr != null && ListKalenderJahr.Count > 0)
            {
                // A single year is always taken as it stands.
                if (ListKalenderJahr.Count == 1)
                {
                    // Taken even if it differs from both the stored year and the current year.
                    AktuellesKalenderJahr = ListKalenderJahr[0].AMAKJJahr;
                }
                else
                {
                    bool found = false;

                    foreach (AMAMOLOKalenderjahr jahr in ListKalenderJahr)
                    {
                        if (jahr.AMAKJJahr == AktuellesKalenderJahr)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        foreach (AMAMOLOKalenderjahr jahr in ListKalenderJahr)
                        {
                            // The second choice is the current calendar year if it exists in the
                            // list.
                            if (jahr.AMAKJJahr == DateTime.Now.Year)
                            {
                                found = true;
                                AktuellesKalenderJahr = DateTime.Now.Year;
                                break;
                            }
                        }
                    }

                    if (!found)
                    {
                        using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);
                            // The last fallback is the highest year from the database, assigned as
                            // it is even if 0 or not in the list.
                            int geschaeftsJahr = AMADBLOKalenderjahr.SelectHoechsteGeschaeftsJahr(dbContext);
                            AktuellesKalenderJahr = geschaeftsJahr;
                        }
                    }
                }
            }
        }

        #region Menü LO Kalenderjahr

        private bool LOKalenderjahrErfassenCanExecute()
        {
            return true;
        } // LOKalenderjahrErfassenCanExecute()

        private void LOKalenderjahrErfassenExecute()
        {
            AALGlobal.MsgBoxFunktionNochNichtRealisiert();
        } // LOKalenderjahrErfassenExecute()

        private bool LOKalenderjahrCanExecute()
        {
            return true;
        } // LOKalenderjahrCanExecute()

        /// <summary>
        /// The year list here changes only when RefreshKalenderjahrUCMainModulViewModelMessage
        /// arrives, which OnLoaded routes to KalenderjahrAktualisierenExecute.
        /// </summary>
        private void LOKalenderjahrExecute()
        {
            // allle Message an das UCMainModulContent-View
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOKalenderjahrVerwaltung));
        } // LOKalenderjahrExecute()

        #endregion

        #region Menü LO Periode

        private bool LOPeriodenVerwaltungCanExecute()
        {
            return true;
        } // LOPeriodenVerwaltungCanExecute()

        private void LOPeriodenVerwaltungExecute()
        {
            AALGlobal.MsgBoxFunktionNochNichtRealisiert();
        } // LOPeriodenVerwaltungExecute()

        #endregion

        #region Menü LO Vorerfassung

        private bool LOLohnVorerfassungCanExecute()
        {
            return true;
        } // LOLohnVorerfassungCanExecute()

        private void LOLohnVorerfassungExecute()
        {
            // Sends the assistant id LOLohnVorerfassungAsisstent without the validation that
            // LOLohnverarbeitungExecute runs first.
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOLohnVorerfassungAsisstent));
        } // LOLohnVorerfassungExecute()

        #endregion

        #region Menü LO Lohnverarbeitung

        private bool LOLohnverarbeitungCanExecute()
        {
            return true;
        } // LOLohnverarbeitungCanExecute()

        /// <summary>
        /// Opens payroll processing. For a year without payroll data it validates first, and any
        /// blocking entry stops the opening.
        /// </summary>
        private void LOLohnverarbeitungExecute()
        {
            // Stays 0 when validation is skipped or finds no entry of FehlerTyp 3, and that is
            // what lets processing open.
            int validierungFehlerCount = 0;
            try
            {
                AALGlobal.SetMouseCursorToWait();

                using (AOMandantLohnContextCore dbContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(dbContext);

                    // Validation only runs when no payroll data exists yet for the current year.
                    // Otherwise processing opens straight away.
                    int anzLohndatenMitarbeiterExist = AMADBLOLohndatenMitarbeiter.CheckExistLohndaten(dbContext, AALGlobal.GLLOKalenderJahr);
                    // Zero means no payroll data exists yet for GLLOKalenderJahr, the global copy
                    // of AktuellesKalenderJahr.
                    if (anzLohndatenMitarbeiterExist == 0)
                    {
                        List<AALValidierungsMeldung> listValidierungsMessages = new List<AALValidierungsMeldung>();

                        // Lohnverarbeitung validieren
                        listValidierungsMessages = AOLOValidierungLohnverarbeitung.LohnverarbeitungValidierung();
                        
                        // An empty or null result opens processing with no dialog at all.
                        if (listValidierungsMessages is not null && listValidierungsMessages.Count > 0)
                        {
                            // Fehler zählen
                            validierungFehlerCount = listValidierungsMessages.Where(w => w.FehlerLevel.FehlerTyp == 3).Count();

                            // Opacity, wenn Meldungen, hoch setzen
                            Utilities.AOMessage.OpacityChangedUCMainModuleViewModelMessage opacityChangedUCMainModuleViewModelMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                            // Gemeldete Validierungsmeldungen
                            string meldungsTitel = string.Empty;
                            // Example: two entries of FehlerTyp 3 plus one other give a count of
                            // 2, the not-start title, a dialog with the two blocking entries, and
                            // no processing. With only other entries, the warning title shows all
                            // of them, and processing opens after the dialog.
                            if (validierungFehlerCount > 0)
                            {
                                meldungsTitel = AOResource.VAL_LohnAssistent_NichtStarten;
                                // When blocking errors exist, only those are shown, and warnings
                                // are dropped from the dialog.
                                listValidierungsMessages = new List<AALValidierungsMeldung>(listValidierungsMessages.Where(w => w.FehlerLevel.FehlerTyp == 3).ToList());
                            }
                            else
                                meldungsTitel = AOResource.VAL_LohnAssistent_Warnung;

                            // Meldung anzeigen.
                            AALTools.AOCEShowMsgBox(meldungsTitel, listValidierungsMessages);

                            // Opacity zurücksetzen.
                            Utilities.AOMessage.OpacityChangedUCMainModuleViewModelMessage opacityChangedUCMainModuleViewModelMessageBack = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OpacityChangedUCMainModuleViewModelMessage(100));
                        }
                    }

                    // This also holds when validation was skipped, because the count starts at 0.
                    if (validierungFehlerCount == 0)
                    {
                        // The cursor is reset before the processing window opens so it does not
                        // show the wait cursor. The finally block resets it again.
                        AALGlobal.SetMouseCursorToNull();
                        Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOLohnArbeitung));
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is only logged; no message is shown, and processing is not opened
                // if the error came before the send.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        } // LOLohnverarbeitungExecute()

        #endregion

        #region Menü LO Lohn Auszahlungsassistent

        private bool LOLohnAuszahlungCanExecute()
        {
            return true;
        } // LOLohnAuszahlungCanExecute()

        private void LOLohnAuszahlungExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuszahlungen));
        } // LOLohnAuszahlungExecute()

        #endregion

        #region Menü LO Lohnbuchungsbeleg

        private bool LOLohnBuchungsbelegCanExecute()
        {
            return true;
        } // LOLohnBuchungsbelegCanExecute()

        /// <summary>
        /// Sends LOFibuBuchungsbeleg, the same id that KalenderjahrAktualisierenExecute and
        /// OnChangedLohnEinstellung use to close that window.
        /// </summary>
        private void LOLohnBuchungsbelegExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOFibuBuchungsbeleg));
        } // LOLohnBuchungsbelegExecute()

        #endregion

        /// <summary>
        /// Sets visibility for each payroll ribbon item from its user right. Some items also depend
        /// on client settings.
        /// </summary>
        private void LOFunktionenJeNachBerechtigungAnzeigen()
        {
            // Sets each payroll item from a lookup of its own. The page group flag comes last
            // because it is derived from the two backup flags set just before it.
            Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode aktivitaet = Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff;

            // Kalenderjahr
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          601000, 601070);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOKalenderjahrIsVisible = false;
            }
            else
            {
                LOKalenderjahrIsVisible = true;
            }

            // Mitarbeiter-Stamm
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          601000, 601010);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOMitarbeiterstammIsVisible = false;
            }
            else
            {
                LOMitarbeiterstammIsVisible = true;
            }

            // Lohnarten-Stamm
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          601000, 601020);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOLohnartenstammIsVisible = false;
            }
            else
            {
                LOLohnartenstammIsVisible = true;
            }

            // Firma, Unternehmen
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          601000, 601030);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOUnternehmenIsVisible = false;
            }
            else
            {
                LOUnternehmenIsVisible = true;
            }

            // Versicherungen
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          601000, 601040);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOVersicherungenIsVisible = false;
            }
            else
            {
                LOVersicherungenIsVisible = true;
            }

            // These three also check client settings in GLMandantLohn, and
            // OnChangedLohnEinstellung calls them again when those settings change.
            LOQuellensteuerJeNachBerechtigungAnzeigen();
            LOQuellensteuerKorrekturJeNachBerechtigungAnzeigen();
            LOFibuKontenplanDitteJeNachBerechtigungAnzeigen();

            // Code-Tabellen
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          601000, 601060);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOCodeTabellenIsVisible = false;
            }
            else
            {
                LOCodeTabellenIsVisible = true;
            }

            // Vorerfassung
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          602000, 602010);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOVorerfassungIsVisible = false;
            }
            else
            {
                LOVorerfassungIsVisible = true;
            }

            // Lohnverarbeitung
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                              (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                              602000, 602030);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOVLohnVerarbeitungIsVisible = false;
            }
            else
            {
                LOVLohnVerarbeitungIsVisible = true;
            }

            // Lohn-Auszahlen(mit Unterlagen)
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                 (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                 602000, 602040);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOVLohnAuszahlungIsVisible = false;
            }
            else
            {
                LOVLohnAuszahlungIsVisible = true;
            }

            // FIBU-Buchungsbeleg
            LOFibuBuchungsbelegJeNachBerechtigungAnzeigen();

            // LO Auswertungen
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          603000, 603000);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOVAuswertungenIsVisible = false;
            }
            else
            {
                LOVAuswertungenIsVisible = true;
            }

            // ELM-Lohn
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          604000, 604000);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOVElektronischeLohndatenmeldungIsVisible = false;
            }
            else
            {
                LOVElektronischeLohndatenmeldungIsVisible = true;
            }

            // Datenbank sichern
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          605000, 605000);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOVDatensicherungErstellenIsVisible = false;
            }
            else
            {
                LOVDatensicherungErstellenIsVisible = true;
            }

            // Datenbank zurückholen
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          605000, 605010);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOVDatensicherungZurueckHolenIsVisible = false;
            }
            else
            {
                LOVDatensicherungZurueckHolenIsVisible = true;
            }

            // Gruppe / PageGroup ein und austauschen
            if (LOVDatensicherungErstellenIsVisible == false && LOVDatensicherungZurueckHolenIsVisible == false)
            {
                // Example: create visible and restore hidden keeps the group visible; both hidden
                // hides the group.
                LOVDatensicherungPageGroupIsVisible = false;
            }
            else
            {
                LOVDatensicherungPageGroupIsVisible = true;
            }
        }

        /// <summary>
        /// Four outcomes: no right gives false; a right with no loaded payroll client gives false;
        /// a right with AMAMLQSTAktiv true gives true; a right with it false gives false.
        /// </summary>
        private void LOQuellensteuerJeNachBerechtigungAnzeigen()
        {
            Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode aktivitaet = Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff;

            // QST anzeigen per Berechtigung                                  
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          601000, 601050);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOQuellensteuerIsVisible = false;
            }
            else
            {
                // QST anzeigen per Mandant
                if (AALGlobal.GLMandantLohn is not null)
                {
                    if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == true)
                    {
                        LOQuellensteuerIsVisible = true;
                    }
                    else
                    {
                        LOQuellensteuerIsVisible = false;
                    }
                }
                else
                {
                    LOQuellensteuerIsVisible = false;
                }
            }
        }

        /// <summary>
        /// Same decision as LOQuellensteuerJeNachBerechtigungAnzeigen, for the correction item and
        /// with its own permission lookup.
        /// </summary>
        private void LOQuellensteuerKorrekturJeNachBerechtigungAnzeigen()
        {
            Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode aktivitaet = Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff;

            // QST anzeigen per Berechtigung                                  
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          601000, 601055);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOQuellensteuerKorrekturIsVisible = false;
            }
            else
            {
                // QST Korrektur anzeigen per Mandant
                if (AALGlobal.GLMandantLohn is not null)
                {
                    if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == true)
                    {
                        LOQuellensteuerKorrekturIsVisible = true;
                    }
                    else
                    {
                        LOQuellensteuerKorrekturIsVisible = false;
                    }
                }
                else
                {
                    LOQuellensteuerKorrekturIsVisible = false;
                }
            }
        }

        /// <summary>
        /// The right is checked first; only then does the client's Fibu link mode decide.
        /// </summary>
        private void LOFibuKontenplanDitteJeNachBerechtigungAnzeigen()
        {

            // Kontenplan Dritte anzeigen per Berechtigung
            Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode aktivitaet = Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff;
            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          601000, 601080);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOKontenplanDritteIsVisible = false;
            }
            else
            {
                // Kontenplan Dritte anzeigen per Mandant
                if (AALGlobal.GLMandantLohn is not null)
                {
                    // "Kontenplan Dritte" is shown only for the third-party (VerknuepfungDritte) link
                    // mode.
                    if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)Model.AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungDritte)
                    {
                        LOKontenplanDritteIsVisible = true;
                    }
                    else
                    {
                        LOKontenplanDritteIsVisible = false;
                    }
                }
                else
                {
                    LOKontenplanDritteIsVisible = false;
                }
            }
        }

        /// <summary>
        /// Mirrors LOFibuKontenplanDitteJeNachBerechtigungAnzeigen with the opposite kind of test:
        /// every link mode except KeineVerknuepfung shows the item.
        /// </summary>
        private void LOFibuBuchungsbelegJeNachBerechtigungAnzeigen()
        {
            Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode aktivitaet = Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff;

            aktivitaet = AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung((int)AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID,
                                                                          (int)Model.AAPMOSicherheitsGrBerechtigungsObj.SecurityObjects.Lohn,
                                                                          602000, 602050);
            if (aktivitaet == Model.AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.KeinZugriff)
            {
                LOVLohnBuchungsbelegIsVisible = false;
            }
            else
            {
                // Lohn-Buchungsbeleg anzeigen per Mandant
                if (AALGlobal.GLMandantLohn is not null)
                {
                    // The booking voucher is shown for every link except KeineVerknuepfung,
                    // the opposite test to the close logic in OnChangedLohnEinstellung.
                    if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung != (int)Model.AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.KeineVerknuepfung)
                    {
                        LOVLohnBuchungsbelegIsVisible = true;
                    }
                    else
                    {
                        LOVLohnBuchungsbelegIsVisible = false;
                    }
                }
                else
                {
                    LOVLohnBuchungsbelegIsVisible = false;
                }
            }
        }

        #region Menü Mitabeiter-Stamm

        private bool LOMitarbeiterstammCanExecute()
        {
            return true;
        } // LOMitarbeiterstammCanExecute()

        private void LOMitarbeiterstammExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOMitarbeiterStamm));
        } // LOMitarbeiterstammExecute()

        #endregion

        #region Menü Lohnartenstamm

        private bool LOLohnartenstammCanExecute()
        {
            return true;
        } // LOLohnartenstammCanExecute()

        private void LOLohnartenstammExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOLohnartenStamm));
        } // LOLohnartenstammExecute()

        #endregion

        #region Menü Unternehmen

        private bool LOUnternehmenCanExecute()
        {
            return true;
        } // LOUnternehmenCanExecute()

        private void LOUnternehmenExecute()
        {
            // LOUnternehmen is also the id that KalenderjahrAktualisierenExecute closes after a
            // restore.
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOUnternehmen));
        } // LOUnternehmenExecute()

        #endregion

        #region Menü Quellensteur Kantone und Tarife

        private bool LOQuellensteuerKantoneTarifeCanExecute()
        {
            return true;
        } // LOQuellensteuerKantoneTarifeCanExecute()

        private void LOQuellensteuerKantoneTarifeExecute()
        {
            // LOQuellensteuerKantonsTarif is one of the three ids closed when withholding tax is
            // switched off for the client.
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKantonsTarif));
        } // LOQuellensteuerKantoneTarifeExecute()

        #endregion
        
        #region Menü Quellensteur Korrekturen

        private bool LOQuellensteuerKorrekturenCanExecute()
        {
            return true;
        } // LOQuellensteuerKorrekturenCanExecute()

        private void LOQuellensteuerKorrekturenExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturenAuflisten));
        } // LOQuellensteuerKorrekturenExecute()

        #endregion

        #region Menü Quellensteur Korrekturen ELM

        private bool LOQuellensteuerKorrekturenELMCanExecute()
        {
            return true;
        } // LOQuellensteuerKorrekturenELMCanExecute()

        private void LOQuellensteuerKorrekturenELMExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturenAuflistenESuisse));
        } // LOQuellensteuerKorrekturenELMExecute()

        #endregion

        #region Menü Fibu-Kontenplan Dritte

        private void LOFibuKontenplanDritteExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOFibuKontodifferenzenAuflisten));
        } // LOFibuKontenplanDritteExecute()

        private bool LOFibuKontenplanDritteCanExecute()
        {
            return true;
        } // LOFibuKontenplanDritteCanExecute()

        #endregion

        #region Menü Versicherungen

        private bool LOVersicherungenCanExecute()
        {
            return true;
        } // LOVersicherungenCanExecute()

        private void LOVersicherungenExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOVersicherungen));
        } // LOVersichrungenExecute()

        #endregion

        #region Menü Code-Tabelle

        private bool LOCodeTabellenCanExecute()
        {
            return true;
        } // LOCodeTabellenCanExeceute()

        private void LOCodeTabellenExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOCodeTabellen));
        } // LOCodeTabellenExecute()

        #endregion
        
        #region Menü Report-Designer

        private bool LOReportDesignerCanExecute()
        {
            return true;
        } // LOReportDesignerCanExeceute()

        private void LOReportDesignerExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOReportDesigner));
        } // LOReportDesignerExecute()

        #endregion


        #region LO Auswertungen

        private bool LOAuswertungAHVLohnbescheinigungCanExecute()
        {
            return true;
        } // LOAuswertungAHVLohnbescheinigungCanExecute()

        private void LOAuswertungAHVLohnbescheinigungExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungAHVLohnBescheinigung));
        }  // LOAuswertungAHVLohnbescheinigungExecute()

        private bool LOAuswertungAHVFreiePersonCanExecute()
        {
            return true;
        } // LOAuswertungAHVFreiePersonCanExecute()

        private void LOAuswertungAHVFreiePersonExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungAHVFreiePerson));
        } // LOAuswertungAHVFreiePersonExecute()

        private bool LOAuswertungUVGJahresabrechnungCanExecute()
        {
            return true;
        } // LOAuswertungUVGJahresabrechnungCanExecute()

        private void LOAuswertungUVGJahresabrechnungExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungUVGJahresabrechnung));
        } // LOAuswertungUVGJahresabrechnungExecute()

        private bool LOAuswertungUVGZAbrechnungCanExecute()
        {
            return true;
        } // LOAuswertungUVGZAbrechnungCanExecute()

        private void LOAuswertungUVGZAbrechnungExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungUVGZAbrechnung));
        } // LOAuswertungUVGZAbrechnungExecute()

        private bool LOAuswertungKTGAbrechnungCanExecute()
        {
            return true;
        } // LOAuswertungKTGAbrechnungCanExecute()

        private void LOAuswertungKTGAbrechnungExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungKTGAbrechnung));
        } // LOAuswertungKTGAbrechnungExecute()

        private bool LOAuswertungFAKAbrechnungCanExecute()
        {
            return true;
        } // LOAuswertungFAKAbrechnungCanExecute()

        private void LOAuswertungFAKAbrechnungExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungFAKAbrechnung));
        } // LOAuswertungFAKAbrechnungExecute()

        private bool LOAuswertungFAKDetailAbrechnungCanExecute()
        {
            return true;
        } // LOAuswertungFAKDetailAbrechnungCanExecute()

        private void LOAuswertungFAKDetailAbrechnungExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungFAKDetailAbrechnung));
        } // LOAuswertungFAKDetailAbrechnungExecute()

        private bool LOAuswertungLohnausweisCanExecute()
        {
            return true;
        } // LOAuswertungLohnausweisCanExecute()

        private void LOAuswertungLohnausweisExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungLohnausweis));
        } // LOAuswertungLohnausweisExecute()

        private bool LOAuswertungQuellensteuerCanExecute()
        {
            return true;
        } // LOAuswertungQuellensteuerCanExecute()

        private void LOAuswertungQuellensteuerExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungQuellensteuer));
        } // LOAuswertungQuellensteuerExecute()

        private bool LOAuswertungBfsCanExecute()
        {
            return true;
        } // LOAuswertungBfsCanExecute()

        private void LOAuswertungBfsExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungBfs));
        } // LOAuswertungBfsExecute()

        private bool LOAuswertungXMLCanExecute()
        {
            return true;
        } // LOAuswertungXMLCanExecute()

        private void LOAuswertungXMLExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungXml));
        } // LOAuswertungXMLExecute()

        private bool LOAuswertungMonatlicheLohnartenRekapCanExecute()
        {
            return true;
        } // LOAuswertungMonatlicheLohnartenRekapCanExecute()
        
        private void LOAuswertungMonatlicheLohnartenRekapExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungMonatlicheLohnartenRekap));
        } // LOAuswertungMonatlicheLohnartenRekapExecute()

        private bool LOAuswertungLohnkontoCanExecute()
        {
            return true;
        } // LOAuswertungLohnkontoCanExecute()

        private void LOAuswertungLohnkontoExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOAuswertungLohnkonto));
        } // LOAuswertungLohnkontoExecute()

        #endregion

        #region LOTab "ELM"

        private bool LObarButtonItemELMLohnmeldungCanExecute()
        {
            return true;
        } // LObarButtonItemELMLohnmeldungCanExecute()

        private void LObarButtonItemELMLohnmeldungExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOElektronischeMeldungAssistent));
        } // LObarButtonItemELMLohnmeldungExecute()

        private bool LOElektronischeLohnmeldungLogCanExecute()
        {
            return true;
        } // LOElektronischeLohnmeldungLogCanExecute()

        private void LOElektronischeLohnmeldungLogExecute()
        {
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOELMLog));
        } // LOElektronischeLohnmeldungLogExecute()

        private bool LOElektronischeLohnmeldungKonfigurationCanExecute()
        {
            return true;
        } // LOElektronischeLohnmeldungKonfigurationCanExecute()

        private void LOElektronischeLohnmeldungKonfigurationExecute()
        {
            // LOELMOnlineLohnsummenmeldungAPIMapingEinstellung is also one of the windows
            // KalenderjahrAktualisierenExecute closes after a restore.
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LOELMOnlineLohnsummenmeldungAPIMapingEinstellung));
        } // LOElektronischeLohnmeldungKonfigurationExecute()



        #endregion

        #region LOTab "FA"

        private bool LODatensicherungErstellenCanExecute()
        {
            return true;
        } // LODatensicherungErstellenCanExecute()

        private void LODatensicherungErstellenExecute()
        {

            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LODatensicherungMandantErstellen));
        } // LODatensicherungErstellenExecute()

        private bool LODatensicherungZurueckholenCanExecute()
        {
            return true;
        } // LODatensicherungZurueckholenCanExecute()

        private void LODatensicherungZurueckholenExecute()
        {
            // After a restore, the lists here are refreshed only when a refresh message with the
            // action LohnDatensicherungEingelesen arrives.
            Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage allExecuteFunctionUCMainModulContentViewMMessage = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllExecuteFunctionUCMainModulContentViewMMessage(AALGlobal.AALAlleFunktionen.LODatensicherungMandantZurueckholen));
        } // LODatensicherungZurueckholenExecute()

        #endregion

        #region Lizenzierung-Ausgabe

        /// <summary>
        /// Called from the SelectedRibbonPage setter. Without a selected page and Tag, nothing is
        /// checked.
        /// </summary>
        private void CheckLizenzierungModul()
        {
            // Each notice is guarded by a global flag that is set just before the notice is sent,
            // so it is not repeated on later page changes.
            bool lizenzTeilgelesen = false;
            try
            {
                // Any page with a Tag can raise the offline notice below; only the LOHN page
                // raises module notices.
                if (SelectedRibbonPage is not null && SelectedRibbonPage.Tag is not null)
                {
                    // Pfüfung gültige Lizenz
                    if (object.ReferenceEquals(AALGlobal.GLAOLizenzierungXML, null) || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine is null || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz is null || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 0)
                    {
                        // These cases count as no licence: no licence data, no machine entry, or
                        // an empty licence list.
                        lizenzTeilgelesen = false;
                    }
                    else
                    {
                        lizenzTeilgelesen = true;
                    }

                    // Keine Lizenzen vorhanden
                    if(!lizenzTeilgelesen)
                    {
                        // Modul Lohn
                        if (SelectedRibbonPage.Tag.ToString() == "LOHN" && !AALGlobal.GLLizenzierungKeineLizenzModulLohnGemeldet)
                        {
                            AALGlobal.GLLizenzierungKeineLizenzModulLohnGemeldet = true;
                            SendWindowsNotification(AOResource.TXT_Modul_Lohn_nicht_lizenziert, AOResource.TXT_Modul_nicht_Lizenziert);
                        }
                    }

                    // Lizenzen vorhanden
                    else
                    {
                        // Nachsehen, ob die Offline-Grenze überschritten ist
                        // Diese Abfrage ausserhalb der Modul-Bearbeitung, da auch andere MSG vorgeschaltet wird
                        DateTime? startOFflinedate = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.StartOfflineModus.GetValueOrDefault().AddDays(AALGlobal.GLLizenzierungAnzahlMaxTageStartOffline);
                        // Too many offline attempts, or an exceeded date limit, takes precedence
                        // over every module message.
                        if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline > AALGlobal.GLLizenzierungMaxAnzahlOfflineVersuche || (DateTime.Now.Date > startOFflinedate && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.StartOfflineModus.HasValue))
                        {
                            // Reached when the offline attempts exceed the maximum, for example 4
                            // against a maximum of 3, or when the date test holds. With a limit of
                            // 14 days and an offline start on day D, the date test holds from day
                            // D plus 15 on, whatever the start time. Without a stored start, only
                            // the attempt count applies.
                            if(!AALGlobal.GLLizenzierungMaxOfflineOderBisDatumGemeldet)
                            {
                                AALGlobal.GLLizenzierungMaxOfflineOderBisDatumGemeldet = true;
                                SendWindowsNotification(AOResource.TXT_Keine_Internetverbindung_vorhanden, AOResource.TXT_Pruefung_Lizenz_Zwingend);
                            }
                        }
                        else
                        {
                            #region Lohn-MODUL

                            // Modul ist LOHN
                            if (SelectedRibbonPage.Tag.ToString() == "LOHN" && !AALGlobal.GLLizenzierungKeineLizenzModulLohnGemeldet)
                            {
                                // Lizenz Modul Lohn
                                AgroLizenzierungFingerPrintMaschineLizenz lizenzlizenzDetail = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Where(w => w.ModulLohn is not null).OrderByDescending(o=> o.LizenzTyp).FirstOrDefault();
                                // With several payroll licences, the one with the highest
                                // LizenzTyp is examined, so an entry of type 20 wins over one of
                                // type 10.
                                if(lizenzlizenzDetail is not null)
                                {
                                    // Testversion
                                    if(lizenzlizenzDetail.LizenzTyp == 10)
                                    {
                                        if(lizenzlizenzDetail.IstLizenzGueltig)
                                        {
                                            int tageTemp = 0;
                                            DateTime tempDat = DateTime.Now;
                                            // Whole days until expiry, truncated. Example: 1 day
                                            // 20 hours gives 1, and 20 hours gives 0.
                                            tageTemp = (lizenzlizenzDetail.AblaufDatum.GetValueOrDefault() - tempDat).Days;

                                            // Meint alle, 23 Stunden sollten auch als 24 Stunden gewertet werden!
                                            if (tageTemp == 0)
                                                tageTemp = 1;

                                            // The flag is set for a valid test licence too, so the
                                            // remaining days are shown once and not again on later
                                            // page changes.
                                            AALGlobal.GLLizenzierungKeineLizenzModulLohnGemeldet = true;
                                            // Testversion
                                            string message = string.Format(AOResource.TXT_Testphase_Modul_dauert_Tage, tageTemp.ToString());
                                            SendWindowsNotification(AOResource.TXT_Testversion_Lohnbuchhaltung, message);
                                        }
                                        else
                                        {
                                            // An invalid test licence reports only EXPIRED or
                                            // SUSPENDED. Any other status sends nothing and leaves
                                            // the flag unset, so it is checked again on the next
                                            // page change.
                                            if(lizenzlizenzDetail.ValidierungsStatus == GalneLor.Global.Lizenzierung.V01.AALLizenzierungsValidierung.EXPIRED.ToString())
                                            {
                                                AALGlobal.GLLizenzierungKeineLizenzModulLohnGemeldet = true;
                                                string message = string.Format(AOResource.TXT_Testphase_Modul_abgelaufen, lizenzlizenzDetail.AblaufDatum.GetValueOrDefault().ToString("dd.MM.yyyy"));
                                                SendWindowsNotification(AOResource.TXT_Testversion_Lohnbuchhaltung, message);
                                            }
                                            else if (lizenzlizenzDetail.ValidierungsStatus == GalneLor.Global.Lizenzierung.V01.AALLizenzierungsValidierung.SUSPENDED.ToString())
                                            {
                                                AALGlobal.GLLizenzierungKeineLizenzModulLohnGemeldet = true;
                                                string message = AOResource.TXT_Testphase_Modul_suspendiert;
                                                SendWindowsNotification(AOResource.TXT_Testversion_Lohnbuchhaltung, message);
                                            }
                                        }
                                    }
                                    // Aktive Lizenz
                                    else if (lizenzlizenzDetail.LizenzTyp == 20)
                                    {
                                        // A valid active licence sends no notice.
                                        if (!lizenzlizenzDetail.IstLizenzGueltig)
                                        {
                                            // An invalid active licence with any status other than
                                            // EXPIRED or SUSPENDED sends nothing and leaves the
                                            // flag unset.
                                            if (lizenzlizenzDetail.ValidierungsStatus == GalneLor.Global.Lizenzierung.V01.AALLizenzierungsValidierung.EXPIRED.ToString())
                                            {
                                                AALGlobal.GLLizenzierungKeineLizenzModulLohnGemeldet = true;
                                                string message = string.Format(AOResource.TXT_AktiveLizenz_Modul_abgelaufen, lizenzlizenzDetail.AblaufDatum.GetValueOrDefault().ToString("dd.MM.yyyy"));
                                                SendWindowsNotification(AOResource.TXT_Modul_Lohnbuchhaltung, message);
                                            }
                                            else if (lizenzlizenzDetail.ValidierungsStatus == GalneLor.Global.Lizenzierung.V01.AALLizenzierungsValidierung.SUSPENDED.ToString())
                                            {
                                                AALGlobal.GLLizenzierungKeineLizenzModulLohnGemeldet = true;
                                                string message = AOResource.TXT_AktiveLizenz_Modul_suspendiert;
                                                SendWindowsNotification(AOResource.TXT_Modul_Lohnbuchhaltung, message);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A licence list without a payroll entry is reported like no
                                    // licence at all.
                                    AALGlobal.GLLizenzierungKeineLizenzModulLohnGemeldet = true;
                                    SendWindowsNotification(AOResource.TXT_Modul_Lohn_nicht_lizenziert, AOResource.TXT_Modul_nicht_Lizenziert);
                                }
                            }

                            #endregion
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is only logged, and the page change itself is never stopped by
                // this check.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        #endregion

        /// <summary>
        /// Callers set their already-reported flag before calling, so a failure here, which is
        /// caught and logged, is not retried.
        /// </summary>
        private void SendWindowsNotification(string pNotificationText1, string pNotificationText2)
        {
            try
            {
                // Without a title nothing is shown. The second text may be empty.
                if (!string.IsNullOrEmpty(pNotificationText1))
                {
                    // The notification service is looked up on each call. If none is registered,
                    // the exception is logged and nothing is shown.
                    var notificationService = this.GetRequiredService<INotificationService>();
                    var notification = notificationService.CreatePredefinedNotification(pNotificationText1, pNotificationText2, string.Empty, null, null);
                    notification.ShowAsync();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        #endregion

        #endregion

        #region Private Sub

        /// <summary>
        /// LOLohnverarbeitungExecute sends 100 through this path to restore the window after its
        /// validation dialog.
        /// </summary>
        private void SetOpacity(int pOpacityInProzent)
        {
            // The message carries a percentage that is converted to the double Opacity expects.
            Opacity = AALGlobal.OpacityConvertPercentToDouble(pOpacityInProzent);
        }

        /// <summary>
        /// Only stores the client; pages, lists and settings follow it on the next OnLoaded, not
        /// here.
        /// </summary>
        private void SetMandant(AAPMOMandant pMandant)
        {
            Mandant = pMandant;
        }

        private void SetMandantAngabenVisibility(bool pMandantAngabenVisibility)
        {
            MandantAngabenVisibility = pMandantAngabenVisibility;
        }

        /// <summary>
        /// Runs after the company payroll settings changed. Visibility is recomputed first, then
        /// windows for features now switched off are closed.
        /// </summary>
        private void OnChangedLohnEinstellung()
        {
            // Nachrichten an das Hauptfenster
            WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.OnChangedApplikationsTitelMainCenterViewModelMessage(Mandant));

            // The address is rebuilt with the third flag true here, while OnLoaded passes false.
            MandantenAngaben = AAPDBMandant.AdresseToString(Mandant, false, true);

            // QST anzeigen per Berechtigung       
            LOQuellensteuerJeNachBerechtigungAnzeigen();

            // QST-Korrektur anzeigen per Berechtigung       
            LOQuellensteuerKorrekturJeNachBerechtigungAnzeigen();

            // Fibu-Kontenplan Dritte anzeigen per Berechtigung
            LOFibuKontenplanDitteJeNachBerechtigungAnzeigen();

            // Fibu-Buchungsbeleg anzeigen per Berechtigung
            LOFibuBuchungsbelegJeNachBerechtigungAnzeigen();

            // Quellensteuer - nicht für alle Mandanten
            if (AALGlobal.GLMandantLohn is not null)
            {
                // Open withholding-tax windows are closed when the feature was switched off, so no
                // window stays open for a hidden function.
                if (AALGlobal.GLMandantLohn.AMAMLQSTAktiv == false)
                {
                    // These are the same three windows that KalenderjahrAktualisierenExecute
                    // closes after a restore of a client without withholding tax.
                    Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageQuellensteuerKantonTarif = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKantonsTarif));
                    Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageQSTKorrekturen = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturenAuflisten));
                    Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageQSTKorrekturenEfolgen = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOQuellensteuerKorrekturenAuflistenESuisse));
                }

                // Fibu-Buchungsbeleg - nicht für alle Mandanten
                if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)Model.AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.KeineVerknuepfung)
                {
                    Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage allCloseFensterExecuteUCMainModulContentViewMessageBuchungsbeleg = WeakReferenceMessenger.Default.Send(new Utilities.AOMessage.AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOFibuBuchungsbeleg));
                }
            }
        }
        #endregion

        #region IAOCleanup
        /// <summary>
        /// Ends this view model's work. The year and period go back to 0 through their setters,
        /// which also write 0 into AALGlobal and send their change messages; then the badge hides,
        /// the timer stops and every handler is removed.
        /// </summary>
        public void AOCleanup()
        {
            // Listen leeren
            ListKalenderJahr.Clear();
            ListPerioden.Clear();

            // Properties setzen
            AktuellesKalenderJahr = 0;
            // Like the year above, the period is announced only if it was not already 0.
            AktuellePeriode = 0;

            // Anzeigeelemente setzen
            VisibilityFibuBadgeAnzahlImportKontenplan = Visibility.Hidden;

            // Timer anhalten
            if (mTimerKontenplanImport != null)
            {
                mTimerKontenplanImport.Stop();
                // Cleared so that a later StartTimerTickKozenstammImport finds no old timer to
                // stop.
                mTimerKontenplanImport = null;
            }

            // Meldungen unregister
            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.SetMandantUCMainModuleViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.SetMandantAngabenVisibilityUCMainModuleViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.OnChangedLOUnternehmenEinstellungen>(this);
            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.RefreshKalenderjahrUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.RefreshFIPeriodeUCMainModulViewModel>(this);
            // With this handler gone, the view model no longer follows opacity messages, including
            // the ones LOLohnverarbeitungExecute sends.
            WeakReferenceMessenger.Default.Unregister<Utilities.AOMessage.OpacityChangedUCMainModuleViewModelMessage>(this);

            // Messenger.UnregisterAll also removes registrations without an explicit Unregister
            // above, such as the AONotificationMessageAction handler, on the recipient's
            // messenger.
            Messenger.UnregisterAll(this);
            // ObservableRecipient's default OnDeactivated also unregisters this recipient from
            // Messenger, so it repeats the UnregisterAll above.
            OnDeactivated();
        }

        #endregion
    }
}
