/*
 * Fills the employee detail view model from a stored employee record, either to edit it, to start
 * a copy of it, or to prepare a blank new entry. GetMitarbeiter reads the record through the given
 * wage context and copies its columns into the view model's bindable properties. It matches stored
 * IDs against lookup lists that are already loaded, then loads dependent lists and insurance
 * assignments with further queries. StartKopierModus decides whether personal data and dependent
 * lists are taken over or reset, and MNeuModus ends false only when an existing record is opened
 * for editing. Any exception is logged and swallowed, which can leave the view model partly
 * filled.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using DevExpress.Xpf.Dialogs;
using GalneLor.Datenbank;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Expects the lookup lists (ListAnrede, ListZivilstand and the others) and the six
        /// insurance lists to be filled beforehand, because this method only selects entries in
        /// them. The insurance lists have their Count read without a null check, so they must not
        /// be null. Passing null for pMitarbeiter prepares a new, empty employee instead of loading
        /// one.
        /// </summary>
        private void GetMitarbeiter(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOMitarbeiter pMitarbeiter)
        {
            // Resets the record and starts in new mode, so every path that never reaches the edit
            // branch stays in new mode: copy mode, an ID of zero or less, or a record that is not
            // found.
            Mitarbeiter = null;
            MNeuModus = true;
            try
            {
                if (pMitarbeiter != null)
                {
                    // The database is only queried for a positive ID. With an ID of 0, Mitarbeiter
                    // stays null and the whole fill block is skipped; only the copy-mode reset
                    // further down can still run.
                    if (pMitarbeiter.AMAMIMitarbeiterID > 0)
                        Mitarbeiter = AMADBLOMitarbeiter.SelectOneNeu(pContextMandantLohn, pMitarbeiter);

                    // Everything inside this block also runs in copy mode, except the parts
                    // guarded by StartKopierModus; those decide which values the copy takes over.
                    if (Mitarbeiter != null)
                    {
                        // The edit path takes over personal and address data and leaves new mode.
                        // The copy path instead leaves these fields to the init methods, so a copy
                        // starts without the source person's identity data.
                        if (StartKopierModus == false)
                        {
                            MNeuModus = false;
                            MitarbeiterID = Convert.ToInt32(Mitarbeiter.AMAMIMitarbeiterID);

                            Personalnummer = Mitarbeiter.AMAMIPersonalnummer;
                            Briefanrede = Mitarbeiter.AMAMIBriefanrede;
                            Name = Mitarbeiter.AMAMIName;
                            Vorname = Mitarbeiter.AMAMIVorname;
                            // Each lookup selection is only set when its list is loaded; if the
                            // list is null, the selected item keeps whatever value it had before
                            // this call.
                            if (ListAnrede != null) AnredeSelectedItem = ListAnrede.Find(f => f.ID == Mitarbeiter.AMAMIAnrede);
                            if (ListGeschlecht != null) GeschlechtSelectedItem = ListGeschlecht.Find(f => f.ID == Mitarbeiter.AMAMIGeschlecht);
                            Foto = Mitarbeiter.AMAMIFoto;
                            Zusatz = Mitarbeiter.AMAMIZusatz;
                            Strasse = Mitarbeiter.AMAMIStrasse;
                            Postfach = Mitarbeiter.AMAMIPostfach;
                            Lokalitaet = Mitarbeiter.AMAMILokalitaet;
                            LandCD = Mitarbeiter.AMAMILandCD;
                            OrdnungsNrPlz = Mitarbeiter.AMAMIOrdnungsNrPlz;
                            // Free-text Plz and Ort are used only when no OrdnungsNrPlz is set
                            // (null or 0). For example, OrdnungsNrPlz 4711 clears both to empty
                            // strings, while 0 copies AMAMIPlz and AMAMIOrt from the record.
                            if ((OrdnungsNrPlz == null) || (OrdnungsNrPlz == 0))
                            {
                                Plz = Mitarbeiter.AMAMIPlz;
                                Ort = Mitarbeiter.AMAMIOrt;
                            }
                            else
                            {
                                Plz = string.Empty;
                                Ort = string.Empty;
                            }
                            WohnGemeindeNr = Mitarbeiter.AMAMIGemeindeNr;
                            Geburtsdatum = Mitarbeiter.AMAMIGeburtsdatum;
                            Heimatort = Mitarbeiter.AMAMIHeimatort;
                            SozialversicherungsNr = Mitarbeiter.AMAMISozialversicherungsNr;
                            SozialUndAHVNrUnbekannt = Mitarbeiter.AMAMIVersicherungsNrUnbekannt;
                            StaatsangehoerigkeitCD = Mitarbeiter.AMAMIStaatsangehoerigkeitCD;
                            AufenthaltsKategorieID = Mitarbeiter.AMAMIAufenthaltsKategorie;
                            AufenthalsbewilligungBis = Mitarbeiter.AMAMIAufenthaltBis;
                            WohnkantonCD = Mitarbeiter.AMAMIWohnkantonCD;
                            
                            TelefonGeschaeft = Mitarbeiter.AMAMITelefonGeschaeft;
                            TelefonPrivat = Mitarbeiter.AMAMITelefonPrivat;
                            EMailGeschaeft = Mitarbeiter.AMAMIEMailGeschaeft;
                            EMailGeschaeftVersandAktiv = Mitarbeiter.AMAMIEMailGeschaeftVersandAktiv;
                            EMailPrivat = Mitarbeiter.AMAMIEMailPrivat;
                            EMailPrivatVersandAktiv = Mitarbeiter.AMAMIEMailPrivatVersandAktiv;
                            MobileGeschaeft = Mitarbeiter.AMAMIMobileGeschaeft;
                            MobilePrivat = Mitarbeiter.AMAMIMobilePrivat;

                            FreierText01 = Mitarbeiter.AMAMIFreierText01;
                            FreierText02 = Mitarbeiter.AMAMIFreierText02;

                            if (ListZivilstand != null) ZivilstandSelectedItem = ListZivilstand.Find(f => f.ID == Mitarbeiter.AMAMIZivilstand);
                            ZivilstandGueltigAb = Mitarbeiter.AMAMIZivilstandGueltigAb;
                            LetzterAustritt = Mitarbeiter.AMAMILetzterAustritt;
                            if (ListVerwandtschaftsGrad != null) VerwandtschaftsGradSelectedItem = ListVerwandtschaftsGrad.Find(f => f.ID == Mitarbeiter.AMAMIVerwandschaftsgradInhaber);
                            Alleinerziehend = Mitarbeiter.AMAMIAlleinerziehend;

                            LandwirtschaftlicherAngestellter = Mitarbeiter.AMAMILandwirtschaftlicherAngestellter;
                            VorschussLANr = Mitarbeiter.AMAMIVorschussLANr;
                            // Maps the stored code onto three mutually exclusive check flags: 10,
                            // 20 and 30 each turn on exactly one of them. Any other value,
                            // including 0 or 25, falls back to the same state as 10, so exactly
                            // one flag is always set.
                            if (Mitarbeiter.AMAMIArtDerLohnzahlung == 10)
                            {
                                IsCheckedMonatslohn = true; IsCheckedStundenlohn = false; IsCheckedJahreslohn = false;
                            }
                            else if (Mitarbeiter.AMAMIArtDerLohnzahlung == 20)
                            {
                                IsCheckedMonatslohn = false; IsCheckedStundenlohn = true; IsCheckedJahreslohn = false;
                            }
                            else if (Mitarbeiter.AMAMIArtDerLohnzahlung == 30)
                            {
                                IsCheckedMonatslohn = false; IsCheckedStundenlohn = false; IsCheckedJahreslohn = true;
                            }
                            else
                            {
                                IsCheckedMonatslohn = true; IsCheckedStundenlohn = false; IsCheckedJahreslohn = false;
                            }
                            QSTAuszahlungsTypID = Mitarbeiter.AMAMIArtDerAuszahlung;

                            StdLohnFerienZuschlagAktiv = Mitarbeiter.AMAMIStdLohnFerienZuschlagAktiv;
                            StdLohnFerienZuschlag = Mitarbeiter.AMAMIStdLohnFerienZuschlag;
                            StdLohnFeiertagZuschlagAktiv = Mitarbeiter.AMAMIStdLohnFeiertagZuschlagAktiv;
                            StdLohnFeiertagZuschlag = Mitarbeiter.AMAMIStdLohnFeiertagZuschlag;
                            StdLohn13MonatslohnZuschlagAktiv = Mitarbeiter.AMAMIStdLohn13MonatslohnZuschlagAktiv;
                            StdLohn13MonatslohnZuschlag = Mitarbeiter.AMAMIStdLohn13MonatslohnZuschlag;
                            // The stored formula ID is turned into a flag structure by AOLOTools,
                            // and its six boolean parts are copied one by one into the view
                            // model's properties.
                            AALStrukStdLohnBerechnungsFlag berechnungsFlag = GalneLor.Utilities.AOLOTools.SetStdLohnBerechnungsFlag(Mitarbeiter.AMAMIStdLohnBerechungsformelID);
                            StdLohnFerienInklFeiertagAktiv = berechnungsFlag.StdLohnFerienInklFeiertagAktiv;
                            StdLohnFerienInkl13MonatslohnAktiv = berechnungsFlag.StdLohnFerienInkl13MonatslohnAktiv;
                            StdLohnFeiertagInklFerienAktiv = berechnungsFlag.StdLohnFeiertagInklFerienAktiv;
                            StdLohnFeiertagInkl13MonatslohnAktiv = berechnungsFlag.StdLohnFeiertagInkl13MonatslohnAktiv;
                            StdLohn13MonatslohnInklFerienAktiv = berechnungsFlag.StdLohn13MonatslohnInklFerienAktiv;
                            StdLohn13MonatslohnInklFeiertagAktiv = berechnungsFlag.StdLohn13MonatslohnInklFeiertagAktiv;

                            if (ListAusbildung != null) AusbildungSelectedItem = ListAusbildung.Find(f => f.ID == Mitarbeiter.AMAMIAusbildung);
                            Bemerkungen = Mitarbeiter.AMAMIBemerkung;
                        }
                        else
                        {
                            // In copy mode the personal fields are not taken from the source
                            // record; InitData and InitDataDefaultLand set their starting values
                            // instead.
                            InitData();
                            InitDataDefaultLand();
                        }
                        // From here on, values are copied in both modes, so a copy keeps the
                        // source's status, insurance flags, work settings and salary-certificate
                        // data.
                        Status = Mitarbeiter.AMAMIStatus;
                        Verarbeitungssperre = Mitarbeiter.AMAMIVerarbeitungssperre;

                        // If the loaded record carries no wage-year entries (a null or empty
                        // list), one is fetched for the global calendar year
                        // AALGlobal.GLLOKalenderJahr and stored on the record itself.
                        if ((Mitarbeiter.AMAMOListMitarbeiterLohnjahr == null) || ((Mitarbeiter.AMAMOListMitarbeiterLohnjahr != null) && (Mitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 0)))
                            Mitarbeiter.AMAMOListMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>(AMADBLOMitarbeiterLohnjahr.SelectEinLohnjahr(pContextMandantLohn, Mitarbeiter.AMAMIMitarbeiterID, AALGlobal.GLLOKalenderJahr));

                        // The four yearly flags are only read when exactly one wage-year entry
                        // exists. With zero entries, or with two or more, AHVSonderfall,
                        // ALVSonderfall, FAKBefreitePerson and AHVFreibetragVerzicht keep their
                        // previous values.
                        if ((Mitarbeiter.AMAMOListMitarbeiterLohnjahr != null) && (Mitarbeiter.AMAMOListMitarbeiterLohnjahr.Count == 1))
                        {
                            AHVSonderfall = Mitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJAHVSonderfall;
                            ALVSonderfall = Mitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJALVSonderfall;
                            FAKBefreitePerson = Mitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJFAKBefreitePerson;
                            AHVFreibetragVerzicht = Mitarbeiter.AMAMOListMitarbeiterLohnjahr[0].AMAMLJAHVFreibetragVerzicht;
                        }

                        if (ListUVGVersicherungsumfang != null) UVGVersicherungsumfangSelectedItem = ListUVGVersicherungsumfang.Find(f => f.ID == Mitarbeiter.AMAMIUVGVersicherungsumfang);
                        NichtBVGUnterstellt = Mitarbeiter.AMAMINichtBVGUnterstellt;

                        BeschaeftigungsGrad = Mitarbeiter.AMAMIBeschaeftigungsGrad;
                        FerientageProJahr = Mitarbeiter.AMAMIFerientagProJahr;
                        IndivArbeitsZeitProWoche = Mitarbeiter.AMAMIIndivArbeitsZeitProWoche;
                        IndivLektionenProWoche = Mitarbeiter.AMAMIIndivLektionenProWoche;
                        AbteilungID = Mitarbeiter.AMAMIAbteilungID;
                        GruppeID = Mitarbeiter.AMAMIGruppeID;
                        SprachCode = Mitarbeiter.AMAMISprachCode;
                        QSTPflichtig = Mitarbeiter.AMAMIQSTPlichtig;
                        ArbeitsstaetteID = Mitarbeiter.AMAMIArbeitsstaetteID;
                        ArbeitsstaetteDetailID = Mitarbeiter.AMAMIArbeitsstaetteDetailID;
                        // The combobox works with a single key, so the workplace ID and the
                        // workplace detail ID are combined into one value here. The key is built
                        // after both IDs have been assigned above.
                        ArbeitsstaetteDetailKeyCombobox = AALGlobalLohn.ConcatArbeitsortUndDetailID(ArbeitsstaetteID, ArbeitsstaetteDetailID);

                        if (ListArbeitsvertrag != null) ArbeitsvertragSelectedItem = ListArbeitsvertrag.Find(f => f.ID == Mitarbeiter.AMAMIArbeitsvertrag);
                        if (ListBeruflicheStellung != null) BeruflicheStellungSelectedItem = ListBeruflicheStellung.Find(f => f.ID == Mitarbeiter.AMAMIBeruflicheStellung);
                        if (ListArbeitsvertrag != null) ArbeitsvertragSelectedItem = ListArbeitsvertrag.Find(f => f.ID == Mitarbeiter.AMAMIArbeitsvertrag);
                        AusgefuehrterBeruf = Mitarbeiter.AMAMIBeruf;
                        if (ListLohnausweisRenten != null) LohnausweisRentenSelectedItem = ListLohnausweisRenten.Find(f => f.ID == Mitarbeiter.AMAMILohnausweisRenten);
                        LohnausweisSprache = Mitarbeiter.AMAMILohnausweisSprache;
                        UnentgeldlicheBefoerderung = Mitarbeiter.AMAMIUnentgeldlicheBefoerderung;
                        Kantinenverpflegung = Mitarbeiter.AMAMIKantinenverpflegung;
                        if (ListDefinitionEinstellung != null) DefinitionEinstellungSelectedItem = ListDefinitionEinstellung.Find(f => f.ID == Mitarbeiter.AMAMIBedingungenRz52Definition);
                        // Cleared first so that a null stored value leaves no selection, unlike
                        // the other lookups, which keep their old value when nothing is assigned.
                        Rz52EingehaltenSelectedItem = null;
                        if (Mitarbeiter.AMAMIBedingungenRz52Eingehalten != null)
                            if (ListRz52Eingehalten != null) Rz52EingehaltenSelectedItem = ListRz52Eingehalten.Find(f => f.ID == Mitarbeiter.AMAMIBedingungenRz52Eingehalten);
                        EffektiveSpesenExpatriate = Mitarbeiter.AMAMIEffektiveSpesenExpatriate;
                        WeitereGehaltsnebenleistung1 = Mitarbeiter.AMAMIWeitereGehaltsnebenleistung1;
                        WeitereGehaltsnebenleistung2 = Mitarbeiter.AMAMIWeitereGehaltsnebenleistung2;
                        LohnausweisBemerkung1 = Mitarbeiter.AMAMILohnausweisBemerkung1;
                        LohnausweisBemerkung2 = Mitarbeiter.AMAMILohnausweisBemerkung2;
                        Spesenreglement = Mitarbeiter.AMAMISpesenreglement;
                        PrivatGeschaeftswagen = Mitarbeiter.AMAMIPrivatGeschaeftswagen;
                        Mitarbeiterbeteiligung = Mitarbeiter.AMAMIMitarbeiterbeteiligung;
                        PrivatanteilGeschaeftswagen = Mitarbeiter.AMAMIPrivatanteilGeschaeftswagen;
                        BezahltPrivatanteilGeschaeftswagen = Mitarbeiter.AMAMIBezahltPrivatanteilGeschaeftswagen;
                        OhneSteuerbaresEinkommen = Mitarbeiter.AMAMIOhneSteuerbaresEinkommen;
                        AnwartschaftlicheRechte = Mitarbeiter.AMAMIAnwartschaftlicheRechte;
                        Veraeusserungssperre = Mitarbeiter.AMAMIVeraeusserungssperre;
                        NichtBewertbareOptionen = Mitarbeiter.AMAMINichtBewertbareOptionen;
                        GesperrteOptionen = Mitarbeiter.AMAMIGesperrteOptionen;
                        BeteiligungDrittgesellschaft = Mitarbeiter.AMAMIBeteiligungDrittgesellschaft;
                        NameDrittgesellschaft = Mitarbeiter.AMAMINameDrittgesellschaft;
                        KinderzulagenDirektAusgleichskasse = Mitarbeiter.AMAMIKinderzulagenDirektAusgleichskasse;
                        KinderzulageBetrag = Mitarbeiter.AMAMIKinderzulageBetrag;
                        UmzugskostenDurchArbeitgeber = Mitarbeiter.AMAMIUmzugskostenDurchArbeitgeber;
                        UmzugskostenBetrag = Mitarbeiter.AMAMIUmzugskostenBetrag;

                        // In edit mode the entry/exit list is rebuilt from the record, and
                        // children, QST, payout, advance and task data are loaded from the
                        // database through the same context. A null AMAMOListEinAustritt would
                        // make the ObservableCollection constructor throw; the remaining steps
                        // would then be skipped and only the catch below would run.
                        if (StartKopierModus == false)
                        {
                            ListMitarbeiterEinAustritt.Clear();
                            ListMitarbeiterEinAustritt = new ObservableCollection<AMAMOLOMitarbeiterEinAustritt>(Mitarbeiter.AMAMOListEinAustritt);
                            AlleMitarbeiterKindLesen(pContextMandantLohn);
                            AlleMitarbeiterQSTLesen(pContextMandantLohn);
                            AlleMitarbeiterAuszahlungLesen(pContextMandantLohn);
                            AlleMitarbeiterVorschuesseLesen(pContextMandantLohn);
                            AlleMitarbeiterAufgabenLesen(pContextMandantLohn);
                        }
                        else
                        {
                            // In copy mode these dependent lists are emptied, so the new employee
                            // starts without the source's children, entries/exits, tasks, payouts
                            // or advances.
                            ListMitarbeiterKinder.Clear();
                            ListMitarbeiterEinAustritt.Clear();
                            ListMitarbeiterAufgaben.Clear();
                            ListMitarbeiterAuszahlung.Clear();
                            ListMitarbeiterVorschuss.Clear();
                        }

                        // The wage-type lines are taken over in both modes. The new collection
                        // holds the same item objects as the record's list.
                        ListMitarbeiterLA.Clear();
                        ListMitarbeiterLA = new ObservableCollection<AMAMOLOMitarbeiterLA>(Mitarbeiter.AMAMOListMitarbeiterLA);

                        // A copy keeps the wage types but not their quantities, rates or amounts.
                        // Because the items are shared with the loaded record's list, they are
                        // cleared there too; in copy mode that record is dropped at the end
                        // anyway.
                        if (StartKopierModus == true)
                        {
                            for (int i = 0; i < ListMitarbeiterLA.Count; i++)
                            {
                                ListMitarbeiterLA[i].AMAMLMengeBasis = null;
                                ListMitarbeiterLA[i].AMAMLAnsatz = null;
                                ListMitarbeiterLA[i].AMAMLBetrag = null;
                                ListMitarbeiterLA[i].DisplayBetrag = null;
                            }
                        }

                        // For each offered AHV/ALV insurance, a key is built from its year, the
                        // employee ID and the insurance ID and looked up in the database. The
                        // first entry with a stored assignment becomes the selection and the loop
                        // stops. If none matches, the selection is left unchanged.
                        if (ListVersicherungAHVALV.Count > 0)
                        {
                            AMAMOLOMitarbeiterVersicherung mv;
                            for (int i = 0; i < ListVersicherungAHVALV.Count; i++)
                            {
                                mv = new AMAMOLOMitarbeiterVersicherung();
                                mv.AMAKJJahr = ListVersicherungAHVALV[i].AMAKJJahr;
                                mv.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                mv.AMAVEVersicherungID = ListVersicherungAHVALV[i].AMAVEVersicherungID;
                                // AHV/ALV and FAK assignments are looked up with detail ID 0,
                                // whereas UVG, UVGZ, KTG and BVG use the detail ID of the list
                                // entry.
                                mv.AMAVEDVersicherungDetailID = 0;
                                if (AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, mv) != null)
                                {
                                    VersicherungAHVALVSelectedItem = ListVersicherungAHVALV[i];
                                    break;
                                }

                            }
                            ObservableCollection<AMAMOLOVersicherung> gemerkteListeAHVALV = new ObservableCollection<AMAMOLOVersicherung>();
                            gemerkteListeAHVALV = ListVersicherungAHVALV;
                            // The list is set to null and then back to the same instance, so its
                            // setter sees two changed values instead of one unchanged assignment.
                            // Whatever that setter does on a change therefore runs for this same
                            // collection.
                            ListVersicherungAHVALV = null;
                            ListVersicherungAHVALV = gemerkteListeAHVALV;
                        }
                        // Same first-match search as for AHV/ALV, with detail ID 0, for the FAK
                        // insurances.
                        if (ListVersicherungFAK.Count > 0)
                        {
                            AMAMOLOMitarbeiterVersicherung mv;
                            for (int i = 0; i < ListVersicherungFAK.Count; i++)
                            {
                                mv = new AMAMOLOMitarbeiterVersicherung();
                                mv.AMAKJJahr = ListVersicherungFAK[i].AMAKJJahr;
                                mv.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                mv.AMAVEVersicherungID = ListVersicherungFAK[i].AMAVEVersicherungID;
                                mv.AMAVEDVersicherungDetailID = 0;
                                if (AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, mv) != null)
                                {
                                    VersicherungFAKSelectedItem = ListVersicherungFAK[i];
                                    break;
                                }
                            }
                        }
                        // The UVG search includes each entry's detail ID in the key, so two
                        // details of the same insurance are told apart. Only the first match is
                        // selected.
                        if (ListVersicherungUVG.Count > 0)
                        {
                            AMAMOLOMitarbeiterVersicherung mv;
                            for (int i = 0; i < ListVersicherungUVG.Count; i++)
                            {
                                mv = new AMAMOLOMitarbeiterVersicherung();
                                mv.AMAKJJahr = ListVersicherungUVG[i].AMAKJJahr;
                                mv.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                mv.AMAVEVersicherungID = ListVersicherungUVG[i].AMAVEVersicherungID;
                                mv.AMAVEDVersicherungDetailID = ListVersicherungUVG[i].AMAVEDVersicherungDetailID;
                                if (AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, mv) != null)
                                {
                                    VersicherungUVGSelectedItem = ListVersicherungUVG[i];
                                    break;
                                }
                            }
                        }
                        if (ListVersicherungUVGZ.Count > 0)
                        {
                            AMAMOLOMitarbeiterVersicherung mv;
                            for (int i = 0; i < ListVersicherungUVGZ.Count; i++)
                            {
                                mv = new AMAMOLOMitarbeiterVersicherung();
                                mv.AMAKJJahr = ListVersicherungUVGZ[i].AMAKJJahr;
                                mv.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                mv.AMAVEVersicherungID = ListVersicherungUVGZ[i].AMAVEVersicherungID;
                                mv.AMAVEDVersicherungDetailID = ListVersicherungUVGZ[i].AMAVEDVersicherungDetailID;
                                if (AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, mv) != null)
                                {
                                    // UVGZ allows several assignments. With more than one offered
                                    // entry, every entry with a stored assignment gets
                                    // AOSelektion; with a single entry, that entry becomes the
                                    // selected item.
                                    if (ListVersicherungUVGZ.Count > 1) ListVersicherungUVGZ[i].AOSelektion = true; else VersicherungUVGZSelectedItem = ListVersicherungUVGZ[i];
                                }
                            }
                        }
                        if (ListVersicherungUVGZ.Count > 0)
                        {
                            AMAMOLOMitarbeiterVersicherung mv;
                            AMAMOLOMitarbeiterVersicherung gespeicherteMitarbeiterVersicherung;
                            for (int i = 0; i < ListVersicherungUVGZ.Count; i++)
                            {
                                mv = new AMAMOLOMitarbeiterVersicherung();
                                mv.AMAKJJahr = ListVersicherungUVGZ[i].AMAKJJahr;
                                mv.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                mv.AMAVEVersicherungID = ListVersicherungUVGZ[i].AMAVEVersicherungID;
                                mv.AMAVEDVersicherungDetailID = ListVersicherungUVGZ[i].AMAVEDVersicherungDetailID;
                                // The stored assignment record is attached to its list entry, so
                                // the tab built below can show that employee's saved insurance
                                // data next to each selected insurance.
                                gespeicherteMitarbeiterVersicherung = AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, mv);
                                if (gespeicherteMitarbeiterVersicherung != null)
                                {
                                    if (ListVersicherungUVGZ.Count > 1)
                                    {
                                        ListVersicherungUVGZ[i].AOSelektion = true;
                                        ListVersicherungUVGZ[i].MitarbeiterVersicherung = gespeicherteMitarbeiterVersicherung;
                                    }
                                    else
                                    {
                                        VersicherungUVGZSelectedItem = ListVersicherungUVGZ[i];
                                        VersicherungUVGZSelectedItem.MitarbeiterVersicherung = gespeicherteMitarbeiterVersicherung;
                                    }
                                }
                            }
                            // The tab builder receives a new List holding the same detail objects,
                            // including the AOSelektion flags and attached records set in the loop
                            // above.
                            TabVersicherungUVGZAufbauen(new List<AMAMOLOVersicherungDetail>(ListVersicherungUVGZ));
                        }
                        if (ListVersicherungKTG.Count > 0)
                        {
                            AMAMOLOMitarbeiterVersicherung mv;
                            AMAMOLOMitarbeiterVersicherung gespeicherteMitarbeiterVersicherung;
                            for (int i = 0; i < ListVersicherungKTG.Count; i++)
                            {
                                mv = new AMAMOLOMitarbeiterVersicherung();
                                mv.AMAKJJahr = ListVersicherungKTG[i].AMAKJJahr;
                                mv.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                mv.AMAVEVersicherungID = ListVersicherungKTG[i].AMAVEVersicherungID;
                                mv.AMAVEDVersicherungDetailID = ListVersicherungKTG[i].AMAVEDVersicherungDetailID;
                                gespeicherteMitarbeiterVersicherung = AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, mv);
                                if (gespeicherteMitarbeiterVersicherung != null)
                                {
                                    // For example, with three KTG entries and stored assignments
                                    // for the first and third, both are flagged and get their
                                    // records, and VersicherungKTGSelectedItem is not touched.
                                    // With one entry and a stored assignment, that entry becomes
                                    // the selected item.
                                    if (ListVersicherungKTG.Count > 1)
                                    {
                                        ListVersicherungKTG[i].AOSelektion = true;
                                        ListVersicherungKTG[i].MitarbeiterVersicherung = gespeicherteMitarbeiterVersicherung;
                                    }
                                    else
                                    {
                                        VersicherungKTGSelectedItem = ListVersicherungKTG[i];
                                        VersicherungKTGSelectedItem.MitarbeiterVersicherung = gespeicherteMitarbeiterVersicherung;
                                    }
                                }
                            }
                            TabVersicherungKTGAufbauen(new List<AMAMOLOVersicherungDetail>(ListVersicherungKTG));
                        }
                        // Same multi-selection handling as for UVGZ and KTG, applied to the BVG
                        // insurances before their tab is built.
                        if (ListVersicherungBVG.Count > 0)
                        {
                            AMAMOLOMitarbeiterVersicherung mv;
                            AMAMOLOMitarbeiterVersicherung gespeicherteMitarbeiterVersicherung;
                            for (int i = 0; i < ListVersicherungBVG.Count; i++)
                            {
                                mv = new AMAMOLOMitarbeiterVersicherung();
                                mv.AMAKJJahr = ListVersicherungBVG[i].AMAKJJahr;
                                mv.AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID;
                                mv.AMAVEVersicherungID = ListVersicherungBVG[i].AMAVEVersicherungID;
                                mv.AMAVEDVersicherungDetailID = ListVersicherungBVG[i].AMAVEDVersicherungDetailID;
                                gespeicherteMitarbeiterVersicherung = AMADBLOMitarbeiterVersicherung.SelectOne(pContextMandantLohn, mv);
                                if (gespeicherteMitarbeiterVersicherung != null)
                                {
                                    if (ListVersicherungBVG.Count > 1)
                                    {
                                        ListVersicherungBVG[i].AOSelektion = true;
                                        ListVersicherungBVG[i].MitarbeiterVersicherung = gespeicherteMitarbeiterVersicherung;
                                    }
                                    else
                                    {
                                        VersicherungBVGSelectedItem = ListVersicherungBVG[i];
                                        VersicherungBVGSelectedItem.MitarbeiterVersicherung = gespeicherteMitarbeiterVersicherung;
                                    }
                                }
                            }
                            TabVersicherungBVGAufbauen(new List<AMAMOLOVersicherungDetail>(ListVersicherungBVG));
                        }

                    }
                    // After a copy has taken over its values, the source record is replaced by an
                    // empty one, so later work on Mitarbeiter uses a new record and not the
                    // source. This also runs when the ID was 0 or no record was found.
                    if (StartKopierModus == true)
                    {
                        Mitarbeiter = null;
                        Mitarbeiter = new AMAMOLOMitarbeiter();
                    }
                }
                else
                {
                    // No employee was passed: an empty record is created, and the init methods set
                    // the starting values, the workplace data and the defaults.
                    Mitarbeiter = new AMAMOLOMitarbeiter();
                    InitData();
                    InitDataArbeitsstaette();
                    InitDataDefault();
                }
            }
            catch (Exception ex)
            {
                // The innermost exception is written to the log and not rethrown, so the caller
                // cannot tell that loading stopped partway and that some properties may still hold
                // older values.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }
    }
}
