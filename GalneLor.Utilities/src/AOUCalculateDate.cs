using GalneLor.Global;
using System;
using System.Diagnostics;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Date helpers for pay periods. Day counts follow a 30-day month convention unless a pro-rata
    /// method says otherwise.
    /// </summary>
    public static class AOUCalculateDate
    {
        /// <summary>
        /// Gibt das erste Datum des Monats im angegebenen Datum zurück.
        /// (Uhrzeit ignorieren, nur das Datum ist wichtig)
        /// </summary>
        /// <param name="givenDate">Beliebiges Datum im gewünschten Monat.</param>
        /// <returns>Erste Tag des Monats</returns>
        public static DateTime GetFirstDayOfMonth(DateTime givenDate)
        {
            // Drops the time of day, so the result is always midnight on day 1.
            return new DateTime(givenDate.Year, givenDate.Month, 1);
        }
        /// <summary>
        /// Gibt das letzte Datum des Monats im angegebenen Datum zurück.
        /// (Uhrzeit ignorieren, nur das Datum ist wichtig)
        /// </summary>
        /// <param name="givenDate">Beliebiges Datum im gewünschten Monat.</param>
        /// <returns>Letzter Tag des Monats</returns>
        public static DateTime GetTheLastDayOfMonth(DateTime givenDate)
        {
            // Going to day 1 of the next month and stepping back one day handles 28- to 31-day
            // months and leap years without a lookup. For example, 15 Feb 2024 gives 29 Feb 2024.
            DateTime result = GetFirstDayOfMonth(givenDate);
            //go to the first day of the next month
            result = result.AddMonths(1);
            //subtract one day
            return result.AddDays(-1);
        }
        /// <summary>
        /// Get the ages
        /// </summary>
        /// <param name="pGeburtsdatum">Birthday Datetime</param>
        /// <param name="pReferenzDatum">Reference Datetime</param>
        /// <returns>Age</returns>
        public static int GetAlter(this DateTime pGeburtsdatum, DateTime pReferenzDatum)
        {
            // Both values are wrapped as DateTimeOffset so one routine serves both types. Only
            // Year, Month and Day are compared.
            return GetAlter(new DateTimeOffset(pGeburtsdatum), new DateTimeOffset(pReferenzDatum));
        }
        /// <summary>
        /// Get the ages
        /// </summary>
        /// <param name="pGeburtsdatum">Birthday Datetimeoffset</param>
        /// <param name="pReferenzDatum">Reference Datetimeoffset</param>
        /// <returns>Age</returns>
        public static int GetAlter(this DateTimeOffset pGeburtsdatum, DateTimeOffset pReferenzDatum)
        {
            // Starts from the year difference and takes one off when the birthday has not yet come
            // in the reference year. For example, born 10 May 1990 with reference 9 May 2020 gives
            // 30 - 1 = 29. A year difference of zero or less is returned unchanged.
            int age = pReferenzDatum.Year - pGeburtsdatum.Year;
            if ((pReferenzDatum.Month < pGeburtsdatum.Month
                || (pReferenzDatum.Month == pGeburtsdatum.Month && pReferenzDatum.Day < pGeburtsdatum.Day))
                && age > 0)
            {
                age -= 1;
            }
            return age;
        }
        /// <summary>
        /// Setizt den Tag auf max. 30
        /// </summary>
        /// <param name="pMonat">Eingabe des Monat</param>
        /// <param name="pTag">Eigabe des Tages</param>
        /// <returns>Tag auf 30 gesetzt</returns>
        public static int SetDayTo30(int pMonat, int pTag)
        {
            // Caps the day to a 30-day month. Day 31 becomes 30, and day 28 or 29 in February
            // becomes 30, so a full February counts like any full month. Other days pass through
            // unchanged.
            int result = pTag;
            if (pTag > 30)
            {
                result = 30;
            }
            else if (pMonat == 2)
            {
                if (pTag == 28 || pTag == 29)
                {
                    result = 30;
                }
            }
            return result;
        }

        /// <summary>
        /// Ermittelt an Hand der Prorata-Methode die Anzahl Tage bzw. Tage im Monat zurück.
        /// </summary>
        /// <param name="pJahr">Jahreszahl</param>
        /// <param name="pMonat">Monat welcher geprüft wird</param>
        /// <param name="pTag">Monatstage</param>
        /// <param name="pProRataMethode">Prorata-Methode</param>
        /// <returns>AALStrukAnzahlTageProRataOUT</returns>
        public static AALStrukAnzahlTageProRataOUT SetDayTo30(int pJahr, int pMonat, int pTag, int pProRataMethode)
        {
            // AnzahlTage starts as the given day. Method codes other than 1, 2 or 3 leave
            // AnzahlTageImMonat at its default value.
            AALStrukAnzahlTageProRataOUT result = new AALStrukAnzahlTageProRataOUT();
            result.AnzahlTage = pTag;
            if (pProRataMethode == 1)
            {
                //Methode 1
                result.AnzahlTageImMonat = 30;
                // Method 1 treats every month as 30 days and caps the day the same way as the
                // two-argument overload.
                if (pTag > 30)
                {
                    result.AnzahlTage = 30;
                }
                else if (pMonat == 2
                    && (pTag == 28 || pTag == 29))
                {
                    result.AnzahlTage = 30;
                }
            }
            else if (pProRataMethode == 2)
            {
                //Methode 2
                if (DateTime.DaysInMonth(pJahr, pMonat) == 31)
                {
                    // Method 2 uses 31 for 31-day months and 30 for all others, February included.
                    // Day 31 is not capped here.
                    result.AnzahlTageImMonat = 31;
                }
                else
                {
                    result.AnzahlTageImMonat = 30;
                }
                // The end of February counts as day 30, so a full February matches the 30-day
                // month length set above.
                if (pMonat == 2
                    && (pTag == 28 || pTag == 29))
                {
                    result.AnzahlTage = 30;
                }
            }
            else if (pProRataMethode == 3)
            {
                //Methode 3
                result.AnzahlTageImMonat = DateTime.DaysInMonth(pJahr, pMonat);
                // Method 3 uses real calendar days, so February has 28 or 29.
                result.AnzahlTage = pTag;
            } 
            return result;
        }

        /// <summary>
        /// Zählt die Tage zwischen 2 Daten.
        /// Feb. = 30, Monat = 30, 31 = 30, 01 = 01, M01 T01  - M04 T30 = 120 Tage
        /// </summary>
        /// <param name="pDatumVon">Gibt das Datum ab wann die Tage gezählt werden.</param>
        /// <param name="pDatumBis">Gibt das Datum bis wann die Tage gezählt werden.</param>
        /// <returns>Anzahl der Tage</returns>
        public static int CountDayBetweenTwoDates(DateTime pDatumVon, DateTime pDatumBis)
        {
            // Counts days inclusively in 30-day months: (month difference × 30) + end day − start
            // day + 1. For 1 Jan to 30 Apr this gives 3×30 + 30 − 1 + 1 = 120. For 1 Jan to 28 Feb
            // it gives 30 + 30 − 1 + 1 = 60. The month difference counts 12 months per year.
            DateTime datumVon, datumBis;
            int iMonatVon = 0;
            int iTagVon = 0;
            int iTagBis = 0;
            int iResult = 0;
            try
            {
                //Tage auf max. 30 setzen
                datumVon = pDatumVon;
                iMonatVon = datumVon.Month;
                iTagVon = datumVon.Day;
                iTagVon = SetDayTo30(iMonatVon, iTagVon);
                //Datum
                datumBis = pDatumBis;
                int iMonatBis = datumBis.Month;
                iTagBis = datumBis.Day;
                iTagBis = SetDayTo30(iMonatBis, iTagBis);
                iResult = ((datumBis.Year - datumVon.Year) * 12 + iMonatBis - iMonatVon) * 30 + iTagBis - iTagVon + 1;
            }
            catch (Exception e)
            {
                // Any exception is logged and 0 is returned.
                AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString());
            }
            return iResult;
        }
        /// <summary>
        /// Überprüft ob der Input vom Typ Nullable[DateTime] zwischen den Daten der minDate und maxDate liegt. 
        /// </summary>
        /// <param name="pInput">Input vom Typ DateTime?</param>
        /// <param name="pMinDate">Min. Datum vom Typ DateTime?</param>
        /// <param name="pMaxDate">Max. Datum vom Typ DateTime?</param>
        /// <returns>True wenn true, sonst false</returns>
        public static bool Between(this DateTime? pInput, DateTime? pMinDate, DateTime? pMaxDate)
        {
            // Returns false when either bound is missing. Both bounds are inclusive.
            bool bResult = false;
            if (pMinDate.HasValue && pMaxDate.HasValue)
            {
                bResult = pInput >= pMinDate && pInput <= pMaxDate;
            }
            return bResult;
        }
    }

}
