/*
 * Drives the pre-entry import dialog. Choosing a file sets Dateiname, which enables
 * EinlesenCommand. Reading parses the XML with DateiLesen, validates it with
 * AOLOValidierungVorerfassung.VorerfassungImportValidierung and puts the validated lines into
 * ListTransaktion, and replacing that list re-evaluates UebernehmenCommand. UebernehmenExecute
 * writes the importable lines to the database one at a time, sets DialogResult and closes
 * StartOwnerWindow. Read, validation and write failures are logged and shown as text in Meldung
 * instead of being thrown.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using DevExpress.Xpf.Dialogs;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace GalneLor.Lohn;

/// <summary>
/// Import of pre-entered wage lines from an AbaConnect file of the application LOHN: the file is
/// read (DateiLesen), checked line by line by AOLOValidierungVorerfassung.VorerfassungImportValidierung,
/// and the OK and warning lines are written to the pre-entry of their employee and period.
/// DialogResult tells the caller whether anything was written.
/// </summary>
public class WIVorerfassungImportDetailViewModel : ObservableRecipient, IAOCleanup
{
    /// <summary>
    /// EinlesenCommand depends on Dateiname and UebernehmenCommand on ListTransaktion. Only their
    /// property setters raise NotifyCanExecuteChanged, so both must be assigned through the
    /// properties, not the fields.
    /// </summary>
    public WIVorerfassungImportDetailViewModel()
    {
        LoadedCommand = new RelayCommand(OnLoaded);
        DateiAuswaehlenCommand = new RelayCommand(DateiAuswaehlenExecute);
        EinlesenCommand = new RelayCommand(EinlesenExecute, () => !string.IsNullOrEmpty(Dateiname));
        UebernehmenCommand = new RelayCommand(UebernehmenExecute, UebernehmenCanExecute);
        AbbruchCommand = new RelayCommand(AbbruchExecute);
    }

    public RelayCommand LoadedCommand { get; }
    public RelayCommand DateiAuswaehlenCommand { get; }
    public RelayCommand EinlesenCommand { get; }
    public RelayCommand UebernehmenCommand { get; }
    public RelayCommand AbbruchCommand { get; }

    /// <summary>
    /// AbbruchExecute closes this window, which also happens after UebernehmenExecute finishes
    /// without an exception. When it is null, closing does nothing.
    /// </summary>
    public Window StartOwnerWindow { get; set; }
    public AMAMOLOAbrechnungsPeriode StartAbrechnungsperiode { get; set; }
    /// <summary>
    /// Set only by UebernehmenExecute: true when at least one line was written. It stays false
    /// after a cancel, and after an exception it keeps its previous value.
    /// </summary>
    public bool DialogResult { get; private set; }

    private string _titel = AOResource.TXT_Window_Titel_Vorerfassung_importieren;
    public string Titel { get => _titel; set => SetProperty(ref _titel, value); }

    private string _fontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    public string FontFamily { get => _fontFamily; set => SetProperty(ref _fontFamily, value); }

    private string _dateiname = string.Empty;
    public string Dateiname
    {
        get => _dateiname;
        set
        {
            // Only a real change notifies, so choosing the same file again raises nothing.
            if (SetProperty(ref _dateiname, value))
                EinlesenCommand.NotifyCanExecuteChanged();
        }
    }

    private string _meldung = string.Empty;
    public string Meldung { get => _meldung; set => SetProperty(ref _meldung, value); }

    private ObservableCollection<AALStrukVorerfassungImportTransaction> _listTransaktion = new();
    public ObservableCollection<AALStrukVorerfassungImportTransaction> ListTransaktion
    {
        get => _listTransaktion;
        set
        {
            // Only replacing the collection re-evaluates the import button; changes inside the
            // existing collection do not, which is why EinlesenExecute always assigns a new one.
            if (SetProperty(ref _listTransaktion, value))
                UebernehmenCommand.NotifyCanExecuteChanged();
        }
    }

    private void OnLoaded()
    {
        // Re-reads the font setting at load time; the field initializer read the same setting at
        // construction.
        FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
    }

    private void DateiAuswaehlenExecute()
    {
        // Only .xml files are offered. Cancelling the dialog leaves Dateiname unchanged.
        DXOpenFileDialog lDialog = new DXOpenFileDialog { Filter = "xml files (*.xml)|*.xml", RestoreDirectory = true };
        if (lDialog.ShowDialog() == true)
            Dateiname = lDialog.FileName;
    }

    /// <summary>
    /// Reads an AbaConnect file: the Parameter block (Application, Id, MapId, Version) and each
    /// Transaction (attribute id) whose record carries the attribute mode (INSERT, UPDATE or SAVE)
    /// and the fields Personalnummer, Jahr, Periode, LohnartNr, MengeBasis, Ansatz and Information.
    /// A file that is no XML or holds no Parameter block gives Error.Error with the reason.
    /// </summary>
    public static AALStrukVorerfassungImport DateiLesen(string pDateiname)
    {
        // Errors are returned in lImport.Error rather than thrown, so callers must check
        // Error.Error before using the lists.
        AALStrukVorerfassungImport lImport = new AALStrukVorerfassungImport();
        XDocument lDoc;
        try
        {
            // Any load failure, such as a missing file or malformed XML, is logged as a warning
            // and reported with the wrong-file message.
            lDoc = XDocument.Load(pDateiname);
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Warning, ex.Message);
            lImport.Error.Error = true;
            lImport.Error.Message = AOResource.TXT_Vorerfassung_Einlesen_Abbruch_falsche_Datei;
            return lImport;
        }

        // Matching on LocalName ignores XML namespaces, and only the first Parameter element
        // anywhere in the document is used.
        XElement lParameter = lDoc.Descendants().FirstOrDefault(e => e.Name.LocalName == "Parameter");
        if (lParameter == null)
        {
            lImport.Error.Error = true;
            lImport.Error.Message = AOResource.TXT_Vorerfassung_Einlesen_Abbruch_Parameter;
            return lImport;
        }
        // Missing text fields become empty strings. A missing or non-numeric Version becomes null
        // through Zahl.
        lImport.AbaParameter = new AALStrukVorerfassungImportParameter
        {
            Application = Wert(lParameter, "Application") ?? string.Empty,
            Id = Wert(lParameter, "Id") ?? string.Empty,
            MapId = Wert(lParameter, "MapId") ?? string.Empty,
            Version = Zahl(Wert(lParameter, "Version")),
        };

        // InterneId numbers the transactions 1, 2, 3 in file order, independent of the file's id
        // attribute, so lines stay distinct even when ids repeat or are missing.
        int lInterneId = 0;
        foreach (XElement lTransaction in lDoc.Descendants().Where(e => e.Name.LocalName == "Transaction"))
        {
            // The first child element is the record; a Transaction without children is its own
            // record. Mode is taken from the record, else from the Transaction, and upper-cased,
            // so mode="save" gives SAVE.
            XElement lRecord = lTransaction.Elements().FirstOrDefault() ?? lTransaction;
            // The (int?) casts truncate fractions, so Jahr 2024.7 becomes 2024. A value outside
            // the int range throws OverflowException, which EinlesenExecute catches and shows as
            // the wrong-file message.
            lImport.AbaListTransaction.Add(new AALStrukVorerfassungImportTransaction
            {
                InterneId = ++lInterneId,
                Id = (int?)Zahl((string)lTransaction.Attribute("id")),
                Mode = ((string)lRecord.Attribute("mode") ?? (string)lTransaction.Attribute("mode"))?.ToUpperInvariant(),
                Personalnummer = (int?)Zahl(Wert(lRecord, "Personalnummer")),
                Jahr = (int?)Zahl(Wert(lRecord, "Jahr")),
                Periode = (int?)Zahl(Wert(lRecord, "Periode")),
                LohnartNr = (int?)Zahl(Wert(lRecord, "LohnartNr")),
                MengeBasis = Zahl(Wert(lRecord, "MengeBasis")),
                Ansatz = Zahl(Wert(lRecord, "Ansatz")),
                Information = Wert(lRecord, "Information"),
            });
        }
        // Counts every Transaction before validation. Zero transactions is an error, but the
        // Parameter data is still returned.
        lImport.AnzahlRecords = lImport.AbaListTransaction.Count;
        if (lImport.AbaListTransaction.Count == 0)
        {
            lImport.Error.Error = true;
            lImport.Error.Message = AOResource.TXT_Vorerfassung_Einlesen_Abbruch_Transaktionen;
        }
        return lImport;
    }

    private static string Wert(XElement pElement, string pName)
    {
        // Searches all descendants, however deeply nested, case-insensitively by local name.
        // Returns the first match trimmed, or null when none exists.
        return pElement.Descendants().FirstOrDefault(e => string.Equals(e.Name.LocalName, pName, StringComparison.OrdinalIgnoreCase))?.Value.Trim();
    }

    private static decimal? Zahl(string pText)
    {
        // With the invariant culture the decimal point is '.', so "12.5" gives 12.5. Null, empty
        // or non-numeric text gives null instead of throwing.
        return decimal.TryParse(pText, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal lWert) ? lWert : null;
    }

    /// <summary>
    /// Reads and checks the chosen file; the checked lines are shown with their message.
    /// </summary>
    private void EinlesenExecute()
    {
        try
        {
            AALGlobal.SetMouseCursorToWait();
            AALStrukVorerfassungImport lImport = DateiLesen(Dateiname);
            // Clearing the grid also disables the import button, so no lines from an earlier file
            // can be written.
            if (lImport.Error.Error == true)
            {
                Meldung = lImport.Error.Message;
                ListTransaktion = new();
                return;
            }
            // DateiLesen does not set Mitarbeiter, Lohnart or ValidierungsMeldung, so only lines
            // for which this validation fills them can later pass IstUebernehmbar.
            AALGlobalLohn.StructVorerfassungValidierung lStruct = new() { AALStrukVorerfassungImportIN = lImport };
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                lStruct = AOLOValidierungVorerfassung.VorerfassungImportValidierung(lContext, lStruct, null);
            AALStrukVorerfassungImportValidierung lOut = lStruct.AALStrukVorerfassungValidierungOUT;
            // A validation error shows its message; otherwise the counts are shown, e.g. "3 OK, 1
            // Warnungen, 0 Fehler". The lines are shown in both cases.
            Meldung = lOut.Error.Error == true ? lOut.Error.Message
                : string.Format("{0} OK, {1} Warnungen, {2} Fehler", lOut.ValidierungAnzahlOKRecords, lOut.ValidierungAnzahlWarnungRecords, lOut.ValidierungAnzahlFehlerRecords);
            ListTransaktion = new(lOut.AbaListTransaction ?? new List<AALStrukVorerfassungImportTransaction>());
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            Meldung = AOResource.TXT_Vorerfassung_Einlesen_Abbruch_falsche_Datei;
        }
        finally
        {
            // Runs on every path, including the early return after a read error.
            AALGlobal.SetMouseCursorToNull();
        }
    }

    /// <summary>
    /// Re-evaluated only when ListTransaktion is replaced.
    /// </summary>
    private bool UebernehmenCanExecute() => ListTransaktion.Any(IstUebernehmbar);

    /// <summary>
    /// Lines checked without error (OK or warning) with a known employee and wage type.
    /// </summary>
    private static bool IstUebernehmbar(AALStrukVorerfassungImportTransaction pZeile)
    {
        // Only FehlerTyp 5 or 2 is accepted; any other type or a missing message excludes the
        // line. A null Jahr, Periode or LohnartNr compares false against 0, so such lines are
        // excluded and the .Value reads in UebernehmenExecute do not throw.
        return pZeile.Mitarbeiter != null && pZeile.LohnartNr > 0 && pZeile.Jahr > 0 && pZeile.Periode > 0
            && pZeile.ValidierungsMeldung?.FehlerLevel?.FehlerTyp is 5 or 2;
    }

    /// <summary>
    /// Writes the importable lines in turn, each with the amount the grid computes from quantity
    /// and rate: INSERT adds a line the pre-entry does not hold yet, UPDATE changes one it holds,
    /// SAVE does either; a later line of the file changes an earlier one of the same key.
    /// </summary>
    public void UebernehmenExecute()
    {
        try
        {
            AALGlobal.SetMouseCursorToWait();
            int lAnzahl = 0;
            using (AOMandantLohnContextCore lContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // Lines are handled in file order, so a later line that finds the row an earlier
                // line just saved updates that row. DistinctBy keeps the first entry per
                // InterneId.
                foreach (AALStrukVorerfassungImportTransaction lZeile in ListTransaktion.Where(IstUebernehmbar).DistinctBy(z => z.InterneId))
                {
                    AMAMOLOVorerfassungLA lLA = new AMAMOLOVorerfassungLA
                    {
                        AMAKJJahr = lZeile.Jahr.Value,
                        AMAAPPeriodeID = lZeile.Periode.Value,
                        AMAMIMitarbeiterID = lZeile.Mitarbeiter.AMAMIMitarbeiterID,
                        AMALALohnartNr = lZeile.LohnartNr.Value,
                        AMAVLMengeBasis = lZeile.MengeBasis,
                        AMAVLAnsatz = lZeile.Ansatz,
                        AMAVLMemoText = lZeile.Information,
                        Lohnart = lZeile.Lohnart,
                    };
                    // The amount comes from the prepared line (quantity, rate, wage type), and its
                    // BetragDatenbank value is stored.
                    lLA.AMAVLBetrag = AOLOTools.LohnartBerechnenVorerfassung(lLA).BetragDatenbank;
                    // The lookup decides the case: INSERT skips an existing row and UPDATE skips a
                    // missing one. SAVE, and any other or null mode, writes either way. For
                    // example, an UPDATE line for which no row exists is skipped and not counted.
                    bool lVorhanden = AMADBLOVorerfassungLA.SelectOne(lContext, lLA) != null;
                    if ((lZeile.Mode == "INSERT" && lVorhanden) || (lZeile.Mode == "UPDATE" && !lVorhanden))
                        continue;
                    // !lVorhanden tells InsertOderUpdate to insert a missing row rather than
                    // update it.
                    AMADBLOVorerfassungLA.InsertOderUpdate(lContext, lLA, !lVorhanden);
                    // Each line is saved on its own and the tracker cleared, so the next SelectOne
                    // sees this row and no tracked entity carries over to the next line. If a
                    // later line throws, earlier lines stay saved, the abort message is shown and
                    // DialogResult is not set.
                    lContext.SaveChanges();
                    lContext.ChangeTracker.Clear();
                    lAnzahl++;
                }
            }
            // Skipped lines are not counted. The window closes even when nothing was written, with
            // DialogResult false.
            DialogResult = lAnzahl > 0;
            Meldung = AOResource.TXT_Vorerfassung_Import_erfolgreich;
            AbbruchExecute();
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            Meldung = AOResource.TXT_Vorerfassung_Einlesen_in_DB_Abbruch;
        }
        finally
        {
            AALGlobal.SetMouseCursorToNull();
        }
    }

    private void AbbruchExecute()
    {
        StartOwnerWindow?.Close();
    }

    public void AOCleanup()
    {
        // Unregisters this recipient from its messenger, then runs the deactivation hook.
        Messenger.UnregisterAll(this);
        OnDeactivated();
    }
}
