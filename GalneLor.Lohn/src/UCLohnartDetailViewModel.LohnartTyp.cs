/*
 * Handles a change of Lohnart type in the detail form. The LohnartTypSelectedItem setter stores
 * the new type, marks the data as changed and reloads the calculation types for that type. It then
 * goes by type ID: it sets defaults, clears fields the type does not use and adjusts visibility
 * flags. For Bruttolohn and SonstigeZulagen it also opens a short-lived client database context
 * and rebuilds the list of other active, AHV/ALV-liable Lohnarten of the same type for the current
 * calendar year. The type cases pick their default calculation type from ListBerechnungsTyp, so
 * that list is filled before the switch, and VisibilityFelderAnhandLohnartTyp finishes the layout
 * afterwards.
 */
using GalneLor.Datenbank;
using AOLOLohnartTypEnums = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartTyp;
using AOLOLohnartBerechnungsTypEnums = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp;
using AOLOLohnartPlusMinusTypEnums = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartPlusMinusTyp;
using AOLOLohnartBruttoNettoLohnkomponenteEnums = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartBruttoNettoLohnkomponente;
using AOLOLohnartAuszahlungsrelevantEnums = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartAuszahlungsrelevant;
using AOLOLohnartPeriodizitaetEnums = GalneLor.Model.AMAMOLOLohnart.AMAMOEnumLohnartPeriodizitaet;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCLohnartDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region PROPERTYS  

        /// <summary>
        /// Selected Lohnart type. Assigning a new type resets much of the form, so values entered
        /// for fields the new type does not use are lost. Assigning null only stores the value,
        /// notifies and sets MDataChanged: no field is reset and no visibility is recalculated.
        /// </summary>
        public AOLOLohnartTyp LohnartTypSelectedItem
        {
            get
            {
                return this._lohnartTypSelectedItem;
            }

            set
            {
                // An equal value returns early, so selecting the same type again raises no
                // notification, does not mark the data as changed and resets nothing.
                if (this._lohnartTypSelectedItem == value)
                {
                    return;
                }

                // The field is written before the notification so that handlers reading the
                // property see the new type. MDataChanged is set before any dependent field is
                // touched, and the reset cascade below runs only after that.
                this._lohnartTypSelectedItem = value;
                base.OnPropertyChanged(LohnartTypSelectedItemPropertyName);
                MDataChanged = true;

                if (this._lohnartTypSelectedItem != null)
                {
                    // Loaded before the switch because each case below picks its default
                    // calculation type from this list, and the entries it holds depend on the type
                    // ID passed here.
                    ListBerechnungsTyp = AOLOLohnartBerechnungsTyp.GetListLohnartBerechungsTyp(this._lohnartTypSelectedItem.ID);

                    // Only the four handled type IDs change dependent fields. Any other ID skips
                    // the switch and goes straight to VisibilityFelderAnhandLohnartTyp.
                    switch (this._lohnartTypSelectedItem.ID)
                    {
                        // Bruttolohn: the "not in gross pay" option is shown and preset to false,
                        // and the employer posting tab is hidden.
                        case (int)AOLOLohnartTypEnums.Bruttolohn:
                            VisibilityFibuTabArbeitgeber = Visibility.Hidden;
                            VisibilityNichtInBruttolohn = true;

                            NichtInBruttolohn = false;

                            // When the list is null, the current calculation type is left
                            // untouched. When no entry has the MengeAnsatz ID, List.Find returns
                            // null and the selection becomes empty.
                            if (this.ListBerechnungsTyp != null)
                            {
                                this.BerechnungsTypSelectedItem = this.ListBerechnungsTyp.Find(f => f.ID == (int)AOLOLohnartBerechnungsTypEnums.MengeAnsatz);
                            }

                            // Only a missing value is defaulted to false; a flag the user already
                            // set to true or false is kept.
                            if (this.FibuKeineAuswirkungAktiv == null)
                            {
                                this.FibuKeineAuswirkungAktiv = false;
                            }

                            // FibuKonto itself is kept; only the employer account and the posting
                            // text are cleared.
                            this.FibuKontoAG = null;
                            this.FibuBuchungstext = string.Empty;

                            if (this.ListPlusMinusTyp != null)
                            {
                                // Zunahme is preselected for this type, while Abzuege gets
                                // Abnahme.
                                this.PlusMinusTypSelectedItem = this.ListPlusMinusTyp.Find(f => f.ID == (int)AOLOLohnartPlusMinusTypEnums.Zunahme);
                            }

                            // The context lives only for this query. The filtered sequence is
                            // passed to the new collection inside the using block, while the
                            // context is still open.
                            using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                                // Offers as percentage bases only Lohnarten of the current
                                // calendar year that are active, of type Bruttolohn and
                                // AHV/ALV-liable. The Lohnart being edited is excluded by its
                                // number. Example: with LohnartNr 1000, an active liable
                                // Bruttolohn 1000 is left out and an active liable Bruttolohn 1010
                                // is listed.
                                this.ListBerechnungsProzentLohnart = new(AMADBLOLohnart.SelectAll(context, AALGlobal.GLLOKalenderJahr).Where(w => w.AMALAStatus && w.AMALALohnartTyp == (int)AOLOLohnartTypEnums.Bruttolohn && w.AMALAAHVALVPflichtig == true && w.AMALALohnartNr != this.LohnartNr));
                            }

                            // This guarded clear and the ones below only assign when a value is
                            // present, so the setter is not run for a selection that is already
                            // empty.
                            if (this.BerechnungsAutoGenSubTypSelectedItem != null)
                            {
                                this.BerechnungsAutoGenSubTypSelectedItem = null;
                            }

                            this.AutoGenQSTDetail = string.Empty;
                            this.AutoGenQSTDetailSelectedItem = null;

                            this.QSTDetailSonstigeAbzuege = string.Empty;
                            this.QSTDetailSonstigeAbzuegeSelectedItem = null;

                            // All six referenced Lohnart numbers for basis, wage, non-liable part
                            // and source-tax rate income are cleared for Bruttolohn.
                            this.BasisLANr = null;
                            this.LohnLANr = null;
                            this.NichtPflichtigLANr = null;
                            this.QSTSatzbestimmendesEinkommenLANr = null;
                            this.QSTSBLohnPeriodischLANr = null;
                            this.QSTSBLohnAperiodischLANr = null;

                            //**************************************
                            //Sozialabzüge                           

                            this.AHVALVPflichtig = true;
                            // Together with AHVALVPflichtig above, all five social insurance
                            // liabilities are set to true for gross pay, overwriting any earlier
                            // choice.
                            this.KTGPflichtig = true;
                            this.UVGPflichtig = true;
                            this.UVGZPflichtig = true;
                            this.BVGPflichtig = true;
                            //**************************************

                            this.Monatslohn13Pflichtig = false;
                            // Assigning null before true makes the second assignment a change even
                            // when the value was already true.
                            this.QSTPflichtig = null;
                            this.QSTPflichtig = true;

                            // The three defaults below (Brutto, payout-relevant Ja, periodicity
                            // Immer) apply only when nothing is selected yet and the list is
                            // loaded, so an existing choice survives the type change.
                            if (this.BruttoNettoLohnkomponenteSelectedItem == null && this.ListBruttoNettoLohnkomponente != null)
                            {
                                this.BruttoNettoLohnkomponenteSelectedItem = this.ListBruttoNettoLohnkomponente.Find(f => f.ID == (int)AOLOLohnartBruttoNettoLohnkomponenteEnums.Brutto);
                            }

                            if (this.AuszahlungsrelevantSelectedItem == null && this.ListAuszahlungsrelevant != null)
                            {
                                this.AuszahlungsrelevantSelectedItem = this.ListAuszahlungsrelevant.Find(f => f.ID == (int)AOLOLohnartAuszahlungsrelevantEnums.Ja);
                            }

                            if (this.PeriodizitaetSelectedItem == null && this.ListPeriodizitaet != null)
                            {
                                this.PeriodizitaetSelectedItem = this.ListPeriodizitaet.Find(f => f.ID == (int)AOLOLohnartPeriodizitaetEnums.Immer);
                            }

                            // Called after all fields above are set, so it sees this type's final
                            // values. The Hilfszeilen case does not call it.
                            SetFibuKomponenetenFelderPseudo();
                            break;
                        case (int)AOLOLohnartTypEnums.Abzuege:
                            ListBerechnungsAutoGenSubTyp = AOLOLohnartBerechnungsAutoGenSubTyp.GetListLohnartBerechungsAutoGenSubTyp(true, true);
                            // Only Abzuege makes the employer tab visible; the other three handled
                            // types hide it.
                            VisibilityFibuTabArbeitgeber = Visibility.Visible;
                            VisibilityNichtInBruttolohn = false;
                            NichtInBruttolohn = null;

                            if (this.ListBerechnungsTyp != null)
                            {
                                // Deductions default to the AutoGenVersicherungQST calculation
                                // type when the list contains it.
                                this.BerechnungsTypSelectedItem = this.ListBerechnungsTyp.Find(f => f.ID == (int)AOLOLohnartBerechnungsTypEnums.AutoGenVersicherungQST);
                            }

                            if (this.FibuKeineAuswirkungAktiv == null)
                            {
                                this.FibuKeineAuswirkungAktiv = false;
                            }

                            if (this.ListPlusMinusTyp != null)
                            {
                                // Abnahme is preselected here, where Bruttolohn and
                                // SonstigeZulagen get Zunahme.
                                this.PlusMinusTypSelectedItem = this.ListPlusMinusTyp.Find(f => f.ID == (int)AOLOLohnartPlusMinusTypEnums.Abnahme);
                            }

                            // The MengeAnsatz, FAKZulage, Automatisch, Totale and Basen sub-type
                            // selections are all cleared; the AutoGen sub-type is not touched.
                            if (this.BerechnungsMengeAnsatzSubTypSelectedItem != null)
                            {
                                this.BerechnungsMengeAnsatzSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsFAKZulageSubTypSelectedItem != null)
                            {
                                this.BerechnungsFAKZulageSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsAutomatischSubTypSelectedItem != null)
                            {
                                this.BerechnungsAutomatischSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsTotaleSubTypSelectedItem != null)
                            {
                                this.BerechnungsTotaleSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsBasenSubTypSelectedItem != null)
                            {
                                this.BerechnungsBasenSubTypSelectedItem = null;
                            }

                            // The pro-rata method ID and its selected object are both reset so
                            // they cannot disagree.
                            this.LAProRataMethodeID = null;

                            if (this.SelectedLAProRataMethode != null)
                            {
                                this.SelectedLAProRataMethode = null;
                            }

                            // Unlike Bruttolohn, the basis, wage and source-tax reference numbers
                            // are not cleared here; only the holiday, public-holiday and
                            // 13th-month references are.
                            this.FerienentschaedigungLANr = null;
                            this.FeiertagsentschaedigungLANr = null;
                            this.Anteil13MonatslohnLANr = null;

                            //************************
                            this.AHVALVPflichtig = null;
                            // Social insurance liabilities become null here, as for Hilfszeilen,
                            // while SonstigeZulagen sets them to false.
                            this.KTGPflichtig = null;
                            this.UVGPflichtig = null;
                            this.UVGZPflichtig = null;
                            this.BVGPflichtig = null;

                            if (this.BVGPflichtigTypSelectedItem != null)
                            {
                                this.BVGPflichtigTypSelectedItem = null;
                            }

                            // The BVG factor is cleared together with the BVG liability type
                            // above.
                            this.BVGFaktor = null;
                            //************************

                            this.Monatslohn13Pflichtig = null;

                            // Source-tax liability is set to null once, without the
                            // null-then-value step used for Bruttolohn and SonstigeZulagen.
                            this.QSTPflichtig = null;
                            this.QSTDetail = string.Empty;

                            this.QSTDetailSonstigeAbzuege = string.Empty;
                            this.QSTDetailSonstigeAbzuegeSelectedItem = null;

                            if (this.QSTDetailSelectedItem != null)
                            {
                                this.QSTDetailSelectedItem = null;
                            }

                            // The source-tax rate-determination type and foreign-days type are
                            // each cleared both by ID and by selected item.
                            this.QSTSatzbestimmungTypID = null;

                            if (this.QSTSatzbestimmungTypSelectedItem != null)
                            {
                                this.QSTSatzbestimmungTypSelectedItem = null;
                            }

                            this.QSTAusscheidungAuslandtageTypID = null;

                            if (this.QSTAusscheidungAuslandtageTypSelectedItem != null)
                            {
                                this.QSTAusscheidungAuslandtageTypSelectedItem = null;
                            }

                            // Brutto/Netto component, payout relevance and periodicity are cleared
                            // together with their referenced Lohnart numbers. All twelve monthly
                            // periodicity flags are cleared too, so a deduction starts with none
                            // of these set.
                            if (this.BruttoNettoLohnkomponenteSelectedItem != null)
                            {
                                this.BruttoNettoLohnkomponenteSelectedItem = null;
                            }

                            this.BruttoNettoLohnkomponenteLANr = null;

                            if (this.AuszahlungsrelevantSelectedItem != null)
                            {
                                this.AuszahlungsrelevantSelectedItem = null;
                            }

                            this.AuszahlungsrelevantLANr = null;

                            if (this.PeriodizitaetSelectedItem != null)
                            {
                                this.PeriodizitaetSelectedItem = null;
                            }

                            this.PeriodizitaetJan = null;
                            this.PeriodizitaetFeb = null;
                            this.PeriodizitaetMar = null;
                            this.PeriodizitaetApr = null;
                            this.PeriodizitaetMai = null;
                            this.PeriodizitaetJun = null;
                            this.PeriodizitaetJul = null;
                            this.PeriodizitaetAug = null;
                            this.PeriodizitaetSep = null;
                            this.PeriodizitaetOkt = null;
                            this.PeriodizitaetNov = null;
                            this.PeriodizitaetDez = null;

                            SetFibuKomponenetenFelderPseudo();
                            break;
                        // SonstigeZulagen: like Bruttolohn, it defaults to MengeAnsatz and Zunahme
                        // and clears the employer posting fields, but "not in gross pay" is hidden
                        // and null.
                        case (int)AOLOLohnartTypEnums.SonstigeZulagen:
                            VisibilityFibuTabArbeitgeber = Visibility.Hidden;
                            VisibilityNichtInBruttolohn = false;

                            NichtInBruttolohn = null;

                            if (this.ListBerechnungsTyp != null)
                            {
                                this.BerechnungsTypSelectedItem = this.ListBerechnungsTyp.Find(f => f.ID == (int)AOLOLohnartBerechnungsTypEnums.MengeAnsatz);
                            }

                            if (this.FibuKeineAuswirkungAktiv == null)
                            {
                                this.FibuKeineAuswirkungAktiv = false;
                            }

                            // As for Bruttolohn, FibuKonto is kept; only the employer account and
                            // the posting text are cleared.
                            this.FibuKontoAG = null;
                            this.FibuBuchungstext = string.Empty;

                            if (this.ListPlusMinusTyp != null)
                            {
                                this.PlusMinusTypSelectedItem = this.ListPlusMinusTyp.Find(f => f.ID == (int)AOLOLohnartPlusMinusTypEnums.Zunahme);
                            }

                            using (AOMandantLohnContextCore context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(context);
                                // Same filter as for Bruttolohn but limited to SonstigeZulagen.
                                // Percentage bases come only from active, AHV/ALV-liable Lohnarten
                                // of this type, and the current number is excluded.
                                this.ListBerechnungsProzentLohnart = new(AMADBLOLohnart.SelectAll(context, AALGlobal.GLLOKalenderJahr).Where(w => w.AMALAStatus && w.AMALALohnartTyp == (int)AOLOLohnartTypEnums.SonstigeZulagen && w.AMALAAHVALVPflichtig == true && w.AMALALohnartNr != this.LohnartNr));
                            }

                            if (this.BerechnungsAutoGenSubTypSelectedItem != null)
                            {
                                this.BerechnungsAutoGenSubTypSelectedItem = null;
                            }

                            this.AutoGenQSTDetail = string.Empty;
                            this.AutoGenQSTDetailSelectedItem = null;

                            // All nine referenced Lohnart numbers, including the holiday and
                            // 13th-month references, are cleared for this type.
                            this.BasisLANr = null;
                            this.LohnLANr = null;
                            this.NichtPflichtigLANr = null;
                            this.QSTSatzbestimmendesEinkommenLANr = null;
                            this.QSTSBLohnPeriodischLANr = null;
                            this.QSTSBLohnAperiodischLANr = null;

                            this.FerienentschaedigungLANr = null;
                            this.FeiertagsentschaedigungLANr = null;
                            this.Anteil13MonatslohnLANr = null;

                            if (this.BerechnungsMengeAnsatzSubTypSelectedItem != null)
                            {
                                this.BerechnungsMengeAnsatzSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsFAKZulageSubTypSelectedItem != null)
                            {
                                this.BerechnungsFAKZulageSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsAutomatischSubTypSelectedItem != null)
                            {
                                this.BerechnungsAutomatischSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsTotaleSubTypSelectedItem != null)
                            {
                                this.BerechnungsTotaleSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsBasenSubTypSelectedItem != null)
                            {
                                this.BerechnungsBasenSubTypSelectedItem = null;
                            }

                            //**************************************
                            //Sozialabzüge  

                            this.AHVALVPflichtig = false;
                            // All five social insurance liabilities are set to false here, in
                            // contrast to null for Abzuege and Hilfszeilen and true for
                            // Bruttolohn.
                            this.KTGPflichtig = false;
                            this.UVGPflichtig = false;
                            this.UVGZPflichtig = false;
                            this.BVGPflichtig = false;

                            if (this.BVGPflichtigTypSelectedItem != null)
                            {
                                this.BVGPflichtigTypSelectedItem = null;
                            }
                            this.BVGFaktor = null;
                            //**************************************

                            this.Monatslohn13Pflichtig = false;
                            // As for Bruttolohn, null then false makes the last assignment a
                            // change, here ending on false.
                            this.QSTPflichtig = null;
                            this.QSTPflichtig = false;
                            this.QSTDetail = string.Empty;

                            if (this.QSTDetailSelectedItem != null)
                            {
                                this.QSTDetailSelectedItem = null;
                            }

                            this.QSTSatzbestimmungTypID = null;

                            if (this.QSTSatzbestimmungTypSelectedItem != null)
                            {
                                this.QSTSatzbestimmungTypSelectedItem = null;
                            }

                            this.QSTAusscheidungAuslandtageTypID = null;

                            if (this.QSTAusscheidungAuslandtageTypSelectedItem != null)
                            {
                                this.QSTAusscheidungAuslandtageTypSelectedItem = null;
                            }

                            // Brutto/Netto and payout relevance are cleared. Periodicity below is
                            // only defaulted to Immer when empty, and the monthly flags are not
                            // reset.
                            if (this.BruttoNettoLohnkomponenteSelectedItem != null)
                            {
                                this.BruttoNettoLohnkomponenteSelectedItem = null;
                            }

                            this.BruttoNettoLohnkomponenteLANr = null;

                            if (this.AuszahlungsrelevantSelectedItem != null)
                            {
                                this.AuszahlungsrelevantSelectedItem = null;
                            }

                            this.AuszahlungsrelevantLANr = null;

                            if (this.PeriodizitaetSelectedItem == null && this.ListPeriodizitaet != null)
                            {
                                this.PeriodizitaetSelectedItem = this.ListPeriodizitaet.Find(f => f.ID == (int)AOLOLohnartPeriodizitaetEnums.Immer);
                            }

                            SetFibuKomponenetenFelderPseudo();
                            break;
                        // Hilfszeilen: gets the AutoGen sub-type list built with (false, true) and
                        // defaults to the Totale calculation type. Every Fibu field, including
                        // FibuKonto and the plus/minus type, is cleared.
                        case (int)AOLOLohnartTypEnums.Hilfszeilen:
                            ListBerechnungsAutoGenSubTyp = AOLOLohnartBerechnungsAutoGenSubTyp.GetListLohnartBerechungsAutoGenSubTyp(false, true);
                            VisibilityFibuTabArbeitgeber = Visibility.Hidden;
                            VisibilityNichtInBruttolohn = false;

                            NichtInBruttolohn = null;

                            if (this.ListBerechnungsTyp != null)
                            {
                                this.BerechnungsTypSelectedItem = this.ListBerechnungsTyp.Find(f => f.ID == (int)AOLOLohnartBerechnungsTypEnums.Totale);
                            }

                            // This is the only case that sets the posting-impact flag to null
                            // instead of defaulting a missing value to false.
                            this.FibuKeineAuswirkungAktiv = null;
                            this.FibuKonto = null;
                            this.FibuKontoAG = null;
                            this.FibuBuchungstext = string.Empty;
                            // Set to null directly rather than looked up in ListPlusMinusTyp, so
                            // no plus/minus type stays selected.
                            this.PlusMinusTypSelectedItem = null;

                            this.BasisLANr = null;
                            this.LohnLANr = null;
                            this.NichtPflichtigLANr = null;
                            this.QSTSatzbestimmendesEinkommenLANr = null;
                            this.QSTSBLohnPeriodischLANr = null;
                            this.QSTSBLohnAperiodischLANr = null;

                            this.FerienentschaedigungLANr = null;
                            this.FeiertagsentschaedigungLANr = null;
                            this.Anteil13MonatslohnLANr = null;

                            // Only the MengeAnsatz, FAKZulage and Automatisch sub-types are
                            // cleared; the Totale and Basen sub-type selections are kept.
                            if (this.BerechnungsMengeAnsatzSubTypSelectedItem != null)
                            {
                                this.BerechnungsMengeAnsatzSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsFAKZulageSubTypSelectedItem != null)
                            {
                                this.BerechnungsFAKZulageSubTypSelectedItem = null;
                            }

                            if (this.BerechnungsAutomatischSubTypSelectedItem != null)
                            {
                                this.BerechnungsAutomatischSubTypSelectedItem = null;
                            }

                            this.LAProRataMethodeID = null;

                            if (this.SelectedLAProRataMethode != null)
                            {
                                this.SelectedLAProRataMethode = null;
                            }

                            //**************************************
                            //Sozialabzüge  

                            this.AHVALVPflichtig = null;
                            // Social insurance liabilities, the BVG type and the BVG factor are
                            // all cleared to null for helper lines.
                            this.KTGPflichtig = null;
                            this.UVGPflichtig = null;
                            this.UVGZPflichtig = null;
                            this.BVGPflichtig = null;

                            if (this.BVGPflichtigTypSelectedItem != null)
                            {
                                this.BVGPflichtigTypSelectedItem = null;
                            }
                            this.BVGFaktor = null;
                            //**************************************

                            this.Monatslohn13Pflichtig = null;
                            this.QSTPflichtig = null;

                            this.QSTDetail = string.Empty;

                            this.QSTDetailSonstigeAbzuege = string.Empty;
                            this.QSTDetailSonstigeAbzuegeSelectedItem = null;

                            this.QSTSatzbestimmungTypID = null;
                            if (this.QSTSatzbestimmungTypSelectedItem != null)
                            {
                                this.QSTSatzbestimmungTypSelectedItem = null;
                            }

                            this.QSTAusscheidungAuslandtageTypID = null;
                            if (this.QSTAusscheidungAuslandtageTypSelectedItem != null)
                            {
                                this.QSTAusscheidungAuslandtageTypSelectedItem = null;
                            }

                            if (this.QSTDetailSelectedItem != null)
                            {
                                this.QSTDetailSelectedItem = null;
                            }

                            if (this.BruttoNettoLohnkomponenteSelectedItem != null)
                            {
                                this.BruttoNettoLohnkomponenteSelectedItem = null;
                            }

                            this.BruttoNettoLohnkomponenteLANr = null;

                            if (this.AuszahlungsrelevantSelectedItem != null)
                            {
                                this.AuszahlungsrelevantSelectedItem = null;
                            }

                            this.AuszahlungsrelevantLANr = null;

                            if (this.PeriodizitaetSelectedItem != null)
                            {
                                this.PeriodizitaetSelectedItem = null;
                            }

                            // All twelve monthly periodicity flags are cleared, matching the
                            // Abzuege case.
                            this.PeriodizitaetJan = null;
                            this.PeriodizitaetFeb = null;
                            this.PeriodizitaetMar = null;
                            this.PeriodizitaetApr = null;
                            this.PeriodizitaetMai = null;
                            this.PeriodizitaetJun = null;
                            this.PeriodizitaetJul = null;
                            this.PeriodizitaetAug = null;
                            this.PeriodizitaetSep = null;
                            this.PeriodizitaetOkt = null;
                            this.PeriodizitaetNov = null;
                            this.PeriodizitaetDez = null;

                            // Only helper lines clear the statistics selections and the
                            // salary-certificate settings below.
                            this.StatistikJahrSelectedItem = null;
                            this.StatistikOktoberSelectedItem = null;
                            this.StatistikArbeitszeitSelectedItem = null;

                            this.LohnausweisZifferSelectedItem = null;

                            // LohnAusweisZiffer15Aktiv is set to false, not null. Its output type
                            // is cleared and its texts in all four languages are emptied.
                            this.LohnAusweisZiffer15Aktiv = false;
                            this.LohnausweisZiffer15AusgabeArtSelectedItem = null;
                            this.LohnAusweisZiffer15BezDE = string.Empty;
                            this.LohnAusweisZiffer15BezFR = string.Empty;
                            this.LohnAusweisZiffer15BezIT = string.Empty;
                            this.LohnAusweisZiffer15BezEN = string.Empty;
                            break;
                    }

                    // Runs for every non-null type, including IDs the switch does not handle,
                    // after all field values for the type have been set.
                    VisibilityFelderAnhandLohnartTyp(this._lohnartTypSelectedItem.ID);
                }
            }
        }

        /// <summary>
        /// Calculation types offered for the selected Lohnart type. The setter compares references,
        /// so assigning the same list instance again raises no notification, while a new list with
        /// equal contents does.
        /// </summary>
        public List<AOLOLohnartBerechnungsTyp> ListBerechnungsTyp
        {
            get
            {
                return this._listBerechnungsTyp;
            }
            set
            {
                if (this._listBerechnungsTyp == value)
                {
                    return;
                }

                this._listBerechnungsTyp = value;
                base.OnPropertyChanged(ListBerechnungsTypPropertyName);
            }
        }

        #endregion PROPERTYS
    }
}
