/*
 * Window code-behind that other parts of the program steer through WeakReferenceMessenger
 * messages. The constructor subscribes to a close message, and OnLoaded subscribes to messages
 * that select a tab and focus a named field, move a grid's focused row by visible index or by list
 * index, or activate a dock panel. OnLoaded also makes PART_Minimize invisible and unclickable and
 * restores the saved window width from an XML file. AOCleanup writes Top, Left and Width back, and
 * when a DataContext is set it cleans that up and drops the subscriptions. SetFocusOnElement
 * depends on the tab index constants matching the tab order in XAML.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace GalneLor.Lohn
    {
    /// <summary>
    /// Interaktionslogik für WIMitarbeiterDetailNeuView.xaml
    /// </summary>
    public partial class WIMitarbeiterDetailNeuView : DXWindow,IAOCleanup
        {
        /// <summary>
        /// Positions of the tabs in tabControlMitarbeiter that SetFocusOnElement selects before
        /// focusing a field. Each value must equal that tab's index in the XAML order, so adding or
        /// moving a tab means updating these constants. Index 6 has no constant here, so no name
        /// handled by SetFocusOnElement leads to that tab.
        /// </summary>
        private readonly int        MTabIndexZusatzAngaben = 1;
        private readonly int        MTabIndexEinAustritt = 2;
        private readonly int        MTabIndexFamilieKinder = 3;
        private readonly int        MTabIndexQST = 4;
        private readonly int        MTabIndexVersicherungen = 5;
        private readonly int        MTabIndexAllgemein = 0;
        private readonly int        MTabIndexLohndaten = 7;
        private readonly int        MTabIndexStatistik = 8;
        private readonly int        MTabIndexLohnausweis = 9;


        public WIMitarbeiterDetailNeuView()
            {
            // This subscription is made in the constructor, unlike the others in OnLoaded, so a
            // close message reaches this window from construction on, even before it has loaded.
            // WeakReferenceMessenger holds the recipient weakly, so this subscription alone does
            // not keep the window alive.
            WeakReferenceMessenger.Default.Register<CloseWIMitarbeiterDetailNeuViewMessage>(this, (r, m) => CloseExecute(m.Action));

            // The two log entries bracket InitializeComponent, so the log shows when building the
            // XAML element tree began and ended. The step number is fixed at 9.
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, String.Format("Start Konstruktor InitializeComponent (UCMitarbeiterDetailView) Schritt: {0}", 9));
            InitializeComponent();
            AALGlobalLog.Write(System.Diagnostics.TraceLevel.Info, String.Format("Ende Konstruktor InitializeComponent (UCMitarbeiterDetailView) Schritt: {0}", 9));
            }

        private void OnLoaded(object sender, RoutedEventArgs e)
            {
            // A message carrying a control name is routed to SetFocusOnElement, which selects the
            // matching tab before focusing. This messenger throws InvalidOperationException when
            // the same recipient registers twice for one message type, so these registrations
            // expect Loaded to be handled once per window instance. AOCleanup removes them.
            WeakReferenceMessenger.Default.Register<SetFocusEelementWIMitarbeiterDetailViewMessage>(this, (r, m) => this.SetFocusOnElement(m.ControlName));
            // The SetFocusedOnGrid…Row messages carry a visible row index, which is passed to
            // MoveFocusedRow. A negative index only focuses the grid.
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridEinAustrittRowWIMitarbeiterDetailViewMessage>
                                                    (this, (r, m) => this.SetFocusedOnGirdEinAustrittRow(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridKindRowWIMitarbeiterDetailViewMessage>
                                                    (this, (r, m) => this.SetFocusedOnGirdKindRow(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridVorschussRowWIMitarbeiterDetailViewMessage>
                                                    (this, (r, m) => this.SetFocusedOnGirdVorschussRow(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridAufgabeRowWIMitarbeiterDetailViewMessage>
                                                    (this, (r, m) => this.SetFocusedOnGirdAufgabeRow(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridAuszahlungRowWIMitarbeiterDetailViewMessage>
                                                    (this, (r, m) => this.SetFocusedOnGirdAuszahlungRow(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedOnGridLohnartRowWIMitarbeiterDetailViewMessage>
                                                    (this, (r, m) => this.SetFocusedOnGirdLohnartRow(m.Index));

            // The SetFocusedRowGrid… messages carry an index into the bound list instead. That
            // index is converted to a row handle, so sorting or grouping the grid does not change
            // which record gets focus.
            WeakReferenceMessenger.Default.Register<SetFocusedRowGridEinAustrittWIMitarbeiterDetailViewMessage>
                                        (this, (r, m) => this.SetFocusedRowGridEinAustritt(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedRowGridKindWIMitarbeiterDetailViewMessage>
                                        (this, (r, m) => this.SetFocusedRowGridKind(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedRowGridVorschussWIMitarbeiterDetailViewMessage>
                                        (this, (r, m) => this.SetFocusedRowGridVorschuss(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedRowGridAufgabeWIMitarbeiterDetailViewMessage>
                                        (this, (r, m) => this.SetFocusedRowGridAufgabe(m.Index));
            WeakReferenceMessenger.Default.Register<SetFocusedRowGridAuszahlungWIMitarbeiterDetailViewMessage>
                                        (this, (r, m) => this.SetFocusedRowGridAuszahlung(m.Index));
            // Needs no payload. It only brings the wage type selection panel forward in its dock
            // layout.
            WeakReferenceMessenger.Default.Register<SetActivateLohnartenAuswahlWIMitarbeiterDetailViewMessage>
                                        (this, (r, m) => this.SetActivateLohnartenAuswahl());



            // FindElementByName searches the window's visual tree, which exists by Loaded. The
            // element must be present, because the result is used without a null check. Opacity 0
            // hides it and IsHitTestVisible false stops clicks, but it still takes its layout
            // space.
            LayoutHelper.FindElementByName(this, "PART_Minimize").IsHitTestVisible = false;
            LayoutHelper.FindElementByName(this, "PART_Minimize").Opacity = 0;
            // Applies the saved width, or centres the window when no settings file exists.
            RestoreFromXML();
            }

        private void SetActivateLohnartenAuswahl()
            {
            dockLayoutManagerLohnarten.Activate(layouPanelLohnartenAuswahl);
            }

        /// <summary>
        /// Maps a field or grid name from a message to its location. It first selects the outer tab
        /// and, for nested tab controls, the inner tab, then focuses the control. The tab must be
        /// selected first because a control on an unselected tab is not displayed and cannot take
        /// keyboard focus. The name in the message must match a case label exactly, including case.
        /// </summary>
        private void SetFocusOnElement(string pAction)
                {
                switch (pAction)
                    {
                    #region  Allgemein
                    // Each case in this region switches only to the first tab, index 0, before
                    // focusing.
                    case "buttonEditPersonalNr":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(buttonEditPersonalNr);
                        break;
                    case "listBoxEditAnrede":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(listBoxEditAnrede);
                        break;
                    case "textName":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(textName);
                        break;
                    case "textVorname":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(textVorname);
                        break;

                    case "dateEditGeburtsdatum":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(dateEditGeburtsdatum);
                        break;
                    case "listBoxEditGeschlecht":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(listBoxEditGeschlecht);
                        break;
                    case "textEditSozialversicherungsNr":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(textEditSozialversicherungsNr);
                        break;
                    case "checkEditSozialversicherungsNrUnbekannt":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(checkEditSozialversicherungsNrUnbekannt);
                        break;
                    case "lookUpEditStaatangehoerigkeit":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(lookUpEditStaatangehoerigkeit);
                        break;
                    case "comboBoxEditAufenthaltsKategorie":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(comboBoxEditAufenthaltsKategorie);
                        break;
                    case "lookUpEditArbeitsstaette":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(lookUpEditArbeitsstaette);
                        break;
                    case "textBeschaeftigungsGrad":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(textBeschaeftigungsGrad);
                        break;
                    case "textFerientage":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(textFerientage);
                        break;
                    case "textArbeitszeitInStunden":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(textArbeitszeitInStunden);
                        break;
                    case "textArbeitszeitInLektionen":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(textArbeitszeitInLektionen);
                        break;
                    case "lookUpEditMiPlzOrt":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(lookUpEditMiPlzOrt);
                        break;
                    case "textAdressePlz":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(textAdressePlz);
                        break;
                    case "textAdresseOrt":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(textAdresseOrt);
                        break;
                    case "lookUpEditAdressLand":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(lookUpEditAdressLand);
                        break;
                    case "lookUpEditWohnGemeinde":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        AALGlobal.PutFocusOnControl(lookUpEditWohnGemeinde);
                        break;
                    #endregion
                    #region Zusatzangaben
                    case "textEditEMailGeschaeft":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexZusatzAngaben;
                        AALGlobal.PutFocusOnControl(textEditEMailGeschaeft);
                        break;
                    case "textEditEMailPrivat":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexZusatzAngaben;
                        AALGlobal.PutFocusOnControl(textEditEMailPrivat);
                        break;
                    case "textTelefonGeschaeft":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexZusatzAngaben;
                        AALGlobal.PutFocusOnControl(textTelefonGeschaeft);
                        break;
                    #endregion
                    #region EinAustritt
                    // Focuses the entry/exit grid as a whole. Picking a row is left to the
                    // separate row messages.
                    case "tableViewMitarbeiterEinAustritt":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexEinAustritt;
                        AALGlobal.PutFocusOnControl(tableViewMitarbeiterEinAustritt);
                        break;
                    #endregion
                    #region FamilieKinder
                    case "tableViewMitarbeiterKinder":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexFamilieKinder;
                        AALGlobal.PutFocusOnControl(tableViewMitarbeiterKinder);
                        break;
                    case "listBoxEditZivilstand":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexFamilieKinder;
                        AALGlobal.PutFocusOnControl(listBoxEditZivilstand);
                        break;
                    case "dateZivilstandGueltigAb":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexFamilieKinder;
                        AALGlobal.PutFocusOnControl(dateZivilstandGueltigAb);
                        break;
                    #endregion
                    #region QST
                    case "pageViewQSTAngaben":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexQST;
                        AALGlobal.PutFocusOnControl(pageViewQSTAngaben);
                        break;
                    #endregion
                    #region VersicherungenAHVALV
                    // The inner index of tabControlVersicherungDetail follows the cases below.
                    // Index 0 goes with lookUpAHVALVVersicherer and
                    // checkEditVersicherungAHVSonderfall, 1 with lookUpFAKVersicherer, 2 with
                    // lookUpUVGVersicherer, 3 with the UVGZ controls, 4 with the KTG controls and
                    // 5 with the BVG controls. These numbers must track the inner tab order.
                    case "lookUpAHVALVVersicherer":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex  = 0;
                        AALGlobal.PutFocusOnControl(lookUpAHVALVVersicherer);
                        break;
                    case "lookUpFAKVersicherer":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 1;
                        AALGlobal.PutFocusOnControl(lookUpFAKVersicherer);
                        break;
                    case "lookUpUVGVersicherer":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 2;
                        AALGlobal.PutFocusOnControl(lookUpUVGVersicherer);
                        break;
                    case "lookUpUVGZVersicherer":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 3;
                        AALGlobal.PutFocusOnControl(lookUpUVGZVersicherer);
                        break;
                    case "tableViewUVGZ":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 3;
                        // Focuses the first visible row before the grid takes focus, so keyboard
                        // input starts at the top of the list. The KTG and BVG grid cases below do
                        // the same.
                        tableViewUVGZ.MoveFocusedRow(0);
                        AALGlobal.PutFocusOnControl(tableViewUVGZ);
                        break;
                    case "lookUpKTGVersicherer":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 4;
                        AALGlobal.PutFocusOnControl(lookUpKTGVersicherer);
                        break;
                    case "tableViewKTG":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 4;
                        tableViewKTG.MoveFocusedRow(0);
                        AALGlobal.PutFocusOnControl(tableViewKTG);
                        break;
                    case "lookUpBVGVersicherer":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 5;
                        AALGlobal.PutFocusOnControl(lookUpBVGVersicherer);
                        break;
                    case "tableViewBVG":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 5;
                        tableViewBVG.MoveFocusedRow(0);
                        AALGlobal.PutFocusOnControl(tableViewBVG);
                        break;
                    case "checkEditVersicherungAHVSonderfall":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(checkEditVersicherungAHVSonderfall);
                        break;
                    #endregion
                    #region Tab Statistik
                    case "listEditBoxArbeitsvertrag":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexStatistik;
                        AALGlobal.PutFocusOnControl(listEditBoxArbeitsvertrag);
                        break;
                    #endregion

                    #region Tab Lohndaten

                    case "textStundenlohnFerienZuschlagProzent":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohndaten;
                        // Every Lohndaten case selects inner tab 0 of tabControlLohnarten, where
                        // these surcharge fields and checkboxes sit.
                        tabControlLohnarten.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(textStundenlohnFerienZuschlagProzent);
                        break;
                    case "textStundenlohnFeiertagZuschlag":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohndaten;
                        tabControlLohnarten.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(textStundenlohnFeiertagZuschlag);
                        break;
                    case "textStundenlohn13MantslohnZuschlagProzent":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohndaten;
                        tabControlLohnarten.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(textStundenlohn13MantslohnZuschlagProzent);
                        break;
                    case "checkFerienzuschlagInklFeiertag":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohndaten;
                        tabControlLohnarten.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(checkFerienzuschlagInklFeiertag);
                        break;
                    case "checkFerienzuschlagInkl13Monatslohn":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohndaten;
                        tabControlLohnarten.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(checkFerienzuschlagInkl13Monatslohn);
                        break;
                    case "checkFeiertagzuschlagInklFeiertag":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohndaten;
                        tabControlLohnarten.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(checkFeiertagzuschlagInklFeiertag);
                        break;
                    case "checkFeiertagzuschlagInkl13Monatslohn":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohndaten;
                        tabControlLohnarten.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(checkFeiertagzuschlagInkl13Monatslohn);
                        break;
                    case "check13MonatslohnInklFerien":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohndaten;
                        tabControlLohnarten.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(check13MonatslohnInklFerien);
                        break;
                    case "check13MonatslohnInklFeiertag":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohndaten;
                        tabControlLohnarten.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(check13MonatslohnInklFeiertag);
                        break;
                    #endregion

                    #region Tab Lohnausweis

                    case "listBoxEditLohnausweisRenten":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohnausweis;
                        // Inner tab 0 of tabControlLohnausweisDetail holds the first two
                        // Lohnausweis controls. The cases from checkPrivatanteilGeschaeftswagen on
                        // use inner tab 1.
                        tabControlLohnausweisDetail.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(listBoxEditLohnausweisRenten);
                        break;
                    case "listBoxBedingungRz52":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohnausweis;
                        tabControlLohnausweisDetail.SelectedIndex = 0;
                        AALGlobal.PutFocusOnControl(listBoxBedingungRz52);
                        break;

                    case "checkPrivatanteilGeschaeftswagen":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohnausweis;
                        tabControlLohnausweisDetail.SelectedIndex = 1;
                        AALGlobal.PutFocusOnControl(checkPrivatanteilGeschaeftswagen);
                        break;
                    case "checkOhneSteuerbaresEinkommen":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohnausweis;
                        tabControlLohnausweisDetail.SelectedIndex = 1;
                        AALGlobal.PutFocusOnControl(checkOhneSteuerbaresEinkommen);
                        break;
                    case "textKinderzulagenDirektAusgleichskasseBetrag":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohnausweis;
                        tabControlLohnausweisDetail.SelectedIndex = 1;
                        AALGlobal.PutFocusOnControl(textKinderzulagenDirektAusgleichskasseBetrag);
                        break;
                    case "textUmzugskostenDurchArbeitgeberBetrag":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexLohnausweis;
                        tabControlLohnausweisDetail.SelectedIndex = 1;
                        AALGlobal.PutFocusOnControl(textUmzugskostenDurchArbeitgeberBetrag);
                        break;
                    #endregion
                    // These four names sit outside the regions. They open the matching insurance
                    // sub-page but give focus to tabControlVersicherungDetail itself rather than
                    // to a field of that name. Pages 3 and 4 match the UVGZ and KTG pages above,
                    // and page 5 the BVG page.
                    case "textFixeLohnsummePJUVGZ":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 3; 
                        AALGlobal.PutFocusOnControl(tabControlVersicherungDetail);
                        break;
                    case "textFixeLohnsummePJKTG":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 4; 
                        AALGlobal.PutFocusOnControl(tabControlVersicherungDetail);
                        break;
                     case "textBVGMaxLohnPJ":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 5; 
                        AALGlobal.PutFocusOnControl(tabControlVersicherungDetail);
                        break;
                     case "textBVGMinVersicherterLohnPJ":
                        tabControlMitarbeiter.SelectedIndex = MTabIndexVersicherungen;
                        tabControlVersicherungDetail.SelectedIndex = 5; 
                        AALGlobal.PutFocusOnControl(tabControlVersicherungDetail);
                        break;

                    // An unknown or empty name, and also null, ends here. The first tab is shown
                    // and focus is left where it was.
                    default:
                        tabControlMitarbeiter.SelectedIndex = MTabIndexAllgemein;
                        break;
                    }
                    ;
                
                }

        /// <summary>
        /// Moves the focus to the grid row at the given visible position, counted from the top as
        /// the grid is currently sorted and filtered, and then focuses the grid. A negative row
        /// skips the move, so -1 focuses the grid with its current row unchanged. The methods
        /// below, down to the wage type grid, follow the same pattern for their own grids.
        /// </summary>
        private void SetFocusedOnGirdEinAustrittRow(int row)
            {
            if (row >= 0)
                {
                this.tableViewMitarbeiterEinAustritt.MoveFocusedRow(row);
                }
            // Runs even when no row was moved, so a sender can pass a negative index just to focus
            // the grid.
            AALGlobal.PutFocusOnControl(tableViewMitarbeiterEinAustritt);
            }
        private void SetFocusedOnGirdKindRow(int row)
            {
            if (row >= 0)
                {
                this.tableViewMitarbeiterKinder.MoveFocusedRow(row);
                }
            AALGlobal.PutFocusOnControl(tableViewMitarbeiterKinder);
            }
        private void SetFocusedOnGirdVorschussRow(int row)
            {
            if (row >= 0)
                {
                this.tableViewMitarbeiterVorschuss.MoveFocusedRow(row);
                }
            AALGlobal.PutFocusOnControl(tableViewMitarbeiterVorschuss);
            }
        private void SetFocusedOnGirdAufgabeRow(int row)
            {
            if (row >= 0)
                {
                this.tableViewMitarbeiterAufgaben.MoveFocusedRow(row);
                }
            AALGlobal.PutFocusOnControl(tableViewMitarbeiterAufgaben);
            }
        /// <summary>
        /// Setzt den Fokus auf die enzelnen Record Zeilen des entsprechenden Grids
        /// </summary>
        /// <param name="row"></param>
        private void SetFocusedOnGirdAuszahlungRow(int row)
            {
            if (row >= 0)
                {
                this.tableViewMitarbeiterAuszahlung.MoveFocusedRow(row);
                }
            AALGlobal.PutFocusOnControl(tableViewMitarbeiterAuszahlung);
            }
        /// <summary>
        /// The wage type grid has only this visible-index variant and no list-index method like the
        /// ones below.
        /// </summary>
        private void SetFocusedOnGirdLohnartRow(int row)
            {
            if (row >= 0)
                {
                this.tableViewMitarbeiterLohnart.MoveFocusedRow(row);
                }
            AALGlobal.PutFocusOnControl(tableViewMitarbeiterLohnart);
            }
        /// <summary>
        /// Focuses the record at a given position in the bound list. In a grid sorted descending,
        /// list index 3 may sit in a different visible row, and GetRowHandleByListIndex finds that
        /// row's handle. A negative handle means no data row was found, and the current focused row
        /// stays. Focus then goes through the view's own Focus call, not
        /// AALGlobal.PutFocusOnControl. The four methods below repeat this for their grids.
        /// </summary>
        private void SetFocusedRowGridKind(int ListIndex)
            {
            var rowHandle = gridControlMitarbeiterKinder.GetRowHandleByListIndex(ListIndex);
            if (rowHandle >= 0)
                {
                this.tableViewMitarbeiterKinder.FocusedRowHandle = rowHandle;
                }
            tableViewMitarbeiterKinder.Focus();
            }
        private void SetFocusedRowGridVorschuss(int ListIndex)
            {
            var rowHandle = gridControlMitarbeiterVorschuss.GetRowHandleByListIndex(ListIndex);
            if (rowHandle >= 0)
                {
                this.tableViewMitarbeiterVorschuss.FocusedRowHandle = rowHandle;
                }
            tableViewMitarbeiterVorschuss.Focus();
            }
        private void SetFocusedRowGridAufgabe(int ListIndex)
            {
            var rowHandle = gridControlMitarbeiterAufgaben.GetRowHandleByListIndex(ListIndex);
            if (rowHandle >= 0)
                {
                this.tableViewMitarbeiterAufgaben.FocusedRowHandle = rowHandle;
                }
            tableViewMitarbeiterAufgaben.Focus();
            }
        private void SetFocusedRowGridAuszahlung(int ListIndex)
            {
            var rowHandle = gridControlMitarbeiterAuszahlung.GetRowHandleByListIndex(ListIndex);
            if (rowHandle >= 0)
                {
                this.tableViewMitarbeiterAuszahlung.FocusedRowHandle = rowHandle;
                }
            tableViewMitarbeiterAuszahlung.Focus();
            }
        private void SetFocusedRowGridEinAustritt(int ListIndex)
            {
            var rowHandle = gridControlMitarbeiterEinAustritt.GetRowHandleByListIndex(ListIndex);
            if (rowHandle >= 0)
                {
                this.tableViewMitarbeiterEinAustritt.FocusedRowHandle = rowHandle;
                }
            tableViewMitarbeiterEinAustritt.Focus();
            }

        /// <summary>
        /// Saves the window's Top, Left and Width to the per-user settings XML, so RestoreFromXML
        /// can apply the width the next time the window opens. It is called from AOCleanup. Any
        /// failure, such as a denied folder or an invalid path, is logged, and the layout is then
        /// not saved.
        /// </summary>
        private void WriteToXML()
            {
            try
                {
                //Testen, ob Ordner existiert
                if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
                    {
                    // CreateDirectory also creates missing parent folders, so the whole configured
                    // path is built if needed.
                    System.IO.Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);
                    }

                // The file name is joined to the folder with a backslash. XmlWriter.Create with a
                // path creates the file or truncates an existing one, so each save replaces the
                // previous settings.
                System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\"
                                                                            + AALGlobal.GLBenutzerKonfiguartionsXmlLOMitarbeiterDetail);

                // A single root element carries the values, and RestoreFromXML looks for exactly
                // this element name.
                writer.WriteStartElement("DXWindow");

                //Definieren was in die XML Datei geschrieben wird
                this.WritePropertyToXML(writer, DXWindow.TopProperty, "Top");
                // Top, Left and Width are written here, but RestoreFromXML applies only Width back
                // to the window.
                this.WritePropertyToXML(writer, DXWindow.LeftProperty, "Left");
                this.WritePropertyToXML(writer, DXWindow.WidthProperty, "Width");

                //Writen und schliesen
                writer.Close();

                }
            catch (Exception ex)
                {
                // Only the message is logged and the exception is not rethrown, so AOCleanup
                // continues after a failed save.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.Message);
                }
            }

        /// <summary>
        /// Called from OnLoaded. When the settings file exists, only the Width of the DXWindow
        /// element is applied and the start location is left unchanged. When the file is missing,
        /// the window is centred on screen instead.
        /// </summary>
        private void RestoreFromXML()
            {
            if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + AALGlobal.GLBenutzerKonfiguartionsXmlLOMitarbeiterDetail))

                {
                try
                    {
                    System.Xml.XmlReader reader = System.Xml.XmlReader.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\"
                                                                            + AALGlobal.GLBenutzerKonfiguartionsXmlLOMitarbeiterDetail);
                    // Reads the document node by node. The element name check makes every other
                    // node be skipped.
                    while (reader.Read())
                        {
                        if (reader.Name == "DXWindow")
                            {
                            this.Width = Convert.ToDouble(reader.GetAttribute("Width"));
                            }
                        }
                    reader.Close();
                    }
                catch (System.Exception Ex)
                    {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, Ex.Message);
                    }
                }
            else
                {
                //Wenn die Datei nicht vorhanden ist, dann wird das Window in der Mitte platziert
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }

        #region Schliessen

        /// <summary>
        /// The close action carried by the message is not used here. Any
        /// CloseWIMitarbeiterDetailNeuViewMessage closes the window.
        /// </summary>
        private void CloseExecute(MessageEnumCloseAction pAction)
            {
            this.Close();
            }
        #endregion

        #region Schliessen


        /// <summary>
        /// Whenever a dock item of the wage type layout is expanded, keyboard focus moves to the
        /// search box of tableViewLohnart.
        /// </summary>
        private void dockLayoutManagerLohnarten_DockItemExpanded(object sender, DockItemExpandedEventArgs e)
            {
            SetFocusToSearchPanel();
            }

        /// <summary>
        /// Opens the button's menu of the employees whose wage types can be copied.
        /// </summary>
        private void buttonMitarbeiterLAKopieren_Click(object sender, RoutedEventArgs e)
            {
            // A context menu opened from code has no placement target of its own, so the button is
            // set as its target first. The button must have a ContextMenu, since the menu is used
            // here without a null check.
            buttonMitarbeiterLAKopieren.ContextMenu.PlacementTarget = buttonMitarbeiterLAKopieren;
            buttonMitarbeiterLAKopieren.ContextMenu.IsOpen = true;
            }

        /// <summary>
        /// On the first call the search panel does not exist yet, so ShowSearchPanel(true) creates
        /// it and moves focus into it. Later calls find the existing SearchControl and focus it
        /// directly.
        /// </summary>
        private void SetFocusToSearchPanel()
            {
            if (tableViewLohnart.SearchControl == null)
                {
                tableViewLohnart.ShowSearchPanel(true);
                }
            else
                {
                AALGlobal.PutFocusOnControl(tableViewLohnart.SearchControl);
                }

            }

        /// <summary>
        /// Selects the whole text of a text editor opened in the wage type grid, so typing replaces
        /// the value instead of adding to it.
        /// </summary>
        private void tableViewMitarbeiterLohnart_ShownEditor(object sender, EditorEventArgs e)
            {
            if (e.Editor is not null)
                {
                if (e.Editor is TextEdit editor)
                    {
                    // The selection is deferred through the dispatcher so it is applied after the
                    // editor has finished its own activation, which could otherwise place the
                    // caret and drop the selection. The length comes from DisplayText, so a shown
                    // value of 12.50 gives Select(0, 5).
                    Dispatcher.BeginInvoke(new Action(() => editor.Select(0, editor.DisplayText.Length)));
                    }
                }
            }
        #endregion


        #region AOAktion
        /// <summary>Beim Schliessen eines ViewsModels für die entsprechende Objekte die Cleanup Methode aufgrufen</summary>
        /// <see cref="IAOCleanup.AOCleanup"></see>
        public void AOCleanup()
            {
            // The layout is saved before the DataContext and the subscriptions are removed.
            // WriteToXML logs its own errors, so the rest of the cleanup still runs.
            WriteToXML();
            // The DataContext must implement IAOCleanup, otherwise the cast throws
            // InvalidCastException. With a null DataContext nothing more happens: no view model
            // cleanup and no unregistering of messenger subscriptions.
            if (this.DataContext != null)
                {
                ((IAOCleanup) this.DataContext).AOCleanup();


                // Each message type is unregistered by name. UnregisterAll below then removes any
                // remaining subscription of this window, whatever its type or token.
                WeakReferenceMessenger.Default.Unregister<CloseWIMitarbeiterDetailNeuViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusEelementWIMitarbeiterDetailViewMessage>(this);

                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridEinAustrittRowWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridKindRowWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridVorschussRowWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridAufgabeRowWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridAuszahlungRowWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedOnGridLohnartRowWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedRowGridEinAustrittWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedRowGridKindWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedRowGridVorschussWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedRowGridAufgabeWIMitarbeiterDetailViewMessage>(this);
                WeakReferenceMessenger.Default.Unregister<SetFocusedRowGridAuszahlungWIMitarbeiterDetailViewMessage>(this);

                WeakReferenceMessenger.Default.Unregister<SetActivateLohnartenAuswahlWIMitarbeiterDetailViewMessage>(this);

                WeakReferenceMessenger.Default.UnregisterAll(this);
                
                // Clearing the DataContext detaches the window's bindings from the view model that
                // was just cleaned up.
                this.DataContext = null;
                }
            }

        #endregion


        #region Helpbuttons

        /// <summary>
        /// Each help handler in this region only switches flyoutControlHilfe to the right-side
        /// style from the window's resources. The flyout's content and its opening are not set
        /// here. If the key is missing, the indexer yields null and the cast lets it through, which
        /// resets the style.
        /// </summary>
        private void ButtonHelpQSTAuszahlungsTyp_Click(object sender, RoutedEventArgs e)
            {
            flyoutControlHilfe.Style = (Style)Resources["AMOHelpFlyoutControlOnElementRightStyle"];
            }

        private void ButtonHelpJahreslohn_Click(object sender, RoutedEventArgs e)
            {
            flyoutControlHilfe.Style = (Style)Resources["AMOHelpFlyoutControlOnElementRightStyle"];
            }


        #region Hilfe für tableViewMitarbeiterAuszahlung
        /// <summary>
        /// Shows a warning flyout while the mouse is over a BildStatus cell whose record has a
        /// non-null BildStatus. It closes the flyout over any other cell or area of the grid.
        /// </summary>
        private void TableViewMitarbeiterAuszahlung_MouseMove(object sender, MouseEventArgs e)
            {
            int row = Int32.MinValue;
            try
                {
                // The hit test starts from the element that actually received the mouse event,
                // which may be a child deep inside a cell.
                TableViewHitInfo hitInfo = tableViewMitarbeiterAuszahlung.CalcHitInfo((DependencyObject)e.OriginalSource);
                // InRowCell is checked first so that Column is read only for cell hits, where it
                // is set.
                if (hitInfo.InRowCell && hitInfo.Column.FieldName == "BildStatus")
                    {
                    if (row != hitInfo.RowHandle)
                        {
                        row = hitInfo.RowHandle;
                        // The row object is cast to AALStrukMitarbeiterAuszahlung. A row of
                        // another type throws InvalidCastException, which the catch below logs.
                        AOLOStrukturen.AALStrukMitarbeiterAuszahlung record = (AOLOStrukturen.AALStrukMitarbeiterAuszahlung)gridControlMitarbeiterAuszahlung.GetRow(hitInfo.RowHandle);
                        if (record != null && record.BildStatus != null)
                            {
                            // Anchors the flyout to the hovered cell element, so it appears beside
                            // that cell.
                            flyoutControlHilfeAuszahlung.PlacementTarget = tableViewMitarbeiterAuszahlung.GetCellElementByRowHandleAndColumn(hitInfo.RowHandle, hitInfo.Column);
                            // The title, image and text come from resources, and the link part of
                            // the help content is hidden.
                            AALStrukHelp strukHelp = new()
                                {
                                Titel = AOResource.HLP_Reihenfolge_Zahladressen_beachten_Titel,
                                TitelBild = AOUImgResources.ImgWarnung,
                                VisibilityTitelBild = Visibility.Visible,
                                Text = AOResource.HLP_Reihenfolge_Zahladressen_beachten_Text,
                                VisibilityLink = Visibility.Collapsed,
                                };
                            flyoutControlHilfeAuszahlung.Content = strukHelp;
                            flyoutControlHilfeAuszahlung.Style = (Style)Resources["AMOHelpFlyoutControlOnElementRightStyle"];
                            flyoutControlHilfeAuszahlung.IsOpen = true;
                            }
                        else
                            {
                            // A record without BildStatus closes any flyout still open from
                            // another cell.
                            flyoutControlHilfeAuszahlung.IsOpen = false;
                            }
                        }
                    }
                else
                    {
                    // Leaving the BildStatus column, or pointing outside any cell, closes the
                    // flyout.
                    row = Int32.MinValue;
                    flyoutControlHilfeAuszahlung.IsOpen = false;
                    }
                }
            catch (Exception ex)
                {
                // GetBaseException logs the innermost exception with its stack trace. The event is
                // not marked handled, and the flyout keeps whatever state it had.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                }
            }

        #endregion



        /// <summary>
        /// Like the handlers above, this changes only the style of flyoutControlHilfe.
        /// </summary>
        private void buttonWarnungSoazialversicherungsNr_Click(object sender, RoutedEventArgs e)
            {
            flyoutControlHilfe.Style = (Style)Resources["AMOHelpFlyoutControlOnElementRightStyle"];
            }

        private void ButtonHelpSpesenreglement_Click(object sender, RoutedEventArgs e)
            {
            flyoutControlHilfe.Style = (Style)Resources["AMOHelpFlyoutControlOnElementRightStyle"];
            }

        private void ButtonHelpQSTPflichtig_Click(object sender, RoutedEventArgs e)
            {
            flyoutControlHilfe.Style = (Style)Resources["AMOHelpFlyoutControlOnElementRightStyle"];
            }

        private void ButtonHelpAHVVerzichtFreibetrag_Click(object sender, RoutedEventArgs e)
            {
            flyoutControlHilfe.Style = (Style)Resources["AMOHelpFlyoutControlOnElementRightStyle"];
            }


        #endregion


        }
    }
