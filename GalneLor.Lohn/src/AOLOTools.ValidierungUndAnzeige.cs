/*
 * Static helpers for the payroll module. They look up validation messages and cancel entries,
 * write an employee's latest exit date, open the employee, task and third-party chart-of-accounts
 * dialogs, build display text for addresses and payroll status, read bank logos and URLs, and
 * compute a pension start date. Methods that touch the database either use a context the caller
 * passes in, or open their own short-lived context from the global connection string and dispose
 * it before returning. Most methods catch and log errors and then return a default value. The
 * dialog openers follow one fixed sequence: wait cursor, existence check, view model setup, modal
 * ShowDialog, cleanup, and cursor reset.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GalneLor.Lohn;

public static partial class AOLOTools
{
    /// <summary>
    /// Finds the validation message whose MeldungsNr equals pMeldungsNr in the list built from
    /// pParameter. It returns null when the number is zero or negative, when the list is null or
    /// empty, or when nothing matches. The list is fetched before the try block, so an exception
    /// thrown while building it reaches the caller instead of ending in a null result.
    /// </summary>
    public static AALValidierungsMeldung GetLohnlaufValidierungsMeldungen(AALValidierungsMeldungParameter pParameter, int pMeldungsNr)
    {
        List<AALValidierungsMeldung> izListValidierungsMeldungen = GetListValidierungsMeldungen(pParameter);
        AALValidierungsMeldung izValidierungsMeldung = null;

        try
        {
            if (pMeldungsNr > 0)
            {
                if (izListValidierungsMeldungen != null && izListValidierungsMeldungen.Count > 0)
                {
                    // List.Find returns the first match, so if two messages share a number only
                    // the earlier one in the list is returned.
                    izValidierungsMeldung = izListValidierungsMeldungen.Find(f => f.MeldungsNr == pMeldungsNr); //< Vergleichen
                }
            }
        }
        catch
        {
            // The catch returns whatever has been assigned so far, which at this point is still
            // null.
            return izValidierungsMeldung;
        }

        return izValidierungsMeldung;
    }

    /// <summary>
    /// Loads every validation-cancel row. It uses the caller's context when one is given; otherwise
    /// it opens its own context for the call and disposes it on return. Unlike most helpers here,
    /// it logs the error and then throws it again, so callers must handle database failures
    /// themselves.
    /// </summary>
    public static List<AMAMOLOValidierungCancel> GetListValidierungCancel(AOMandantLohnContextCore pContextMandantLohn)
    {
        // Starts as an empty list, so a null is never returned on the success path.
        List<AMAMOLOValidierungCancel> izListValidierungCancel = [];

        try
        {
            if (pContextMandantLohn != null)
            {
                izListValidierungCancel = AMADBLOValidierungCancel.SelectAll(pContextMandantLohn);
            }
            else
            {
                using AOMandantLohnContextCore izContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString);
                // The self-opened context must have an open connection before SelectAll runs
                // against it.
                AOMandantLohnContextCore.CheckDbConnectionOpen(izContextMandantLohn);
                izListValidierungCancel = AMADBLOValidierungCancel.SelectAll(izContextMandantLohn);
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString(), false);
            throw Ex;
        }

        return izListValidierungCancel;
    }

    /// <summary>
    /// Returns true only when pListValidierungCancel contains at least one entry whose
    /// AMAVCMeldungsNr equals pMeldungsNr. A null or empty list, or a number of zero or below,
    /// gives false. It pairs with GetListValidierungCancel: load the list once, then call this for
    /// each message number.
    /// </summary>
    public static bool CheckValidierungCancel(List<AMAMOLOValidierungCancel> pListValidierungCancel, int pMeldungsNr)
    {
        bool izValidierungCancel = false;

        try
        {
            if (pListValidierungCancel != null)
            {
                if (pMeldungsNr > 0)
                {
                    if (pListValidierungCancel != null && pListValidierungCancel.Count > 0)
                    {
                        // Only the existence of a match matters. Any number of duplicates with the
                        // same number still gives true.
                        if (pListValidierungCancel.Where(w => w.AMAVCMeldungsNr == pMeldungsNr).FirstOrDefault() != null)
                        {
                            izValidierungCancel = true;
                        }
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
            throw Ex;
        }

        return izValidierungCancel;
    }

    /// <summary>
    /// Takes the employee's exit date from the entry/exit record with the latest entry date,
    /// broadcasts it, and then stores it on the employee row. Errors are logged but not rethrown,
    /// so a failed update is invisible to the caller.
    /// </summary>
    public static void SetMitarbeiterLetzterAustritt(AOMandantLohnContextCore pContextMandantLohn, int pMitarbeiterID, List<AMAMOLOMitarbeiterEinAustritt> pListEinAustritt)
    {
        DateTime? izLetzterAustritt = null;

        try
        {
            if (pListEinAustritt != null && pListEinAustritt.Count > 0)
            {
                // Sorts by AMAAEDatumEintritt descending and takes element 0. For entries from
                // 2015 and 2020, the 2020 record's AMAAEDatumAustritt is used, even when that
                // value is null.
                izLetzterAustritt = pListEinAustritt.OrderByDescending(_item => _item.AMAAEDatumEintritt).ElementAt(0).AMAAEDatumAustritt;
            }

            // The message is sent before any database work and even when the list is empty. In
            // that case listeners receive null.
            WeakReferenceMessenger.Default.Send(new OnChangedLOMitarbeiterLetzterAustrittToolsMessage(izLetzterAustritt));

            // A non-positive ID skips the database step, but the broadcast above has already
            // happened.
            if (pMitarbeiterID > 0)
            {
                if (pContextMandantLohn != null)
                {
                    // Loads the row by ID first, so only AMAMILetzterAustritt changes on the
                    // stored employee and the other columns keep their database values.
                    AMAMOLOMitarbeiter izMitarbeiter = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID });

                    if (izMitarbeiter != null)
                    {
                        izMitarbeiter.AMAMILetzterAustritt = izLetzterAustritt;
                        AMADBLOMitarbeiter.Update(pContextMandantLohn, izMitarbeiter, false);
                    }
                }
                else
                {
                    using AOMandantLohnContextCore izContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString);
                    AOMandantLohnContextCore.CheckDbConnectionOpen(izContextMandantLohn);

                    AMAMOLOMitarbeiter izMitarbeiter = AMADBLOMitarbeiter.SelectOne(izContextMandantLohn, new AMAMOLOMitarbeiter { AMAMIMitarbeiterID = pMitarbeiterID });

                    if (izMitarbeiter != null)
                    {
                        izMitarbeiter.AMAMILetzterAustritt = izLetzterAustritt;
                        AMADBLOMitarbeiter.Update(izContextMandantLohn, izMitarbeiter, false);
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Opens the new-employee detail dialog modally for pMitarbeiter, but only if CheckExist finds
    /// the record in the database. Otherwise it shows the "record not found" message box. A null
    /// employee does nothing. The wait cursor is set before the try block and always cleared in
    /// finally.
    /// </summary>
    public static void MitarbeiterDetailNeu(AMAMOLOMitarbeiter pMitarbeiter, AMAMOEnumAufrufMitarbeiterDetail pAufrufAus)
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            if (pMitarbeiter != null)
            {
                int izTmpMitarbeiterID = 0;

                // The context is disposed before the dialog opens, so no database connection stays
                // held while the modal window is shown.
                using (AOMandantLohnContextCore izContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(izContextMandantLohn);
                    izTmpMitarbeiterID = AMADBLOMitarbeiter.CheckExist(izContextMandantLohn, pMitarbeiter);
                }

                // CheckExist returns an ID, and a value of 0 or less is treated as "not found".
                if (izTmpMitarbeiterID > 0)
                {
                    WIMitarbeiterDetailNeuView izView = new();

                    WIMitarbeiterDetailNeuViewModel izViewModel;
                    // The view may already create its own view model. It is reused only when its
                    // exact type matches; otherwise a fresh one is attached.
                    if (izView.DataContext != null && izView.DataContext.GetType() == typeof(WIMitarbeiterDetailNeuViewModel))
                    {
                        izViewModel = (WIMitarbeiterDetailNeuViewModel)izView.DataContext;
                    }
                    else
                    {
                        izViewModel = new(); //< ViewModel für den View wird im Kontruktor instanziert  
                        izView.DataContext = izViewModel;
                    }

                    //< Startwerte setzen
                    izViewModel.StartKopierModus = false;
                    // The view model gets a Clone result rather than pMitarbeiter itself. Start
                    // values must be set before ShowDialog, which blocks until the window closes.
                    izViewModel.StartMitarbeiter = pMitarbeiter.Clone<AMAMOLOMitarbeiter>();
                    izViewModel.StartAufrufAus = pAufrufAus;

                    izView.Owner = Application.Current.MainWindow;
                    izView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // Gives the view model a reference to its own window.
                    izViewModel.StartOwnerWindow = izView;

                    // Returns only after the dialog closes. Cleanup below runs afterwards.
                    izView.ShowDialog();

                    // Cleanup runs only for views that implement IAOCleanup.
                    IAOCleanup izCleanUp = izView as IAOCleanup;

                    if (izCleanUp != null)
                    {
                        izCleanUp.AOCleanup();
                    }

                    izViewModel = null;
                    izView = null;
                }
                else
                {
                    AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// Opens the employee task detail dialog for an existing task. It follows the same check,
    /// setup, ShowDialog and cleanup steps as MitarbeiterDetailNeu. A task that CheckExist does not
    /// find leads to the "record not found" message box.
    /// </summary>
    public static void AufgabeDetail(AMAMOLOAufgabe pAufgabe, AMAMOEnumAufrufAufgabeDetail pAufrufAus)
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            if (pAufgabe != null)
            {
                int izTmpAufgabeID = 0;

                using (AOMandantLohnContextCore izContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(izContextMandantLohn);
                    izTmpAufgabeID = AMADBLOAufgabe.CheckExist(izContextMandantLohn, pAufgabe);
                }

                if (izTmpAufgabeID > 0)
                {
                    WIMitarbeiterAufgabeDetailView izView = new();

                    WIMitarbeiterAufgabeDetailViewModel izViewModel;
                    if (izView.DataContext != null && izView.DataContext.GetType() == typeof(WIMitarbeiterAufgabeDetailViewModel))
                    {
                        izViewModel = (WIMitarbeiterAufgabeDetailViewModel)izView.DataContext;
                    }
                    else
                    {
                        izViewModel = new(); //< ViewModel für den View wird im Kontruktor instanziert  
                        izView.DataContext = izViewModel;
                    }

                    //< Startwerte setzen
                    izViewModel.StartKopierModus = false;
                    // All three mode flags are false, so the dialog starts on an existing employee
                    // and task, not in new or copy mode.
                    izViewModel.StartMitarbeiterNeuModus = false;
                    izViewModel.StartMitarbeiterAufgabeNeuModus = false;
                    // A task without a linked employee passes null as StartMitarbeiter instead of
                    // failing on Clone.
                    izViewModel.StartMitarbeiter = pAufgabe.Mitarbeiter != null ? pAufgabe.Mitarbeiter.Clone<AMAMOLOMitarbeiter>() : null;
                    // The task is passed through DeepClone, while the employee above uses Clone.
                    izViewModel.StartMitarbeiterAufgabe = pAufgabe.DeepClone<AMAMOLOAufgabe>();
                    izViewModel.StartAufrufAus = pAufrufAus;

                    izView.Owner = Application.Current.MainWindow;
                    izView.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    izView.ShowDialog();

                    IAOCleanup izCleanUp = izView as IAOCleanup;

                    if (izCleanUp != null)
                    {
                        izCleanUp.AOCleanup();
                    }

                    izViewModel = null;
                    izView = null;
                }
                else
                {
                    AALGlobal.MsgBoxDatensatzAufDBNichtGefunden();
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// Vollständige Adresse Vor- und Nachname werden verbunden.
    /// </summary>
    /// <param name="pMitarbeiter"></param>
    /// <returns></returns>
    public static string GetKompletteAdresseMitarbeiter(AMAMOLOMitarbeiter pMitarbeiter)
    {
        // izAdresse stays empty unless the whole build succeeds, so a null employee or an
        // exception yields an empty string.
        string izAdresse = string.Empty;
        string izAdresseKomplett = string.Empty;
        string izName = string.Empty;
        string izOrt = string.Empty;

        try
        {
            if (pMitarbeiter != null)
            {
                // The surname comes first and the first name is appended after a space, e.g. name
                // "N" and first name "V" give "N V". Each part is added only if it is non-empty.
                if (!string.IsNullOrEmpty(pMitarbeiter.AMAMIName))
                {
                    izName = pMitarbeiter.AMAMIName;
                }
                if (!string.IsNullOrEmpty(pMitarbeiter.AMAMIVorname))
                {
                    if (!string.IsNullOrEmpty(izName))
                    {
                        izName = izName + " " + pMitarbeiter.AMAMIVorname;
                    }
                    else
                    {
                        izName = pMitarbeiter.AMAMIVorname;
                    }
                }
                if (!string.IsNullOrEmpty(izName))
                {
                    if (!string.IsNullOrEmpty(izAdresseKomplett))
                    {
                        izAdresseKomplett = izAdresseKomplett + Environment.NewLine + izName;
                    }
                    else
                    {
                        izAdresseKomplett = izName;
                    }
                }
                // Each following part (addition, street, PO box) goes on its own line and is
                // skipped when empty, so the result never contains blank lines.
                if (!string.IsNullOrEmpty(pMitarbeiter.AMAMIZusatz))
                {
                    if (!string.IsNullOrEmpty(izAdresseKomplett))
                    {
                        izAdresseKomplett = izAdresseKomplett + Environment.NewLine + pMitarbeiter.AMAMIZusatz;
                    }
                    else
                    {
                        izAdresseKomplett = pMitarbeiter.AMAMIZusatz;
                    }
                }
                if (!string.IsNullOrEmpty(pMitarbeiter.AMAMIStrasse))
                {
                    if (!string.IsNullOrEmpty(izAdresseKomplett))
                    {
                        izAdresseKomplett = izAdresseKomplett + Environment.NewLine + pMitarbeiter.AMAMIStrasse;
                    }
                    else
                    {
                        izAdresseKomplett = pMitarbeiter.AMAMIStrasse;
                    }
                }
                if (!string.IsNullOrEmpty(pMitarbeiter.AMAMIPostfach))
                {
                    if (!string.IsNullOrEmpty(izAdresseKomplett))
                    {
                        // The PO box value is formatted by AOUTools.ConcatPostfach before it is
                        // added.
                        izAdresseKomplett = izAdresseKomplett + Environment.NewLine + AOUTools.ConcatPostfach(pMitarbeiter.AMAMIPostfach);
                    }
                    else
                    {
                        izAdresseKomplett = AOUTools.ConcatPostfach(pMitarbeiter.AMAMIPostfach);
                    }
                }
                // Postal code and town are combined on one last line separated by a space, e.g.
                // "8000" and "Town" give "8000 Town". If only one of them is set, the line holds
                // that one alone.
                if (!string.IsNullOrEmpty(pMitarbeiter.AMAMIPlz))
                {
                    if (!string.IsNullOrEmpty(izOrt))
                    {
                        izOrt = izOrt + "-" + pMitarbeiter.AMAMIPlz;
                    }
                    else
                    {
                        izOrt = pMitarbeiter.AMAMIPlz;
                    }
                }
                if (!string.IsNullOrEmpty(pMitarbeiter.AMAMIOrt))
                {
                    if (!string.IsNullOrEmpty(izOrt))
                    {
                        izOrt = izOrt + " " + pMitarbeiter.AMAMIOrt;
                    }
                    else
                    {
                        izOrt = pMitarbeiter.AMAMIOrt;
                    }
                }
                if (!string.IsNullOrEmpty(izOrt))
                {
                    if (!string.IsNullOrEmpty(izAdresseKomplett))
                    {
                        izAdresseKomplett = izAdresseKomplett + Environment.NewLine + izOrt; ;
                    }
                    else
                    {
                        izAdresseKomplett = izOrt;
                    }
                }

                izAdresse = izAdresseKomplett;
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
        }

        return izAdresse;
    }

    /// <summary>
    /// Gibt das Logo des Finanz-Institutes vom Mitarbeiter als Image für die Anzeige auf der UI zurück.
    /// </summary>
    /// <param name="pHauptsitz"></param>
    /// <returns>ImageSource</returns>
    public static System.Windows.Media.Imaging.BitmapImage GetFinanzInstitutLogo(int pHauptsitz)
    {
        // The default financial-institution image is the fallback. It is returned when the
        // head-office number is 0 or below, when no extra bank info exists, when the logo number
        // is not positive, or when an error occurs.
        System.Windows.Media.Imaging.BitmapImage izResult = AOUImgResources.ImgFinanzInstitut as System.Windows.Media.Imaging.BitmapImage;

        try
        {
            if (pHauptsitz > 0)
            {
                using AOSystemContextCore izContextSystem = new(AALGlobal.GLDatenbankSystemConnectionString);
                AOSystemContextCore.CheckDbConnectionOpen(izContextSystem);

                ASYMOBankenZusatzInfo izBankenZusatzinfo = ASYDBBankenZusatzInfo.SelectOne(izContextSystem, pHauptsitz);

                // The null-conditional makes a missing info record compare as null > 0, which is
                // false, so the default image is kept.
                if (izBankenZusatzinfo?.ASYBZLogoNr > 0)
                {
                    Int32 izLogoID = izBankenZusatzinfo.ASYBZLogoNr;
                    // The logo is read with the same system context, before that context is
                    // disposed at the end of the if block.
                    izResult = AOUTools.GetLogo(izContextSystem, izLogoID, 0);
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
        }

        return izResult;
    }

    /// <summary>
    /// Gibt die URL des Finanzinstitutes für den Systembrowser zurück
    /// </summary>
    public static string GetFinanzInstitutUrlBrowser(int pHauptsitz)
    {
        // Starts as an empty string. A head office of 0 or below, a missing info row, or an error
        // returns it unchanged.
        string izWebUrl = string.Empty;

        try
        {
            if (pHauptsitz > 0)
            {
                using AOSystemContextCore izContextSystem = new(AALGlobal.GLDatenbankSystemConnectionString);
                AOSystemContextCore.CheckDbConnectionOpen(izContextSystem);

                ASYMOBankenZusatzInfo izBankenZusatzinfo = ASYDBBankenZusatzInfo.SelectOne(izContextSystem, pHauptsitz);

                if (izBankenZusatzinfo != null)
                {
                    izWebUrl = izBankenZusatzinfo.ASYBUrlBrowser;
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
        }

        return izWebUrl;
    }

    /// <summary>
    /// Passes the account through only when the client's FibuVerknuepfung setting is 1 or 3. Any
    /// other value, or no loaded client, returns null.
    /// </summary>
    public static string SetFibuKonto(string? pFibuKonto)
    {
        string izResult = null;

        if (AALGlobal.GLMandantLohn != null)
        {
            if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == 1)
            {
                izResult = pFibuKonto;
            }
            else if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == 3)
            {
                izResult = pFibuKonto;
            }
        }

        return izResult;
    }

    /// <summary>
    /// Returns the external account label only for FibuVerknuepfung 3. Both 1 and any other value
    /// give null. There is no null check or try block here, so AALGlobal.GLMandantLohn must be set
    /// before this is called.
    /// </summary>
    public static string SetFibuFremdKontoBezeichnung(string pFibuFremdKontoBezeichnung)
    {
        string izResult = null;

        if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == 1)
        {
            izResult = null;
        }
        else if (AALGlobal.GLMandantLohn.AMAMLFibuVerknuepfung == 3)
        {
            izResult = pFibuFremdKontoBezeichnung;
        }

        return izResult;
    }

    /// <summary>
    /// Opens the third-party chart-of-accounts dialog modally. The main module's opacity is lowered
    /// to the current global value while the dialog is open and set back to 100 afterwards.
    /// </summary>
    public static void KontenplanDritteVerwalten()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            //< Setzen wir für alle noch geöffnete FenstePage wegen den Nachrichten aus Tools
            WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

            WIKontenplanDritteView izView = new();

            WIKontenplanDritteViewModel izViewModel;
            if (izView.DataContext != null && izView.DataContext.GetType() == typeof(WIKontenplanDritteViewModel))
            {
                izViewModel = (WIKontenplanDritteViewModel)izView.DataContext;
            }
            else
            {
                izViewModel = new(); //< ViewModel für den View wird im Kontruktor instanziert  
                izView.DataContext = izViewModel;
            }

            izView.Owner = Application.Current.MainWindow;
            izView.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // The view model gets a reference to its owning window before ShowDialog.
            izViewModel.StartOwnerWindow = izView;

            izView.ShowDialog();

            IAOCleanup izCleanUp = izView as IAOCleanup;

            if (izCleanUp != null)
            {
                izCleanUp.AOCleanup();
            }

            izViewModel = null;
            izView = null;
            // The return still runs the finally block, so the cursor reset and opacity restore
            // happen on both success and error.
            return;
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();

            //< Setzen wir für alle noch geöffnete FenstePage wegen den Nachrichten aus Tools
            WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
        }
    }

    /// <summary>
    /// Liefert Titel und Statustext der Lohnabrechnung aus der Zeile
    /// </summary>
    /// <param name="pRow"></param>
    /// <returns></returns>
    public static AOLOStrukturen.AALStructStatusLohnabrechnung GetStatusText(DataRowView pRow)
    {
        // A default struct is returned when the row is null, when an unlisted combination is met
        // (empty text block, no title), or when a cast fails.
        AOLOStrukturen.AALStructStatusLohnabrechnung izResult = new();

        try
        {
            if (pRow != null)
            {
                // Reads columns by position: 6 as bool, 8, 9 and 10 as int. A DBNull or other type
                // in those columns throws InvalidCastException, which the catch logs.
                bool izLohnabrechnungImBlockgesperrt = (bool)pRow.Row.ItemArray[6];
                int izLohnzahlungstypID = (int)pRow.Row.ItemArray[8];
                int izFreigabestatus = (int)pRow.Row.ItemArray[9];
                int izTransaktionStatus = (int)pRow.Row.ItemArray[10];

                TextBlock izTextBlockStatus = new();
                izTextBlockStatus.TextWrapping = TextWrapping.Wrap;

                //< Einfachzahlung

                if (izLohnzahlungstypID == 1)
                {
                    //< Einfachzahlungen ohne Fehlermeldungen
                    if (izLohnabrechnungImBlockgesperrt == false)
                    {
                        //< Freigegeben und Verbucht 
                        if (izTransaktionStatus == 10) //< In Bearbeitung
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Freigegebene_Einfachzahlung;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_01);
                        }
                        else if (izTransaktionStatus == 20) //< In Bearbeitung
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Freigegebene_Einfachzahlung;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_02);
                            izTextBlockStatus.Inlines.Add(Environment.NewLine);
                            izTextBlockStatus.Inlines.Add(Environment.NewLine);
                            // Status 20 shows two resource texts separated by an empty line, from
                            // two NewLine inlines.
                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_03);
                        }
                        else if (izTransaktionStatus == 30) //< Verbucht
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Verbuchte_Einfachzahlung;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_04);
                        }
                    }
                    //< Einfachzahlungen im Block sind inkonsistent
                    else
                    {
                        if (izFreigabestatus == 10) //< Freigabe ausstehend
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Einfachzahlung_Zahlungsfreigabe_ausstehend;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_05);
                        }
                        else if (izFreigabestatus == 20) //< Freigegeben, Verbuchung ausstehend
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Freigegebene_Einfachzahlung;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_06);
                        }
                    }
                }
                //< Mehrfachzahlung
                else if (izLohnzahlungstypID == 2)
                {
                    //< Mehrfachzahlungen ohne Fehlermeldungen
                    if (izLohnabrechnungImBlockgesperrt == false)
                    {
                        //< Freigegeben und Verbucht 
                        if (izTransaktionStatus == 10) //< In Bearbeitung
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Freigegebene_Mehrfachzahlung;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_Mehrfachzahlung_01);
                        }
                        else if (izTransaktionStatus == 20) //< In Bearbeitung - Freigabe ausstehend
                        {
                            // For type 2, status 20 uses the "release pending" title, while 25
                            // uses the "released" title with the same first paragraph.
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Mehrfachzahlung_Zahlungsfreigabe_ausstehend;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_Mehrfachzahlung_02);
                            izTextBlockStatus.Inlines.Add(Environment.NewLine);
                            izTextBlockStatus.Inlines.Add(Environment.NewLine);
                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_Mehrfachzahlung_03);
                        }
                        else if (izTransaktionStatus == 25) //< In Bearbeitung
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Freigegebene_Mehrfachzahlung;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_Mehrfachzahlung_02);
                            izTextBlockStatus.Inlines.Add(Environment.NewLine);
                            izTextBlockStatus.Inlines.Add(Environment.NewLine);
                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_Mehrfachzahlung_04);
                        }
                        else if (izTransaktionStatus == 30) //< Verbucht
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Verbuchte_Mehrfachzahlung;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_04);
                        }
                    }
                    //< Mehrfachzahlungen im Block sind inkonsistent
                    else
                    {
                        if (izFreigabestatus == 10) //< Freigabe ausstehend
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Mehrfachzahlung_Zahlungsfreigabe_ausstehend;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_Mehrfachzahlung_05);
                        }
                        else if (izFreigabestatus == 20) //< Freigegeben, Verbuchung ausstehend
                        {
                            izResult.Titel = AOResource.TXT_Status_Lohnabrechnung_Freigegebene_Mehrfachzahlung;

                            izTextBlockStatus.Inlines.Add(AOResource.TXT_Status_Lohnabrechnung_Mehrfachzahlung_06);
                        }
                    }
                }

                if (izTextBlockStatus != null)
                {
                    izResult.TextBlock = izTextBlockStatus;
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
        }

        return izResult;
    }

    /// <summary>
    /// Liefert den Statustext der Lohnabrechnung aus der Zeile (bisherige Darstellung)
    /// </summary>
    /// <param name="pRow"></param>
    /// <returns></returns>
    public static AOLOStrukturen.AALStructStatusLohnabrechnung GetStatusTextALT(DataRowView pRow)
    {
        // Builds the payment type in bold on the first line and the release state on the next. If
        // the row is not block-locked and has a non-empty error message, it appends a bold italic
        // notice that the payroll cannot be deleted, followed by that message.
        AOLOStrukturen.AALStructStatusLohnabrechnung izResult = new();

        try
        {
            if (pRow != null)
            {
                bool izLohnabrechnungImBlockgesperrt = (bool)pRow.Row.ItemArray[6];
                int izLohnzahlungstypID = (int)pRow.Row.ItemArray[8];
                int izFreigabestatus = (int)pRow.Row.ItemArray[9];
                // Here column 10 is read as text with ToString, while GetStatusText casts the same
                // position to int. The row layout passed in must match whichever of the two
                // methods is called.
                string izFehlermeldung = pRow.Row.ItemArray[10].ToString();

                TextBlock izTextBlockStatus = new();
                izTextBlockStatus.TextWrapping = TextWrapping.Wrap;

                if (izLohnzahlungstypID == 1)
                {
                    izTextBlockStatus.Inlines.Add(new Bold(new Run(AOResource.TXT_Einfachzahlung)));
                    izTextBlockStatus.Inlines.Add(Environment.NewLine);
                    // Release status 10 adds the "control / payment release pending" text and 20
                    // adds "checked / released". Other values leave only the bold type line.
                    if (izFreigabestatus == 10)
                    {
                        izTextBlockStatus.Inlines.Add(AOResource.TXT_Kontrolle_Zahlungsfreigabe_ausstehend);
                    }
                    else if (izFreigabestatus == 20)
                    {
                        izTextBlockStatus.Inlines.Add(AOResource.TXT_Kontrolliert_Zahlungsfreigabe_erteilt);
                    }
                }
                else if (izLohnzahlungstypID == 2)
                {
                    izTextBlockStatus.Inlines.Add(new Bold(new Run(AOResource.TXT_Mehrfachzahlung)));
                    izTextBlockStatus.Inlines.Add(Environment.NewLine);
                    if (izFreigabestatus == 10)
                    {
                        izTextBlockStatus.Inlines.Add(AOResource.TXT_Kontrolle_Zahlungsfreigabe_ausstehend);
                    }
                    else if (izFreigabestatus == 20)
                    {
                        izTextBlockStatus.Inlines.Add(AOResource.TXT_Kontrolliert_Zahlungsfreigabe_erteilt);
                    }
                }

                if (izTextBlockStatus != null)
                {

                    // A null column value would throw at ToString above. DBNull becomes an empty
                    // string, so no deletion notice is added.
                    if (izLohnabrechnungImBlockgesperrt == false && !string.IsNullOrEmpty(izFehlermeldung))
                    {
                        izTextBlockStatus.Inlines.Add(Environment.NewLine);
                        izTextBlockStatus.Inlines.Add(Environment.NewLine);
                        izTextBlockStatus.Inlines.Add(new Italic(new Bold(new Run("Die Lohnabrechnung kann nicht gelöscht werden:"))));
                        izTextBlockStatus.Inlines.Add(Environment.NewLine);
                        izTextBlockStatus.Inlines.Add(new Italic(new Run(izFehlermeldung)));
                    }
                }

                if (izTextBlockStatus != null)
                {
                    izResult.TextBlock = izTextBlockStatus;
                }
            }
        }
        catch (Exception Ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, Ex.GetBaseException().ToString());
        }

        return izResult;
    }

    /// <summary>
    /// Returns the first day of the month after the adjusted birthday, in the year birthday year +
    /// pAnzahlJahre. It returns null when no birth date is given or the year count is not positive.
    /// </summary>
    public static DateTime? RentenAbDatumBerechnen(DateTime? pGeburtsdatum, int pAnzahlJahre, int pGeschlecht)
    {
        DateTime? izResult = null;

        int izDatumJahr = 0;
        DateTime? izGeburtstag = null;

        if (pGeburtsdatum.HasValue && pAnzahlJahre > 0)
        {
            izGeburtstag = pGeburtsdatum;

            // When pGeschlecht is 2, birth years 1961, 1962 and 1963 move the birthday forward by
            // 3, 6 or 9 months. For example, 1962-05-10 becomes 1962-11-10; with 65 years that
            // gives year 2027, month 11, and a result of 2027-12-01.
            if (pGeschlecht == 2)
            {
                if (pGeburtsdatum.Value.Year == 1961)
                {
                    izGeburtstag = pGeburtsdatum.Value.AddMonths(3);
                }
                else if (pGeburtsdatum.Value.Year == 1962)
                {
                    izGeburtstag = pGeburtsdatum.Value.AddMonths(6);
                }
                else if (pGeburtsdatum.Value.Year == 1963)
                {
                    izGeburtstag = pGeburtsdatum.Value.AddMonths(9);
                }
            }

            // The year is taken from the shifted date, so a shift that crosses into the next
            // calendar year also moves the result one year later.
            izDatumJahr = izGeburtstag.Value.Year + pAnzahlJahre;

            // A December birthday rolls over to January 1 of the following year. For example,
            // 1963-03-15 shifted by 9 months is 1963-12-15; with 64 years that gives year 2027 and
            // a result of 2028-01-01.
            if (izGeburtstag.Value.Month == 12)
            {
                izResult = new DateTime(izDatumJahr + 1, 1, 1);
            }
            else
            {
                izResult = new DateTime(izDatumJahr, izGeburtstag.Value.Month + 1, 1);
            }
        }

        return izResult;
    }
}
