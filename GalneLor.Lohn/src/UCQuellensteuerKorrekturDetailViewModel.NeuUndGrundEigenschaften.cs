/*
 * Holds the "new" side of a withholding-tax correction and the flags for the reasons behind it, as
 * bindable properties of a partial view model. Each setter returns early on an unchanged value,
 * stores it, raises change notification and usually sets MDataChanged. Picking a determination
 * type decides which input fields are visible or enabled, fills a predefined code and, for type
 * 400, clears every new value. Wage, rate-determining wage, code, category and canton feed
 * SetQSTSteuersatzNeu; for correction type 10, wage and rate also give the new amount. Amount and
 * wage are compared with the settled values into display strings, and each reason flag clears its
 * date when unchecked.
 */
using GalneLor.Datenbank;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn;

public partial class UCQuellensteuerKorrekturDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    #region SelectedQSTSteuersatzBestimmungNeu

    /// <summary>
    /// Drives the whole "new" input block from the chosen determination type, then writes the
    /// related values through their own setters, so those setters' cascades run as part of this
    /// one.
    /// </summary>
    public AOLOQSTSteuersatzBestimmungTyp SelectedQSTSteuersatzBestimmungNeu
    {
        get => _selectedQSTSteuersatzBestimmungNeu;
        set
        {
            // Assigning the value already held returns before anything else, so no visibility is
            // reset and MDataChanged stays as it was.
            if (_selectedQSTSteuersatzBestimmungNeu == value) return;
            _selectedQSTSteuersatzBestimmungNeu = value;
            OnPropertyChanged(SelectedQSTSteuersatzBestimmungNeuPropertyName);
            MDataChanged = true;

            // Canton, wage and amount are first reset to visible so each branch below only has to
            // collapse what it hides; only type 400 collapses them again.
            this.VisibilityQSTKantonNeu = Visibility.Visible;
            this.VisibilityQSTLohnNeu = Visibility.Visible;

            // With no correction type selected, the rate field keeps whatever visibility it had;
            // otherwise only correction type 10 shows it.
            if (this.QSTKorrekturMeldungsTypSelectedItem != null)
            {
                if (this.QSTKorrekturMeldungsTypSelectedItem.ID == 10)
                {
                    this.VisibilityQSTSteuersatzNeu = Visibility.Visible; 
                }
                else
                {
                    this.VisibilityQSTSteuersatzNeu = Visibility.Collapsed;
                }
            }

            this.VisibilityQSTBetragNeu = Visibility.Visible;

            // The rate starts out read-only and is enabled only for types 110 and 300; for 100 the
            // field stays disabled.
            this.IsEnabledQSTSteuersatzNeu = false;

            // A null selection stops after the resets above, so the value fields and the trailing
            // notifications are left untouched.
            if (_selectedQSTSteuersatzBestimmungNeu != null)
            {
                // Types 100 and 110 both show the free code entry; for any ID not listed in these
                // branches the code, predefined-code and category visibilities stay as they were.
                if (_selectedQSTSteuersatzBestimmungNeu.ID == 100 || _selectedQSTSteuersatzBestimmungNeu.ID == 110)
                {
                    this.VisibilityQSTCodeNeu = Visibility.Visible;
                    this.VisibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;
                    this.VisibilityQSTOffeneKategorieNeu = Visibility.Collapsed;
                }

                // Type 110 repeats the visibility of the block above and also makes the rate
                // editable.
                if (_selectedQSTSteuersatzBestimmungNeu.ID == 110)
                {
                    this.VisibilityQSTCodeNeu = Visibility.Visible;
                    this.VisibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;
                    this.VisibilityQSTOffeneKategorieNeu = Visibility.Collapsed;

                    this.IsEnabledQSTSteuersatzNeu = true;
                }
                else if (_selectedQSTSteuersatzBestimmungNeu.ID == 200 || _selectedQSTSteuersatzBestimmungNeu.ID == 210 || _selectedQSTSteuersatzBestimmungNeu.ID == 220)
                {
                    this.VisibilityQSTCodeNeu = Visibility.Collapsed;
                    this.VisibilityQSTCodeVordefiniertNeu = Visibility.Visible;
                    this.VisibilityQSTOffeneKategorieNeu = Visibility.Collapsed;

                    if (_selectedQSTSteuersatzBestimmungNeu.ID == 200)
                    {
                        this.QSTCodeVordefiniertNeu = "---";
                    }
                    else if (_selectedQSTSteuersatzBestimmungNeu.ID == 210)
                    {
                        this.QSTCodeVordefiniertNeu = "HEx";
                    }
                    else if (_selectedQSTSteuersatzBestimmungNeu.ID == 220)
                    {
                        this.QSTCodeVordefiniertNeu = "MEx";
                    }
                }
                else if (_selectedQSTSteuersatzBestimmungNeu.ID == 300)
                {
                    this.VisibilityQSTCodeNeu = Visibility.Collapsed;
                    this.VisibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;
                    this.VisibilityQSTOffeneKategorieNeu = Visibility.Visible;

                    this.IsEnabledQSTSteuersatzNeu = true;
                }
                else if (_selectedQSTSteuersatzBestimmungNeu.ID == 400)
                {
                    // Type 400 hides every new-value field and then clears each value through its
                    // setter.
                    this.VisibilityQSTKantonNeu = Visibility.Collapsed;
                    this.VisibilityQSTCodeNeu = Visibility.Collapsed;
                    this.VisibilityQSTCodeVordefiniertNeu = Visibility.Collapsed;
                    this.VisibilityQSTOffeneKategorieNeu = Visibility.Collapsed;
                    this.VisibilityQSTLohnNeu = Visibility.Collapsed;
                    this.VisibilityQSTSatzbestimmenderLohnNeu = Visibility.Collapsed;
                    this.VisibilityQSTSteuersatzNeu = Visibility.Collapsed;
                    this.VisibilityQSTBetragNeu = Visibility.Collapsed;

                    this.QSTKantonCDNeu = null;
                    this.QSTCodeNeu = null;
                    this.QSTCodeVordefiniertNeu = null;
                    // The category is cleared to an empty string rather than null, and its setter
                    // still calls SetQSTSteuersatzNeu.
                    this.QSTOffeneKategorieNeu = string.Empty;
                    // QSTLohnNeu is cleared while QSTSteuersatzNeu still holds its old value, so
                    // the wage setter briefly recomputes the amount with rate only; the amount is
                    // set to null two lines later anyway, and that setter then refreshes
                    // QSTBetragDifferenz against the settled amount.
                    this.QSTLohnNeu = null;
                    this.QSTSatzbestimmenderLohnNeu = null;
                    this.QSTSteuersatzNeu = null;
                    this.QSTBetragNeu = null;
                }

                // The checkbox "wage equals rate-determining wage" is shown according to
                // SetVisibilityQSTLohnNeuGleichSatzbestimmend and is enabled only while shown.
                this.VisibilityQSTLohnNeuGleichSatzbestimmend = SetVisibilityQSTLohnNeuGleichSatzbestimmend();
                this.IsEnabledQSTLohnNeuGleichSatzbestimmend = false;

                if (this.VisibilityQSTLohnNeuGleichSatzbestimmend == Visibility.Visible)
                {
                    this.IsEnabledQSTLohnNeuGleichSatzbestimmend = true;
                }
                else
                {
                    this.QSTLohnNeuIstGleichSatzbestimmend = true;
                    this.QSTSatzbestimmenderLohnNeu = this.QSTLohnNeu;
                }

                // Visibility of the rate-determining wage is set only after the flag above is
                // final.
                this.SetVisibilitySatzbestimmenderLohn();

                this.SetQSTSteuersatzNeu();

                // These notifications are raised even when the setters above returned early on
                // unchanged values, so every bound field re-reads after a type change.
                OnPropertyChanged(QSTSteuersatzBestimmungAbgerechnetIDPropertyName);
                OnPropertyChanged(QSTKantonCDNeuPropertyName);
                OnPropertyChanged(QSTCodeNeuPropertyName);
                OnPropertyChanged(QSTOffeneKategorieNeuPropertyName);
                OnPropertyChanged(QSTLohnNeuPropertyName);
                OnPropertyChanged(QSTSatzbestimmenderLohnNeuPropertyName);
                OnPropertyChanged(QSTSteuersatzNeuPropertyName);
                OnPropertyChanged(QSTBetragNeuPropertyName);
            }
        }
    }

    #region QSTSteuersatzBestimmungNeuID

    /// <summary>
    /// Only stores and notifies; it does not set MDataChanged and does not change the selection or
    /// any visibility.
    /// </summary>
    public int? QSTSteuersatzBestimmungNeuID
    {
        get => _qstSteuersatzBestimmungNeuID;
        set
        {
            if (_qstSteuersatzBestimmungNeuID == value) return;
            _qstSteuersatzBestimmungNeuID = value;
            OnPropertyChanged(QSTSteuersatzBestimmungNeuIDPropertyName);
        }
    }

    #endregion

    #endregion

    #region QSTCodeNeu

    /// <summary>
    /// A free code entry marks the data changed; only a non-empty code triggers a new rate lookup,
    /// so clearing the code leaves the current rate in place.
    /// </summary>
    public string QSTCodeNeu
    {
        get => _qstCodeNeu;
        set
        {
            if (_qstCodeNeu == value) return;
            _qstCodeNeu = value;
            OnPropertyChanged(QSTCodeNeuPropertyName);
            MDataChanged = true;

            if (!string.IsNullOrEmpty(_qstCodeNeu))
            {
                this.SetQSTSteuersatzNeu();
            }
        }
    }

    #endregion

    #region QSTCodeVordefiniertNeu

    /// <summary>
    /// Written by the determination setter for types 200 to 220 and by the type-400 reset; it
    /// raises notification but does not set MDataChanged.
    /// </summary>
    public string QSTCodeVordefiniertNeu
    {
        get => _qstCodeVordefiniertNeu;
        set
        {
            if (_qstCodeVordefiniertNeu == value) return;
            _qstCodeVordefiniertNeu = value;
            OnPropertyChanged(QSTCodeVordefiniertNeuPropertyName);
        }
    }

    #endregion

    #region QSTOffeneKategorieNeu

    /// <summary>
    /// Unlike the code, the category recomputes the rate on every change, including a change to an
    /// empty string.
    /// </summary>
    public string QSTOffeneKategorieNeu
    {
        get => _qstOffeneKategorieNeu;
        set
        {
            if (_qstOffeneKategorieNeu == value) return;
            _qstOffeneKategorieNeu = value;
            OnPropertyChanged(QSTOffeneKategorieNeuPropertyName);
            MDataChanged = true;
            this.SetQSTSteuersatzNeu();
        }
    }

    #endregion

    #region QSTKantonCDNeu

    /// <summary>
    /// Besides its own notification, a new canton code re-raises QSTCodeNeu so anything bound to
    /// the code re-reads it when the canton changes.
    /// </summary>
    public string QSTKantonCDNeu
    {
        get => _qstKantonCDNeu;
        set
        {
            if (_qstKantonCDNeu == value) return;
            _qstKantonCDNeu = value;
            OnPropertyChanged(QSTKantonCDNeuPropertyName);
            MDataChanged = true;
            OnPropertyChanged(QSTCodeNeuPropertyName);
        }
    }

    #endregion

    #region SelectedQSTKantonNeu

    /// <summary>
    /// The selected canton object only notifies and, when not null, recomputes the rate; it does
    /// not set MDataChanged or QSTKantonCDNeu.
    /// </summary>
    public ASYMOKantone SelectedQSTKantonNeu
    {
        get => _selectedQSTKantonNeu;
        set
        {
            if (_selectedQSTKantonNeu == value) return;
            _selectedQSTKantonNeu = value;
            OnPropertyChanged(SelectedQSTKantonNeuPropertyName);

            if (_selectedQSTKantonNeu != null)
            {
                this.SetQSTSteuersatzNeu();
            }
        }
    }

    #endregion

    #region QSTLohnNeu

    /// <summary>
    /// The new wage pushes into the rate-determining wage, the rate, the amount and the wage
    /// difference, in that order.
    /// </summary>
    public decimal? QSTLohnNeu
    {
        get => _qstLohnNeu;
        set
        {
            if (_qstLohnNeu == value) return;
            _qstLohnNeu = value;
            OnPropertyChanged(QSTLohnNeuPropertyName);
            MDataChanged = true;

            // The rate-determining wage keeps its own value only for type 100 with the flag
            // explicitly false. A null flag compares unequal to false, so it takes the else branch
            // and the wage is mirrored.
            if (this.SelectedQSTSteuersatzBestimmungNeu != null && this.SelectedQSTSteuersatzBestimmungNeu.ID == 100 && this.QSTLohnNeuIstGleichSatzbestimmend == false) { }
            else
            {
                // Mirroring goes through the rate-determining wage setter, which itself calls
                // SetQSTSteuersatzNeu and SatzbestimmenderLohnDifferenzBerechnen, so the rate
                // lookup below can run twice for one wage edit.
                this.QSTSatzbestimmenderLohnNeu = QSTLohnNeu;
            }

            this.SetQSTSteuersatzNeu();

            // The amount is derived only for correction type 10; for other types QSTBetragNeu
            // keeps what was entered.
            if (this.QSTKorrekturMeldungsTypSelectedItem != null && this.QSTKorrekturMeldungsTypSelectedItem.ID == 10)
            {
                // If either wage or rate is set, the missing one counts as zero. Example: wage
                // 5000 and rate 7.5 give 5000 / 100 * 7.5 = 375 before AOUTools.Rundung, while a
                // wage with no rate gives Rundung(0).
                if (QSTLohnNeu != null || this.QSTSteuersatzNeu != null)
                {
                    this.QSTBetragNeu = AOUTools.Rundung(QSTLohnNeu.GetValueOrDefault() / 100 * Convert.ToDecimal(this.QSTSteuersatzNeu.GetValueOrDefault()));
                }
                else
                {
                    this.QSTBetragNeu = null;
                }
            }

            // The difference is new minus settled, with a missing side counted as zero: new 5200
            // and settled 5000 give 200, shown as "200.00" with the current culture's separators.
            // If both are null, the text is cleared.
            if ((this.QSTLohnAbgerechnet != null) || (this.QSTLohnNeu != null))
            {
                decimal differenz = this.QSTLohnNeu.GetValueOrDefault() - this.QSTLohnAbgerechnet.GetValueOrDefault();
                QSTLohnDifferenz = differenz.ToString("#,###,###,###,###,##0.00;");
            }
            else
            {
                QSTLohnDifferenz = null;
            }
        }
    }

    #endregion

    #region QSTLohnNeuIstGleichSatzbestimmend

    /// <summary>
    /// Tri-state flag: true copies the wage into the rate-determining wage, false clears it, and
    /// null leaves it as is. In all three cases the visibility is refreshed.
    /// </summary>
    public bool? QSTLohnNeuIstGleichSatzbestimmend
    {
        get => _qstLohnNeuIstGleichSatzbestimmend;
        set
        {
            if (_qstLohnNeuIstGleichSatzbestimmend == value) return;
            _qstLohnNeuIstGleichSatzbestimmend = value;
            OnPropertyChanged(QSTLohnNeuIstGleichSatzbestimmendPropertyName);
            MDataChanged = true;

            if (_qstLohnNeuIstGleichSatzbestimmend != null)
            {
                if (_qstLohnNeuIstGleichSatzbestimmend == true)
                {
                    this.QSTSatzbestimmenderLohnNeu = this.QSTLohnNeu;
                }
                else
                {
                    this.QSTSatzbestimmenderLohnNeu = null;
                }
            }

            this.SetVisibilitySatzbestimmenderLohn();

            // Raised again because the setter called above returns early, without notifying, when
            // the rate-determining wage already had that value.
            OnPropertyChanged(QSTSatzbestimmenderLohnNeuPropertyName);
        }
    }

    #endregion

    #region QSTSatzbestimmenderLohnNeu

    /// <summary>
    /// Every change recomputes the rate and the rate-determining wage difference, including changes
    /// mirrored from QSTLohnNeu.
    /// </summary>
    public decimal? QSTSatzbestimmenderLohnNeu
    {
        get => _qstSatzbestimmenderLohnNeu;
        set
        {
            if (_qstSatzbestimmenderLohnNeu == value) return;
            _qstSatzbestimmenderLohnNeu = value;
            OnPropertyChanged(QSTSatzbestimmenderLohnNeuPropertyName);
            MDataChanged = true;
            this.SetQSTSteuersatzNeu();
            this.SatzbestimmenderLohnDifferenzBerechnen();
        }
    }

    #endregion

    #region QSTSteuersatzNeu

    /// <summary>
    /// The rate setter repeats the amount formula of the wage setter, so editing either wage or
    /// rate keeps QSTBetragNeu current for correction type 10. The double rate is converted to
    /// decimal before multiplying.
    /// </summary>
    public double? QSTSteuersatzNeu
    {
        get => _qstSteuersatzNeu;
        set
        {
            if (_qstSteuersatzNeu == value) return;
            _qstSteuersatzNeu = value;
            OnPropertyChanged(QSTSteuersatzNeuPropertyName);
            MDataChanged = true;

            if (this.QSTKorrekturMeldungsTypSelectedItem != null && this.QSTKorrekturMeldungsTypSelectedItem.ID == 10)
            {
                if (QSTLohnNeu != null || this.QSTSteuersatzNeu != null)
                {
                    this.QSTBetragNeu = AOUTools.Rundung(QSTLohnNeu.GetValueOrDefault() / 100 * Convert.ToDecimal(this.QSTSteuersatzNeu.GetValueOrDefault()));
                }
                else
                {
                    this.QSTBetragNeu = null;
                }
            }
        }
    }

    #endregion

    #region QSTBetragNeu

    /// <summary>
    /// The amount difference is shown as an absolute value with a direction text in front. Example:
    /// settled 400 and new 375 give "25.00" prefixed by TXT_QSTAbzug_reduziert_sich. Equal amounts
    /// give "0.00" with no prefix.
    /// </summary>
    public decimal? QSTBetragNeu
    {
        get => _qstBetragNeu;
        set
        {
            if (_qstBetragNeu == value) return;
            _qstBetragNeu = value;
            OnPropertyChanged(QSTBetragNeuPropertyName);
            MDataChanged = true;

            // A missing settled or new amount counts as zero; only when both are null is the text
            // cleared.
            if ((this.QSTBetragAbgerechnet != null) || (this.QSTBetragNeu != null))
            {
                decimal differenz = Math.Abs(this.QSTBetragAbgerechnet.GetValueOrDefault() - this.QSTBetragNeu.GetValueOrDefault());
                QSTBetragDifferenz = differenz.ToString("#,###,###,###,###,##0.00");

                string prefix = string.Empty;
                if (this.QSTBetragAbgerechnet.GetValueOrDefault() > this.QSTBetragNeu.GetValueOrDefault())
                {
                    prefix = Resources.Resources.AOResource.TXT_QSTAbzug_reduziert_sich;
                    this.QSTBetragDifferenz = prefix + " " + this.QSTBetragDifferenz;
                }
                else if (this.QSTBetragAbgerechnet.GetValueOrDefault() < this.QSTBetragNeu.GetValueOrDefault())
                {
                    prefix = Resources.Resources.AOResource.TXT_QSTAbzug_erhoeht_sich;
                    this.QSTBetragDifferenz = prefix + " " + this.QSTBetragDifferenz;
                }
            }
            else
            {
                QSTBetragDifferenz = null;
            }
        }
    }

    #endregion

    #region QSTLohnDifferenz

    /// <summary>
    /// Display-only text written by the wage setter; it raises notification but does not set
    /// MDataChanged.
    /// </summary>
    public string QSTLohnDifferenz
    {
        get => _qstLohnDifferenz;
        set
        {
            if (_qstLohnDifferenz == value) return;
            _qstLohnDifferenz = value;
            OnPropertyChanged(QSTLohnDifferenzPropertyName);
        }
    }

    #endregion

    #region QSTSatzbestimmenderLohnDifferenz

    /// <summary>
    /// Display-only text for the rate-determining wage difference; no MDataChanged.
    /// </summary>
    public string QSTSatzbestimmenderLohnDifferenz
    {
        get => _qstSatzbestimmenderLohnDifferenz;
        set
        {
            if (_qstSatzbestimmenderLohnDifferenz == value) return;
            _qstSatzbestimmenderLohnDifferenz = value;
            OnPropertyChanged(QSTSatzbestimmenderLohnDifferenzPropertyName);
        }
    }

    #endregion

    #region QSTBetragDifferenz

    /// <summary>
    /// Display-only text written by the amount setter, including the direction prefix; no
    /// MDataChanged.
    /// </summary>
    public string QSTBetragDifferenz
    {
        get => _qstBetragDifferenz;
        set
        {
            if (_qstBetragDifferenz == value) return;
            _qstBetragDifferenz = value;
            OnPropertyChanged(QSTBetragDifferenzPropertyName);
        }
    }

    #endregion

    #region ListEintrittsGrund

    /// <summary>
    /// Notification fires only when a different list instance is assigned; adding to or removing
    /// from the current list raises nothing.
    /// </summary>
    public List<AOLOQSTEMAEintrittsGrund> ListEintrittsGrund
    {
        get => _listEintrittsGrund;
        set
        {
            if (_listEintrittsGrund == value) return;
            _listEintrittsGrund = value;
            OnPropertyChanged(ListEintrittsGrundPropertyName);
        }
    }

    #endregion

    #region ListAustrittsGrund

    /// <summary>
    /// Same as the entry list: replace the list instance for bound controls to see a change.
    /// </summary>
    public List<AOLOQSTEMAAustrittsGrund> ListAustrittsGrund
    {
        get => _listAustrittsGrund;
        set
        {
            if (_listAustrittsGrund == value) return;
            _listAustrittsGrund = value;
            OnPropertyChanged(ListAustrittsGrundPropertyName);
        }
    }

    #endregion

    #region QSTGrundEintritt

    /// <summary>
    /// Unchecking the entry reason clears the selected entry type and its date; checking leaves
    /// both as they are. QSTGrundEintrittTypID is not cleared here, but notifications for it and
    /// the date are raised either way.
    /// </summary>
    public bool QSTGrundEintritt
    {
        get => _qstGrundEintritt;
        set
        {
            if (_qstGrundEintritt == value) return;
            _qstGrundEintritt = value;
            OnPropertyChanged(QSTGrundEintrittPropertyName);
            MDataChanged = true;

            if (!_qstGrundEintritt)
            {
                QSTSelectedGrundEintrittTyp = null;
                QSTGrundEintrittGueltigAb = null;
            }

            OnPropertyChanged(QSTGrundEintrittGueltigAbPropertyName);
            OnPropertyChanged(QSTGrundEintrittTypIDPropertyName);
        }
    }

    #endregion

    #region QSTGrundEintrittTypID

    /// <summary>
    /// Stores the entry type ID and marks the data changed; it is set independently of
    /// QSTSelectedGrundEintrittTyp.
    /// </summary>
    public int? QSTGrundEintrittTypID
    {
        get => _qstGrundEintrittTypID;
        set
        {
            if (_qstGrundEintrittTypID == value) return;
            _qstGrundEintrittTypID = value;
            OnPropertyChanged(QSTGrundEintrittTypIDPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTSelectedGrundEintrittTyp

    /// <summary>
    /// The selected entry reason only notifies; it sets neither MDataChanged nor
    /// QSTGrundEintrittTypID.
    /// </summary>
    public AOLOQSTEMAEintrittsGrund QSTSelectedGrundEintrittTyp
    {
        get => _qstSelectedGrundEintrittTyp;
        set
        {
            if (_qstSelectedGrundEintrittTyp == value) return;

            _qstSelectedGrundEintrittTyp = value;
            OnPropertyChanged(QSTSelectedGrundEintrittTypPropertyName);
        }
    }

    #endregion

    #region QSTGrundEintrittGueltigAb

    public DateTime? QSTGrundEintrittGueltigAb
    {
        get => _qstGrundEintrittGueltigAb;
        set
        {
            if (_qstGrundEintrittGueltigAb == value) return;
            _qstGrundEintrittGueltigAb = value;
            OnPropertyChanged(QSTGrundEintrittGueltigAbPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTGrundAustritt

    /// <summary>
    /// Unchecking the exit reason clears the selected exit type and its date, mirroring
    /// QSTGrundEintritt, and always re-raises the date and type-ID notifications.
    /// </summary>
    public bool QSTGrundAustritt
    {
        get => _qstGrundAustritt;
        set
        {
            if (_qstGrundAustritt == value) return;
            _qstGrundAustritt = value;
            OnPropertyChanged(QSTGrundAustrittPropertyName);
            MDataChanged = true;

            if (!_qstGrundAustritt)
            {
                QSTSelectedGrundAustrittTyp = null;
                QSTGrundAustrittGueltigAb = null;
            }

            OnPropertyChanged(QSTGrundAustrittGueltigAbPropertyName);
            OnPropertyChanged(QSTGrundAustrittTypIDPropertyName);
        }
    }

    #endregion

    #region QSTGrundAustrittTypID

    public int? QSTGrundAustrittTypID
    {
        get => _qstGrundAustrittTypID;
        set
        {
            if (_qstGrundAustrittTypID == value) return;
            _qstGrundAustrittTypID = value;
            OnPropertyChanged(QSTGrundAustrittTypIDPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTSelectedGrundAustrittTyp

    /// <summary>
    /// The selected exit reason only notifies; it sets neither MDataChanged nor
    /// QSTGrundAustrittTypID.
    /// </summary>
    public AOLOQSTEMAAustrittsGrund QSTSelectedGrundAustrittTyp
    {
        get => _qstSelectedGrundAustrittTyp;
        set
        {
            if (_qstSelectedGrundAustrittTyp == value) return;

            _qstSelectedGrundAustrittTyp = value;
            OnPropertyChanged(QSTSelectedGrundAustrittTypPropertyName);
        }
    }

    #endregion

    #region QSTGrundAustrittGueltigAb

    public DateTime? QSTGrundAustrittGueltigAb
    {
        get => _qstGrundAustrittGueltigAb;
        set
        {
            if (_qstGrundAustrittGueltigAb == value) return;
            _qstGrundAustrittGueltigAb = value;
            OnPropertyChanged(QSTGrundAustrittGueltigAbPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTGrundZivilstand

    /// <summary>
    /// Civil-status reason: unchecking clears its valid-from date, and the date notification is
    /// raised whether or not it changed.
    /// </summary>
    public bool QSTGrundZivilstand
    {
        get => _qstGrundZivilstand;
        set
        {
            if (_qstGrundZivilstand == value) return;
            _qstGrundZivilstand = value;
            OnPropertyChanged(QSTGrundZivilstandPropertyName);
            MDataChanged = true;

            if (!_qstGrundZivilstand)
            {
                QSTGrundZivilstandGueltigAb = null;
            }

            OnPropertyChanged(QSTGrundZivilstandGueltigAbPropertyName);
        }
    }

    #endregion

    #region QSTGrundZivilstandGueltigAb

    public DateTime? QSTGrundZivilstandGueltigAb
    {
        get => _qstGrundZivilstandGueltigAb;
        set
        {
            if (_qstGrundZivilstandGueltigAb == value) return;
            _qstGrundZivilstandGueltigAb = value;
            OnPropertyChanged(QSTGrundZivilstandGueltigAbPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTGrundArbeitPartner

    /// <summary>
    /// Partner-work reason follows the same flag-plus-date rule: unchecking clears the date.
    /// </summary>
    public bool QSTGrundArbeitPartner
    {
        get => _qstGrundArbeitPartner;
        set
        {
            if (_qstGrundArbeitPartner == value) return;
            _qstGrundArbeitPartner = value;
            OnPropertyChanged(QSTGrundArbeitPartnerPropertyName);
            MDataChanged = true;

            if (!_qstGrundArbeitPartner)
            {
                QSTGrundArbeitPartnerGueltigAb = null;
            }

            OnPropertyChanged(QSTGrundArbeitPartnerGueltigAbPropertyName);
        }
    }

    #endregion

    #region QSTGrundArbeitPartnerGueltigAb

    public DateTime? QSTGrundArbeitPartnerGueltigAb
    {
        get => _qstGrundArbeitPartnerGueltigAb;
        set
        {
            if (_qstGrundArbeitPartnerGueltigAb == value) return;
            _qstGrundArbeitPartnerGueltigAb = value;
            OnPropertyChanged(QSTGrundArbeitPartnerGueltigAbPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTGrundArbeitPartnerItalien

    /// <summary>
    /// Separate flag with its own date; unchecking clears only that date, not
    /// QSTGrundArbeitPartnerGueltigAb.
    /// </summary>
    public bool QSTGrundArbeitPartnerItalien
    {
        get => _qstGrundArbeitPartnerItalien;
        set
        {
            if (_qstGrundArbeitPartnerItalien == value) return;
            _qstGrundArbeitPartnerItalien = value;
            OnPropertyChanged(QSTGrundArbeitPartnerItalienPropertyName);
            MDataChanged = true;

            if (!_qstGrundArbeitPartnerItalien)
            {
                QSTGrundArbeitPartnerItalienGueltigAb = null;
            }

            OnPropertyChanged(QSTGrundArbeitPartnerItalienGueltigAbPropertyName);
        }
    }

    #endregion

    #region QSTGrundArbeitPartnerItalienGueltigAb

    public DateTime? QSTGrundArbeitPartnerItalienGueltigAb
    {
        get => _qstGrundArbeitPartnerItalienGueltigAb;
        set
        {
            if (_qstGrundArbeitPartnerItalienGueltigAb == value) return;
            _qstGrundArbeitPartnerItalienGueltigAb = value;
            OnPropertyChanged(QSTGrundArbeitPartnerItalienGueltigAbPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTGrundNebenerwerb

    /// <summary>
    /// Secondary-employment reason: unchecking clears its date and always re-raises the date
    /// notification.
    /// </summary>
    public bool QSTGrundNebenerwerb
    {
        get => _qstGrundNebenerwerb;
        set
        {
            if (_qstGrundNebenerwerb == value) return;
            _qstGrundNebenerwerb = value;
            OnPropertyChanged(QSTGrundNebenerwerbPropertyName);
            MDataChanged = true;

            if (!_qstGrundNebenerwerb)
            {
                QSTGrundNebenerwerbGueltigAb = null;
            }

            OnPropertyChanged(QSTGrundNebenerwerbGueltigAbPropertyName);
        }
    }

    #endregion

    #region QSTGrundNebenerwerbGueltigAb

    public DateTime? QSTGrundNebenerwerbGueltigAb
    {
        get => _qstGrundNebenerwerbGueltigAb;
        set
        {
            if (_qstGrundNebenerwerbGueltigAb == value) return;
            _qstGrundNebenerwerbGueltigAb = value;
            OnPropertyChanged(QSTGrundNebenerwerbGueltigAbPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTGrundWohnadresse

    /// <summary>
    /// Home-address reason: unchecking clears QSTGrundWohnadresseGueltigAb, which is stored in
    /// _astGrundWohnadresseGueltigAb.
    /// </summary>
    public bool QSTGrundWohnadresse
    {
        get => _qstGrundWohnadresse;
        set
        {
            if (_qstGrundWohnadresse == value) return;
            _qstGrundWohnadresse = value;
            OnPropertyChanged(QSTGrundWohnadressePropertyName);
            MDataChanged = true;

            if (!_qstGrundWohnadresse)
            {
                QSTGrundWohnadresseGueltigAb = null;
            }

            OnPropertyChanged(QSTGrundWohnadresseGueltigAbPropertyName);
        }
    }

    #endregion

    #region QSTGrundWohnadresseGueltigAb

    public DateTime? QSTGrundWohnadresseGueltigAb
    {
        get => _astGrundWohnadresseGueltigAb;
        set
        {
            if (_astGrundWohnadresseGueltigAb == value) return;
            _astGrundWohnadresseGueltigAb = value;
            OnPropertyChanged(QSTGrundWohnadresseGueltigAbPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTGrundKinderabzug

    /// <summary>
    /// Child-deduction reason: unchecking clears its valid-from date.
    /// </summary>
    public bool QSTGrundKinderabzug
    {
        get => _qstGrundKinderabzug;
        set
        {
            if (_qstGrundKinderabzug == value) return;
            _qstGrundKinderabzug = value;
            OnPropertyChanged(QSTGrundKinderabzugPropertyName);
            MDataChanged = true;

            if (!_qstGrundKinderabzug)
            {
                QSTGrundKinderabzugGueltigAb = null;
            }

            OnPropertyChanged(QSTGrundKinderabzugGueltigAbPropertyName);
        }
    }

    #endregion

    #region QSTGrundKinderabzugGueltigAb

    public DateTime? QSTGrundKinderabzugGueltigAb
    {
        get => _qstGrundKinderabzugGueltigAb;
        set
        {
            if (_qstGrundKinderabzugGueltigAb == value) return;
            _qstGrundKinderabzugGueltigAb = value;
            OnPropertyChanged(QSTGrundKinderabzugGueltigAbPropertyName);
            MDataChanged = true;
        }
    }

    #endregion

    #region QSTGrundKirchensteuer

    /// <summary>
    /// Church-tax reason: unchecking sets QSTGrundKirchensteuerGueltigAb to null through its
    /// setter, and the date notification follows either way.
    /// </summary>
    public bool QSTGrundKirchensteuer
    {
        get => _qstGrundKirchensteuer;
        set
        {
            if (_qstGrundKirchensteuer == value) return;
            _qstGrundKirchensteuer = value;
            OnPropertyChanged(QSTGrundKirchensteuerPropertyName);
            MDataChanged = true;

            if (!_qstGrundKirchensteuer)
            {
                QSTGrundKirchensteuerGueltigAb = null;
            }

            OnPropertyChanged(QSTGrundKirchensteuerGueltigAbPropertyName);
        }
    }

    #endregion
}
