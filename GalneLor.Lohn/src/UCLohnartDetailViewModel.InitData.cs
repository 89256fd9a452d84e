/*
 * Loads one wage type (Lohnart) into this view model's bindable properties, or fills them with
 * defaults when a new one is being created. GetLohnart is the entry point: with no record it
 * creates an empty one and calls InitData, otherwise it reads the record and its language texts
 * from the mandant database through short-lived contexts. A copy mode, read from StartKopierModus,
 * takes the record's settings but blanks its number and the wage-type references. The private
 * MNeuModus flag collects the outcome and is copied to NeuModus only at the very end.
 * VisibilityFelderAnhandLohnartTyp separately shows or hides the form's field groups for a given
 * wage-type type.
 */
#nullable disable

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    public partial class UCLohnartDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Initialsiert die Daten beim "Neu"-Modus
        /// </summary>
        private void InitData()
        {
            // Number 0 marks a wage type that has no number yet; GetLohnart uses the same value
            // when copying.
            LohnartNr = 0;
            Bezeichnung = string.Empty;

            // The lookup lists may not be loaded yet, so each default selection is guarded.
            // List.Find returns null when no entry has the requested ID, so a missing ID 10 leaves
            // the selection empty rather than failing.
            if (ListLohnartTyp != null)
            {
                LohnartTypSelectedItem = ListLohnartTyp.Find(f => f.ID == 10);
            }

            if (ListBerechnungsTyp != null)
            {
                BerechnungsTypSelectedItem = ListBerechnungsTyp.Find(f => f.ID == 1);
            }

            // The sub-type selections get placeholder objects with ID 0 and an empty text instead
            // of null. GetLohnart, by contrast, sets them to null before its lookups.
            BerechnungsMengeAnsatzSubTypSelectedItem = new AOLOLohnartBerechnungsMengeAnsatzSubTyp { ID = 0, Bezeichnung = string.Empty };
            BerechnungsProzentSubTypSelectedItem = new AOLOLohnartBerechnungsProzentSubTyp { ID = 0, Bezeichnung = string.Empty };
            BerechnungsAutoGenSubTypSelectedItem = new AOLOLohnartBerechnungsAutoGenSubTyp { ID = 0, Bezeichnung = string.Empty };
            // The tax-at-source detail is kept both as a text value and as a selected item, and
            // both are cleared together. The same applies to the other QST detail pairs below.
            AutoGenQSTDetail = string.Empty;
            AutoGenQSTDetailSelectedItem = null;
            BerechnungsFAKZulageSubTypSelectedItem = new AOLOLohnartBerechnungsFAKZulageSubTyp { ID = 0, Bezeichnung = string.Empty };
            BerechnungsAutomatischSubTypSelectedItem = new AOLOLohnartBerechnungsAutomatischSubTyp { ID = 0, Bezeichnung = string.Empty };
            BerechnungsTotaleSubTypSelectedItem = new AOLOLohnartBerechnungsTotaleSubTyp { ID = 0, Bezeichnung = string.Empty };
            BerechnungsBasenSubTypSelectedItem = new AOLOLohnartBerechnungsBasenSubTyp { ID = 0, Bezeichnung = string.Empty };
            QSTDetailSonstigeAbzuege = string.Empty;
            QSTDetailSonstigeAbzuegeSelectedItem = null;

            // In new mode the status starts as true and the insurance flags further down mostly
            // start as true, so a new wage type is active and liable by default until the user
            // changes it.
            Status = true;
            Vorerfassung = false;
            // The child-specific flag is set to null rather than false, which leaves it unset.
            Kinderspezifisch = null;
            FibuKeineAuswirkungAktiv = false;
            FibuKonto = null;
            FibuKontoAG = null;
            FibuBuchungstext = string.Empty;
            Mengeneinheit = string.Empty;
            BerechnungsProzentReferenz = null;
            BerechnungsProzentWert = null;
            BerechnungsProzentLANr = null;

            if (ListPlusMinusTyp != null)
            {
                PlusMinusTypSelectedItem = ListPlusMinusTyp.Find(f => f.ID == 1);
            }

            AHVALVPflichtig = true;
            UVGPflichtig = true;
            UVGZPflichtig = true;
            KTGPflichtig = true;
            BVGPflichtig = true;
            Monatslohn13Pflichtig = false;
            QSTPflichtig = true;
            QSTDetail = string.Empty;
            QSTDetailSelectedItem = null;

            LohnAusweis = null;
            LohnausweisZifferSelectedItem = null;
            LohnAusweisZiffer15Aktiv = false;
            LohnausweisZiffer15AusgabeArtSelectedItem = null;
            LohnAusweisZiffer15BezDE = string.Empty;
            LohnAusweisZiffer15BezFR = string.Empty;
            LohnAusweisZiffer15BezIT = string.Empty;
            LohnAusweisZiffer15BezEN = string.Empty;

            StatistikJahr = null;
            StatistikJahrSelectedItem = null;
            StatistikOktober = null;
            StatistikOktoberSelectedItem = null;
            StatistikArbeitszeit = null;
            StatistikArbeitszeitSelectedItem = null;

            // Clear empties the existing collection instance, so this step needs
            // ListLohnartSprachen to have been created beforehand.
            ListLohnartSprachen.Clear();
        }

        /// <summary>
        /// Sichtbarkeit von einzelnen Felder anhand des Lohnart-Typs aktiv/inaktiv stellen
        /// </summary>
        /// <param name="pLohnartTyp"></param>
        private void VisibilityFelderAnhandLohnartTyp(int pLohnartTyp)
        {
            // These are the defaults for every type. The switch below only overrides some of them,
            // and a type value not listed keeps exactly these settings.
            VisibilityGroupPlusMinus = true;
            VisibilityGroupAuswirkungLohnbasen = true;
            // Brutto/Netto is hidden by default, and no case in the switch turns it back on.
            VisibilityGroupBruttoNetto = false;
            VisibilityGroupAuszahlungsrelevant = true;
            VisibilityGroupQSTLohnbasis = true;
            VisibilityGroupStatistik = true;
            VisibilityGroupLohnausweisZiffer = true;

            // The account group depends only on the mandant's FiBu link setting held in
            // FibuVerknuepfung. It is visible for either of the two link kinds, with type 40 being
            // the only exception.
            if (FibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungMitGalneLorFinanz ||
                FibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungDritte)
                VisibilityGroupFibuKonto = true;
            else
                VisibilityGroupFibuKonto = false;

            // VisibilityGroupPeriodizitaet has no default above. Type 20, or any unlisted value,
            // leaves it as it was from an earlier call. Example for type 20 with a FiBu link:
            // plus/minus, statistics and Lohnausweis stay visible; the wage-base, Brutto/Netto,
            // payout and QST base groups are hidden.
            switch (pLohnartTyp)
            {
                // Type 10 hides only the QST wage-base group and shows periodicity; all other
                // groups keep the defaults set above.
                case 10:
                    VisibilityGroupQSTLohnbasis = false;
                    VisibilityGroupPeriodizitaet = true;
                    break;
                case 20:
                    VisibilityGroupAuswirkungLohnbasen = false;
                    VisibilityGroupBruttoNetto = false;
                    VisibilityGroupAuszahlungsrelevant = false;
                    VisibilityGroupQSTLohnbasis = false;
                    break;
                // Type 30 keeps the QST wage-base group visible, which type 10 hides, while hiding
                // the Brutto/Netto and payout groups.
                case 30:
                    VisibilityGroupAuswirkungLohnbasen = true;
                    VisibilityGroupBruttoNetto = false;
                    VisibilityGroupAuszahlungsrelevant = false;
                    VisibilityGroupPeriodizitaet = true;
                    break;
                // Type 40 hides every group this method controls, including the FiBu account group
                // decided above.
                case 40:
                    VisibilityGroupFibuKonto = false;
                    VisibilityGroupPlusMinus = false;
                    VisibilityGroupAuswirkungLohnbasen = false;
                    VisibilityGroupBruttoNetto = false;
                    VisibilityGroupAuszahlungsrelevant = false;
                    VisibilityGroupPeriodizitaet = false;
                    VisibilityGroupQSTLohnbasis = false;
                    VisibilityGroupStatistik = false;
                    VisibilityGroupLohnausweisZiffer = false;
                    break;
            }

        }

        /// <summary>
        /// Fills the form from the given wage type. A null argument starts a new one with defaults.
        /// A non-null one is reloaded from the database by its number and copied field by field
        /// into the bindable properties. Failures are logged and do not propagate, and NeuModus and
        /// the number notification are set in every case.
        /// </summary>
        private void GetLohnart(AMAMOLOLohnart pLohnart)
        {
            // Lohnart is cleared first, so a failed or empty lookup leaves null behind and not the
            // previously shown record.
            Lohnart = null;
            // This stays true unless a record is found and loaded outside copy mode, so a number
            // of 0, a record that is not found, or copy mode all end in new mode.
            MNeuModus = true;
            try
            {
                if (pLohnart != null)
                {
                    // A number of 0 or less skips the database. Lohnart then stays null, nothing
                    // below runs, and the form keeps its current values with NeuModus set to true.
                    if (pLohnart.AMALALohnartNr > 0)
                    {
                        // The context lives only for this single query and is disposed before the
                        // values are copied.
                        using (AOMandantLohnContextCore lAOMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // The connection is opened explicitly before the query is run.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lAOMandantLohnContextCore);
                            Lohnart = AMADBLOLohnart.SelectOne(lAOMandantLohnContextCore, pLohnart);
                        }
                    }

                    if (Lohnart != null)
                    {
                        // In copy mode the record's settings are taken over, but its number and
                        // every wage-type reference are blanked. MNeuModus stays true, so the copy
                        // is handled as a new wage type.
                        if (!StartKopierModus)
                        {
                            LohnartNr = Lohnart.AMALALohnartNr;

                            // Only for this one combination (type 10, calculation type 2,
                            // quantity/rate sub-type 2) are the record's base, wage and non-liable
                            // references shown as the three compensation numbers. Every other
                            // combination fills BasisLANr, LohnLANr and NichtPflichtigLANr from
                            // the same three record fields.
                            if (Lohnart.AMALALohnartTyp == 10 && Lohnart.AMALABerechnungsTyp == 2 && Lohnart.AMALABerechnungsMengeAnsatzSubTyp == 2)
                            {
                                FerienentschaedigungLANr = Lohnart.AMALABerechnungsBasisLANr;
                                FeiertagsentschaedigungLANr = Lohnart.AMALABerechnungsLohnLANr;
                                Anteil13MonatslohnLANr = Lohnart.AMALABerechnungsNichtPflichtigLANr;
                            }
                            else
                            {
                                BasisLANr = Lohnart.AMALABerechnungsBasisLANr;
                                LohnLANr = Lohnart.AMALABerechnungsLohnLANr;
                                NichtPflichtigLANr = Lohnart.AMALABerechnungsNichtPflichtigLANr;
                            }

                            QSTSatzbestimmendesEinkommenLANr = Lohnart.AMALABerechnungsQSTSatzEinkommenLANr;
                            QSTSBLohnPeriodischLANr = Lohnart.AMALABerechnungsQSTSBPeriodischLANr;
                            QSTSBLohnAperiodischLANr = Lohnart.AMALABerechnungsQSTSBAperiodischLANr;
                            // Being set here, before the remaining fields are copied, means an
                            // exception further down still ends with NeuModus false.
                            MNeuModus = false;
                        }
                        else
                        {
                            LohnartNr = 0;
                            BasisLANr = null;
                            LohnLANr = null;
                            NichtPflichtigLANr = null;
                            QSTSatzbestimmendesEinkommenLANr = null;
                            QSTSBLohnPeriodischLANr = null;
                            QSTSBLohnAperiodischLANr = null;
                            FerienentschaedigungLANr = null;
                            FeiertagsentschaedigungLANr = null;
                            Anteil13MonatslohnLANr = null;
                            // This writes null into the loaded record object itself, not into a
                            // view model property, so the copy does not keep the BVG contribution
                            // kind.
                            Lohnart.AMALABVGBeitragsArt = null;
                        }

                        Bezeichnung = Lohnart.AMALABezeichnung;

                        // Unlike the sub-type selections below, these two are not reset when their
                        // list is null, so they keep their previous selection in that case.
                        if (ListLohnartTyp != null)
                        {
                            LohnartTypSelectedItem = ListLohnartTyp.Find(f => f.ID == Lohnart.AMALALohnartTyp);
                        }

                        if (ListBerechnungsTyp != null)
                        {
                            BerechnungsTypSelectedItem = ListBerechnungsTyp.Find(f => f.ID == Lohnart.AMALABerechnungsTyp);
                        }

                        // Each selection follows the same pattern: set it to null first, then look
                        // it up only when both the record value and the list exist. A value with
                        // no matching list entry also ends as null through Find.
                        BerechnungsMengeAnsatzSubTypSelectedItem = null;
                        if (Lohnart.AMALABerechnungsMengeAnsatzSubTyp != null && ListBerechnungsMengeAnsatzSubTyp != null)
                        {
                            BerechnungsMengeAnsatzSubTypSelectedItem = ListBerechnungsMengeAnsatzSubTyp.Find(f => f.ID == Lohnart.AMALABerechnungsMengeAnsatzSubTyp);
                        }

                        BerechnungsProzentSubTypSelectedItem = null;
                        if (Lohnart.AMALABerechnungsProzentSubTyp != null && ListBerechnungsProzentSubTyp != null)
                        {
                            BerechnungsProzentSubTypSelectedItem = ListBerechnungsProzentSubTyp.Find(f => f.ID == Lohnart.AMALABerechnungsProzentSubTyp);
                        }

                        BerechnungsAutoGenSubTypSelectedItem = null;
                        if (Lohnart.AMALABerechnungsAutoGenSubTyp != null && ListBerechnungsAutoGenSubTyp != null)
                        {
                            BerechnungsAutoGenSubTypSelectedItem = ListBerechnungsAutoGenSubTyp.Find(f => f.ID == Lohnart.AMALABerechnungsAutoGenSubTyp);
                        }

                        BerechnungsFAKZulageSubTypSelectedItem = null;
                        if (Lohnart.AMALABerechnungsFAKZulageSubTyp != null && ListBerechnungsFAKZulageSubTyp != null)
                        {
                            BerechnungsFAKZulageSubTypSelectedItem = ListBerechnungsFAKZulageSubTyp.Find(f => f.ID == Lohnart.AMALABerechnungsFAKZulageSubTyp);
                        }

                        BerechnungsAutomatischSubTypSelectedItem = null;
                        if (Lohnart.AMALABerechnungsAutomatischSubTyp != null && ListBerechnungsAutomatischSubTyp != null)
                        {
                            BerechnungsAutomatischSubTypSelectedItem = ListBerechnungsAutomatischSubTyp.Find(f => f.ID == Lohnart.AMALABerechnungsAutomatischSubTyp);
                        }

                        // The hourly-wage selection is matched against the record's hourly-wage
                        // type field, not against a sub-type field.
                        BerechnungsAutomatischStundenlohnSelectedItem = null;
                        if (Lohnart.AMALABerechnungsStundenlohnTyp != null && ListBerechnungsAutomatischStundenlohn != null)
                        {
                            BerechnungsAutomatischStundenlohnSelectedItem = ListBerechnungsAutomatischStundenlohn.Find(f => f.ID == Lohnart.AMALABerechnungsStundenlohnTyp);
                        }

                        BerechnungsTotaleSubTypSelectedItem = null;
                        if (Lohnart.AMALABerechnungsTotaleSubTyp != null && ListBerechnungsTotaleSubTyp != null)
                        {
                            BerechnungsTotaleSubTypSelectedItem = ListBerechnungsTotaleSubTyp.Find(f => f.ID == Lohnart.AMALABerechnungsTotaleSubTyp);
                        }

                        BerechnungsBasenSubTypSelectedItem = null;
                        if (Lohnart.AMALABerechnungsBasenSubTyp != null && ListBerechnungsBasenSubTyp != null)
                        {
                            BerechnungsBasenSubTypSelectedItem = ListBerechnungsBasenSubTyp.Find(f => f.ID == Lohnart.AMALABerechnungsBasenSubTyp);
                        }

                        BerechnungsIndividuellSubTypSelectedItem = null;
                        if (Lohnart.AMALABerechnungsIndividuellSubTyp != null && ListBerechnungsIndividuellSubTyp != null)
                        {
                            BerechnungsIndividuellSubTypSelectedItem = ListBerechnungsIndividuellSubTyp.Find(f => f.ID == Lohnart.AMALABerechnungsIndividuellSubTyp);
                        }

                        BerechIndivAnsatzTypSelectedItem = null;
                        if (Lohnart.AMALABerechIndivAnsatzTyp != null && ListBerechIndivAnsatzTyp != null)
                        {
                            BerechIndivAnsatzTypSelectedItem = ListBerechIndivAnsatzTyp.Find(f => f.ID == Lohnart.AMALABerechIndivAnsatzTyp);
                        }

                        BerechIndivMengeBasisTypSelectedItem = null;
                        if (Lohnart.AMALABerechIndivMengeBasisTyp != null && ListBerechIndivMengeBasisTyp != null)
                        {
                            BerechIndivMengeBasisTypSelectedItem = ListBerechIndivMengeBasisTyp.Find(f => f.ID == Lohnart.AMALABerechIndivMengeBasisTyp);
                        }

                        // This repeats the LohnLANr assignment outside the copy-mode branch. It is
                        // what restores the reference for a copied record. Example: a copied
                        // record with type 20, calculation type 11, individual sub-type 3 and
                        // quantity-base type 2 first gets LohnLANr null above, then gets it back
                        // here from the record.
                        if (Lohnart.AMALALohnartTyp == 20 && Lohnart.AMALABerechnungsTyp == 11 && Lohnart.AMALABerechnungsIndividuellSubTyp == 3 && Lohnart.AMALABerechIndivMengeBasisTyp == 2)
                        {
                            LohnLANr = Lohnart.AMALABerechnungsLohnLANr;
                        }

                        Status = Lohnart.AMALAStatus;
                        NichtInBruttolohn = Lohnart.AMALANichtInBruttolohn;
                        Vorerfassung = Lohnart.AMALAVorerfassung;
                        Kinderspezifisch = Lohnart.AMALAFAKMitKindDetail;

                        FibuKeineAuswirkungAktiv = Lohnart.AMALAFibuKeineAuswirkungAktiv;
                        // The FiBu values are read from the global mandant setting, not from
                        // FibuVerknuepfung. Without a mandant, or with neither link kind,
                        // FibuKonto, FibuKontoAG and FibuBuchungstext keep whatever they held
                        // before.
                        if (AALGlobal.GLMandantLohn != null)
                        {
                            if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungMitGalneLorFinanz)
                            {
                                FibuKonto = Lohnart.AMALAFibuKonto;
                                FibuKontoAG = Lohnart.AMALAFibuKontoAG;
                                FibuBuchungstext = Lohnart.AMALAFibuBuchungstext;
                            }
                            else if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == (int)AMAMOLOMandantLohn.AMAMOEnumFibuVerknuepfung.VerknuepfungDritte)
                            {
                                FibuKonto = Lohnart.AMALAFibuKonto;
                                FibuKontoAG = Lohnart.AMALAFibuKontoAG;
                                FibuBuchungstext = Lohnart.AMALAFibuBuchungstext;
                            }
                        }

                        Mengeneinheit = Lohnart.AMALAMengeneinheit;

                        // The pro-rata method is stored as a plain ID, with no selected-item
                        // lookup.
                        LAProRataMethodeID = Lohnart.AMALAProRataMethodeTyp;
                        BerechnungsProzentReferenz = Lohnart.AMALABerechnungsProzentReferenz;
                        BerechnungsProzentWert = Lohnart.AMALABerechnungsProzentWert;
                        BerechnungsProzentLANr = Lohnart.AMALABerechnungsProzentLANr;

                        PlusMinusTypSelectedItem = null;
                        if (Lohnart.AMALAPlusMinus != null && ListPlusMinusTyp != null)
                        {
                            // The null check in the condition guarantees that Value exists when
                            // the lambda runs.
                            PlusMinusTypSelectedItem = ListPlusMinusTyp.Find(f => f.ID == Lohnart.AMALAPlusMinus!.Value);
                        }

                        AHVALVPflichtig = Lohnart.AMALAAHVALVPflichtig;
                        UVGPflichtig = Lohnart.AMALAUVGPflichtig;
                        UVGZPflichtig = Lohnart.AMALAUVGZPflichtig;
                        KTGPflichtig = Lohnart.AMALAKTGPflichtig;
                        BVGPflichtig = Lohnart.AMALABVGPflichtig;
                        Monatslohn13Pflichtig = Lohnart.AMALA13MonatslohnPflichtig;
                        BVGPflichtigTypSelectedItem = null;
                        if (Lohnart.AMALABVGVorausRueck != null && ListBVGPflichtigTyp != null)
                        {
                            BVGPflichtigTypSelectedItem = ListBVGPflichtigTyp.Find(f => f.ID == Lohnart.AMALABVGVorausRueck!.Value);
                        }
                        BVGFaktor = Lohnart.AMALABVGFaktor;
                        QSTPflichtig = Lohnart.AMALAQSTPflichtig;
                        QSTNichtInLohnbasis = Lohnart.AMALAQSTNichtInLohnbasis;
                        QSTNichtStetigerLohnbestanteil = Lohnart.AMALAQSTNichtStetigerLohnbestanteil;

                        // The rate-determination and foreign-day types are taken over only for
                        // wage types liable to tax at source; otherwise both are cleared, whatever
                        // the record holds.
                        if (QSTPflichtig == true)
                        {
                            QSTSatzbestimmungTypID = Lohnart.AMALAQSTSatzbestimmungsTyp;
                            QSTAusscheidungAuslandtageTypID = Lohnart.AMALAQSTAusscheidungAuslandtageTyp;
                        }
                        else
                        {
                            QSTSatzbestimmungTypID = null;
                            QSTAusscheidungAuslandtageTypID = null;
                        }

                        // The one record field AMALAQSTDetail goes to exactly one of three
                        // properties, depending on the wage-type type. For any other type it is
                        // not copied, and all three properties keep their current values.
                        if (Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn)
                        {
                            QSTDetail = Lohnart.AMALAQSTDetail;
                        }
                        else if (Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Abzuege)
                        {
                            AutoGenQSTDetail = Lohnart.AMALAQSTDetail;
                        }
                        else if (Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.SonstigeZulagen)
                        {
                            QSTDetailSonstigeAbzuege = Lohnart.AMALAQSTDetail;
                        }

                        BruttoNettoLohnkomponenteSelectedItem = null;
                        if (Lohnart.AMALABruttoNettoLohnkomponente != null && ListBruttoNettoLohnkomponente != null)
                        {
                            BruttoNettoLohnkomponenteSelectedItem = ListBruttoNettoLohnkomponente.Find(f => f.ID == Lohnart.AMALABruttoNettoLohnkomponente!.Value);
                        }
                        BruttoNettoLohnkomponenteLANr = Lohnart.AMALABruttoNettoLohnkomponenteLANr;

                        PeriodizitaetSelectedItem = null;
                        if (Lohnart.AMALAPeriodizitaet != null && ListPeriodizitaet != null)
                        {
                            PeriodizitaetSelectedItem = ListPeriodizitaet.Find(f => f.ID == Lohnart.AMALAPeriodizitaet!.Value);
                        }
                        // Each of the twelve monthly periodicity flags is copied separately from
                        // the record.
                        PeriodizitaetJan = Lohnart.AMALAPeriodizitaetJan;
                        PeriodizitaetFeb = Lohnart.AMALAPeriodizitaetFeb;
                        PeriodizitaetMar = Lohnart.AMALAPeriodizitaetMar;
                        PeriodizitaetApr = Lohnart.AMALAPeriodizitaetApr;
                        PeriodizitaetMai = Lohnart.AMALAPeriodizitaetMai;
                        PeriodizitaetJun = Lohnart.AMALAPeriodizitaetJun;
                        PeriodizitaetJul = Lohnart.AMALAPeriodizitaetJul;
                        PeriodizitaetAug = Lohnart.AMALAPeriodizitaetAug;
                        PeriodizitaetSep = Lohnart.AMALAPeriodizitaetSep;
                        PeriodizitaetOkt = Lohnart.AMALAPeriodizitaetOkt;
                        PeriodizitaetNov = Lohnart.AMALAPeriodizitaetNov;
                        PeriodizitaetDez = Lohnart.AMALAPeriodizitaetDez;

                        LohnAusweis = Lohnart.AMALALohnAusweis;
                        LohnAusweisZiffer15Aktiv = Lohnart.AMALALohnAusweisZiffer15Aktiv;
                        LohnausweisZiffer15AusgabeArtSelectedItem = null;
                        if (Lohnart.AMALALohnAusweisZiffer15Art != null && ListLohnausweisZiffer15AusgabeArt != null)
                        {
                            LohnausweisZiffer15AusgabeArtSelectedItem = ListLohnausweisZiffer15AusgabeArt.Find(f => f.ID == Lohnart.AMALALohnAusweisZiffer15Art!.Value);
                        }
                        LohnAusweisZiffer15BezDE = Lohnart.AMALALohnAusweisZiffer15BezDE;
                        LohnAusweisZiffer15BezFR = Lohnart.AMALALohnAusweisZiffer15BezFR;
                        LohnAusweisZiffer15BezIT = Lohnart.AMALALohnAusweisZiffer15BezIT;
                        LohnAusweisZiffer15BezEN = Lohnart.AMALALohnAusweisZiffer15BezEN;
                        // Only the raw statistics values are set here. The matching selected
                        // items, which InitData clears, are left untouched.
                        StatistikJahr = Lohnart.AMALAStatistikJahr;
                        StatistikOktober = Lohnart.AMALAStatistikOktober;
                        StatistikArbeitszeit = Lohnart.AMALAStatistikArbeitszeit;

                        AuszahlungsrelevantSelectedItem = null;
                        if (Lohnart.AMALAAuszahlungsrelevant != null && ListAuszahlungsrelevant != null)
                        {
                            AuszahlungsrelevantSelectedItem = ListAuszahlungsrelevant.Find(f => f.ID == Lohnart.AMALAAuszahlungsrelevant!.Value);
                        }
                        AuszahlungsrelevantLANr = Lohnart.AMALAAuszahlungsrelevantLANr;

                        // The old list instance is emptied before it is replaced. If loading the
                        // language texts fails, the form is left with an empty list.
                        ListLohnartSprachen.Clear();

                        // A second short-lived context loads all language entries belonging to the
                        // loaded record. It needs Lohnart to be set, which is why it comes last.
                        using (AOMandantLohnContextCore lAOMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            AOMandantLohnContextCore.CheckDbConnectionOpen(lAOMandantLohnContextCore);
                            ListLohnartSprachen = AMADBLOLohnartSprache.SelectAll(lAOMandantLohnContextCore, Lohnart);
                        }
                    }
                }
                else
                {
                    // A null argument means creating a new wage type. An empty record object is
                    // created, the FiBu component fields are prepared, and then InitData sets
                    // every default. NeuModus stays true.
                    Lohnart = new AMAMOLOLohnart();
                    SetFibuKomponenetenFelderPseudo();
                    InitData();
                }
            }
            catch (Exception ex)
            {
                // The base exception is logged and not rethrown. Whatever properties were set
                // before the failure remain, and the finally block still runs.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                // NeuModus is written once, after all fields are in place, from the value
                // MNeuModus ended with.
                NeuModus = MNeuModus;

                // The number notification is raised explicitly in every case, so anything bound to
                // LohnartNr re-reads it even when its setter saw no change.
                OnPropertyChanged(LohnartNrPropertyName);
            }
        }
    }
}
