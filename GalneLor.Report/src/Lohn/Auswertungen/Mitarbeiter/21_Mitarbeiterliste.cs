/*
 * Builds the data source for an employee list report from a selection record. It loads the
 * calendar year and the company address for the client given in the selection. Employees come
 * either from a fixed list or from a status query, which can be narrowed by department, group and
 * QST filters. They are then sorted and converted into MitarbeiterEinfach rows. The single
 * Mitarbeiterliste is returned inside ListeMitarbeiterliste, which supplies display names to the
 * DevExpress report designer, and errors are logged and leave that list empty.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report.Center.Unternehmen;
using GalneLor.Report.Lohn.Kalenderjahr;
using GalneLor.Report.Lohn.Mitarbeiter;
using GalneLor.Resources.Resources;
using DevExpress.Data;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Report.Lohn.Auswertungen.Mitarbeiter
{
    public class Mitarbeiterliste
    {
        /// <summary>
        /// Fills every member with an empty instance so a fresh record has non-null members for
        /// binding.
        /// </summary>
        public Mitarbeiterliste()
        {
            AktuellesKalenderjahr = new Kalenderjahr.Kalenderjahr();
            Unternehmensadresse = new Center.Unternehmen.Unternehmensadresse();
            ListeMitarbeiter = new();
        }

        public GalneLor.Report.Lohn.Kalenderjahr.Kalenderjahr AktuellesKalenderjahr { get; set; }
        public Center.Unternehmen.Unternehmensadresse Unternehmensadresse { get; set; }
        public List<GalneLor.Report.Lohn.Mitarbeiter.MitarbeiterEinfach> ListeMitarbeiter { get; set; }

        /// <summary>
        /// Returns a list with exactly one Mitarbeiterliste on success and an empty list after an
        /// exception.
        /// </summary>
        public static List<Mitarbeiterliste> GetDatenMitarbeiterliste(AALStrukRepSelektionMitarbeiterstammblatt pStrukRepSelektionMitarbeiterstammblatt)
        {
            ListeMitarbeiterliste _listeMitarbeiterliste = new();

            Mitarbeiterliste mMitarbeiterliste = new();

            List<AMAMOLOMitarbeiter>? lMitarbeiter = null;
            List<AMAMOLOMitarbeiter>? lMitarbeiterSortiert = null;

            try
            {
                using (AOMandantLohnContextCore _db = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_db);

                    // Only the year from the selection is passed; the description is left empty.
                    mMitarbeiterliste.AktuellesKalenderjahr = GalneLor.Report.Lohn.Kalenderjahr.Kalenderjahr.GetDatenKalenderjahr(_db, new AMAMOLOKalenderjahr() { AMAKJJahr = pStrukRepSelektionMitarbeiterstammblatt.Kalenderjahr, AMAKJBezeichnung = string.Empty });

                    // The client ID here comes from the selection, not from the global current
                    // client.
                    mMitarbeiterliste.Unternehmensadresse = GalneLor.Report.Center.Unternehmen.Unternehmensadresse.GetDatenUnternehmensAdresse(new AAPMOMandant() { AAPMAMandantID = pStrukRepSelektionMitarbeiterstammblatt.MandantID }, true);

                    // Selection value 3 copies the supplied employees as they are; the department,
                    // group and QST filters below run only on the queried branch.
                    if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == 3)  // === Fixe Selektion
                    {
                        lMitarbeiter = new List<AMAMOLOMitarbeiter>(pStrukRepSelektionMitarbeiterstammblatt.ListSelekterteMitarbeiter);
                    }
                    else
                    {
                        // Maps the selection to the status code for the query: current → 2, left →
                        // 3, all in the year → 1, entry and exit in the year → 4; any other value
                        // keeps 0.
                        int? mitarbeiterAuswahlStatus = 0;

                        if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == (int)AALEnumRepSelektionMitarbeiterstammblatt.SelMitarbeiter.AktuelleMitarbeiter)
                            mitarbeiterAuswahlStatus = 2;

                        if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == (int)AALEnumRepSelektionMitarbeiterstammblatt.SelMitarbeiter.AusgetreteneMitarbeiter)
                            mitarbeiterAuswahlStatus = 3;

                        if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == (int)AALEnumRepSelektionMitarbeiterstammblatt.SelMitarbeiter.AlleMitarbeiterImAnwendungsjahr)
                            mitarbeiterAuswahlStatus = 1;

                        if (pStrukRepSelektionMitarbeiterstammblatt.SelektionMitarbeiter == (int)AALEnumRepSelektionMitarbeiterstammblatt.SelMitarbeiter.MitEintrittUndAustrittImAnwendungsjahr)
                            mitarbeiterAuswahlStatus = 4;

                        // The query also receives the reference date and the from/to dates of the
                        // selection.
                        lMitarbeiter = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllMitAuswahlStatus(_db, (int)mitarbeiterAuswahlStatus, pStrukRepSelektionMitarbeiterstammblatt.Stichtag, pStrukRepSelektionMitarbeiterstammblatt.VonDatum, pStrukRepSelektionMitarbeiterstammblatt.BisDatum));

                        if (lMitarbeiter != null)
                        {
                            // Each filter with a positive ID narrows the previous result, so
                            // AbteilungID 5 together with GruppeID 2 keeps only employees matching
                            // both.
                            if (pStrukRepSelektionMitarbeiterstammblatt.AbteilungID > 0)
                            {
                                lMitarbeiter = new List<AMAMOLOMitarbeiter>(lMitarbeiter.Where(w => w.AMAMIAbteilungID == pStrukRepSelektionMitarbeiterstammblatt.AbteilungID));
                            }
                            if (pStrukRepSelektionMitarbeiterstammblatt.GruppeID > 0)
                            {
                                lMitarbeiter = new List<AMAMOLOMitarbeiter>(lMitarbeiter.Where(w => w.AMAMIGruppeID == pStrukRepSelektionMitarbeiterstammblatt.GruppeID));
                            }
                            if (pStrukRepSelektionMitarbeiterstammblatt.QSTID > 0)
                            {
                                // Any positive QSTID other than QstPflichtig keeps only employees
                                // whose AMAMIQSTPlichtig flag is false.
                                bool _qstPflichtig = false;
                                if (pStrukRepSelektionMitarbeiterstammblatt.QSTID == (int)AALEnumRepSelektionMitarbeiterstammblatt.SelQSTPflichtig.QstPflichtig)
                                {
                                    _qstPflichtig = true;
                                }
                                lMitarbeiter = new List<AMAMOLOMitarbeiter>(lMitarbeiter.Where(w => w.AMAMIQSTPlichtig == _qstPflichtig));
                            }
                        }
                    }

                    // Name sorting uses first name and then personnel number as tie-breakers; any
                    // other Sortierung value sorts by personnel number only.
                    if (pStrukRepSelektionMitarbeiterstammblatt.Sortierung == (int)AALEnumRepSelektionMitarbeiterstammblatt.SelSortierung.Name)
                    {
                        lMitarbeiterSortiert = new List<AMAMOLOMitarbeiter>(lMitarbeiter.OrderBy(o => o.AMAMIName).ThenBy(o => o.AMAMIVorname).ThenBy(o => o.AMAMIPersonalnummer));
                    }
                    else
                    {
                        lMitarbeiterSortiert = new List<AMAMOLOMitarbeiter>(lMitarbeiter.OrderBy(o => o.AMAMIPersonalnummer));
                    }

                    // The rows are built from the sorted list, so the report keeps that order.
                    mMitarbeiterliste.ListeMitarbeiter = GalneLor.Report.Lohn.Mitarbeiter.MitarbeiterEinfach.GetDatenListMitarbeiter(_db, lMitarbeiterSortiert);

                    _listeMitarbeiterliste.Add(mMitarbeiterliste);
                }
            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return _listeMitarbeiterliste;
        }
    }

    /// <summary>
    /// Typed list used as the report data source, giving the DevExpress designer its source and
    /// field names.
    /// </summary>
    public class ListeMitarbeiterliste : List<Mitarbeiterliste>, IDisplayNameProvider
    {

        string IDisplayNameProvider.GetDataSourceDisplayName()
        {
            return AOResource.TXT_Mitarbeiterliste;
        }

        string IDisplayNameProvider.GetFieldDisplayName(string[] fieldAccessors)
        {
            // Only the last part of the field path is translated, so a nested field shows under
            // its own name.
            return AORETool.GetReportFieldName(fieldAccessors[fieldAccessors.Length - 1]);
        }
    }
}
