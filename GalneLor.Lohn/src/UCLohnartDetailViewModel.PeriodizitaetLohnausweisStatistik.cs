/*
 * Holds the bindable settings of UCLohnartDetailViewModel for Periodizitaet, Lohnausweis, Ziffer
 * 15, Statistik, Auszahlungsrelevant and BerechnungsIndividuell. Every setter returns early when
 * the new value equals the stored one; otherwise it stores the value and raises PropertyChanged.
 * Setters for edited values also set MDataChanged, while lookup lists and most selections do not.
 * Several selection setters branch on the chosen item's ID to switch visibility flags and to clear
 * or default dependent values. Those assignments run through the dependent setters in turn, so one
 * selection can cascade two or three levels deep.
 */
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCLohnartDetailViewModel : ObservableRecipient, IAOCleanup, System.ComponentModel.IDataErrorInfo
    {
        #region public properties
        #region BruttoNettoLohnkomponenteLANr
        /// <summary>
        /// The equality guard means MDataChanged is set only on a real change, and int? compares by
        /// value, so null to null or 5 to 5 does nothing. The setter of
        /// SelectedBruttoNettoLohnkomponenteLohnart does not touch this number.
        /// </summary>
        public int? BruttoNettoLohnkomponenteLANr
        {
            get { return _bruttoNettoLohnkomponenteLANr; }
            set
            {
                if (_bruttoNettoLohnkomponenteLANr == value)
                    return;
                _bruttoNettoLohnkomponenteLANr = value;
                OnPropertyChanged(BruttoNettoLohnkomponenteLANrPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region ListBruttoNettoLohnkomponenteLohnart
        /// <summary>
        /// Lookup list for the selection below, so replacing it is not an edit and leaves
        /// MDataChanged alone. The guard compares references, so adding or removing items in the
        /// same collection raises nothing here; the ObservableCollection's own collection-changed
        /// events cover that.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListBruttoNettoLohnkomponenteLohnart
        {
            get { return _listBruttoNettoLohnkomponenteLohnart; }
            set
            {
                if (_listBruttoNettoLohnkomponenteLohnart == value)
                    return;
                _listBruttoNettoLohnkomponenteLohnart = value;
                OnPropertyChanged(ListBruttoNettoLohnkomponenteLohnartPropertyName);
            }
        }
        #endregion
        #region SelectedBruttoNettoLohnkomponenteLohnart
        /// <summary>
        /// Raises only its own notification and, unlike BruttoNettoLohnkomponenteLANr, does not
        /// mark the data as changed.
        /// </summary>
        public AMAMOLOLohnart SelectedBruttoNettoLohnkomponenteLohnart
        {
            get { return _selectedBruttoNettoLohnkomponenteLohnart; }
            set
            {
                if (_selectedBruttoNettoLohnkomponenteLohnart == value)
                    return;
                _selectedBruttoNettoLohnkomponenteLohnart = value;
                OnPropertyChanged(SelectedBruttoNettoLohnkomponenteLohnartPropertyName);
            }
        }
        #endregion
        #region ListPeriodizitaet
        /// <summary>
        /// List&lt;T&gt; does not overload ==, so the guard is a reference check. Filling or
        /// clearing the existing list and assigning the same instance again raises no notification;
        /// bound views see new content only when a new list instance is assigned.
        /// </summary>
        public List<AOLOLohnartPeriodizitaet> ListPeriodizitaet
        {
            get { return _listPeriodizitaet; }
            set
            {
                if (_listPeriodizitaet == value)
                    return;
                _listPeriodizitaet = value;
                OnPropertyChanged(ListPeriodizitaetPropertyName);
            }
        }
        #endregion
        #region PeriodizitaetSelectedItem
        /// <summary>
        /// Besides storing the choice, this setter drives the twelve month flags. The guard runs
        /// first, so reselecting an equal item does not reset the months.
        /// </summary>
        public AOLOLohnartPeriodizitaet PeriodizitaetSelectedItem
        {
            get { return _periodizitaetSelectedItem; }
            set
            {
                if (_periodizitaetSelectedItem == value)
                    return;
                _periodizitaetSelectedItem = value;
                OnPropertyChanged(PeriodizitaetSelectedItemPropertyName);
                MDataChanged = true;

                //- steuert das Visible-Flag Monat
                if (_periodizitaetSelectedItem is not null)
                {
                    // ID 2 is the only value that shows the month checkboxes, and it leaves the
                    // months as they are. So going ID 2, then another ID, then back to ID 2 shows
                    // all months false rather than their earlier ticks.
                    if (_periodizitaetSelectedItem.ID == 2)
                        VisibilityPeriodizitaetMonat = true;
                    else
                    {
                        // Any other ID hides the months and forces them to false, not null. Each
                        // assignment goes through its setter, so only months that actually change
                        // raise a notification and set MDataChanged. Example: from ID 2 with Jan
                        // and Mar ticked to ID 1 changes exactly those two, while from a fresh
                        // state with all months null it changes all twelve.
                        VisibilityPeriodizitaetMonat = false;
                        //- wird nur für die property Monat gebraucht
                        PeriodizitaetJan = false;
                        PeriodizitaetFeb = false;
                        PeriodizitaetMar = false;
                        PeriodizitaetApr = false;
                        PeriodizitaetMai = false;
                        PeriodizitaetJun = false;
                        PeriodizitaetJul = false;
                        PeriodizitaetAug = false;
                        PeriodizitaetSep = false;
                        PeriodizitaetOkt = false;
                        PeriodizitaetNov = false;
                        PeriodizitaetDez = false;
                    }
                }
                else
                {
                    // With no periodicity the months become null, the third bool? state, which
                    // keeps "nothing selected" apart from "a periodicity without months" (false).
                    // A later non-2 ID turns these nulls into false and so marks the data changed
                    // again.
                    VisibilityPeriodizitaetMonat = false;
                    //- wird nur für die property Monat gebraucht
                    PeriodizitaetJan = null;
                    PeriodizitaetFeb = null;
                    PeriodizitaetMar = null;
                    PeriodizitaetApr = null;
                    PeriodizitaetMai = null;
                    PeriodizitaetJun = null;
                    PeriodizitaetJul = null;
                    PeriodizitaetAug = null;
                    PeriodizitaetSep = null;
                    PeriodizitaetOkt = null;
                    PeriodizitaetNov = null;
                    PeriodizitaetDez = null;
                }
            }
        }
        #endregion
        #region PeriodizitaetJan
        /// <summary>
        /// Month flags Jan to Dez share one shape. Because bool? has three values and the guard
        /// treats null and false as different, null to false counts as a real change that notifies
        /// and sets MDataChanged.
        /// </summary>
        public bool? PeriodizitaetJan
        {
            get { return _periodizitaetJan; }
            set
            {
                if (_periodizitaetJan == value)
                    return;
                _periodizitaetJan = value;
                OnPropertyChanged(PeriodizitaetJanPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetFeb
        public bool? PeriodizitaetFeb
        {
            get { return _periodizitaetFeb; }
            set
            {
                if (_periodizitaetFeb == value)
                    return;
                _periodizitaetFeb = value;
                OnPropertyChanged(PeriodizitaetFebPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetMar
        public bool? PeriodizitaetMar
        {
            get { return _periodizitaetMar; }
            set
            {
                if (_periodizitaetMar == value)
                    return;
                _periodizitaetMar = value;
                OnPropertyChanged(PeriodizitaetMarPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetApr
        public bool? PeriodizitaetApr
        {
            get { return _periodizitaetApr; }
            set
            {
                if (_periodizitaetApr == value)
                    return;
                _periodizitaetApr = value;
                OnPropertyChanged(PeriodizitaetAprPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetMai
        public bool? PeriodizitaetMai
        {
            get { return _periodizitaetMai; }
            set
            {
                if (_periodizitaetMai == value)
                    return;
                _periodizitaetMai = value;
                OnPropertyChanged(PeriodizitaetMaiPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetJun
        public bool? PeriodizitaetJun
        {
            get { return _periodizitaetJun; }
            set
            {
                if (_periodizitaetJun == value)
                    return;
                _periodizitaetJun = value;
                OnPropertyChanged(PeriodizitaetJunPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetJul
        public bool? PeriodizitaetJul
        {
            get { return _periodizitaetJul; }
            set
            {
                if (_periodizitaetJul == value)
                    return;
                _periodizitaetJul = value;
                OnPropertyChanged(PeriodizitaetJulPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetAug
        public bool? PeriodizitaetAug
        {
            get { return _periodizitaetAug; }
            set
            {
                if (_periodizitaetAug == value)
                    return;
                _periodizitaetAug = value;
                OnPropertyChanged(PeriodizitaetAugPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetSep
        public bool? PeriodizitaetSep
        {
            get { return _periodizitaetSep; }
            set
            {
                if (_periodizitaetSep == value)
                    return;
                _periodizitaetSep = value;
                OnPropertyChanged(PeriodizitaetSepPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetOkt
        public bool? PeriodizitaetOkt
        {
            get { return _periodizitaetOkt; }
            set
            {
                if (_periodizitaetOkt == value)
                    return;
                _periodizitaetOkt = value;
                OnPropertyChanged(PeriodizitaetOktPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetNov
        public bool? PeriodizitaetNov
        {
            get { return _periodizitaetNov; }
            set
            {
                if (_periodizitaetNov == value)
                    return;
                _periodizitaetNov = value;
                OnPropertyChanged(PeriodizitaetNovPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region PeriodizitaetDez
        /// <summary>
        /// Last of the twelve month flags. PeriodizitaetSelectedItem resets all twelve in two
        /// blocks (to false and to null), so a flag added here must be added to both.
        /// </summary>
        public bool? PeriodizitaetDez
        {
            get { return _periodizitaetDez; }
            set
            {
                if (_periodizitaetDez == value)
                    return;
                _periodizitaetDez = value;
                OnPropertyChanged(PeriodizitaetDezPropertyName);
                MDataChanged = true;
            }
        }
        #endregion
        #region LohnAusweis
        /// <summary>
        /// String == compares contents, so null and an empty string are different values. Setting
        /// "" over null still notifies and sets MDataChanged.
        /// </summary>
        public string LohnAusweis
        {
            get { return _lohnAusweis; }
            set
            {
                if (_lohnAusweis == value)
                    return;
                _lohnAusweis = value;
                OnPropertyChanged(LohnAusweisPropertyName);
                MDataChanged = true;
            }
        }
        #endregion

        #region ListLohnausweisZiffer
        /// <summary>
        /// Options for LohnausweisZifferSelectedItem; like the other lookup lists, assigning it
        /// never marks the data as changed.
        /// </summary>
        public List<AOLOLohnausweisZiffer> ListLohnausweisZiffer
        {
            get { return _listLohnausweisZiffer; }
            set
            {
                if (_listLohnausweisZiffer == value)
                    return;
                _listLohnausweisZiffer = value;
                OnPropertyChanged(ListLohnausweisZifferPropertyName);
            }
        }
        #endregion

        #region LohnausweisZifferSelectedItem
        /// <summary>
        /// The selection itself does not set MDataChanged. A null selection sets LohnAusweis to
        /// null, and that setter marks the data as changed only if the text was not already null. A
        /// non-null selection leaves LohnAusweis untouched in this setter.
        /// </summary>
        public AOLOLohnausweisZiffer LohnausweisZifferSelectedItem
        {
            get { return _lohnausweisZifferSelectedItem; }
            set
            {
                if (_lohnausweisZifferSelectedItem == value)
                    return;
                _lohnausweisZifferSelectedItem = value;
                OnPropertyChanged(LohnausweisZifferSelectedItemPropertyName);
                if (_lohnausweisZifferSelectedItem is null)
                    LohnAusweis = null;
            }
        }
        #endregion

        #region LohnausweisZiffer15Aktiv
        /// <summary>
        /// Turning the flag on shows the Ziffer 15 block. It also preselects output type ID 1 when
        /// nothing is chosen yet and the list exists; Find returns null if no entry has ID 1, so
        /// the selection then stays empty. Turning it off only collapses the block and keeps the
        /// chosen output type and the texts.
        /// </summary>
        public bool? LohnAusweisZiffer15Aktiv
        {
            get { return _lohnAusweisZiffer15Aktiv; }
            set
            {
                if (_lohnAusweisZiffer15Aktiv == value)
                    return;
                _lohnAusweisZiffer15Aktiv = value;
                OnPropertyChanged(LohnAusweisZiffer15AktivPropertyName);
                // null counts as off through ?? false, so both false and null collapse the block.
                if (LohnAusweisZiffer15Aktiv ?? false)
                {
                    VisibilityLohnausweisZiffer15 = Visibility.Visible;
                    if(LohnausweisZiffer15AusgabeArtSelectedItem is null && !(ListLohnausweisZiffer15AusgabeArt is null))
                        LohnausweisZiffer15AusgabeArtSelectedItem = ListLohnausweisZiffer15AusgabeArt.Find(f => f.ID == 1);
                }
                else
                    VisibilityLohnausweisZiffer15 = Visibility.Collapsed;

                // The four text properties are re-announced even though their values did not
                // change. Bindings then re-read them and, where they validate through this class's
                // IDataErrorInfo, re-query their error state under the new flag.
                MDataChanged = true;
                OnPropertyChanged(LohnAusweisZiffer15BezDEPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezFRPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezITPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezENPropertyName);
            }
        }
        #endregion

        #region ListLohnausweisZiffer15AusgabeArt
        /// <summary>
        /// The ID 1 default is taken from this list only inside the LohnAusweisZiffer15Aktiv setter
        /// when the flag changes. Assigning the list while the flag is already on does not
        /// preselect anything.
        /// </summary>
        public List<AOLOLohnartZiffer15AusgabeArt> ListLohnausweisZiffer15AusgabeArt
        {
            get { return _listLohnausweisZiffer15AusgabeArt; }
            set
            {
                if (_listLohnausweisZiffer15AusgabeArt == value)
                    return;
                _listLohnausweisZiffer15AusgabeArt = value;
                OnPropertyChanged(ListLohnausweisZiffer15AusgabeArtPropertyName);
            }
        }
        #endregion

        #region LohnausweisZiffer15AusgabeArtSelectedItem
        /// <summary>
        /// Unlike most selections here, changing this one sets MDataChanged, including the
        /// automatic default chosen by LohnAusweisZiffer15Aktiv.
        /// </summary>
        public AOLOLohnartZiffer15AusgabeArt LohnausweisZiffer15AusgabeArtSelectedItem
        {
            get { return _lohnausweisZiffer15AusgabeArtSelectedItem; }
            set
            {
                if (_lohnausweisZiffer15AusgabeArtSelectedItem == value)
                    return;
                _lohnausweisZiffer15AusgabeArtSelectedItem = value;
                OnPropertyChanged(LohnausweisZiffer15AusgabeArtSelectedItemPropertyName);

                MDataChanged = true;
            }
        }
        #endregion

        #region LohnausweisZiffer15BezDE
        /// <summary>
        /// After any one language text changes, its setter notifies the other three, so bindings or
        /// IDataErrorInfo checks on them are refreshed too. Example: editing DE raises DE, sets
        /// MDataChanged, then raises FR, IT and EN in that order.
        /// </summary>
        public string LohnAusweisZiffer15BezDE
        {
            get { return _lohnAusweisZiffer15BezDE; }
            set
            {
                if (_lohnAusweisZiffer15BezDE == value)
                    return;
                _lohnAusweisZiffer15BezDE = value;
                OnPropertyChanged(LohnAusweisZiffer15BezDEPropertyName);
                MDataChanged = true;
                OnPropertyChanged(LohnAusweisZiffer15BezFRPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezITPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezENPropertyName);
            }
        }
        #endregion

        #region LohnausweisZiffer15BezFR
        /// <summary>
        /// Same pattern as DE. A new language field would need its name added to the notify lists
        /// of all four text setters and of LohnAusweisZiffer15Aktiv.
        /// </summary>
        public string LohnAusweisZiffer15BezFR
        {
            get { return _lohnAusweisZiffer15BezFR; }
            set
            {
                if (_lohnAusweisZiffer15BezFR == value)
                    return;
                _lohnAusweisZiffer15BezFR = value;
                OnPropertyChanged(LohnAusweisZiffer15BezFRPropertyName);
                MDataChanged = true;
                OnPropertyChanged(LohnAusweisZiffer15BezDEPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezITPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezENPropertyName);
            }
        }
        #endregion

        #region LohnausweisZiffer15BezIT
        public string LohnAusweisZiffer15BezIT
        {
            get { return _lohnAusweisZiffer15BezIT; }
            set
            {
                if (_lohnAusweisZiffer15BezIT == value)
                    return;
                _lohnAusweisZiffer15BezIT = value;
                OnPropertyChanged(LohnAusweisZiffer15BezITPropertyName);
                MDataChanged = true;
                OnPropertyChanged(LohnAusweisZiffer15BezDEPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezFRPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezENPropertyName);
            }
        }
        #endregion

        #region LohnausweisZiffer15BezEN
        /// <summary>
        /// EN completes the set and re-announces DE, FR and IT, mirroring the other three setters.
        /// </summary>
        public string LohnAusweisZiffer15BezEN
        {
            get { return _lohnAusweisZiffer15BezEN; }
            set
            {
                if (_lohnAusweisZiffer15BezEN == value)
                    return;
                _lohnAusweisZiffer15BezEN = value;
                OnPropertyChanged(LohnAusweisZiffer15BezENPropertyName);
                MDataChanged = true;
                OnPropertyChanged(LohnAusweisZiffer15BezDEPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezFRPropertyName);
                OnPropertyChanged(LohnAusweisZiffer15BezITPropertyName);
            }
        }
        #endregion

        #region StatistikJahr
        /// <summary>
        /// StatistikJahrSelectedItem sets this text to null when the selection is cleared, but does
        /// not write it when a non-null item is chosen.
        /// </summary>
        public string StatistikJahr
        {
            get { return _statistikJahr; }
            set
            {
                if (_statistikJahr == value)
                    return;
                _statistikJahr = value;
                OnPropertyChanged(StatistikJahrPropertyName);
                MDataChanged = true;
            }
        }
        #endregion

        #region ListStatistikJahr
        /// <summary>
        /// Options for StatistikJahrSelectedItem; the guard is a reference check, and assigning the
        /// list is not an edit.
        /// </summary>
        public List<AOLOStatistikJahr> ListStatistikJahr
        {
            get { return _listStatistikJahr; }
            set
            {
                if (_listStatistikJahr == value)
                    return;
                _listStatistikJahr = value;
                OnPropertyChanged(ListStatistikJahrPropertyName);
            }
        }
        #endregion

        #region StatistikJahrSelectedItem
        /// <summary>
        /// No MDataChanged here. The data counts as changed only through StatistikJahr, for example
        /// when a null selection clears a non-null year text.
        /// </summary>
        public AOLOStatistikJahr StatistikJahrSelectedItem
        {
            get { return _statistikJahrSelectedItem; }
            set
            {
                if (_statistikJahrSelectedItem == value)
                    return;
                _statistikJahrSelectedItem = value;
                OnPropertyChanged(StatistikJahrSelectedItemPropertyName);
                if (_statistikJahrSelectedItem is null)
                    StatistikJahr = null;
            }
        }
        #endregion

        #region StatistikOktober
        public string StatistikOktober
        {
            get { return _statistikOktober; }
            set
            {
                if (_statistikOktober == value)
                    return;
                _statistikOktober = value;
                OnPropertyChanged(StatistikOktoberPropertyName);
                MDataChanged = true;
            }
        }
        #endregion

        #region ListStatistikOktober
        public List<AOLOStatistikOktober> ListStatistikOktober
        {
            get { return _listStatistikOktober; }
            set
            {
                if (_listStatistikOktober == value)
                    return;
                _listStatistikOktober = value;
                OnPropertyChanged(ListStatistikOktoberPropertyName);
            }
        }
        #endregion

        #region StatistikOktoberSelectedItem
        /// <summary>
        /// Same clearing rule as StatistikJahrSelectedItem: a null selection nulls
        /// StatistikOktober, and any other selection leaves it untouched here.
        /// </summary>
        public AOLOStatistikOktober StatistikOktoberSelectedItem
        {
            get { return _statistikOktoberSelectedItem; }
            set
            {
                if (_statistikOktoberSelectedItem == value)
                    return;
                _statistikOktoberSelectedItem = value;
                OnPropertyChanged(StatistikOktoberSelectedItemPropertyName);
                if (_statistikOktoberSelectedItem is null)
                    StatistikOktober = null;
            }
        }
        #endregion

        #region StatistikArbeitszeit
        public string StatistikArbeitszeit
        {
            get { return _statistikArbeitszeit; }
            set
            {
                if (_statistikArbeitszeit == value)
                    return;
                _statistikArbeitszeit = value;
                OnPropertyChanged(StatistikArbeitszeitPropertyName);
                MDataChanged = true;
            }
        }
        #endregion

        #region ListStatistikArbeitszeit
        public List<AOLOStatistikArbeitszeit> ListStatistikArbeitszeit
        {
            get { return _listStatistikArbeitszeit; }
            set
            {
                if (_listStatistikArbeitszeit == value)
                    return;
                _listStatistikArbeitszeit = value;
                OnPropertyChanged(ListStatistikArbeitszeitPropertyName);
            }
        }
        #endregion

        #region StatistikArbeitszeitSelectedItem
        /// <summary>
        /// Same clearing rule again: only a null selection writes StatistikArbeitszeit, setting it
        /// to null.
        /// </summary>
        public AOLOStatistikArbeitszeit StatistikArbeitszeitSelectedItem
        {
            get { return _statistikArbeitszeitSelectedItem; }
            set
            {
                if (_statistikArbeitszeitSelectedItem == value)
                    return;
                _statistikArbeitszeitSelectedItem = value;
                OnPropertyChanged(StatistikArbeitszeitSelectedItemPropertyName);
                if (_statistikArbeitszeitSelectedItem is null)
                    StatistikArbeitszeit = null;
            }
        }
        #endregion

        #region ListAuszahlungsrelevant
        /// <summary>
        /// Options for AuszahlungsrelevantSelectedItem; assigning the list is not an edit.
        /// </summary>
        public List<AOLOLohnartAuszahlungsrelevant> ListAuszahlungsrelevant
        {
            get { return _listAuszahlungsrelevant; }
            set
            {
                if (_listAuszahlungsrelevant == value)
                    return;
                _listAuszahlungsrelevant = value;
                OnPropertyChanged(ListAuszahlungsrelevantPropertyName);
            }
        }
        #endregion

        #region AuszahlungsrelevantSelectedItem
        /// <summary>
        /// Only ID 2 keeps AuszahlungsrelevantLANr visible and in use. Any other ID, or no
        /// selection, hides it and clears the number.
        /// </summary>
        public AOLOLohnartAuszahlungsrelevant AuszahlungsrelevantSelectedItem
        {
            get { return _auszahlungsrelevantSelectedItem; }
            set
            {
                if (_auszahlungsrelevantSelectedItem == value)
                    return;
                _auszahlungsrelevantSelectedItem = value;
                OnPropertyChanged(AuszahlungsrelevantSelectedItemPropertyName);
                MDataChanged = true;

                //- steuert das Visible-Flag AuszahlungsrelevantLANr
                OnPropertyChanged(AuszahlungsrelevantLANrPropertyName);

                // AuszahlungsrelevantLANr was re-announced just above, even when its value does
                // not change, so bindings re-read it under the new selection. The branches below
                // may raise it a second time when they clear it.
                if (_auszahlungsrelevantSelectedItem is not null)
                {
                    if (_auszahlungsrelevantSelectedItem.ID == 2)
                        VisibilityAuszahlungsrelevantLA = true;
                    else
                    {
                        // Clearing goes through the setter, so a non-null number notifies again
                        // and sets MDataChanged. A number that is already null causes nothing
                        // further.
                        VisibilityAuszahlungsrelevantLA = false;
                        AuszahlungsrelevantLANr = null;
                    }
                }
                else
                {
                    VisibilityAuszahlungsrelevantLA = false;
                    AuszahlungsrelevantLANr = null;
                }
            }
        }
        #endregion

        #region AuszahlungsrelevantLANr
        /// <summary>
        /// This number is kept only while AuszahlungsrelevantSelectedItem has ID 2; every other
        /// selection state sets it to null.
        /// </summary>
        public int? AuszahlungsrelevantLANr
        {
            get { return _auszahlungsrelevantLANr; }
            set
            {
                if (_auszahlungsrelevantLANr == value)
                    return;
                _auszahlungsrelevantLANr = value;
                OnPropertyChanged(AuszahlungsrelevantLANrPropertyName);
                MDataChanged = true;
            }
        }
        #endregion

        #region ListAuszahlungsrelevantLohnart
        /// <summary>
        /// Lookup list of AMAMOLOLohnart entries for the number above; like
        /// ListBruttoNettoLohnkomponenteLohnart, replacing it is not an edit.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListAuszahlungsrelevantLohnart
        {
            get { return _listAuszahlungsrelevantLohnart; }
            set
            {
                if (_listAuszahlungsrelevantLohnart == value)
                    return;
                _listAuszahlungsrelevantLohnart = value;
                OnPropertyChanged(ListAuszahlungsrelevantLohnartPropertyName);
            }
        }
        #endregion

        #region SelectedAuszahlungsrelevantLohnart
        /// <summary>
        /// Neither marks the data as changed nor writes AuszahlungsrelevantLANr in this setter.
        /// </summary>
        public AMAMOLOLohnart SelectedAuszahlungsrelevantLohnart
        {
            get { return _selectedAuszahlungsrelevantLohnart; }
            set
            {
                if (_selectedAuszahlungsrelevantLohnart == value)
                    return;
                _selectedAuszahlungsrelevantLohnart = value;
                OnPropertyChanged(SelectedAuszahlungsrelevantLohnartPropertyName);
            }
        }
        #endregion

        #region ListBerechnungsIndividuellSubTyp
        /// <summary>
        /// Options for BerechnungsIndividuellSubTypSelectedItem; assigning the list is not an edit.
        /// </summary>
        public List<AOLOLohnartBerechnungsIndividuellSubTyp> ListBerechnungsIndividuellSubTyp
        {
            get { return _listBerechnungsIndividuellSubTyp; }
            set
            {
                if (_listBerechnungsIndividuellSubTyp == value)
                    return;
                _listBerechnungsIndividuellSubTyp = value;
                OnPropertyChanged(ListBerechnungsIndividuellSubTypPropertyName);
            }
        }
        #endregion

        #region BerechnungsIndividuellSubTypSelectedItem
        /// <summary>
        /// The sub-type decides which of the two input blocks is visible and clears the values of
        /// the hidden block. An ID other than 1, 2 or 3 only stores, notifies and marks changed;
        /// the visibilities and values stay as they were.
        /// </summary>
        public AOLOLohnartBerechnungsIndividuellSubTyp BerechnungsIndividuellSubTypSelectedItem
        {
            get { return _berechnungsIndividuellSubTypSelectedItem; }
            set
            {
                if (_berechnungsIndividuellSubTypSelectedItem == value)
                    return;
                _berechnungsIndividuellSubTypSelectedItem = value;
                OnPropertyChanged(BerechnungsIndividuellSubTypSelectedItemPropertyName);
                MDataChanged = true;

                //- steuert das Visible-Flag BerechnungsIndividuellSubTypMengeAnsatz, BerechnungsIndividuellSubTypInProzent
                if (_berechnungsIndividuellSubTypSelectedItem is not null)
                {
                    // ID 1 hides both blocks and clears Mengeneinheit, BerechnungsProzentWert and
                    // the Ansatz type. If an Ansatz type was selected, clearing it runs that
                    // setter's null branch, which also clears the MengeBasis selection and
                    // BerechnungsProzentReferenz. Example: going from ID 3 with Ansatz type 2 to
                    // ID 1 leaves every percentage field null and hidden.
                    if (_berechnungsIndividuellSubTypSelectedItem.ID == 1)
                    {
                        VisibilityBerechnungsIndividuellSubTypMengeAnsatz = Visibility.Collapsed;
                        VisibilityBerechnungsIndividuellSubTypInProzent = Visibility.Collapsed;
                        // Mengeneinheit is reset to an empty string rather than null in every
                        // branch that clears it.
                        Mengeneinheit = string.Empty;
                        BerechnungsProzentWert = null;
                        BerechIndivAnsatzTypSelectedItem = null;
                    }
                    else if (_berechnungsIndividuellSubTypSelectedItem.ID == 2)
                    {
                        // ID 2 shows the Menge/Ansatz block and clears the percentage values but
                        // keeps Mengeneinheit, so a unit entered here survives while this sub-type
                        // stays selected.
                        VisibilityBerechnungsIndividuellSubTypMengeAnsatz = Visibility.Visible;
                        VisibilityBerechnungsIndividuellSubTypInProzent = Visibility.Collapsed;
                        BerechnungsProzentWert = null;
                        BerechIndivAnsatzTypSelectedItem = null;
                    }
                    else if (_berechnungsIndividuellSubTypSelectedItem.ID == 3)
                    {
                        // ID 3 shows the percentage block and keeps BerechnungsProzentWert. It
                        // preselects Ansatz type ID 1 only when the list has entries and nothing
                        // is selected yet. That assignment runs the Ansatz setter's ID 1 branch,
                        // which may in turn preselect MengeBasis type ID 1, so one choice here can
                        // fill two dependent selections.
                        VisibilityBerechnungsIndividuellSubTypMengeAnsatz = Visibility.Collapsed;
                        VisibilityBerechnungsIndividuellSubTypInProzent = Visibility.Visible;
                        Mengeneinheit = string.Empty;
                        if (ListBerechIndivAnsatzTyp is not null && ListBerechIndivAnsatzTyp.Count > 0 && BerechIndivAnsatzTypSelectedItem is null)
                            BerechIndivAnsatzTypSelectedItem = ListBerechIndivAnsatzTyp.Find(f => f.ID == 1);
                    }
                }
                else
                {
                    // No sub-type is treated like ID 1: both blocks are hidden and all dependent
                    // values are cleared.
                    VisibilityBerechnungsIndividuellSubTypMengeAnsatz = Visibility.Collapsed;
                    VisibilityBerechnungsIndividuellSubTypInProzent = Visibility.Collapsed;
                    Mengeneinheit = string.Empty;
                    BerechnungsProzentWert = null;
                    BerechIndivAnsatzTypSelectedItem = null;
                }
            }
        }
        #endregion

        #region ListBerechIndivAnsatzTyp
        /// <summary>
        /// The ID 1 default is taken from this list only when the sub-type changes to ID 3. A list
        /// assigned afterwards does not trigger it.
        /// </summary>
        public List<AOLOLohnartBerechIndivAnsatzTyp> ListBerechIndivAnsatzTyp
        {
            get { return _listBerechIndivAnsatzTyp; }
            set
            {
                if (_listBerechIndivAnsatzTyp == value)
                    return;
                _listBerechIndivAnsatzTyp = value;
                OnPropertyChanged(ListBerechIndivAnsatzTypPropertyName);
            }
        }
        #endregion

        #region BerechIndivAnsatzTypSelectedItem
        /// <summary>
        /// Controls three dependent inputs: the percentage value field, the MengeBasis type choice
        /// and BerechnungsProzentReferenz. IDs 1 and 2 use MengeBasis and clear the reference; ID 3
        /// uses the reference and clears the other two; null clears all three.
        /// </summary>
        public AOLOLohnartBerechIndivAnsatzTyp BerechIndivAnsatzTypSelectedItem
        {
            get { return _berechIndivAnsatzTypSelectedItem; }
            set
            {
                if (_berechIndivAnsatzTypSelectedItem == value)
                    return;
                _berechIndivAnsatzTypSelectedItem = value;
                OnPropertyChanged(BerechIndivAnsatzTypSelectedItemPropertyName);
                MDataChanged = true;

                //- steuert das Visible-Flag BerechnungsIndividuellFixerAnsatzWert, BerechnungsIndividuellVariablerAnsatzWert
                if (_berechIndivAnsatzTypSelectedItem is not null)
                {
                    // ID 1 hides the value field and clears BerechnungsProzentWert. It shows
                    // MengeBasis and preselects its ID 1 entry when the list is non-empty and
                    // nothing is selected; Find returns null when no entry has ID 1.
                    if (_berechIndivAnsatzTypSelectedItem.ID == 1)
                    {
                        // Fixer Prozentwert
                        VisibilityBerechnungsIndividuellFixerProzentWert = Visibility.Collapsed;
                        BerechnungsProzentWert = null;
                        VisibilityBerechIndivMengeBasisTypInProzent = Visibility.Visible;
                        if (ListBerechIndivMengeBasisTyp is not null && ListBerechIndivMengeBasisTyp.Count > 0 && BerechIndivMengeBasisTypSelectedItem is null)
                            BerechIndivMengeBasisTypSelectedItem = ListBerechIndivMengeBasisTyp.Find(f => f.ID == 1);
                        VisibilityBerechIndivVordefinierteProgrammVariable = Visibility.Collapsed;
                        BerechnungsProzentReferenz = null;
                    }
                    else if (_berechIndivAnsatzTypSelectedItem.ID == 2)
                    {
                        // Prozentwert aus Kartei
                        VisibilityBerechnungsIndividuellFixerProzentWert = Visibility.Visible;
                        // ID 2 is the only branch that shows the value field, and it keeps any
                        // BerechnungsProzentWert already entered. MengeBasis is shown and
                        // defaulted the same way as for ID 1.
                        VisibilityBerechIndivMengeBasisTypInProzent = Visibility.Visible;
                        if (ListBerechIndivMengeBasisTyp is not null && ListBerechIndivMengeBasisTyp.Count > 0 && BerechIndivMengeBasisTypSelectedItem is null)
                            BerechIndivMengeBasisTypSelectedItem = ListBerechIndivMengeBasisTyp.Find(f => f.ID == 1);
                        VisibilityBerechIndivVordefinierteProgrammVariable = Visibility.Collapsed;
                        BerechnungsProzentReferenz = null;
                    }
                    else if (_berechIndivAnsatzTypSelectedItem.ID == 3)
                    {
                        // Zusatzauswahl im Programm
                        VisibilityBerechnungsIndividuellFixerProzentWert = Visibility.Collapsed;
                        // ID 3 keeps BerechnungsProzentReferenz, the one value this branch uses,
                        // and clears the percentage value and the MengeBasis selection.
                        BerechnungsProzentWert = null;
                        VisibilityBerechIndivMengeBasisTypInProzent = Visibility.Collapsed;
                        BerechIndivMengeBasisTypSelectedItem = null;
                        VisibilityBerechIndivVordefinierteProgrammVariable = Visibility.Visible;
                    }
                }
                else
                {
                    // With no Ansatz type, every dependent input is hidden and cleared. This
                    // branch runs when BerechnungsIndividuellSubTypSelectedItem sets this property
                    // to null from an earlier non-null value.
                    VisibilityBerechnungsIndividuellFixerProzentWert = Visibility.Collapsed;
                    BerechnungsProzentWert = null;
                    VisibilityBerechIndivMengeBasisTypInProzent = Visibility.Collapsed;
                    BerechIndivMengeBasisTypSelectedItem = null;
                    VisibilityBerechIndivVordefinierteProgrammVariable = Visibility.Collapsed;
                    BerechnungsProzentReferenz = null;
                }
                // Both values are re-announced after every change of this selection. This covers
                // cases where the branch left them untouched, or where they were already null so
                // their own setters raised nothing, and lets bindings re-read them and any
                // IDataErrorInfo state under the new Ansatz type.
                OnPropertyChanged(BerechnungsProzentWertPropertyName);
                OnPropertyChanged(BerechnungsProzentReferenzPropertyName);
            }
        }
        #endregion

        #region ListBerechIndivMengeBasisTyp
        /// <summary>
        /// The ID 1 default is picked from this list only inside the Ansatz type setter, so
        /// assigning the list afterwards leaves the selection empty.
        /// </summary>
        public List<AOLOBerechIndivMengeBasisTyp> ListBerechIndivMengeBasisTyp
        {
            get { return _listBerechIndivMengeBasisTyp; }
            set
            {
                if (_listBerechIndivMengeBasisTyp == value)
                    return;
                _listBerechIndivMengeBasisTyp = value;
                OnPropertyChanged(ListBerechIndivMengeBasisTypPropertyName);
            }
        }
        #endregion
        #endregion
    }
}
