/*
 * Backs a payroll screen that shows the insurance entries of the calendar year in GLLOKalenderJahr
 * in six lists, one per insurance type. Each list has a selected entry and New, Change, Delete and
 * Refresh commands. OnLoaded registers two messenger handlers and fills every empty list through
 * AlleVersicherungLesen and AMADBLOVersicherung.SelectAll, then evaluates read-only rights, the
 * Change button caption and the title. New and Change both go through StartVersicherungDetail,
 * which opens a modal detail window; saved records come back as SetOrAddInList messages, and
 * SetVersicherungInListe or AddVersicherungInListe applies them to the list of the record's type.
 * The single field MNeuModus is shared by all six types and decides whether the next Change
 * re-reads the record first, while a business-year message reloads every list and AOCleanup clears
 * the lists and drops the registrations.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using static GalneLor.Global.AALGlobal;
using static GalneLor.Global.AALGlobalLog;
using static GalneLor.Utilities.AOUTools;
using CommunityToolkit.Mvvm.Input;

namespace GalneLor.Lohn
{
    /// <summary>
    /// View model of the insurance screen: one list and one selected entry for each insurance type
    /// of the current calendar year, with New, Change, Delete and Refresh commands for each type.
    /// </summary>
    public class UCVersicherungenViewModel : ObservableRecipient, IAOCleanup
    {

        #region Instanz-Variablen

        /// <summary>
        /// Mode of the last New or Change action; the change commands read it to decide whether to
        /// re-read the record from the database first.
        /// </summary>
        private bool MNeuModus = true;


        #region Public-Property´s

        #region Helper

        #region _aktuellesKalenderjahrVorhanden

        /// <summary>
        /// Starts true and is overwritten by CheckAktuellesKalenderjahrVorhanden, which both
        /// OnLoaded and the business-year handler call. Nothing in this class reads it back, so its
        /// value matters only to bindings.
        /// </summary>
        private bool _aktuellesKalenderjahrVorhanden = true;
        public const string AktuellesKalenderjahrVorhandenPropertyName = "AktuellesKalenderjahrVorhanden";

        /// <summary>
        /// Like every setter with a backing field in this class, it returns early on an equal
        /// value, so PropertyChanged fires only on a real change and a binding that writes back the
        /// same value triggers nothing.
        /// </summary>
        public bool AktuellesKalenderjahrVorhanden
        {
            get
            {
                return _aktuellesKalenderjahrVorhanden;
            }
            set
            {
                // For a bool the comparison is by value, so writing true over true raises no
                // notification.
                if (_aktuellesKalenderjahrVorhanden == value)
                {
                    return;
                }

                _aktuellesKalenderjahrVorhanden = value;
                OnPropertyChanged(AktuellesKalenderjahrVorhandenPropertyName);
            }
        }

        #endregion

        #region _nurAnzeigen

        /// <summary>
        /// Starts false, so until SetNurAnzeigen runs in OnLoaded, New is enabled for every type
        /// and Delete depends only on whether an entry is selected.
        /// </summary>
        private bool _nurAnzeigen = false;
        public const string NurAnzeigenPropertyName = "NurAnzeigen";

        /// <summary>
        /// Read-only flag taken from the user's rights in SetNurAnzeigen. It gates the New and
        /// Delete commands of all six types, which is why its setter re-queries exactly those
        /// twelve commands.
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

                // New and Delete depend on read-only mode, so their enabled state must be
                // re-evaluated each time it changes.
                VersicherungAHVALVNeuCommand.NotifyCanExecuteChanged();
                VersicherungAHVALVLoeschenCommand.NotifyCanExecuteChanged();
                VersicherungFAKNeuCommand.NotifyCanExecuteChanged();
                VersicherungFAKLoeschenCommand.NotifyCanExecuteChanged();
                VersicherungUVGNeuCommand.NotifyCanExecuteChanged();
                VersicherungUVGLoeschenCommand.NotifyCanExecuteChanged();
                VersicherungUVGZNeuCommand.NotifyCanExecuteChanged();
                VersicherungUVGZLoeschenCommand.NotifyCanExecuteChanged();
                VersicherungKTGNeuCommand.NotifyCanExecuteChanged();
                VersicherungKTGLoeschenCommand.NotifyCanExecuteChanged();
                VersicherungBVGNeuCommand.NotifyCanExecuteChanged();
                VersicherungBVGLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        #endregion

        #region _nurAnzeigenInvers

        /// <summary>
        /// Only SetNurAnzeigen keeps this flag opposite to NurAnzeigen. Assigning NurAnzeigen
        /// directly leaves this one unchanged, and before SetNurAnzeigen first runs both flags are
        /// false at the same time.
        /// </summary>
        private bool _nurAnzeigenInvers = false;
        public const string NurAnzeigenInversPropertyName = "NurAnzeigenInvers";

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

        #endregion

        #region _text

        /// <summary>
        /// Window title text, written only by SetTitel; it stays empty until OnLoaded or a
        /// business-year change has run.
        /// </summary>
        private string _text = string.Empty;
        public const string TextPropertyName = "Text";

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (_text == value)
                {
                    return;
                }

                _text = value;
                OnPropertyChanged(TextPropertyName);
            }
        }

        #endregion

        #region _fontFamily

        /// <summary>
        /// Initialised from the user configuration when the view model is created and read again in
        /// OnLoaded, so the setting current at load time is the one shown.
        /// </summary>
        private string _fontFamily = GLBenutzerKonfigurationen.FontFamily;
        public const string FontFamilyPropertyName = "FontFamily";

        public string FontFamily
        {
            get
            {
                return _fontFamily;
            }
            set
            {
                if (_fontFamily == value)
                {
                    return;
                }

                _fontFamily = value;
                OnPropertyChanged(FontFamilyPropertyName);
            }
        }

        #endregion

        #region _ButtonTextAendernAnzeigen

        /// <summary>
        /// Caption of the Change button. SetToolTipText switches it between the display text in
        /// read-only mode and the change text otherwise; it is empty until OnLoaded runs.
        /// </summary>
        private string _ButtonTextAendernAnzeigen = string.Empty;
        public const string ButtonTextAendernAnzeigenPropertyName = "ButtonTextAendernAnzeigen";

        public string ButtonTextAendernAnzeigen
        {
            get
            {
                return _ButtonTextAendernAnzeigen;
            }
            set
            {
                if (_ButtonTextAendernAnzeigen == value)
                {
                    return;
                }

                _ButtonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }

        #endregion

        #region _buttonTextAendernAnzeigenShortcut

        /// <summary>
        /// Shortcut text that belongs to ButtonTextAendernAnzeigen. Both are set in the same branch
        /// of SetToolTipText, so caption and shortcut always come from the same mode.
        /// </summary>
        private string _buttonTextAendernAnzeigenShortcut = string.Empty;
        public const string ButtonTextAendernAnzeigenShortcutPropertyName = "ButtonTextAendernAnzeigenShortcut";

        public string ButtonTextAendernAnzeigenShortcut
        {
            get
            {
                return _buttonTextAendernAnzeigenShortcut;
            }
            set
            {
                if (_buttonTextAendernAnzeigenShortcut == value)
                {
                    return;
                }

                _buttonTextAendernAnzeigenShortcut = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenShortcutPropertyName);
            }
        }

        #endregion

        #endregion

        #region _aktuelleVersicherungAHVALV

        /// <summary>
        /// Starts as an empty object rather than null, so the null checks of the AHV/ALV Change and
        /// Delete commands pass until another value is assigned to the property.
        /// </summary>
        private AMAMOLOVersicherung _aktuelleVersicherungAHVALV = new AMAMOLOVersicherung();
        public const string AktuelleVersicherungAHVALVPropertyName = "AktuelleVersicherungAHVALV";

        /// <summary>
        /// Selected AHV/ALV entry. The Change and Delete commands and StartVersicherungDetail read
        /// it, and SetVersicherungInListe uses it to find the row that a saved record replaces.
        /// </summary>
        public AMAMOLOVersicherung AktuelleVersicherungAHVALV
        {
            get
            {
                return _aktuelleVersicherungAHVALV;
            }
            set
            {
                if (_aktuelleVersicherungAHVALV == value)
                {
                    return;
                }

                _aktuelleVersicherungAHVALV = value;
                OnPropertyChanged(AktuelleVersicherungAHVALVPropertyName);

                // The change and delete buttons depend on the selection, so their enabled state
                // must be re-evaluated each time it changes.
                VersicherungAHVALVAendernCommand.NotifyCanExecuteChanged();
                VersicherungAHVALVLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        #endregion

        #region _listVersicherungAHVALV

        /// <summary>
        /// Rows of the AHV/ALV grid. AlleVersicherungLesen replaces the whole collection, while
        /// delete, add and set change it in place, so anything bound to it has to follow this
        /// property rather than keep the first instance.
        /// </summary>
        private ObservableCollection<AMAMOLOVersicherung> _listVersicherungAHVALV = new ObservableCollection<AMAMOLOVersicherung>();
        public const string ListVersicherungAHVALVPropertyName = "ListVersicherungAHVALV";

        /// <summary>
        /// Its Count feeds the AHV/ALV New command, which shows a warning instead of the dialog
        /// when the list holds exactly one row.
        /// </summary>
        public ObservableCollection<AMAMOLOVersicherung> ListVersicherungAHVALV
        {
            get
            {
                return _listVersicherungAHVALV;
            }
            set
            {
                if (_listVersicherungAHVALV == value)
                {
                    return;
                }

                _listVersicherungAHVALV = value;
                OnPropertyChanged(ListVersicherungAHVALVPropertyName);
            }
        }

        #endregion

        #region _aktuelleVersicherungFAK

        /// <summary>
        /// Selected FAK entry. Like the other selections it starts as an empty object, so the FAK
        /// Change and Delete commands are enabled before another value is assigned.
        /// </summary>
        private AMAMOLOVersicherung _aktuelleVersicherungFAK = new AMAMOLOVersicherung();
        public const string AktuelleVersicherungFAKPropertyName = "AktuelleVersicherungFAK";

        public AMAMOLOVersicherung AktuelleVersicherungFAK
        {
            get
            {
                return _aktuelleVersicherungFAK;
            }
            set
            {
                if (_aktuelleVersicherungFAK == value)
                {
                    return;
                }

                _aktuelleVersicherungFAK = value;
                OnPropertyChanged(AktuelleVersicherungFAKPropertyName);

                // Only Change and Delete depend on the selection; the New command does not, so it
                // is not re-queried here.
                VersicherungFAKAendernCommand.NotifyCanExecuteChanged();
                VersicherungFAKLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        #endregion

        #region _listVersicherungFAK

        /// <summary>
        /// Rows of the FAK grid, replaced whole by AlleVersicherungLesen and changed in place by
        /// delete, add and set.
        /// </summary>
        private ObservableCollection<AMAMOLOVersicherung> _listVersicherungFAK = new ObservableCollection<AMAMOLOVersicherung>();
        public const string ListVersicherungFAKPropertyName = "ListVersicherungFAK";

        public ObservableCollection<AMAMOLOVersicherung> ListVersicherungFAK
        {
            get
            {
                return _listVersicherungFAK;
            }
            set
            {
                if (_listVersicherungFAK == value)
                {
                    return;
                }

                _listVersicherungFAK = value;
                OnPropertyChanged(ListVersicherungFAKPropertyName);
            }
        }

        #endregion

        #region _aktuelleVersicherungUVG

        /// <summary>
        /// Selected UVG entry, read by the UVG Change and Delete commands, by
        /// StartVersicherungDetail in edit mode and by SetVersicherungInListe as the row to
        /// replace.
        /// </summary>
        private AMAMOLOVersicherung _aktuelleVersicherungUVG = new AMAMOLOVersicherung();
        public const string AktuelleVersicherungUVGPropertyName = "AktuelleVersicherungUVG";

        public AMAMOLOVersicherung AktuelleVersicherungUVG
        {
            get
            {
                return _aktuelleVersicherungUVG;
            }
            set
            {
                if (_aktuelleVersicherungUVG == value)
                {
                    return;
                }

                _aktuelleVersicherungUVG = value;
                OnPropertyChanged(AktuelleVersicherungUVGPropertyName);

                VersicherungUVGAendernCommand.NotifyCanExecuteChanged();
                VersicherungUVGLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        #endregion

        #region _listVersicherungUVG

        /// <summary>
        /// Rows of the UVG grid. Unlike AHV/ALV, the UVG New command puts no limit on how many rows
        /// this list may hold.
        /// </summary>
        private ObservableCollection<AMAMOLOVersicherung> _listVersicherungUVG = new ObservableCollection<AMAMOLOVersicherung>();
        public const string ListVersicherungUVGPropertyName = "ListVersicherungUVG";

        public ObservableCollection<AMAMOLOVersicherung> ListVersicherungUVG
        {
            get
            {
                return _listVersicherungUVG;
            }
            set
            {
                if (_listVersicherungUVG == value)
                {
                    return;
                }

                _listVersicherungUVG = value;
                OnPropertyChanged(ListVersicherungUVGPropertyName);
            }
        }

        #endregion
        #region _aktuelleVersicherungUVGZ

        /// <summary>
        /// Selected UVGZ entry. UVGZ is kept apart from UVG with its own list, commands, enum value
        /// and focus messages.
        /// </summary>
        private AMAMOLOVersicherung _aktuelleVersicherungUVGZ = new AMAMOLOVersicherung();
        public const string AktuelleVersicherungUVGZPropertyName = "AktuelleVersicherungUVGZ";

        public AMAMOLOVersicherung AktuelleVersicherungUVGZ
        {
            get
            {
                return _aktuelleVersicherungUVGZ;
            }
            set
            {
                if (_aktuelleVersicherungUVGZ == value)
                {
                    return;
                }

                _aktuelleVersicherungUVGZ = value;
                OnPropertyChanged(AktuelleVersicherungUVGZPropertyName);

                VersicherungUVGZAendernCommand.NotifyCanExecuteChanged();
                VersicherungUVGZLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        #endregion

        #region _listVersicherungUVGZ

        /// <summary>
        /// Rows of the UVGZ grid, filled by AlleVersicherungLesen with the
        /// AMAMOEVVUnfallversicherungZusaetzlich type.
        /// </summary>
        private ObservableCollection<AMAMOLOVersicherung> _listVersicherungUVGZ = new ObservableCollection<AMAMOLOVersicherung>();
        public const string ListVersicherungUVGZPropertyName = "ListVersicherungUVGZ";

        public ObservableCollection<AMAMOLOVersicherung> ListVersicherungUVGZ
        {
            get
            {
                return _listVersicherungUVGZ;
            }
            set
            {
                if (_listVersicherungUVGZ == value)
                {
                    return;
                }

                _listVersicherungUVGZ = value;
                OnPropertyChanged(ListVersicherungUVGZPropertyName);
            }
        }

        #endregion

        #region _aktuelleVersicherungKTG

        /// <summary>
        /// Selected KTG entry, read by the KTG commands and by StartVersicherungDetail when it
        /// opens an existing entry.
        /// </summary>
        private AMAMOLOVersicherung _aktuelleVersicherungKTG = new AMAMOLOVersicherung();
        public const string AktuelleVersicherungKTGPropertyName = "AktuelleVersicherungKTG";

        public AMAMOLOVersicherung AktuelleVersicherungKTG
        {
            get
            {
                return _aktuelleVersicherungKTG;
            }
            set
            {
                if (_aktuelleVersicherungKTG == value)
                {
                    return;
                }

                _aktuelleVersicherungKTG = value;
                OnPropertyChanged(AktuelleVersicherungKTGPropertyName);

                VersicherungKTGAendernCommand.NotifyCanExecuteChanged();
                VersicherungKTGLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        #endregion

        #region _listVersicherungKTG

        /// <summary>
        /// Rows of the KTG grid, filled by AlleVersicherungLesen with the
        /// AMAMOEVVKrankentaggeldversicherung type.
        /// </summary>
        private ObservableCollection<AMAMOLOVersicherung> _listVersicherungKTG = new ObservableCollection<AMAMOLOVersicherung>();
        public const string ListVersicherungKTGPropertyName = "ListVersicherungKTG";

        public ObservableCollection<AMAMOLOVersicherung> ListVersicherungKTG
        {
            get
            {
                return _listVersicherungKTG;
            }
            set
            {
                if (_listVersicherungKTG == value)
                {
                    return;
                }

                _listVersicherungKTG = value;
                OnPropertyChanged(ListVersicherungKTGPropertyName);
            }
        }

        #endregion

        #region _aktuelleVersicherungBVG

        /// <summary>
        /// Selected BVG entry, read by the BVG commands and by StartVersicherungDetail when it
        /// opens an existing entry.
        /// </summary>
        private AMAMOLOVersicherung _aktuelleVersicherungBVG = new AMAMOLOVersicherung();
        public const string AktuelleVersicherungBVGPropertyName = "AktuelleVersicherungBVG";

        public AMAMOLOVersicherung AktuelleVersicherungBVG
        {
            get
            {
                return _aktuelleVersicherungBVG;
            }
            set
            {
                if (_aktuelleVersicherungBVG == value)
                {
                    return;
                }

                _aktuelleVersicherungBVG = value;
                OnPropertyChanged(AktuelleVersicherungBVGPropertyName);

                VersicherungBVGAendernCommand.NotifyCanExecuteChanged();
                VersicherungBVGLoeschenCommand.NotifyCanExecuteChanged();
            }
        }

        #endregion

        #region _listVersicherungBVG

        /// <summary>
        /// Rows of the BVG grid, filled by AlleVersicherungLesen with the
        /// AMAMOEVVBeruflicheVorsorge type.
        /// </summary>
        private ObservableCollection<AMAMOLOVersicherung> _listVersicherungBVG = new ObservableCollection<AMAMOLOVersicherung>();
        public const string ListVersicherungBVGPropertyName = "ListVersicherungBVG";

        public ObservableCollection<AMAMOLOVersicherung> ListVersicherungBVG
        {
            get
            {
                return _listVersicherungBVG;
            }
            set
            {
                if (_listVersicherungBVG == value)
                {
                    return;
                }

                _listVersicherungBVG = value;
                OnPropertyChanged(ListVersicherungBVGPropertyName);
            }
        }

        #endregion


        #endregion

        #endregion

        #region Konstruktor

        /// <summary>
        /// Only builds the commands; no data is read and no message is registered, so the lists
        /// stay empty until OnLoaded runs. The implicit base call uses ObservableRecipient's
        /// parameterless constructor, so the Messenger property used by Send here is
        /// WeakReferenceMessenger.Default, the same instance the explicit registrations use.
        /// </summary>
        public UCVersicherungenViewModel()
        {
            // All messenger registration and the first read of the lists happen through this
            // command.
            LoadedCommand = new RelayCommand(OnLoaded);
            // OnKeyDown has an empty body, so key events routed through this command have no
            // effect in this class.
            KeyDownCommand = new RelayCommand<KeyEventArgs>(OnKeyDown);
            // Cancel closes the screen through a message without a confirmation and without
            // touching any list.
            AbbruchCommand = new RelayCommand(AbbruchExecute);

            // Each New and Delete command gets a CanExecute that reads NurAnzeigen, and each
            // Change and Delete command one that reads its selection; the setters of those
            // properties call NotifyCanExecuteChanged so the buttons follow.
            VersicherungAHVALVNeuCommand = new RelayCommand(VersicherungAHVALVNeuExecute, VersicherungAHVALVNeuCanExecute);
            VersicherungAHVALVAendernCommand = new RelayCommand(VersicherungAHVALVAendernExecute, VersicherungAHVALVAendernCanExecute);
            VersicherungAHVALVLoeschenCommand = new RelayCommand(VersicherungAHVALVLoeschenExecute, VersicherungAHVALVLoeschenCanExecute);
            // Refresh has no CanExecute, so it stays enabled in read-only mode and when nothing is
            // selected.
            VersicherungAHVALVAktualisierenCommand = new RelayCommand(VersicherungAHVALVAktualisierenExecute);
            // A double-click on a grid row runs the same action as the Change button.
            VersicherungAHVALVGridMouseDoubleClickCommand = new RelayCommand(VersicherungAHVALVAendernExecute);

            VersicherungFAKNeuCommand = new RelayCommand(VersicherungFAKNeuExecute, VersicherungFAKNeuCanExecute);
            VersicherungFAKAendernCommand = new RelayCommand(VersicherungFAKAendernExecute, VersicherungFAKAendernCanExecute);
            VersicherungFAKLoeschenCommand = new RelayCommand(VersicherungFAKLoeschenExecute, VersicherungFAKLoeschenCanExecute);
            VersicherungFAKAktualisierenCommand = new RelayCommand(VersicherungFAKAktualisierenExecute);
            // Because the double-click commands have no CanExecute, the null check inside each
            // Change method is the only guard against a missing selection on this path.
            VersicherungFAKGridMouseDoubleClickCommand = new RelayCommand(VersicherungFAKAendernExecute);

            VersicherungUVGNeuCommand = new RelayCommand(VersicherungUVGNeuExecute, VersicherungUVGNeuCanExecute);
            VersicherungUVGAendernCommand = new RelayCommand(VersicherungUVGAendernExecute, VersicherungUVGAendernCanExecute);
            VersicherungUVGLoeschenCommand = new RelayCommand(VersicherungUVGLoeschenExecute, VersicherungUVGLoeschenCanExecute);
            VersicherungUVGAktualisierenCommand = new RelayCommand(VersicherungUVGAktualisierenExecute);
            VersicherungUVGGridMouseDoubleClickCommand = new RelayCommand(VersicherungUVGAendernExecute);

            VersicherungUVGZNeuCommand = new RelayCommand(VersicherungUVGZNeuExecute, VersicherungUVGZNeuCanExecute);
            VersicherungUVGZAendernCommand = new RelayCommand(VersicherungUVGZAendernExecute, VersicherungUVGZAendernCanExecute);
            VersicherungUVGZLoeschenCommand = new RelayCommand(VersicherungUVGZLoeschenExecute, VersicherungUVGZLoeschenCanExecute);
            VersicherungUVGZAktualisierenCommand = new RelayCommand(VersicherungUVGZAktualisierenExecute);
            VersicherungUVGZGridMouseDoubleClickCommand = new RelayCommand(VersicherungUVGZAendernExecute);

            VersicherungKTGNeuCommand = new RelayCommand(VersicherungKTGNeuExecute, VersicherungKTGNeuCanExecute);
            VersicherungKTGAendernCommand = new RelayCommand(VersicherungKTGAendernExecute, VersicherungKTGAendernCanExecute);
            VersicherungKTGLoeschenCommand = new RelayCommand(VersicherungKTGLoeschenExecute, VersicherungKTGLoeschenCanExecute);
            VersicherungKTGAktualisierenCommand = new RelayCommand(VersicherungKTGAktualisierenExecute);
            VersicherungKTGGridMouseDoubleClickCommand = new RelayCommand(VersicherungKTGAendernExecute);

            VersicherungBVGNeuCommand = new RelayCommand(VersicherungBVGNeuExecute, VersicherungBVGNeuCanExecute);
            VersicherungBVGAendernCommand = new RelayCommand(VersicherungBVGAendernExecute, VersicherungBVGAendernCanExecute);
            VersicherungBVGLoeschenCommand = new RelayCommand(VersicherungBVGLoeschenExecute, VersicherungBVGLoeschenCanExecute);
            VersicherungBVGAktualisierenCommand = new RelayCommand(VersicherungBVGAktualisierenExecute);
            VersicherungBVGGridMouseDoubleClickCommand = new RelayCommand(VersicherungBVGAendernExecute);
        }

        #endregion

        #region Commands

        #region Public-Property´s

        /// <summary>
        /// Assigned once in the constructor; the private setter keeps the view from replacing the
        /// command.
        /// </summary>
        public RelayCommand LoadedCommand
        { get; private set; }

        /// <summary>
        /// Typed with KeyEventArgs so the view can pass the key event as the command parameter.
        /// </summary>
        public RelayCommand<KeyEventArgs> KeyDownCommand
        { get; private set; }

        public RelayCommand AbbruchCommand
        { get; private set; }

        /// <summary>
        /// The AHV/ALV commands below are re-queried from the NurAnzeigen and
        /// AktuelleVersicherungAHVALV setters; each other type follows the same pattern with its
        /// own selection property.
        /// </summary>
        public RelayCommand VersicherungAHVALVNeuCommand
        { get; private set; }

        public RelayCommand VersicherungAHVALVAendernCommand
        { get; private set; }

        public RelayCommand VersicherungAHVALVLoeschenCommand
        { get; private set; }

        public RelayCommand VersicherungAHVALVAktualisierenCommand
        { get; private set; }

        public RelayCommand VersicherungAHVALVGridMouseDoubleClickCommand
        { get; private set; }


        public RelayCommand VersicherungFAKNeuCommand
        { get; private set; }

        public RelayCommand VersicherungFAKAendernCommand
        { get; private set; }

        public RelayCommand VersicherungFAKLoeschenCommand
        { get; private set; }

        public RelayCommand VersicherungFAKAktualisierenCommand
        { get; private set; }

        public RelayCommand VersicherungFAKGridMouseDoubleClickCommand
        { get; private set; }

        public RelayCommand VersicherungUVGNeuCommand
        { get; private set; }

        public RelayCommand VersicherungUVGAendernCommand
        { get; private set; }

        public RelayCommand VersicherungUVGLoeschenCommand
        { get; private set; }

        public RelayCommand VersicherungUVGAktualisierenCommand
        { get; private set; }

        public RelayCommand VersicherungUVGGridMouseDoubleClickCommand
        { get; private set; }

        public RelayCommand VersicherungUVGZNeuCommand
        { get; private set; }

        public RelayCommand VersicherungUVGZAendernCommand
        { get; private set; }

        public RelayCommand VersicherungUVGZLoeschenCommand
        { get; private set; }

        public RelayCommand VersicherungUVGZAktualisierenCommand
        { get; private set; }

        public RelayCommand VersicherungUVGZGridMouseDoubleClickCommand
        { get; private set; }

        public RelayCommand VersicherungKTGNeuCommand
        { get; private set; }

        public RelayCommand VersicherungKTGAendernCommand
        { get; private set; }

        public RelayCommand VersicherungKTGLoeschenCommand
        { get; private set; }

        public RelayCommand VersicherungKTGAktualisierenCommand
        { get; private set; }

        public RelayCommand VersicherungKTGGridMouseDoubleClickCommand
        { get; private set; }

        public RelayCommand VersicherungBVGNeuCommand
        { get; private set; }

        public RelayCommand VersicherungBVGAendernCommand
        { get; private set; }

        public RelayCommand VersicherungBVGLoeschenCommand
        { get; private set; }

        public RelayCommand VersicherungBVGAktualisierenCommand
        { get; private set; }

        public RelayCommand VersicherungBVGGridMouseDoubleClickCommand
        { get; private set; }


        #endregion

        
        /// <summary>
        /// Closes the screen without a confirmation by delegating to CloseFenster.
        /// </summary>
        private void AbbruchExecute()
        {
            CloseFenster();
        }

        #region Versicherung AHVALV

        /// <summary>
        /// The one-entry rule is not checked here but in the execute method, so the button stays
        /// enabled even when an AHV/ALV row already exists and pressing it shows the warning.
        /// </summary>
        private bool VersicherungAHVALVNeuCanExecute()
        {
            // In read-only mode no new entries can be created; the change command stays enabled
            // for viewing.
            if (NurAnzeigen)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the detail dialog for a new AHV/ALV entry unless the rule below blocks it. The
        /// wait cursor is set before any check and reset in finally, whether the dialog opened, the
        /// warning showed or an exception was logged.
        /// </summary>
        private void VersicherungAHVALVNeuExecute()
        {
            SetMouseCursorToWait();
            try
            {
                // Only one AHV/ALV entry is allowed per year: if one row already exists, a warning
                // is shown and no detail dialog opens.
                if (ListVersicherungAHVALV != null && ListVersicherungAHVALV.Count == 1)
                {
                    // The cursor is reset before the message box so the user does not see a wait
                    // cursor while reading the warning; the finally block resets it again.
                    SetMouseCursorToNull();
                    // The warning uses the AHV/ALV one-entry text with the general notice title;
                    // MNeuModus is not touched on this path.
                    WinUIMessageBox.Show(Application.Current.MainWindow,
                                         GalneLor.Resources.Resources.AOResource.MSG_Box_Versicherung_AHVALV_NurEine_Text,
                                         GalneLor.Resources.Resources.AOResource.TXT_Hinweis,
                                         MessageBoxButton.OK,
                                         MessageBoxImage.Warning);
                }
                else
                {
                    // Stays true after the dialog closes and is only reset by a later Change.
                    // Because the field is shared, a New of any type affects the next Change of
                    // every type.
                    MNeuModus = true;
                    // With true, StartVersicherungDetail gives the dialog only the type and no
                    // start record.
                    StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung);
                }
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception; the user gets no message, only
                // the cursor is reset.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungAHVALVAendernCanExecute()
        {
            // Change stays enabled in read-only mode, where it opens the entry for display only;
            // it needs only a selected row.
            if (AktuelleVersicherungAHVALV != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether the database check runs depends on the last dialog of any type, not of AHV/ALV
        /// only. Example: New on FAK sets MNeuModus to true, so a following Change on AHV/ALV skips
        /// the check and opens the selected row directly.
        /// </summary>
        private void VersicherungAHVALVAendernExecute()
        {
            SetMouseCursorToWait();
            try
            {
                if (AktuelleVersicherungAHVALV != null)
                {
                    // MNeuModus keeps the mode of the last action. After a New action the selected
                    // row is opened without a database check, otherwise the row is read again
                    // first so a record deleted elsewhere shows a not-found message instead of the
                    // dialog.
                    if (MNeuModus == false)
                    {
                        // Used only to learn whether the record still exists; none of its values
                        // reach the selection or the dialog.
                        AMAMOLOVersicherung WSelectVersicherung = null;

                        // The context lives only for the lookup and is disposed before the modal
                        // dialog opens, so no database connection is held while the user edits.
                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            // Every database access in this class calls CheckDbConnectionOpen
                            // right after creating its context and before the first query.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);
                            WSelectVersicherung = AMADBLOVersicherung.SelectOne(AGOContext, AktuelleVersicherungAHVALV);
                        }

                        // A null result from SelectOne is taken as "record no longer on the
                        // database"; the grid row itself is not removed.
                        if (WSelectVersicherung != null)
                        {
                            // Opens the dialog with the selected grid entry, not the record just
                            // read; the read only confirms that the record still exists.
                            MNeuModus = false;
                            StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung);
                        }
                        else
                        {
                            // MNeuModus stays false, so the next Change checks the database again,
                            // and the row stays in the grid until the list is read again.
                            MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        // After a New, the first Change skips the check and sets the mode to
                        // false, so any later Change on the same or another row does run the
                        // database check.
                        MNeuModus = false;
                        StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungAHVALVLoeschenCanExecute()
        {
            // Deleting needs both write rights and a selected row.
            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuelleVersicherungAHVALV != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The question is asked before the selection is checked, so the null check after Yes only
        /// guards the database work; answering No changes nothing.
        /// </summary>
        private void VersicherungAHVALVLoeschenExecute()
        {
            // The No default means Enter or Escape does not delete.
            MessageBoxResult MSGResult;
            // Uses the AHV/ALV-specific text and title resources over the main window.
            MSGResult = WinUIMessageBox.Show(Application.Current.MainWindow,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_AHVALV_Loeschen_Text,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_AHVALV_Loeschen_Titel,
                                             MessageBoxButton.YesNo,
                                             MessageBoxImage.Question,
                                             MessageBoxResult.No);
            // Only an explicit Yes continues; any other result leaves the entry and the list
            // untouched.
            if (MSGResult == MessageBoxResult.Yes)
            {
                try
                {
                    // The wait cursor is set only after the user answered, so it never shows while
                    // the question is open.
                    SetMouseCursorToWait();
                    if (AktuelleVersicherungAHVALV != null)
                    {
                        // A fresh context per delete; when Loeschen returns a message the context
                        // is disposed without SaveChanges, so nothing it tracked is written.
                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);

                            string WMessageString = string.Empty;

                            // An empty message means the delete was accepted and is only written
                            // by SaveChanges; a non-empty message is shown to the user and nothing
                            // is saved.
                            WMessageString = AMADBLOVersicherung.Loeschen(AGOContext, AktuelleVersicherungAHVALV);

                            if (string.IsNullOrEmpty(WMessageString))
                            {
                                AGOContext.SaveChanges();
                                // The row is removed from the grid only after SaveChanges
                                // succeeded; if saving throws, the row stays and the error is
                                // logged.
                                ListVersicherungAHVALV.Remove(AktuelleVersicherungAHVALV);
                            }
                            else
                            {
                                // Reset before the warning so the user reads it with a normal
                                // cursor; the finally block resets it once more.
                                SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow,
                                                     WMessageString,
                                                     GalneLor.Resources.Resources.AOResource.TXT_Hinweis,
                                                     MessageBoxButton.OK,
                                                     MessageBoxImage.Warning);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On any exception, for example from SaveChanges, the row stays in the grid
                    // and only the log records the error.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                }
                finally
                {
                    SetMouseCursorToNull();
                }
            }
        }

        /// <summary>
        /// Reads only the AHV/ALV list again; the other five lists and their selections are left as
        /// they are.
        /// </summary>
        private void VersicherungAHVALVAktualisierenExecute()
        {
            SetMouseCursorToWait();
            // No try block here: this relies on AlleVersicherungLesen catching its own errors so
            // the cursor is reset.
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung);
            SetMouseCursorToNull();
        }


        #endregion

        #region Versicherung FAK

        /// <summary>
        /// As with every New command, read-only mode is the only condition that disables it.
        /// </summary>
        private bool VersicherungFAKNeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike AHV/ALV, FAK has no one-entry check, so the dialog opens for a new FAK entry
        /// however many rows the list already holds.
        /// </summary>
        private void VersicherungFAKNeuExecute()
        {
            SetMouseCursorToWait();
            try
            {
                // Marks the shared mode as new before the dialog, so the next Change of any type
                // skips its database check once.
                MNeuModus = true;
                StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Enabled by any non-null FAK selection, in read-only mode as well.
        /// </summary>
        private bool VersicherungFAKAendernCanExecute()
        {
            if (AktuelleVersicherungFAK != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same flow as the AHV/ALV Change: read the record again unless the last dialog was a New,
        /// then open the dialog with a clone of AktuelleVersicherungFAK.
        /// </summary>
        private void VersicherungFAKAendernExecute()
        {
            SetMouseCursorToWait();
            try
            {
                if (AktuelleVersicherungFAK != null)
                {
                    if (MNeuModus == false)
                    {
                        AMAMOLOVersicherung WSelectVersicherung = null;

                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);
                            // SelectOne receives the selected object itself; which of its values
                            // serve as the lookup key is decided inside SelectOne.
                            WSelectVersicherung = AMADBLOVersicherung.SelectOne(AGOContext, AktuelleVersicherungFAK);
                        }

                        if (WSelectVersicherung != null)
                        {
                            MNeuModus = false;
                            StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse);
                        }
                        else
                        {
                            // Shows the shared not-found message; MNeuModus and the FAK list stay
                            // as they were.
                            MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        MNeuModus = false;
                        StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Read-only mode disables delete before the selection is looked at.
        /// </summary>
        private bool VersicherungFAKLoeschenCanExecute()
        {

            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuelleVersicherungFAK != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks with the FAK texts and No as the default, then deletes in a fresh context only on
        /// Yes.
        /// </summary>
        private void VersicherungFAKLoeschenExecute()
        {
            MessageBoxResult MSGResult;
            MSGResult = WinUIMessageBox.Show(Application.Current.MainWindow,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_FAK_Loeschen_Text,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_FAK_Loeschen_Titel,
                                             MessageBoxButton.YesNo,
                                             MessageBoxImage.Question,
                                             MessageBoxResult.No);
            if (MSGResult == MessageBoxResult.Yes)
            {
                try
                {
                    SetMouseCursorToWait();
                    if (AktuelleVersicherungFAK != null)
                    {
                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);

                            string WMessageString = string.Empty;

                            WMessageString = AMADBLOVersicherung.Loeschen(AGOContext, AktuelleVersicherungFAK);

                            // Only an empty message leads to SaveChanges and removal from the
                            // grid; the row removed is the same selected object that was passed to
                            // Loeschen.
                            if (string.IsNullOrEmpty(WMessageString))
                            {
                                AGOContext.SaveChanges();
                                // AktuelleVersicherungFAK is not changed by this method after the
                                // removal; any new selection has to come from outside it.
                                ListVersicherungFAK.Remove(AktuelleVersicherungFAK);
                            }
                            else
                            {
                                SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow,
                                                     WMessageString,
                                                     GalneLor.Resources.Resources.AOResource.TXT_Hinweis,
                                                     MessageBoxButton.OK,
                                                     MessageBoxImage.Warning);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                }
                finally
                {
                    SetMouseCursorToNull();
                }
            }
        }

        /// <summary>
        /// Refreshes only the FAK list for GLLOKalenderJahr; when rows come back, the first one is
        /// focused through a view message.
        /// </summary>
        private void VersicherungFAKAktualisierenExecute()
        {
            SetMouseCursorToWait();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse);
            SetMouseCursorToNull();
        }

        #endregion

        #region Versicherung UVG

        private bool VersicherungUVGNeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens the dialog for a new UVG entry; no row limit applies, unlike the AHV/ALV New.
        /// </summary>
        private void VersicherungUVGNeuExecute()
        {
            SetMouseCursorToWait();
            try
            {
                MNeuModus = true;
                StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungUVGAendernCanExecute()
        {
            if (AktuelleVersicherungUVG != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both the database check and the clone in StartVersicherungDetail use
        /// AktuelleVersicherungUVG, the same object as the selected grid row.
        /// </summary>
        private void VersicherungUVGAendernExecute()
        {
            SetMouseCursorToWait();
            try
            {
                if (AktuelleVersicherungUVG != null)
                {
                    if (MNeuModus == false)
                    {
                        AMAMOLOVersicherung WSelectVersicherung = null;

                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);
                            WSelectVersicherung = AMADBLOVersicherung.SelectOne(AGOContext, AktuelleVersicherungUVG);
                        }

                        if (WSelectVersicherung != null)
                        {
                            MNeuModus = false;
                            StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung);
                        }
                        else
                        {
                            MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        MNeuModus = false;
                        StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungUVGLoeschenCanExecute()
        {

            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuelleVersicherungUVG != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the UVG delete texts for the question; a refusal from Loeschen is shown with the
        /// general notice title.
        /// </summary>
        private void VersicherungUVGLoeschenExecute()
        {
            MessageBoxResult MSGResult;
            MSGResult = WinUIMessageBox.Show(Application.Current.MainWindow,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_UVG_Loeschen_Text,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_UVG_Loeschen_Titel,
                                             MessageBoxButton.YesNo,
                                             MessageBoxImage.Question,
                                             MessageBoxResult.No);
            if (MSGResult == MessageBoxResult.Yes)
            {
                try
                {
                    SetMouseCursorToWait();
                    if (AktuelleVersicherungUVG != null)
                    {
                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);

                            string WMessageString = string.Empty;

                            // The returned text is shown as it stands, so its wording comes from
                            // Loeschen, not from this class.
                            WMessageString = AMADBLOVersicherung.Loeschen(AGOContext, AktuelleVersicherungUVG);

                            if (string.IsNullOrEmpty(WMessageString))
                            {
                                // If SaveChanges throws, the catch below logs it and the row stays
                                // in the UVG grid.
                                AGOContext.SaveChanges();
                                ListVersicherungUVG.Remove(AktuelleVersicherungUVG);
                            }
                            else
                            {
                                SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow,
                                                     WMessageString,
                                                     GalneLor.Resources.Resources.AOResource.TXT_Hinweis,
                                                     MessageBoxButton.OK,
                                                     MessageBoxImage.Warning);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                }
                finally
                {
                    SetMouseCursorToNull();
                }
            }
        }

        /// <summary>
        /// Reloads only the UVG list with the accident insurance type.
        /// </summary>
        private void VersicherungUVGAktualisierenExecute()
        {
            SetMouseCursorToWait();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung);
            SetMouseCursorToNull();
        }


        #endregion

        #region Versicherung UVGZ

        private bool VersicherungUVGZNeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the dialog for a new entry of the additional accident insurance type, without a
        /// row limit.
        /// </summary>
        private void VersicherungUVGZNeuExecute()
        {
            SetMouseCursorToWait();
            try
            {
                MNeuModus = true;
                StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungUVGZAendernCanExecute()
        {
            if (AktuelleVersicherungUVGZ != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same re-read and open sequence as the other Change methods, applied to the UVGZ
        /// selection.
        /// </summary>
        private void VersicherungUVGZAendernExecute()
        {
            SetMouseCursorToWait();
            try
            {
                if (AktuelleVersicherungUVGZ != null)
                {
                    if (MNeuModus == false)
                    {
                        AMAMOLOVersicherung WSelectVersicherung = null;

                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);
                            WSelectVersicherung = AMADBLOVersicherung.SelectOne(AGOContext, AktuelleVersicherungUVGZ);
                        }

                        if (WSelectVersicherung != null)
                        {
                            MNeuModus = false;
                            StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich);
                        }
                        else
                        {
                            MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        MNeuModus = false;
                        StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungUVGZLoeschenCanExecute()
        {

            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuelleVersicherungUVGZ != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// UVGZ delete: confirmation, Loeschen, SaveChanges and removal run in that order, and each
        /// later step is skipped when an earlier one declines, returns a message or throws.
        /// </summary>
        private void VersicherungUVGZLoeschenExecute()
        {
            MessageBoxResult MSGResult;
            MSGResult = WinUIMessageBox.Show(Application.Current.MainWindow,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_UVGZ_Loeschen_Text,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_UVGZ_Loeschen_Titel,
                                             MessageBoxButton.YesNo,
                                             MessageBoxImage.Question,
                                             MessageBoxResult.No);
            if (MSGResult == MessageBoxResult.Yes)
            {
                try
                {
                    SetMouseCursorToWait();
                    if (AktuelleVersicherungUVGZ != null)
                    {
                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);

                            string WMessageString = string.Empty;

                            WMessageString = AMADBLOVersicherung.Loeschen(AGOContext, AktuelleVersicherungUVGZ);

                            if (string.IsNullOrEmpty(WMessageString))
                            {
                                AGOContext.SaveChanges();
                                ListVersicherungUVGZ.Remove(AktuelleVersicherungUVGZ);
                            }
                            else
                            {
                                SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow,
                                                     WMessageString,
                                                     GalneLor.Resources.Resources.AOResource.TXT_Hinweis,
                                                     MessageBoxButton.OK,
                                                     MessageBoxImage.Warning);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                }
                finally
                {
                    SetMouseCursorToNull();
                }
            }
        }

        /// <summary>
        /// Reloads only the UVGZ list.
        /// </summary>
        private void VersicherungUVGZAktualisierenExecute()
        {
            SetMouseCursorToWait();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich);
            SetMouseCursorToNull();
        }


        #endregion

        #region Versicherung KTG

        private bool VersicherungKTGNeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the dialog for a new KTG entry; there is no row limit for this type.
        /// </summary>
        private void VersicherungKTGNeuExecute()
        {
            SetMouseCursorToWait();
            try
            {
                MNeuModus = true;
                StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungKTGAendernCanExecute()
        {
            if (AktuelleVersicherungKTG != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// KTG Change: a record missing on the database shows the not-found message, otherwise the
        /// dialog opens with a clone of the selection.
        /// </summary>
        private void VersicherungKTGAendernExecute()
        {
            SetMouseCursorToWait();
            try
            {
                if (AktuelleVersicherungKTG != null)
                {
                    if (MNeuModus == false)
                    {
                        AMAMOLOVersicherung WSelectVersicherung = null;

                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);
                            WSelectVersicherung = AMADBLOVersicherung.SelectOne(AGOContext, AktuelleVersicherungKTG);
                        }

                        if (WSelectVersicherung != null)
                        {
                            MNeuModus = false;
                            StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung);
                        }
                        else
                        {
                            MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        MNeuModus = false;
                        StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungKTGLoeschenCanExecute()
        {

            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuelleVersicherungKTG != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// KTG delete: only the confirmation texts are KTG-specific; the rest of the sequence
        /// matches the other delete methods.
        /// </summary>
        private void VersicherungKTGLoeschenExecute()
        {
            MessageBoxResult MSGResult;
            MSGResult = WinUIMessageBox.Show(Application.Current.MainWindow,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_KTG_Loeschen_Text,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_KTG_Loeschen_Titel,
                                             MessageBoxButton.YesNo,
                                             MessageBoxImage.Question,
                                             MessageBoxResult.No);
            if (MSGResult == MessageBoxResult.Yes)
            {
                try
                {
                    SetMouseCursorToWait();
                    if (AktuelleVersicherungKTG != null)
                    {
                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);

                            string WMessageString = string.Empty;

                            WMessageString = AMADBLOVersicherung.Loeschen(AGOContext, AktuelleVersicherungKTG);

                            if (string.IsNullOrEmpty(WMessageString))
                            {
                                AGOContext.SaveChanges();
                                ListVersicherungKTG.Remove(AktuelleVersicherungKTG);
                            }
                            else
                            {
                                SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow,
                                                     WMessageString,
                                                     GalneLor.Resources.Resources.AOResource.TXT_Hinweis,
                                                     MessageBoxButton.OK,
                                                     MessageBoxImage.Warning);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                }
                finally
                {
                    SetMouseCursorToNull();
                }
            }
        }

        /// <summary>
        /// Reloads only the KTG list.
        /// </summary>
        private void VersicherungKTGAktualisierenExecute()
        {
            SetMouseCursorToWait();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung);
            SetMouseCursorToNull();
        }


        #endregion

        #region Versicherung BVG

        private bool VersicherungBVGNeuCanExecute()
        {
            if (NurAnzeigen)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the dialog for a new BVG entry; BVG has no row limit either.
        /// </summary>
        private void VersicherungBVGNeuExecute()
        {
            SetMouseCursorToWait();
            try
            {
                MNeuModus = true;
                StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungBVGAendernCanExecute()
        {
            if (AktuelleVersicherungBVG != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// BVG Change reads the same shared MNeuModus, whichever type last set it.
        /// </summary>
        private void VersicherungBVGAendernExecute()
        {
            SetMouseCursorToWait();
            try
            {
                if (AktuelleVersicherungBVG != null)
                {
                    if (MNeuModus == false)
                    {
                        AMAMOLOVersicherung WSelectVersicherung = null;

                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);
                            WSelectVersicherung = AMADBLOVersicherung.SelectOne(AGOContext, AktuelleVersicherungBVG);
                        }

                        if (WSelectVersicherung != null)
                        {
                            MNeuModus = false;
                            StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge);
                        }
                        else
                        {
                            MsgBoxDatensatzAufDBNichtGefunden();
                        }
                    }
                    else
                    {
                        MNeuModus = false;
                        StartVersicherungDetail(MNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                SetMouseCursorToNull();
            }
        }

        private bool VersicherungBVGLoeschenCanExecute()
        {

            if (NurAnzeigen)
            {
                return false;
            }

            if (AktuelleVersicherungBVG != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// BVG delete with its own confirmation texts and the same save-then-remove order.
        /// </summary>
        private void VersicherungBVGLoeschenExecute()
        {
            MessageBoxResult MSGResult;
            MSGResult = WinUIMessageBox.Show(Application.Current.MainWindow,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_BVG_Loeschen_Text,
                                             GalneLor.Resources.Resources.AOResource.MSG_Box_BVG_Loeschen_Titel,
                                             MessageBoxButton.YesNo,
                                             MessageBoxImage.Question,
                                             MessageBoxResult.No);
            if (MSGResult == MessageBoxResult.Yes)
            {
                try
                {
                    SetMouseCursorToWait();
                    if (AktuelleVersicherungBVG != null)
                    {
                        using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);

                            string WMessageString = string.Empty;

                            WMessageString = AMADBLOVersicherung.Loeschen(AGOContext, AktuelleVersicherungBVG);

                            if (string.IsNullOrEmpty(WMessageString))
                            {
                                AGOContext.SaveChanges();
                                ListVersicherungBVG.Remove(AktuelleVersicherungBVG);
                            }
                            else
                            {
                                SetMouseCursorToNull();
                                WinUIMessageBox.Show(Application.Current.MainWindow,
                                                     WMessageString,
                                                     GalneLor.Resources.Resources.AOResource.TXT_Hinweis,
                                                     MessageBoxButton.OK,
                                                     MessageBoxImage.Warning);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                }
                finally
                {
                    SetMouseCursorToNull();
                }
            }
        }

        /// <summary>
        /// Reloads only the BVG list.
        /// </summary>
        private void VersicherungBVGAktualisierenExecute()
        {
            SetMouseCursorToWait();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge);
            SetMouseCursorToNull();
        }

        #endregion

        #endregion

        #region Fenster

        /// <summary>
        /// Runs the setup in a fixed order: messenger registrations, font, reading of empty lists,
        /// rights, button caption, calendar-year flag and title. Every step repeats on each load,
        /// but lists that already hold rows are kept as they are.
        /// </summary>
        private void OnLoaded()
        {
            // Unregister first because OnLoaded runs each time the view is loaded; registering the
            // same recipient and message type twice would throw in the messenger.
            IMessengerExtensions.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(WeakReferenceMessenger.Default, this);
            // The handler ignores its recipient and message arguments and reloads everything for
            // the year in GLLOKalenderJahr.
            IMessengerExtensions.Register<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(WeakReferenceMessenger.Default, this, (r, m) =>
            {
                OnChangedLOGeschaeftsJahr();
            });

            IMessengerExtensions.Unregister<SetOrAddInListUCVersicherungenViewModelMessage>(WeakReferenceMessenger.Default, this);
            // Saved records from the detail dialog arrive here; the message's ListAction decides
            // between replacing and appending.
            IMessengerExtensions.Register< SetOrAddInListUCVersicherungenViewModelMessage>(WeakReferenceMessenger.Default, this, (r, m) =>
            {
                // SET replaces the row of the currently selected entry with the saved record, ADD
                // appends a new one; any other list action is ignored.
                if(m.ListAction == MessageEnumListAction.SET)
                {
                    // Passing true makes SetVersicherungInListe send the row-focus message for the
                    // replaced row.
                    SetVersicherungInListe(m.Versicherung, true);
                }
                else if(m.ListAction == MessageEnumListAction.ADD)
                {
                    // The record is added to the list of its own type, which need not be the type
                    // of the dialog that was last opened.
                    AddVersicherungInListe(m.Versicherung);
                }
            });

            // Reads the font setting again on every load, so a changed user setting applies when
            // the screen is shown again.
            FontFamily = GLBenutzerKonfigurationen.FontFamily;
            // Lists are only read when empty, so reloading the view keeps existing rows and
            // selection; a type whose year really has no entries is read again on each load.
            if (ListVersicherungAHVALV.Count == 0)
            { AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung); }
            if (ListVersicherungFAK.Count == 0)
            { AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse); }
            if (ListVersicherungUVG.Count == 0)
            { AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung); }
            if (ListVersicherungUVGZ.Count == 0)
            { AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich); }
            if (ListVersicherungKTG.Count == 0)
            { AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung); }
            if (ListVersicherungBVG.Count == 0)
            { AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge); }
            // Rights are evaluated after the lists are filled and before the tooltip text, which
            // depends on NurAnzeigen.
            SetNurAnzeigen();
            SetToolTipText();
            // Sets AktuellesKalenderjahrVorhanden from GLLOKalenderJahr; SetTitel then asks
            // SetKalenderjahrText for its own presence flag and does not use this one.
            CheckAktuellesKalenderjahrVorhanden();
            SetTitel();

            // Resets the cursor even though this method never set it to wait, so a wait cursor
            // left from an earlier step is cleared once the view is ready.
            SetMouseCursorToNull();
        }

        /// <summary>
        /// Empty handler: the key event is received but not used.
        /// </summary>
        private void OnKeyDown(System.Windows.Input.KeyEventArgs pEventArgs)
        {
        }

        /// <summary>
        /// Reads all entries of one insurance type for the given year and replaces the matching
        /// list; on any exception the error is logged and the list stays as it was at that moment,
        /// which can be already cleared.
        /// </summary>
        private void AlleVersicherungLesen(int pJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungArt)
        {
            try
            {
                // One context per call, so OnLoaded can open up to six contexts one after another,
                // each disposed before the next is created.
                using (var AGOContext = new AOMandantLohnContextCore(GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(AGOContext);

                    // Picks one list per type; an unknown type still creates the context and
                    // checks the connection but reads nothing.
                    switch (pVersicherungArt)
                    {
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung:
                            // The list instance is replaced by SelectAll's result, and the setter
                            // raises PropertyChanged so the grid binds to the new collection.
                            ListVersicherungAHVALV.Clear();
                            ListVersicherungAHVALV = AMADBLOVersicherung.SelectAll(AGOContext ,pJahr, pVersicherungArt);
                            // Focus must be set after the new list is assigned, because the
                            // message index refers to the grid's current items.
                            SetSelektierungAufErsteZeileAHVALV();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse:
                            ListVersicherungFAK.Clear();
                            ListVersicherungFAK = AMADBLOVersicherung.SelectAll(AGOContext, pJahr, pVersicherungArt);
                            SetSelektierungAufErsteZeileFAK();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung:
                            ListVersicherungUVG.Clear();
                            ListVersicherungUVG = AMADBLOVersicherung.SelectAll(AGOContext, pJahr, pVersicherungArt);
                            SetSelektierungAufErsteZeileUVG();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich:
                            ListVersicherungUVGZ.Clear();
                            ListVersicherungUVGZ = AMADBLOVersicherung.SelectAll(AGOContext, pJahr, pVersicherungArt);
                            SetSelektierungAufErsteZeileUVGZ();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung:
                            ListVersicherungKTG.Clear();
                            ListVersicherungKTG = AMADBLOVersicherung.SelectAll(AGOContext, pJahr, pVersicherungArt);
                            SetSelektierungAufErsteZeileKTG();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge:
                            ListVersicherungBVG.Clear();
                            ListVersicherungBVG = AMADBLOVersicherung.SelectAll(AGOContext, pJahr, pVersicherungArt);
                            SetSelektierungAufErsteZeileBVG();
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only logged here; resetting the cursor is left to the callers.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Opens the modal detail window for one insurance type, either without a start record for
        /// a new entry or with a clone of the current selection, and restores the main module's
        /// opacity afterwards. It returns only after the window is closed and logs any exception
        /// from its try block itself, so callers see none of them.
        /// </summary>
        private void StartVersicherungDetail(bool pNeuModus, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            try
            {
                // Dims the main module while the modal dialog is open; the finally block resets
                // opacity to 100 even when building or showing the dialog throws.
                Messenger.Send(new OpacityChangedUCMainModuleViewModelMessage(GLAktuellerOpacityValue));

                //View
                WIVersicherungDetailView WVersicherungDetail = new WIVersicherungDetailView();

                // Taken from the view's own DataContext or created below.
                WIVersicherungDetailViewModel WVersicherungContext = null;

                // The view may already create its own view model in its constructor or XAML; it is
                // reused when its exact type matches, otherwise a new one is attached, so the
                // dialog always has a WIVersicherungDetailViewModel to receive the start values.
                if (WVersicherungDetail.DataContext != null && WVersicherungDetail.DataContext.GetType() == typeof(WIVersicherungDetailViewModel))
                {
                    // The type test is exact, so a subclass of WIVersicherungDetailViewModel found
                    // in the DataContext is replaced rather than reused.
                    WVersicherungContext = (WIVersicherungDetailViewModel)WVersicherungDetail.DataContext;
                }
                else
                {
                    WVersicherungContext = new WIVersicherungDetailViewModel();
                    WVersicherungDetail.DataContext = WVersicherungContext;
                }

                // Set in both modes, so the dialog knows the type even when it receives no start
                // record.
                WVersicherungContext.StartVersicherungsArt = pVersicherungsArt;

                if (pNeuModus)
                {
                    // A null start record tells the detail dialog to create a new entry of
                    // StartVersicherungsArt.
                    WVersicherungContext.StartVersicherung = null;
                }
                else
                {
                    // Picks the selection that matches the requested type; the Change methods
                    // check that selection for null before they reach this point.
                    switch (pVersicherungsArt)
                    {
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung:
                            // In edit mode the dialog gets a deep clone, not the grid row itself,
                            // so edits made in the dialog never touch the bound list entry until a
                            // SET message replaces it.
                            WVersicherungContext.StartVersicherung = AktuelleVersicherungAHVALV.DeepClone<AMAMOLOVersicherung>();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse:
                            WVersicherungContext.StartVersicherung = AktuelleVersicherungFAK.DeepClone<AMAMOLOVersicherung>();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung:
                            WVersicherungContext.StartVersicherung = AktuelleVersicherungUVG.DeepClone<AMAMOLOVersicherung>();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich:
                            WVersicherungContext.StartVersicherung = AktuelleVersicherungUVGZ.DeepClone<AMAMOLOVersicherung>();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung:
                            WVersicherungContext.StartVersicherung = AktuelleVersicherungKTG.DeepClone<AMAMOLOVersicherung>();
                            break;
                        case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge:
                            WVersicherungContext.StartVersicherung = AktuelleVersicherungBVG.DeepClone<AMAMOLOVersicherung>();
                            break;
                        default:
                            // An unknown type leaves the start record null, the same value the new
                            // mode uses.
                            WVersicherungContext.StartVersicherung = null;
                            break;
                    }
                }

                // The main window becomes the owner, and CenterOwner places the dialog over it.
                WVersicherungDetail.Owner = Application.Current.MainWindow;
                WVersicherungDetail.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Gives the dialog's view model a reference to its own window.
                WVersicherungContext.StartOwnerWindow = WVersicherungDetail;
                // ShowDialog blocks until the detail window closes; any SET or ADD message it
                // sends is handled by the registration from OnLoaded before this call returns.
                WVersicherungDetail.ShowDialog();

                // The window gets its cleanup call only if it implements IAOCleanup; otherwise
                // nothing extra is released.
                IAOCleanup AOCleanupDialog1 = WVersicherungDetail as IAOCleanup;
                if (AOCleanupDialog1 != null)
                {
                    AOCleanupDialog1.AOCleanup();
                }

                // The dialog and its view model are only held in these locals; no field of this
                // class keeps them after this point.
                WVersicherungContext = null;
                WVersicherungDetail = null;
            }
            catch (Exception ex)
            {
                // Errors are only logged; the finally block still restores opacity to 100.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
            finally
            {
                Messenger.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        /// <summary>
        /// The screen to close is identified by AALAlleFunktionen.LOHN_VERSICHERUNGENVIEW in the
        /// message.
        /// </summary>
        private void CloseFenster()
        {
            // Asks the main module to close this screen; this view model does not close it itself.
            Messenger.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALAlleFunktionen.LOHN_VERSICHERUNGENVIEW));
        }

        /// <summary>
        /// The flag is reset to false before the rights lookup. When it was already true and the
        /// user is still read-only, each call raises a change to false and back to true, so the New
        /// and Delete commands are re-queried twice.
        /// </summary>
        private void SetNurAnzeigen()
        {
            NurAnzeigen = false;
            // The numeric arguments are passed as they stand to the rights lookup; only the
            // NurLesen result turns on read-only mode, any other code leaves editing allowed.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601040) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurLesen)
            {
                NurAnzeigen = true;
            }

            // Kept as a separate property so bindings can use the opposite flag without a
            // converter.
            NurAnzeigenInvers = !NurAnzeigen;
        }

        /// <summary>
        /// Despite its name it sets the caption and shortcut of the Change button: the display
        /// texts in read-only mode, the change texts otherwise.
        /// </summary>
        private void SetToolTipText()
        {
            if (NurAnzeigen)
            {
                ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen;
                ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Anzeigen_Shortcut;
            }
            else
            {
                ButtonTextAendernAnzeigen = GalneLor.Resources.Resources.AOResource.BUT_Aendern;
                ButtonTextAendernAnzeigenShortcut = GalneLor.Resources.Resources.AOResource.BUT_Aendern_Shortcut;
            }
        }

        /// <summary>
        /// Builds Text from the calendar-year info; on an exception it is logged and the previous
        /// title stays.
        /// </summary>
        private void SetTitel()
        {
            try
            {
                // SetKalenderjahrText supplies both the presence flag and the year text; this
                // method does not read GLLOKalenderJahr itself.
                AALStrukKalenderjahr WKalenderjahr = AOUTools.SetKalenderjahrText();
                // Without a calendar year, the title shows only the year text, without the screen
                // name prefix.
                if (WKalenderjahr.KalenderjahrVorhanden == true)
                {
                    // With a year present the title is the screen name, a dash and the year text.
                    Text = GalneLor.Resources.Resources.AOResource.TXT_Versicherungen + " - " + WKalenderjahr.KalenderjahrText;
                }
                else
                {
                    Text = WKalenderjahr.KalenderjahrText;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }
        }

        #endregion

        #region OnChanged

        /// <summary>
        /// Runs when the business year changes: every list is cleared and read again for
        /// GLLOKalenderJahr, then the title is updated. The lists are refreshed in the order the
        /// grids appear in the code.
        /// </summary>
        private void OnChangedLOGeschaeftsJahr()
        {
            // Unlike OnLoaded, this path does not re-evaluate rights, the button caption or the
            // registrations; it refreshes the year flag, all six lists and the title. It has no
            // try block of its own, because AlleVersicherungLesen and SetTitel log their errors
            // themselves, so the final cursor reset is still reached.
            SetMouseCursorToWait();
            // The year flag is updated before any list is read.
            CheckAktuellesKalenderjahrVorhanden();
            // The list is cleared before reading, so if the read fails, the grid shows no rows of
            // the old year.
            ListVersicherungAHVALV.Clear();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung);
            ListVersicherungFAK.Clear();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse);
            ListVersicherungUVG.Clear();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung);
            ListVersicherungUVGZ.Clear();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich);
            ListVersicherungKTG.Clear();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung);
            ListVersicherungBVG.Clear();
            AlleVersicherungLesen(GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge);
            // The title is built last, after all six lists are reloaded.
            SetTitel();

            SetMouseCursorToNull();
        }

        /// <summary>
        /// Any non-zero value, including a negative one, counts as a year present.
        /// </summary>
        private void CheckAktuellesKalenderjahrVorhanden()
        {
            // Year 0 is treated as no calendar year selected.
            if (GLLOKalenderJahr == 0)
            {
                AktuellesKalenderjahrVorhanden = false;
            }
            else
            {
                AktuellesKalenderjahrVorhanden = true;
            }
        }

        /// <summary>
        /// Appends a new entry to the list that matches its type and asks the view to focus the new
        /// row. A null entry or an unknown type is ignored.
        /// </summary>
        public void AddVersicherungInListe(AMAMOLOVersicherung pVersicherung)
        {
            if (pVersicherung != null)
            {
                // AMAVEVersicherungsArt is held as an int, so each case casts the enum value to
                // int for the comparison.
                switch (pVersicherung.AMAVEVersicherungsArt)
                {
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung:
                        // The record from the message itself becomes the grid row; it is not
                        // cloned here.
                        ListVersicherungAHVALV.Add(pVersicherung);
                        // Add appends at the end, so for a newly added object IndexOf gives Count
                        // - 1, e.g. 3 for the fourth row.
                        int WIndexAHVALV = ListVersicherungAHVALV.IndexOf(pVersicherung);
                        // The focus message carries the new row's index so the view can move to
                        // it.
                        Messenger.Send(new SetFocusedRowAHVALVUCVersicherungenViewMessage(WIndexAHVALV));
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse:
                        ListVersicherungFAK.Add(pVersicherung);
                        int WIndexFAK = ListVersicherungFAK.IndexOf(pVersicherung);
                        Messenger.Send(new SetFocusedRowFAKUCVersicherungenViewMessage(WIndexFAK));
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung:
                        ListVersicherungUVG.Add(pVersicherung);
                        int WIndexUVG = ListVersicherungUVG.IndexOf(pVersicherung);
                        Messenger.Send(new SetFocusedRowUVGUCVersicherungenViewMessage(WIndexUVG));
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich:
                        ListVersicherungUVGZ.Add(pVersicherung);
                        int WIndexUVGZ = ListVersicherungUVGZ.IndexOf(pVersicherung);
                        Messenger.Send(new SetFocusedRowUVGZUCVersicherungenViewMessage(WIndexUVGZ));
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung:
                        ListVersicherungKTG.Add(pVersicherung);
                        int WIndexKTG = ListVersicherungKTG.IndexOf(pVersicherung);
                        Messenger.Send(new SetFocusedRowKTGUCVersicherungenViewMessage(WIndexKTG));
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge:
                        ListVersicherungBVG.Add(pVersicherung);
                        int WIndexBVG = ListVersicherungBVG.IndexOf(pVersicherung);
                        Messenger.Send(new SetFocusedRowBVGUCVersicherungenViewMessage(WIndexBVG));
                        break;
                    default:
                        break;
                }             
            }
        }

        /// <summary>
        /// Replaces the selected entry of the matching type at the same position, so the row order
        /// stays. Only entries with an ID above 0 are handled; if the selected entry is no longer
        /// in the list, nothing changes.
        /// </summary>
        public void SetVersicherungInListe(AMAMOLOVersicherung pVersicherung, bool pRowCursorSetzen)
        {
            // An ID of 0 or below is ignored, so a SET message carrying such a record changes no
            // list.
            if (pVersicherung != null && pVersicherung.AMAVEVersicherungID > 0)
            {
                switch (pVersicherung.AMAVEVersicherungsArt)
                {
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVAHVErsatzordnung:
                        // The lookup uses the current selection, not pVersicherung, because the
                        // dialog edited a clone that is a different object from the row in the
                        // list.
                        int WIndexAHVALV = ListVersicherungAHVALV.IndexOf(AktuelleVersicherungAHVALV);
                        // A negative index means the current selection is not in the list, and
                        // nothing is replaced or focused.
                        if (WIndexAHVALV >= 0)
                        {
                            ListVersicherungAHVALV.RemoveAt(WIndexAHVALV);
                            // Remove then Insert at the same index; e.g. index 2 in a list of 5
                            // stays at index 2, and the count is unchanged.
                            ListVersicherungAHVALV.Insert(WIndexAHVALV, pVersicherung);
                            if (WIndexAHVALV >= 0)
                            {
                                // The message handler in OnLoaded passes true, so the view is
                                // asked to refocus the replaced row.
                                if (pRowCursorSetzen)
                                {
                                    Messenger.Send(new SetFocusedRowAHVALVUCVersicherungenViewMessage(WIndexAHVALV));
                                }
                            }
                        }
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVFamilienausgleichskasse:
                        // Looks up the FAK selection, not the record that was passed in, in the
                        // same way as for AHV/ALV.
                        int WIndexFAK = ListVersicherungFAK.IndexOf(AktuelleVersicherungFAK );
                        if (WIndexFAK >= 0)
                        {
                            ListVersicherungFAK.RemoveAt(WIndexFAK);
                            // After the insert the FAK row holds the record from the message, and
                            // the old object is no longer in the list.
                            ListVersicherungFAK.Insert(WIndexFAK, pVersicherung );
                            if (WIndexFAK >= 0)
                            {
                                if (pRowCursorSetzen)
                                {
                                    Messenger.Send(new SetFocusedRowFAKUCVersicherungenViewMessage (WIndexFAK));
                                }
                            }
                        }
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherung:
                        int WIndexUVG = ListVersicherungUVG.IndexOf(AktuelleVersicherungUVG);
                        if (WIndexUVG >= 0)
                        {
                            ListVersicherungUVG.RemoveAt(WIndexUVG);
                            ListVersicherungUVG.Insert(WIndexUVG, pVersicherung);
                            if (WIndexUVG >= 0)
                            {
                                if (pRowCursorSetzen)
                                {
                                    Messenger.Send(new SetFocusedRowUVGUCVersicherungenViewMessage(WIndexUVG));
                                }
                            }
                        }
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVUnfallversicherungZusaetzlich:
                        int WIndexUVGZ = ListVersicherungUVGZ.IndexOf(AktuelleVersicherungUVGZ);
                        if (WIndexUVGZ >= 0)
                        {
                            ListVersicherungUVGZ.RemoveAt(WIndexUVGZ);
                            ListVersicherungUVGZ.Insert(WIndexUVGZ, pVersicherung);
                            if (WIndexUVGZ >= 0)
                            {
                                if (pRowCursorSetzen)
                                {
                                    Messenger.Send(new SetFocusedRowUVGZUCVersicherungenViewMessage(WIndexUVGZ));
                                }
                            }
                        }
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVKrankentaggeldversicherung:
                        int WIndexKTG = ListVersicherungKTG.IndexOf(AktuelleVersicherungKTG);
                        if (WIndexKTG >= 0)
                        {
                            ListVersicherungKTG.RemoveAt(WIndexKTG);
                            ListVersicherungKTG.Insert(WIndexKTG, pVersicherung);
                            if (WIndexKTG >= 0)
                            {
                                if (pRowCursorSetzen)
                                {
                                    Messenger.Send(new SetFocusedRowKTGUCVersicherungenViewMessage(WIndexKTG));
                                }
                            }
                        }
                        break;
                    case (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEVVBeruflicheVorsorge:
                        int WIndexBVG = ListVersicherungBVG.IndexOf(AktuelleVersicherungBVG);
                        if (WIndexBVG >= 0)
                        {
                            ListVersicherungBVG.RemoveAt(WIndexBVG);
                            ListVersicherungBVG.Insert(WIndexBVG, pVersicherung);
                            if (WIndexBVG >= 0)
                            {
                                if (pRowCursorSetzen)
                                {
                                    Messenger.Send(new SetFocusedRowBVGUCVersicherungenViewMessage(WIndexBVG));
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Sends the SetFocusedOnGrid message type, which is a different type from the
        /// SetFocusedRow message sent after Add and Set.
        /// </summary>
        private void SetSelektierungAufErsteZeileAHVALV()
        {
            if (ListVersicherungAHVALV.Count > 0)
            {
                // Row 0 is only sent when the list has rows, because there is no row to focus in
                // an empty grid.
                Messenger.Send(new SetFocusedOnGridAHVALVRowUCVersicherungenViewMessage(0));
            }
        }

        /// <summary>
        /// Focuses the first FAK row after a read, only when rows came back.
        /// </summary>
        private void SetSelektierungAufErsteZeileFAK()
        {
            if (ListVersicherungFAK.Count > 0)
            {
                Messenger.Send(new SetFocusedOnGridFAKRowUCVersicherungenViewMessage(0));
            }
        }

        /// <summary>
        /// Focuses the first UVG row after a read, only when rows came back.
        /// </summary>
        private void SetSelektierungAufErsteZeileUVG()
        {
            if (ListVersicherungUVG.Count > 0)
            {
                Messenger.Send(new SetFocusedOnGridUVGRowUCVersicherungenViewMessage(0));
            }
        }

        /// <summary>
        /// Focuses the first UVGZ row after a read, only when rows came back.
        /// </summary>
        private void SetSelektierungAufErsteZeileUVGZ()
        {
            if (ListVersicherungUVGZ.Count > 0)
            {
                Messenger.Send(new SetFocusedOnGridUVGZRowUCVersicherungenViewMessage(0));
            }
        }

        /// <summary>
        /// Focuses the first KTG row after a read, only when rows came back.
        /// </summary>
        private void SetSelektierungAufErsteZeileKTG()
        {
            if (ListVersicherungKTG.Count > 0)
            {
                Messenger.Send(new SetFocusedOnGridKTGRowUCVersicherungenViewMessage(0));
            }
        }

        /// <summary>
        /// Focuses the first BVG row after a read, only when rows came back.
        /// </summary>
        private void SetSelektierungAufErsteZeileBVG()
        {
            if (ListVersicherungBVG.Count > 0)
            {
                Messenger.Send(new SetFocusedOnGridBVGRowUCVersicherungenViewMessage(0));
            }
        }


        #endregion


        #region IAOCleanup

        /// <summary>
        /// Clears the lists and drops all message registrations so the messenger no longer delivers
        /// to this instance after the view is closed.
        /// </summary>
        public void AOCleanup()
        {
            // Clears the current collections in place, so anything still bound to them shows empty
            // grids.
            ListVersicherungAHVALV.Clear();
            ListVersicherungFAK.Clear();
            ListVersicherungUVG.Clear();
            ListVersicherungUVGZ.Clear();
            ListVersicherungKTG.Clear();
            ListVersicherungBVG.Clear();

            // Removes the two handlers that OnLoaded registered on WeakReferenceMessenger.Default.
            IMessengerExtensions.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(WeakReferenceMessenger.Default, this);
            IMessengerExtensions.Unregister<SetOrAddInListUCVersicherungenViewModelMessage>(WeakReferenceMessenger.Default, this);

            // UnregisterAll also removes registrations not listed above, such as those made
            // through ObservableRecipient.
            Messenger.UnregisterAll(this);
            // Calls the base OnDeactivated directly; IsActive itself is not changed here.
            base.OnDeactivated();
        }

        #endregion

    }
}
