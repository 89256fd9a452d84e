/*
 * Hosts the module windows of the accounting and payroll functions in the DevExpress dock layout
 * manager and MDI container defined in the XAML, and starts the functions that have no window of
 * their own. Requests arrive as messages on the default WeakReferenceMessenger: one opens or
 * reactivates a function, one closes a single function, and a named notification closes all
 * windows and reports back whether the user cancelled. Opening fills an AOCEModulFenster holder
 * and calls CreatePanel. Closing marks the panel closed, lets its content clean up, clears the
 * holder's panel, removes the entry from the static module list and activates a neighbouring
 * window. The field mAbbruchClose carries a cancel decision from CloseCallback to the close-all
 * loop, to AllFunctionExecute and to the notification sender, while hide and show messages for the
 * company details follow whether the module list is empty.
 */
using AOMessage = GalneLor.Utilities.AOMessage;
using GalneLor.Center.AOCEKlassen;
using GalneLor.Fibu;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Layout.Core;
using DevExpress.XtraReports.UI;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using static GalneLor.Global.AALGlobal;
using static GalneLor.Global.AALGlobalLog;
using GalneLor.Utilities.AOMessage;
using static GalneLor.Utilities.AOUTools;

namespace GalneLor.BelnoLor.View
{
    /// <summary>
    /// Logik für UCMainModulContentView.xaml
    /// </summary>
    public partial class UCMainModulContentView : UserControl, IAOCleanup
    {
        /// <summary>
        /// There is one holder per function. A null MFPanel means the window is not open, and each
        /// open call either creates the panel or brings the existing one forward. This is why a
        /// function can never be open twice.
        /// </summary>
        public AOCEModulFenster mFIPeriodenVerwaltung = new AOCEModulFenster();
        /// <summary>
        /// A holder is read and written only by its matching cases in AllFunctionExecute and
        /// CloseFentserExecute. A new windowed function needs a field here, an open case that
        /// creates its panel, and a close case that removes its list entry. Without the close case,
        /// CloseAllFentserExecute could not get past that entry.
        /// </summary>
        public AOCEModulFenster mFIKontenVerwaltung = new AOCEModulFenster();
        public AOCEModulFenster mLOKalenderjahr = new AOCEModulFenster();
        public AOCEModulFenster mLOLohnVorerfassung = new AOCEModulFenster();
        public AOCEModulFenster mLOLohnLohnLaufAssistent = new AOCEModulFenster();
        public AOCEModulFenster mLOLohnVerarbeitung = new AOCEModulFenster();
        public AOCEModulFenster mLOLohnAuszahlung = new AOCEModulFenster();
        public AOCEModulFenster mLOLohnBuchungsbeleg = new AOCEModulFenster();
        public AOCEModulFenster mLOMitarbeiterstamm = new AOCEModulFenster();
        public AOCEModulFenster mLOUnternehmen = new AOCEModulFenster();
        public AOCEModulFenster mLOVersicherungen = new AOCEModulFenster();
        public AOCEModulFenster mLOLohnartenstamm = new AOCEModulFenster();
        /// <summary>
        /// This holder serves the function LOWeitereStammdaten, not a function named after code
        /// tables. The open and close cases both use it for that enum value, so they stay in step.
        /// </summary>
        public AOCEModulFenster mLOCodeTabellen = new AOCEModulFenster();
        public AOCEModulFenster mLOQuellensteuerKantoneTarife = new AOCEModulFenster();
        public AOCEModulFenster mLOQuellensteuerKorrekturen = new AOCEModulFenster();
        /// <summary>
        /// This is a separate holder from mLOQuellensteuerKorrekturen, with its own view and
        /// binding. The two correction windows can therefore be open side by side.
        /// </summary>
        public AOCEModulFenster mLOQuellensteuerKorrekturenELM = new AOCEModulFenster();
        public AOCEModulFenster mLOReportDesigner = new AOCEModulFenster();
        public AOCEModulFenster mLOElektronischeLohnmeldung = new AOCEModulFenster();
        public AOCEModulFenster mLOElektronischeLohnmeldungKonfiguration = new AOCEModulFenster();
        public AOCEModulFenster mLOElektronischeLohnmeldungLogfile = new AOCEModulFenster();

        /// <summary>
        /// This is set by CloseCallback when the user declines to close the company data window.
        /// Both the close-all loop and the callers of CloseAllFentserExecute check it.
        /// </summary>
        private bool mAbbruchClose;

        /// <summary>
        /// Three registrations are made, one per message type. Each handler only forwards to an
        /// instance method, so all window logic stays in the methods below and can also be reached
        /// from inside this class.
        /// </summary>
        public UCMainModulContentView()
        {
            // The message handlers are registered before InitializeComponent.
            // WeakReferenceMessenger holds the recipient weakly, and AOCleanup removes the
            // registrations.
            WeakReferenceMessenger.Default.Register<
            AllExecuteFunctionUCMainModulContentViewMMessage>(this, (r, m) =>
            {
                // m.ExecuteFunktion is an AALAlleFunktionen value. A value that has no case in the
                // switch of AllFunctionExecute opens nothing and touches no holder.
                AllFunctionExecute(m.ExecuteFunktion);
            });

            // Close requests for a single function come through this registration. m.Funktion
            // selects the case in CloseFentserExecute, the same method the close-all loop uses.
            WeakReferenceMessenger.Default.Register<
            AllCloseFensterExecuteUCMainModulContentViewMessage>(this, (r, m) =>
            {
                // Because this is the same close path, closing the company data window here also
                // sends its can-close request and may be cancelled by the user.
                CloseFentserExecute(m.Funktion);
            });

            // The handler receives every AONotificationMessageAction sent on the default messenger
            // and ignores those whose Notification text differs.
            WeakReferenceMessenger.Default.Register<AONotificationMessageAction>
            (
            this,
            (r, msg) =>
            {
                // Only this notification is handled here. The sender gets true back when the user
                // cancelled closing a window, so it can stop its own action.
                if (msg.Notification == "UCMainModulContentViewCloseAllFenster")
                {
                    // The close-all run is synchronous. By the time CallBack is invoked,
                    // mAbbruchClose holds only this run's outcome, because CloseAllFentserExecute
                    // resets the flag at its start.
                    CloseAllFentserExecute("Dummy");
                    // A false value means no close in this run was cancelled by the user. A true
                    // value means the company data window and any windows after it in the list are
                    // still open.
                    msg.CallBack(mAbbruchClose); // Respond to the sender
                }
            }
            );

            // InitializeComponent creates dockLayoutManagerModulContent and
            // mdiModulContentContainer from the XAML. Every CreatePanel call below needs both, so
            // no open message may be handled before this line has run.
            InitializeComponent();
            // The module list is static and shared. Clearing it here makes a new view start
            // without entries from a previous instance, whose panels it could not reach.
            AOCEModulFenster.ClearList();
        }

        /// <summary>
        /// Opens the window of a function, or brings it forward. Functions without their own
        /// window, such as reports, electronic salary reporting and backups, are started directly.
        /// Exceptions are logged and not passed on.
        /// </summary>
        private void AllFunctionExecute(AALAlleFunktionen pAllFunction)
        {
            // The try covers the tabbed close step, the switch and the visibility message. An
            // exception in any CreatePanel call or direct routine is logged, and every step after
            // it, including the hide message for the company details, is skipped.
            try
            {
                // Within this method the cursor is reset directly only when an existing panel is
                // already active. CloseAllFentserExecute, which runs before the switch in tabbed
                // mode, resets it in its own finally block.
                SetMouseCursorToWait();

                // Fibu (2000)
                Binding FIClosedCommandPeriodenVerwalten = new("FIClosedCommandPeriodenVerwaltung");
                // These Binding objects hold only a property path, with no Source, ElementName or
                // RelativeSource. Each therefore resolves against the DataContext of the element
                // it is finally set on, and the path must name a property there or the binding
                // yields nothing. All of them are built on every call, though a case passes at
                // most one to CreatePanel.
                Binding FIClosedCommandKontenVerwaltung = new("FIClosedCommandKontenVerwaltung");

                // Lohn (6000)
                Binding LOClosedCommandKalenderjahr = new("LOClosedCommandKalenderjahr");
                Binding LOClosedCommandLohnVorerfassung = new("LOClosedCommandLohnVorerfassung");
                // The variable name ends in "Lohnverarbeitung" and the path ends in
                // "LohnVerarbeitung". Binding paths are resolved by exact property name, so the
                // path string is the one that counts.
                Binding LOClosedCommandLohnverarbeitung = new("LOClosedCommandLohnVerarbeitung");
                // The variable is called Zahlungslauf, but its path is
                // LOClosedCommandLohnAuszahlung. The payout case passes this variable to
                // CreatePanel.
                Binding LOClosedCommandZahlungslauf = new("LOClosedCommandLohnAuszahlung");
                Binding LOClosedCommandBuchungsbeleg = new("LOClosedCommandLohnBuchungsbeleg");
                Binding LOClosedCommandMitarbeiterstamm = new("LOClosedCommandMitarbeiterstamm");
                Binding LOClosedCommandUnternehmen = new("LOClosedCommandUnternehmen");
                Binding LOClosedCommandQuellensteuerKantoneTarife = new("LOClosedCommandQuellensteuerKantoneTarife");
                Binding LOClosedCommandQuellensteuerKorrekturen = new("LOClosedCommandQuellensteuerKorrekturen");
                Binding LOClosedCommandQuellensteuerKorrekturenELM = new("LOClosedCommandQuellensteuerKorrekturenELM");
                Binding LOClosedCommandVersicherungen = new("LOClosedCommandVersicherungen");
                Binding LOClosedCommandLohnartenstamm = new("LOClosedCommandLohnartenstamm");
                Binding LOClosedCommandCodeTabellen = new("LOClosedCommandCodeTabellen");
                Binding LOClosedCommandReportDesigner = new("LOClosedCommandReportDesigner");
                // Unlike the other paths, these three have no "Command" in the name. They must
                // match the property names on the data context exactly as written.
                Binding LOClosedElektronischeLohnmeldung = new("LOClosedElektronischeLohnmeldung");
                Binding LOClosedElektronischeLohnmeldungKonfiguration = new("LOClosedElektronischeLohnmeldungKonfiguration");
                Binding LOClosedElektronischeLohnmeldungLogfile = new("LOClosedElektronischeLohnmeldungLogfile");

                // mUserKontrolle is always passed as an empty string, and mUserControl is cleared
                // after CreatePanel, so no case keeps a reference to the content it created.
                string mUserKontrolle = "";
                object mUserControl = null;
                // The windowed case sets mIcon before CreatePanel. The explicit cast to
                // BitmapImage throws InvalidCastException if the resource returns another type,
                // and the outer catch then logs it before any panel is created.
                BitmapImage mIcon = null;

                // In tabbed mode only one module window is kept open: all open windows are closed
                // before a new one is shown. If the user cancels a close, nothing is opened. The
                // flag is reset so the next call starts clean.
                if ((GLBenutzerKonfigurationen.FensterDarstellung == AALMDIStyle.Tabbed.ToString()) && AOCEModulFenster.GetCountFromList() > 0)
                {
                    // This close-all run resets mAbbruchClose at its start. Only CloseCallback
                    // sets the flag to true, and only the company data window's close calls it, so
                    // the check below sees a cancel from this run alone.
                    CloseAllFentserExecute("Dummy");
                    if (mAbbruchClose == true)
                    {
                        mAbbruchClose = false;
                        // Windows that came before the company data window in the list are already
                        // closed at this point. The company window and any after it stay open,
                        // nothing new is opened, and the hide message at the end of the method is
                        // not sent.
                        return;
                    }
                }

                // The windowed cases follow one pattern: fill the holder's module, function and
                // changed flag, build a fresh view, call CreatePanel, then activate and focus. The
                // cases with a few differences are noted where they occur. Cases without a holder
                // call a routine directly and change no holder.
                switch (pAllFunction)
                {
                    #region Fibu (2000)
                    // The holder fields are set only when a new panel is built. An existing panel
                    // keeps whatever values its holder already has, including MFGeaendert.
                    case AALAlleFunktionen
                    .FIPeriodenVerwaltung:
                        if (mFIPeriodenVerwaltung.MFPanel == null)
                        {
                            mFIPeriodenVerwaltung.MFModul = AALModul.Fibu;
                            // MFFunktion must be set before CreatePanel, because it is passed to
                            // it as an argument. CloseAllFentserExecute also reads it from each
                            // list entry to pick the close case, so a holder with the wrong
                            // function would be closed through the wrong case.
                            mFIPeriodenVerwaltung.MFFunktion = AALAlleFunktionen
                        .FIPeriodenVerwaltung;
                            mFIPeriodenVerwaltung.MFGeaendert = false;

                            // A new view instance is built on every open, so nothing from a
                            // previously closed window of this function is carried over into the
                            // new one.
                            mUserControl = new UCPeriodenVerwaltungView();
                            mUserKontrolle = "";
                            // The period window uses the calendar-year image, the same one the
                            // LOKalenderjahr case uses.
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgKalenderJahr;
                            // CreatePanel takes, in this order, the XAML layout manager and MDI
                            // container, the localized title, the user's window style setting, the
                            // close binding, the empty control name, the function, the new view
                            // and the icon. The other windowed cases pass the same arguments in
                            // the same order.
                            mFIPeriodenVerwaltung.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Periode,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            FIClosedCommandPeriodenVerwalten,
                            mUserKontrolle,
                            mFIPeriodenVerwaltung.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            // A minimized window is first restored to normal, so that activating
                            // it also makes it visible.
                            if (mFIPeriodenVerwaltung.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mFIPeriodenVerwaltung.MFPanel, MDIState
                            .Normal);
                            // The wait cursor is reset only when the panel is already active. In
                            // that case the activation below changes nothing and no other step
                            // follows.
                            if (mFIPeriodenVerwaltung.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        // This runs for both new and existing panels. The null check above makes
                        // sure MFPanel is set by this point, as long as CreatePanel assigns it.
                        mFIPeriodenVerwaltung.MFPanel.IsActive = true;
                        // Focus follows IsActive, so the panel is the active document and also
                        // receives keyboard focus.
                        mFIPeriodenVerwaltung.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .FIKontenVerwaltung:
                        if (mFIKontenVerwaltung.MFPanel == null)
                        {
                            mFIKontenVerwaltung.MFModul = AALModul.Fibu;
                            mFIKontenVerwaltung.MFFunktion = AALAlleFunktionen
                        .FIKontenVerwaltung;
                            mFIKontenVerwaltung.MFGeaendert = false;

                            mUserControl = new UCKontenVerwaltungView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgKontenplan;
                            mFIKontenVerwaltung.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Kontenplan,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            FIClosedCommandKontenVerwaltung,
                            mUserKontrolle,
                            mFIKontenVerwaltung.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            // With tabbed display, every window in the module list is closed
                            // before the switch. For a listed window, this existing-panel branch
                            // is therefore reached only with the other display styles.
                            if (mFIKontenVerwaltung.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mFIKontenVerwaltung.MFPanel, MDIState
                            .Normal);
                            if (mFIKontenVerwaltung.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mFIKontenVerwaltung.MFPanel.IsActive = true;
                        mFIKontenVerwaltung.MFPanel.Focus();
                        break;

                    // The import badge opens the chart-of-accounts import wizard, the dialog of
                    // the chart of accounts' own import button; no module window is opened.
                    case AALAlleFunktionen
                    .FIKontenplanImport:
                        UCKontenVerwaltungViewModel kontenImport = new UCKontenVerwaltungViewModel();
                        // Execute(null) runs the import command at once with no parameter. No
                        // panel or holder is involved, so the module list is not changed by this
                        // case.
                        kontenImport.KontoImportCommand.Execute(null);
                        // The view model is cleaned up as soon as Execute returns, and no
                        // reference to it is kept after this case.
                        kontenImport.AOCleanup();
                        break;

                    // This function only shows a "not implemented yet" message.
                    case AALAlleFunktionen
                    .FIKontenfibuSchnellErfassung:
                        MsgBoxFunktionNochNichtRealisiert();
                        // No holder is touched here. If windows are open, the hide message after
                        // the switch is still sent.
                        break;
                    #endregion Fibu (2000)

                    #region Lohn (6000)

                    // The payroll windows set MFModul to AALModul.Lohn, while the two accounting
                    // windows above use AALModul.Fibu. The enum value is stored on the holder and
                    // is not read in this class.
                    case AALAlleFunktionen
                    .LOKalenderjahr:
                        if (mLOKalenderjahr.MFPanel == null)
                        {
                            mLOKalenderjahr.MFModul = AALModul.Lohn;
                            mLOKalenderjahr.MFFunktion = AALAlleFunktionen
                        .LOKalenderjahr;
                            mLOKalenderjahr.MFGeaendert = false;

                            mUserControl = new UCKalenderjahrView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgKalenderJahr;
                            mLOKalenderjahr.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Kalenderjahr,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandKalenderjahr,
                            mUserKontrolle,
                            mLOKalenderjahr.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOKalenderjahr.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOKalenderjahr.MFPanel, MDIState
                            .Normal);
                            if (mLOKalenderjahr.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOKalenderjahr.MFPanel.IsActive = true;
                        mLOKalenderjahr.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOLohnVorerfassung:
                        if (mLOLohnVorerfassung.MFPanel == null)
                        {
                            // The pre-entry window repeats the same open-or-activate steps, with
                            // its own holder, view, icon, title resource and binding.
                            mLOLohnVorerfassung.MFModul = AALModul.Lohn;
                            mLOLohnVorerfassung.MFFunktion = AALAlleFunktionen
                        .LOLohnVorerfassung;
                            mLOLohnVorerfassung.MFGeaendert = false;

                            mUserControl = new UCVorerfassungView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgLohnVorerfassung;
                            mLOLohnVorerfassung.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Vorerfassung,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandLohnVorerfassung,
                            mUserKontrolle,
                            mLOLohnVorerfassung.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOLohnVorerfassung.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOLohnVorerfassung.MFPanel, MDIState
                            .Normal);
                            if (mLOLohnVorerfassung.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOLohnVorerfassung.MFPanel.IsActive = true;
                        mLOLohnVorerfassung.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOLohnVerarbeitung:
                        if (mLOLohnVerarbeitung.MFPanel == null)
                        {
                            // The holder is mLOLohnVerarbeitung and the binding variable is
                            // LOClosedCommandLohnverarbeitung. Both belong to the
                            // LOLohnVerarbeitung function.
                            mLOLohnVerarbeitung.MFModul = AALModul.Lohn;
                            mLOLohnVerarbeitung.MFFunktion = AALAlleFunktionen
                        .LOLohnVerarbeitung;
                            mLOLohnVerarbeitung.MFGeaendert = false;

                            mUserControl = new UCLohnverarbeitungView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgLohnverarbeitung;
                            mLOLohnVerarbeitung.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Lohnverarbeitung,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandLohnverarbeitung,
                            mUserKontrolle,
                            mLOLohnVerarbeitung.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOLohnVerarbeitung.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOLohnVerarbeitung.MFPanel, MDIState
                            .Normal);
                            if (mLOLohnVerarbeitung.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOLohnVerarbeitung.MFPanel.IsActive = true;
                        mLOLohnVerarbeitung.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOLohnAuszahlung:
                        if (mLOLohnAuszahlung.MFPanel == null)
                        {
                            mLOLohnAuszahlung.MFModul = AALModul.Lohn;
                            mLOLohnAuszahlung.MFFunktion = AALAlleFunktionen
                        .LOLohnAuszahlung;
                            mLOLohnAuszahlung.MFGeaendert = false;

                            mUserControl = new UCLohnAuszahlungView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgZahlungslauf;
                            // The payout window passes LOClosedCommandZahlungslauf, whose path is
                            // LOClosedCommandLohnAuszahlung, as its close binding.
                            mLOLohnAuszahlung.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Auszahlungen,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandZahlungslauf,
                            mUserKontrolle,
                            mLOLohnAuszahlung.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOLohnAuszahlung.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOLohnAuszahlung.MFPanel, MDIState
                            .Normal);
                            if (mLOLohnAuszahlung.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOLohnAuszahlung.MFPanel.IsActive = true;
                        mLOLohnAuszahlung.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOLohnBuchungsbeleg:
                        if (mLOLohnBuchungsbeleg.MFPanel == null)
                        {
                            mLOLohnBuchungsbeleg.MFModul = AALModul.Lohn;
                            mLOLohnBuchungsbeleg.MFFunktion = AALAlleFunktionen
                        .LOLohnBuchungsbeleg;
                            mLOLohnBuchungsbeleg.MFGeaendert = false;

                            mUserControl = new UCBuchungsbelegView();
                            mUserKontrolle = "";
                            // The posting voucher window passes LOClosedCommandBuchungsbeleg,
                            // whose path is LOClosedCommandLohnBuchungsbeleg.
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgBuchungsbeleg;
                            mLOLohnBuchungsbeleg.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Buchungsbeleg,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandBuchungsbeleg,
                            mUserKontrolle,
                            mLOLohnBuchungsbeleg.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOLohnBuchungsbeleg.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOLohnBuchungsbeleg.MFPanel, MDIState
                            .Normal);
                            if (mLOLohnBuchungsbeleg.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOLohnBuchungsbeleg.MFPanel.IsActive = true;
                        mLOLohnBuchungsbeleg.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOMitarbeiterstamm:
                        if (mLOMitarbeiterstamm.MFPanel == null)
                        {
                            mLOMitarbeiterstamm.MFModul = AALModul.Lohn;
                            mLOMitarbeiterstamm.MFFunktion = AALAlleFunktionen
                        .LOMitarbeiterstamm;
                            mLOMitarbeiterstamm.MFGeaendert = false;

                            mUserControl = new UCMitarbeiterstammView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgMitarbeiterstamm;
                            mLOMitarbeiterstamm.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Mitarbeiterstamm,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandMitarbeiterstamm,
                            mUserKontrolle,
                            mLOMitarbeiterstamm.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOMitarbeiterstamm.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOMitarbeiterstamm.MFPanel, MDIState
                            .Normal);
                            if (mLOMitarbeiterstamm.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOMitarbeiterstamm.MFPanel.IsActive = true;
                        mLOMitarbeiterstamm.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOUnternehmen:
                        if (mLOUnternehmen.MFPanel == null)
                        {
                            mLOUnternehmen.MFModul = AALModul.Lohn;
                            mLOUnternehmen.MFFunktion = AALAlleFunktionen
                        .LOUnternehmen;
                            mLOUnternehmen.MFGeaendert = false;

                            // This is the window whose close in CloseFentserExecute sends the
                            // UCUnternehmensdatenViewModelCanClose request. It is also the only
                            // close there that can be cancelled.
                            mUserControl = new UCUnternehmesdatenView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgUnternehmen;
                            mLOUnternehmen.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Unternehmen,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandUnternehmen,
                            mUserKontrolle,
                            mLOUnternehmen.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOUnternehmen.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOUnternehmen.MFPanel, MDIState
                            .Normal);
                            if (mLOUnternehmen.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOUnternehmen.MFPanel.IsActive = true;
                        mLOUnternehmen.MFPanel.Focus();
                        break;

                    // The third-party chart of accounts is managed by a tool call, so no module
                    // window is opened.
                    case AALAlleFunktionen
                    .LOUnternehmenKontenVerwaltungDritte:
                        Lohn.AOLOTools.KontenplanDritteVerwalten();
                        // No holder is involved. The routine is static, and its result is not
                        // checked here.
                        break;

                    case AALAlleFunktionen
                    .LOVersicherungen:
                        if (mLOVersicherungen.MFPanel == null)
                        {
                            mLOVersicherungen.MFModul = AALModul.Lohn;
                            mLOVersicherungen.MFFunktion = AALAlleFunktionen
                        .LOVersicherungen;
                            mLOVersicherungen.MFGeaendert = false;

                            mUserControl = new UCVersicherungenView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgVersicherung;
                            mLOVersicherungen.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Versicherungen,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandVersicherungen,
                            mUserKontrolle,
                            mLOVersicherungen.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOVersicherungen.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOVersicherungen.MFPanel, MDIState
                            .Normal);
                            if (mLOVersicherungen.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        // Unlike most cases, only IsActive is set here and Focus is not called.
                        mLOVersicherungen.MFPanel.IsActive = true;
                        break;

                    case AALAlleFunktionen
                    .LOLohnartenstamm:

                        try
                        {
                            // This inner try catches exceptions of this case alone. Execution then
                            // continues after the switch, so the hide message for the company
                            // details can still be sent. In the other cases an exception skips
                            // that message.
                            if (mLOLohnartenstamm.MFPanel == null)
                            {
                                mLOLohnartenstamm.MFModul = AALModul.Lohn;
                                mLOLohnartenstamm.MFFunktion = AALAlleFunktionen
                            .LOLohnartenstamm;
                                mLOLohnartenstamm.MFGeaendert = false;

                                mUserControl = new UCLohnartenstammView();
                                mUserKontrolle = "";
                                mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgLohnart;
                                mLOLohnartenstamm.CreatePanel(
                                dockLayoutManagerModulContent,
                                mdiModulContentContainer,
                                GalneLor.Resources.Resources.AOResource.TXT_Lohnartenstamm,
                                GLBenutzerKonfigurationen.FensterDarstellung,
                                LOClosedCommandLohnartenstamm,
                                mUserKontrolle,
                                mLOLohnartenstamm.MFFunktion,
                                mUserControl,
                                mIcon);

                                mUserControl = null;
                            }
                            else
                            {
                                if (mLOLohnartenstamm.MFPanel.IsMinimized == true)
                                    DocumentPanel.SetMDIState(mLOLohnartenstamm.MFPanel, MDIState
                                .Normal);
                                if (mLOLohnartenstamm.MFPanel.IsActive == true)
                                    SetMouseCursorToNull();
                            }

                            // As in the insurance case, only IsActive is set here and Focus is not
                            // called.
                            mLOLohnartenstamm.MFPanel.IsActive = true;
                        }
                        catch (Exception ex)
                        {
                            // The last argument true is passed here, the same as in the outer
                            // handler.
                            GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                        }

                        break;

                    // The enum value LOWeitereStammdaten is opened in the holder mLOCodeTabellen
                    // with the view UCCodeTabellenView. The close case for the same value uses the
                    // same holder.
                    case AALAlleFunktionen
                    .LOWeitereStammdaten:
                        if (mLOCodeTabellen.MFPanel == null)
                        {
                            mLOCodeTabellen.MFModul = AALModul.Lohn;
                            mLOCodeTabellen.MFFunktion = AALAlleFunktionen
                        .LOWeitereStammdaten;
                            mLOCodeTabellen.MFGeaendert = false;

                            mUserControl = new UCCodeTabellenView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgWeitereStammdaten;
                            mLOCodeTabellen.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Weitere_Stammdaten,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandCodeTabellen,
                            mUserKontrolle,
                            mLOCodeTabellen.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOCodeTabellen.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOCodeTabellen.MFPanel, MDIState
                            .Normal);
                            if (mLOCodeTabellen.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOCodeTabellen.MFPanel.IsActive = true;
                        mLOCodeTabellen.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOQuellensteuerKantoneTarife:
                        if (mLOQuellensteuerKantoneTarife.MFPanel == null)
                        {
                            mLOQuellensteuerKantoneTarife.MFModul = AALModul.Lohn;
                            mLOQuellensteuerKantoneTarife.MFFunktion = AALAlleFunktionen
                        .LOQuellensteuerKantoneTarife;
                            mLOQuellensteuerKantoneTarife.MFGeaendert = false;

                            mUserControl = new UCQuellensteuerKantoneView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgQuellensteuer;
                            // The title is built from two resource strings joined by one space.
                            mLOQuellensteuerKantoneTarife.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Quellensteuer + " " + GalneLor.Resources.Resources.AOResource.TXT_Kantone_Tarife,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandQuellensteuerKantoneTarife,
                            mUserKontrolle,
                            mLOQuellensteuerKantoneTarife.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOQuellensteuerKantoneTarife.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOQuellensteuerKantoneTarife.MFPanel, MDIState
                            .Normal);
                            if (mLOQuellensteuerKantoneTarife.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOQuellensteuerKantoneTarife.MFPanel.IsActive = true;
                        mLOQuellensteuerKantoneTarife.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOQuellensteuerKorrekturen:
                        if (mLOQuellensteuerKorrekturen.MFPanel == null)
                        {
                            mLOQuellensteuerKorrekturen.MFModul = AALModul.Lohn;
                            mLOQuellensteuerKorrekturen.MFFunktion = AALAlleFunktionen
                        .LOQuellensteuerKorrekturen;
                            mLOQuellensteuerKorrekturen.MFGeaendert = false;

                            mUserControl = new UCQuellensteuerKorrekturenView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgQuellensteuerAendern;
                            mLOQuellensteuerKorrekturen.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Quellensteuer + " " + GalneLor.Resources.Resources.AOResource.TXT_Korrekturen,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandQuellensteuerKorrekturen,
                            mUserKontrolle,
                            mLOQuellensteuerKorrekturen.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOQuellensteuerKorrekturen.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOQuellensteuerKorrekturen.MFPanel, MDIState
                            .Normal);
                            if (mLOQuellensteuerKorrekturen.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOQuellensteuerKorrekturen.MFPanel.IsActive = true;
                        mLOQuellensteuerKorrekturen.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOQuellensteuerKorrekturenELM:
                        if (mLOQuellensteuerKorrekturenELM.MFPanel == null)
                        {
                            mLOQuellensteuerKorrekturenELM.MFModul = AALModul.Lohn;
                            mLOQuellensteuerKorrekturenELM.MFFunktion = AALAlleFunktionen
                        .LOQuellensteuerKorrekturenELM;
                            mLOQuellensteuerKorrekturenELM.MFGeaendert = false;

                            // The ELM correction window has its own holder, view, icon and
                            // binding, so it does not replace the plain correction window when
                            // both are opened.
                            mUserControl = new UCQuellensteuerKorrekturenELMView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgQuellensteuerKorrekturenELM;
                            // The suffix " aus ELM" is a literal in code and not a resource
                            // string, so only the first two parts of this title come from the
                            // resource file.
                            mLOQuellensteuerKorrekturenELM.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Quellensteuer + " " + GalneLor.Resources.Resources.AOResource.TXT_Korrekturen + " aus ELM",
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandQuellensteuerKorrekturenELM,
                            mUserKontrolle,
                            mLOQuellensteuerKorrekturenELM.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOQuellensteuerKorrekturenELM.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOQuellensteuerKorrekturenELM.MFPanel, MDIState
                            .Normal);
                            if (mLOQuellensteuerKorrekturenELM.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOQuellensteuerKorrekturenELM.MFPanel.IsActive = true;
                        mLOQuellensteuerKorrekturenELM.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOReportDesigner:
                        if (mLOReportDesigner.MFPanel == null)
                        {
                            mLOReportDesigner.MFModul = AALModul.Lohn;
                            mLOReportDesigner.MFFunktion = AALAlleFunktionen
                        .LOReportDesigner;
                            mLOReportDesigner.MFGeaendert = false;

                            mUserControl = new UCReportVerwaltungView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgReport;
                            mLOReportDesigner.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_ReportVerwaltung,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedCommandReportDesigner,
                            mUserKontrolle,
                            mLOReportDesigner.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOReportDesigner.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOReportDesigner.MFPanel, MDIState
                            .Normal);
                            if (mLOReportDesigner.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOReportDesigner.MFPanel.IsActive = true;
                        mLOReportDesigner.MFPanel.Focus();
                        break;

                    // GLELMVersion comes from the static AALGlobal import. Only the values 40 and
                    // 50 start a routine here. Any other value passes both conditions, and the
                    // case then does nothing.
                    case AALAlleFunktionen
                    .LOVerarbeitungElmAVHLohnbescheinigung:
                        if (GLELMVersion == 40)
                        {
                            GalneLor.Lohn.ELM.V4.AOLOViewgen.AVHLohnbescheinigung();
                        }
                        else if (GLELMVersion == 50)
                        {
                            GalneLor.Lohn.ELM.V5_1.AOLOViewgen.AVHLohnbescheinigung();
                        }

                        break;

                    case AALAlleFunktionen
                    .LOVerarbeitungElmAVHFreiePersonenUndLohnsummen:
                        if (GLELMVersion == 40)
                        {
                            // This case uses the same 40/50 selection, so any other version value
                            // again starts no routine.
                            GalneLor.Lohn.ELM.V4.AOLOViewgen.AVHFreiePersonenUndLohnsummen();
                        }
                        else if (GLELMVersion == 50)
                        {
                            GalneLor.Lohn.ELM.V5_1.AOLOViewgen.AVHFreiePersonenUndLohnsummen();
                        }

                        break;

                    case AALAlleFunktionen
                    .LOVerarbeitungElmUVGJahresabrechnung:
                        if (GLELMVersion == 40)
                        {
                            GalneLor.Lohn.ELM.V4.AOLOViewgen.UVGJahresabrechnung();
                        }
                        else if (GLELMVersion == 50)
                        {
                            GalneLor.Lohn.ELM.V5_1.AOLOViewgen.UVGJahresabrechnung();
                        }

                        break;

                    case AALAlleFunktionen
                    .LOVerarbeitungElmUVGZAbrechnung:
                        if (GLELMVersion == 40)
                        {
                            GalneLor.Lohn.ELM.V4.AOLOViewgen.UVGZAbrechnung();
                        }
                        else if (GLELMVersion == 50)
                        {
                            GalneLor.Lohn.ELM.V5_1.AOLOViewgen.UVGZAbrechnung();
                        }

                        break;

                    case AALAlleFunktionen
                    .LOVErarbeitungElmKTGAbrechnung:
                        if (GLELMVersion == 40)
                        {
                            GalneLor.Lohn.ELM.V4.AOLOViewgen.KTGAbrechnung();
                        }
                        else if (GLELMVersion == 50)
                        {
                            GalneLor.Lohn.ELM.V5_1.AOLOViewgen.KTGAbrechnung();
                        }

                        break;

                    // This one always calls the V4 routine, whatever GLELMVersion is.
                    case AALAlleFunktionen
                    .LOVerarbeitungElmFAKAbrechnung:
                        GalneLor.Lohn.ELM.V4.AOLOViewgen.FAKAbrechnung();
                        break;

                    case AALAlleFunktionen
                    .LOVerarbeitungElmFAKDetailAbrechnung:
                        if (GLELMVersion == 40)
                        {
                            // Here the else branch takes every value other than 40. A version of
                            // 50 and any other value both start the V5_1 routine, unlike the cases
                            // above, which need exactly 50.
                            GalneLor.Lohn.ELM.V4.AOLOViewgen.FAKDetailAbrechnung();
                        }
                        else
                        {
                            GalneLor.Lohn.ELM.V5_1.AOLOViewgen.FAKDetailAbrechnung();
                        }

                        break;

                    // The wage statement evaluation is started for the first page, with no
                    // employee given. The main window is set as the owner of the dialog.
                    case AALAlleFunktionen
                    .LOVerarbeitungLohnausweis:
                        AALStrukAuswAufrufLohnausweis mAusgabe = new AALStrukAuswAufrufLohnausweis();
                        mAusgabe.OwnerWindow = Application.Current.MainWindow;
                        mAusgabe.AufrufArt = AALEnumLohnausweisAufrufart.ErstesBlatt;
                        mAusgabe.Mitarbeiter = null;
                        GalneLor.Lohn.Auswertungen.AOLOAuswertungen.AuswLohnausweis(mAusgabe);
                        break;

                    // This always calls the V4 routine.
                    case AALAlleFunktionen
                    .LOVerarbeitungElmAVVQuellensteuer:
                        GalneLor.Lohn.ELM.V4.AOLOViewgen.Quellensteuer();
                        break;

                    // Both branches call the V4 routine.
                    case AALAlleFunktionen
                    .LOVerarbeitungElmAVVBfs:
                        if (GLELMVersion == 40)
                        {
                            GalneLor.Lohn.ELM.V4.AOLOViewgen.Bfs();
                        }
                        else
                        {
                            GalneLor.Lohn.ELM.V4.AOLOViewgen.Bfs();
                        }

                        break;

                    // The XML for all messages is always created through the V4 routine.
                    case AALAlleFunktionen
                    .LOVerarbeitungElmAlleMeldungenXML:
                        GalneLor.Lohn.ELM.V4.AOLOViewgen.XMLErstellen();
                        break;

                    case AALAlleFunktionen
                    .LOVerarbeitungMonatlicheLohnartenRekap:
                        GalneLor.Lohn.Auswertungen.AOLOAuswertungen.AuswertungMonatlicheLohnartenRekap();
                        // The two monthly reports are started directly from the evaluation class
                        // and use no holder, view or binding.
                        break;

                    case AALAlleFunktionen
                    .LOVerarbeitungAuswertungMonatlicheLohnkonten:
                        GalneLor.Lohn.Auswertungen.AOLOAuswertungen.AuswertungLohnkonten();
                        break;

                    case AALAlleFunktionen
                    .LOElektronischeLohnmeldung:
                        if (mLOElektronischeLohnmeldung.MFPanel == null)
                        {
                            mLOElektronischeLohnmeldung.MFModul = AALModul.Lohn;
                            mLOElektronischeLohnmeldung.MFFunktion = AALAlleFunktionen
                        .LOElektronischeLohnmeldung;
                            mLOElektronischeLohnmeldung.MFGeaendert = false;

                            // The ELM window, its configuration window and its log window all use
                            // the same image resource.
                            mUserControl = new UCElektronischeLohnmeldungView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgBrirelio;
                            mLOElektronischeLohnmeldung.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_Elektronische_Lohnmeldung_ELM,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedElektronischeLohnmeldung,
                            mUserKontrolle,
                            mLOElektronischeLohnmeldung.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOElektronischeLohnmeldung.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOElektronischeLohnmeldung.MFPanel, MDIState
                            .Normal);
                            if (mLOElektronischeLohnmeldung.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOElektronischeLohnmeldung.MFPanel.IsActive = true;
                        mLOElektronischeLohnmeldung.MFPanel.Focus();
                        break;

                    case AALAlleFunktionen
                    .LOElektrnonischeLohnmeldungKonfiguration:

                        bool mIstZertifikatVorhanden = CheckELMZertifikate();

                        // The configuration window is opened or activated only when
                        // CheckELMZertifikate returns false. When it returns true, this case
                        // changes no window and no holder, and the method goes on to the module
                        // count check.
                        if (mIstZertifikatVorhanden == false)
                        {
                            if (mLOElektronischeLohnmeldungKonfiguration.MFPanel == null)
                            {
                                mLOElektronischeLohnmeldungKonfiguration.MFModul = AALModul.Lohn;
                                mLOElektronischeLohnmeldungKonfiguration.MFFunktion = AALAlleFunktionen
                                .LOElektrnonischeLohnmeldungKonfiguration;
                                mLOElektronischeLohnmeldungKonfiguration.MFGeaendert = false;

                                mUserControl = new UCElektronischeLohnmeldungKonfigurationView();
                                mUserKontrolle = "";
                                mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgBrirelio;
                                mLOElektronischeLohnmeldungKonfiguration.CreatePanel(
                                dockLayoutManagerModulContent,
                                mdiModulContentContainer,
                                GalneLor.Resources.Resources.AOResource.TXT_ELM_Konfiguration,
                                GLBenutzerKonfigurationen.FensterDarstellung,
                                LOClosedElektronischeLohnmeldungKonfiguration,
                                mUserKontrolle,
                                mLOElektronischeLohnmeldungKonfiguration.MFFunktion,
                                mUserControl,
                                mIcon);

                                mUserControl = null;
                            }
                            else
                            {
                                if (mLOElektronischeLohnmeldungKonfiguration.MFPanel.IsMinimized == true)
                                    DocumentPanel.SetMDIState(mLOElektronischeLohnmeldungKonfiguration.MFPanel, MDIState
                            .Normal);
                                if (mLOElektronischeLohnmeldungKonfiguration.MFPanel.IsActive == true)
                                    SetMouseCursorToNull();
                            }

                            // Activation is inside the certificate check, so MFPanel is read only
                            // on the path where it has just been created or already existed.
                            mLOElektronischeLohnmeldungKonfiguration.MFPanel.IsActive = true;
                            mLOElektronischeLohnmeldungKonfiguration.MFPanel.Focus();
                        }

                        break;

                    case AALAlleFunktionen
                    .LOElektronischeLohnmeldungLogfile:
                        if (mLOElektronischeLohnmeldungLogfile.MFPanel == null)
                        {
                            mLOElektronischeLohnmeldungLogfile.MFModul = AALModul.Lohn;
                            mLOElektronischeLohnmeldungLogfile.MFFunktion = AALAlleFunktionen
                        .LOElektronischeLohnmeldungLogfile;
                            mLOElektronischeLohnmeldungLogfile.MFGeaendert = false;

                            mUserControl = new UCElektronischeLohnmeldungLogfileView();
                            mUserKontrolle = "";
                            mIcon = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgBrirelio;
                            mLOElektronischeLohnmeldungLogfile.CreatePanel(
                            dockLayoutManagerModulContent,
                            mdiModulContentContainer,
                            GalneLor.Resources.Resources.AOResource.TXT_ELM_Logfile,
                            GLBenutzerKonfigurationen.FensterDarstellung,
                            LOClosedElektronischeLohnmeldungLogfile,
                            mUserKontrolle,
                            mLOElektronischeLohnmeldungLogfile.MFFunktion,
                            mUserControl,
                            mIcon);

                            mUserControl = null;
                        }
                        else
                        {
                            if (mLOElektronischeLohnmeldungLogfile.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOElektronischeLohnmeldungLogfile.MFPanel, MDIState
                            .Normal);
                            if (mLOElektronischeLohnmeldungLogfile.MFPanel.IsActive == true)
                                SetMouseCursorToNull();
                        }

                        mLOElektronischeLohnmeldungLogfile.MFPanel.IsActive = true;
                        mLOElektronischeLohnmeldungLogfile.MFPanel.Focus();
                        break;
                    #endregion Lohn (6000)

                    #region ...

                    // Backup and restore are started as dialogs with the backup type set to
                    // EinMandant (the open client). They do not add anything to the module list.
                    case AALAlleFunktionen
                    .LOVerarbeitungElmVerarbeitungDatensicherung:
                        AOUDatensicherung.MandantDatensicherungErstellenDialog(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant);
                        break;

                    case AALAlleFunktionen
                    .LOVerarbeitungElmVerarbeitungDatenWiederherstellen:
                        AOUDatensicherung.MandantDatensicherungZurueckHolenDialog(AALStrukDatensicherungErstellen.AALEnumDatensicherungArt.EinMandant);
                        // Restore uses the same EinMandant backup type as creating a backup, and
                        // it starts from the same class.
                        break;

                        #endregion ...
                }

                // While at least one module window is open, the company details in the main module
                // view are hidden. CloseFentserExecute shows them again when the list becomes
                // empty.
                if (AOCEModulFenster.GetCountFromList() > 0)
                {
                    // The returned message is not used. This runs after direct-routine cases too,
                    // so with other windows open it sends the hide message again even when nothing
                    // new was opened.
                    var message = WeakReferenceMessenger.Default.Send(new AOMessage.SetMandantAngabenVisibilityUCMainModuleViewModelMessage(false));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, but the wait cursor is not reset in this path.
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
        }

        /// <summary>
        /// XtraReport.FromFile is called with loadState set to true.
        /// </summary>
        private DevExpress.XtraReports.UI.XtraReport CreateReportFromFile(string filePath)
        {
            // The path is passed on unchanged. Nothing here catches exceptions from loading, so
            // any failure reaches the caller of this method.
            XtraReport mReport = DevExpress.XtraReports.UI.XtraReport.FromFile(@filePath, true);
            return mReport;
        }

        /// <summary>
        /// This is the answer handler for the "can close" request sent when the company data window
        /// is closed. It sets mAbbruchClose, which the caller reads right after Send returns.
        /// </summary>
        private void CloseCallback(Boolean pResult)
        {
            // The main view is set to the current opacity value while the message box is shown.
            // The second message below always restores 100, whatever the user answered.
            var msg = WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(GLAktuellerOpacityValue));
            // The flag is reset first so that an earlier cancel cannot leak into this decision.
            mAbbruchClose = false;

            // A true pResult means the view model reports unsaved changes, and only then is the
            // user asked. Answering No cancels the close; with no changes, the close goes ahead
            // without a prompt.
            if (pResult == true && MsgBoxDatenNichtGespeichertWeiterfahren() == MessageBoxResult
                .No)
            {
                mAbbruchClose = true;
            }
            var msg2 = WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
        }

        /// <summary>
        /// Closes the window of one function. The usual steps are: mark the panel closed, let its
        /// content clean up through IAOCleanup, drop the panel reference so the next open builds a
        /// new one, and remove the entry from the module list. The entry is removed even when no
        /// panel exists, so a stale list entry is also cleared. Only the company data window asks
        /// for confirmation, and it is only removed from the list if the user does not cancel.
        /// </summary>
        private void CloseFentserExecute(AALAlleFunktionen pAlleFunction)
        {
            // This stays null for functions with no case below, and for the company data window
            // when its close is cancelled.
            int? ModulFensterIndex = default;
            try
            {
                // The wait cursor stays set for the whole close, including the save prompt of the
                // company data window, until the finally block resets it.
                SetMouseCursorToWait();

                // Values with no case here, such as the direct routines, leave ModulFensterIndex
                // null and the list unchanged. If windows remain, the reactivation below then
                // activates the last entry.
                switch (pAlleFunction)
                {
                    case AALAlleFunktionen
                    .FIPeriodenVerwaltung:
                        if (mFIPeriodenVerwaltung.MFPanel != null)
                        {
                            // The panel is marked closed before its content is cleaned up. The
                            // reference is nulled afterwards, because the open path treats a null
                            // MFPanel as "not open".
                            mFIPeriodenVerwaltung.MFPanel.Closed = true;
                            if (mFIPeriodenVerwaltung.MFPanel.Content != null)
                            {
                                if (mFIPeriodenVerwaltung.MFPanel.Content is IAOCleanup mAOCleanup)
                                {
                                    // Only content that implements IAOCleanup gets a cleanup call.
                                    // Other content is dropped with the panel reference without
                                    // any call.
                                    mAOCleanup.AOCleanup();
                                }
                            }

                            // Nulling MFPanel is what makes AllFunctionExecute create a new panel
                            // next time, instead of reactivating this one.
                            mFIPeriodenVerwaltung.MFPanel = null;
                        }

                        // Index zurückgeben
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mFIPeriodenVerwaltung);
                        // Aus Liste entfernen
                        AOCEModulFenster.RemoveFunctionFromList(mFIPeriodenVerwaltung);
                        break;

                    case AALAlleFunktionen
                    .FIKontenVerwaltung:
                        if (mFIKontenVerwaltung.MFPanel != null)
                        {
                            mFIKontenVerwaltung.MFPanel.Closed = true;
                            if (mFIKontenVerwaltung.MFPanel.Content != null)
                            {
                                if (mFIKontenVerwaltung.MFPanel.Content is IAOCleanup mAOCleanup)
                                {
                                    mAOCleanup.AOCleanup();
                                }
                            }

                            mFIKontenVerwaltung.MFPanel = null;
                        }
                        // Index zurückgeben
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mFIKontenVerwaltung);
                        // Aus Liste entfernen
                        AOCEModulFenster.RemoveFunctionFromList(mFIKontenVerwaltung);
                        break;

                    case AALAlleFunktionen
                    .LOKalenderjahr:
                        if (mLOKalenderjahr.MFPanel != null)
                        {
                            mLOKalenderjahr.MFPanel.Closed = true;

                            // In the payroll cases the pattern match alone guards the call. The is
                            // pattern yields false for null Content, so a panel without content
                            // skips the cleanup.
                            if (mLOKalenderjahr.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOKalenderjahr.MFPanel = null;
                        }
                        // The index is read before the entry is removed. With the two lines
                        // swapped, GetIndexFromList would look for an entry that is already gone,
                        // and the reactivation below would not get the closed window's position.
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOKalenderjahr);
                        AOCEModulFenster.RemoveFunctionFromList(mLOKalenderjahr);
                        break;

                    case AALAlleFunktionen
                    .LOLohnVorerfassung:
                        if (mLOLohnVorerfassung.MFPanel != null)
                        {
                            mLOLohnVorerfassung.MFPanel.Closed = true;

                            if (mLOLohnVorerfassung.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOLohnVorerfassung.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOLohnVorerfassung);
                        AOCEModulFenster.RemoveFunctionFromList(mLOLohnVorerfassung);
                        break;

                    case AALAlleFunktionen
                    .LOLohnVerarbeitung:
                        if (mLOLohnVerarbeitung.MFPanel != null)
                        {
                            mLOLohnVerarbeitung.MFPanel.Closed = true;

                            if (mLOLohnVerarbeitung.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOLohnVerarbeitung.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOLohnVerarbeitung);
                        AOCEModulFenster.RemoveFunctionFromList(mLOLohnVerarbeitung);
                        break;

                    case AALAlleFunktionen
                    .LOLohnAuszahlung:
                        if (mLOLohnAuszahlung.MFPanel != null)
                        {
                            mLOLohnAuszahlung.MFPanel.Closed = true;

                            if (mLOLohnAuszahlung.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOLohnAuszahlung.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOLohnAuszahlung);
                        AOCEModulFenster.RemoveFunctionFromList(mLOLohnAuszahlung);
                        break;

                    case AALAlleFunktionen
                    .LOLohnBuchungsbeleg:
                        if (mLOLohnBuchungsbeleg.MFPanel != null)
                        {
                            mLOLohnBuchungsbeleg.MFPanel.Closed = true;

                            if (mLOLohnBuchungsbeleg.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOLohnBuchungsbeleg.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOLohnBuchungsbeleg);
                        AOCEModulFenster.RemoveFunctionFromList(mLOLohnBuchungsbeleg);
                        break;

                    case AALAlleFunktionen
                    .LOMitarbeiterstamm:
                        if (mLOMitarbeiterstamm.MFPanel != null)
                        {
                            mLOMitarbeiterstamm.MFPanel.Closed = true;

                            if (mLOMitarbeiterstamm.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOMitarbeiterstamm.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOMitarbeiterstamm);
                        AOCEModulFenster.RemoveFunctionFromList(mLOMitarbeiterstamm);
                        break;

                    case AALAlleFunktionen
                    .LOUnternehmen:
                        if (mLOUnternehmen.MFPanel != null)
                        {
                            // The panel is brought forward before the save question is asked, so
                            // the user can see which window the unsaved-data prompt is about.
                            if (mLOUnternehmen.MFPanel.IsMinimized == true)
                                DocumentPanel.SetMDIState(mLOUnternehmen.MFPanel, MDIState
                                .Normal);
                            mLOUnternehmen.MFPanel.IsActive = true;
                            // Send is synchronous, so the view model answers through CloseCallback
                            // before this line returns, and mAbbruchClose holds that answer when
                            // it is checked next. This relies on the recipient calling the
                            // callback during Send and not later.
                            var message = WeakReferenceMessenger.Default.Send(new AONotificationMessageAction("UCUnternehmensdatenViewModelCanClose", CloseCallback));
                            // If the user cancelled, the panel stays open and stays in the module
                            // list. CloseAllFentserExecute stops on the same flag, so a cancelled
                            // close here ends a close-all run.
                            if (mAbbruchClose == false)
                            {
                                // These steps match the other cases, but they sit inside the flag
                                // check. After a cancel, Closed stays false, the content is not
                                // cleaned up, and MFPanel keeps its panel.
                                mLOUnternehmen.MFPanel.Closed = true;

                                if (mLOUnternehmen.MFPanel.Content is IAOCleanup mAOCleanup)
                                {
                                    mAOCleanup.AOCleanup();
                                }

                                mLOUnternehmen.MFPanel = null;
                                // Index zurückgeben
                                ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOUnternehmen);
                                // Aus Liste entfernen
                                AOCEModulFenster.RemoveFunctionFromList(mLOUnternehmen);
                            }
                        }

                        // If MFPanel is already null on entry, this case sends no can-close
                        // request and leaves the list entry in place. The other cases remove the
                        // entry whether or not a panel exists.
                        break;

                    case AALAlleFunktionen
                    .LOVersicherungen:
                        if (mLOVersicherungen.MFPanel != null)
                        {
                            mLOVersicherungen.MFPanel.Closed = true;

                            if (mLOVersicherungen.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOVersicherungen.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOVersicherungen);
                        AOCEModulFenster.RemoveFunctionFromList(mLOVersicherungen);
                        break;

                    case AALAlleFunktionen
                    .LOLohnartenstamm:

                        if (mLOLohnartenstamm.MFPanel != null)
                        {
                            mLOLohnartenstamm.MFPanel.Closed = true;

                            if (mLOLohnartenstamm.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOLohnartenstamm.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOLohnartenstamm);
                        AOCEModulFenster.RemoveFunctionFromList(mLOLohnartenstamm);
                        break;

                    case AALAlleFunktionen
                    .LOWeitereStammdaten:
                        if (mLOCodeTabellen.MFPanel != null)
                        {
                            mLOCodeTabellen.MFPanel.Closed = true;

                            if (mLOCodeTabellen.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOCodeTabellen.MFPanel = null;
                        }
                        // The close for LOWeitereStammdaten uses mLOCodeTabellen, the same holder
                        // the open case filled. Any other holder here would leave the open
                        // window's entry in the list.
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOCodeTabellen);
                        AOCEModulFenster.RemoveFunctionFromList(mLOCodeTabellen);
                        break;

                    case AALAlleFunktionen
                    .LOQuellensteuerKantoneTarife:
                        if (mLOQuellensteuerKantoneTarife.MFPanel != null)
                        {
                            mLOQuellensteuerKantoneTarife.MFPanel.Closed = true;

                            if (mLOQuellensteuerKantoneTarife.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOQuellensteuerKantoneTarife.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOQuellensteuerKantoneTarife);
                        AOCEModulFenster.RemoveFunctionFromList(mLOQuellensteuerKantoneTarife);
                        break;

                    case AALAlleFunktionen
                    .LOQuellensteuerKorrekturen:
                        if (mLOQuellensteuerKorrekturen.MFPanel != null)
                        {
                            mLOQuellensteuerKorrekturen.MFPanel.Closed = true;

                            if (mLOQuellensteuerKorrekturen.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOQuellensteuerKorrekturen.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOQuellensteuerKorrekturen);
                        AOCEModulFenster.RemoveFunctionFromList(mLOQuellensteuerKorrekturen);
                        break;

                    case AALAlleFunktionen
                    .LOQuellensteuerKorrekturenELM:
                        if (mLOQuellensteuerKorrekturenELM.MFPanel != null)
                        {
                            mLOQuellensteuerKorrekturenELM.MFPanel.Closed = true;

                            if (mLOQuellensteuerKorrekturenELM.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOQuellensteuerKorrekturenELM.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOQuellensteuerKorrekturenELM);
                        AOCEModulFenster.RemoveFunctionFromList(mLOQuellensteuerKorrekturenELM);
                        break;

                    case AALAlleFunktionen
                    .LOReportDesigner:
                        if (mLOReportDesigner.MFPanel != null)
                        {
                            mLOReportDesigner.MFPanel.Closed = true;

                            if (mLOReportDesigner.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOReportDesigner.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOReportDesigner);
                        AOCEModulFenster.RemoveFunctionFromList(mLOReportDesigner);
                        break;

                    case AALAlleFunktionen
                    .LOElektronischeLohnmeldung:
                        if (mLOElektronischeLohnmeldung.MFPanel != null)
                        {
                            mLOElektronischeLohnmeldung.MFPanel.Closed = true;

                            if (mLOElektronischeLohnmeldung.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOElektronischeLohnmeldung.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOElektronischeLohnmeldung);
                        AOCEModulFenster.RemoveFunctionFromList(mLOElektronischeLohnmeldung);
                        break;

                    case AALAlleFunktionen
                    .LOElektrnonischeLohnmeldungKonfiguration:
                        if (mLOElektronischeLohnmeldungKonfiguration.MFPanel != null)
                        {
                            // The configuration window closes without a certificate check. The
                            // check only affects whether it is opened.
                            mLOElektronischeLohnmeldungKonfiguration.MFPanel.Closed = true;

                            if (mLOElektronischeLohnmeldungKonfiguration.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOElektronischeLohnmeldungKonfiguration.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOElektronischeLohnmeldungKonfiguration);
                        AOCEModulFenster.RemoveFunctionFromList(mLOElektronischeLohnmeldungKonfiguration);
                        break;

                    case AALAlleFunktionen
                    .LOElektronischeLohnmeldungLogfile:
                        if (mLOElektronischeLohnmeldungLogfile.MFPanel != null)
                        {
                            mLOElektronischeLohnmeldungLogfile.MFPanel.Closed = true;

                            if (mLOElektronischeLohnmeldungLogfile.MFPanel.Content is IAOCleanup mAOCleanup)
                            {
                                mAOCleanup.AOCleanup();
                            }

                            mLOElektronischeLohnmeldungLogfile.MFPanel = null;
                        }
                        ModulFensterIndex = AOCEModulFenster.GetIndexFromList(mLOElektronischeLohnmeldungLogfile);
                        AOCEModulFenster.RemoveFunctionFromList(mLOElektronischeLohnmeldungLogfile);
                        break;
                }

                // A window is reactivated only when something is left open and the close was not
                // cancelled. After a cancel, the active window stays as it is.
                if (AOCEModulFenster.GetCountFromList() > 0 && mAbbruchClose == false)
                {
                    // Every remaining panel is made inactive first, so exactly one panel ends up
                    // active after the block below.
                    for (int i = 0; i < AOCEModulFenster.GetCountFromList(); i++)
                    {
                        // The loop does not change the list, so the count it re-reads on each pass
                        // stays the same. Every remaining panel is read through MFPanel here.
                        AOCEModulFenster.GetModulFensterFromList(i).MFPanel.IsActive = false;
                    }

                    // alle inactive mit Ausnahme des nächst höheren

                    if (ModulFensterIndex == null)
                    {
                        // A null index means the switch removed nothing, or the close was
                        // cancelled, which is excluded by the condition above. The last entry is
                        // then activated. For example, with two windows open and an unhandled
                        // function, the entry at index 1 becomes active.
                        AOCEModulFenster.GetModulFensterFromList(AOCEModulFenster.GetCountFromList() - 1).MFPanel.IsActive = true;
                    }
                    else
                    {
                        // After the removal, the old index points at the window that followed the
                        // closed one. If the closed window was last, the index now equals the
                        // count, and the new last window is used instead. Example: with 3 windows,
                        // closing index 1 activates the former index 2, which is now at 1. Closing
                        // index 2 leaves count 2, so index 1 is activated.
                        if (ModulFensterIndex >= AOCEModulFenster.GetCountFromList())
                        {
                            AOCEModulFenster.GetModulFensterFromList(AOCEModulFenster.GetCountFromList() - 1).MFPanel.IsActive = true;
                        }
                        else
                        {
                            // In this branch the nullable index has a value and is below the
                            // count, so the explicit int conversion succeeds and the lookup stays
                            // within the list.
                            AOCEModulFenster.GetModulFensterFromList((int)ModulFensterIndex).MFPanel.IsActive = true;
                        }
                    }
                }

                // When the last window is gone, the company details are shown again and focus is
                // handed back to the main view.
                if (AOCEModulFenster.GetCountFromList() == 0)
                {
                    // This is the counterpart of the hide message at the end of
                    // AllFunctionExecute. Together the two switch the company details on when the
                    // module list becomes empty and off while it has entries.
                    var msg = WeakReferenceMessenger.Default.Send(new AOMessage.SetMandantAngabenVisibilityUCMainModuleViewModelMessage(true));
                    var msg1 = WeakReferenceMessenger.Default.Send(new AOMessage.SetFocusEelementUCMainModuleViewMessage("Dummy"));
                }

                return;
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one logs with the last argument set to false.
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), false);
                return;
            }
            finally
            {
                // The cursor is reset here on every path, including cancel and exception.
                // AllFunctionExecute has no such finally.
                SetMouseCursorToNull();
            }
        }

        /// <summary>
        /// Closes the windows one by one, always taking the first entry of the list, until the list
        /// is empty or a close is cancelled. Each successful close removes that entry, so index 0
        /// moves on. The argument is not read.
        /// </summary>
        private void CloseAllFentserExecute(string pAction)
        {
            // The flag is reset at the start, so after the run it reports only a cancel from this
            // run. Callers read it to decide whether to go on.
            mAbbruchClose = false;

            try
            {

                // Both conditions are needed. A cancelled close leaves its entry in the list, so
                // without the flag check this would keep retrying the same window.
                while (AOCEModulFenster.GetCountFromList() > 0 && mAbbruchClose == false)
                {
                    // Each pass reads the function of the first entry and lets CloseFentserExecute
                    // pick the matching case. Every function that can be in the list needs a close
                    // case that removes its entry. Without one, index 0 would not change and the
                    // loop would not end. For example, with three windows and no cancel, the loop
                    // runs three times and stops at count 0.
                    CloseFentserExecute(AOCEModulFenster.GetModulFensterFromList(0).MFFunktion);
                }

                return;
            }
            catch (Exception ex)
            {
                // An exception ends the run here. This handler does not change mAbbruchClose, so
                // callers read it as it stood when the exception occurred.
                GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                return;
            }
            finally
            {
                // Each CloseFentserExecute call already resets the cursor in its own finally
                // block. This call also covers a run where the list was empty and no close ran.
                SetMouseCursorToNull();
            }
        }

        #region IAOCleanup-Interface

        /// <summary>
        /// Cleans up the view model and removes this view's message registrations. DataContext is
        /// then cleared, so a second call does nothing. The cast requires the DataContext to
        /// implement IAOCleanup.
        /// </summary>
        public void AOCleanup()
        {
            // The cast throws InvalidCastException if the DataContext does not implement
            // IAOCleanup. The lines after it then do not run, so the registrations stay and the
            // DataContext stays set.
            if (DataContext != null)
            {
                ((IAOCleanup)DataContext).AOCleanup();
                // After this, the view no longer reacts to open, close or close-all messages.
                WeakReferenceMessenger.Default.UnregisterAll(this);
                // Clearing DataContext drops the view's reference to the view model. Module
                // windows that are still open are not closed by this method.
                DataContext = null;
            }
        }

        #endregion IAOCleanup-Interface
    }
}
