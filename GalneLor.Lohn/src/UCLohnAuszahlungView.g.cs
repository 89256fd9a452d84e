#pragma warning disable 1591

using System;

namespace GalneLor.Lohn {
    
    
    /// <summary>
    /// UCLohnAuszahlungView
    /// </summary>
    public class UCLohnAuszahlungView : System.Windows.Controls.UserControl, GalneLor.Utilities.IAOCleanup, System.Windows.Markup.IComponentConnector {
        
        #line 12 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal GalneLor.Lohn.UCLohnAuszahlungViewModel UCLohnAuszahlungViewModel;
        
        #line default
        #line hidden
        
        
        #line 44 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid mainGird;
        
        #line default
        #line hidden
        
        
        #line 47 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Label labelTiteltext;
        
        #line default
        #line hidden
        
        
        #line 54 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabControl tabControlAuszahlung;
        
        #line default
        #line hidden
        
        
        #line 55 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabItem tabItemUnbestimmteZahlwege;
        
        #line default
        #line hidden
        
        
        #line 56 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid mainAuszahlungenOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 58 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Label labelTiteltext1;
        
        #line default
        #line hidden
        
        
        #line 65 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridAuszahlungOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 68 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungOhneZahlwegAnpassen;
        
        #line default
        #line hidden
        
        
        #line 71 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungOhneZahlwegErledigt;
        
        #line default
        #line hidden
        
        
        #line 80 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungOhneZahlwegAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridDatagridAuszahlungOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 90 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridControl gridControlAuszahlungOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 94 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.SelectionView tableViewAuszahlungOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 102 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungOhneZahlwegAnpassen;
        
        #line default
        #line hidden
        
        
        #line 107 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungOhneZahlwegIgnorieren;
        
        #line default
        #line hidden
        
        
        #line 113 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungOhneZahlwegAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 120 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungOhneZahlwegWxportToExcel;
        
        #line default
        #line hidden
        
        
        #line 133 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungOhneZahlwegQuelle;
        
        #line default
        #line hidden
        
        
        #line 144 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungOhneZahlwegPersonalnummer;
        
        #line default
        #line hidden
        
        
        #line 155 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungOhneZahlwegMitarbeiter;
        
        #line default
        #line hidden
        
        
        #line 166 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungOhneZahlwegBetrag;
        
        #line default
        #line hidden
        
        
        #line 177 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungOhneZahlwegKurs;
        
        #line default
        #line hidden
        
        
        #line 187 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungOhneZahlwegBetragFW;
        
        #line default
        #line hidden
        
        
        #line 197 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungOhneZahlwegWaehrung;
        
        #line default
        #line hidden
        
        
        #line 207 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungOhneZahlwegAuszahlungsDatum;
        
        #line default
        #line hidden
        
        
        #line 217 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabItem tabItemPendenteBankPost;
        
        #line default
        #line hidden
        
        
        #line 218 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid mainAuszahlungenPendent;
        
        #line default
        #line hidden
        
        
        #line 220 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridAuszahlungPendent;
        
        #line default
        #line hidden
        
        
        #line 223 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungPendentAnpassen;
        
        #line default
        #line hidden
        
        
        #line 226 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungPendentErledigt;
        
        #line default
        #line hidden
        
        
        #line 235 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungPendentAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 243 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridDatagridAuszahlungPendent;
        
        #line default
        #line hidden
        
        
        #line 245 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridControl gridControlAuszahlungPendent;
        
        #line default
        #line hidden
        
        
        #line 249 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.SelectionView tableAuszahlungPendent;
        
        #line default
        #line hidden
        
        
        #line 259 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungPendentAnpassen;
        
        #line default
        #line hidden
        
        
        #line 264 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungPendentIgnorieren;
        
        #line default
        #line hidden
        
        
        #line 270 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungPendentAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 277 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungPendentWxportToExcel;
        
        #line default
        #line hidden
        
        
        #line 290 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentQuelle;
        
        #line default
        #line hidden
        
        
        #line 301 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentPersonalnummer;
        
        #line default
        #line hidden
        
        
        #line 312 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentMitarbeiter;
        
        #line default
        #line hidden
        
        
        #line 323 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBetrag;
        
        #line default
        #line hidden
        
        
        #line 334 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentKurs;
        
        #line default
        #line hidden
        
        
        #line 344 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBetragFW;
        
        #line default
        #line hidden
        
        
        #line 354 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentWaehrung;
        
        #line default
        #line hidden
        
        
        #line 364 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentAuszahlungsDatum;
        
        #line default
        #line hidden
        
        
        #line 374 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridSpezialaktionen;
        
        #line default
        #line hidden
        
        
        #line 376 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungPendentZahlungsauftragErstellen;
        
        #line default
        #line hidden
        
        
        #line 383 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.LayoutControl.GroupBox groupBoxBeschaeftigung;
        
        #line default
        #line hidden
        
        
        #line 386 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridSpezialaktion;
        
        #line default
        #line hidden
        
        
        #line 390 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.TextBlock labeAuszahlungsDatum;
        
        #line default
        #line hidden
        
        
        #line 394 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridAuszahlungsdatum;
        
        #line default
        #line hidden
        
        
        #line 395 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Editors.DateEdit dateEditAuszahlungsDatum;
        
        #line default
        #line hidden
        
        
        #line 398 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonJetztAendernAuszahlungsdatum;
        
        #line default
        #line hidden
        
        
        #line 407 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabItem tabItemElektronischeZahlauftrag;
        
        #line default
        #line hidden
        
        
        #line 408 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridMainAuszahlungenZahlungsAuftrag;
        
        #line default
        #line hidden
        
        
        #line 413 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridAuszahlungenZahlungsAuftrag;
        
        #line default
        #line hidden
        
        
        #line 416 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonZahlungsauftragAendern;
        
        #line default
        #line hidden
        
        
        #line 419 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonZahlungsauftragUeberweisen;
        
        #line default
        #line hidden
        
        
        #line 422 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonZahlungsauftragLoeschen;
        
        #line default
        #line hidden
        
        
        #line 425 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonZahlungsauftragDrucken;
        
        #line default
        #line hidden
        
        
        #line 428 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonZahlungsauftragAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 436 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridDatagridAuszahlungZahlungsauftrag;
        
        #line default
        #line hidden
        
        
        #line 438 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridControl gridControlZahlungsauftrag;
        
        #line default
        #line hidden
        
        
        #line 456 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragPersonalnummer;
        
        #line default
        #line hidden
        
        
        #line 466 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragMitarbeiter;
        
        #line default
        #line hidden
        
        
        #line 476 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragBetrag;
        
        #line default
        #line hidden
        
        
        #line 486 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragKurs;
        
        #line default
        #line hidden
        
        
        #line 496 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragBetragFW;
        
        #line default
        #line hidden
        
        
        #line 506 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragWaehrung;
        
        #line default
        #line hidden
        
        
        #line 516 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragAuszahlungsDatum;
        
        #line default
        #line hidden
        
        
        #line 526 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragQuelle;
        
        #line default
        #line hidden
        
        
        #line 536 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn DetailMoeglicheAktionen;
        
        #line default
        #line hidden
        
        
        #line 542 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.TableView tableViewZahlungsauftrag;
        
        #line default
        #line hidden
        
        
        #line 552 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuZahlungsauftragAendern;
        
        #line default
        #line hidden
        
        
        #line 558 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuZahlungsauftragUeberweisen;
        
        #line default
        #line hidden
        
        
        #line 564 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuZahlungsauftragLoeschen;
        
        #line default
        #line hidden
        
        
        #line 570 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuZahlungsauftragDrucken;
        
        #line default
        #line hidden
        
        
        #line 576 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuZahlungsauftragAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 583 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuZahlungsauftragWxportToExcel;
        
        #line default
        #line hidden
        
        
        #line 593 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuftragBezeichnung;
        
        #line default
        #line hidden
        
        
        #line 603 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AnzahlZahlungen;
        
        #line default
        #line hidden
        
        
        #line 613 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn TotalBetragFW;
        
        #line default
        #line hidden
        
        
        #line 623 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn Erstellungsdatum;
        
        #line default
        #line hidden
        
        
        #line 633 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuftragStatus;
        
        #line default
        #line hidden
        
        
        #line 649 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabItem tabItemPendenteBarzahlung;
        
        #line default
        #line hidden
        
        
        #line 651 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridAuszahlungPendentBar;
        
        #line default
        #line hidden
        
        
        #line 652 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridAuszahlungPendentBar1;
        
        #line default
        #line hidden
        
        
        #line 655 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungPendentBarAnpassen;
        
        #line default
        #line hidden
        
        
        #line 658 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungPendentBarErledigt;
        
        #line default
        #line hidden
        
        
        #line 661 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungPendentBarQuittung;
        
        #line default
        #line hidden
        
        
        #line 670 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonAuszahlungPendentBarAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 678 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridDatagAuszahlungPendentBar;
        
        #line default
        #line hidden
        
        
        #line 680 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridControl gridControlAuszahlungPendentBar;
        
        #line default
        #line hidden
        
        
        #line 684 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.SelectionView tableAuszahlungPendentBar;
        
        #line default
        #line hidden
        
        
        #line 694 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungPendentBarAnpassen;
        
        #line default
        #line hidden
        
        
        #line 699 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuMenuAuszahlungPendentBarIgnorieren;
        
        #line default
        #line hidden
        
        
        #line 705 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuMenuAuszahlungPendentBarQuittungDruck;
        
        #line default
        #line hidden
        
        
        #line 711 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuMenuAuszahlungPendentBarAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 718 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuAuszahlungPendentBarWxportToExcel;
        
        #line default
        #line hidden
        
        
        #line 731 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBarPersonalnummer;
        
        #line default
        #line hidden
        
        
        #line 742 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBarMitarbeiter;
        
        #line default
        #line hidden
        
        
        #line 753 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBarBetrag;
        
        #line default
        #line hidden
        
        
        #line 764 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBarKurs;
        
        #line default
        #line hidden
        
        
        #line 774 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBarBetragFW;
        
        #line default
        #line hidden
        
        
        #line 784 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBarWaehrung;
        
        #line default
        #line hidden
        
        
        #line 794 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBarAuszahlungsDatum;
        
        #line default
        #line hidden
        
        
        #line 804 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungPendentBarQuelle;
        
        #line default
        #line hidden
        
        
        #line 814 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridSpezialaktionen1;
        
        #line default
        #line hidden
        
        
        #line 816 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.LayoutControl.GroupBox groupBoxBeschaeftigung1;
        
        #line default
        #line hidden
        
        
        #line 819 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridSpezialaktion1;
        
        #line default
        #line hidden
        
        
        #line 823 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Label labeAuszahlungsDatum1;
        
        #line default
        #line hidden
        
        
        #line 827 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridAuszahlungsdatum1;
        
        #line default
        #line hidden
        
        
        #line 828 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Editors.DateEdit dateEditAuszahlungsDatum1;
        
        #line default
        #line hidden
        
        
        #line 831 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonJetztAendernAuszahlungsdatum1;
        
        #line default
        #line hidden
        
        
        #line 840 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabItem tabItemErledigteAuszahlungen;
        
        #line default
        #line hidden
        
        
        #line 841 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridAuszahlungErledigt;
        
        #line default
        #line hidden
        
        
        #line 843 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabControl tabControlErledigteAuszahlung;
        
        #line default
        #line hidden
        
        
        #line 845 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabItem tabItemErledigteZahlungsauftraege;
        
        #line default
        #line hidden
        
        
        #line 846 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridErledigteZahlungsauftraege;
        
        #line default
        #line hidden
        
        
        #line 849 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonErledigteZahlungsauftragDrucken;
        
        #line default
        #line hidden
        
        
        #line 858 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonErledigteZahlungsauftraegeAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 866 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridDatagridErledigteZahlungsauftraege;
        
        #line default
        #line hidden
        
        
        #line 868 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridControl gridControlEredigteZahlungsauftraege;
        
        #line default
        #line hidden
        
        
        #line 886 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragPersonalnummer1;
        
        #line default
        #line hidden
        
        
        #line 898 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragMitarbeiter1;
        
        #line default
        #line hidden
        
        
        #line 908 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragBetragFW1;
        
        #line default
        #line hidden
        
        
        #line 918 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragWaehrung1;
        
        #line default
        #line hidden
        
        
        #line 928 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragAuszahlungsDatum1;
        
        #line default
        #line hidden
        
        
        #line 938 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ZahlungsauftragQuelle1;
        
        #line default
        #line hidden
        
        
        #line 948 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuszahlungErledigtStatus;
        
        #line default
        #line hidden
        
        
        #line 958 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn DetailMoeglicheAktionen1;
        
        #line default
        #line hidden
        
        
        #line 963 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.TableView tableViewErledigteZahlungsauftraege;
        
        #line default
        #line hidden
        
        
        #line 972 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuZahlungsauftragDrucken1;
        
        #line default
        #line hidden
        
        
        #line 977 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuErledigteZahlungsauftragAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 983 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuErledigteZahlungsauftragWxportToExcel;
        
        #line default
        #line hidden
        
        
        #line 993 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuftragBezeichnung1;
        
        #line default
        #line hidden
        
        
        #line 1003 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AnzahlZahlungen1;
        
        #line default
        #line hidden
        
        
        #line 1013 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn TotalBetragFW1;
        
        #line default
        #line hidden
        
        
        #line 1023 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn Erstellungsdatum1;
        
        #line default
        #line hidden
        
        
        #line 1033 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn AuftragStatus1;
        
        #line default
        #line hidden
        
        
        #line 1043 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn MoeglicheAktionen;
        
        #line default
        #line hidden
        
        
        #line 1059 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabItem tabItemErledigteAuszahlungenOhneZahlungsauftrag;
        
        #line default
        #line hidden
        
        
        #line 1062 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridErledigteAuszahlungenOhneZahlauftrag;
        
        #line default
        #line hidden
        
        
        #line 1065 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonErledigteAuszahlungenOhneZahlungsauftragAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 1073 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridDataErledigteAuszahlungenOhneZahlungsauftrag;
        
        #line default
        #line hidden
        
        
        #line 1075 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridControl gridControlErledigteAuszahlungenOhneZahlungsauftrag;
        
        #line default
        #line hidden
        
        
        #line 1092 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.TableView tableEAOhneZahlungsauftrag;
        
        #line default
        #line hidden
        
        
        #line 1099 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuEAOhneZahlungsauftragAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 1105 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuEAOhneZahlungsauftragWxportToExcel;
        
        #line default
        #line hidden
        
        
        #line 1118 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlungsauftragPersonalnummer;
        
        #line default
        #line hidden
        
        
        #line 1129 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlungsauftragtMitarbeiter;
        
        #line default
        #line hidden
        
        
        #line 1139 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlungsauftragBetragFW;
        
        #line default
        #line hidden
        
        
        #line 1149 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlungsauftragWaehrung;
        
        #line default
        #line hidden
        
        
        #line 1159 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlungsauftragAuszahlungsDatum;
        
        #line default
        #line hidden
        
        
        #line 1169 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlungsauftragQuelle;
        
        #line default
        #line hidden
        
        
        #line 1179 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlungsauftragStatus;
        
        #line default
        #line hidden
        
        
        #line 1189 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlungsauftragDetailMoeglicheAktionen;
        
        #line default
        #line hidden
        
        
        #line 1204 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabItem tabItemErledigteAuszahlungenOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 1206 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridErledigteAuszahlungenOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 1209 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonErledigteAuszahlungenOhneZahlwegAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 1217 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridDataErledigteAuszahlungenOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 1219 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridControl gridControlErledigteAuszahlungenOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 1236 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.TableView tableErledigteAuszahlungenOhneZahlweg;
        
        #line default
        #line hidden
        
        
        #line 1244 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuEAOhneZahlwegAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 1250 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuEAOhneZahlwegWxportToExcel;
        
        #line default
        #line hidden
        
        
        #line 1263 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlwegPersonalnummer;
        
        #line default
        #line hidden
        
        
        #line 1274 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlwegMitarbeiter;
        
        #line default
        #line hidden
        
        
        #line 1284 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlwegBetragFW;
        
        #line default
        #line hidden
        
        
        #line 1294 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlwegWaehrung;
        
        #line default
        #line hidden
        
        
        #line 1304 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlwegAuszahlungsDatum;
        
        #line default
        #line hidden
        
        
        #line 1314 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlwegQuelle;
        
        #line default
        #line hidden
        
        
        #line 1324 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlwegStatus;
        
        #line default
        #line hidden
        
        
        #line 1334 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn EAOhneZahlwegDetailMoeglicheAktionen;
        
        #line default
        #line hidden
        
        
        #line 1350 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Core.DXTabItem tabItemErledigteAuszahlungenBar;
        
        #line default
        #line hidden
        
        
        #line 1352 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridErledigteAuszahlungenBar;
        
        #line default
        #line hidden
        
        
        #line 1354 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonErledigteBarAuszahlungenQuittung;
        
        #line default
        #line hidden
        
        
        #line 1363 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonErledigteBarAuszahlungenAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 1371 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Grid gridDataErledigteBarAuszahlungen;
        
        #line default
        #line hidden
        
        
        #line 1373 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridControl gridControlErledigteBarAuszahlungen;
        
        #line default
        #line hidden
        
        
        #line 1390 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.TableView tableErledigteBarAuszahlungen;
        
        #line default
        #line hidden
        
        
        #line 1395 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuErledigteBarAuszahlungenQuittungDruck;
        
        #line default
        #line hidden
        
        
        #line 1401 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuErledigteBarAuszahlungenAktualisieren;
        
        #line default
        #line hidden
        
        
        #line 1408 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.MenuItem contextMenuErledigteBarAuszahlungenWxportToExcel;
        
        #line default
        #line hidden
        
        
        #line 1421 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ErledigteBarAuszahlungenPersonalnummer;
        
        #line default
        #line hidden
        
        
        #line 1432 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ErledigteBarAuszahlungenMitarbeiter;
        
        #line default
        #line hidden
        
        
        #line 1442 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ErledigteBarAuszahlungenBetragFW;
        
        #line default
        #line hidden
        
        
        #line 1452 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ErledigteBarAuszahlungenWaehrung;
        
        #line default
        #line hidden
        
        
        #line 1462 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ErledigteBarAuszahlungenAuszahlungsDatum;
        
        #line default
        #line hidden
        
        
        #line 1472 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ErledigteBarAuszahlungenQuelle;
        
        #line default
        #line hidden
        
        
        #line 1482 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ErledigteBarAuszahlungenStatus;
        
        #line default
        #line hidden
        
        
        #line 1492 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal DevExpress.Xpf.Grid.GridColumn ErledigteBarAuszahlungMoeglicheAktionen;
        
        #line default
        #line hidden
        
        
        #line 1503 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
        internal System.Windows.Controls.Button buttonSchliessen;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// UCLohnAuszahlungView
        /// </summary>
        public UCLohnAuszahlungView() {
            CommunityToolkit.Mvvm.Messaging.IMessengerExtensions.Register<GalneLor.Utilities.AOMessage.SetFocusEelementUCLohnAuszahlungViewMessage>(CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default, this, (r, m) => {
                        SetFocusOnElement(m.ControlName);
            });
            InitializeComponent();
        }

        private void SetFocusOnElement(String pAction)
        {
            GalneLor.Global.AALGlobal.PutFocusOnControl(buttonSchliessen);
            switch (pAction)
            {
                case "tabItemUnbestimmteZahlwege":
                    GalneLor.Global.AALGlobal.PutFocusOnControl(tabItemUnbestimmteZahlwege);
                    break;
                case "tabItemPendenteBankPost":
                    GalneLor.Global.AALGlobal.PutFocusOnControl(tabItemPendenteBankPost);
                    break;
            }
        }
    
        private void SetFocusedOnGirdRow(int row)
        {
            if (tableViewAuszahlungOhneZahlweg != null)
            {
                if (row >= 0)
                {
                    tableViewAuszahlungOhneZahlweg.MoveFocusedRow(row);
                }
                GalneLor.Global.AALGlobal.PutFocusOnControl(tableViewAuszahlungOhneZahlweg);
            }
        }
        private void tableViewErledigteZahlungsauftraege_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {

            if (tableViewErledigteZahlungsauftraege.Grid.IsMasterRowExpanded(e.HitInfo.RowHandle, null) == false)
            {
                tableViewErledigteZahlungsauftraege.Grid.ExpandMasterRow(e.HitInfo.RowHandle, null);
            }
            else
            {
                tableViewErledigteZahlungsauftraege.Grid.CollapseMasterRow(e.HitInfo.RowHandle, null);
            }

        }

        private void gridControlEredigteZahlungsauftraege_MasterRowExpanded(object sender, DevExpress.Xpf.Grid.RowEventArgs e)
        {
            for (int i = 0; i < ((System.Collections.IList)gridControlEredigteZahlungsauftraege.ItemsSource).Count; i++)
            {
                int handle = gridControlEredigteZahlungsauftraege.GetRowHandleByListIndex(i);
                if (handle != e.RowHandle && gridControlEredigteZahlungsauftraege.IsMasterRowExpanded(handle, null))
                {
                    gridControlEredigteZahlungsauftraege.CollapseMasterRow(handle, null);
                }
            }
        }
        void OnItemsSourceChanged(object sender, DevExpress.Xpf.Grid.ItemsSourceChangedEventArgs e)
        {
            if (e.NewItemsSource == null || ((System.Collections.IList)e.NewItemsSource).Count == 0) return;
            (sender as DevExpress.Xpf.Grid.GridControl).SelectedItem = ((System.Collections.IList)e.NewItemsSource)[0];
        }

        private void tableViewZahlungsauftrag_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {

            if (tableViewZahlungsauftrag.Grid.IsMasterRowExpanded(e.HitInfo.RowHandle, null) == false)
            {
                tableViewZahlungsauftrag.Grid.ExpandMasterRow(e.HitInfo.RowHandle, null);
            }
            else
            {
                tableViewZahlungsauftrag.Grid.CollapseMasterRow(e.HitInfo.RowHandle, null);
            }

        }

        private void gridControlZahlungsauftrag_MasterRowExpanding(object sender, DevExpress.Xpf.Grid.RowAllowEventArgs e)
        {
            for (int i = 0; i < ((System.Collections.IList)gridControlZahlungsauftrag.ItemsSource).Count; i++)
            {
                int handle = gridControlZahlungsauftrag.GetRowHandleByListIndex(i);
                if (handle != e.RowHandle && gridControlZahlungsauftrag.IsMasterRowExpanded(handle, null))
                {
                    gridControlZahlungsauftrag.CollapseMasterRow(handle, null);
                }
            }
        }

        private void ContextMenuAuszahlungOhneZahlwegWxportToExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Dialogs.DXSaveFileDialog dialog = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                dialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == true && !String.IsNullOrEmpty(dialog.FileName))
                {
                    tableViewAuszahlungOhneZahlweg.ExportToXlsx(dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        private void ContextMenuAuszahlungPendentWxportToExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Dialogs.DXSaveFileDialog dialog = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                dialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == true && !String.IsNullOrEmpty(dialog.FileName))
                {
                    tableAuszahlungPendent.ExportToXlsx(dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        private void ContextMenuZahlungsauftragWxportToExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Dialogs.DXSaveFileDialog dialog = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                dialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == true && !String.IsNullOrEmpty(dialog.FileName))
                {
                    tableViewZahlungsauftrag.ExportToXlsx(dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        private void ContextMenuAuszahlungPendentBarWxportToExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Dialogs.DXSaveFileDialog dialog = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                dialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == true && !String.IsNullOrEmpty(dialog.FileName))
                {
                    tableAuszahlungPendentBar.ExportToXlsx(dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        private void ContextMenuErledigteZahlungsauftragWxportToExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Dialogs.DXSaveFileDialog dialog = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                dialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == true && !String.IsNullOrEmpty(dialog.FileName))
                {
                    tableViewErledigteZahlungsauftraege.ExportToXlsx(dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        private void ContextMenuEAOhneZahlungsauftragWxportToExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Dialogs.DXSaveFileDialog dialog = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                dialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == true && !String.IsNullOrEmpty(dialog.FileName))
                {
                    tableEAOhneZahlungsauftrag.ExportToXlsx(dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        private void ContextMenuEAOhneZahlwegWxportToExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Dialogs.DXSaveFileDialog dialog = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                dialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == true && !String.IsNullOrEmpty(dialog.FileName))
                {
                    tableErledigteAuszahlungenOhneZahlweg.ExportToXlsx(dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        private void ContextMenuErledigteBarAuszahlungenWxportToExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Dialogs.DXSaveFileDialog dialog = new DevExpress.Xpf.Dialogs.DXSaveFileDialog();
                dialog.Filter = "xlsx files (*.xlsx)|*.xlsx";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == true && !String.IsNullOrEmpty(dialog.FileName))
                {
                    tableErledigteBarAuszahlungen.ExportToXlsx(dialog.FileName);
                }
            }
            catch (Exception exc)
            {
                GalneLor.Global.AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exc.GetBaseException().ToString(), true, "");
            }
        }

        public void AOCleanup()
        {
            if (this.DataContext != null)
            {
                ((GalneLor.Utilities.IAOCleanup)this.DataContext).AOCleanup();

                CommunityToolkit.Mvvm.Messaging.IMessengerExtensions.Unregister<GalneLor.Utilities.AOMessage.SetFocusEelementUCLohnAuszahlungViewMessage>(CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default, this);

                CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.UnregisterAll(this);

                this.DataContext = null;
            }                        
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "8.0.2.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/GalneLor.Lohn;component/view/auszahlung/uclohnauszahlungview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "8.0.2.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.UCLohnAuszahlungViewModel = ((GalneLor.Lohn.UCLohnAuszahlungViewModel)(target));
            return;
            case 2:
            this.mainGird = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.labelTiteltext = ((System.Windows.Controls.Label)(target));
            return;
            case 4:
            this.tabControlAuszahlung = ((DevExpress.Xpf.Core.DXTabControl)(target));
            return;
            case 5:
            this.tabItemUnbestimmteZahlwege = ((DevExpress.Xpf.Core.DXTabItem)(target));
            return;
            case 6:
            this.mainAuszahlungenOhneZahlweg = ((System.Windows.Controls.Grid)(target));
            return;
            case 7:
            this.labelTiteltext1 = ((System.Windows.Controls.Label)(target));
            return;
            case 8:
            this.gridAuszahlungOhneZahlweg = ((System.Windows.Controls.Grid)(target));
            return;
            case 9:
            this.buttonAuszahlungOhneZahlwegAnpassen = ((System.Windows.Controls.Button)(target));
            return;
            case 10:
            this.buttonAuszahlungOhneZahlwegErledigt = ((System.Windows.Controls.Button)(target));
            return;
            case 11:
            this.buttonAuszahlungOhneZahlwegAktualisieren = ((System.Windows.Controls.Button)(target));
            return;
            case 12:
            this.gridDatagridAuszahlungOhneZahlweg = ((System.Windows.Controls.Grid)(target));
            return;
            case 13:
            this.gridControlAuszahlungOhneZahlweg = ((DevExpress.Xpf.Grid.GridControl)(target));
            return;
            case 14:
            this.tableViewAuszahlungOhneZahlweg = ((DevExpress.Xpf.Grid.SelectionView)(target));
            return;
            case 15:
            this.contextMenuAuszahlungOhneZahlwegAnpassen = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 16:
            this.contextMenuAuszahlungOhneZahlwegIgnorieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 17:
            this.contextMenuAuszahlungOhneZahlwegAktualisieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 18:
            this.contextMenuAuszahlungOhneZahlwegWxportToExcel = ((System.Windows.Controls.MenuItem)(target));
            
            #line 120 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.contextMenuAuszahlungOhneZahlwegWxportToExcel.Click += new System.Windows.RoutedEventHandler(this.ContextMenuAuszahlungOhneZahlwegWxportToExcel_Click);
            
            #line default
            #line hidden
            return;
            case 19:
            this.AuszahlungOhneZahlwegQuelle = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 20:
            this.AuszahlungOhneZahlwegPersonalnummer = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 21:
            this.AuszahlungOhneZahlwegMitarbeiter = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 22:
            this.AuszahlungOhneZahlwegBetrag = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 23:
            this.AuszahlungOhneZahlwegKurs = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 24:
            this.AuszahlungOhneZahlwegBetragFW = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 25:
            this.AuszahlungOhneZahlwegWaehrung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 26:
            this.AuszahlungOhneZahlwegAuszahlungsDatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 27:
            this.tabItemPendenteBankPost = ((DevExpress.Xpf.Core.DXTabItem)(target));
            return;
            case 28:
            this.mainAuszahlungenPendent = ((System.Windows.Controls.Grid)(target));
            return;
            case 29:
            this.gridAuszahlungPendent = ((System.Windows.Controls.Grid)(target));
            return;
            case 30:
            this.buttonAuszahlungPendentAnpassen = ((System.Windows.Controls.Button)(target));
            return;
            case 31:
            this.buttonAuszahlungPendentErledigt = ((System.Windows.Controls.Button)(target));
            return;
            case 32:
            this.buttonAuszahlungPendentAktualisieren = ((System.Windows.Controls.Button)(target));
            return;
            case 33:
            this.gridDatagridAuszahlungPendent = ((System.Windows.Controls.Grid)(target));
            return;
            case 34:
            this.gridControlAuszahlungPendent = ((DevExpress.Xpf.Grid.GridControl)(target));
            return;
            case 35:
            this.tableAuszahlungPendent = ((DevExpress.Xpf.Grid.SelectionView)(target));
            return;
            case 36:
            this.contextMenuAuszahlungPendentAnpassen = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 37:
            this.contextMenuAuszahlungPendentIgnorieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 38:
            this.contextMenuAuszahlungPendentAktualisieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 39:
            this.contextMenuAuszahlungPendentWxportToExcel = ((System.Windows.Controls.MenuItem)(target));
            
            #line 277 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.contextMenuAuszahlungPendentWxportToExcel.Click += new System.Windows.RoutedEventHandler(this.ContextMenuAuszahlungPendentWxportToExcel_Click);
            
            #line default
            #line hidden
            return;
            case 40:
            this.AuszahlungPendentQuelle = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 41:
            this.AuszahlungPendentPersonalnummer = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 42:
            this.AuszahlungPendentMitarbeiter = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 43:
            this.AuszahlungPendentBetrag = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 44:
            this.AuszahlungPendentKurs = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 45:
            this.AuszahlungPendentBetragFW = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 46:
            this.AuszahlungPendentWaehrung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 47:
            this.AuszahlungPendentAuszahlungsDatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 48:
            this.gridSpezialaktionen = ((System.Windows.Controls.Grid)(target));
            return;
            case 49:
            this.buttonAuszahlungPendentZahlungsauftragErstellen = ((System.Windows.Controls.Button)(target));
            return;
            case 50:
            this.groupBoxBeschaeftigung = ((DevExpress.Xpf.LayoutControl.GroupBox)(target));
            return;
            case 51:
            this.gridSpezialaktion = ((System.Windows.Controls.Grid)(target));
            return;
            case 52:
            this.labeAuszahlungsDatum = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 53:
            this.gridAuszahlungsdatum = ((System.Windows.Controls.Grid)(target));
            return;
            case 54:
            this.dateEditAuszahlungsDatum = ((DevExpress.Xpf.Editors.DateEdit)(target));
            return;
            case 55:
            this.buttonJetztAendernAuszahlungsdatum = ((System.Windows.Controls.Button)(target));
            return;
            case 56:
            this.tabItemElektronischeZahlauftrag = ((DevExpress.Xpf.Core.DXTabItem)(target));
            return;
            case 57:
            this.gridMainAuszahlungenZahlungsAuftrag = ((System.Windows.Controls.Grid)(target));
            return;
            case 58:
            this.gridAuszahlungenZahlungsAuftrag = ((System.Windows.Controls.Grid)(target));
            return;
            case 59:
            this.buttonZahlungsauftragAendern = ((System.Windows.Controls.Button)(target));
            return;
            case 60:
            this.buttonZahlungsauftragUeberweisen = ((System.Windows.Controls.Button)(target));
            return;
            case 61:
            this.buttonZahlungsauftragLoeschen = ((System.Windows.Controls.Button)(target));
            return;
            case 62:
            this.buttonZahlungsauftragDrucken = ((System.Windows.Controls.Button)(target));
            return;
            case 63:
            this.buttonZahlungsauftragAktualisieren = ((System.Windows.Controls.Button)(target));
            return;
            case 64:
            this.gridDatagridAuszahlungZahlungsauftrag = ((System.Windows.Controls.Grid)(target));
            return;
            case 65:
            this.gridControlZahlungsauftrag = ((DevExpress.Xpf.Grid.GridControl)(target));
            
            #line 439 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            ((DevExpress.Xpf.Grid.DataControlBase)(this.gridControlZahlungsauftrag)).ItemsSourceChanged += new DevExpress.Xpf.Grid.ItemsSourceChangedEventHandler(this.OnItemsSourceChanged);
            
            #line default
            #line hidden
            
            #line 450 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.gridControlZahlungsauftrag.MasterRowExpanding += new DevExpress.Xpf.Grid.RowAllowEventHandler(this.gridControlZahlungsauftrag_MasterRowExpanding);
            
            #line default
            #line hidden
            return;
            case 66:
            this.ZahlungsauftragPersonalnummer = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 67:
            this.ZahlungsauftragMitarbeiter = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 68:
            this.ZahlungsauftragBetrag = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 69:
            this.ZahlungsauftragKurs = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 70:
            this.ZahlungsauftragBetragFW = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 71:
            this.ZahlungsauftragWaehrung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 72:
            this.ZahlungsauftragAuszahlungsDatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 73:
            this.ZahlungsauftragQuelle = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 74:
            this.DetailMoeglicheAktionen = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 75:
            this.tableViewZahlungsauftrag = ((DevExpress.Xpf.Grid.TableView)(target));
            
            #line 543 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.tableViewZahlungsauftrag.RowDoubleClick += new DevExpress.Xpf.Grid.RowDoubleClickEventHandler(this.tableViewZahlungsauftrag_RowDoubleClick);
            
            #line default
            #line hidden
            return;
            case 76:
            this.contextMenuZahlungsauftragAendern = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 77:
            this.contextMenuZahlungsauftragUeberweisen = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 78:
            this.contextMenuZahlungsauftragLoeschen = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 79:
            this.contextMenuZahlungsauftragDrucken = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 80:
            this.contextMenuZahlungsauftragAktualisieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 81:
            this.contextMenuZahlungsauftragWxportToExcel = ((System.Windows.Controls.MenuItem)(target));
            
            #line 583 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.contextMenuZahlungsauftragWxportToExcel.Click += new System.Windows.RoutedEventHandler(this.ContextMenuZahlungsauftragWxportToExcel_Click);
            
            #line default
            #line hidden
            return;
            case 82:
            this.AuftragBezeichnung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 83:
            this.AnzahlZahlungen = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 84:
            this.TotalBetragFW = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 85:
            this.Erstellungsdatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 86:
            this.AuftragStatus = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 87:
            this.tabItemPendenteBarzahlung = ((DevExpress.Xpf.Core.DXTabItem)(target));
            return;
            case 88:
            this.gridAuszahlungPendentBar = ((System.Windows.Controls.Grid)(target));
            return;
            case 89:
            this.gridAuszahlungPendentBar1 = ((System.Windows.Controls.Grid)(target));
            return;
            case 90:
            this.buttonAuszahlungPendentBarAnpassen = ((System.Windows.Controls.Button)(target));
            return;
            case 91:
            this.buttonAuszahlungPendentBarErledigt = ((System.Windows.Controls.Button)(target));
            return;
            case 92:
            this.buttonAuszahlungPendentBarQuittung = ((System.Windows.Controls.Button)(target));
            return;
            case 93:
            this.buttonAuszahlungPendentBarAktualisieren = ((System.Windows.Controls.Button)(target));
            return;
            case 94:
            this.gridDatagAuszahlungPendentBar = ((System.Windows.Controls.Grid)(target));
            return;
            case 95:
            this.gridControlAuszahlungPendentBar = ((DevExpress.Xpf.Grid.GridControl)(target));
            return;
            case 96:
            this.tableAuszahlungPendentBar = ((DevExpress.Xpf.Grid.SelectionView)(target));
            return;
            case 97:
            this.contextMenuAuszahlungPendentBarAnpassen = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 98:
            this.contextMenuMenuAuszahlungPendentBarIgnorieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 99:
            this.contextMenuMenuAuszahlungPendentBarQuittungDruck = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 100:
            this.contextMenuMenuAuszahlungPendentBarAktualisieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 101:
            this.contextMenuAuszahlungPendentBarWxportToExcel = ((System.Windows.Controls.MenuItem)(target));
            
            #line 718 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.contextMenuAuszahlungPendentBarWxportToExcel.Click += new System.Windows.RoutedEventHandler(this.ContextMenuAuszahlungPendentBarWxportToExcel_Click);
            
            #line default
            #line hidden
            return;
            case 102:
            this.AuszahlungPendentBarPersonalnummer = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 103:
            this.AuszahlungPendentBarMitarbeiter = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 104:
            this.AuszahlungPendentBarBetrag = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 105:
            this.AuszahlungPendentBarKurs = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 106:
            this.AuszahlungPendentBarBetragFW = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 107:
            this.AuszahlungPendentBarWaehrung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 108:
            this.AuszahlungPendentBarAuszahlungsDatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 109:
            this.AuszahlungPendentBarQuelle = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 110:
            this.gridSpezialaktionen1 = ((System.Windows.Controls.Grid)(target));
            return;
            case 111:
            this.groupBoxBeschaeftigung1 = ((DevExpress.Xpf.LayoutControl.GroupBox)(target));
            return;
            case 112:
            this.gridSpezialaktion1 = ((System.Windows.Controls.Grid)(target));
            return;
            case 113:
            this.labeAuszahlungsDatum1 = ((System.Windows.Controls.Label)(target));
            return;
            case 114:
            this.gridAuszahlungsdatum1 = ((System.Windows.Controls.Grid)(target));
            return;
            case 115:
            this.dateEditAuszahlungsDatum1 = ((DevExpress.Xpf.Editors.DateEdit)(target));
            return;
            case 116:
            this.buttonJetztAendernAuszahlungsdatum1 = ((System.Windows.Controls.Button)(target));
            return;
            case 117:
            this.tabItemErledigteAuszahlungen = ((DevExpress.Xpf.Core.DXTabItem)(target));
            return;
            case 118:
            this.gridAuszahlungErledigt = ((System.Windows.Controls.Grid)(target));
            return;
            case 119:
            this.tabControlErledigteAuszahlung = ((DevExpress.Xpf.Core.DXTabControl)(target));
            return;
            case 120:
            this.tabItemErledigteZahlungsauftraege = ((DevExpress.Xpf.Core.DXTabItem)(target));
            return;
            case 121:
            this.gridErledigteZahlungsauftraege = ((System.Windows.Controls.Grid)(target));
            return;
            case 122:
            this.buttonErledigteZahlungsauftragDrucken = ((System.Windows.Controls.Button)(target));
            return;
            case 123:
            this.buttonErledigteZahlungsauftraegeAktualisieren = ((System.Windows.Controls.Button)(target));
            return;
            case 124:
            this.gridDatagridErledigteZahlungsauftraege = ((System.Windows.Controls.Grid)(target));
            return;
            case 125:
            this.gridControlEredigteZahlungsauftraege = ((DevExpress.Xpf.Grid.GridControl)(target));
            
            #line 871 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.gridControlEredigteZahlungsauftraege.MasterRowExpanded += new DevExpress.Xpf.Grid.RowEventHandler(this.gridControlEredigteZahlungsauftraege_MasterRowExpanded);
            
            #line default
            #line hidden
            return;
            case 126:
            this.ZahlungsauftragPersonalnummer1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 127:
            this.ZahlungsauftragMitarbeiter1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 128:
            this.ZahlungsauftragBetragFW1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 129:
            this.ZahlungsauftragWaehrung1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 130:
            this.ZahlungsauftragAuszahlungsDatum1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 131:
            this.ZahlungsauftragQuelle1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 132:
            this.AuszahlungErledigtStatus = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 133:
            this.DetailMoeglicheAktionen1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 134:
            this.tableViewErledigteZahlungsauftraege = ((DevExpress.Xpf.Grid.TableView)(target));
            
            #line 964 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.tableViewErledigteZahlungsauftraege.RowDoubleClick += new DevExpress.Xpf.Grid.RowDoubleClickEventHandler(this.tableViewErledigteZahlungsauftraege_RowDoubleClick);
            
            #line default
            #line hidden
            return;
            case 135:
            this.contextMenuZahlungsauftragDrucken1 = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 136:
            this.contextMenuErledigteZahlungsauftragAktualisieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 137:
            this.contextMenuErledigteZahlungsauftragWxportToExcel = ((System.Windows.Controls.MenuItem)(target));
            
            #line 983 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.contextMenuErledigteZahlungsauftragWxportToExcel.Click += new System.Windows.RoutedEventHandler(this.ContextMenuErledigteZahlungsauftragWxportToExcel_Click);
            
            #line default
            #line hidden
            return;
            case 138:
            this.AuftragBezeichnung1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 139:
            this.AnzahlZahlungen1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 140:
            this.TotalBetragFW1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 141:
            this.Erstellungsdatum1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 142:
            this.AuftragStatus1 = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 143:
            this.MoeglicheAktionen = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 144:
            this.tabItemErledigteAuszahlungenOhneZahlungsauftrag = ((DevExpress.Xpf.Core.DXTabItem)(target));
            return;
            case 145:
            this.gridErledigteAuszahlungenOhneZahlauftrag = ((System.Windows.Controls.Grid)(target));
            return;
            case 146:
            this.buttonErledigteAuszahlungenOhneZahlungsauftragAktualisieren = ((System.Windows.Controls.Button)(target));
            return;
            case 147:
            this.gridDataErledigteAuszahlungenOhneZahlungsauftrag = ((System.Windows.Controls.Grid)(target));
            return;
            case 148:
            this.gridControlErledigteAuszahlungenOhneZahlungsauftrag = ((DevExpress.Xpf.Grid.GridControl)(target));
            return;
            case 149:
            this.tableEAOhneZahlungsauftrag = ((DevExpress.Xpf.Grid.TableView)(target));
            return;
            case 150:
            this.contextMenuEAOhneZahlungsauftragAktualisieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 151:
            this.contextMenuEAOhneZahlungsauftragWxportToExcel = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1105 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.contextMenuEAOhneZahlungsauftragWxportToExcel.Click += new System.Windows.RoutedEventHandler(this.ContextMenuEAOhneZahlungsauftragWxportToExcel_Click);
            
            #line default
            #line hidden
            return;
            case 152:
            this.EAOhneZahlungsauftragPersonalnummer = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 153:
            this.EAOhneZahlungsauftragtMitarbeiter = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 154:
            this.EAOhneZahlungsauftragBetragFW = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 155:
            this.EAOhneZahlungsauftragWaehrung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 156:
            this.EAOhneZahlungsauftragAuszahlungsDatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 157:
            this.EAOhneZahlungsauftragQuelle = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 158:
            this.EAOhneZahlungsauftragStatus = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 159:
            this.EAOhneZahlungsauftragDetailMoeglicheAktionen = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 160:
            this.tabItemErledigteAuszahlungenOhneZahlweg = ((DevExpress.Xpf.Core.DXTabItem)(target));
            return;
            case 161:
            this.gridErledigteAuszahlungenOhneZahlweg = ((System.Windows.Controls.Grid)(target));
            return;
            case 162:
            this.buttonErledigteAuszahlungenOhneZahlwegAktualisieren = ((System.Windows.Controls.Button)(target));
            return;
            case 163:
            this.gridDataErledigteAuszahlungenOhneZahlweg = ((System.Windows.Controls.Grid)(target));
            return;
            case 164:
            this.gridControlErledigteAuszahlungenOhneZahlweg = ((DevExpress.Xpf.Grid.GridControl)(target));
            return;
            case 165:
            this.tableErledigteAuszahlungenOhneZahlweg = ((DevExpress.Xpf.Grid.TableView)(target));
            return;
            case 166:
            this.contextMenuEAOhneZahlwegAktualisieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 167:
            this.contextMenuEAOhneZahlwegWxportToExcel = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1250 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.contextMenuEAOhneZahlwegWxportToExcel.Click += new System.Windows.RoutedEventHandler(this.ContextMenuEAOhneZahlwegWxportToExcel_Click);
            
            #line default
            #line hidden
            return;
            case 168:
            this.EAOhneZahlwegPersonalnummer = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 169:
            this.EAOhneZahlwegMitarbeiter = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 170:
            this.EAOhneZahlwegBetragFW = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 171:
            this.EAOhneZahlwegWaehrung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 172:
            this.EAOhneZahlwegAuszahlungsDatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 173:
            this.EAOhneZahlwegQuelle = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 174:
            this.EAOhneZahlwegStatus = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 175:
            this.EAOhneZahlwegDetailMoeglicheAktionen = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 176:
            this.tabItemErledigteAuszahlungenBar = ((DevExpress.Xpf.Core.DXTabItem)(target));
            return;
            case 177:
            this.gridErledigteAuszahlungenBar = ((System.Windows.Controls.Grid)(target));
            return;
            case 178:
            this.buttonErledigteBarAuszahlungenQuittung = ((System.Windows.Controls.Button)(target));
            return;
            case 179:
            this.buttonErledigteBarAuszahlungenAktualisieren = ((System.Windows.Controls.Button)(target));
            return;
            case 180:
            this.gridDataErledigteBarAuszahlungen = ((System.Windows.Controls.Grid)(target));
            return;
            case 181:
            this.gridControlErledigteBarAuszahlungen = ((DevExpress.Xpf.Grid.GridControl)(target));
            return;
            case 182:
            this.tableErledigteBarAuszahlungen = ((DevExpress.Xpf.Grid.TableView)(target));
            return;
            case 183:
            this.contextMenuErledigteBarAuszahlungenQuittungDruck = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 184:
            this.contextMenuErledigteBarAuszahlungenAktualisieren = ((System.Windows.Controls.MenuItem)(target));
            return;
            case 185:
            this.contextMenuErledigteBarAuszahlungenWxportToExcel = ((System.Windows.Controls.MenuItem)(target));
            
            #line 1408 "..\..\..\View\Auszahlung\UCLohnAuszahlungView.xaml"
            this.contextMenuErledigteBarAuszahlungenWxportToExcel.Click += new System.Windows.RoutedEventHandler(this.ContextMenuErledigteBarAuszahlungenWxportToExcel_Click);
            
            #line default
            #line hidden
            return;
            case 186:
            this.ErledigteBarAuszahlungenPersonalnummer = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 187:
            this.ErledigteBarAuszahlungenMitarbeiter = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 188:
            this.ErledigteBarAuszahlungenBetragFW = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 189:
            this.ErledigteBarAuszahlungenWaehrung = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 190:
            this.ErledigteBarAuszahlungenAuszahlungsDatum = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 191:
            this.ErledigteBarAuszahlungenQuelle = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 192:
            this.ErledigteBarAuszahlungenStatus = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 193:
            this.ErledigteBarAuszahlungMoeglicheAktionen = ((DevExpress.Xpf.Grid.GridColumn)(target));
            return;
            case 194:
            this.buttonSchliessen = ((System.Windows.Controls.Button)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
