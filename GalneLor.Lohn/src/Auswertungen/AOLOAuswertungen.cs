/*
 * Opens several payroll evaluation dialogs as modal windows over a parent window. Each public
 * static method follows the same sequence: it sets the wait cursor, sends a messenger message that
 * dims the calling screen to the current global opacity, creates the view, reuses or attaches its
 * view model, passes start values such as the calendar year, shows the view modally, then runs its
 * cleanup. Each method's finally block clears the cursor and sends opacity 100 for the screen it
 * chose. Exceptions are logged and swallowed. Only the wage statement path queries the database
 * first, to check for data and for payrolls not yet checked.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Report;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.WindowsUI;
using System;
using System.Windows;
using System.Windows.Input;

namespace GalneLor.Lohn.Auswertungen
{
    /// <summary>
    /// The class holds no state of its own: every call builds a fresh view, and calls share only
    /// the global settings read from AALGlobal and the default messenger.
    /// </summary>
    public static class AOLOAuswertungen
    {
        /// <summary>
        /// Shows the account evaluation dialog over the main window for the global calendar year.
        /// It returns only after the dialog closes; errors are logged, not rethrown.
        /// </summary>
        public static void AuswertungLohnkonten()
        {
            // The wait cursor covers view construction, and the finally block clears it whether or
            // not the dialog opened.
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // Dims the main module while the dialog is open. The matching send of 100 in
                // finally undoes it even if creating or showing the view throws.
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                var _WIAuswLohnkonto = new WIAuswLohnkontoView();

                WIAuswLohnkontoViewModel _WIAuswLohnkontoViewModel = null;
                // The view may set its own DataContext when it is constructed. That context is
                // reused only if its runtime type is exactly the view model type; GetType is
                // compared, so a derived type does not match. Otherwise a new view model is
                // created and attached, so the code below always has a non-null instance.
                if (_WIAuswLohnkonto.DataContext != null && _WIAuswLohnkonto.DataContext.GetType() == (typeof(WIAuswLohnkontoViewModel)))
                {
                    _WIAuswLohnkontoViewModel = (WIAuswLohnkontoViewModel)_WIAuswLohnkonto.DataContext!;
                }
                else
                {
                    _WIAuswLohnkontoViewModel = new WIAuswLohnkontoViewModel();
                    _WIAuswLohnkonto.DataContext = _WIAuswLohnkontoViewModel;
                }

                // Owner plus CenterOwner places the dialog centred over the main window and keeps
                // it in front of it.
                _WIAuswLohnkonto.Owner = Application.Current.MainWindow;
                _WIAuswLohnkonto.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Start values must be set before ShowDialog, because ShowDialog blocks until the
                // window closes. The view model also receives its own window so it can act on it.
                _WIAuswLohnkontoViewModel.StartOwnerWindow = _WIAuswLohnkonto;
                _WIAuswLohnkontoViewModel.StartKalenderjahr = AALGlobal.GLLOKalenderJahr;

                // Blocks here until the user closes the dialog. The cleanup on the following line
                // runs only afterwards, and only if nothing threw before it.
                _WIAuswLohnkonto.ShowDialog();

                ((IAOCleanup)_WIAuswLohnkonto)?.AOCleanup();_WIAuswLohnkonto = null;
                // Clearing the locals after cleanup means this method no longer references the
                // closed view or its view model.
                _WIAuswLohnkontoViewModel = null;
            }
            catch (Exception ex)
            {
                // GetBaseException yields the innermost exception, and ToString includes its stack
                // trace. The exception is not rethrown, so the caller continues normally.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                // The value 100 is sent unconditionally rather than the earlier value, so the main
                // module always returns to full opacity.
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        /// <summary>
        /// Uses the same sequence as AuswertungLohnkonten, with the wage-type recap view and view
        /// model. Only the calendar year is passed as a start value.
        /// </summary>
        public static void AuswertungMonatlicheLohnartenRekap()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                var _WIAuswLohnartenRekap = new WIAuswLohnartenRekapView();

                WIAuswLohnartenRekapViewModel _WIAuswLohnartenRekapViewModel = null;
                if (_WIAuswLohnartenRekap.DataContext != null && _WIAuswLohnartenRekap.DataContext.GetType() == (typeof(WIAuswLohnartenRekapViewModel)))
                {
                    _WIAuswLohnartenRekapViewModel = (WIAuswLohnartenRekapViewModel)_WIAuswLohnartenRekap.DataContext!;
                }
                else
                {
                    _WIAuswLohnartenRekapViewModel = new WIAuswLohnartenRekapViewModel();
                    _WIAuswLohnartenRekap.DataContext = _WIAuswLohnartenRekapViewModel;
                }

                _WIAuswLohnartenRekap.Owner = Application.Current.MainWindow;
                _WIAuswLohnartenRekap.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                _WIAuswLohnartenRekapViewModel.StartOwnerWindow = _WIAuswLohnartenRekap;
                _WIAuswLohnartenRekapViewModel.StartKalenderjahr = AALGlobal.GLLOKalenderJahr;

                // While this call blocks, the main module stays dimmed.
                _WIAuswLohnartenRekap.ShowDialog();

                ((IAOCleanup)_WIAuswLohnartenRekap)?.AOCleanup(); _WIAuswLohnartenRekap = null;
                _WIAuswLohnartenRekapViewModel = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        /// <summary>
        /// Shows the wage statement dialog after checking the database for payroll data in the
        /// current year. The check covers all employees for LohnausweisAllgemein, or one employee
        /// for LohnausweisWIMitarbeiter, which needs Mitarbeiter to be set. A null argument does
        /// nothing, and any other call type finds a count of 0 and ends in the no-data message.
        /// </summary>
        public static void AuswLohnausweis(AALStrukAuswAufrufLohnausweis pStrukAuswAufrufLohnausweis)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // With a null argument the try body is skipped. The finally block then sends no
                // opacity message, because the null-conditional comparison matches neither call
                // type.
                if (pStrukAuswAufrufLohnausweis != null)
                {
                    AALGlobal.SetMouseCursorToWait();
                    // prüfen ob noch nicht kontrollierte Lohnabrechuungen vorhanden sind
                    using (AOMandantLohnContextCore _AOMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // The context stays open for the counting queries below. Because the
                        // dialog is shown inside this using block, the context also stays open
                        // until the dialog has closed.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(_AOMandantLohnContextCore);

                        // Stays 0 for any call type other than the two handled here, which leads
                        // to the no-data message further down.
                        int _CountMitarbeiter = 0;
                        if (pStrukAuswAufrufLohnausweis.AufrufArt == AALEnumLohnausweisAufrufart.LohnausweisAllgemein)
                        {
                            _CountMitarbeiter = AMADBLOLohndatenMitarbeiter.CheckExistLohndaten(_AOMandantLohnContextCore, AALGlobal.GLLOKalenderJahr);
                        }
                        else if (pStrukAuswAufrufLohnausweis.AufrufArt == AALEnumLohnausweisAufrufart.LohnausweisWIMitarbeiter)
                        {
                            _CountMitarbeiter = AMADBLOLohndatenMitarbeiter.CheckExistLohndaten(_AOMandantLohnContextCore, AALGlobal.GLLOKalenderJahr, pStrukAuswAufrufLohnausweis.Mitarbeiter.AMAMIMitarbeiterID);
                        }

                        // Example: if 3 employees have payroll data in the year, the count is 3
                        // and the check for unchecked payrolls follows. With 0, the information
                        // box is shown instead.
                        if (_CountMitarbeiter > 0)
                        {
                            // Defaults to Yes, so when no unchecked payrolls are found, the dialog
                            // opens without asking.
                            MessageBoxResult _ResultFrageWeiterfahren = MessageBoxResult.Yes;
                            // Prüfung nochmals auf Alllohndaten/mitarbeiter die noch nicht kontrolliert wurden
                            if (pStrukAuswAufrufLohnausweis.AufrufArt == AALEnumLohnausweisAufrufart.LohnausweisAllgemein)
                            {
                                // In the general case the check comes from AOLOTools. It returns
                                // an error struct, and its Message is shown as the warning text.
                                AALStrukError _TestNochNichtKontrollierteLohnabrechungenVorhanden = AOLOTools.TestNochNichtKontrollierteLohnabrechungenVorhanden();
                                if (_TestNochNichtKontrollierteLohnabrechungenVorhanden.Error == true)
                                {
                                    // The wait cursor is cleared before the question so the user
                                    // sees a normal pointer while deciding.
                                    AALGlobal.SetMouseCursorToNull();
                                    //WinUIMessageBox: https://docs.devexpress.com/WPF/401259/desktop-ui-for-wpf-windows-ui/winuimessagebox
                                    _ResultFrageWeiterfahren = WinUIMessageBox.Show(Application.Current.MainWindow, _TestNochNichtKontrollierteLohnabrechungenVorhanden.Message, Resources.Resources.AOResource.TXT_Warnung
                                                                          , MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                                }
                            }
                            else if (pStrukAuswAufrufLohnausweis.AufrufArt == AALEnumLohnausweisAufrufart.LohnausweisWIMitarbeiter)
                            {
                                // For a single employee, the unchecked payrolls are counted
                                // through the open context, with null for the argument between
                                // year and employee ID. Any count above zero triggers the
                                // question.
                                if (AMADBLOLohndatenMitarbeiter.CountNochNichtKontrollierteLohnabrechnungen(_AOMandantLohnContextCore, AALGlobal.GLLOKalenderJahr, null, pStrukAuswAufrufLohnausweis.Mitarbeiter.AMAMIMitarbeiterID) > 0)
                                {
                                    AALGlobal.SetMouseCursorToNull();
                                    //WinUIMessageBox: https://docs.devexpress.com/WPF/401259/desktop-ui-for-wpf-windows-ui/winuimessagebox
                                    _ResultFrageWeiterfahren = WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Mitarbeiter_Auswertung, Resources.Resources.AOResource.TXT_Warnung
                                                                          , MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                                }
                            }

                            // Answering No, which is also the box's default button, ends the
                            // method without opening the dialog.
                            if (_ResultFrageWeiterfahren == MessageBoxResult.Yes)
                            {
                                // If a question was shown, the cursor was cleared. The wait cursor
                                // is set again only when no override cursor is active.
                                if (Mouse.OverrideCursor == null)
                                {
                                    AALGlobal.SetMouseCursorToWait();
                                }

                                // The call type picks the screen to dim: the main module for the
                                // general statement, or the employee detail window for a single
                                // employee. The finally block restores the same screen.
                                if (pStrukAuswAufrufLohnausweis.AufrufArt == AALEnumLohnausweisAufrufart.LohnausweisAllgemein)
                                {
                                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                                }
                                else if (pStrukAuswAufrufLohnausweis.AufrufArt == AALEnumLohnausweisAufrufart.LohnausweisWIMitarbeiter)
                                {
                                    WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                                }

                                var _WIAuswLohnausweis = new WIAuswLohnausweisView();

                                // The same reuse-or-create rule applies as elsewhere: the view
                                // model is taken from the view only on an exact type match.
                                WIAuswLohnausweisViewModel _WIAuswLohnausweisViewModel = null;
                                if (_WIAuswLohnausweis.DataContext != null && _WIAuswLohnausweis.DataContext.GetType() == (typeof(WIAuswLohnausweisViewModel)))
                                {
                                    _WIAuswLohnausweisViewModel = (WIAuswLohnausweisViewModel)_WIAuswLohnausweis.DataContext!;
                                }
                                else
                                {
                                    _WIAuswLohnausweisViewModel = new WIAuswLohnausweisViewModel();
                                    _WIAuswLohnausweis.DataContext = _WIAuswLohnausweisViewModel;
                                }

                                // Unlike the other dialogs, the owner comes from the caller's
                                // struct, so the dialog centres over whichever window started it.
                                _WIAuswLohnausweis.Owner = pStrukAuswAufrufLohnausweis.OwnerWindow;
                                _WIAuswLohnausweis.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                _WIAuswLohnausweisViewModel.StartOwnerWindow = _WIAuswLohnausweis;
                                // Call type, year and employee are handed over so the view model
                                // knows whether to cover all employees or one. Mitarbeiter is
                                // passed on unchanged.
                                _WIAuswLohnausweisViewModel.StartAufrufart = pStrukAuswAufrufLohnausweis.AufrufArt;
                                _WIAuswLohnausweisViewModel.StartKalenderjahr = AALGlobal.GLLOKalenderJahr;
                                _WIAuswLohnausweisViewModel.StartMitarbeiter = pStrukAuswAufrufLohnausweis.Mitarbeiter;

                                _WIAuswLohnausweis.ShowDialog();

                                ((IAOCleanup)_WIAuswLohnausweis)?.AOCleanup(); _WIAuswLohnausweis = null;
                                _WIAuswLohnausweisViewModel = null;
                            }
                        }
                        else
                        {
                            // When there is no payroll data, only an information box is shown and
                            // no dialog is created. The finally block still sends opacity 100,
                            // although nothing was dimmed on this path.
                            AALGlobal.SetMouseCursorToNull();
                            //WinUIMessageBox: https://docs.devexpress.com/WPF/401259/desktop-ui-for-wpf-windows-ui/winuimessagebox
                            WinUIMessageBox.Show(Application.Current.MainWindow, Resources.Resources.AOResource.MSG_Box_Keine_Daten_gefunden
                                                , Resources.Resources.AOResource.MSG_Box_Titel_Information, MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();

                if (pStrukAuswAufrufLohnausweis?.AufrufArt == AALEnumLohnausweisAufrufart.LohnausweisAllgemein)
                {
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
                }
                else if (pStrukAuswAufrufLohnausweis?.AufrufArt == AALEnumLohnausweisAufrufart.LohnausweisWIMitarbeiter)
                {
                    WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(100));
                }
            }
        }

        /// <summary>
        /// Shows the payslip dialog for the payroll header passed in. The call type decides which
        /// window is dimmed: Erstellung or Verarbeitung dim the payroll processing window, and any
        /// other value dims the payroll data window.
        /// </summary>
        public static void AuswLohnabrechnung(AALStrukAuswAufrufLohnabrechnung pStrukAuswAufrufLohnabrechnung)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                // A null argument skips the dialog. The finally block still sends opacity 100 to
                // the payroll data window, because both null-conditional comparisons are false and
                // the else branch runs.
                if (pStrukAuswAufrufLohnabrechnung != null)
                {
                    // nur vvm auf wi Lohnverarbeiten/-erstellung senden.
                    if (pStrukAuswAufrufLohnabrechnung.AufrufArt == AMAMOEnumAufrufLohndatenMitarbeiterDetail.Erstellung
                        || pStrukAuswAufrufLohnabrechnung.AufrufArt == AMAMOEnumAufrufLohndatenMitarbeiterDetail.Verarbeitung
                       )
                    {
                        WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                    }
                    else
                    {
                        WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohndatenViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                    }

                    var _WIAuswLohnabrechnung = new WIAuswLohnabrechnungView();

                    WIAuswLohnabrechnungViewModel _WIAuswLohnabrechnungViewModel = null;
                    if (_WIAuswLohnabrechnung.DataContext != null && _WIAuswLohnabrechnung.DataContext.GetType() == (typeof(WIAuswLohnabrechnungViewModel)))
                    {
                        _WIAuswLohnabrechnungViewModel = (WIAuswLohnabrechnungViewModel)_WIAuswLohnabrechnung.DataContext!;
                    }
                    else
                    {
                        _WIAuswLohnabrechnungViewModel = new WIAuswLohnabrechnungViewModel();
                        _WIAuswLohnabrechnung.DataContext = _WIAuswLohnabrechnungViewModel;
                    }

                    _WIAuswLohnabrechnung.Owner = Application.Current.MainWindow;
                    _WIAuswLohnabrechnung.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // No calendar year is passed here; the view model gets the call type and the
                    // payroll header instead.
                    _WIAuswLohnabrechnungViewModel.StartAufrufAus = pStrukAuswAufrufLohnabrechnung.AufrufArt;
                    _WIAuswLohnabrechnungViewModel.StartLohndatenKopf = pStrukAuswAufrufLohnabrechnung.LohndatenKopf;
                    _WIAuswLohnabrechnungViewModel.StartOwnerWindow = _WIAuswLohnabrechnung;

                    _WIAuswLohnabrechnung.ShowDialog();

                    ((IAOCleanup)_WIAuswLohnabrechnung)?.AOCleanup(); _WIAuswLohnabrechnung = null;
                    _WIAuswLohnabrechnungViewModel = null;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();

                // This condition must match the one before the dialog so that the window that was
                // dimmed is the one restored.
                if (pStrukAuswAufrufLohnabrechnung?.AufrufArt == AMAMOEnumAufrufLohndatenMitarbeiterDetail.Erstellung
                    || pStrukAuswAufrufLohnabrechnung?.AufrufArt == AMAMOEnumAufrufLohndatenMitarbeiterDetail.Verarbeitung
                   )
                {
                    WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(100));
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new OnSetOpacityWILohndatenViewModelMessage(100));
                }
            }
        }


        #region cmd bearbeiten Mitarbeiterstammblatt

        /// <summary>
        /// Shows the employee master sheet dialog owned by pOwnerWindow. For
        /// MitarbeiterDetailSingle, the dimmed screen depends on the owner: the main module if the
        /// owner is the application's main window, otherwise the employee detail window. Every
        /// other call type dims the main module. For MitarbeiterDetailSingle, pOwnerWindow must not
        /// be null, because Equals is called on it here and again in finally.
        /// </summary>
        public static void Mitarbeiterstammblatt(AALEnumMitarbeiterstammblattAufrufart pAufrufart, Window pOwnerWindow, AMAMOLOMitarbeiter? pMitarbeiter = null)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                if (pAufrufart == AALEnumMitarbeiterstammblattAufrufart.MitarbeiterDetailSingle)
                {
                    if (pOwnerWindow.Equals(Application.Current.MainWindow))
                    {
                        WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                    }
                    else
                    {
                        WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                    }
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                }

                var _WIAuswMitarbeiterstammblatt = new WIAuswMitarbeiterstammblattView();

                WIAuswMitarbeiterstammblattViewModel _WIAuswMitarbeiterstammblattViewModel = null;
                if (_WIAuswMitarbeiterstammblatt.DataContext != null && _WIAuswMitarbeiterstammblatt.DataContext.GetType() == (typeof(WIAuswMitarbeiterstammblattViewModel)))
                {
                    _WIAuswMitarbeiterstammblattViewModel = (WIAuswMitarbeiterstammblattViewModel)_WIAuswMitarbeiterstammblatt.DataContext!;
                }
                else
                {
                    _WIAuswMitarbeiterstammblattViewModel = new WIAuswMitarbeiterstammblattViewModel();
                    _WIAuswMitarbeiterstammblatt.DataContext = _WIAuswMitarbeiterstammblattViewModel;
                }

                // The owner is the caller's window, matching the choice of dimmed screen above.
                _WIAuswMitarbeiterstammblatt.Owner = pOwnerWindow;
                _WIAuswMitarbeiterstammblatt.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                _WIAuswMitarbeiterstammblattViewModel.StartOwnerWindow = _WIAuswMitarbeiterstammblatt;
                _WIAuswMitarbeiterstammblattViewModel.StartKalenderjahr = AALGlobal.GLLOKalenderJahr;
                _WIAuswMitarbeiterstammblattViewModel.StartAufrufart = pAufrufart;
                // pMitarbeiter is optional and passed on as given, so it is null when the caller
                // omits it.
                _WIAuswMitarbeiterstammblattViewModel.StartMitarbeiter = pMitarbeiter;

                _WIAuswMitarbeiterstammblatt.ShowDialog();

                ((IAOCleanup)_WIAuswMitarbeiterstammblatt)?.AOCleanup(); _WIAuswMitarbeiterstammblatt = null;
                _WIAuswMitarbeiterstammblattViewModel = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();

                // Repeats the decision from the start so the same window gets opacity 100 back.
                if (pAufrufart == AALEnumMitarbeiterstammblattAufrufart.MitarbeiterDetailSingle)
                {
                    if (pOwnerWindow.Equals(Application.Current.MainWindow))
                    {
                        WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
                    }
                    else
                    {
                        WeakReferenceMessenger.Default.Send(new OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage(100));
                    }
                }
                else
                {
                    WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
                }
            }
        }



        /// <summary>
        /// Shows the blank master sheet dialog over the main window. Its view model receives only
        /// its own window, with no year and no employee.
        /// </summary>
        public static void MitarbeiterstammblattLeer()
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                var _WIAuswMitarbeiterstammblattLeer = new WIAuswMitarbeiterstammblattLeerView();

                WIAuswMitarbeiterstammblattLeerViewModel _WIAuswMitarbeiterstammblattLeerViewModel = null;
                if (_WIAuswMitarbeiterstammblattLeer.DataContext != null && _WIAuswMitarbeiterstammblattLeer.DataContext.GetType() == (typeof(WIAuswMitarbeiterstammblattLeerViewModel)))
                {
                    _WIAuswMitarbeiterstammblattLeerViewModel = (WIAuswMitarbeiterstammblattLeerViewModel)_WIAuswMitarbeiterstammblattLeer.DataContext!;
                }
                else
                {
                    _WIAuswMitarbeiterstammblattLeerViewModel = new WIAuswMitarbeiterstammblattLeerViewModel();
                    _WIAuswMitarbeiterstammblattLeer.DataContext = _WIAuswMitarbeiterstammblattLeerViewModel;
                }

                _WIAuswMitarbeiterstammblattLeer.Owner = Application.Current.MainWindow;
                _WIAuswMitarbeiterstammblattLeer.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                _WIAuswMitarbeiterstammblattLeerViewModel.StartOwnerWindow = _WIAuswMitarbeiterstammblattLeer;

                _WIAuswMitarbeiterstammblattLeer.ShowDialog();

                ((IAOCleanup)_WIAuswMitarbeiterstammblattLeer)?.AOCleanup(); _WIAuswMitarbeiterstammblattLeer = null;
                _WIAuswMitarbeiterstammblattLeerViewModel = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        #endregion



        #region cmd Buchungsbeleg

        /// <summary>
        /// Shows the booking voucher dialog over the main window for the voucher passed in. The
        /// voucher is handed to the view model unchanged and is not checked for null here.
        /// </summary>
        public static void Buchungsbeleg(AMAMOLOBuchungsbeleg pBuchungsbeleg)
        {
            AALGlobal.SetMouseCursorToWait();

            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

                var _WIAuswBuchungsbeleg = new WIAuswBuchungsbelegView();

                WIAuswBuchungsbelegViewModel _WIAuswBuchungsbelegViewModel = null;
                if (_WIAuswBuchungsbeleg.DataContext != null && _WIAuswBuchungsbeleg.DataContext.GetType() == (typeof(WIAuswBuchungsbelegViewModel)))
                {
                    _WIAuswBuchungsbelegViewModel = (WIAuswBuchungsbelegViewModel)_WIAuswBuchungsbeleg.DataContext!;
                }
                else
                {
                    _WIAuswBuchungsbelegViewModel = new WIAuswBuchungsbelegViewModel();
                    _WIAuswBuchungsbeleg.DataContext = _WIAuswBuchungsbelegViewModel;
                }

                _WIAuswBuchungsbeleg.Owner = Application.Current.MainWindow;
                _WIAuswBuchungsbeleg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                _WIAuswBuchungsbelegViewModel.StartOwnerWindow = _WIAuswBuchungsbeleg;
                _WIAuswBuchungsbelegViewModel.StartBuchungsbeleg = pBuchungsbeleg;

                // The main module stays dimmed until this modal dialog is closed, and the finally
                // block then restores it to 100.
                _WIAuswBuchungsbeleg.ShowDialog();

                ((IAOCleanup)_WIAuswBuchungsbeleg)?.AOCleanup(); _WIAuswBuchungsbeleg = null;
                _WIAuswBuchungsbelegViewModel = null;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        #endregion

    }
}
