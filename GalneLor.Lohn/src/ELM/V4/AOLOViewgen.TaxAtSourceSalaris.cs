/*
 * Builds the tax-at-source salary entries of one employee for one period, one entry per canton, as
 * Version_4 schema objects. The employee's newest wage runs are loaded, sometimes extended or
 * replaced by the last run of the previous December, and grouped by the canton of their
 * tax-at-source record. Each canton then gets particulars, children, the current month,
 * corrections, a category history and a cumulative summary. Flags set before the canton loop,
 * together with the shared run list, decide which sections each entry receives. When no last run
 * is found, entries are built from the given records alone with zero amounts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Resources;
using GalneLor.Utilities;

namespace GalneLor.Lohn.ELM.V4
{
	public static partial class AOLOViewgen
	{
		/// <summary>
		/// Returns one tax-at-source entry per canton for the employee and period, or null when no
		/// entry applies or when the year or employee ID is not positive. A failure of the build is
		/// logged and thrown on.
		/// </summary>
		public static List<GalneLor.Lohn.Version_4.TaxAtSourceSalaryType> GetTaxAtSourceSalaris( AOMandantLohnContextCore pContextMandantLohn, List<AALStrukTransELMQST> pListEMAQST, List<AMAMOLOMandantQST> pListMandantQST, int pMitarbeiterID, int pKalenderJahr, int pPeriodeID )
		{
			// Stays null until the first canton entry is built. Both the run-based loop and the
			// records-only loop create it just before their first Add, so its state tells whether
			// any entry exists.
			List<GalneLor.Lohn.Version_4.TaxAtSourceSalaryType> listSalaris = null;
			// The history fallback steps and the records-only path each assign a new list here
			// before adding to it, so entries from one canton never end up in another canton's
			// History.
			List<GalneLor.Lohn.Version_4.TaxAtSourceHistoryType>			listHistory = new List<GalneLor.Lohn.Version_4.TaxAtSourceHistoryType>();
			// Holds one element per canton found in the run list, with the canton code and that
			// canton's newest run. It is filled once before the canton loop and searched again
			// inside the loop for the run of the requested period.
			List<AALStrukViewgenQST>										listAALStrukViewgenQST = new List<AALStrukViewgenQST>();

			// The overall last run of the loaded list. Its tax-at-source record feeds the
			// particulars, children, residence, category and workplace reference of every canton
			// entry. Whether it is null decides between the run-based path and the records-only
			// path.
			AMAMOLOLohndatenMitarbeiter _lohnabrechnungQSTLetzteAbrechnung = null;

			// _entspricht, _wechseltKanton and _abgemeldet are reset for each canton. The first
			// decides whether a Current section is written, the second keeps its computed amounts
			// at zero, and the third lets entry, exit and mutation messages be attached.
			bool _entspricht				= false;
			bool _wechseltKanton			= false;
			bool _abgemeldet				= false;
			// _letzteAbrechnung and _ohneAutoMeldung are set at most once, before the canton loop,
			// and keep their value for every canton. The first moves the start of the history loop
			// to period 0; the second changes how months without a run are handled.
			bool _letzteAbrechnung			= false;
			bool _ohneAutoMeldung			= false;

			try
			{
				// A year or employee ID of 0 or less gives null without any database access.
				if( pKalenderJahr > 0 && pMitarbeiterID > 0 )
				{
					// An evaluation passes no period (0), and period 0 stands for the previous December (see
					// below): the year is taken up to the employee's newest run in it.
					if( pPeriodeID == 0 )
						pPeriodeID = AMADBLOLohndatenMitarbeiter.SelectNeusteLohnabrechnungMitarbeierImLohnjahr( pContextMandantLohn, pKalenderJahr, pMitarbeiterID )?.AMAAPPeriodeID ?? 0;

					// Later steps treat the order of this list as chronological: Last and
					// LastOrDefault stand for the newest run, and the history loop looks runs up
					// by period ID.
					List<AMAMOLOLohndatenMitarbeiter> listAMAMOLOLohndatenMitarbeiter = null;
					// If pPeriodeID is still 0 here, the step above found no run for the year, and
					// this lookup is made with period 0.
					listAMAMOLOLohndatenMitarbeiter = AMADBLOLohndatenMitarbeiter.SelectAlleNeustenLohnabrechnungProPeriode( pContextMandantLohn, pMitarbeiterID, pKalenderJahr, pPeriodeID );

					// With two or more runs the previous December is not prepended, so the history
					// starts at period 1. A null list skips this block and goes straight to the
					// fallback below.
					if( listAMAMOLOLohndatenMitarbeiter != null && listAMAMOLOLohndatenMitarbeiter.Count == 1 )
					{
						// The first record of the year in the given list decides whether the
						// previous December run is needed. This step only happens when the current
						// period has exactly one run.
						AALStrukTransELMQST qstFirst = pListEMAQST != null ? pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr ).FirstOrDefault() : null;

						// For exit reason 320, the last run of the previous December is put at the
						// front under the current year and period 0. This changes the loaded
						// object itself, so later code sees it as part of this year.
						if( qstFirst != null && qstFirst.MitarbeiterQST != null && qstFirst.MitarbeiterQST.AMAMQSTAustrittsGrund == 320 )
						{
							List<AMAMOLOLohndatenMitarbeiter> listAMAMOLOLohndatenMitarbeiter2 = null;
							// For a request in 2024 this reads period 12 of 2023, using the same
							// lookup as for the current year.
							listAMAMOLOLohndatenMitarbeiter2 = AMADBLOLohndatenMitarbeiter.SelectAlleNeustenLohnabrechnungProPeriode( pContextMandantLohn, pMitarbeiterID, pKalenderJahr - 1, 12 );

							if( listAMAMOLOLohndatenMitarbeiter2 != null && listAMAMOLOLohndatenMitarbeiter2.Count > 0 )
							{	
								// Only the final run of that December is moved; any earlier
								// December runs are not used.
								AMAMOLOLohndatenMitarbeiter l = listAMAMOLOLohndatenMitarbeiter2.Last();
								l.AMAKJJahr = pKalenderJahr;
								l.AMAAPPeriodeID = 0;
								// Period 0 is lower than any real period, so inserting at index 0
								// keeps the list in period order for the history loop and for the
								// range filters of the summary.
								listAMAMOLOLohndatenMitarbeiter.Insert( 0, l );
								// This marks that a period-0 run is present, so the history loop
								// starts at 0.
								_letzteAbrechnung = true;
							}
						}
					}

					// If there is no run in the current period at all and the exit reason is not
					// 320, the method falls back to the previous December's last run only. The
					// flag turns off automatic entry/exit messages and fills empty history rows
					// from that run.
					if( listAMAMOLOLohndatenMitarbeiter == null || listAMAMOLOLohndatenMitarbeiter.Count == 0 )
					{
						// This finds the same record as qstFirst above: the first record of the
						// requested year, in the order of the given list. Its exit reason alone
						// decides whether the fallback is used.
						AALStrukTransELMQST qstLast = pListEMAQST != null ? pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr ).FirstOrDefault() : null;

						// With no given list, no record for the year, or exit reason 320, the list
						// stays null or empty, and the method ends up in the records-only path.
						if( qstLast != null && qstLast.MitarbeiterQST != null && qstLast.MitarbeiterQST.AMAMQSTAustrittsGrund != 320 )
						{
							// The previous December's runs replace the list completely. If this
							// lookup also returns nothing, the list is null or empty and no flag
							// is set.
							listAMAMOLOLohndatenMitarbeiter = AMADBLOLohndatenMitarbeiter.SelectAlleNeustenLohnabrechnungProPeriode( pContextMandantLohn, pMitarbeiterID, pKalenderJahr - 1, 12 );
							
							if( listAMAMOLOLohndatenMitarbeiter != null && listAMAMOLOLohndatenMitarbeiter.Count > 0 )
							{
								AMAMOLOLohndatenMitarbeiter l = listAMAMOLOLohndatenMitarbeiter.Last();
								// Only the last of the previous December's runs is kept, so later
								// Last() calls return that run.
								listAMAMOLOLohndatenMitarbeiter.Clear();
								listAMAMOLOLohndatenMitarbeiter.Add( l );
								_ohneAutoMeldung = true;
							}
						}
					}

					// A non-null list can still be empty here. LastOrDefault then gives null, the
					// canton list stays empty, and the records-only path follows.
					if( listAMAMOLOLohndatenMitarbeiter != null )
					{
						//
						// Hier wird aufgrund des Wohnsitz-Kantons gruppiert, falls ein Mitarbeiter im selben Jahr in verschiedenen Kantonen angestellt hatte
						// Die nachfolgende Liste wird für die gruppierte Abfrage verwendet welche Informationen innerhalb der Lohndaten vorhanden sind 
						// bezüglich An- oder Abmeldungen usw.
						//
						AMAMOLOLohndatenMitarbeiter _letzteAbrechnungOhneQST = listAMAMOLOLohndatenMitarbeiter.LastOrDefault();
						// The lookup key is the run's own year and period. For the December run
						// kept by the fallback above, this means period 12 of the previous year.
						if( _letzteAbrechnungOhneQST != null && _letzteAbrechnungOhneQST.MitarbeiterQST == null )
						{
							AMAMOLOAbrechnungsPeriode _abrechnungsPeriodeOhneQST = AMADBLOAbrechnungsPeriode.SelectOne( pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = _letzteAbrechnungOhneQST.AMAKJJahr, AMAAPPeriodeID = _letzteAbrechnungOhneQST.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache );
							if( _abrechnungsPeriodeOhneQST != null )
								_letzteAbrechnungOhneQST.MitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne( pContextMandantLohn, _abrechnungsPeriodeOhneQST, pMitarbeiterID, true );
						}
						// Groups keep the order in which each canton first appears in the run
						// list, so the canton of the earliest run comes first. The key is read
						// from every run's record, so a run that still has no record throws here,
						// and the catch block ends the method.
						List<tmpKantonFill<string>> listMehrereQSTKantone = listAMAMOLOLohndatenMitarbeiter.GroupBy( g => g.MitarbeiterQST.AMAMQSTKantonCD ).Select( s => new tmpKantonFill<string>( s.Key ) ).ToList();

						if(	listMehrereQSTKantone != null )
						{
							foreach( tmpKantonFill<string> kanton in listMehrereQSTKantone )
							{
								AALStrukViewgenQST _qstKanton	= new AALStrukViewgenQST();
								_qstKanton.QSTKantonCD			= kanton.Key;
								// Each group key came from at least one run, so this is not null.
								// It is that canton's newest run, and it is used later for the
								// municipality, the choice of wage type for the amounts, and the
								// summary's workplace.
								_qstKanton.LohndatenMitarbeiter = listAMAMOLOLohndatenMitarbeiter.Where( w => w.MitarbeiterQST.AMAMQSTKantonCD == _qstKanton.QSTKantonCD ).LastOrDefault();
								listAALStrukViewgenQST.Add( _qstKanton );
							}
						}

						// Personal details, residence and category are taken from the last run of
						// the list, not from the canton's own run. So all canton entries share the
						// same particulars.
						_lohnabrechnungQSTLetzteAbrechnung = listAMAMOLOLohndatenMitarbeiter.LastOrDefault();
					}

					// Null here means the list was null or empty, and control passes to the
					// records-only path at the end of the method.
					if( _lohnabrechnungQSTLetzteAbrechnung != null )
					{
						// A run without a tax-at-source record gets the record valid in its own
						// period loaded in its place. The same is already done for the last run
						// before the canton grouping above, which reads that record from every run.
						if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST == null )
						{
							AMAMOLOAbrechnungsPeriode _abrechnungsPeriodeLetzte = AMADBLOAbrechnungsPeriode.SelectOne( pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = _lohnabrechnungQSTLetzteAbrechnung.AMAKJJahr, AMAAPPeriodeID = _lohnabrechnungQSTLetzteAbrechnung.AMAAPPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache );
							if( _abrechnungsPeriodeLetzte != null )
								_lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST = AMADBLOMitarbeiterQST.SelectOne( pContextMandantLohn, _abrechnungsPeriodeLetzte, pMitarbeiterID, true );
						}

						// Each pass builds one complete salary entry for one canton and appends
						// it. Only the shared run and canton lists, the last run and the two flags
						// set before the loop carry over from pass to pass.
						foreach( AALStrukViewgenQST _itemQSTKanton in listAALStrukViewgenQST )
						{
							if( listSalaris == null )
								listSalaris = new List<GalneLor.Lohn.Version_4.TaxAtSourceSalaryType>();

							GalneLor.Lohn.Version_4.TaxAtSourceSalaryType objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType = new GalneLor.Lohn.Version_4.TaxAtSourceSalaryType();
							// The institution reference is derived from this entry's canton code
							// by the shared helper.
							objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.institutionIDRef = AOLOViewgenShared.IDRefQSTKantonConcat( _itemQSTKanton.QSTKantonCD );

							// The null check on AdditionalParticulars is always true for a newly
							// created object. The block fills in personal and family details once
							// per canton entry.
							if( _lohnabrechnungQSTLetzteAbrechnung != null && _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST != null && objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars == null )
							{
								objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars = new GalneLor.Lohn.Version_4.AdditionalParticularsType();

								// Coded fields follow the same pattern throughout: 0 means "not
								// given" and leaves the Specified flag off, so the element is not
								// written. A code outside the mapped values sets the flag but
								// keeps the enum's default value.
								if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonfession > 0 )
								{
									// For example, denomination code 2 sets the flag and writes
									// romanCatholic, while code 6 sets the flag but leaves the
									// enum's default value.
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.DenominationSpecified = true;

									if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonfession == 1 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.reformedEvangelical;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonfession == 2 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.romanCatholic;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonfession == 3 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.christianCatholic;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonfession == 4 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.jewishCommunity;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonfession == 5 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.otherOrNone;
								}

								if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTBeschaeftigung > 0 )
								{
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.EmploymentSpecified = true;

									// Only codes 1 and 2 are mapped. A code of 3 or more is
									// flagged and keeps the default value.
									if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTBeschaeftigung == 1 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Employment = Brirelio.Transmitter._20130514.Reference.EmploymentType.mainJob;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTBeschaeftigung == 2 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Employment = Brirelio.Transmitter._20130514.Reference.EmploymentType.sideJob;
								}

								if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung > 0 )
								{
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.OtherActivitiesSpecified = true;

									// Codes 1 to 3 map to CH, abroad and abroadAndCH. A higher
									// code is flagged and keeps the default value.
									if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung == 1 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.OtherActivities = GalneLor.Lohn.Version_4.OtherActivitiesType.CH;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung == 2 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.OtherActivities = GalneLor.Lohn.Version_4.OtherActivitiesType.abroad;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung == 3 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.OtherActivities = GalneLor.Lohn.Version_4.OtherActivitiesType.abroadAndCH;
								}

								// Annuity is an empty marker element. Value 1 writes it, and any
								// other value, 0 included, leaves it out.
								if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTRente == 1 )
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Annuity = new GalneLor.Lohn.Version_4.EmptyType1();

								if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonkubinat > 0 )
								{
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.ConcubinageSpecified = true;
									if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonkubinat == 1 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Concubinage = Brirelio.Transmitter._20130514.Reference.ConcubinageType.yes;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonkubinat == 2 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Concubinage = Brirelio.Transmitter._20130514.Reference.ConcubinageType.no;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKonkubinat == 3 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Concubinage = Brirelio.Transmitter._20130514.Reference.ConcubinageType.unknown;
								}

								// Marriage partner details are only written for civil status codes
								// 3 and 7.
								if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTZivilstand == 3 ||
									_lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTZivilstand == 7 )
								{
									// The partner element is built for status 3 or 7 even when no
									// partner fields are filled. It can then carry only empty
									// names and the default birth date.
									GalneLor.Lohn.Version_4.MarriagePartnerType obj_Version_4_MarriagePartnerType = new GalneLor.Lohn.Version_4.MarriagePartnerType();

									// The partner's insurance number is only written when it is
									// explicitly known (false) and not empty. When it is unknown
									// or not recorded (null), an empty marker element is sent
									// instead.
									if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerSozVerNrUnbekannt != null && _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerSozVerNrUnbekannt == false )
									{
										// A number that is known but empty writes no
										// identification element at all. The unknown case is
										// different: it writes the empty marker.
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr ) )
										{
											obj_Version_4_MarriagePartnerType.SocialInsuranceIdentification = new GalneLor.Lohn.Version_4.SocialInsuranceIdentificationType();
											// The stored number goes through the shared formatting
											// helper before it is written.
											obj_Version_4_MarriagePartnerType.SocialInsuranceIdentification.Item = AOUTools.SozialversicherungsNrFormat( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr );
										}
									}
									else
									{
										obj_Version_4_MarriagePartnerType.SocialInsuranceIdentification = new GalneLor.Lohn.Version_4.SocialInsuranceIdentificationType();
										obj_Version_4_MarriagePartnerType.SocialInsuranceIdentification.Item = new GalneLor.Lohn.Version_4.EmptyType1();
									}
									obj_Version_4_MarriagePartnerType.Lastname = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerName;
									obj_Version_4_MarriagePartnerType.Firstname = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerVorname;
									// A missing birth date becomes DateTime's default value,
									// because the partner type has no Specified flag for it.
									obj_Version_4_MarriagePartnerType.DateOfBirth = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerGeburtsdatum.GetValueOrDefault();

									// A separate address is only written when the flag is
									// explicitly false. Null counts as "same address".
									if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerGleicheAdresse != null && _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerGleicheAdresse == false )
									{
										// Each address part is written only when it is not empty,
										// so a separate address with every part empty still
										// produces an empty address element.
										obj_Version_4_MarriagePartnerType.SeparateAddress = new GalneLor.Lohn.Version_4.AddressType();

										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerZusatz ) )
											obj_Version_4_MarriagePartnerType.SeparateAddress.ComplementaryLine = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerZusatz;
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerStrasse ) )
											obj_Version_4_MarriagePartnerType.SeparateAddress.Street = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerStrasse;
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerPostfach ) )
											obj_Version_4_MarriagePartnerType.SeparateAddress.Postbox = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerPostfach;
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerLokalitaet ) )
											obj_Version_4_MarriagePartnerType.SeparateAddress.Locality = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerLokalitaet;
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerPlz ) )
											obj_Version_4_MarriagePartnerType.SeparateAddress.ZIPCode = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerPlz;
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerOrt ) )
											obj_Version_4_MarriagePartnerType.SeparateAddress.City = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerOrt;
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerLandCD ) )
										{
											// The country code is turned into a country name by a
											// shared helper. When the helper returns an empty
											// name, Country stays unset.
											string strLand = AOUTools.GetLandBezeichung( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerLandCD );
											if( !String.IsNullOrEmpty( strLand ) )
												obj_Version_4_MarriagePartnerType.SeparateAddress.Country = strLand;
										}
									}

									// Payment is only built when the selection flag is explicitly
									// true. False or null leaves it out, whatever the income code
									// says.
									if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerEinkommenAuswahl != null && _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerEinkommenAuswahl == true )
									{
										obj_Version_4_MarriagePartnerType.Payment = new GalneLor.Lohn.Version_4.PartnerPaymentType();

										// Partner income codes 1 and 2 carry work details. The
										// first choice name written is always overwritten further
										// down: code 1 gives work only and code 2 gives work plus
										// annuity.
										if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerEinkommen == 1 ||
											_lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerEinkommen == 2 )
										{
											GalneLor.Lohn.Version_4.WorkOrCompensatoryType obj_Version_4_WorkOrCompensatoryType = new GalneLor.Lohn.Version_4.WorkOrCompensatoryType();

											obj_Version_4_MarriagePartnerType.Payment.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType.Annuity;

											// The partner's employment uses the same pattern as
											// the employee's: 0 leaves it unflagged, and 1 and 2
											// map to main and side job.
											if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerBeschaeftigung > 0 )
											{
												obj_Version_4_WorkOrCompensatoryType.EmploymentSpecified = true;
												if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerBeschaeftigung == 1 )
													obj_Version_4_WorkOrCompensatoryType.Employment = Brirelio.Transmitter._20130514.Reference.EmploymentType.mainJob;
												else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerBeschaeftigung == 2 )
													obj_Version_4_WorkOrCompensatoryType.Employment = Brirelio.Transmitter._20130514.Reference.EmploymentType.sideJob;
											}

											// The partner's workplace canton is mapped to the
											// schema's canton value. An unset start date becomes
											// DateTime's default value.
											obj_Version_4_WorkOrCompensatoryType.Workplace = GetKanton( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerArbeitsortkantonCD );
											obj_Version_4_WorkOrCompensatoryType.Start = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerTaetigkeitBeginn.GetValueOrDefault();

											if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde != null )
											{
												obj_Version_4_WorkOrCompensatoryType.EndSpecified = true;
												// The end date is optional and is only flagged when
												// it is stored. A missing start has no flag and
												// becomes the default date instead.
												obj_Version_4_WorkOrCompensatoryType.End = ( DateTime ) _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde;
											}

											if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerEinkommen == 1 )
												obj_Version_4_MarriagePartnerType.Payment.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType.WorkOrCompensatory;
											else
												obj_Version_4_MarriagePartnerType.Payment.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType.WorkOrCompensatoryAndAnnuity;

											// Codes 1 and 2 share the same work object; only the
											// choice name tells them apart. For example, code 2
											// with a side job writes the work details under
											// WorkOrCompensatoryAndAnnuity.
											obj_Version_4_MarriagePartnerType.Payment.Item = obj_Version_4_WorkOrCompensatoryType;
										}
										else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTPartnerEinkommen == 3 )
										{
											// Code 3 writes only the empty annuity marker. Any
											// other code leaves Payment in place but without an
											// Item.
											obj_Version_4_MarriagePartnerType.Payment.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType.Annuity;
											obj_Version_4_MarriagePartnerType.Payment.Item = new GalneLor.Lohn.Version_4.EmptyType1();
										}
									}

									// The partner is attached whether or not a payment or a
									// separate address was filled.
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.MarriagePartner = obj_Version_4_MarriagePartnerType;
								}

								// -------------------------------------------------------------------------------
								// Kinderabzüge
								// -------------------------------------------------------------------------------
								List<AMAMOLOMitarbeiterKind>	listQSTMitarbeiterKinder	= new List<AMAMOLOMitarbeiterKind>();
								// Children are loaded for the employee together with the
								// tax-at-source record of the last run.
								List<AMAMOLOMitarbeiterKind> _listMitarbeiterKinder2 = new List<AMAMOLOMitarbeiterKind>( AMADBLOMitarbeiterKind.SelectAll( pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID }, _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST ) );
								if( _listMitarbeiterKinder2 != null && _listMitarbeiterKinder2.Count > 0 )
								{
									foreach( AMAMOLOMitarbeiterKind itemMitarbeiterKind in _listMitarbeiterKinder2 )
									{
										// For example, for period 3 of 2024 the reference date is
										// 1 March 2024. A child entitled from 2020-05-01 to
										// 2024-02-29 misses that date, but its end falls in 2024,
										// so it is still reported. A child whose entitlement ended
										// in 2023 is dropped.
										bool entsprichtAbzugkind = false;
										// A child without a tax-at-source child record is not
										// reported, whatever its other data.
										if( itemMitarbeiterKind.MitarbeiterQSTKind != null )
										{
											// A missing deduction start becomes DateTime.MinValue.
											// A missing end stays empty, so the open-end branch
											// below handles it.
											DateTime? qstXXAbzugberechtigtVon = itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon ?? DateTime.MinValue;
											DateTime? qstXXAbzugberechtigtBis = itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis;

											// The ignore flag only skips this period test. The
											// year test below still runs, so an ignored child
											// whose entitlement ended during the year is still
											// reported.
											if( itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtIgnorieren == false )
											{
												// The reference date is the first day of the
												// requested period. This assumes the period ID is a
												// calendar month from 1 to 12; any other value
												// throws and ends the whole method through the catch
												// block.
												var nextPeriodFrom = new DateTime( pKalenderJahr, pPeriodeID, 1 );
												if( qstXXAbzugberechtigtBis.HasValue )
												{
													// A child counts when its deduction period includes
													// the first day of the requested month, unless the
													// record is set to be ignored.
													if( AOUCalculateDate.Between( nextPeriodFrom, qstXXAbzugberechtigtVon, qstXXAbzugberechtigtBis ) )
														entsprichtAbzugkind = true;
												}
												else if( qstXXAbzugberechtigtVon <= nextPeriodFrom )
												{
													// An open-ended entitlement counts once it has
													// started. For example, a start of 2024-03-15 misses
													// the 1 March reference date, and with no end it
													// cannot pass the year test, so the child is left
													// out of period 3.
													entsprichtAbzugkind = true;
												}
											}

											if( !entsprichtAbzugkind )
											{
												// A child whose deduction ended during this calendar
												// year is still reported, so that the end of the
												// deduction shows up in the yearly declaration.
												DateTime yearFrom = new DateTime( pKalenderJahr, 1, 1 );
												DateTime yearUntil = new DateTime( pKalenderJahr, 12, 31 );

												// Here the end date is the value being tested, and
												// the year's first and last day form the range. This
												// is the reverse of the period test above.
												if( qstXXAbzugberechtigtBis.HasValue && AOUCalculateDate.Between( qstXXAbzugberechtigtBis, yearFrom, yearUntil ) )
													entsprichtAbzugkind = true;
											}
										}

										if( entsprichtAbzugkind )
											listQSTMitarbeiterKinder.Add( itemMitarbeiterKind );
									}
								}

								// This list of child tax records is loaded but not read again.
								List<AMAMOLOMitarbeiterQSTKind> listMitarbeiterQSTKinder = new List<AMAMOLOMitarbeiterQSTKind>( AMADBLOMitarbeiterQSTKind.SelectAll( pContextMandantLohn, _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST ) );
								if( listQSTMitarbeiterKinder != null && listQSTMitarbeiterKinder.Count > 0 )
								{
									List<GalneLor.Lohn.Version_4.ChildType> listSalarisKind		= new List<GalneLor.Lohn.Version_4.ChildType>();

									foreach( AMAMOLOMitarbeiterKind itemMitarbeiterKind in listQSTMitarbeiterKinder )
									{
										GalneLor.Lohn.Version_4.ChildType objGalneLor_Lohn_Version_4_ChildType	= new GalneLor.Lohn.Version_4.ChildType();

										objGalneLor_Lohn_Version_4_ChildType.Lastname					= itemMitarbeiterKind.AMAMKName;
										objGalneLor_Lohn_Version_4_ChildType.Firstname				= itemMitarbeiterKind.AMAMKVorname;

										if( itemMitarbeiterKind.AMAMKGeburtsdatum.HasValue )
										{
											objGalneLor_Lohn_Version_4_ChildType.DateOfBirthSpecified	= true;
											objGalneLor_Lohn_Version_4_ChildType.DateOfBirth			= ( DateTime ) itemMitarbeiterKind.AMAMKGeburtsdatum;
										}

										// An unset deduction start becomes DateTime's default
										// value. The end is only written when it is set.
										objGalneLor_Lohn_Version_4_ChildType.Start					= itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon.GetValueOrDefault();
									
										if( itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis.HasValue )
										{
											objGalneLor_Lohn_Version_4_ChildType.EndSpecified			= true;
											objGalneLor_Lohn_Version_4_ChildType.End					= ( DateTime ) itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis;
										}

										listSalarisKind.Add( objGalneLor_Lohn_Version_4_ChildType );
									}

									// Children is only set when at least one child passed the
									// filter. Otherwise it stays null and the element is left out.
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Children = listSalarisKind.ToArray();
								}
							}

							// -------------------------------------------------------------------------------
							// Abrechnung
							// -------------------------------------------------------------------------------
							objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.TaxAtSourceCanton = GetAdressKanton( _itemQSTKanton.QSTKantonCD );
							// The municipality number comes from the canton's own last run. A
							// missing number becomes 0.
							objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.TaxAtSourceMunicipalityID = _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault();
							// The month string is built from the requested period, not from the
							// canton's own run, so every canton entry of one call carries the same
							// month.
							objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth = pKalenderJahr.ToString();

							// The month is written as year-MM with a zero pad, for example period
							// 8 of 2012 becomes "2012-08". A period of 10 or more is added as it
							// is.
							if( pPeriodeID.ToString().Length == 1 )
								objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth = objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth + "-0" + pPeriodeID.ToString();		// Bsp. 2012-08, nicht wie SalariesSalaryType.CurrentMonth-01
							else
								objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth = objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth + "-" + pPeriodeID.ToString();		// Bsp. 2012-08, nicht wie SalariesSalaryType.CurrentMonth-01

							// This is the run of exactly the requested period. Only canton entries
							// whose last run falls in that period are found, and only the first
							// such entry in list order is used.
							AMAMOLOLohndatenMitarbeiter _lohnabrechnungQST = listAALStrukViewgenQST.Where( w => w.LohndatenMitarbeiter.AMAAPPeriodeID == pPeriodeID ).Select( s => s.LohndatenMitarbeiter ).FirstOrDefault();

							// The flags are reset for each canton, so a decision for one canton
							// does not carry over to the next. The run found above is not tied to
							// this canton, so every pass sees the same run or the same null.
							_entspricht					= false;
							_wechseltKanton				= false;
							_abgemeldet					= false;

							// The three tests below are tried in order, and the first match wins.
							// The first two require this canton to equal the canton of the current
							// run. The second also needs run type 10 and, on this canton's last
							// run, either a category other than 300 or category 300 together with
							// exit reason 300. For example, run type 10 in this canton with
							// category 300 and exit reason 310 falls through to the third test.
							if( _lohnabrechnungQST != null )
							{
								// Having a run in the current period counts as an exit/entry check
								// by default, so the declaration category messages below are added
								// when a current record is reported.
								_abgemeldet = true;

								// Run type 20 with post-exit benefit type not equal to 10 reports
								// the canton of the current run.
								if( _lohnabrechnungQST.LohndatenKopf.AMALKLohnlaufTyp == 20 &&
								   _lohnabrechnungQST.AMALMQSTLeistungsanspruchNachAustrittTyp != 10 &&
								   _itemQSTKanton.QSTKantonCD == _lohnabrechnungQST.MitarbeiterQST.AMAMQSTKantonCD )
								{
									//
									// ---------------------------------------------------------------------------
									// EINE MELDUNG PRO STATIONÄREN KANTON
									// ---------------------------------------------------------------------------
									//
									_entspricht = true;
								}
								else if( ( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie != 300 ||
										   ( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie == 300 &&
											 _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund == 300 ) ) &&
										 _itemQSTKanton.QSTKantonCD == _lohnabrechnungQST.MitarbeiterQST.AMAMQSTKantonCD &&
										 _lohnabrechnungQST.LohndatenKopf.AMALKLohnlaufTyp == 10 )
								{
									//
									// ---------------------------------------------------------------------------
									// EINE MELDUNG PRO STATIONÄREN KANTON
									// ---------------------------------------------------------------------------
									//
									_entspricht = true;
								}
								else if( pListEMAQST != null && 
									pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr	 && 
									                   w.QSTKantonCD == _itemQSTKanton.QSTKantonCD ).FirstOrDefault() != null )
								{
									//
									// ---------------------------------------------------------------------------
									// Eine Meldung nur für den Kanton der neu hinzugekommen ist
									// ---------------------------------------------------------------------------
									//
									_entspricht		= true;
									// A canton found only through the given records is marked as
									// changed, which later keeps its Current amounts at the zero
									// value.
									_wechseltKanton = true;
								}
							}
							else
							{
								// Without a run in the current period, the entry is only reported
								// when the employee is still employed in that period. This is
								// taken from the run's own exit date, then from the entry/exit
								// record, then from an open-ended entry date.
								bool _checkDatum = false;

								// This is the requested period of the requested year. When it does
								// not exist, the employment check stays false.
								AMAMOLOAbrechnungsPeriode _abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne( pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = pPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache );
								// The entry/exit record is looked up by the ID stored on the
								// canton's last run. A missing ID becomes 0.
								AMAMOLOMitarbeiterEinAustritt _einAustrittMitarbeiter = AMADBLOMitarbeiterEinAustritt.SelectOne( pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pMitarbeiterID, AMAAEEinAustrittID = _itemQSTKanton.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault() } );

								if( _abrechnungsPeriode != null )
								{
									// The run's own exit date takes precedence, then the exit on
									// the entry/exit record, then an open-ended entry. For
									// example, a run with entry 2023-02-01 and exit 2024-04-30
									// counts for a period starting 2024-04-01, but not for one
									// starting 2024-05-01.
									if( _itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt != null )
									{
										if( AOUCalculateDate.Between( _abrechnungsPeriode.AMAAPDatumVon, _itemQSTKanton.LohndatenMitarbeiter.AMALMEintritt, _itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt ) )
											_checkDatum = true;
									}
									else if( _einAustrittMitarbeiter != null && _einAustrittMitarbeiter.AMAAEDatumAustritt != null )
									{
										if( AOUCalculateDate.Between( _abrechnungsPeriode.AMAAPDatumVon, _einAustrittMitarbeiter.AMAAEDatumEintritt, _einAustrittMitarbeiter.AMAAEDatumAustritt ) )
											_checkDatum = true;
									}
									else if( _itemQSTKanton.LohndatenMitarbeiter.AMALMEintritt <= _abrechnungsPeriode.AMAAPDatumBis )
									{
										// Without any exit date, employment counts when the entry
										// lies on or before the period's last day.
										_checkDatum = true;
									}
								}

								// Employment in a month with no run, while another canton appears
								// among the runs, is treated as a canton change. The flags then
								// decide whether the declaration-category messages are added.
								if( _checkDatum && _ohneAutoMeldung == false )
								{
									// Any run of another canton anywhere in the list is enough;
									// where it sits relative to this canton's runs is not checked.
									// For example, runs in canton A for periods 1 to 3 and in
									// canton B for period 4, with no run in the requested period
									// 5, mark as changed each canton whose employment check
									// passed.
									if( listAMAMOLOLohndatenMitarbeiter.Where( w => w.MitarbeiterQST.AMAMQSTKantonCD != _itemQSTKanton.QSTKantonCD ).LastOrDefault() != null )
									{
										_entspricht		= true;
										_wechseltKanton = true;

										// Without given records, the flags stay as set: a change
										// is reported, but no entry or exit messages are attached.
										if( pListEMAQST != null )
										{
											// Exit reasons 310 (not with category 100), 320 and
											// 330 in this year's records turn on those messages.
											if( pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr && w.MitarbeiterQST.AMAMQSTAustrittsGrund == 310 && w.MitarbeiterQST.AMAMQSTDeklarationsKategorie != 100 ).FirstOrDefault() != null )
											{
												_abgemeldet = true;
											}

											if( pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr && w.MitarbeiterQST.AMAMQSTAustrittsGrund == 320 ).FirstOrDefault() != null )
											{
												_abgemeldet = true;
											}

											// Code 330 is only checked when neither 310 nor 320
											// matched. In every case the flag ends up the same.
											if( _abgemeldet == false )
											{
												if( pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr && w.MitarbeiterQST.AMAMQSTAustrittsGrund == 330 ).FirstOrDefault() != null )
												{
													_abgemeldet = true;
												}
											}
										}
									}
								}
								else if( pListEMAQST != null )
								{
									// This is reached when the employee is not found employed in
									// the period, or when the previous December run stands in for
									// the year. The first record of the year then decides. An exit
									// reason other than 320 reports the canton as changed, with
									// messages. Reason 320, or no record at all, leaves the canton
									// without a Current section.
									AALStrukTransELMQST qstFirst = pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr ).FirstOrDefault();

									if( qstFirst != null && qstFirst.MitarbeiterQST != null )
									{
										if( qstFirst.MitarbeiterQST.AMAMQSTAustrittsGrund != 320 )
										{
											_entspricht		= true;
											_wechseltKanton = true;
											_abgemeldet		= true;
										}
									}
								}
							}

							// The current section is only written for cantons chosen above. A
							// canton entry without it still has its corrections, history and
							// summary.
							if( _entspricht )
							{
								// The residence, category and workplace in this section come from
								// the overall last run, while the amounts below are summed for
								// this canton only.
								GalneLor.Lohn.Version_4.TaxAtSourceCurrentType objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType = new GalneLor.Lohn.Version_4.TaxAtSourceCurrentType();

								// The workplace reference comes from the last run, not from this
								// canton's run.
								objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.workplaceIDRef = AOLOViewgenShared.IDRefConcat( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQArbeitsstaetteID.ToString() );


								// Messages need both the flag and a non-empty given list. Without
								// them, the section has no DeclarationCategory at all.
								if( _abgemeldet && pListEMAQST != null && pListEMAQST.Count > 0 )
								{
									string _kantonCDLast = string.Empty;
									string _kantonCDPrevious = string.Empty;
									// The previous and last canton codes worked out here are not
									// used later in this branch. The messages below are chosen
									// only by canton.
									if( listAMAMOLOLohndatenMitarbeiter.Count >= 2 )
									{
										_kantonCDLast = listAMAMOLOLohndatenMitarbeiter.Last().MitarbeiterQST.AMAMQSTKantonCD;
										_kantonCDPrevious = listAMAMOLOLohndatenMitarbeiter[ listAMAMOLOLohndatenMitarbeiter.Count - 2 ].MitarbeiterQST.AMAMQSTKantonCD;
									}
									else
									{
										_ = listAMAMOLOLohndatenMitarbeiter.Last().MitarbeiterQST.AMAMQSTKantonCD;
										var periode = listAMAMOLOLohndatenMitarbeiter.Last().MitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault();
										var qstVorherigerMitarbeiter = AMADBLOMitarbeiterQST.SelectOne( pContextMandantLohn, pKalenderJahr, periode, pMitarbeiterID );
										if( qstVorherigerMitarbeiter != null )
										{
											_ = qstVorherigerMitarbeiter.AMAMQSTKantonCD;
										}
									}

									// The entry, exit and mutation messages for this canton are
									// taken from the given records. Both reasons lead to the same
									// result in this branch.
									var qstEintragen = MonatsmeldungQSTEMAEintritt( pListEMAQST, pMitarbeiterID, _itemQSTKanton.QSTKantonCD );
									if( qstEintragen != null )
									{
										if( qstEintragen.Reason == Brirelio.Transmitter._20130514.Reference.DeclarationCategoryReasonEntryType.cantonChange )
										{
											if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Entry = qstEintragen;
										}
										else
										{
											if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Entry = qstEintragen;
										}
									}

									// The withdrawal is found per canton in the same way, so one
									// canton's section can carry both an entry and a withdrawal.
									var qstAustragen = MonatsmeldungQSTEMAAustritt( pListEMAQST, pMitarbeiterID, _itemQSTKanton.QSTKantonCD );
									if( qstAustragen != null )
									{
										if( qstAustragen.Reason == Brirelio.Transmitter._20130514.Reference.DeclarationCategoryReasonWithdrawalType.cantonChange )
										{
											if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Withdrawal = qstAustragen;
										}
										else
										{
											if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Withdrawal = qstAustragen;
										}
									}

									// Mutations are not filtered by canton, so every canton entry
									// gets the same list.
									var qstEintragen2 = MonatsmeldungQSTEMAMutationen( pListEMAQST, pMitarbeiterID );
									if( qstEintragen2 != null && qstEintragen2.Count > 0 )
									{
										if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
										
										if( qstEintragen2 != null && qstEintragen2.Count > 0 )
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Mutation = qstEintragen2.ToArray();
									}
								}

								objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence = new GalneLor.Lohn.Version_4.TaxAtSourceResidenceType();

								// Residence in Switzerland is written as the home canton only.
								// Abroad it is written as the country code plus the kind of
								// residence. Status 1 is an empty marker and status 2 a weekly
								// stay address; with any other status the second item stays null.
								if( _lohnabrechnungQSTLetzteAbrechnung.AMALMLandCD == "CH" )
								{
									// Only an exact "CH" reaches this branch. A null or
									// differently written code goes to the abroad branch, which
									// writes that code unchanged as the first item.
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items = new object[ 1 ];
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items[ 0 ] = GetAdressKanton( _lohnabrechnungQSTLetzteAbrechnung.AMALMWohnkantonCD );
								}
								else
								{
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items = new object[ 2 ];
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items[ 0 ] = _lohnabrechnungQSTLetzteAbrechnung.AMALMLandCD;

									GalneLor.Lohn.Version_4.KindOfResidenceType objGalneLor_Lohn_Version_4_KindOfResidenceType	= new GalneLor.Lohn.Version_4.KindOfResidenceType();

									if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWohnsitzStatus == 1 )
									{
										objGalneLor_Lohn_Version_4_KindOfResidenceType.Item			= new GalneLor.Lohn.Version_4.EmptyType1();
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items[ 1 ] = objGalneLor_Lohn_Version_4_KindOfResidenceType;
									}
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWohnsitzStatus == 2 )
									{
										GalneLor.Lohn.Version_4.AddressType objGalneLor_Lohn_Version_4_AddressType	= new GalneLor.Lohn.Version_4.AddressType();

										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrZusatz ) )
											objGalneLor_Lohn_Version_4_AddressType.ComplementaryLine = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrZusatz;
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrStrasse ) )
											objGalneLor_Lohn_Version_4_AddressType.Street = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrStrasse;
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrPostfach ) )
											objGalneLor_Lohn_Version_4_AddressType.Postbox = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrPostfach;
										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrLokalitaet ) )
											objGalneLor_Lohn_Version_4_AddressType.Locality = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrLokalitaet;
										// The postcode and town of the weekly stay address come
										// from the postcode table, looked up by its order number.
										// When no match is found, both are left out.
										if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrOrdnungsNrPlz > 0 )
										{
											ASYMOPlz obj_AMAMOLOPLZ = new ASYMOPlz();
											// The lookup gets an otherwise empty postcode object
											// with only the order number set, and null as its
											// first argument.
											obj_AMAMOLOPLZ.ASYPZONrp = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrOrdnungsNrPlz.GetValueOrDefault();

											ASYMOPlz obj_AMAMOLOPLZ_Found = ASYDBPlz.SelectOneFromListOrDB( null, obj_AMAMOLOPLZ );

											if( obj_AMAMOLOPLZ_Found != null )
											{
												// The postcode is a number in the table and is
												// turned into a string here. The town is copied as
												// stored.
												objGalneLor_Lohn_Version_4_AddressType.ZIPCode = obj_AMAMOLOPLZ_Found.ASYPZPlz.ToString();
												objGalneLor_Lohn_Version_4_AddressType.City = obj_AMAMOLOPLZ_Found.ASYPZOrt27;
											}
										}

										if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrLandCD ) )
										{
											string strLand = AOUTools.GetLandBezeichung( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTWochenAufAdrLandCD );
											if( !String.IsNullOrEmpty( strLand ) )
												objGalneLor_Lohn_Version_4_AddressType.Country = strLand;
										}

										objGalneLor_Lohn_Version_4_KindOfResidenceType.Item			= objGalneLor_Lohn_Version_4_AddressType;
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items[1]	= objGalneLor_Lohn_Version_4_KindOfResidenceType;
									}
								}

								objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

								// Settlement method 1 sends a tax-at-source code, 2 a predefined
								// category and 3 an open category text. The predefined codes map
								// 1, 2 and 3 to the schema values. Any other method leaves the
								// category empty.
								if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1 )
								{
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.ItemElementName	= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
									// The tax-at-source code is copied as stored; empty text is
									// not checked here.
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item			= _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTCode;
								}
								else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 2 )
								{
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.ItemElementName	= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

									// Predefined codes are tested as 2, then 3, then 1. Any other
									// code sets the choice name but leaves Item null.
									if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 2 )
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item		= Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 3 )
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item		= Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
									else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 1 )
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item		= Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
								}
								else if( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 3 )
								{
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.ItemElementName	= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;
									// An empty open text sets the choice name but leaves Item
									// null.
									if( !String.IsNullOrEmpty( _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTOffeneKategorie ) )
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item		= _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTOffeneKategorie;
								}

								// The amounts start as the zero value from the shared helper, so
								// the elements are present even when nothing was booked.
								objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxableEarning				= Decimal.Parse( AOUTools.GetNullString() );
								objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSource					= Decimal.Parse( AOUTools.GetNullString() );
								// The Specified flag is set before any amount is known, so the
								// ascertained earning is written even when it stays at the zero
								// value.
								objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.AscertainedTaxableEarningSpecified = true;
								objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.AscertainedTaxableEarning	= Decimal.Parse( AOUTools.GetNullString() );

								// Amounts are only computed when the canton was not reported as a
								// canton change. A canton that was only changed to keeps the zero
								// values.
								if( _wechseltKanton == false && pListMandantQST != null && pListMandantQST.Count > 0 )
								{
									
									// The company settings are matched by canton code, and the
									// first match is used. A canton without settings keeps the
									// zero amounts.
									AMAMOLOMandantQST _mandantQSTHolen = pListMandantQST.Where( w => w.AMAMQQSTKantonCD == _itemQSTKanton.QSTKantonCD ).FirstOrDefault();
									
									if( _mandantQSTHolen != null )
									{
										decimal lohnET = 0;
										decimal lohnQST = 0;

										AMAMOLOLohnart lohnart = null;

										int currentLAID = 0;

										// The wage type used for the sums depends on the
										// settlement method and, for method 1, on how the rate is
										// found: automatic or manual. A method outside 1 to 3
										// leaves wage type 0, which usually finds no wage type and
										// skips the amounts.
										if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1 )
										{
											if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == 1 )
											{
												// For example, settlement method 1 with rate type 2
												// uses the manual-entry wage type number, while
												// method 1 with a rate type other than 1 or 2 keeps
												// 0. A null number in the settings also gives 0.
												currentLAID = _mandantQSTHolen.AMAMQAutoErmittlungLANr != null ? ( int ) _mandantQSTHolen.AMAMQAutoErmittlungLANr : 0;
											}
											else if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == 2 )
											{
												currentLAID = _mandantQSTHolen.AMAMQManuelleErfassungLANr != null ? ( int ) _mandantQSTHolen.AMAMQManuelleErfassungLANr : 0;
											}
										}
										else if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 2 )
										{
											// Method 2 uses the automatic wage type number and
											// method 3 the manual one; the rate type is only read
											// for method 1.
											currentLAID = _mandantQSTHolen.AMAMQAutoErmittlungLANr != null ? ( int ) _mandantQSTHolen.AMAMQAutoErmittlungLANr : 0;
										}
										else if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 3 )
										{
											currentLAID = _mandantQSTHolen.AMAMQManuelleErfassungLANr != null ? ( int ) _mandantQSTHolen.AMAMQManuelleErfassungLANr : 0;
										}

										// The chosen number is looked up among the wage types of
										// the requested year. Its two calculation wage type
										// numbers then select the bases that are summed below.
										lohnart = AMADBLOLohnart.SelectOneNEU( pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = pKalenderJahr, AMALALohnartNr = currentLAID } );

										if( lohnart != null )
										{
											// The from and to periods are both the requested
											// period, so only that month is summed, for this
											// canton's code. A missing calculation wage type
											// number is passed as 0.
											lohnET = AMADBLOLohndatenBasen.SumQST( pContextMandantLohn, pMitarbeiterID,
																				  _mandantQSTHolen.AMAMQQSTKantonCD,
																				  pKalenderJahr, pPeriodeID, pPeriodeID,
																				  lohnart.AMALABerechnungsLohnLANr.GetValueOrDefault() );

											decimal diffLohnNachzahlung = 0;

											// The later-payment difference is read for the same
											// year, canton, period and employee as the sum above.
											diffLohnNachzahlung = AMADBLOQSTKorrektur.DiffLohnNachzahlung( pContextMandantLohn, pKalenderJahr, _mandantQSTHolen.AMAMQQSTKantonCD, pPeriodeID, pMitarbeiterID );

											// Wage differences from later payments are taken off
											// the period's taxable earning, because they are
											// reported as confirmed corrections in their own
											// months. For example, 6000 booked with 500 later
											// payment gives 5500.
											lohnET = lohnET - diffLohnNachzahlung;

											// Only a non-zero result replaces the zero value. A
											// later payment larger than the booked base gives a
											// negative earning, which is written as negative; a
											// payment equal to it leaves the zero value.
											if( lohnET != 0 )
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxableEarning =  AOUTools.FormatDecimal2( lohnET );

											// The rate-determining income uses the other
											// calculation wage type number of the same wage type,
											// again for the one requested period. It is not
											// reduced by later payments.
											lohnQST = AMADBLOLohndatenBasen.SumQSTSatzbestimmenderLohn( pContextMandantLohn,
																									   pMitarbeiterID,
																									   _mandantQSTHolen.AMAMQQSTKantonCD,
																									   pKalenderJahr, pPeriodeID, pPeriodeID,
																									   lohnart.AMALABerechnungsQSTSatzEinkommenLANr.GetValueOrDefault() );

											// The rate-determining income is preferred. When it is
											// 0, the taxable earning is used instead, so the
											// ascertained earning is never left at zero while wage
											// was paid.
											if( lohnQST != 0 )
											{
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.AscertainedTaxableEarningSpecified = true;
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.AscertainedTaxableEarning = AOUTools.FormatDecimal2( lohnQST );
											}
											else if( lohnET != 0 )
											{
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.AscertainedTaxableEarningSpecified = true;
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.AscertainedTaxableEarning = AOUTools.FormatDecimal2( lohnET );
											}

											decimal qstWert = 0;
											// The tax sum reads the bookings of the chosen wage
											// type itself, while the two sums above read its
											// calculation wage types.
											qstWert = AMADBLOLohndatenLA.SumQST( pContextMandantLohn, _mandantQSTHolen.AMAMQQSTKantonCD,
																					pKalenderJahr, pPeriodeID, pPeriodeID, pMitarbeiterID,
																					lohnart.AMALALohnartNr );

											// A zero tax keeps the zero value. For example, a
											// booked -312.40 becomes 312.40 before it is
											// formatted.
											if( qstWert != 0 )
											{
												// The tax is booked as a deduction, so it is
												// negative. It is turned positive for the
												// declaration.
												qstWert = qstWert * -1;
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSource = AOUTools.FormatDecimal2( qstWert );
											}
										}
									}
								}

								objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Current = objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType;
							}

							// -------------------------------------------------------------------------------
							// Korrekturen
							// -------------------------------------------------------------------------------
							if( _lohnabrechnungQST != null )
							{
								// Corrections are read through the requested period's run, which
								// is the same run for every canton. So each canton entry sees the
								// same corrections, and the canton checks below decide the
								// amounts.
								List<AMAMOLOQSTKorrektur> listQSTKorrekturen = new List<AMAMOLOQSTKorrektur>( AMADBLOQSTKorrektur.SelectAllEinerPeriodeUndMitarbeiter( pContextMandantLohn, _lohnabrechnungQST ) );

								if( listQSTKorrekturen != null && listQSTKorrekturen.Count > 0 )
								{
									// Corrections of type 10 become correction entries, sorted by
									// corrected month. Type 20 is handled separately below as
									// confirmed later payments.
									List<AMAMOLOQSTKorrektur>	listQSTKorrekturenLA	= new List<AMAMOLOQSTKorrektur>( listQSTKorrekturen.Where( w => w.AMAQKKorrekturMeldungsTyp == 10 ).OrderBy( o => o.AMAQKKorrekturPeriodeID ) );

									if( listQSTKorrekturenLA != null && listQSTKorrekturenLA.Count > 0 )
									{
										List<GalneLor.Lohn.Version_4.TaxAtSourceCorrectionType> listQSTKorrektur = new List<GalneLor.Lohn.Version_4.TaxAtSourceCorrectionType>();

										// Every type-10 correction produces one entry in every
										// canton entry; the canton codes only decide whether the
										// amounts are real or zero. For example, a correction from
										// canton A to canton B shows old amounts and zero new
										// amounts in A's entry, zero old amounts and new amounts
										// in B's entry, and only zeros in any third canton's
										// entry.
										foreach( AMAMOLOQSTKorrektur itemQSTKorrektur in listQSTKorrekturenLA )
										{
											GalneLor.Lohn.Version_4.TaxAtSourceCorrectionType obj_Version_4_TaxAtSourceCorrectionType = new GalneLor.Lohn.Version_4.TaxAtSourceCorrectionType();

											// The corrected month uses the same year-MM padding as
											// the current month: year 2024 and period 3 give
											// "2024-03".
											obj_Version_4_TaxAtSourceCorrectionType.Month		= itemQSTKorrektur.AMAQKKorrekturJahr.ToString();
											if( itemQSTKorrektur.AMAQKKorrekturPeriodeID.ToString().Length == 1 )
												obj_Version_4_TaxAtSourceCorrectionType.Month	= obj_Version_4_TaxAtSourceCorrectionType.Month + "-0" + itemQSTKorrektur.AMAQKKorrekturPeriodeID.ToString();
											else
												obj_Version_4_TaxAtSourceCorrectionType.Month	= obj_Version_4_TaxAtSourceCorrectionType.Month + "-" + itemQSTKorrektur.AMAQKKorrekturPeriodeID.ToString();

											//-------------------------------------
											// Korrektur ALT
											//-------------------------------------

											GalneLor.Lohn.Version_4.TaxAtSourceCorrectionOldType obj_Version_4_TaxAtSourceCorrectionOldType = new GalneLor.Lohn.Version_4.TaxAtSourceCorrectionOldType();

											obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

											// For the old category, types 1 and 4 both count as a
											// tax-at-source code. This matches the mapping of the
											// new category below.
											if( itemQSTKorrektur.AMAQSQSTCodeKategorieTypAlt == 1 || itemQSTKorrektur.AMAQSQSTCodeKategorieTypAlt == 4 )
											{
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory.ItemElementName	= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory.Item				= itemQSTKorrektur.AMAQKQSTCodeAlt;
											}
											else if( itemQSTKorrektur.AMAQSQSTCodeKategorieTypAlt == 2 )
											{
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory.ItemElementName	= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

												if( itemQSTKorrektur.AMAQKQSTVordefinierteKategorieAlt == 2 )
													obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
												else if( itemQSTKorrektur.AMAQKQSTVordefinierteKategorieAlt == 3 )
													obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
												else if( itemQSTKorrektur.AMAQKQSTVordefinierteKategorieAlt == 1 )
													obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
											}
											else if( itemQSTKorrektur.AMAQSQSTCodeKategorieTypAlt == 3 )
											{
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory.ItemElementName	= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;

												if( !String.IsNullOrEmpty( itemQSTKorrektur.AMAQKQSTOffeneKategorieAlt ) )
													obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory.Item	= itemQSTKorrektur.AMAQKQSTOffeneKategorieAlt;
											}

											// -------------------------------------------------

											if( itemQSTKorrektur.AMAAQQSTKantonCDAlt == _itemQSTKanton.QSTKantonCD )
											{
												// Old amounts are written with the sign flipped, so
												// an old wage of 4000 appears as -4000. A null or
												// zero old wage keeps the zero value.
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxableEarning					= Decimal.Parse( AOUTools.GetNullString() );
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxableEarningSpecified			= true;
												if( itemQSTKorrektur.AMAQKQSTLohnAlt != null )
												{
													if( itemQSTKorrektur.AMAQKQSTLohnAlt != 0 )
														obj_Version_4_TaxAtSourceCorrectionOldType.TaxableEarning		= AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTLohnAlt * -1 );
												}

												obj_Version_4_TaxAtSourceCorrectionOldType.AscertainedTaxableEarningSpecified   = true;
												obj_Version_4_TaxAtSourceCorrectionOldType.AscertainedTaxableEarning		= Decimal.Parse( AOUTools.GetNullString() );

												// The old ascertained earning uses the
												// rate-determining income when it is not 0, and
												// falls back to the old wage otherwise.
												if( itemQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt != null )
												{
													if( itemQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt != 0 )
													{
														obj_Version_4_TaxAtSourceCorrectionOldType.AscertainedTaxableEarning = AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenAlt * -1 );
													}
													else if( itemQSTKorrektur.AMAQKQSTLohnAlt != null )
													{
														if( itemQSTKorrektur.AMAQKQSTLohnAlt != 0 )
															obj_Version_4_TaxAtSourceCorrectionOldType.AscertainedTaxableEarning = AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTLohnAlt * -1 );
													}
												}
												else
												{
													if( itemQSTKorrektur.AMAQKQSTLohnAlt != null )
													{
														if( itemQSTKorrektur.AMAQKQSTLohnAlt != 0 )
															obj_Version_4_TaxAtSourceCorrectionOldType.AscertainedTaxableEarning = AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTLohnAlt * -1 );
													}
												}

												// The old tax follows the same rule: an old amount
												// of 250 is written as -250.
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSource						= Decimal.Parse( AOUTools.GetNullString() );
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceSpecified				= true;
												if( itemQSTKorrektur.AMAQKQSTBetragAlt != null )
												{
													if( itemQSTKorrektur.AMAQKQSTBetragAlt != 0 )
														obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSource				= AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTBetragAlt * -1 );
												}
											}
											else
											{
												// When the old canton is another canton, all three
												// old amounts are still present, at the zero value.
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxableEarning					= Decimal.Parse( AOUTools.GetNullString() );
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxableEarningSpecified			= true;
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSource						= Decimal.Parse( AOUTools.GetNullString() );
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceSpecified				= true;
												obj_Version_4_TaxAtSourceCorrectionOldType.AscertainedTaxableEarningSpecified = true;
												obj_Version_4_TaxAtSourceCorrectionOldType.AscertainedTaxableEarning		= Decimal.Parse( AOUTools.GetNullString() );
											}

											// -------------------------------------
											// Korrektur NEU
											// -------------------------------------

											GalneLor.Lohn.Version_4.TaxAtSourceCorrectionNewType obj_Version_4_TaxAtSourceCorrectionNewType = new GalneLor.Lohn.Version_4.TaxAtSourceCorrectionNewType();

											// The declaration category reason is taken from the
											// correction details for this canton. The part that
											// does not belong to this canton's side of the change
											// is removed.
											var deklarationsKategorie = QSTKorrekturGrund( itemQSTKorrektur.ListQSTKorrekturenDetail, _itemQSTKanton.QSTKantonCD );
											if( deklarationsKategorie != null )
											{
												// The canton being changed to keeps only the entry,
												// and the canton being left keeps only the
												// withdrawal. A correction within the same canton
												// removes both.
												if( _itemQSTKanton.QSTKantonCD == itemQSTKorrektur.AMAAQQSTKantonCDNeu )
												{
													deklarationsKategorie.Withdrawal = null;
												}
												if ( _itemQSTKanton.QSTKantonCD == itemQSTKorrektur.AMAAQQSTKantonCDAlt )
												{
													deklarationsKategorie.Entry = null;
												}

												obj_Version_4_TaxAtSourceCorrectionNewType.DeclarationCategory = deklarationsKategorie;
											}

											obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

											if( itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 1 || itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 4 )
											{
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory.ItemElementName	= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory.Item				= itemQSTKorrektur.AMAQKQSTCodeNeu;
											}
											else if( itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 2 )
											{
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory.ItemElementName	= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

												if( itemQSTKorrektur.AMAQKQSTVordefinierteKategorieNeu == 2 )
													obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
												else if( itemQSTKorrektur.AMAQKQSTVordefinierteKategorieNeu == 3 )
													obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
												else if( itemQSTKorrektur.AMAQKQSTVordefinierteKategorieNeu == 1 )
													obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
											}
											else if( itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 3 )
											{
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory.ItemElementName	= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;

												if( !String.IsNullOrEmpty( itemQSTKorrektur.AMAQKQSTOffeneKategorieNeu ) )
													obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory.Item	= itemQSTKorrektur.AMAQKQSTOffeneKategorieNeu;
											}

											// -------------------------------------------------

											if( itemQSTKorrektur.AMAAQQSTKantonCDNeu == _itemQSTKanton.QSTKantonCD )
											{
												// New amounts keep their sign. A correction from
												// 4000 to 4300 in the same canton shows -4000 on the
												// old side and 4300 on the new side.
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxableEarning					= Decimal.Parse( AOUTools.GetNullString() );
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxableEarningSpecified			= true;
												if( itemQSTKorrektur.AMAQKQSTLohnNeu != null )
												{
													if( itemQSTKorrektur.AMAQKQSTLohnNeu != 0 )
														obj_Version_4_TaxAtSourceCorrectionNewType.TaxableEarning				= AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTLohnNeu );
												}

												obj_Version_4_TaxAtSourceCorrectionNewType.AscertainedTaxableEarningSpecified   = true;
												obj_Version_4_TaxAtSourceCorrectionNewType.AscertainedTaxableEarning		= Decimal.Parse( AOUTools.GetNullString() );
												if( itemQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu != null )
												{
													if( itemQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu != 0 )
													{
														obj_Version_4_TaxAtSourceCorrectionNewType.AscertainedTaxableEarning = AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTSatzbestimmendesEinkommenNeu );
													}
													else if( itemQSTKorrektur.AMAQKQSTLohnNeu != null )
													{
														if( itemQSTKorrektur.AMAQKQSTLohnNeu != 0 )
															obj_Version_4_TaxAtSourceCorrectionNewType.AscertainedTaxableEarning = AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTLohnNeu );
													}
												}
												else
												{
													if( itemQSTKorrektur.AMAQKQSTLohnNeu != null )
													{
														if( itemQSTKorrektur.AMAQKQSTLohnNeu != 0 )
															obj_Version_4_TaxAtSourceCorrectionNewType.AscertainedTaxableEarning = AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTLohnNeu );
													}
												}

												obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSource						= Decimal.Parse( AOUTools.GetNullString() );
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceSpecified				= true;
												if( itemQSTKorrektur.AMAQKQSTBetragNeu != null )
												{
													if( itemQSTKorrektur.AMAQKQSTBetragNeu != 0 )
													{
														obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSource				= AOUTools.FormatDecimal2( ( decimal ) itemQSTKorrektur.AMAQKQSTBetragNeu );
														obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceSpecified		= true;
													}
												}
											}
											else
											{
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxableEarning						= Decimal.Parse( AOUTools.GetNullString() );
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxableEarningSpecified				= true;
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSource							= Decimal.Parse( AOUTools.GetNullString() );
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceSpecified					= true;
												obj_Version_4_TaxAtSourceCorrectionNewType.AscertainedTaxableEarningSpecified	= true;
												obj_Version_4_TaxAtSourceCorrectionNewType.AscertainedTaxableEarning			= Decimal.Parse( AOUTools.GetNullString() );
											}

											// -------------------------------------------------

											if( obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory.Item == null )
												obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory = obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory;

											// The old side is patched first. When only the new
											// category has an Item, the old side takes over that
											// same object, and this second check then finds the
											// new side filled. When neither side has an Item, both
											// stay without one.
											if( obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory.Item == null )
												obj_Version_4_TaxAtSourceCorrectionNewType.TaxAtSourceCategory = obj_Version_4_TaxAtSourceCorrectionOldType.TaxAtSourceCategory;

											// -------------------------------------------------

											obj_Version_4_TaxAtSourceCorrectionType.Item									= obj_Version_4_TaxAtSourceCorrectionOldType;
											// The old side goes into the generic Item member and
											// the new side into New.
											obj_Version_4_TaxAtSourceCorrectionType.New										= obj_Version_4_TaxAtSourceCorrectionNewType;

											listQSTKorrektur.Add( obj_Version_4_TaxAtSourceCorrectionType );
										}

										if( listQSTKorrektur != null && listQSTKorrektur.Count > 0 )
											objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Correction = listQSTKorrektur.ToArray();
									}
								}
							}

							// -------------------------------------------------------------------------------
							// Korrekturen Nachträglich
							// -------------------------------------------------------------------------------

							if( _lohnabrechnungQST != null )
							{
								// The same corrections are read again; this time only the type-20
								// entries are used.
								List<AMAMOLOQSTKorrektur> listQSTKorrekturen = new List<AMAMOLOQSTKorrektur>( AMADBLOQSTKorrektur.SelectAllEinerPeriodeUndMitarbeiter( pContextMandantLohn, _lohnabrechnungQST ) );

								if( listQSTKorrekturen != null && listQSTKorrekturen.Count > 0 )
								{
									// Type-20 corrections are sorted by corrected period, so
									// confirmed corrections appear in month order.
									List<AMAMOLOQSTKorrektur> listQSTKorrekturenNachzahlung = new List<AMAMOLOQSTKorrektur>( listQSTKorrekturen.Where( w => w.AMAQKKorrekturMeldungsTyp == 20 ).OrderBy( o => o.AMAQKKorrekturPeriodeID ) );

									if( listQSTKorrekturenNachzahlung != null && listQSTKorrekturenNachzahlung.Count > 0 )
									{
										List<GalneLor.Lohn.Version_4.CorrectionConfirmedType>	listQSTCorrectionConfirmed = new List<GalneLor.Lohn.Version_4.CorrectionConfirmedType>();

										foreach( AMAMOLOQSTKorrektur itemQSTKorrektur in listQSTKorrekturenNachzahlung )
										{
											// A later-payment correction is only written into the
											// entry of its new canton.
											if( itemQSTKorrektur.AMAAQQSTKantonCDNeu == _itemQSTKanton.QSTKantonCD )
											{
												GalneLor.Lohn.Version_4.CorrectionConfirmedType obj_Version_4_CorrectionConfirmedType = new GalneLor.Lohn.Version_4.CorrectionConfirmedType();

												obj_Version_4_CorrectionConfirmedType.Month			= itemQSTKorrektur.AMAQKKorrekturJahr.ToString();
												// The month uses the same year-MM padding: period 11
												// of 2024 gives "2024-11".
												if( itemQSTKorrektur.AMAQKKorrekturPeriodeID.ToString().Length == 1 )
													obj_Version_4_CorrectionConfirmedType.Month		= obj_Version_4_CorrectionConfirmedType.Month + "-0" + itemQSTKorrektur.AMAQKKorrekturPeriodeID.ToString();
												else
													obj_Version_4_CorrectionConfirmedType.Month		= obj_Version_4_CorrectionConfirmedType.Month + "-" + itemQSTKorrektur.AMAQKKorrekturPeriodeID.ToString();

												// The confirmed difference is new minus old. For
												// example, old 4000 and new 4300 give 300, and a
												// reduction gives a negative number. Missing values
												// count as 0.
												decimal lohnET = itemQSTKorrektur.AMAQKQSTLohnAlt.GetValueOrDefault() - itemQSTKorrektur.AMAQKQSTLohnNeu.GetValueOrDefault();
												if (lohnET != 0)
													lohnET = lohnET * -1;

												// Both amounts are flagged and written for every
												// confirmed correction, even when a difference is 0.
												obj_Version_4_CorrectionConfirmedType.TaxableEarning		= AOUTools.FormatDecimal2( lohnET );
												obj_Version_4_CorrectionConfirmedType.TaxableEarningSpecified	= true;

												// The tax difference follows the same sign rule: old
												// 200 and new 230 give 30, and old 230 and new 200
												// give -30.
												decimal qstET = itemQSTKorrektur.AMAQKQSTBetragAlt.GetValueOrDefault() - itemQSTKorrektur.AMAQKQSTBetragNeu.GetValueOrDefault();
												if( qstET != 0 )
													qstET = qstET * -1;

												obj_Version_4_CorrectionConfirmedType.TaxAtSource		= AOUTools.FormatDecimal2( qstET );
												obj_Version_4_CorrectionConfirmedType.TaxAtSourceSpecified = true;

												listQSTCorrectionConfirmed.Add( obj_Version_4_CorrectionConfirmedType );
											}
										}

										if( listQSTCorrectionConfirmed != null && listQSTCorrectionConfirmed.Count > 0 )
											objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CorrectionConfirmed = listQSTCorrectionConfirmed.ToArray();
									}
								}
							}


							// -------------------------------------------------------------------------------
							// Quellensteuerhinweise
							// -------------------------------------------------------------------------------

							int periodeHistoryBis					= pPeriodeID;
							// abrechnenHistory only carries a shortened end period. While it stays
							// 0, the history runs up to the requested period.
							int abrechnenHistory					= 0;
							// Set only when the history is cut at period 1. The summary reads it
							// to skip the detail amounts.
							bool _abgemeldetLetzenSalaris			= false;
							List<GalneLor.Lohn.Version_4.TaxAtSourceHistoryType>			listHistory2 = new List<GalneLor.Lohn.Version_4.TaxAtSourceHistoryType>();
							// The first list gets one row per loop period and, later, the
							// correction rows. The second list holds correction rows until the
							// merge loop has finished.
							List<AALStrukViewgenQSTHistorie>								listAALStrukViewgenQSTHistorie				= new List<AALStrukViewgenQSTHistorie>();
							List<AALStrukViewgenQSTHistorie>								listAALStrukViewgenQSTHistorie2				= new List<AALStrukViewgenQSTHistorie>();
							// Periods of the requested year are loaded once for the history loop
							// and for the dates of correction rows.
							List<AMAMOLOAbrechnungsPeriode>									listAMAMOLOAbrechnungsPeriode				= new List<AMAMOLOAbrechnungsPeriode>( AMADBLOAbrechnungsPeriode.SelectAll( pContextMandantLohn, pKalenderJahr, AALGlobal.GLBenutzerKonfigurationen.Sprache ) );
							// Replaced further down by a copy of the sorted rows, before the
							// summary uses it.
							List<AALStrukViewgenQSTHistorie>								listAALStrukViewgenQSTHistorieFILL			= new List<AALStrukViewgenQSTHistorie>();
							
							AMAMOLOLohndatenMitarbeiter _lohnabrechnungQSTKeinAbzug = null;

							// This looks for the last run that breaks the pattern for this canton:
							// for this canton, a run whose declaration category is not 300; for
							// any other canton, a run whose category is 300. It only matters when
							// this canton has no category-300 run at all, which the next condition
							// checks.
							_lohnabrechnungQSTKeinAbzug = listAMAMOLOLohndatenMitarbeiter.Where( w => w.MitarbeiterQST.AMAMQSTKantonCD == _itemQSTKanton.QSTKantonCD ? w.MitarbeiterQST.AMAMQSTDeklarationsKategorie != 300 : w.MitarbeiterQST.AMAMQSTDeklarationsKategorie == 300 ).LastOrDefault();

							if( _lohnabrechnungQSTKeinAbzug != null &&
								listAMAMOLOLohndatenMitarbeiter.Where( w => w.MitarbeiterQST.AMAMQSTKantonCD == _itemQSTKanton.QSTKantonCD && w.MitarbeiterQST.AMAMQSTDeklarationsKategorie == 300 ).LastOrDefault() == null )
							{
								// When that run exists and its exit reason is not 300, the history
								// stops one period before it. For example, a run in period 5 gives
								// history periods up to 4. A run in period 1 cannot go lower, so
								// the history keeps period 1 and the flag turns off the detailed
								// cumulative amounts in the summary.
								if( _lohnabrechnungQSTKeinAbzug.MitarbeiterQST.AMAMQSTAustrittsGrund != 300 )
								{
									// For example, this canton has runs for periods 1 to 4 with a
									// category other than 300, and another canton has a run in
									// period 5 with category 300 and exit reason 310. The last
									// matching run is that period-5 run, and this canton has no
									// category-300 run, so its history stops at period 4.
									if( _lohnabrechnungQSTKeinAbzug.AMAAPPeriodeID > 1 )
										abrechnenHistory = _lohnabrechnungQSTKeinAbzug.AMAAPPeriodeID - 1;
									else
									{
										abrechnenHistory = 1;
										_abgemeldetLetzenSalaris = true;
									}

									if( abrechnenHistory > 0 )
										periodeHistoryBis = abrechnenHistory;
								}
							}


							// The loop runs up to periodeHistoryBis inclusive. A request for
							// period 6 with no shortening builds six rows, for periods 1 to 6, or
							// seven when period 0 is included.
							int periodeVonZaehler = 1;
							
							if( _letzteAbrechnung == true )
								periodeVonZaehler = 0;

							// The history loop starts at period 0 only when a December run of the
							// previous year was put at the front of the list under period 0, so
							// that run takes part in the category history. Otherwise it starts at
							// period 1.
							for( var _periodeVonZaehler = periodeVonZaehler;
								_periodeVonZaehler <= periodeHistoryBis;
								_periodeVonZaehler++ )
							{
								// Each row starts as a month without a run. One of the two
								// branches below fills it, either from a run or from the canton's
								// last run.
								AALStrukViewgenQSTHistorie _qstHistory = new AALStrukViewgenQSTHistorie();

								_qstHistory.PeriodeID				= _periodeVonZaehler;
								_qstHistory.AbrechnungVorhanden		= false;

								// This variable is reused. From here on it holds the last run of
								// the loop's current period, and the fill-in further down relies
								// on that.
								_lohnabrechnungQSTKeinAbzug = listAMAMOLOLohndatenMitarbeiter.Where( w => w.AMAAPPeriodeID == _periodeVonZaehler ).LastOrDefault();

								// The period must exist. The date defaults below read it without a
								// null check, so a missing period throws and the catch block ends
								// the method.
								AMAMOLOAbrechnungsPeriode _abrechnungsPeriode = null;

								// The period-0 row stands for the previous December run, so its
								// dates come from period 12 of the previous year.
								if( _periodeVonZaehler == 0 )
									_abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne( pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pKalenderJahr - 1, AMAAPPeriodeID = 12 }, AALGlobal.GLBenutzerKonfigurationen.Sprache );
								else
									_abrechnungsPeriode = listAMAMOLOAbrechnungsPeriode.Where( w => w.AMAKJJahr == pKalenderJahr && w.AMAAPPeriodeID == _periodeVonZaehler ).FirstOrDefault();
					
								// The row's dates default to the full accounting period. The entry
								// and exit checks below narrow them when the employee joined or
								// left inside that period.
								_qstHistory.DatumVon				= _abrechnungsPeriode.AMAAPDatumVon;
								_qstHistory.DatumBis				= _abrechnungsPeriode.AMAAPDatumBis;
								

								// The row takes the first run of its period, while the reused
								// variable above holds the last one. The two differ only when a
								// period has more than one run.
								AMAMOLOLohndatenMitarbeiter objAMAMOLOLohndatenMitarbeiter = listAMAMOLOLohndatenMitarbeiter.Where( w => w.AMAAPPeriodeID == _periodeVonZaehler ).FirstOrDefault();
								if( objAMAMOLOLohndatenMitarbeiter != null && objAMAMOLOLohndatenMitarbeiter.MitarbeiterQST != null )
								{
									// The entry/exit record is looked up by the ID stored on this
									// run. A run without an ID looks up ID 0.
									AMAMOLOMitarbeiterEinAustritt _einAustrittMitarbeiter = AMADBLOMitarbeiterEinAustritt.SelectOne( pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt() { AMAMIMitarbeiterID = pMitarbeiterID, AMAAEEinAustrittID = objAMAMOLOLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault() } );

									_qstHistory.EinAustrittsID			= objAMAMOLOLohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault();
									_qstHistory.AbrechnungVorhanden		= true;
									_qstHistory.LohndatenMitarbeiter	= objAMAMOLOLohndatenMitarbeiter;
									// Canton and category come from the run's own record, so each
									// row keeps the canton of the month in which it was paid.
									_qstHistory.QSTKantonCD				= objAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD;
									_qstHistory.QSTCodeKategorieTyp		= objAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren;
									_qstHistory.QSTCode					= objAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTCode;
									_qstHistory.QSTVordefinierteKategorie = objAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie;
									_qstHistory.QSTOffeneKategorie		= objAMAMOLOLohndatenMitarbeiter.MitarbeiterQST.AMAMQSTOffeneKategorie;

									// Entry and exit only narrow the dates when they fall inside
									// the period. For example, an entry on 2024-03-12 in a period
									// from 2024-03-01 to 2024-03-31 makes the row start on 12
									// March, while an entry in 2023 leaves the start at 1 March.
									if( _abrechnungsPeriode != null )
									{
										if( ( objAMAMOLOLohndatenMitarbeiter.AMALMEintritt >= _abrechnungsPeriode.AMAAPDatumVon ) &&
											( objAMAMOLOLohndatenMitarbeiter.AMALMEintritt <= _abrechnungsPeriode.AMAAPDatumBis ) )
										{
											_qstHistory.DatumVon = objAMAMOLOLohndatenMitarbeiter.AMALMEintritt;
										}

										if( objAMAMOLOLohndatenMitarbeiter.AMALMAustritt != null )
										{
											if( ( objAMAMOLOLohndatenMitarbeiter.AMALMAustritt >= _abrechnungsPeriode.AMAAPDatumVon ) &&
												( objAMAMOLOLohndatenMitarbeiter.AMALMAustritt <= _abrechnungsPeriode.AMAAPDatumBis ) )
											{
												_qstHistory.DatumBis = objAMAMOLOLohndatenMitarbeiter.AMALMAustritt;
											}
										}
										else if( _einAustrittMitarbeiter != null && _einAustrittMitarbeiter.AMAAEDatumAustritt != null )
										{
											if( ( _einAustrittMitarbeiter.AMAAEDatumAustritt >= _abrechnungsPeriode.AMAAPDatumVon ) &&
												( _einAustrittMitarbeiter.AMAAEDatumAustritt <= _abrechnungsPeriode.AMAAPDatumBis ) )
											{
												_qstHistory.DatumBis = _einAustrittMitarbeiter.AMAAEDatumAustritt;
											}
										}

										// Employment is worked out in the same order as the exit
										// date: run exit, then the entry/exit record, then an
										// open-ended entry. The flag is read by the correction
										// merge and, for rows without a run, by the output loops.
										if( objAMAMOLOLohndatenMitarbeiter.AMALMAustritt != null )
										{
											_qstHistory.MitarbeiterAngestellt = AOUCalculateDate.Between( _abrechnungsPeriode.AMAAPDatumVon,
																										 objAMAMOLOLohndatenMitarbeiter.AMALMEintritt,
																										 objAMAMOLOLohndatenMitarbeiter.AMALMAustritt );
										}
										else if( _einAustrittMitarbeiter != null && _einAustrittMitarbeiter.AMAAEDatumAustritt != null )
										{
											_qstHistory.MitarbeiterAngestellt = AOUCalculateDate.Between( _abrechnungsPeriode.AMAAPDatumVon,
																										 _einAustrittMitarbeiter.AMAAEDatumEintritt,
																										 _einAustrittMitarbeiter.AMAAEDatumAustritt );
										}
										else if( objAMAMOLOLohndatenMitarbeiter.AMALMEintritt <= _abrechnungsPeriode.AMAAPDatumBis )
										{
											_qstHistory.MitarbeiterAngestellt = true;
										}
									}
								}
								else if( _abrechnungsPeriode != null )
								{
									// A month without a run falls back to the canton's last run
									// for entry and exit. A month after that exit is then not
									// employed, and a month without pay inside the employment is
									// employed.
									var objAMAMOLOMitarbeiterEinAustritt = AMADBLOMitarbeiterEinAustritt.SelectOne( pContextMandantLohn, new AMAMOLOMitarbeiterEinAustritt
									{
										AMAMIMitarbeiterID	= pMitarbeiterID,
										AMAAEEinAustrittID	= _itemQSTKanton.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault()
									} );

									_qstHistory.EinAustrittsID = _itemQSTKanton.LohndatenMitarbeiter.AMALMEinAustrittID.GetValueOrDefault();

									if( ( _itemQSTKanton.LohndatenMitarbeiter.AMALMEintritt >= _abrechnungsPeriode.AMAAPDatumVon ) &&
										( _itemQSTKanton.LohndatenMitarbeiter.AMALMEintritt <= _abrechnungsPeriode.AMAAPDatumBis ) )
									{
										_qstHistory.DatumVon = _itemQSTKanton.LohndatenMitarbeiter.AMALMEintritt;
									}

									if( _itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt != null )
									{
										if( ( _itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt >= _abrechnungsPeriode.AMAAPDatumVon ) &&
											( _itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt <= _abrechnungsPeriode.AMAAPDatumBis ) )
										{
											_qstHistory.DatumBis = _itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt;
										}
									}
									else if( objAMAMOLOMitarbeiterEinAustritt != null && objAMAMOLOMitarbeiterEinAustritt.AMAAEDatumAustritt != null )
									{
										if( ( objAMAMOLOMitarbeiterEinAustritt.AMAAEDatumAustritt >= _abrechnungsPeriode.AMAAPDatumVon ) &&
											( objAMAMOLOMitarbeiterEinAustritt.AMAAEDatumAustritt <= _abrechnungsPeriode.AMAAPDatumBis ) )
										{
											_qstHistory.DatumBis = objAMAMOLOMitarbeiterEinAustritt.AMAAEDatumAustritt;
										}
									}

									if( _abrechnungsPeriode != null )
									{
										if( _itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt != null )
										{
											_qstHistory.MitarbeiterAngestellt = AOUCalculateDate.Between( _abrechnungsPeriode.AMAAPDatumVon,
																										 _itemQSTKanton.LohndatenMitarbeiter.AMALMEintritt,
																										 _itemQSTKanton.LohndatenMitarbeiter.AMALMAustritt );
										}
										else if( objAMAMOLOMitarbeiterEinAustritt != null && objAMAMOLOMitarbeiterEinAustritt.AMAAEDatumAustritt != null )
										{
											_qstHistory.MitarbeiterAngestellt = AOUCalculateDate.Between( _abrechnungsPeriode.AMAAPDatumVon,
																										 objAMAMOLOMitarbeiterEinAustritt.AMAAEDatumEintritt,
																										 objAMAMOLOMitarbeiterEinAustritt.AMAAEDatumAustritt );
										}
										else if( ( _itemQSTKanton.LohndatenMitarbeiter.AMALMEintritt <= _abrechnungsPeriode.AMAAPDatumBis ) )
										{
											_qstHistory.MitarbeiterAngestellt = true;
										}
									}


									// A period with no run of its own takes its canton and
									// category from the run found for the current loop period, but
									// only when that run lies after the history's end period and
									// nothing has been filled in yet.
									if( _lohnabrechnungQSTKeinAbzug != null &&
										_lohnabrechnungQSTKeinAbzug.AMAAPPeriodeID > periodeHistoryBis &&
										String.IsNullOrEmpty( _qstHistory.QSTKantonCD ) )
									{
										_qstHistory.EinAustrittsID = _lohnabrechnungQSTKeinAbzug.AMALMEinAustrittID.GetValueOrDefault();
										_qstHistory.QSTKantonCD = _lohnabrechnungQSTKeinAbzug.MitarbeiterQST.AMAMQSTKantonCD;
										_qstHistory.QSTCodeKategorieTyp = _lohnabrechnungQSTKeinAbzug.MitarbeiterQST.AMAMQSTAbrechnungsverfahren;
										_qstHistory.QSTCode = _lohnabrechnungQSTKeinAbzug.MitarbeiterQST.AMAMQSTCode;
										_qstHistory.QSTVordefinierteKategorie = _lohnabrechnungQSTKeinAbzug.MitarbeiterQST.AMAMQSTVordefinierteKategorie;
										_qstHistory.QSTOffeneKategorie = _lohnabrechnungQSTKeinAbzug.MitarbeiterQST.AMAMQSTOffeneKategorie;
									}
	 
									// When the previous December run was used because the current
									// year has none, empty rows take over its canton and category.
									// Without this they would keep an empty canton and drop out of
									// the per-canton history below.
									if( _ohneAutoMeldung == true &&  _lohnabrechnungQSTLetzteAbrechnung != null && String.IsNullOrEmpty( _qstHistory.QSTKantonCD ) )
									{
										_qstHistory.EinAustrittsID		= _lohnabrechnungQSTLetzteAbrechnung.AMALMEinAustrittID.GetValueOrDefault();
										_qstHistory.QSTKantonCD			= _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTKantonCD;
										_qstHistory.QSTCodeKategorieTyp = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTAbrechnungsverfahren;
										_qstHistory.QSTCode				= _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTCode;
										_qstHistory.QSTVordefinierteKategorie = _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTVordefinierteKategorie;
										_qstHistory.QSTOffeneKategorie	= _lohnabrechnungQSTLetzteAbrechnung.MitarbeiterQST.AMAMQSTOffeneKategorie;
									}
								}
								// Each loop period yields exactly one row, with or without a run,
								// so the list is in period order before correction rows are added.
								listAALStrukViewgenQSTHistorie.Add( _qstHistory );
							}

							//
							// Eventuell nachträglich vorhandere Daten von altem Kanton anschauen
							//
							if( listAALStrukViewgenQSTHistorie != null && listAALStrukViewgenQSTHistorie.Count > 0 )
							{
								// Correction records of each history period can move a month to
								// another canton or change its category after the fact. They are
								// merged into the history here. Only corrections for the globally
								// selected calendar year count, not necessarily for the requested
								// year.
								foreach( AALStrukViewgenQSTHistorie item in listAALStrukViewgenQSTHistorie )
								{
									List<AMAMOLOQSTKorrektur> listQSTKorrekturenNachzahlung = new List<AMAMOLOQSTKorrektur>( AMADBLOQSTKorrektur.SelectAllEinerPeriodeUndMitarbeiter( pContextMandantLohn, item.LohndatenMitarbeiter ) );
									if( listQSTKorrekturenNachzahlung != null && listQSTKorrekturenNachzahlung.Count > 0 )
									{
										foreach( var _itemQSTKorrektur in listQSTKorrekturenNachzahlung )
										{
											if( _itemQSTKorrektur.AMAQKKorrekturJahr == AALGlobal.GLLOKalenderJahr )
											{
												AMAMOLOQSTKorrekturDetail _qstKorrekturDetailNeu = null;

												if( _itemQSTKorrektur.ListQSTKorrekturenDetail != null )
												{
													// Only the first detail with declaration category
													// 100 is taken. Its presence alone is enough to
													// enter the canton-change block below, where the two
													// canton codes then decide between adding a row and
													// updating one.
													_qstKorrekturDetailNeu = _itemQSTKorrektur.ListQSTKorrekturenDetail.Where( w => w.AMAQKDDeklarationsKategorie == 100 ).FirstOrDefault();
												}

												//
												// Kantonswechsel
												//
												if( _qstKorrekturDetailNeu != null ||
													_itemQSTKorrektur.AMAAQQSTKantonCDAlt != null && _itemQSTKorrektur.AMAAQQSTKantonCDNeu != null )
												{
													// Codes that differ, including one null and one set,
													// add a row for the new canton. For example, a
													// correction of period 4 from canton A to canton B
													// adds a period-4 row for B next to the existing
													// period-4 row.
													if( _itemQSTKorrektur.AMAAQQSTKantonCDAlt != _itemQSTKorrektur.AMAAQQSTKantonCDNeu )
													{
														// A correction that moves a month to another canton
														// gets a separate history row for the new canton.
														// These rows are collected in a second list so that
														// the list being looped over is not changed during
														// the loop.
														AALStrukViewgenQSTHistorie	_neuQSTHistoryKorrektur			= new AALStrukViewgenQSTHistorie();

														// The row is marked as a month with a run and
														// employment but has no run object behind it, so the
														// output loops treat it like a paid month of the new
														// canton. A missing corrected period becomes 0.
														_neuQSTHistoryKorrektur.AbrechnungVorhanden	= true;
														_neuQSTHistoryKorrektur.MitarbeiterAngestellt = true;
														_neuQSTHistoryKorrektur.LohndatenMitarbeiter = null;
														_neuQSTHistoryKorrektur.PeriodeID			= _itemQSTKorrektur.AMAQKKorrekturPeriodeID.GetValueOrDefault();
														_neuQSTHistoryKorrektur.QSTKantonCD			= _itemQSTKorrektur.AMAAQQSTKantonCDNeu;

														// Category types 1 and 4 are stored as 1, because
														// the output loops only map types 1, 2 and 3.
														if( _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 1 || _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 4 )
															_neuQSTHistoryKorrektur.QSTCodeKategorieTyp = 1;
														else _neuQSTHistoryKorrektur.QSTCodeKategorieTyp = _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu;

														_neuQSTHistoryKorrektur.QSTCode					= _itemQSTKorrektur.AMAQKQSTCodeNeu;
														_neuQSTHistoryKorrektur.QSTVordefinierteKategorie = _itemQSTKorrektur.AMAQKQSTVordefinierteKategorieNeu;
														_neuQSTHistoryKorrektur.QSTOffeneKategorie		= _itemQSTKorrektur.AMAQKQSTOffeneKategorieNeu;

														// The row gets the full dates of the corrected
														// period in the requested year; entry and exit dates
														// are not applied. If no such period is found, the
														// dates stay unset.
														var abrechnungsPeriode = listAMAMOLOAbrechnungsPeriode.Where( w => w.AMAKJJahr == pKalenderJahr && w.AMAAPPeriodeID == _neuQSTHistoryKorrektur.PeriodeID ).FirstOrDefault();
														if( abrechnungsPeriode != null )
														{
															_neuQSTHistoryKorrektur.DatumVon = abrechnungsPeriode.AMAAPDatumVon;
															_neuQSTHistoryKorrektur.DatumBis = abrechnungsPeriode.AMAAPDatumBis;

															// The entry/exit record valid on the period's first
															// day gives the row its ID. The output loops use it
															// to tell whether the row belongs to the same
															// employment as its neighbours.
															var mitarbeiterEinAustritt = GalneLor.Utilities.AOLOTools.GetMitarbeiterEinAustritt(
																null,
																new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID },
																abrechnungsPeriode.AMAAPDatumVon.GetValueOrDefault() );

															if( mitarbeiterEinAustritt != null )
															{
																_neuQSTHistoryKorrektur.EinAustrittsID = mitarbeiterEinAustritt.AMAAEEinAustrittID;
															}
														}

														// Den Kanton zufügen
														listAALStrukViewgenQSTHistorie2.Add( _neuQSTHistoryKorrektur );
													}
													else
													{
														// When the canton stays the same, only a month with
														// neither a run nor employment is updated with the
														// corrected category. Months with a run keep the
														// category from that run.
														AALStrukViewgenQSTHistorie _ltVorhandeneHistoryKorrektur = listAALStrukViewgenQSTHistorie.Where( w => w.PeriodeID == _itemQSTKorrektur.AMAQKKorrekturPeriodeID && 
																																			w.AbrechnungVorhanden == false && 
																																			w.MitarbeiterAngestellt == false ).FirstOrDefault();

														if( _ltVorhandeneHistoryKorrektur != null )
														{
															// The update keeps the row's canton and changes only
															// the category fields. Types 1 and 4 become 1, as
															// for added rows.
															if( _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 1 || _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 4 )
																_ltVorhandeneHistoryKorrektur.QSTCodeKategorieTyp = 1;
															else _ltVorhandeneHistoryKorrektur.QSTCodeKategorieTyp = _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu;

															_ltVorhandeneHistoryKorrektur.QSTCode					= _itemQSTKorrektur.AMAQKQSTCodeNeu;
															_ltVorhandeneHistoryKorrektur.QSTVordefinierteKategorie = _itemQSTKorrektur.AMAQKQSTVordefinierteKategorieNeu;
															_ltVorhandeneHistoryKorrektur.QSTOffeneKategorie		= _itemQSTKorrektur.AMAQKQSTOffeneKategorieNeu;
														}
													}
												}
												else
												{
													// Without a canton change, only a month with no run
													// and the same new canton is updated. Category type
													// 10 leaves the existing category untouched.
													AALStrukViewgenQSTHistorie _neuQSTHistoryKorrektur = listAALStrukViewgenQSTHistorie.Where( w => w.PeriodeID == _itemQSTKorrektur.AMAQKKorrekturPeriodeID && 
																																			   w.QSTKantonCD == _itemQSTKorrektur.AMAAQQSTKantonCDNeu &&  
																																			   w.AbrechnungVorhanden == false ).FirstOrDefault();
													if( _neuQSTHistoryKorrektur != null )
													{
														if( _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 1 || _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu == 4 )
															_neuQSTHistoryKorrektur.QSTCodeKategorieTyp = 1;
														else if( _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu != 10 ) _neuQSTHistoryKorrektur.QSTCodeKategorieTyp = _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu;

														// Type 10 keeps the row's code, predefined category
														// and open category; any other type overwrites all
														// three.
														if( _itemQSTKorrektur.AMAQSQSTCodeKategorieTypNeu != 10 )
														{
															_neuQSTHistoryKorrektur.QSTCode					= _itemQSTKorrektur.AMAQKQSTCodeNeu;
															_neuQSTHistoryKorrektur.QSTVordefinierteKategorie = _itemQSTKorrektur.AMAQKQSTVordefinierteKategorieNeu;
															_neuQSTHistoryKorrektur.QSTOffeneKategorie		= _itemQSTKorrektur.AMAQKQSTOffeneKategorieNeu;
														}
													}
												}
											}
										}
									}
								}
							}

							// Correction rows are appended only after the merge loop, so a
							// correction cannot update a row that another correction added.
							if( listAALStrukViewgenQSTHistorie2 != null && listAALStrukViewgenQSTHistorie2.Count > 0 )
							{
								listAALStrukViewgenQSTHistorie.AddRange( listAALStrukViewgenQSTHistorie2 );

								// After the correction rows are added, the list is sorted again by
								// period and then by start date. The history and summary loops
								// merge neighbouring rows, so they depend on chronological order.
								listAALStrukViewgenQSTHistorie = new List<AALStrukViewgenQSTHistorie>( listAALStrukViewgenQSTHistorie.OrderBy( o => o.PeriodeID ).ThenBy( o => o.DatumVon ) );
							}

							// The summary works on a copy taken after sorting. Its indices
							// therefore match the history list, and both loops index into the two
							// lists in parallel.
							listAALStrukViewgenQSTHistorieFILL = new List<AALStrukViewgenQSTHistorie>( listAALStrukViewgenQSTHistorie );

							if( listAALStrukViewgenQSTHistorie != null && listAALStrukViewgenQSTHistorie.Count > 0 )
							{
								// Output starts at the first period that has a run in this canton.
								// Earlier months, for example from another canton before a move,
								// are left out of this canton's history.
								int? periodeHistoryVonNEU = listAALStrukViewgenQSTHistorie.FindIndex( w => w.AbrechnungVorhanden == true && w.QSTKantonCD == _itemQSTKanton.QSTKantonCD );
								// periodeHistoryVonNEU is an index into the row list, not a period
								// ID. If no correction row comes before it, the run of period 3
								// sits at index 3 when a period-0 row is present, and at index 2
								// when it is not.
								if( periodeHistoryVonNEU >= 0 )
								{
									string kantonType = string.Empty;
									// kantonType and einAustrittsID start as empty and 0, so the
									// first row with a non-empty canton opens a new entry.
									int	einAustrittsID = 0;
									AALStrukViewgenQSTKategorieGeaendert _neuQSTHistoryKategorieNeu = new AALStrukViewgenQSTKategorieGeaendert();
									// _neuQSTHistoryKategorieALT is a single object reused for the
									// whole loop. It holds the category of the last row that
									// updated it and is overwritten only after each comparison, so
									// the helper compares a row with the row before it.
									AALStrukViewgenQSTKategorie _neuQSTHistoryKategorieALT = new AALStrukViewgenQSTKategorie();

									for( int i = ( int )periodeHistoryVonNEU; i <= listAALStrukViewgenQSTHistorie.Count - 1; i++ )
									{
										// A fresh entry is made for each row but only added when
										// the row opens an entry; merged rows discard it.
										GalneLor.Lohn.Version_4.TaxAtSourceHistoryType _objhistory = new GalneLor.Lohn.Version_4.TaxAtSourceHistoryType();

										_objhistory.Period = new GalneLor.Lohn.Version_4.TimePeriodType();

										if( listAALStrukViewgenQSTHistorie[ i ].AbrechnungVorhanden == true )
										{
											if( listAALStrukViewgenQSTHistorie[ i ].QSTKantonCD == _itemQSTKanton.QSTKantonCD )
											{
												// A new history entry starts whenever the canton or
												// the entry/exit record differs from the previous
												// row. For example, leaving and rejoining in the
												// same canton gives two entries, even with the same
												// category.
												if( kantonType != listAALStrukViewgenQSTHistorie[ i ].QSTKantonCD || einAustrittsID != listAALStrukViewgenQSTHistorie[ i ].EinAustrittsID )
												{
													_objhistory.Period.from = listAALStrukViewgenQSTHistorie[ i ].DatumVon.GetValueOrDefault();
													_objhistory.Period.until = listAALStrukViewgenQSTHistorie[ i ].DatumBis.GetValueOrDefault();
													_objhistory.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

													// Category type 1 writes the code, 2 a predefined
													// value and 3 the open text. Any other type leaves
													// the category with neither a choice name nor an
													// Item.
													if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 1 )
													{
														_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
														_objhistory.TaxAtSourceCategory.Item = listAALStrukViewgenQSTHistorie[ i ].QSTCode;
													}
													else if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 2 )
													{
														_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

														if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 2 )
															_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
														else if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 3 )
															_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
														else if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 1 )
															_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
													}
													else if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 3 )
													{
														_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;
														_objhistory.TaxAtSourceCategory.Item = listAALStrukViewgenQSTHistorie[ i ].QSTOffeneKategorie;
													}
													listHistory2.Add( _objhistory );
												}
												else
												{
													// The previous row's category is linked as old and
													// this row's category as new before the helper
													// decides.
													_neuQSTHistoryKategorieNeu.QSTKategorieNEU = new AALStrukViewgenQSTKategorie();
													_neuQSTHistoryKategorieNeu.QSTKategorieNEU.QSTCode = listAALStrukViewgenQSTHistorie[ i ].QSTCode;
													_neuQSTHistoryKategorieNeu.QSTKategorieNEU.QSTCodeKategorieTyp = listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp;
													_neuQSTHistoryKategorieNeu.QSTKategorieNEU.QSTVordefinierteKategorie = listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie;
													_neuQSTHistoryKategorieNeu.QSTKategorieNEU.QSTOffeneKategorie = listAALStrukViewgenQSTHistorie[ i ].QSTOffeneKategorie;
													_neuQSTHistoryKategorieNeu.QSTKategorieALT = _neuQSTHistoryKategorieALT;

													// Within the same employment, a new entry is only
													// written when the category differs from the
													// previous row. Otherwise the last entry's end date
													// is stretched to this row's period end.
													if( HatQSTKategorieGeaendert( _neuQSTHistoryKategorieNeu ) == true )
													{
														// A changed category opens a new entry with this
														// row's dates. For example, a category change in May
														// splits one employment into an entry up to April
														// and an entry from May.
														_objhistory.Period.from = listAALStrukViewgenQSTHistorie[ i ].DatumVon.GetValueOrDefault();
														_objhistory.Period.until = listAALStrukViewgenQSTHistorie[ i ].DatumBis.GetValueOrDefault();
														_objhistory.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

														if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 1 )
														{
															_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
															_objhistory.TaxAtSourceCategory.Item = listAALStrukViewgenQSTHistorie[ i ].QSTCode;
														}
														else if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 2 )
														{
															_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

															if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 2 )
																_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
															else if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 3 )
																_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
															else if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 1 )
																_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
														}
														else if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 3 )
														{
															_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;
															_objhistory.TaxAtSourceCategory.Item = listAALStrukViewgenQSTHistorie[ i ].QSTOffeneKategorie;
														}

														listHistory2.Add( _objhistory );
													}
													else
													{
														if( listHistory2.Count > 0 )
														{
															// Merging keeps the entry's start date. March to May
															// with the same category in one employment gives one
															// entry from 1 March to 31 May.
															listHistory2[ listHistory2.Count - 1 ].Period.until = listAALStrukViewgenQSTHistorie[ i ].DatumBis.GetValueOrDefault();
														}
													}
												}
											}
											// These values are the comparison basis for the next
											// row. They are updated for every row that has a run,
											// including rows of other cantons, so a move to
											// another canton and back starts a new entry.
											einAustrittsID = listAALStrukViewgenQSTHistorie[ i ].EinAustrittsID;
											kantonType = listAALStrukViewgenQSTHistorie[ i ].QSTKantonCD;

											_neuQSTHistoryKategorieALT.QSTCode = listAALStrukViewgenQSTHistorie[ i ].QSTCode;
											_neuQSTHistoryKategorieALT.QSTCodeKategorieTyp = listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp;
											_neuQSTHistoryKategorieALT.QSTVordefinierteKategorie = listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie;
											_neuQSTHistoryKategorieALT.QSTOffeneKategorie = listAALStrukViewgenQSTHistorie[ i ].QSTOffeneKategorie;
										}
										else if( listAALStrukViewgenQSTHistorie[ i ].MitarbeiterAngestellt )
										{
											// An employed month without a run stretches the last
											// entry, so the history reaches the month of the exit
											// even when the last pay came earlier.
											if( listHistory2.Count > 0 )
											{
												listHistory2[ listHistory2.Count - 1 ].Period.until = listAALStrukViewgenQSTHistorie[ i ].DatumBis.GetValueOrDefault();
											}
											else
											{
												_objhistory.Period.from = listAALStrukViewgenQSTHistorie[ i ].DatumVon.GetValueOrDefault();
												_objhistory.Period.until = listAALStrukViewgenQSTHistorie[ i ].DatumBis.GetValueOrDefault();
												_objhistory.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

												if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 1 )
												{
													_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
													_objhistory.TaxAtSourceCategory.Item = listAALStrukViewgenQSTHistorie[ i ].QSTCode;
												}
												else if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 2 )
												{
													_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

													if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 2 )
														_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
													else if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 3 )
														_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
													else if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 1 )
														_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
												}
												else if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 3 )
												{
													_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;
													_objhistory.TaxAtSourceCategory.Item = listAALStrukViewgenQSTHistorie[ i ].QSTOffeneKategorie;
												}

												listHistory2.Add( _objhistory );

												einAustrittsID = listAALStrukViewgenQSTHistorie[ i ].EinAustrittsID;
												kantonType = listAALStrukViewgenQSTHistorie[ i ].QSTKantonCD;

												_neuQSTHistoryKategorieALT.QSTCode = listAALStrukViewgenQSTHistorie[ i ].QSTCode;
												_neuQSTHistoryKategorieALT.QSTCodeKategorieTyp = listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp;
												_neuQSTHistoryKategorieALT.QSTVordefinierteKategorie = listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie;
												_neuQSTHistoryKategorieALT.QSTOffeneKategorie = listAALStrukViewgenQSTHistorie[ i ].QSTOffeneKategorie;
											}
										}
										else if( _ohneAutoMeldung )
										{
											// When the previous December run stands in, each month
											// with neither a run nor employment gets its own
											// entry, with the category filled in from that run.
											// These entries are not merged.
											_objhistory.Period.from = listAALStrukViewgenQSTHistorie[ i ].DatumVon.GetValueOrDefault();
											_objhistory.Period.until = listAALStrukViewgenQSTHistorie[ i ].DatumBis.GetValueOrDefault();
											_objhistory.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

											if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 1 )
											{
												_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
												_objhistory.TaxAtSourceCategory.Item = listAALStrukViewgenQSTHistorie[ i ].QSTCode;
											}
											else if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 2 )
											{
												_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

												if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 2 )
													_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
												else if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 3 )
													_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
												else if( listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie == 1 )
													_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
											}
											else if( listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp == 3 )
											{
												_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;
												_objhistory.TaxAtSourceCategory.Item = listAALStrukViewgenQSTHistorie[ i ].QSTOffeneKategorie;
											}

											listHistory2.Add( _objhistory );

											einAustrittsID = listAALStrukViewgenQSTHistorie[ i ].EinAustrittsID;
											kantonType = listAALStrukViewgenQSTHistorie[ i ].QSTKantonCD;

											_neuQSTHistoryKategorieALT.QSTCode = listAALStrukViewgenQSTHistorie[ i ].QSTCode;
											_neuQSTHistoryKategorieALT.QSTCodeKategorieTyp = listAALStrukViewgenQSTHistorie[ i ].QSTCodeKategorieTyp;
											_neuQSTHistoryKategorieALT.QSTVordefinierteKategorie = listAALStrukViewgenQSTHistorie[ i ].QSTVordefinierteKategorie;
											_neuQSTHistoryKategorieALT.QSTOffeneKategorie = listAALStrukViewgenQSTHistorie[ i ].QSTOffeneKategorie;
										}
									}
								}
							}

							// The history is always set, even as an empty array. The fallback
							// below checks both empty and null.
							objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History = listHistory2.ToArray();
							

							// ----------------------------------------------------
							// Zusammenfassung
							// ----------------------------------------------------
							
							List<GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType> listRecapitulation2 = new List<GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType>();
							
							if( listAALStrukViewgenQSTHistorieFILL != null )
							{
								// The start index is searched in the copy with the same condition
								// as the history, so both loops start at the same row.
								int? periodeHistoryVon2 = listAALStrukViewgenQSTHistorieFILL.FindIndex( w => w.AbrechnungVorhanden == true && w.QSTKantonCD == _itemQSTKanton.QSTKantonCD );

								if( periodeHistoryVon2 >= 0 )
								{
									string kantonType = string.Empty;
									// These hold the previous row's canton and entry/exit ID, as
									// in the history loop. Categories are not tracked here.
									int	einAustrittsID = 0;
									for( int i = ( int )periodeHistoryVon2; i <= listAALStrukViewgenQSTHistorieFILL.Count - 1; i++ )
									{
										GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType _objhistory = new GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType();

										// The workplace reference is taken from the canton's own
										// last run. The Current section, by contrast, uses the
										// overall last run's tax-at-source record.
										_objhistory.lastWorkplaceIDRef = GalneLor.Lohn.Viewgen.Shared.AOLOViewgenShared.IDRefConcat( _itemQSTKanton.LohndatenMitarbeiter.AMALMArbeitsstaetteID.ToString() );
										_objhistory.Period = new GalneLor.Lohn.Version_4.TimePeriodType();

										// This checks the history list, while the rest of the loop
										// reads the copy. Both hold the same rows in the same
										// order, so the indices match.
										if( listAALStrukViewgenQSTHistorie[ i ].AbrechnungVorhanden == true )
										{
											if( listAALStrukViewgenQSTHistorieFILL[ i ].QSTKantonCD == _itemQSTKanton.QSTKantonCD )
											{
												// The summary uses the same split rule as the
												// history: a new period for each change of canton or
												// entry/exit record. Category changes do not split
												// here, so one summary entry can cover several
												// history entries.
												if( kantonType != listAALStrukViewgenQSTHistorieFILL[ i ].QSTKantonCD || einAustrittsID != listAALStrukViewgenQSTHistorieFILL[ i ].EinAustrittsID )
												{
													_objhistory.Period.from				= listAALStrukViewgenQSTHistorieFILL[ i ].DatumVon.GetValueOrDefault();
													_objhistory.Period.until			= listAALStrukViewgenQSTHistorieFILL[ i ].DatumBis.GetValueOrDefault();
													// The amounts start as the zero value from the
													// shared helper and are filled in below once the
													// wage type for the canton has been found.
													_objhistory.LastTax					= Decimal.Parse( AOUTools.GetNullString() );
													_objhistory.TaxableEarningCumulative	= Decimal.Parse( AOUTools.GetNullString() );
													_objhistory.TaxAtSourceCumulative		= Decimal.Parse( AOUTools.GetNullString() );

													listRecapitulation2.Add( _objhistory );
												}
												else
												{
													if( listRecapitulation2.Count > 0 )
													{
														// For example, runs from March to June in one
														// employment, with a category change in May, give
														// two history entries but one summary entry from 1
														// March to 30 June.
														listRecapitulation2[ listRecapitulation2.Count - 1 ].Period.until = listAALStrukViewgenQSTHistorieFILL[ i ].DatumBis.GetValueOrDefault();
													}
												}
											}
											einAustrittsID = listAALStrukViewgenQSTHistorieFILL[ i ].EinAustrittsID;
											kantonType = listAALStrukViewgenQSTHistorieFILL[ i ].QSTKantonCD;
										}
										else if( listAALStrukViewgenQSTHistorieFILL[ i ].MitarbeiterAngestellt )
										{
											if( listRecapitulation2.Count > 0 )
											{
												listRecapitulation2[ listRecapitulation2.Count - 1 ].Period.until = listAALStrukViewgenQSTHistorieFILL[ i ].DatumBis.GetValueOrDefault();
											}
											else
											{
												_objhistory.Period.from				= listAALStrukViewgenQSTHistorieFILL[ i ].DatumVon.GetValueOrDefault();
												_objhistory.Period.until			= listAALStrukViewgenQSTHistorieFILL[ i ].DatumBis.GetValueOrDefault();
												_objhistory.LastTax					= Decimal.Parse( AOUTools.GetNullString() );
												_objhistory.TaxableEarningCumulative	= Decimal.Parse( AOUTools.GetNullString() );
												_objhistory.TaxAtSourceCumulative		= Decimal.Parse( AOUTools.GetNullString() );

												listRecapitulation2.Add( _objhistory );
											}
										}
										else if( _ohneAutoMeldung == true )
										{
											_objhistory.Period.from					= listAALStrukViewgenQSTHistorieFILL[ i ].DatumVon.GetValueOrDefault();
											_objhistory.Period.until				= listAALStrukViewgenQSTHistorieFILL[ i ].DatumBis.GetValueOrDefault();
											_objhistory.LastTax						= Decimal.Parse( AOUTools.GetNullString() );
											_objhistory.TaxableEarningCumulative	= Decimal.Parse( AOUTools.GetNullString() );
											_objhistory.TaxAtSourceCumulative		= Decimal.Parse( AOUTools.GetNullString() );

											// When the December run stands in, each month with
											// neither a run nor employment adds its own summary
											// entry, as in the history.
											listRecapitulation2.Add( _objhistory );
										}
									}
								}
							}

							if( listRecapitulation2 != null && pListMandantQST != null && pListMandantQST.Count > 0 )
							{
								// The cumulative amounts use the same wage type choice as the
								// current section, taken from the canton's own last run.
								AMAMOLOMandantQST _mandantQSTHolen2 = pListMandantQST.Where( w => w.AMAMQQSTKantonCD == _itemQSTKanton.QSTKantonCD ).FirstOrDefault();

								// A canton without company settings keeps its summary entries with
								// every amount at the zero value.
								if( _mandantQSTHolen2 != null )
								{
									AMAMOLOLohnart _lohnArtHolen2 = null;

									int currentLAID = 0;

									if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1 )
									{
										if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == 1 )
										{
											currentLAID = _mandantQSTHolen2.AMAMQAutoErmittlungLANr != null ? ( int ) _mandantQSTHolen2.AMAMQAutoErmittlungLANr : 0;
										}
										else if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp == 2 )
										{
											currentLAID = _mandantQSTHolen2.AMAMQManuelleErfassungLANr != null ? ( int ) _mandantQSTHolen2.AMAMQManuelleErfassungLANr : 0;
										}
									}
									else if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 2 )
									{
										currentLAID = _mandantQSTHolen2.AMAMQAutoErmittlungLANr != null ? ( int ) _mandantQSTHolen2.AMAMQAutoErmittlungLANr : 0;
									}
									else if( _itemQSTKanton.LohndatenMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 3 )
									{
										currentLAID = _mandantQSTHolen2.AMAMQManuelleErfassungLANr != null ? ( int ) _mandantQSTHolen2.AMAMQManuelleErfassungLANr : 0;
									}
									
									_lohnArtHolen2 = AMADBLOLohnart.SelectOneNEU( pContextMandantLohn, new AMAMOLOLohnart() { AMAKJJahr = pKalenderJahr, AMALALohnartNr = currentLAID } );

									if( _lohnArtHolen2 != null )
									{
										// Each summary entry is summed over its own month range,
										// so an employee who left and rejoined in one canton gets
										// two separate sets of cumulative amounts.
										foreach( GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType itemQSTHistrory2 in listRecapitulation2 )
										{
											// The summary period is turned back into month
											// numbers, which are taken to be the same as the
											// period IDs. For example, 2023-03-01 to 2023-07-31
											// sums periods 3 to 7.
											int	_periodeRekapVon = itemQSTHistrory2.Period.from.Month;
											int _periodeRekapBis	= itemQSTHistrory2.Period.until.Month;
											
											itemQSTHistrory2.LastTax = Decimal.Parse( AOUTools.GetNullString() );
											// The last rate comes from the newest run in the range
											// whose settlement method is not 10. If there is none,
											// it falls back to a run with a withholding-tax
											// record.
											AMAMOLOLohndatenMitarbeiter _lohndatenHolen = listAMAMOLOLohndatenMitarbeiter.Where( w => w.AMAAPPeriodeID >= _periodeRekapVon && w.AMAAPPeriodeID <= _periodeRekapBis && w.MitarbeiterQST.AMAMQSTAbrechnungsverfahren != 10 ).LastOrDefault();
											if( _lohndatenHolen == null )
											{
												_lohndatenHolen = listAMAMOLOLohndatenMitarbeiter.Where( w => w.AMAAPPeriodeID >= _periodeRekapVon && w.AMAAPPeriodeID <= _periodeRekapBis && w.AMAMQQSTID > 0 ).LastOrDefault();
											}

											if( _lohndatenHolen != null )
											{
												// A missing rate becomes 0, and only a positive rate
												// replaces the zero value.
												decimal _et = Convert.ToDecimal( _lohndatenHolen.AMALMQSTLetzterSatzInProzent.GetValueOrDefault() );
												if( _et > 0 )
												{
													itemQSTHistrory2.LastTax = AOUTools.FormatDecimal2( _et );
												}
											}

											decimal lohnET = 0;
											decimal qstWert = 0;
											decimal qstWertKorrektur = 0;
											decimal qstWertNachzahlung = 0;

											// Sums here use the entry's month range instead of the
											// single period used in the Current section.
											lohnET = AMADBLOLohndatenBasen.SumQST( pContextMandantLohn, pMitarbeiterID,
																				  _itemQSTKanton.QSTKantonCD,
																				  pKalenderJahr, _periodeRekapVon, _periodeRekapBis,
																				  _lohnArtHolen2.AMALABerechnungsLohnLANr.GetValueOrDefault() );

											// Wage differences from corrections of months in this
											// range are added to the taxable earning, so the
											// cumulative total shows the corrected figures.
											lohnET = lohnET + AMADBLOQSTKorrektur.DiffLohn( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, _lohnArtHolen2.AMALALohnartNr );

											// Only a non-zero total replaces the zero value.
											if( lohnET != 0 )
												itemQSTHistrory2.TaxableEarningCumulative = AOUTools.FormatDecimal2( lohnET );

											qstWert = AMADBLOLohndatenLA.SumQST( pContextMandantLohn, _itemQSTKanton.QSTKantonCD,
																				pKalenderJahr, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID,
																				_lohnArtHolen2.AMALALohnartNr );

											// Tax at source is stored as a deduction, so it is
											// negative and its sign is flipped. The difference
											// amounts of corrections and of later payments are
											// then taken off. For example, 500 stored as -500
											// gives 500; with 20 correction and 5 later payment
											// the result is 475.
											qstWert = qstWert * -1;
											qstWertKorrektur = AMADBLOQSTKorrektur.DiffBetragNEU( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID );
											qstWertNachzahlung = AMADBLOQSTKorrektur.DiffBetragNachzahlung( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID );

											qstWert = qstWert - qstWertKorrektur - qstWertNachzahlung;

											if( qstWert != 0 )
												itemQSTHistrory2.TaxAtSourceCumulative = AOUTools.FormatDecimal2( qstWert );

											// The detailed cumulative amounts (B to J) are skipped
											// when the history was cut at period 1 because of the
											// no-deduction run found above.
											if( !_abgemeldetLetzenSalaris )
											{
												// The enum name of each letter is passed as a string
												// to select one group of detail wage types.
												string qstSpezialTyp = string.Empty;
												qstSpezialTyp = QSTLAZusammenfassung.B.ToString();

												decimal qstWertB = AMADBLOLohndatenLA.SumQSTDetail( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, qstSpezialTyp );

												// B is adjusted with the general tax difference of
												// the range, not with the detail values read below
												// for C to J.
												decimal qstWertBKorrektur = AMADBLOQSTKorrektur.DiffBetrag( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID );

												qstWertB = qstWertB - qstWertBKorrektur;
												// Amount B is made positive after the corrections
												// are applied. It is then left unused and never
												// copied into the summary.
												if( qstWertB < 0 )
													qstWertB = qstWertB * -1;


												// The old and new detail amounts of all corrections
												// in the range are read once and used for C to J and
												// for the work days.
												AALStrukQSTKorrekturQSTDetailBetraege _korrQSTDetailBetraegeALTValue = AMADBLOQSTKorrektur.GetQSTDetailBetraegeALT( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID );
												AALStrukQSTKorrekturQSTDetailBetraege _korrQSTDetailBetraegeNEUValue = AMADBLOQSTKorrektur.GetQSTDetailBetraegeNEU( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID );

												qstSpezialTyp = QSTLAZusammenfassung.C.ToString();
												decimal qstWertC = AMADBLOLohndatenLA.SumQSTDetail( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, qstSpezialTyp );
												// Each detail amount is the sum of its booked wage
												// types, minus the old and plus the new values of
												// corrections in the range. For example, church tax
												// 100, old 30, new 40 gives 110.
												qstWertC = qstWertC - _korrQSTDetailBetraegeALTValue.Kirchensteuer.GetValueOrDefault() + _korrQSTDetailBetraegeNEUValue.Kirchensteuer.GetValueOrDefault();
												if( qstWertC != 0 )
												{
													// Church tax is shown as a positive amount. The
													// other detail amounts keep the sign of their sum.
													if( qstWertC < 0 )
														qstWertC = qstWertC * -1;

													itemQSTHistrory2.ChurchTaxCumulative = AOUTools.FormatDecimal2( qstWertC );
													itemQSTHistrory2.ChurchTaxCumulativeSpecified = true;
												}


												qstSpezialTyp = QSTLAZusammenfassung.D.ToString();
												decimal qstWertD = AMADBLOLohndatenLA.SumQSTDetail( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, qstSpezialTyp );
												qstWertD = qstWertD - _korrQSTDetailBetraegeALTValue.Abgangsentschaedigung.GetValueOrDefault() + _korrQSTDetailBetraegeNEUValue.Abgangsentschaedigung.GetValueOrDefault();
												// Each detail amount is only flagged when it is
												// non-zero, so a detail with no bookings or
												// corrections is left out.
												if( qstWertD != 0 )
												{
													itemQSTHistrory2.TerminationPayCumulative = AOUTools.FormatDecimal2( qstWertD );
													itemQSTHistrory2.TerminationPayCumulativeSpecified = true;
												}

												qstSpezialTyp = QSTLAZusammenfassung.E.ToString();
												decimal qstWertE = AMADBLOLohndatenLA.SumQSTDetail( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, qstSpezialTyp );
												qstWertE = qstWertE - _korrQSTDetailBetraegeALTValue.UnregelmaessigeLeistungen.GetValueOrDefault() + _korrQSTDetailBetraegeNEUValue.UnregelmaessigeLeistungen.GetValueOrDefault();
												if( qstWertE != 0 )
												{
													itemQSTHistrory2.SporadicBenefitsCumulative = AOUTools.FormatDecimal2( qstWertE );
													itemQSTHistrory2.SporadicBenefitsCumulativeSpecified = true;
												}

												qstSpezialTyp = QSTLAZusammenfassung.F.ToString();
												decimal qstWertF = AMADBLOLohndatenLA.SumQSTDetail( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, qstSpezialTyp );
												qstWertF = qstWertF - _korrQSTDetailBetraegeALTValue.BeteiligungsRechte.GetValueOrDefault() + _korrQSTDetailBetraegeNEUValue.BeteiligungsRechte.GetValueOrDefault();
												if( qstWertF != 0 )
												{
													itemQSTHistrory2.OwnershipRightCumulative = AOUTools.FormatDecimal2( qstWertF );
													itemQSTHistrory2.OwnershipRightCumulativeSpecified = true;
												}

												qstSpezialTyp = QSTLAZusammenfassung.G.ToString();
												decimal qstWertG = AMADBLOLohndatenLA.SumQSTDetail( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, qstSpezialTyp );
												qstWertG = qstWertG - _korrQSTDetailBetraegeALTValue.VerwaltungsratsEntschaedigungen.GetValueOrDefault() + _korrQSTDetailBetraegeNEUValue.VerwaltungsratsEntschaedigungen.GetValueOrDefault();
												if( qstWertG != 0 )
												{
													itemQSTHistrory2.BoardOfDirectorsRemunerationCumulative = AOUTools.FormatDecimal2( qstWertG );
													itemQSTHistrory2.BoardOfDirectorsRemunerationCumulativeSpecified = true;
												}

												qstSpezialTyp = QSTLAZusammenfassung.H.ToString();
												decimal qstWertH = AMADBLOLohndatenLA.SumQSTDetail( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, qstSpezialTyp );
												qstWertH = qstWertH - _korrQSTDetailBetraegeALTValue.FAKFamilienzulage.GetValueOrDefault() + _korrQSTDetailBetraegeNEUValue.FAKFamilienzulage.GetValueOrDefault();
												if( qstWertH != 0 )
												{
													itemQSTHistrory2.FamilyIncomeCumulative = AOUTools.FormatDecimal2( qstWertH );
													itemQSTHistrory2.FamilyIncomeCumulativeSpecified = true;
												}

												qstSpezialTyp = QSTLAZusammenfassung.I.ToString();
												decimal qstWertI = AMADBLOLohndatenLA.SumQSTDetail( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, qstSpezialTyp );
												qstWertI = qstWertI - _korrQSTDetailBetraegeALTValue.EffektiveSpesen.GetValueOrDefault() + _korrQSTDetailBetraegeNEUValue.EffektiveSpesen.GetValueOrDefault();
												if( qstWertI != 0 )
												{
													itemQSTHistrory2.ChargesEffectiveCumulative = AOUTools.FormatDecimal2( qstWertI );
													itemQSTHistrory2.ChargesEffectiveCumulativeSpecified = true;
												}

												qstSpezialTyp = QSTLAZusammenfassung.J.ToString();
												decimal qstWertJ = AMADBLOLohndatenLA.SumQSTDetail( pContextMandantLohn, pKalenderJahr, _itemQSTKanton.QSTKantonCD, _periodeRekapVon, _periodeRekapBis, pMitarbeiterID, qstSpezialTyp );
												qstWertJ = qstWertJ - _korrQSTDetailBetraegeALTValue.PauschalSpesen.GetValueOrDefault() + _korrQSTDetailBetraegeNEUValue.PauschalSpesen.GetValueOrDefault();
												if( qstWertJ != 0 )
												{
													itemQSTHistrory2.ChargesLumpSumCumulative = AOUTools.FormatDecimal2( qstWertJ );
													itemQSTHistrory2.ChargesLumpSumCumulativeSpecified = true;
												}
												
												// The grant of a tax-at-source code is marked as
												// soon as any run of the year has declaration
												// category 400, no matter which range or canton is
												// being summed.
												if( listAMAMOLOLohndatenMitarbeiter.Where( s => s.MitarbeiterQST.AMAMQSTDeklarationsKategorie == 400 ).FirstOrDefault() != null )
												{
													itemQSTHistrory2.GrantTaxAtSourceCode = new GalneLor.Lohn.Version_4.EmptyType1();
												}

												// Effective work days are summed over the runs in
												// the range, with the work days of corrections
												// swapped the same way: old days taken off, new days
												// added.
												int intWertEffektiveArbeitstage = listAMAMOLOLohndatenMitarbeiter.Where( s => s.AMAAPPeriodeID >= _periodeRekapVon && s.AMAAPPeriodeID <= _periodeRekapBis ).Sum( s => s.AMALMQSTAnzahlEffArbeitstage ?? 0 ) - _korrQSTDetailBetraegeALTValue.AnzahlEffArbeitstage.GetValueOrDefault() + _korrQSTDetailBetraegeNEUValue.AnzahlEffArbeitstage.GetValueOrDefault();
												// For example, runs with 20 and 21 days and a
												// correction from 20 to 18 days give 20 + 21 - 20 +
												// 18 = 39. A total of 0 or less leaves the element
												// unset.
												if( intWertEffektiveArbeitstage > 0 )
												{
													itemQSTHistrory2.WorkDaysCumulativeCH = intWertEffektiveArbeitstage.ToString();
												}
											}
										}
									}
								}
							}

							// Recapitulation is set even when empty, so the fallback below can
							// test for an empty array.
							objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation = listRecapitulation2.ToArray();

							//
							// Prüfen, ob History vorhanden
							//
							if( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType != null )
							{
								DateTime? _vonDatum = null;
								DateTime? _bisDatum = null;

								
								// The requested period is read again here, and the record valid in
								// it is loaded with false as the last argument, where the other
								// record lookups pass true.
								AMAMOLOAbrechnungsPeriode abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne( pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = pPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache );

								AMAMOLOMitarbeiterQST qstMitarbeiterGueltig = null;
								if( abrechnungsPeriode != null )
								{
									qstMitarbeiterGueltig = AMADBLOMitarbeiterQST.SelectOne( pContextMandantLohn, abrechnungsPeriode, pMitarbeiterID, false );
								}

								// When the history above produced nothing, one entry is built for
								// the employee's tax-at-source record valid in the requested
								// period. It runs from 1 January, or from a later entry date, up
								// to the period end or an earlier exit date. The declaration then
								// still holds at least one history entry.
								if( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History == null || ( ( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History != null && objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History.Count() == 0 ) ) )
								{
									// Both the period and a record valid in it are needed.
									// Otherwise History stays the empty array set above.
									if( abrechnungsPeriode != null && qstMitarbeiterGueltig != null )
									{
										listHistory = new List<GalneLor.Lohn.Version_4.TaxAtSourceHistoryType>();

										GalneLor.Lohn.Version_4.TaxAtSourceHistoryType itemQSTQSTHistroy = new GalneLor.Lohn.Version_4.TaxAtSourceHistoryType();

										itemQSTQSTHistroy.Period = new GalneLor.Lohn.Version_4.TimePeriodType();

										DateTime	_datumVon = new DateTime( pKalenderJahr, 1, 1 );

										_vonDatum = _datumVon;
										// For example, a request for period 6 of 2024 with an
										// employment that began on 2024-02-15 and has no exit
										// gives 15 February to the end of period 6.
										_bisDatum = abrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault();

										// The employment is looked up by the first day of the
										// requested period.
										var einAustritt = AMADBLOMitarbeiterEinAustritt.SelectOneBeschaeftigungsDauerAnhandDatum( pContextMandantLohn,
																															new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID },
																															abrechnungsPeriode.AMAAPDatumVon.GetValueOrDefault() );

										if( einAustritt != null )
										{
											// The entry date only replaces 1 January when it falls
											// within this year and before the period ends. An
											// entry from an earlier year keeps 1 January.
											if( einAustritt.AMAAEDatumEintritt <= abrechnungsPeriode.AMAAPDatumBis && einAustritt.AMAAEDatumEintritt >= _datumVon )
											{
												_vonDatum = ( DateTime )einAustritt.AMAAEDatumEintritt;
											}

											// An exit replaces the period end only when it lies
											// between 1 January and that end. An exit after the
											// period keeps the period end.
											if( einAustritt.AMAAEDatumAustritt != null && einAustritt.AMAAEDatumAustritt <= abrechnungsPeriode.AMAAPDatumBis && einAustritt.AMAAEDatumAustritt >= _datumVon )
											{
												_bisDatum = ( DateTime )einAustritt.AMAAEDatumAustritt;
											}
										}

										itemQSTQSTHistroy.Period.from = _vonDatum.GetValueOrDefault();
										itemQSTQSTHistroy.Period.until = _bisDatum.GetValueOrDefault();

										itemQSTQSTHistroy.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

										if( qstMitarbeiterGueltig.AMAMQSTAbrechnungsverfahren == 1 )
										{
											itemQSTQSTHistroy.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
											itemQSTQSTHistroy.TaxAtSourceCategory.Item = qstMitarbeiterGueltig.AMAMQSTCode;
										}
										else if( qstMitarbeiterGueltig.AMAMQSTAbrechnungsverfahren == 2 )
										{
											itemQSTQSTHistroy.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

											if( qstMitarbeiterGueltig.AMAMQSTVordefinierteKategorie == 2 )
												itemQSTQSTHistroy.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
											else if( qstMitarbeiterGueltig.AMAMQSTVordefinierteKategorie == 3 )
												itemQSTQSTHistroy.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
											else if( qstMitarbeiterGueltig.AMAMQSTVordefinierteKategorie == 1 )
												itemQSTQSTHistroy.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
										}
										else if( qstMitarbeiterGueltig.AMAMQSTAbrechnungsverfahren == 3 )
										{
											itemQSTQSTHistroy.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;
											if( !String.IsNullOrEmpty( qstMitarbeiterGueltig.AMAMQSTOffeneKategorie ) )
												itemQSTQSTHistroy.TaxAtSourceCategory.Item = qstMitarbeiterGueltig.AMAMQSTOffeneKategorie;
										}

										listHistory.Add( itemQSTQSTHistroy );
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History = listHistory.ToArray();
									}
								}

								// The summary fallback reuses the dates just worked out for the
								// history. When a history was already present, they are still
								// null, so the period becomes DateTime's default value.
								if( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation == null ||
										( ( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation != null && objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation.Count() == 0 ) ) )
								{
									// As for the history, the fallback summary needs both the
									// period and a valid record. Otherwise Recapitulation stays an
									// empty array.
									if( abrechnungsPeriode != null && qstMitarbeiterGueltig != null )
									{
										listRecapitulation2 = new List<GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType>();

										GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType itemQSTHistrory2 = new GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType();
										
										// The fallback summary's workplace comes from the record
										// valid in the requested period.
										itemQSTHistrory2.lastWorkplaceIDRef = GalneLor.Lohn.Viewgen.Shared.AOLOViewgenShared.IDRefConcat( qstMitarbeiterGueltig.AMAMQArbeitsstaetteID.ToString() );

										itemQSTHistrory2.Period = new GalneLor.Lohn.Version_4.TimePeriodType();

										itemQSTHistrory2.Period.from = _vonDatum.GetValueOrDefault();
										itemQSTHistrory2.Period.until = _bisDatum.GetValueOrDefault();

										itemQSTHistrory2.LastTax = Decimal.Parse( AOUTools.GetNullString() );
										itemQSTHistrory2.TaxableEarningCumulative = Decimal.Parse( AOUTools.GetNullString() );
										itemQSTHistrory2.TaxAtSourceCumulative = Decimal.Parse( AOUTools.GetNullString() );

										listRecapitulation2.Add( itemQSTHistrory2 );
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation = listRecapitulation2.ToArray();
									}
								}
							}

							listSalaris.Add( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType );
						}
					}
					else
					{
						//
						// ---------------------------------------------------
						// Mitarbeiter ohne Lohnabrechnung im aktuellen Monat
						// ---------------------------------------------------
						//
						if( pListEMAQST != null && pListEMAQST.Count > 0 )
						{
							// Without a run in the current month, entries are built from the given
							// records only. The period is needed for the history dates; if it is
							// missing, the history step throws and the catch block ends the
							// method.
							AMAMOLOAbrechnungsPeriode abrechnungsPeriode = AMADBLOAbrechnungsPeriode.SelectOne( pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = pPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache );

							// One entry is made per canton of this year's records. The newest
							// record by period and ID supplies all the values.
							List<tmpKantonFill<string>> listMehrereQSTKantone = pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr ).GroupBy( g => g.QSTKantonCD ).Select( s => new tmpKantonFill<string>( s.Key ) ).ToList();

							// Here the groups come from each record's QSTKantonCD, while the
							// entry's institution and canton are taken from the canton code inside
							// the newest record.
							foreach( var _itemMitarbeiterQSTKanton in listMehrereQSTKantone )
							{
								// For example, records of periods 2 and 5 give the period-5
								// record, and two records of period 5 give the one with the higher
								// ID.
								var item = pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr && w.QSTKantonCD == _itemMitarbeiterQSTKanton.Key ).
																OrderByDescending( o => o.MitarbeiterQST.AMAMQJJahr ).
																ThenByDescending( o => o.MitarbeiterQST.AMAMQPeriodeID ).
																ThenByDescending( o => o.MitarbeiterQST.AMAMQQSTID ).FirstOrDefault();
								if( item != null && item.MitarbeiterQST != null )
								{
									if( listSalaris == null )
										listSalaris = new List<GalneLor.Lohn.Version_4.TaxAtSourceSalaryType>();

									GalneLor.Lohn.Version_4.TaxAtSourceSalaryType objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType = new GalneLor.Lohn.Version_4.TaxAtSourceSalaryType();
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.institutionIDRef = AOLOViewgenShared.IDRefQSTKantonConcat( item.MitarbeiterQST.AMAMQSTKantonCD );

									if( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars == null )
									{
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars = new GalneLor.Lohn.Version_4.AdditionalParticularsType();

										// The particulars use the same code mappings as in the
										// run-based path, but they are read from this canton's
										// newest record instead of the overall last run.
										if( item.MitarbeiterQST.AMAMQSTKonfession > 0 )
										{
											objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.DenominationSpecified = true;

											if( item.MitarbeiterQST.AMAMQSTKonfession == 1 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.reformedEvangelical;
											else if( item.MitarbeiterQST.AMAMQSTKonfession == 2 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.romanCatholic;
											else if( item.MitarbeiterQST.AMAMQSTKonfession == 3 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.christianCatholic;
											else if( item.MitarbeiterQST.AMAMQSTKonfession == 4 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.jewishCommunity;
											else if( item.MitarbeiterQST.AMAMQSTKonfession == 5 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Denomination = Brirelio.Transmitter._20130514.Reference.DenominationType.otherOrNone;
										}

										if( item.MitarbeiterQST.AMAMQSTBeschaeftigung > 0 )
										{
											objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.EmploymentSpecified = true;

											if( item.MitarbeiterQST.AMAMQSTBeschaeftigung == 1 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Employment = Brirelio.Transmitter._20130514.Reference.EmploymentType.mainJob;
											else if( item.MitarbeiterQST.AMAMQSTBeschaeftigung == 2 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Employment = Brirelio.Transmitter._20130514.Reference.EmploymentType.sideJob;
										}

										if( item.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung > 0 )
										{
											objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.OtherActivitiesSpecified = true;

											if( item.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung == 1 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.OtherActivities = GalneLor.Lohn.Version_4.OtherActivitiesType.CH;
											else if( item.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung == 2 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.OtherActivities = GalneLor.Lohn.Version_4.OtherActivitiesType.abroad;
											else if( item.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung == 3 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.OtherActivities = GalneLor.Lohn.Version_4.OtherActivitiesType.abroadAndCH;
										}

										if( item.MitarbeiterQST.AMAMQSTRente == 1 )
											objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Annuity = new GalneLor.Lohn.Version_4.EmptyType1();

										if( item.MitarbeiterQST.AMAMQSTKonkubinat > 0 )
										{
											objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.ConcubinageSpecified = true;
											if( item.MitarbeiterQST.AMAMQSTKonkubinat == 1 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Concubinage = Brirelio.Transmitter._20130514.Reference.ConcubinageType.yes;
											else if( item.MitarbeiterQST.AMAMQSTKonkubinat == 2 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Concubinage = Brirelio.Transmitter._20130514.Reference.ConcubinageType.no;
											else if( item.MitarbeiterQST.AMAMQSTKonkubinat == 3 )
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Concubinage = Brirelio.Transmitter._20130514.Reference.ConcubinageType.unknown;
										}

										if( item.MitarbeiterQST.AMAMQSTZivilstand == 3 || item.MitarbeiterQST.AMAMQSTZivilstand == 7 )
										{
											GalneLor.Lohn.Version_4.MarriagePartnerType obj_Version_4_MarriagePartnerType = new GalneLor.Lohn.Version_4.MarriagePartnerType();

											if( item.MitarbeiterQST.AMAMQSTPartnerSozVerNrUnbekannt != null && item.MitarbeiterQST.AMAMQSTPartnerSozVerNrUnbekannt == false )
											{
												if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr ) )
												{
													obj_Version_4_MarriagePartnerType.SocialInsuranceIdentification = new GalneLor.Lohn.Version_4.SocialInsuranceIdentificationType();
													obj_Version_4_MarriagePartnerType.SocialInsuranceIdentification.Item = AOUTools.SozialversicherungsNrFormat( item.MitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr );
												}
											}
											else
											{
												obj_Version_4_MarriagePartnerType.SocialInsuranceIdentification = new GalneLor.Lohn.Version_4.SocialInsuranceIdentificationType();
												obj_Version_4_MarriagePartnerType.SocialInsuranceIdentification.Item = new GalneLor.Lohn.Version_4.EmptyType1();
											}
											obj_Version_4_MarriagePartnerType.Lastname = item.MitarbeiterQST.AMAMQSTPartnerName;
											obj_Version_4_MarriagePartnerType.Firstname = item.MitarbeiterQST.AMAMQSTPartnerVorname;
											obj_Version_4_MarriagePartnerType.DateOfBirth = item.MitarbeiterQST.AMAMQSTPartnerGeburtsdatum.GetValueOrDefault();

											if( item.MitarbeiterQST.AMAMQSTPartnerGleicheAdresse != null && item.MitarbeiterQST.AMAMQSTPartnerGleicheAdresse == false )
											{
												obj_Version_4_MarriagePartnerType.SeparateAddress = new GalneLor.Lohn.Version_4.AddressType();

												if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTPartnerZusatz ) )
													obj_Version_4_MarriagePartnerType.SeparateAddress.ComplementaryLine = item.MitarbeiterQST.AMAMQSTPartnerZusatz;
												if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTPartnerStrasse ) )
													obj_Version_4_MarriagePartnerType.SeparateAddress.Street = item.MitarbeiterQST.AMAMQSTPartnerStrasse;
												if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTPartnerPostfach ) )
													obj_Version_4_MarriagePartnerType.SeparateAddress.Postbox = item.MitarbeiterQST.AMAMQSTPartnerPostfach;
												if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTPartnerLokalitaet ) )
													obj_Version_4_MarriagePartnerType.SeparateAddress.Locality = item.MitarbeiterQST.AMAMQSTPartnerLokalitaet;
												if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTPartnerPlz ) )
													obj_Version_4_MarriagePartnerType.SeparateAddress.ZIPCode = item.MitarbeiterQST.AMAMQSTPartnerPlz;
												if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTPartnerOrt ) )
													obj_Version_4_MarriagePartnerType.SeparateAddress.City = item.MitarbeiterQST.AMAMQSTPartnerOrt;
												if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTPartnerLandCD ) )
												{
													string strLand = AOUTools.GetLandBezeichung( item.MitarbeiterQST.AMAMQSTPartnerLandCD );
													if( !String.IsNullOrEmpty( strLand ) )
														obj_Version_4_MarriagePartnerType.SeparateAddress.Country = strLand;
												}
											}

											if( item.MitarbeiterQST.AMAMQSTPartnerEinkommenAuswahl != null && item.MitarbeiterQST.AMAMQSTPartnerEinkommenAuswahl == true )
											{
												obj_Version_4_MarriagePartnerType.Payment = new GalneLor.Lohn.Version_4.PartnerPaymentType();

												if( item.MitarbeiterQST.AMAMQSTPartnerEinkommen == 1 ||
													item.MitarbeiterQST.AMAMQSTPartnerEinkommen == 2 )
												{
													GalneLor.Lohn.Version_4.WorkOrCompensatoryType obj_Version_4_WorkOrCompensatoryType = new GalneLor.Lohn.Version_4.WorkOrCompensatoryType();

													obj_Version_4_MarriagePartnerType.Payment.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType.Annuity;

													if( item.MitarbeiterQST.AMAMQSTPartnerBeschaeftigung > 0 )
													{
														obj_Version_4_WorkOrCompensatoryType.EmploymentSpecified = true;
														if( item.MitarbeiterQST.AMAMQSTPartnerBeschaeftigung == 1 )
															obj_Version_4_WorkOrCompensatoryType.Employment = Brirelio.Transmitter._20130514.Reference.EmploymentType.mainJob;
														else if( item.MitarbeiterQST.AMAMQSTPartnerBeschaeftigung == 2 )
															obj_Version_4_WorkOrCompensatoryType.Employment = Brirelio.Transmitter._20130514.Reference.EmploymentType.sideJob;
													}

													obj_Version_4_WorkOrCompensatoryType.Workplace = GetKanton( item.MitarbeiterQST.AMAMQSTPartnerArbeitsortkantonCD );
													obj_Version_4_WorkOrCompensatoryType.Start = item.MitarbeiterQST.AMAMQSTPartnerTaetigkeitBeginn.GetValueOrDefault();

													if( item.MitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde != null )
													{
														obj_Version_4_WorkOrCompensatoryType.EndSpecified = true;
														obj_Version_4_WorkOrCompensatoryType.End = ( DateTime )item.MitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde;
													}

													if( item.MitarbeiterQST.AMAMQSTPartnerEinkommen == 1 )
														obj_Version_4_MarriagePartnerType.Payment.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType.WorkOrCompensatory;
													else
														obj_Version_4_MarriagePartnerType.Payment.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType.WorkOrCompensatoryAndAnnuity;

													obj_Version_4_MarriagePartnerType.Payment.Item = obj_Version_4_WorkOrCompensatoryType;
												}
												else if( item.MitarbeiterQST.AMAMQSTPartnerEinkommen == 3 )
												{
													obj_Version_4_MarriagePartnerType.Payment.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType.Annuity;
													obj_Version_4_MarriagePartnerType.Payment.Item = new GalneLor.Lohn.Version_4.EmptyType1();
												}
											}

											objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.MarriagePartner = obj_Version_4_MarriagePartnerType;
										}

										// -------------------------------------------------------------------------------
										// Kinderabzüge
										// -------------------------------------------------------------------------------
										List<AMAMOLOMitarbeiterKind> _listQSTMitarbeiterKinder	= new List<AMAMOLOMitarbeiterKind>();
										// Children are loaded with this canton's newest record, so
										// each canton entry reads children against its own record.
										List<AMAMOLOMitarbeiterKind> _listMitarbeiterKinder2 = new List<AMAMOLOMitarbeiterKind>( AMADBLOMitarbeiterKind.SelectAll( pContextMandantLohn, new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID }, item.MitarbeiterQST ) );
										if( _listMitarbeiterKinder2 != null && _listMitarbeiterKinder2.Count > 0 )
										{
											foreach( AMAMOLOMitarbeiterKind itemMitarbeiterKind in _listMitarbeiterKinder2 )
											{
												bool entsprichtAbzugkind = false;
												if( itemMitarbeiterKind.MitarbeiterQSTKind != null )
												{
													DateTime? qstXXAbzugberechtigtVon = itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon ?? DateTime.MinValue;
													DateTime? qstXXAbzugberechtigtBis = itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis;

													if( itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtIgnorieren == false )
													{
														// As in the run-based path, the period ID is used as
														// the month number for the reference date.
														var nextPeriodFrom = new DateTime( pKalenderJahr, pPeriodeID, 1 );
														if( qstXXAbzugberechtigtBis.HasValue )
														{
															if( AOUCalculateDate.Between( nextPeriodFrom, qstXXAbzugberechtigtVon, qstXXAbzugberechtigtBis ) )
																entsprichtAbzugkind = true;
														}
														else if( qstXXAbzugberechtigtVon <= nextPeriodFrom )
														{
															entsprichtAbzugkind = true;
														}
													}

													if( !entsprichtAbzugkind )
													{
														DateTime yearFrom = new DateTime( pKalenderJahr, 1, 1 );
														DateTime yearUntil = new DateTime( pKalenderJahr, 12, 31 );

														if( qstXXAbzugberechtigtBis.HasValue && AOUCalculateDate.Between( qstXXAbzugberechtigtBis, yearFrom, yearUntil ) )
															entsprichtAbzugkind = true;
													}
												}

												if( entsprichtAbzugkind )
													_listQSTMitarbeiterKinder.Add( itemMitarbeiterKind );
											}
										}
										
										
										List<AMAMOLOMitarbeiterQSTKind> _listMitarbeiterQSTKinder = new List<AMAMOLOMitarbeiterQSTKind>( AMADBLOMitarbeiterQSTKind.SelectAll( pContextMandantLohn, item.MitarbeiterQST ) );
										if( _listQSTMitarbeiterKinder != null && _listQSTMitarbeiterKinder.Count > 0 )
										{
											List<GalneLor.Lohn.Version_4.ChildType> _listSalarisKind		= new List<GalneLor.Lohn.Version_4.ChildType>();

											foreach( AMAMOLOMitarbeiterKind itemMitarbeiterKind in _listQSTMitarbeiterKinder )
											{
												GalneLor.Lohn.Version_4.ChildType objGalneLor_Lohn_Version_4_ChildType	= new GalneLor.Lohn.Version_4.ChildType();

												objGalneLor_Lohn_Version_4_ChildType.Lastname					= itemMitarbeiterKind.AMAMKName;
												objGalneLor_Lohn_Version_4_ChildType.Firstname				= itemMitarbeiterKind.AMAMKVorname;

												if( itemMitarbeiterKind.AMAMKGeburtsdatum != null )
												{
													objGalneLor_Lohn_Version_4_ChildType.DateOfBirthSpecified = true;
													objGalneLor_Lohn_Version_4_ChildType.DateOfBirth = ( DateTime ) itemMitarbeiterKind.AMAMKGeburtsdatum;
												}

												objGalneLor_Lohn_Version_4_ChildType.Start					= itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtVon.GetValueOrDefault();
									
												if( itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis != null )
												{
													objGalneLor_Lohn_Version_4_ChildType.EndSpecified			= true;
													objGalneLor_Lohn_Version_4_ChildType.End					= ( DateTime ) itemMitarbeiterKind.MitarbeiterQSTKind.AMAMIQSTKindAbzugsberechtigtBis;
												}

												_listSalarisKind.Add( objGalneLor_Lohn_Version_4_ChildType );
											}

											objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.AdditionalParticulars.Children = _listSalarisKind.ToArray();
										}
									}

									// -------------------------------------------------------------------------------
									// Abrechnung
									// -------------------------------------------------------------------------------
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.TaxAtSourceCanton = GetAdressKanton( item.MitarbeiterQST.AMAMQSTKantonCD );
									// The municipality comes from this canton's newest record; a
									// missing number becomes 0.
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.TaxAtSourceMunicipalityID = item.MitarbeiterQST.AMAMQSTGemeindeNr.GetValueOrDefault();
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth = pKalenderJahr.ToString();

									if( pPeriodeID.ToString().Length == 1 )
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth = objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth + "-0" + pPeriodeID.ToString();		// Bsp. 2012-08, nicht wie SalariesSalaryType.CurrentMonth-01
									else
										objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth = objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.CurrentMonth + "-" + pPeriodeID.ToString();		// Bsp. 2012-08, nicht wie SalariesSalaryType.CurrentMonth-01

									GalneLor.Lohn.Version_4.TaxAtSourceCurrentType objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType = new GalneLor.Lohn.Version_4.TaxAtSourceCurrentType();

									// The workplace reference uses the newest record's workplace
									// ID.
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.workplaceIDRef = AOLOViewgenShared.IDRefConcat( item.MitarbeiterQST.AMAMQArbeitsstaetteID.ToString() );

									if( pListEMAQST != null && pListEMAQST.Count > 0 )
									{
										// The records are sorted newest first. So the first is
										// the current record and the second the previous one.
										List<AALStrukTransELMQST> _qstValues = new List<AALStrukTransELMQST>( pListEMAQST.Where( w => w.MitarbeiterQST.AMAMQJJahr == pKalenderJahr ).
																OrderByDescending( o => o.MitarbeiterQST.AMAMQJJahr ).
																ThenByDescending( o => o.MitarbeiterQST.AMAMQPeriodeID ).
																ThenByDescending( o => o.MitarbeiterQST.AMAMQQSTID ) );
										// Both stay empty when the year has fewer than two
										// records, and in that case canton-change entries and
										// withdrawals are not attached in this path.
										string kantonCDLast = string.Empty;
										string kantonCDPrevious = string.Empty;

										if( _qstValues.Count >= 2 )
										{
											// Index 0 is the newest record of any canton, and
											// index 1 the one before it. For example, a record for
											// canton A in period 3 and one for canton B in period
											// 7 give B as last and A as previous.
											kantonCDLast = _qstValues[ 0 ].MitarbeiterQST.AMAMQSTKantonCD;
											kantonCDPrevious = _qstValues[ 1 ].MitarbeiterQST.AMAMQSTKantonCD;
										}

										// Entry, exit and mutation messages come from the given
										// records. This path needs no flag for them, only a
										// non-empty list.
										var qstEintragen = MonatsmeldungQSTEMAEintritt( pListEMAQST, pMitarbeiterID, _itemMitarbeiterQSTKanton.Key );
										if( qstEintragen != null )
										{
											if( qstEintragen.Reason == Brirelio.Transmitter._20130514.Reference.DeclarationCategoryReasonEntryType.cantonChange )
											{
												// An entry because of a canton change is only added
												// to the current record's canton. A withdrawal
												// because of a canton change is only added to the
												// canton of the previous record.
												if( item.QSTKantonCD == kantonCDLast )
												{
													if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
														objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
													objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Entry = qstEintragen;
												}
											}
											else
											{
												if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
													objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
												// Entries with any other reason are attached to
												// every canton for which the helper returns one.
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Entry = qstEintragen;
											}
										}

										var qstAustragen = MonatsmeldungQSTEMAAustritt( pListEMAQST, pMitarbeiterID, _itemMitarbeiterQSTKanton.Key );
										if( qstAustragen != null )
										{
											if( qstAustragen.Reason == Brirelio.Transmitter._20130514.Reference.DeclarationCategoryReasonWithdrawalType.cantonChange )
											{
												if( (item.QSTKantonCD == kantonCDPrevious) )
												{
													if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
														objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
													objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Withdrawal = qstAustragen;
												}
											}
											else
											{
												if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
													objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Withdrawal = qstAustragen;
											}
										}

										var qstEintragen2 = MonatsmeldungQSTEMAMutationen( pListEMAQST, pMitarbeiterID );
										if( qstEintragen2 != null && qstEintragen2.Count > 0 )
										{
											if( objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory == null )
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory = new GalneLor.Lohn.Version_4.DeclarationCategoryType();
											if( qstEintragen2 != null && qstEintragen2.Count > 0 )
												objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.DeclarationCategory.Mutation = qstEintragen2.ToArray();
										}
									}

									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence = new GalneLor.Lohn.Version_4.TaxAtSourceResidenceType();
									// Here residence comes from the tax record's home fields, not
									// from a wage run.
									if( item.MitarbeiterQST.AMAMQSTWohnsitzLandCD == "CH" )
									{
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items = new object[ 1 ];
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items[ 0 ] = GetAdressKanton( item.MitarbeiterQST.AMAMQSTWohnsitzKantonCD );
									}
									else
									{
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items = new object[ 2 ];
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items[ 0 ] = item.MitarbeiterQST.AMAMQSTWohnsitzLandCD;

										GalneLor.Lohn.Version_4.KindOfResidenceType objGalneLor_Lohn_Version_4_KindOfResidenceType	= new GalneLor.Lohn.Version_4.KindOfResidenceType();

										if( item.MitarbeiterQST.AMAMQSTWohnsitzStatus == 1 )
										{
											objGalneLor_Lohn_Version_4_KindOfResidenceType.Item			= new GalneLor.Lohn.Version_4.EmptyType1();
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items[ 1 ] = objGalneLor_Lohn_Version_4_KindOfResidenceType;
										}
										else if( item.MitarbeiterQST.AMAMQSTWohnsitzStatus == 2 )
										{
											GalneLor.Lohn.Version_4.AddressType objGalneLor_Lohn_Version_4_AddressType	= new GalneLor.Lohn.Version_4.AddressType();

											if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTWochenAufAdrZusatz ) )
												objGalneLor_Lohn_Version_4_AddressType.ComplementaryLine = item.MitarbeiterQST.AMAMQSTWochenAufAdrZusatz;
											if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTWochenAufAdrStrasse ) )
												objGalneLor_Lohn_Version_4_AddressType.Street = item.MitarbeiterQST.AMAMQSTWochenAufAdrStrasse;
											if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTWochenAufAdrPostfach ) )
												objGalneLor_Lohn_Version_4_AddressType.Postbox = item.MitarbeiterQST.AMAMQSTWochenAufAdrPostfach;
											if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTWochenAufAdrLokalitaet ) )
												objGalneLor_Lohn_Version_4_AddressType.Locality = item.MitarbeiterQST.AMAMQSTWochenAufAdrLokalitaet;
											if( item.MitarbeiterQST.AMAMQSTWochenAufAdrOrdnungsNrPlz > 0 )
											{
												ASYMOPlz obj_AMAMOLOPLZ = new ASYMOPlz();
												obj_AMAMOLOPLZ.ASYPZONrp = item.MitarbeiterQST.AMAMQSTWochenAufAdrOrdnungsNrPlz.GetValueOrDefault();

												ASYMOPlz obj_AMAMOLOPLZ_Found = ASYDBPlz.SelectOneFromListOrDB( null, obj_AMAMOLOPLZ );

												if( obj_AMAMOLOPLZ_Found != null )
												{
													objGalneLor_Lohn_Version_4_AddressType.ZIPCode = obj_AMAMOLOPLZ_Found.ASYPZPlz.ToString();
													objGalneLor_Lohn_Version_4_AddressType.City = obj_AMAMOLOPLZ_Found.ASYPZOrt27;
												}
											}

											if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTWochenAufAdrLandCD ) )
											{
												string strLand = AOUTools.GetLandBezeichung( item.MitarbeiterQST.AMAMQSTWochenAufAdrLandCD );
												if( !String.IsNullOrEmpty( strLand ) )
													objGalneLor_Lohn_Version_4_AddressType.Country = strLand;
											}

											objGalneLor_Lohn_Version_4_KindOfResidenceType.Item														= objGalneLor_Lohn_Version_4_AddressType;
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.Residence.Items[ 1 ]	= objGalneLor_Lohn_Version_4_KindOfResidenceType;
										}
									}


									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

									if( item.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1 )
									{
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.ItemElementName			= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item					= item.MitarbeiterQST.AMAMQSTCode;
									}
									else if( item.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 2 )
									{
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.ItemElementName			= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

										if( item.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 2 )
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item				= Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
										else if( item.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 3 )
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item				= Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
										else if( item.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 1 )
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item				= Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
									}
									else if( item.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 3 )
									{
										objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.ItemElementName			= Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;
										if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTOffeneKategorie ) )
											objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSourceCategory.Item				= item.MitarbeiterQST.AMAMQSTOffeneKategorie;
									}

									// No wage was paid, so all amounts stay at the zero value.
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxableEarning								= Decimal.Parse( AOUTools.GetNullString() );
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.TaxAtSource									= Decimal.Parse( AOUTools.GetNullString() );
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.AscertainedTaxableEarningSpecified			= true;
									objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType.AscertainedTaxableEarning					= Decimal.Parse( AOUTools.GetNullString() );

									// In this path every canton gets a Current section, unlike the
									// run-based path, where only the chosen cantons get one.
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Current										= objGalneLor_Lohn_Version_4_TaxAtSourceCurrentType;

									// -------------------------------------------------------------------------------
									// Quellensteuerhinweise
									// -------------------------------------------------------------------------------

									listHistory = new List<GalneLor.Lohn.Version_4.TaxAtSourceHistoryType>();

									// A single history entry covers the whole span with the newest
									// record's category, so category changes earlier in the year
									// do not appear in this path.
									GalneLor.Lohn.Version_4.TaxAtSourceHistoryType _objhistory = new GalneLor.Lohn.Version_4.TaxAtSourceHistoryType();

									_objhistory.Period = new GalneLor.Lohn.Version_4.TimePeriodType();

									// The history covers the year up to the requested period end,
									// shortened by the entry and exit dates of the employment
									// active at the start of the period.
									DateTime	_datumVon			= new DateTime( pKalenderJahr, 1, 1 );
									DateTime	?_datumVonHistory	= _datumVon;
									DateTime	?_datumBisHistory	= abrechnungsPeriode.AMAAPDatumBis.GetValueOrDefault();

									// The employment active on the first day of the requested
									// period narrows the span, as in the run-based fallback.
									var einAustritt = AMADBLOMitarbeiterEinAustritt.SelectOneBeschaeftigungsDauerAnhandDatum( pContextMandantLohn,
																														new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID },
																														abrechnungsPeriode.AMAAPDatumVon.GetValueOrDefault() );

									if( einAustritt != null )
									{
										if( einAustritt.AMAAEDatumEintritt <= abrechnungsPeriode.AMAAPDatumBis && einAustritt.AMAAEDatumEintritt >= _datumVon )
										{
											_datumVonHistory = ( DateTime )einAustritt.AMAAEDatumEintritt;
										}

										if( einAustritt.AMAAEDatumAustritt != null && einAustritt.AMAAEDatumAustritt <= abrechnungsPeriode.AMAAPDatumBis && einAustritt.AMAAEDatumAustritt >= _datumVon )
										{
											_datumBisHistory = ( DateTime )einAustritt.AMAAEDatumAustritt;
										}
									}

									// Both nullable dates were given values above, so these casts
									// do not throw.
									_objhistory.Period.from		= ( DateTime ) _datumVonHistory;
									_objhistory.Period.until	= ( DateTime )_datumBisHistory;

									_objhistory.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

									if( item.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 1 )
									{
										_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
										_objhistory.TaxAtSourceCategory.Item = item.MitarbeiterQST.AMAMQSTCode;
									}
									else if( item.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 2 )
									{
										_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

										if( item.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 2 )
											_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
										else if( item.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 3 )
											_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
										else if( item.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 1 )
											_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
									}
									else if( item.MitarbeiterQST.AMAMQSTAbrechnungsverfahren == 3 )
									{
										_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;
										if( !String.IsNullOrEmpty( item.MitarbeiterQST.AMAMQSTOffeneKategorie ) )
											_objhistory.TaxAtSourceCategory.Item = item.MitarbeiterQST.AMAMQSTOffeneKategorie;
									}

									listHistory.Add( _objhistory );
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History = listHistory.ToArray();

									// ----------------------------------------------------
									// Zusammenfassung
									// ----------------------------------------------------

									List<GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType> listRecapitulation2 = new List<GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType>();

									// The single summary entry spans the same dates as the history
									// entry and keeps every amount at the zero value, since no run
									// supplies sums.
									GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType _objhistory2 = new GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType();
									_objhistory2.lastWorkplaceIDRef = GalneLor.Lohn.Viewgen.Shared.AOLOViewgenShared.IDRefConcat( item.MitarbeiterQST.AMAMQArbeitsstaetteID.ToString() );
									_objhistory2.Period = new GalneLor.Lohn.Version_4.TimePeriodType();
									_objhistory2.Period.from = ( DateTime )_datumVonHistory;
									_objhistory2.Period.until = ( DateTime )_datumBisHistory;
									_objhistory2.LastTax = Decimal.Parse( AOUTools.GetNullString() );
									_objhistory2.TaxableEarningCumulative = Decimal.Parse( AOUTools.GetNullString() );
									_objhistory2.TaxAtSourceCumulative = Decimal.Parse( AOUTools.GetNullString() );
									listRecapitulation2.Add( _objhistory2 );
									objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation = listRecapitulation2.ToArray();
									

									// -------------------------------------------------------------------------------
									//
									// -------------------------------------------------------------------------------
									if( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType != null )
									{
										DateTime? _vonDatum = null;
										DateTime? _bisDatum = null;

										// This step reads the requested period and the record
										// valid in it. The blocks below act only when History or
										// Recapitulation is null or empty.
										AMAMOLOAbrechnungsPeriode abrechnungsPeriode2 = AMADBLOAbrechnungsPeriode.SelectOne( pContextMandantLohn, new AMAMOLOAbrechnungsPeriode() { AMAKJJahr = pKalenderJahr, AMAAPPeriodeID = pPeriodeID }, AALGlobal.GLBenutzerKonfigurationen.Sprache );

										AMAMOLOMitarbeiterQST qstMitarbeiterGueltig = null;
										if( abrechnungsPeriode2 != null )
										{
											qstMitarbeiterGueltig = AMADBLOMitarbeiterQST.SelectOne( pContextMandantLohn, abrechnungsPeriode2, pMitarbeiterID, false );
										}

										if( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History == null || ( ( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History != null && objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History.Count() == 0 ) ) )
										{
											if( abrechnungsPeriode2 != null && qstMitarbeiterGueltig != null )
											{
												listHistory = new List<GalneLor.Lohn.Version_4.TaxAtSourceHistoryType>();

												_objhistory = new GalneLor.Lohn.Version_4.TaxAtSourceHistoryType();

												_objhistory.Period = new GalneLor.Lohn.Version_4.TimePeriodType();

												_datumVonHistory = _datumVon;
												_datumBisHistory = abrechnungsPeriode2.AMAAPDatumBis.GetValueOrDefault();

												var einAustritt2 = AMADBLOMitarbeiterEinAustritt.SelectOneBeschaeftigungsDauerAnhandDatum( pContextMandantLohn,
																															new AMAMOLOMitarbeiter() { AMAMIMitarbeiterID = pMitarbeiterID },
																															abrechnungsPeriode2.AMAAPDatumVon.GetValueOrDefault() );

												if( einAustritt != null )
												{
													if( einAustritt.AMAAEDatumEintritt <= abrechnungsPeriode2.AMAAPDatumBis && einAustritt.AMAAEDatumEintritt >= _datumVon )
													{
														_datumVonHistory = ( DateTime )einAustritt.AMAAEDatumEintritt;
													}

													if( einAustritt.AMAAEDatumAustritt != null && einAustritt.AMAAEDatumAustritt <= abrechnungsPeriode2.AMAAPDatumBis && einAustritt.AMAAEDatumAustritt >= _datumVon )
													{
														_datumBisHistory = ( DateTime )einAustritt.AMAAEDatumAustritt;
													}
												}

												_objhistory.Period.from = _vonDatum.GetValueOrDefault();
												_objhistory.Period.until = _bisDatum.GetValueOrDefault();

												_objhistory.TaxAtSourceCategory = new GalneLor.Lohn.Version_4.TaxAtSourceCategoryType();

												if( qstMitarbeiterGueltig.AMAMQSTAbrechnungsverfahren == 1 )
												{
													_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.TaxAtSourceCode;
													_objhistory.TaxAtSourceCategory.Item = qstMitarbeiterGueltig.AMAMQSTCode;
												}
												else if( qstMitarbeiterGueltig.AMAMQSTAbrechnungsverfahren == 2 )
												{
													_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryPredefined;

													if( qstMitarbeiterGueltig.AMAMQSTVordefinierteKategorie == 2 )
														_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad;
													else if( qstMitarbeiterGueltig.AMAMQSTVordefinierteKategorie == 3 )
														_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.monetaryValuesServicesResidingAbroad;
													else if( qstMitarbeiterGueltig.AMAMQSTVordefinierteKategorie == 1 )
														_objhistory.TaxAtSourceCategory.Item = Brirelio.Transmitter._20130514.Reference.CategoryPredefinedType.specialAgreement;
												}
												else if( qstMitarbeiterGueltig.AMAMQSTAbrechnungsverfahren == 3 )
												{
													_objhistory.TaxAtSourceCategory.ItemElementName = Brirelio.Transmitter._20130514.Reference.ItemChoiceType1.CategoryOpen;
													if( !String.IsNullOrEmpty( qstMitarbeiterGueltig.AMAMQSTOffeneKategorie ) )
														_objhistory.TaxAtSourceCategory.Item = qstMitarbeiterGueltig.AMAMQSTOffeneKategorie;
												}

												listHistory.Add( _objhistory );
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.History = listHistory.ToArray();
											}
										}

										if( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation == null ||
												( ( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation != null && objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation.Count() == 0 ) ) )
										{
											if( abrechnungsPeriode2 != null && qstMitarbeiterGueltig != null )
											{
												listRecapitulation2 = new List<GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType>();

												_objhistory2 = new GalneLor.Lohn.Version_4.TaxAtSourceRecapitulationType();

												_objhistory2.lastWorkplaceIDRef = GalneLor.Lohn.Viewgen.Shared.AOLOViewgenShared.IDRefConcat( qstMitarbeiterGueltig.AMAMQArbeitsstaetteID.ToString() );

												_objhistory2.Period = new GalneLor.Lohn.Version_4.TimePeriodType();

												_objhistory2.Period.from = _vonDatum.GetValueOrDefault();
												_objhistory2.Period.until = _bisDatum.GetValueOrDefault();

												_objhistory2.LastTax = Decimal.Parse( AOUTools.GetNullString() );
												_objhistory2.TaxableEarningCumulative = Decimal.Parse( AOUTools.GetNullString() );
												_objhistory2.TaxAtSourceCumulative = Decimal.Parse( AOUTools.GetNullString() );

												listRecapitulation2.Add( _objhistory2 );
												objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType.Recapitulation = listRecapitulation2.ToArray();
											}
										}
									}
									// Each canton key of this year's records adds one entry here.
									listSalaris.Add( objGalneLor_Lohn_Version_4_TaxAtSourceSalaryType );
								}
							}
						}
					}
				}
			}
			catch( Exception ex )
			{
				// Any failure is logged and passed on to the caller, so no partial list is
				// reported as the employee's declaration.
				AALGlobalLog.Write( TraceLevel.Error, ex.GetBaseException().ToString(), false, String.Empty );
				// A bare throw passes on the caught exception with its original stack trace, while
				// the log holds the text of the innermost exception.
				throw;
			}
			// The result is null, not an empty list, when no canton entry was produced.
			return listSalaris;
		}
	}
}
