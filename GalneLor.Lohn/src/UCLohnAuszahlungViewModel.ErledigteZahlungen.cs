/*
 * Handles the commands on the completed-payments side of the payroll payout screen: resetting a
 * completed payment order to ready, pulling single completed payouts back, refreshing the lists,
 * and printing an order report or a cash receipt, plus permission, title and focus helpers. The
 * commands that touch the database open their own mandant context from the global connection
 * string and check the connection. They do their changes, call SaveChanges once, then reload the
 * affected list in that same context. Other tabs are not reloaded at once: the writing commands
 * set the matching ...DatenNeuLesen flag, and AlleZahlungsDatenNeuLesen reloads every list and
 * clears those flags.
 */
#region

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Report.Lohn.Auswertungen.Auszahlung;
using GalneLor.Report.Lohn.Auswertungen.Mitarbeiter;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.WindowsUI;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;

#endregion

namespace GalneLor.Lohn;

public partial class UCLohnAuszahlungViewModel : ObservableRecipient, IAOCleanup
{
#region Erledigte Zahlungseingänge - Zahlungsauftraege

	/// <summary>
	/// Once the user confirms, reloads the selected order with its payout details and recomputes
	/// count and total from its salary payouts and advances. It sets the order back to Bereit with
	/// no transmission date, sets its payouts and advances back to status Auszahlung, deletes the
	/// order's storno rows and saves once. Example: payouts of 1000.00 and 1500.50 plus one advance
	/// of 200.00 give 3 payments and a total of 2700.50. A null amount counts as 0.
	/// </summary>
	private void ErledigteZahlungsauftraegeZuruecksetzenExecute()
	{
		Decimal lTotalBetrag;
		var TotalAnzahlZahlungen = 0;

		lTotalBetrag = 0;
		try
		{
			if ((AktuellerErledigterZahlungsauftrag != null) && (AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag != null))
			{
				if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Zahlungsauftrag_auf_Bereits_zuruecksetzen, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
				{
					AALGlobal.SetMouseCursorToWait();
					using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
					{
						AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

						// The totals come from the lists of this reloaded order, not from the row
						// shown in the grid. If the reload returns null, count and total stay 0
						// and are still written to the order below.
						var lAMAMOLOZahlungsAuftrag = AMADBLOZahlungsAuftrag.SelectOneInklusivAuszahlungsDetails(lMandantLohnContextCore, AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag);

						if (lAMAMOLOZahlungsAuftrag != null)
						{
							if (lAMAMOLOZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung != null)
							{
								foreach (var entLohndatenMitarbeiterAuszahlung in lAMAMOLOZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung)
								{
									lTotalBetrag += entLohndatenMitarbeiterAuszahlung.AMALMAAuszahlungsBetragFW.GetValueOrDefault();
								}

								// This assignment must come before the advance count is added
								// below, because it replaces the value rather than adding to it.
								TotalAnzahlZahlungen = lAMAMOLOZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung.Count;
							}

							if (lAMAMOLOZahlungsAuftrag.ListMitarbeiterVorschuss != null)
							{
								foreach (var entMitarbeiterVorschuss in lAMAMOLOZahlungsAuftrag.ListMitarbeiterVorschuss)
								{
									lTotalBetrag += entMitarbeiterVorschuss.AMAMVBetragFW.GetValueOrDefault();
								}

								TotalAnzahlZahlungen += lAMAMOLOZahlungsAuftrag.ListMitarbeiterVorschuss.Count;
							}
						}

						// These changes are made on the grid's own order object. They reach the
						// database only through the Update call and the single SaveChanges further
						// down.
						AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag.AMAZAStatus = (int)AMAMOLOZahlungsAuftrag.AMAMOEnumZahlungsAuftragStatus.Bereit;
						AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag.AMAZAUebermittlungsDatum = null;
						AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag.AMAZAAnzahlZahlungen = TotalAnzahlZahlungen;
						AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag.AMAZATotalBetragFW = lTotalBetrag;

						AMADBLOZahlungsAuftrag.Update(lMandantLohnContextCore, AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag, false);

						AMADBLOLohndatenMitarbeiterAuszahlung.UpdateStatusEinesZahlungsauftrag(lMandantLohnContextCore, AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Auszahlung);
						AMADBLOMitarbeiterVorschuss.UpdateStatusEinesZahlungsauftrag(lMandantLohnContextCore, AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag, AMAMOLOLohndatenMitarbeiterAuszahlung.AMAMOEnumLohndatenMitarbeierAuszahlungsStatus.Auszahlung);

						// Storno rows are removed by the order ID, so all of them for this order
						// go together with the reset.
						AMADBLOAuszahlungStorno.Loeschen(lMandantLohnContextCore, AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag.AMAZAZahlungsAuftragID);

						lMandantLohnContextCore.SaveChanges();

						// Rebuilds the completed-orders list from the same context after saving,
						// so the grid is read again after the change.
						GetErledigteZahlungsauftraege(lMandantLohnContextCore);

						//Damit der Zahlungsauftrag wieder in der Dataview Pendente Auszahlung vorhanden ist.
						MAuszahlungenZahlungsauftragDatenNeuLesen = true;

						// Tells the booking voucher view model through the weak messenger that
						// payout data changed.
						WeakReferenceMessenger.Default.Send(new OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage());
					}
				}
			}
		}
		catch (Exception e)
		{
			// Any failure, including one from SaveChanges, is only logged. The flag and messenger
			// steps after the failing call are then skipped.
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
		finally
		{
			AALGlobal.SetMouseCursorToNull();
		}
	}

	/// <summary>
	/// Pulls one selected payout out of a completed order after confirmation. It saves, then
	/// rebuilds the detail list of the selected order so the payout disappears from it. The pending
	/// flag is set so the pending list is read again later.
	/// </summary>
	private void ErledigteZahlungsauftraegeAuszahlungStornoExecute()
	{
		try
		{
			if (AktuelleErledigteZahlungsauftragAuszahlung != null)
			{
				if (WinUIMessageBox.Show(Application.Current.MainWindow, AOResource.MSG_Box_Auszahlungs_aus_ErledigtenZahlungsauftrag_Stornieren_Text, AOResource.TXT_Frage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
				{
					AALGlobal.SetMouseCursorToWait();
					using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
					{
						AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

						ErledigteAuszahlungenZurueckholen(lMandantLohnContextCore, AktuelleErledigteZahlungsauftragAuszahlung);

						lMandantLohnContextCore.SaveChanges();

						if (AktuellerErledigterZahlungsauftrag != null)
						{
							// A new ObservableCollection replaces the old one rather than editing
							// it in place, so the bound detail grid receives a fresh instance.
							AktuellerErledigterZahlungsauftrag.ListAuszahlung = new ObservableCollection<AALStrukAuszahlung>(GetErledigteZahlungsauftraegeAuszahlungen(lMandantLohnContextCore, AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag, true));
						}

						//Damit der zurückgeholte Auszahlung auch wieder vorhanden ist.
						MAuszahlungenPendentDatenNeuLesen = true;
					}
				}
			}
		}
		catch (Exception e)
		{
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
		finally
		{
			AALGlobal.SetMouseCursorToNull();
		}
	}

	/// <summary>
	/// Printing is enabled as soon as an order row is selected. Execute additionally requires the
	/// row to carry a ZahlungsAuftrag.
	/// </summary>
	public Boolean ErledigteZahlungsauftragDruckenCanExecute()
	{
		if (AktuellerErledigterZahlungsauftrag != null)
		{
			return true;
		}

		return false;
	}

	private void ErledigteZahlungsauftragDruckenExecute()
	{
		AALGlobal.SetMouseCursorToWait();
		try
		{
			if ((AktuellerErledigterZahlungsauftrag != null) && (AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag != null))
			{
				// If no report object comes back, nothing is shown. Otherwise the data source is
				// built from the global calendar year and the selected order.
				XtraReport? lReport = AORETool.ShowAuswahlReport(60, 6300);

				if (lReport != null)
				{
					lReport.DataSource = ZahlungsauftragDaten.GetDatenZahlungsauftrag(AALGlobal.GLLOKalenderJahr, AktuellerErledigterZahlungsauftrag.ZahlungsAuftrag);
					AORETool.ShowRibbonPrintPreview(lReport);
				}
			}
		}
		catch (Exception e)
		{
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
		finally
		{
			AALGlobal.SetMouseCursorToNull();
		}
	}

	public Boolean ErledigteZahlungsauftraegeAktualisierenCanExecute()
	{
		return true;
	}

	/// <summary>
	/// Reloads only the completed-orders list. It leaves the reload flags unchanged.
	/// </summary>
	private void ErledigteZahlungsauftraegeAktualisierenExecute()
	{
		AALGlobal.SetMouseCursorToWait();
		using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
		{
			AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

			GetErledigteZahlungsauftraege(lMandantLohnContextCore);
		}

		AALGlobal.SetMouseCursorToNull();
	}

	/// <summary>
	/// Loads the detail rows of a completed order lazily, the first time its master row is
	/// expanded, and only while ListAuszahlung is still null. Rows are matched by exact type, so a
	/// derived type is ignored. Salary payouts and advances are fetched by order ID and stored as
	/// copies on the order before the display list is built from them. Because ListAuszahlung is
	/// set last, a failure before that step leaves it null, so the next expansion loads again.
	/// </summary>
	private void ErledigteZahlungsauftraegeMasterRowExpandingExecute(RowAllowEventArgs pParmeter)
	{
		try
		{
			if (pParmeter != null)
			{
				if (pParmeter.Row is {} row && row.GetType() == typeof(AALStrukZahlungsauftrag))
				{
					var lStrukZahlungsauftrag = (AALStrukZahlungsauftrag) row;

					if (lStrukZahlungsauftrag.ListAuszahlung == null)
					{
						AALGlobal.SetMouseCursorToWait();
						using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
						{
							AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

							List<AMAMOLOLohndatenMitarbeiterAuszahlung> lListLohndatenMitarbeiterAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(AMADBLOLohndatenMitarbeiterAuszahlung.SelectAllAuszahlungenEinesZahlauftrag(lMandantLohnContextCore, lStrukZahlungsauftrag.ZahlungsAuftrag.AMAZAZahlungsAuftragID));
							// When the result is empty, an empty list is still assigned, so the
							// order's payout list is not left null after this step.
							if ((lListLohndatenMitarbeiterAuszahlung != null) && (lListLohndatenMitarbeiterAuszahlung.Count > 0))
							{
								lStrukZahlungsauftrag.ZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>(lListLohndatenMitarbeiterAuszahlung);
							}
							else
							{
								lStrukZahlungsauftrag.ZahlungsAuftrag.ListLohndatenMitarbeiterAuszahlung = new List<AMAMOLOLohndatenMitarbeiterAuszahlung>();
							}

							List<AMAMOLOMitarbeiterVorschuss> lListMitarbeiterVorschuss = new List<AMAMOLOMitarbeiterVorschuss>(AMADBLOMitarbeiterVorschuss.SelectAllVorschussEinesZahlauftrag(lMandantLohnContextCore, lStrukZahlungsauftrag.ZahlungsAuftrag.AMAZAZahlungsAuftragID));
							if ((lListMitarbeiterVorschuss != null) && (lListMitarbeiterVorschuss.Count > 0))
							{
								lStrukZahlungsauftrag.ZahlungsAuftrag.ListMitarbeiterVorschuss = new List<AMAMOLOMitarbeiterVorschuss>(lListMitarbeiterVorschuss);
							}
							else
							{
								lStrukZahlungsauftrag.ZahlungsAuftrag.ListMitarbeiterVorschuss = new List<AMAMOLOMitarbeiterVorschuss>();
							}

							lStrukZahlungsauftrag.ListAuszahlung = new ObservableCollection<AALStrukAuszahlung>(GetErledigteZahlungsauftraegeAuszahlungen(lMandantLohnContextCore, lStrukZahlungsauftrag.ZahlungsAuftrag, false));
						}
					}
				}
			}
		}
		catch (Exception e)
		{
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
		finally
		{
			AALGlobal.SetMouseCursorToNull();
		}
	}

#endregion

#region Erledigte Zahlungseingänge - Offene Auszahlungen ohne Zahlungsauftrag

	public Boolean ErledigteAuszahlungenOhneZahlauftragAktualisierenCanExecute()
	{
		return true;
	}

	/// <summary>
	/// Reloads only the list of completed payouts without a payment order.
	/// </summary>
	private void ErledigteAuszahlungenOhneZahlauftragAktualisierenExecute()
	{
		AALGlobal.SetMouseCursorToWait();
		using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
		{
			AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

			GetErledigteAuszahlungenOhneZahlungsauftrag(lMandantLohnContextCore, false);
		}

		AALGlobal.SetMouseCursorToNull();
	}

	/// <summary>
	/// Pulls the selected payout without a payment order back without asking for confirmation.
	/// After saving it reloads this list, marks the pending list for rereading and notifies the
	/// booking voucher view model.
	/// </summary>
	private void ErledigteAuszahlungenOhneZahlauftragZurueckExecute()
	{
		try
		{
			AALGlobal.SetMouseCursorToWait();
			using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
			{
				AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

				ErledigteAuszahlungenZurueckholen(lMandantLohnContextCore, AktuellerEAOhneZahlungsauftrag);

				lMandantLohnContextCore.SaveChanges();

				GetErledigteAuszahlungenOhneZahlungsauftrag(lMandantLohnContextCore, false);

				MAuszahlungenPendentDatenNeuLesen = true;

				WeakReferenceMessenger.Default.Send(new OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage());
			}
		}
		catch (Exception e)
		{
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
		finally
		{
			AALGlobal.SetMouseCursorToNull();
		}
	}

#endregion

#region Erledigte Zahlungseingänge - Offene Auszahlungen ohne Zahlweg

	public Boolean ErledigteAuszahlungenOhneZahlwegAktualisierenCanExecute()
	{
		return true;
	}

	private void ErledigteAuszahlungenOhneZahlwegAktualisierenExecute()
	{
		AALGlobal.SetMouseCursorToWait();
		using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
		{
			AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

			GetErledigteAuszahlungenOhneZahlweg(lMandantLohnContextCore, false);
		}

		AALGlobal.SetMouseCursorToNull();
	}

	/// <summary>
	/// Pulls back the selected payout without a payment method, saves and reloads this list. After
	/// the context is disposed, it marks the list without a payment method for rereading and shows
	/// the undetermined-payment-methods tab. It also moves the tab margins: 30 at the top for the
	/// no-payment-method tab and 0 for the pending tab. None of the UI steps run if the database
	/// work throws.
	/// </summary>
	private void ErledigteAuszahlungenOhneZahlwegZurueckExecute()
	{
		try
		{
			AALGlobal.SetMouseCursorToWait();
			using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
			{
				AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

				ErledigteAuszahlungenZurueckholen(lMandantLohnContextCore, AktuellerEAOhneZahlweg);

				lMandantLohnContextCore.SaveChanges();

				GetErledigteAuszahlungenOhneZahlweg(lMandantLohnContextCore, false);
			}

			MAuszahlungenOhneZahlwegDatenNeuLesen = true;

			VisibilityUnbestimmteZahlwege = Visibility.Visible;

			ReiterMarginAuszahlungenOhneZahlweg = new Thickness(0, 30, 0, 0);
			ReiterMarginAuszahlungenPendent = new Thickness(0, 0, 0, 0);

			WeakReferenceMessenger.Default.Send(new OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage());
		}
		catch (Exception e)
		{
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
		finally
		{
			AALGlobal.SetMouseCursorToNull();
		}
	}

#endregion

#region Erledigte Zahlungseingänge - Bar Auszahlungen

	public Boolean ErledigteBarAuszahlungenQuittungCanExecute()
	{
		if (AktuelleErledigteBarauszahlung != null)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Prints a receipt for the selected cash payout. A one-element list is built holding either
	/// the salary payout or the advance, chosen by Herkunft, with the other reference set to null.
	/// If Herkunft matches neither case, or the chosen reference is null, DataSource is not set
	/// here. The preview is still shown in that case.
	/// </summary>
	private void ErledigteBarAuszahlungenQuittungExecute()
	{
		AALGlobal.SetMouseCursorToWait();
		try
		{
			if (AktuelleErledigteBarauszahlung != null)
			{
				XtraReport? lReport = AORETool.ShowAuswahlReport(60, 6130);

				if (lReport != null)
				{
					if (AktuelleErledigteBarauszahlung.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Lohnabrechnung)
					{
						if (AktuelleErledigteBarauszahlung.LohndatenMitarbeiterAuszahlung != null)
						{
							List<AALStrukAuszahlung> lListAuszahlung = new List<AALStrukAuszahlung>();
							AALStrukAuszahlung lAuszahlung = new AALStrukAuszahlung();
							lAuszahlung.LohndatenMitarbeiterAuszahlung = AktuelleErledigteBarauszahlung.LohndatenMitarbeiterAuszahlung;
							lAuszahlung.MitarbeiterVorschuss = null;
							lListAuszahlung.Add(lAuszahlung);
							lReport.DataSource = MitarbeiterBarQuittung.GetDatenMitarbeiterBarQuittung(lListAuszahlung);
						}
					}
					else if (AktuelleErledigteBarauszahlung.Herkunft == (int)AALStrukAuszahlung.AALEnumAuszahlungHerkunft.Vorschuss)
					{
						if (AktuelleErledigteBarauszahlung.MitarbeiterVorschuss != null)
						{
							List<AALStrukAuszahlung> lListAuszahlung = new List<AALStrukAuszahlung>();
							AALStrukAuszahlung lAuszahlung = new AALStrukAuszahlung();
							lAuszahlung.LohndatenMitarbeiterAuszahlung = null;
							lAuszahlung.MitarbeiterVorschuss = AktuelleErledigteBarauszahlung.MitarbeiterVorschuss;
							lListAuszahlung.Add(lAuszahlung);
							lReport.DataSource = MitarbeiterBarQuittung.GetDatenMitarbeiterBarQuittung(lListAuszahlung);
						}
					}

					AORETool.ShowRibbonPrintPreview(lReport);
				}
			}
		}
		catch (Exception e)
		{
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
		finally
		{
			AALGlobal.SetMouseCursorToNull();
		}
	}

	public Boolean ErledigteBarAuszahlungenAktualisierenCanExecute()
	{
		return true;
	}

	private void ErledigteBarAuszahlungenAktualisierenExecute()
	{
		AALGlobal.SetMouseCursorToWait();
		using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
		{
			AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

			// After reloading, the first row is selected when the list has rows. With an empty
			// list, the previous selection is kept.
			GetErledigteAuszahlungenBar(lMandantLohnContextCore, false);
			if ((ListErledigteBarauszahlungen != null) && (ListErledigteBarauszahlungen.Count > 0))
			{
				AktuelleErledigteBarauszahlung = ListErledigteBarauszahlungen[0];
			}
		}

		AALGlobal.SetMouseCursorToNull();
	}

	/// <summary>
	/// Pulls the selected cash payout back, saves and reloads the completed cash list. It marks the
	/// pending cash list for rereading and notifies the booking voucher view model.
	/// </summary>
	private void ErledigteBarAuszahlungenZurueckExecute()
	{
		try
		{
			AALGlobal.SetMouseCursorToWait();
			using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
			{
				AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

				ErledigteAuszahlungenZurueckholen(lMandantLohnContextCore, AktuelleErledigteBarauszahlung);

				lMandantLohnContextCore.SaveChanges();

				GetErledigteAuszahlungenBar(lMandantLohnContextCore, false);

				MAuszahlungenPendentBarDatenNeuLesen = true;

				WeakReferenceMessenger.Default.Send(new OnChangedLOBuchungsbelegUCBuchungsbelegMainViewModelMessage());
			}
		}
		catch (Exception e)
		{
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
		finally
		{
			AALGlobal.SetMouseCursorToNull();
		}
	}

#endregion

#region private Methoden

	/// <summary>
	/// Also resets the cursor. A SelectedIndex of 0 focuses the undetermined-payment-methods tab,
	/// and any other index focuses the pending bank/post tab.
	/// </summary>
	private void SetFocus()
	{
		AALGlobal.SetMouseCursorToNull();
		if (SelectedIndex == 0)
		{
			WeakReferenceMessenger.Default.Send(new SetFocusEelementUCLohnAuszahlungViewMessage("tabItemUnbestimmteZahlwege"));
		}
		else
		{
			WeakReferenceMessenger.Default.Send(new SetFocusEelementUCLohnAuszahlungViewMessage("tabItemPendenteBankPost"));
		}
	}

	private void CloseFenster()
	{
		// The close request is tagged with the payout-management function, so the main module
		// knows which window to close.
		WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOAuszahlungVerwalten));
	}

#region NurAnzeigen bestimmen

	/// <summary>
	/// Marks the view as display-only only when the permission lookup for the logged-in user's
	/// security group returns Anzeigen. Any other code leaves it editable. NurAnzeigenInvers is
	/// kept as the exact opposite for bindings that need the inverted value.
	/// </summary>
	private void SetNurAnzeigen()
	{
		NurAnzeigen = false;
		if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 602000, 602040) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.Anzeigen)
		{
			NurAnzeigen = true;
		}

		NurAnzeigenInvers = !NurAnzeigen;
	}

#endregion

#region ToolTipText

	/// <summary>
	/// Reads NurAnzeigen, so SetNurAnzeigen has to run first for the button text and shortcut to
	/// match the permission.
	/// </summary>
	private void SetToolTipText()
	{
		if (NurAnzeigen)
		{
			ButtonTextAendernAnzeigen = AOResource.BUT_Anzeigen;
			ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Anzeigen_Shortcut;
		}
		else
		{
			ButtonTextAendernAnzeigen = AOResource.BUT_Aendern;
			ButtonTextAendernAnzeigenShortcut = AOResource.BUT_Aendern_Shortcut;
		}
	}

	private void SetTitel()
	{
		try
		{
			Text = AOResource.TXT_Auszahlungen_verwalten;
		}
		catch (Exception e)
		{
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
	}
#endregion

	private void OnChangedLOGeschaeftsJahr(string pAction)
	{
	}

	private void CheckAktuellesKalenderjahrVorhanden()
	{
		// A global calendar year of 0 is treated as no current calendar year.
		if (AALGlobal.GLLOKalenderJahr == 0)
		{
			AktuellesKalenderjahrVorhanden = false;
		}
		else
		{
			AktuellesKalenderjahrVorhanden = true;
		}
	}
#endregion

	/// <summary>
	/// Reloads all eight lists in one context: first the four open ones (without payment method,
	/// pending, payment orders, pending cash), then the four completed ones. The reload flags are
	/// cleared only after every load has succeeded. If any load throws, all flags keep their
	/// values.
	/// </summary>
	public void AlleZahlungsDatenNeuLesen()
	{
		try
		{
			AALGlobal.SetMouseCursorToWait();
			using (AOMandantLohnContextCore lMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
			{
				AOMandantLohnContextCore.CheckDbConnectionOpen(lMandantLohnContextCore);

				GetAuszahlungenOhneZahlweg(lMandantLohnContextCore, true);
				GetAuszahlungenPendent(lMandantLohnContextCore);
				GetAuszahlungenZahlungsauftrag(lMandantLohnContextCore);
				GetAuszahlungenPendentBar(lMandantLohnContextCore);

				GetErledigteZahlungsauftraege(lMandantLohnContextCore);
				GetErledigteAuszahlungenOhneZahlungsauftrag(lMandantLohnContextCore, true);
				GetErledigteAuszahlungenOhneZahlweg(lMandantLohnContextCore, true);
				GetErledigteAuszahlungenBar(lMandantLohnContextCore, true);

				MAuszahlungenOhneZahlwegDatenNeuLesen = false;

				MAuszahlungenPendentDatenNeuLesen = false;

				MAuszahlungenZahlungsauftragDatenNeuLesen = false;

				MAuszahlungenPendentBarDatenNeuLesen = false;

				MErledigteDatenNeuLesen = false;
			}
		}
		catch (Exception e)
		{
			AALGlobalLog.Write(TraceLevel.Error, e.GetBaseException().ToString(), true);
		}
		finally
		{
			AALGlobal.SetMouseCursorToNull();
		}
	}
}
