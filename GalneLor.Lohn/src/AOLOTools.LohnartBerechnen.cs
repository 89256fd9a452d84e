/*
 * Works out the display amount and the signed database amount of one payroll line from its base or
 * quantity and its rate, and checks whether payroll records for the current calendar year are
 * still unchecked. LohnartBerechnen handles three input kinds. Employee lines and payroll-data
 * lines are calculated inline; pre-entry rows are passed to LohnartBerechnenVorerfassung. Each
 * path starts from the line's own DisplayBetrag and replaces it when the wage type's calculation
 * type applies. If a needed value is missing, it clears all three amounts. Otherwise it rounds
 * with AOUTools.Rundung and derives the database amount through
 * AALGlobalLohn.LohnartBerechnenVorzeichen. The check method opens a tenant payroll context,
 * counts unchecked records and sets an error with a resource message when the count is positive.
 */
using System;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

namespace GalneLor.Lohn;

/// <summary>
/// Allgemeine Funktionsklasse für das Modul Lohn.
/// </summary>
public static partial class AOLOTools
{
	/// <summary>
	/// Funktion berechnet für Einen LA die Lohnart mit den von der GUI gesetzten Werten. Diese Funktion hat den primären Zweck eine
	/// korrekte Darstellung der erfassten Gesamtbeträge zur erstellen.
	/// </summary>
	/// <param name="pObektLA">Erforderlich. Lohnart Objekt: AMAMOLOMitarbeiterLA, AMAMOLOVorerfassungLA, AMAMOLOLohndatenLA</param>
	/// <returns>Ergebnis Objekt</returns>
	public static AALStrukLohnartBetrag LohnartBerechnen(object pObektLA)
	{
		// This result object is returned unchanged when the argument is null or matches none of
		// the three recognised types.
		AALStrukLohnartBetrag strukObjekt = new AALStrukLohnartBetrag();

		// These placeholders are replaced by the cast argument in their branch. The type checks
		// further down are separate ifs, so each branch works on its own variable.
		AMAMOLOMitarbeiterLA objLA = new AMAMOLOMitarbeiterLA();
		AMAMOLOLohndatenLA lohndatenLA = new AMAMOLOLohndatenLA();

		if (pObektLA != null)
		{
			if (pObektLA is AMAMOLOMitarbeiterLA)
			{
				objLA = (AMAMOLOMitarbeiterLA)pObektLA;

				// The entered amount is the starting value. Calculation types that none of the
				// branches below handle keep this amount, apart from the final rounding.
				strukObjekt.BetragDisplay = objLA.DisplayBetrag;

				if (objLA.Lohnart != null)
				{
					if (objLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz)
					{
						// A missing base or rate clears the display, database and employer
						// amounts. This also skips the rounding step at the end of the branch, so
						// the line shows no amount.
						if (objLA.AMAMLMengeBasis == null || objLA.AMAMLAnsatz == null)
						{
							strukObjekt.BetragDisplay = null;
							strukObjekt.BetragDatenbank = null;
							strukObjekt.BetragAGDatenbank = null;
						}
						else
						{
							// Quantity times rate, for example 8 × 35.50 = 284.00, before
							// rounding.
							strukObjekt.BetragDisplay = (decimal)objLA.AMAMLMengeBasis * (decimal)objLA.AMAMLAnsatz;
						}
					}

					else if (objLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent)
					{
						if (objLA.AMAMLMengeBasis == null || objLA.AMAMLAnsatz == null)
						{
							strukObjekt.BetragDisplay = null;
							strukObjekt.BetragDatenbank = null;
							strukObjekt.BetragAGDatenbank = null;
						}
						else
						{
							if (objLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.IndivProzentBasiswert)
							{
								// The base is read as the 100 % value, for example 5000 / 100 ×
								// 2.5 = 125.
								strukObjekt.BetragDisplay = ((decimal)objLA.AMAMLMengeBasis / 100) * (decimal)objLA.AMAMLAnsatz;
							}
							else if (objLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.VordefinierterWert)
							{
								// Only the net-wage reference is calculated here. With any other
								// reference the entered DisplayBetrag is kept.
								if (objLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall.Nettolohn)
								{
									strukObjekt.BetragDisplay = ((decimal)objLA.AMAMLMengeBasis / 100) * (decimal)objLA.AMAMLAnsatz;
								}
							}
						}
					}
					else if (objLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.IndividuellOhneVerknuepfung)
					{
						// The individual type has its own sub-type that picks quantity-times-rate
						// or percentage. The arithmetic matches the two branches above.
						if (objLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.MengeMalAnsatz)
						{
							if (objLA.AMAMLMengeBasis == null || objLA.AMAMLAnsatz == null)
							{
								strukObjekt.BetragDisplay = null;
								strukObjekt.BetragDatenbank = null;
								strukObjekt.BetragAGDatenbank = null;
							}
							else
							{
								strukObjekt.BetragDisplay = (decimal)objLA.AMAMLMengeBasis * (decimal)objLA.AMAMLAnsatz;
							}
						}
						else if (objLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.InProzent)
						{
							if (objLA.AMAMLMengeBasis == null || objLA.AMAMLAnsatz == null)
							{
								strukObjekt.BetragDisplay = null;
								strukObjekt.BetragDatenbank = null;
								strukObjekt.BetragAGDatenbank = null;
							}
							else
							{
								// Individual and fixed percentage values both use base / 100 ×
								// rate. The predefined-variable case below calculates only for the
								// net-wage reference.
								if (objLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.IndividuellerProzentWert || objLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.FixerProzentWert)
								{
									strukObjekt.BetragDisplay = ((decimal)objLA.AMAMLMengeBasis / 100) * (decimal)objLA.AMAMLAnsatz;
								}
								else if (objLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.ProzentWertVordefinierteProgrammvarable)
								{
									if (objLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall.Nettolohn)
									{
										strukObjekt.BetragDisplay = ((decimal)objLA.AMAMLMengeBasis / 100) * (decimal)objLA.AMAMLAnsatz;
									}
								}
							}
						}
					}
				}
				// Rounding runs before the sign step, so the database amount is built from the
				// rounded display amount. This path never sets the employer amount.
				if (strukObjekt != null && strukObjekt.BetragDisplay != null)
				{
					strukObjekt.BetragDisplay = AOUTools.Rundung((decimal)strukObjekt.BetragDisplay);
					strukObjekt.BetragDatenbank = AALGlobalLohn.LohnartBerechnenVorzeichen(objLA.Lohnart, (decimal)strukObjekt.BetragDisplay);
				}
			}

			//AMAMOLOVorerfassungLA
			if (pObektLA is AALStrukVorerfassungZeile)
			{
				// The whole result object is replaced. The pre-entry method does its own rounding
				// and sign step.
				strukObjekt = LohnartBerechnenVorerfassung(((AALStrukVorerfassungZeile)pObektLA).VorerfassungLA);
			}

			//AMAMOLOLohndatenLA
			if (pObektLA is AALStrukLohndatenZeile)
			{
				// The payroll-data line is taken from the row wrapper. All further reads use its
				// AMALL fields.
				lohndatenLA = ((AALStrukLohndatenZeile)pObektLA).LohndatenLA;

				// As with employee lines, the entered amount stays when no branch below overrides
				// it.
				strukObjekt.BetragDisplay = lohndatenLA.DisplayBetrag;

				if (lohndatenLA.Lohnart != null)
				{
					// The same quantity-times-rate and percentage rules as for employee lines,
					// applied to the payroll-data fields.
					if (lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz)
					{
						if (lohndatenLA.AMALLMengeBasis == null || lohndatenLA.AMALLAnsatz == null)
						{
							strukObjekt.BetragDisplay = null;
							strukObjekt.BetragDatenbank = null;
							strukObjekt.BetragAGDatenbank = null;
						}
						else
						{
							strukObjekt.BetragDisplay = (decimal)lohndatenLA.AMALLMengeBasis * (decimal)lohndatenLA.AMALLAnsatz;
						}
					}

					else if (lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent)
					{
						if (lohndatenLA.AMALLMengeBasis == null || lohndatenLA.AMALLAnsatz == null)
						{
							strukObjekt.BetragDisplay = null;
							strukObjekt.BetragDatenbank = null;
							strukObjekt.BetragAGDatenbank = null;
						}
						else
						{
							if (lohndatenLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.IndivProzentBasiswert)
							{
								strukObjekt.BetragDisplay = ((decimal)lohndatenLA.AMALLMengeBasis / 100) * (decimal)lohndatenLA.AMALLAnsatz;
							}
							else if (lohndatenLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.VordefinierterWert)
							{
								if (lohndatenLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall.Nettolohn)
								{
									strukObjekt.BetragDisplay = ((decimal)lohndatenLA.AMALLMengeBasis / 100) * (decimal)lohndatenLA.AMALLAnsatz;
								}
							}
						}
					}
					else
					{
						// This is reached for every other calculation type. The automatically
						// generated insurance block and the individual block below are checked one
						// after the other, and each tests the calculation type itself.
						if (lohndatenLA.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Sozialversicherung && lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.AutoGenVersicherungQST)
						{
							//AG-Beiträge berechnen/setzen
							if (lohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.BVGAGAnteil)
							{
								// With a fixed contribution the employer amount is scaled from the
								// employee amount by the ratio of the two shares. For example,
								// display 300 with employee share 60 and employer share 90 gives
								// 300 / 60 × 90 = 450, rounded. The display and database amounts
								// are left as entered.
								if (lohndatenLA.Lohnart.AMALABVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.FixerBeitrag)
								{
									if (lohndatenLA.AMALLBVGAnteilANVomTotal.GetValueOrDefault() != 0) // Division durch Null vermeiden
									{
										// A missing employer share counts as 0, which gives an
										// employer amount of 0.
										strukObjekt.BetragAGDatenbank = AOUTools.Rundung(lohndatenLA.DisplayBetrag.GetValueOrDefault() / Convert.ToDecimal(lohndatenLA.AMALLBVGAnteilANVomTotal.GetValueOrDefault()) * Convert.ToDecimal(lohndatenLA.AMALLBVGAnteilAGVomTotal.GetValueOrDefault()));
									}
								}
							}


							//BV-Beiträge
							if (lohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.BVGAnteil || lohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsAutoGenSubTyp.BVG)
							{
								// With a calculated contribution, both employee and employer
								// amounts come from the same rounded base and their own rates.
								if (lohndatenLA.Lohnart.AMALABVGBeitragsArt == (int)AMAMOLOVersicherungDetail.AMAMOEnumBVGBeitragsArt.BerechneterBeitrag)
								{
									if (lohndatenLA.AMALLMengeBasis == null || lohndatenLA.AMALLAnsatz == null)
									{
										strukObjekt.BetragDisplay = null;
										strukObjekt.BetragDatenbank = null;
										strukObjekt.BetragAGDatenbank = null;
									}
									else
									{
										// Base and rate were both checked just above, so this
										// always runs. It rounds the base and writes it back into
										// the input line, which changes the caller's object before
										// both percentages are taken.
										if (lohndatenLA.AMALLMengeBasis != null)
										{
											lohndatenLA.AMALLMengeBasis = AOUTools.Rundung((decimal)lohndatenLA.AMALLMengeBasis);
										}

										// Employee part: for example, base 6000 / 100 × 3.5 = 210.
										// It is rounded later together with the other paths.
										strukObjekt.BetragDisplay = ((decimal)lohndatenLA.AMALLMengeBasis / 100) * (decimal)lohndatenLA.AMALLAnsatz;
										// Employer part: for example, 6000 / 100 × 4.0 = 240,
										// rounded here. A missing employer rate counts as 0.
										strukObjekt.BetragAGDatenbank = AOUTools.Rundung(((decimal)lohndatenLA.AMALLMengeBasis / 100) * lohndatenLA.AMALLAnsatzAG.GetValueOrDefault());
									}
								}
							}
						}


						// The calculation type holds a single value, so this block and the
						// insurance block above can never both set the amount for the same line.
						if (lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.IndividuellOhneVerknuepfung)
						{
							if (lohndatenLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.MengeMalAnsatz)
							{
								if (lohndatenLA.AMALLMengeBasis == null || lohndatenLA.AMALLAnsatz == null)
								{
									strukObjekt.BetragDisplay = null;
									strukObjekt.BetragDatenbank = null;
									strukObjekt.BetragAGDatenbank = null;
								}
								else
								{
									strukObjekt.BetragDisplay = (decimal)lohndatenLA.AMALLMengeBasis * (decimal)lohndatenLA.AMALLAnsatz;
								}
							}
							else if (lohndatenLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.InProzent)
							{
								if (lohndatenLA.AMALLMengeBasis == null || lohndatenLA.AMALLAnsatz == null)
								{
									strukObjekt.BetragDisplay = null;
									strukObjekt.BetragDatenbank = null;
									strukObjekt.BetragAGDatenbank = null;
								}
								else
								{
									if (lohndatenLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.IndividuellerProzentWert || lohndatenLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.FixerProzentWert)
									{
										strukObjekt.BetragDisplay = ((decimal)lohndatenLA.AMALLMengeBasis / 100) * (decimal)lohndatenLA.AMALLAnsatz;
									}
									else if (lohndatenLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.ProzentWertVordefinierteProgrammvarable)
									{
										if (lohndatenLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall.Nettolohn)
										{
											strukObjekt.BetragDisplay = ((decimal)lohndatenLA.AMALLMengeBasis / 100) * (decimal)lohndatenLA.AMALLAnsatz;
										}
									}
								}
							}
						}
					}
				}
				// Rounding and sign are applied as for employee lines. The employer amount set in
				// the BVG branches is not touched by the sign step.
				if (strukObjekt != null && strukObjekt.BetragDisplay != null)
				{
					strukObjekt.BetragDisplay = AOUTools.Rundung((decimal)strukObjekt.BetragDisplay);
					strukObjekt.BetragDatenbank = AALGlobalLohn.LohnartBerechnenVorzeichen(lohndatenLA.Lohnart, (decimal)strukObjekt.BetragDisplay);
				}
			}
		}

		return strukObjekt;
	}

	/// <summary>
	/// Der Vorerfassungs-Teil von LohnartBerechnen für eine vorerfasste Zeile allein (Lohnart gesetzt): so rechnen
	/// das Raster der Vorerfassung und der Import vorerfasster Zeilen den Betrag aus Menge und Ansatz.
	/// </summary>
	/// <param name="vorerfassungLA">Erforderlich. Vorerfasste Zeile mit ihrer Lohnart</param>
	/// <returns>Ergebnis Objekt</returns>
	public static AALStrukLohnartBetrag LohnartBerechnenVorerfassung(AMAMOLOVorerfassungLA vorerfassungLA)
	{
		// The result starts from the pre-entry line's own amount, with the same keep-if-unhandled
		// rule as the other paths.
		AALStrukLohnartBetrag strukObjekt = new AALStrukLohnartBetrag();

		strukObjekt.BetragDisplay = vorerfassungLA.DisplayBetrag;

		if (vorerfassungLA.Lohnart != null)
		{
			// The dispatch is the same as for employee lines but reads the AMAVL fields. There is
			// no employer-contribution handling on this path.
			if (vorerfassungLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.MengeAnsatz)
			{
				// A missing base or rate clears all three amounts and skips the rounding at the
				// end.
				if (vorerfassungLA.AMAVLMengeBasis == null || vorerfassungLA.AMAVLAnsatz == null)
				{
					strukObjekt.BetragDisplay = null;
					strukObjekt.BetragDatenbank = null;
					strukObjekt.BetragAGDatenbank = null;
				}
				else
				{
					// Quantity times rate, unrounded at this point.
					strukObjekt.BetragDisplay = (decimal)vorerfassungLA.AMAVLMengeBasis * (decimal)vorerfassungLA.AMAVLAnsatz;
				}
			}

			else if (vorerfassungLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Prozent)
			{
				if (vorerfassungLA.AMAVLMengeBasis == null || vorerfassungLA.AMAVLAnsatz == null)
				{
					strukObjekt.BetragDisplay = null;
					strukObjekt.BetragDatenbank = null;
					strukObjekt.BetragAGDatenbank = null;
				}
				else
				{
					if (vorerfassungLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.IndivProzentBasiswert)
					{
						// Percentage of base, for example 2000 / 100 × 10 = 200.
						strukObjekt.BetragDisplay = ((decimal)vorerfassungLA.AMAVLMengeBasis / 100) * (decimal)vorerfassungLA.AMAVLAnsatz;
					}
					else if (vorerfassungLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentSubTyp.VordefinierterWert)
					{
						// Any reference other than net wage keeps the entered amount.
						if (vorerfassungLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall.Nettolohn)
						{
							strukObjekt.BetragDisplay = ((decimal)vorerfassungLA.AMAVLMengeBasis / 100) * (decimal)vorerfassungLA.AMAVLAnsatz;
						}
					}
				}
			}
			else if (vorerfassungLA.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.IndividuellOhneVerknuepfung)
			{
				// The individual sub-type chooses between the quantity and percentage formulas.
				if (vorerfassungLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.MengeMalAnsatz)
				{
					if (vorerfassungLA.AMAVLMengeBasis == null || vorerfassungLA.AMAVLAnsatz == null)
					{
						strukObjekt.BetragDisplay = null;
						strukObjekt.BetragDatenbank = null;
						strukObjekt.BetragAGDatenbank = null;
					}
					else
					{
						strukObjekt.BetragDisplay = (decimal)vorerfassungLA.AMAVLMengeBasis * (decimal)vorerfassungLA.AMAVLAnsatz;
					}
				}
				else if (vorerfassungLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechnungsIndividuellSubTyp.InProzent)
				{
					if (vorerfassungLA.AMAVLMengeBasis == null || vorerfassungLA.AMAVLAnsatz == null)
					{
						strukObjekt.BetragDisplay = null;
						strukObjekt.BetragDatenbank = null;
						strukObjekt.BetragAGDatenbank = null;
					}
					else
					{
						// Individual and fixed percentage values are calculated alike. The
						// predefined-variable case calculates only for the net-wage reference.
						if (vorerfassungLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.IndividuellerProzentWert || vorerfassungLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.FixerProzentWert)
						{
							strukObjekt.BetragDisplay = ((decimal)vorerfassungLA.AMAVLMengeBasis / 100) * (decimal)vorerfassungLA.AMAVLAnsatz;
						}
						else if (vorerfassungLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AMAMOLOLohnart.AMAMOEnumBerechIndivAnsatzTyp.ProzentWertVordefinierteProgrammvarable)
						{
							if (vorerfassungLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsProzentGeschaeftsfall.Nettolohn)
							{
								strukObjekt.BetragDisplay = ((decimal)vorerfassungLA.AMAVLMengeBasis / 100) * (decimal)vorerfassungLA.AMAVLAnsatz;
							}
						}
					}
				}
			}
		}
		// The sign step uses the rounded display amount and the line's wage type to produce the
		// database amount.
		if (strukObjekt != null && strukObjekt.BetragDisplay != null)
		{
			strukObjekt.BetragDisplay = AOUTools.Rundung((decimal)strukObjekt.BetragDisplay);
			strukObjekt.BetragDatenbank = AALGlobalLohn.LohnartBerechnenVorzeichen(vorerfassungLA.Lohnart, (decimal)strukObjekt.BetragDisplay);
		}

		return strukObjekt;
	}


	/// <summary>
	/// Test So verhindert man Auswertungs-Abfragen im falschen Monat, für den noch nicht kontrollierte Lohnabrechnungen vorhanden sind.
	/// </summary>
	/// <returns>Error.Error = true und die Message gemeldet wird bei Erfolgreichem Test.</returns>
	public static AALStrukError TestNochNichtKontrollierteLohnabrechungenVorhanden()
	{
		// The result is returned to the caller. Error is set by this method only when unchecked
		// records are found.
		AALStrukError strukObjektError = new AALStrukError();

		try
		{
			// The using block disposes of the tenant payroll context when the check finishes,
			// including on exceptions.
			using (AOMandantLohnContextCore MANLOContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
			{
				// The connection is confirmed open before the count query runs.
				AOMandantLohnContextCore.CheckDbConnectionOpen(MANLOContext);

				// The count is limited to the global calendar year. Any positive count flags the
				// error, so the caller can block evaluations for that period.
				if (AMADBLOLohndatenMitarbeiter.CountNochNichtKontrollierteLohnabrechnungen(MANLOContext, AALGlobal.GLLOKalenderJahr, null, null) > 0)
				{
					strukObjektError.Error = true;
					strukObjektError.Message = AOResource.MSG_Box_NochNichtKontrollierte_Lohnabrechungen_vorhanden_Auswertung;
				}
			}
		}
		catch (Exception exception)
		{
			// A failure is logged with its base exception. The method then returns without having
			// set Error, so the caller gets no error flag.
			AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, exception.GetBaseException().ToString(), true, "");
		}

		return strukObjektError;
	}

}
