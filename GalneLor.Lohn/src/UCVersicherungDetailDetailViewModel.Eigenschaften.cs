/*
 * Bindable properties of the insurance detail editor view model. Most setters return early on an
 * equal value, raise PropertyChanged and set the shared MDataChanged dirty flag. Several setters
 * cascade: the NBUV employee and employer rates keep UVGNBUVAnsatzTotal equal to their sum, and
 * the not-insured flag and both contribution-type selections zero amounts and switch panel
 * visibilities. The BVG contribution-type selection may ask for confirmation, reload the men and
 * women BVG lists or delete stored BVG rows. Yearly and monthly BVG limits derive each other
 * through the MDataChangedJahresWert and MDataChangedMonatsWert guard flags, which each setter
 * resets after its derived write.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using DevExpress.Xpf.WindowsUI;

namespace GalneLor.Lohn
{
    public partial class UCVersicherungDetailDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Assigning an equal value returns at once, so neither the notification nor MDataChanged
        /// fires. Only a real change marks the record as edited, and the same guard opens every
        /// setter below.
        /// </summary>
        public string Betriebsteil
        {
            get => _betriebsteil;
            set
            {
                if (_betriebsteil == value)
                {
                    return;
                }

                _betriebsteil = value;
                OnPropertyChanged(BetriebsteilPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Stores the BUV employer rate. Unlike the NBUV pair, this setter recomputes no total and
        /// notifies only itself.
        /// </summary>
        public double? UVGBUVAnsatzAG
        {
            get => _uVGBUVAnsatzAG;
            set
            {
                if (_uVGBUVAnsatzAG == value)
                {
                    return;
                }

                _uVGBUVAnsatzAG = value;
                OnPropertyChanged(UVGBUVAnsatzAGPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Also notifies the employee half so both bindings re-read. It then rebuilds
        /// UVGNBUVAnsatzTotal with lifted nullable addition: AN 0.5 and AG 0.8 give 1.3, while AN
        /// 0.5 and AG null give a null total.
        /// </summary>
        public double? UVGNBUVAnsatzAG
        {
            get => _uVGNBUVAnsatzAG;
            set
            {
                if (_uVGNBUVAnsatzAG == value)
                {
                    return;
                }

                _uVGNBUVAnsatzAG = value;
                OnPropertyChanged(UVGNBUVAnsatzAGPropertyName);
                OnPropertyChanged(UVGNBUVAnsatzANPropertyName);
                MDataChanged = true;
                UVGNBUVAnsatzTotal = UVGNBUVAnsatzAN + UVGNBUVAnsatzAG;
            }
        }

        /// <summary>
        /// Switching the employer share off forces UVGNBUVAnsatzAG to 0 through its setter, which
        /// marks the record dirty and recomputes the total. Switching it on keeps the current AG
        /// value. In both directions the total is rebuilt again here.
        /// </summary>
        public bool UVGNBUVAnsatzAGAktiv
        {
            get => _uVGNBUVAnsatzAGAktiv;
            set
            {
                if (_uVGNBUVAnsatzAGAktiv == value)
                {
                    return;
                }

                _uVGNBUVAnsatzAGAktiv = value;
                OnPropertyChanged(UVGNBUVAnsatzAGAktivPropertyName);
                if (!UVGNBUVAnsatzAGAktiv)
                {
                    UVGNBUVAnsatzAG = 0;
                }

                OnPropertyChanged(UVGNBUVAnsatzAGPropertyName);
                OnPropertyChanged(UVGNBUVAnsatzANPropertyName);
                UVGNBUVAnsatzTotal = UVGNBUVAnsatzAN + UVGNBUVAnsatzAG;
            }
        }

        /// <summary>
        /// Mirrors the employer setter: it notifies both halves and rebuilds the total, so
        /// whichever share changes last, UVGNBUVAnsatzTotal stays their sum.
        /// </summary>
        public double? UVGNBUVAnsatzAN
        {
            get => _uVGNBUVAnsatzAN;
            set
            {
                if (_uVGNBUVAnsatzAN == value)
                {
                    return;
                }

                _uVGNBUVAnsatzAN = value;
                OnPropertyChanged(UVGNBUVAnsatzANPropertyName);
                OnPropertyChanged(UVGNBUVAnsatzAGPropertyName);
                MDataChanged = true;
                UVGNBUVAnsatzTotal = UVGNBUVAnsatzAN + UVGNBUVAnsatzAG;
            }
        }

        /// <summary>
        /// Code and Beschreibung raise each other's notification, so a view showing them together
        /// refreshes both when either one is edited.
        /// </summary>
        public string Code
        {
            get => _code;
            set
            {
                if (_code == value)
                {
                    return;
                }

                _code = value;
                OnPropertyChanged(CodePropertyName);
                OnPropertyChanged(BeschreibungPropertyName);
                MDataChanged = true;
            }
        }

        public string Beschreibung
        {
            get => _beschreibung;
            set
            {
                if (_beschreibung == value)
                {
                    return;
                }

                _beschreibung = value;
                OnPropertyChanged(BeschreibungPropertyName);
                OnPropertyChanged(CodePropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// Three-state flag. True zeroes the wage range and the four contribution amounts through
        /// their setters, each of which marks the record dirty, and collapses the amount panel.
        /// False shows the panel again. Null changes neither visibility nor values.
        /// </summary>
        public bool? NichtVersichert
        {
            get => _nichtVersichert;
            set
            {
                if (_nichtVersichert == value)
                {
                    return;
                }

                _nichtVersichert = value;
                OnPropertyChanged(NichtVersichertPropertyName);
                MDataChanged = true;

                if (_nichtVersichert == true)
                {
                    LohnAb = 0;
                    LohnBis = 0;
                    BeitragMannAN = 0;
                    BeitragMannAG = 0;
                    BeitragFrauAN = 0;
                    BeitragFrauAG = 0;

                    VisibilityNichtVersichert = Visibility.Collapsed;
                }
                else if (_nichtVersichert == false)
                {
                    VisibilityNichtVersichert = Visibility.Visible;
                }

                // These notifications are raised in every case, even when nothing was zeroed, so
                // bindings re-read the fields and any IDataErrorInfo message attached to them.
                OnPropertyChanged(LohnBisPropertyName);
                OnPropertyChanged(BeitragMannANPropertyName);
                OnPropertyChanged(BeitragMannAGPropertyName);
                OnPropertyChanged(BeitragFrauANPropertyName);
                OnPropertyChanged(BeitragFrauAGPropertyName);
            }
        }

        /// <summary>
        /// LohnAb and LohnBis form a range. Each setter notifies the other, so a binding on the
        /// partner re-queries its value and error text after one bound changes.
        /// </summary>
        public decimal? LohnAb
        {
            get => _lohnAb;
            set
            {
                if (_lohnAb == value)
                {
                    return;
                }

                _lohnAb = value;
                OnPropertyChanged(LohnAbPropertyName);
                MDataChanged = true;
                OnPropertyChanged(LohnBisPropertyName);
            }
        }

        public decimal? LohnBis
        {
            get => _lohnBis;
            set
            {
                if (_lohnBis == value)
                {
                    return;
                }

                _lohnBis = value;
                OnPropertyChanged(LohnBisPropertyName);
                MDataChanged = true;
                OnPropertyChanged(LohnAbPropertyName);
            }
        }

        /// <summary>
        /// The four contribution setters pair AN with AG of the same sex for notification. Changing
        /// BeitragMannAN re-raises BeitragMannAG and the reverse, and the same holds for the Frau
        /// pair.
        /// </summary>
        public double? BeitragMannAN
        {
            get => _beitragMannAN;
            set
            {
                if (_beitragMannAN == value)
                {
                    return;
                }

                _beitragMannAN = value;
                OnPropertyChanged(BeitragMannANPropertyName);
                MDataChanged = true;
                OnPropertyChanged(BeitragMannAGPropertyName);
            }
        }

        public double? BeitragFrauAN
        {
            get => _beitragFrauAN;
            set
            {
                if (_beitragFrauAN == value)
                {
                    return;
                }

                _beitragFrauAN = value;
                OnPropertyChanged(BeitragFrauANPropertyName);
                MDataChanged = true;
                OnPropertyChanged(BeitragFrauAGPropertyName);
            }
        }

        public double? BeitragMannAG
        {
            get => _beitragMannAG;
            set
            {
                if (_beitragMannAG == value)
                {
                    return;
                }

                _beitragMannAG = value;
                OnPropertyChanged(BeitragMannAGPropertyName);
                MDataChanged = true;
                OnPropertyChanged(BeitragMannANPropertyName);
            }
        }

        public double? BeitragFrauAG
        {
            get => _beitragFrauAG;
            set
            {
                if (_beitragFrauAG == value)
                {
                    return;
                }

                _beitragFrauAG = value;
                OnPropertyChanged(BeitragFrauAGPropertyName);
                MDataChanged = true;
                OnPropertyChanged(BeitragFrauANPropertyName);
            }
        }

        public int? LANr
        {
            get => _laNr;
            set
            {
                if (_laNr == value)
                {
                    return;
                }

                _laNr = value;
                OnPropertyChanged(LANrPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// The setter is private, so the list is replaced only from inside the view model. Raising
        /// LANr after the swap lets a selector bound to LANr resolve the number against the new
        /// items.
        /// </summary>
        public ObservableCollection<AMAMOLOLohnart> ListLohnart
        {
            get => _listLohnart;
            private set
            {
                if (_listLohnart == value)
                {
                    return;
                }

                _listLohnart = value;
                OnPropertyChanged(ListLohnartPropertyName);
                OnPropertyChanged(LANrPropertyName);
            }
        }

        public List<AOLOUVGZKTGBeitragsart> ListUVGZKTGBeitragsart
        {
            get => _listUVGZKTGBeitragsart;
            private set
            {
                if (_listUVGZKTGBeitragsart == value)
                {
                    return;
                }

                _listUVGZKTGBeitragsart = value;
                OnPropertyChanged(ListUVGZKTGBeitragsartPropertyName);
            }
        }

        /// <summary>
        /// The selection drives the form purely by its ID. ID 2 is fixed amounts, 3 is assumed
        /// wage, and 1 is percentages. Any other ID, or null, changes no visibility and resets
        /// nothing, although the notifications at the end still fire.
        /// </summary>
        public AOLOUVGZKTGBeitragsart UVGZKTGBeitragartSelectedItem
        {
            get => _uvgzKTGBeitragartSelectedItem;
            set
            {
                if (_uvgzKTGBeitragartSelectedItem == value)
                {
                    return;
                }

                _uvgzKTGBeitragartSelectedItem = value;
                OnPropertyChanged(UVGZKTGBeitragartSelectedItemPropertyName);
                MDataChanged = true;

                if (_uvgzKTGBeitragartSelectedItem?.ID == 2)
                {
                    //"Feste Beträge"

                    VisibilityNichtVersichert = Visibility.Visible;
                    // Fixed amounts: the wage range and the not-insured option are shown, and the
                    // calculation method is hidden with its ID cleared.
                    VisibilityUVGZKTGBerechnungsmethode = Visibility.Collapsed;
                    VisibilityLohnAbBis = Visibility.Visible;
                    UVGZKTGBerechnungsmethodeID = null;
                }
                else if (_uvgzKTGBeitragartSelectedItem?.ID == 3)
                {
                    //"Unterstellter Lohn (BUV)"
                    VisibilityNichtVersichert = Visibility.Visible;
                    // Assumed wage: the method picker is shown, while the wage range is hidden and
                    // zeroed. The contribution amounts are left as they are.
                    VisibilityUVGZKTGBerechnungsmethode = Visibility.Visible;
                    VisibilityLohnAbBis = Visibility.Collapsed;
                    LohnAb = 0;
                    LohnBis = 0;
                }
                else if (_uvgzKTGBeitragartSelectedItem?.ID == 1)
                {
                    //"Prozentsätze"
                    VisibilityNichtVersichert = Visibility.Collapsed;
                    // Percentages: every panel is hidden, and the method ID, the range and all
                    // four amounts are cleared, each through its own setter.
                    VisibilityUVGZKTGBerechnungsmethode = Visibility.Collapsed;
                    VisibilityLohnAbBis = Visibility.Collapsed;
                    UVGZKTGBerechnungsmethodeID = null;
                    LohnAb = 0;
                    LohnBis = 0;
                    BeitragMannAN = 0;
                    BeitragMannAG = 0;
                    BeitragFrauAN = 0;
                    BeitragFrauAG = 0;
                }

                // These notifications are raised whatever branch ran, so the method and amount
                // bindings refresh after being cleared.
                OnPropertyChanged(UVGZKTGBerechnungsmethodeIDPropertyName);
                OnPropertyChanged(LohnBisPropertyName);
                OnPropertyChanged(BeitragMannANPropertyName);
                OnPropertyChanged(BeitragMannAGPropertyName);
                OnPropertyChanged(BeitragFrauANPropertyName);
                OnPropertyChanged(BeitragFrauAGPropertyName);
            }
        }

        public List<AOLOBVGDetailBerechnungsmethode> ListUVGZKTGBerechnungsmethode
        {
            get => _listUVGZKTGBerechnungsmethode;
            private set
            {
                if (_listUVGZKTGBerechnungsmethode == value)
                {
                    return;
                }

                _listUVGZKTGBerechnungsmethode = value;
                OnPropertyChanged(ListUVGZKTGBerechnungsmethodePropertyName);
            }
        }

        public AOLOBVGDetailBerechnungsmethode SelectedUVGZKTGBerechnungsmethode
        {
            get => _selectedUVGZKTGBerechnungsmethode;
            set
            {
                if (_selectedUVGZKTGBerechnungsmethode == value)
                {
                    return;
                }

                _selectedUVGZKTGBerechnungsmethode = value;
                OnPropertyChanged(SelectedUVGZKTGBerechnungsmethodePropertyName);
                MDataChanged = true;
            }
        }

        public List<AOLOBVGBeitragsart> ListBVGBeitragsart
        {
            get => _listBVGBeitragsart;
            private set
            {
                if (_listBVGBeitragsart == value)
                {
                    return;
                }

                _listBVGBeitragsart = value;
                OnPropertyChanged(ListBVGBeitragsartPropertyName);
            }
        }

        public AOLOBVGBeitragsart BVGBeitragartSelectedItem
        {
            get => _bvgBeitragartSelectedItem;
            set
            {
                // The previous selection is captured before the equality check overwrites
                // anything. It decides whether to ask for confirmation and is the value restored
                // on refusal.
                var _origValue = _bvgBeitragartSelectedItem;
                if (_bvgBeitragartSelectedItem == value)
                {
                    return;
                }

                _bvgBeitragartSelectedItem = value;

                // Confirmation is asked only in edit mode, and only when leaving a non-null
                // selection whose ID is 2. The dialog's default button is No.
                if (MDataEditModus && _origValue != null)
                {
                    if (_origValue.ID == 2)
                    {
                        if (WinUIMessageBox.Show(Application.Current.MainWindow,
                            AOResource.MSG_Box_Versicherung_BVGBeitragart,
                            AOResource.TXT_Frage,
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Warning,
                            MessageBoxResult.No) == MessageBoxResult.No)
                        {
                            // At this point the field already holds the rejected value. The
                            // restore is queued at ContextIdle, so it runs after the current
                            // dispatch work, and its notification makes the control show the old
                            // item again. Until that callback runs, the getter returns the
                            // rejected item.
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                _bvgBeitragartSelectedItem = _origValue;
                                OnPropertyChanged(BVGBeitragartSelectedItemPropertyName);
                            }), DispatcherPriority.ContextIdle);
                            // Returning here skips the dirty flag and every reset below for a
                            // declined change.
                            return;
                        }
                    }
                }

                OnPropertyChanged(BVGBeitragartSelectedItemPropertyName);
                MDataChanged = true;

                VisibilityBeitragsartBerechnet = Visibility.Collapsed;
                VisibilityBeitragsartFixerBeitrag = Visibility.Collapsed;

                // Clearing the selection leaves both panels collapsed and touches no other field.
                if (_bvgBeitragartSelectedItem == null)
                {
                    return;
                }

                // ID 2 is the calculated type: it clears the calculation method, sets pro-rata
                // method 1 and refills the men and women BVG rows.
                if (_bvgBeitragartSelectedItem.ID == 2)
                {
                    VisibilityBeitragsartBerechnet = Visibility.Visible;
                    VisibilityBeitragsartFixerBeitrag = Visibility.Collapsed;
                    BVGBerechnungsmethodeID = null;
                    BVGProRataMethodeID = 1;

                    // StartVersicherungNeuModus chooses the source for StartVersicherungDetail.
                    // False reads through AlleVersicherungsDetailBVGLesen, and true reads through
                    // AlleVersicherungsDetailBVGLesenVonListe.
                    if (StartVersicherungNeuModus == false)
                    {
                        // The current collections are emptied before new ones are assigned, so any
                        // holder of the old instances sees them empty as well.
                        ListBVGMaenner.Clear();
                        ListBVGFrauen.Clear();

                        ListBVGMaenner = AlleVersicherungsDetailBVGLesen(StartVersicherungDetail,
                            AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.Mann);

                        ListBVGFrauen = AlleVersicherungsDetailBVGLesen(StartVersicherungDetail,
                            AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.Frau);
                    }
                    else
                    {
                        ListBVGMaenner.Clear();
                        ListBVGFrauen.Clear();

                        ListBVGMaenner = AlleVersicherungsDetailBVGLesenVonListe(StartVersicherungDetail,
                            AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.Mann);

                        ListBVGFrauen = AlleVersicherungsDetailBVGLesenVonListe(StartVersicherungDetail,
                            AMAMOLOVersicherungDetailBVG.AMAMOEnumMannOderFrau.Frau);
                    }
                }
                else
                {
                    VisibilityBeitragsartBerechnet = Visibility.Collapsed;
                    VisibilityBeitragsartFixerBeitrag = Visibility.Visible;

                    // Fixed contribution: method 1, no pro-rata method, and every yearly BVG limit
                    // cleared. Each PJ setter also passes null through AOUTools.CalcMonatsBeitrag
                    // to refresh its monthly counterpart.
                    BVGBerechnungsmethodeID = 1;
                    BVGProRataMethodeID = null;

                    BVGEintrittsschwellePJ = null;
                    BVGKoordinationsabzugPJ = null;
                    BVGMinVersicherterLohnPJ = null;
                    BVGMaxLohnPJ = null;
                    BVGMaxLohnSicherheitsfondsPJ = null;
                    BVGMaxHoeheVerwaltungskostenPJ = null;

                    ListBVGMaenner.Clear();
                    ListBVGFrauen.Clear();

                    // For a record that is not new, the stored BVG detail rows of
                    // StartVersicherungDetail are deleted. SaveChanges commits this at once in a
                    // separate context of its own.
                    if (!MNeuModus)
                    {
                        using (var dbc =
                               new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(dbc);

                            AMADBLOVersicherungDetailBVG.Loeschen(dbc, StartVersicherungDetail);

                            dbc.SaveChanges();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The employee share is in percent, and the employer share is always set to the remainder:
        /// 60 gives 40. No range check is made, so 120 would give -20.
        /// </summary>
        public int BVGAnteilANVomTotal
        {
            get => _bvgAnteilANVomTotal;
            set
            {
                if (_bvgAnteilANVomTotal == value)
                {
                    return;
                }

                _bvgAnteilANVomTotal = value;
                OnPropertyChanged(BVGAnteilANVomTotalPropertyName);
                MDataChanged = true;

                BVGAnteilAGVomTotal = 100 - _bvgAnteilANVomTotal;
            }
        }

        public List<AOLOBVGDetailBerechnungsmethode> ListBVGBerechnungsmethode
        {
            get => _listBVGBerechnungsmethode;
            private set
            {
                if (_listBVGBerechnungsmethode == value)
                {
                    return;
                }

                _listBVGBerechnungsmethode = value;
                OnPropertyChanged(ListBVGBerechnungsmethodePropertyName);
            }
        }

        public AOLOBVGDetailBerechnungsmethode SelectedBVGBerechnungsmethode
        {
            get => _selectedBVGBerechnungsmethode;
            set
            {
                if (_selectedBVGBerechnungsmethode == value)
                {
                    return;
                }

                _selectedBVGBerechnungsmethode = value;
                OnPropertyChanged(SelectedBVGBerechnungsmethodePropertyName);
                MDataChanged = true;
            }
        }

        public List<AOLOBVGDetailProRataMmethode> ListBVGProRataMethode
        {
            get => _listBVGProRataMethode;
            private set
            {
                if (_listBVGProRataMethode == value)
                {
                    return;
                }

                _listBVGProRataMethode = value;
                OnPropertyChanged(ListBVGProRataMethodePropertyName);
            }
        }

        public AOLOBVGDetailProRataMmethode SelectedBVGProRataMethode
        {
            get => _selectedBVGProRataMethode;
            set
            {
                if (_selectedBVGProRataMethode == value)
                {
                    return;
                }

                _selectedBVGProRataMethode = value;
                OnPropertyChanged(SelectedBVGProRataMethodePropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// This visibility setter also sets MDataChanged, so a type switch that toggles panels
        /// marks the record dirty too.
        /// </summary>
        public Visibility VisibilityBeitragsartBerechnet
        {
            get => _visibilityBeitragsartBerechnet;
            set
            {
                if (_visibilityBeitragsartBerechnet == value)
                {
                    return;
                }

                _visibilityBeitragsartBerechnet = value;
                OnPropertyChanged(VisibilityBeitragsartBerechnetPropertyName);
                MDataChanged = true;
            }
        }

        /// <summary>
        /// The yearly and monthly values are kept in step by two flags. Trace of a yearly edit: the
        /// Jahres flag goes true, PM is set via CalcMonatsBeitrag, the PM setter sees the Jahres
        /// flag and does not write back, and both flags end false.
        /// </summary>
        public decimal? BVGEintrittsschwellePJ
        {
            get => _bvgEintrittsschwellePJ;
            set
            {
                if (_bvgEintrittsschwellePJ == value)
                {
                    return;
                }

                _bvgEintrittsschwellePJ = value;
                OnPropertyChanged(BVGEintrittsschwellePJPropertyName);
                MDataChanged = true;

                MDataChangedJahresWert = true;
                if (MDataChangedMonatsWert == false)
                {
                    BVGEintrittsschwellePM = AOUTools.CalcMonatsBeitrag(BVGEintrittsschwellePJ, true);
                }

                // The flag is reset after the derived write, so the next independent edit of
                // either field triggers the conversion again.
                MDataChangedJahresWert = false;
            }
        }

        /// <summary>
        /// Monthly edits run the other way, via AOUTools.CalcJahresBeitrag. The Monats flag stops
        /// the yearly setter from recomputing this field in turn.
        /// </summary>
        public decimal? BVGEintrittsschwellePM
        {
            get => _bvgEintrittsschwellePM;
            set
            {
                if (_bvgEintrittsschwellePM == value)
                {
                    return;
                }

                _bvgEintrittsschwellePM = value;
                OnPropertyChanged(BVGEintrittsschwellePMPropertyName);
                MDataChanged = true;

                MDataChangedMonatsWert = true;
                if (MDataChangedJahresWert == false)
                {
                    BVGEintrittsschwellePJ = AOUTools.CalcJahresBeitrag(BVGEintrittsschwellePM);
                }

                MDataChangedMonatsWert = false;
            }
        }

        /// <summary>
        /// Uses the same two-flag yearly and monthly pairing as the entry threshold above.
        /// </summary>
        public decimal? BVGKoordinationsabzugPJ
        {
            get => _bvgKoordinationsabzugPJ;
            set
            {
                if (_bvgKoordinationsabzugPJ == value)
                {
                    return;
                }

                _bvgKoordinationsabzugPJ = value;
                OnPropertyChanged(BVGKoordinationsabzugPJPropertyName);
                MDataChanged = true;

                MDataChangedJahresWert = true;
                if (MDataChangedMonatsWert == false)
                {
                    BVGKoordinationsabzugPM = AOUTools.CalcMonatsBeitrag(BVGKoordinationsabzugPJ, true);
                }

                MDataChangedJahresWert = false;
            }
        }

        /// <summary>
        /// When a monthly edit sets the yearly value, the yearly setter sees MDataChangedMonatsWert
        /// set and leaves this field alone.
        /// </summary>
        public decimal? BVGKoordinationsabzugPM
        {
            get => _bvgKoordinationsabzugPM;
            set
            {
                if (_bvgKoordinationsabzugPM == value)
                {
                    return;
                }

                _bvgKoordinationsabzugPM = value;
                OnPropertyChanged(BVGKoordinationsabzugPMPropertyName);
                MDataChanged = true;

                MDataChangedMonatsWert = true;
                if (MDataChangedJahresWert == false)
                {
                    BVGKoordinationsabzugPJ = AOUTools.CalcJahresBeitrag(BVGKoordinationsabzugPM);
                }

                MDataChangedMonatsWert = false;
            }
        }

        /// <summary>
        /// Besides its monthly counterpart, this setter notifies both maximum-wage fields, so their
        /// bindings and any IDataErrorInfo message re-read after the minimum changes.
        /// </summary>
        public decimal? BVGMinVersicherterLohnPJ
        {
            get => _bvgMinVersicherterLohnPJ;
            set
            {
                if (_bvgMinVersicherterLohnPJ == value)
                {
                    return;
                }

                _bvgMinVersicherterLohnPJ = value;
                OnPropertyChanged(BVGMinVersicherterLohnPJPropertyName);
                OnPropertyChanged(BVGMinVersicherterLohnPMPropertyName);
                OnPropertyChanged(BVGMaxLohnPJPropertyName);
                OnPropertyChanged(BVGMaxLohnPMPropertyName);
                MDataChanged = true;

                MDataChangedJahresWert = true;
                if (MDataChangedMonatsWert == false)
                {
                    // The monthly value is derived only when this change did not itself come from
                    // the monthly setter.
                    BVGMinVersicherterLohnPM = AOUTools.CalcMonatsBeitrag(BVGMinVersicherterLohnPJ, true);
                }

                MDataChangedJahresWert = false;
            }
        }
    }
}
