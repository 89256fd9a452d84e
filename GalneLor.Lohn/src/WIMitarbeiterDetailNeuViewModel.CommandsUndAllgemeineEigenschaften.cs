/*
 * Holds the bindable state and command slots of the employee detail editor: start parameters, mode
 * flags, tab indices, display texts and the salutation, gender and residence choices. Every setter
 * stores into its backing field and raises a change notification only when the new value differs
 * from the stored one. MDataChanged and MNeuModus then tell their commands to re-check
 * can-execute, so those commands must be assigned before either flag changes, or before any setter
 * that sets MDataChanged runs. The salutation and gender setters keep each other in step, and
 * SelectedIndex loads or selects tab data when a tab is entered.
 */
using GalneLor.Model;
using GalneLor.Global;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.WindowsUI;
using MimeKit;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
#pragma warning disable CS8618, CS0108

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Each command has a private setter, so it can be assigned only inside this class, and it
        /// stays null until then.
        /// </summary>
        public RelayCommand LoadedCommand { get; private set; }
        /// <summary>
        /// Receives the window's CancelEventArgs, through which a handler can set Cancel to keep
        /// the window open.
        /// </summary>
        public RelayCommand<CancelEventArgs> CloseCommand { get; private set; }
        public RelayCommand SpeichernCommand { get; private set; }
        public RelayCommand AbbruchCommand { get; private set; }
        public RelayCommand HoechstePersonalNrCommand { get; private set; }
        /// <summary>
        /// Save and the two single-employee report commands are re-checked whenever MDataChanged
        /// changes.
        /// </summary>
        public RelayCommand MitarbeiterStammblatEinzelnCommand { get; private set; }
        public RelayCommand MitarbeiterLohnausweisEinzelnCommand { get; private set; }
        public RelayCommand BeschaeftigungsGradLostFocusCommand { get; private set; }
        public RelayCommand IndivArbeitsZeitProWocheLostFocusCommand { get; private set; }
        public RelayCommand IndivLektionenProWocheLostFocusCommand { get; private set; }
        /// <summary>
        /// The EditValueChanging commands receive the editor's event args while an edit is still
        /// pending, before the new value is stored.
        /// </summary>
        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangingEventArgs> EditValueChangingQSTPflichtigCommand { get; private set; }

        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangingEventArgs> FotoValidierungCommand { get; private set; }

        /// <summary>
        /// Receives the args after the photo editor's value has changed, unlike
        /// FotoValidierungCommand, which receives the pending edit.
        /// </summary>
        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> FotoChangedCommand { get; private set; }
        public RelayCommand FotoLinksDrehenCommand { get; private set; }
        public RelayCommand FotoRechtsDrehenCommand { get; private set; }

        /// <summary>
        /// The entry/exit, child, QST, payout, wage type, advance and task tabs each get a similar
        /// set of commands. Their refresh commands are the ones re-checked whenever MNeuModus
        /// changes.
        /// </summary>
        public RelayCommand EinAustrittNeuCommand { get; private set; }
        public RelayCommand EinAustrittDeleteCommand { get; private set; }
        public RelayCommand EinAustrittEditCommand { get; private set; }
        public RelayCommand EinAustrittRefreshCommand { get; private set; }
        public RelayCommand EinAustrittGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand KindNeuCommand { get; private set; }
        public RelayCommand KindDeleteCommand { get; private set; }
        public RelayCommand KindEditCommand { get; private set; }
        public RelayCommand KindRefreshCommand { get; private set; }
        public RelayCommand KindGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand QSTNeuCommand { get; private set; }
        public RelayCommand QSTDeleteCommand { get; private set; }
        public RelayCommand QSTEditCommand { get; private set; }
        public RelayCommand QSTRefreshCommand { get; private set; }
        public RelayCommand QSTEMAZuruecksetzenCommand { get; private set; }

        /// <summary>
        /// The grid cell commands all receive CellValueChangedEventArgs, which carry the edited
        /// cell and its new value.
        /// </summary>
        public RelayCommand<DevExpress.Xpf.Grid.CellValueChangedEventArgs> CellValueChangingCommand { get; private set; }
        public RelayCommand<DevExpress.Xpf.Grid.CellValueChangedEventArgs> CellValueChangedCommand { get; private set; }
        public RelayCommand<DevExpress.Xpf.Grid.CellValueChangedEventArgs> CellValueChangedAHVALVCommand { get; private set; }
        public RelayCommand<DevExpress.Xpf.Grid.CellValueChangedEventArgs> CellValueChangedBVGCommand { get; private set; }
        public RelayCommand<DevExpress.Xpf.Grid.CellValueChangedEventArgs> CellValueChangedUVGZCommand { get; private set; }

        public RelayCommand<DevExpress.Xpf.Grid.CellValueChangedEventArgs> CellValueChangedKTGCommand { get; private set; }

        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangingEventArgs> EditValueChangingAHVSonderfallCommand { get; private set; }
        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangingEventArgs> EditValueChangingALVSonderfallCommand { get; private set; }

        public RelayCommand AuszahlungNeuCommand { get; private set; }
        public RelayCommand AuszahlungDeleteCommand { get; private set; }
        public RelayCommand AuszahlungEditCommand { get; private set; }
        public RelayCommand AuszahlungRefreshCommand { get; private set; }
        public RelayCommand AuszahlungGridMouseDoubleClickCommand { get; private set; }
        public RelayCommand AuszahlungObenCommand { get; private set; }
        public RelayCommand AuszahlungUntenCommand { get; private set; }

        /// <summary>
        /// Receives the RoutedEventArgs of the clicked radio button.
        /// </summary>
        public RelayCommand<RoutedEventArgs> ClickRadioButtonJahreslohnCommand { get; private set; }

        public RelayCommand MitarbeiterLohnartZuteilenCommand { get; private set; }
        public RelayCommand MitarbeiterLohnartEntfernenCommand { get; private set; }
        public RelayCommand MitarbeiterLohnartRefreshCommand { get; private set; }
        public RelayCommand MitarbeiterLohnartUebernehmenCommand { get; private set; }
        public RelayCommand FerienentschaedigungBerechnenCommand { get; private set; }

        /// <summary>
        /// The only wage type command that takes a parameter: the AALStrukLAvonMitarbeiterKopieren
        /// entry is passed in as its argument.
        /// </summary>
        public RelayCommand<AALStrukLAvonMitarbeiterKopieren> MitarbeiterLohnartKopierenNurLACommand { get; private set; }

        /// <summary>
        /// The advance tab's refresh command is named Aktualisieren. MNeuModus re-checks that one
        /// together with the other tabs' refresh commands.
        /// </summary>
        public RelayCommand MitarbeiterVorschussNeuCommand { get; private set; }
        public RelayCommand MitarbeiterRueckzahlungNeuCommand { get; private set; }
        public RelayCommand MitarbeiterSaldokorrekturNeuCommand { get; private set; }
        public RelayCommand MitarbeiterVorschussAendernCommand { get; private set; }
        public RelayCommand MitarbeiterVorschussLoeschenCommand { get; private set; }
        public RelayCommand MitarbeiterVorschussKopierenCommand { get; private set; }
        public RelayCommand MitarbeiterVorschussQuittungCommand { get; private set; }
        public RelayCommand MitarbeiterVorschussAktualisierenCommand { get; private set; }
        public RelayCommand VorschussGridMouseDoubleClickCommand { get; private set; }

        public RelayCommand AufgabeNeuCommand { get; private set; }
        public RelayCommand AufgabeDeleteCommand { get; private set; }
        public RelayCommand AufgabeEditCommand { get; private set; }
        public RelayCommand AufgabeKopierenCommand { get; private set; }
        public RelayCommand AufgabeRefreshCommand { get; private set; }
        public RelayCommand AufgabeGridMouseDoubleClickCommand { get; private set; }
        public RelayCommand AufgabeErledigtCommand { get; private set; }

        /// <summary>
        /// The help commands receive the RoutedEventArgs of the click or focus event. The GotFocus
        /// and LostFocus pair for the social insurance number fires as the focus enters and leaves
        /// that field.
        /// </summary>
        public RelayCommand<RoutedEventArgs> HelpClickQSTAuszahlungsTypCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickJahreslohnCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickSozialversicherungsNrCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickQSTPflichtigCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickSpesenreglementCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpGotFocusSozialversicherungsNrCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpLostFocusSozialversicherungsNrCommand { get; private set; }
        public RelayCommand<RoutedEventArgs> HelpClickAHVVerzichtFreibetragCommand { get; private set; }
        
        public System.Windows.Window? StartOwnerWindow
        {
            // The salutation and gender questions below do not use this window as owner. They are
            // shown over the application's main window.
            get => _startOwnerWindow;
            set
            {
                // Like all setters here, an equal value raises no notification and has no side
                // effects.
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        /// <summary>
        /// Kept separate from Mitarbeiter, the object being edited. Replacing one does not change
        /// the other.
        /// </summary>
        public AMAMOLOMitarbeiter? StartMitarbeiter
        {
            get => _startMitarbeiter;
            set
            {
                if (_startMitarbeiter == value)
                {
                    return;
                }

                _startMitarbeiter = value;
                OnPropertyChanged(StartMitarbeiterPropertyName);
            }
        }

        public bool StartKopierModus
        {
            // A plain flag with no side effects here. Setting it changes neither MNeuModus nor
            // MDataChanged.
            get => _startKopierModus;
            set
            {
                if (_startKopierModus == value)
                {
                    return;
                }

                _startKopierModus = value;
                OnPropertyChanged(StartKopierModusPropertyName);
            }
        }

        public AOLOTools.AMAMOEnumAufrufMitarbeiterDetail StartAufrufAus
        {
            // Enum values compare by value, so assigning the same member again is ignored.
            get => _StartAufrufAus;
            set
            {
                if (_StartAufrufAus == value)
                {
                    return;
                }

                _StartAufrufAus = value;
                OnPropertyChanged(StartAufrufAusPropertyName);
            }
        }

        //der Mitarbeiter Allgemein wird neu angeäglegt
        public bool MNeuModus
        {
            get => _mNeuModus;
            set
            {
                if (_mNeuModus == value)
                {
                    return;
                }

                // The field is written before the refresh commands are notified, so any
                // can-execute check that reads MNeuModus sees the new value.
                _mNeuModus = value;
                OnPropertyChanged(MNeuModusPropertyName);
                // The refresh commands likely test new mode in their can-execute checks, so every
                // tab's refresh button is re-evaluated when this changes.
                EinAustrittRefreshCommand.NotifyCanExecuteChanged();
                KindRefreshCommand.NotifyCanExecuteChanged();
                EinAustrittRefreshCommand.NotifyCanExecuteChanged();
                QSTRefreshCommand.NotifyCanExecuteChanged();
                AuszahlungRefreshCommand.NotifyCanExecuteChanged();
                MitarbeiterLohnartRefreshCommand.NotifyCanExecuteChanged();
                MitarbeiterVorschussAktualisierenCommand.NotifyCanExecuteChanged();
                // NotifyCanExecuteChanged only raises CanExecuteChanged. The UI then asks each
                // command's can-execute check again, and no command is executed here.
                AufgabeRefreshCommand.NotifyCanExecuteChanged();
            }
        }

        //true wir einer im MitarbeiterAllgemeinEIn die daten änder wodurch der speicher button freigegebene wird
        //oder eine auswahl eines itmes genacht weder welches dann ein ändern des data context auslöst
        public bool MDataChanged
        {
            get => _mDataChanged;
            set
            {
                if (_mDataChanged == value)
                {
                    return;
                }

                // Stored before the notifications below so the save and report checks read the new
                // flag. A setter that assigns true, such as Personalnummer, reaches these
                // notifications only when the flag was false before. Repeated edits therefore
                // raise nothing more.
                _mDataChanged = value;
                OnPropertyChanged(MDataChangedPropertyName);
                // Save and the single-employee reports depend on unsaved changes, so their buttons
                // are re-evaluated here.
                SpeichernCommand.NotifyCanExecuteChanged();
                MitarbeiterStammblatEinzelnCommand.NotifyCanExecuteChanged();
                MitarbeiterLohnausweisEinzelnCommand.NotifyCanExecuteChanged();
            }
        }

        public bool DialogResult
        {
            // Defaults to false. Because equal assignments are dropped, setting false on a fresh
            // instance raises no notification.
            get => _dialogResult;
            set
            {
                if (_dialogResult == value)
                {
                    return;
                }

                _dialogResult = value;
                OnPropertyChanged(DialogResultPropertyName);
            }
        }


        //mehrsprachigkeit
        public ObservableCollection<Mehrsprachigkeit> Result
        {
            // Replacing the collection raises a notification. Adding or removing items in the same
            // collection raises only the collection's own events, not this property.
            get => _result;
            set
            {
                if (_result == value)
                {
                    return;
                }

                _result = value;
                OnPropertyChanged(ResultPropertyName);
            }
        }

        public string ElementName
        {
            // Strings compare by content, so an equal string is ignored. Null and an empty string
            // still count as different values.
            get => _elementName;
            set
            {
                if (_elementName == value)
                {
                    return;
                }

                _elementName = value;
                OnPropertyChanged(ElementNamePropertyName);
            }
        }

        /// <summary>
        /// Index of the main tab control. Besides notifying, a tab switch can toggle Enter
        /// navigation, load the wage type copy list and preselect an entry/exit record.
        /// </summary>
        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                if (_selectedIndex == value)
                {
                    return;
                }

                _selectedIndex = value;
                // The Enter-as-Tab block runs only when that setting is on. When it is off,
                // EnterKeyTraversal keeps whatever value it had before.
                OnPropertyChanged(SelectedIndexPropertyName);

                //Tastatursteuerung Enter als Tab
                if (AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv)
                {
                    //umschalten damit die property aktualisiert wird
                    EnterKeyTraversal = false;
                    // Setting the value to false and back forces a change notification. Assigning
                    // the same value alone would be dropped by the equality check in the setter.
                    EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;
                }

                // Tab 7 holds the wage type links. Its copy list is loaded only once, the first
                // time the tab is opened, and only when the screen is not in display-only mode. A
                // list that is still empty is loaded again on the next visit.
                if (NurAnzeigen == false && _selectedIndex == MTabIndexLohndaten) //5=kinder 7=Lohnverbindung
                {
                    // Count is read only after the null test, so a list that was never set does
                    // not throw here.
                    if (ListLAvonMitarbeiter == null || ListLAvonMitarbeiter.Count == 0)
                    {
                        // This uses StartMitarbeiter, the employee passed in at start, not the
                        // Mitarbeiter currently being edited.
                        GetListLaVonMitarbeiterKopieren(StartMitarbeiter);
                    }
                }
                // On tab 2, if no entry/exit record is selected yet, the one with the latest entry
                // date is selected. The same applies when the list is not empty and nothing is
                // selected.
                if (_selectedIndex == MTabIndexEinAustritt && AktuellerEinAustritt == null && ListMitarbeiterEinAustritt != null && ListMitarbeiterEinAustritt.Count > 0)
                {
                    // OrderByDescending places records with a null entry date last, so a dated
                    // record is selected first.
                    AktuellerEinAustritt = ListMitarbeiterEinAustritt.OrderByDescending(o => o.AMAAEDatumEintritt).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Index of the nested QST tab control. Unlike SelectedIndex, changing it only stores and
        /// announces the value and loads nothing.
        /// </summary>
        public int SelectedQSTTabIndex
        {
            get => _selectedQSTTabIndex;
            set
            {
                if (_selectedQSTTabIndex == value)
                {
                    return;
                }

                _selectedQSTTabIndex = value;
                OnPropertyChanged(SelectedQSTTabIndexPropertyName);
            }
        }

        /// <summary>
        /// Like SelectedQSTTabIndex, it is only stored and announced. The same holds for
        /// SelectedLohnausweisTabIndex.
        /// </summary>
        public int SelectedVersicherungTabIndex
        {
            get => _selectedVersicherungTabIndex;
            set
            {
                if (_selectedVersicherungTabIndex == value)
                {
                    return;
                }

                _selectedVersicherungTabIndex = value;
                OnPropertyChanged(SelectedVersicherungTabIndexPropertyName);
            }
        }

        public int SelectedLohnausweisTabIndex
        {
            get => _selectedLohnausweisTabIndex;
            set
            {
                if (_selectedLohnausweisTabIndex == value)
                {
                    return;
                }

                _selectedLohnausweisTabIndex = value;
                OnPropertyChanged(SelectedLohnausweisTabIndexPropertyName);
            }
        }

        /// <summary>
        /// Stored independently of SelectedIndex. Selecting the children tab by index does not set
        /// this flag, and setting it does not switch tabs.
        /// </summary>
        public bool KinderTabIsSelected
        {
            get => _kinderTabIsSelected;
            set
            {
                if (_kinderTabIsSelected == value)
                {
                    return;
                }

                _kinderTabIsSelected = value;
                OnPropertyChanged(KinderTabIsSelectedPropertyName);
            }
        }


        /// <summary>
        /// Replacing the edited employee object raises a notification. Unlike Personalnummer or
        /// Briefanrede, it does not set MDataChanged, so assigning a different object does not by
        /// itself enable saving.
        /// </summary>
        public AMAMOLOMitarbeiter Mitarbeiter
        {
            get => _mitarbeiter;
            set
            {
                if (_mitarbeiter == value)
                {
                    return;
                }

                _mitarbeiter = value;
                OnPropertyChanged(MitarbeiterPropertyName);
            }
        }

        public string Text
        {
            get => _text;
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

        //anzeige in der navibar ob ein neues kalenderjahr zur verfügung steht
        //die trigger in windowbar funktionieren mit diesen variablen nicht in der kombination nur anzeigen
        public bool AktuellesKalenderjahrVorhanden
        {
            // Only stored and announced. No setter shown here reads it.
            get => _aktuellesKalenderjahrVorhanden;
            set
            {
                if (_aktuellesKalenderjahrVorhanden == value)
                {
                    return;
                }

                _aktuellesKalenderjahrVorhanden = value;
                OnPropertyChanged(AktuellesKalenderjahrVorhandenPropertyName);
            }
        }

        //werden die rubriken angezeigt
        public bool NurAnzeigen
        {
            // Read by SelectedIndex: while this is true, entering the wage type tab does not load
            // the copy list.
            get => _nurAnzeigen;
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

        // die rubriken sind nchicht anzeigen
        public bool NurAnzeigenInvers
        {
            // Has its own field rather than being computed from NurAnzeigen. Both must be assigned
            // to keep them opposite, because setting one does not update the other.
            get => _nurAnzeigenInvers;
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

        //10.03.2020_01 : der text für den button Ändern Anschauen
        public string ButtonTextAendernAnzeigen
        {
            // A display text only. Changing it does not switch any edit or display mode.
            get => _buttonTextAendernAnzeigen;
            set
            {
                if (_buttonTextAendernAnzeigen == value)
                {
                    return;
                }

                _buttonTextAendernAnzeigen = value;
                OnPropertyChanged(ButtonTextAendernAnzeigenPropertyName);
            }
        }

        //der shortcut auf tastatur
        public string ButtonTextAendernAnzeigenShortcut
        {
            get => _buttonTextAendernAnzeigenShortcut;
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

        //Schriftart für die zur zeit laufende rubrik
        public string FontFamily
        {
            // Held as a font family name string. Equal names are ignored.
            get => _fontFamily;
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

        //ZoomLWert für das Control in dem die Rubriken eingeblendet werden
        public double ZoomValue
        {
            // Doubles are compared with ==, and NaN never equals anything. A NaN assignment
            // therefore always passes the check and raises a notification again.
            get => _zoomValue;
            set
            {
                if (_zoomValue == value)
                {
                    return;
                }

                _zoomValue = value;
                OnPropertyChanged(ZoomValuePropertyName);
            }
        }

        // Opacity für das Control in dem die Rubriken eingeblendet werden
        public double Opacity
        {
            get => _opacity;
            set
            {
                if (_opacity == value)
                {
                    return;
                }

                _opacity = value;
                OnPropertyChanged(OpacityPropertyName);
            }
        }

        //mit Enter in die nächsten tooltips gehen
        public bool EnterKeyTraversal
        {
            // SelectedIndex toggles this on tab switches while Enter-as-Tab is on. Example: if the
            // flag is true, a switch announces false and then true. If it was false, only the
            // change to true is announced.
            get => _enterKeyTraversal;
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

        //Item im AnimatedTabControl
        public string Titel1
        {
            get => _titel1;
            set
            {
                if (_titel1 == value)
                {
                    return;
                }

                _titel1 = value;
                OnPropertyChanged(Titel1PropertyName);
            }
        }

        //der text für den button edit
        public string ButtonTextLohnausweis
        {
            get => _buttonTextLohnausweis;
            set
            {
                if (_buttonTextLohnausweis == value)
                {
                    return;
                }

                _buttonTextLohnausweis = value;
                OnPropertyChanged(ButtonTextLohnausweisPropertyName);
            }
        }

        //Option lohnsteuerpflichtig -> QSTAdresse Sonderfelder gesperrt - erklärung
        public string QSTPersonAdresseGesperrtText
        {
            // The three QST lock texts are separate strings for display. Setting them changes no
            // lock state here.
            get => _qstPersonAdresseGesperrtText;
            set
            {
                if (_qstPersonAdresseGesperrtText == value)
                {
                    return;
                }

                _qstPersonAdresseGesperrtText = value;
                OnPropertyChanged(QSTPersonAdresseGesperrtTextPropertyName);
            }
        }

        //Option lohnsteuerpflichtig -> QSTBeschäftigung Sonderfelder gesperrt - erklärung
        public string QSTPersonBeschaeftigungGesperrtText
        {
            get => _qstPersonBeschaeftigungGesperrtText;
            set
            {
                if (_qstPersonBeschaeftigungGesperrtText == value)
                {
                    return;
                }

                _qstPersonBeschaeftigungGesperrtText = value;
                OnPropertyChanged(QSTPersonBeschaeftigungGesperrtTextPropertyName);
            }
        }

        //Option lohnsteuerpflichtig -> QSTZivilstand Sonderfelder gesperrt - erklärung
        public string QSTPersonZivilstandGesperrtText
        {
            get => _qstPersonZivilstandGesperrtText;
            set
            {
                if (_qstPersonZivilstandGesperrtText == value)
                {
                    return;
                }

                _qstPersonZivilstandGesperrtText = value;
                OnPropertyChanged(QSTPersonZivilstandGesperrtTextPropertyName);
            }
        }

        /// <summary>
        /// Changing the ID does not set MDataChanged, unlike Personalnummer.
        /// </summary>
        public int MitarbeiterID
        {
            get => _mitarbeiterID;
            set
            {
                if (_mitarbeiterID == value)
                {
                    return;
                }

                _mitarbeiterID = value;
                OnPropertyChanged(MitarbeiterIDPropertyName);
            }
        }

        /// <summary>
        /// Every real change sets MDataChanged, including assignments made by code. Code that fills
        /// this in while loading must reset MDataChanged afterwards if saving should stay disabled.
        /// </summary>
        public int Personalnummer
        {
            get => _personalnummer;
            set
            {
                if (_personalnummer == value)
                {
                    return;
                }

                _personalnummer = value;
                OnPropertyChanged(PersonalnummerPropertyName);
                //damit der Speicherbutton gesetzt wird
                MDataChanged = true;
            }
        }

        public string ToolTipTextHoechstePersonalNr
        {
            get => _toolTipTextHoechstePersonalNr;
            set
            {
                if (_toolTipTextHoechstePersonalNr == value)
                {
                    return;
                }

                _toolTipTextHoechstePersonalNr = value;
                OnPropertyChanged(ToolTipTextHoechstePersonalNrPropertyName);
            }
        }

        //12.04.2018
        public List<AOLOAnrede> ListAnrede
        {
            // The salutation and gender pairing searches the current list by ID. Replacing the
            // list leaves AnredeSelectedItem as it is, even if that object is not in the new list.
            get => _listAnrede;
            set
            {
                if (_listAnrede == value)
                {
                    return;
                }

                _listAnrede = value;
                OnPropertyChanged(ListAnredePropertyName);
            }
        }

        /// <summary>
        /// Free text. Any change to it sets MDataChanged, like the other editable fields.
        /// </summary>
        public string Briefanrede
        {
            get => _briefanrede;
            set
            {
                if (_briefanrede == value)
                {
                    return;
                }

                _briefanrede = value;
                OnPropertyChanged(BriefanredePropertyName);
                //damit der Speicherbutton gesetzt wird
                MDataChanged = true;
            }
        }

        //12.04.2018
        public AOLOAnrede? AnredeSelectedItem
        {
            get => _anredeSelectedItem;
            set
            {
                if (_anredeSelectedItem == value)
                {
                    return;
                }

                // Stored and announced before the pairing check. When the gender setter is reached
                // from below and reads AnredeSelectedItem, it already sees the new salutation.
                // Clearing the salutation to null still sets MDataChanged but skips the pairing.
                _anredeSelectedItem = value;
                OnPropertyChanged(AnredeSelectedItemPropertyName);
                //damit der Speicherbutton gesetzt wird
                MDataChanged = true;
                //prüfen ob die anrede auch zum geschlecht passt
                if (AnredeSelectedItem != null)
                {
                    // Salutation ID 2 pairs with gender ID 2; every other salutation pairs with
                    // gender ID 1. The same two-way pairing is kept in the GeschlechtSelectedItem
                    // setter.
                    if (AnredeSelectedItem.ID == 2)
                    {
                        // Example in edit mode: salutation 2 is chosen while the gender is 1. The
                        // question is shown, and Yes sets gender 2. The gender setter then finds
                        // salutation 2 already in place and stops.
                        if (GeschlechtSelectedItem != null)
                        {
                            // The user is asked only in edit mode and only when a gender is
                            // already set. Outside edit mode a mismatching gender is left
                            // unchanged. The null test inside is always false here because the
                            // outer check already excludes null.
                            if (MDataEditModus && (GeschlechtSelectedItem == null || GeschlechtSelectedItem.ID != 2))
                            {
                                // No is the default button, so closing or confirming the box
                                // without a choice keeps the current gender.
                                if (WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.TXT_GeschlechtAnpassen, Resources.Resources.AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                                {
                                    // With a null list, a Yes answer changes nothing.
                                    if (ListGeschlecht != null)
                                    {
                                        // Setting the gender runs its own setter, which checks the
                                        // salutation again. The salutation already has ID 2 at
                                        // this point, so no second question is shown and the
                                        // setters do not keep calling each other.
                                        GeschlechtSelectedItem = ListGeschlecht.Find(f => f.ID == 2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no gender chosen yet, the matching gender is filled in without
                            // asking, also outside edit mode. If the list has no entry with that
                            // ID, Find returns null and the gender stays empty.
                            if (ListGeschlecht != null)
                            {
                                // The gender setter then runs with salutation 2 already set and
                                // makes no further change.
                                GeschlechtSelectedItem = ListGeschlecht.Find(f => f.ID == 2);
                            }
                        }

                    }
                    else
                    {
                        // Every salutation other than ID 2, including any further IDs in the list,
                        // leads to gender ID 1.
                        if (GeschlechtSelectedItem != null)
                        {
                            // Mirrors the ID 2 branch above, with gender ID 1 as the target.
                            if (MDataEditModus && (GeschlechtSelectedItem == null || GeschlechtSelectedItem.ID != 1))
                            {
                                // The question box is owned by the application's main window, not
                                // by StartOwnerWindow.
                                if (WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.TXT_GeschlechtAnpassen, Resources.Resources.AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                                {
                                    if (ListGeschlecht != null)
                                    {
                                        // Trace with salutation 3 and gender 2: Yes sets gender 1.
                                        // Its setter takes the else branch, sees salutation 3
                                        // rather than 1, and in edit mode asks whether to change
                                        // the salutation to 1.
                                        GeschlechtSelectedItem = ListGeschlecht.Find(f => f.ID == 1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (ListGeschlecht != null)
                            {
                                // Example: choosing salutation 3 with no gender yet sets gender 1
                                // here without asking. The gender setter then sees salutation 3
                                // and, in edit mode, asks about changing the salutation to 1.
                                GeschlechtSelectedItem = ListGeschlecht.Find(f => f.ID == 1);
                            }
                        }
                    }
                }
            }
        }

        //12.04.2018
        public List<AOLOGeschlecht> ListGeschlecht
        {
            // Replacing the list does not reselect GeschlechtSelectedItem. While it is null, the
            // salutation setter cannot pick a gender.
            get => _listGeschlecht;
            set
            {
                if (_listGeschlecht == value)
                {
                    return;
                }

                _listGeschlecht = value;
                OnPropertyChanged(ListGeschlechtPropertyName);
            }
        }

        public AOLOGeschlecht? GeschlechtSelectedItem
        {
            get => _geschlechtSelectedItem;
            set
            {
                if (_geschlechtSelectedItem == value)
                {
                    return;
                }

                // Stored and announced before the pairing check, so the salutation setter, if
                // reached below, reads the new gender. A null gender sets MDataChanged and skips
                // the pairing.
                _geschlechtSelectedItem = value;
                OnPropertyChanged(GeschlechtSelectedItemPropertyName);
                //damit der Speicherbutton gesetzt wird
                MDataChanged = true;
                //prüfen ob das Geschlecht auch zur Anrede passt
                if (GeschlechtSelectedItem != null)
                {
                    // Gender ID 2 pairs with salutation ID 2; every other gender pairs with
                    // salutation ID 1. This mirrors the AnredeSelectedItem setter.
                    if (GeschlechtSelectedItem.ID == 2)
                    {
                        // If the salutation is already ID 2, nothing happens. Any other salutation
                        // leads to the question, but only in edit mode.
                        if (AnredeSelectedItem != null)
                        {
                            // Same rule as for the salutation: the user is asked only in edit mode
                            // with a salutation already chosen. The null test inside cannot be
                            // true here.
                            if (MDataEditModus && (AnredeSelectedItem == null || AnredeSelectedItem.ID != 2))
                            {
                                if (WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.TXT_AnredeAnpassen, Resources.Resources.AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                                {
                                    // With a null list, a Yes answer leaves the salutation
                                    // unchanged.
                                    if (ListAnrede != null)
                                    {
                                        // Assigning the salutation runs its setter. The gender
                                        // there already matches, so the question is not repeated.
                                        AnredeSelectedItem = ListAnrede.Find(f => f.ID == 2);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An empty salutation is filled in from the gender without asking. If
                            // no list entry has that ID, Find returns null and the salutation
                            // stays empty.
                            if (ListAnrede != null)
                            {
                                // The salutation setter then sees gender 2 already set and makes
                                // no further change.
                                AnredeSelectedItem = ListAnrede.Find(f => f.ID == 2);
                            }
                        }
                    }
                    else
                    {
                        // Gender IDs other than 2, including any beyond 1, are paired with
                        // salutation ID 1.
                        if (AnredeSelectedItem != null)
                        {
                            if (MDataEditModus && (AnredeSelectedItem == null || AnredeSelectedItem.ID != 1))
                            {
                                // Asks with TXT_AnredeAnpassen, where the salutation setter asks
                                // with TXT_GeschlechtAnpassen. Both boxes share the main window as
                                // owner.
                                if (WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.TXT_AnredeAnpassen, Resources.Resources.AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                                {
                                    if (ListAnrede != null)
                                    {
                                        // Trace with gender 3 and salutation 2: Yes sets
                                        // salutation 1. Its setter sees gender 3 rather than 1,
                                        // and in edit mode asks whether to change the gender to 1.
                                        AnredeSelectedItem = ListAnrede.Find(f => f.ID == 1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (ListAnrede != null)
                            {
                                // Example: gender 3 with no salutation sets salutation 1 without
                                // asking. The salutation setter then finds gender 3 and, in edit
                                // mode, asks about changing the gender to 1.
                                AnredeSelectedItem = ListAnrede.Find(f => f.ID == 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replacing the list touches neither AufenthaltskategorieSelectedItem nor
        /// AufenthaltsKategorieID.
        /// </summary>
        public List<AOLOAufenthaltskategorie> ListAufenthaltskategorie
        {
            get => _listAufenthaltskategorie;
            set
            {
                if (_listAufenthaltskategorie == value)
                {
                    return;
                }

                _listAufenthaltskategorie = value;
                OnPropertyChanged(ListAufenthaltskategoriePropertyName);
            }
        }

        /// <summary>
        /// Unlike AufenthaltsKategorieID, changing the selected category does not set MDataChanged
        /// and does not copy its ID over. The two stay independent here.
        /// </summary>
        public AOLOAufenthaltskategorie? AufenthaltskategorieSelectedItem
        {
            get => _aufenthaltskategorieSelectedItem;
            set
            {
                if (_aufenthaltskategorieSelectedItem == value)
                {
                    return;
                }

                _aufenthaltskategorieSelectedItem = value;
                OnPropertyChanged(AufenthaltskategorieSelectedItemPropertyName);
            }
        }

        //03.06.2019
        public int? AufenthaltsKategorieID
        {
            // Nullable ints are compared with lifted equality. Null to null is ignored, while any
            // change between null and a number, or between two numbers, sets MDataChanged.
            get => _aufenthaltsKategorieID;
            set
            {
                if (_aufenthaltsKategorieID == value)
                {
                    return;
                }

                _aufenthaltsKategorieID = value;
                OnPropertyChanged(AufenthaltsKategorieIDPropertyName);
                //damit der Speicherbutton gesetzt wird
                MDataChanged = true;
            }
        }
    }
}
