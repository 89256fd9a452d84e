/*
 * Runs checks before payroll processing against the client's payroll database and returns what
 * they find as a list of validation messages. LohnverarbeitungValidierung opens one mandant
 * context and checks its connection. It then calls ValidierungLohnart, ValidierungMitarbeiter and
 * ValidierungVersicherung in that order, passing all of them the same context, and appends each
 * list they return. Each check calls a CheckExist query, and when that returns 0 it adds one
 * message built by AOLOTools.GetLohnlaufValidierungsMeldungen from an empty parameter object and a
 * fixed number. Any exception is logged at error level and rethrown, so a caller gets either the
 * whole list or an exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using DevExpress.Xpf.Dialogs;
using DevExpress.Xpf.Grid;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;

namespace GalneLor.Lohn
{
    /// <summary>
    /// Keeps no state; each call of LohnverarbeitungValidierung opens and disposes its own database
    /// context.
    /// </summary>
    public static class AOLOValidierungLohnverarbeitung
    {
        public static List<AALValidierungsMeldung> LohnverarbeitungValidierung()
        {
            // Collects the messages in call order: wage-type messages first, then employee
            // messages, then insurance messages.
            List<AALValidierungsMeldung> _AktuellVerrechnungsMeldungListe = new List<AALValidierungsMeldung>();

            List<AALValidierungsMeldung>? _VerarbeitungValidierungsMeldungListe = null;

            try
            {
                // The context is disposed when this block ends, so all three checks must run
                // inside it; they receive it as a parameter and do not open their own.
                using (AOMandantLohnContextCore _AOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(_AOMandantLohnContextCore);

                    // Wichtige Lohnarten prüfen vorhanden
                    _VerarbeitungValidierungsMeldungListe = null;
                    _VerarbeitungValidierungsMeldungListe = AOLOValidierungLohnverarbeitung.ValidierungLohnart(_AOMandantLohnContextCore);

                    if (_VerarbeitungValidierungsMeldungListe != null) { _AktuellVerrechnungsMeldungListe.AddRange(_VerarbeitungValidierungsMeldungListe); }

                    // Wichtige Mitarbeiter prüfen vorhanden
                    _VerarbeitungValidierungsMeldungListe = null;
                    _VerarbeitungValidierungsMeldungListe = AOLOValidierungLohnverarbeitung.ValidierungMitarbeiter(_AOMandantLohnContextCore);

                    if (_VerarbeitungValidierungsMeldungListe != null) { _AktuellVerrechnungsMeldungListe.AddRange(_VerarbeitungValidierungsMeldungListe); }

                    // Wichtige Versicherung prüfen vorhanden
                    _VerarbeitungValidierungsMeldungListe = null;
                    _VerarbeitungValidierungsMeldungListe = AOLOValidierungLohnverarbeitung.ValidierungVersicherung(_AOMandantLohnContextCore);

                    if (_VerarbeitungValidierungsMeldungListe != null) { _AktuellVerrechnungsMeldungListe.AddRange(_VerarbeitungValidierungsMeldungListe); }
                }
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception rather than any wrapper before the
                // exception goes on to the caller.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }

            // This list is empty when no CheckExist call returned 0.
            return _AktuellVerrechnungsMeldungListe;
        }

        // Methode : Prüfung ob alle wichtigsten Lohnarten vorhanden sind.
        private static List<AALValidierungsMeldung> ValidierungLohnart(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Holds at most one message, because only one wage-type check is made, for the year in
            // AALGlobal.GLLOKalenderJahr.
            List<AALValidierungsMeldung> _AALValidierungsMeldungListe = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _AALValidierungsMeldung = null;

            try
            {
                // Brutto-Lohn
                if (AMADBLOLohnart.CheckExist(pContextMandantLohn, AALGlobal.GLLOKalenderJahr) == 0)
                {
                    // A CheckExist result of 0 for the global calendar year leads to message
                    // number 20000; any other result adds nothing.
                    _AALValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 20000);
                    _AALValidierungsMeldungListe.Add(_AALValidierungsMeldung);
                    _AALValidierungsMeldung = null;
                }

                
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }

            return _AALValidierungsMeldungListe;
        }

        // Methode : Prüfung ob alle wichtigsten Mitarbeiter vorhanden sind.
        private static List<AALValidierungsMeldung> ValidierungMitarbeiter(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Holds at most one message; unlike the wage-type and insurance checks, the employee
            // check takes no year.
            List<AALValidierungsMeldung> _AALValidierungsMeldungListe = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _AALValidierungsMeldung = null;
            
            try
            {
                if (AMADBLOMitarbeiter.CheckExist(pContextMandantLohn) == 0)
                {
                    // Number 20010 is used when CheckExist on employees returns 0.
                    _AALValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 20010);
                    _AALValidierungsMeldungListe.Add(_AALValidierungsMeldung);
                    _AALValidierungsMeldung = null;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                throw ex;
            }

            return _AALValidierungsMeldungListe;
        }

        // Methode : Prüfung ob alle wichtigsten Versicherung vorhanden sind.
        private static List<AALValidierungsMeldung> ValidierungVersicherung(AOMandantLohnContextCore pContextMandantLohn)
        {
            // Can hold up to three messages, because the AHV, FAK and UVG checks are independent
            // and a missing one does not stop the others.
            List<AALValidierungsMeldung> _AALValidierungsMeldungListe = new List<AALValidierungsMeldung>();

            AALValidierungsMeldung? _AALValidierungsMeldung = null;
            
            try
            {
                // AHV
                if (AMADBLOVersicherung.CheckExist(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV) == 0)
                {
                    // Each insurance kind is checked for the global calendar year and gets its own
                    // number: 20020 for AHV, 20030 for FAK and 20040 for UVG.
                    _AALValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 20020);
                    _AALValidierungsMeldungListe.Add(_AALValidierungsMeldung);
                    _AALValidierungsMeldung = null;
                }

                // FAK
                if (AMADBLOVersicherung.CheckExist(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.FAK) == 0)
                {
                    _AALValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 20030);
                    _AALValidierungsMeldungListe.Add(_AALValidierungsMeldung);
                    _AALValidierungsMeldung = null;
                }

                // UVG
                if (AMADBLOVersicherung.CheckExist(pContextMandantLohn, AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.UVG) == 0)
                {
                    _AALValidierungsMeldung = AOLOTools.GetLohnlaufValidierungsMeldungen(new AALValidierungsMeldungParameter(), 20040);
                    _AALValidierungsMeldungListe.Add(_AALValidierungsMeldung);
                    _AALValidierungsMeldung = null;
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
                // Rethrowing after the log entry means a failure in one insurance check discards
                // the messages already collected for the others.
                throw;
            }

            return _AALValidierungsMeldungListe;
        }
    }
}
