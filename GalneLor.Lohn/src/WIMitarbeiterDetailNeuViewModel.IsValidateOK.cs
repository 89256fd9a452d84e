/*
 * Checks the new-employee data held by this view model and reports the first problem it finds.
 * IsValidateOK walks a fixed sequence of checks, most of them delegated to ValidationDetail with a
 * property-name constant, plus direct checks on the entry/exit list and the UVGZ, KTG and BVG
 * insurance lists. On a failure it leaves the name of the UI control in MErrorElement and the
 * message in MErrorText. IsValidateSozialversicherungsNrBereitsVorhandenOK separately looks up the
 * social-security number in the database and lets the user accept or reject a duplicate.
 * InitValidateDictonary seeds ValidProperties with ten entries set to false, and
 * ValidateProperties folds that map into AllPropertiesValid.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Validierung

        // Validierung des ViewModels durchführen------------------------------------------------
        private bool IsValidateOK()
        {
            // mSuccess doubles as the short-circuit flag. Every later block is wrapped in if
            // (mSuccess), so once one check fails no further checks run, and the first error found
            // is the only one reported.
            bool mSuccess = true;
            // Holds the message from the latest ValidationDetail call. A null or empty string
            // means that property passed.
            string pReturnValue = string.Empty;
            // Both error fields are cleared before any check runs. A fully successful run
            // therefore leaves them empty instead of still carrying the message from an earlier
            // failed call.
            MErrorElement = string.Empty;
            MErrorText = string.Empty;
            //----------------------------------------------------------------------------------
            // Personalnummer Validation OK?
            pReturnValue = this.ValidationDetail(PersonalnummerPropertyName);
            // ValidationDetail takes a property-name constant and returns that property's error
            // text. IsNullOrEmpty treats both null and an empty string as a pass.
            if (!string.IsNullOrEmpty(pReturnValue))
            {
                // MErrorElement receives the control name as a plain string literal. It must stay
                // in step with the control names used by whoever reads MErrorElement, since
                // nothing here checks that the name exists.
                MErrorElement = "buttonEditPersonalNr";
                MErrorText = pReturnValue;
                mSuccess = false;
            }
            //----------------------------------------------------------------------------------
            // Anrede Validation OK?
            if (mSuccess)
            {
                // The order of these blocks decides which error the user sees when several fields
                // are wrong. For example, with both Anrede and Name invalid, only the Anrede
                // message is returned and Name is never evaluated.
                pReturnValue = this.ValidationDetail(AnredeSelectedItemPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "listBoxEditAnrede";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Name Validation OK?
            if (mSuccess)
            {
                // Name is checked before Vorname, so a form missing both reports the surname's
                // control first.
                pReturnValue = this.ValidationDetail(NamePropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textName";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Vorname Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(VornamePropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textVorname";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Geburtsdatum Validation OK?
            if (mSuccess)
            {
                // Any rule on the birth date lives inside ValidationDetail. This block only maps a
                // failure to the date editor.
                pReturnValue = this.ValidationDetail(GeburtsdatumPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "dateEditGeburtsdatum";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Geschlecht Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(GeschlechtSelectedItemPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "listBoxEditGeschlecht";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // SozialversicherungsNr Validation OK?
            if (mSuccess)
            {
                // The number's own rules come from ValidationDetail here. Its clash with other
                // employees is handled separately by
                // IsValidateSozialversicherungsNrBereitsVorhandenOK, which this method does not
                // call.
                pReturnValue = this.ValidationDetail(SozialversicherungsNrPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textEditSozialversicherungsNr";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // SozialUndAHVNrUnbekannt Validation OK?
            if (mSuccess)
            {
                // SozialUndAHVNrUnbekannt has no control of its own in this mapping. Its failure
                // is reported against the same social-security text box used for the number
                // itself.
                pReturnValue = this.ValidationDetail(SozialUndAHVNrUnbekanntPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textEditSozialversicherungsNr";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Arbeitsstätte Validation OK?
            if (mSuccess)
            {
                // The workplace is validated through the key property behind the combo box
                // selection, while the error points at the lookup control.
                pReturnValue = this.ValidationDetail(ArbeitsstaetteDetailKeyComboboxPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "lookUpEditArbeitsstaette";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // BeschaeftigungsGrad Validation OK?
            if (mSuccess)
            {
                // Any range or format rules for the numeric fields that follow are applied inside
                // ValidationDetail. This method only routes each failure to its text box.
                pReturnValue = this.ValidationDetail(BeschaeftigungsGradPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textBeschaeftigungsGrad";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Ferientage Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(FerientagePropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textFerientage";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // IndivArbeitsZeitProWoche Validation OK?
            if (mSuccess)
            {
                // Weekly hours and weekly lessons are two separate properties with separate
                // controls. Each can fail on its own, and hours are reported first.
                pReturnValue = this.ValidationDetail(IndivArbeitsZeitProWochePropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textArbeitszeitInStunden";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // IndivLektionenProWoche Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(IndivLektionenProWochePropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textArbeitszeitInLektionen";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Land Validation OK?
            if (mSuccess)
            {
                // The address is checked in the order country, postcode/place lookup, residence
                // municipality, then the free-text Plz and Ort fields. A bad country is therefore
                // reported before any postcode error.
                pReturnValue = this.ValidationDetail(LandCDPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "lookUpEditAdressLand";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // OrdnungsNrPlz Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(OrdnungsNrPlzPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "lookUpEditMiPlzOrt";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // WohnGemeindeNr Validation OK?
            if (mSuccess)
            {
                // The residence municipality is validated through its number property, but the
                // error targets the lookup editor.
                pReturnValue = this.ValidationDetail(WohnGemeindeNrPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "lookUpEditWohnGemeinde";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Plz Validation OK?
            if (mSuccess)
            {
                // Plz and Ort are checked after the lookup-based OrdnungsNrPlz. When both are
                // wrong, the lookup control is the one that receives the error.
                pReturnValue = this.ValidationDetail(PlzPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textAdressePlz";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Ort Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(OrtPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textAdresseOrt";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StaatsangehoerigkeitCD Validation OK?
            if (mSuccess)
            {
                // Nationality is checked by its code property. The error targets the nationality
                // lookup control.
                pReturnValue = this.ValidationDetail(StaatsangehoerigkeitCDPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "lookUpEditStaatangehoerigkeit";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Aufenthaltskategorie Validation OK?
            if (mSuccess)
            {
                // The residence category is validated through its ID property and reported on the
                // combo box.
                pReturnValue = this.ValidationDetail(AufenthaltsKategorieIDPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "comboBoxEditAufenthaltsKategorie";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // EMailGeschaeft Validation OK?
            if (mSuccess)
            {
                // The business e-mail is checked before the private one. Their rules, including
                // whether an empty address is allowed, come from ValidationDetail.
                pReturnValue = this.ValidationDetail(EMailGeschaeftPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textEditEMailGeschaeft";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // EMailPrivat Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(EMailPrivatPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textEditEMailPrivat";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // ZivilstandSelectedItem Validation OK?
            if (mSuccess)
            {
                // The civil status selection is checked before the date it is valid from, each
                // against its own control.
                pReturnValue = this.ValidationDetail(ZivilstandSelectedItemPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "listBoxEditZivilstand";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // ZivilstandGueltigAb Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(ZivilstandGueltigAbPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "dateZivilstandGueltigAb";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // ListMitarbeiterEinAustritt Validation OK?
            if (mSuccess)
            {
                // The entry/exit records are checked directly instead of through ValidationDetail.
                // A null list and an empty list both fail with the fixed resource message, so at
                // least one record is required before the surcharge checks below are reached.
                if (ListMitarbeiterEinAustritt == null || ListMitarbeiterEinAustritt.Count == 0)
                {
                    MErrorElement = "tableViewMitarbeiterEinAustritt";
                    MErrorText = AOResource.VAL_MitarbeiterEinAustritt_Muss;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StdLohnFerienZuschlag Validation OK?
            if (mSuccess)
            {
                // The hourly-wage surcharge values are checked in a fixed order: holidays, public
                // holidays, then the 13th monthly wage.
                pReturnValue = this.ValidationDetail(StdLohnFerienZuschlagPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textStundenlohnFerienZuschlagProzent";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StdLohnFeiertagZuschlag Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(StdLohnFeiertagZuschlagPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textStundenlohnFeiertagZuschlag";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StdLohn13MonatslohnZuschlag Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(StdLohn13MonatslohnZuschlagPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textStundenlohn13MantslohnZuschlagProzent";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StdLohnFerienInklFeiertagAktiv Validation OK?
            if (mSuccess)
            {
                // Each of the six Inkl...Aktiv flags gets its own ValidationDetail call and its
                // own check-box target. Any rule tying two flags together has to be expressed
                // inside ValidationDetail, because this method only reads the returned text.
                pReturnValue = this.ValidationDetail(StdLohnFerienInklFeiertagAktivPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "checkFerienzuschlagInklFeiertag";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StdLohnFeiertagInklFerienAktiv Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(StdLohnFeiertagInklFerienAktivPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "checkFeiertagzuschlagInklFeiertag";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StdLohnFerienInkl13MonatslohnAktiv Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(StdLohnFerienInkl13MonatslohnAktivPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "checkFerienzuschlagInkl13Monatslohn";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StdLohn13MonatslohnInklFerienAktiv Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(StdLohn13MonatslohnInklFerienAktivPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "check13MonatslohnInklFerien";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StdLohnFeiertagInkl13MonatslohnAktiv Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(StdLohnFeiertagInkl13MonatslohnAktivPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "checkFeiertagzuschlagInkl13Monatslohn";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // StdLohn13MonatslohnInklFeiertagAktiv Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(StdLohn13MonatslohnInklFeiertagAktivPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "check13MonatslohnInklFeiertag";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // OhneSteuerbaresEinkommen Validation OK?
            if (mSuccess)
            {
                // The no-taxable-income flag is validated like the other flags and reported on its
                // check box.
                pReturnValue = this.ValidationDetail(OhneSteuerbaresEinkommenPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "checkOhneSteuerbaresEinkommen";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Rz52Eingehalten Validation OK?
            if (mSuccess)
            {
                // The Rz52 condition is validated through its selected-item property and reported
                // on its list box.
                pReturnValue = this.ValidationDetail(Rz52EingehaltenSelectedItemPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "listBoxBedingungRz52";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // Kinderzulage Validation OK?
            if (mSuccess)
            {
                // The child allowance amount and the relocation cost amount are the last scalar
                // checks before the insurance lists.
                pReturnValue = this.ValidationDetail(KinderzulageBetragPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textKinderzulagenDirektAusgleichskasseBetrag";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // UmzugskostenDurchArbeitgeberBetrag Validation OK?
            if (mSuccess)
            {
                pReturnValue = this.ValidationDetail(UmzugskostenBetragPropertyName);
                if (!string.IsNullOrEmpty(pReturnValue))
                {
                    MErrorElement = "textUmzugskostenDurchArbeitgeberBetrag";
                    MErrorText = pReturnValue;
                    mSuccess = false;
                }
            }
            //----------------------------------------------------------------------------------
            // UVGZ Validation OK?
            if (mSuccess)
            {
                // Versicherungen vorhanden?
                if (ListVersicherungDetailUVGZ != null && ListVersicherungDetailUVGZ.Count > 0)
                {
                    // The foreach always runs to the end of the list. After a failure the inner if
                    // (mSuccess) only skips the remaining entries, so just the first failing
                    // insurance is reported. MErrorElement names a single shared control and does
                    // not say which entry failed.
                    foreach(var pVeruUVGZ in ListVersicherungDetailUVGZ)
                    {
                        if (mSuccess)
                        {
                            // Entries without a VersicherungDetail are skipped rather than treated
                            // as errors.
                            if (pVeruUVGZ.VersicherungDetail != null)
                            {
                                // Only entries whose AMAVEDBVGBeitragsArt equals 3 are examined.
                                // For any other value FixeLohnsummePJ is not looked at, so such an
                                // entry always passes.
                                if (pVeruUVGZ.VersicherungDetail.AMAVEDBVGBeitragsArt == 3) // Beitragsparameter = fixe Lohnsumme pro Jahr
                                {
                                    // FixeLohnsummePJ Validierung
                                    pReturnValue = pVeruUVGZ.ValidationDetail("FixeLohnsummePJ");
                                    // The property name is passed to the entry's own
                                    // ValidationDetail as a literal string, not a constant. It has
                                    // to match the name that method recognises.
                                    if (!string.IsNullOrEmpty(pReturnValue))
                                    {
                                        MErrorElement = "textFixeLohnsummePJUVGZ";
                                        MErrorText = pReturnValue;
                                        mSuccess = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //----------------------------------------------------------------------------------
            // KTG Validation OK?
            if (mSuccess)
            {
                // Versicherungen vorhanden?
                if (ListVersicherungDetailKTG != null && ListVersicherungDetailKTG.Count > 0)
                {
                    // This follows the same pattern as the UVGZ block, with the KTG list and its
                    // own FixeLohnsummePJ control. It runs only if every earlier check, including
                    // all UVGZ entries, passed.
                    foreach (var pVeruKtg in ListVersicherungDetailKTG)
                    {
                        if (mSuccess)
                        {
                            if (pVeruKtg.VersicherungDetail != null)
                            {
                                // As with UVGZ, only contribution type 3 triggers the
                                // FixeLohnsummePJ check. Entries with a null detail or another
                                // type pass unchecked.
                                if (pVeruKtg.VersicherungDetail.AMAVEDBVGBeitragsArt == 3) // Beitragsparameter = fixe Lohnsumme pro Jahr
                                {
                                    // FixeLohnsummePJ Validierung
                                    pReturnValue = pVeruKtg.ValidationDetail("FixeLohnsummePJ");
                                    if (!string.IsNullOrEmpty(pReturnValue))
                                    {
                                        MErrorElement = "textFixeLohnsummePJKTG";
                                        MErrorText = pReturnValue;
                                        mSuccess = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //----------------------------------------------------------------------------------
            // BVG Validation OK?
            if (mSuccess)
            {
                // Versicherungen vorhanden?
                if (ListVersicherungDetailBVG != null && ListVersicherungDetailBVG.Count > 0)
                {
                    // Unlike UVGZ and KTG, BVG entries are filtered by their BVGAusnahmeGrenzwerte
                    // flag, not by the contribution type.
                    foreach (var pVeruBVG in ListVersicherungDetailBVG)
                    {
                        // Only entries whose BVGAusnahmeGrenzwerte equals true have their limit
                        // values validated. All other entries pass without any check.
                        if (mSuccess)
                        {
                            // Grenzwert im Gesetze verändern?
                            if (pVeruBVG.BVGAusnahmeGrenzwerte == true)
                            {
                                 // BVGMaxLohnPJ Validierung
                                 pReturnValue = pVeruBVG.ValidationDetail("BVGMaxLohnPJ");
                                // The maximum annual wage is checked first for each entry, using
                                // the entry's ValidationDetail with a literal property name.
                                if (!string.IsNullOrEmpty(pReturnValue))
                                {
                                    MErrorElement = "textBVGMaxLohnPJ";
                                    MErrorText = pReturnValue;
                                    mSuccess = false;
                                }
                                 // BVGMinVersicherterLohnPJ Validierung
                                if (mSuccess)
                                {
                                    // The minimum insured wage is checked only if the maximum
                                    // passed for the same entry, so one entry never overwrites its
                                    // first error with a second one.
                                    pReturnValue = pVeruBVG.ValidationDetail("BVGMinVersicherterLohnPJ");
                                    if (!string.IsNullOrEmpty(pReturnValue))
                                    {
                                        MErrorElement = "textBVGMinVersicherterLohnPJ";
                                        MErrorText = pReturnValue;
                                        mSuccess = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //----------------------------------------------------------------------------------
            return mSuccess;
        }
        /// <summary>
        /// Asks the database for another employee holding the same social-security number, using
        /// the supplied mandant wage context. If one exists, a Yes/No dialog lets the user accept
        /// or reject the duplicate. It returns false only when the user answers No; in that case it
        /// also sets MErrorElement and MErrorText. When it passes, it leaves both error fields
        /// untouched.
        /// </summary>
        private bool IsValidateSozialversicherungsNrBereitsVorhandenOK(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Starts as true, so the method passes when the number is marked unknown, when no
            // matching employee is found, when the user answers Yes, and when the lookup throws.
            bool mSuccess = true;
            try
            {
                // When the number is flagged as unknown there is nothing to compare, so no
                // database lookup is made.
                if (SozialUndAHVNrUnbekannt == false)
                {
                    // Passes the current MitarbeiterID together with the number. Any non-null
                    // result is treated as a clash and triggers the dialog.
                    AMAMOLOMitarbeiter pLOMIAdressen = AMADBLOMitarbeiter.SelectOneAnhandSozialversicherungsNr(pContextMandantLohn, this.MitarbeiterID, this.SozialversicherungsNr);
                    if (pLOMIAdressen != null)
                    {
                        // The other employee's name is built as Vorname, a space, then Name. For
                        // example, Vorname "A" and Name "B" give "A B", which fills the second
                        // placeholder of the resource format after the personnel number.
                        var mNameMitarbeiter = pLOMIAdressen.AMAMIVorname + " " + pLOMIAdressen.AMAMIName;
                        string pMessage = string.Format(AOResource.MSG_Doppelte_SozialversicherungsNummer, pLOMIAdressen.AMAMIPersonalnummer.ToString(), mNameMitarbeiter);
                        // Für den MessageBox den Cursor auf Null setzen
                        AALGlobal.SetMouseCursorToNull();
                        // The dialog is modal on the application's main window, with No as the
                        // default result. Only a No result rejects the number; Yes keeps mSuccess
                        // true and lets the duplicate through.
                        if (DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(System.Windows.Application.Current.MainWindow, pMessage, AOResource.TXT_Identische_Sozialversicherungsnummer_bereits_verwendet , System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxResult.No) == System.Windows.MessageBoxResult.No)
                        {
                            // On rejection the error is routed to the social-security text box.
                            // The dialog's own message becomes the error text.
                            mSuccess = false;
                            MErrorElement = "textEditSozialversicherungsNr";
                            MErrorText = pMessage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup or the dialog are logged using the base exception and
                // then swallowed. The caller gets whatever mSuccess held, which stays true unless
                // the rejection branch had already run.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            return mSuccess;
        }
        /// <summary>
        /// Rebuilds the per-property validity map with ten entries, each starting as false. A
        /// freshly initialised form therefore counts as not valid until something sets those
        /// entries to true. These ten keys are a subset of the properties IsValidateOK checks.
        /// </summary>
        private void InitValidateDictonary()
        {
            // Clearing first lets this method run again without Add meeting keys that are already
            // present.
            ValidProperties.Clear();
            ValidProperties.Add(AnredeSelectedItemPropertyName, false);
            ValidProperties.Add(PersonalnummerPropertyName, false);
            ValidProperties.Add(NamePropertyName, false);
            ValidProperties.Add(VornamePropertyName, false);
            ValidProperties.Add(GeburtsdatumPropertyName, false);
            ValidProperties.Add(PlzPropertyName, false);
            ValidProperties.Add(OrtPropertyName, false);
            ValidProperties.Add(EMailGeschaeftPropertyName, false);
            ValidProperties.Add(EMailPrivatPropertyName, false);
            ValidProperties.Add(ZivilstandGueltigAbPropertyName, false);
        }
        /// <summary>
        /// Folds the validity map into AllPropertiesValid, which becomes true only when every value
        /// in the map is true.
        /// </summary>
        private void ValidateProperties()
        {
            // Prüfen ob alles OK?
            foreach (var prop in ValidProperties.Values)
            {
                // Returns at the first false value. For example, nine true entries and one false
                // entry give false. An empty map has nothing to reject, so the loop finishes and
                // the result is true.
                if (!prop)
                {
                    AllPropertiesValid = false;
                    return;
                }
            }
            AllPropertiesValid = true;
        }

        #endregion Validierung

    }
}
