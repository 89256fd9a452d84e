/*
 * Manages the QST section of the employee detail view model and resets the whole form to its
 * starting values. Child rows for QST deductions are read from the database for an existing
 * employee, or from the collection held in memory for a new one. The count text and the per-row
 * flag are then set by two helpers that apply the same eligibility test against the billing
 * period, so the two always agree. QST records are kept in ListQSTMitarbeiter with one row
 * selected in AktuelleQSTMitarbeiter, and the tab selection, lock state and lock texts are all
 * derived from that row or list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        #region + Methoden

        /// <summary>
        /// Checks run in order of precedence: a leaving record with a reason wins over
        /// pNeuerMitarbeiter, and the visibility checks apply only to an existing employee. Any
        /// exception is logged and swallowed, so the caller never sees a failure.
        /// </summary>
        private void SetTabQSTAngabenIndex(bool pNeuerMitarbeiter)
        {
            try
            {
                // Tab indices used here: 0 is the default tab, 1 is the partner tab, 2 is the
                // children tab and 3 is reached only for a leaving record with a leaving reason. With
                // no current record or no tax record, the selected tab stays as it is.
                if (AktuelleQSTMitarbeiter != null && AktuelleQSTMitarbeiter.MitarbeiterQST != null)
                {
                    // A leaving record forces tab 3 when it carries a leaving reason; without one
                    // it falls through to the new-employee and visibility checks below.
                    if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie == (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTDeklarationsKategorie.Austritt
                        && AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund != (int)AMAMOLOQSTKorrekturDetail.AMAMOEnumQSTAustrittsGrund.NichtDefiniert)
                    {
                        // The tab is written only when it differs from 3, so an unchanged
                        // selection is not assigned again.
                        if (SelectedIndexTabQSTAngabe != 3)
                        {
                            SelectedIndexTabQSTAngabe = 3;
                        }
                    }
                    else if (pNeuerMitarbeiter)
                    {
                        // A new employee always starts on tab 0, whatever the partner and children
                        // tabs' visibility is.
                        SelectedIndexTabQSTAngabe = 0;
                    }
                    else
                    {
                        // For an existing employee, a selected tab that has become hidden falls
                        // back to tab 0. Any other current selection is left as it is.
                        if (AktuelleQSTMitarbeiter.VisibilityPartnerTab == System.Windows.Visibility.Collapsed &&
                            SelectedIndexTabQSTAngabe == 1)
                        {
                            SelectedIndexTabQSTAngabe = 0;
                        }

                        if (AktuelleQSTMitarbeiter.VisibilityKinderTab == System.Windows.Visibility.Collapsed &&
                            SelectedIndexTabQSTAngabe == 2)
                        {
                            SelectedIndexTabQSTAngabe = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the base exception is logged. The method then returns normally, and the tab
                // may already have been changed before the failure.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// Returns one row per child that has a QST child record. pMitarbeiterNeuModus picks the
        /// source: false reads from the database, true uses pListMitarbeiterKinder. Every row
        /// starts with KindQSTAbzugsberechtigt false, and the real flag is set afterwards by
        /// SetFlagAbzugsberechtigtInGrid. As a side effect it writes the count text onto
        /// AktuelleQSTMitarbeiter, so that property must be set whenever rows are found.
        /// </summary>
        public List<AALStrukQSTMitarbeiterKindAbzug> AlleMitarbeiterKindQSTLesen(Boolean pMitarbeiterNeuModus, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOMitarbeiterQST pMitarbeiterQST, ObservableCollection<AMAMOLOMitarbeiterKind> pListMitarbeiterKinder, AMAMOLOAbrechnungsPeriode pAbrechnungsperiode)
        {
            // The list is created before the try, so the method never returns null. After a
            // failure the caller gets whatever rows were collected up to that point.
            List<AALStrukQSTMitarbeiterKindAbzug> lListMitarbeiterKindQST = new List<AALStrukQSTMitarbeiterKindAbzug>();

            // The wait cursor is reset in the finally block, so it is restored even when reading
            // fails.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                #region - Mitarbeiterkinder Datensätze holen -

                // An existing employee's children are read through a new mandant context, which
                // the using block disposes after the read.
                if (!pMitarbeiterNeuModus)
                {
                    using (AOMandantLohnContextCore lDbMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lDbMandant);

                        // SelectAll filters by both the employee and the given QST record. The
                        // result is materialised into a list before it is iterated.
                        List<AMAMOLOMitarbeiterKind> lListMitarbeiterKind = new List<AMAMOLOMitarbeiterKind>(AMADBLOMitarbeiterKind.SelectAll(lDbMandant, pMitarbeiter, pMitarbeiterQST));

                        if (lListMitarbeiterKind != null)
                        {
                            foreach (AMAMOLOMitarbeiterKind MitarbeiterKind in lListMitarbeiterKind)
                            {
                                // Children without a QST child record are skipped, so they never
                                // appear in the grid or in the count.
                                if (MitarbeiterKind.MitarbeiterQSTKind != null)
                                {
                                    AALStrukQSTMitarbeiterKindAbzug QSTMitarbeiterKindAbzug = new AALStrukQSTMitarbeiterKindAbzug();

                                    QSTMitarbeiterKindAbzug.MitarbeiterKind = MitarbeiterKind;
                                    QSTMitarbeiterKindAbzug.KindQSTAbzugsberechtigt = false;
                                    lListMitarbeiterKindQST.Add(QSTMitarbeiterKindAbzug);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // In new mode the database is not touched. A null or empty collection gives an
                    // empty result.
                    if (pListMitarbeiterKinder != null && pListMitarbeiterKinder.Count > 0)
                    {
                        foreach (AMAMOLOMitarbeiterKind MitarbeiterKind in pListMitarbeiterKinder)
                        {
                            if (MitarbeiterKind.MitarbeiterQSTKind != null)
                            {
                                AALStrukQSTMitarbeiterKindAbzug QSTMitarbeiterKindAbzug = new AALStrukQSTMitarbeiterKindAbzug();

                                QSTMitarbeiterKindAbzug.MitarbeiterKind = MitarbeiterKind;
                                QSTMitarbeiterKindAbzug.KindQSTAbzugsberechtigt = false;
                                lListMitarbeiterKindQST.Add(QSTMitarbeiterKindAbzug);
                            }
                        }
                    }
                }

                #endregion

                #region - Anzahl Kinder Text und Kindabzug bool in Liste anzeigen -

                // With no rows, TextAnzahlQSTKinder is not touched and keeps whatever text it had
                // before.
                if (lListMitarbeiterKindQST != null && lListMitarbeiterKindQST.Count > 0)
                {
                    AktuelleQSTMitarbeiter.TextAnzahlQSTKinder = SetTextAnzahlQSTAbzugsberechtigterKinder(lListMitarbeiterKindQST, pAbrechnungsperiode);
                    SetFlagAbzugsberechtigtInGrid(lListMitarbeiterKindQST, pAbrechnungsperiode);
                }

                #endregion

            }
            catch (Exception ex)
            {
                // A failure here, including a null AktuelleQSTMitarbeiter at the text step, is
                // logged. The flags may then be left at false.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
            
            return lListMitarbeiterKindQST;
        }
       
        /// <summary>
        /// Returns String.Empty for a null or empty list. Otherwise it returns the resource text
        /// followed by " = " and the count. For example, three rows of which two are eligible give
        /// "&lt;text&gt; = 2".
        /// </summary>
        public string SetTextAnzahlQSTAbzugsberechtigterKinder(List<AALStrukQSTMitarbeiterKindAbzug> pListMitarbeiterKind, AMAMOLOAbrechnungsPeriode pAbrechnungsperiode)
        {
            string TextAnzahlAbzugsberechtigterKinder = String.Empty;
            Int32 AnzahlAbzugsberechtigterKinder = 0;

            try
            {
                if (pListMitarbeiterKind != null && pListMitarbeiterKind.Count > 0)
                {
                    AnzahlAbzugsberechtigterKinder = GetAnzahlQSTAbzugsberechtigterKinder(new List<AALStrukQSTMitarbeiterKindAbzug>(pListMitarbeiterKind), pAbrechnungsperiode);
                    TextAnzahlAbzugsberechtigterKinder = AOResource.TXT_Anzhahl_abzugsberechtigter_Kinder + " = " + AnzahlAbzugsberechtigterKinder.ToString();
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return TextAnzahlAbzugsberechtigterKinder;
        }

        /// <summary>
        /// A row is counted only when its QST child record exists and is not marked as ignored, the
        /// period is not null, and the eligibility range covers the whole period. Example:
        /// eligibility from day 1 to day 365 with a period from day 60 to day 90 is counted. The
        /// same range starting on day 75 is not.
        /// </summary>
        public Int32 GetAnzahlQSTAbzugsberechtigterKinder(List<AALStrukQSTMitarbeiterKindAbzug> pListMitarbeiterKind, AMAMOLOAbrechnungsPeriode pAbrechnungsperiode)
        {
            Int32 AnzahlAbzugsberechtigterKinder = 0;

            try
            {

                if (pListMitarbeiterKind != null && pListMitarbeiterKind.Count > 0)
                {
                    foreach (AALStrukQSTMitarbeiterKindAbzug AbzugKind in pListMitarbeiterKind)
                    {
                        if (AbzugKind.MitarbeiterKind != null && AbzugKind.MitarbeiterKind.MitarbeiterQSTKind != null)
                        {
                            if (AbzugKind.MitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtIgnorieren == false && pAbrechnungsperiode != null)
                            {
                                // The range must start on or before the period's first day and end
                                // on or after its last day, so a range that only partly overlaps
                                // the period is not counted.
                                if (AbzugKind.MitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon <= pAbrechnungsperiode.AMAAPDatumVon)
                                {
                                    if (AbzugKind.MitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis >= pAbrechnungsperiode.AMAAPDatumBis)
                                    {
                                        AnzahlAbzugsberechtigterKinder++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // A null period, a null list or an exception all give 0.
            return AnzahlAbzugsberechtigterKinder;
        }

        /// <summary>
        /// Uses exactly the same test as GetAnzahlQSTAbzugsberechtigterKinder, so the number of
        /// checked rows equals the number shown in the count text.
        /// </summary>
        public void SetFlagAbzugsberechtigtInGrid(List<AALStrukQSTMitarbeiterKindAbzug> pListMitarbeiterKind, AMAMOLOAbrechnungsPeriode pAbrechnungsperiode)
        {
            try
            {
                if (pListMitarbeiterKind != null && pListMitarbeiterKind.Count > 0)
                {
                    foreach (AALStrukQSTMitarbeiterKindAbzug AbzugKind in pListMitarbeiterKind)
                    {
                        // Each flag is reset first, so a row that was eligible for an earlier
                        // period is cleared when the list is checked against a new one.
                        AbzugKind.KindQSTAbzugsberechtigt = false;
                        
                        if (AbzugKind.MitarbeiterKind != null && AbzugKind.MitarbeiterKind.MitarbeiterQSTKind != null)
                        {
                            if (AbzugKind.MitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtIgnorieren == false && pAbrechnungsperiode != null)
                            {
                                if (AbzugKind.MitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon <= pAbrechnungsperiode.AMAAPDatumVon)
                                {
                                    if (AbzugKind.MitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis >= pAbrechnungsperiode.AMAAPDatumBis)
                                    {
                                        AbzugKind.KindQSTAbzugsberechtigt = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// A null record is ignored. GueltigAb is built as the period name, a space, then the year.
        /// A missing period ID is passed as 0 through GetValueOrDefault.
        /// </summary>
        public void AddMitarbeiterQSTInListe(AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            if (pMitarbeiterQST != null)
            {
                AALStrukQSTMitarbeiter StrukMAQST = new AALStrukQSTMitarbeiter();
                string lstrPeriodenBezeichnung = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(pMitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault());                
                
                StrukMAQST.GueltigAb = lstrPeriodenBezeichnung + " " + pMitarbeiterQST.AMAMQJJahr.ToString();
                StrukMAQST.Typ = AOLOTools.GetMitarbeiterQSTTypMitEMAGrund(pMitarbeiterQST);
                StrukMAQST.MitarbeiterQST = pMitarbeiterQST;
                ListQSTMitarbeiter.Add(StrukMAQST);

                // The collection is rebuilt sorted newest first: by year, then period ID, then QST
                // ID. For example, in the same year, period 5 comes before period 3. The property
                // receives a new instance rather than being sorted in place.
                ListQSTMitarbeiter = new ObservableCollection<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter.OrderByDescending(o => o.MitarbeiterQST.AMAMQJJahr).ThenByDescending(o => o.MitarbeiterQST.AMAMQPeriodeID).ThenByDescending(o => o.MitarbeiterQST.AMAMQQSTID));

                if (ListQSTMitarbeiter != null)
                {
                    // The newest record is selected, which is not necessarily the one just added.
                    AktuelleQSTMitarbeiter = ListQSTMitarbeiter.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Replaces the selected row at its current position with a row built from pMitarbeiterQST.
        /// Nothing happens when there is no selection or the selected row is not in the list.
        /// pMitarbeiterQST is dereferenced without a null check, and this method has no try/catch.
        /// </summary>
        public void SetMitarbeiterQSTInListe(AMAMOLOMitarbeiterQST pMitarbeiterQST)
        {
            if (AktuelleQSTMitarbeiter != null && ListQSTMitarbeiter != null)
            {
                int Index = ListQSTMitarbeiter.IndexOf(AktuelleQSTMitarbeiter);

                if (Index >= 0)
                {
                    AALStrukQSTMitarbeiter StrukMAQST = new AALStrukQSTMitarbeiter();
                    string lstrPeriodenBezeichnung = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(pMitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault());

                    StrukMAQST.GueltigAb = lstrPeriodenBezeichnung + " " + pMitarbeiterQST.AMAMQJJahr.ToString();
                    StrukMAQST.Typ = AOLOTools.GetMitarbeiterQSTTypMitEMAGrund(pMitarbeiterQST);
                    StrukMAQST.MitarbeiterQST = pMitarbeiterQST;

                    // The selection is cleared, then set to the new row before the swap, and set
                    // again afterwards to the row at the same index, which is that same new row.
                    AktuelleQSTMitarbeiter = null;
                    AktuelleQSTMitarbeiter = StrukMAQST;
                    // RemoveAt followed by Insert keeps the row's position. The list is not
                    // re-sorted, so a changed year or period may leave it out of the descending
                    // order that AddMitarbeiterQSTInListe produces.
                    ListQSTMitarbeiter.RemoveAt(Index);
                    ListQSTMitarbeiter.Insert(Index, StrukMAQST);

                    if (ListQSTMitarbeiter != null)
                    {
                        AktuelleQSTMitarbeiter = ListQSTMitarbeiter[Index];
                    }
                }
            }
        }
        
        /// <summary>
        /// Resets every form field to its value for a blank employee. Text fields become empty,
        /// flags false and optional values null. Each default that depends on a list is picked only
        /// when that list is loaded, otherwise the previous selection stays.
        /// </summary>
        private void InitData()
        {
            MitarbeiterID = 0;
            Personalnummer = 0;
            AnredeSelectedItem = null;
            GeschlechtSelectedItem = null;
            Status = true;
            Verarbeitungssperre = false; 
            AHVSonderfall = false;
            ALVSonderfall = false;
            AHVFreibetragVerzicht = false;
            FAKBefreitePerson = false;
            // The UVG scope defaults to Gross, and the matching combo item is looked up by that
            // enum's integer ID.
            UVGVersicherungsumfang = AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.Gross;
            if (ListUVGVersicherungsumfang != null)
            {
                UVGVersicherungsumfangSelectedItem = ListUVGVersicherungsumfang.Find(f => f.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumUVGVersicherungsumfang.Gross);
            }
            NichtBVGUnterstellt = false;            
            BeschaeftigungsGrad = null;
            FerientageProJahr = null;
            IndivArbeitsZeitProWoche = null;
            IndivLektionenProWoche = null;
            LetzterAustritt = null;
            Briefanrede = string.Empty;
            Name = string.Empty;
            Vorname = string.Empty;
            Zusatz = string.Empty;
            Strasse = string.Empty;
            Postfach = string.Empty;
            Lokalitaet = string.Empty;
            OrdnungsNrPlz = null;
            Plz = string.Empty;
            Ort = string.Empty;
            LandCD = string.Empty;
            WohnGemeindeNr = null;
            TextLand = string.Empty;
            TextGemeinde = string.Empty;
            Foto = null;
            Geburtsdatum = null;
            Heimatort = string.Empty;
            StaatsangehoerigkeitCD = string.Empty;
            AufenthaltsKategorieID = null;            
            AufenthalsbewilligungBis = null;
            WohnkantonCD = string.Empty;
            SozialversicherungsNr = string.Empty;
            SozialUndAHVNrUnbekannt = false;
            LandwirtschaftlicherAngestellter = false;
            AbteilungID = null;
            GruppeID = null;
            SprachCode = null;
            EMailGeschaeft = string.Empty;
            EMailGeschaeftVersandAktiv = false;
            EMailPrivat = string.Empty;
            EMailPrivatVersandAktiv = false;
            TelefonGeschaeft = string.Empty;
            TelefonPrivat = string.Empty;
            MobileGeschaeft = string.Empty;
            MobilePrivat = string.Empty;
            FreierText01 = string.Empty;
            FreierText02 = string.Empty;

            ZivilstandSelectedItem = null;
            ZivilstandGueltigAb = null;
            VerwandtschaftsGradSelectedItem = null;
            Alleinerziehend = false;

            // The QST part is reset here, in the middle of the sequence: QSTPflichtig becomes
            // false and the QST record list is emptied.
            InitQSTData();

            IsCheckedMonatslohn = false;
            IsCheckedStundenlohn = false;
            IsCheckedJahreslohn = false;

            QSTAuszahlungsTypID = null;
            QSTAuszahlungsTypSelectedItem = null;

            StdLohnFerienZuschlagAktiv = false;
            StdLohnFerienZuschlag = null;
            StdLohnFerienInklFeiertagAktiv = null;
            StdLohnFerienInkl13MonatslohnAktiv = null;

            StdLohnFeiertagZuschlagAktiv = false;
            StdLohnFeiertagZuschlag = null;
            StdLohnFeiertagInklFerienAktiv = null;
            StdLohnFeiertagInkl13MonatslohnAktiv = null;

            StdLohn13MonatslohnZuschlagAktiv = false;
            StdLohn13MonatslohnZuschlag = null;
            StdLohn13MonatslohnInklFerienAktiv = null;
            StdLohn13MonatslohnInklFeiertagAktiv = null;

            // These collections are cleared in place and must already exist. Each related
            // current-item property is set to null.
            ListMitarbeiterEinAustritt.Clear();
            AktuellerEinAustritt = null;
            
            ListMitarbeiterKinder.Clear();
            AktuellesKind = null;

            ListMitarbeiterAuszahlung.Clear();
            AktuelleAuszahlung = null;

            ListMitarbeiterVorschuss.Clear();
            AktuellerVorschuss = null;
            GewaehrteVorschuesse = String.Empty;
            ErfolgteRueckzahlungen = String.Empty;
            Saldokorrekturen = String.Empty;
            SaldoZuGunstenArbeitgeber = String.Empty;
            GeplanteRueckzahlungen = String.Empty;
            UngeregelteRueckzahlungen = String.Empty;
            VorschussLohnartSelectedItem = null;
            VorschussLANr = null;

            ListMitarbeiterAufgaben.Clear();
            AktuelleAufgabe = null;            

            ListMitarbeiterLA.Clear();
            MitarbeiterLASelectedItem = null;
            // Unlike ListMitarbeiterLA, which is cleared, these two lists are replaced with null.
            ListLAvonMitarbeiter = null;
            ListLAvonMitarbeiterMitDaten = null;

            ArbeitsstaetteDetailKeyCombobox = null;
            ArbeitsstaetteID = null;
            ArbeitsstaetteDetailID = null;

            ArbeitsvertragSelectedItem = null;
            BeruflicheStellungSelectedItem = null;
            AusbildungSelectedItem = null;
            AusgefuehrterBeruf = string.Empty;
            if (ListLohnausweisRenten != null)
            {
                // If the list has no entry with that ID, Find yields null and the selection is
                // cleared.
                LohnausweisRentenSelectedItem = ListLohnausweisRenten.Find(f => f.ID == (int)AMAMOLOMitarbeiter.AMAMOEnumLohnausweisRenten.Lohnausweis);
            }
            LohnausweisSprache = string.Empty;
            UnentgeldlicheBefoerderung = false;
            Kantinenverpflegung = false;
            if (ListDefinitionEinstellung != null)
            {
                // If the list has no entry with ID 1, Find yields null and the selection is
                // cleared.
                DefinitionEinstellungSelectedItem = ListDefinitionEinstellung.Find(f => f.ID == 1);
            }
            Rz52EingehaltenSelectedItem = null;
            EffektiveSpesenExpatriate = false;
            WeitereGehaltsnebenleistung1 = string.Empty;
            WeitereGehaltsnebenleistung2 = string.Empty;
            LohnausweisBemerkung1 = string.Empty;
            LohnausweisBemerkung2 = string.Empty;
            Spesenreglement = false;
            SpesenreglementKanton = string.Empty;
            SpesenreglementDatum = string.Empty;
            PrivatGeschaeftswagen = false;
            PrivatGeschaeftswagenKanton = string.Empty;
            PrivatGeschaeftswagenDatum = string.Empty;
            Mitarbeiterbeteiligung = false;
            MitarbeiterbeteiligungKanton = string.Empty;
            MitarbeiterbeteiligungDatum = string.Empty;
            PrivatanteilGeschaeftswagen = false;
            BezahltPrivatanteilGeschaeftswagen = false;
            OhneSteuerbaresEinkommen = false;
            AnwartschaftlicheRechte = false;
            Veraeusserungssperre = false;
            NichtBewertbareOptionen = false;
            GesperrteOptionen = false;
            BeteiligungDrittgesellschaft = false;
            NameDrittgesellschaft = string.Empty;
            KinderzulagenDirektAusgleichskasse = false;
            KinderzulageBetrag = 0.00M;
            UmzugskostenDurchArbeitgeber = false;
            UmzugskostenBetrag = 0.00M;           
            Bemerkungen = string.Empty;
        }

        /// <summary>
        /// Unlike most methods here, this one has no try/catch, so database errors reach the
        /// caller. The existing collection is cleared and then replaced by the query result, so it
        /// must not be null beforehand.
        /// </summary>
        private void AlleAusgefuehrteBerufeLesen()
        {
            using (AOMandantLohnContextCore lDbMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(lDbMandant);
                ListAusgefuehrteBerufe.Clear();
                ListAusgefuehrteBerufe = AMADBLOMitarbeiter.SelectAllBerufe(lDbMandant);
            }
            
        }

        /// <summary>
        /// The single workplace detail is preselected only in new mode and only when there is
        /// exactly one. With zero or several entries, nothing is set.
        /// </summary>
        private void InitDataArbeitsstaette()
        {
            try
            {
                if (MNeuModus && ListArbeitsstaettenDetail.Count == 1)
                {
                    ArbeitsstaetteDetailKeyCombobox = ListArbeitsstaettenDetail[0].ArbeitsstaetteDetailKeyCombobox;
                    ArbeitsstaetteID = ListArbeitsstaettenDetail[0].AMAASArbeitsstaetteID;
                    ArbeitsstaetteDetailID = ListArbeitsstaettenDetail[0].AMAADDetailID;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// The country and language are filled first. The advance wage type and the AHV/ALV
        /// insurance are each preselected only when their list holds exactly one entry, otherwise
        /// the selection is left alone.
        /// </summary>
        private void InitDataDefault()
        {
            InitDataDefaultLand();
            InitDataDefaultSprache();

            if (ListVorschussLohnart != null && ListVorschussLohnart.Count == 1)
            {
                VorschussLohnartSelectedItem = ListVorschussLohnart[0];
            }

            if (ListVersicherungAHVALV != null && ListVersicherungAHVALV.Count == 1)
            {
                VersicherungAHVALVSelectedItem = ListVersicherungAHVALV[0];
            }
        }

        /// <summary>
        /// LandCD is set to the first entry whose code is "CH". If no entry matches, LandCD keeps
        /// its current value. A null ListAdressStaaten throws, because there is no try/catch here.
        /// </summary>
        private void InitDataDefaultLand()
        {
            foreach (ASYMOStaaten lASYStaaten in ListAdressStaaten)
            {
                if (lASYStaaten.ASYSTStaatCode == "CH")
                {
                    LandCD = lASYStaaten.ASYSTStaatCode;
                    break;
                }
            }
        }

        /// <summary>
        /// SprachCode takes the first language flagged as the main language. If none is flagged, it
        /// stays as it was.
        /// </summary>
        private void InitDataDefaultSprache()
        {
            foreach (AMAMOLOSprache lAMASprache in ListSprache)
            {
                if (lAMASprache.AMASPHauptSprache == true)
                {
                    SprachCode = lAMASprache.AMASPCode;
                    break;
                }
            }
        }

        /// <summary>
        /// QSTPflichtigIsEnabled ends up true after being set to false just before.
        /// </summary>
        private void InitQSTData()
        {
            QSTPflichtig = false;
            QSTPflichtigIsEnabled = false;
            QSTPflichtigIsEnabled = true;
            ListQSTMitarbeiter.Clear();
        }

        /// <summary>
        /// With a given context, the result is computed from pQSTPlichtig. Without one, a context
        /// is opened and disposed locally. The year and the value 12 are passed as shown. On
        /// failure the error is logged and QSTStammdatenSperren keeps its previous value.
        /// </summary>
        private void SetQSTAngabenSperren(AOMandantLohnContextCore pContextMandantLohn, Boolean pQSTPlichtig, List<AALStrukQSTMitarbeiter> pListStrukQSTMitarbeiter)
        {
            try
            {
                if (pContextMandantLohn != null)
                {
                    QSTStammdatenSperren = GalneLor.Utilities.AOLOTools.GetQSTStammdatenSperren(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, 12, pQSTPlichtig, pListStrukQSTMitarbeiter);
                }
                else
                {
                    using (AOMandantLohnContextCore lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);

                        // This branch passes the QSTPflichtig property instead of pQSTPlichtig.
                        QSTStammdatenSperren = GalneLor.Utilities.AOLOTools.GetQSTStammdatenSperren(lContextMandantLohn, AALGlobal.GLLOKalenderJahr, 12, QSTPflichtig, pListStrukQSTMitarbeiter);
                    }
                }
                
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// All three texts use the GueltigAb of the first row. After sorting by
        /// AddMitarbeiterQSTInListe, that is the newest record. An empty or null list leaves the
        /// texts unchanged.
        /// </summary>
        private void SetTextFuerGesperrteQSTDaten()
        {
            try
            {
                if (ListQSTMitarbeiter != null && ListQSTMitarbeiter.Count > 0)
                {
                    QSTPersonAdresseGesperrtText = String.Format(AOResource.TXT_QSTAdressDaten_gesperrt_Text, ListQSTMitarbeiter.First().GueltigAb);
                    QSTPersonBeschaeftigungGesperrtText = String.Format(AOResource.TXT_QSTABeschaeftigungsDaten_gesperrt_Text, ListQSTMitarbeiter.First().GueltigAb);
                    QSTPersonZivilstandGesperrtText = String.Format(AOResource.TXT_QSTZivilstandsDaten_gesperrt_Text, ListQSTMitarbeiter.First().GueltigAb);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        #endregion    
    }
}
