/*
 * Re-derives the wage-type form's visibility, enabled flags and default values whenever a
 * calculation type is selected, and wraps the item list used for the quantity-times-rate sub-type.
 * The setter works in fixed phases. First it stores the value and raises notifications. Then it
 * hides every optional section, enables every group and puts placeholder sub-type selections in
 * place. Next it fills empty flags from the currently selected wage type. Last, one branch per
 * calculation-type ID reopens its own sections and clears fields that do not apply. Results depend
 * on LohnartTypSelectedItem and the option lists already being set, so those should be populated
 * before a calculation type is assigned.
 */
#pragma warning disable IDE0060 // Nicht verwendete Parameter entfernen
#pragma warning disable IDE0059 // Unnötiger Wert: Dem Symbol wurde ein Wert zugewiesen.
using GalneLor.Datenbank;
using AOLOLohnartTypEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartTyp;
using AOLOLohnartBerechnungsTypEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp;
using AOLOLohnartPlusMinusTypEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartPlusMinusTyp;
using AOLOLohnartBruttoNettoLohnkomponenteEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartBruttoNettoLohnkomponente;
using AOLOLohnartAuszahlungsrelevantEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartAuszahlungsrelevant;
using AOLOLohnartPeriodizitaetEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartPeriodizitaet;
using AOLONLLAProRataMethodeEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLAProRataMethode;
using AOLOLohnartBerechnungsProzentSubTypEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp;
using AOLOLohnartBerechnungsFAKZulageSubTypEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsFAKZulageSubTyp;
using AOLOLohnartBerechnungsMengeAnsatzSubTypEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsMengeAnsatzSubTyp;
using AOLOLohnartBerechnungsIndividuellSubTypEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp;
using AOLOLohnartBerechnungsAutomatischSubTypEnum = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutomatischSubTyp;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using DevExpress.Xpf.Dialogs;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn;
public partial class UCLohnartDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    #region Initialize UC

    /// <summary>
    /// Selected calculation type. Assigning a new non-null value rebuilds much of the form state.
    /// Assigning null only stores it, notifies and marks the data changed, and leaves every other
    /// property as it was.
    /// </summary>
    public AOLOLohnartBerechnungsTyp? BerechnungsTypSelectedItem
    {
        get { return _berechnungsTypSelectedItem; }
        set
        {
            // Assigning the same value (by ==) again returns here, so the resets below are not
            // repeated and the record is not marked as changed.
            if (_berechnungsTypSelectedItem == value)
                return;

            // The field is written before any notification, so bindings that read the property
            // during OnPropertyChanged already see the new value.
            _berechnungsTypSelectedItem = value;

            // ObservableRecipient inherits OnPropertyChanged, which raises PropertyChanged with
            // this property name for WPF bindings.
            OnPropertyChanged(BerechnungsTypSelectedItemPropertyName);

            // Set on every change that gets past the equality guard, including a change to null.
            MDataChanged = true;

            // The dependent QSTDetailSonstigeAbzuege property is also announced, so bindings
            // re-read it after any calculation-type change.
            OnPropertyChanged(QSTDetailSonstigeAbzuegePropertyName);

            // set visibility
            if (_berechnungsTypSelectedItem != null)
            {
                #region Reset all Visibility

                // Baseline reset: each branch below starts from this state and only turns on what
                // it needs. A new branch added here has to reopen its own sections and would
                // otherwise find them hidden. VisibilityGroupAuswirkungLohnbasen and
                // VisibilityGroupPeriodizitaet are not reset here, so they keep their last value
                // until a branch sets them.
                VisibilityVorerfassung = false;
                VisibilityFAKZulageVorerfassung = Visibility.Collapsed;

                VisibilityGroupQSTLohnbasis = false;

                // Cleared because it belongs to the quantity-based section, which is hidden at
                // this point.
                Mengeneinheit = string.Empty;

                VisibilityBerechnungTypMengeAnsatz = false;

                VisibilityBerechnungsMengeAnsatzSubTyp = false;
                // The sub-type selections get a placeholder with ID 0 and an empty Bezeichnung
                // instead of null. Branches that use a sub-type then replace it with a real list
                // entry, and some later set it to null.
                BerechnungsMengeAnsatzSubTypSelectedItem = new AOLOLohnartBerechnungsMengeAnsatzSubTyp() { ID = 0, Bezeichnung = string.Empty };

                VisibilityLAProRataMethode = Visibility.Collapsed;

                VisibilityBerechnungsProzentSubTyp = false;
                BerechnungsProzentSubTypSelectedItem = new AOLOLohnartBerechnungsProzentSubTyp() { ID = 0, Bezeichnung = string.Empty };

                VisibilityBerechnungsAutoGenSubTyp = false;
                BerechnungsAutoGenSubTypSelectedItem = new AOLOLohnartBerechnungsAutoGenSubTyp() { ID = 0, Bezeichnung = string.Empty };

                VisibilityBerechnungsFAKZulageSubTyp = false;
                BerechnungsFAKZulageSubTypSelectedItem = new AOLOLohnartBerechnungsFAKZulageSubTyp() { ID = 0, Bezeichnung = string.Empty };

                VisibilityBerechnungsAutomatischSubTyp = false;
                BerechnungsAutomatischSubTypSelectedItem = new AOLOLohnartBerechnungsAutomatischSubTyp() { ID = 0, Bezeichnung = string.Empty };

                VisibilityBerechnungsTotaleSubTyp = false;
                BerechnungsTotaleSubTypSelectedItem = new AOLOLohnartBerechnungsTotaleSubTyp() { ID = 0, Bezeichnung = string.Empty };

                VisibilityBerechnungsBasenSubTyp = false;
                BerechnungsBasenSubTypSelectedItem = new AOLOLohnartBerechnungsBasenSubTyp() { ID = 0, Bezeichnung = string.Empty };

                VisibilityStatistikArbeitszeit = false;

                VisibilityBerechnungsIndividuellDetail = Visibility.Collapsed;

                // All groups start enabled. Only the automatic branches (IDs 7, 8 and 4) switch
                // some of them off again.
                EnabledGroupPlusMinus = true;
                EnabledGroupAuswirkungLohnbasen = true;
                EnabledMonatslohn13Pflichtig = true;
                EnabledGroupBruttoNetto = true;
                EnabledGroupAuszahlungsRelevant = true;
                EnabledGroupPeriodizitaet = true;
                EnabledGroupStatistik = true;
                EnabledGroupLohnausweisZiffer = true;
                #endregion

                // for individuell
                if (LohnartTypSelectedItem?.ID == 30)
                {
                    // ??= fills only flags that are still null, so values already loaded from an
                    // existing record survive. Flags the calculation-type branches later set to
                    // null are cleared regardless.
                    Vorerfassung ??= false;
                    // false
                    AHVALVPflichtig ??= false;
                    // false
                    UVGPflichtig ??= false;
                    // false
                    UVGZPflichtig ??= false;
                    // false
                    KTGPflichtig ??= false;
                    // false
                    BVGPflichtig ??= false;
                    // false
                    QSTPflichtig ??= false;
                    // false
                    Monatslohn13Pflichtig ??= false;

                    // A default is picked only when nothing is selected and the list is loaded.
                    // List.Find returns null when no item matches, so the selection can stay null.
                    if (PlusMinusTypSelectedItem == null && ListPlusMinusTyp != null)
                        PlusMinusTypSelectedItem = ListPlusMinusTyp.Find(f => f.ID == (int)AOLOLohnartPlusMinusTypEnum.Zunahme);

                    if (PeriodizitaetSelectedItem == null && ListPeriodizitaet != null)
                        PeriodizitaetSelectedItem = ListPeriodizitaet.Find(f => f.ID == (int)AOLOLohnartPeriodizitaetEnum.Monatlich);
                }
                // for Lohn
                else if (LohnartTypSelectedItem?.ID == 10)
                {
                    // false
                    Vorerfassung ??= false;
                    // true
                    AHVALVPflichtig ??= true;
                    // true
                    UVGPflichtig ??= true;
                    // true
                    UVGZPflichtig ??= true;
                    // true
                    KTGPflichtig ??= true;
                    // true
                    BVGPflichtig ??= true;
                    // true
                    QSTPflichtig ??= true;
                    // false
                    Monatslohn13Pflichtig ??= false;

                    // Each default below follows the same rule: it applies only when the selection
                    // is empty and its list exists, so an existing choice is never overwritten.
                    if (PlusMinusTypSelectedItem == null && ListPlusMinusTyp != null)
                        PlusMinusTypSelectedItem = ListPlusMinusTyp.Find(f => f.ID == (int)AOLOLohnartPlusMinusTypEnum.Zunahme);

                    if (BruttoNettoLohnkomponenteSelectedItem == null && ListBruttoNettoLohnkomponente != null)
                        BruttoNettoLohnkomponenteSelectedItem = ListBruttoNettoLohnkomponente.Find(f => f.ID == (int)AOLOLohnartBruttoNettoLohnkomponenteEnum.Brutto);

                    if (AuszahlungsrelevantSelectedItem == null && ListAuszahlungsrelevant != null)
                        AuszahlungsrelevantSelectedItem = ListAuszahlungsrelevant.Find(f => f.ID == (int)AOLOLohnartAuszahlungsrelevantEnum.Ja);

                    if (PeriodizitaetSelectedItem == null && ListPeriodizitaet != null)
                        PeriodizitaetSelectedItem = ListPeriodizitaet.Find(f => f.ID == (int)AOLOLohnartPeriodizitaetEnum.Monatlich);
                }

                // Exactly one branch runs, chosen by the ID of the new calculation type. The
                // trailing numbers are the IDs the branches are compared against. An ID that
                // matches no branch leaves only the baseline reset and the wage-type defaults in
                // effect.
                if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.Prozent) // 3
                {
                    #region Reset Visibility

                    // The individual sub-type is kept only by the IndividuellOhneVerknuepfung
                    // branch; every other branch clears it.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    // Vorerfassung is nulled first, so the ??= further down always sets it to
                    // false in this branch.
                    Vorerfassung = null;
                    Kinderspezifisch = null;
                    StatistikArbeitszeitSelectedItem = null;

                    if (LohnartTypSelectedItem is not null)
                    {
                        // Only these two wage types show the pro-rata method. For other wage types
                        // it stays collapsed, and the stored LAProRataMethodeID is left unchanged.
                        if (LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.Bruttolohn || LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.SonstigeZulagen)
                        {
                            VisibilityLAProRataMethode = Visibility.Visible;

                            // A missing method or the 30-day method is replaced with the
                            // effective-calendar-days method. Any other stored method is kept.
                            // Example: null becomes ProRataEffektiveKalenderTage, and
                            // ProRata30Tage becomes the same.
                            if (LAProRataMethodeID is null || LAProRataMethodeID == (int)AOLONLLAProRataMethodeEnum.ProRata30Tage)
                                LAProRataMethodeID = (int)AOLONLLAProRataMethodeEnum.ProRataEffektiveKalenderTage;
                        }
                    }
                    #endregion

                    // Because Vorerfassung was nulled above, this shows the field with false as
                    // its value.
                    VisibilityVorerfassung = true;
                    Vorerfassung ??= false;

                    VisibilityBerechnungsProzentSubTyp = true;
                    // The sub-type is forced to the predefined-value entry even if another one was
                    // chosen earlier. If the list is null, the ID 0 placeholder from the reset
                    // stays.
                    if (ListBerechnungsProzentSubTyp != null)
                        BerechnungsProzentSubTypSelectedItem = ListBerechnungsProzentSubTyp.Find(f => f.ID == (int)AOLOLohnartBerechnungsProzentSubTypEnum.VordefinierterWert);

                    // Enabled for Individuell
                    if (LohnartTypSelectedItem is not null && LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.SonstigeZulagen)
                    {
                        // These two groups are switched on only for SonstigeZulagen. Since the
                        // reset does not touch VisibilityGroupAuswirkungLohnbasen, it otherwise
                        // keeps its previous value.
                        VisibilityGroupAuswirkungLohnbasen = true;
                        VisibilityGroupQSTLohnbasis = true;
                    }
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.FAKZulage) // 5
                {
                    // Vorerfassung and the pro-rata method are cleared below, while
                    // Kinderspezifisch is only defaulted, so an existing false choice is kept.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    #region Reset Visibility

                    Vorerfassung = null;

                    StatistikArbeitszeitSelectedItem = null;

                    // The ID and the selected method object are both cleared. The object is
                    // assigned only when it is non-null, which avoids raising a change for a value
                    // that is already null.
                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    #endregion

                    VisibilityBerechnungsFAKZulageSubTyp = true;
                    // Like the percentage branch, the recurring sub-type replaces any earlier FAK
                    // sub-type when the list is available.
                    if (ListBerechnungsFAKZulageSubTyp != null)
                        BerechnungsFAKZulageSubTypSelectedItem = ListBerechnungsFAKZulageSubTyp.Find(f => f.ID == (int)AOLOLohnartBerechnungsFAKZulageSubTypEnum.Wiederkehrend);

                    // Kinderspezifisch is not nulled in this branch, so a value already set stays,
                    // and only null becomes true.
                    Kinderspezifisch ??= true;
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.MengeAnsatz) // 2
                {
                    // Quantity-times-rate branch. Vorerfassung is not nulled here, so an existing
                    // value is kept although its field stays hidden.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    #region Reset Visibility

                    Kinderspezifisch = null;

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    // The section is shown after the reset had hidden it. The sub-type selector
                    // inside it is shown only for Bruttolohn below.
                    VisibilityBerechnungTypMengeAnsatz = true;

                    VisibilityVorerfassung = false;
                    #endregion

                    if (LohnartTypSelectedItem is not null && LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.Bruttolohn)
                    {
                        VisibilityBerechnungsMengeAnsatzSubTyp = true;

                        // For Bruttolohn the hourly-wage sub-type is preselected, replacing the
                        // placeholder.
                        if (ListBerechnungsMengeAnsatzSubTyp != null)
                            BerechnungsMengeAnsatzSubTypSelectedItem = ListBerechnungsMengeAnsatzSubTyp.Find(f => f.ID == (int)AOLOLohnartBerechnungsMengeAnsatzSubTypEnum.Stundenlohn);
                    }
                    else
                    {
                        // For every other wage type, including none selected, the placeholder is
                        // replaced by null.
                        BerechnungsMengeAnsatzSubTypSelectedItem = null;
                    }

                    Vorerfassung ??= false;

                    // Enabled for Individuell
                    if (LohnartTypSelectedItem is not null && LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.SonstigeZulagen)
                    {
                        VisibilityGroupAuswirkungLohnbasen = true;
                        VisibilityGroupQSTLohnbasis = true;
                    }

                    // The working-time statistic is offered only for Bruttolohn.
                    // StatistikArbeitszeitSelectedItem is not cleared in this branch, so an
                    // earlier choice stays.
                    if (LohnartTypSelectedItem is not null && LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.Bruttolohn)
                        VisibilityStatistikArbeitszeit = true;
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.FixerBetrag) // 1
                {
                    // Fixed-amount branch. Its pro-rata handling matches the percentage branch,
                    // but the rest depends on whether the wage type is Abzuege.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    #region Reset Visibility

                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;

                    if (LohnartTypSelectedItem is not null)
                    {
                        if (LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.Bruttolohn || LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.SonstigeZulagen)
                        {
                            VisibilityLAProRataMethode = Visibility.Visible;

                            if (LAProRataMethodeID is null || LAProRataMethodeID == (int)AOLONLLAProRataMethodeEnum.ProRata30Tage)
                                LAProRataMethodeID = (int)AOLONLLAProRataMethodeEnum.ProRataEffektiveKalenderTage;
                        }
                    }
                    #endregion

                    // A null wage type fails this test and takes the Abzuege path below.
                    if (LohnartTypSelectedItem != null && LohnartTypSelectedItem.ID != (int)AOLOLohnartTypEnum.Abzuege)
                    {
                        VisibilityVorerfassung = true;
                        // Vorerfassung is not nulled in this branch, so an existing value is kept
                        // and only null becomes false.
                        Vorerfassung ??= false;
                    }
                    else
                    {
                        // For Abzuege (or no wage type) the AutoGen sub-type is offered instead of
                        // Vorerfassung. Its list is rebuilt with arguments (true, false), unlike
                        // the (true, true) used by the QST branches.
                        VisibilityBerechnungsAutoGenSubTyp = true;
                        ListBerechnungsAutoGenSubTyp = AOLOLohnartBerechnungsAutoGenSubTyp.GetListLohnartBerechungsAutoGenSubTyp(true, false);
                        BerechnungsAutoGenSubTypSelectedItem = new AOLOLohnartBerechnungsAutoGenSubTyp() { ID = 0, Bezeichnung = string.Empty };

                        // Vorerfassung is cleared because its field stays hidden on this path, and
                        // Periodizitaet is shown with Monatlich as its default.
                        Vorerfassung = null;
                        VisibilityGroupPeriodizitaet = true;

                        if (PeriodizitaetSelectedItem == null && ListPeriodizitaet != null)
                            PeriodizitaetSelectedItem = ListPeriodizitaet.Find(f => f.ID == (int)AOLOLohnartPeriodizitaetEnum.Monatlich);
                    }

                    // Enabled for Individuell
                    if (LohnartTypSelectedItem is not null && LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.SonstigeZulagen)
                    {
                        VisibilityGroupAuswirkungLohnbasen = true;
                        VisibilityGroupQSTLohnbasis = true;
                    }
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.IndividuellOhneVerknuepfung) // 11
                {
                    // Individual calculation without a link. It is the only branch that keeps
                    // BerechnungsIndividuellSubTypSelectedItem, so a sub-type chosen earlier
                    // survives reselection.
                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;

                    Vorerfassung = null;

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    VisibilityGroupPeriodizitaet = true;

                    // The individual detail area and the periodicity group are shown after the
                    // reset had collapsed the detail area.
                    VisibilityBerechnungsIndividuellDetail = Visibility.Visible;

                    // A default sub-type is set only when none is chosen and the list has entries.
                    // Find may still return null if no entry has the FixerBetrag ID.
                    if (BerechnungsIndividuellSubTypSelectedItem == null && ListBerechnungsIndividuellSubTyp is not null && ListBerechnungsIndividuellSubTyp.Count > 0)
                        BerechnungsIndividuellSubTypSelectedItem = ListBerechnungsIndividuellSubTyp.Find(f => f.ID == (int)AOLOLohnartBerechnungsIndividuellSubTypEnum.FixerBetrag);

                    if (PeriodizitaetSelectedItem == null && ListPeriodizitaet != null)
                        PeriodizitaetSelectedItem = ListPeriodizitaet.Find(f => f.ID == (int)AOLOLohnartPeriodizitaetEnum.Monatlich);
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.AutoGenVersicherungQST) // 6
                {
                    // The branches for IDs 6, 12, 13 and 14 are identical: show the AutoGen
                    // sub-type with a freshly built (true, true) list and a placeholder selection,
                    // clear the optional fields, and hide and clear the periodicity.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    VisibilityBerechnungsAutoGenSubTyp = true;

                    // The list is rebuilt on each entry into this branch, so the Basen branch
                    // later reuses whichever list was built last.
                    ListBerechnungsAutoGenSubTyp = AOLOLohnartBerechnungsAutoGenSubTyp.GetListLohnartBerechungsAutoGenSubTyp(true, true);

                    BerechnungsAutoGenSubTypSelectedItem = new AOLOLohnartBerechnungsAutoGenSubTyp() { ID = 0, Bezeichnung = string.Empty };

                    #region Reset Visibility

                    Vorerfassung = null;
                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;
                    #endregion

                    // Periodicity does not apply here, so the group is hidden and any selection is
                    // dropped. The null check avoids an assignment when nothing is selected.
                    VisibilityGroupPeriodizitaet = false;
                    if (PeriodizitaetSelectedItem is not null)
                        PeriodizitaetSelectedItem = null;
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.QSTManuell) // 12
                {
                    // Same handling as the branch for ID 6.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    VisibilityBerechnungsAutoGenSubTyp = true;

                    ListBerechnungsAutoGenSubTyp = AOLOLohnartBerechnungsAutoGenSubTyp.GetListLohnartBerechungsAutoGenSubTyp(true, true);

                    BerechnungsAutoGenSubTypSelectedItem = new AOLOLohnartBerechnungsAutoGenSubTyp() { ID = 0, Bezeichnung = string.Empty };

                    #region Reset Visibility

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    Vorerfassung = null;
                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;
                    #endregion

                    VisibilityGroupPeriodizitaet = false;
                    if (PeriodizitaetSelectedItem is not null)
                        PeriodizitaetSelectedItem = null;
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.QSTKorrektur) // 13
                {
                    // Same handling as the branch for ID 6.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    VisibilityBerechnungsAutoGenSubTyp = true;

                    ListBerechnungsAutoGenSubTyp = AOLOLohnartBerechnungsAutoGenSubTyp.GetListLohnartBerechungsAutoGenSubTyp(true, true);

                    BerechnungsAutoGenSubTypSelectedItem = new AOLOLohnartBerechnungsAutoGenSubTyp() { ID = 0, Bezeichnung = string.Empty };

                    #region Reset Visibility

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    Vorerfassung = null;
                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;
                    #endregion

                    VisibilityGroupPeriodizitaet = false;
                    if (PeriodizitaetSelectedItem is not null)
                        PeriodizitaetSelectedItem = null;
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.QSTKirchensteuer) // 14
                {
                    // Same handling as the branch for ID 6.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    VisibilityBerechnungsAutoGenSubTyp = true;

                    ListBerechnungsAutoGenSubTyp = AOLOLohnartBerechnungsAutoGenSubTyp.GetListLohnartBerechungsAutoGenSubTyp(true, true);

                    BerechnungsAutoGenSubTypSelectedItem = new AOLOLohnartBerechnungsAutoGenSubTyp() { ID = 0, Bezeichnung = string.Empty };

                    #region Reset Visibility

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    Vorerfassung = null;
                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;
                    #endregion

                    VisibilityGroupPeriodizitaet = false;
                    if (PeriodizitaetSelectedItem is not null)
                        PeriodizitaetSelectedItem = null;
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.AutoAusgleichGeldwerterLeistungen) // 7
                {
                    // The branches for IDs 7 and 8 are identical. They lock the periodicity,
                    // statistics and Lohnausweis groups and clear every value in them, so the
                    // locked groups show no stale data.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    EnabledGroupPeriodizitaet = false;
                    EnabledGroupStatistik = false;
                    EnabledGroupLohnausweisZiffer = false;

                    #region Reset Visibility

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    Vorerfassung = null;
                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;

                    PeriodizitaetSelectedItem = null;

                    StatistikJahrSelectedItem = null;
                    StatistikOktoberSelectedItem = null;
                    StatistikArbeitszeitSelectedItem = null;

                    LohnausweisZifferSelectedItem = null;

                    // The Ziffer 15 output is turned off, and its type and all four language texts
                    // are emptied together so they stay consistent.
                    LohnAusweisZiffer15Aktiv = false;
                    LohnausweisZiffer15AusgabeArtSelectedItem = null;

                    LohnAusweisZiffer15BezDE = string.Empty;
                    LohnAusweisZiffer15BezFR = string.Empty;
                    LohnAusweisZiffer15BezIT = string.Empty;
                    LohnAusweisZiffer15BezEN = string.Empty;

                    #endregion

                    // Disabled for Individuell
                    if (LohnartTypSelectedItem is not null && LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.SonstigeZulagen)
                    {

                        #region Reset Visibility

                        // For SonstigeZulagen the tax and insurance data is also wiped. Each ID is
                        // cleared before its selected item, and the items are assigned only when
                        // non-null. The insurance flags become null rather than false, so the ??=
                        // defaults above can fill them again on a later selection.
                        VisibilityGroupAuswirkungLohnbasen = false;

                        QSTDetail = string.Empty;
                        QSTDetailSelectedItem = null;

                        QSTSatzbestimmungTypID = null;
                        if (QSTSatzbestimmungTypSelectedItem is not null)
                            QSTSatzbestimmungTypSelectedItem = null;

                        QSTAusscheidungAuslandtageTypID = null;
                        if (QSTAusscheidungAuslandtageTypSelectedItem is not null)
                            QSTAusscheidungAuslandtageTypSelectedItem = null;

                        VisibilityGroupQSTLohnbasis = false;

                        QSTDetailSonstigeAbzuege = string.Empty;
                        QSTDetailSonstigeAbzuegeSelectedItem = null;

                        AHVALVPflichtig = null;
                        UVGPflichtig = null;
                        UVGZPflichtig = null;
                        KTGPflichtig = null;
                        BVGPflichtig = null;
                        BVGPflichtigTypSelectedItem = null;
                        QSTPflichtig = null;
                        Monatslohn13Pflichtig = null;

                        #endregion
                    }
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.Vorschuss) // 8
                {
                    // Same handling as the branch for ID 7, including the extra reset for
                    // SonstigeZulagen.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    EnabledGroupPeriodizitaet = false;
                    EnabledGroupStatistik = false;
                    EnabledGroupLohnausweisZiffer = false;

                    #region Reset Visibility

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    Vorerfassung = null;
                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;

                    PeriodizitaetSelectedItem = null;

                    StatistikJahrSelectedItem = null;
                    StatistikOktoberSelectedItem = null;
                    StatistikArbeitszeitSelectedItem = null;

                    LohnausweisZifferSelectedItem = null;

                    LohnAusweisZiffer15Aktiv = false;

                    LohnausweisZiffer15AusgabeArtSelectedItem = null;

                    LohnAusweisZiffer15BezDE = string.Empty;
                    LohnAusweisZiffer15BezFR = string.Empty;
                    LohnAusweisZiffer15BezIT = string.Empty;
                    LohnAusweisZiffer15BezEN = string.Empty;

                    #endregion

                    // Disabled for Individuell
                    if (LohnartTypSelectedItem is not null && LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.SonstigeZulagen)
                    {
                        #region Reset Visibility

                        // Same tax and insurance reset as in the branch for ID 7.
                        VisibilityGroupAuswirkungLohnbasen = false;

                        QSTDetail = string.Empty;
                        QSTDetailSelectedItem = null;

                        QSTSatzbestimmungTypID = null;
                        if (QSTSatzbestimmungTypSelectedItem is not null)
                            QSTSatzbestimmungTypSelectedItem = null;

                        QSTAusscheidungAuslandtageTypID = null;
                        if (QSTAusscheidungAuslandtageTypSelectedItem is not null)
                            QSTAusscheidungAuslandtageTypSelectedItem = null;

                        VisibilityGroupQSTLohnbasis = false;

                        QSTDetailSonstigeAbzuege = string.Empty;
                        QSTDetailSonstigeAbzuegeSelectedItem = null;

                        AHVALVPflichtig = null;
                        UVGPflichtig = null;
                        UVGZPflichtig = null;
                        KTGPflichtig = null;
                        BVGPflichtig = null;
                        BVGPflichtigTypSelectedItem = null;
                        QSTPflichtig = null;
                        Monatslohn13Pflichtig = null;

                        #endregion
                    }
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.AutomatischHilfslohnart) // 4
                {
                    // Automatic helper wage type: plus/minus, base effects, 13th-month liability,
                    // statistics and Lohnausweis are locked. Periodicity stays enabled here,
                    // unlike in the branches for IDs 7 and 8.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    // Only the enabled state changes. Unlike the branches for IDs 7 and 8, this
                    // one does not clear the values held in these groups.
                    EnabledGroupPlusMinus = false;
                    EnabledGroupAuswirkungLohnbasen = false;
                    EnabledMonatslohn13Pflichtig = false;

                    EnabledGroupStatistik = false;
                    EnabledGroupLohnausweisZiffer = false;

                    // The sub-type selector appears only for Bruttolohn, preset to surcharges on
                    // hourly wage. Other wage types get null instead of the placeholder.
                    if (LohnartTypSelectedItem is not null && LohnartTypSelectedItem.ID == (int)AOLOLohnartTypEnum.Bruttolohn)
                    {
                        VisibilityBerechnungsAutomatischSubTyp = true;
                        if (ListBerechnungsAutomatischSubTyp != null)
                            BerechnungsAutomatischSubTypSelectedItem = ListBerechnungsAutomatischSubTyp.Find(f => f.ID == (int)AOLOLohnartBerechnungsAutomatischSubTypEnum.ZuschlaegeStundenlohn);
                    }
                    else
                        BerechnungsAutomatischSubTypSelectedItem = null;

                    #region Reset Visibility

                    // The optional fields are cleared as in the other automatic branches.
                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    Vorerfassung = null;
                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;

                    StatistikArbeitszeitSelectedItem = null;

                    #endregion
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.Totale) // 9
                {
                    // Totals branch: shows the totals sub-type with a placeholder. The AutoGen
                    // placeholder set by the reset is then replaced with null.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    VisibilityBerechnungsTotaleSubTyp = true;
                    // A new placeholder is assigned even though the reset already did so, so the
                    // selector never keeps an earlier real selection.
                    BerechnungsTotaleSubTypSelectedItem = new AOLOLohnartBerechnungsTotaleSubTyp() { ID = 0, Bezeichnung = string.Empty };

                    #region Reset Visibility

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    Vorerfassung = null;

                    BerechnungsAutoGenSubTypSelectedItem = null;

                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;
                    #endregion
                }
                else if (_berechnungsTypSelectedItem.ID == (int)AOLOLohnartBerechnungsTypEnum.Basen) // 10
                {
                    // Basen branch: shows the AutoGen sub-type selector, not the Basen one, which
                    // stays hidden from the reset. The AutoGen list is not rebuilt here, so it
                    // holds whatever the last AutoGen-building branch left.
                    BerechnungsIndividuellSubTypSelectedItem = null;

                    VisibilityBerechnungsAutoGenSubTyp = true;
                    BerechnungsAutoGenSubTypSelectedItem = new AOLOLohnartBerechnungsAutoGenSubTyp() { ID = 0, Bezeichnung = string.Empty };

                    #region Reset Visibility

                    LAProRataMethodeID = null;
                    if (SelectedLAProRataMethode is not null)
                        SelectedLAProRataMethode = null;

                    Vorerfassung = null;
                    // The totals placeholder from the reset is replaced with null, mirroring how
                    // the totals branch clears the AutoGen selection.
                    BerechnungsTotaleSubTypSelectedItem = null;

                    Kinderspezifisch = null;

                    StatistikArbeitszeitSelectedItem = null;
                    #endregion
                }
            }
        }
    }
    #endregion

    #region Propertys

    #region BerechnungsTyp

    /// <summary>
    /// Option list for the quantity-times-rate sub-type. The MengeAnsatz branch looks up its
    /// Stundenlohn default in it, and while it is null no default is chosen.
    /// </summary>
    public List<AOLOLohnartBerechnungsMengeAnsatzSubTyp>? ListBerechnungsMengeAnsatzSubTyp
    {
        get { return _listBerechnungsMengeAnsatzSubTyp; }
        set
        {
            // Reference comparison: assigning the same list instance does nothing, while a new
            // instance with equal content still raises a notification.
            if (_listBerechnungsMengeAnsatzSubTyp == value)
                return;

            _listBerechnungsMengeAnsatzSubTyp = value;

            // Replacing the list does not change BerechnungsMengeAnsatzSubTypSelectedItem. The
            // selection may then refer to an item that is not in the new list.
            OnPropertyChanged(ListBerechnungsMengeAnsatzSubTypPropertyName);
        }
    }
    #endregion
    #endregion
}
