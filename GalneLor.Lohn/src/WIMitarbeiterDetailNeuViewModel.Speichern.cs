/*
 * Saves the employee detail form. `SpeichernExecute` first validates the input, then copies the
 * view-model fields onto the `Mitarbeiter` entity in four groups: personal and contact data, pay
 * data, work site and wage statement data. It then opens one mandant context and writes the
 * employee row, then its Lohnjahr row. For a new employee it also writes the collected child
 * lists, and in both modes the LA rows and the insurance assignments for each insurance type. The
 * four change flags are snapshotted before the write, cleared during it and restored in the catch
 * if anything throws. Afterwards either the window is closed by message or focus is sent back to
 * `MErrorElement`.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region Speichert den aktuellen Datensatz

        /// <summary>
        /// Runs the whole save in a single pass and returns nothing. The caller sees the outcome
        /// only through the messages sent at the end: a close message after a successful write, or
        /// a focus message for `MErrorElement` after a failed validation, a duplicate check that
        /// fails or an exception during the write.
        /// </summary>
        private void SpeichernExecute()
        {
            // Validation gates everything. When `IsValidateOK` returns false, control jumps to the
            // final else branch, which shows `MErrorText`. Nothing on `Mitarbeiter` is touched and
            // no database context is opened in that case.
            if (IsValidateOK())
            {
                // The wait cursor is reset only in the finally block of the database try further
                // down, so it covers both the field copying and the write.
                AALGlobal.SetMouseCursorToWait();
                // Edit mode is switched off before any field is copied. The catch below restores
                // the change flags but does not touch this value.
                MDataEditModus = false;

                #region Mitarbeiterdaten

                // Mitarbeiter Id am Object speichern
                Mitarbeiter.AMAMIPersonalnummer = Personalnummer;

                // `Personalnummer` and `MitarbeiterID` are written first. Every child row stored
                // later (Lohnjahr, Ein/Austritt, Kinder, QST, insurance and so on) copies
                // `Mitarbeiter.AMAMIMitarbeiterID`, so this value must be set before those steps
                // run.
                Mitarbeiter.AMAMIMitarbeiterID = MitarbeiterID;

                // Lookup combos follow one rule throughout this method: store the selected item's
                // `ID`, or 0 when nothing is selected. For example, an empty Anrede combo saves
                // `AMAMIAnrede` as 0.
                if (AnredeSelectedItem is not null)
                {
                    Mitarbeiter.AMAMIAnrede = AnredeSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMIAnrede = 0;
                }

                if (GeschlechtSelectedItem is not null)
                {
                    Mitarbeiter.AMAMIGeschlecht = GeschlechtSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMIGeschlecht = 0;
                }

                Mitarbeiter.AMAMIFoto = Foto;
                Mitarbeiter.AMAMIStatus = Status;
                Mitarbeiter.AMAMIVerarbeitungssperre = Verarbeitungssperre;

                // Unlike the other lookups, the UVG insurance scope falls back to 1 rather than 0
                // when no item is selected.
                if (UVGVersicherungsumfangSelectedItem is not null)
                {
                    Mitarbeiter.AMAMIUVGVersicherungsumfang = UVGVersicherungsumfangSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMIUVGVersicherungsumfang = 1;
                }

                Mitarbeiter.AMAMINichtBVGUnterstellt = NichtBVGUnterstellt;
                Mitarbeiter.AMAMIBeschaeftigungsGrad = BeschaeftigungsGrad;
                Mitarbeiter.AMAMIFerientagProJahr = FerientageProJahr;
                Mitarbeiter.AMAMIIndivArbeitsZeitProWoche = IndivArbeitsZeitProWoche;
                Mitarbeiter.AMAMIIndivLektionenProWoche = IndivLektionenProWoche;

                // Each property trimmed here must be non-null, because `Trim` on null throws a
                // `NullReferenceException`. These lines run before the database try block, so such
                // an exception would not reach the catch handler that restores the change flags.
                Mitarbeiter.AMAMIBriefanrede = Briefanrede.Trim();
                Mitarbeiter.AMAMIName = Name.Trim();
                Mitarbeiter.AMAMIVorname = Vorname.Trim();
                Mitarbeiter.AMAMIZusatz = Zusatz.Trim();
                Mitarbeiter.AMAMIStrasse = Strasse.Trim();
                Mitarbeiter.AMAMIPostfach = Postfach.Trim();
                Mitarbeiter.AMAMILokalitaet = Lokalitaet.Trim();
                Mitarbeiter.AMAMIOrdnungsNrPlz = OrdnungsNrPlz;
                // Both the numeric PLZ key and the selected PLZ lookup object are stored. The
                // object is set here even when the key is null or 0.
                Mitarbeiter.ASYMOAdressePlz = OrdnungsNrPlzSelectedItem;

                // A positive `OrdnungsNrPlz` means the PLZ and Ort come from the selected lookup
                // entry, with `ASYPZPlz` converted to a string. Otherwise the typed `Plz` and
                // `Ort` are trimmed and stored. If the key is positive but no entry is selected,
                // `AMAMIPlz` and `AMAMIOrt` keep the values they already had on the entity. For
                // example, a key of 0 stores the typed text.
                if (OrdnungsNrPlz is not null && OrdnungsNrPlz > 0)
                {
                    if (OrdnungsNrPlzSelectedItem is not null)
                    {
                        Mitarbeiter.AMAMIPlz = OrdnungsNrPlzSelectedItem.ASYPZPlz.ToString();
                        Mitarbeiter.AMAMIOrt = OrdnungsNrPlzSelectedItem.ASYPZOrt27;
                    }
                }
                else
                {
                    Mitarbeiter.AMAMIPlz = Plz.Trim();
                    Mitarbeiter.AMAMIOrt = Ort.Trim();
                }

                Mitarbeiter.AMAMILandCD = LandCD;
                Mitarbeiter.ASYMOAdresseStaat = SelectedAdressStaat;
                Mitarbeiter.AMAMIGeburtsdatum = Geburtsdatum;
                Mitarbeiter.AMAMIHeimatort = Heimatort.Trim();
                Mitarbeiter.AMAMIAbteilungID = AbteilungID;
                Mitarbeiter.AMAMIGruppeID = GruppeID;

                // An empty language code is turned into null on the view model itself before it is
                // copied. The entity therefore gets null, never an empty string, when no language
                // is chosen.
                if (String.IsNullOrEmpty(SprachCode))
                {
                    SprachCode = null;
                }

                Mitarbeiter.AMAMISprachCode = SprachCode;
                Mitarbeiter.AMAMIStaatsangehoerigkeitCD = StaatsangehoerigkeitCD;
                Mitarbeiter.ASYMOStaat = SelectedStaat;

                // Any `LandCD` other than "CH", including null, stores the fixed canton code "EX"
                // and clears the commune number. Only for "CH" are the chosen canton and commune
                // copied. The `ASYMOWohnkanton` lookup near the end of the method is resolved from
                // the code stored here.
                if (LandCD != "CH")
                {
                    Mitarbeiter.AMAMIWohnkantonCD = "EX";
                    Mitarbeiter.AMAMIGemeindeNr = null;
                }
                else
                {
                    Mitarbeiter.AMAMIWohnkantonCD = WohnkantonCD;
                    Mitarbeiter.AMAMIGemeindeNr = WohnGemeindeNr;
                }

                Mitarbeiter.AMAMIAufenthaltsKategorie = AufenthaltsKategorieID;
                Mitarbeiter.AMAMIAufenthaltBis = AufenthalsbewilligungBis;
                // The social security number is passed through `AALGlobal.EAN13SplitNummer` before
                // it is stored, so the entity holds whatever format that helper returns, not the
                // raw text from the input field.
                Mitarbeiter.AMAMISozialversicherungsNr = AALGlobal.EAN13SplitNummer(SozialversicherungsNr);
                Mitarbeiter.AMAMIVersicherungsNrUnbekannt = SozialUndAHVNrUnbekannt;
                Mitarbeiter.AMAMILandwirtschaftlicherAngestellter = LandwirtschaftlicherAngestellter;

                Mitarbeiter.AMAMILetzterAustritt = LetzterAustritt;

                // Kommunikation
                Mitarbeiter.AMAMITelefonGeschaeft = TelefonGeschaeft.Trim();
                // The contact fields are trimmed before storing so that leading or trailing blanks
                // from the form are not persisted. The two `VersandAktiv` flags are copied
                // unchanged.
                Mitarbeiter.AMAMITelefonPrivat = TelefonPrivat.Trim();
                Mitarbeiter.AMAMIEMailGeschaeft = EMailGeschaeft.Trim();
                Mitarbeiter.AMAMIEMailPrivat = EMailPrivat.Trim();
                Mitarbeiter.AMAMIEMailPrivatVersandAktiv = EMailPrivatVersandAktiv;
                Mitarbeiter.AMAMIMobileGeschaeft = MobileGeschaeft.Trim();
                Mitarbeiter.AMAMIEMailGeschaeftVersandAktiv = EMailGeschaeftVersandAktiv;
                Mitarbeiter.AMAMIMobilePrivat = MobilePrivat.Trim();
                Mitarbeiter.AMAMIFreierText01 = FreierText01.Trim();
                Mitarbeiter.AMAMIFreierText02 = FreierText02.Trim();

                // Zivilstand
                if (ZivilstandSelectedItem is not null)
                {
                    // Zivilstand follows the same lookup rule, storing 0 when nothing is selected.
                    // Its valid-from date is stored independently of whether a status is selected.
                    Mitarbeiter.AMAMIZivilstand = ZivilstandSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMIZivilstand = 0;
                }

                Mitarbeiter.AMAMIZivilstandGueltigAb = ZivilstandGueltigAb;

                // Alleinerziehend
                if (VerwandtschaftsGradSelectedItem is not null)
                {
                    // The Verwandtschaftsgrad lookup stores 0 when nothing is selected; the
                    // Alleinerziehend flag below is copied as it stands.
                    Mitarbeiter.AMAMIVerwandschaftsgradInhaber = VerwandtschaftsGradSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMIVerwandschaftsgradInhaber = 0;
                }

                Mitarbeiter.AMAMIAlleinerziehend = Alleinerziehend;

                #endregion Mitarbeiterdaten

                #region Lohndaten

                // Quellensteuerpflichtig
                Mitarbeiter.AMAMIQSTPlichtig = QSTPflichtig;

                // Vorschussnummer
                Mitarbeiter.AMAMIVorschussLANr = VorschussLANr;

                // Art der Lohnzahlung
                if (IsCheckedMonatslohn)
                {
                    // The radio flags are tested in a fixed order: Monatslohn, then Stundenlohn,
                    // then Jahreslohn. If more than one were true, the first one wins. If none is
                    // set, `NichtDefiniert` is stored. The following QST and surcharge logic
                    // depends on this stored value, not on the flags.
                    Mitarbeiter.AMAMIArtDerLohnzahlung = (int)AALGlobal.LohnArt.Monatslohn;
                }
                else if (IsCheckedStundenlohn)
                {
                    Mitarbeiter.AMAMIArtDerLohnzahlung = (int)AALGlobal.LohnArt.Stundenlohn;
                }
                else if (IsCheckedJahreslohn)
                {
                    Mitarbeiter.AMAMIArtDerLohnzahlung = (int)AALGlobal.LohnArt.Jahreslohn;
                }
                else
                {
                    Mitarbeiter.AMAMIArtDerLohnzahlung = (int)AALGlobal.LohnArt.NichtDefiniert;
                }

                // Auszahlungsart Quellensteuer
                if (Mitarbeiter.AMAMIArtDerLohnzahlung == (int)AALGlobal.LohnArt.Stundenlohn && QSTPflichtig)
                {
                    // The QST payout type is kept only for an hourly wage that is subject to QST.
                    // Every other case resets it. For example, Monatslohn with `QSTPflichtig` true
                    // stores `AuszahlungsartNichtDefiniert`.
                    Mitarbeiter.AMAMIArtDerAuszahlung = QSTAuszahlungsTypID;
                }
                else
                {
                    Mitarbeiter.AMAMIArtDerAuszahlung = (int)AALGlobal.LOLohnartAuszahlungsArt.AuszahlungsartNichtDefiniert;
                }

                if (Mitarbeiter.AMAMIArtDerLohnzahlung == (int)AALGlobal.LohnArt.Stundenlohn)
                {
                    // For an hourly wage, the three surcharge switches and their "inkl" sub-flags
                    // are gathered into one `AALStrukStdLohnBerechnungsFlag`.
                    // `GetStdLohnBerechhungsFormel` later turns this combination into the formula
                    // ID stored on the employee. The flag object is local and is not itself
                    // persisted.
                    AALStrukStdLohnBerechnungsFlag stdLohnBerechnungFlag = new AALStrukStdLohnBerechnungsFlag();

                    stdLohnBerechnungFlag.StdLohnFerienZuschlagAktiv = StdLohnFerienZuschlagAktiv;
                    stdLohnBerechnungFlag.StdLohnFeiertagsZuschlagAktiv = StdLohnFeiertagZuschlagAktiv;
                    stdLohnBerechnungFlag.StdLohn13MonatslohnZuschlagAktiv = StdLohn13MonatslohnZuschlagAktiv;

                    Mitarbeiter.AMAMIStdLohnFerienZuschlagAktiv = StdLohnFerienZuschlagAktiv;
                    // Only an explicit false disables a surcharge. A null `Aktiv` value takes the
                    // else branch, just like true, so the amount and the sub-flags are copied. For
                    // example, `StdLohnFerienZuschlagAktiv` null still stores
                    // `StdLohnFerienZuschlag`.
                    if (StdLohnFerienZuschlagAktiv is not null && StdLohnFerienZuschlagAktiv == false)
                    {
                        // A disabled surcharge has its amount nulled and its two inclusion
                        // sub-flags cleared. The formula lookup therefore sees no inclusion for a
                        // surcharge that does not apply.
                        Mitarbeiter.AMAMIStdLohnFerienZuschlag = null;
                        stdLohnBerechnungFlag.StdLohnFerienInklFeiertagAktiv = null;
                        stdLohnBerechnungFlag.StdLohnFerienInkl13MonatslohnAktiv = null;
                    }
                    else
                    {
                        Mitarbeiter.AMAMIStdLohnFerienZuschlag = StdLohnFerienZuschlag;
                        stdLohnBerechnungFlag.StdLohnFerienInklFeiertagAktiv = StdLohnFerienInklFeiertagAktiv;
                        stdLohnBerechnungFlag.StdLohnFerienInkl13MonatslohnAktiv = StdLohnFerienInkl13MonatslohnAktiv;
                    }

                    Mitarbeiter.AMAMIStdLohnFeiertagZuschlagAktiv = StdLohnFeiertagZuschlagAktiv;
                    // Same three-way handling for the holiday surcharge. Explicit false clears the
                    // amount and both inclusion flags; true or null copies them.
                    if (StdLohnFeiertagZuschlagAktiv is not null && StdLohnFeiertagZuschlagAktiv == false)
                    {
                        Mitarbeiter.AMAMIStdLohnFeiertagZuschlag = null;
                        stdLohnBerechnungFlag.StdLohnFeiertagInklFerienAktiv = null;
                        stdLohnBerechnungFlag.StdLohnFeiertagInkl13MonatslohnAktiv = null;
                    }
                    else
                    {
                        Mitarbeiter.AMAMIStdLohnFeiertagZuschlag = StdLohnFeiertagZuschlag;
                        stdLohnBerechnungFlag.StdLohnFeiertagInklFerienAktiv = StdLohnFeiertagInklFerienAktiv;
                        stdLohnBerechnungFlag.StdLohnFeiertagInkl13MonatslohnAktiv = StdLohnFeiertagInkl13MonatslohnAktiv;
                    }

                    Mitarbeiter.AMAMIStdLohn13MonatslohnZuschlagAktiv = StdLohn13MonatslohnZuschlagAktiv;
                    // Same handling for the 13th-month surcharge. Its inclusion flags refer to the
                    // vacation and holiday surcharges, which are handled above.
                    if (StdLohn13MonatslohnZuschlagAktiv is not null && StdLohn13MonatslohnZuschlagAktiv == false)
                    {
                        Mitarbeiter.AMAMIStdLohn13MonatslohnZuschlag = null;
                        stdLohnBerechnungFlag.StdLohn13MonatslohnInklFerienAktiv = null;
                        stdLohnBerechnungFlag.StdLohn13MonatslohnInklFeiertagAktiv = null;
                    }
                    else
                    {
                        Mitarbeiter.AMAMIStdLohn13MonatslohnZuschlag = StdLohn13MonatslohnZuschlag;
                        stdLohnBerechnungFlag.StdLohn13MonatslohnInklFerienAktiv = StdLohn13MonatslohnInklFerienAktiv;
                        stdLohnBerechnungFlag.StdLohn13MonatslohnInklFeiertagAktiv = StdLohn13MonatslohnInklFeiertagAktiv;
                    }

                    // The formula ID is derived only from the flag combination collected above.
                    // The surcharge amounts do not take part in the lookup.
                    Mitarbeiter.AMAMIStdLohnBerechungsformelID = GetStdLohnBerechhungsFormel(stdLohnBerechnungFlag);
                }
                else
                {
                    // For any non-hourly wage, all surcharge switches are forced to false, the
                    // amounts to null and the formula to `NichtDefiniert`. This way, settings from
                    // an earlier hourly setup are not kept on the record.
                    Mitarbeiter.AMAMIStdLohnFerienZuschlagAktiv = false;
                    Mitarbeiter.AMAMIStdLohnFerienZuschlag = null;

                    Mitarbeiter.AMAMIStdLohnFeiertagZuschlagAktiv = false;
                    Mitarbeiter.AMAMIStdLohnFeiertagZuschlag = null;

                    Mitarbeiter.AMAMIStdLohn13MonatslohnZuschlagAktiv = false;
                    Mitarbeiter.AMAMIStdLohn13MonatslohnZuschlag = null;

                    Mitarbeiter.AMAMIStdLohnBerechungsformelID = (int)AALGlobal.StdLohnBerechnungsFormel.NichtDefiniert;
                }
                #endregion Lohndaten

                #region Mitarbeiter_Lohn

                // `SelectedArbeitsstaetteDetail` must be non-null here. Its combined combo key is
                // split by two `AALGlobalLohn` helpers into the work site ID and the detail ID.
                // Both results are written back to the view-model properties and then to the
                // entity.
                ArbeitsstaetteID = AALGlobalLohn.GetArbeitsortIDString(SelectedArbeitsstaetteDetail.ArbeitsstaetteDetailKeyCombobox);
                ArbeitsstaetteDetailID = AALGlobalLohn.GetArbeitsortDetailIDString(SelectedArbeitsstaetteDetail.ArbeitsstaetteDetailKeyCombobox);
                Mitarbeiter.AMAMIArbeitsstaetteID = ArbeitsstaetteID;
                Mitarbeiter.AMAMIArbeitsstaetteDetailID = ArbeitsstaetteDetailID;

                #endregion Mitarbeiter_Lohn

                #region Lohnausweis Daten

                if (ArbeitsvertragSelectedItem is not null)
                {
                    // The wage statement lookups (Arbeitsvertrag, berufliche Stellung, Ausbildung,
                    // Renten, Rz52 definition) follow the same rule: the selected `ID` is stored,
                    // or 0 when nothing is selected.
                    Mitarbeiter.AMAMIArbeitsvertrag = ArbeitsvertragSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMIArbeitsvertrag = 0;
                }

                if (BeruflicheStellungSelectedItem is not null)
                {
                    Mitarbeiter.AMAMIBeruflicheStellung = BeruflicheStellungSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMIBeruflicheStellung = 0;
                }

                if (AusbildungSelectedItem is not null)
                {
                    Mitarbeiter.AMAMIAusbildung = AusbildungSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMIAusbildung = 0;
                }

                if (SelectedAusgefuehrterBeruf is not null)
                {
                    // The profession is chosen in order of precedence: the selected entry as it
                    // stands, else the typed text trimmed, else an empty string. The stored value
                    // is therefore never null.
                    Mitarbeiter.AMAMIBeruf = SelectedAusgefuehrterBeruf;
                }
                else if (AusgefuehrterBeruf is not null)
                {
                    Mitarbeiter.AMAMIBeruf = AusgefuehrterBeruf.Trim();
                }
                else
                {
                    Mitarbeiter.AMAMIBeruf = String.Empty;
                }

                if (LohnausweisRentenSelectedItem is not null)
                {
                    Mitarbeiter.AMAMILohnausweisRenten = LohnausweisRentenSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMILohnausweisRenten = 0;
                }

                Mitarbeiter.AMAMILohnausweisSprache = LohnausweisSprache;
                Mitarbeiter.AMAMIUnentgeldlicheBefoerderung = UnentgeldlicheBefoerderung;
                Mitarbeiter.AMAMIKantinenverpflegung = Kantinenverpflegung;
                if (DefinitionEinstellungSelectedItem is not null)
                {
                    Mitarbeiter.AMAMIBedingungenRz52Definition = DefinitionEinstellungSelectedItem.ID;
                }
                else
                {
                    Mitarbeiter.AMAMIBedingungenRz52Definition = 0;
                }

                if (Rz52EingehaltenSelectedItem is not null)
                {
                    Mitarbeiter.AMAMIBedingungenRz52Eingehalten = Rz52EingehaltenSelectedItem.ID;
                }
                else
                {
                    // Rz52 Eingehalten is the one lookup here that stores null instead of 0 when
                    // nothing is selected.
                    Mitarbeiter.AMAMIBedingungenRz52Eingehalten = null;
                }

                Mitarbeiter.AMAMIEffektiveSpesenExpatriate = EffektiveSpesenExpatriate;

                // Weitere Gehaltsnebenleistungen
                Mitarbeiter.AMAMIWeitereGehaltsnebenleistung1 = WeitereGehaltsnebenleistung1.Trim();
                // Both free benefit lines and both remark lines are trimmed, so these four
                // view-model strings must be non-null.
                Mitarbeiter.AMAMIWeitereGehaltsnebenleistung2 = WeitereGehaltsnebenleistung2.Trim();

                // Lohnausweis Bemerkung
                Mitarbeiter.AMAMILohnausweisBemerkung1 = LohnausweisBemerkung1.Trim();
                Mitarbeiter.AMAMILohnausweisBemerkung2 = LohnausweisBemerkung2.Trim();

                Mitarbeiter.AMAMISpesenreglement = Spesenreglement;
                Mitarbeiter.AMAMIPrivatGeschaeftswagen = PrivatGeschaeftswagen;
                Mitarbeiter.AMAMIMitarbeiterbeteiligung = Mitarbeiterbeteiligung;
                Mitarbeiter.AMAMIPrivatanteilGeschaeftswagen = PrivatanteilGeschaeftswagen;
                Mitarbeiter.AMAMIBezahltPrivatanteilGeschaeftswagen = BezahltPrivatanteilGeschaeftswagen;
                Mitarbeiter.AMAMIOhneSteuerbaresEinkommen = OhneSteuerbaresEinkommen;
                Mitarbeiter.AMAMIAnwartschaftlicheRechte = AnwartschaftlicheRechte;
                Mitarbeiter.AMAMIVeraeusserungssperre = Veraeusserungssperre;
                Mitarbeiter.AMAMINichtBewertbareOptionen = NichtBewertbareOptionen;
                Mitarbeiter.AMAMIGesperrteOptionen = GesperrteOptionen;
                Mitarbeiter.AMAMIBeteiligungDrittgesellschaft = BeteiligungDrittgesellschaft;
                Mitarbeiter.AMAMINameDrittgesellschaft = NameDrittgesellschaft.Trim();
                Mitarbeiter.AMAMIKinderzulagenDirektAusgleichskasse = KinderzulagenDirektAusgleichskasse;
                Mitarbeiter.AMAMIKinderzulageBetrag = KinderzulageBetrag;
                Mitarbeiter.AMAMIUmzugskostenDurchArbeitgeber = UmzugskostenDurchArbeitgeber;
                Mitarbeiter.AMAMIUmzugskostenBetrag = UmzugskostenBetrag;
                // `Bemerkungen` is copied untrimmed, unlike the other free-text fields in this
                // section.
                Mitarbeiter.AMAMIBemerkung = Bemerkungen;

                #endregion Lohnausweis Daten

                #region In die Datenbank schreiben

                // This value starts as true, so edit mode skips the duplicate check and counts as
                // a success unless the catch clears it. It decides at the end whether the window
                // closes or focus is moved to the error element.
                Boolean sucessSozVersArbeitgeber = true;
                // The four change flags are captured before anything is cleared. The catch writes
                // these exact values back, so a failed save leaves the form marked as changed when
                // it was changed before.
                var dataChangedVorher = MDataChanged;
                var dataChangedBeschaeftigungsgradVorher = MDataChangedBeschaeftigungsgrad;
                var dataChangedIndivArbeitsZeitVorher = MDataChangedIndivArbeitsZeitProWoche;
                var dataChangedIndivLektionenVorher = MDataChangedIndivLektionenProWoche;
                try
                {
                    // One context instance is used for every read and write of this save and is
                    // disposed by the using block. `CheckDbConnectionOpen` is called before the
                    // first query.
                    using (AOMandantLohnContextCore mandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(mandant);
                        // Only a new employee is checked for an existing social security number.
                        // The check runs on the same context before anything is written.
                        if (MNeuModus)
                        {
                            // Neu
                            sucessSozVersArbeitgeber = IsValidateSozialversicherungsNrBereitsVorhandenOK(mandant);
                        }

                        // When the duplicate check fails, nothing is written, no message goes to
                        // the list view, and the code skips straight to the focus message at the
                        // end.
                        if (sucessSozVersArbeitgeber)
                        {
                            AALGlobal.SetMouseCursorToWait();

                            // `MNeuModus` tells `InsertOderUpdate` whether to insert or update.
                            // This runs before any child row so the employee exists when the
                            // dependent rows refer to its ID.
                            AMADBLOMitarbeiter.InsertOderUpdate(mandant, Mitarbeiter, MNeuModus);

                            // Lohnjahr

                            AMAMOLOMitarbeiterLohnjahr mitarbeiterLohnjahr = new AMAMOLOMitarbeiterLohnjahr();
                            // The Lohnjahr row is keyed by the current `GLLOKalenderJahr` and the
                            // employee ID. It carries the four AHV/ALV/FAK per-year flags from the
                            // form.
                            mitarbeiterLohnjahr.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                            mitarbeiterLohnjahr.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;

                            mitarbeiterLohnjahr.AMAMLJAHVSonderfall = AHVSonderfall;
                            mitarbeiterLohnjahr.AMAMLJALVSonderfall = ALVSonderfall;
                            mitarbeiterLohnjahr.AMAMLJAHVFreibetragVerzicht = AHVFreibetragVerzicht;
                            mitarbeiterLohnjahr.AMAMLJFAKBefreitePerson = FAKBefreitePerson;

                            if (MNeuModus)
                            {
                                // A new employee goes through `InsertFuerAlleLohnjahre`; an
                                // existing one gets `Update` with the same object.
                                AMADBLOMitarbeiterLohnjahr.InsertFuerAlleLohnjahre(mandant, mitarbeiterLohnjahr);
                            }
                            else
                            {
                                AMADBLOMitarbeiterLohnjahr.Update(mandant, mitarbeiterLohnjahr);
                            }

                            #region Daten abspeichern

                            // The change flags are cleared here and again just before SaveChanges.
                            // If anything in between throws, the catch restores the flags as they
                            // were before the save.
                            MDataChanged = false;
                            MDataChangedBeschaeftigungsgrad = false;
                            MDataChangedIndivArbeitsZeitProWoche = false;
                            MDataChangedIndivLektionenProWoche = false;

                            // The child lists below are written only for a new employee and only
                            // when they hold at least one item. In edit mode these lists are not
                            // written by this method.
                            if (MNeuModus && ListMitarbeiterEinAustritt is not null && ListMitarbeiterEinAustritt.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListEinAustritt is null)
                                {
                                    Mitarbeiter.AMAMOListEinAustritt = new List<AMAMOLOMitarbeiterEinAustritt>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListEinAustritt.Clear();

                                }
                                // Ein/Austritt rows are numbered from 1 in list order, overwriting
                                // any ID the items had. For example, three entries get IDs 1, 2
                                // and 3. The view model's own item objects are changed and added
                                // to the entity list, not copies.
                                int subId = 1;
                                foreach (var item in ListMitarbeiterEinAustritt)
                                {
                                    item.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    item.AMAAEEinAustrittID = subId;
                                    Mitarbeiter.AMAMOListEinAustritt.Add(item);
                                    subId++;
                                }

                                AMADBLOMitarbeiterEinAustritt.InsertList(mandant, Mitarbeiter.AMAMOListEinAustritt, true);

                                // After the insert, the last leaving date is set through
                                // `AOLOTools` from a `ToList` copy of the entries. This overwrites
                                // on the database side the `AMAMILetzterAustritt` that was copied
                                // from the form earlier.
                                AOLOTools.SetMitarbeiterLetzterAustritt(mandant, Mitarbeiter.AMAMIMitarbeiterID, ListMitarbeiterEinAustritt.ToList());
                            }

                            if (MNeuModus && ListMitarbeiterKinder is not null && ListMitarbeiterKinder.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListKinder is null)
                                {
                                    Mitarbeiter.AMAMOListKinder = new List<AMAMOLOMitarbeiterKind>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListKinder.Clear();

                                }
                                // Children keep whatever IDs they already have; only the employee
                                // ID is set before the list insert.
                                foreach (var item in ListMitarbeiterKinder)
                                {
                                    item.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    Mitarbeiter.AMAMOListKinder.Add(item);
                                }

                                AMADBLOMitarbeiterKind.InsertList(mandant, Mitarbeiter.AMAMOListKinder, true);
                            }

                            if (MNeuModus && ListMitarbeiterAuszahlung is not null && ListMitarbeiterAuszahlung.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListAuszahlung is null)
                                {
                                    Mitarbeiter.AMAMOListAuszahlung = new List<AMAMOLOMitarbeiterAuszahlung>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListAuszahlung.Clear();

                                }
                                foreach (var item in ListMitarbeiterAuszahlung)
                                {
                                    // Each entry wraps the row that is stored. Only the inner
                                    // `MitarbeiterAuszahlung` gets the employee ID and goes into
                                    // the entity list.
                                    item.MitarbeiterAuszahlung.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;

                                    Mitarbeiter.AMAMOListAuszahlung.Add(item.MitarbeiterAuszahlung);
                                }

                                AMADBLOMitarbeiterAuszahlung.InsertList(mandant, Mitarbeiter.AMAMOListAuszahlung, true);
                            }

                            if (MNeuModus && ListMitarbeiterVorschuss is not null && ListMitarbeiterVorschuss.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListVorschuss is null)
                                {
                                    Mitarbeiter.AMAMOListVorschuss = new List<AMAMOLOMitarbeiterVorschuss>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListVorschuss.Clear();
                                }

                                // Advances are numbered from 1 in list order, the same way as the
                                // Ein/Austritt rows.
                                int subId = 1;
                                foreach (AALStrukMitarbeiterVorschuss item in ListMitarbeiterVorschuss)
                                {
                                    item.MitarbeiterVorschuss.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    item.MitarbeiterVorschuss.AMAMVVorschussID = subId;
                                    Mitarbeiter.AMAMOListVorschuss.Add(item.MitarbeiterVorschuss);

                                    subId++;
                                }

                                AMADBLOMitarbeiterVorschuss.InsertList(mandant, Mitarbeiter.AMAMOListVorschuss, true);
                            }

                            // QST rows additionally require `QSTPflichtig`. A new employee with
                            // QST entries but the flag off gets no QST rows.
                            if (MNeuModus && QSTPflichtig && ListQSTMitarbeiter is not null && ListQSTMitarbeiter.Count > 0)
                            {
                                List<AMAMOLOMitarbeiterQST> listMitarbeiterQST = new List<AMAMOLOMitarbeiterQST>();
                                List<AMAMOLOMitarbeiterQST> listMitarbeiterQSTInsert = new List<AMAMOLOMitarbeiterQST>();
                                int subId = 1;
                                // Before renumbering, the list is sorted by `PeriodeID` and then
                                // by the old QST ID, and the sorted copy replaces
                                // `ListQSTMitarbeiter`. For example, (period 2, id 1), (1, 5), (1,
                                // 2) becomes (1, 2), (1, 5), (2, 1), and the new IDs 1, 2 and 3
                                // follow that order.
                                ListQSTMitarbeiter = new ObservableCollection<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter.OrderBy(o => o.MitarbeiterQST.AMAMQPeriodeID).ThenBy(o => o.MitarbeiterQST.AMAMQQSTID));
                                foreach (AALStrukQSTMitarbeiter item in ListQSTMitarbeiter)
                                {
                                    item.MitarbeiterQST.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    item.MitarbeiterQST.AMAMQQSTID = subId;

                                    // The child rows of each QST row get the parent's new QST ID
                                    // and their own running number from 1. Null entries are
                                    // skipped and do not use up a number, so two children with a
                                    // null between them get 1 and 2.
                                    if (item.MitarbeiterQST.ListMitarbeiterQSTKind is not null && item.MitarbeiterQST.ListMitarbeiterQSTKind.Count > 0)
                                    {
                                        int SubIdQSTKind = 1;
                                        foreach (var itemQSTDetail in item.MitarbeiterQST.ListMitarbeiterQSTKind)
                                        {
                                            if (itemQSTDetail is not null)
                                            {
                                                itemQSTDetail.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                                itemQSTDetail.AMAMQQSTID = subId;
                                                itemQSTDetail.AMAMIQSTMitarbeiterKindLaufNr = SubIdQSTKind;
                                                SubIdQSTKind++;
                                            }
                                        }
                                    }

                                    listMitarbeiterQST.Add(item.MitarbeiterQST);

                                    // The insert list gets a deep clone with its child list set to
                                    // null, so the parent insert writes only the QST row itself.
                                    // The original items in `listMitarbeiterQST` still hold their
                                    // children for the second pass.
                                    AMAMOLOMitarbeiterQST listItemInsert = item.MitarbeiterQST.DeepClone<AMAMOLOMitarbeiterQST>();
                                    listItemInsert.ListMitarbeiterQSTKind = null;

                                    listMitarbeiterQSTInsert.Add(listItemInsert);

                                    subId++;
                                }

                                // All QST parent rows are inserted before any child rows. The
                                // child inserts below refer to the parent IDs assigned above.
                                AMADBLOMitarbeiterQST.InsertList(mandant, listMitarbeiterQSTInsert, true);

                                if (listMitarbeiterQST is not null)
                                {
                                    foreach (AMAMOLOMitarbeiterQST item in listMitarbeiterQST)
                                    {
                                        if (item.ListMitarbeiterQSTKind is not null && item.ListMitarbeiterQSTKind.Count > 0)
                                        {
                                            // Nulls are filtered out again, and each parent's
                                            // non-null children are inserted with one `InsertList`
                                            // call per parent.
                                            List<AMAMOLOMitarbeiterQSTKind> listAMAMOLOMitarbeiterQSTKind = new List<AMAMOLOMitarbeiterQSTKind>(item.ListMitarbeiterQSTKind.Where(w => w is not null));
                                            if (listAMAMOLOMitarbeiterQSTKind is not null && listAMAMOLOMitarbeiterQSTKind.Count > 0)
                                            {
                                                AMADBLOMitarbeiterQSTKind.InsertList(mandant, listAMAMOLOMitarbeiterQSTKind, true);
                                            }
                                        }
                                    }
                                }
                            }

                            if (MNeuModus && ListMitarbeiterAufgaben is not null && ListMitarbeiterAufgaben.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListAufgaben is null)
                                {
                                    Mitarbeiter.AMAMOListAufgaben = new List<AMAMOLOAufgabe>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListAufgaben.Clear();
                                }

                                // Task IDs continue after the highest ID already in the database
                                // rather than starting at 1. For example, if the highest stored ID
                                // is 40, three new tasks get 41, 42 and 43.
                                int subId = AMADBLOAufgabe.SelectHoechsteAufgabenID(mandant) + 1;
                                foreach (AMAMOLOAufgabe item in ListMitarbeiterAufgaben)
                                {
                                    item.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    item.AMAAUAufgabeID = subId;
                                    Mitarbeiter.AMAMOListAufgaben.Add(item);

                                    subId++;
                                }

                                AMADBLOAufgabe.InsertList(mandant, Mitarbeiter.AMAMOListAufgaben, true);
                            }

                            // Mitarbeiter_LOHN
                            if (ListMitarbeiterLA is not null)
                            {
                                // The `Count` test only controls whether the entity's in-memory LA
                                // list is reset. The delete and insert below run for any non-null
                                // list, in both new and edit mode.
                                if (ListMitarbeiterLA.Count > 0)
                                {
                                    if (Mitarbeiter.AMAMOListMitarbeiterLA is null)
                                    {
                                        Mitarbeiter.AMAMOListMitarbeiterLA = new List<AMAMOLOMitarbeiterLA>();
                                    }
                                    else
                                    {
                                        Mitarbeiter.AMAMOListMitarbeiterLA.Clear();
                                    }
                                }

                                // All stored LA rows of this employee for the current calendar
                                // year are deleted first, and every entry in the list is then
                                // inserted one by one. A non-null but empty list therefore deletes
                                // all of that year's LA rows.
                                AMADBLOMitarbeiterLA.Loeschen(mandant, Mitarbeiter, AALGlobal.GLLOKalenderJahr);

                                foreach (AMAMOLOMitarbeiterLA item in ListMitarbeiterLA)
                                {
                                    item.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    AMADBLOMitarbeiterLA.Insert(mandant, item);
                                }
                            }

                            // For each offered AHV/ALV insurance a key row is built, and
                            // `SelectOne` checks whether it is already assigned. A missing row is
                            // inserted only if it matches the selected item. An existing row is
                            // deleted if it differs from the selection, or if nothing is selected.
                            // A stored row that matches is left untouched. For example, with
                            // offers A and B, B selected and A stored, A is deleted and B is
                            // inserted.
                            if (ListVersicherungAHVALV is not null && ListVersicherungAHVALV.Count > 0)
                            {
                                // Every insurance block resets the entity's in-memory insurance
                                // list. The loops that follow write directly to the database and
                                // do not add to this list.
                                if (Mitarbeiter.AMAMOListVersicherung is null)
                                {
                                    Mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListVersicherung.Clear();
                                }

                                foreach (var item in ListVersicherungAHVALV)
                                {
                                    AMAMOLOMitarbeiterVersicherung mitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();

                                    mitarbeiterVersicherung.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                                    mitarbeiterVersicherung.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    mitarbeiterVersicherung.AMAVEVersicherungID = item.AMAVEVersicherungID;
                                    // AHV/ALV and FAK assignments always use detail ID 0. The UVG,
                                    // UVGZ, KTG and BVG blocks take the item's own detail ID.
                                    mitarbeiterVersicherung.AMAVEDVersicherungDetailID = 0;
                                    mitarbeiterVersicherung.AMAMVVersicherungsArt = item.AMAVEVersicherungsArt;

                                    if (AMADBLOMitarbeiterVersicherung.SelectOne(mandant, mitarbeiterVersicherung) is null)
                                    {
                                        if (VersicherungAHVALVSelectedItem is not null)
                                        {
                                            if (item.AMAVEVersicherungID == VersicherungAHVALVSelectedItem.AMAVEVersicherungID)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Insert(mandant, mitarbeiterVersicherung);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        if (VersicherungAHVALVSelectedItem is not null)
                                        {
                                            if (item.AMAVEVersicherungID != VersicherungAHVALVSelectedItem.AMAVEVersicherungID)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                        else
                                        {
                                            AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                        }
                                    }

                                    mitarbeiterVersicherung = null;
                                }
                            }

                            // FAK uses the same rule as AHV/ALV, compared against
                            // `VersicherungFAKSelectedItem` by insurance ID only.
                            if (ListVersicherungFAK is not null && ListVersicherungFAK.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListVersicherung is null)
                                {
                                    Mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListVersicherung.Clear();
                                }

                                foreach (var item in ListVersicherungFAK)
                                {
                                    AMAMOLOMitarbeiterVersicherung mitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();

                                    mitarbeiterVersicherung.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                                    mitarbeiterVersicherung.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    mitarbeiterVersicherung.AMAVEVersicherungID = item.AMAVEVersicherungID;
                                    mitarbeiterVersicherung.AMAVEDVersicherungDetailID = 0;
                                    mitarbeiterVersicherung.AMAMVVersicherungsArt = item.AMAVEVersicherungsArt;

                                    if (AMADBLOMitarbeiterVersicherung.SelectOne(mandant, mitarbeiterVersicherung) is null)
                                    {
                                        if (VersicherungFAKSelectedItem is not null)
                                        {
                                            if (item.AMAVEVersicherungID == VersicherungFAKSelectedItem.AMAVEVersicherungID)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Insert(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (VersicherungFAKSelectedItem is not null)
                                        {
                                            if (item.AMAVEVersicherungID != VersicherungFAKSelectedItem.AMAVEVersicherungID)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                        else
                                        {
                                            AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                        }
                                    }

                                    mitarbeiterVersicherung = null;
                                }
                            }

                            // UVG compares both the insurance ID and the detail ID. A stored row
                            // that differs in either one is deleted, and only an exact match is
                            // inserted.
                            if (ListVersicherungUVG is not null && ListVersicherungUVG.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListVersicherung is null)
                                {
                                    Mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListVersicherung.Clear();
                                }

                                foreach (var item in ListVersicherungUVG)
                                {
                                    AMAMOLOMitarbeiterVersicherung mitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();

                                    mitarbeiterVersicherung.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                                    mitarbeiterVersicherung.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    mitarbeiterVersicherung.AMAVEVersicherungID = item.AMAVEVersicherungID;
                                    mitarbeiterVersicherung.AMAVEDVersicherungDetailID = item.AMAVEDVersicherungDetailID;
                                    mitarbeiterVersicherung.AMAMVVersicherungsArt = item.Versicherung.AMAVEVersicherungsArt;

                                    if (AMADBLOMitarbeiterVersicherung.SelectOne(mandant, mitarbeiterVersicherung) is null)
                                    {
                                        if (VersicherungUVGSelectedItem is not null)
                                        {
                                            if (item.AMAVEVersicherungID == VersicherungUVGSelectedItem.AMAVEVersicherungID && item.AMAVEDVersicherungDetailID == VersicherungUVGSelectedItem.AMAVEDVersicherungDetailID)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Insert(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (VersicherungUVGSelectedItem is not null)
                                        {
                                            if (item.AMAVEVersicherungID != VersicherungUVGSelectedItem.AMAVEVersicherungID || item.AMAVEDVersicherungDetailID != VersicherungUVGSelectedItem.AMAVEDVersicherungDetailID)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                        else
                                        {
                                            AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                        }
                                    }

                                    mitarbeiterVersicherung = null;
                                }
                            }

                            // With more than one UVGZ offer, each row's `AOSelektion` decides the
                            // outcome: a selected and missing row is inserted, a selected and
                            // stored row is updated, and an unselected and stored row is deleted.
                            // With exactly one offer, the row is compared with
                            // `VersicherungUVGZSelectedItem` by both IDs instead. In that case a
                            // stored match is updated, so that `AMAMVFixeLohnsummePJ` is written.
                            if (ListVersicherungUVGZ is not null && ListVersicherungUVGZ.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListVersicherung is null)
                                {
                                    Mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListVersicherung.Clear();
                                }

                                foreach (var item in ListVersicherungUVGZ)
                                {
                                    AMAMOLOMitarbeiterVersicherung mitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();

                                    mitarbeiterVersicherung.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                                    mitarbeiterVersicherung.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    mitarbeiterVersicherung.AMAVEVersicherungID = item.AMAVEVersicherungID;
                                    mitarbeiterVersicherung.AMAVEDVersicherungDetailID = item.AMAVEDVersicherungDetailID;
                                    mitarbeiterVersicherung.AMAMVVersicherungsArt = item.Versicherung.AMAVEVersicherungsArt;

                                    // The fixed annual wage total is copied only when the item
                                    // carries a `MitarbeiterVersicherung`; otherwise the new key
                                    // row keeps its default value for that field.
                                    if (item.MitarbeiterVersicherung is not null)
                                    {
                                        mitarbeiterVersicherung.AMAMVFixeLohnsummePJ = item.MitarbeiterVersicherung.AMAMVFixeLohnsummePJ;
                                    }

                                    if (AMADBLOMitarbeiterVersicherung.SelectOne(mandant, mitarbeiterVersicherung) is null)
                                    {
                                        // For example, with two offers where the first is selected
                                        // and stored and the second is neither, the first row is
                                        // updated and the second is left alone.
                                        if (ListVersicherungUVGZ.Count > 1)
                                        {
                                            if (item.AOSelektion)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Insert(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                        else
                                        {
                                            if (VersicherungUVGZSelectedItem is not null)
                                            {
                                                if (item.AMAVEVersicherungID == VersicherungUVGZSelectedItem.AMAVEVersicherungID && item.AMAVEDVersicherungDetailID == VersicherungUVGZSelectedItem.AMAVEDVersicherungDetailID)
                                                {
                                                    AMADBLOMitarbeiterVersicherung.Insert(mandant, mitarbeiterVersicherung);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ListVersicherungUVGZ.Count > 1)
                                        {
                                            if (!item.AOSelektion)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                            }
                                            else
                                            {
                                                AMADBLOMitarbeiterVersicherung.Update(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                        else
                                        {
                                            if (VersicherungUVGZSelectedItem is not null)
                                            {
                                                if (item.AMAVEVersicherungID != VersicherungUVGZSelectedItem.AMAVEVersicherungID || item.AMAVEDVersicherungDetailID != VersicherungUVGZSelectedItem.AMAVEDVersicherungDetailID)
                                                {
                                                    AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                                }
                                                else
                                                {
                                                    AMADBLOMitarbeiterVersicherung.Update(mandant, mitarbeiterVersicherung);
                                                }
                                            }
                                            else
                                            {
                                                AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                    }

                                    mitarbeiterVersicherung = null;
                                }
                            }

                            // KTG follows exactly the UVGZ rules: `AOSelektion` decides with more
                            // than one offer, and the selected item decides with a single offer.
                            // The fixed annual wage total is carried over.
                            if (ListVersicherungKTG is not null && ListVersicherungKTG.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListVersicherung is null)
                                {
                                    Mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListVersicherung.Clear();
                                }

                                foreach (var item in ListVersicherungKTG)
                                {
                                    AMAMOLOMitarbeiterVersicherung mitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();

                                    mitarbeiterVersicherung.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                                    mitarbeiterVersicherung.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    mitarbeiterVersicherung.AMAVEVersicherungID = item.AMAVEVersicherungID;
                                    mitarbeiterVersicherung.AMAVEDVersicherungDetailID = item.AMAVEDVersicherungDetailID;
                                    mitarbeiterVersicherung.AMAMVVersicherungsArt = item.Versicherung.AMAVEVersicherungsArt;

                                    if (item.MitarbeiterVersicherung is not null)
                                    {
                                        mitarbeiterVersicherung.AMAMVFixeLohnsummePJ = item.MitarbeiterVersicherung.AMAMVFixeLohnsummePJ;
                                    }

                                    if (AMADBLOMitarbeiterVersicherung.SelectOne(mandant, mitarbeiterVersicherung) is null)
                                    {
                                        if (ListVersicherungKTG.Count > 1)
                                        {
                                            if (item.AOSelektion)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Insert(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                        else
                                        {
                                            if (VersicherungKTGSelectedItem is not null)
                                            {
                                                if (item.AMAVEVersicherungID == VersicherungKTGSelectedItem.AMAVEVersicherungID && item.AMAVEDVersicherungDetailID == VersicherungKTGSelectedItem.AMAVEDVersicherungDetailID)
                                                {
                                                    AMADBLOMitarbeiterVersicherung.Insert(mandant, mitarbeiterVersicherung);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ListVersicherungKTG.Count > 1)
                                        {
                                            if (!item.AOSelektion)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                            }
                                            else
                                            {
                                                AMADBLOMitarbeiterVersicherung.Update(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                        else
                                        {
                                            if (VersicherungKTGSelectedItem is not null)
                                            {
                                                if (item.AMAVEVersicherungID != VersicherungKTGSelectedItem.AMAVEVersicherungID || item.AMAVEDVersicherungDetailID != VersicherungKTGSelectedItem.AMAVEDVersicherungDetailID)
                                                {
                                                    AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                                }
                                                else
                                                {
                                                    AMADBLOMitarbeiterVersicherung.Update(mandant, mitarbeiterVersicherung);
                                                }
                                            }
                                            else
                                            {
                                                AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                    }

                                    mitarbeiterVersicherung = null;
                                }
                            }

                            // BVG uses the same decision rules as UVGZ and KTG. In addition it
                            // carries the three fixed contribution amounts and the exception flag
                            // for its limits.
                            if (ListVersicherungBVG is not null && ListVersicherungBVG.Count > 0)
                            {
                                if (Mitarbeiter.AMAMOListVersicherung is null)
                                {
                                    Mitarbeiter.AMAMOListVersicherung = new List<AMAMOLOMitarbeiterVersicherung>();
                                }
                                else
                                {
                                    Mitarbeiter.AMAMOListVersicherung.Clear();
                                }

                                foreach (var item in ListVersicherungBVG)
                                {
                                    AMAMOLOMitarbeiterVersicherung mitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();

                                    mitarbeiterVersicherung.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                                    mitarbeiterVersicherung.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                    mitarbeiterVersicherung.AMAVEVersicherungID = item.AMAVEVersicherungID;
                                    mitarbeiterVersicherung.AMAVEDVersicherungDetailID = item.AMAVEDVersicherungDetailID;
                                    mitarbeiterVersicherung.AMAMVVersicherungsArt = item.Versicherung.AMAVEVersicherungsArt;

                                    if (item.MitarbeiterVersicherung is not null)
                                    {
                                        mitarbeiterVersicherung.AMAMVBVGFixerBetragAN = item.MitarbeiterVersicherung.AMAMVBVGFixerBetragAN;
                                        mitarbeiterVersicherung.AMAMVBVGFixerBetragAG = item.MitarbeiterVersicherung.AMAMVBVGFixerBetragAG;
                                        mitarbeiterVersicherung.AMAMVBVGFixerBetragDritte = item.MitarbeiterVersicherung.AMAMVBVGFixerBetragDritte;
                                        mitarbeiterVersicherung.AMAMVBVGAusnahmeGrenzwerte = item.MitarbeiterVersicherung.AMAMVBVGAusnahmeGrenzwerte;

                                        // The four limits are taken from the item only when the
                                        // exception flag is exactly true. A null flag counts as
                                        // false here. For example, `AMAMVBVGAusnahmeGrenzwerte`
                                        // null stores all four `PJ` limits as null.
                                        if (mitarbeiterVersicherung.AMAMVBVGAusnahmeGrenzwerte == true)
                                        {
                                            mitarbeiterVersicherung.AMAMVBVGEintrittsschwellePJ = item.MitarbeiterVersicherung.AMAMVBVGEintrittsschwellePJ;
                                            mitarbeiterVersicherung.AMAMVBVGKoordinationsabzugPJ = item.MitarbeiterVersicherung.AMAMVBVGKoordinationsabzugPJ;
                                            mitarbeiterVersicherung.AMAMVBVGMinVersicherterLohnPJ = item.MitarbeiterVersicherung.AMAMVBVGMinVersicherterLohnPJ;
                                            mitarbeiterVersicherung.AMAMVBVGMaxLohnPJ = item.MitarbeiterVersicherung.AMAMVBVGMaxLohnPJ;

                                        }
                                        else
                                        {
                                            mitarbeiterVersicherung.AMAMVBVGEintrittsschwellePJ = null;
                                            mitarbeiterVersicherung.AMAMVBVGKoordinationsabzugPJ = null;
                                            mitarbeiterVersicherung.AMAMVBVGMinVersicherterLohnPJ = null;
                                            mitarbeiterVersicherung.AMAMVBVGMaxLohnPJ = null;
                                        }
                                    }

                                    if (AMADBLOMitarbeiterVersicherung.SelectOne(mandant, mitarbeiterVersicherung) is null)
                                    {
                                        if (ListVersicherungBVG.Count > 1)
                                        {
                                            if (item.AOSelektion)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Insert(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                        else
                                        {
                                            if (VersicherungBVGSelectedItem is not null)
                                            {
                                                if (item.AMAVEVersicherungID == VersicherungBVGSelectedItem.AMAVEVersicherungID && item.AMAVEDVersicherungDetailID == VersicherungBVGSelectedItem.AMAVEDVersicherungDetailID)
                                                {
                                                    AMADBLOMitarbeiterVersicherung.Insert(mandant, mitarbeiterVersicherung);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (ListVersicherungBVG.Count > 1)
                                        {
                                            if (!item.AOSelektion)
                                            {
                                                AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                            }
                                            else
                                            {
                                                AMADBLOMitarbeiterVersicherung.Update(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                        else
                                        {
                                            if (VersicherungBVGSelectedItem is not null)
                                            {
                                                if (item.AMAVEVersicherungID != VersicherungBVGSelectedItem.AMAVEVersicherungID || item.AMAVEDVersicherungDetailID != VersicherungBVGSelectedItem.AMAVEDVersicherungDetailID)
                                                {
                                                    AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                                }
                                                else
                                                {
                                                    AMADBLOMitarbeiterVersicherung.Update(mandant, mitarbeiterVersicherung);
                                                }
                                            }
                                            else
                                            {
                                                AMADBLOMitarbeiterVersicherung.Loeschen(mandant, mitarbeiterVersicherung);
                                            }
                                        }
                                    }
                                    mitarbeiterVersicherung = null;
                                }
                            }

                            // Navigation objects are set on the entity so that the list-view
                            // message sent below carries a fully populated employee.
                            Mitarbeiter.AMAMOAbteilung = SelectedAbteilung;
                            Mitarbeiter.AMAMOGruppe = SelectedGruppe;
                            Mitarbeiter.AMAMOSprache = SelectedSprache;

                            // The canton object is looked up by the stored code in
                            // `GLListKantoneOhneEX`. `FirstOrDefault` leaves it null when no entry
                            // has that code.
                            if (!String.IsNullOrEmpty(Mitarbeiter.AMAMIWohnkantonCD))
                            {
                                Mitarbeiter.ASYMOWohnkanton = AALGlobal.GLListKantoneOhneEX.FirstOrDefault(f => f.ASYKAKantonCode == Mitarbeiter.AMAMIWohnkantonCD);
                            }

                            // The employee list view is told to update or add the row only when
                            // this window was opened from the Mitarbeiterstamm. These messages are
                            // sent before `SaveChanges` runs.
                            if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufMitarbeiterDetail.AusMitarbeiterstamm)
                            {
                                if (MNeuModus == false)
                                {
                                    // Update/Änderung

                                    WeakReferenceMessenger.Default.Send(new SetOrAddInListUCMitarbeiterstammViewModelMessage(Mitarbeiter, MessageEnumListAction.Update, false));
                                }
                                else
                                {
                                    // Insert/Neu

                                    WeakReferenceMessenger.Default.Send(new SetOrAddInListUCMitarbeiterstammViewModelMessage(Mitarbeiter, MessageEnumListAction.Add, false));
                                }
                            }

                            MDataChanged = false;
                            MDataChangedBeschaeftigungsgrad = false;
                            MDataChangedIndivArbeitsZeitProWoche = false;
                            MDataChangedIndivLektionenProWoche = false;

                            // Changes tracked by the context are committed only here, after all
                            // the DB helper calls. If anything above throws, this is skipped, and
                            // the catch below handles the error.
                            mandant.SaveChanges();

                            #endregion Daten abspeichern
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown. sucessSozVersArbeitgeber is set to false
                    // and the change flags are restored, so the window stays open after a failed save.
                    AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                    // Clearing the success flag here sends an exception down the same path as a
                    // failed duplicate check, so focus is moved instead of the window being
                    // closed.
                    sucessSozVersArbeitgeber = false;
                    MDataChanged = dataChangedVorher;
                    MDataChangedBeschaeftigungsgrad = dataChangedBeschaeftigungsgradVorher;
                    MDataChangedIndivArbeitsZeitProWoche = dataChangedIndivArbeitsZeitVorher;
                    MDataChangedIndivLektionenProWoche = dataChangedIndivLektionenVorher;
                }
                finally
                {
                    // The cursor is reset on every path through the try, whether the write
                    // succeeded, was skipped by the duplicate check, or threw.
                    AALGlobal.SetMouseCursorToNull();
                }

                #endregion In die Datenbank schreiben

                #region Fenster-Schliessen

                // On success the Lohnauszahlung view is notified and the window is closed. The
                // close request goes through this recipient's own `Messenger`, while the other
                // messages use `WeakReferenceMessenger.Default`.
                if (sucessSozVersArbeitgeber)
                {
                    WeakReferenceMessenger.Default.Send(new OnChangedLOAuszahlungenUCLohnAuszahlungMainViewModelMessage());
                    Messenger.Send(new CloseWIMitarbeiterDetailNeuViewMessage(MessageEnumCloseAction.Close));
                }
                else
                {
                    // SozVers-Arbeitgeber ist bereits vorhanden!
                    WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage(MErrorElement));
                }

                #endregion Fenster-Schliessen
            }
            else
            {
                // On failed validation the error element is focused and opacity is set to the
                // global value while the validation box shows `MErrorText`. After the box, focus
                // is sent again and opacity is set back to 100.
                WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage(MErrorElement));
                SetOpacity(AALGlobal.GLAktuellerOpacityValue);
                AALGlobal.MsgBoxValidierung(MErrorText);
                WeakReferenceMessenger.Default.Send(new SetFocusEelementWIMitarbeiterDetailViewMessage(MErrorElement));
                SetOpacity(100);
            }
        }

        #endregion Speichert den aktuellen Datensatz
    }
}
