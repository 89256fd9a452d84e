/*
 * Loads one insurance record into the view model's bindable properties and fills its detail grids.
 * A saved record is read from the tenant payroll database and copied field by field. A new record
 * instead gets the calendar year, the type the view was opened for, and yearly default values.
 * GetVersicherung calls the Alle...Lesen readers. Each reader opens its own context, replaces one
 * list and asks the view to focus that grid's first row. The rest of the file sets field
 * visibility by insurance type, saves and restores the detail window size in a per-type XML file,
 * and derives read-only mode, button texts and the title. SetNurAnzeigen has to run before
 * SetToolTipText and SetTitel, because both read NurAnzeigen.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Core.Native;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Xml;
using System.IO;
using AALGlobal = GalneLor.Global.AALGlobal;
using Res = GalneLor.Resources.Resources.AOResource;

namespace GalneLor.Lohn;

public partial class UCVersicherungDetailViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
    #region Daten für die View

    /// <summary>
    /// Handles three cases. A null argument, or one with ID 0 or lower, takes the new-record path.
    /// A positive ID that is found loads that record for editing. A positive ID that is not found
    /// returns early, leaving Versicherung null and MNeuModus true. For example, ID 17 with no
    /// matching row skips all field copying, still refreshes the commands, and then returns.
    /// </summary>
    private void GetVersicherung(AMAMOLOVersicherung pVersicherung)
    {
        // Reset to new-record defaults before any database access, so these values stay in place
        // if a query fails or no record is found.
        Versicherung = null;
        MNeuModus = true;
        AlleLANrIsEnabled = true;

        try
        {
            if (pVersicherung != null)
            {
                // This context stays open while the detail readers below run, and each of those
                // readers opens its own context as well.
                using (var Db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString!))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(Db);
                    // Only positive IDs are looked up; an ID of 0 or less leaves Versicherung
                    // null, so the block below is skipped.
                    if (pVersicherung.AMAVEVersicherungID > 0)
                        Versicherung = AMADBLOVersicherung.SelectOne(Db, pVersicherung);

                    if (Versicherung != null)
                    {
                        // A record that was found switches the view to edit mode; every other path
                        // leaves MNeuModus true.
                        MNeuModus = false;

                        // If CheckExist reports any rows for this record's year and ID, the
                        // wage-type number fields are locked. A positive count disables them, and
                        // a count of 0 leaves them enabled.
                        if (AMADBLOLohndatenMitarbeiterVersicherung.CheckExist(Db, Versicherung.AMAKJJahr, Versicherung.AMAVEVersicherungID) > 0)
                        {
                            AlleLANrIsEnabled = false;
                        }

                        // The three candidate lists differ only in the fourth numeric argument (1,
                        // 2, 3). They use the global calendar year, and pass the record's own ID
                        // so that its current wage types stay selectable.
                        ListAHVLohnart = AMADBLOLohnart.SelectAllBeitraegeNotInOtherVersicherung(Db, AALGlobal.GLLOKalenderJahr, 20, 6, 1, Versicherung.AMAVEVersicherungID);
                        ListALVLohnart = AMADBLOLohnart.SelectAllBeitraegeNotInOtherVersicherung(Db, AALGlobal.GLLOKalenderJahr, 20, 6, 2, Versicherung.AMAVEVersicherungID);
                        ListALVZLohnart = AMADBLOLohnart.SelectAllBeitraegeNotInOtherVersicherung(Db, AALGlobal.GLLOKalenderJahr, 20, 6, 3, Versicherung.AMAVEVersicherungID);
                        
                        //Allgemein
                        VersichererNr = Versicherung.AMAVEVersichererNr;
                        OldVersichererNr = VersichererNr; //Wird benötigt bei der Änderung
                        SubNr = Versicherung.AMAVESubNr;
                        MitgiederNr = Versicherung.AMAVEMitgliedNr;
                        VertragsNr = Versicherung.AMAVEVertragsNr;
                        KundenNr = Versicherung.AMAVEKundenNr;
                        Buchungskreis = Versicherung.AMAVEBuchungskreis;
                        Name = Versicherung.AMAVEName;
                        Zusatz = Versicherung.AMAVEZusatz;
                        Strasse = Versicherung.AMAVEStrasse;
                        Postfach = Versicherung.AMAVEPostfach;
                        Lokalitaet = Versicherung.AMAVELokalitaet;
                        LandCD = Versicherung.AMAVELandCD;
                        OrdnungsNrPlz = Versicherung.AMAVEOrdnungsNrPlz;
                        // Postcode and place are copied only when no OrdnungsNrPlz is set. For
                        // example, null or 0 shows the stored Plz and Ort, while any other value
                        // such as 8001 clears both text fields.
                        if (OrdnungsNrPlz == null || OrdnungsNrPlz == 0)
                        {
                            Plz = Versicherung.AMAVEPlz;
                            Ort = Versicherung.AMAVEOrt;
                        }
                        else
                        {
                            Plz = string.Empty;
                            Ort = string.Empty;
                        }

                        SachbearbeiterName = Versicherung.AMAVESachbearbeiterName;
                        SachbearbeiterEMail = Versicherung.AMAVESachbearbeiterEMail;
                        SachbearbeiterTelefon = Versicherung.AMAVESachbearbeiterTelefon;
                        
                        // AHVALV
                        AHVALVMannAlterAb = Versicherung.AMAVEAHVMannAlterAb; 
                        AHVALVMannAlterBis = Versicherung.AMAVEAHVMannAlterBis;
                        AHVALVFrauAlterAb = Versicherung.AMAVEAHVFrauAlterAb;
                        AHVALVFrauAlterBis = Versicherung.AMAVEAHVFrauAlterBis;
                        AHVBeitragAG = Versicherung.AMAVEAHVBeitragAG;
                        AHVBeitragAN = Versicherung.AMAVEAHVBeitragAN;
                        AHVFreibetrag = Versicherung.AMAVEAHVFreiBetragProJahr;
                        AHVLANr = Versicherung.AMAVEAHVLANr;
                        ALVBeitragAG = Versicherung.AMAVEALVBeitragAG;
                        ALVBeitragAN = Versicherung.AMAVEALVBeitragAN;
                        ALVHoechstlohnVon = Versicherung.AMAVEALVHoechstLohnVonProJahr;
                        ALVHoechstlohnBis = Versicherung.AMAVEALVHoechstLohnBisProJahr;
                        ALVLANr = Versicherung.AMAVEALVLANr;
                        ALVZBeitragAktiv = Versicherung.AMAVEALVZBeitragAktiv;
                        ALVZObergrenzeAktiv = Versicherung.AMAVEALVZObergrenzeAktiv;
                        ALVZBeitragAG = Versicherung.AMAVEALVZBeitragAG;
                        ALVZBeitragAN = Versicherung.AMAVEALVZBeitragAN;
                        ALVZHoechstlohnVon = Versicherung.AMAVEALVZHoechstLohnVonProJahr;
                        ALVZHoechstlohnBis = Versicherung.AMAVEALVZHoechstLohnBisProJahr;
                        ALVZLANr = Versicherung.AMAVEALVZLANr;

                        // UVG
                        UVGHoechstlohnVon = Versicherung.AMAVEUVGHoechstLohnVonProJahr;
                        UVGHoechstlohnBis = Versicherung.AMAVEUVGHoechstLohnBisProJahr;

                        // FAK
                        FAKZulageProRataBerechnen = Versicherung.AMAVEFAKZulageProRataBerechnen;

                        // Each list is cleared here and cleared again inside its reader before the
                        // reader assigns a new list. After a failed read the grid therefore shows
                        // no rows from another record.
                        ListFAKAnsatz.Clear();
                        AlleFAKAnsatzLesen();

                        ListUVG.Clear();
                        AlleUVGLesen();

                        ListUVGZ.Clear();
                        AlleUVGZLesen();

                        ListKTG.Clear();
                        AlleKTGLesen();

                        ListBVG.Clear();
                        AlleBVGLesen();
                    }

                    // These run whether or not a record was found, so each refresh command
                    // re-evaluates whether it can execute against the current Versicherung.
                    FAKAnsatzAktualisierenCommand.NotifyCanExecuteChanged();
                    UVGAktualisierenCommand.NotifyCanExecuteChanged();
                    UVGZAktualisierenCommand.NotifyCanExecuteChanged();
                    KTGAktualisierenCommand.NotifyCanExecuteChanged();
                    BVGAktualisierenCommand.NotifyCanExecuteChanged();
                }

                // The existing-record path ends here; everything below only runs when no saved
                // record was passed in.
                if (pVersicherung.AMAVEVersicherungID > 0)
                    return;
            }

            //Neue Versicherung
            Versicherung = new AMAMOLOVersicherung();
            // Year and type are assigned after InitData, so they hold no matter what InitData
            // sets.
            InitData();

            Versicherung.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
            // The type of a new record always comes from StartVersicherungsArt, the type the
            // detail view was opened with.
            Versicherung.AMAVEVersicherungsArt = (int)StartVersicherungsArt;

            using (var Db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString!))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(Db);

                // Only AHVALV records load wage-type candidates and contribution defaults. UVG
                // gets only salary limits and FAK only the pro-rata flag. Other types get nothing
                // beyond the year and type.
                if (Versicherung.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV)
                {
                    ListAHVLohnart = AMADBLOLohnart.SelectAllBeitraegeNotInOtherVersicherung(Db, AALGlobal.GLLOKalenderJahr, 20, 6, 1, Versicherung.AMAVEVersicherungID);
                    ListALVLohnart = AMADBLOLohnart.SelectAllBeitraegeNotInOtherVersicherung(Db, AALGlobal.GLLOKalenderJahr, 20, 6, 2, Versicherung.AMAVEVersicherungID);
                    ListALVZLohnart = AMADBLOLohnart.SelectAllBeitraegeNotInOtherVersicherung(Db, AALGlobal.GLLOKalenderJahr, 20, 6, 3, Versicherung.AMAVEVersicherungID);

                    // Defaults are looked up for the record's year, which was just set from the
                    // global calendar year.
                    AMAMOLOVersicherung xVersicherung = AOUTools.GetAHVALVVorgabetWerte(Versicherung.AMAKJJahr);
                    
                    AHVALVMannAlterAb = xVersicherung.AMAVEAHVMannAlterAb;
                    AHVALVMannAlterBis = xVersicherung.AMAVEAHVMannAlterBis;
                    AHVALVFrauAlterAb = xVersicherung.AMAVEAHVFrauAlterAb;
                    AHVALVFrauAlterBis = xVersicherung.AMAVEAHVFrauAlterBis;
                    AHVBeitragAN = xVersicherung.AMAVEAHVBeitragAN;
                    AHVBeitragAG = xVersicherung.AMAVEAHVBeitragAG;
                    AHVFreibetrag = xVersicherung.AMAVEAHVFreiBetragProJahr;
                    ALVBeitragAN = xVersicherung.AMAVEALVBeitragAN;
                    ALVBeitragAG = xVersicherung.AMAVEALVBeitragAG;
                    ALVHoechstlohnVon = xVersicherung.AMAVEALVHoechstLohnVonProJahr;
                    ALVHoechstlohnBis = xVersicherung.AMAVEALVHoechstLohnBisProJahr;
                    ALVZBeitragAktiv = xVersicherung.AMAVEALVZBeitragAktiv;
                    ALVZObergrenzeAktiv = xVersicherung.AMAVEALVZObergrenzeAktiv;
                    ALVZBeitragAN = xVersicherung.AMAVEALVZBeitragAN;
                    ALVZBeitragAG = xVersicherung.AMAVEALVZBeitragAG;
                    ALVZHoechstlohnVon = xVersicherung.AMAVEALVZHoechstLohnVonProJahr;
                    ALVZHoechstlohnBis = xVersicherung.AMAVEALVZHoechstLohnBisProJahr;

                    // A wage-type number is preselected only when exactly one candidate exists.
                    // Zero or several candidates leave it unset, and the property pattern also
                    // treats a null list as no match.
                    if (ListAHVLohnart is { Count: 1 })
                        AHVLANr = ListAHVLohnart[0].AMALALohnartNr;

                    if (ListALVLohnart is { Count: 1 })
                        ALVLANr = ListALVLohnart[0].AMALALohnartNr;

                    if (ListALVZLohnart is { Count: 1 })
                        ALVZLANr = ListALVZLohnart[0].AMALALohnartNr;
                }

                if (Versicherung.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG)
                {
                    AMAMOLOVersicherung xVersicherung = AOUTools.GetUVGVorgabetWerte(Versicherung.AMAKJJahr);

                    UVGHoechstlohnVon = xVersicherung.AMAVEUVGHoechstLohnVonProJahr;
                    UVGHoechstlohnBis = xVersicherung.AMAVEUVGHoechstLohnBisProJahr;
                }

                // New FAK records start with pro-rata allowance calculation switched on.
                if (Versicherung.AMAVEVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK)
                {
                    FAKZulageProRataBerechnen = true;
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged through the base exception. Properties keep whatever values
            // were assigned before the throw, and the caller gets no exception.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }
    
 
    /// <summary>
    /// Lesen der Altersangabe. Notwendig wird das ab 2025
    /// </summary>
    private void SetAHVALVFrauAlterBisMonat(int pLohnjahr, int pAlter)
    {
        try
        {
            // Reset first, so that any age other than 64, or any year outside 2025–2027, leaves
            // the text empty and hidden.
            AHVALVFrauAlterBisMonat = string.Empty;
            VisibilityAHVALVFrauAlterBisMonat = Visibility.Collapsed;

            // For example, pAlter 64 with pLohnjahr 2026 makes the field visible with "+ 6 " plus
            // the months text. Age 65, or year 2028, keeps it collapsed.
            if (pAlter == 64 && pLohnjahr >= 2025 && pLohnjahr <= 2027)
            {
                VisibilityAHVALVFrauAlterBisMonat = Visibility.Visible;

                switch (pLohnjahr)
                {
                    case 2025 :
                        AHVALVFrauAlterBisMonat = "+ 3 " + Res.TXT_Monate;
                        break;
                    
                    case 2026:
                        AHVALVFrauAlterBisMonat = "+ 6 " + Res.TXT_Monate;
                        break;
                    
                    case 2027:
                        AHVALVFrauAlterBisMonat = "+ 9 " + Res.TXT_Monate;
                        break;
                    
                    default:
                        AHVALVFrauAlterBisMonat = string.Empty;
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
    }
    #endregion

    #region Sonstige Methoden (Allgemein)

    #region FAKAnsatz-Methode

    /// <summary>
    /// Replaces ListFAKAnsatz with the rows for the current Versicherung, which must be non-null
    /// when this is called. The wait cursor is reset in finally, so it never stays on after an
    /// error.
    /// </summary>
    private void AlleFAKAnsatzLesen()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            using (var Db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString!))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(Db);
                // Clearing the old instance first empties any view still bound to it, before the
                // property receives a new list.
                ListFAKAnsatz.Clear();
                ListFAKAnsatz = AMADBLOVersicherungFAKAnsatz.SelectAll(Db, Versicherung!);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            // Runs even after a failed query. If the failure came after Clear, the list is empty
            // and no focus message is sent.
            SetSelektierungAufErsteZeileFAKAnsatz();
            AALGlobal.SetMouseCursorToNull();
        }
    }
    
    #endregion
    
    #region UVG-Methode
    /// <summary>
    /// Same steps as the FAK reader, for ListUVG, loaded through
    /// AMADBLOVersicherungDetail.SelectAll with the current Versicherung.
    /// </summary>
    private void AlleUVGLesen()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            using (var Db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString!))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(Db);
                ListUVG.Clear();
                ListUVG = AMADBLOVersicherungDetail.SelectAll(Db, Versicherung!);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            SetSelektierungAufErsteZeileUVG();
            AALGlobal.SetMouseCursorToNull();
        }
    }
    #endregion
    
    #region UVGZ-Methode
    /// <summary>
    /// Same steps as the UVG reader, for ListUVGZ, using the same detail query and record.
    /// </summary>
    private void AlleUVGZLesen()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            using (var Db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString!))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(Db);
                ListUVGZ.Clear();
                ListUVGZ = AMADBLOVersicherungDetail.SelectAll(Db, Versicherung!);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            SetSelektierungAufErsteZeileUVGZ();
            AALGlobal.SetMouseCursorToNull();
        }
    }
    #endregion
    
    #region KTG-Methode
    /// <summary>
    /// Same steps as the UVG reader, for ListKTG, using the same detail query and record.
    /// </summary>
    private void AlleKTGLesen()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            using (var Db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString!))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(Db);
                ListKTG.Clear();
                ListKTG = AMADBLOVersicherungDetail.SelectAll(Db, Versicherung!);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            SetSelektierungAufErsteZeileKTG();
            AALGlobal.SetMouseCursorToNull();
        }
    }
    #endregion
    
    #region BVG-Methode
    /// <summary>
    /// Same steps as the UVG reader, for ListBVG, using the same detail query and record.
    /// </summary>
    private void AlleBVGLesen()
    {
        AALGlobal.SetMouseCursorToWait();

        try
        {
            using (var Db = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString!))
            {
                AOMandantLohnContextCore.CheckDbConnectionOpen(Db);
                ListBVG.Clear();
                ListBVG = AMADBLOVersicherungDetail.SelectAll(Db, Versicherung!);
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
        }
        finally
        {
            SetSelektierungAufErsteZeileBVG();
            AALGlobal.SetMouseCursorToNull();
        }
    }
    #endregion

    /// <summary>
    /// Sends row index 0 through the default weak-reference messenger to whatever recipient is
    /// registered for this message type. An empty list sends nothing, so no focus is requested on
    /// an empty grid.
    /// </summary>
    private void SetSelektierungAufErsteZeileFAKAnsatz()
    {
        if (ListFAKAnsatz.Count > 0)
            WeakReferenceMessenger.Default.Send(new SetFocusedOnGridFAKAnsatzRowUCVersicherungDetailViewMessage(0));
    }
    /// <summary>
    /// Same rule as for FAKAnsatz: focus row 0 of the UVG grid only when ListUVG has rows.
    /// </summary>
    private void SetSelektierungAufErsteZeileUVG()
    {
        if (ListUVG.Count > 0)
            WeakReferenceMessenger.Default.Send(new SetFocusedOnGridUVGRowUCVersicherungDetailViewMessage(0));
    }
    
    /// <summary>
    /// Focus row 0 of the UVGZ grid only when ListUVGZ has rows.
    /// </summary>
    private void SetSelektierungAufErsteZeileUVGZ()
    {
        if (ListUVGZ.Count > 0)
            WeakReferenceMessenger.Default.Send(new SetFocusedOnGridUVGZRowUCVersicherungDetailViewMessage(0));
    }
    
    /// <summary>
    /// Focus row 0 of the KTG grid only when ListKTG has rows.
    /// </summary>
    private void SetSelektierungAufErsteZeileKTG()
    {
        if (ListKTG.Count > 0)
            WeakReferenceMessenger.Default.Send(new SetFocusedOnGridKTGRowUCVersicherungDetailViewMessage(0));
    }
    
    /// <summary>
    /// Focus row 0 of the BVG grid only when ListBVG has rows.
    /// </summary>
    private void SetSelektierungAufErsteZeileBVG()
    {
        if (ListBVG.Count > 0)
            WeakReferenceMessenger.Default.Send(new SetFocusedOnGridBVGRowUCVersicherungDetailViewMessage(0));
    }
    

    /// <summary>
    /// Felder Visibility einstellen zu den VersicherungsArt
    /// </summary>
    private void SetAllFelderVisibilityNachVersicherungsArt()
    {
        // Every case only sets flags to true and never back to false. This method relies on
        // SetAllFelderVisibilityFalse having run first, otherwise flags from an earlier type would
        // remain. A type with no case changes nothing.
        switch (StartVersicherungsArt)
        {
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHVALV :
                VisibilityAHVALV = true;
                VisibilityMitgliederNr = true;
                VisibilitySubNr = true;
                VisibilityAusgleichskassenNr = true;
                break;
            
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK:
                VisibilityFAK = true;
                VisibilityMitgliederNr = true;
                VisibilitySubNr = true;
                VisibilityFAKAusgleichskassenNr = true;
                break;
            
            // UVG is the only type that shows the contract/sub-number label; UVGZ, KTG and BVG
            // show the plain contract-number label instead.
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG:
                VisibilityUVG = true;
                VisibilityKundenNr = true;
                VisibilityVersichererNr = true;
                VisibilityVertragsNr = true;
                VisibilityLabelVertragsSubNr = true;
                break;
            
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ:
                VisibilityUVGZ = true;
                VisibilityVersichererNr = true;
                VisibilityVertragsNr = true;
                VisibilityLabelVertragsNr = true;
                VisibilityKundenNr = true;
                break;
            
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG:
                VisibilityKTG = true;
                VisibilityVersichererNr = true;
                VisibilityVertragsNr = true;
                VisibilityLabelVertragsNr = true;
                VisibilityKundenNr = true;
                break;
            
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG:
                VisibilityBVG = true;
                VisibilityVersichererNr = true;
                VisibilityVertragsNr = true;
                VisibilityLabelVertragsNr = true;
                // This help label is a Visibility value rather than a bool, so the reset method
                // sets it to Collapsed rather than false.
                VisibilityLabelVertragsNrHelp = Visibility.Visible;
                VisibilityKundenNr = true;
                VisibilityBuchungskreis = true;
                break;
        }
    }

    /// <summary>
    /// Alle Felder auf False setzen
    /// </summary>
    private void SetAllFelderVisibilityFalse()
    {
        // Clears every flag that SetAllFelderVisibilityNachVersicherungsArt can set. A new flag
        // added there must also be reset here, or it will stay visible after the type changes.
        VisibilityAHVALV = false;
        VisibilityFAK = false;
        VisibilityUVG = false;
        VisibilityUVGZ = false;
        VisibilityKTG = false;
        VisibilityBVG = false;
        VisibilityMitgliederNr = false;
        VisibilitySubNr = false;
        VisibilityAusgleichskassenNr = false;
        VisibilityFAKAusgleichskassenNr = false;
        VisibilityVersichererNr = false;
        VisibilityVertragsNr = false;
        VisibilityLabelVertragsNr = false;
        VisibilityLabelVertragsNrHelp = Visibility.Collapsed;
        VisibilityLabelVertragsSubNr = false;
        VisibilityKundenNr = false;
        VisibilityBuchungskreis = false;
    }

    /// <summary>
    /// Position auf den Bildschirm laden
    /// </summary>
    private void RestoreFromXML(WIVersicherungDetailDetailView pWindow)
    {
        // Each type first gets a default window size, which the saved file can then override.
        var FileName = string.Empty;

        // AHVALV and FAK have no case. FileName stays empty, so nothing is read and the window
        // keeps the size it already had.
        switch (StartVersicherungsArt)
        {
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG :
                FileName = AALGlobal.GLBenutzerKonfiguartionsXmlLOVersicherungDetailDetailUVG;
                pWindow.Height = 300;
                pWindow.Width = 700;
                break;
            
            // UVGZ and KTG share one settings file and one default size.
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ :
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG :
                FileName = AALGlobal.GLBenutzerKonfiguartionsXmlLOVersicherungDetailDetailUVGZKTG;
                pWindow.Height = 330;
                pWindow.Width = 800;
                break;
            
            case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG:
                FileName = AALGlobal.GLBenutzerKonfiguartionsXmlLOVersicherungDetailDetailBVG;
                pWindow.Height = 270;
                pWindow.Width = 900;
                break;
        }
        
        if (!string.IsNullOrEmpty(FileName))
        {
            if (AALGlobal.FileExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + FileName))
            {
                try
                {
                    XmlReader Xr = XmlReader.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + FileName);
                    while (Xr.Read())
                    {
                        if (Xr.Name == "DXWindow")
                        {
                            pWindow.Width = Convert.ToDouble(Xr.GetAttribute("Width"));
                            pWindow.Height = Convert.ToDouble(Xr.GetAttribute("Height"));
                        }
                    }
                    Xr.Close();
                }
                catch (Exception ex)
                {
                    // Only the message is logged here. The window keeps the default size, or any
                    // size already read before the failure.
                    AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
                }
            }
        }
    }
    
    /// <summary>
    /// Position auf den Bildschirm sichern
    /// </summary>
    private void WriteToXML(WIVersicherungDetailDetailView pWindow)
    {
        var FileName = string.Empty;
        
        try
        {
            // The settings folder is created on first save, so RestoreFromXML can find the file
            // later.
            if (!AALGlobal.PathExist(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad))
                Directory.CreateDirectory(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad);

            // This mapping must match the one in RestoreFromXML. Otherwise a size saved under one
            // file name would never be read back.
            switch (StartVersicherungsArt)
            {
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG :
                    FileName = AALGlobal.GLBenutzerKonfiguartionsXmlLOVersicherungDetailDetailUVG;
                    break;
            
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVGZ :
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KTG :
                    FileName = AALGlobal.GLBenutzerKonfiguartionsXmlLOVersicherungDetailDetailUVGZKTG;
                    break;
                
                case AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG :
                    FileName = AALGlobal.GLBenutzerKonfiguartionsXmlLOVersicherungDetailDetailBVG;
                    break;
            }
                
            if (!string.IsNullOrEmpty(FileName))
            {
                // Overwrites any existing file for this type. AHVALV and FAK have no file, so no
                // size is saved for them.
                XmlWriter Xw = XmlWriter.Create(AALGlobal.GLBenutzerKonfiguartionsDevExpressPfad + @"\" + FileName);
                Xw.WriteStartElement("DXWindow");
                pWindow.WritePropertyToXML(Xw, FrameworkElement.WidthProperty, "Width");
                pWindow.WritePropertyToXML(Xw, FrameworkElement.HeightProperty, "Height");
                // Close flushes the writer and ends the open DXWindow element, which completes the
                // file that RestoreFromXML reads.
                Xw.Close();
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.Message, true);
        }
    }
    
    /// <summary>
    /// Starts editable and switches to display-only only when the user's permission for this object
    /// is exactly Anzeigen. The two flags are always kept as opposite values.
    /// </summary>
    private void SetNurAnzeigen()
    {
        NurAnzeigen = false;
        NurAnzeigenInvers = true;

        if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 601000, 601040)
            == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
        {
            NurAnzeigen = true;
            NurAnzeigenInvers = false;
        }
    }

    /// <summary>
    /// Reads NurAnzeigen, so it gives the right texts only after SetNurAnzeigen has run. Read-only
    /// users see Anzeigen and its shortcut; everyone else sees Aendern and its shortcut.
    /// </summary>
    private void SetToolTipText()
    {
        if (NurAnzeigen)
        {
            ButtonTextAendernAnzeigen = Res.BUT_Anzeigen;
            ButtonTextAendernAnzeigenShortcut = Res.BUT_Anzeigen_Shortcut;
        }
        else
        {
            ButtonTextAendernAnzeigen = Res.BUT_Aendern;
            ButtonTextAendernAnzeigenShortcut = Res.BUT_Aendern_Shortcut;
        }
    }
    /// <summary>
    /// A null Versicherung or an ID of 0 or less keeps the capture title. Only a saved record gets
    /// the show or change title, chosen by NurAnzeigen.
    /// </summary>
    private void SetTitel()
    {
        Text = Res.TXT_AHV_ALV_Erfassen;
        
        if (Versicherung != null)
        {
            if (Versicherung.AMAVEVersicherungID > 0)
            {
                if (NurAnzeigen)
                    Text = Res.TXT_AHV_ALV_Anzeigen;
                else
                    Text = Res.TXT_AHV_ALV_Aendern;
            }
        }
    }

    #endregion


}
