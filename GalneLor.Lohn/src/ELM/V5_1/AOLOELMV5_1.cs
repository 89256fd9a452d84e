/*
 * Wraps the remote salary-declaration transmitter calls (ping, interoperability check,
 * declaration, status query and result query) and turns their answers into the application's job
 * and institution records. Each service method checks the settings with ValidateELMEinstellungen
 * where it applies, builds a request, sets the client and server certificates on a new transmitter
 * service object, and reports the outcome through a result structure with an OK flag and an error
 * text. It never reports through exceptions. The status and result answers are then passed to the
 * Verarbeitung methods, which write job-header and per-institution rows and their notification
 * messages. TransmitterInstitutionInStruktur and the Show...Button helpers read those rows back
 * into display structures. The status pass must run before a result query can make sense, because
 * the result and button logic reads the GetStatus state that the status pass stores on each
 * institution row.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using Brirelio.Transmitter._20200220;
using Brirelio.Transmitter._20200220.Reference;
using GalneLor.Lohn.Version_5_1;

namespace GalneLor.Lohn.ELM.V5_1
{

	/// <summary>
	/// Funktionen für das ELM 5.1
	/// </summary>
	public static class AOLOELMV5_1
	{

		#region UserAgent

		/// <summary>
		/// liefert den UserAgent für die Brirelio Serviceaufrufe
		/// </summary>
		/// <returns></returns>
		public static UserAgentType GetUserAgent()
		{
			// The result object exists before the try block, so the caller always gets an instance
			// back. If one of the assignments throws, the fields set before it are kept and the
			// rest stay at their defaults.
			UserAgentType result = new UserAgentType();
			try
			{
				// Producer, name and version are fixed texts that are sent with every request
				// built in this class. Each service method calls this helper rather than caching
				// the user agent.
				result.Producer = "GalneLor AG";
				result.Name = "GalneLor Lohn";
				result.Version = "1.3.6";
				// The text is built with the current culture's decimal separator so that
				// decimal.Parse, which also uses the current culture, reads it the same way on any
				// machine. With a "." separator the text is "5.0", with "," it is "5,0", and both
				// parse to 5.0.
				result.StandardVersion = decimal.Parse(
					"5" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0");
				// The certificate value is sent exactly as written here and is not read from the
				// settings.
				result.Certificate = "9999.99";
			}
			catch (Exception ex)
			{
			}
			// If an exception is thrown, the empty catch above swallows it, so the method returns
			// with whatever fields were set before the failure.
			return result;
		}

		#endregion UserAgent

		#region Ping

		/// <summary>
		/// Ping-Funktion vom Distributor anstoßen
		/// </summary>
		/// <param name="pELMEinstellungen"></param>
		/// <returns></returns>
		public static AOTransStrukELMPing Ping(AOTransStrukELMEinstellungen pELMEinstellungen)
		{
			// Every path returns this object. PingOK is false on validation failure, on the EIV
			// procedure, on a time difference and on any exception. It is true only when the clock
			// check passes.
			AOTransStrukELMPing result = new AOTransStrukELMPing();
			try
			{
				#region Argumente prüfen:

				// For the ping type, ValidateELMEinstellungen checks only the distributor URL.
				// Certificates are required only for the interoperability and declaration types,
				// so a ping can be validated without them.
				string val = ValidateELMEinstellungen(pELMEinstellungen, AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.ping);
				if (!string.IsNullOrEmpty(val))
				{
					result.Fehlermeldung = val;
					result.PingOK = false;
					return result;
				}

				#endregion Argumente prüfen:

				#region Request

				// The request is stored on the result so that the caller can inspect or log
				// exactly what was sent.
				result.Request = new PingRequest();
				// A single timestamp is taken and used both as the client time in the result and
				// as the time in the request. The later clock comparison therefore measures
				// against the same moment that was sent to the server.
				DateTime dNow = DateTime.Now;
				result.SystemzeitClient = dNow;
				result.Request.SystemDateTime = dNow;
				result.Request.UserAgent = GetUserAgent();
				result.Request.MonitoringID = pELMEinstellungen.MonitoringID;

				#endregion Request

				#region Aufruf

				// A new service object is created for each call. No connection or certificate
				// state is kept between calls.
				BrirelioTransmitter20200220 service = new BrirelioTransmitter20200220();
				service.ClientCertificate = pELMEinstellungen.ClientCertification; //Zertifikat für den Zugriff auf den Distributor.
				service.ServerCertificate = pELMEinstellungen.ServiceCertification; // Zertifikat für den Zugriff auf den Service

				// The settings are passed along with the request, so the service call can read its
				// own endpoint data from them. Failures here land in the catch blocks below.
				result.Response = service.Ping(result.Request, pELMEinstellungen);

				#endregion Aufruf

				#region Response auslesen

				// The server time is copied only when a response arrived. Otherwise
				// SystemzeitServer keeps whatever value the result object already had.
				if (result.Response != null)
				{
					result.SystemzeitServer = result.Response.SystemDateTime;
				}

				#region EIV Verfahren

				// The EIV check comes after the service call, so the request is still sent. For
				// this procedure, however, the answer is not evaluated and the ping is reported as
				// not OK with a fixed message.
				if (pELMEinstellungen.ELMVerfahren == AOTransStrukELMEinstellungen.AALStrukELMVerfahren.eiv)
				{
					result.Fehlermeldung = "EIV-Verfahren, daher keine Antwort.";
					result.PingOK = false;
					return result;
				}

				#endregion EIV Verfahren

				#region Systemzeit Client/Server vergleichen

				// This is the difference server minus client in minutes. If SystemzeitServer has
				// no value, GetValueOrDefault yields DateTime.MinValue and the difference is a
				// very large negative number, which fails the check. Example: client 10:00:00 and
				// server 10:01:30 gives 1.5, so the ping fails and the message shows 1.5.
				double diff = result.SystemzeitServer.GetValueOrDefault().Subtract(dNow).TotalMinutes;
				// Any difference of a full minute or more in either direction fails. Differences
				// strictly between -1 and 1, for example 0.75 minutes, pass.
				if (diff >= 1 || diff <= -1)
				{
					StringBuilder sb = new StringBuilder();
					sb.AppendLine(AOResource.VAL_PING_Zeitunderschied01);
					sb.AppendLine("");
					sb.AppendLine(string.Format(AOResource.VAL_PING_Zeitunderschied02, Math.Round(diff, 1)));
					sb.AppendLine("");
					sb.AppendLine(AOResource.VAL_PING_Zeitunderschied03 + ": " + result.SystemzeitClient.ToString());
					sb.AppendLine(AOResource.VAL_PING_Zeitunderschied04 + ": " + result.SystemzeitServer.ToString());
					sb.AppendLine("");
					sb.AppendLine(AOResource.VAL_PING_Zeitunderschied05);
					sb.AppendLine(AOResource.VAL_PING_Zeitunderschied06);
					result.Fehlermeldung = sb.ToString();
					result.PingOK = false;
				}
				else
				{
					// This branch is the only place where PingOK becomes true.
					result.PingOK = true;
				}

				#endregion Systemzeit Client/Server vergleichen

				#endregion Response auslesen

				#region Fehlerfälle

			}
			catch (AggregateException aggregate)
			{
				// An AggregateException is unpacked so that each inner failure gets a message.
				// Flatten also lifts exceptions nested in inner AggregateExceptions, so wrapped
				// service faults are still recognised.
				if (aggregate.InnerExceptions != null && aggregate.InnerExceptions.Count > 0)
				{
					// The loop writes Fehlermeldung for every inner exception. When there are
					// several, the message of the last one handled is what the caller sees.
					foreach (Exception exception in aggregate.Flatten().InnerExceptions)
					{
						// Structured salary-declaration faults are rendered by
						// ShowSalaryDeclarationFault, which builds one text from the fault string,
						// the fault code and every error, warning and info notification.
						if (exception is System.ServiceModel.FaultException<SalaryDeclarationFaultType>)
						{
							System.ServiceModel.FaultException<SalaryDeclarationFaultType> sdFault =
								(System.ServiceModel.FaultException<SalaryDeclarationFaultType>)exception;
							result.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
							result.PingOK = false;
						}
						// An unreachable endpoint often carries the useful socket or HTTP error as
						// its inner exception. Its message is preferred, and the full base
						// exception text is used only when there is no inner exception.
						if (exception is System.ServiceModel.EndpointNotFoundException)
						{
							var msg = string.Empty;
							if (exception.InnerException == null)
							{
								msg = exception.GetBaseException().ToString();
							}
							else
							{
								msg = exception.InnerException.Message.ToString();
							}

							// The message is also written to the global log, because the result
							// structure alone may only be shown to the user.
							AALGlobalLog.Write(TraceLevel.Error, msg);
							result.Fehlermeldung = msg;
							result.PingOK = false;
						}
						else if (exception is System.ServiceModel.FaultException)
						{
							AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString());
							result.Fehlermeldung = exception.Message;
							result.PingOK = false;
						}
						else
						{
							AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString());
							result.Fehlermeldung = exception.Message;
							result.PingOK = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions that are not aggregated, including failures while building the
				// request, are logged with their base exception and reported through the plain
				// exception message.
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
				result.Fehlermeldung = ex.Message;
				result.PingOK = false;
			}

			#endregion Fehlerfälle

			// The result is returned instead of an exception, so callers must read PingOK and
			// Fehlermeldung to learn the outcome.
			return result;
		}

		#endregion Ping

		#region Interoperabilitaet Check

		/// <summary>
		/// Interoperabilitätstest in der Produktion durchführen
		/// </summary>
		/// <param name="pELMEinstellungen"></param>
		/// <returns></returns>
		public static AOTransStrukELMInteroperabilitaet Interoperabilitaet(AOTransStrukELMEinstellungen pELMEinstellungen)
		{
			// InteroperabilitaetOK is set to false on every failure path and to true only when all
			// five response checks pass.
			AOTransStrukELMInteroperabilitaet result = new AOTransStrukELMInteroperabilitaet();

			try
			{
				#region Argumente prüfen:

				// The interoperability type requires the distributor URL and both certificates, so
				// a missing certificate is reported here before any network call.
				string val = ValidateELMEinstellungen(pELMEinstellungen, AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.interoperabilitaet);
				if (!string.IsNullOrEmpty(val))
				{
					result.Fehlermeldung = val;
					result.InteroperabilitaetOK = false;
					return result;
				}

				#endregion Argumente prüfen:

				#region Request

				// The request carries known test values. The server echoes them back in
				// transformed form, and the response block compares the echoes against these
				// values.
				result.Request = new CheckInteroperabilityRequest();
				result.Request.UserAgent = GetUserAgent();
				// The accented capitals test that the character encoding survives the round trip.
				// The server is expected to return this text in lower case.
				result.Request.UmlautString = "ÄËÖÜÁÉÓÚÀÈÒÙÂÊÔÛ"; // Schreibung ohne Underline als Trennzeichen
				// A large first operand with trailing zeros tests how decimals are serialised and
				// computed on the server side.
				result.Request.FirstOperand = 999000000000.00M; // Schreibung mit endungs-0 und decimal-.
				// Formatting with "#.00" and parsing back gives the second operand exactly two
				// decimals. For example, a setting of 12.5 becomes "12.50" and then 12.50. Both
				// the formatting and Convert.ToDecimal use the current culture, so the separator
				// reads back consistently.
				result.Request.SecondOperand = Convert.ToDecimal(pELMEinstellungen.IOPOperand2.ToString("#.00")); // Schreibung mit endungs-0 und decimal-.
				result.Request.MonitoringID = pELMEinstellungen.MonitoringID;
				result.Request.SystemDateTime = DateTime.Now;

				#endregion Request

				#region Aufruf Interoperabilitäts-Check

				// A fresh service object is created with the same certificate setup as in Ping.
				BrirelioTransmitter20200220 service = new BrirelioTransmitter20200220();
				service.ClientCertificate = pELMEinstellungen.ClientCertification; //Zertifikat für den Zugriff auf den Distributor.
				service.ServerCertificate = pELMEinstellungen.ServiceCertification; // Zertifikat für den Zugriff auf den Service

				// A new request object is built from the stored request's fields, so the object
				// sent has exactly the values that the comparison below uses.
				result.Response = service.CheckInteroperability(new CheckInteroperabilityRequest(
					result.Request.UserAgent, result.Request.UmlautString, result.Request.FirstOperand,
					result.Request.SecondOperand, result.Request.SystemDateTime, result.Request.MonitoringID), pELMEinstellungen);

				#endregion Aufruf Interoperabilitäts-Check

				#region Response auslesen

				// As in Ping, the EIV procedure sends the call but skips all evaluation and
				// reports failure with a fixed text.
				if (pELMEinstellungen.ELMVerfahren == AOTransStrukELMEinstellungen.AALStrukELMVerfahren.eiv)
				{
					result.Fehlermeldung = "EIV-Verfahren, daher keine Antwort.";
					result.InteroperabilitaetOK = false;
				}
				else if (result.Response != null)
				{
					// Every failed check appends one "- " line to the builder, so the final
					// message lists all mismatches together rather than only the first one.
					StringBuilder sb = new StringBuilder();
					if (!result.Response.UmlautStringIsCorrect)
					{
						sb.AppendLine("- " + AOResource.VAL_IOP_Umlautstring_nicht_korrekt);
					}
					if (!result.Response.FirstOperandIsCorrect)
					{
						sb.AppendLine("- " + AOResource.VAL_IOP_Erster_Operand_nicht_korrekt);
					}
					// The client checks the returned string itself against the lower-cased
					// original, using the current culture's ToLower. This is separate from the
					// server's own UmlautStringIsCorrect flag above.
					if (!result.Request.UmlautString.ToLower().Equals(result.Response.UmlautString))
					{
						sb.AppendLine("- " + AOResource.VAL_IOP_Umlautstring_Umwandlung_nicht_korrekt);
					}
					// The expected sum and difference are computed locally in decimal and compared
					// exactly. With the example second operand 12.50, the sum must be
					// 999000000012.50 and the difference 998999999987.50.
					if (result.Request.FirstOperand + result.Request.SecondOperand != result.Response.AdditionResult)
					{
						sb.AppendLine("- " + AOResource.VAL_IOP_Summe_nicht_korrekt);
					}
					if (result.Request.FirstOperand - result.Request.SecondOperand != result.Response.SubtractionResult)
					{
						sb.AppendLine("- " + AOResource.VAL_IOP_Differenz_nicht_korrekt);
					}
					// An empty builder means every check passed. If a response arrived and none of
					// the checks failed, this is the only place where the flag becomes true.
					if (string.IsNullOrEmpty(sb.ToString()))
					{
						result.InteroperabilitaetOK = true;
					}
					else
					{
						result.Fehlermeldung = sb.ToString();
						result.InteroperabilitaetOK = false;
					}
				}
				#endregion Response auslesen

				#region Fehlerfälle

			}
			catch (AggregateException aggregate)
			{
				// Inner exceptions are flattened and each one writes the message and resets the
				// flag, so the last inner exception handled decides the text.
				if (aggregate.InnerExceptions != null && aggregate.InnerExceptions.Count > 0)
				{
					// Flatten includes exceptions from nested aggregates, so service faults that
					// were wrapped twice are still matched by type below.
					foreach (Exception exception in aggregate.Flatten().InnerExceptions)
					{
						if (exception is System.ServiceModel.EndpointNotFoundException)
						{
							var msg = string.Empty;
							if (exception.InnerException == null)
							{
								msg = exception.GetBaseException().ToString();
							}
							else
							{
								msg = exception.InnerException.Message.ToString();
							}

							AALGlobalLog.Write(TraceLevel.Error, msg);
							result.Fehlermeldung = msg;
							result.InteroperabilitaetOK = false;
						}
						if (exception is System.ServiceModel.FaultException<SalaryDeclarationFaultType>)
						{
							FaultException<SalaryDeclarationFaultType> sdFault =
								(FaultException<SalaryDeclarationFaultType>)exception;
							result.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
							result.InteroperabilitaetOK = false;
						}
						else
						{
							AALGlobalLog.Write(TraceLevel.Error, exception.GetBaseException().ToString());
							result.Fehlermeldung = exception.Message;
							result.InteroperabilitaetOK = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions that are not aggregated, for example failures while building the
				// request, end up here and are reported with their plain message.
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
				result.Fehlermeldung = ex.Message;
				result.InteroperabilitaetOK = false;
			}

			#endregion Fehlerfälle

			return result;
		}

		#endregion Interoperabilitaet Check

		#region DeclareSalary

		public static AOTransStrukELMDeclareSalary DeclareSalary(AOTransStrukELMEinstellungen pELMEinstellungen)
		{
			// For this method, the DeclareSalaryOK flag is decided only in the finally block, from
			// whether Fehlermeldung stayed empty.
			AOTransStrukELMDeclareSalary result = new AOTransStrukELMDeclareSalary();
			DeclareSalaryResponse response = null;
			DeclareSalaryRequest request = null;

			try
			{
				#region Argumente prüfen:

				// The declaration type requires the URL, both certificates and either an XML
				// stream or an XML file path, so a declaration with no source data stops here.
				string val = ValidateELMEinstellungen(pELMEinstellungen, AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.lohnmeldung);
				if (!string.IsNullOrEmpty(val))
				{
					result.Fehlermeldung = val;
					result.DeclareSalaryOK = false;
					return result;
				}

				#endregion Argumente prüfen:

				#region Request

				// This placeholder is replaced below by the request that is deserialised from the
				// prepared XML.
				DeclareSalaryRequest req = new DeclareSalaryRequest();


				// The declaration body is not assembled in code. It comes entirely from the
				// prepared XML document, which the utility object converts into a
				// DeclareSalaryRequest.
				Utils20200220 xy = new Utils20200220();
				// An in-memory stream takes priority. The file path is read only when no stream is
				// set.
				if (pELMEinstellungen.XMLStream == null)
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.Load(pELMEinstellungen.XMLDateiPfadUndName);
					req = xy.GetType<DeclareSalaryRequest>(xmlDoc);
				}
				else
				{
					XmlDocument xmlDoc = new XmlDocument();
					// The stream is rewound before loading because the same stream is read again
					// by the status and result queries. Without the Seek, a second load would
					// start at the end of the stream. The stream must therefore support seeking.
					pELMEinstellungen.XMLStream.Seek(0, SeekOrigin.Begin);
					xmlDoc.Load(pELMEinstellungen.XMLStream);
					req = xy.GetType<DeclareSalaryRequest>(xmlDoc);
				}
				// The monitoring ID from the settings overrides whatever value the XML contained,
				// so all calls in one session share the configured ID.
				req.RequestContext.MonitoringID = pELMEinstellungen.MonitoringID;
				#endregion Request

				#region Aufruf DeclareSalary

				// The certificates are set on a fresh service object for this call, as in the
				// other service methods.
				BrirelioTransmitter20200220 service = new BrirelioTransmitter20200220();
				service.ClientCertificate = pELMEinstellungen.ClientCertification; //Zertifikat für den Zugriff auf den Distributor.
				service.ServerCertificate = pELMEinstellungen.ServiceCertification; // Zertifikat für den Zugriff auf den Service

				// Any fault from the call goes to the catch blocks. The response is kept in a
				// local variable so that the finally block can attach it even after an error.
				response = service.DeclareSalary(req, pELMEinstellungen);

				#endregion Aufruf DeclareSalary

				#region Response auslesen

				// A non-null response only adds an informational text. Success itself is decided
				// later in the finally block from the absence of an error message.
				if (response != null)
				{
					result.Meldung = "Die Lohnmeldungübermittlung wurde erfolgreich beendet."; // end user info only
				}


				#endregion Response auslesen

				#region Fehlerfälle

			}
			catch (AggregateException aggregate)
			{
				// Each inner exception is mapped to a short title (Fehlertitel) and a message
				// text. With several inner exceptions, the last one handled determines both
				// values.
				if (aggregate.InnerExceptions != null && aggregate.InnerExceptions.Count > 0)
				{
					foreach (Exception exception in aggregate.Flatten().InnerExceptions)
					{
						// Typed salary-declaration faults get the formatted notification text from
						// ShowSalaryDeclarationFault.
						if (exception is System.ServiceModel.FaultException<SalaryDeclarationFaultType>)
						{
							FaultException<SalaryDeclarationFaultType> sdFault =
								(FaultException<SalaryDeclarationFaultType>)exception;
							result.Fehlertitel = "SalaryDeclarationFault";
							result.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
						}
						else if (exception is System.ServiceModel.Security.MessageSecurityException)
						{
							// A message-level security failure, such as a certificate rejected
							// during the exchange, is reported under its own title with the raw
							// message.
							result.Fehlertitel = "Transmission error";
							result.Fehlermeldung = exception.Message;
						}
						else if (exception is System.ServiceModel.FaultException<SalaryDeclarationFaultType>)
						{
							FaultException<SalaryDeclarationFaultType> sdFault =
								(FaultException<SalaryDeclarationFaultType>)exception;
							result.Fehlertitel = "SalaryDeclarationFault";
							result.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
							result.SalaryDeclarationFault = sdFault;
						}
						else if (exception is System.ServiceModel.EndpointNotFoundException)
						{
							// As in Ping, the inner exception of an endpoint failure usually names
							// the real connection problem, so its message is used when it exists.
							var msg = string.Empty;
							if (exception.InnerException == null)
							{
								msg = exception.GetBaseException().ToString();
							}
							else
							{
								msg = exception.InnerException.Message.ToString();
							}

							result.Fehlertitel = "EndpointNotFoundException";
							result.Fehlermeldung = msg;
						}
						else if (exception is System.ServiceModel.FaultException)
						{
							// Other SOAP faults prefer the inner exception's message when there is
							// one, and otherwise use the fault's own message.
							var msg = string.Empty;
							if (exception.InnerException != null)
							{
								msg = exception.InnerException.Message;
							}
							else
							{
								msg = exception.Message;
							}

							result.Fehlertitel = "SOAPFault";
							result.Fehlermeldung = msg;
						}
						else if (exception is System.Xml.Schema.XmlSchemaValidationException)
						{
							// Schema validation errors are raised when XML does not match its
							// schema. They are reported unchanged so that the user sees which
							// element failed.
							result.Fehlertitel = "Validation Exception";
							result.Fehlermeldung = exception.Message;
						}
						else if (exception is System.Reflection.TargetInvocationException)
						{
							result.Fehlertitel = "Exception";
							result.Fehlermeldung = exception.Message;
						}
						else
						{
							// Any other inner exception also prefers its inner message, because
							// reflection and serialisation layers often wrap the real cause.
							var msg = string.Empty;
							if (exception.InnerException != null)
							{
								msg = exception.InnerException.Message;
							}
							else
							{
								msg = exception.Message;
							}

							result.Fehlertitel = "Exception";
							result.Fehlermeldung = msg;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// This branch also catches exceptions from loading or deserialising the XML,
				// because those run inside the try block before the service call.
				var msg = string.Empty;
				if (ex.InnerException != null)
				{
					msg = ex.InnerException.Message;
				}
				else
				{
					msg = ex.Message;
				}

				result.Fehlertitel = "Exception";
				result.Fehlermeldung = msg;
			}
			finally
			{
				// The finally block runs on every path, including the early return after a
				// validation failure. The result therefore always carries the request and response
				// fields and a decided OK flag.
				result.Request = request;
				result.Response = response;

				// Success means only that no message was set. Any path that leaves Fehlermeldung
				// empty counts as OK, and every failure is also written to the global log here.
				if (string.IsNullOrEmpty(result.Fehlermeldung))
				{
					result.DeclareSalaryOK = true;
				}
				else
				{
					AALGlobalLog.Write(TraceLevel.Error, result.Fehlermeldung);
					result.DeclareSalaryOK = false;
				}
			}


			#endregion Fehlerfälle

			return result;
		}

		#endregion DeclareSalary

		#region GetStatusFromDeclareSalaryOK

		public static AOTransStrukELMGetStatusFromDeclareSalary GetStatusFromDeclareSalary(AOTransStrukELMEinstellungen pELMEinstellungen
			, string pResponseJobKey)
		{
			// The result is returned with its flag decided in the finally block. The Meldung text
			// tells the caller which of three states the job is in.
			AOTransStrukELMGetStatusFromDeclareSalary result = new AOTransStrukELMGetStatusFromDeclareSalary();
			GetStatusFromDeclareSalaryRequest request = null;
			GetStatusFromDeclareSalaryResponse response = null;
			DeclareSalaryRequest req = null;

			// The utility object turns the stored declaration XML back into a request object, so
			// that its request context can be reused for the status query.
			Utils20200220 xy = new Utils20200220();

			try
			{
				#region Argumente prüfen:

				// An empty job key returns early. That return still runs the finally block, which
				// sets Request and Response to null and, because no error message was set, sets
				// the OK flag to true.
				if (string.IsNullOrEmpty(pResponseJobKey))
				{
					return result;
				}

				#endregion Argumente prüfen:

				#region XMLRequest von DeclareSalary

				// No validation call is made here. Either XMLStream or XMLDateiPfadUndName must
				// still be set from the declaration step, otherwise loading throws and the catch
				// block reports the failure.
				if (pELMEinstellungen.XMLStream == null)
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.Load(pELMEinstellungen.XMLDateiPfadUndName);
					req = xy.GetType<DeclareSalaryRequest>(xmlDoc);
				}
				else
				{
					XmlDocument xmlDoc = new XmlDocument();
					// The shared stream is rewound before it is read again, because an earlier
					// load leaves its position at the end.
					pELMEinstellungen.XMLStream.Seek(0, SeekOrigin.Begin);
					xmlDoc.Load(pELMEinstellungen.XMLStream);
					req = xy.GetType<DeclareSalaryRequest>(xmlDoc);
				}
				// As in DeclareSalary, the configured monitoring ID replaces the one from the XML.
				req.RequestContext.MonitoringID = pELMEinstellungen.MonitoringID;
				RequestContextType reqContext = req.RequestContext;
				// The query reuses the declaration's request context but gets a new GUID as
				// RequestID, so each status query is sent with its own request ID.
				reqContext.RequestID = Guid.NewGuid().ToString();
				#endregion XMLRequest von DeclareSalary

				#region Request

				// The job key identifies on the server the declaration whose status is being
				// queried. It is passed unchanged.
				request = new GetStatusFromDeclareSalaryRequest(reqContext, pResponseJobKey);

				#endregion Request

				#region Aufruf GetStatusFromDeclareSalary

				BrirelioTransmitter20200220 service = new BrirelioTransmitter20200220();
				service.ClientCertificate = pELMEinstellungen.ClientCertification; //Zertifikat für den Zugriff auf den Distributor.
				service.ServerCertificate = pELMEinstellungen.ServiceCertification; // Zertifikat für den Zugriff auf den Service

				// The settings are passed with the request as in the other calls. Faults go to the
				// catch blocks below, and the response is kept for the finally block.
				response = service.GetStatusFromDeclareSalary(request, pELMEinstellungen);

				#endregion Aufruf GetStatusFromDeclareSalary

				#region Response auslesen

				// A missing response and an unfinished job with a non-empty plausibility state
				// both produce the same not-finished message.
				if (response != null)
				{
					// A finished job wins over everything else. Only for an unfinished job does
					// the code look at PlausibilityState.
					if (response.JobFinished) //entspricht xs:Choice JobState
					{
						result.Meldung = AOResource.TXT_ELM_Statusabfrage_erfolgreich_beendet;
					}
					else if (response.PlausibilityState.Item.GetType() == typeof(EmptyType))
					{
						result.Meldung = AOResource.TXT_ELM_Distributor_Validierungs_Plausibilitaetspruefung_nicht_abgeschlossen;
					}
					else
					{
						result.Meldung = AOResource.TXT_ELM_Statusabfrage_nicht_erfolgreich_beendet1;
					}
				}
				else
				{
					result.Meldung = AOResource.TXT_ELM_Statusabfrage_nicht_erfolgreich_beendet1;
				}

				#endregion Response auslesen

				#region Fehlerfälle

			}
			catch (AggregateException aggregate)
			{
				// Each inner exception sets Fehlertitel and Fehlermeldung. With several inner
				// exceptions, the last one handled decides what the caller sees.
				if (aggregate.InnerExceptions != null && aggregate.InnerExceptions.Count > 0)
				{
					foreach (Exception exception in aggregate.Flatten().InnerExceptions)
					{
						if (exception is System.ServiceModel.FaultException<SalaryDeclarationFaultType>)
						{
							FaultException<SalaryDeclarationFaultType> sdFault =
								(FaultException<SalaryDeclarationFaultType>)exception;
							result.Fehlertitel = "SalaryDeclarationFault";
							result.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
						}
						else if (exception is System.ServiceModel.FaultException<GalneLor.Lohn.Version_4.SalaryDeclarationFaultType>)
						{
							FaultException<SalaryDeclarationFaultType> sdFault =
								(FaultException<SalaryDeclarationFaultType>)exception;
							result.Fehlertitel = "SalaryDeclarationFault";
							result.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
							result.SalaryDeclarationFault = sdFault;
						}
						else if (exception is System.ServiceModel.FaultException)
						{
							var msg = string.Empty;
							if (exception.InnerException != null)
							{
								msg = exception.InnerException.Message;
							}
							else
							{
								msg = exception.Message;
							}

							result.Fehlertitel = "SOAPFault";
							result.Fehlermeldung = msg;
						}
						else if (exception is System.Xml.Schema.XmlSchemaValidationException)
						{
							result.Fehlertitel = "Validation Exception";
							result.Fehlermeldung = exception.Message;
						}
						else if (exception is System.ServiceModel.EndpointNotFoundException)
						{
							var msg = string.Empty;
							if (exception.InnerException == null)
							{
								msg = exception.GetBaseException().ToString();
							}
							else
							{
								msg = exception.InnerException.Message.ToString();
							}

							result.Fehlertitel = "EndpointNotFoundException";
							result.Fehlermeldung = msg;
						}
						else
						{
							result.Fehlertitel = "Exception";
							result.Fehlermeldung = exception.Message;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions that are not aggregated, such as XML load failures, are reported only
				// with their plain message.
				result.Fehlertitel = "Exception";
				result.Fehlermeldung = ex.Message;
			}
			finally
			{
				// The finally block attaches the status request and response even when the call
				// failed. It also decides the OK flag from Fehlermeldung and logs any message.
				result.Request = request;
				result.Response = response;
				if (string.IsNullOrEmpty(result.Fehlermeldung))
				{
					result.GetStatusFromDeclareSalaryOK = true;
				}
				else
				{
					result.GetStatusFromDeclareSalaryOK = false;
					AALGlobalLog.Write(TraceLevel.Error, result.Fehlermeldung);
				}
			}


			#endregion Fehlerfälle

			return result;
		}

		#endregion GetStatusFromDeclareSalaryOK

		#region GetResultFromDeclareSalary

		public static AOTransStrukELMGetResultFromDeclareSalary GetResultFromDeclareSalary(AOTransStrukELMEinstellungen pELMEinstellungen
			, DomainIdentificationType pDomainIdentification)
		{
			// The structure matches GetStatusFromDeclareSalary, except that the query is keyed by
			// a domain identification instead of a job key.
			AOTransStrukELMGetResultFromDeclareSalary result = new AOTransStrukELMGetResultFromDeclareSalary();
			GetResultFromDeclareSalaryRequest request = null;
			GetResultFromDeclareSalaryResponse response = null;
			DeclareSalaryRequest req = null;
			try
			{
				#region XMLRequest von DeclareSalary

				// The declaration XML is reloaded on each result query so that its request context
				// can be reused, with the stream taking priority over the file path.
				Utils20200220 xy = new Utils20200220();
				if (pELMEinstellungen.XMLStream == null)
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.Load(pELMEinstellungen.XMLDateiPfadUndName);
					req = xy.GetType<DeclareSalaryRequest>(xmlDoc);
				}
				else
				{
					XmlDocument xmlDoc = new XmlDocument();
					pELMEinstellungen.XMLStream.Seek(0, SeekOrigin.Begin);
					xmlDoc.Load(pELMEinstellungen.XMLStream);
					req = xy.GetType<DeclareSalaryRequest>(xmlDoc);
				}
				// The monitoring ID from the settings replaces the XML value, and the fresh
				// RequestID below gives this query its own request ID.
				req.RequestContext.MonitoringID = pELMEinstellungen.MonitoringID;
				RequestContextType reqContext = req.RequestContext;
				reqContext.RequestID = Guid.NewGuid().ToString();
				#endregion XMLRequest von DeclareSalary

				#region Request

				// The domain identification is passed unchanged. It selects on the server which
				// domain's result is returned.
				request = new GetResultFromDeclareSalaryRequest(reqContext, pDomainIdentification);

				#endregion Request

				#region Aufruf GetResultFromDeclareSalary

				BrirelioTransmitter20200220 service = new BrirelioTransmitter20200220();
				service.ClientCertificate = pELMEinstellungen.ClientCertification; //Zertifikat für den Zugriff auf den Distributor.
				service.ServerCertificate = pELMEinstellungen.ServiceCertification; // Zertifikat für den Zugriff auf den Service

				// The settings travel with the request. Faults are handled in the catch blocks,
				// and the response is kept for the finally block.
				response = service.GetResultFromDeclareSalary(request, pELMEinstellungen);

				#endregion Aufruf GetResultFromDeclareSalary

				#region Response auslesen

				// A missing response is the only non-exception failure here. Because it sets
				// Fehlermeldung, the finally block reports the query as not OK.
				if (response == null)
				{
					result.Fehlermeldung = "Die Resultabfrage der Lohnmeldungübermittlung wurde nicht erfolgreich beendet.";
				}


				#endregion Response auslesen

				#region Fehlerfälle

			}
			catch (AggregateException aggregate)
			{
				// Only the structured fault branch also stores the fault object on the result, so
				// that callers can read its notifications directly.
				if (aggregate.InnerExceptions != null && aggregate.InnerExceptions.Count > 0)
				{
					foreach (Exception exception in aggregate.Flatten().InnerExceptions)
					{
						if (exception is System.ServiceModel.FaultException<SalaryDeclarationFaultType>)
						{
							FaultException<SalaryDeclarationFaultType> sdFault =
								(FaultException<SalaryDeclarationFaultType>)exception;
							result.Fehlertitel = "SalaryDeclarationFault";
							result.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
							result.SalaryDeclarationFault = sdFault;
						}
						else if (exception is System.ServiceModel.FaultException)
						{
							var msg = string.Empty;
							if (exception.InnerException != null)
							{
								msg = exception.InnerException.Message;
							}
							else
							{
								msg = exception.Message;
							}

							result.Fehlertitel = "SOAPFault";
							result.Fehlermeldung = msg;
						}
						else if (exception is System.Xml.Schema.XmlSchemaValidationException)
						{
							result.Fehlertitel = "Validation Exception";
							result.Fehlermeldung = exception.Message;
						}
						else if (exception is System.ServiceModel.EndpointNotFoundException)
						{
							var msg = string.Empty;
							if (exception.InnerException == null)
							{
								msg = exception.GetBaseException().ToString();
							}
							else
							{
								msg = exception.InnerException.Message.ToString();
							}

							result.Fehlertitel = "EndpointNotFoundException";
							result.Fehlermeldung = msg;
						}
						else
						{
							result.Fehlertitel = "Exception";
							result.Fehlermeldung = exception.Message;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors that are not aggregated keep only their message text, and the title marks
				// them as a generic exception.
				result.Fehlertitel = "Exception";
				result.Fehlermeldung = ex.Message;
			}
			finally
			{
				// The finally block decides the OK flag and logs the message in the same way as
				// the status query.
				result.Request = request;
				result.Response = response;
				if (string.IsNullOrEmpty(result.Fehlermeldung))
				{
					result.GetResultFromDeclareSalaryOK = true;
				}
				else
				{
					result.GetResultFromDeclareSalaryOK = false;
					AALGlobalLog.Write(TraceLevel.Error, result.Fehlermeldung);
				}
			}


			#endregion Fehlerfälle

			return result;
		}

		#endregion GetResultFromDeclareSalary

		#region ShowSalaryDeclarationFault

		/// <summary>
		/// liefert die Fehlermeldungen
		/// </summary>
		/// <param name="notifications"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		private static string GetNotifications(List<NotificationType> notifications, string type)
		{
			// Each notification produces four lines: the given type label, then the quality level,
			// the description and the description code. For example, two error notifications give
			// eight lines, each block starting with "Type: Error".
			StringBuilder sb = new StringBuilder();
			// The list must not be null, because foreach would throw. ShowSalaryDeclarationFault
			// checks each list before calling this helper. An empty list yields an empty string.
			foreach (NotificationType notification in notifications)
			{
				sb.AppendLine("Type: " + type);
				sb.AppendLine("Notification.QualityLevel: " + notification.QualityLevel);
				sb.AppendLine("Notification.Description: " + notification.Description);
				sb.AppendLine("Notification.DescriptionCode: " + notification.DescriptionCode.ToString());
			}

			// The blocks are joined without separator lines, so each new block starts at its
			// "Type:" line.
			return sb.ToString();
		}

		/// <summary>
		/// Texte formatieren von SalaryDeclarationFault auf Variable (SalaryDeclaration 1.1)
		/// </summary>
		/// <param name="sdFault"></param>
		private static string ShowSalaryDeclarationFault(System.ServiceModel.FaultException<SalaryDeclarationFaultType> sdFault)
		{
			// The returned text always starts with the fault message. The code and the
			// notification blocks are added only when FaultState is present.
			string msg = string.Empty;
			// The fault's Detail is read without a null check, so this helper expects a typed
			// fault that carries its detail object.
			SalaryDeclarationFaultType detailFault = sdFault.Detail;
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("FaultString: " + sdFault.Message);
			// Without a fault state, only the FaultString line is returned.
			if (detailFault.FaultState != null)
			{
				sb.AppendLine("FaultState.Code: " + detailFault.FaultState.Code.ToString());
				if (detailFault.FaultState.Error != null)
				{
					sb.Append(GetNotifications(detailFault.FaultState.Error, "Error"));
				}
				if (detailFault.FaultState.Warning != null)
				{
					sb.Append(GetNotifications(detailFault.FaultState.Warning, "Warning"));
				}
				if (detailFault.FaultState.Info != null)
				{
					sb.Append(GetNotifications(detailFault.FaultState.Info, "Info"));
				}
			}

			return sb.ToString();
		}

		#endregion ShowSalaryDeclarationFault

		#region Property Functions

		/// <summary>
		/// ELM-Einstellungen prüfen, diese müssen dann ausgefüllt sein.
		/// </summary>
		/// <param name="pELMEinstellungen"></param>
		/// <param name="pFunktionsTyp"></param>
		/// <returns></returns>
		public static string ValidateELMEinstellungen(AOTransStrukELMEinstellungen pELMEinstellungen, AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp pFunktionsTyp)
		{
			// The result is empty when validation passes. An empty string is also what callers use
			// to decide that they may proceed.
			string result = string.Empty;
			StringBuilder sb = new StringBuilder();
			try
			{
				// A null settings object adds no messages and returns an empty string, the same
				// answer as for valid settings. Callers then fail later inside their own try
				// blocks when they read the settings.
				if (pELMEinstellungen != null)
				{
					// The distributor URL is required for every function type, including ping.
					if (string.IsNullOrEmpty(pELMEinstellungen.URLDistributor))
					{
						sb.AppendLine("- " + AOResource.VAL_ELMEinstellungen_URL_Muss);
					}
					// Both certificates are required only for the interoperability check and the
					// salary declaration. A ping passes validation without them.
					if (pFunktionsTyp == AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.interoperabilitaet
						|| pFunktionsTyp == AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.lohnmeldung)
					{
						if (pELMEinstellungen.ClientCertification == null)
						{
							sb.AppendLine("- " + AOResource.VAL_ELMEinstellungen_ClientCertificate_Muss);
						}
						if (pELMEinstellungen.ServiceCertification == null)
						{
							sb.AppendLine("- " + AOResource.VAL_ELMEinstellungen_ServiceCertificate_Muss);
						}
					}
					// A declaration needs at least one XML source. The check fails only when both
					// the stream and the file path are missing. Example: a declaration with no
					// URL, no client certificate and no XML gives three "- " lines.
					if (pFunktionsTyp == AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.lohnmeldung
						&& pELMEinstellungen.XMLStream == null
						&& string.IsNullOrEmpty(pELMEinstellungen.XMLDateiPfadUndName))
					{
						sb.AppendLine("- " + AOResource.VAL_ELMEinstellungen_PfadDateinameXML_Muss);
					}
					// Each problem is one line, so the caller can show the whole list at once.
					result = sb.ToString();
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}

			return result;
		}

		/// <summary>
		/// konvertieren des ENUM in ein Text für die Usability.
		/// </summary>
		/// <param name="pQualityLevel"></param>
		/// <returns></returns>
		public static string QualityLevelConverter(QualityLevelType pQualityLevel)
		{
			// QualityLevelConverter maps the four known quality levels to resource texts. Any
			// other value returns an empty string, which is also the result when an exception is
			// logged.
			string result = string.Empty;
			try
			{
				// The result is stored in the quality-level column of both job-header and
				// institution messages, so changes to these texts affect the stored data.
				if (pQualityLevel == QualityLevelType.validation)
				{
					result = AOResource.TXT_Validierung;
				}
				else if (pQualityLevel == QualityLevelType.plausibilisation)
				{
					result = AOResource.TXT_Plausibilisierung;
				}
				else if (pQualityLevel == QualityLevelType.acception)
				{
					result = AOResource.TXT_Akzeptierung;
				}
				else if (pQualityLevel == QualityLevelType.commentary)
				{
					result = AOResource.TXT_Kommentar;
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
			return result;
		}

		#endregion Property Functions

		#region Verarbeitung

		/// <summary>
		/// Verarbeitung für GetStatus für die Institutionen in der MLOTransmitterJobDetailInstitution-Tabelle.
		/// </summary>
		/// <param name="pTransmitterJobKopf"></param>
		/// <param name="pPlausibleNotifications"></param>
		/// <param name="pVerarbeitungsDatum"></param>
		/// <returns></returns>
		public static void VerarbeitungGetStatusAlleInstitutionen(AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
		{
			// Exceptions in the header part are logged and swallowed. The method returns nothing,
			// so callers cannot tell whether storing succeeded.
			try
			{
				// Both arguments must be present, otherwise the method does nothing at all, not
				// even deleting the old messages.
				if (pTransmitterJobKopf != null && pPlausibleNotifications != null)
				{
					// This method opens its own tenant payroll context and shares it with the four
					// per-institution passes below, which all save through it.
					using (AOMandantLohnContextCore ctxMandantLohn = new AOMandantLohnContextCore(
						AALGlobal.GLDatenbankMandantConnectionString))
					{
						// The connection is checked or opened before the delete, so the first
						// database operation does not fail on a closed connection.
						AOMandantLohnContextCore.CheckDbConnectionOpen(ctxMandantLohn);

						//alte Meldungen löschen
						AMADBLOTransmitterJobKopfMeldung.Loeschen(ctxMandantLohn, pTransmitterJobKopf);
						// The old header messages are deleted and saved before the new ones are
						// inserted. Each status run therefore replaces the job's warnings and
						// infos instead of adding duplicates.
						ctxMandantLohn.SaveChanges();

						#region Job Warnungen speichern

						// Each warning becomes a header message row with the job's year and job
						// ID. SaveChanges runs after every insert, so rows already written stay
						// stored if a later one fails.
						if (pPlausibleNotifications.Warning != null)
						{
							var warning = new List<NotificationType>(pPlausibleNotifications.Warning);
							foreach (NotificationType war in warning)
							{
								// The message type marks the row as a warning. The quality level
								// is turned into a display text by QualityLevelConverter.
								AMAMOLOTransmitterJobKopfMeldung tMgs = new AMAMOLOTransmitterJobKopfMeldung();
								tMgs.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
								tMgs.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
								tMgs.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung;
								tMgs.AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(war.QualityLevel);
								tMgs.AMATKMCode = war.DescriptionCode;
								tMgs.AMATKMBeschreibung = war.Description;
								AMADBLOTransmitterJobKopfMeldung.Insert(ctxMandantLohn, tMgs);
								ctxMandantLohn.SaveChanges();
							}
						}

						#endregion Job Warnungen speichern

						#region Job Infos speichern

						// Infos are stored like warnings, differing only in the message type.
						if (pPlausibleNotifications.Info != null)
						{
							var info = new List<NotificationType>(pPlausibleNotifications.Info);
							foreach (NotificationType inf in info)
							{
								AMAMOLOTransmitterJobKopfMeldung tMgs = new AMAMOLOTransmitterJobKopfMeldung();
								tMgs.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
								tMgs.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
								tMgs.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info;
								tMgs.AMATKMQualitaetsStufe = AOLOELMV5_1.QualityLevelConverter(inf.QualityLevel);
								tMgs.AMATKMCode = inf.DescriptionCode;
								tMgs.AMATKMBeschreibung = inf.Description;
								AMADBLOTransmitterJobKopfMeldung.Insert(ctxMandantLohn, tMgs);
								ctxMandantLohn.SaveChanges();
							}
						}

						#endregion Job Infos speichern

						//Jobstati pro Versicherung prüfen und speichern. Und nur wenn es noch nichts vorhanden ist, ansonsten hat man es nie korrigiert beim XML Versand.
						if (pPlausibleNotifications.JobState != null)
						{
							// The four passes run in a fixed order over the same context. Each has
							// its own try/catch, so a failure in one pass is logged and does not
							// stop the passes after it.
							VerarbeitungGetStatusInstitutionen(ctxMandantLohn, pTransmitterJobKopf, pPlausibleNotifications, pVerarbeitungsDatum);
							VerarbeitungGetStatusInstitutionenTax(ctxMandantLohn, pTransmitterJobKopf, pPlausibleNotifications, pVerarbeitungsDatum);
							VerarbeitungGetStatusInstitutionenStatistik(ctxMandantLohn, pTransmitterJobKopf, pPlausibleNotifications, pVerarbeitungsDatum);
							VerarbeitungGetStatusInstitutionenQST(ctxMandantLohn, pTransmitterJobKopf, pPlausibleNotifications, pVerarbeitungsDatum);
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
		}

		/// <summary>
		/// Verarbeitung für GetStatus für die Institutionen in der MLOTransmitterJobDetailInstitution-Tabelle.
		/// </summary>
		/// <param name="pTransmitterJobKopf"></param>
		/// <param name="pPlausibleNotifications"></param>
		/// <param name="pVerarbeitungsDatum"></param>
		/// <returns></returns>
		public static void VerarbeitungGetStatusInstitutionen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
		{
			// fault and succ are set by the Error and Success branches and then read by
			// InsertInstitutionMeldung after the row is saved.
			FaultStateType fault = null;
			ResponseStateType succ = null;
			try
			{
				if (pTransmitterJobKopf != null && pPlausibleNotifications != null
					&& pPlausibleNotifications.JobState != null)
				{
					// The six social-insurance state lists are merged into one list so that all of
					// them go through the same per-item logic. Each list that is null is skipped.
					List<WorkingStateMultiType> multiWorkingState = new List<WorkingStateMultiType>();
					if (pPlausibleNotifications.JobState.AHVAVS != null)
					{
						multiWorkingState.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.AHVAVS));
					}
					if (pPlausibleNotifications.JobState.UVGLAA != null)
					{
						multiWorkingState.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.UVGLAA));
					}
					if (pPlausibleNotifications.JobState.UVGZLAAC != null)
					{
						multiWorkingState.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.UVGZLAAC));
					}
					if (pPlausibleNotifications.JobState.KTGAMC != null)
					{
						multiWorkingState.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.KTGAMC));
					}
					if (pPlausibleNotifications.JobState.BVGLPP != null)
					{
						multiWorkingState.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.BVGLPP));
					}
					if (pPlausibleNotifications.JobState.FAKCAF != null)
					{
						multiWorkingState.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.FAKCAF));
					}
					// multiWorkingState is always created above, so this check always passes. An
					// empty merged list simply skips the loop.
					if (multiWorkingState != null)
					{
						foreach (WorkingStateMultiType item in multiWorkingState)
						{
							// The institution reference is shortened by the shared helper and
							// converted to an integer. The result is used as the institution ID
							// when looking up the row for this job and year.
							Int32 institutionID = Convert.ToInt32(AOLOViewgenShared.IDRefCut(item.institutionIDRef));
							// An existing row is updated in the branch below. Otherwise a new row
							// is created in the else branch.
							AMAMOLOTransmitterJobInstitution tIns = AMADBLOTransmitterJobInstitution.SelectOne(pContextMandantLohn, pTransmitterJobKopf.AMAKJJahr, pTransmitterJobKopf.AMATKJobID, institutionID);
							// For an existing row, the answer is applied only while the stored
							// GetStatus state is InVerarbeitung. Rows that already hold a final
							// state are not overwritten when the status is queried again.
							if (tIns != null)
							{
								//nur wenn ein Finaler-Status da ist.
								if (tIns.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung
									&& (item.ItemElementName == ItemChoiceType9.Success
									|| item.ItemElementName == ItemChoiceType9.Error
									|| item.ItemElementName == ItemChoiceType9.Ignored
									|| item.ItemElementName == ItemChoiceType9.Processing))
								{
									// The query date is stored for every accepted answer,
									// including Processing. For Processing nothing else changes,
									// so the row stays InVerarbeitung and is picked up again on
									// the next query.
									tIns.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;
									//prüfen ob ProcessingResponse
									if (item.ItemElementName != ItemChoiceType9.Processing)
									{
										//ErrorResponse
										if (item.ItemElementName == ItemChoiceType9.Error)
										{
											// An error answer sets the Fehler state and keeps the
											// end-user and detail texts. The fault code and fault
											// state are taken only when FaultInformation and its
											// FaultState are both present.
											ErrorResponseType errResponse = (ErrorResponseType)item.Item;
											tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
											tIns.AMATIFehlermeldung = errResponse.EndUserInformation;
											tIns.AMATIFehlermeldungDetail = errResponse.DetailInformation;
											if (errResponse.FaultInformation != null && errResponse.FaultInformation.FaultState != null)
											{
												tIns.AMATIResponseFaultCode = AOUTools.EnumToDescription(errResponse.FaultInformation.FaultState.Code);
												fault = errResponse.FaultInformation.FaultState;
											}
										}
										else if (item.ItemElementName == ItemChoiceType9.Ignored)
										{
											// An Ignored answer is stored as AnforderungAnhaenge
											// and carries no messages.
											tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AnforderungAnhaenge;
										}
										else if (item.ItemElementName == ItemChoiceType9.Success)
										{
											// A success answer marks GetStatus as AbgeschlossenOK
											// and resets the result state to NichtErfragt. That
											// pair is what the Freigeben and Resultatsabfrage
											// buttons test for.
											SuccessResponseType succResponse = (SuccessResponseType)item.Item;
											tIns.AMATIResponseFaultCode = AOUTools.EnumToDescription(succResponse.ResponseState.Code);
											succ = succResponse.ResponseState;
											tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK;
											tIns.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt;
											// CompletionAndResult supplies key, password, URL and
											// expiry and marks the institution as one that needs a
											// release. The UI then offers the Freigeben button.
											if (succResponse.CompletionAndResult != null)
											{
												tIns.AMATIFreigabeKey = succResponse.CompletionAndResult.Credentials.Key;
												tIns.AMATIFreigabePasswort = succResponse.CompletionAndResult.Credentials.Password;
												tIns.AMATIFreigabeURL = succResponse.CompletionAndResult.Completion.Url;
												tIns.AMATIFreigabeBisDatum = succResponse.CompletionAndResult.Completion.ExpiryDate;
												tIns.AMATIInstitutionMitFreigabe = true;
											}
											// Result is applied after CompletionAndResult. If both
											// are present, Result's key and password overwrite the
											// earlier ones and the release flag ends up false,
											// while URL and expiry from CompletionAndResult
											// remain.
											if (succResponse.Result != null)
											{
												tIns.AMATIFreigabeKey = succResponse.Result.Credentials.Key;
												tIns.AMATIFreigabePasswort = succResponse.Result.Credentials.Password;
												tIns.AMATIInstitutionMitFreigabe = false;
											}
										}
									}
									// The row is written and saved before its messages are
									// inserted. InsertInstitutionMeldung then stores the messages
									// through its own contexts, keyed by this row's IDs.
									AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, tIns, false);
									pContextMandantLohn.SaveChanges();

									//nur diese Statusmeldungen weitergeben
									if (item.ItemElementName == ItemChoiceType9.Success)
									{
										// Only success and error answers produce institution
										// messages. Processing and Ignored leave no message rows.
										InsertInstitutionMeldung(tIns, succ, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
									}
									else if (item.ItemElementName == ItemChoiceType9.Error)
									{
										InsertInstitutionMeldung(tIns, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
									}
								}
							}
							else
							{
								// A row is created only for the four known answer kinds. Any other
								// kind leaves no row for this institution.
								if (item.ItemElementName == ItemChoiceType9.Success
									|| item.ItemElementName == ItemChoiceType9.Error
									|| item.ItemElementName == ItemChoiceType9.Ignored
									|| item.ItemElementName == ItemChoiceType9.Processing)
								{
									// The new row belongs to the same year and job as the header.
									AMAMOLOTransmitterJobInstitution tInsNeu = new AMAMOLOTransmitterJobInstitution();
									tInsNeu.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
									tInsNeu.AMATKJobID = pTransmitterJobKopf.AMATKJobID;

									// The same shortened reference is used as an insurance ID. The
									// insurance is looked up only for a positive ID, and insurance
									// ID and type are copied only when a record is found for that
									// year.
									Int32 versId = Convert.ToInt32(AOLOViewgenShared.IDRefCut(item.institutionIDRef));
									if (versId > 0)
									{
										// The lookup key is the header's year plus the parsed ID,
										// so an ID from another year's insurance table does not
										// match.
										AMAMOLOVersicherung vers = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung()
										{
											AMAKJJahr = pTransmitterJobKopf.AMAKJJahr
											,
											AMAVEVersicherungID = versId
										});
										if (vers != null)
										{
											tInsNeu.AMAVEVersicherungID = vers.AMAVEVersicherungID;
											tInsNeu.AMATIVersicherungsArt = vers.AMAVEVersicherungsArt;
										}
									}
									// New rows get the query date and a state derived from the
									// answer kind, with the same mapping as for existing rows.
									// Processing starts the row in InVerarbeitung, so later
									// queries update it.
									tInsNeu.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;
									if (item.ItemElementName == ItemChoiceType9.Processing)
									{
										// Only new rows set InVerarbeitung explicitly. For
										// existing rows, Processing leaves the stored
										// InVerarbeitung state untouched.
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
									}
									else if (item.ItemElementName == ItemChoiceType9.Ignored)
									{
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AnforderungAnhaenge;
									}
									else if (item.ItemElementName == ItemChoiceType9.Error)
									{
										ErrorResponseType errResponse = (ErrorResponseType)item.Item;
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
										tInsNeu.AMATIFehlermeldung = errResponse.EndUserInformation;
										tInsNeu.AMATIFehlermeldungDetail = errResponse.DetailInformation;
										if (errResponse.FaultInformation != null && errResponse.FaultInformation.FaultState != null)
										{
											tInsNeu.AMATIResponseFaultCode = AOUTools.EnumToDescription(errResponse.FaultInformation.FaultState.Code);
											fault = errResponse.FaultInformation.FaultState;
										}
									}
									else if (item.ItemElementName == ItemChoiceType9.Success)
									{
										SuccessResponseType succResponse = (SuccessResponseType)item.Item;
										tInsNeu.AMATIResponseFaultCode = AOUTools.EnumToDescription(succResponse.ResponseState.Code);
										succ = succResponse.ResponseState;
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK;
										tInsNeu.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt;
										if (succResponse.CompletionAndResult != null)
										{
											tInsNeu.AMATIFreigabeKey = succResponse.CompletionAndResult.Credentials.Key;
											tInsNeu.AMATIFreigabePasswort = succResponse.CompletionAndResult.Credentials.Password;
											tInsNeu.AMATIFreigabeURL = succResponse.CompletionAndResult.Completion.Url;
											tInsNeu.AMATIFreigabeBisDatum = succResponse.CompletionAndResult.Completion.ExpiryDate;
											tInsNeu.AMATIInstitutionMitFreigabe = true;
										}
										if (succResponse.Result != null)
										{
											tInsNeu.AMATIFreigabeKey = succResponse.Result.Credentials.Key;
											tInsNeu.AMATIFreigabePasswort = succResponse.Result.Credentials.Password;
											tInsNeu.AMATIInstitutionMitFreigabe = false;
										}
									}

									//Einfügen der Institution mit Daten.
									AMAMOLOTransmitterJobInstitution tTemp = AMADBLOTransmitterJobInstitution.Insert(pContextMandantLohn, tInsNeu);
									// The insert is saved right away. The messages below are
									// attached only when the insert returned a row, whose IDs the
									// message rows then take over.
									pContextMandantLohn.SaveChanges();

									if (tTemp != null)
									{
										//nur diese Statusmeldungen weitergeben
										if (item.ItemElementName == ItemChoiceType9.Success)
										{
											InsertInstitutionMeldung(tTemp, succ, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
										}
										else if (item.ItemElementName == ItemChoiceType9.Error)
										{
											InsertInstitutionMeldung(tTemp, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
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
		}

		/// <summary>
		/// Tax
		/// Verarbeitung für GetStatus für die Institutionen in der MLOTransmitterJobDetailInstitution-Tabelle.
		/// </summary>
		/// <param name="pTransmitterJobKopf"></param>
		/// <param name="pPlausibleNotifications"></param>
		/// <param name="pVerarbeitungsDatum"></param>
		/// <returns></returns>
		public static void VerarbeitungGetStatusInstitutionenTax(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
		{
			// The Tax pass is keyed by canton instead of institution ID, and a success answer
			// already carries the final result.
			FaultStateType fault = null;
			ResponseStateType succ = null;
			try
			{
				if (pTransmitterJobKopf != null && pPlausibleNotifications != null
					&& pPlausibleNotifications.JobState != null)
				{
					// Only the Tax list of the job state is read here. An empty or missing list
					// means the loop does nothing.
					List<TaxWorkingStateType> multiWorkingState = new List<TaxWorkingStateType>();
					if (pPlausibleNotifications.JobState.Tax != null)
					{
						multiWorkingState.AddRange(new List<TaxWorkingStateType>(pPlausibleNotifications.JobState.Tax));
					}
					if (multiWorkingState != null)
					{
						foreach (TaxWorkingStateType item in multiWorkingState)
						{
							// The canton is the name of the CantonAndEXType enum member as text.
							// Enum.GetName returns null for a value that is not a defined member,
							// and the lookup then runs with a null canton.
							var institutionKanton = Enum.GetName(typeof(CantonAndEXType), item.canton);
							// The row is found by year, job, canton and the Kantonssteueramt
							// insurance type, because tax institutions have no insurance ID.
							AMAMOLOTransmitterJobInstitution tIns = AMADBLOTransmitterJobInstitution.SelectOne(pContextMandantLohn, pTransmitterJobKopf.AMAKJJahr, pTransmitterJobKopf.AMATKJobID
								, institutionKanton, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Kantonssteueramt);
							if (tIns != null)
							{
								//nur wenn ein Finaler-Status da ist.
								if (tIns.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung
									&& (item.ItemElementName == ItemChoiceType10.Success
									|| item.ItemElementName == ItemChoiceType10.Error
									|| item.ItemElementName == ItemChoiceType10.Ignored
									|| item.ItemElementName == ItemChoiceType10.Processing))
								{
									// As in the social-insurance pass, the row is only updated
									// while it is InVerarbeitung. A Processing answer changes just
									// the query date.
									tIns.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;
									//prüfen ob ProcessingResponse
									if (item.ItemElementName != ItemChoiceType10.Processing)
									{
										//ErrorResponse
										if (item.ItemElementName == ItemChoiceType10.Error)
										{
											ErrorResponseType errResponse = (ErrorResponseType)item.Item;
											tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
											tIns.AMATIFehlermeldung = errResponse.EndUserInformation;
											tIns.AMATIFehlermeldungDetail = errResponse.EndUserInformation;
											if (errResponse.FaultInformation != null && errResponse.FaultInformation.FaultState != null)
											{
												tIns.AMATIResponseFaultCode = AOUTools.EnumToDescription(errResponse.FaultInformation.FaultState.Code);
												fault = errResponse.FaultInformation.FaultState;
											}
										}
										else if (item.ItemElementName == ItemChoiceType10.Ignored)
										{
											tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AnforderungAnhaenge;
										}
										else if (item.ItemElementName == ItemChoiceType10.Success)
										{
											// Tax success uses its own success type, which carries
											// the tax state and processing counts instead of
											// release credentials.
											TaxStateSuccessType succResponse = (TaxStateSuccessType)item.Item;
											tIns.AMATIResponseFaultCode = AOUTools.EnumToDescription(succResponse.ResponseState.Code);
											succ = succResponse.ResponseState;
											tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK;
											// Tax success sets the result state straight to
											// Resultatvorhanden. No separate result query is
											// needed, and the result button for Kantonssteueramt
											// rows tests exactly this state.
											tIns.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden;
											// The numbers of salary and annuity tags are copied
											// only when ProcessFinished is present. Otherwise the
											// stored counts are left unchanged.
											if (succResponse.ProcessFinished != null)
											{
												tIns.AMATIAnzLohnausweis = (int)succResponse.ProcessFinished.NumberOfTaxSalaryTags;
												tIns.AMATIAnzRentenbescheinigung = (int)succResponse.ProcessFinished.NumberOfTaxAnnuityTags;
											}
										}
									}
									AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, tIns, false);
									pContextMandantLohn.SaveChanges();

									//nur diese Statusmeldungen weitergeben
									if (item.ItemElementName == ItemChoiceType10.Success)
									{
										InsertInstitutionMeldung(tIns, succ, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
									}
									else if (item.ItemElementName == ItemChoiceType10.Error)
									{
										InsertInstitutionMeldung(tIns, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
									}
								}
							}
							else
							{
								if (item.ItemElementName == ItemChoiceType10.Success
									|| item.ItemElementName == ItemChoiceType10.Error
									|| item.ItemElementName == ItemChoiceType10.Ignored
									|| item.ItemElementName == ItemChoiceType10.Processing)
								{
									// New tax rows are created only for the four known answer
									// kinds and have no insurance ID.
									AMAMOLOTransmitterJobInstitution tInsNeu = new AMAMOLOTransmitterJobInstitution();
									tInsNeu.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
									tInsNeu.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
									// Type Kantonssteueramt plus the canton text identify the new
									// row, matching the lookup used for existing rows.
									tInsNeu.AMATIVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Kantonssteueramt;
									// The canton name is computed again from the item. It is the
									// same value as institutionKanton above.
									tInsNeu.AMATIKanton = Enum.GetName(typeof(CantonAndEXType), item.canton);
									tInsNeu.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;
									if (item.ItemElementName == ItemChoiceType10.Processing)
									{
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
									}
									else if (item.ItemElementName == ItemChoiceType10.Ignored)
									{
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AnforderungAnhaenge;
									}
									else if (item.ItemElementName == ItemChoiceType10.Error)
									{
										ErrorResponseType errResponse = (ErrorResponseType)item.Item;
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
										tInsNeu.AMATIFehlermeldung = errResponse.EndUserInformation;
										tInsNeu.AMATIFehlermeldungDetail = errResponse.DetailInformation;
										if (errResponse.FaultInformation != null && errResponse.FaultInformation.FaultState != null)
										{
											tInsNeu.AMATIResponseFaultCode = AOUTools.EnumToDescription(errResponse.FaultInformation.FaultState.Code);
											fault = errResponse.FaultInformation.FaultState;
										}
									}
									else if (item.ItemElementName == ItemChoiceType10.Success)
									{
										TaxStateSuccessType succResponse = (TaxStateSuccessType)item.Item;
										tInsNeu.AMATIResponseFaultCode = AOUTools.EnumToDescription(succResponse.ResponseState.Code);
										succ = succResponse.ResponseState;
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK;
										tInsNeu.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden;
										if (succResponse.ProcessFinished != null)
										{
											tInsNeu.AMATIAnzLohnausweis = Convert.ToInt32(succResponse.ProcessFinished.NumberOfTaxSalaryTags);
											tInsNeu.AMATIAnzRentenbescheinigung = Convert.ToInt32(succResponse.ProcessFinished.NumberOfTaxAnnuityTags);
										}
									}

									//Einfügen der Institution mit Daten.
									AMAMOLOTransmitterJobInstitution tTemp = AMADBLOTransmitterJobInstitution.Insert(pContextMandantLohn, tInsNeu);
									pContextMandantLohn.SaveChanges();

									if (tTemp != null)
									{
										//nur diese Statusmeldungen weitergeben
										if (item.ItemElementName == ItemChoiceType10.Success)
										{
											InsertInstitutionMeldung(tTemp, succ, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
										}
										else if (item.ItemElementName == ItemChoiceType10.Error)
										{
											InsertInstitutionMeldung(tTemp, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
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
		}

		/// <summary>
		/// Statistik
		/// Verarbeitung für GetStatus für die Institutionen in der MLOTransmitterJobDetailInstitution-Tabelle.
		/// </summary>
		/// <param name="pTransmitterJobKopf"></param>
		/// <param name="pPlausibleNotifications"></param>
		/// <param name="pVerarbeitungsDatum"></param>
		/// <returns></returns>
		public static void VerarbeitungGetStatusInstitutionenStatistik(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
		{
			// The statistics pass handles at most one institution per job, because the job state
			// carries a single statistics entry and not a list.
			FaultStateType fault = null;
			ResponseStateType succ = null;
			try
			{
				if (pTransmitterJobKopf != null && pPlausibleNotifications != null
					&& pPlausibleNotifications.JobState != null)
				{
					// The placeholder has no Item, so when the job state has no statistics entry,
					// the Item check below skips all processing.
					WorkingStateType multiWorkingState = new WorkingStateType();
					if (pPlausibleNotifications.JobState.Statistic != null)
					{
						multiWorkingState = pPlausibleNotifications.JobState.Statistic;
					}
					// The answer is processed only when a statistics entry with an item is
					// present.
					if (multiWorkingState != null && multiWorkingState.Item != null)
					{
						//Versicherung aus der Datenbank holen
						AMAMOLOTransmitterJobInstitution tIns = AMADBLOTransmitterJobInstitution.SelectOneBundesamtStatistik(pContextMandantLohn, pTransmitterJobKopf.AMAKJJahr, pTransmitterJobKopf.AMATKJobID);
						// An existing statistics row is updated only while it is InVerarbeitung.
						// Otherwise a new row is created if the answer kind is one of the four
						// known ones.
						if (tIns != null)
						{
							//nur wenn ein Finaler-Status da ist.
							if (tIns.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung
								&& (multiWorkingState.ItemElementName == ItemChoiceType9.Success
								|| multiWorkingState.ItemElementName == ItemChoiceType9.Error
								|| multiWorkingState.ItemElementName == ItemChoiceType9.Ignored
								|| multiWorkingState.ItemElementName == ItemChoiceType9.Processing))
							{
								tIns.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;
								//prüfen ob ProcessingResponse
								if (multiWorkingState.ItemElementName != ItemChoiceType9.Processing)
								{
									//ErrorResponse
									if (multiWorkingState.ItemElementName == ItemChoiceType9.Error)
									{
										ErrorResponseType errResponse = (ErrorResponseType)multiWorkingState.Item;
										tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
										tIns.AMATIFehlermeldung = errResponse.EndUserInformation;
										tIns.AMATIFehlermeldungDetail = errResponse.EndUserInformation;
										if (errResponse.FaultInformation != null && errResponse.FaultInformation.FaultState != null)
										{
											tIns.AMATIResponseFaultCode = AOUTools.EnumToDescription(errResponse.FaultInformation.FaultState.Code);
											fault = errResponse.FaultInformation.FaultState;
										}
									}
									else if (multiWorkingState.ItemElementName == ItemChoiceType9.Ignored)
									{
										tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AnforderungAnhaenge;
									}
									else if (multiWorkingState.ItemElementName == ItemChoiceType9.Success)
									{
										SuccessResponseType succResponse = (SuccessResponseType)multiWorkingState.Item;
										tIns.AMATIResponseFaultCode = AOUTools.EnumToDescription(succResponse.ResponseState.Code);
										succ = succResponse.ResponseState;
										tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK;
										tIns.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt;
										if (succResponse.CompletionAndResult != null)
										{
											tIns.AMATIFreigabeKey = succResponse.CompletionAndResult.Credentials.Key;
											tIns.AMATIFreigabePasswort = succResponse.CompletionAndResult.Credentials.Password;
											tIns.AMATIFreigabeURL = succResponse.CompletionAndResult.Completion.Url;
											tIns.AMATIFreigabeBisDatum = succResponse.CompletionAndResult.Completion.ExpiryDate;
											tIns.AMATIInstitutionMitFreigabe = true;
										}
										if (succResponse.Result != null)
										{
											tIns.AMATIFreigabeKey = succResponse.Result.Credentials.Key;
											tIns.AMATIFreigabePasswort = succResponse.Result.Credentials.Password;
											tIns.AMATIInstitutionMitFreigabe = false;
										}
									}
								}
								AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, tIns, false);
								pContextMandantLohn.SaveChanges();

								//nur diese Statusmeldungen weitergeben
								if (multiWorkingState.ItemElementName == ItemChoiceType9.Success)
								{
									InsertInstitutionMeldung(tIns, succ, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
								}
								else if (multiWorkingState.ItemElementName == ItemChoiceType9.Error)
								{
									InsertInstitutionMeldung(tIns, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
								}
							}
						}//es ist noch keine Statistik Institution vorhanden.
						else
						{
							if (multiWorkingState.ItemElementName == ItemChoiceType9.Success
								|| multiWorkingState.ItemElementName == ItemChoiceType9.Error
								|| multiWorkingState.ItemElementName == ItemChoiceType9.Ignored
								|| multiWorkingState.ItemElementName == ItemChoiceType9.Processing)
							{
								// A new statistics row has no insurance ID and is marked
								// BundesamtStatistik, which TransmitterInstitutionInStruktur uses
								// to choose its display name.
								AMAMOLOTransmitterJobInstitution tInsNeu = new AMAMOLOTransmitterJobInstitution();
								tInsNeu.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
								tInsNeu.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
								// The insurance ID is set to null explicitly, because this
								// institution is identified only by its type.
								tInsNeu.AMAVEVersicherungID = null;
								tInsNeu.AMATIVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BundesamtStatistik;
								tInsNeu.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;
								if (multiWorkingState.ItemElementName == ItemChoiceType9.Processing)
								{
									tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
								}
								else if (multiWorkingState.ItemElementName == ItemChoiceType9.Ignored)
								{
									tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AnforderungAnhaenge;
								}
								else if (multiWorkingState.ItemElementName == ItemChoiceType9.Error)
								{
									ErrorResponseType errResponse = (ErrorResponseType)multiWorkingState.Item;
									tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
									tInsNeu.AMATIFehlermeldung = errResponse.EndUserInformation;
									tInsNeu.AMATIFehlermeldungDetail = errResponse.EndUserInformation;
									if (errResponse.FaultInformation != null && errResponse.FaultInformation.FaultState != null)
									{
										tInsNeu.AMATIResponseFaultCode = AOUTools.EnumToDescription(errResponse.FaultInformation.FaultState.Code);
										fault = errResponse.FaultInformation.FaultState;
									}
								}
								else if (multiWorkingState.ItemElementName == ItemChoiceType9.Success)
								{
									SuccessResponseType succResponse = (SuccessResponseType)multiWorkingState.Item;
									tInsNeu.AMATIResponseFaultCode = AOUTools.EnumToDescription(succResponse.ResponseState.Code);
									succ = succResponse.ResponseState;
									tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK;
									tInsNeu.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt;
									if (succResponse.CompletionAndResult != null)
									{
										tInsNeu.AMATIFreigabeKey = succResponse.CompletionAndResult.Credentials.Key;
										tInsNeu.AMATIFreigabePasswort = succResponse.CompletionAndResult.Credentials.Password;
										tInsNeu.AMATIFreigabeURL = succResponse.CompletionAndResult.Completion.Url;
										tInsNeu.AMATIFreigabeBisDatum = succResponse.CompletionAndResult.Completion.ExpiryDate;
										tInsNeu.AMATIInstitutionMitFreigabe = true;
									}
									if (succResponse.Result != null)
									{
										tInsNeu.AMATIFreigabeKey = succResponse.Result.Credentials.Key;
										tInsNeu.AMATIFreigabePasswort = succResponse.Result.Credentials.Password;
										tInsNeu.AMATIInstitutionMitFreigabe = false;
									}
								}

								//Einfügen der Institution mit Daten.
								AMAMOLOTransmitterJobInstitution tTemp = AMADBLOTransmitterJobInstitution.Insert(pContextMandantLohn, tInsNeu);
								pContextMandantLohn.SaveChanges();

								if (tTemp != null)
								{
									//nur diese Statusmeldungen weitergeben
									if (multiWorkingState.ItemElementName == ItemChoiceType9.Success)
									{
										InsertInstitutionMeldung(tTemp, succ, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
									}
									else if (multiWorkingState.ItemElementName == ItemChoiceType9.Error)
									{
										InsertInstitutionMeldung(tTemp, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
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
		}

		/// <summary>
		/// QST
		/// Verarbeitung für GetStatus für die Institutionen in der MLOTransmitterJobDetailInstitution-Tabelle.
		/// </summary>
		/// <param name="pTransmitterJobKopf"></param>
		/// <param name="pPlausibleNotifications"></param>
		/// <param name="pVerarbeitungsDatum"></param>
		/// <returns></returns>
		public static void VerarbeitungGetStatusInstitutionenQST(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
		{
			// The QST pass merges nothing. It walks the TaxAtSource list, with one entry per
			// withholding-tax institution.
			FaultStateType fault = null;
			ResponseStateType succ = null;
			try
			{
				if (pTransmitterJobKopf != null && pPlausibleNotifications != null
					&& pPlausibleNotifications.JobState != null)
				{
					// The list is empty when the job state has no withholding-tax entries, and the
					// loop then does nothing.
					List<WorkingStateMultiType> multiWorkingState = new List<WorkingStateMultiType>();
					if (pPlausibleNotifications.JobState.TaxAtSource != null)
					{
						multiWorkingState.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.TaxAtSource));
					}
					if (multiWorkingState != null)
					{
						foreach (WorkingStateMultiType item in multiWorkingState)
						{
							// The canton is taken from the institution reference by the helper in
							// V4.AOLOViewgen, and not from an enum as in the Tax pass.
							var institutionKanton = V4.AOLOViewgen.IDRefQSTKantonCut(item.institutionIDRef);
							// Rows are keyed by year, job, canton and the QuellenSteuerKanton
							// type. Existing rows are updated with the same InVerarbeitung rule as
							// in the other passes.
							AMAMOLOTransmitterJobInstitution tIns = AMADBLOTransmitterJobInstitution.SelectOne(pContextMandantLohn, pTransmitterJobKopf.AMAKJJahr, pTransmitterJobKopf.AMATKJobID, institutionKanton, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QuellenSteuerKanton);
							if (tIns != null)
							{
								//nur wenn ein Finaler-Status da ist.
								if (tIns.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung
									&& (item.ItemElementName == ItemChoiceType9.Success
									|| item.ItemElementName == ItemChoiceType9.Error
									|| item.ItemElementName == ItemChoiceType9.Ignored
									|| item.ItemElementName == ItemChoiceType9.Processing))
								{
									tIns.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;
									//prüfen ob ProcessingResponse
									if (item.ItemElementName != ItemChoiceType9.Processing)
									{
										//ErrorResponse
										if (item.ItemElementName == ItemChoiceType9.Error)
										{
											ErrorResponseType errResponse = (ErrorResponseType)item.Item;
											tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
											tIns.AMATIFehlermeldung = errResponse.EndUserInformation;
											tIns.AMATIFehlermeldungDetail = errResponse.EndUserInformation;
											if (errResponse.FaultInformation != null && errResponse.FaultInformation.FaultState != null)
											{
												tIns.AMATIResponseFaultCode = AOUTools.EnumToDescription(errResponse.FaultInformation.FaultState.Code);
												fault = errResponse.FaultInformation.FaultState;
											}
										}
										else if (item.ItemElementName == ItemChoiceType9.Ignored)
										{
											tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AnforderungAnhaenge;
										}
										else if (item.ItemElementName == ItemChoiceType9.Success)
										{
											SuccessResponseType succResponse = (SuccessResponseType)item.Item;
											tIns.AMATIResponseFaultCode = AOUTools.EnumToDescription(succResponse.ResponseState.Code);
											succ = succResponse.ResponseState;
											tIns.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK;
											tIns.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt;
											if (succResponse.CompletionAndResult != null)
											{
												tIns.AMATIFreigabeKey = succResponse.CompletionAndResult.Credentials.Key;
												tIns.AMATIFreigabePasswort = succResponse.CompletionAndResult.Credentials.Password;
												tIns.AMATIFreigabeURL = succResponse.CompletionAndResult.Completion.Url;
												tIns.AMATIFreigabeBisDatum = succResponse.CompletionAndResult.Completion.ExpiryDate;
												tIns.AMATIInstitutionMitFreigabe = true;
											}
											if (succResponse.Result != null)
											{
												tIns.AMATIFreigabeKey = succResponse.Result.Credentials.Key;
												tIns.AMATIFreigabePasswort = succResponse.Result.Credentials.Password;
												tIns.AMATIInstitutionMitFreigabe = false;
											}
										}
									}
									AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, tIns, false);
									pContextMandantLohn.SaveChanges();

									//nur diese Statusmeldungen weitergeben
									if (item.ItemElementName == ItemChoiceType9.Success)
									{
										InsertInstitutionMeldung(tIns, succ, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
									}
									else if (item.ItemElementName == ItemChoiceType9.Error)
									{
										InsertInstitutionMeldung(tIns, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
									}
								}
							}
							else
							{
								if (item.ItemElementName == ItemChoiceType9.Success
									|| item.ItemElementName == ItemChoiceType9.Error
									|| item.ItemElementName == ItemChoiceType9.Ignored
									|| item.ItemElementName == ItemChoiceType9.Processing)
								{
									AMAMOLOTransmitterJobInstitution tInsNeu = new AMAMOLOTransmitterJobInstitution();
									tInsNeu.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
									tInsNeu.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
									// New QST rows store type and canton, the same key the lookup
									// uses, so the next status query finds and updates them.
									tInsNeu.AMATIVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QuellenSteuerKanton;
									tInsNeu.AMATIKanton = institutionKanton;
									tInsNeu.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;
									if (item.ItemElementName == ItemChoiceType9.Processing)
									{
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
									}
									else if (item.ItemElementName == ItemChoiceType9.Ignored)
									{
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AnforderungAnhaenge;
									}
									else if (item.ItemElementName == ItemChoiceType9.Error)
									{
										ErrorResponseType errResponse = (ErrorResponseType)item.Item;
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
										tInsNeu.AMATIFehlermeldung = errResponse.EndUserInformation;
										tInsNeu.AMATIFehlermeldungDetail = errResponse.DetailInformation;
										if (errResponse.FaultInformation != null && errResponse.FaultInformation.FaultState != null)
										{
											tInsNeu.AMATIResponseFaultCode = AOUTools.EnumToDescription(errResponse.FaultInformation.FaultState.Code);
											fault = errResponse.FaultInformation.FaultState;
										}
									}
									else if (item.ItemElementName == ItemChoiceType9.Success)
									{
										SuccessResponseType succResponse = (SuccessResponseType)item.Item;
										tInsNeu.AMATIResponseFaultCode = AOUTools.EnumToDescription(succResponse.ResponseState.Code);
										succ = succResponse.ResponseState;
										tInsNeu.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK;
										tInsNeu.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt;
										if (succResponse.CompletionAndResult != null)
										{
											tInsNeu.AMATIFreigabeKey = succResponse.CompletionAndResult.Credentials.Key;
											tInsNeu.AMATIFreigabePasswort = succResponse.CompletionAndResult.Credentials.Password;
											tInsNeu.AMATIFreigabeURL = succResponse.CompletionAndResult.Completion.Url;
											tInsNeu.AMATIFreigabeBisDatum = succResponse.CompletionAndResult.Completion.ExpiryDate;
											tInsNeu.AMATIInstitutionMitFreigabe = true;
										}
										if (succResponse.Result != null)
										{
											tInsNeu.AMATIFreigabeKey = succResponse.Result.Credentials.Key;
											tInsNeu.AMATIFreigabePasswort = succResponse.Result.Credentials.Password;
											tInsNeu.AMATIInstitutionMitFreigabe = false;
										}
									}

									//Einfügen der Institution mit Daten.
									AMAMOLOTransmitterJobInstitution tTemp = AMADBLOTransmitterJobInstitution.Insert(pContextMandantLohn, tInsNeu);
									pContextMandantLohn.SaveChanges();

									if (tTemp != null)
									{
										//nur diese Statusmeldungen weitergeben
										if (item.ItemElementName == ItemChoiceType9.Success)
										{
											InsertInstitutionMeldung(tTemp, succ, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
										}
										else if (item.ItemElementName == ItemChoiceType9.Error)
										{
											InsertInstitutionMeldung(tTemp, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.IstNachricht);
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
		}

		/// <summary>
		/// Verarbeitung für GetResult für die Institutionen in der MLOTransmitterJobDetailInstitution-Tabelle.
		/// </summary>
		/// <param name="pTransmitterJobKopf"></param>
		/// <param name="pPlausibleNotifications"></param>
		/// <param name="pVerarbeitungsDatum"></param>
		/// <returns></returns>
		public static void VerarbeitungGetResultAlleInstitutionen(AOMandantLohnContextCore pContextMandantLohn, AOTransStrukELMJobInstitution pTransmitterJobInstitution, SalaryResultType pSalaryResultType, DateTime pVerarbeitungsDatum)
		{
			// fault is filled by the error branches and passed directly to
			// InsertInstitutionMeldung inside the same branch.
			FaultStateType fault = null;
			try
			{
				// Both arguments must be present. Otherwise nothing is changed, including the
				// dates and flags at the end.
				if (pTransmitterJobInstitution != null && pSalaryResultType != null)
				{
					//setzen vom Erwarteter Verfügbarkeit auf null, wenn nichts drin steht. WICHTIG
					if (pTransmitterJobInstitution.TransmitterJobInstitution != null)
					{
						// The expected availability is cleared first, so a date from an earlier
						// answer does not survive when the new answer carries none. Only the
						// Processing branches set it again.
						pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = null;
					}
					#region Abklären von was für einer Lohnmeldungsart es sich handelt

					//AHVAVS
					if (pSalaryResultType.Item.GetType() == typeof(AHVAVSSalaryResultType)
						|| pSalaryResultType.Item.GetType() == typeof(AHVAVSReducedSalaryResultType))
					{
						// The runtime type of the result item decides which insurance branch runs.
						// Both the full and the reduced result type are handled by the same branch
						// through a cast to the full type.
						AHVAVSSalaryResultType vsct = (AHVAVSSalaryResultType)pSalaryResultType.Item;
						// Infos and warnings of the result are always stored, whatever the state
						// that follows. They are marked as coming from a result through the
						// Resultat source type.
						if (vsct.Info != null)
						{
							List<NotificationType> notifikationsInfo = new List<NotificationType>(vsct.Info);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsInfo,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (vsct.Warning != null)
						{
							List<NotificationType> notifikationsWarning = new List<NotificationType>(vsct.Warning);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsWarning,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						// Mapping of the item choice to the result status: NotSupported gives
						// Nichtunterstuetzt, CompletionReleaseIsMissing gives Datenerhalten, Processing
						// gives Inverarbeitung, Error (an ErrorResponseType) gives
						// Fehlerantwortvorhanden with its texts, and Success (the success type) gives
						// Resultatvorhanden. The same scheme repeats for the other insurances with
						// their own choice enums.
						if (vsct.ItemElementName == ItemChoiceType14.NotSupported)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Nichtunterstuetzt;
						}
						else if (vsct.ItemElementName == ItemChoiceType14.CompletionReleaseIsMissing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten;
						}
						else if (vsct.ItemElementName == ItemChoiceType14.Processing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Inverarbeitung;
							// The expected availability is taken only when the answer flags it as
							// specified. A missing date leaves the value cleared at the start.
							AHVAVSProcessingType xy = (AHVAVSProcessingType)vsct.Item;
							if (xy != null && xy.ExpectedAvailabilitySpecified)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = xy.ExpectedAvailability;
							}
						}
						else if (vsct.ItemElementName == ItemChoiceType14.Error)
						{
							// Besides the texts, the fault notifications are stored as institution
							// messages, but only when FaultInformation and its FaultState are
							// present.
							ErrorResponseType erp = (ErrorResponseType)vsct.Item;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = erp.EndUserInformation;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = erp.DetailInformation;
							if (erp.FaultInformation != null && erp.FaultInformation.FaultState != null)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(erp.FaultInformation.FaultState.Code);
								fault = erp.FaultInformation.FaultState;
								InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
							}
						}
						else if (vsct.ItemElementName == ItemChoiceType14.Success)
						{
							//Erfolgsantwort
							AHVAVSSuccessType succResponse = (AHVAVSSuccessType)vsct.Item;
							// For AHV, the success answer is also examined by
							// VerarbeitungGetResultSuccessAHV to decide whether the
							// proof-of-insurance print button is offered.
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden;
							// The helper updates the row through the same context. The SaveChanges
							// after the branches writes the flag together with the other changes.
							VerarbeitungGetResultSuccessAHV(pContextMandantLohn, pTransmitterJobInstitution, succResponse);
						}
					}//UVGAAA
					else if (pSalaryResultType.Item.GetType() == typeof(UVGLAASalaryResultType)
						|| pSalaryResultType.Item.GetType() == typeof(UVGLAAReducedSalaryResultType))
					{
						// The accident-insurance branch works like the AHV branch with its own
						// choice enum. A success answer sets only the state and has no further
						// processing.
						UVGLAASalaryResultType uvILci = (UVGLAASalaryResultType)pSalaryResultType.Item;
						if (uvILci.Info != null)
						{
							List<NotificationType> notifikationsInfo = new List<NotificationType>(uvILci.Info);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsInfo,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (uvILci.Warning != null)
						{
							List<NotificationType> notifikationsWarning = new List<NotificationType>(uvILci.Warning);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsWarning,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (uvILci.ItemElementName == ItemChoiceType16.NotSupported)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Nichtunterstuetzt;
						}
						else if (uvILci.ItemElementName == ItemChoiceType16.CompletionReleaseIsMissing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten;
						}
						else if (uvILci.ItemElementName == ItemChoiceType16.Processing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Inverarbeitung;
							UVGLAAProcessingType xy = (UVGLAAProcessingType)uvILci.Item;
							if (xy != null && xy.ExpectedAvailabilitySpecified)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = xy.ExpectedAvailability;
							}
						}
						else if (uvILci.ItemElementName == ItemChoiceType16.Error)
						{
							ErrorResponseType erp = (ErrorResponseType)uvILci.Item;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = erp.EndUserInformation;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = erp.DetailInformation;
							if (erp.FaultInformation != null && erp.FaultInformation.FaultState != null)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(erp.FaultInformation.FaultState.Code);
								fault = erp.FaultInformation.FaultState;
								InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
							}
						}
						else if (uvILci.ItemElementName == ItemChoiceType16.Success)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden;
						}
					}
					//UVGZLAAA
					else if (pSalaryResultType.Item.GetType() == typeof(UVGZLAACSalaryResultType)
						|| pSalaryResultType.Item.GetType() == typeof(UVGZLAACReducedSalaryResultType))
					{
						// The supplementary accident-insurance branch repeats the same scheme with
						// its own choice enum and processing type.
						UVGZLAACSalaryResultType uvlas = (UVGZLAACSalaryResultType)pSalaryResultType.Item;
						if (uvlas.Info != null)
						{
							List<NotificationType> notifikationsInfo = new List<NotificationType>(uvlas.Info);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsInfo,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (uvlas.Warning != null)
						{
							List<NotificationType> notifikationsWarning = new List<NotificationType>(uvlas.Warning);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsWarning,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (uvlas.ItemElementName == ItemChoiceType17.NotSupported)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Nichtunterstuetzt;
						}
						else if (uvlas.ItemElementName == ItemChoiceType17.CompletionReleaseIsMissing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten;
						}
						else if (uvlas.ItemElementName == ItemChoiceType17.Processing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Inverarbeitung;
							UVGZLAACProcessingType xy = (UVGZLAACProcessingType)uvlas.Item;
							if (xy != null && xy.ExpectedAvailabilitySpecified)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = xy.ExpectedAvailability;
							}
						}
						else if (uvlas.ItemElementName == ItemChoiceType17.Error)
						{
							ErrorResponseType erp = (ErrorResponseType)uvlas.Item;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = erp.EndUserInformation;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = erp.DetailInformation;
							if (erp.FaultInformation != null && erp.FaultInformation.FaultState != null)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(erp.FaultInformation.FaultState.Code);
								fault = erp.FaultInformation.FaultState;
								InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
							}
						}
						else if (uvlas.ItemElementName == ItemChoiceType17.Success)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden;
						}
					}//KTGAMCA
					else if (pSalaryResultType.Item.GetType() == typeof(KTGAMCSalaryResultType)
						|| pSalaryResultType.Item.GetType() == typeof(KTGAMCReducedSalaryResultType))
					{
						// The daily-allowance insurance branch repeats the same scheme with its
						// own choice enum and processing type.
						KTGAMCSalaryResultType ktaga = (KTGAMCSalaryResultType)pSalaryResultType.Item;
						if (ktaga.Info != null)
						{
							List<NotificationType> notifikationsInfo = new List<NotificationType>(ktaga.Info);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsInfo,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (ktaga.Warning != null)
						{
							List<NotificationType> notifikationsWarning = new List<NotificationType>(ktaga.Warning);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsWarning,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (ktaga.ItemElementName == ItemChoiceType18.NotSupported)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Nichtunterstuetzt;
						}
						else if (ktaga.ItemElementName == ItemChoiceType18.CompletionReleaseIsMissing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten;
						}
						else if (ktaga.ItemElementName == ItemChoiceType18.Processing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Inverarbeitung;
							KTGAMCProcessingType xy = (KTGAMCProcessingType)ktaga.Item;
							if (xy != null && xy.ExpectedAvailabilitySpecified)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = xy.ExpectedAvailability;
							}
						}
						else if (ktaga.ItemElementName == ItemChoiceType18.Error)
						{
							ErrorResponseType erp = (ErrorResponseType)ktaga.Item;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = erp.EndUserInformation;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = erp.DetailInformation;

							if (erp.FaultInformation != null && erp.FaultInformation.FaultState != null)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(erp.FaultInformation.FaultState.Code);
								fault = erp.FaultInformation.FaultState;
								InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
							}
						}
						else if (ktaga.ItemElementName == ItemChoiceType18.Success)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden;
						}
					}//BVGLPPA
					else if (pSalaryResultType.Item.GetType() == typeof(BVGLPPSalaryResultType)
						|| pSalaryResultType.Item.GetType() == typeof(BVGLPPReducedSalaryResultType))
					{
						// For the occupational pension branch, only infos and warnings are stored.
						// The result state is left as it was.
						BVGLPPSalaryResultType bvglpp = (BVGLPPSalaryResultType)pSalaryResultType.Item;
						if (bvglpp.Info != null)
						{
							List<NotificationType> notifikationsInfo = new List<NotificationType>(bvglpp.Info);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsInfo,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (bvglpp.Warning != null)
						{
							List<NotificationType> notifikationsWarning = new List<NotificationType>(bvglpp.Warning);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsWarning,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
					}//FAKCAF
					else if (pSalaryResultType.Item.GetType() == typeof(FAKCAFSalaryResultType)
						|| pSalaryResultType.Item.GetType() == typeof(FAKCAFReducedSalaryResultType))
					{
						// The family-allowance branch repeats the scheme with its own choice enum
						// and processing type.
						FAKCAFSalaryResultType faf = (FAKCAFSalaryResultType)pSalaryResultType.Item;
						if (faf.Info != null)
						{
							List<NotificationType> notifikationsInfo = new List<NotificationType>(faf.Info);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsInfo,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (faf.Warning != null)
						{
							List<NotificationType> notifikationsWarning = new List<NotificationType>(faf.Warning);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsWarning,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (faf.ItemElementName == ItemChoiceType15.NotSupported)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Nichtunterstuetzt;
						}
						else if (faf.ItemElementName == ItemChoiceType15.CompletionReleaseIsMissing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten;
						}
						else if (faf.ItemElementName == ItemChoiceType15.Processing)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Inverarbeitung;
							FAKCAFProcessingType xy = (FAKCAFProcessingType)faf.Item;
							if (xy != null && xy.ExpectedAvailabilitySpecified)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = xy.ExpectedAvailability;
							}
						}
						else if (faf.ItemElementName == ItemChoiceType15.Error)
						{
							ErrorResponseType erp = (ErrorResponseType)faf.Item;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = erp.EndUserInformation;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = erp.DetailInformation;

							if (erp.FaultInformation != null && erp.FaultInformation.FaultState != null)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(erp.FaultInformation.FaultState.Code);
								fault = erp.FaultInformation.FaultState;
								InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
							}
						}
						else if (faf.ItemElementName == ItemChoiceType15.Success)
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden;
						}
					}//Statistic
					else if (pSalaryResultType.Item.GetType() == typeof(StatisticSalaryResultType)
						|| pSalaryResultType.Item.GetType() == typeof(StatisticReducedSalaryResultType))
					{
						// The statistics branch chooses its case by the runtime type of the inner
						// item instead of an element-name enum.
						StatisticSalaryResultType staty = (StatisticSalaryResultType)pSalaryResultType.Item;
						if (staty.Info != null)
						{
							List<NotificationType> notifikationsInfo = new List<NotificationType>(staty.Info);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsInfo,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (staty.Warning != null)
						{
							List<NotificationType> notifikationsWarning = new List<NotificationType>(staty.Warning);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsWarning,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						// The exact type ResultStateBaseType means the data were received but no
						// result yet, so it maps to Datenerhalten. The check uses exact type
						// equality, so derived types fall through to the later checks.
						if (staty.Item.GetType() == typeof(ResultStateBaseType))
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten;
						}
						else if (staty.Item.GetType() == typeof(StatisticProcessingType))
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Inverarbeitung;
							StatisticProcessingType xy = (StatisticProcessingType)staty.Item;
							if (xy != null && xy.ExpectedAvailabilitySpecified)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = xy.ExpectedAvailability;
							}
						}
						else if (staty.Item.GetType() == typeof(ErrorResponseType))
						{
							ErrorResponseType erp = (ErrorResponseType)staty.Item;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = erp.EndUserInformation;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = erp.DetailInformation;

							if (erp.FaultInformation != null && erp.FaultInformation.FaultState != null)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(erp.FaultInformation.FaultState.Code);
								fault = erp.FaultInformation.FaultState;
								InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
							}
						}
						else if (staty.Item.GetType() == typeof(StatisticSuccessType))
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden;
						}
					}//TaxAtSource
					else if (pSalaryResultType.Item.GetType() == typeof(TaxAtSourceSalaryResultType)
						|| pSalaryResultType.Item.GetType() == typeof(TaxAtSourceReducedSalaryResultType))
					{
						// The withholding-tax branch also chooses by the inner item's runtime
						// type, and a success answer imports per-person results.
						TaxAtSourceSalaryResultType tvos = (TaxAtSourceSalaryResultType)pSalaryResultType.Item;
						if (tvos.Info != null)
						{
							List<NotificationType> notifikationsInfo = new List<NotificationType>(tvos.Info);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsInfo,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						if (tvos.Warning != null)
						{
							List<NotificationType> notifikationsWarning = new List<NotificationType>(tvos.Warning);
							InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, notifikationsWarning,
							AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
						}
						// The minimal result state maps to Datenerhalten, like the statistics base
						// state.
						if (tvos.Item.GetType() == typeof(TaxAtSourceMinimalResultStateType))
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten;
						}
						else if (tvos.Item.GetType() == typeof(TaxAtSourceProcessingType))
						{
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Inverarbeitung;
							TaxAtSourceProcessingType xy = (TaxAtSourceProcessingType)tvos.Item;
							if (xy != null && xy.ExpectedAvailabilitySpecified)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = xy.ExpectedAvailability;
							}
						}
						else if (tvos.Item.GetType() == typeof(ErrorResponseType))
						{
							ErrorResponseType erp = (ErrorResponseType)tvos.Item;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = erp.EndUserInformation;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = erp.DetailInformation;

							if (erp.FaultInformation != null && erp.FaultInformation.FaultState != null)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(erp.FaultInformation.FaultState.Code);
								fault = erp.FaultInformation.FaultState;
								InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, fault, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.Resultat);
							}
						}
						else if (tvos.Item.GetType() == typeof(TaxAtSourceResultSuccessType))
						{
							// A withholding-tax success hands the answer to
							// VerarbeitungGetResultSuccessQST, which sets the print flag and
							// inserts the person rows.
							TaxAtSourceResultSuccessType tass = (TaxAtSourceResultSuccessType)tvos.Item;
							pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden;
							// The state is set to Resultatvorhanden before the import. If the
							// import fails, the error is logged inside the helper and the state
							// stays set.
							VerarbeitungGetResultSuccessQST(pContextMandantLohn, pTransmitterJobInstitution, tass);
						}
					}
					#endregion


					// The query date and error texts are copied both to the row and to the display
					// structure, so the UI shows the new values without reloading.
					pTransmitterJobInstitution.LetzteStatusAbfragesDatum = pVerarbeitungsDatum;
					pTransmitterJobInstitution.TransmitterJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;
					pTransmitterJobInstitution.Fehlermeldung = pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung;
					pTransmitterJobInstitution.FehlermeldungDetail = pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail;
					// This single update and save writes every change made by the branches above,
					// including the flag set by the AHV helper.
					AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, false);
					pContextMandantLohn.SaveChanges();

					#region Fehlerflag für Institution

					// The three message flags are recomputed from the database after the save. The
					// message rows were inserted through separate contexts and saved there before
					// these counts are read.
					int fFalse = AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.fehler);
					if (fFalse > 0)
					{
						pTransmitterJobInstitution.JobMeldungenFehlerVorhanden = true;
					}
					else
					{
						pTransmitterJobInstitution.JobMeldungenFehlerVorhanden = false;
					}

					#endregion

					#region Warnungsflag für Institution

					int wFalse = AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung);
					if (wFalse > 0)
					{
						pTransmitterJobInstitution.JobMeldungenWarnungVorhanden = true;
					}
					else
					{
						pTransmitterJobInstitution.JobMeldungenWarnungVorhanden = false;
					}

					#endregion

					#region Infoflag für Institution

					int iFalse = AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info);
					if (iFalse > 0)
					{
						pTransmitterJobInstitution.JobMeldungenInfoVorhanden = true;
					}
					else
					{
						pTransmitterJobInstitution.JobMeldungenInfoVorhanden = false;
					}

					#endregion

					#region Usability

					// Status text and button visibility are recomputed from the updated row with
					// the same helpers TransmitterInstitutionInStruktur uses, so both paths show
					// the same state.
					pTransmitterJobInstitution.Statusmeldung = TransmitterVerarbeitungsstatusConverter(pTransmitterJobInstitution.TransmitterJobInstitution);

					pTransmitterJobInstitution.ShowFreigebenButton = ShowInstitutionFreigebenButton(pTransmitterJobInstitution.TransmitterJobInstitution);
					pTransmitterJobInstitution.ShowResultatsabfrageButton = ShowInstitutionResultatsabfrageButton(pTransmitterJobInstitution.TransmitterJobInstitution);
					pTransmitterJobInstitution.ShowResultatsabfrageVerzichtenButton = ShowInstitutionResultatsabfrageVerzichtenButton(pTransmitterJobInstitution.TransmitterJobInstitution);
					pTransmitterJobInstitution.ShowDruckAuswertungButton = ShowDruckAuswertungButton(pTransmitterJobInstitution.TransmitterJobInstitution);
					pTransmitterJobInstitution.ShowDruckResultatButton = ShowDruckQSTResultButton(pTransmitterJobInstitution.TransmitterJobInstitution);
					pTransmitterJobInstitution.ShowWeiterverarbeitungButton = ShowWeiterverarbeitungButton(pTransmitterJobInstitution.TransmitterJobInstitution);
					pTransmitterJobInstitution.ShowResultatAnzeigeButton = ShowResultatAnzeigenButton(pTransmitterJobInstitution.TransmitterJobInstitution);

					// The result button reads "result query" only while no result has been
					// requested. For any other result state it reads "repeat result query".
					if (pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus
						== (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt)
					{
						pTransmitterJobInstitution.ResultatsabfrageButtonText = AOResource.BUT_Resultatsabfrage;
					}
					else
					{
						pTransmitterJobInstitution.ResultatsabfrageButtonText = AOResource.BUT_Erneute_Resultatsabfrage;
					}
					// These button labels are fixed texts. Whether each button is shown is decided
					// by the Show... flags above.
					pTransmitterJobInstitution.DruckAuswertungButtonText = AOResource.BUT_Druck_AHV_Verscherungsnachweis;
					pTransmitterJobInstitution.DruckResultatButtonText = AOResource.BUT_Druck_Antwort_KSTV;
					pTransmitterJobInstitution.WeiterverarbeitungButtonText = AOResource.BUT_Weiterverarbeitung;

					#endregion
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
		}

		/// <summary>
		/// AHV Erfolgsantwort
		/// </summary>
		/// <param name="pContextMandantLohn"></param>
		/// <param name="pTransmitterJobInstitution"></param>
		/// <param name="pAHVAVSSuccessType"></param>
		private static void VerarbeitungGetResultSuccessAHV(AOMandantLohnContextCore pContextMandantLohn, AOTransStrukELMJobInstitution pTransmitterJobInstitution, AHVAVSSuccessType pAHVAVSSuccessType)
		{
			// Errors are logged and swallowed, so a malformed success answer leaves the flag at
			// the value it had when the error occurred.
			try
			{
				if (pTransmitterJobInstitution != null && pTransmitterJobInstitution.TransmitterJobInstitution != null
					&& pAHVAVSSuccessType != null)
				{
					// The proof-of-insurance flag is reset first, so it is true only when this
					// answer proves it.
					pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = false;
					// An answer with no items leaves the flag false and does not update the row
					// here. The caller's update and save still write the reset flag.
					if (pAHVAVSSuccessType.Items != null && pAHVAVSSuccessType.Items.Count() != 0)
					{
						// A single item leaves the flag false without a row update here.
						if (pAHVAVSSuccessType.Items == null || pAHVAVSSuccessType.Items.Count() != 1)
						{
							// Only an answer with exactly three items is examined. The persons
							// element must be at index 1, and the row is updated in this branch
							// whether or not persons were found.
							if (pAHVAVSSuccessType.Items != null && pAHVAVSSuccessType.Items.Count() == 3)
							{
								pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = false;
								// The type check uses exact type equality. If index 1 holds
								// anything else, the flag stays false.
								if (pAHVAVSSuccessType.Items[1].GetType() == typeof(AHVAVSPersonsType))
								{
									AHVAVSPersonsType conAll = (AHVAVSPersonsType)pAHVAVSSuccessType.Items[1];
									if (conAll != null
										&& conAll.Person != null
										&& conAll.Person.Count() > 0)
									{
										List<AHVAVSPersonType> listPerson = conAll.Person.ToList();
										if (listPerson != null && listPerson.Count > 0)
										{
											//Prüfung ob wirklich ein Versicherungsnachweis für die Personen vorhanden ist
											if (listPerson.Where(w => w.ProofOfInsurance != null).Count() > 0)
											{
												// One person with a non-null ProofOfInsurance is
												// enough. Example: with two persons of whom one has
												// a proof, the flag becomes true and the AHV print
												// button can show.
												pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = true;
											}
										}
									}
								}
								//Rückgabe an DB
								AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, false);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
			}
		}

		/// <summary>
		/// QST
		/// Erfolgsantwort
		/// </summary>
		/// <param name="pContextMandantLohn"></param>
		/// <param name="pTransmitterJobInstitution"></param>
		/// <param name="pQSTSuccessType"></param>
		private static void VerarbeitungGetResultSuccessQST(AOMandantLohnContextCore pContextMandantLohn, AOTransStrukELMJobInstitution pTransmitterJobInstitution, TaxAtSourceResultSuccessType pQSTSuccessType)
		{
			// All person rows built for this answer are collected first and inserted in a single
			// call at the end.
			List<AMAMOLOTransmitterJobInstQSTResultPers> listPers = new List<AMAMOLOTransmitterJobInstQSTResultPers>();

			try
			{
				// The answer must contain at least one item, otherwise nothing happens and no rows
				// are inserted.
				if (pTransmitterJobInstitution != null
					&& pQSTSuccessType != null
					&& pQSTSuccessType.Items != null
					&& pQSTSuccessType.Items.Count() != 0)
				{
					//Wenn 1 heisst es, dass keine Mitarbeiter vorhanden sind.
					if (pQSTSuccessType.Items == null || pQSTSuccessType.Items.Count() == 1)
					{
						// A single item sets the flag to true while inserting no person rows.
						// ShowDruckQSTResultButton tests this flag, so the print button can still
						// show.
						pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = true;
					}
					//3 Items sind immer da.
					else if (pQSTSuccessType.Items == null || pQSTSuccessType.Items.Count() == 3)
					{
						// With three items the flag starts false and becomes true only when the
						// persons element at index 1 holds at least one person.
						pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = false;
						if (pQSTSuccessType.Items[1].GetType() == typeof(TaxAtSourcePersonsType))
						{
							TaxAtSourcePersonsType conAll = (TaxAtSourcePersonsType)pQSTSuccessType.Items[1];
							if (conAll != null
								&& conAll.Person != null
								&& conAll.Person.Count() > 0)
							{
								List<TaxAtSourcePersonType> listPerson = conAll.Person.ToList();
								if (listPerson != null && listPerson.Count > 0)
								{
									// The flag is set as soon as persons exist, before any row is
									// written. It is not changed if the job-detail lookup below
									// finds nothing.
									pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = true;

									// The person rows belong to the declaration's job-detail row
									// for this institution. Without that row, no person rows are
									// created.
									AMAMOLOTransmitterJobDetail tJob = AMADBLOTransmitterJobDetail.SelectLohnmeldungResult(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution.AMAKJJahr
										, pTransmitterJobInstitution.TransmitterJobInstitution.AMATKJobID, pTransmitterJobInstitution.TransmitterJobInstitution.AMATIJobInstitutionID);
									// A missing job-detail row skips the whole person import.
									if (tJob != null)
									{
										foreach (TaxAtSourcePersonType pers in listPerson)
										{
											// One template row is filled per person. Actual rows
											// are deep copies of it, one per withholding-tax
											// salary entry, and only entries with corrections are
											// added.
											AMAMOLOTransmitterJobInstQSTResultPers tQSTPers = new AMAMOLOTransmitterJobInstQSTResultPers();
											tQSTPers.AMAKJJahr = tJob.AMAKJJahr;
											tQSTPers.AMATKJobID = tJob.AMATKJobID;
											tQSTPers.AMATDJobDetailID = tJob.AMATDJobDetailID;
											// NichtErledigt is the default. A row becomes AutoErledigt only
											// when its current month is confirmed and the person
											// carries no warnings.
											tQSTPers.AMATRPStatusErledigt = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.NichtErledigt;
											// The employee number is stored as it came in the XML
											// and is also parsed below into a personnel number and
											// an ID.
											tQSTPers.AMATRPXMLEmployeeNumber = pers.EmployeeNumber;

											// An EmptyType identification means the social
											// insurance number is unknown. In that case only the
											// unknown flag is set and the number column stays
											// empty.
											if ((pers.SocialInsuranceIdentification.Item).GetType() == typeof(EmptyType))
											{
												tQSTPers.AMATRPVersicherungsNrUnbekannt = true;
											}
											else
											{
												tQSTPers.AMATRPSozialversicherungsNr = (pers.SocialInsuranceIdentification.Item).ToString();
											}

											// The personnel number is taken from the
											// employee-number string by the shared helper and
											// stored as text.
											string personnr = AOLOViewgenShared.GetPersNrAusPersonalNrString(pers.EmployeeNumber).ToString();
											tQSTPers.AMATRPPersonalNummer = personnr;

											// The employee ID is taken from the same string by the
											// V4 helper and stored only when it is non-empty and
											// numeric.
											string id = V4.AOLOViewgen.GetIDAusPersonalNrString(pers.EmployeeNumber).ToString();
											//Mitarbeiter ID setzen bereits beim PersNr-Vergleich, von areas aus....
											if (!string.IsNullOrEmpty(id) && AALGlobal.IsNumeric(id))
											{
												tQSTPers.AMAMIMitarbeiterID = Convert.ToInt32(id);
											}

											// Names are copied unconditionally. Sex and date of
											// birth are optional in the answer and copied only
											// when flagged as specified.
											tQSTPers.AMATRPName = pers.Lastname;
											tQSTPers.AMATRPVorname = pers.Firstname;

											//Wäre doch schön alles optional.
											if (pers.SexSpecified)
											{
												// The sex is stored as the enum's text form.
												tQSTPers.AMATRPGeschlecht = pers.Sex.ToString();
											}
											if (pers.DateOfBirthSpecified)
											{
												tQSTPers.AMATRPGeburtsdatum = pers.DateOfBirth;
											}
											//bei CivilStatus kann qst ValidAsOf gesetzt sein. Man muss prüfen, ob das Datum überschrieben werden soll.
											if (pers.CivilStatus != null)
											{
												// Any civil status present is stored as wieAHV. Its
												// valid-from date is copied only when the answer
												// specifies one.
												tQSTPers.AMATRPZivilstand = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumZivilstand.wieAHV;
												if (pers.CivilStatus.ValidAsOfSpecified)
												{
													tQSTPers.AMATRPZivilstandGueltigAb = pers.CivilStatus.ValidAsOf;
												}
											}
											//WQST-Parameter
											if (pers.TaxAtSourceSalaries != null && pers.TaxAtSourceSalaries != null && pers.TaxAtSourceSalaries.Count() > 0)
											{
												// Each withholding-tax salary entry is processed on
												// its own copy of the template, because one person
												// can have entries for several cantons or
												// municipalities.
												foreach (TaxAtSourceSalaryConsumerType xy in pers.TaxAtSourceSalaries.ToList())
												{
													//Instanz abfüllen:
													AMAMOLOTransmitterJobInstQSTResultPers instQST = new AMAMOLOTransmitterJobInstQSTResultPers();
													// A deep copy is taken so that canton, month and
													// correction data of one entry do not leak into the
													// template or into the other entries.
													instQST = tQSTPers.DeepClone<AMAMOLOTransmitterJobInstQSTResultPers>();
													// Canton and municipality identify the tax authority
													// for this entry.
													instQST.AMATRPQSTKanton = xy.TaxAtSourceCanton.ToString();
													instQST.AMATRPQSTGemeindeNr = xy.TaxAtSourceMunicipalityID;

													#region XMLAusdruck CurrentMonth

													// Characters 0 to 3 are read as the year and
													// characters 5 and 6 as the month, skipping the
													// separator at index 4. A non-empty value shorter
													// than 7 characters throws, and the outer catch then
													// drops the whole import.
													string yy = xy.CurrentMonth;
													if (!string.IsNullOrEmpty(yy))
													{
														// Each part is stored only when numeric, so a
														// malformed part leaves its column unset without
														// stopping the loop.
														string yyyy = yy.Substring(0, 4);
														string mm = yy.Substring(5, 2);

														if (AALGlobal.IsNumeric(yyyy))
														{
															instQST.AMATRPAktuellesJahr = Convert.ToInt32(yyyy);
														}
														if (AALGlobal.IsNumeric(mm))
														{
															instQST.AMATRPAktuellerMonat = Convert.ToInt32(mm);
														}
													}

													#endregion XMLAusdruck CurrentMonth

													// A non-null confirmation object is enough to mark
													// the current month as confirmed.
													if (xy.CurrentConfirmed != null)
													{
														instQST.AMATRPAktuellerMonatBestaetigt = true;
													}

													// A row becomes AutoErledigt only when the month is
													// confirmed and the person has no warnings. The
													// status is set before the correction copies are
													// made, so they take it over.
													if (instQST.AMATRPAktuellerMonatBestaetigt == true)
													{
														if (pers.Warning == null || pers.Warning.Count() == 0)
														{
															//Instanz fertigstellen
															instQST.AMATRPStatusErledigt = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.AutoErledigt;
														}
													}

													//Korrektur
													if (xy.Correction != null && xy.Correction.Count() > 0)
													{
														// Correction entries are split by the runtime type
														// of their item into reversals and awaited company
														// corrections. Items of other types are ignored.
														List<CorrectionResultType> listTem = xy.Correction.ToList();
														List<ReversalResultType> listRev = new List<ReversalResultType>();
														List<AwaitCorrectionFromCompanyType> listAwa = new List<AwaitCorrectionFromCompanyType>();
														foreach (CorrectionResultType xz in listTem)
														{
															// The split uses exact type equality, so each
															// correction is counted in at most one of the two
															// lists.
															if (xz.Item.GetType() == typeof(ReversalResultType))
															{
																listRev.Add((ReversalResultType)xz.Item);
															}
															else if (xz.Item.GetType() == typeof(AwaitCorrectionFromCompanyType))
															{
																listAwa.Add((AwaitCorrectionFromCompanyType)xz.Item);
															}
														}

														//Stornierung
														if (listRev != null && listRev.Count > 0)
														{
															// A reversal row is a copy of the entry carrying the
															// number of reversals and the KorrekturMitStorno
															// type. Example: two reversals and one awaited
															// correction give two rows, with counts 2 and 1.
															AMAMOLOTransmitterJobInstQSTResultPers storno = instQST.Clone<AMAMOLOTransmitterJobInstQSTResultPers>();
															storno.AMATRPAnzahlKorrekturen = listRev.Count;
															storno.AMATRPKorrekturTyp = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitStorno;
															listPers.Add(storno);
															storno = null;
														}

														//Korrektur
														if (listAwa != null && listAwa.Count > 0)
														{
															// Awaited corrections give one more copy with their
															// count and the KorrekturMitTarifmitteilung type.
															AMAMOLOTransmitterJobInstQSTResultPers korrektur = instQST.Clone<AMAMOLOTransmitterJobInstQSTResultPers>();
															korrektur.AMATRPAnzahlKorrekturen = listAwa.Count;
															korrektur.AMATRPKorrekturTyp = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitTarifmitteilung;
															listPers.Add(korrektur);
															korrektur = null;
														}
													}
													else
													{
														// An entry without corrections produces no row. The
														// entry is discarded after its correction count is
														// set to zero.
														instQST.AMATRPAnzahlKorrekturen = 0;
														instQST = null;
													}

												}
											}

										}

										//Einfügen der Einträge
										if (listPers != null && listPers.Count > 0)
										{
											// All collected rows are inserted together. If an
											// exception occurs earlier, no rows from this answer
											// are inserted.
											AMADBLOTransmitterJobInstQSTResultPers.InsertList(pContextMandantLohn, listPers, true);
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
		}

		#region Converter

		/// <summary>
		/// Erstellt eine Klasse/Liste  : "AOTransStrukELMJobInstitution" aus der MLOTransmitterJobDetailInstitution liste.
		/// </summary>
		/// <param name="pContextMandantLohn">Zugriff auf + Methoden für die Datenbank.</param>
		/// <param name="pListTransmitterInstitution">Institutionsliste, ist Datenbanktabelle (nicht die Detail).</param>
		/// <param name="pNurAnzeigenInvers">Usability Flag zum Prüfen von "Nur anzeigen auf nicht abgeschlossen prüfen".</param>
		/// <returns>Liste mit AOTransStrukELMJobInstitution</returns>
		public static List<AOTransStrukELMJobInstitution> TransmitterInstitutionInStruktur(AOMandantLohnContextCore pContextMandantLohn
			, List<AMAMOLOTransmitterJobInstitution> pListTransmitterInstitution, bool pNurAnzeigenInvers)
		{
			// The list is returned even after an exception. In that case it holds the institutions
			// built before the failure.
			List<AOTransStrukELMJobInstitution> result = new List<AOTransStrukELMJobInstitution>();
			try
			{
				#region Institutionsliste

				// A null or empty input yields an empty list.
				if (pListTransmitterInstitution != null && pListTransmitterInstitution.Count > 0)
				{
					// The institutions are ordered by insurance type, so the display order follows
					// the type's numeric value and not the stored order.
					foreach (AMAMOLOTransmitterJobInstitution ins in pListTransmitterInstitution.OrderBy(o => o.AMATIVersicherungsArt))
					{
						// Each row is copied into a display structure. The GetStatus state is
						// stored as its integer text.
						AOTransStrukELMJobInstitution tInst = new AOTransStrukELMJobInstitution();
						tInst.JobID = ins.AMATKJobID;
						tInst.JobInstitutionID = ins.AMATIJobInstitutionID;
						tInst.FreigabeURL = ins.AMATIFreigabeURL;
						tInst.FreigabeKey = ins.AMATIFreigabeKey;
						tInst.FreigabePasswort = ins.AMATIFreigabePasswort;
						tInst.FreigabeBisDatum = ins.AMATIFreigabeBisDatum;
						tInst.InstitutionMitFreigabe = ins.AMATIInstitutionMitFreigabe;
						tInst.LetzteStatusAbfragesDatum = ins.AMATILetzteStatusAbfrageDatum;
						tInst.GetStatusVerarbeitungsStatus = ins.AMATIGetStatusVerarbeitungsStatus.ToString();
						tInst.Fehlermeldung = ins.AMATIFehlermeldung;
						tInst.FehlermeldungDetail = ins.AMATIFehlermeldungDetail;
						tInst.ResponseOrFaultCode = ins.AMATIResponseFaultCode;


						//Sozialversicherung diese ist nicht gesetzt!
						if (ins.Versicherung != null)
						{
							// When the insurance record is loaded, the display name combines its
							// type and name. Institutions without an insurance record, such as
							// tax, statistics and QST, are named from their type and canton
							// instead.
							tInst.Versicherung = ins.Versicherung;
							tInst.InstitutionName = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(tInst.Versicherung);
						}//QST und andere?!?
						else
						{
							// The canton tax office and the QST canton names add the stored canton
							// text. Any other type without an insurance record is shown as
							// unknown.
							if (ins.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Kantonssteueramt)
							{
								tInst.InstitutionName = AOResource.TXT_Kantonales_Steueramt + " - " + ins.AMATIKanton;
							}//Bundesamt
							else if (ins.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BundesamtStatistik)
							{
								tInst.InstitutionName = AOResource.TXT_Bundesamt_Statistik;
							}
							else if (ins.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QuellenSteuerKanton)
							{
								tInst.InstitutionName = AOResource.TXT_Kanton + " " + ins.AMATIKanton;
							}
							else
							{
								tInst.InstitutionName = AOResource.TXT_Unbekannt;
							}
						}

						#region Prüfung ob Meldungen vorhanden (Usabilityproperties)

						//- prüfen ob Jobmeldungen vorhanden sind.
						int fFalse = AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, ins, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.fehler);
						// Each message kind is counted in the database for this institution. The
						// three flags tell the UI whether error, warning or info lists exist.
						if (fFalse > 0)
						{
							tInst.JobMeldungenFehlerVorhanden = true;
						}
						else
						{
							tInst.JobMeldungenFehlerVorhanden = false;
						}
						//- prüfen ob Warnungen vorhanden sind.
						int wFalse = AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, ins, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung);
						if (wFalse > 0)
						{
							tInst.JobMeldungenWarnungVorhanden = true;
						}
						else
						{
							tInst.JobMeldungenWarnungVorhanden = false;
						}
						//- prüfen ob Infos vorhanden sind.
						int iFalse = AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, ins, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info);
						if (iFalse > 0)
						{
							tInst.JobMeldungenInfoVorhanden = true;
						}
						else
						{
							tInst.JobMeldungenInfoVorhanden = false;
						}

						#endregion

						//Nur auf Anzeige beziehung für die PageOneApplicationAusgabe Case ""Transmitter Meldungen (Institution + Fehler, Warnung, Info) alle anzeigen"" oder invers.
						tInst.NurAnzeigenInvers = pNurAnzeigenInvers;

						//Aktuelle Institution für die weiteren Schritte.
						tInst.TransmitterJobInstitution = ins;

						#region Usability Properties bzw. Button + Bezeichnungen

						//Zusatzinformation für Usability
						tInst.Statusmeldung = TransmitterVerarbeitungsstatusConverter(ins);
						//Freigabebutton
						tInst.ShowFreigebenButton = ShowInstitutionFreigebenButton(ins);
						//Resultatabfragebutton
						tInst.ShowResultatsabfrageButton = ShowInstitutionResultatsabfrageButton(ins);
						//Verzichten Resultatabfragebutton
						tInst.ShowResultatsabfrageVerzichtenButton = ShowInstitutionResultatsabfrageVerzichtenButton(ins);
						//Druck AHV-Versicherungsnachweis Button
						tInst.ShowDruckAuswertungButton = ShowDruckAuswertungButton(ins);
						//Druck QST-Button
						tInst.ShowDruckResultatButton = ShowDruckQSTResultButton(ins);
						//WeiterverarbeitungButton
						tInst.ShowWeiterverarbeitungButton = ShowWeiterverarbeitungButton(ins);
						//ResultatButton
						tInst.ShowResultatAnzeigeButton = ShowResultatAnzeigenButton(ins);

						//Buttontext wegen der erneuten Statusabfrage
						if (ins.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt)
						{
							// The label switches to "repeat result query" once any result state
							// other than NichtErfragt has been stored.
							tInst.ResultatsabfrageButtonText = AOResource.BUT_Resultatsabfrage;
						}
						else
						{
							tInst.ResultatsabfrageButtonText = AOResource.BUT_Erneute_Resultatsabfrage;
						}

						tInst.DruckAuswertungButtonText = AOResource.BUT_Druck_AHV_Verscherungsnachweis;
						tInst.DruckResultatButtonText = AOResource.BUT_Druck_Antwort_KSTV;
						tInst.WeiterverarbeitungButtonText = AOResource.BUT_Weiterverarbeitung;

						#endregion

						// The row itself is kept on the structure, so later steps such as
						// VerarbeitungGetResultAlleInstitutionen can update and save it directly.
						result.Add(tInst);
					}
				}

				#endregion
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			// Exceptions are logged with the extra flag set to true, as in the other display
			// helpers.
			return result;
		}

		/// <summary>
		/// Liefert den Transmitter Kopf- bzw. Jobstatus als Text in Usabilityreadable  "ok / nicht ok etc...";
		/// </summary>
		/// <param name="pTransmitterKopf">Respektive GetStatusUndResultAbfrageOK.TransmitterJobKopf</param> 
		/// <returns>String</returns>
		public static string GetTransmitterKopfStatusmeldung(AMAMOLOTransmitterJobKopf pTransmitterKopf)
		{
			// The header status text is chosen by a fixed order of checks. The first one that
			// matches decides the text.
			string result = string.Empty;
			bool hasInVerarbeitung = false;
			try
			{
				if (pTransmitterKopf != null)
				{
					// The EIV procedure gets its own text regardless of all other header values.
					if (pTransmitterKopf.AMATKELMVerfahren
						== (int)AMAMOLOTransmitterJobKopf.AMAMOEnumELMVerfahren.eiv)
					{
						result = AOResource.TXT_TransmitterKopf_StatusMeldung01;
					}
					//Reihenfolge muss stimmen  ! ! ! !
					else
					{
						// A missing validation and plausibility result is taken as a SOAP fault,
						// false means the check failed, and an unfinished job comes next. The
						// order matters because an unfinished job can also have a null result.
						if (pTransmitterKopf.AMATKValPlauPruefungOK == null)
						{
							result = AOResource.TXT_Fehler + " (SOAP-Fault)";
						}
						else if (pTransmitterKopf.AMATKValPlauPruefungOK == false)
						{
							result = AOResource.TXT_TransmitterKopf_StatusMeldung03;
						}
						else if (pTransmitterKopf.AMATKJobFinished == false)
						{
							result = AOResource.TXT_TransmitterKopf_StatusMeldung04;
						}
						else if (pTransmitterKopf.ListJobInstitution != null
							&& pTransmitterKopf.ListJobInstitution.Count > 0)
						{
							// Any institution in Datenerhalten sets text 05 and ends the search.
							// This takes priority over any other institution's state.
							foreach (AMAMOLOTransmitterJobInstitution item in pTransmitterKopf.ListJobInstitution)
							{
								if (item.AMATIGetResultVerarbeitungsStatus
									== (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten)
								{
									result = AOResource.TXT_TransmitterKopf_StatusMeldung05;
									hasInVerarbeitung = true;
									break;
								}
							}
							// The flag name is reused here. After the first loop it means "some
							// institution is Datenerhalten", and in the second loop it means "some
							// institution still has no result".
							if (!hasInVerarbeitung)
							{
								// Text 06 appears as soon as one institution is not
								// Resultatvorhanden. Text 07 needs all of them to be. Example:
								// Resultatvorhanden, Inverarbeitung, Resultatvorhanden gives 06.
								foreach (AMAMOLOTransmitterJobInstitution item in pTransmitterKopf.ListJobInstitution)
								{
									if (item.AMATIGetResultVerarbeitungsStatus
										!= (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden)
									{
										hasInVerarbeitung = true;
										break;
									}
								}
								if (hasInVerarbeitung)
								{
									result = AOResource.TXT_TransmitterKopf_StatusMeldung06;
								}
								else
								{
									result = AOResource.TXT_TransmitterKopf_StatusMeldung07;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			// An empty institution list on a finished, validated job leaves the text empty.
			return result;
		}

		/// <summary>
		/// Converterfunktion um einen Usablility Text zu erstellen.
		/// </summary>
		/// <param name="pTransmitterJobInstitution">Transmitter-Institution</param>
		/// <returns>Usabilitytext/Meldung</returns>
		public static string TransmitterVerarbeitungsstatusConverter(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
		{
			// The text combines the GetStatus state with the result state. It is empty for a null
			// row and for state combinations the branches do not list.
			string result = string.Empty;
			int verarb = 0;
			int resultvorhanden = 0;

			try
			{

				if (pTransmitterJobInstitution != null)
				{
					// The GetStatus state is checked first. The result state is looked at only
					// once GetStatus is AbgeschlossenOK.
					verarb = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
					resultvorhanden = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

					// AnforderungAnhaenge, which an Ignored status answer stores, is not among
					// these cases, so such rows get an empty text.
					if (verarb == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert)
					{
						result = AOResource.TXT_Ignoriert;
					}
					else if (verarb == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung)
					{
						result = AOResource.TXT_InVerarbeitung + " / " + AOResource.TXT_Erneute_Statusabfrage_Erforderlich;
					}
					else if (verarb == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler)
					{
						result = AOResource.TXT_Fehler;
						if (!string.IsNullOrEmpty(pTransmitterJobInstitution.AMATIFehlermeldung))
						{
							result = result + " / " + pTransmitterJobInstitution.AMATIFehlermeldung;
						}
					}
					else if (verarb == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK)
					{
						//Nicht unterstützt
						if (resultvorhanden == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Nichtunterstuetzt)
						{
							result = AOResource.TXT_Nicht_Unterstuetzt;
						}
						else if (resultvorhanden == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten
							|| resultvorhanden == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt)
						{
							// With a release deadline, the text shows it as a short date and time.
							// Without a deadline, a text appears only for institutions that need
							// no release. A row that needs a release but has no deadline gets an
							// empty text.
							if (pTransmitterJobInstitution.AMATIFreigabeBisDatum.HasValue)
							{
								string datum = pTransmitterJobInstitution.AMATIFreigabeBisDatum.GetValueOrDefault().ToShortDateString();
								string zeit = pTransmitterJobInstitution.AMATIFreigabeBisDatum.GetValueOrDefault().ToShortTimeString();
								string datumzeit = datum + ", " + zeit;
								// The date and time follow the current culture's short formats and
								// are joined with a comma.
								result = AOResource.TXT_Daten_erhalten + " / " + string.Format(AOResource.TXT_Freigabe_bis, datumzeit);
							}
							else if (!pTransmitterJobInstitution.AMATIInstitutionMitFreigabe)
							{
								result = AOResource.TXT_Daten_erhalten + " / " + AOResource.TXT_Resultatsabfage_ausstehend;
							}
						}
						else if (resultvorhanden == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Inverarbeitung)
						{
							// The expected availability is shown as a short date only when the
							// last result answer supplied one.
							// VerarbeitungGetResultAlleInstitutionen clears it at the start of
							// each answer.
							if (pTransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit.HasValue)
							{
								string datum = pTransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit.GetValueOrDefault().ToShortDateString();
								result = AOResource.TXT_InVerarbeitung + " / " + AOResource.TXT_Erwartete_Verfuegbarkeit + " " + datum;
							}
							else
							{
								result = AOResource.TXT_InVerarbeitung;
							}
						}
						else if (resultvorhanden == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden)
						{
							result = AOResource.TXT_Fehler;
							if (!string.IsNullOrEmpty(pTransmitterJobInstitution.AMATIFehlermeldung))
							{
								result = result + " / " + pTransmitterJobInstitution.AMATIFehlermeldung;
							}
						}
						else if (resultvorhanden == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden)
						{
							// Withholding-tax institutions get an additional note that the
							// settlement result was received.
							if (pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QuellenSteuerKanton)
							{
								result = AOResource.TXT_Verarbeitung_abgeschlossen + ", " + AOResource.TXT_QST_Abrechnungsresultat_erhalten;
							}
							else
							{
								result = AOResource.TXT_Verarbeitung_abgeschlossen;
							}
						}
						else if (resultvorhanden == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.SoapFault)
						{
							result = AOResource.TXT_Fehler + " (SOAP-Fault)";
						}

						else if (resultvorhanden == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.WurdeverzichtetbeiResultabfrage)
						{
							result = AOResource.TXT_Ausnahme_Anwender_verzichtet_Resultatsabfrage;
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}


			return result;
		}

		#region Button

		#region Freigabebutton (Usability)

		/// <summary>
		/// Freigabebutton prüft den ReturnWert, welcher in GetStatus zurück kam
		/// </summary>
		/// <param name="pTransmitterJobInstitution">InstitutionsItem.</param>
		/// <returns></returns>
		public static bool ShowInstitutionFreigebenButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
		{
			// The release button is never shown for the canton tax office and requires a finished
			// GetStatus.
			bool result = false;
			try
			{
				if (pTransmitterJobInstitution != null)
				{
					// Canton tax office rows are excluded because their success answer carries no
					// release data. The tax status pass sets the result state directly.
					if (pTransmitterJobInstitution.AMATIVersicherungsArt != (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Kantonssteueramt)
					{
						// Inside a finished status, Datenerhalten always allows a release.
						// NichtErfragt allows it only for institutions flagged as needing one.
						if (pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK)
						{
							if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten)
							{
								result = true;
							}
							else if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt
								&& (pTransmitterJobInstitution.AMATIInstitutionMitFreigabe == true))
							{
								result = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return result;
		}

		#endregion Freigabebutton (Usability)

		#region Resultatsabfragebutton (Usability)

		/// <summary>
		/// Resultatsabfragebutton prüft den ReturnWert, welcher in GetStatus zurück kam
		/// </summary>
		/// <param name="pTransmitterJobInstitution">InstitutionsItem.</param>
		/// <returns></returns>
		public static bool ShowInstitutionResultatsabfrageButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
		{
			// The result query button requires the same type and GetStatus conditions as the
			// release button.
			bool result = false;
			try
			{
				if (pTransmitterJobInstitution != null)
				{
					if (pTransmitterJobInstitution.AMATIVersicherungsArt != (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Kantonssteueramt)
					{
						if (pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK)
						{
							// The query is offered for received data, processing, SOAP faults and
							// error answers, so the user can repeat it. For NichtErfragt it is
							// offered only to institutions without a release. Example:
							// NichtErfragt without a release shows this button, while with a
							// release it shows the release button instead.
							if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Datenerhalten
								|| pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Inverarbeitung
								|| pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.SoapFault
								|| pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden)
							{
								result = true;
							}
							else if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt
								&& pTransmitterJobInstitution.AMATIInstitutionMitFreigabe == false)
							{
								result = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return result;
		}

		#endregion Resultatsabfragebutton (Usability)

		#region ResultatsabfrageVerzichtenbutton (Usability)

		/// <summary>
		/// ResultatsabfrageVerzichtenbutton prüft den ReturnWert, welcher in GetStatus zurück kam
		/// </summary>
		/// <param name="pTransmitterJobInstitution">InstitutionsItem.</param>
		/// <returns></returns>
		public static bool ShowInstitutionResultatsabfrageVerzichtenButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
		{
			// The waive button is offered under the same type and status conditions but only after
			// a failed result query.
			bool result = false;
			try
			{
				if (pTransmitterJobInstitution != null)
				{
					if (pTransmitterJobInstitution.AMATIVersicherungsArt != (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Kantonssteueramt)
					{
						if (pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK)
						{
							// Only a SOAP fault or an error answer offers the option to waive the
							// result query.
							if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.SoapFault
								|| pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehlerantwortvorhanden)
							{
								result = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return result;
		}

		#endregion ResultatsabfrageVerzichtenbutton (Usability)

		#region Druck AHV-Auswertung (Usability)

		/// <summary>
		/// Gibt als Standard "false" bei bearbeiten zurück. Prüft bei einem ReadOnly "Ja" den ReturnWert, welcher in GetResult zurück kam
		/// </summary>
		/// <param name="pTransmitterJobInstitution">InstitutionsItem.</param>
		/// <returns></returns>
		public static bool ShowDruckAuswertungButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
		{
			// The AHV print button needs all four conditions: AHV type, finished status, result
			// present, and the proof flag set by VerarbeitungGetResultSuccessAHV.
			bool result = false;
			try
			{
				if (pTransmitterJobInstitution != null)
				{
					// Only AHV institutions qualify. The proof flag alone is not enough, because
					// the QST pass sets the same flag.
					if (pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV)
					{
						if (pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK)
						{
							if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden)
							{
								if (pTransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden == true)
								{
									result = true;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return result;
		}

		#endregion Druck AHV-Auswertung (Usability)

		#region Druck QST-Result (Usability)

		/// <summary>
		/// Gibt als Standard "false" bei bearbeiten zurück. Prüft bei einem ReadOnly "Ja" den ReturnWert, welcher in GetResult zurück kam
		/// </summary>
		/// <param name="pTransmitterJobInstitution">InstitutionsItem.</param>
		/// <returns></returns>
		public static bool ShowDruckQSTResultButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
		{
			// The QST print button uses the same flag as the AHV print button. For QST
			// institutions the flag is set by VerarbeitungGetResultSuccessQST.
			bool result = false;
			try
			{
				if (pTransmitterJobInstitution != null)
				{
					if (pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QuellenSteuerKanton)
					{
						if (pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK)
						{
							if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden)
							{
								// The flag is true either when persons were returned or when the
								// answer had a single item.
								if (pTransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden == true)
								{
									result = true;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return result;
		}

		#endregion Druck QST-Result (Usability)

		#region Weiterverarbeitung (Usability)

		/// <summary>
		/// Gibt als Standard "false" bei bearbeiten zurück. Prüft bei einem ReadOnly "Ja" den ReturnWert, welcher in GetResult zurück kam
		/// </summary>
		/// <param name="pTransmitterJobInstitution">InstitutionsItem.</param>
		/// <returns></returns>
		public static bool ShowWeiterverarbeitungButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
		{
			// Further processing is offered only for QST institutions with a result present and at
			// least one stored person row.
			bool result = false;
			try
			{
				if (pTransmitterJobInstitution != null)
				{
					if (pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.QuellenSteuerKanton)
					{
						if (pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK)
						{
							if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden)
							{
								// This helper opens its own database context. Every call for a
								// qualifying QST row therefore costs a database round trip,
								// including each call from TransmitterInstitutionInStruktur.
								using (AOMandantLohnContextCore ctxMandantLohn = new AOMandantLohnContextCore(
										AALGlobal.GLDatenbankMandantConnectionString))
								{
									AOMandantLohnContextCore.CheckDbConnectionOpen(ctxMandantLohn);

									AMAMOLOTransmitterJobDetail tJob = AMADBLOTransmitterJobDetail.SelectLohnmeldungResult(ctxMandantLohn, pTransmitterJobInstitution.AMAKJJahr, pTransmitterJobInstitution.AMATKJobID, pTransmitterJobInstitution.AMATIJobInstitutionID);
									if (tJob != null)
									{
										// The person rows are counted for the job-detail row of
										// this institution, the same row
										// VerarbeitungGetResultSuccessQST attached them to.
										int count = AMADBLOTransmitterJobInstQSTResultPers.CheckExist(ctxMandantLohn, tJob);
										if (count > 0)
										{
											result = true;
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
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return result;
		}

		#endregion Weiterverarbeitung (Usability)

		#region Resultat anzeigen (Usability)

		/// <summary>
		/// Resultatanzeigebutton prüft den ReturnWert, welcher in GetResult zurück kam.
		/// </summary>
		/// <param name="pTransmitterJobInstitution">InstitutionsItem.</param>
		/// <returns></returns>
		public static bool ShowResultatAnzeigenButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
		{
			// For non-tax institutions, any result state other than NichtErfragt shows the result
			// button. Canton tax offices need Resultatvorhanden.
			bool result = false;
			try
			{
				if (pTransmitterJobInstitution != null)
				{
					// Once GetStatus is finished, the button hides only while no result has been
					// requested.
					if (pTransmitterJobInstitution.AMATIVersicherungsArt != (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Kantonssteueramt)
					{
						if (pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK)
						{
							if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NichtErfragt)
							{
								result = false;
							}
							else
							{
								result = true;
							}
						}
					}
					else if (pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.Kantonssteueramt)
					{
						// Canton tax offices receive their result with the status answer, so only
						// the Resultatvorhanden state set by the tax pass counts.
						if (pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.AbgeschlossenOK)
						{
							if (pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Resultatvorhanden)
							{
								result = true;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
			return result;
		}

		#endregion Resultat anzeigen (Usability)

		#endregion Button

		#region Meldung in Datenbank speichern

		/// <summary>
		/// Insititutionsmeldung in Datenbank speichern (anhand SuccessResponse / ErrorResponse)
		/// </summary>
		/// <param name="pTransmitterJobInstitution"></param>
		/// <param name="pResponseOrFaultState"></param>
		/// <param name="pTrasmitterQuelle"></param>
		public static void InsertInstitutionMeldung(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution,
			object pResponseOrFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp pTrasmitterQuelle)
		{
			// The answer is passed as object so that one method can take either a success state or
			// a fault state.
			try
			{
				// Null and any other type are ignored without an error, so callers can pass the
				// shared fault or succ variable even when it is unset.
				if (pResponseOrFaultState != null)
				{
					// The type test uses exact type equality, so a subclass of either type would
					// not match and nothing would be stored.
					if (pResponseOrFaultState.GetType() == typeof(ResponseStateType))
					{
						ResponseStateType xy = (ResponseStateType)pResponseOrFaultState;
						if (xy.Warning != null)
						{
							List<NotificationType> listNoti = new List<NotificationType>(xy.Warning);
							InsertListInstitutionMeldung(pTransmitterJobInstitution, listNoti
								, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, pTrasmitterQuelle);
						}
						if (xy.Info != null)
						{
							List<NotificationType> listNoti = new List<NotificationType>(xy.Info);
							InsertListInstitutionMeldung(pTransmitterJobInstitution, listNoti
								, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, pTrasmitterQuelle);
						}
					}//else if - da kommt nur Error bzw. Warning bei ist Nachricht
					else if (pResponseOrFaultState.GetType() == typeof(FaultStateType))
					{
						// A fault state produces error, warning and info rows. A success state
						// produces only warnings and infos.
						FaultStateType xy = (FaultStateType)pResponseOrFaultState;
						if (xy != null)
						{
							if (xy.Error != null)
							{
								List<NotificationType> listNoti = new List<NotificationType>(xy.Error);
								InsertListInstitutionMeldung(pTransmitterJobInstitution, listNoti
									, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.fehler, pTrasmitterQuelle);
							}
							if (xy.Warning != null)
							{
								List<NotificationType> listNoti = new List<NotificationType>(xy.Warning);
								InsertListInstitutionMeldung(pTransmitterJobInstitution, listNoti
									, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.warnung, pTrasmitterQuelle);
							}
							if (xy.Info != null)
							{
								List<NotificationType> listNoti = new List<NotificationType>(xy.Info);
								InsertListInstitutionMeldung(pTransmitterJobInstitution, listNoti
									, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.info, pTrasmitterQuelle);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}

		/// <summary>
		/// Insititutionsmeldung in Datenbank speichern (anhand NotificationsType)
		/// </summary>
		/// <param name="pTransmitterJobInstitution"></param>
		/// <param name="pListMeldung"></param>
		/// <param name="pMeldungsTyp"></param>
		/// <param name="pQuellenTyp"></param>
		public static void InsertListInstitutionMeldung(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution,
			List<NotificationType> pListMeldung,
			AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp pMeldungsTyp
			, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp pQuellenTyp)
		{
			// Each notification becomes one institution message row carrying the institution's
			// year, job and institution IDs plus the given type and source.
			try
			{
				if (pTransmitterJobInstitution != null && pListMeldung != null)
				{
					// A null institution or list does nothing. An exception stops at the failing
					// notification, and rows saved before it stay stored.
					foreach (NotificationType item in pListMeldung)
					{
						AMAMOLOTransmitterJobInstitutionMeldung tMel = new AMAMOLOTransmitterJobInstitutionMeldung();
						tMel.AMAKJJahr = pTransmitterJobInstitution.AMAKJJahr;
						tMel.AMATKJobID = pTransmitterJobInstitution.AMATKJobID;
						tMel.AMATIJobInstitutionID = pTransmitterJobInstitution.AMATIJobInstitutionID;
						tMel.AMATKMMeldungsTyp = (int)pMeldungsTyp;
						tMel.AMATKMQuelle = (int)pQuellenTyp;
						tMel.AMATKMQualitaetsStufe = QualityLevelConverter(item.QualityLevel);
						tMel.AMATKMCode = item.DescriptionCode;
						tMel.AMATKMBeschreibung = item.Description;

						// Each row is saved through its own new context. The messages are
						// therefore stored independently of the caller's context and are already
						// in the database before the caller counts them with CheckExist.
						using (AOMandantLohnContextCore ctxMandantLohn = new AOMandantLohnContextCore(
							AALGlobal.GLDatenbankMandantConnectionString))
						{
							AOMandantLohnContextCore.CheckDbConnectionOpen(ctxMandantLohn);
							AMADBLOTransmitterJobInstitutionMeldung.Insert(ctxMandantLohn, tMel);
							ctxMandantLohn.SaveChanges();
						}
					}
				}
			}
			catch (Exception ex)
			{
				AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
			}
		}

		#endregion Meldung in Datenbank speichern

		#endregion Converter

		#endregion Verarbeitung

	}
}
