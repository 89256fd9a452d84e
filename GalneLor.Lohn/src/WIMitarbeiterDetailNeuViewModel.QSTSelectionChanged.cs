/*
 * Fills the read-only display side of the selected QST entry. It reads the stored record in
 * AktuelleQSTMitarbeiter.MitarbeiterQST and writes formatted strings and Visibility flags back
 * onto AktuelleQSTMitarbeiter for the view to bind to. Numeric IDs in the record become labels
 * through lookup lists that the view model holds or loads on demand, and yes/no flags become
 * localized AOResource texts. Up to three short-lived mandant database contexts are opened: for
 * the canton's church-tax setting, for the accounting period used to read the children, and for
 * the transmitter job of a monthly report. The final step calls SetTabQSTAngabenIndex, and any
 * exception is logged instead of rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalneLor.Lohn;

public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
	#region Kopfdaten

	/// <summary>
	/// Runs the whole fill in one pass. It needs both AktuelleQSTMitarbeiter and its MitarbeiterQST
	/// to be set; otherwise it returns without touching anything. A property that no branch below
	/// assigns keeps the value it already had on AktuelleQSTMitarbeiter, so the order of resets and
	/// assignments matters when fields are added.
	/// </summary>
	private void QSTSelectionChangedExecute()
	{
		// Shared scratch buffer for the three address texts built below: residence, weekly stay
		// and partner. It is reset to empty before each one.
		string strAdresse = string.Empty;

		// Everything runs inside one try block. A failure part way through leaves the properties
		// assigned so far in place and only logs the error.
		try
		{
			if (AktuelleQSTMitarbeiter != null)
			{
				if (AktuelleQSTMitarbeiter.MitarbeiterQST != null)
				{
					// The three tabs start collapsed. The detail tab is set again just below,
					// while the partner and children tabs become visible only when their checks
					// further down pass.
					AktuelleQSTMitarbeiter.VisibilityDetailTab = Visibility.Collapsed;
					AktuelleQSTMitarbeiter.VisibilityPartnerTab = Visibility.Collapsed;
					AktuelleQSTMitarbeiter.VisibilityKinderTab = Visibility.Collapsed;

					// Assigned unconditionally at the partner-tab decision further down, before it
					// is read.
					bool blnVisibilityPartnerKinderTab;

					// Declaration category 300 hides the detail tab unless the exit reason is also
					// 300. A null exit reason counts as "not 300", so category 300 with no exit
					// reason hides the tab. Any other category, including null, shows it. The same
					// test decides the partner and children tabs later.
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie is 300 && AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund is not 300)
					{
						AktuelleQSTMitarbeiter.VisibilityDetailTab = Visibility.Collapsed;
					}
					else
					{
						AktuelleQSTMitarbeiter.VisibilityDetailTab = Visibility.Visible;
					}

					// The settlement procedure picks one of three layouts: 1 is based on the tax
					// code, 2 on a predefined category and 3 on an open category. For any other
					// value, including null, none of the branches runs, and the code, category and
					// rate fields keep their earlier values.
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren is 1)
					{
						AktuelleQSTMitarbeiter.VisibilityGemaessQSTCode = Visibility.Visible;
						AktuelleQSTMitarbeiter.VisibilityGemaessQSTCodeOderVordefiniert = Visibility.Visible;
						AktuelleQSTMitarbeiter.VisibilityGewaehlteKategorie = Visibility.Collapsed;

						//QSTCodeManuellUebersteuert
						//Tarifcode
						AktuelleQSTMitarbeiter.QSTCode = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTCode;
						// The flag is a nullable bool compared with true, so null is treated like
						// false and shows the plain "No" text.
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTSpeziellQSTCode == true)
						{
							AktuelleQSTMitarbeiter.QSTCodeManuellUebersteuert = AOResource.TXT_Ja + ", " + AOResource.TXT_Ausnahme_spezieller_QST_Tarifcode;
						}
						else
						{
							AktuelleQSTMitarbeiter.QSTCodeManuellUebersteuert = AOResource.TXT_Nein;
						}

						// The tariff group label is resolved only when a group code is stored;
						// otherwise Tarifgruppe is not touched.
						if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTarifgruppe))
						{
							// #10005
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr <= 2020)
							{
								// The year decides which tariff group catalog is loaded: 2020 or
								// earlier uses the old list, later years the new one. A null year
								// makes the comparison false, so it also gets the new list. The
								// result is stored in ListQSTTarifgruppe on the view model, not in
								// a local.
								this.ListQSTTarifgruppe = AOLOQSTTarifgruppe.GetListQSTTarifgruppe();
							}
							else
							{
								this.ListQSTTarifgruppe = AOLOQSTTarifgruppe.GetListQSTTarifgruppeNeu();
							}

							// Find returns null when no entry has the stored code, and Tarifgruppe
							// then keeps its previous text.
							var objAOQSTTarifgruppe = ListQSTTarifgruppe.Find(f => f.Code == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTarifgruppe);
							if (objAOQSTTarifgruppe != null)
							{
								AktuelleQSTMitarbeiter.Tarifgruppe = objAOQSTTarifgruppe.Display;
							}
						}

						// Rate determination type 1 means the rate comes from the tariff table.
						// Every other value, including null, is shown as manual entry together
						// with the stored percentage.
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTSatzErmittlungsTyp is 1)
						{
							AktuelleQSTMitarbeiter.BestimmungSteuersatz = AOResource.COM_QSTSatzErmittlungsTyp_AutoTarifTabelle;
							AktuelleQSTMitarbeiter.TarifsatzErmittlungsArt = AOResource.COM_QSTCodeKategorieTyp_Code_Tariftabelle;
						}
						else
						{
							AktuelleQSTMitarbeiter.BestimmungSteuersatz = AOResource.COM_QSTSatzErmittlungsTyp_ManuelleErfassung;
							AktuelleQSTMitarbeiter.VisibilityTarifsatzVorgabewert = Visibility.Visible;
							AktuelleQSTMitarbeiter.TarifsatzErmittlungsArt = AOResource.COM_QSTCodeKategorieTyp_Code_ManuelleErfassung;
							// The stored percentage is turned into text with ToString, trimmed,
							// and suffixed with " %", so a stored 5 displays as "5 %".
							AktuelleQSTMitarbeiter.TarifsatzVorgabewert = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTSatzInProzent.ToString().Trim() + " %";
						}

						// The working-days line is collapsed first and reopened only when both
						// effective and maximum days are stored.
						AktuelleQSTMitarbeiter.VisibilityAnzahlArbeitsTageInSchweiz = Visibility.Collapsed;
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAnzahlEffArbeitstage != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAnzahlMaxArbeitstage != null)
							{
								AktuelleQSTMitarbeiter.VisibilityAnzahlArbeitsTageInSchweiz = Visibility.Visible;
								// Shown as effective over maximum days, e.g. 180 effective and 220
								// maximum give "180/220".
								AktuelleQSTMitarbeiter.AnzahlArbeitstage = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAnzahlEffArbeitstage + "/" + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAnzahlMaxArbeitstage;
							}
						}
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren is 2)
					{
						// Predefined category: the code-based field is hidden, but the shared
						// code-or-predefined area stays visible.
						AktuelleQSTMitarbeiter.VisibilityGemaessQSTCode = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityGemaessQSTCodeOderVordefiniert = Visibility.Visible;
						AktuelleQSTMitarbeiter.VisibilityGewaehlteKategorie = Visibility.Collapsed;

						AktuelleQSTMitarbeiter.BestimmungSteuersatz = AOResource.COM_QSTCodeKategorieTyp_VordefinierteKategorie;

						// Three nested guards apply: the category list must be loaded, and the
						// stored category ID must be non-null and positive. Otherwise Kategorie
						// and the code are left unchanged.
						if (ListQSTKategorie != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie > 0)
								{
									// Expects the ID to exist in ListQSTKategorie. If it does not,
									// the resulting exception is caught and logged at the end of
									// the method, and the remaining fields are not filled.
									AktuelleQSTMitarbeiter.Kategorie = ListQSTKategorie.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie).Bezeichnung;

									// Predefined categories 1, 2 and 3 replace the rate
									// description with their own text and set a fixed display code
									// ("---", "HEx" or "MEx"). Other positive IDs show only the
									// category name.
									if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 1)
									{
										AktuelleQSTMitarbeiter.BestimmungSteuersatz = AOResource.COM_QSTSteuersatzBestimmungTyp_Vordef_Sondervereinbarung;
										AktuelleQSTMitarbeiter.QSTCode = "---";
									}
									else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 2)
									{
										AktuelleQSTMitarbeiter.BestimmungSteuersatz = AOResource.COM_QSTSteuersatzBestimmungTyp_Vordef_VRHonorar;
										AktuelleQSTMitarbeiter.QSTCode = "HEx";
									}
									else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTVordefinierteKategorie == 3)
									{
										AktuelleQSTMitarbeiter.BestimmungSteuersatz = AOResource.COM_QSTSteuersatzBestimmungTyp_Vordef_Beteiligungen;
										AktuelleQSTMitarbeiter.QSTCode = "MEx";
									}
								}
							}
						}
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren is 3)
					{
						// Open category: only the chosen-category area is shown, and the category
						// text comes directly from the stored string rather than from a lookup
						// list.
						AktuelleQSTMitarbeiter.BestimmungSteuersatz = AOResource.COM_QSTSteuersatzBestimmungTyp_Offene_Kategorie;

						AktuelleQSTMitarbeiter.VisibilityGemaessQSTCode = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityGemaessQSTCodeOderVordefiniert = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityGewaehlteKategorie = Visibility.Visible;
						AktuelleQSTMitarbeiter.VisibilityTarifsatzVorgabewert = Visibility.Visible;
						AktuelleQSTMitarbeiter.BestimmungSteuersatz = AOResource.COM_QSTCodeKategorieTyp_OffeneKategorie;
						AktuelleQSTMitarbeiter.Kategorie = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTOffeneKategorie;
						// Uses the same percentage formatting as the manual-entry case, e.g. a
						// stored 5 becomes "5 %".
						AktuelleQSTMitarbeiter.TarifsatzVorgabewert = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTSatzInProzent.ToString().Trim() + " %";
					}

					// Residence address: the optional addition, street and post box are joined
					// with ", " in that order, followed by country, postcode and place.
					strAdresse = string.Empty;

					if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzZusatz))
					{
						strAdresse = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzZusatz;
					}

					// Each later part gets a ", " separator only if something came before it, so
					// empty parts never produce doubled commas.
					if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzStrasse))
					{
						if (!string.IsNullOrEmpty(strAdresse))
						{
							strAdresse = strAdresse + ", " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzStrasse;
						}
						else
						{
							strAdresse = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzStrasse;
						}
					}

					if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzPostfach))
					{
						if (!string.IsNullOrEmpty(strAdresse))
						{
							strAdresse = strAdresse + ", " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzPostfach;
						}
						else
						{
							strAdresse = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzPostfach;
						}
					}

					// Worked case: no addition, street "S", no post box, country "L", postcode
					// "P", place "O" gives "S, L - P O". With all three leading parts empty, the
					// result starts directly with "L - P O".
					if (!string.IsNullOrEmpty(strAdresse))
					{
						strAdresse = strAdresse + ", " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzLandCD + " - " +
									 AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzPlz + " " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzOrt;
					}
					else
					{
						strAdresse = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzLandCD + " - " +
									 AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzPlz + " " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzOrt;
					}

					// Written unconditionally, so the line is rebuilt for every record. When every
					// part is empty, only the " - " separator and a trailing space remain.
					AktuelleQSTMitarbeiter.WohnsitzAdresse = strAdresse;

					// Residence status 3 means a Swiss residence whose municipality is looked up.
					// Statuses 1 and 2 show the foreign text plus the canton code. Any other value
					// leaves Wohnsitz and WohnsitzGemeinde untouched.
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzStatus is 3)     // Die Wohnadresse muss angegeben werden
					{
						AktuelleQSTMitarbeiter.VisibilityWochenaufenthaltAdresse = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.Wohnsitz = AOResource.TXT_Wohnsitz + " " + AOResource.COM_Aufenthalter_Wohnsitz_Schweiz;

						// The municipality label comes from ListGemeinde, matched on the residence
						// municipality number. With no list, no number or no match,
						// WohnsitzGemeinde keeps its earlier text.
						if (ListGemeinde != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzGemeindeNr != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr > 0)
								{
									var objAOQSTWohnsitzGemeinde = ListGemeinde.Find(f => f.GemeindeNr == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzGemeindeNr);
									if (objAOQSTWohnsitzGemeinde != null)
									{
										AktuelleQSTMitarbeiter.WohnsitzGemeinde = objAOQSTWohnsitzGemeinde.DisplayText;
									}
								}
							}
						}
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzStatus is 1) // Es muss keine Wohnadresse angegeben werden
					{
						// Status 1 collapses the weekly-stay address and shows the residence as
						// foreign with the canton code, e.g. canton code "XX" gives the foreign
						// text followed by " - XX".
						AktuelleQSTMitarbeiter.VisibilityWochenaufenthaltAdresse = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.Wohnsitz = AOResource.TXT_Wohnsitz + " " + AOResource.COM_Aufenthalter_Wohnsitz_Tagesaufenthalter;
						AktuelleQSTMitarbeiter.WohnsitzGemeinde = AOResource.TXT_Ausland + " - " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzKantonCD;
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzStatus is 2) // Die Wochenadresse muss angegeben werden
					{
						// Status 2 is the only case that shows the weekly-stay address. It is
						// built below with the same joining rules as the residence address.
						AktuelleQSTMitarbeiter.VisibilityWochenaufenthaltAdresse = Visibility.Visible;
						AktuelleQSTMitarbeiter.Wohnsitz = AOResource.TXT_Wohnsitz + " " + AOResource.COM_Aufenthalter_Wohnsitz_Wochenaufenthalter;
						AktuelleQSTMitarbeiter.WohnsitzGemeinde = AOResource.TXT_Ausland + " - " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWohnsitzKantonCD;

						// Reset so that none of the residence address carries over into the
						// weekly-stay address.
						strAdresse = string.Empty;

						if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrZusatz))
						{
							strAdresse = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrZusatz;
						}

						if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrStrasse))
						{
							if (!string.IsNullOrEmpty(strAdresse))
							{
								strAdresse = strAdresse + ", " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrStrasse;
							}
							else
							{
								strAdresse = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrStrasse;
							}
						}

						if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrPostfach))
						{
							if (!string.IsNullOrEmpty(strAdresse))
							{
								strAdresse = strAdresse + ", " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrPostfach;
							}
							else
							{
								strAdresse = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrPostfach;
							}
						}

						if (!string.IsNullOrEmpty(strAdresse))
						{
							strAdresse = strAdresse + ", " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrLandCD + " - " +
										 AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrPlz + " " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrOrt;
						}
						else
						{
							strAdresse = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrLandCD + " - " +
										 AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrPlz + " " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWochenAufAdrOrt;
						}

						// Only status 2 writes WochenaufenthaltAdresse. For other statuses the
						// field keeps its earlier value while its area is collapsed.
						AktuelleQSTMitarbeiter.WochenaufenthaltAdresse = strAdresse;
					}

					// The QST municipality is resolved independently of the residence status,
					// matched on the record's QST municipality number rather than the residence
					// one.
					if (ListGemeinde != null)
					{
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr > 0)
							{
								var objAOQSTGemeinden = ListGemeinde.Find(f => f.GemeindeNr == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeNr);
								if (objAOQSTGemeinden != null)
								{
									AktuelleQSTMitarbeiter.QSTGemeinde = objAOQSTGemeinden.DisplayText;
								}
							}
						}
					}

					// Nullable flag: only true shows "Yes"; false and null both show "No".
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTGemeindeUebersteuern == true)
					{
						AktuelleQSTMitarbeiter.QSTGemeindeManuellUebersteuert = AOResource.TXT_Ja;
					}
					else
					{
						AktuelleQSTMitarbeiter.QSTGemeindeManuellUebersteuert = AOResource.TXT_Nein;
					}

					// The workplace label needs both the workplace ID and its detail ID to be
					// positive. It is matched on that pair in ListArbeitsstaettenDetail.
					if (ListArbeitsstaettenDetail != null)
					{
						if (ListArbeitsstaettenDetail.Count > 0)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQArbeitsstaetteID != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQArbeitsstaetteID > 0)
								{
									if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQArbeitsstaetteDetailID != null)
									{
										if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQArbeitsstaetteDetailID > 0)
										{
											// If several rows match the pair, the first one in
											// list order supplies the text.
											AktuelleQSTMitarbeiter.Arbeitsort = ListArbeitsstaettenDetail.Where(w => w.AMAASArbeitsstaetteID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQArbeitsstaetteID && w.AMAADDetailID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQArbeitsstaetteDetailID).FirstOrDefault().DisplayTextCombobox;
										}
									}
								}
							}
						}
					}

					// Without a canton code this guarded lookup is the only one that sets
					// Konfession.
					if (ListQSTKonfession != null)
					{
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKonfession != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKonfession > 0)
							{
								AktuelleQSTMitarbeiter.Konfession = ListQSTKonfession.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKonfession).Bezeichnung;
							}
						}
					}

					// Church tax stays hidden unless the mandant's QST settings for this year and
					// canton have it switched on.
					AktuelleQSTMitarbeiter.VisibilityKirchensteuer = Visibility.Collapsed;
					if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD))
					{
						// A fresh context for this lookup only. The using declaration disposes it
						// when this if block ends.
						using var dbMan = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString);
						AOMandantLohnContextCore.CheckDbConnectionOpen(dbMan);

						// The mandant row is keyed by year and canton code. A null year is queried
						// as 0 through GetValueOrDefault.
						var objAMAMOLOMandantQST = AMADBLOMandantQST.SelectOne(dbMan, new AMAMOLOMandantQST
						{
							AMAKJJahr = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr.GetValueOrDefault(),
							AMAMQQSTKantonCD = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKantonCD
						});

						if (objAMAMOLOMandantQST != null)
						{
							// Both levels count here. The mandant's canton setting controls
							// whether the line is shown, and the employee's own flag only chooses
							// between the Yes and No texts.
							if (objAMAMOLOMandantQST.AMAMQKirchensteuerAktiv == true)
							{
								AktuelleQSTMitarbeiter.VisibilityKirchensteuer = Visibility.Visible;

								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKirchensteuerAktiv == true)
								{
									AktuelleQSTMitarbeiter.KirchensteuerAktiv = AOResource.TXT_Ja;
								}
								else
								{
									AktuelleQSTMitarbeiter.KirchensteuerAktiv = AOResource.TXT_Nein;
								}
							}
						}

						// This lookup runs whenever a canton code is set, without the null and
						// greater-than-zero guards used above, so Konfession is overwritten here.
						// If ListQSTKonfession is null or holds no matching ID, Konfession is
						// set to null and the fill continues.
						AktuelleQSTMitarbeiter.Konfession = ListQSTKonfession?.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKonfession)?.Bezeichnung;
					}

					// Uses the same three guards as the other lookups: list loaded, ID non-null,
					// ID positive.
					if (ListZivilstand != null)
					{
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTZivilstand != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTZivilstand > 0)
							{
								AktuelleQSTMitarbeiter.Zivilstand = ListZivilstand.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTZivilstand).Bezeichnung;

								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTZivilstandGueltigAb != null)
								{
									AktuelleQSTMitarbeiter.Zivilstand = AktuelleQSTMitarbeiter.Zivilstand;
								}
							}
						}
					}

					// Formatted as day.month.year with two-digit day and month. Without a date,
					// the field keeps its previous text.
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTZivilstandGueltigAb != null)
					{
						AktuelleQSTMitarbeiter.ZivilstandGueltigAb = ((DateTime)AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTZivilstandGueltigAb).Date.ToString("dd.MM.yyyy");
					}

					// Null shows the "not defined" text; otherwise the number is followed directly
					// by "%", e.g. 80 gives "80%".
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQBeschaeftigungsGrad == null)
					{
						AktuelleQSTMitarbeiter.Beschaeftigungsgrad = AOResource.TXT_Nicht_definiert;
					}
					else
					{
						AktuelleQSTMitarbeiter.Beschaeftigungsgrad = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQBeschaeftigungsGrad + "%";
					}

					// Follows the same pattern as the employment grade but appends the per-year
					// text after a space, e.g. 25 gives "25 " followed by that text.
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTFerientagProJahr == null)
					{
						AktuelleQSTMitarbeiter.AnzahlFerientagProJahr = AOResource.TXT_Nicht_definiert;
					}
					else
					{
						AktuelleQSTMitarbeiter.AnzahlFerientagProJahr = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTFerientagProJahr + " " + AOResource.TXT_ProJahr;
					}

					// Hours per week take precedence over lessons per week. When neither is
					// stored, WoechentlicheArbeitszeit is left unchanged.
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche != null)
					{
						AktuelleQSTMitarbeiter.WoechentlicheArbeitszeit = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTIndivArbeitsZeitProWoche + " " + AOResource.TXT_InStunden;
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTIndivLektionenProWoche != null)
					{
						AktuelleQSTMitarbeiter.WoechentlicheArbeitszeit = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTIndivLektionenProWoche + " " + AOResource.TXT_INLektionen;
					}

					// Pension, concubinage and employment type below use the same guarded
					// ID-to-label lookup, and each writes only its own field.
					if (ListQSTRente != null)
					{
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTRente != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTRente > 0)
							{
								AktuelleQSTMitarbeiter.Rentenbezug = ListQSTRente.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTRente).Bezeichnung;
							}
						}
					}

					if (ListQSTKonkubinat != null)
					{
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKonkubinat != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKonkubinat > 0)
							{
								AktuelleQSTMitarbeiter.ImKonkubinatLebend = ListQSTKonkubinat.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTKonkubinat).Bezeichnung;
							}
						}
					}

					if (ListQSTBeschaeftigung != null)
					{
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTBeschaeftigung != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTBeschaeftigung > 0)
							{
								AktuelleQSTMitarbeiter.Beschaeftigung = ListQSTBeschaeftigung.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTBeschaeftigung).Bezeichnung;
							}
						}
					}

					// A further employment shows its type, then either the "not determinable"
					// answer or the basis used for the replacement income. Without one, all four
					// related areas are collapsed and the texts reset.
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigungJN == true)
					{
						AktuelleQSTMitarbeiter.VisibilityWeitereBeschaeftigungTyp = Visibility.Visible;

						AktuelleQSTMitarbeiter.WeitereBeschaeftigung = AOResource.TXT_Ja;

						if (ListQSTWeitereBeschaeftigung != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung > 0)
								{
									AktuelleQSTMitarbeiter.WeitereBeschaeftigungTyp = ListQSTWeitereBeschaeftigung.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereBeschaeftigung).Bezeichnung;
								}
							}
						}

						// When the other employer's workload cannot be determined, the answer
						// carries the median-wage note and all three detail areas stay hidden.
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGArbeitspensumNichtBestimmbar == true)
						{
							AktuelleQSTMitarbeiter.WeitereAGArbeitspensumNichtBestimmbar = AOResource.TXT_Ja + " (" + AOResource.TXT_QST_Satz_gleich_Medianlohn + ")";
							AktuelleQSTMitarbeiter.VisibilityWeitereAGErsatzeinkuenfteTyp = Visibility.Collapsed;
							AktuelleQSTMitarbeiter.VisibilityWeitereAGBeschaeftigungsgrad = Visibility.Collapsed;
							AktuelleQSTMitarbeiter.VisibilityWeitereAGBruttolohnsumme = Visibility.Collapsed;
						}
						else
						{
							// Otherwise the replacement-income type is shown, and its two value
							// lines start collapsed until the type selects one of them.
							AktuelleQSTMitarbeiter.WeitereAGArbeitspensumNichtBestimmbar = AOResource.TXT_Nein + " (" + AOResource.TXT_QST_Satz_gleich_Medianlohn + ")";
							AktuelleQSTMitarbeiter.VisibilityWeitereAGErsatzeinkuenfteTyp = Visibility.Visible;
							AktuelleQSTMitarbeiter.VisibilityWeitereAGBeschaeftigungsgrad = Visibility.Collapsed;
							AktuelleQSTMitarbeiter.VisibilityWeitereAGBruttolohnsumme = Visibility.Collapsed;

							if (QSTListWeitereAGErsatzeinkuenfteTyp != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp != null)
								{
									if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp > 0)
									{
										// Type 20 reveals the total employment grade, e.g. 60
										// gives "60%". Type 30 reveals the total gross wage, e.g.
										// 5000 gives "5000 CHF " plus the per-month text. Other
										// types show only the type label.
										AktuelleQSTMitarbeiter.WeitereAGErsatzeinkuenfteTyp = QSTListWeitereAGErsatzeinkuenfteTyp.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp).Bezeichnung;

										// #10501, Anzeigen wovon die Grundlage ist.
										if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 20) // Beschäftigungsgrad
										{
											AktuelleQSTMitarbeiter.VisibilityWeitereAGBeschaeftigungsgrad = Visibility.Visible;
											AktuelleQSTMitarbeiter.WeitereAGBeschaeftigungsgrad = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGTotalBeschGrad + "%";
										}

										if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGErsatzeinkuenfteTyp == 30) // Bruttolohnsumme
										{
											AktuelleQSTMitarbeiter.VisibilityWeitereAGBruttolohnsumme = Visibility.Visible;
											AktuelleQSTMitarbeiter.WeitereAGBruttolohnsumme = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTWeitereAGTotalLohn + " CHF " + AOResource.TXT_ProMonat;
										}
									}
								}
							}
						}
					}
					else
					{
						// No further employment: every related area is collapsed and the type text
						// is cleared, so nothing from an earlier entry remains visible.
						AktuelleQSTMitarbeiter.VisibilityWeitereBeschaeftigungTyp = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityWeitereAGErsatzeinkuenfteTyp = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityWeitereAGBeschaeftigungsgrad = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityWeitereAGBruttolohnsumme = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.WeitereBeschaeftigung = AOResource.TXT_Nein;
						AktuelleQSTMitarbeiter.WeitereBeschaeftigungTyp = string.Empty;
					}

					// Partner tab decision: it starts as shown, and the first matching rule hides
					// it. The rules are, in order: exit-case category 300, a marital status other
					// than 3 or 7 (null included), settlement procedure 2, or tariff group "D" or
					// "O". E.g. category 100, status 3, procedure 1 and group "C" keep it shown;
					// status 1 instead hides it.
					blnVisibilityPartnerKinderTab = true;
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie is 300 && AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund is not 300)
					{
						// Hier darf der Partner  nicht angezeigt werden.
						blnVisibilityPartnerKinderTab = false;
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTZivilstand is not (3 or 7))
					{
						// Hier darf der Partner  nicht angezeigt werden.
						blnVisibilityPartnerKinderTab = false;
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAbrechnungsverfahren is 2)
					{
						// Hier darf der Partner  nicht angezeigt werden.
						blnVisibilityPartnerKinderTab = false;
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTarifgruppe == "D" || AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTarifgruppe == "O")
					{
						blnVisibilityPartnerKinderTab = false;
					}

					// Hiding touches only the tab itself. The partner fields keep their previous
					// values while it is collapsed.
					if (blnVisibilityPartnerKinderTab == false)
					{
						AktuelleQSTMitarbeiter.VisibilityPartnerTab = Visibility.Collapsed;
					}

					// When shown, the partner fields are refreshed from the record. Fields inside
					// conditions that do not fire keep their earlier text.
					if (blnVisibilityPartnerKinderTab == true)
					{
						// Hier muss der Partner angezeigt werden.

						AktuelleQSTMitarbeiter.VisibilityPartnerTab = Visibility.Visible;

						// Name and first name are copied as stored, including null or empty
						// values.
						AktuelleQSTMitarbeiter.PartnerName = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerName;
						AktuelleQSTMitarbeiter.PartnerVorname = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerVorname;

						// Without a stored birth date, PartnerGeburtsdatum keeps its earlier text.
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerGeburtsdatum != null)
						{
							AktuelleQSTMitarbeiter.PartnerGeburtsdatum = ((DateTime)AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerGeburtsdatum).Date.ToString("dd.MM.yyyy");
						}

						// The "unknown" flag takes precedence over a stored number. With neither,
						// the field is left unchanged. A stored number is passed through
						// AOUTools.SozialversicherungsNrFormat for display.
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerSozVerNrUnbekannt == true)
						{
							AktuelleQSTMitarbeiter.PartnerSozialversicherungsNr = AOResource.TXT_Unbekannt;
						}
						else if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr))
						{
							AktuelleQSTMitarbeiter.PartnerSozialversicherungsNr = AOUTools.SozialversicherungsNrFormat(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerSozialversicherungsNr);
						}

						strAdresse = string.Empty;

						// When the partner shares the employee's address, only "Yes" is shown and
						// PartnerAdresse is not rebuilt.
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerGleicheAdresse == true)
						{
							AktuelleQSTMitarbeiter.PartnerGleicheAdresse = AOResource.TXT_Ja;
							AktuelleQSTMitarbeiter.VisibilityPartnerAdresse = Visibility.Collapsed;
						}
						else
						{
							// The partner address is multi-line: addition, street and post box
							// each get their own line, followed by country, postcode and place.
							// E.g. street "S", country "L", postcode "P", place "O" gives "S", a
							// line break, then "L - P O".
							AktuelleQSTMitarbeiter.PartnerGleicheAdresse = AOResource.TXT_Nein;
							AktuelleQSTMitarbeiter.VisibilityPartnerAdresse = Visibility.Visible;

							if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerZusatz))
							{
								strAdresse = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerZusatz;
							}

							if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerStrasse))
							{
								if (!string.IsNullOrEmpty(strAdresse))
								{
									// A line break is added before a part only when text already
									// exists, so no leading empty line appears.
									strAdresse = strAdresse + Environment.NewLine;
								}

								strAdresse = strAdresse + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerStrasse;
							}

							if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerPostfach))
							{
								if (!string.IsNullOrEmpty(strAdresse))
								{
									strAdresse = strAdresse + Environment.NewLine;
								}

								strAdresse = strAdresse + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerPostfach;
							}

							if (!string.IsNullOrEmpty(strAdresse))
							{
								strAdresse = strAdresse + Environment.NewLine;
							}

							strAdresse = strAdresse + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerLandCD + " - " +
										 AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerPlz + " " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerOrt;

							AktuelleQSTMitarbeiter.PartnerAdresse = strAdresse;
						}

						// Income details are shown only when the income question is answered with
						// true. Null counts as not answered and collapses all three income areas.
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerEinkommenAuswahl == true)
						{
							AktuelleQSTMitarbeiter.VisibilityPartnerEinkommen = Visibility.Visible;

							AktuelleQSTMitarbeiter.PartnerEinkommenAuswahl = AOResource.TXT_Ja;
							if (ListQSTPartnerEinkommen != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerEinkommen != null)
								{
									if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerEinkommen > 0)
									{
										AktuelleQSTMitarbeiter.PartnerEinkommen = ListQSTPartnerEinkommen.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerEinkommen).Bezeichnung;

										// The detail and foreign-country areas start collapsed and
										// reopen only for income types 1 and 2.
										AktuelleQSTMitarbeiter.VisibilityPartnerEinkommenDetail = Visibility.Collapsed;
										AktuelleQSTMitarbeiter.VisibilityPartnerArbeitsortLand = Visibility.Collapsed;

										if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerEinkommen == 1 || AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerEinkommen == 2)
										{
											// Wenn der Partner ein Erwerbseinkommen hat, dann muss dieser auch die Details beantworten. 
											AktuelleQSTMitarbeiter.VisibilityPartnerEinkommenDetail = Visibility.Visible;
											// Employment type uses the same ListQSTBeschaeftigung
											// catalog as the employee's own employment type.
											if (ListQSTBeschaeftigung != null)
											{
												if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerBeschaeftigung != null)
												{
													if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerBeschaeftigung > 0)
													{
														AktuelleQSTMitarbeiter.PartnerBeschaeftigung = ListQSTBeschaeftigung.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerBeschaeftigung).Bezeichnung;
													}
												}
											}

											if (ListKantonMitEX != null)
											{
												if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerArbeitsortkantonCD))
												{
													AktuelleQSTMitarbeiter.PartnerArbeitsortKanton = ListKantonMitEX.Where(f => f.ASYKAKantonCode == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerArbeitsortkantonCD).FirstOrDefault().ASYKABezeichnung;
												}
											}

											// Canton code "EX" is the only value that opens the
											// country selection. Every other code, including null
											// or empty, clears the country and hides it.
											if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerArbeitsortkantonCD == "EX")
											{
												// Zeige die Arbeitsortlandauswaghl 
												AktuelleQSTMitarbeiter.VisibilityPartnerArbeitsortLand = Visibility.Visible;

												// The country label is matched on the stored country
												// code in ListStaaten. With no list or no code,
												// PartnerArbeitsortLand keeps its earlier text.
												if (ListStaaten != null)
												{
													if (!string.IsNullOrEmpty(AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerArbeitsortLandCD))
													{
														AktuelleQSTMitarbeiter.PartnerArbeitsortLand = ListStaaten.Where(f => f.ASYSTStaatCode == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerArbeitsortLandCD).FirstOrDefault().ASYSTBezeichnung;
													}
												}
											}
											else
											{
												// Es ist die Schweiz
												AktuelleQSTMitarbeiter.PartnerArbeitsortLand = string.Empty;
												AktuelleQSTMitarbeiter.VisibilityPartnerArbeitsortLand = Visibility.Collapsed;
											}

											// With an end date the activity shows "begin - end";
											// otherwise only the begin date. A missing begin date
											// becomes DateTime.MinValue through GetValueOrDefault
											// and is printed as that date.
											if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde != null)
											{
												AktuelleQSTMitarbeiter.PartnerTaetigkeit = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerTaetigkeitBeginn.GetValueOrDefault().Date.ToString("dd.MM.yyyy") + " - " + ((DateTime)AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerTaetigkeitEnde).Date.ToString("dd.MM.yyyy");
											}
											else
											{
												AktuelleQSTMitarbeiter.PartnerTaetigkeit = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTPartnerTaetigkeitBeginn.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
											}
										}
									}
								}
							}
						}
						else
						{
							// Hides all three income areas. PartnerEinkommen and the detail texts
							// are not cleared.
							AktuelleQSTMitarbeiter.VisibilityPartnerEinkommen = Visibility.Collapsed;
							AktuelleQSTMitarbeiter.VisibilityPartnerEinkommenDetail = Visibility.Collapsed;
							AktuelleQSTMitarbeiter.VisibilityPartnerArbeitsortLand = Visibility.Collapsed;

							AktuelleQSTMitarbeiter.PartnerEinkommenAuswahl = AOResource.TXT_Nein;
						}
					}

					// Dieser Teil existiert für die Kinder.
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie is 300 && AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund is not 300)
					{
						// Hier darf der Tab nicht angezeigt werden.
						AktuelleQSTMitarbeiter.VisibilityKinderTab = Visibility.Collapsed;
					}
					else
					{
						// The children list needs this record's accounting period, read by year
						// and period ID in the user's language. A null year or period is queried
						// as 0.
						AMAMOLOAbrechnungsPeriode objPeriode = null!;

						using (var dbMan = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
						{
							AOMandantLohnContextCore.CheckDbConnectionOpen(dbMan);
							objPeriode = AMADBLOAbrechnungsPeriode.SelectOne(dbMan, new AMAMOLOAbrechnungsPeriode { AMAKJJahr = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr.GetValueOrDefault(), AMAAPPeriodeID = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault() }, AALGlobal.GLBenutzerKonfigurationen.Sprache);
						}

						// AlleMitarbeiterKindQSTLesen receives MNeuModus, Mitarbeiter, this QST
						// record, ListMitarbeiterKinder and the period. The tab is shown only when
						// it returns at least one entry. A null result leaves the tab collapsed
						// from the reset at the start.
						AktuelleQSTMitarbeiter.ListMitarbeiterQSTKind = AlleMitarbeiterKindQSTLesen(MNeuModus, Mitarbeiter, AktuelleQSTMitarbeiter.MitarbeiterQST, ListMitarbeiterKinder, objPeriode);
						if (AktuelleQSTMitarbeiter.ListMitarbeiterQSTKind != null)
						{
							if (AktuelleQSTMitarbeiter.ListMitarbeiterQSTKind.Count > 0)
							{
								AktuelleQSTMitarbeiter.VisibilityKinderTab = Visibility.Visible;
							}
							else
							{
								AktuelleQSTMitarbeiter.VisibilityKinderTab = Visibility.Collapsed;
							}
						}
					}

					// The EMA area follows the declaration category: 200 or 400 show mutation
					// reasons, 100 the entry reason, 300 the exit reason. Any other value leaves
					// all four visibility flags unchanged.
					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie is 200 or 400)
					{
						AktuelleQSTMitarbeiter.VisibilityEMAMutationsGruende = Visibility.Visible;
						AktuelleQSTMitarbeiter.VisibilityEMAEintrittsGrund = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityEMAAustrittsGrund = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityEMAKantonswechselGrund = Visibility.Collapsed;

						// Each reporting flag below is copied only when true, together with its
						// valid-from date; a missing date prints as DateTime.MinValue. False flags
						// are not written back, so a true value already on AktuelleQSTMitarbeiter
						// remains.
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutZivilstandMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAMutZivilstandMelden = true;
							AktuelleQSTMitarbeiter.EMAMutZivilstandGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutZivilstandGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAMutArbeitPartnerMelden = true;
							AktuelleQSTMitarbeiter.EMAMutArbeitPartnerGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAMutNebenerwerbMelden = true;
							AktuelleQSTMitarbeiter.EMAMutNebenerwerbGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAMutArbeitPartnerITMelden = true;
							AktuelleQSTMitarbeiter.EMAMutArbeitPartnerITGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAMutWohnadresseMelden = true;
							AktuelleQSTMitarbeiter.EMAMutWohnadresseGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutWohnadresseGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAMutKinderabzugMelden = true;
							AktuelleQSTMitarbeiter.EMAMutKinderabzugGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutKinderabzugGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAMutKirchensteuerMelden = true;
							AktuelleQSTMitarbeiter.EMAMutKirchensteuerGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAMutBeschaeftigungsgradMelden = true;

							AktuelleQSTMitarbeiter.EMAMutBeschaeftigungsgradGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutAndereMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAMutAndereMelden = true;
							AktuelleQSTMitarbeiter.EMAMutAndereGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutAndereGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}

						// When both an entry and an exit reason are positive, the canton-change
						// area is shown with both reasons. Each reason is loaded from its own
						// catalog.
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEintrittsGrund > 0 && AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund > 0)
						{
							AktuelleQSTMitarbeiter.VisibilityEMAKantonswechselGrund = Visibility.Visible;
							// Eintrittsgrund
							var lstEMAEintrittsGrund = AOLOQSTEMAEintrittsGrund.GetListQSTEMAEintrittsGrund();
							if (lstEMAEintrittsGrund != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEintrittsGrund != null)
								{
									if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEintrittsGrund > 0)
									{
										AktuelleQSTMitarbeiter.EMAEintrittsgrundMeldenText = lstEMAEintrittsGrund.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEintrittsGrund)!.Bezeichnung;
										// The label is suffixed with the entry text, e.g. a
										// catalog label "X" becomes "X " followed by that text;
										// the exit reason below works the same way.
										AktuelleQSTMitarbeiter.EMAEintrittsgrundMeldenText = AktuelleQSTMitarbeiter.EMAEintrittsgrundMeldenText + " " + AOResource.TXT_Eintritt;
									}
								}
							}

							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true)
							{
								AktuelleQSTMitarbeiter.EMAEintrittsgrundMelden = true;
								AktuelleQSTMitarbeiter.EMAEintrittsgrundGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
							}

							// Austrittsgrund
							var lstEMAAustrittsGruende = AOLOQSTEMAAustrittsGrund.GetListQSTEMAAustrittsGrund();
							if (lstEMAAustrittsGruende != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund != null)
								{
									if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund > 0)
									{
										AktuelleQSTMitarbeiter.EMAAustrittsgrundMeldenText = lstEMAAustrittsGruende.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund)!.Bezeichnung;
										AktuelleQSTMitarbeiter.EMAAustrittsgrundMeldenText = AktuelleQSTMitarbeiter.EMAAustrittsgrundMeldenText + " " + AOResource.TXT_Austritt;
									}
								}
							}

							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true)
							{
								AktuelleQSTMitarbeiter.EMAAustrittsgrundMelden = true;
								AktuelleQSTMitarbeiter.EMAAustrittsgrundGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
							}
						}
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie is 100)
					{
						// Entry declaration: the reason label comes from the view model's
						// ListEintrittsGrund, unlike the canton-change case above, which loads its
						// own catalog.
						AktuelleQSTMitarbeiter.VisibilityEMAMutationsGruende = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityEMAEintrittsGrund = Visibility.Visible;
						AktuelleQSTMitarbeiter.VisibilityEMAAustrittsGrund = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityEMAKantonswechselGrund = Visibility.Collapsed;

						if (ListEintrittsGrund != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEintrittsGrund != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEintrittsGrund > 0)
								{
									AktuelleQSTMitarbeiter.EMAEintrittsgrundMeldenText = ListEintrittsGrund.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEintrittsGrund)!.Bezeichnung;
								}
							}
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAEintrittsgrundMelden = true;
							AktuelleQSTMitarbeiter.EMAEintrittsgrundGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAEintrittsGrundGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}
					}
					else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie is 300)
					{
						// Exit declaration: the reason label comes from ListAustrittsGrund in the
						// same way.
						AktuelleQSTMitarbeiter.VisibilityEMAMutationsGruende = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityEMAEintrittsGrund = Visibility.Collapsed;
						AktuelleQSTMitarbeiter.VisibilityEMAAustrittsGrund = Visibility.Visible;
						AktuelleQSTMitarbeiter.VisibilityEMAKantonswechselGrund = Visibility.Collapsed;

						if (ListAustrittsGrund != null)
						{
							if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund != null)
							{
								if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund > 0)
								{
									AktuelleQSTMitarbeiter.EMAAustrittsgrundMeldenText = ListAustrittsGrund.Find(f => f.ID == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTAustrittsGrund)!.Bezeichnung;
								}
							}
						}

						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true)
						{
							AktuelleQSTMitarbeiter.EMAAustrittsgrundMelden = true;
							AktuelleQSTMitarbeiter.EMAAustrittsgrundGueltigAb = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAAustrittsGrundGueltigAb.GetValueOrDefault().Date.ToString("dd.MM.yyyy");
						}
					}

					#region Anpassung @2023-03-01, #10356

					// The monthly-report notice and its reset button start hidden. They are shown
					// only when this record points to a transmitted monthly report by year and job
					// ID and that job can be read.
					AktuelleQSTMitarbeiter.EMAVisibilityMonatsmeldungText = Visibility.Collapsed;
					AktuelleQSTMitarbeiter.EMAVisibilityMonatsmeldungZuruecksetzenKnopf = Visibility.Collapsed;

					if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTMonatsmeldungJahr != null)
					{
						if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTMonatsmeldungJobID != null)
						{
							using (var dbMan = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
							{
								AOMandantLohnContextCore.CheckDbConnectionOpen(dbMan);
								// The job head is read by report year and job ID. The guards above
								// make sure both values are present, so GetValueOrDefault does not
								// substitute 0 here.
								var objAMAMOLOTransmitterJobKopf = AMADBLOTransmitterJobKopf.SelectOne(dbMan, new AMAMOLOTransmitterJobKopf { AMAKJJahr = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTMonatsmeldungJahr.GetValueOrDefault(), AMATKJobID = AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTMonatsmeldungJobID.GetValueOrDefault() });
								// A missing job row leaves both the notice and the button hidden.
								if (objAMAMOLOTransmitterJobKopf != null)
								{
									// strPeriodeUndJahr is the period name followed by the report year, and it
									// fills the placeholder of each resource text below.
									string strPeriodeUndJahr = AMADBLOAbrechnungsPeriode.GetAbrechnungsPeriodenBezeichnung(objAMAMOLOTransmitterJobKopf.AMATKPeriodeID.GetValueOrDefault()) + " " + AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTMonatsmeldungJahr;
									AktuelleQSTMitarbeiter.EMAVisibilityMonatsmeldungText = Visibility.Visible;
									// The notice text depends on the category and on whether a
									// matching reason flag is set. With a flag it reports the
									// transmitted reasons; without one, a monthly report without
									// details. Categories outside 100, 200, 300 and 400 always get
									// the generic transmitted text.
									if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie is 100)
									{
										if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true)
										{
											AktuelleQSTMitarbeiter.EMAMonatsmeldungText = string.Format(AOResource.TXT_EMAGrundEintritt_mitMonatsmeldung_uebermittelt, strPeriodeUndJahr);
										}
										else
										{
											AktuelleQSTMitarbeiter.EMAMonatsmeldungText = string.Format(AOResource.TXT_EMAGrundEintritt_Monatsmeldung_OhneAngaben, strPeriodeUndJahr);
										}
									}
									else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie is 300)
									{
										if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true)
										{
											AktuelleQSTMitarbeiter.EMAMonatsmeldungText = string.Format(AOResource.TXT_EMAGrundAustritt_mitMonatsmeldung_uebermittelt, strPeriodeUndJahr);
										}
										else
										{
											AktuelleQSTMitarbeiter.EMAMonatsmeldungText = string.Format(AOResource.TXT_EMAGrundAustritt_Monatsmeldung_OhneAngaben, strPeriodeUndJahr);
										}
									}
									else if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTDeklarationsKategorie is 200 or 400)
									{
										// For mutations, any one of the eleven reporting flags is
										// enough.
										if (AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAAustrittsGrundMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAEintrittsGrundMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutZivilstandMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutNebenerwerbMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutArbeitPartnerITMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutWohnadresseMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutKinderabzugMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutKirchensteuerMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutBeschaeftigungsgradMelden == true ||
											AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQSTEMAMutAndereMelden == true)
										{
											AktuelleQSTMitarbeiter.EMAMonatsmeldungText = string.Format(AOResource.TXT_EMAGrundMutation_mitMonatsmeldung_uebermittelt, strPeriodeUndJahr);
										}
										else
										{
											AktuelleQSTMitarbeiter.EMAMonatsmeldungText = string.Format(AOResource.TXT_EMAGrundMutation_Monatsmeldung_OhneAngaben, strPeriodeUndJahr);
										}
									}
									else
									{
										AktuelleQSTMitarbeiter.EMAMonatsmeldungText = string.Format(AOResource.TXT_EMAGruende_mitMonatsmeldung_uebermittelt, strPeriodeUndJahr);
									}

									// Prüfung, ob noch eine neuere Monatsmeldung besteht, wenn nicht, wird der Löschen-Knopf angezeigt (#10584)
									if ((ListQSTMitarbeiter != null && ListQSTMitarbeiter.Count > 0) && ListQSTMitarbeiter.Where(w => (w.MitarbeiterQST.AMAMQJJahr > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr || (w.MitarbeiterQST.AMAMQJJahr == AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr && w.MitarbeiterQST.AMAMQPeriodeID > AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQPeriodeID)) && w.MitarbeiterQST.AMAMQSTMonatsmeldungJahr != null && w.MitarbeiterQST.AMAMQSTMonatsmeldungJobID != null).FirstOrDefault() == null)
									{
										// The reset button appears only under two conditions.
										// First, no other QST record in ListQSTMitarbeiter that is
										// later (a later year, or the same year with a higher
										// period ID) carries a monthly report. Second, the
										// database counts zero payroll rows with newer QST data
										// for this employee, year, period and QST ID. A null or
										// empty list makes the first test false, so the button
										// stays hidden. The count reuses the context that read the
										// job head.
										if (AMADBLOLohndatenMitarbeiter.CountQSTLohndatenMitNeuerQSTAngaben(dbMan, AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQJJahr.GetValueOrDefault(), AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMIMitarbeiterID, AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQPeriodeID.GetValueOrDefault(), AktuelleQSTMitarbeiter.MitarbeiterQST.AMAMQQSTID) == 0)
										{
											AktuelleQSTMitarbeiter.EMAVisibilityMonatsmeldungZuruecksetzenKnopf = Visibility.Visible;
										}
									}
								}
							}
						}
					}

					#endregion

					// Runs last, once every tab visibility for this record has been assigned, and
					// only for entries that have a QST record.
					SetTabQSTAngabenIndex(false);
				}
			}
		}
		catch (Exception e)
		{
			// GetBaseException logs the innermost exception's text. The method then returns
			// normally, so the caller does not see the failure.
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
	}

	#endregion
}
