/*
 * Collects the pending payouts of a payroll client and opens the modal dialogs that edit a
 * payout's payment route or a payment order. GetAuszahlungenPendent reads pending salary payouts
 * and pending advances from the database and filters out some of each. It converts both kinds into
 * AALStrukAuszahlung rows, with advances going through GetAuszahlungenVorschussNachbearbeiten,
 * then sorts them, publishes them in ListAuszahlungPendent and clears the multi-selection. The two
 * dialog starters follow one pattern: dim the main module by messenger, show the window modally
 * over the main window, store the outcome in a result field, call AOCleanup and restore full
 * opacity in finally. Every method logs exceptions instead of rethrowing them.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using System.Collections.ObjectModel;

namespace GalneLor.Lohn
{
	public partial class UCLohnAuszahlungViewModel : ObservableRecipient, IAOCleanup
	{
		/// <summary>
		/// Turns each advance record into one display row. It returns an empty list when the
		/// context is null or the input list is null or empty. On an exception it logs and returns
		/// the rows built so far. pAuszahlungsArt decides how much is filled: isDatenbank fills
		/// only the list columns, while every other mode also fills AuszahlungsDetail.
		/// </summary>
		private List<AALStrukAuszahlung> GetAuszahlungenVorschussNachbearbeiten(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOMitarbeiterVorschuss> pListMitarbeiterVorschuss, AALStrukAuszahlung.AALEnumAuszahlungsArt pAuszahlungsArt)
		{
			List<AALStrukAuszahlung> aListAllAuszahlung = new List<AALStrukAuszahlung>();
			try
			{
				if (pContextMandantLohn != null && pListMitarbeiterVorschuss != null && pListMitarbeiterVorschuss.Count > 0)
				{
					// Loads all employees once, so that each advance is matched in memory rather
					// than by a query per row.
					List<AMAMOLOMitarbeiter> aListMitarbeiter = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllForXML(pContextMandantLohn));
					foreach (AMAMOLOMitarbeiterVorschuss itemMitarbeiterVorschuss in pListMitarbeiterVorschuss)
					{
						AALStrukAuszahlung itemAuszahlung = new AALStrukAuszahlung();
						itemAuszahlung.Selektion = false;
						itemAuszahlung.Herkunft = 2;
						itemAuszahlung.Quelle = GalneLor.Resources.Resources.AOResource.TXT_Vorschuess;
						AMAMOLOMitarbeiter itemMA = null;
						if (aListMitarbeiter != null)
						{
							itemMA = aListMitarbeiter.Find((AMAMOLOMitarbeiter ma) => ma.AMAMIMitarbeiterID == itemMitarbeiterVorschuss.AMAMIMitarbeiterID);
						}
						// Falls back to a single-record query by ID when the bulk list has no
						// match. If that also returns null, the personnel number and name stay
						// unset.
						if (itemMA == null)
						{
							itemMA = AMADBLOMitarbeiter.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiter
							{
								AMAMIMitarbeiterID = itemMitarbeiterVorschuss.AMAMIMitarbeiterID
							});
						}
						if (itemMA != null)
						{
							itemAuszahlung.Personalnummer = itemMA.AMAMIPersonalnummer;
							itemAuszahlung.MitarbeiterName = itemMA.AMAMIName + " " + itemMA.AMAMIVorname;
						}
						itemAuszahlung.Betrag = itemMitarbeiterVorschuss.AMAMVBetrag;
						// In database mode the foreign-currency columns are filled only for a
						// currency that is non-null and not CHF, so CHF rows leave them blank. In
						// every other mode they are copied as stored, whatever the currency.
						if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.isDatenbank)
						{
							if (itemMitarbeiterVorschuss.AMAMVKWrgISOCode != null && itemMitarbeiterVorschuss.AMAMVKWrgISOCode != "CHF")
							{
								itemAuszahlung.WrgISOCode = itemMitarbeiterVorschuss.AMAMVKWrgISOCode;
								itemAuszahlung.Kurs = itemMitarbeiterVorschuss.AMAMVKurs;
								itemAuszahlung.BetragFW = itemMitarbeiterVorschuss.AMAMVBetragFW;
							}
						}
						else
						{
							itemAuszahlung.WrgISOCode = itemMitarbeiterVorschuss.AMAMVKWrgISOCode;
							itemAuszahlung.Kurs = itemMitarbeiterVorschuss.AMAMVKurs;
							itemAuszahlung.BetragFW = itemMitarbeiterVorschuss.AMAMVBetragFW;
						}
						// The sort currency is copied in every mode, including CHF and null.
						itemAuszahlung.WrgISOCodeSort = itemMitarbeiterVorschuss.AMAMVKWrgISOCode;
						itemAuszahlung.AuszahlungsDatum = itemMitarbeiterVorschuss.AMAMVAusRueckZahlungdatum;
						if (itemMitarbeiterVorschuss.ZahlungsAuftrag != null)
						{
							itemAuszahlung.ZahlungsAuftrag = itemMitarbeiterVorschuss.ZahlungsAuftrag.AMAZABezeichnung;
						}
						itemAuszahlung.Status = string.Empty;
						// The status comes from the advance's payout status. Status 40 shows the
						// paid text when a payout ID or AMAFIKID is linked and the ignored text
						// otherwise. Status 50 shows the booked text, and any other value leaves
						// the status empty.
						if (itemMitarbeiterVorschuss.AMAMVAuszahlungsStatus == 40)
						{
							if (itemMitarbeiterVorschuss.AMAMAAuszahlungsID.HasValue || itemMitarbeiterVorschuss.AMAFIKID.HasValue)
							{
								itemAuszahlung.Status = GalneLor.Resources.Resources.AOResource.TXT_Auszahlung_Status_Ausbezahlt;
							}
							else
							{
								itemAuszahlung.Status = GalneLor.Resources.Resources.AOResource.TXT_Auszahlung_Status_Ignoriert_01;
							}
						}
						else if (itemMitarbeiterVorschuss.AMAMVAuszahlungsStatus == 50)
						{
							itemAuszahlung.Status = GalneLor.Resources.Resources.AOResource.TXT_Auszahlung_Status_Verbucht;
						}
						// The row links back only to the advance; both salary-data references stay
						// null.
						itemAuszahlung.LohndatenMitarbeiter = null;
						itemAuszahlung.MitarbeiterVorschuss = itemMitarbeiterVorschuss;
						itemAuszahlung.LohndatenMitarbeiterAuszahlung = null;
						if (pAuszahlungsArt != AALStrukAuszahlung.AALEnumAuszahlungsArt.isDatenbank)
						{
							if (itemMA != null)
							{
								itemAuszahlung.AuszahlungsDetail.MitarbeiterAdresse = AOLOTools.GetKompletteAdresseMitarbeiter(itemMA);
							}
							// This branch is taken when the currency is null or exactly "CHF": the
							// amount is shown in CHF with no rate. Otherwise, for example with
							// currency EUR, BetragFW 100 and Kurs 0.95, the texts become "EUR 100"
							// and "(=CHF zum Kurs 0.95)". Numbers use the current culture's
							// format.
							if (itemMitarbeiterVorschuss.AMAMVKWrgISOCode == null || !(itemMitarbeiterVorschuss.AMAMVKWrgISOCode != "CHF"))
							{
								itemAuszahlung.AuszahlungsDetail.Waehrung_BetragFW = "CHF " + itemMitarbeiterVorschuss.AMAMVBetrag.ToString();
								itemAuszahlung.AuszahlungsDetail.Betrag_Kurs = string.Empty;
							}
							else
							{
								itemAuszahlung.AuszahlungsDetail.Waehrung_BetragFW = itemMitarbeiterVorschuss.AMAMVKWrgISOCode + " " + itemMitarbeiterVorschuss.AMAMVBetragFW;
								itemAuszahlung.AuszahlungsDetail.Betrag_Kurs = "(=CHF zum Kurs " + itemMitarbeiterVorschuss.AMAMVKurs + ")";
							}
							// Sets the defaults for each mode. ISO20022 sets only the payout-type
							// text. Export and PDF put the unknown text into the fields they
							// cannot fill. ORDMANN marks a cash payout with the employee address
							// as beneficiary. A linked payment connection can overwrite these
							// below.
							if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.isISO20022)
							{
								itemAuszahlung.AuszahlungsDetail.AuszahlungsArt = GalneLor.Resources.Resources.AOResource.TXT_Auszahlungsart_ISO20022;
							}
							else if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.isExport)
							{
								itemAuszahlung.AuszahlungsDetail.AuszahlungsArt = GalneLor.Resources.Resources.AOResource.TXT_Auszahlungsart_anderweitig;
								itemAuszahlung.AuszahlungsDetail.BelastungsKonto = GalneLor.Resources.Resources.AOResource.TXT_Unbekannt;
							}
							else if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.isPDF)
							{
								itemAuszahlung.AuszahlungsDetail.AuszahlungsArt = GalneLor.Resources.Resources.AOResource.TXT_Unbekannt;
								itemAuszahlung.AuszahlungsDetail.BeguenstigterAdresse = GalneLor.Resources.Resources.AOResource.TXT_Unbekannt;
								itemAuszahlung.AuszahlungsDetail.BeguenstigterKonto = GalneLor.Resources.Resources.AOResource.TXT_Unbekannt;
								itemAuszahlung.AuszahlungsDetail.BelastungsKonto = GalneLor.Resources.Resources.AOResource.TXT_Unbekannt;
							}
							else if (pAuszahlungsArt == AALStrukAuszahlung.AALEnumAuszahlungsArt.isORDMANN)
							{
								itemAuszahlung.AuszahlungsDetail.AuszahlungsArt = GalneLor.Resources.Resources.AOResource.TXT_Barauszahlung;
								itemAuszahlung.AuszahlungsDetail.BeguenstigterAdresse = AOLOTools.GetKompletteAdresseMitarbeiter(itemMA);
								itemAuszahlung.AuszahlungsDetail.BeguenstigterKonto = GalneLor.Resources.Resources.AOResource.TXT_Barauszahlung;
								itemAuszahlung.AuszahlungsDetail.BelastungsKonto = GalneLor.Resources.Resources.AOResource.TXT_Unbekannt;
							}
							// A linked employee payment connection replaces the beneficiary
							// address. For types 1 to 4 it also replaces the beneficiary account
							// set above.
							if (itemMitarbeiterVorschuss.MitarbeiterAuszahlung != null)
							{
								string strTmpKonto = string.Empty;
								if (itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMAAdresseVonMitarbeiter)
								{
									itemAuszahlung.AuszahlungsDetail.BeguenstigterAdresse = itemAuszahlung.AuszahlungsDetail.MitarbeiterAdresse;
								}
								else
								{
									itemAuszahlung.AuszahlungsDetail.BeguenstigterAdresse = AOUTools.GetKompletteAdresseMitarbeiterAuszahlungBeguenstigter(itemMitarbeiterVorschuss.MitarbeiterAuszahlung);
								}
								// Types 1 and 2 show the bank name and the IBAN on two lines.
								// Without a bank name the text starts with a line break followed
								// by "IBAN: " and the IBAN. Type 3 puts account, bank, place and
								// BIC on one line, type 4 shows the cash text, and other types
								// keep the mode default.
								if (itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 1 || itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 2)
								{
									if (!string.IsNullOrEmpty(itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMABankName))
									{
										strTmpKonto = itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMABankName;
									}
									strTmpKonto = strTmpKonto + Environment.NewLine + GalneLor.Resources.Resources.AOResource.TXT_IBAN + ": " + itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMAIBAN;
									itemAuszahlung.AuszahlungsDetail.BeguenstigterKonto = strTmpKonto;
								}
								else if (itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 3)
								{
									itemAuszahlung.AuszahlungsDetail.BeguenstigterKonto = itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMAKontoNr + ", " + itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMABankName + ", " + itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMABankLandPlzOrt + " (BIC: " + itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMASWIFTAdresse + ")";
								}
								else if (itemMitarbeiterVorschuss.MitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 4)
								{
									itemAuszahlung.AuszahlungsDetail.BeguenstigterKonto = GalneLor.Resources.Resources.AOResource.TXT_Barauszahlung;
								}
							}
							// The booking voucher shows "---" unless a voucher ID is set and the
							// voucher is found. A found voucher shows its quoted number, the
							// TXT_vom word and its date as dd.MM.yyyy, or only the date when it
							// has no number. A missing date prints as DateTime's default,
							// 01.01.0001.
							string strTmpBuchungsbeleg = "---";
							if (itemMitarbeiterVorschuss.AMABBBelegID.HasValue)
							{
								AMAMOLOBuchungsbeleg itemBoDMAuszahlungBuchungsbeleg = AMADBLOBuchungsbeleg.SelectOne(pContextMandantLohn, new AMAMOLOBuchungsbeleg
								{
									AMABBBelegID = itemMitarbeiterVorschuss.AMABBBelegID.GetValueOrDefault()
								});
								if (itemBoDMAuszahlungBuchungsbeleg != null)
								{
									if (!string.IsNullOrEmpty(itemBoDMAuszahlungBuchungsbeleg.AMABBBelegNummer))
									{
										strTmpBuchungsbeleg = "\"" + itemBoDMAuszahlungBuchungsbeleg.AMABBBelegNummer + "\" " + GalneLor.Resources.Resources.AOResource.TXT_vom + " " + itemBoDMAuszahlungBuchungsbeleg.AMABBBelegdatum.GetValueOrDefault().ToString("dd.MM.yyyy");
									}
									else
									{
										strTmpBuchungsbeleg = itemBoDMAuszahlungBuchungsbeleg.AMABBBelegdatum.GetValueOrDefault().ToString("dd.MM.yyyy");
									}
								}
							}
							itemAuszahlung.AuszahlungsDetail.Buchungsbeleg = strTmpBuchungsbeleg;
						}
						// Rows are added in input order; GetAuszahlungenPendent sorts them
						// afterwards.
						aListAllAuszahlung.Add(itemAuszahlung);
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return aListAllAuszahlung;
		}

		/// <summary>
		/// Opens the payment-route dialog for one payout modally and records whether it was
		/// confirmed in MZahlwegAnpassenDialogResult. pAufrufFunktion is not read here.
		/// </summary>
		private void StartZahlwegAnpassenDetail(GalneLor.Global.AALStrukAuszahlung pStrukAuszahlung, AMAMOEnumAufrufFunktion pAufrufFunktion)
		{
			try
			{
				// Dims the main module to the current global opacity while the dialog is open. The
				// finally block resets the opacity to 100 even if the dialog throws.
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(GalneLor.Global.AALGlobal.GLAktuellerOpacityValue));
				WILohnAuszahlungDetailView View = new WILohnAuszahlungDetailView();
				WILohnAuszahlungDetailViewModel ViewModel = null;
				// Reuses the view model the window already has as its DataContext, if it is of the
				// right type. Otherwise it creates one and binds it, so StartStrukAuszahlung
				// always lands on the instance the window uses.
				if (View.DataContext != null && View.DataContext.GetType() == typeof(WILohnAuszahlungDetailViewModel))
				{
					ViewModel = (WILohnAuszahlungDetailViewModel)View.DataContext;
				}
				else
				{
					ViewModel = new WILohnAuszahlungDetailViewModel();
					View.DataContext = ViewModel;
				}
				ViewModel.StartStrukAuszahlung = pStrukAuszahlung;
				// The owner has to be set before ShowDialog so that CenterOwner places the window
				// over the main window.
				View.Owner = Application.Current.MainWindow;
				View.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				ViewModel.StartOwnerWindow = View;
				View.ShowDialog();
				IAOCleanup view;
				// DialogResult is a nullable bool. Closing without setting it yields null, which
				// counts as not confirmed here.
				if (View.DialogResult == true)
				{
					MZahlwegAnpassenDialogResult = true;
				}
				else
				{
					MZahlwegAnpassenDialogResult = false;
				}
				// The window is cleaned up through IAOCleanup only after its DialogResult has been
				// read.
				view = View;
				if (view != null)
				{
					view.AOCleanup();
				}
				ViewModel = null;
				View = null;
			}
			catch (Exception ex)
			{
				GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
			}
		}

		/// <summary>
		/// Rebuilds the pending list from scratch. The current item and the list are reset first,
		/// so a failure later in the method leaves an empty list rather than the previous rows.
		/// </summary>
		private void GetAuszahlungenPendent(AOMandantLohnContextCore pContextMandantLohn)
		{
			try
			{
				AktuelleAuszahlungPendent = null;
				ListAuszahlungPendent = new ObservableCollection<AALStrukAuszahlung>();
				List<GalneLor.Global.AALStrukAuszahlung> aListAllAuszahlung = new List<GalneLor.Global.AALStrukAuszahlung>();
				List<AMAMOLOLohndatenMitarbeiterAuszahlung> aListAuszahlungTmp = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenPendent(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.aAusUebernommen));
				if (aListAuszahlungTmp != null && aListAuszahlungTmp.Count > 0)
				{
					List<AMAMOLOLohndatenMitarbeiterAuszahlung> aListAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
					foreach (AMAMOLOLohndatenMitarbeiterAuszahlung itemAuszahlung in aListAuszahlungTmp)
					{
						// A salary payout with a payout ID is dropped when its payment connection
						// has type 4 or cannot be found. Payouts without an ID, and those with any
						// other type, are kept. The connection is taken from the loaded navigation
						// property, or queried when that is null.
						bool blZahlungPerIBANZugewiesen = false;
						if (itemAuszahlung.AMAMAAuszahlungsID.HasValue)
						{
							AMAMOLOMitarbeiterAuszahlung itemMitarbeiterAuszahlung = null;
							itemMitarbeiterAuszahlung = ((itemAuszahlung.MitarbeiterAuszahlung != null) ? itemAuszahlung.MitarbeiterAuszahlung : AMADBLOMitarbeiterAuszahlung.SelectOne(pContextMandantLohn, new AMAMOLOMitarbeiterAuszahlung
							{
								AMAMIMitarbeiterID = itemAuszahlung.AMAMIMitarbeiterID,
								AMAMAAuszahlungsID = itemAuszahlung.AMAMAAuszahlungsID.GetValueOrDefault()
							}));
							if (itemMitarbeiterAuszahlung != null)
							{
								if (itemMitarbeiterAuszahlung.AMAMAAuszahlungsTyp == 4)
								{
									blZahlungPerIBANZugewiesen = true;
								}
							}
							else
							{
								blZahlungPerIBANZugewiesen = true;
							}
						}
						if (!blZahlungPerIBANZugewiesen)
						{
							aListAuszahlung.Add(itemAuszahlung);
						}
					}
					// The kept salary payouts are converted in database mode, so only their list
					// columns are filled.
					List<GalneLor.Global.AALStrukAuszahlung> aListAuszahlungLHNTmp = GetAuszahlungenNachbearbeiten(pContextMandantLohn, aListAuszahlung, GalneLor.Global.AALStrukAuszahlung.AALEnumAuszahlungsArt.isDatenbank);
					if (aListAuszahlungLHNTmp != null && aListAuszahlungLHNTmp.Count > 0)
					{
						foreach (GalneLor.Global.AALStrukAuszahlung itemAuszahlungLHN in aListAuszahlungLHNTmp)
						{
							aListAllAuszahlung.Add(itemAuszahlungLHN);
						}
					}
				}
				List<AMAMOLOMitarbeiterVorschuss> aListAuszahlungVorschuss = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAllVorschussAuszahlungenPendent(pContextMandantLohn, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.aAusUebernommen));
				if (aListAuszahlungVorschuss != null)
				{
					List<AMAMOLOMitarbeiterVorschuss> aListAuszahlungVorschussTmp = new List<AMAMOLOMitarbeiterVorschuss>();
					foreach (AMAMOLOMitarbeiterVorschuss itemAuszahlung2 in aListAuszahlungVorschuss)
					{
						// Advances that already carry an AMAFIKID are excluded; the rest are
						// converted in database mode.
						bool blZahlungDatenbankZugewiesen = false;
						if (itemAuszahlung2.AMAFIKID.HasValue)
						{
							blZahlungDatenbankZugewiesen = true;
						}
						if (!blZahlungDatenbankZugewiesen)
						{
							aListAuszahlungVorschussTmp.Add(itemAuszahlung2);
						}
					}
					List<GalneLor.Global.AALStrukAuszahlung> aListAuszahlungVorschussNachbearbeiten = GetAuszahlungenVorschussNachbearbeiten(pContextMandantLohn, aListAuszahlungVorschussTmp, GalneLor.Global.AALStrukAuszahlung.AALEnumAuszahlungsArt.isDatenbank);
					if (aListAuszahlungVorschussNachbearbeiten != null && aListAuszahlungVorschussNachbearbeiten.Count > 0)
					{
						foreach (GalneLor.Global.AALStrukAuszahlung itemAuszahlungVorschuss in aListAuszahlungVorschussNachbearbeiten)
						{
							aListAllAuszahlung.Add(itemAuszahlungVorschuss);
						}
					}
					if (aListAllAuszahlung != null && aListAllAuszahlung.Count > 0)
					{
						// The default order is payout date, then employee name. When the client's
						// standard sort is PersonalNr, the list is sorted again by date and then
						// personnel number. LINQ ordering is stable, so rows equal on both keys
						// keep the name order from the first sort.
						aListAllAuszahlung = new List<GalneLor.Global.AALStrukAuszahlung>(from o in aListAllAuszahlung
							orderby o.AuszahlungsDatum, o.MitarbeiterName
							select o);
						if (GalneLor.Global.AALGlobal.GLMandantLohn != null && GalneLor.Global.AALGlobal.GLMandantLohn.AMAMLStandardSortierung.HasValue)
						{
							if (GalneLor.Global.AALGlobal.GLMandantLohn.AMAMLStandardSortierung == (int)AMAMOLOMandantLohn.AMAMOEnumStandardSortierung.PersonalNr)
							{
								aListAllAuszahlung = new List<GalneLor.Global.AALStrukAuszahlung>(from o in aListAllAuszahlung
									orderby o.AuszahlungsDatum, o.Personalnummer
									select o);
							}
						}
					}
					// The collection is replaced rather than refilled, and the multi-selection is
					// cleared so it holds no rows from the replaced list.
					ListAuszahlungPendent = new ObservableCollection<GalneLor.Global.AALStrukAuszahlung>(aListAllAuszahlung);
					ListAuszahlungPendentMultiSelected.Clear();
				}
			}
			catch (Exception ex)
			{
				GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}

		/// <summary>
		/// Opens the payment-order dialog. With an existing order it edits that order and a copy of
		/// its payout list. With null it starts a new order from a copy of the current
		/// multi-selection, so later changes to the selection do not reach the dialog's list. The
		/// outcome goes to MZahlungsAuftragDialogResult.
		/// </summary>
		private void StartZahlungsauftragDetail(ObservableCollection<AALStrukAuszahlung> pListSelektiertePendenteAuszahlungen, GalneLor.Global.AALStrukZahlungsauftrag pStrukZahlungsauftrag)
		{
			try
			{
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(GalneLor.Global.AALGlobal.GLAktuellerOpacityValue));
				WIZahlungsauftragDetailView View = new WIZahlungsauftragDetailView();
				WIZahlungsauftragDetailViewModel ViewModel = null;
				if (View.DataContext != null && View.DataContext.GetType() == typeof(WIZahlungsauftragDetailViewModel))
				{
					ViewModel = (WIZahlungsauftragDetailViewModel)View.DataContext;
				}
				else
				{
					ViewModel = new WIZahlungsauftragDetailViewModel();
					View.DataContext = ViewModel;
				}
				if (pStrukZahlungsauftrag != null)
				{
					ViewModel.StartZahlungsAuftrag = pStrukZahlungsauftrag.ZahlungsAuftrag;
					ViewModel.StartListSelektierteAuszahlungen = new List<GalneLor.Global.AALStrukAuszahlung>(pStrukZahlungsauftrag.ListAuszahlung);
				}
				else
				{
					ViewModel.StartZahlungsAuftrag = null;
					ViewModel.StartListSelektierteAuszahlungen = new List<GalneLor.Global.AALStrukAuszahlung>(ListAuszahlungPendentMultiSelected);
				}
				View.Owner = Application.Current.MainWindow;
				View.WindowStartupLocation = WindowStartupLocation.CenterOwner;
				ViewModel.StartOwnerWindow = View;
				// Has to run before ShowDialog, because ShowDialog blocks this method until the
				// window closes.
				GalneLor.Global.AALGlobal.SetMouseCursorToNull();
				View.ShowDialog();
				IAOCleanup view;
				if (View.DialogResult == true)
				{
					MZahlungsAuftragDialogResult = true;
				}
				else
				{
					MZahlungsAuftragDialogResult = false;
				}
				view = View;
				if (view != null)
				{
					view.AOCleanup();
				}
				ViewModel = null;
				View = null;
			}
			catch (Exception ex)
			{
				GalneLor.Global.AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			finally
			{
				// Restores full opacity whether the dialog closed normally or an exception was
				// logged.
				WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
			}
		}
	}
}
