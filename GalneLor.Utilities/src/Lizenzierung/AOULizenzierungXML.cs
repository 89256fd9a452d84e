/*
 * Keeps this machine's licence data in an AES-encrypted XML file and in the shared object
 * AALGlobal.GLAOLizenzierungXML, and checks licence rules against it. SetAOLizenzierungXMLPfad
 * fixes the folder. GetAOLizenzierungXML then loads or creates the file named after the machine
 * fingerprint, and every change is written back whole through LizenzierungXMLEncryptAndSerialize
 * with the one key in MKey. CheckLizenzierung validates each stored key online and saves each
 * answer through SetAOLizenzierungXML; offline, it counts starts and days and marks all licences
 * invalid once past the limits. Most methods catch and log their own exceptions and return a
 * default value or an AALStrukError.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Global.Lizenzierung.V01;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities.Lizenzierung.KeyGenKlassenV1;
using CommunityToolkit.Mvvm.ComponentModel;
using Newtonsoft.Json;
using DevExpress.Xpf.WindowsUI;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using System.Xml.Serialization;

namespace GalneLor.Utilities.Lizenzierung;
// https://www.csharp-made-easy.net/password-encryption/
// https://www.csharptutorial.net/csharp-exercises/encryption/encrypt-a-password-using-csharp-code/

public static class AOULizenzierungXML
{
	#region Felder
	/// <summary>
	/// Shared AES instance built once by the static constructor. Every encrypted read and write in
	/// this class creates its encryptor or decryptor from it, so all licence files use the same key
	/// and IV.
	/// </summary>
	private static Aes MKey;
	#endregion

	#region Konstruktor/Destruktor
	/// <summary>
	/// Runs once before the class is first used, so MKey is set up before any file is read or
	/// written. If SetKey fails, the error is only logged and MKey may lack its key.
	/// </summary>
	static AOULizenzierungXML()
	{
		SetKey();
	}
	#endregion

	#region Funktionen/Prozeduren

	/// <summary>
	/// Windows-Benutzerkennung ermitteln
	/// AD Domain muss Usernamen im UPN-Format bereitstellen
	/// </summary>
	/// <returns></returns>
	public static string GetBenutzerID()
	{
		// https://www.exception.de/HowTo/WindowsAPI/hilfsDLL.htm
			
		string vBenutzerID = string.Empty;

		// Picks the name source by installation type. A single-seat install takes the stored
		// GLCurrentWindowsUser, a server install outside a domain takes the process identity, and
		// a domain-joined server asks for the UPN first. Any exception is logged and the empty
		// string is returned.
		try
		{
			// Einzelplatzviersion
			if (AALGlobal.GLServerInstallation == false)
			{
				vBenutzerID = AALGlobal.GLCurrentWindowsUser.Name;
			}
			// Serverinstallation
			else
			{
				// Der Computer ist nicht Domain gebunden
				if (ComputerInDomain.IsComputerInDomain() == false)
				{
					vBenutzerID =  WindowsIdentity.GetCurrent().Name;
				}
				else
				{
					// Der Computer ist in einer Domäne.

					// UPN-Format ermitteln
					vBenutzerID = GetUserName.GetUserNameEx(GetUserName.EXTENDED_NAME_FORMAT.NameUserPrincipal);

					// When no UPN can be obtained, the identity name of the current process is
					// used instead, so the result is not left empty.
					if (string.IsNullOrEmpty(vBenutzerID))
					{
						// Wenn das UPN-Format nicht ermittelt werden konnte, dann auf das NetBIOS-Format zurückgreifen
						vBenutzerID = WindowsIdentity.GetCurrent().Name;
					}
				}
			}
		}
		catch (Exception ex)
		{
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		// Still the empty string when an exception occurred before any assignment.
		return vBenutzerID; 
	}

	#region Lizenzierungsklassen

	/// <summary>
	/// Hier wird geprüft, ob irgendwoher eine gültige Lizenz vorhanden ist.
	/// Im günstigsten Fall erfolgt dieser Vorgang über die Serverlizenzen per Internetverbindung.
	/// Falls das nicht funktioniert, wird das aus den Dateien ermittelt.
	/// </summary>
	public static void CheckLizenzierung(ObservableRecipient pViewmodel)
	{
		// Both flags are recomputed on each call; neither is stored anywhere.
		bool vMaschinenFingerprintVorhanden = false;
		bool vLizensierungXMLVorhanden = false;

		// The checks run in order: no machine fingerprint, no stored licence, online with a
		// matching fingerprint, offline with a matching fingerprint. When the stored fingerprint
		// differs from the current one, no branch runs and no message appears. Exceptions are
		// logged and swallowed, so the caller gets no result either way.
		try
		{	
			// Gibt es einen aktuellen Fingerprint der Maschine
			if (AALGlobal.GLAOMaschinenFingerprint == null 
				|| string.IsNullOrEmpty(AALGlobal.GLAOMaschinenFingerprint.Fingerprint))
			{
				vMaschinenFingerprintVorhanden = false;

				// Shown on every call while no fingerprint has been determined; the licence list
				// is then not examined at all.
				string vMessageText = AOResource.MSG_Box_Keine_gueltige_Fingerprint_vorhanden;
				AALGlobal.SetMouseCursorToNull();
				WinUIMessageBox.Show(Application.Current.MainWindow, vMessageText, AOResource.MSG_Box_Keine_gueltige_Fingerprint_vorhanden_Titel, MessageBoxButton.OK, MessageBoxImage.Information);
			}
			else
			{
				vMaschinenFingerprintVorhanden = true;
			}

			if (vMaschinenFingerprintVorhanden == true)
			{
				// Vorhandene Lizenz vorhanden, dann vom Fingerprint auf gültigkeit prüfen
				if (AALGlobal.GLAOLizenzierungXML == null
					|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine == null
					|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz == null
					|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 0
				   )
				{
					vLizensierungXMLVorhanden = false;
				}
				else
				{
					vLizensierungXMLVorhanden = true;
				}

				// Es ist noch keine aktuelle Lizenzierung vorhanden
				if (vLizensierungXMLVorhanden == false)
				{
					// Shown both when the file holds no FingerPrintMaschine and when its licence
					// list is empty, for example right after GetAOLizenzierungXML has created a
					// new empty file.
					string vMessageText = AOResource.MSG_Box_Keine_gueltige_Lizenz_vorhanden;
					AALGlobal.SetMouseCursorToNull();
					WinUIMessageBox.Show(Application.Current.MainWindow, vMessageText, AOResource.MSG_Box_Keine_gueltige_Lizenz_vorhanden_Titel, MessageBoxButton.OK, MessageBoxImage.Information);
				}
				// Es sind minimalst Daten zur Lizenzierung der Maschine hinterlegt
				else if (AALGlobal.GLInternetVerbindungVorhanden == true)
				{
					// Die Fingerprints sind identisch
					if (AALGlobal.GLAOMaschinenFingerprint.Fingerprint == AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.value)
					{
						// Outcome flags gathered over all keys. After the loop, only the first
						// flag that is true, in the order checked below, decides which message
						// appears.
						bool vComputerNichtVorhanden = false;
						bool vComputerLizenzKeyGeaendert = false;
						bool vUpdateDaten = false;
						string vFingerprint = AALGlobal.GLAOMaschinenFingerprint.Fingerprint;
						// A copy of the licence list. SetAOLizenzierungXML, called inside the
						// loop, may remove an entry from the shared list, and iterating the live
						// list would then throw because the collection was modified.
						List<AgroLizenzierungFingerPrintMaschineLizenz> vAgroLizenzierungFingerPrintMaschineLizenzen = new List<AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz);

						// Bei diese Maschine wurden mehrere Lizenzen bereits einmal aktiviert
						// Das sind mindestens eine Programmlizenz und die entsprechenden Ausprägungslizenzen
						foreach (var vAgroLizenzierungFingerPrintMaschineLizenz in vAgroLizenzierungFingerPrintMaschineLizenzen)
						{
							bool vNichtAuswerten = false;

							// A type 10 entry that is already marked invalid and whose last server
							// status was not VALID is not sent to the server again. Type 20
							// entries and valid type 10 entries are validated.
							if (vAgroLizenzierungFingerPrintMaschineLizenz.LizenzTyp == 10 
								&& vAgroLizenzierungFingerPrintMaschineLizenz.IstLizenzGueltig == false
								&& vAgroLizenzierungFingerPrintMaschineLizenz.ValidierungsStatus != "VALID")
							{
								vNichtAuswerten = true;
							}

							if (vNichtAuswerten == false)
							{
								// Die Lizenz des Computers wird von der Lizenzierung geholt.
								KGStrukValidateKeyOUT vKGStrukValidateKeyOUT = KeyGenKlassenV1.KGTools.ValidateKey(vAgroLizenzierungFingerPrintMaschineLizenz.key, vFingerprint);

								// A null answer is skipped without saving and without setting a
								// flag. Every other answer, including not-found ones, is saved
								// through SetAOLizenzierungXML, which updates or removes the entry
								// and rewrites the file.
								if (vKGStrukValidateKeyOUT != null)
								{
									// An error from validation ends the whole loop. Later keys
									// stay unchecked, but flags set by earlier keys still decide
									// the message after the loop.
									if (vKGStrukValidateKeyOUT.StrukError != null && vKGStrukValidateKeyOUT.StrukError.Error == true)
                                    {
										// Es ist ein Fehler aufgetreten.
										break;
									}

									else if (vKGStrukValidateKeyOUT.ValidateKeyMeta.Meta.Constant == "NO_MACHINE"
										|| vKGStrukValidateKeyOUT.ValidateKeyMeta.Meta.Constant == "NO_MACHINES"
										|| vKGStrukValidateKeyOUT.ValidateKeyMeta.Meta.Constant == "NOT_FOUND"
										|| vKGStrukValidateKeyOUT.ValidateKeyMeta.Meta.Constant == "FINGERPRINT_SCOPE_MISMATCH"
										)
									{
										// Die All-Inklusive-Lizenz ist nicht vorhanden.
										// Das bedeutet, dass der User sein All-Inklusive-Lizenzrecht anderem verkauft hat.
										// Komisch: NO_MACHINE schein kein Fehler sein. Der wird immer kommen, wenn Lohn-/Buchhaltungslizenzen auf verschiedene Rechner verteilt sind, was sinnvoll ist.
										if (vAgroLizenzierungFingerPrintMaschineLizenzen.Count == 1)
										{
											// With a single stored key, the machine has lost its
											// only licence, which leads to the message box. With
											// several keys, the same answer for one of them leads
											// only to a notification. Example: two stored keys,
											// one answers NOT_FOUND and the other is valid, so
											// vComputerLizenzKeyGeaendert is set.
											vComputerNichtVorhanden = true;
										}
										else
										{
											vComputerLizenzKeyGeaendert = true;
										}
									}
									else
									{
										// Prüfung auf Änderung Lizenztyp Lohn/Buchhaltung 
										if (vAgroLizenzierungFingerPrintMaschineLizenz.LizenzTyp == 10 
											&& vAgroLizenzierungFingerPrintMaschineLizenz.IstLizenzGueltig == true 
											&& vKGStrukValidateKeyOUT.ValidateKeyMeta.Meta.Valid == false)
										{
											// Die Daten wurden verändert.
											vUpdateDaten = true;
										}

										// For type 20, any change of validity in either direction
										// counts as an update. For type 10 (the check just above),
										// only a change from valid to invalid does.
										if (vAgroLizenzierungFingerPrintMaschineLizenz.LizenzTyp == 20
											&& vAgroLizenzierungFingerPrintMaschineLizenz.IstLizenzGueltig != vKGStrukValidateKeyOUT.ValidateKeyMeta.Meta.Valid)
                                        {
											// Die Daten wurden verändert.
											vUpdateDaten = true;
										}
									}

									// Die Daten werden in AOLizenzierung.xml gespeichert
									SetAOLizenzierungXML(new StrukSetLizenzierungsXML()
									{
										ValidateKeyOUT = vKGStrukValidateKeyOUT,
										LizenzKey = vAgroLizenzierungFingerPrintMaschineLizenz.key,
										FingerprintMaschine = vFingerprint,
										KGUser = null,
								});
								}
							}
						}

						// The message box for a lost single licence takes precedence over both
						// notifications; at most one of the three is shown.
						if (vComputerNichtVorhanden)
						{
							string vMessageText = AOResource.MSG_Box_Nutzungsrecht_Computer_aufgehoben;
							WinUIMessageBox.Show(Application.Current.MainWindow, vMessageText, AOResource.TXT_Lizenzstatus_automatisch_aktualisiert , MessageBoxButton.OK, MessageBoxImage.Information);
						}
						else if (vComputerLizenzKeyGeaendert)
						{
							// Es wurde mehr als eine Lizenzkey überprüft, also keine Einzelllizenz.
							SendWindowsNotification(pViewmodel, AOResource.TXT_Lizenzstatus_automatisch_aktualisiert, AOResource.TXT_Nutzungsrecht_Computer_aufgehoben);
						}
						else if (vUpdateDaten)
						{
							// Die Daten wurden verändert.
							SendWindowsNotification(pViewmodel, AOResource.TXT_Lizenzstatus_automatisch_aktualisiert, AOResource.TXT_Der_Lizenzstatus_wurde_automatisch_aktualisiert);
						}
					}
				}
				else if (AALGlobal.GLAOMaschinenFingerprint.Fingerprint == AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.value)
                {
					// In der Lizenzdatei AOLizenzierung.xml sind die Lizenzdaten hinterlegt.
					// Bei Betrieb im Offlinemodus wird jedesmal die Anzahl der Aufrufe um 1 erhöht.
					SetAOLizenzierungXMLAnzahlOffline(AALGlobal.GLAOMaschinenFingerprint.Fingerprint);

					// Max. Tage Offlinemodus berechnen
					DateTime vMaxTageOffline = (DateTime)AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.StartOfflineModus.GetValueOrDefault().AddDays(AALGlobal.GLLizenzierungAnzahlMaxTageStartOffline); 

						// Prüfung anzahl max. offline Versuche
					if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline <= AALGlobal.GLLizenzierungMaxAnzahlOfflineVersuche)
					{
						// Prüfung Maximale Anzahl Tage offline
						if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.StartOfflineModus != null)
						{
							// The offline counter was raised just before, so the first offline
							// start already counts as 1. The last allowed day is the start day
							// plus GLLizenzierungAnzahlMaxTageStartOffline, inclusive. With a
							// limit of 30, the check still passes on day 30 after the start and
							// fails on day 31.
							if (DateTime.Now.Date <= vMaxTageOffline)
							{

								// Counts remaining starts, not days. With
								// GLLizenzierungMaxAnzahlOfflineVersuche at 20 and 5 offline
								// starts counted, 15 is shown in the text.
								int vResttageOffline = AALGlobal.GLLizenzierungMaxAnzahlOfflineVersuche - AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline;

								// Im Offlinebetrieb soll eine Windowsnotification ausgegeben werden.
								string vMessageText = string.Format(AOResource.TXT_Lizenzstatus_kann_nicht_ueberprueft_werden, vMaxTageOffline.ToString("dd.MM.yyyy"), vResttageOffline);
								// Below the critical band a notification is enough; inside it a
								// modal box is used. Example with a maximum of 20 and a critical
								// value of 5: counts 1 to 15 give a notification, 16 to 20 give a
								// message box, and 21 fails the outer attempt check and disables
								// the licences.
								if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline <= (AALGlobal.GLLizenzierungMaxAnzahlOfflineVersuche - AALGlobal.GLLizenzierungAnzahlOfflineVersucheKritisch))
								{
								SendWindowsNotification(pViewmodel, AOResource.TXT_Keine_Internetverbindung_vorhanden, vMessageText);
								}
								else
								{
									// Wenn die Resttage im kritischen Bereich geraten, dann soll das als Popuptext ausgegeben werden.
									WinUIMessageBox.Show(Application.Current.MainWindow, vMessageText, AOResource.TXT_Keine_Internetverbindung_vorhanden, MessageBoxButton.OK, MessageBoxImage.Information);
								}
							}
							else
							{
								// Lizenz abschalten, funktioniert nicht mehr. Auch wenn der Lizenzstatus auf Gültig stand, wird der auf nicht gültig gesetzt.
								SetAOLizenzierungXMLNichtGueltig(AALGlobal.GLAOMaschinenFingerprint.Fingerprint);

									// The date limit has passed. All stored licences were just set
									// invalid and written to the file; only a later online
									// validation through SetAOLizenzierungXML sets validity and
									// the offline counter again.
									string vMessageText = AOResource.MSG_Box_AnzahlMaxOffline_Versuche_erreicht;
									WinUIMessageBox.Show(Application.Current.MainWindow, vMessageText, AOResource.TXT_Keine_Internetverbindung_vorhanden, MessageBoxButton.OK, MessageBoxImage.Information);
							}
						}
						else
						{
							// Ohne Startdatum des Offlinemodus wird die Lizenz ebenfalls abgeschaltet.
							SetAOLizenzierungXMLNichtGueltig(AALGlobal.GLAOMaschinenFingerprint.Fingerprint);

							// A missing start date is treated like an exceeded limit and shows the
							// same text.
							string vMessageText = AOResource.MSG_Box_AnzahlMaxOffline_Versuche_erreicht;
							WinUIMessageBox.Show(Application.Current.MainWindow, vMessageText, AOResource.TXT_Keine_Internetverbindung_vorhanden, MessageBoxButton.OK, MessageBoxImage.Information);
						}
					}
					else
					{
						// Lizenz abschalten, funktioniert nicht mehr. Auch wenn der Lizenzstatus auf Gültig stand, wird der auf nicht gültig gesetzt.
						SetAOLizenzierungXMLNichtGueltig(AALGlobal.GLAOMaschinenFingerprint.Fingerprint);

							// Reached when the start count is above the maximum; the date is not
							// looked at in this case.
							string vMessageText = AOResource.MSG_Box_AnzahlMaxOffline_Versuche_erreicht;
							WinUIMessageBox.Show(Application.Current.MainWindow, vMessageText, AOResource.TXT_Keine_Internetverbindung_vorhanden, MessageBoxButton.OK, MessageBoxImage.Information);
					}

				}
			}
		}
		catch (Exception ex)
		{
			// The caller gets no signal of failure; the check simply ends.
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}
	}

    /// <summary>
    /// Returns true when the Lohn licence does not allow the given employees for the year. The
    /// default is true, so any of these count as the limit being reached: a year of 0 or less, a
    /// null list, no stored licences, no licence with a Lohn module, a LizenzTyp other than 10 or
    /// 20, an Auspraegung that FromJson returns as null, or any exception.
    /// </summary>
    public static bool CheckLizenzierungAuspraegungLohnAnzahlMitarbeiterErreicht(int pJahr,List<AMAMOLOMitarbeiter> pListAusgewaehltMitarbeiter)
    {
        bool vLohnAnzahlMitarbeiterErreicht = true;
        bool vLizensierungXMLVorhanden = false;

        try
        {
            if (pJahr > 0 && pListAusgewaehltMitarbeiter != null)
            {
                // Vorhandene Lizenz vorhanden, dann vom Fingerprint auf gültigkeit prüfen
                if (AALGlobal.GLAOLizenzierungXML == null
                    || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine == null
                    || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz == null
                    || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 0
                   )
                {
                    vLizensierungXMLVorhanden = false;
                }
                else
                {
                    vLizensierungXMLVorhanden = true;
                }

                if (vLizensierungXMLVorhanden)
                {
                    // Among licences with a Lohn module, the one with the highest LizenzTyp wins,
                    // so a type 20 entry is used before a type 10 one.
                    AgroLizenzierungFingerPrintMaschineLizenz? vAgroLizenzierungFingerPrintMaschineLizenz = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
                        .Where(w => w.ModulLohn != null)
                        .OrderByDescending(o => o.LizenzTyp)
                        .FirstOrDefault();

                    if (vAgroLizenzierungFingerPrintMaschineLizenz != null)
                    {
                        // Type 10 sets no employee limit here.
                        if (vAgroLizenzierungFingerPrintMaschineLizenz.LizenzTyp == 10)
                        {
                            vLohnAnzahlMitarbeiterErreicht = false;
                        }
                        else if (vAgroLizenzierungFingerPrintMaschineLizenz.LizenzTyp == 20)
                        {
                            int vAnzahlAbgerechneteMitarbeiter = 0;

                            // Erst die Anzahl an abgerechneten Mitarbeiter ermitteln
                            using (AOMandantLohnContextCore vAOMandantLohnContextCore = new(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(vAOMandantLohnContextCore);

                                // IDs of the employees already settled in pJahr, read from the
                                // client database.
                                List<int> vAbgerechneteMitarbeiterListe = AMADBLOLohndatenMitarbeiter.GetListAbgerechneteMitarbeiter(vAOMandantLohnContextCore, pJahr);

                                // Prüfen, ob ausgewählte Mitarbeiter in der Liste mit bereits abgerechneten Mitarbeitern vorhanden ist
                                // Das sind jetzt auch bereits integrierte Mitarbeiter, die noch nicht abgerechnet wurden.
                                List<int> vAktuellAusgewaehlteMitarbeiterListe = new List<int>();

                                // The list was already checked for null above; an empty list adds
                                // nothing to the count.
                                if (pListAusgewaehltMitarbeiter != null && pListAusgewaehltMitarbeiter.Count > 0)
                                {
                                    vAktuellAusgewaehlteMitarbeiterListe = new List<int>(pListAusgewaehltMitarbeiter.Select(s => s.AMAMIMitarbeiterID));
                                }

                                // Union removes duplicates, so a settled employee who is selected
                                // again counts once. Example: settled IDs 1 to 9 and selected IDs
                                // 9, 10 and 11 give 11 distinct employees.
                                vAnzahlAbgerechneteMitarbeiter = vAbgerechneteMitarbeiterListe.Union(vAktuellAusgewaehlteMitarbeiterListe).Count();
                            }

                            // Anzahl Mitarbeiter aus der Lizenz holen
                            ModulAuspraegungLohn vModulAuspraegungLohn = ModulAuspraegungLohn.FromJson(vAgroLizenzierungFingerPrintMaschineLizenz.ModulLohn.Auspraegung);

                            // If FromJson returns null, the default true stays, so the caller
                            // treats the limit as reached although no message is shown.
                            if (vModulAuspraegungLohn != null)
                            {
                                int vAnzahlMitarbeiter = vModulAuspraegungLohn.AnzahlMitarbeiter;

                                // Strictly greater, so the limit itself is still allowed. With
                                // AnzahlMitarbeiter at 10, 10 distinct employees pass, while the
                                // 11 from the example above trigger the warning and return true.
                                if (vAnzahlAbgerechneteMitarbeiter > vAnzahlMitarbeiter)
                                {
                                    vLohnAnzahlMitarbeiterErreicht = true;

                                    AALGlobal.SetMouseCursorToNull();
                                    string vMessageText = String.Format(GalneLor.Resources.Resources.AOResource.MSG_Box_LizenzierungLohn_AnzahlMitarbeiter_erreicht, vAnzahlMitarbeiter.ToString(), pJahr.ToString());
                                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, vMessageText, GalneLor.Resources.Resources.AOResource.TXT_Mitarbeiterlimit_erreicht, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                                else
                                {
                                    vLohnAnzahlMitarbeiterErreicht = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

        return vLohnAnzahlMitarbeiterErreicht;
    }

    /// <summary>
    /// Returns true when keeping or adding the current client in pJahr would exceed the client
    /// count allowed by the Lohn licence. As in the employee check, the default true stays for a
    /// year of 0 or less, missing licence data, an unknown LizenzTyp, a null Auspraegung result or
    /// an exception.
    /// </summary>
    public static bool CheckLizenzierungAuspraegungLohnAnzahlMandantenErreicht(int pJahr)
    {
        bool vLohnAnzahlMandantenErreicht = true;
        bool vLizensierungXMLVorhanden = false;

        try
        {
            if (pJahr > 0)
            {
            // Vorhandene Lizenz vorhanden, dann vom Fingerprint auf gültigkeit prüfen
            if (AALGlobal.GLAOLizenzierungXML == null
                || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine == null
                || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz == null
                || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 0
               )
            {
                vLizensierungXMLVorhanden = false;
            }
            else
            {
                vLizensierungXMLVorhanden = true;
            }

            if (vLizensierungXMLVorhanden == true)
            {
                // Same selection as in the employee check: the highest LizenzTyp among entries
                // with a Lohn module.
                AgroLizenzierungFingerPrintMaschineLizenz? vAgroLizenzierungFingerPrintMaschineLizenz = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
                    .Where(w => w.ModulLohn != null)
                    .OrderByDescending(o => o.LizenzTyp)
                    .FirstOrDefault();

                if (vAgroLizenzierungFingerPrintMaschineLizenz != null)
                {
                    if (vAgroLizenzierungFingerPrintMaschineLizenz.LizenzTyp == 10)
                    {
                        vLohnAnzahlMandantenErreicht = false;
                    }
                    else if (vAgroLizenzierungFingerPrintMaschineLizenz.LizenzTyp == 20)
                    {
                        ModulAuspraegungLohn vModulAuspraegungLohn = ModulAuspraegungLohn.FromJson(vAgroLizenzierungFingerPrintMaschineLizenz.ModulLohn.Auspraegung);

                        if (vModulAuspraegungLohn != null)
                        {
                            int vAnzahlMaxMandanten = vModulAuspraegungLohn.AnzahlMandanten;

                            // An AnzahlMandanten of 99999 is treated as no limit, and the database
                            // is not queried.
                            if (vAnzahlMaxMandanten == 99999)
                            {
                                vLohnAnzahlMandantenErreicht = false;
                            }
                            else
                            {
                                int vAnzahlVorhandeneMandanten = 0;

                                using (AOApplikationContextCore vAOApplikationContextCore = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                                {
                                    AOApplikationContextCore.CheckDbConnectionOpen(vAOApplikationContextCore);

                                    // Number of clients already registered for pJahr in the
                                    // application database.
                                    vAnzahlVorhandeneMandanten = AAPDBLizenzierungLohn.Count(vAOApplikationContextCore, pJahr);

                                    // Prüfung, ob der aktuelle Mandant im ausgewählten Jahr vorhanden ist. Wenn nicht, dann muss dieser noch hinzugezählt werden, weil dieser noch erfasst wird.
                                    AAPMOLizenzierungLohn vAAPMOLizenzierungLohn = new AAPMOLizenzierungLohn();
                                    // Lookup key for the current client in pJahr with period 0. If
                                    // SelectOne returns null, the client is not yet registered and
                                    // is counted in advance.
                                    vAAPMOLizenzierungLohn.AAPLLMandantID = AALGlobal.GLAktuelleMandantenID;
                                    vAAPMOLizenzierungLohn.AAPLLJahr = pJahr;
                                    vAAPMOLizenzierungLohn.AAPLLPeriodeID = 0;

                                    if (AAPDBLizenzierungLohn.SelectOne(vAOApplikationContextCore, vAAPMOLizenzierungLohn, false) == null)
                                    {
                                        // Example: a limit of 3, three clients registered and the
                                        // current client not among them; the count becomes 4,
                                        // which exceeds 3.
                                        vAnzahlVorhandeneMandanten++;
                                    }
                                }

                                // Strictly greater, so reaching exactly the limit is allowed.
                                if (vAnzahlVorhandeneMandanten > vAnzahlMaxMandanten)
                                {
                                    vLohnAnzahlMandantenErreicht = true;

                                    AALGlobal.SetMouseCursorToNull();
                                    string vMessageText = String.Format(GalneLor.Resources.Resources.AOResource.MSG_Box_LizenzierungLohn_AnzahlMandanten_erreicht, vAnzahlMaxMandanten.ToString(), pJahr.ToString());
                                    DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, vMessageText, GalneLor.Resources.Resources.AOResource.TXT_Mandantenlimite_ueberschritten, MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                                else
                                {
                                    vLohnAnzahlMandantenErreicht = false;
                                }
                            }
                        }
                    }
                }
            }
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

        return vLohnAnzahlMandantenErreicht;
    }

    /// <summary>
    /// Eine Windowsnotification anzeigen.
    /// </summary>
    /// <param name="pNotificationText1"></param>
    /// <param name="pNotificationText2"></param>
    private static void SendWindowsNotification(ObservableRecipient pViewmodel, string pNotificationText1, string pNotificationText2)
    {
        try
        {
            // Without a title, no notification is shown. The service is resolved from the passed
            // view model on each call; if resolving throws, the exception is logged and nothing is
            // shown.
            if (string.IsNullOrEmpty(pNotificationText1) == false)
            {
                INotificationService vNotificationService = pViewmodel.GetRequiredService<INotificationService>();
                // ShowAsync is not awaited, so the caller continues at once, and errors raised
                // later inside the task are not caught here.
                vNotificationService.CreatePredefinedNotification(pNotificationText1, pNotificationText2, string.Empty).ShowAsync();
            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }

    /// <summary>
    /// Sets the licence folder in AALGlobal.GLAOLizenzPfade. GetAOLizenzierungXML and every write
    /// build the file path from it, so this must run before them. Both globals are cleared first,
    /// so they stay empty when GLApplikationsPfad is empty, no base folder is found, or an
    /// exception occurs.
    /// </summary>
    public static void SetAOLizenzierungXMLPfad()
    {
        AALGlobal.GLAOLizenzPfade = string.Empty;
        AALGlobal.GLAOLizenzPfadeUndName = string.Empty;

        try
        {
            if (string.IsNullOrEmpty(AALGlobal.GLApplikationsPfad) == false)
            {
                string vPROGRAMDATA = string.Empty;

                // Start über Parameter, dann den Parameterpfad verwenden
                if (string.IsNullOrEmpty(AALGlobal.GLStartParameterProgrammdateVerzeichnis) == false
                    && AALGlobal.GLServerInstallation == true)
                {
                    // A start-parameter folder is used only for a server installation. A
                    // single-seat install uses the PROGRAMDATA folder even when the parameter is
                    // set.
                    vPROGRAMDATA = AALGlobal.GLStartParameterProgrammdateVerzeichnis;
                }
                // Alle anderen Vorkommnisse führen zum Windowshinterlegten Verzeichnis
                else
                {
                    vPROGRAMDATA = Environment.GetEnvironmentVariable("PROGRAMDATA");
                }

                if (string.IsNullOrEmpty(vPROGRAMDATA) == false)
                {
                    // GLAOLizenzPfadeUndName gets the plain file name. The per-machine file that
                    // this class reads and writes is instead built by GetPfadUndFilenameLizenzXML
                    // with a fingerprint prefix.
                    AALGlobal.GLAOLizenzPfade = vPROGRAMDATA + @"\GalneLor\\Lizenz";
                    AALGlobal.GLAOLizenzPfadeUndName = AALGlobal.GLAOLizenzPfade + @"\" + AALGlobal.GLAOLizenzFileName;
                }

            }
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

    }

    /// <summary>
    /// Builds the path as folder, separator, fingerprint, underscore and file name, so each machine
    /// fingerprint gets its own licence file in the same folder. The result always contains the
    /// separator and the underscore, so it is empty only if an exception occurred.
    /// </summary>
    private static String GetPfadUndFilenameLizenzXML(string pFingerprintMaschine)
    {
        string vPfadUndFilename = string.Empty;

        try
        {
            vPfadUndFilename = AALGlobal.GLAOLizenzPfade
                                 + @"\" + pFingerprintMaschine + "_" + AALGlobal.GLAOLizenzFileName;
        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }

        return vPfadUndFilename;
	}

	/// <summary>
	/// Returns the key of the licence for a module: 60 selects entries with a Lohn module and 20
	/// selects entries with a Buchhaltung module. Any other number, missing licence data or no
	/// matching entry returns the empty string.
	/// </summary>
	public static string GetLizenzKeyFromModul(int pModul)
	{
		string vResult = "";

		try
		{
			if (pModul > 0)
			{
				// Ist die Lizenzdatei vorhanden?
				if (AALGlobal.GLAOLizenzierungXML != null
					&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null
					&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null
					&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0
				   )
				{
                    // Modullohn
                    if (pModul == 60)
					{
						List<AgroLizenzierungFingerPrintMaschineLizenz> vAgroLizenzierungFingerPrintMaschineLizenzenListe = new List<AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
							.Where(w => w.ModulLohn != null)
							.OrderByDescending(o => o.LizenzTyp)
							);

						if (vAgroLizenzierungFingerPrintMaschineLizenzenListe != null && vAgroLizenzierungFingerPrintMaschineLizenzenListe.Count > 0)
						{
							// Because of the descending order, First() is the matching entry with
							// the highest LizenzTyp.
							vResult = vAgroLizenzierungFingerPrintMaschineLizenzenListe.First().key;
						}
					}
					// Modulbuchhaltung
					else if (pModul == 20)
					{
						List<AgroLizenzierungFingerPrintMaschineLizenz> vAgroLizenzierungFingerPrintMaschineLizenzenListe = new List<AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
							.Where(w => w.ModulBuchhaltung != null)
							.OrderByDescending(o => o.LizenzTyp)
							);

						if (vAgroLizenzierungFingerPrintMaschineLizenzenListe != null && vAgroLizenzierungFingerPrintMaschineLizenzenListe.Count > 0)
						{
							vResult = vAgroLizenzierungFingerPrintMaschineLizenzenListe.First().key;
						}
					}
				}

			}
		}
		catch (Exception ex)
		{
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vResult;
	}

	/// <summary>
	/// Prüfung, ob der Mitgabeparameter-Key bereits vorhanden ist.
	/// </summary>
	/// <param name="pMpLizenzKey"></param>
	/// <returns></returns>
	public static bool CheckLizenzKeyBereitsVorhanden(string pMpLizenzKey)
	{
		bool vResult = false;

		try
		{
			// Null or empty input and missing licence data return false. Only the argument is
			// trimmed, so stored keys must match the trimmed argument exactly.
			if (string.IsNullOrEmpty(pMpLizenzKey) == false)
			{
				// Ist die Lizenzdatei vorhanden?
				if (AALGlobal.GLAOLizenzierungXML != null
					&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null
					&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null
					&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0
				   )
				{
					// Prüfen, ob dieser Key in AOLizenzierung.xml vorhanden ist
					if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
						.Where(w => w.key == pMpLizenzKey.Trim())
						.FirstOrDefault() != null)
					{
						vResult = true;
					}
				}

			}
		}
		catch (Exception ex)
		{
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vResult;
	}

    /// <summary>
    /// Es wird geprüft, ob das ausgewählte Module bereits aktiviert wurde
    /// </summary>
    /// <param name="pKGLizenzData"></param>
    /// <returns></returns>

    public static AALStrukError CheckModulBereitsVorhanden(KeyGenKlassenV1.NSLizenz.KGLizenzData pKGLizenzData)
	{
		// For each module switched on in the new key's metadata, checks whether a stored type 20
		// licence already has that module and collects the module names. Example: the new key
		// enables Lohn and Scan, and both exist in stored type 20 entries, so Error is set and
		// Message is "Lohn, Scan". With no stored licences or no metadata, the result is returned
		// as created.
		AALStrukError vResult = new AALStrukError();
		bool vCheckExceptionNotAllowed = false;
		string vModulList = string.Empty;

		try
		{
			if (AALGlobal.GLAOLizenzierungXML == null
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine == null
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz == null
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 0
			   )
			{
				vCheckExceptionNotAllowed = true;
			}

			if (pKGLizenzData == null || pKGLizenzData.Attributes == null || pKGLizenzData.Attributes.Metadata == null)
			{
				vCheckExceptionNotAllowed = true;
			}


			if (vCheckExceptionNotAllowed == false)
			{
				// Prüfung Lohn und Box aktiv
				// Das sind Programmlizenzen, deren Ausprägungen jeweils geprüft werden müssen
				if (string.IsNullOrEmpty(pKGLizenzData.Attributes.Metadata.Lohn) == false)
				{
					ModulAuspraegungLohn vModulAuspraegungLohn = ModulAuspraegungLohn.FromJson(pKGLizenzData.Attributes.Metadata.Lohn);

					// Only modules whose JSON parses and has Aktiv true are compared, and type 10
					// entries never count as a conflict.
					if (vModulAuspraegungLohn != null && vModulAuspraegungLohn.Aktiv == true)
					{
						var vFindList = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
							.Where(w => w.ModulLohn != null && w.LizenzTyp == 20).ToList();
						if (vFindList.Count() > 0)
						{
							// Lohn is checked first, so it never needs a comma. Each later module
							// appends ", " plus its name when the list is not empty.
							vModulList = "Lohn";
						}
					}
				}

				// The same pattern follows for each module in a fixed order: Buchhaltung,
				// Debitoren, Kreditoren, Fakturierung, Kontenabgleich, then Scan. This is also the
				// order in which the names appear in the message.
				if (string.IsNullOrEmpty(pKGLizenzData.Attributes.Metadata.Buchhaltung) == false)
				{
					ModulAuspraegungBuchhaltung vModulAuspraegungBuchhaltung = ModulAuspraegungBuchhaltung.FromJson(pKGLizenzData.Attributes.Metadata.Buchhaltung);

					if (vModulAuspraegungBuchhaltung != null && vModulAuspraegungBuchhaltung.Aktiv == true)
					{
						var vFindList = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
							.Where(w => w.ModulBuchhaltung != null && w.LizenzTyp == 20).ToList();
						if (vFindList.Count() > 0)
						{
							if (string.IsNullOrEmpty(vModulList))
							{
								vModulList = "Buchhaltung";
							}
							else
							{
								vModulList += ", Buchhaltung";
							}
						}
					}
				}

				if (string.IsNullOrEmpty(pKGLizenzData.Attributes.Metadata.Debitoren) == false)
				{
					ModulAuspraegungDebitoren vModulAuspraegungDebitoren = ModulAuspraegungDebitoren.FromJson(pKGLizenzData.Attributes.Metadata.Debitoren);

					if (vModulAuspraegungDebitoren != null && vModulAuspraegungDebitoren.Aktiv == true)
					{
						var vFindList = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
							.Where(w => w.ModulDebitoren != null && w.LizenzTyp == 20).ToList();
						if (vFindList.Count() > 0)
						{
							if (string.IsNullOrEmpty(vModulList))
							{
								vModulList = "Debitoren";
							}
							else
							{
								vModulList += ", Debitoren";
							}
						}
					}
				}

				if (string.IsNullOrEmpty(pKGLizenzData.Attributes.Metadata.Kreditoren) == false)
				{
					ModulAuspraegungKreditoren vModulAuspraegungKreditoren = ModulAuspraegungKreditoren.FromJson(pKGLizenzData.Attributes.Metadata.Kreditoren);

					if (vModulAuspraegungKreditoren != null && vModulAuspraegungKreditoren.Aktiv == true)
					{
						var vFindList = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
							.Where(w => w.ModulKreditoren != null && w.LizenzTyp == 20).ToList();
						if (vFindList.Count() > 0)
						{
							if (string.IsNullOrEmpty(vModulList))
							{
								vModulList = "Kreditoren";
							}
							else
							{
								vModulList += ", Kreditoren";
							}
						}
					}
				}

				if (string.IsNullOrEmpty(pKGLizenzData.Attributes.Metadata.Fakturierung) == false)
				{
					ModulAuspraegungFakturierung vModulAuspraegungFakturierung = ModulAuspraegungFakturierung.FromJson(pKGLizenzData.Attributes.Metadata.Fakturierung);

					if (vModulAuspraegungFakturierung != null && vModulAuspraegungFakturierung.Aktiv == true)
					{
						var vFindList = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
							.Where(w => w.ModulFakturierung != null && w.LizenzTyp == 20).ToList();
						if (vFindList.Count() > 0)
						{
							if (string.IsNullOrEmpty(vModulList))
							{
								vModulList = "Fakturierung";
							}
							else
							{
								vModulList += ", Fakturierung";
							}
						}
					}
				}

				if (string.IsNullOrEmpty(pKGLizenzData.Attributes.Metadata.Kontenabgleich) == false)
				{
					ModulAuspraegungKontenabgleich vModulAuspraegungKontenabgleich = ModulAuspraegungKontenabgleich.FromJson(pKGLizenzData.Attributes.Metadata.Kontenabgleich);

					if (vModulAuspraegungKontenabgleich != null && vModulAuspraegungKontenabgleich.Aktiv == true)
					{
						var vFindList = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
							.Where(w => w.ModulKontenabgleich != null && w.LizenzTyp == 20).ToList();
						if (vFindList.Count() > 0)
						{
							if (string.IsNullOrEmpty(vModulList))
							{
								vModulList = "Kontenabgleich";
							}
							else
							{
								vModulList += ", Kontenabgleich";
							}
						}
					}
				}

				if (string.IsNullOrEmpty(pKGLizenzData.Attributes.Metadata.Scan) == false)
				{
					ModulAuspraegungScan vModulAuspraegungScan = ModulAuspraegungScan.FromJson(pKGLizenzData.Attributes.Metadata.Scan);

					if (vModulAuspraegungScan != null && vModulAuspraegungScan.Aktiv == true)
					{
						var vFindList = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
							.Where(w => w.ModulScan != null && w.LizenzTyp == 20).ToList();
						if (vFindList.Count() > 0)
						{
							if (string.IsNullOrEmpty(vModulList))
							{
								vModulList = "Scan";
							}
							else
							{
								vModulList += ", Scan";
							}
						}
					}
				}

				// Only a non-empty list marks an error, and the names become the message for the
				// caller.
				if (string.IsNullOrEmpty(vModulList) == false)
				{
					vResult.Error = true;
					vResult.Message = vModulList;
				}
			}
		}
		catch(Exception ex)
		{
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vResult;
	}
	#endregion

	#region Serialisierung und Verschlüsselung
	private static void SetKey()
	{
		try
		{
			// The AES key is the SHA-256 hash of a fixed text, which is 32 bytes, so AES runs with
			// a 256-bit key. The IV is the MD5 hash of another fixed text, which is 16 bytes and
			// matches the AES block size. Both inputs are fixed, so every licence file uses the
			// same key and IV, and changing either text makes existing files unreadable.
			MKey = Aes.Create();
		
			MKey.Key = GetSHA256Hash("<LIZENZ_SCHLUESSEL_PASSPHRASE>");
			MKey.IV = GetMD5Hash("<LIZENZ_IV_WERT>");
		}
		catch(Exception ex)
		{
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}
	}

	private static byte[] GetSHA256Hash(string data)
	{
		byte[]? vResult = null;

		try
		{
			// Returns null if hashing throws. Assigning null to MKey.Key then throws inside
			// SetKey, where it is logged.
			vResult = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(data));
		}
		catch (Exception ex)
		{
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vResult;

	}

	private static byte[] GetMD5Hash(string pInput)
    {
        // MD5 always yields 16 bytes, the length that the AES IV needs.
        byte[] vResult = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(pInput));

        return vResult;
    }

    /// <summary>
    /// Writes the object as XML through an AES-encrypting stream. FileMode.Create replaces any
    /// existing file, so each write stores the whole current object. Exceptions are only logged, so
    /// callers that return an AALStrukError report no error when the write fails.
    /// </summary>
    public static void LizenzierungXMLEncryptAndSerialize(string filename, AgroLizenzierung obj, SymmetricAlgorithm key)
	{
		try
        {
            using (var fileStream = File.Open(filename, FileMode.Create))

            // Das ist verschlüsselt
            using (var cryptoStream = new CryptoStream(fileStream, key.CreateEncryptor(), CryptoStreamMode.Write))
            {
                // Serializing into the crypto stream keeps plain XML off the disk. The final
                // padded block is written when the inner using disposes the crypto stream, before
                // the file stream closes.
                XmlSerializer formatter = new XmlSerializer(typeof(AgroLizenzierung));
                // Das ist verschlüsselt
                formatter.Serialize(cryptoStream, obj);
            }


        }
        catch (Exception ex)
        {
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
        }
    }
    #endregion

    #region Datei mit den Lizenzinformationen verwalten

    /// <summary>
    /// Replaces the shared licence object with a new empty AgroLizenzierung, creates the folder if
    /// needed, writes the object encrypted to pPfadUndName and sets the file permissions. Nothing
    /// happens when GLAOLizenzPfade is empty, so SetAOLizenzierungXMLPfad must have run first.
    /// </summary>
    public static AALStrukError CreateAOLizenzierungXML(string pPfadUndName)
	{
		AALStrukError vAALStrukError = new AALStrukError();

		try
		{
			if (string.IsNullOrEmpty(AALGlobal.GLAOLizenzPfade) == false)
			{
				// Lizenzierugsxmldatei erstellen
				AALGlobal.GLAOLizenzierungXML = new AgroLizenzierung();

				// Verzeichnis anlegen, wenn notwendig
				AALGlobal.CreateDirectoryIfNotExist(AALGlobal.GLAOLizenzPfade);

				// XML-Datei wird verschlüsselt erstellt.
				LizenzierungXMLEncryptAndSerialize(pPfadUndName, AALGlobal.GLAOLizenzierungXML, MKey);
                
                // Set File-Berechtigung für alle Benutzer auf der Maschine.
                AALGlobal.SetFileBerechtigung(pPfadUndName);
            }
		}
		catch (Exception ex)
		{
			// Write errors inside LizenzierungXMLEncryptAndSerialize are logged there and do not
			// reach this catch.
			vAALStrukError.Error = true;
			vAALStrukError.Message = ex.GetBaseException().ToString();
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vAALStrukError;
	}

	/// <summary>
	/// Liest die Datei AOLizenzierung.xml für diese Maschine ein.
	/// Wenn diese nicht vorhanden ist, wird die leer angelegt.
	/// Der Fingerprint der Maschine wird verglichen.
	/// </summary>
	/// <param name="pFingerprint"></param>
	/// <returns></returns>
	public static AALStrukError GetAOLizenzierungXML(string pFingerprint)
	{
		AALStrukError vAALStrukError = new AALStrukError();

		try
		{
			// Die AOLizenzierung.xml einlesen
			AALGlobal.GLAOLizenzierungXML = null;

			// The shared object was cleared just before. On an empty fingerprint, a read error or
			// a failed decryption it stays null, and the later checks then see no licence.
			if (string.IsNullOrEmpty(pFingerprint) == true)
			{
				vAALStrukError.Error = true;
				vAALStrukError.Message = "Kein Fingerprint der Maschine vorhanden.";
				AALGlobalLog.Write(TraceLevel.Error, vAALStrukError.Message);
			}

			if (vAALStrukError.Error == false)
			{
				string vPfadUndFilename = GetPfadUndFilenameLizenzXML(pFingerprint);

				if (string.IsNullOrEmpty(vPfadUndFilename) == false)
				{
					// Prüfen, ob die Datei existiert, dann laden des Objektes
					if (AALGlobal.FileExist(vPfadUndFilename) == true)
					{
						AgroLizenzierung vAgroLizenzierung = new AgroLizenzierung();

						XmlSerializer mySerializer = new XmlSerializer(typeof(AgroLizenzierung));

                        // Decryption uses the same MKey as every write. A file written with
                        // another key or containing damaged data makes Deserialize throw, which is
                        // caught below and reported as an error.
                        using (var fileStream = new FileStream(vPfadUndFilename, FileMode.Open))

                        // Das ist verschlüsselt
                        using (var cryptoStream = new CryptoStream(fileStream, MKey.CreateDecryptor(), CryptoStreamMode.Read))
                        {
                            vAgroLizenzierung = (AgroLizenzierung)mySerializer.Deserialize(cryptoStream);
                        }

                        if (vAgroLizenzierung != null)
						{
							AALGlobal.GLAOLizenzierungXML = vAgroLizenzierung;
						}
					}
					// Wenn die Datei nicht vorhanden ist, dann erstellen.
					else
					{
						// The result of the creation is not checked. Afterwards the shared object
						// is the new empty one, or still null if GLAOLizenzPfade was empty.
						CreateAOLizenzierungXML(vPfadUndFilename);
					}
				}
			}

		}
		catch (Exception ex)
		{
			vAALStrukError.Error = true;
			vAALStrukError.Message = ex.GetBaseException().ToString();
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vAALStrukError;
	}

    /// <summary>
    /// Sichern der Lizenzierungsdaten  
    /// </summary>
    /// <returns></returns>
    public static AALStrukError SetAOLizenzierungXML(StrukSetLizenzierungsXML pStrukSetLizenzierungsXML)
	{
		AALStrukError vAALStrukError = new AALStrukError();
		bool vCheckError = false;
		// Marks an entry that is new: it still has to be added to the list, and the machine
		// fingerprint is stored with it.
		bool vEmptyLizenz = false;
		bool vComputerNichtVorhanden = false;
		AgroLizenzierungFingerPrintMaschineLizenz? vAgroLizenzierungFingerPrintMaschineLizenz = null;

		try
		{
			// Stores one server validation result for the key in LizenzKey. Invalid input sets
			// vCheckError, yet the shared object, FingerPrintMaschine and OfflineModus are still
			// created in memory below; only the matching, the updating and the file write are
			// skipped.
			if (pStrukSetLizenzierungsXML == null
				|| pStrukSetLizenzierungsXML.ValidateKeyOUT == null
				|| pStrukSetLizenzierungsXML.ValidateKeyOUT.ValidateKeyMeta == null
				|| string.IsNullOrEmpty(pStrukSetLizenzierungsXML.FingerprintMaschine) == true
				)
			{
				vCheckError = true;
			}

			if (AALGlobal.GLAOLizenzierungXML == null)
			{
				AALGlobal.GLAOLizenzierungXML = new AgroLizenzierung();
			}

			if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine == null)
			{
				AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine = new AgroLizenzierungFingerPrintMaschine();
			}

			// A new OfflineModus starts with zero offline starts and no start date.
			if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null 
                && AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus == null)
            {
				AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus = new AgroLizenzierungFingerPrintMaschineOfflineModus();
				AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline = 0;
            }

            if (vCheckError == false)
			{
				// Prüfung, ob bereits Lizenzen vorhanden sind
				if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz == null || AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 0)
				{
					// No stored licences yet, so a new entry is prepared and marked for adding.
					vAgroLizenzierungFingerPrintMaschineLizenz = new AgroLizenzierungFingerPrintMaschineLizenz();
					vEmptyLizenz = true;
				}
				else
				{
					// Existing entries are matched by the exact key. If none matches, a new entry
					// is prepared as well.
					vAgroLizenzierungFingerPrintMaschineLizenz = AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
						.Where(w => w.key == pStrukSetLizenzierungsXML.LizenzKey).FirstOrDefault();

					if (vAgroLizenzierungFingerPrintMaschineLizenz == null)
					{
						vAgroLizenzierungFingerPrintMaschineLizenz = new AgroLizenzierungFingerPrintMaschineLizenz();
						vEmptyLizenz = true;
					}
				}

				// Die Maschine und Lizenz wurden nicht gefunden, dann Rest auf null bzw. auf Fehler setzen
				if (pStrukSetLizenzierungsXML.ValidateKeyOUT.ValidateKeyMeta.Meta.Constant == "NO_MACHINE"
					|| pStrukSetLizenzierungsXML.ValidateKeyOUT.ValidateKeyMeta.Meta.Constant == "NO_MACHINES"
					|| pStrukSetLizenzierungsXML.ValidateKeyOUT.ValidateKeyMeta.Meta.Constant == "NOT_FOUND"
					|| pStrukSetLizenzierungsXML.ValidateKeyOUT.ValidateKeyMeta.Meta.Constant == "FINGERPRINT_SCOPE_MISMATCH"
					)
				{
					// For these server answers, the matching entry is removed from the list. If
					// the key was not stored, the prepared entry is not a list member, so Remove
					// changes nothing. The file is still written at the end, which persists any
					// removal.
					vComputerNichtVorhanden = true;

					if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null
						&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count() > 0)
					{
						// Lizenz entfernen
						AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Remove(vAgroLizenzierungFingerPrintMaschineLizenz);
					}
				}


				if (vComputerNichtVorhanden == false)
				{
					// The fingerprint is stored only when an entry is added. The first saved key
					// therefore binds FingerPrintMaschine.value to this machine, and
					// CheckLizenzierung compares against that value.
					if (vEmptyLizenz == true)
					{
						AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.value = pStrukSetLizenzierungsXML.FingerprintMaschine;
					}

					// Always true here, since a null ValidateKeyMeta was rejected at the start. A
					// successful answer resets the offline counter and start date, so a later
					// offline phase counts from 1 again.
					if (pStrukSetLizenzierungsXML.ValidateKeyOUT.ValidateKeyMeta != null)
					{
						vAgroLizenzierungFingerPrintMaschineLizenz.IstLizenzGueltig = pStrukSetLizenzierungsXML.ValidateKeyOUT.ValidateKeyMeta.Meta.Valid;
						vAgroLizenzierungFingerPrintMaschineLizenz.ValidierungsStatus = pStrukSetLizenzierungsXML.ValidateKeyOUT.ValidateKeyMeta.Meta.Constant;
						// Ts needs a value. A null Ts throws on .Value, the catch returns an
						// error, and the file is not written.
						DateTimeOffset? vTsWert = pStrukSetLizenzierungsXML.ValidateKeyOUT.ValidateKeyMeta.Meta.Ts;
						vAgroLizenzierungFingerPrintMaschineLizenz.LetzteUeberpruefung = vTsWert.Value.UtcDateTime.ToLocalTime();

						// Daten zum Offlinemodus löschen und Anzahl Aufrufe auf 0 schreiben, wenn eine Onlineverbindung aufgebaut werden konnte.
						AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline = 0;
						// Clearing the count and start date ends any offline phase begun in
						// SetAOLizenzierungXMLAnzahlOffline. LetzteUeberpruefung keeps only the
						// local date of the server time.
						AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.StartOfflineModus = null;
						AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.LetzteUeberpruefung = vTsWert.Value.UtcDateTime.ToLocalTime().Date;
					}

					// Licence details are copied only when the answer carries licence data;
					// otherwise the entry keeps its earlier details, and only validity and status
					// change.
					if (pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data != null)
					{
						vAgroLizenzierungFingerPrintMaschineLizenz.key = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Key;
						vAgroLizenzierungFingerPrintMaschineLizenz.LizenzID = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Id.ToString();
						vAgroLizenzierungFingerPrintMaschineLizenz.LizenzName = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Name;

						// Cleared first, so a licence that no longer has an expiry does not keep
						// an old date.
						vAgroLizenzierungFingerPrintMaschineLizenz.AblaufDatum = null;
						if (pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Expiry != null)
						{
							vAgroLizenzierungFingerPrintMaschineLizenz.AblaufDatum = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Expiry.Value.UtcDateTime.ToLocalTime();
						}

						vAgroLizenzierungFingerPrintMaschineLizenz.ErstellDatum = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Created.UtcDateTime.ToLocalTime();
						vAgroLizenzierungFingerPrintMaschineLizenz.AenderungsDatum = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Updated.UtcDateTime.ToLocalTime();

						// LizenzTyp comes from the validation result, not from the metadata. The
						// Lohn checks and CheckLizenzierung branch on its values 10 and 20.
						vAgroLizenzierungFingerPrintMaschineLizenz.LizenzTyp = (int)pStrukSetLizenzierungsXML.ValidateKeyOUT.LizenzTyp;

						if (pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Relationships != null)
						{
							if (pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Relationships.User != null
								&& pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Relationships.User.Data != null)
							{
								vAgroLizenzierungFingerPrintMaschineLizenz.UserID = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Relationships.User.Data.Id.ToString();
							}
						}

						// The e-mail is taken only when a user record is passed. CheckLizenzierung
						// passes null, so when called from there the stored e-mail stays
						// unchanged.
						if (pStrukSetLizenzierungsXML.KGUser != null
							&& pStrukSetLizenzierungsXML.KGUser.Data != null
							&& pStrukSetLizenzierungsXML.KGUser.Data.Attributes != null)
						{
							vAgroLizenzierungFingerPrintMaschineLizenz.UserEMail = pStrukSetLizenzierungsXML.KGUser.Data.Attributes.Email;
						}

						if (pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata != null)
						{
							if (pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.ProgrammTyp != null
								)
							{
								// A value that Convert.ToInt32 cannot convert throws, and the
								// whole save then ends in the catch without writing.
								vAgroLizenzierungFingerPrintMaschineLizenz.ProgrammTyp = Convert.ToInt32(pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.ProgrammTyp);
							}

							if (pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.ProdCodeOld != null
								)
							{
								vAgroLizenzierungFingerPrintMaschineLizenz.ProdCodeOld = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.ProdCodeOld;
							}

							if (pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.AdresseLizenznehmer != null
								)
							{
								vAgroLizenzierungFingerPrintMaschineLizenz.AdresseLizenznehmer = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.AdresseLizenznehmer;
							}

							if (pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.AdresseAnsprechpartner != null
								)
							{
								vAgroLizenzierungFingerPrintMaschineLizenz.AdresseAnsprechpartner = pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.AdresseAnsprechpartner;
							}

							// #Module der einzelnen Lizensierungen
							vAgroLizenzierungFingerPrintMaschineLizenz.ModulLohn = null;
							// Only the Lohn module is taken from the metadata, and only when its
							// JSON parses with Aktiv true. The trimmed JSON is stored as
							// Auspraegung, which the Lohn checks read back through
							// ModulAuspraegungLohn.FromJson.
							if (string.IsNullOrEmpty(pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.Lohn.Trim()) == false)
							{
								ModulAuspraegungLohn vModulAuspraegungLohn = ModulAuspraegungLohn.FromJson(pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.Lohn);

								if (vModulAuspraegungLohn != null && vModulAuspraegungLohn.Aktiv == true)
								{
									vAgroLizenzierungFingerPrintMaschineLizenz.ModulLohn = new();
									vAgroLizenzierungFingerPrintMaschineLizenz.ModulLohn.Auspraegung	

										= pStrukSetLizenzierungsXML.ValidateKeyOUT.Lizenz.Data.Attributes.Metadata.Lohn.Trim();
								}
							}

							// The other module entries are cleared on every save, so within this
							// class only ModulLohn is filled from the server metadata.
							vAgroLizenzierungFingerPrintMaschineLizenz.ModulBuchhaltung = null;
							vAgroLizenzierungFingerPrintMaschineLizenz.ModulDebitoren = null;
							vAgroLizenzierungFingerPrintMaschineLizenz.ModulKreditoren = null;
							vAgroLizenzierungFingerPrintMaschineLizenz.ModulFakturierung = null;
							vAgroLizenzierungFingerPrintMaschineLizenz.ModulKontenabgleich = null;
							vAgroLizenzierungFingerPrintMaschineLizenz.ModulScan = null;
						}
					}

					// Ein Hinzufügen der Lizenz auch in der Liste.
					if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz == null)
					{
						AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz = new List<AgroLizenzierungFingerPrintMaschineLizenz>();
					}


					// Only a newly created entry is added. An existing entry was changed in place,
					// and adding it again would list it twice.
					if (vEmptyLizenz == true)
					{
						AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Add(vAgroLizenzierungFingerPrintMaschineLizenz);
					}
				}

				// Die Lizenzdatei wird geschrieben.
				LizenzierungXMLEncryptAndSerialize(GetPfadUndFilenameLizenzXML(pStrukSetLizenzierungsXML.FingerprintMaschine), AALGlobal.GLAOLizenzierungXML, MKey);
            }
		}
		catch (Exception ex)
		{
			// An exception skips the file write, but changes already made to the shared object
			// stay in memory.
			vAALStrukError.Error = true;
			vAALStrukError.Message = ex.GetBaseException().ToString();
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vAALStrukError;
	}

    /// <summary>
    /// Lizenz entfernen
    /// </summary>
    /// <param name="pStrukAktuellerMaschinenFingerprint"></param>
    /// <param name="pLizenzKey"></param>
    /// <returns></returns>
    public static AALStrukError AOLizenzierungXMLLizenzEntfernen(AALStrukAktuellerMaschinenFingerprint pStrukAktuellerMaschinenFingerprint
		, string pLizenzKey)
	{
		AALStrukError vAALStrukError = new AALStrukError();

		try
		{
			// Removes the first entry whose key matches after trimming both sides, then rewrites
			// the file named after the given fingerprint. When input or licence data is missing,
			// or no key matches, nothing is written and the newly created result is returned
			// unchanged.
			if (pStrukAktuellerMaschinenFingerprint != null
				&& string.IsNullOrEmpty(pLizenzKey) == false
				&& AALGlobal.GLAOLizenzierungXML != null
				&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine != null
				&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz != null
				&& AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count > 0
				)
			{
				AgroLizenzierungFingerPrintMaschineLizenz? vAgroLizenzierungFingerPrintMaschineLizenz = 
					AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
					.Where(w => w.key.Trim() == pLizenzKey.Trim()).FirstOrDefault();

				if (vAgroLizenzierungFingerPrintMaschineLizenz != null)
				{
					// Lizenz entfernen
					AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Remove(vAgroLizenzierungFingerPrintMaschineLizenz);

					// Die Lizenzdatei wird geschrieben.
					LizenzierungXMLEncryptAndSerialize(GetPfadUndFilenameLizenzXML(pStrukAktuellerMaschinenFingerprint.Fingerprint), AALGlobal.GLAOLizenzierungXML, MKey);
                }

            }
		}
		catch (Exception ex)
		{
			vAALStrukError.Error = true;
			vAALStrukError.Message = ex.GetBaseException().ToString();
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vAALStrukError;
	}

	/// <summary>
	/// EMail des Users soll bei einem Onlinezugriff aktualisiert werden.
	/// </summary>
	/// <param name="pStrukSetLizenzierungsXML"></param>
	/// <returns></returns>
	public static AALStrukError SetAOLizenzierungXMLBenutzerDaten(StrukSetLizenzierungsXML pStrukSetLizenzierungsXML)
	{
		AALStrukError vAALStrukError = new AALStrukError();
		bool vCheckError = false;
		bool vUpdateErforderlich = false;

		try
		{

			// Updates the stored e-mail on every entry whose UserID equals the passed user's Id as
			// text. The file is rewritten only if at least one address differed. If licence data
			// or user data is missing, everything stays unchanged.
			if (AALGlobal.GLAOLizenzierungXML == null 
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine == null
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz == null
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 0
				)
			{
				vCheckError = true;
			}

			if (pStrukSetLizenzierungsXML == null || pStrukSetLizenzierungsXML.KGUser == null)
			{
				vCheckError = true;
			}

			if (vCheckError == false)
			{
				vUpdateErforderlich = false;

				List<AgroLizenzierungFingerPrintMaschineLizenz> vAlleBenutzersAgroLizenzierungFingerPrintMaschineLizenzen 
					= new List<AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz
					.Where(w => w.UserID == pStrukSetLizenzierungsXML.KGUser.Data.Id.ToString()));

				if (vAlleBenutzersAgroLizenzierungFingerPrintMaschineLizenzen != null
					&& vAlleBenutzersAgroLizenzierungFingerPrintMaschineLizenzen.Count > 0)
				{
					foreach (var vAgroLizenzierungFingerPrintMaschineLizenz in vAlleBenutzersAgroLizenzierungFingerPrintMaschineLizenzen)
					{
						// Compared after trimming and case-sensitive, but the untrimmed server
						// value is stored. Addresses that differ only by surrounding spaces cause
						// no write.
						if (vAgroLizenzierungFingerPrintMaschineLizenz.UserEMail.Trim()
							.Equals(pStrukSetLizenzierungsXML.KGUser.Data.Attributes.Email.Trim()) == false)
						{
							vAgroLizenzierungFingerPrintMaschineLizenz.UserEMail = pStrukSetLizenzierungsXML.KGUser.Data.Attributes.Email;
							vUpdateErforderlich = true;
						}
					}

					// The path uses FingerprintMaschine from the passed data, so a fingerprint
					// other than the loaded one writes a different file.
					if (vUpdateErforderlich == true)
					{
						// Die Lizenzdatei wird geschrieben.
						LizenzierungXMLEncryptAndSerialize(GetPfadUndFilenameLizenzXML(pStrukSetLizenzierungsXML.FingerprintMaschine),
							AALGlobal.GLAOLizenzierungXML, MKey);
					}
				}
			}

		}
		catch (Exception ex)
		{
			vAALStrukError.Error = true;
			vAALStrukError.Message = ex.GetBaseException().ToString();
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vAALStrukError;
	}


	/// <summary>
	/// AnzahlOffline erhöhen, wenn die Maschine offline den Buchhaltungsvorgang starten soll.
	/// </summary>
	/// <param name="pFingerprint"></param>
	/// <returns></returns>
	public static AALStrukError SetAOLizenzierungXMLAnzahlOffline(string pFingerprint)
	{
		AALStrukError vAALStrukError = new AALStrukError();
		bool vCheckError = false;

		try
		{
			// Counts one offline start and writes the file on each call. Without a loaded licence
			// object, nothing is counted.
			if (AALGlobal.GLAOLizenzierungXML == null
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine == null
				)
			{
				vCheckError = true;
			}

			if (vCheckError == false)
			{
				if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus == null)
                {
					// The file may lack an OfflineModus block; it is then created with zero starts
					// before counting.
					AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus = new AgroLizenzierungFingerPrintMaschineOfflineModus();
					AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline = 0;
                }

				AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline
					= AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline + 1;

				// Datum des Starts des Versuchs ohne Onlineverbindung setzen auf aktuellen Zeitpunkt, wenn der Wert 1 ist. Dann ist der 1. Start im Offlinemodus.
				if (AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.AnzahlVersucheOffline <= 1)
				{
					// Set only when the count is 1 after increasing, that is, on the first offline
					// start after SetAOLizenzierungXML reset the count to 0. Later starts keep
					// this date, so the day limit in CheckLizenzierung runs from it.
					AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.OfflineModus.StartOfflineModus = DateTime.Now.Date;
				}
				LizenzierungXMLEncryptAndSerialize(GetPfadUndFilenameLizenzXML(pFingerprint),
					AALGlobal.GLAOLizenzierungXML, MKey);
			}


		}
		catch (Exception ex)
		{
			vAALStrukError.Error = true;
			vAALStrukError.Message = ex.GetBaseException().ToString();
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vAALStrukError;
	}

	/// <summary>
	/// Setzt die Lizenz auf abgeschaltet.
	/// </summary>
	/// <param name="pFingerprint"></param>
	/// <returns></returns>
	public static AALStrukError SetAOLizenzierungXMLNichtGueltig(string pFingerprint)
	{
		AALStrukError vAALStrukError = new AALStrukError();
		bool vCheckError = false;
		bool vUpdateErforderlich = false;

		try
		{
			// Marks every stored licence invalid and writes the file only if at least one was
			// valid before. Only IstLizenzGueltig changes, and ValidierungsStatus keeps its last
			// server value. In CheckLizenzierung, a type 10 entry whose last status was VALID is
			// therefore still validated online, while one with another status is skipped.
			if (AALGlobal.GLAOLizenzierungXML == null
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine == null
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz == null
				|| AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz.Count == 0
				)
			{
				vCheckError = true;
			}

			if (vCheckError == false)
			{
				vUpdateErforderlich = false;

				// The copied list holds the same entry objects as the shared list, so setting them
				// through the copy changes the shared licence data.
				List<AgroLizenzierungFingerPrintMaschineLizenz> vAlleBenutzersAgroLizenzierungFingerPrintMaschineLizenzen
					= new List<AgroLizenzierungFingerPrintMaschineLizenz>(AALGlobal.GLAOLizenzierungXML.FingerPrintMaschine.Lizenz);

				if (vAlleBenutzersAgroLizenzierungFingerPrintMaschineLizenzen != null
					&& vAlleBenutzersAgroLizenzierungFingerPrintMaschineLizenzen.Count > 0)
				{
					foreach (var vAgroLizenzierungFingerPrintMaschineLizenz in vAlleBenutzersAgroLizenzierungFingerPrintMaschineLizenzen)
					{
						if (vAgroLizenzierungFingerPrintMaschineLizenz.IstLizenzGueltig == true)
						{
							vAgroLizenzierungFingerPrintMaschineLizenz.IstLizenzGueltig = false;
							vUpdateErforderlich = true;
						}
					}

					if (vUpdateErforderlich == true)
					{
						// Die Lizenzdatei wird geschrieben.
						LizenzierungXMLEncryptAndSerialize(GetPfadUndFilenameLizenzXML(pFingerprint),
							AALGlobal.GLAOLizenzierungXML, MKey);
					}
				}
			}

		}
		catch (Exception ex)
		{
			vAALStrukError.Error = true;
			vAALStrukError.Message = ex.GetBaseException().ToString();
			AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
		}

		return vAALStrukError;
	}
	#endregion
	#endregion
}
