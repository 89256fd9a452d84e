/*
 * Builds the twelve monthly billing period records of one year in memory and writes them with a
 * single call to AMADBLOAbrechnungsPeriode.InsertList at the end. Each record gets the year, a
 * period number 1 to 12, the month name in German, French, Italian and English, status 0, the
 * first day of the month as start date, and an end date from
 * AOUCalculateDate.GetTheLastDayOfMonth. The method reads nothing from the database before
 * inserting. Every record is fully built before anything is written, so an exception while
 * building leaves the database untouched.
 */
using System;
using System.Collections.Generic;

namespace GalneLor.Utilities
{
    public static partial class AOLOTools
    {
        /// <summary>
        /// Eröffnung der Abrechnungsperioden für ein Jahr
        /// </summary>
        public static void AbrechungsperiodenEroeffnen(GalneLor.Datenbank.AOMandantLohnContextCore pContextMandantLohn, int pJahr)
        {
            // Collects all twelve records so that they reach InsertList together in one call, in
            // month order from period 1 to period 12.
            List<GalneLor.Model.AMAMOLOAbrechnungsPeriode> lAMADBLOAbrechnungsperiodeListe = new List<GalneLor.Model.AMAMOLOAbrechnungsPeriode>();
            // One local variable is reused for every month, but each block assigns it a fresh
            // instance before setting any fields.
            GalneLor.Model.AMAMOLOAbrechnungsPeriode lAMADBLOAbrechnungsperiode;
            
            // A new instance per month is required, because the list stores references: reusing
            // one object would leave twelve list entries that all point to the same record with
            // December's values.
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            // Every record of the batch carries the same year, taken unchanged from pJahr, so the
            // twelve periods are tied to that one year.
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            // The period number equals the calendar month number, so period 1 covers January and
            // the later blocks count up to 12 for December.
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 01;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "Januar";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Janvier";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Gennaio";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "January";
            // Every new period starts with status 0. The meaning of the other status values is
            // defined outside this method.
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            // The DateTime constructor throws ArgumentOutOfRangeException if pJahr lies outside 1
            // to 9999. This happens in the first block, before InsertList is reached, so nothing
            // is written.
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 01, 01);
            // AMAAPDatumVon is nullable, but it was set on the line above, so GetValueOrDefault
            // returns that date and not the default. The end date is whatever the helper derives
            // from the first of the month.
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            // Clearing the local does not touch the record that was just added, because the list
            // keeps its own reference. The next block replaces the local anyway.
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 02;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "Februar";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Février";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Febbraio";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "February";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            // February's end date comes from the helper rather than a fixed day, so its length for
            // a leap year and for a common year is left to AOUCalculateDate.
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 02, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 03;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "März";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Mars";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Marzo";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "March";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 03, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 04;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "April";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Avril";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Aprile";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "April";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            // Only the month argument changes from block to block, and it always matches the
            // period number set a few lines above.
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 04, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 05;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "Mai";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Mai";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Maggio";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "May";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 05, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 06;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "Juni";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Juin";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Giugno";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "June";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 06, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 07;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "Juli";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Juillet";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Luglio";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "July";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 07, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            // In C#, a leading zero does not make an integer literal octal, so 08 here and 09
            // further down are plain decimal eight and nine and compile as such.
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 08;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "August";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Août";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Agosto";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "August";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 08, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            // Period 9. Its pattern is the same as every other month: year, number, four names,
            // status 0, start on the first, end from the helper.
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 09;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "September";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Septembre ";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Settembre";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "September";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 09, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            // From October on, the period numbers are written without a leading zero. The values
            // are the same kind of decimal integers as 01 to 09.
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 10;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "Oktober";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Octobre";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Ottobre";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "October";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 10, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;
            
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 11;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "November";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Novembre";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Novembre";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "November";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            // The start date is built from the same pJahr as every other block, so all twelve
            // records fall within one calendar year.
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 11, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            lAMADBLOAbrechnungsperiode = null;

            // December is the last of the twelve blocks. After it, the list holds exactly twelve
            // entries, one per month.
            lAMADBLOAbrechnungsperiode = new GalneLor.Model.AMAMOLOAbrechnungsPeriode();
            lAMADBLOAbrechnungsperiode.AMAKJJahr = pJahr;
            lAMADBLOAbrechnungsperiode.AMAAPPeriodeID = 12;
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungDE = "Dezember";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungFR = "Décembre";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungIT = "Dicembre";
            lAMADBLOAbrechnungsperiode.AMAAPBezeichnungEN = "December";
            lAMADBLOAbrechnungsperiode.AMAAPStatus = 0;
            // December starts on the first of the twelfth month of pJahr. The following line lets
            // the helper derive its end date from that start.
            lAMADBLOAbrechnungsperiode.AMAAPDatumVon = new DateTime(pJahr, 12, 01);
            lAMADBLOAbrechnungsperiode.AMAAPDatumBis = AOUCalculateDate.GetTheLastDayOfMonth(lAMADBLOAbrechnungsperiode.AMAAPDatumVon.GetValueOrDefault());
            lAMADBLOAbrechnungsperiodeListe.Add(lAMADBLOAbrechnungsperiode);
            // After this line the local is null and unused. Only the list refers to the twelve
            // records from here on.
            lAMADBLOAbrechnungsperiode = null;

            // All twelve records are passed to InsertList in one call, together with the caller's
            // context and the literal flag true. What happens when periods for pJahr already exist
            // depends on InsertList and on the database, not on this method.
            GalneLor.Datenbank.AMADBLOAbrechnungsPeriode.InsertList(pContextMandantLohn, lAMADBLOAbrechnungsperiodeListe, true);
        }
    }
}
