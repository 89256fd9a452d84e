/*
 * Holds the bindable state of a partial WPF view model as backing fields behind properties. Each
 * setter returns early when the new value equals the stored one; otherwise it stores the value and
 * raises PropertyChanged under a name constant kept elsewhere in the class. Setters for editable
 * record data also set MDataChanged, whose setter asks SpeichernCommand to re-evaluate whether
 * saving is allowed. Start values, display flags, visibility switches, lists and most selected
 * items only notify. A few setters also drive other properties: the country selection resets the
 * address fields, the upper wage limit copies into the lower ALVZ limit, and the two ALVZ toggles
 * set enable flags.
 */
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    using static GalneLor.Global.AALGlobal;

    public partial class UCVersicherungDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region CommandsHelp

        /// <summary>
        /// The private setter means only this class assigns the command; its RoutedEventArgs
        /// parameter carries the event data of whatever element invokes it.
        /// </summary>
        public RelayCommand<RoutedEventArgs> HelpClickBuchungskreisCommand { get; private set; }

        #endregion

        #region AllgemeineProperties

        /// <summary>
        /// Start values like this one only notify and never touch MDataChanged, so assigning them
        /// while the view opens does not count as an edit.
        /// </summary>
        public Window StartOwnerWindow
        {
            get { return _startOwnerWindow; }

            set
            {
                // Returning early skips the notification, so assigning the same window again makes
                // no bindings read the property again.
                if (_startOwnerWindow == value)
                {
                    return;
                }

                _startOwnerWindow = value;
                OnPropertyChanged(StartOwnerWindowPropertyName);
            }
        }

        /// <summary>
        /// For a class type without an overloaded == operator this check compares references, so a
        /// different instance with equal contents is still stored and announced.
        /// </summary>
        public AMAMOLOVersicherung StartVersicherung
        {
            get { return _startVersicherung; }

            set
            {
                if (_startVersicherung == value)
                {
                    return;
                }

                _startVersicherung = value;
                OnPropertyChanged(StartVersicherungPropertyName);
            }
        }

        /// <summary>
        /// Enum values compare by value here, so assigning the current kind again raises nothing.
        /// </summary>
        public AMAMOLOVersicherung.AMAMOEnumVersicherungsArt StartVersicherungsArt
        {
            get { return _startVersicherungsArt; }

            set
            {
                if (_startVersicherungsArt == value)
                {
                    return;
                }

                _startVersicherungsArt = value;
                OnPropertyChanged(StartVersicherungsArtPropertyName);
            }
        }

        /// <summary>
        /// Edit flag shared by all data setters below, each of which sets it to true after its own
        /// notification; nothing in these setters ever sets it back to false.
        /// </summary>
        public bool MDataChanged
        {
            get { return _mDataChanged; }

            set
            {
                if (_mDataChanged == value)
                {
                    return;
                }

                _mDataChanged = value;
                OnPropertyChanged(MDataChangedPropertyName);

                // Runs only when the flag really flips, because of the early return above, so the
                // command hears once per false-to-true change rather than once per keystroke.
                // SpeichernCommand must already be assigned when the flag first changes, or this
                // call throws a NullReferenceException.
                SpeichernCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Display text only; changing it does not mark the record as edited.
        /// </summary>
        public string Titel
        {
            get { return _titel; }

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

        public string Text
        {
            get { return _text; }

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

        /// <summary>
        /// NurAnzeigen and NurAnzeigenInvers are stored separately and neither setter derives one
        /// from the other, so code that changes one must also set the other to keep them opposite.
        /// </summary>
        public bool NurAnzeigen
        {
            get { return _nurAnzeigen; }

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
        /// Kept as its own flag rather than computed from NurAnzeigen, so it holds whatever was
        /// last assigned.
        /// </summary>
        public bool NurAnzeigenInvers
        {
            get { return _nurAnzeigenInvers; }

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
        /// Caption text for a button; like the other general properties it only notifies.
        /// </summary>
        public string ButtonTextAendernAnzeigen
        {
            get { return _ButtonTextAendernAnzeigen; }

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

        /// <summary>
        /// Stored apart from the caption above; the setter does not build one string from the
        /// other.
        /// </summary>
        public string ButtonTextAendernAnzeigenShortcut
        {
            get { return _buttonTextAendernAnzeigenShortcut; }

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

        /// <summary>
        /// Plain flag; the setter only stores and announces it, without acting on any input
        /// handling itself.
        /// </summary>
        public bool EnterKeyTraversal
        {
            get { return _enterKeyTraversal; }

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

        #endregion

        #region VisibilityDefinitions

        /// <summary>
        /// Every visibility switch in this region is a plain flag whose setter affects nothing
        /// else, so which sections show depends entirely on the code that assigns them.
        /// </summary>
        public bool VisibilityAHVALV
        {
            get { return _visibilityAHVALV; }

            set
            {
                if (_visibilityAHVALV == value)
                {
                    return;
                }

                _visibilityAHVALV = value;
                OnPropertyChanged(VisibilityAHVALVPropertyName);
            }
        }

        public bool VisibilityFAK
        {
            get { return _visibilityFAK; }

            set
            {
                if (_visibilityFAK == value)
                {
                    return;
                }

                _visibilityFAK = value;
                OnPropertyChanged(VisibilityFAKPropertyName);
            }
        }

        public bool VisibilityUVG
        {
            get { return _visibilityUVG; }

            set
            {
                if (_visibilityUVG == value)
                {
                    return;
                }

                _visibilityUVG = value;
                OnPropertyChanged(VisibilityUVGPropertyName);
            }
        }

        public bool VisibilityUVGZ
        {
            get { return _visibilityUVGZ; }

            set
            {
                if (_visibilityUVGZ == value)
                {
                    return;
                }

                _visibilityUVGZ = value;
                OnPropertyChanged(VisibilityUVGZPropertyName);
            }
        }

        public bool VisibilityKTG
        {
            get { return _visibilityKTG; }

            set
            {
                if (_visibilityKTG == value)
                {
                    return;
                }

                _visibilityKTG = value;
                OnPropertyChanged(VisibilityKTGPropertyName);
            }
        }

        public bool VisibilityBVG
        {
            get { return _visibilityBVG; }

            set
            {
                if (_visibilityBVG == value)
                {
                    return;
                }

                _visibilityBVG = value;
                OnPropertyChanged(VisibilityBVGPropertyName);
            }
        }

        public bool VisibilityMitgliederNr
        {
            get { return _visibilityMitgliederNr; }

            set
            {
                if (_visibilityMitgliederNr == value)
                {
                    return;
                }

                _visibilityMitgliederNr = value;
                OnPropertyChanged(VisibilityMitgliederNrPropertyName);
            }
        }

        public bool VisibilitySubNr
        {
            get { return _visibilitySubNr; }

            set
            {
                if (_visibilitySubNr == value)
                {
                    return;
                }

                _visibilitySubNr = value;
                OnPropertyChanged(VisibilitySubNrPropertyName);
            }
        }

        public bool VisibilityAusgleichskassenNr
        {
            get { return _visibilityAusgleichskassenNr; }

            set
            {
                if (_visibilityAusgleichskassenNr == value)
                {
                    return;
                }

                _visibilityAusgleichskassenNr = value;
                OnPropertyChanged(VisibilityAusgleichskassenNrPropertyName);
            }
        }

        public bool VisibilityFAKAusgleichskassenNr
        {
            get { return _visibilityFAKAusgleichskassenNr; }

            set
            {
                if (_visibilityFAKAusgleichskassenNr == value)
                {
                    return;
                }

                _visibilityFAKAusgleichskassenNr = value;
                OnPropertyChanged(VisibilityFAKAusgleichskassenNrPropertyName);
            }
        }

        public bool VisibilityVersichererNr
        {
            get { return _visibilityVersichererNr; }

            set
            {
                if (_visibilityVersichererNr == value)
                {
                    return;
                }

                _visibilityVersichererNr = value;
                OnPropertyChanged(VisibilityVersichererNrPropertyName);
            }
        }

        public bool VisibilityLabelVertragsNr
        {
            get { return _visibilityLabelVertragsNr; }

            set
            {
                if (_visibilityLabelVertragsNr == value)
                {
                    return;
                }

                _visibilityLabelVertragsNr = value;
                OnPropertyChanged(VisibilityLabelVertragsNrPropertyName);
            }
        }

        /// <summary>
        /// Unlike its bool neighbours this one holds a WPF Visibility value, where Hidden keeps the
        /// element's layout space and Collapsed removes it.
        /// </summary>
        public Visibility VisibilityLabelVertragsNrHelp
        {
            get { return _visibilityLabelVertragsNrHelp; }

            set
            {
                if (_visibilityLabelVertragsNrHelp == value)
                {
                    return;
                }

                _visibilityLabelVertragsNrHelp = value;
                OnPropertyChanged(VisibilityLabelVertragsNrHelpPropertyName);
            }
        }

        /// <summary>
        /// Separate switch for the sub number label; it is not tied to VisibilityLabelVertragsNr.
        /// </summary>
        public bool VisibilityLabelVertragsSubNr
        {
            get { return _visibilityLabelVertragsSubNr; }

            set
            {
                if (_visibilityLabelVertragsSubNr == value)
                {
                    return;
                }

                _visibilityLabelVertragsSubNr = value;
                OnPropertyChanged(VisibilityLabelVertragsSubNrPropertyName);
            }
        }

        public bool VisibilityVertragsNr
        {
            get { return _visibilityVertragsNr; }

            set
            {
                if (_visibilityVertragsNr == value)
                {
                    return;
                }

                _visibilityVertragsNr = value;
                OnPropertyChanged(VisibilityVertragsNrPropertyName);
            }
        }

        public bool VisibilityKundenNr
        {
            get { return _visibilityKundenNr; }

            set
            {
                if (_visibilityKundenNr == value)
                {
                    return;
                }

                _visibilityKundenNr = value;
                OnPropertyChanged(VisibilityKundenNrPropertyName);
            }
        }

        public bool VisibilityBuchungskreis
        {
            get { return _visibilityBuchungskreis; }

            set
            {
                if (_visibilityBuchungskreis == value)
                {
                    return;
                }

                _visibilityBuchungskreis = value;
                OnPropertyChanged(VisibilityBuchungskreisPropertyName);
            }
        }

        #endregion


        #region GlobalNachrichtProperties


        /// <summary>
        /// Held apart from StartVersicherung; assigning it does not set MDataChanged.
        /// </summary>
        public AMAMOLOVersicherung Versicherung
        {
            get { return _versicherung; }

            set
            {
                if (_versicherung == value)
                {
                    return;
                }

                _versicherung = value;
                OnPropertyChanged(VersicherungPropertyName);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Typical editable field: notify first, then set MDataChanged, so the view already shows
        /// the new text when the save command is re-evaluated. Example: changing "A" to "B" raises
        /// Name, sets the edit flag and refreshes the command; assigning "B" again does nothing.
        /// </summary>
        public string Name
        {
            get { return _name; }

            set
            {
                if (_name == value)
                {
                    return;
                }

                _name = value;
                OnPropertyChanged(NamePropertyName);
                // Once the flag is already true, this assignment returns early inside MDataChanged
                // and raises nothing more.
                MDataChanged = true;
            }
        }

        /// <summary>
        /// The property name and its backing field are spelled differently; bindings must use the
        /// property name exactly as declared.
        /// </summary>
        public string MitgiederNr
        {
            get { return _mitgliederNr; }

            set
            {
                if (_mitgliederNr == value)
                {
                    return;
                }

                _mitgliederNr = value;
                OnPropertyChanged(MitgiederNrPropertyName);
                MDataChanged = true;
            }
        }

        public string SubNr
        {
            get { return _subNr; }

            set
            {
                if (_subNr == value)
                {
                    return;
                }

                _subNr = value;
                OnPropertyChanged(SubNrPropertyName);
                MDataChanged = true;
            }
        }

        public string VersichererNr
        {
            get { return _versichererNr; }

            set
            {
                if (_versichererNr == value)
                {
                    return;
                }

                _versichererNr = value;
                OnPropertyChanged(VersichererNrPropertyName);
                MDataChanged = true;
            }
        }

        public string VertragsNr
        {
            get { return _vertragNr; }

            set
            {
                if (_vertragNr == value)
                {
                    return;
                }

                _vertragNr = value;
                OnPropertyChanged(VertragsNrPropertyName);
                MDataChanged = true;
            }
        }

        public string KundenNr
        {
            get { return _kundenNr; }

            set
            {
                if (_kundenNr == value)
                {
                    return;
                }

                _kundenNr = value;
                OnPropertyChanged(KundenNrPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Marks the record edited like the other text fields; the help command declared above is
        /// the only other member here with the same name part.
        /// </summary>
        public string Buchungskreis
        {
            get { return _buchungskreis; }

            set
            {
                if (_buchungskreis == value)
                {
                    return;
                }

                _buchungskreis = value;
                OnPropertyChanged(BuchungskreisPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Written by SelectedAdressStaat and not counted as an edit, since it follows from the
        /// chosen country rather than from direct input.
        /// </summary>
        public bool SchweizerAdresse
        {
            get { return _schweizerAdresse; }

            set
            {
                if (_schweizerAdresse == value)
                {
                    return;
                }

                _schweizerAdresse = value;
                OnPropertyChanged(SchweizerAdressePropertyName);
            }
        }

        /// <summary>
        /// Address text fields from here on mark the record edited on any real change, including a
        /// change to or from null.
        /// </summary>
        public string Zusatz
        {
            get { return _zusatz; }

            set
            {
                if (_zusatz == value)
                {
                    return;
                }

                _zusatz = value;
                OnPropertyChanged(ZusatzPropertyName);
                MDataChanged = true;
            }
        }

        public string Strasse
        {
            get { return _strasse; }

            set
            {
                if (_strasse == value)
                {
                    return;
                }

                _strasse = value;
                OnPropertyChanged(StrassePropertyName);
                MDataChanged = true;
            }
        }

        public string Postfach
        {
            get { return _postfach; }

            set
            {
                if (_postfach == value)
                {
                    return;
                }

                _postfach = value;
                OnPropertyChanged(PostfachPropertyName);
                MDataChanged = true;
            }
        }

        public string Lokalitaet
        {
            get { return _lokalitaet; }

            set
            {
                if (_lokalitaet == value)
                {
                    return;
                }

                _lokalitaet = value;
                OnPropertyChanged(LokalitaetPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Lifted equality on int? treats two nulls as equal but null and 0 as different. This
        /// setter does not set MDataChanged; only the selected item below does.
        /// </summary>
        public int? OrdnungsNrPlz
        {
            get { return _ordnungsNrPlz; }

            set
            {
                if (_ordnungsNrPlz == value)
                {
                    return;
                }

                _ordnungsNrPlz = value;
                OnPropertyChanged(OrdnungsNrPlzPropertyName);
            }
        }

        /// <summary>
        /// The only member of the postal-code pair that marks the record edited.
        /// SelectedAdressStaat sets it to null for foreign countries, which also counts as an edit.
        /// </summary>
        public ASYMOPlz OrdnungsNrPlzSelectedItem
        {
            get { return _ordnungsNrPlzSelectedItem; }

            set
            {
                if (_ordnungsNrPlzSelectedItem == value)
                {
                    return;
                }

                _ordnungsNrPlzSelectedItem = value;
                OnPropertyChanged(OrdnungsNrPlzSelectedItemPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Replacing the whole collection raises this notification; adding or removing items raises
        /// only the collection's own change events.
        /// </summary>
        public ObservableCollection<ASYMOPlz> ListPlz
        {
            get { return _listPlz; }

            set
            {
                if (_listPlz == value)
                {
                    return;
                }

                _listPlz = value;
                OnPropertyChanged(ListPlzPropertyName);
            }
        }

        /// <summary>
        /// Free-text postal code; SelectedAdressStaat clears it when Switzerland is chosen.
        /// </summary>
        public string Plz
        {
            get { return _plz; }

            set
            {
                if (_plz == value)
                {
                    return;
                }

                _plz = value;
                OnPropertyChanged(PlzPropertyName);
                MDataChanged = true;
            }
        }

        public string Ort
        {
            get { return _ort; }

            set
            {
                if (_ort == value)
                {
                    return;
                }

                _ort = value;
                OnPropertyChanged(OrtPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Stored and announced only, without setting MDataChanged.
        /// </summary>
        public string LandCD
        {
            get { return _landCD; }

            set
            {
                if (_landCD == value)
                {
                    return;
                }

                _landCD = value;
                OnPropertyChanged(LandCDPropertyName);
            }
        }

        /// <summary>
        /// Filled from the selected country's name by SelectedAdressStaat; it does not mark an edit
        /// by itself.
        /// </summary>
        public string TextLand
        {
            get { return _textLand; }

            set
            {
                if (_textLand == value)
                {
                    return;
                }

                _textLand = value;
                OnPropertyChanged(TextLandPropertyName);
            }
        }

        /// <summary>
        /// Source list of countries; replacing it leaves SelectedAdressStaat as it was.
        /// </summary>
        public ObservableCollection<ASYMOStaaten> ListAdressStaaten
        {
            get { return _listAdressStaaten; }

            set
            {
                if (_listAdressStaaten == value)
                {
                    return;
                }

                _listAdressStaaten = value;
                OnPropertyChanged(ListAdressStaatenPropertyName);
            }
        }

        /// <summary>
        /// Choosing a country switches between two address forms. Example: choosing a country whose
        /// code is not "CH" sets SchweizerAdresse false and clears the selected postal item and its
        /// number; choosing "CH" sets it true and empties Plz and Ort. A null selection only
        /// empties TextLand.
        /// </summary>
        public ASYMOStaaten SelectedAdressStaat
        {
            get { return _selectedAdressStaat; }

            set
            {
                if (_selectedAdressStaat == value)
                {
                    return;
                }

                _selectedAdressStaat = value;
                OnPropertyChanged(SelectedAdressStaatPropertyName);
                MDataChanged = true;

                // Cleared before the null check so that removing the selection does not leave the
                // previous country's name on screen.
                TextLand = string.Empty;
                if (_selectedAdressStaat != null)
                {
                    TextLand = _selectedAdressStaat.ASYSTBezeichnung;
                    // String == is an ordinal, case-sensitive comparison, so only exactly "CH"
                    // takes the Swiss branch; "ch" or a padded code counts as foreign.
                    if (_selectedAdressStaat.ASYSTStaatCode != "CH")
                    {
                        // Foreign branch: the Swiss postal-code selection is dropped, while any
                        // free-text Plz and Ort already entered stay.
                        SchweizerAdresse = false;
                        OrdnungsNrPlzSelectedItem = null;
                        OrdnungsNrPlz = null;
                    }
                    else
                    {
                        // Swiss branch: the free-text postal code and place are emptied, so an
                        // address ends up with only one set of location fields.
                        SchweizerAdresse = true;
                        Plz = string.Empty;
                        Ort = string.Empty;
                    }

                    // Raised again even when the setters above returned early because nothing
                    // changed, so all three location bindings refresh after every country change.
                    OnPropertyChanged(PlzPropertyName);
                    OnPropertyChanged(OrtPropertyName);
                    OnPropertyChanged(OrdnungsNrPlzPropertyName);
                }
            }
        }

        /// <summary>
        /// Contact person fields follow the same pattern and mark the record edited on change.
        /// </summary>
        public string SachbearbeiterName
        {
            get { return _sachbearbeiterName; }

            set
            {
                if (_sachbearbeiterName == value)
                {
                    return;
                }

                _sachbearbeiterName = value;
                OnPropertyChanged(SachbearbeiterNamePropertyName);
                MDataChanged = true;
            }
        }

        public string SachbearbeiterEMail
        {
            get { return _sachbearbeiterEMail; }

            set
            {
                if (_sachbearbeiterEMail == value)
                {
                    return;
                }

                _sachbearbeiterEMail = value;
                OnPropertyChanged(SachbearbeiterEMailPropertyName);
                MDataChanged = true;
            }
        }

        public string SachbearbeiterTelefon
        {
            get { return _sachbearbeiterTelefon; }

            set
            {
                if (_sachbearbeiterTelefon == value)
                {
                    return;
                }

                _sachbearbeiterTelefon = value;
                OnPropertyChanged(SachbearbeiterTelefonPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// No range check here, so the setter accepts negative ages and a start age above the end
        /// age; any such check has to happen elsewhere.
        /// </summary>
        public int AHVALVMannAlterAb
        {
            get { return _ahvALVMannAlterAb; }

            set
            {
                if (_ahvALVMannAlterAb == value)
                {
                    return;
                }

                _ahvALVMannAlterAb = value;
                OnPropertyChanged(AHVALVMannAlterAbPropertyName);
                MDataChanged = true;
            }
        }

        public int AHVALVMannAlterBis
        {
            get { return _ahvALVMannAlterBis; }

            set
            {
                if (_ahvALVMannAlterBis == value)
                {
                    return;
                }

                _ahvALVMannAlterBis = value;
                OnPropertyChanged(AHVALVMannAlterBisPropertyName);
                MDataChanged = true;
            }
        }

        public int AHVALVFrauAlterAb
        {
            get { return _ahvALVFrauAlterAb; }

            set
            {
                if (_ahvALVFrauAlterAb == value)
                {
                    return;
                }

                _ahvALVFrauAlterAb = value;
                OnPropertyChanged(AHVALVFrauAlterAbPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Besides marking the edit, a change of this age also recomputes AHVALVFrauAlterBisMonat.
        /// </summary>
        public int AHVALVFrauAlterBis
        {
            get { return _ahvALVFrauAlterBis; }

            set
            {
                if (_ahvALVFrauAlterBis == value)
                {
                    return;
                }

                _ahvALVFrauAlterBis = value;
               
                OnPropertyChanged(AHVALVFrauAlterBisPropertyName);
                MDataChanged = true;
                // Called after the field is assigned, so the method receives the new age together
                // with GLLOKalenderJahr; it runs only on a real change.
                SetAHVALVFrauAlterBisMonat(GLLOKalenderJahr, _ahvALVFrauAlterBis);
            }
        }

        /// <summary>
        /// Derived text that does not mark the record edited, so recomputing it after an age change
        /// adds no second edit.
        /// </summary>
        public string AHVALVFrauAlterBisMonat
        {
            get { return _ahvALVFrauAlterBisMonat; }

            set
            {
                if (_ahvALVFrauAlterBisMonat == value)
                {
                    return;
                }

                _ahvALVFrauAlterBisMonat = value;
                OnPropertyChanged(AHVALVFrauAlterBisMonatPropertyName);
            }
        }

        /// <summary>
        /// WPF Visibility value rather than a bool, like VisibilityLabelVertragsNrHelp.
        /// </summary>
        public Visibility VisibilityAHVALVFrauAlterBisMonat
        {
            get { return _visibilityAHVALVFrauAlterBisMonat; }

            set
            {
                if (_visibilityAHVALVFrauAlterBisMonat == value)
                {
                    return;
                }

                _visibilityAHVALVFrauAlterBisMonat = value;
                OnPropertyChanged(VisibilityAHVALVFrauAlterBisMonatPropertyName);
            }
        }

        /// <summary>
        /// Nullable double compares exactly, so null and 0 count as different values, and so do two
        /// results that differ only by floating-point rounding.
        /// </summary>
        public double? AHVBeitragAN
        {
            get { return _ahvBeitragAN; }

            set
            {
                if (_ahvBeitragAN == value)
                {
                    return;
                }

                _ahvBeitragAN = value;
                OnPropertyChanged(AHVBeitragANPropertyName);
                MDataChanged = true;
            }
        }

        public double? AHVBeitragAG
        {
            get { return _ahvBeitragAG; }

            set
            {
                if (_ahvBeitragAG == value)
                {
                    return;
                }

                _ahvBeitragAG = value;
                OnPropertyChanged(AHVBeitragAGPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Amounts use decimal? while the rate fields use double?; both compare with lifted
        /// equality, where null equals only null.
        /// </summary>
        public decimal? AHVFreibetrag
        {
            get { return _ahvFreibetrag; }

            set
            {
                if (_ahvFreibetrag == value)
                {
                    return;
                }

                _ahvFreibetrag = value;
                OnPropertyChanged(AHVFreibetragPropertyName);
                MDataChanged = true;
            }
        }

        public double? ALVBeitragAN
        {
            get { return _alvBeitragAN; }

            set
            {
                if (_alvBeitragAN == value)
                {
                    return;
                }

                _alvBeitragAN = value;
                OnPropertyChanged(ALVBeitragANPropertyName);
                MDataChanged = true;
            }
        }

        public double? ALVBeitragAG
        {
            get { return _alvBeitragAG; }

            set
            {
                if (_alvBeitragAG == value)
                {
                    return;
                }

                _alvBeitragAG = value;
                OnPropertyChanged(ALVBeitragAGPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Lower limit of the first wage band; nothing here links it to ALVHoechstlohnBis.
        /// </summary>
        public decimal? ALVHoechstlohnVon
        {
            get { return _alvHoechstlohnVon; }

            set
            {
                if (_alvHoechstlohnVon == value)
                {
                    return;
                }

                _alvHoechstlohnVon = value;
                OnPropertyChanged(ALVHoechstlohnVonPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// The upper limit of this band becomes the lower limit of the ALVZ band, so the two bands
        /// stay contiguous.
        /// </summary>
        public decimal? ALVHoechstlohnBis
        {
            get { return _aLVHoechstlohnBis; }

            set
            {
                if (_aLVHoechstlohnBis == value)
                {
                    return;
                }

                _aLVHoechstlohnBis = value;
                OnPropertyChanged(ALVHoechstlohnBisPropertyName);
                MDataChanged = true;
                // Example: setting this to 100000 when ALVZHoechstlohnVon differs stores 100000
                // there as well and raises ALVZHoechstlohnVon and ALVZHoechstlohnBis. Setting it
                // to null also clears ALVZHoechstlohnVon.
                ALVZHoechstlohnVon = _aLVHoechstlohnBis;
            }
        }


        /// <summary>
        /// Three-state flag; only true enables the dependent input, while false and null both
        /// disable it.
        /// </summary>
        public bool? ALVZBeitragAktiv
        {
            get { return _aLVZBeitragAktiv; }

            set
            {
                if (_aLVZBeitragAktiv == value)
                {
                    return;
                }

                _aLVZBeitragAktiv = value;
                OnPropertyChanged(ALVZBeitragAktivPropertyName);
                MDataChanged = true;

                // Lifted == on bool? is true only for an actual true, so null takes the else
                // branch.
                if (_aLVZBeitragAktiv == true)
                {
                    IsEnabledALVZBeitragAktiv = true;
                }
                else
                {
                    IsEnabledALVZBeitragAktiv = false;
                }

                // ALVZHoechstlohnBis itself is unchanged; raising it makes bindings read it again
                // and lets an IDataErrorInfo-validated binding ask for its error again under the
                // new toggle.
                OnPropertyChanged(ALVZHoechstlohnBisPropertyName);
            }
        }

        /// <summary>
        /// Mirrors ALVZBeitragAktiv for the upper-limit toggle and likewise refreshes
        /// ALVZHoechstlohnBis.
        /// </summary>
        public bool? ALVZObergrenzeAktiv
        {
            get { return _aLVZObergrenzeAktiv; }

            set
            {
                if (_aLVZObergrenzeAktiv == value)
                {
                    return;
                }

                _aLVZObergrenzeAktiv = value;
                OnPropertyChanged(ALVZObergrenzeAktivPropertyName);
                MDataChanged = true;

                if (_aLVZObergrenzeAktiv == true)
                {
                    IsEnabledALVZObergrenzeAktiv = true;
                }
                else
                {
                    IsEnabledALVZObergrenzeAktiv = false;
                }

                OnPropertyChanged(ALVZHoechstlohnBisPropertyName);
            }
        }

        /// <summary>
        /// Normally written by ALVZBeitragAktiv; it can also be set directly, and then it may
        /// disagree with the toggle until the toggle changes again.
        /// </summary>
        public bool IsEnabledALVZBeitragAktiv
        {
            get { return _isEnabledALVZBeitragAktiv; }

            set
            {
                if (_isEnabledALVZBeitragAktiv == value)
                {
                    return;
                }

                _isEnabledALVZBeitragAktiv = value;
                OnPropertyChanged(IsEnabledALVZBeitragAktivPropertyName);

            }
        }

        /// <summary>
        /// Counterpart of IsEnabledALVZBeitragAktiv, driven by ALVZObergrenzeAktiv.
        /// </summary>
        public bool IsEnabledALVZObergrenzeAktiv
        {
            get { return _isEnabledALVZObergrenzeAktiv; }

            set
            {
                if (_isEnabledALVZObergrenzeAktiv == value)
                {
                    return;
                }

                _isEnabledALVZObergrenzeAktiv = value;
                OnPropertyChanged(IsEnabledALVZObergrenzeAktivPropertyName);

            }
        }

        public double? ALVZBeitragAN
        {
            get { return _alvzBeitragAN; }

            set
            {
                if (_alvzBeitragAN == value)
                {
                    return;
                }

                _alvzBeitragAN = value;
                OnPropertyChanged(ALVZBeitragANPropertyName);
                MDataChanged = true;
            }
        }

        public double? ALVZBeitragAG
        {
            get { return _alvzBeitragAG; }

            set
            {
                if (_alvzBeitragAG == value)
                {
                    return;
                }

                _alvzBeitragAG = value;
                OnPropertyChanged(ALVZBeitragAGPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Also written by ALVHoechstlohnBis. A change here raises ALVZHoechstlohnBis as well, so
        /// the paired upper limit is read and checked again.
        /// </summary>
        public decimal? ALVZHoechstlohnVon
        {
            get { return _alvzHoechstlohnVon; }

            set
            {
                if (_alvzHoechstlohnVon == value)
                {
                    return;
                }

                _alvzHoechstlohnVon = value;
                OnPropertyChanged(ALVZHoechstlohnVonPropertyName);
                MDataChanged = true;
                // Raised after MDataChanged, so the upper-limit binding refreshes once the edit
                // flag is already set.
                OnPropertyChanged(ALVZHoechstlohnBisPropertyName);
            }
        }

        /// <summary>
        /// Upper end of the ALVZ band; this setter does not compare it with ALVZHoechstlohnVon.
        /// </summary>
        public decimal? ALVZHoechstlohnBis
        {
            get { return _aLVZHoechstlohnBis; }

            set
            {
                if (_aLVZHoechstlohnBis == value)
                {
                    return;
                }

                _aLVZHoechstlohnBis = value;
                OnPropertyChanged(ALVZHoechstlohnBisPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Enable switch for the wage-type inputs; it only notifies.
        /// </summary>
        public bool AlleLANrIsEnabled
        {
            get { return _alleLANrIsEnabled; }

            set
            {
                if (_alleLANrIsEnabled == value)
                {
                    return;
                }

                _alleLANrIsEnabled = value;
                OnPropertyChanged(AlleLANrIsEnabledPropertyName);
            }
        }

        /// <summary>
        /// The number is the edited value and marks the record dirty, while the matching selected
        /// item below does not; nothing in these setters keeps the two in sync.
        /// </summary>
        public int? AHVLANr
        {
            get { return _ahvLANr; }

            set
            {
                if (_ahvLANr == value)
                {
                    return;
                }

                _ahvLANr = value;
                OnPropertyChanged(AHVLANrPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Options list for the wage-type picker; replacing it leaves the number and the selection
        /// untouched.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListAHVLohnart
        {
            get { return _listAHVLohnart; }

            set
            {
                if (_listAHVLohnart == value)
                {
                    return;
                }

                _listAHVLohnart = value;
                OnPropertyChanged(ListAHVLohnartPropertyName);
            }
        }

        /// <summary>
        /// Changing the selection alone neither sets AHVLANr nor marks the record edited.
        /// </summary>
        public AMAMOLOLohnart AHVLohnartSelectedItem
        {
            get { return _ahvLohnartSelectedItem; }

            set
            {
                if (_ahvLohnartSelectedItem == value)
                {
                    return;
                }

                _ahvLohnartSelectedItem = value;
                OnPropertyChanged(AHVLohnartSelectedItemPropertyName);
            }
        }

        /// <summary>
        /// Same pairing as AHVLANr: the number marks the edit, while list and selection only
        /// notify.
        /// </summary>
        public int? ALVLANr
        {
            get { return _alvLANr; }

            set
            {
                if (_alvLANr == value)
                {
                    return;
                }

                _alvLANr = value;
                OnPropertyChanged(ALVLANrPropertyName);
                MDataChanged = true;
            }
        }
        public ObservableCollection<AMAMOLOLohnart> ListALVLohnart
        {
            get { return _listALVLohnart; }

            set
            {
                if (_listALVLohnart == value)
                {
                    return;
                }

                _listALVLohnart = value;
                OnPropertyChanged(ListALVLohnartPropertyName);
            }
        }

        public AMAMOLOLohnart ALVLohnartSelectedItem
        {
            get { return _alvLohnartSelectedItem; }

            set
            {
                if (_alvLohnartSelectedItem == value)
                {
                    return;
                }

                _alvLohnartSelectedItem = value;
                OnPropertyChanged(ALVLohnartSelectedItemPropertyName);
            }
        }

        /// <summary>
        /// Same pattern for the ALVZ wage type.
        /// </summary>
        public int? ALVZLANr
        {
            get { return _alvzLANr; }

            set
            {
                if (_alvzLANr == value)
                {
                    return;
                }

                _alvzLANr = value;
                OnPropertyChanged(ALVZLANrPropertyName);
                MDataChanged = true;
            }
        }

        public ObservableCollection<AMAMOLOLohnart> ListALVZLohnart
        {
            get { return _listALVZLohnart; }

            set
            {
                if (_listALVZLohnart == value)
                {
                    return;
                }

                _listALVZLohnart = value;
                OnPropertyChanged(ListALVZLohnartPropertyName);
            }
        }


        /// <summary>
        /// Selection only; it does not write ALVZLANr.
        /// </summary>
        public AMAMOLOLohnart ALVZLohnartSelectedItem
        {
            get { return _alvzLohnartSelectedItem; }

            set
            {
                if (_alvzLohnartSelectedItem == value)
                {
                    return;
                }

                _alvzLohnartSelectedItem = value;
                OnPropertyChanged(ALVZLohnartSelectedItemPropertyName);
            }
        }

        /// <summary>
        /// Three-state value, so null is stored and announced as a value apart from false.
        /// </summary>
        public bool? FAKZulageProRataBerechnen
        {
            get { return fakZulageProRataBerechnen; }

            set
            {
                if (fakZulageProRataBerechnen == value)
                {
                    return;
                }

                fakZulageProRataBerechnen = value;
                OnPropertyChanged(FAKZulageProRataBerechnenPropertyName);
                MDataChanged = true;
            }
        }




        #endregion

    }
}
