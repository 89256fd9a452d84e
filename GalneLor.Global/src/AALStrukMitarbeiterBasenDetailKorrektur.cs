/*
 * Records manual correction amounts for one employee. Each amount is paired with the wage type it
 * applies to: basis, wage, rate-determining income for withholding tax (total, periodic part and
 * aperiodic part) and the withholding-tax deduction. All thirteen properties start null.
 */
using GalneLor.Model;

namespace GalneLor.Global
{
    /// <summary>
    /// Struktur für Korrekturbeträge zu den Mitarbeiterlohnbasen je Lohnart
    /// </summary>
    public class AALStrukMitarbeiterBasenDetailKorrektur
    {
        public AALStrukMitarbeiterBasenDetailKorrektur()
        {
            Mitarbeiter = null;
            LohnartBasis = null;
            BetragBasis = null;
            LohnartLohn = null;
            BetragLohn = null;
            LohnartQSTSatzbestimmendesEinkommen = null;
            BetragQSTSatzbestimmendesEinkommen = null;
            LohnartQSTSatzbestimmendesEinkommenPeriodisch = null;
            BetragQSTSatzbestimmendesEinkommenPeriodisch = null;
            LohnartQSTSatzbestimmendesEinkommenAperiodisch = null;
            BetragQSTSatzbestimmendesEinkommenAperiodisch = null;
            LohnartQSTAbzug = null;
            BetragQSTAbzug = null;
        }

        /// <summary>
        /// Mitarbeiter, auf den sich die Korrektur bezieht
        /// </summary>
        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        /// <summary>
        /// Each Lohnart property names the wage type for the Betrag property that follows it. The
        /// six pairs line up with the six WertManuelleKorrektur fields of
        /// AALStrukMitarbeiterLABasenDetail. For these decimal? amounts, null stays distinct from
        /// 0.
        /// </summary>
        public AMAMOLOLohnart LohnartBasis { get; set; }

        public decimal? BetragBasis { get; set; }

        public AMAMOLOLohnart LohnartLohn { get; set; }

        public decimal? BetragLohn { get; set; }

        public AMAMOLOLohnart LohnartQSTSatzbestimmendesEinkommen { get; set; }

        public decimal? BetragQSTSatzbestimmendesEinkommen { get; set; }

        public AMAMOLOLohnart LohnartQSTSatzbestimmendesEinkommenPeriodisch { get; set; }

        public decimal? BetragQSTSatzbestimmendesEinkommenPeriodisch { get; set; }

        public AMAMOLOLohnart LohnartQSTSatzbestimmendesEinkommenAperiodisch { get; set; }

        public decimal? BetragQSTSatzbestimmendesEinkommenAperiodisch { get; set; }

        public AMAMOLOLohnart LohnartQSTAbzug { get; set; }

        public decimal? BetragQSTAbzug { get; set; }
    }
}
