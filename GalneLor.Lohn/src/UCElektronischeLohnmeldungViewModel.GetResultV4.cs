/*
 * Queries the transmitter for the processing result of a stored annual salary declaration for one
 * institution row, then records the outcome. The method loads the stored request of the current
 * job, pings the receiver and replays that stored XML as the result query. It then logs the
 * exchange as a job detail and either evaluates the returned salary result or stores the fault's
 * messages and refreshes the row's status, buttons and message flags. Request and response text
 * pass through the AALGlobal request and response fields, which are cleared before the query and
 * read afterwards. Each database step opens and saves its own short-lived context.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using DevExpress.Xpf.WindowsUI;
using Microsoft.EntityFrameworkCore;
using GalneLor.Lohn.Version_4;
using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Transmitter._20130514;
using Brirelio.Transmitter._20130514.Reference;
using System;
using System.Collections.Generic;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel : ObservableRecipient, IAOCleanup
	{
		/// <summary>
		/// Work continues only when CheckELMZertifikate returns false and a current job header is
		/// selected; otherwise the method returns without doing anything or showing a message.
		/// </summary>
		private void JahreslohnmeldungGetResultV4(AOTransStrukELMJobInstitution pRowData)
		{
			// Becomes true only when Ping returns a non-null result with PingOK set and a
			// response. If Ping returns null, no message is shown and the method ends without
			// querying.
			bool PingOK = false;
			if (!AOUTools.CheckELMZertifikate())
			{
				if (AktuellerJobKopf != null)
				{
					try
					{
						AALGlobal.SetMouseCursorToWait();
						// Taken before the database load and the ping, so the stored job start
						// covers the whole round trip, not only the result query.
						DateTime DeclareSalaryStart = DateTime.Now;
						AMAMOLOTransmitterJobDetail? TransmitterJobDetail = null;

						using (AOMandantLohnContextCore Context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
						{
							AOMandantLohnContextCore.CheckDbConnectionOpen(Context);
							// Looks up the stored annual declaration by calendar year and job ID.
							// A null result skips everything else, and the method returns without
							// a message.
							TransmitterJobDetail = AMADBLOTransmitterJobDetail.SelectJahreslohnmeldung(Context, AktuellerJobKopf.Kalenderjahr, AktuellerJobKopf.JobID);
						}

						//Den Ping auf den Empfänger machen und prüfen ob alles okay ist....
						if (TransmitterJobDetail != null)
						{
							AOTransStrukELMEinstellungen TransmitterConfig = AOUTools.GetTransmitterKonfiguration();
							// The ping uses its own configuration object, with MonitoringID
							// cleared and the procedure forced to ELM50.
							TransmitterConfig.MonitoringID = null;
							TransmitterConfig.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.AAL_EMV_ELM50;

							AOTransStrukELMPing PingResult = AOLOELM.Ping(TransmitterConfig);	

							if (PingResult != null)
							{
								if (PingResult.PingOK && PingResult.Response != null)
								{
									PingOK = true;
								}
								else
								{
									PingOK = false;

									// The wait cursor is reset before the dialog so the error box
									// is not shown under it. The shown text is the fault message
									// delivered with the ping result.
									AALGlobal.SetMouseCursorToNull();
									WinUIMessageBox.Show(Application.Current.MainWindow, PingResult.Fehlermeldung, AOResource.MSG_BOX_PingTest_Titel, MessageBoxButton.OK, MessageBoxImage.Error);
								}
							}

							if (PingOK)
							{
								//Ok, wir schreiben das SalaryDeclareRequest File
								AOTransStrukELMEinstellungen TransmitterConfigNurSign = AOUTools.GetTransmitterKonfiguration();		//Transmitter Einstellungen wiederholen, die wurden durch die Funktion SALARYDECLARATION gelöscht

																																//Wir müssen noch das Verfahrenstyp setzen, denn das wurde von der Funktion SALARYDECLARATION gelöscht.....
								TransmitterConfigNurSign.ELMVerfahren = AOTransStrukELMEinstellungen.AALStrukELMVerfahren.AAL_EMV_ELM50;
								// All four globals are emptied so that, after the query, they can
								// only hold content produced by this exchange; they are copied
								// into the job detail below.
								AALGlobal.GLRequest = string.Empty;
								AALGlobal.GLResponse = string.Empty;
								AALGlobal.GLRequestXMLNurSign = string.Empty;
								AALGlobal.GLRequestXMLVerschluesselt = string.Empty;

								//Jetzt lade ich mein gespeichertes Request File in den FileStream
								System.Xml.XmlDocument XmlDocNurSign = new System.Xml.XmlDocument();
								// The stored request text becomes the stream the transmitter reads
								// as its input request.
								System.IO.MemoryStream TransmitterInputRequestXMLStreamNurSign = new System.IO.MemoryStream();
								// Keeps the whitespace of the stored XML when it is parsed and
								// saved again; without it the saved document's text would differ
								// from the stored request.
								XmlDocNurSign.PreserveWhitespace = true;
								XmlDocNurSign.LoadXml(TransmitterJobDetail.AMATDRequest);
								XmlDocNurSign.Save(TransmitterInputRequestXMLStreamNurSign);
								// Saving leaves the position at the end of the stream; rewinding
								// lets the reader start at the first byte instead of reading
								// nothing.
								TransmitterInputRequestXMLStreamNurSign.Seek(0, System.IO.SeekOrigin.Begin);
								TransmitterConfigNurSign.XMLStream = TransmitterInputRequestXMLStreamNurSign;

								// The domain identification comes from the institution row, so the
								// query targets only that institution.
								DomainIdentificationType DomainIdInstitution = GetDomainIdentifikationV4(pRowData);
								AOTransStrukELMGetResultFromDeclareSalary GetResult_Adjustment = AOLOELM.GetResultFromDeclareSalary(TransmitterConfigNurSign, DomainIdInstitution);

								// Taken after the query returns, so start and end bracket the ping
								// and the query.
								DateTime DeclareSalaryEnd = DateTime.Now;

								//Jetzt können wir die Finale Antwort vom Elektronischen Lohnausweis auswerten....
								if (GetResult_Adjustment.GetResultFromDeclareSalaryOK)
								{
									//Transaktion in die internen ELM Jobtabellen speichern....
									if (AktuellerJobKopf != null)
									{
										// A detail row is logged for the successful query.
										// RequestID and ResponseID stay unset when the response or
										// its context is missing.
										AMAMOLOTransmitterJobDetail pTransmitterJobDetail = new AMAMOLOTransmitterJobDetail();
										pTransmitterJobDetail.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
										pTransmitterJobDetail.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
										pTransmitterJobDetail.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
										pTransmitterJobDetail.AMATDJobStart = DeclareSalaryStart;
										pTransmitterJobDetail.AMATDJobEnde = DeclareSalaryEnd;
										// The same function type is stored in the failure branch,
										// so both outcomes appear as result queries in the job
										// log.
										pTransmitterJobDetail.AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.JahresLohnmeldungGetResultFromDeclareSalary;		//SalaryDeclareRequest
										if (GetResult_Adjustment.Response != null && GetResult_Adjustment.Response.ResponseContext != null)
										{
											pTransmitterJobDetail.AMATDRequestID = GetResult_Adjustment.Response.ResponseContext.RequestID;
											pTransmitterJobDetail.AMATDResponseID = GetResult_Adjustment.Response.ResponseContext.ResponseID;
										}
										// These globals were cleared before the query, so whatever
										// they hold now stems from that call.
										pTransmitterJobDetail.AMATDRequest = AALGlobal.GLRequest;
										pTransmitterJobDetail.AMATDResponse = AALGlobal.GLResponse;
										pTransmitterJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;

										// The log row is saved in its own context before the
										// result is evaluated, so it remains stored even if the
										// evaluation below throws.
										using (AOMandantLohnContextCore Context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
										{
											AOMandantLohnContextCore.CheckDbConnectionOpen(Context);

											AMADBLOTransmitterJobDetail.Insert(Context, pTransmitterJobDetail);

											Context.SaveChanges();
										}
									}

									// A null SalaryResult means only the log entry is written; no
									// institution data is changed and the header status is not
									// recomputed.
									if (GetResult_Adjustment.Response != null && GetResult_Adjustment.Response.SalaryResult != null)		//Wenn das NULL ist, dann       Grund: SALDEC 2.12.6 Verarbeitungsstatus not available
                                    {

										//Jetzt muss ich die Antwort auswerten und in die Tabellen schreiben....
										using (AOMandantLohnContextCore Context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
										{
											AOMandantLohnContextCore.CheckDbConnectionOpen(Context);

											// Writes the result for the institutions into the
											// tables tracked by this context, using the response's
											// transmission date.
											AOLOELM.VerarbeitungGetResultAlleInstitutionen(Context, pRowData, GetResult_Adjustment.Response.SalaryResult, GetResult_Adjustment.Response.ResponseContext.TransmissionDate);

											//Statusmeldung aktualisieren
											AktuellerJobKopf.Statusmeldung = AOLOELM.GetTransmitterKopfStatusmeldung(AktuellerJobKopf.TransmitterJobKopf);

											// A single SaveChanges persists everything the
											// evaluation added to this context.
											Context.SaveChanges();
										}
									}
								}
								else
								{
									//Transaktion in die internen ELM Jobtabellen speichern....
									if (AktuellerJobKopf != null && AktuellerJobKopf.TransmitterJobKopf != null)
									{
										// Unlike the success branch, this one also requires a job
										// header entity, since its keys are read directly below.
										AMAMOLOTransmitterJobDetail pTransmitterJobDetail = new AMAMOLOTransmitterJobDetail();
										pTransmitterJobDetail.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
										pTransmitterJobDetail.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
										pTransmitterJobDetail.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
										pTransmitterJobDetail.AMATDJobStart = DeclareSalaryStart;
										pTransmitterJobDetail.AMATDJobEnde = DeclareSalaryEnd;
										pTransmitterJobDetail.AMATDBrirelioFunktion = (int)AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.JahresLohnmeldungGetResultFromDeclareSalary;		//SalaryDeclareRequest
										// Without a usable response, the request ID is taken from
										// the request context of the query.
										pTransmitterJobDetail.AMATDRequestID = GetResult_Adjustment.Request.RequestContext.RequestID;

                                        // Defaults to an empty string and is replaced only when
                                        // the fault, its detail and its fault context are all
                                        // present.
                                        pTransmitterJobDetail.AMATDResponseID = string.Empty;

										//AOTransmitterFaultResponse hat nur bei der Antwort schlechte Verarbeitung eine der weiteren Klassen ist gefüllt
										if (GetResult_Adjustment.SalaryDeclarationFault != null
											&& GetResult_Adjustment.SalaryDeclarationFault.Detail != null
											&& GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultContext != null)
										{
											pTransmitterJobDetail.AMATDResponseID = GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultContext.ResponseID;
										}

										pTransmitterJobDetail.AMATDRequest = AALGlobal.GLRequest;
										pTransmitterJobDetail.AMATDResponse = AALGlobal.GLResponse;
										pTransmitterJobDetail.AMATDRequestVerschluesselt = AALGlobal.GLRequestXMLVerschluesselt;

										using (AOMandantLohnContextCore Context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
										{
											AOMandantLohnContextCore.CheckDbConnectionOpen(Context);

											AMADBLOTransmitterJobDetail.Insert(Context, pTransmitterJobDetail);

											Context.SaveChanges();
										}

										//Bei bei einer fehlgeschlagenen SalaryDeclaration/SalaryPreview, setzen wir den Status auf verarbeitet...
										if (GetResult_Adjustment.SalaryDeclarationFault != null)
										{
											//Nach der ersten Resultatsabfrage können Bei der Verarbeitung Fehler auftreten, wenn die Daten dort bereits verarbeitet sind....
											pRowData.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AOTransStrukELMJobInstitution.InstitutionGetResultVerarbeitungsStatus.AMA_EMI_ELMInstitutionGetResultVerarbeitungsStatus_Verarbeitet;

											// The status was set to processed just above; this
											// context writes it with Update and then recomputes
											// the row's status text and button visibility from the
											// updated entity.
											using (AOMandantLohnContextCore Context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
											{
												AOMandantLohnContextCore.CheckDbConnectionOpen(Context);
												
												AMADBLOTransmitterJobInstitution.Update(Context, pRowData.TransmitterJobInstitution, false);

												// Every display value here is derived from the
												// institution entity, so it must run after the
												// status change to reflect it.
												pRowData.Statusmeldung = AOLOELM.TransmitterVerarbeitungsstatusConverter(pRowData.TransmitterJobInstitution);
												pRowData.ShowFreigebenButton = AOLOELM.ShowInstitutionFreigebenButton(pRowData.TransmitterJobInstitution);
												pRowData.ShowResultatsabfrageButton = AOLOELM.ShowInstitutionResultatsabfrageButton(pRowData.TransmitterJobInstitution);
												pRowData.ShowResultatsabfrageVerzichtenButton = AOLOELM.ShowInstitutionResultatsabfrageVerzichtenButton(pRowData.TransmitterJobInstitution);
												pRowData.ShowResultatAnzeigeButton = AOLOELM.ShowResultatAnzeigenButton(pRowData.TransmitterJobInstitution);

												// Because the status was just set to processed, the
												// else branch applies here and the button shows the
												// repeat-query text.
												if (pRowData.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AOTransStrukELMJobInstitution.InstitutionGetResultVerarbeitungsStatus.AMA_EMI_ELMInstitutionGetResultVerarbeitungsStatus_NichtVerarbeitet)
												{
													pRowData.ResultatsabfrageButtonText = AOResource.BUT_Resultatsabfrage;
												}
												else
												{
													pRowData.ResultatsabfrageButtonText = AOResource.BUT_Erneute_Resultatsabfrage;
												}

												Context.SaveChanges();
											}

											//Jetzt müssen wir noch die andern Fehlermeldungen speichern....
											if (GetResult_Adjustment.SalaryDeclarationFault.Detail != null && GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState != null)
											{
												// A context is opened only when at least one of the
												// error, warning or info lists is present.
												if (GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Error != null ||
													GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Warning != null ||
													GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Info != null)
												{
													using (AOMandantLohnContextCore Context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
													{
														AOMandantLohnContextCore.CheckDbConnectionOpen(Context);
							
														if (GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Error != null)
														{
															// Iterates over a new list built from the fault's
															// error entries. Each message is saved on its own,
															// so entries inserted before a failing one stay
															// stored.
															foreach (var item in new List<NotificationType1>(GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Error))
															{
																AMAMOLOTransmitterJobInstitutionMeldung tbdrmu = new AMAMOLOTransmitterJobInstitutionMeldung();
																tbdrmu.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
																tbdrmu.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
																tbdrmu.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
																tbdrmu.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.AMA_EMO_ELMTransmitterMeldung_Error;
																tbdrmu.AMATKMQuelle = (int)AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.AMA_EMO_ELMTransmitterMeldung_Transmitter;
																tbdrmu.AMATKMQualitaetsStufe = AOLOELM.QualityLevelConverter(item.QualityLevel);
																// The numeric description code is stored as its
																// string form.
																tbdrmu.AMATKMCode = item.DescriptionCode.ToString();
																// Only error messages prefix the description with
																// the fault state's code followed by " / "; warnings
																// and infos store the description alone.
																tbdrmu.AMATKMBeschreibung = GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Code + " / " + item.Description;
																AMADBLOTransmitterJobInstitutionMeldung.Insert(Context, tbdrmu);

																Context.SaveChanges();
															}
														}

														if (GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Warning != null)
														{
															// Warnings are stored like errors, with only the
															// message type and the description format differing.
															foreach (var item in new List<NotificationType1>(GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Warning))
															{
																AMAMOLOTransmitterJobInstitutionMeldung tbdrmu = new AMAMOLOTransmitterJobInstitutionMeldung();
																tbdrmu.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
																tbdrmu.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
																tbdrmu.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
																tbdrmu.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.AMA_EMO_ELMTransmitterMeldung_Warning;
																tbdrmu.AMATKMQuelle = (int)AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.AMA_EMO_ELMTransmitterMeldung_Transmitter;
																tbdrmu.AMATKMQualitaetsStufe = AOLOELM.QualityLevelConverter(item.QualityLevel);
																tbdrmu.AMATKMCode = item.DescriptionCode.ToString();
																tbdrmu.AMATKMBeschreibung = item.Description;
																AMADBLOTransmitterJobInstitutionMeldung.Insert(Context, tbdrmu);

																Context.SaveChanges();
															}
														}

														if (GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Info != null)
														{
															// Info entries follow the same per-item
															// insert-and-save pattern.
															foreach (var item in new List<NotificationType1>(GetResult_Adjustment.SalaryDeclarationFault.Detail.FaultState.Info))
															{
																AMAMOLOTransmitterJobInstitutionMeldung tbdrmu = new AMAMOLOTransmitterJobInstitutionMeldung();
																tbdrmu.AMAKJJahr = AktuellerJobKopf.TransmitterJobKopf.AMAKJJahr;
																tbdrmu.AMATKJobID = AktuellerJobKopf.TransmitterJobKopf.AMATKJobID;
																tbdrmu.AMATIJobInstitutionID = pRowData.TransmitterJobInstitution.AMATIJobInstitutionID;
																tbdrmu.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.AMA_EMO_ELMTransmitterMeldung_Info;
																tbdrmu.AMATKMQuelle = (int)AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.AMA_EMO_ELMTransmitterMeldung_Transmitter;
																tbdrmu.AMATKMQualitaetsStufe = AOLOELM.QualityLevelConverter(item.QualityLevel);
																tbdrmu.AMATKMCode = item.DescriptionCode.ToString();
																tbdrmu.AMATKMBeschreibung = item.Description;
																AMADBLOTransmitterJobInstitutionMeldung.Insert(Context, tbdrmu);

																Context.SaveChanges();
															}
														}
													}
												}

												//Jetzt müssen wir noch die Daten für die Fehlersymboleiste aktualisieren....
												//Error
												using (AOMandantLohnContextCore Context = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
												{
													// The three flags are recomputed from the message
													// counts stored in the database for this institution
													// and type. A count above zero sets the flag, so
													// messages stored earlier count as well. This
													// refresh runs only in the fault branch.
													AOMandantLohnContextCore.CheckDbConnectionOpen(Context);
						
													// Error flag: at least one stored error message sets
													// it; zero clears it.
													if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(Context, pRowData.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.AMA_EMO_ELMTransmitterMeldung_Error) > 0)
													{
														pRowData.JobMeldungenFehlerVorhanden = true;
													}
													else
													{
														pRowData.JobMeldungenFehlerVorhanden = false;
													}

													// Warning flag, derived the same way from stored
													// warning messages.
													if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(Context, pRowData.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.AMA_EMO_ELMTransmitterMeldung_Warning) > 0)
													{
														pRowData.JobMeldungenWarnungVorhanden = true;
													}
													else
													{
														pRowData.JobMeldungenWarnungVorhanden = false;
													}

													// Info flag, derived the same way from stored info
													// messages.
													if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(Context, pRowData.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.AMA_EMO_ELMTransmitterMeldung_Info) > 0)
													{
														pRowData.JobMeldungenInfoVorhanden = true;
													}
													else
													{
														pRowData.JobMeldungenInfoVorhanden = false;
													}
												}
											}
										}
									}
								}

								//Falls ich eine Institution in der Schlange habe, die noch nicht verarbeitet wurde, dann die Details anzeigen...
								if (pRowData != null && pRowData.TransmitterJobInstitution != null && pRowData.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus != (int)AOTransStrukELMJobInstitution.InstitutionGetResultVerarbeitungsStatus.AMA_EMI_ELMInstitutionGetResultVerarbeitungsStatus_Fehlgeschlagen)
								{
									// Runs after both the success and the failure branch whenever
									// the institution's status is anything but failed. This
									// includes the fault case above, where the status was just set
									// to processed.
									StartResultDetailAnzeigen(pRowData);
								}
							}
						}
						// Returning inside the try still runs the finally block, so the cursor is
						// reset on this path as well.
						return;
					}
					catch (Exception e)
					{
						// Any exception from the ping, the query or a database step ends here.
						// Rows saved by earlier contexts stay stored, since every context saved on
						// its own.
						AALGlobal.SetMouseCursorToNull();
						// The dialog shows only the exception message, and the method then
						// returns.
						WinUIMessageBox.Show(Application.Current.MainWindow, e.Message, AOResource.TXT_Fehler, MessageBoxButton.OK, MessageBoxImage.Error);
						return;
					}
					finally
					{
						// Resets the cursor on every exit from the try block, whether by return or
						// by exception.
						AALGlobal.SetMouseCursorToNull();
					}
				}
			}
		}		
	}
}
