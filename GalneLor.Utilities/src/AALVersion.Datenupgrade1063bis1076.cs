/*
 * Runs one-time data migrations on the mandant payroll database, one method per version step. Each
 * method opens its own context from the global connection string and checks that the connection is
 * open. It then rewrites rows, either by loading entities and passing them to the data-access
 * Update/Insert calls or by running a raw SQL UPDATE, and finally calls SaveChanges before the
 * context is disposed. The methods share no state, so a step that throws leaves the changes of
 * steps that already finished in place. Some steps read fields that an earlier step or the same
 * step then clears, so each must run once and in numeric order.
 */
using System;
using System.Collections.Generic;

using Microsoft.EntityFrameworkCore;

using GalneLor.Model;
using GalneLor.Datenbank;
using GalneLor.Global;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Statische Klasse AALVersion
    /// </summary>
    public static partial class AALVersion
    {
        /// <summary>
        /// Moves the weekly working time and lesson count from every workplace row into a new
        /// detail row, then clears both fields on the workplace. For example, workplace 5 with 42
        /// hours and no lessons yields a detail row (5, 42, null), and the workplace is left with
        /// null, null.
        /// </summary>
        public static void Version_1063_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            // The catch rethrows, so any failure reaches the caller after the using block has
            // disposed the context.
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    List<AMAMOLOMandantArbeitsstaette> listMandantArbeitsstaette = new List<AMAMOLOMandantArbeitsstaette>(AMADBLOMandantArbeitsstaette.SelectAll(DBMandant));
                    // An empty workplace table inserts nothing, but SaveChanges below still runs
                    // with no pending changes.
                    if (listMandantArbeitsstaette != null && listMandantArbeitsstaette.Count > 0)
                    {
                        foreach (AMAMOLOMandantArbeitsstaette MandantArbeitsstaette in listMandantArbeitsstaette)
                        {
                            //Neuen MandantArbeitsstaetteDetail anlegen
                            AMAMOLOMandantArbeitsstaetteDetail MandantArbeitsstaetteDetail = new AMAMOLOMandantArbeitsstaetteDetail()
                            {
                                AMAASArbeitsstaetteID = MandantArbeitsstaette.AMAASArbeitsstaetteID,
                                AMAADArbeitsZeitProWoche = MandantArbeitsstaette.AMAASArbeitsZeitProWoche,
                                AMAADLektionenProWoche = MandantArbeitsstaette.AMAASLektionenProWoche != null ? (decimal?)MandantArbeitsstaette.AMAASLektionenProWoche : null
                            };

                            // The detail row already holds its copies from the initializer, so
                            // nulling the workplace fields afterwards does not change what is
                            // inserted.
                            AMADBLOMandantArbeitsstaetteDetail.Insert(DBMandant, MandantArbeitsstaetteDetail);

                            //MandantArbeitsstaette updaten
                            MandantArbeitsstaette.AMAASArbeitsZeitProWoche = null;
                            MandantArbeitsstaette.AMAASLektionenProWoche = null;

                            // The cleared workplace goes through the same context as the new
                            // detail row, so both are part of the single SaveChanges after the
                            // loop.
                            AMADBLOMandantArbeitsstaette.Update(DBMandant, MandantArbeitsstaette, true);
                        }
                    }

                    // Called once after the loop, so whatever the data-access calls left pending
                    // in this context is written together.
                    DBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Points every employee row at workplace detail 1, with no filter, and overwrites any
        /// detail ID that is already set.
        /// </summary>
        public static void Version_1064_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    string SqlStatment = "Update AMALOMitarbeiter set AMAMIArbeitsstaetteDetailID=1";
                    // ExecuteSqlRaw sends the statement at once and bypasses change tracking, so
                    // the following SaveChanges has nothing from this update to write.
                    DBMandant.Database.ExecuteSqlRaw(SqlStatment);

                    DBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern as the 1064 step, applied to every payroll row's workplace detail ID.
        /// </summary>
        public static void Version_1066_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    string SqlStatment = "Update AMALOLohndatenMitarbeiter set AMALMArbeitsstaetteDetailID=1";
                    DBMandant.Database.ExecuteSqlRaw(SqlStatment);

                    DBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern again, applied to every withholding-tax row of an employee.
        /// </summary>
        public static void Version_1068_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    string SqlStatment = "Update AMALOMitarbeiterQST set AMAMQArbeitsstaetteDetailID=1";
                    DBMandant.Database.ExecuteSqlRaw(SqlStatment);

                    DBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one wage-year row per employee and per calendar year. It copies the AHV and ALV
        /// special-case flags and the FAK exemption from that year's newest payroll, or from the
        /// employee record when that year has no payroll, and then clears the flags on the
        /// employee. Example: 2 years and 3 employees give 6 rows; an employee with a payroll only
        /// in the first year gets the first year's flags from that payroll and the second year's
        /// from the employee record.
        /// </summary>
        public static void Version_1070_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    List<AMAMOLOKalenderjahr> listKalenderjahr = new List<AMAMOLOKalenderjahr>(AMADBLOKalenderjahr.SelectAll(DBMandant));

                    //LohnjahrArbeitsstaette anlegen mit den noch aktuellen Daten aus Mitarbeiter
                    if (listKalenderjahr != null && listKalenderjahr.Count > 0)
                    {
                        // Employees are loaded only when at least one calendar year exists; with
                        // no years the step changes nothing and skips SaveChanges.
                        List<AMAMOLOMitarbeiter> listMitarbeiter = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllForXML(DBMandant));

                        if (listMitarbeiter != null && listMitarbeiter.Count > 0)
                        {
                            foreach (AMAMOLOMitarbeiter Mitarbeiter in listMitarbeiter)
                            {
                                List<AMAMOLOMitarbeiterLohnjahr> listMitarbeiterLohnjahr = new List<AMAMOLOMitarbeiterLohnjahr>();

                                foreach (AMAMOLOKalenderjahr Kalenderjahr in listKalenderjahr)
                                {
                                    AMAMOLOMitarbeiterLohnjahr MitarbeiterLohnjahr = new AMAMOLOMitarbeiterLohnjahr
                                    {
                                        AMAKJJahr = Kalenderjahr.AMAKJJahr,
                                        AMAMIMitarbeiterID = Mitarbeiter.AMAMIMitarbeiterID
                                    };

                                    // A null result means the employee has no payroll in that
                                    // year, which selects the fallback branch below.
                                    AMAMOLOLohndatenMitarbeiter? LohndatenMitarbeiter = AMADBLOLohndatenMitarbeiter.SelectNeusteLohnabrechnungMitarbeierImLohnjahr(DBMandant, Kalenderjahr.AMAKJJahr, Mitarbeiter.AMAMIMitarbeiterID);

                                    if (LohndatenMitarbeiter != null)
                                    {
                                        MitarbeiterLohnjahr.AMAMLJAHVSonderfall = LohndatenMitarbeiter.AMALMAHVSonderfall;
                                        MitarbeiterLohnjahr.AMAMLJALVSonderfall = LohndatenMitarbeiter.AMALMALVSonderfall;
                                        MitarbeiterLohnjahr.AMAMLJFAKBefreitePerson = LohndatenMitarbeiter.AMALMFAKBefreitePerson;
                                        // The waiver flag starts as false on every new wage-year
                                        // row, whichever source supplies the other flags.
                                        MitarbeiterLohnjahr.AMAMLJAHVFreibetragVerzicht = false;
                                    }
                                    else
                                    {
                                        MitarbeiterLohnjahr.AMAMLJAHVSonderfall = Mitarbeiter.AMAMIAHVSonderfall;
                                        MitarbeiterLohnjahr.AMAMLJALVSonderfall = Mitarbeiter.AMAMIALVSonderfall;
                                        MitarbeiterLohnjahr.AMAMLJFAKBefreitePerson = Mitarbeiter.AMAMIFAKBefreitePerson;
                                        MitarbeiterLohnjahr.AMAMLJAHVFreibetragVerzicht = false;
                                    }

                                    listMitarbeiterLohnjahr.Add(MitarbeiterLohnjahr);
                                }

                                // The list is non-empty whenever the outer check found years,
                                // because every year adds exactly one row per employee.
                                if (listMitarbeiterLohnjahr != null && listMitarbeiterLohnjahr.Count > 0)
                                {
                                    AMADBLOMitarbeiterLohnjahr.InsertList(DBMandant, listMitarbeiterLohnjahr, true);
                                }

                                // Mitarbeiter Felder entfernen

                                Mitarbeiter.AMAMIAHVSonderfall = false;
                                // These fields are cleared only after all years were built,
                                // because the fallback branch reads them; clearing first would
                                // store false in every year without a payroll, and a second run
                                // would read the cleared values.
                                Mitarbeiter.AMAMIALVSonderfall = false;
                                Mitarbeiter.AMAMIFAKBefreitePerson = false;
                                AMADBLOMitarbeiter.Update(DBMandant, Mitarbeiter, true);
                            }
                        }

                        // Sits inside the calendar-year check, so nothing is saved when there are
                        // no years.
                        DBMandant.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs two raw updates on payroll rows: it resets the AHV allowance waiver to 0 on every
        /// row, then sets workplace detail 1 only where the detail ID is null or 0.
        /// </summary>
        public static void Version_1071_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    // AHVFreibetragVerzicht auf false setzen
                    string SqlStatment = "Update AMALOLohndatenMitarbeiter set AMALMAHVFreibetragVerzicht=0";
                    DBMandant.Database.ExecuteSqlRaw(SqlStatment);

                    DBMandant.SaveChanges();

                    // Arbeitsstaette auf 1 setzen wenn Leer
                    SqlStatment = "Update AMALOLohndatenMitarbeiter set AMALMArbeitsstaetteDetailID=1 where (AMALMArbeitsstaetteDetailID IS NULL or AMALMArbeitsstaetteDetailID=0)";
                    // Unlike the 1066 step, rows that already have a detail ID keep it; for
                    // example, 3 stays 3, while null and 0 both become 1.
                    DBMandant.Database.ExecuteSqlRaw(SqlStatment);

                    DBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gives every mandant payroll setting with no contribution control mode the NurANBeitraege
        /// mode.
        /// </summary>
        public static void Version_1072_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    // Beitragssteuerungs Art von NULL umsetzen auf Brutto
                    List<AMAMOLOMandantLohn> listMandantLohn = new List<AMAMOLOMandantLohn>(AMADBLOMandantLohn.SelectAll(DBMandant));

                    foreach (AMAMOLOMandantLohn MandantLohn in listMandantLohn)
                    {
                        // Existing non-null modes are kept, but every row is still passed to
                        // Update, changed or not.
                        if (MandantLohn.AMAMLBuchungsbelegBeitragssteuerung == null)
                        {
                            MandantLohn.AMAMLBuchungsbelegBeitragssteuerung = (int)AMAMOLOMandantLohn.AMAMOEnumBuchungsbelegBeitragsteuerung.NurANBeitraege;
                        }

                        AMADBLOMandantLohn.Update(DBMandant, MandantLohn, true);
                    }

                    DBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sets the AHV liability on every payroll row, with no filter.
        /// </summary>
        public static void Version_1073_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    // AHV-Pflichtigkeit in Mitarbeiter-Lohn immer auf 'Normal' setzen 
                    string SqlStatment = "Update AMALOLohndatenMitarbeiter set AMALMAHVPflichtigkeit=" + ((int)AMAMOLOLohndatenMitarbeiter.AALEnumAHVALVPflichtig.Pflichtig).ToString();
                    // The value in the statement is the integer of the Pflichtig enum member,
                    // turned into text, so every row gets that same number.
                    DBMandant.Database.ExecuteSqlRaw(SqlStatment);

                    DBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Derives the allowance rate type for child and training allowances from the older
        /// by-count flags, and sets six age bounds to 0 on every FAK rate row.
        /// </summary>
        public static void Version_1075_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    // KinderZulageAnzahlAktiv und AusbildungsZulagenAktiv ist vorhanden
                    // VersicherungFAKAnsatzArt hinzugefügt im Model Bubble festlegen
                    List<AMAMOLOVersicherungFAKAnsatz> listVersicherungFAKAnsatz = new List<AMAMOLOVersicherungFAKAnsatz>(AMADBLOVersicherungFAKAnsatz.SelectAll(DBMandant));

                    foreach (AMAMOLOVersicherungFAKAnsatz VersicherungFAKAnsatz in listVersicherungFAKAnsatz)
                    {
                        // Only a flag of true maps to UnterscheidungNachAnzahlKinder; both null
                        // and false map to NichtDefiniert.
                        if (VersicherungFAKAnsatz.AMAVEFKinderZulageAnzahlAktiv == null)
                        {
                            VersicherungFAKAnsatz.AMAVEFKinderZulageAnsatzArt = (int)AMAMOLOVersicherungFAKAnsatz.AMAMOEnumFAKAnsatzArt.NichtDefiniert;
                        }
                        else if (VersicherungFAKAnsatz.AMAVEFKinderZulageAnzahlAktiv == true)
                        {
                            VersicherungFAKAnsatz.AMAVEFKinderZulageAnsatzArt = (int)AMAMOLOVersicherungFAKAnsatz.AMAMOEnumFAKAnsatzArt.UnterscheidungNachAnzahlKinder;
                        }
                        else
                        {
                            VersicherungFAKAnsatz.AMAVEFKinderZulageAnsatzArt = (int)AMAMOLOVersicherungFAKAnsatz.AMAMOEnumFAKAnsatzArt.NichtDefiniert;
                        }

                        // The training allowance type uses the same mapping as the child allowance
                        // type above, driven by its own flag.
                        if (VersicherungFAKAnsatz.AMAVEFAusbildungsZulageAnzahlAktiv == null)
                        {
                            VersicherungFAKAnsatz.AMAVEFAusbildungsZulageAnsatzArt = (int)AMAMOLOVersicherungFAKAnsatz.AMAMOEnumFAKAnsatzArt.NichtDefiniert;
                        }
                        else if (VersicherungFAKAnsatz.AMAVEFAusbildungsZulageAnzahlAktiv == true)
                        {
                            VersicherungFAKAnsatz.AMAVEFAusbildungsZulageAnsatzArt = (int)AMAMOLOVersicherungFAKAnsatz.AMAMOEnumFAKAnsatzArt.UnterscheidungNachAnzahlKinder;
                        }
                        else
                        {
                            VersicherungFAKAnsatz.AMAVEFAusbildungsZulageAnsatzArt = (int)AMAMOLOVersicherungFAKAnsatz.AMAMOEnumFAKAnsatzArt.NichtDefiniert;
                        }
                        // Kinderzulagen null auf 0 setzen
                        VersicherungFAKAnsatz.AMAVEFKinderZulage1AlterVon = 0;
                        // These bounds are set to 0 on every row, including rows that already held
                        // an age value, not only on rows where it was null.
                        VersicherungFAKAnsatz.AMAVEFKinderZulage1AlterBis = 0;
                        VersicherungFAKAnsatz.AMAVEFKinderZulage2AlterBis = 0;

                        VersicherungFAKAnsatz.AMAVEFAusbildungsZulage1AlterVon = 0;
                        VersicherungFAKAnsatz.AMAVEFAusbildungsZulage1AlterBis = 0;
                        VersicherungFAKAnsatz.AMAVEFAusbildungsZulage2AlterBis = 0;

                        AMADBLOVersicherungFAKAnsatz.Update(DBMandant, VersicherungFAKAnsatz, true);
                    }

                    DBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// For every child row, copies the general allowance mode and value into the
        /// training-allowance fields, overwriting whatever training values the row held. For
        /// example, a child with mode M and value 200 ends with training mode M and training value
        /// 200.
        /// </summary>
        public static void Version_1076_Datenupgrade_Core(AAPMOMandant pMandant)
        {
            try
            {
                using (AOMandantLohnContextCore DBMandant = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandant);

                    List<AMAMOLOMitarbeiterKind> listMitarbeiterKind = new List<AMAMOLOMitarbeiterKind>(AMADBLOMitarbeiterKind.SelectAll(DBMandant));

                    // Kinderzulagen null auf vorhandenNormal setzen
                    foreach (AMAMOLOMitarbeiterKind MitarbeiterKind in listMitarbeiterKind)
                    {
                        MitarbeiterKind.AMAMKZulageModusAusbildung = MitarbeiterKind.AMAMKZulageModus;
                        MitarbeiterKind.AMAMKZulageWertAusbildung = MitarbeiterKind.AMAMKZulageWert;


                        AMADBLOMitarbeiterKind.Update(DBMandant, MitarbeiterKind, true);

                    }

                    // One SaveChanges after the loop writes the updates that were collected for
                    // every child row.
                    DBMandant.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
