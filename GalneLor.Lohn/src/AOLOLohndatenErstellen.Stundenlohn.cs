/*
 * Computes the extra wage lines that an hourly-paid employee earns on top of each matching hourly
 * gross line: a holiday, a public-holiday and a thirteenth-month line. The method is part of the
 * static partial class AOLOLohndatenErstellen. It first selects the matching input lines. For each
 * one it then calls CalcFerienEntschaedigung, CalcFeiertagsEntschaedigung and
 * Calc13MonatslohnEntschaedigung in the order the formula ID sets, and hands earlier amounts to
 * later calls through their optional last argument. Results are folded into one local list keyed
 * by wage type number, and every line is rounded and signed only once all input lines are done.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;

namespace GalneLor.Lohn
{
    public static partial class AOLOLohndatenErstellen
    {
        #region Stundelohen berechnen
        /// <summary>
        /// Builds the holiday, public-holiday and thirteenth-month extras for an hourly-paid
        /// employee. The employee's formula ID picks which extras are computed, in what order, and
        /// which earlier extra amounts are added to the base of a later one. Returns one merged,
        /// rounded and signed line per wage type number. Returns an empty list if an input is null,
        /// if no hourly lines match, or if the formula ID is 0, null or 10000. An exception is
        /// passed on.
        /// </summary>
        private static List<AMAMOLOLohndatenLA> LohndatenStundenlohn(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOLohndatenKopf pLohndatenKopf, AMAMOLOMitarbeiter pMitarbeiter, AMAMOLOLohndatenMitarbeiter pLohndatenMitarbeiter, List<AMAMOLOLohndatenLA> pListLohdatenLA)
        {
            // The result list is also searched by wage type number during merging, so it never
            // holds two lines with the same AMALALohnartNr. Lines enter it only inside the
            // calculation branch, so every path that skips that branch returns it empty.
            List<AMAMOLOLohndatenLA> _ListLohndatenLA = new List<AMAMOLOLohndatenLA>();
            // Holds the hourly gross lines picked from the input; each one drives one round of
            // extra calculations.
            List<AMAMOLOLohndatenLA> _ArbeitsZeitLohnListTemp = new List<AMAMOLOLohndatenLA>();
            // These three slots hold the lines the Calc methods return for the current input line.
            // A slot stays null when the formula does not ask for that extra, and the merge steps
            // below skip null slots.
            AMAMOLOLohndatenLA ferienZulageLohnZeile = null;
            AMAMOLOLohndatenLA feiertagZulageLohnZeile = null;
            AMAMOLOLohndatenLA _13MonatslohnZulageLohnZeile = null;
            // The flag is set to true when the input holds no matching line, and a true value
            // keeps the calculation branch from running.
            bool pStundenLohn = false;

            try
            {
                // pContextMandantLohn and pLohndatenKopf are not checked here; they are only
                // passed through to the Calc methods.
                if (pMitarbeiter != null && pLohndatenMitarbeiter != null && pListLohdatenLA != null)
                {
                    // Keeps only lines whose wage type is of type Bruttolohn and has both
                    // AMALABerechnungsTyp and AMALABerechnungsMengeAnsatzSubTyp equal to 2. Every
                    // input line must carry a Lohnart, because its fields are read directly.
                    // Example: three input lines where one has AMALABerechnungsTyp 1 leave two
                    // lines here.
                    _ArbeitsZeitLohnListTemp = pListLohdatenLA.Where(w => w.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Bruttolohn && w.Lohnart.AMALABerechnungsTyp == 2 && w.Lohnart.AMALABerechnungsMengeAnsatzSubTyp == 2).ToList();
                    // ToList returns an empty list rather than null when nothing matches, so the
                    // Count test is what sets the flag.
                    if (_ArbeitsZeitLohnListTemp == null || _ArbeitsZeitLohnListTemp.Count == 0) pStundenLohn = true;

                    #region Berechung Stundenlohn
                    // GetValueOrDefault turns a null ID into 0, so the first test rejects both
                    // null and 0 and the second test rejects 10000. An ID that passes but matches
                    // no branch below still runs the loop, yet leaves every slot null, so the
                    // result stays empty.
                    if (pMitarbeiter.AMAMIStdLohnBerechungsformelID.GetValueOrDefault() != 0 && pMitarbeiter.AMAMIStdLohnBerechungsformelID != 10000 && pStundenLohn == false)
                    {
                        // Each matching line is handled on its own: its extras are computed and
                        // merged into the result before the next line starts. A chained amount
                        // passed below is the raw AMALLBetrag of this line's earlier result, not
                        // yet rounded or signed, because rounding and signing happen only after
                        // this loop.
                        foreach (AMAMOLOLohndatenLA ItemLA in _ArbeitsZeitLohnListTemp)
                        {
                            // Clearing the slots at the start of each line limits the merge below
                            // to what was computed for this line.
                            ferienZulageLohnZeile = null;
                            feiertagZulageLohnZeile = null;
                            _13MonatslohnZulageLohnZeile = null;

                            if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 11000)
                            {
                                // Formula 11000 computes only the holiday extra, with no amount
                                // passed in.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 10100)
                            {
                                // Formula 10100 computes only the public-holiday extra.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 10010)
                            {
                                // Formula 10010 computes only the thirteenth-month extra.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 21100)
                            {
                                // Formula 21100 computes the holiday and public-holiday extras,
                                // and neither receives the other's amount.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 21101)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 21101 computes the public-holiday line first and passes
                                // its amount as the last argument of the holiday calculation. That
                                // first result must not be null here, since its AMALLBetrag is
                                // read directly. A null AMALLBetrag is passed as 0. Example: a
                                // public-holiday amount of 40.00 reaches CalcFerienEntschaedigung
                                // as 40.00.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 21103)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 21103 reverses 21101: the holiday amount is passed to
                                // the public-holiday calculation.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 20110)
                            {
                                // Formula 20110 computes the public-holiday and thirteenth-month
                                // extras independently.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 20114)
                            {
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 20114 passes the thirteenth-month amount to the
                                // public-holiday calculation.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 20116)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 20116 passes the public-holiday amount to the
                                // thirteenth-month calculation.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 21010)
                            {
                                // Formula 21010 computes the holiday and thirteenth-month extras
                                // independently.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 21012)
                            {
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 21012 passes the thirteenth-month amount to the holiday
                                // calculation.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 21015)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 21015 passes the holiday amount to the thirteenth-month
                                // calculation.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 31110)
                            {
                                // Formula 31110 computes all three extras, and none receives
                                // another's amount.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 31111)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 31111 computes the public-holiday and thirteenth-month
                                // extras independently, then passes only the public-holiday amount
                                // to the holiday calculation.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 31113)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 31113 computes the holiday and thirteenth-month extras
                                // independently, then passes only the holiday amount to the
                                // public-holiday calculation.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 31115)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 31115 computes the holiday and public-holiday extras
                                // independently, then passes only the holiday amount to the
                                // thirteenth-month calculation.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 31112)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 31112 computes the public-holiday and thirteenth-month
                                // extras independently, then passes only the thirteenth-month
                                // amount to the holiday calculation.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 31114)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 31114 computes the holiday and thirteenth-month extras
                                // independently, then passes only the thirteenth-month amount to
                                // the public-holiday calculation.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 31116)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 31116 computes the holiday and public-holiday extras
                                // independently, then passes only the public-holiday amount to the
                                // thirteenth-month calculation.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311115)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311115 chains public holiday into holiday, and holiday
                                // into thirteenth month.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                // The thirteenth-month calculation gets only the holiday amount,
                                // although that amount was itself computed with the public-holiday
                                // amount passed in.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311112)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311112 computes the public-holiday and thirteenth-month
                                // extras independently, then passes their sum to the holiday
                                // calculation. Example: 40.00 and 100.00 pass 140.00.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault() + _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311114)
                            {
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311114 chains thirteenth month into public holiday, and
                                // public holiday into holiday.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                // The holiday calculation gets only the public-holiday amount, not
                                // the thirteenth-month amount behind it.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311116)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311116 passes the public-holiday amount to both the
                                // holiday and the thirteenth-month calculations.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311135)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311135 passes the holiday amount to both the
                                // public-holiday and the thirteenth-month calculations.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311123)
                            {
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311123 chains thirteenth month into holiday, and holiday
                                // into public holiday.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311134)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311134 computes the holiday and thirteenth-month extras
                                // independently, then passes their sum to the public-holiday
                                // calculation.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault() + _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311136)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311136 chains holiday into public holiday, and public
                                // holiday into thirteenth month.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311145)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311145 chains holiday into thirteenth month, and
                                // thirteenth month into public holiday.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311156)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311156 computes the holiday and public-holiday extras
                                // independently, then passes their sum to the thirteenth-month
                                // calculation.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault() + feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311124)
                            {
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311124 passes the thirteenth-month amount to both the
                                // holiday and the public-holiday calculations.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 311126)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 311126 chains public holiday into thirteenth month, and
                                // thirteenth month into holiday.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 3111156)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 3111156 passes the public-holiday amount to the holiday
                                // calculation, then passes both amounts together to the
                                // thirteenth-month calculation.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault() + ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 3111356)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 3111356 passes the holiday amount to the public-holiday
                                // calculation, then passes both amounts together to the
                                // thirteenth-month calculation.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault() + feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 3111124)
                            {
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 3111124 passes the thirteenth-month amount to the
                                // public-holiday calculation, then passes both amounts together to
                                // the holiday calculation.
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault() + feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 3111126)
                            {
                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 3111126 passes the public-holiday amount to the
                                // thirteenth-month calculation, then passes both amounts together
                                // to the holiday calculation.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, feiertagZulageLohnZeile.AMALLBetrag.GetValueOrDefault() + _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 3111345)
                            {
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 3111345 passes the holiday amount to the
                                // thirteenth-month calculation, then passes both amounts together
                                // to the public-holiday calculation.
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault() + _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }
                            else if (pMitarbeiter.AMAMIStdLohnBerechungsformelID == 3111234)
                            {
                                _13MonatslohnZulageLohnZeile = Calc13MonatslohnEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA);

                                // Formula 3111234 passes the thirteenth-month amount to the
                                // holiday calculation, then passes both amounts together to the
                                // public-holiday calculation.
                                ferienZulageLohnZeile = CalcFerienEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault());

                                feiertagZulageLohnZeile = CalcFeiertagsEntschaedigung(pContextMandantLohn, pLohndatenKopf, pMitarbeiter, pLohndatenMitarbeiter, ItemLA, _13MonatslohnZulageLohnZeile.AMALLBetrag.GetValueOrDefault() + ferienZulageLohnZeile.AMALLBetrag.GetValueOrDefault());
                            }

                            #region Zulage zusätzliche Entschädigungen Ferien zusammenrechnen
                            // The first line seen for a wage type number is stored itself, and
                            // later lines with the same number are added into that stored object.
                            if (ferienZulageLohnZeile != null)
                            {
                                // The lookup covers every line already in the result, so it also
                                // finds lines from earlier input lines. It would also find another
                                // extra's line if two Calc methods returned the same wage type
                                // number.
                                AMAMOLOLohndatenLA _existsLohnZeile = _ListLohndatenLA.Where(w =>  w.AMALALohnartNr == ferienZulageLohnZeile.AMALALohnartNr).FirstOrDefault();

                                if (_existsLohnZeile == null)
                                {
                                    _ListLohndatenLA.Add(ferienZulageLohnZeile);
                                }
                                else
                                {
                                    // These are nullable sums, so if either side is null the
                                    // result is null, which the rounding loop later reads as 0.
                                    // Example: holiday lines of 120.00 and 80.00 from two hourly
                                    // lines become one line of 200.00.
                                    _existsLohnZeile.AMALLMengeBasis = _existsLohnZeile.AMALLMengeBasis + ferienZulageLohnZeile.AMALLMengeBasis;
                                    _existsLohnZeile.AMALLBetrag = _existsLohnZeile.AMALLBetrag + ferienZulageLohnZeile.AMALLBetrag;
                                    // This summed display amount does not reach the caller,
                                    // because the final loop replaces DisplayBetrag with the
                                    // rounded merged AMALLBetrag.
                                    _existsLohnZeile.DisplayBetrag = _existsLohnZeile.DisplayBetrag + ferienZulageLohnZeile.DisplayBetrag;
                                }
                            }
                            #endregion

                            #region Zulage zusätzliche Entschädigungen Feiertage zusammenrechnen
                            // The public-holiday lines are merged by the same rules as the holiday
                            // lines, into the same result list.
                            if (feiertagZulageLohnZeile != null)
                            {
                                AMAMOLOLohndatenLA _existsLohnZeile = _ListLohndatenLA.Where(w => w.AMALALohnartNr == feiertagZulageLohnZeile.AMALALohnartNr).FirstOrDefault();

                                if (_existsLohnZeile == null)
                                {
                                    _ListLohndatenLA.Add(feiertagZulageLohnZeile);
                                }
                                else
                                {
                                    _existsLohnZeile.AMALLMengeBasis = _existsLohnZeile.AMALLMengeBasis + feiertagZulageLohnZeile.AMALLMengeBasis;
                                    _existsLohnZeile.AMALLBetrag = _existsLohnZeile.AMALLBetrag + feiertagZulageLohnZeile.AMALLBetrag;
                                    _existsLohnZeile.DisplayBetrag = _existsLohnZeile.DisplayBetrag + feiertagZulageLohnZeile.DisplayBetrag;
                                }
                            }
                            #endregion

                            #region Zulage zusätzliche Entschädigungen 13. Monatslohn zusammenrechnen
                            // The thirteenth-month lines are merged by the same rules, into the
                            // same result list.
                            if (_13MonatslohnZulageLohnZeile != null)
                            {
                                AMAMOLOLohndatenLA _existsLohnZeile = _ListLohndatenLA.Where(w => w.AMALALohnartNr == _13MonatslohnZulageLohnZeile.AMALALohnartNr).FirstOrDefault();

                                if (_existsLohnZeile == null)
                                {
                                    _ListLohndatenLA.Add(_13MonatslohnZulageLohnZeile);
                                }
                                else
                                {
                                    _existsLohnZeile.AMALLMengeBasis = _existsLohnZeile.AMALLMengeBasis + _13MonatslohnZulageLohnZeile.AMALLMengeBasis;
                                    _existsLohnZeile.AMALLBetrag = _existsLohnZeile.AMALLBetrag + _13MonatslohnZulageLohnZeile.AMALLBetrag;
                                    _existsLohnZeile.DisplayBetrag = _existsLohnZeile.DisplayBetrag + _13MonatslohnZulageLohnZeile.DisplayBetrag;
                                }
                            }
                            #endregion
                        }

                        // This loop runs once, after every input line has been merged, so each
                        // wage type's total is rounded once instead of each part being rounded
                        // separately.
                        foreach (AMAMOLOLohndatenLA RowLohndatenLA in _ListLohndatenLA)
                        {
                            // Null lines are skipped without error.
                            if (RowLohndatenLA != null)
                            {
                                // AOUTools.Rundung rounds the base quantity, and a null quantity
                                // becomes 0 before rounding.
                                RowLohndatenLA.AMALLMengeBasis = AOUTools.Rundung(RowLohndatenLA.AMALLMengeBasis.GetValueOrDefault());

                                // The display amount is taken from the merged, still unsigned
                                // AMALLBetrag after rounding, and a null amount is read as 0.
                                RowLohndatenLA.DisplayBetrag = AOUTools.Rundung(RowLohndatenLA.AMALLBetrag.GetValueOrDefault());

                                // This step must follow the display step, because it reads the
                                // rounded DisplayBetrag: the wage type and that value go to
                                // LohnartBerechnenVorzeichen, and its result becomes the stored
                                // amount.
                                RowLohndatenLA.AMALLBetrag = AALGlobalLohn.LohnartBerechnenVorzeichen(RowLohndatenLA.Lohnart, RowLohndatenLA.DisplayBetrag.GetValueOrDefault());
                            }
                        }
                    }
                    #endregion
                 }
            }
            catch (Exception ex)
            {
                // Any exception is logged and passed on, so the caller never books a partial,
                // unrounded or unsigned list.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString(), false, "");
                // A bare throw passes the original exception on with its stack trace.
                throw;
            }

            // The caller always gets a list and never null, although it may be empty.
            return _ListLohndatenLA;
        }
        #endregion
    }
}
