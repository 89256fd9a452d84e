/*
 * Holds the bindable state of the employee detail view model for marital status, accident
 * insurance scope, relationship to the owner, payouts, withholding tax (QST), wage types and
 * hourly-wage surcharges. Most setters compare the new value with the backing field, return early
 * when it is equal, store it and raise PropertyChanged through the matching name constant. Setters
 * for values the user edits also set MDataChanged, while lookup lists, visibility and focus flags
 * do not. Several setters cascade: selections re-query command CanExecute, QSTPflichtig recomputes
 * the QST lock state, and the surcharge and hourly-wage switches drive the visibility of related
 * fields.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {

        #region Properties
        public ObservableCollection<AMAMOLOMitarbeiterKind> ListMitarbeiterKinder
        {
            get
            {
                return _listMitarbeiterKinder;
            }
            set
            {
                // The check compares references, so assigning the same collection instance again
                // raises nothing. Adding or removing children is announced by the
                // ObservableCollection itself and never passes through this setter.
                if (_listMitarbeiterKinder == value)
                    return;

                _listMitarbeiterKinder = value;
                OnPropertyChanged(ListMitarbeiterKinderPropertyName);
            }
        }

        /// <summary>
        /// Lookup list of marital statuses for the selection box. Replacing it does not mark the
        /// record as changed, because it is reference data and not employee data.
        /// </summary>
        public List<AOLOZivilstand> ListZivilstand
        {
            get
            {
                return _listZvilstand;
            }
            set
            {
                if (_listZvilstand == value)
                    return;

                _listZvilstand = value;
                OnPropertyChanged(ListZivilstandPropertyName);
            }
        }

        public AOLOZivilstand ZivilstandSelectedItem
        {
            get
            {
                return _zivilstandSelectedItem;
            }
            set
            {
                if (_zivilstandSelectedItem == value)
                    return;

                _zivilstandSelectedItem = value;
                OnPropertyChanged(ZivilstandSelectedItemPropertyName);

                // Any new selection, including null, marks the employee record as edited.
                MDataChanged = true;

                if (_zivilstandSelectedItem != null)
                {
                    //Datum Vorschlag setzen
                    if (_zivilstandSelectedItem.ID == 1 || _zivilstandSelectedItem.ID == 2)
                    {
                        if (Geburtsdatum != null)
                            ZivilstandGueltigAb = Geburtsdatum;
                    }
                    else
                        ZivilstandGueltigAb = null;
                }

                // Raised even when the date did not change, for example on a null selection or
                // when ID 1 is picked without a birth date, so the date field always refreshes
                // after a status change. The ZivilstandGueltigAb setter itself only notifies on a
                // real change.
                OnPropertyChanged(ZivilstandGueltigAbPropertyName);
            }
        }

        public DateTime? ZivilstandGueltigAb
        {
            get
            {
                return _zivilstandGueltigAb;
            }
            set
            {
                if (_zivilstandGueltigAb == value)
                    return;

                _zivilstandGueltigAb = value;
                OnPropertyChanged(ZivilstandGueltigAbPropertyName);

                // Because the status setter writes the date through this property, an automatic
                // date suggestion also counts as an edit.
                MDataChanged = true;
            }
        }

        public List<AOLOUVGVersicherungsumfang> ListUVGVersicherungsumfang
        {
            get
            {
                return _listUVGVersicherungsumfang;
            }
            set
            {
                if (_listUVGVersicherungsumfang == value)
                    return;

                _listUVGVersicherungsumfang = value;
                OnPropertyChanged(ListUVGVersicherungsumfangPropertyName);
            }
        }

        public AOLOUVGVersicherungsumfang UVGVersicherungsumfangSelectedItem
        {
            get
            {
                return _uvgVersicherungsumfangSelectedItem;
            }
            set
            {
                if (_uvgVersicherungsumfangSelectedItem == value)
                    return;

                _uvgVersicherungsumfangSelectedItem = value;
                OnPropertyChanged(UVGVersicherungsumfangSelectedItemPropertyName);

                // A change of accident insurance scope marks the record as edited.
                MDataChanged = true;
            }
        }

        public List<AOLOVerwandschaftsgradInhaber> ListVerwandtschaftsGrad
        {
            get
            {
                return _listVerwandtschaftsGrad;
            }
            set
            {
                if (_listVerwandtschaftsGrad == value)
                    return;

                _listVerwandtschaftsGrad = value;
                OnPropertyChanged(ListVerwandtschaftsGradPropertyName);
            }
        }

        public AOLOVerwandschaftsgradInhaber VerwandtschaftsGradSelectedItem
        {
            get
            {
                return _verwandtschaftsGradSelectedItem;
            }
            set
            {
                if (_verwandtschaftsGradSelectedItem == value)
                    return;

                _verwandtschaftsGradSelectedItem = value;
                OnPropertyChanged(VerwandtschaftsGradSelectedItemPropertyName);

                // A changed relationship to the owner marks the record as edited.
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Only controls whether the relationship selection is shown. It does not mark the record
        /// as changed.
        /// </summary>
        public bool VisibilityVerwandtschaftsGradInhaber
        {
            get { return _visibilityVerwandtschaftsGradInhaber; }
            set
            {
                if (_visibilityVerwandtschaftsGradInhaber == value)
                    return;

                _visibilityVerwandtschaftsGradInhaber = value;
                OnPropertyChanged(VisibilityVerwandtschaftsGradInhaberPropertyName);
            }
        }

        public bool Alleinerziehend
        {
            get { return _alleinerziehend; }
            set
            {
                if (_alleinerziehend == value)
                {
                    return;
                }
                _alleinerziehend = value;
                OnPropertyChanged(AlleinerziehendPropertyName);

                // Toggling the single-parent flag marks the record as edited.
                MDataChanged = true;
            }
        }

        public ObservableCollection<AOLOStrukturen.AALStrukMitarbeiterAuszahlung> ListMitarbeiterAuszahlung
        {
            get
            {
                return _listMitarbeiterAuszahlung;
            }
            set
            {
                if (_listMitarbeiterAuszahlung == value)
                    return;

                _listMitarbeiterAuszahlung = value;
                OnPropertyChanged(ListMitarbeiterAuszahlungPropertyName);
            }
        }

        /// <summary>
        /// The payout selected in the payout list. A new selection does not mark the record as
        /// changed, because selecting is not editing.
        /// </summary>
        public AOLOStrukturen.AALStrukMitarbeiterAuszahlung AktuelleAuszahlung
        {
            get
            {
                return _aktuelleAuszahlung;
            }
            set
            {
                if (_aktuelleAuszahlung == value)
                    return;

                _aktuelleAuszahlung = value;
                OnPropertyChanged(AktuelleAuszahlungPropertyName);

                // The delete, edit and two move commands are re-queried so their enabled state
                // follows the new selection. Without this, the buttons would keep the state
                // computed for the previously selected payout.
                AuszahlungDeleteCommand.NotifyCanExecuteChanged();
                AuszahlungEditCommand.NotifyCanExecuteChanged();

                AuszahlungObenCommand.NotifyCanExecuteChanged();
                AuszahlungUntenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Index of the active QST tab, so code can switch tabs. It is not employee data and sets
        /// no dirty flag.
        /// </summary>
        public int SelectedIndexTabQSTAngabe
        {
            get
            {
                return _selectedIndexTabQSTAngabe;
            }
            set
            {
                if (_selectedIndexTabQSTAngabe == value)
                    return;

                _selectedIndexTabQSTAngabe = value;
                OnPropertyChanged(SelectedIndexTabQSTAngabePropertyName);
            }
        }

        /// <summary>
        /// Lock flag for the QST master data. Setting it only notifies and does not count as an
        /// edit.
        /// </summary>
        public bool QSTStammdatenSperren
        {
            get
            {
                return _qstStammdatenSperren;
            }
            set
            {
                if (_qstStammdatenSperren == value)
                    return;

                _qstStammdatenSperren = value;
                OnPropertyChanged(QSTStammdatenSperrenPropertyName);
            }
        }

        /// <summary>
        /// Plain notifying flag with no side effects and no dirty flag.
        /// </summary>
        public bool QSTAktiv
        {
            get { return _qstAktiv; }
            set
            {
                if (_qstAktiv == value)
                    return;

                _qstAktiv = value;
                OnPropertyChanged(QSTAktivPropertyName);
            }
        }

        /// <summary>
        /// Plain notifying flag with no side effects and no dirty flag.
        /// </summary>
        public bool QSTTabAktiv
        {
            get { return _qSTTabAktiv; }
            set
            {
                if (_qSTTabAktiv == value)
                    return;

                _qSTTabAktiv = value;
                OnPropertyChanged(QSTTabAktivPropertyName);
            }
        }

        public bool QSTPflichtig
        {
            get
            {
                return _qstPlichtig;
            }
            set
            {
                // Because of the early return, the lock recomputation below runs only when the
                // liability actually flips between true and false.
                if (_qstPlichtig == value)
                    return;

                _qstPlichtig = value;
                // The lock call after this line passes a ToList snapshot of ListQSTMitarbeiter.
                // The collection must therefore be assigned before QSTPflichtig is set, because
                // ToList on a null source throws ArgumentNullException.
                OnPropertyChanged(QSTPflichtigPropertyName);

                //Sperr immer setzen, wenn QST von Ja auf Nein geändert wird oder umgekehrt
                SetQSTAngabenSperren(null, QSTPflichtig, ListQSTMitarbeiter.ToList());

                // Runs after SetQSTAngabenSperren so the text describing the locked QST data
                // matches the lock state that call has just set.
                SetTextFuerGesperrteQSTDaten();

                MDataChanged = true;
            }
        }

        public System.Windows.Visibility VisiblityQSTPflichtigHelpKnopf
        {
            get { return _visiblityQSTPflichtigHelpKnopf; }
            set
            {
                if (_visiblityQSTPflichtigHelpKnopf == value)
                    return;

                _visiblityQSTPflichtigHelpKnopf = value;
                OnPropertyChanged(VisiblityQSTPflichtigHelpKnopfPropertyName);
            }
        }

        /// <summary>
        /// Also drives the help button's visibility. An enabled liability checkbox collapses the
        /// button, and a disabled one shows it, so the two states are never visible together.
        /// </summary>
        public bool QSTPflichtigIsEnabled
        {
            get { return _qstPflichtigIsEnabled; }
            set
            {
                if (_qstPflichtigIsEnabled == value)
                    return;

                _qstPflichtigIsEnabled = value;
                OnPropertyChanged(QSTPflichtigIsEnabledPropertyName);

                //Knopf aktiv (2) oder Knopf Deaktiv (0)
                if (_qstPflichtigIsEnabled == true)
                    VisiblityQSTPflichtigHelpKnopf = System.Windows.Visibility.Collapsed;
                else
                    VisiblityQSTPflichtigHelpKnopf = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Holds the employee's QST records. The QSTPflichtig setter reads this collection when
        /// recomputing locks, so it needs to be non-null before liability changes.
        /// </summary>
        public ObservableCollection<AALStrukQSTMitarbeiter> ListQSTMitarbeiter
        {
            get { return _listQSTMitarbeiter; }
            set
            {
                if (_listQSTMitarbeiter == value)
                    return;

                _listQSTMitarbeiter = value;
                OnPropertyChanged(ListQSTMitarbeiterPropertyName);
            }
        }

        public AALStrukQSTMitarbeiter AktuelleQSTMitarbeiter
        {
            get { return _aktuelleQSTMitarbeiter; }
            set
            {
                if (_aktuelleQSTMitarbeiter == value)
                    return;

                _aktuelleQSTMitarbeiter = value;

                // Selection handling runs before the change is announced, so the QST details bound
                // to the record's texts (which do not notify) show them filled, and before the
                // delete and edit commands are re-evaluated, so their CanExecute sees the state that
                // handling leaves behind.
                QSTSelectionChangedExecute();
                OnPropertyChanged(AktuelleQSTMitarbeiterPropertyName);

                // Both commands depend on the selected QST record, so they are re-queried last,
                // after the selection handling and the change notification.
                QSTDeleteCommand.NotifyCanExecuteChanged();
                QSTEditCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Postal code list for the address and QST inputs. Replacing it only notifies.
        /// </summary>
        public ObservableCollection<ASYMOPlz> ListPlz
        {
            get { return _listPlz; }
            set
            {
                if (_listPlz == value)
                    return;

                _listPlz = value;
                OnPropertyChanged(ListPlzPropertyName);
            }
        }

        /// <summary>
        /// This and the following lookup lists down to ListAustrittsGrund are only ever replaced as
        /// a whole. None of their setters marks the record as changed.
        /// </summary>
        public List<AOLOKonfession> ListQSTKonfession
        {
            get { return _listQSTKonfession; }
            set
            {
                if (_listQSTKonfession == value)
                    return;

                _listQSTKonfession = value;
                OnPropertyChanged(ListQSTKonfessionPropertyName);
            }
        }

        public List<AOLOQSTTarifgruppe> ListQSTTarifgruppe
        {
            get { return _listQSTTarifgruppe; }
            set
            {
                if (_listQSTTarifgruppe == value)
                    return;

                _listQSTTarifgruppe = value;
                OnPropertyChanged(ListQSTTarifgruppePropertyName);
            }
        }

        public List<AOLOQSTSatzErmittlungsTyp> ListQSTSatzErmittlungsTyp
        {
            get { return _listQSTSatzErmittlungsTyp; }
            set
            {
                if (_listQSTSatzErmittlungsTyp == value)
                    return;

                _listQSTSatzErmittlungsTyp = value;
                OnPropertyChanged(ListQSTSatzErmittlungsTypPropertyName);
            }
        }

        public List<AOLOQSTKategorie> ListQSTKategorie
        {
            get { return _listQSTKategorie; }
            set
            {
                if (_listQSTKategorie == value)
                    return;

                _listQSTKategorie = value;
                OnPropertyChanged(ListQSTKategoriePropertyName);
            }
        }

        /// <summary>
        /// Municipality entries for the QST inputs. It follows the same replace-and-notify pattern
        /// as the other lookups.
        /// </summary>
        public List<ASYMOStrukGemeinde> ListGemeinde
        {
            get { return _listGemeinde; }
            set
            {
                if (_listGemeinde == value)
                    return;

                _listGemeinde = value;
                OnPropertyChanged(ListGemeindePropertyName);
            }
        }

        public List<AOLORente> ListQSTRente
        {
            get { return _listQSTRente; }
            set
            {
                if (_listQSTRente == value)
                    return;

                _listQSTRente = value;
                OnPropertyChanged(ListQSTRentePropertyName);
            }
        }

        public List<AOLOKonkubinat> ListQSTKonkubinat
        {
            get { return _listQSTKonkubinat; }
            set
            {
                if (_listQSTKonkubinat == value)
                    return;

                _listQSTKonkubinat = value;
                OnPropertyChanged(ListQSTKonkubinatPropertyName);
            }
        }

        public List<AOLOBeschaeftigung> ListQSTBeschaeftigung
        {
            get { return _listQSTBeschaeftigung; }
            set
            {
                if (_listQSTBeschaeftigung == value)
                    return;

                _listQSTBeschaeftigung = value;
                OnPropertyChanged(ListQSTBeschaeftigungPropertyName);
            }
        }

        public List<AOLOWeitereBeschaeftigung> ListQSTWeitereBeschaeftigung
        {
            get { return _listQSTWeitereBeschaeftigung; }
            set
            {
                if (_listQSTWeitereBeschaeftigung == value)
                    return;

                _listQSTWeitereBeschaeftigung = value;
                OnPropertyChanged(ListQSTWeitereBeschaeftigungPropertyName);
            }
        }

        public List<AOLOWeitereAGErsatzeinkuenfteTyp> QSTListWeitereAGErsatzeinkuenfteTyp
        {
            get { return _qstListWeitereAGErsatzeinkuenfteTyp; }
            set
            {
                if (_qstListWeitereAGErsatzeinkuenfteTyp == value)
                    return;

                _qstListWeitereAGErsatzeinkuenfteTyp = value;
                OnPropertyChanged(QSTListWeitereAGErsatzeinkuenfteTypPropertyName);
            }
        }

        public List<AOLOPartnerEinkommen> ListQSTPartnerEinkommen
        {
            get { return _listQSTPartnerEinkommen; }
            set
            {
                if (_listQSTPartnerEinkommen == value)
                    return;

                _listQSTPartnerEinkommen = value;
                OnPropertyChanged(ListQSTPartnerEinkommenPropertyName);
            }
        }

        /// <summary>
        /// Country list for the QST inputs. It follows the same replace-and-notify pattern as the
        /// other lookups.
        /// </summary>
        public List<ASYMOStaaten> ListStaatenOhneSchweiz
        {
            get { return _listStaatenOhneSchweiz; }
            set
            {
                if (_listStaatenOhneSchweiz == value)
                    return;

                _listStaatenOhneSchweiz = value;
                OnPropertyChanged(ListStaatenOhneSchweizPropertyName);
            }
        }

        public List<AOLOQSTEMAEintrittsGrund> ListEintrittsGrund
        {
            get { return _listEintrittsGrund; }
            set
            {
                if (_listEintrittsGrund == value)
                    return;

                _listEintrittsGrund = value;
                OnPropertyChanged(ListEintrittsGrundPropertyName);
            }
        }

        public List<AOLOQSTEMAAustrittsGrund> ListAustrittsGrund
        {
            get { return _listAustrittsGrund; }
            set
            {
                if (_listAustrittsGrund == value)
                    return;

                _listAustrittsGrund = value;
                OnPropertyChanged(ListAustrittsGrundPropertyName);
            }
        }

        public bool IsCheckedMonatslohn
        {
            get
            {
                return _isCheckedMonatslohn;
            }
            set
            {
                // The two ALT fields are written before the early return, so even assigning the
                // unchanged value overwrites the remembered previous state. Setting this property
                // while it is already true leaves MIsCheckedMonatslohnALT true and
                // MIsCheckedStundenlohnALT false.
                MIsCheckedStundenlohnALT = false;
                MIsCheckedMonatslohnALT = _isCheckedMonatslohn;

                if (_isCheckedMonatslohn == value)
                    return;

                _isCheckedMonatslohn = value;
                OnPropertyChanged(IsCheckedMonatslohnPropertyName);

                // Only a real switch of the monthly-wage option counts as an edit.
                MDataChanged = true;
            }
        }

        public bool IsCheckedStundenlohn
        {
            get
            {
                return _isCheckedStundenlohn;
            }
            set
            {
                // This mirrors the monthly setter. It clears the remembered monthly state and
                // saves the previous hourly state before the early return, so a repeated
                // assignment still rewrites both ALT fields.
                MIsCheckedMonatslohnALT = false;
                MIsCheckedStundenlohnALT = _isCheckedStundenlohn;

                if (_isCheckedStundenlohn == value)
                    return;

                _isCheckedStundenlohn = value;
                OnPropertyChanged(IsCheckedStundenlohnPropertyName);

                MDataChanged = true;

                // The hourly-wage options are visible only while Stundenlohn is checked. Collapsed
                // removes them from the layout instead of leaving empty space.
                if (IsCheckedStundenlohn == true)
                    VisibilityOptionenStundenloehner = System.Windows.Visibility.Visible;
                else
                    VisibilityOptionenStundenloehner = System.Windows.Visibility.Collapsed;

                //Anzeige des Texts AM in etwa XX Stunden aktivieren oder deaktivieren
                SetVisibilityQSTAuszahlungsTyp();
            }
        }

        public bool IsCheckedJahreslohn
        {
            get
            {
                return _isCheckedJahreslohn;
            }
            set
            {
                // Unlike the monthly and hourly setters, this one saves only its own previous
                // state and leaves MIsCheckedMonatslohnALT and MIsCheckedStundenlohnALT as they
                // are.
                MIsCheckedJahreslohnALT = _isCheckedJahreslohn;

                if (_isCheckedJahreslohn == value)
                    return;

                _isCheckedJahreslohn = value;
                OnPropertyChanged(IsCheckedJahreslohnPropertyName);

                MDataChanged = true;
            }
        }

        /// <summary>
        /// Payout type choices for QST. The collection is replaced as a whole without a dirty flag.
        /// </summary>
        public ObservableCollection<AOLOQSTAuszahlungsTyp> ListQSTAuszahlungsTyp
        {
            get { return _listQSTAuszahlungsTyp; }
            set
            {
                if (_listQSTAuszahlungsTyp == value)
                    return;

                _listQSTAuszahlungsTyp = value;
                OnPropertyChanged(ListQSTAuszahlungsTypPropertyName);
            }
        }

        /// <summary>
        /// Setting the ID only notifies and does not set MDataChanged, while a change of
        /// QSTAuszahlungsTypSelectedItem does.
        /// </summary>
        public int? QSTAuszahlungsTypID
        {
            get { return _qstAuszahlungsTypID; }
            set
            {
                if (_qstAuszahlungsTypID == value)
                    return;

                _qstAuszahlungsTypID = value;
                OnPropertyChanged(QSTAuszahlungsTypIDPropertyName);
            }
        }

        public AOLOQSTAuszahlungsTyp QSTAuszahlungsTypSelectedItem
        {
            get { return _qstAuszahlungsTypSelectedItem; }
            set
            {
                if (_qstAuszahlungsTypSelectedItem == value)
                    return;

                _qstAuszahlungsTypSelectedItem = value;
                OnPropertyChanged(QSTAuszahlungsTypSelectedItemPropertyName);

                // Choosing a different QST payout type marks the record as edited.
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Visibility of the QST payout type input. Setting it only notifies.
        /// </summary>
        public System.Windows.Visibility VisibilityQSTAuzahlungsTyp
        {
            get { return _visibilityQSTAuzahlungsTyp; }
            set
            {
                if (_visibilityQSTAuzahlungsTyp == value)
                    return;

                _visibilityQSTAuzahlungsTyp = value;
                OnPropertyChanged(VisibilityQSTAuzahlungsTypPropertyName);
            }
        }

        /// <summary>
        /// Nullable flag, so bindings can see three states: true, false and not determined (null).
        /// </summary>
        public bool? EingabeIstGesperrt
        {
            get { return _eingabeIstGesperrt; }
            set
            {
                if (_eingabeIstGesperrt == value) return;

                _eingabeIstGesperrt = value;
                OnPropertyChanged(EingabeIstGesperrtPropertyName);
            }
        }

        /// <summary>
        /// Text shown with the wage types. Its setter compares strings by value, so assigning equal
        /// content raises nothing.
        /// </summary>
        public string TextLohnarten
        {
            get { return _textLohnarten; }
            set
            {
                if (_textLohnarten == value) return;

                _textLohnarten = value;
                OnPropertyChanged(TextLohnartenPropertyName);
            }
        }

        /// <summary>
        /// The available wage types. Replacing the collection only notifies.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListLohnart
        {
            get { return _listLohnart; }
            set
            {
                if (_listLohnart == value) return;

                _listLohnart = value;
                OnPropertyChanged(ListLohnartPropertyName);
            }
        }

        public ObservableCollection<AMAMOLOLohnart> ListSelectionLA
        {
            get { return _listSelectionLA; }
            set
            {
                if (_listSelectionLA == value) return;

                _listSelectionLA = value;
                OnPropertyChanged(ListSelectionLAPropertyName);
                // The take-over command depends on the wage types chosen for transfer, so it is
                // re-queried whenever the collection is replaced. Items added to the existing
                // collection do not pass through this setter.
                MitarbeiterLohnartUebernehmenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// Wage types assigned to this employee. Replacing the collection only notifies and does
        /// not count as an edit.
        /// </summary>
        public ObservableCollection<AMAMOLOMitarbeiterLA> ListMitarbeiterLA
        {
            get { return _listMitarbeiterLA; }
            set
            {
                if (_listMitarbeiterLA == value) return;

                _listMitarbeiterLA = value;
                OnPropertyChanged(ListMitarbeiterLAPropertyName);
            }
        }

        public AMAMOLOMitarbeiterLA MitarbeiterLASelectedItem
        {
            get { return _mitarbeiterLASelectedItem; }
            set
            {
                if (_mitarbeiterLASelectedItem == value) return;

                _mitarbeiterLASelectedItem = value;
                OnPropertyChanged(MitarbeiterLASelectedItemPropertyName);

                // With a null selection, or a selected entry without a wage type, the three focus
                // flags keep whatever values they had before.
                if (_mitarbeiterLASelectedItem != null && _mitarbeiterLASelectedItem.Lohnart != null)
                {
                    // In display-only mode every amount field is blocked, whatever the wage type
                    // allows.
                    if (NurAnzeigen == false)
                    {
                        // AOUTools.EingabeGesperrt returns per-field lock flags for the selected
                        // wage type. Each focus flag is the negation of its lock, so
                        // IsAnsatzGesperrt true gives AllowFocusAnsatz false while the other two
                        // fields stay focusable if unlocked.
                        AALStrukLohnartzeile _alLAzByLohnart = AOUTools.EingabeGesperrt(_mitarbeiterLASelectedItem.Lohnart);

                        //sperre Focus wenn die Felder gesperrt sind.
                        AllowFocusMengeBasis = !_alLAzByLohnart.IsBasisMengeGesperrt;
                        AllowFocusAnsatz = !_alLAzByLohnart.IsAnsatzGesperrt;
                        AllowFocusBetrag = !_alLAzByLohnart.IsBetragGesperrt;
                    }
                    else
                    {
                        AllowFocusMengeBasis = false;
                        AllowFocusAnsatz = false;
                        AllowFocusBetrag = false;
                    }
                }

                // Re-queried on every selection change, including a change to null, so the remove
                // command can follow the selection.
                MitarbeiterLohnartEntfernenCommand.NotifyCanExecuteChanged();
            }
        }

        /// <summary>
        /// The three AllowFocus flags are set by the wage type selection and bound by the view.
        /// They never mark the record as changed.
        /// </summary>
        public bool AllowFocusMengeBasis
        {
            get { return _allowFocusMengeBasis; }
            set
            {
                if (_allowFocusMengeBasis == value) return;

                _allowFocusMengeBasis = value;
                OnPropertyChanged(AllowFocusMengeBasisPropertyName);
            }
        }

        public bool AllowFocusAnsatz
        {
            get { return _allowFocusAnsatz; }
            set
            {
                if (_allowFocusAnsatz == value) return;

                _allowFocusAnsatz = value;
                OnPropertyChanged(AllowFocusAnsatzPropertyName);
            }
        }

        public bool AllowFocusBetrag
        {
            get { return _allowFocusBetrag; }
            set
            {
                if (_allowFocusBetrag == value) return;

                _allowFocusBetrag = value;
                OnPropertyChanged(AllowFocusBetragPropertyName);
            }
        }

        /// <summary>
        /// Employees whose wage types can be copied. Replacing the list only notifies.
        /// </summary>
        public ObservableCollection<AALStrukLAvonMitarbeiterKopieren> ListLAvonMitarbeiter
        {
            get { return _listLAvonMitarbeiter; }
            set
            {
                if (_listLAvonMitarbeiter == value) return;

                _listLAvonMitarbeiter = value;
                OnPropertyChanged(ListLAvonMitarbeiterPropertyName);
            }
        }

        /// <summary>
        /// A separate copy-source list alongside ListLAvonMitarbeiter. Its setter likewise only
        /// notifies.
        /// </summary>
        public ObservableCollection<AALStrukLAvonMitarbeiterKopieren> ListLAvonMitarbeiterMitDaten
        {
            get { return _listLAvonMitarbeiterMitDaten; }
            set
            {
                if (_listLAvonMitarbeiterMitDaten == value) return;

                _listLAvonMitarbeiterMitDaten = value;
                OnPropertyChanged(ListLAvonMitarbeiterMitDatenPropertyName);
            }
        }

        /// <summary>
        /// Set by the IsCheckedStundenlohn setter to show or collapse the hourly-wage options.
        /// </summary>
        public System.Windows.Visibility VisibilityOptionenStundenloehner
        {
            get
            {
                return _visibilityOptionenStundenloehner;
            }
            set
            {
                if (_visibilityOptionenStundenloehner == value)
                    return;

                _visibilityOptionenStundenloehner = value;
                OnPropertyChanged(VisibilityOptionenStundenloehnerPropertyName);
            }
        }

        /// <summary>
        /// Recomputed by the StdLohnFerienZuschlagAktiv setter from the three surcharge switches.
        /// </summary>
        public System.Windows.Visibility VisibilityTitelBerechnungsbasis
        {
            get
            {
                return _visibilityTitelBerechnungsbasis;
            }
            set
            {
                if (_visibilityTitelBerechnungsbasis == value)
                    return;

                _visibilityTitelBerechnungsbasis = value;
                OnPropertyChanged(VisibilityTitelBerechnungsbasisPropertyName);
            }
        }

        public bool? StdLohnFerienZuschlagAktiv
        {
            get
            {
                return _stdLohnFerienZuschlagAktiv;
            }
            set
            {
                if (_stdLohnFerienZuschlagAktiv == value)
                    return;

                _stdLohnFerienZuschlagAktiv = value;
                OnPropertyChanged(StdLohnFerienZuschlagAktivPropertyName);

                // Any change, including to or from null, counts as an edit.
                MDataChanged = true;

                // Only true counts as active. Both false and null take the else branch.
                if (_stdLohnFerienZuschlagAktiv == true)
                {
                    VisibilityStdLohnFerienZuschlag = System.Windows.Visibility.Visible;

                    // When the surcharge is switched on, sub-options that are null are set to
                    // false so their checkboxes start unchecked instead of indeterminate.
                    // Sub-options that are already true or false are kept.
                    if (StdLohnFerienInklFeiertagAktiv == null)
                        StdLohnFerienInklFeiertagAktiv = false;

                    if (StdLohnFerienInkl13MonatslohnAktiv == null)
                        StdLohnFerienInkl13MonatslohnAktiv = false;
                }
                else
                {
                    // Switching off clears StdLohnFeiertagInklFerienAktiv and
                    // StdLohn13MonatslohnInklFerienAktiv. Hidden, unlike Collapsed, keeps the
                    // space of the surcharge input in the layout so the form does not shift.
                    StdLohnFeiertagInklFerienAktiv = false;
                    StdLohn13MonatslohnInklFerienAktiv = false;
                    VisibilityStdLohnFerienZuschlag = System.Windows.Visibility.Hidden;
                }

                // The heading is shown when at least one of the three surcharge switches is true.
                // For example, holiday pay (Ferien) false, public-holiday pay (Feiertag) null and
                // 13th month's pay true gives Visible, while all three false or null gives
                // Collapsed.
                if (StdLohnFerienZuschlagAktiv == true || StdLohnFeiertagZuschlagAktiv == true || StdLohn13MonatslohnZuschlagAktiv == true)
                    VisibilityTitelBerechnungsbasis = System.Windows.Visibility.Visible;
                else
                    VisibilityTitelBerechnungsbasis = System.Windows.Visibility.Collapsed;

                // The amount itself did not change, but it is announced again so bindings that
                // depend on whether the surcharge is active re-read it.
                OnPropertyChanged(StdLohnFerienZuschlagPropertyName);
            }
        }

        /// <summary>
        /// Set by the StdLohnFerienZuschlagAktiv setter. Visible while the surcharge is active and
        /// Hidden otherwise.
        /// </summary>
        public System.Windows.Visibility VisibilityStdLohnFerienZuschlag
        {
            get
            {
                return _visibilityStdLohnFerienZuschlag;
            }
            set
            {
                if (_visibilityStdLohnFerienZuschlag == value)
                    return;

                _visibilityStdLohnFerienZuschlag = value;
                OnPropertyChanged(VisibilityStdLohnFerienZuschlagPropertyName);
            }
        }

        public bool? StdLohnFerienInklFeiertagAktiv
        {
            get
            {
                return _stdLohnFerienInklFeiertagAktiv;
            }
            set
            {
                if (_stdLohnFerienInklFeiertagAktiv == value)
                    return;

                _stdLohnFerienInklFeiertagAktiv = value;
                // The three related inclusion properties are announced together with this one so
                // their bindings re-read them after this option changes.
                OnPropertyChanged(StdLohnFerienInklFeiertagAktivPropertyName);
                OnPropertyChanged(StdLohnFeiertagInklFerienAktivPropertyName);
                OnPropertyChanged(StdLohnFeiertagInkl13MonatslohnAktivPropertyName);
                OnPropertyChanged(StdLohn13MonatslohnInklFerienAktivPropertyName);

                // Changing the inclusion option marks the record as edited.
                MDataChanged = true;
            }
        }

        public bool? StdLohnFerienInkl13MonatslohnAktiv
        {
            get
            {
                return _stdLohnFerienInkl13MonatslohnAktiv;
            }
            set
            {
                if (_stdLohnFerienInkl13MonatslohnAktiv == value)
                    return;

                _stdLohnFerienInkl13MonatslohnAktiv = value;
                // The set of re-announced properties differs from the other inclusion setter: it
                // adds StdLohn13MonatslohnInklFeiertagAktiv and leaves out
                // StdLohnFeiertagInkl13MonatslohnAktiv.
                OnPropertyChanged(StdLohnFerienInkl13MonatslohnAktivPropertyName);
                OnPropertyChanged(StdLohn13MonatslohnInklFerienAktivPropertyName);
                OnPropertyChanged(StdLohnFeiertagInklFerienAktivPropertyName);
                OnPropertyChanged(StdLohn13MonatslohnInklFeiertagAktivPropertyName);

                // Changing this inclusion option marks the record as edited.
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Holiday pay surcharge for hourly-paid staff. Null means no value has been entered.
        /// </summary>
        public double? StdLohnFerienZuschlag
        {
            get
            {
                return _stdLohnFerienZuschlag;
            }
            set
            {
                // Nullable comparison: null equals null, so clearing an already empty value raises
                // nothing and does not set the dirty flag.
                if (_stdLohnFerienZuschlag == value)
                    return;

                _stdLohnFerienZuschlag = value;
                OnPropertyChanged(StdLohnFerienZuschlagPropertyName);

                MDataChanged = true;
            }
        }
        #endregion
    }
}
