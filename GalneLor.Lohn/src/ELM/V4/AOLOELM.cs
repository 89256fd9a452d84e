using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using Brirelio.Transmitter;
using Brirelio.Transmitter._20130514;
using Brirelio.Transmitter._20130514.Reference;
using Brirelio.Transmitter.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Reference = Brirelio.Transmitter._20130514.Reference;
using GalneLor.Lohn.Version_4;

namespace GalneLor.Lohn.ELM.V4
{
    /// <summary>
    /// The class has no fields, so calls share nothing except the database, the global
    /// configuration and the log. None of the transmitter methods lets an exception reach its
    /// caller; each one reports failure through its result object instead. The processing methods
    /// also log their own exceptions and return normally. A caller therefore cannot tell from the
    /// return alone whether every database write went through.
    /// </summary>
    public static class AOLOELM
    {
        #region Brirelio ELM, Methoden zum Aufbau der Soap Services

        /// <summary>
        /// Builds a transmitter from the test certificate files named in the global version 4.0 ELM
        /// configuration. The client certificate is loaded with its password and marked exportable,
        /// and the service certificate is loaded without a password. A missing file or a wrong
        /// password is logged, and the method then returns null, so any caller has to check for
        /// null. The public methods below do not use this helper; they take their certificates from
        /// the settings object.
        /// </summary>
        private static BrirelioTransmitter20130514 SetZertifikate()
        {
            // Starting from null means a failed certificate load produces a null return rather
            // than a half-built transmitter.
            BrirelioTransmitter20130514 mBrirelioTransmitter = null;

            try
            {
                // The object initializer assigns the variable only after both certificates have
                // loaded. If the first load throws, the variable keeps its null value.
                mBrirelioTransmitter = new Brirelio.Transmitter._20130514.BrirelioTransmitter20130514
                {
                    ClientCertificate = Utils.CreateCertificate2FromFile(AALGlobal.GLELMKonfiguration_Version_4_0.TEST_ClientCertificateFile, AALGlobal.GLELMKonfiguration_Version_4_0.TEST_ClientCertificateFilePwd, X509KeyStorageFlags.Exportable),
                    ServerCertificate = Utils.CreateCertificate2FromFile(AALGlobal.GLELMKonfiguration_Version_4_0.TEST_ServiceCertificateFile)
                };
            }
            catch (Exception ex)
            {
                // GetBaseException walks to the innermost exception. Its ToString, stack trace
                // included, is what gets logged, not the outer wrapper.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            // The result is either a transmitter with both certificates set or null, nothing in
            // between.
            return mBrirelioTransmitter;
        }

        #endregion

        #region Methoden BrirelioTransmitter

        /// <summary>
        /// Ping 
        /// </summary>
        /// <param name="pELMEinstellungen"></param>
        /// <returns></returns>
        public static AOTransStrukELMPing Ping(AOTransStrukELMEinstellungen pELMEinstellungen)
        {
            // Every path through Ping returns this object, and no exception escapes. PingOK ends
            // true only when validation passes, the mode is not EIV, and the clock difference to
            // the server stays inside the tolerance. On every other path a message explains why.
            AOTransStrukELMPing mAOELMPing = new AOTransStrukELMPing();

            // The try covers validation, sending and evaluation. Any exception is therefore turned
            // into a message on the result instead of reaching the caller.
            try
            {
                // Ping needs only the distributor URL. Certificates are required only for
                // interoperability and declaration (see ValidateELMEinstellungen), yet they are
                // still taken from the settings here.
                string vValidierung = ValidateELMEinstellungen(pELMEinstellungen, AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.Ping);
                // A non-empty text is one or more "- " lines from ValidateELMEinstellungen. In
                // that case nothing is sent, and Request, Response and both times stay unset.
                if (!string.IsNullOrEmpty(vValidierung))
                {
                    // The validation lines are passed on unchanged, so the caller sees the same
                    // resource texts the validator produced.
                    mAOELMPing.Fehlermeldung = vValidierung;
                    // The flag is set explicitly on every failure path rather than relying on the
                    // object's initial value.
                    mAOELMPing.PingOK = false;
                    // This early return happens inside the try, and this method has no finally, so
                    // nothing else runs after it.
                    return mAOELMPing;
                }
                else
                {
                    // A new request object is built for every ping, and it stays on the result so
                    // the caller can inspect what was sent.
                    mAOELMPing.Request = new Reference.PingRequest();
                    // The client time is read once and used in three places: the request, the
                    // result and the later comparison. The measured gap therefore does not include
                    // the time spent building the transmitter. DateTime.Now gives local time.
                    DateTime mSystemDateTimeClient = DateTime.Now;
                    // Kept on the result so that the deviation message can show both times side by
                    // side.
                    mAOELMPing.SystemzeitClient = mSystemDateTimeClient;
                    // The request carries the same instant that the comparison uses later.
                    mAOELMPing.Request.SystemDateTime = mSystemDateTimeClient;

                    // A fresh transmitter is created for each call, so a certificate changed in
                    // the settings takes effect on the next ping without any reset.
                    BrirelioTransmitter20130514 mBrirelioTransmitter = new BrirelioTransmitter20130514
                    {
                        ClientCertificate = pELMEinstellungen.ClientCertification,//Client-Zertifikat aus DB zuweisen
                        ServerCertificate = pELMEinstellungen.ServiceCertification //Service-Zertifikat aus DB zuweisen
                    };

                    // The settings object goes along with every transmitter call. The distributor
                    // URL checked in ValidateELMEinstellungen is read from it there.
                    mAOELMPing.Response = mBrirelioTransmitter.Ping(mAOELMPing.Request, pELMEinstellungen);
                    // Without a response, SystemzeitServer stays null. The deviation check below
                    // then fails as described there.
                    if (mAOELMPing.Response != null)
                    {
                        // Only the server time is taken from the response. Nothing else in it is
                        // evaluated.
                        mAOELMPing.SystemzeitServer = mAOELMPing.Response.SystemDateTime;
                    }

                    // The EIV check runs only after the ping has been sent. In EIV mode the call
                    // is still made, but the result is always reported as not OK with a fixed
                    // text, whatever the server answered.
                    if (pELMEinstellungen.ELMVerfahren == AOTransStrukELMEinstellungen.AALStrukELMVerfahren.EIV)
                    {
                        // This is a literal German text, not a resource entry. It replaces any
                        // message and marks the ping as failed even when the server answered.
                        mAOELMPing.Fehlermeldung = "EIV-Verfahren, daher keine Antwort.";
                        // In EIV mode PingOK ends false on every path, so callers cannot treat an
                        // EIV ping as a working connection.
                        mAOELMPing.PingOK = false;
                    }
                    else
                    {
                        // The server time comes back as a nullable value. With no response it is
                        // null, and GetValueOrDefault then gives DateTime.MinValue. That makes the
                        // difference hugely negative, so a missing answer always fails the clock
                        // check. Example: client time 10:00:00 and server time 10:00:45 give +0.75
                        // minutes, which passes. A server time of 10:01:30 gives +1.5 minutes,
                        // which fails.
                        TimeSpan mTS = mAOELMPing.SystemzeitServer.GetValueOrDefault().Subtract(mSystemDateTimeClient);
                        // The tolerance is strictly below one minute in either direction. Exactly
                        // +1.0 or -1.0 minutes already counts as a deviation. The message below
                        // shows the gap rounded to one decimal, for example 1.5 or -2.3.
                        if (mTS.TotalMinutes >= 1 || mTS.TotalMinutes <= -1)
                        {
                            // The message is assembled line by line. AppendLine adds the
                            // environment's line break after each piece, and the empty lines give
                            // the blank separators.
                            StringBuilder vStrMsg = new StringBuilder();
                            // The first line is the resource headline for a clock deviation.
                            vStrMsg.AppendLine(AOResource.VAL_PING_Zeitunderschied01);
                            vStrMsg.AppendLine("");
                            // The resource text is a format string that receives the signed
                            // deviation in minutes. A negative value means the server clock was
                            // behind the client clock.
                            vStrMsg.AppendLine(string.Format(AOResource.VAL_PING_Zeitunderschied02, Math.Round(mTS.TotalMinutes, 1)));
                            vStrMsg.AppendLine("");
                            // DateTime.ToString uses the current culture, so the client time shows
                            // in the user's date format.
                            vStrMsg.AppendLine(AOResource.VAL_PING_Zeitunderschied03 + ": " + mAOELMPing.SystemzeitClient.ToString());
                            // SystemzeitServer is nullable. Nullable.ToString gives an empty
                            // string when there is no value, so this line ends right after the
                            // colon when no server time came back.
                            vStrMsg.AppendLine(AOResource.VAL_PING_Zeitunderschied04 + ": " + mAOELMPing.SystemzeitServer.ToString());
                            vStrMsg.AppendLine("");
                            // The last two resource lines are appended without blank lines between
                            // them.
                            vStrMsg.AppendLine(AOResource.VAL_PING_Zeitunderschied05);
                            vStrMsg.AppendLine(AOResource.VAL_PING_Zeitunderschied06);

                            // The whole multi-line text becomes the error message that the caller
                            // shows.
                            mAOELMPing.Fehlermeldung = vStrMsg.ToString();
                            // Any deviation outside the tolerance counts as a failed ping, even
                            // though the server did answer.
                            mAOELMPing.PingOK = false;
                        }
                        else
                        {
                            // Reached only when the server time lies strictly within one minute of
                            // the client time. Example: client 10:00:00 and server 09:59:30 give
                            // -0.5 minutes, which passes.
                            mAOELMPing.PingOK = true;
                        }
                    }
                }
            }
            catch (AggregateException aexp)
            {
                // Only an AggregateException is handled here; any other exception type goes to the
                // general catch below. An aggregate with no inner exceptions leaves Fehlermeldung
                // empty and PingOK at whatever the new result object held.
                if (aexp.InnerExceptions != null && aexp.InnerExceptions.Count > 0)
                {
                    // Every inner exception is visited in turn, and each one overwrites
                    // Fehlermeldung. After the loop, the message of the last matching exception is
                    // the one kept.
                    foreach (Exception sds2 in aexp.Flatten().InnerExceptions)
                    {
                        // FaultException<T> derives from FaultException. A typed salary fault
                        // therefore also matches the FaultException branch further down, and that
                        // branch replaces the formatted text with the plain message.
                        if (sds2 is FaultException<Version_4.SalaryDeclarationFaultType>)
                        {
                            // The cast cannot fail because the type test just above matched.
                            FaultException<Version_4.SalaryDeclarationFaultType> sdFault = (FaultException<Version_4.SalaryDeclarationFaultType>)sds2;
                            // ShowSalaryDeclarationFault formats the fault string, the code and
                            // every notification block into one multi-line text.
                            mAOELMPing.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
                            // The flag is set here as well, so the result stays failed whichever
                            // branch sets the last message.
                            mAOELMPing.PingOK = false;
                        }

                        // This is a separate if and not an else-if, so the typed fault check above
                        // does not stop the chain below from running for the same exception.
                        if (sds2 is EndpointNotFoundException)
                        {
                            // Starts empty and is filled by exactly one of the two branches below.
                            string vStrMsg = string.Empty;

                            // With no inner exception, the full base exception text, including the
                            // stack, is shown to the user. Otherwise only the inner message is
                            // shown.
                            if (sds2.InnerException == null)
                            {
                                // The full text of the innermost exception, stack trace included,
                                // becomes the user-facing message in this case.
                                vStrMsg = sds2.GetBaseException().ToString();
                            }
                            else
                            {
                                // The inner exception usually carries the concrete transport
                                // cause, so only its message is taken.
                                vStrMsg = sds2.InnerException.Message.ToString();
                            }

                            // The same text is logged and shown, so the log entry matches what the
                            // user saw.
                            AALGlobalLog.Write(TraceLevel.Error, vStrMsg);
                            // This overwrites any message an earlier inner exception set during
                            // this loop.
                            mAOELMPing.Fehlermeldung = vStrMsg;
                            // Unreachable endpoints always end as a failed ping.
                            mAOELMPing.PingOK = false;
                        }
                        else if (sds2 is FaultException)
                        {
                            // The log keeps the full base exception, while the user gets only the
                            // short message on the next line.
                            AALGlobalLog.Write(TraceLevel.Error, sds2.GetBaseException().ToString());
                            // For a SOAP fault, Message holds the fault reason text.
                            mAOELMPing.Fehlermeldung = sds2.Message;
                            mAOELMPing.PingOK = false;
                        }
                        else
                        {
                            // Any other inner exception is handled the same way: full text to the
                            // log, short message to the result.
                            AALGlobalLog.Write(TraceLevel.Error, sds2.GetBaseException().ToString());
                            mAOELMPing.Fehlermeldung = sds2.Message;
                            // PingOK is false after every branch of this loop, so any inner
                            // exception at all makes the ping fail.
                            mAOELMPing.PingOK = false;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // This catches everything that was not wrapped in an AggregateException, including
                // null reference errors while evaluating the result.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString());
                // Only the exception's own message is shown, not its inner message, unlike the
                // DeclareSalary handler.
                mAOELMPing.Fehlermeldung = exp.Message;
                // The result is marked failed even if an earlier step had already set PingOK to
                // true.
                mAOELMPing.PingOK = false;
            }

            // This is the single exit for every path except the early validation return.
            return mAOELMPing;
        }

        /// <summary>
        /// Interoperability
        /// </summary>
        /// <param name="pELMEinstellungen"></param>
        /// <returns></returns>
        public static AOTransStrukELMInteroperabilitaet Interoperabilitaet(AOTransStrukELMEinstellungen pELMEinstellungen)
        {
            // Like Ping, this method always returns its result object and never throws.
            // InteroperabilitaetOK ends true only when all five response checks pass outside EIV
            // mode.
            AOTransStrukELMInteroperabilitaet mAOELMInteroperabilitaet = new AOTransStrukELMInteroperabilitaet();
            // The try covers building the request, the call and the comparison of the response.
            try
            {
                // For this function type the validator also requires the client and the service
                // certificate.
                string vValidierung = ValidateELMEinstellungen(pELMEinstellungen, AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.Interoperabilitaet);
                // With an invalid configuration nothing is sent, and Request and Response stay
                // null.
                if (!string.IsNullOrEmpty(vValidierung))
                {
                    // The validator's "- " lines become the message unchanged.
                    mAOELMInteroperabilitaet.Fehlermeldung = vValidierung;
                    mAOELMInteroperabilitaet.InteroperabilitaetOK = false;
                    // Returning from inside the try is enough here, because this method has no
                    // finally block.
                    return mAOELMInteroperabilitaet;
                }
                else
                {
                    // The first request object is the reference against which the response is
                    // later compared. It stays on the result for the caller.
                    mAOELMInteroperabilitaet.Request = new Reference.CheckInteroperabilityRequest();
                    // The distributor is expected to send this string back in lower case (see the
                    // comparison further down). Changing the letters changes what counts as a
                    // correct answer.
                    mAOELMInteroperabilitaet.Request.UmlautString = "ÄËÖÜÁÉÓÚÀÈÒÙÂÊÔÛ";
                    // This is a fixed large first operand. The sum and difference the server
                    // returns must match decimal arithmetic exactly, down to the cent. Example:
                    // 999000000000.00 and 7.50 must come back as 999000000007.50 and
                    // 998999999992.50.
                    mAOELMInteroperabilitaet.Request.FirstOperand = 999000000000.00M;
                    // The configured second operand is reduced to two decimals by a string
                    // round-trip before it is sent. The local sum check further down uses this
                    // rounded value, so the server and the client add the same number. Example:
                    // 7.5 becomes "7.50", which becomes 7.50.
                    mAOELMInteroperabilitaet.Request.SecondOperand = Convert.ToDecimal(pELMEinstellungen.IOPOperand2.ToString("#.00"));
                    // The monitoring ID from the settings goes along, so the distributor can match
                    // this check to the configured client.
                    mAOELMInteroperabilitaet.Request.MonitoringID = pELMEinstellungen.MonitoringID;
                    // The timestamp is local time, taken once for the request.
                    mAOELMInteroperabilitaet.Request.SystemDateTime = DateTime.Now;

                    // A new transmitter is created for each call, with the certificates from the
                    // settings.
                    BrirelioTransmitter20130514 mBrirelioTransmitter = new BrirelioTransmitter20130514
                    {
                        ClientCertificate = pELMEinstellungen.ClientCertification,//Client-Zertifikat aus DB zuweisen
                        ServerCertificate = pELMEinstellungen.ServiceCertification //Service-Zertifikat aus DB zuweisen
                    };

                    // A second request object is built from the fields of the first. The first
                    // request stays on the result object and is the one compared against the
                    // response below.
                    Reference.CheckInteroperabilityRequest checkInteroperabilityRequest = new Reference.CheckInteroperabilityRequest(
                                                    mAOELMInteroperabilitaet.Request.UmlautString,
                                                    mAOELMInteroperabilitaet.Request.FirstOperand,
                                                    mAOELMInteroperabilitaet.Request.SecondOperand,
                                                    mAOELMInteroperabilitaet.Request.SystemDateTime,
                                                    mAOELMInteroperabilitaet.Request.MonitoringID);

                    // The copy built just above is what goes over the wire, while the original
                    // remains the reference for the checks.
                    mAOELMInteroperabilitaet.Response = mBrirelioTransmitter.CheckInteroperability(checkInteroperabilityRequest, pELMEinstellungen);

                    // As with Ping, the EIV test comes after the call. In EIV mode the response is
                    // not evaluated, and the outcome is always not OK.
                    if (pELMEinstellungen.ELMVerfahren == AOTransStrukELMEinstellungen.AALStrukELMVerfahren.EIV)
                    {
                        // The same literal text as in Ping. The response may be present but is
                        // ignored in this mode.
                        mAOELMInteroperabilitaet.Fehlermeldung = "EIV-Verfahren, daher keine Antwort.";
                        // In EIV mode the result is not OK on every path, whatever the distributor
                        // returned.
                        mAOELMInteroperabilitaet.InteroperabilitaetOK = false;
                    }
                    else
                    {
                        // A null response adds no message and leaves InteroperabilitaetOK at its
                        // default. Fehlermeldung also stays empty in that case.
                        if (mAOELMInteroperabilitaet.Response != null)
                        {
                            // Each failed check appends one line, so the builder ends empty
                            // exactly when every check passed.
                            StringBuilder vStrMsg = new StringBuilder();
                            // The distributor reports here whether it received the umlaut string
                            // unchanged. That verdict is taken as given and not re-checked
                            // locally.
                            if (!mAOELMInteroperabilitaet.Response.UmlautStringIsCorrect)
                            {
                                // Each line carries the "- " prefix, matching the format the
                                // validator uses.
                                vStrMsg.AppendLine("- " + AOResource.VAL_IOP_Umlautstring_nicht_korrekt);
                            }
                            // The distributor's own verdict on whether the large first operand
                            // arrived intact.
                            if (!mAOELMInteroperabilitaet.Response.FirstOperandIsCorrect)
                            {
                                // This line is added independently of the umlaut checks, so
                                // several failures can be listed at once.
                                vStrMsg.AppendLine("- " + AOResource.VAL_IOP_Erster_Operand_nicht_korrekt);
                            }
                            // ToLower follows the current culture. The comparison with the
                            // server's string is exact and case-sensitive, so one differing
                            // character is enough to fail.
                            if (!mAOELMInteroperabilitaet.Request.UmlautString.ToLower().Equals(mAOELMInteroperabilitaet.Response.UmlautString))
                            {
                                // This check compares the text itself, so it can fail even when
                                // the distributor reported the input as correct.
                                vStrMsg.AppendLine("- " + AOResource.VAL_IOP_Umlautstring_Umwandlung_nicht_korrekt);
                            }
                            // The sum and difference are computed locally in decimal from the same
                            // request values, so any rounding difference on the server side shows
                            // up here.
                            if (mAOELMInteroperabilitaet.Request.FirstOperand + mAOELMInteroperabilitaet.Request.SecondOperand != mAOELMInteroperabilitaet.Response.AdditionResult)
                            {
                                // For example, 999000000000.00 plus 7.50 must equal the returned
                                // AdditionResult exactly. Any difference, even one cent, adds this
                                // line.
                                vStrMsg.AppendLine("- " + AOResource.VAL_IOP_Summe_nicht_korrekt);
                            }
                            // The subtraction is checked the same way. Example: 999000000000.00
                            // minus 7.50 must come back as 998999999992.50.
                            if (mAOELMInteroperabilitaet.Request.FirstOperand - mAOELMInteroperabilitaet.Request.SecondOperand != mAOELMInteroperabilitaet.Response.SubtractionResult)
                            {
                                // A wrong difference adds its own line, independent of the sum
                                // check.
                                vStrMsg.AppendLine("- " + AOResource.VAL_IOP_Differenz_nicht_korrekt);
                            }
                            // An empty builder means all five checks passed. Each failed check
                            // adds one line starting with "- ".
                            if (string.IsNullOrEmpty(vStrMsg.ToString()))
                            {
                                // Success is set only when all five checks added nothing.
                                mAOELMInteroperabilitaet.InteroperabilitaetOK = true;
                            }
                            else
                            {
                                // All failure lines are shown together as one multi-line message.
                                mAOELMInteroperabilitaet.Fehlermeldung = vStrMsg.ToString();
                                // A single failed check is enough to mark the check as not OK.
                                mAOELMInteroperabilitaet.InteroperabilitaetOK = false;
                            }
                        }
                    }
                }
            }
            catch (AggregateException aexp)
            {
                // An aggregate without inner exceptions sets no message and leaves the OK flag at
                // its initial value.
                if (aexp.InnerExceptions != null && aexp.InnerExceptions.Count > 0)
                {
                    // Flatten unwraps nested aggregates, so every leaf exception is visited, and
                    // the last one visited decides the message.
                    foreach (Exception sds2 in aexp.Flatten().InnerExceptions)
                    {
                        // EndpointNotFoundException is not a FaultException. It therefore also
                        // reaches the else branch of the next if, which logs it again and replaces
                        // the message set here with the exception's own message.
                        if (sds2 is EndpointNotFoundException)
                        {
                            // Filled by exactly one of the two branches below.
                            string vStrMsg = string.Empty;

                            if (sds2.InnerException == null)
                            {
                                // Without an inner cause, the full text of the innermost
                                // exception, stack trace included, is used.
                                vStrMsg = sds2.GetBaseException().ToString();
                            }
                            else
                            {
                                // With an inner cause, only its message is taken.
                                vStrMsg = sds2.InnerException.Message.ToString();
                            }

                            // The text is logged before it is stored on the result.
                            AALGlobalLog.Write(TraceLevel.Error, vStrMsg);
                            mAOELMInteroperabilitaet.Fehlermeldung = vStrMsg;
                            // The flag is set false here, and the following if sets it false again
                            // on both of its branches.
                            mAOELMInteroperabilitaet.InteroperabilitaetOK = false;
                        }

                        // This overload handles the Reference fault type. Ping and DeclareSalary
                        // also check the container fault type, which this method does not.
                        if (sds2 is FaultException<Version_4.SalaryDeclarationFaultType>)
                        {
                            // The cast is safe after the type test.
                            FaultException<Version_4.SalaryDeclarationFaultType> sdFault = (FaultException<Version_4.SalaryDeclarationFaultType>)sds2;
                            // The formatted fault text replaces any message set earlier in this
                            // loop.
                            mAOELMInteroperabilitaet.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
                            // Typed salary faults end as a failed check.
                            mAOELMInteroperabilitaet.InteroperabilitaetOK = false;
                        }
                        else
                        {
                            // Everything that is not the typed fault, including the endpoint case
                            // above, is logged in full here.
                            AALGlobalLog.Write(TraceLevel.Error, sds2.GetBaseException().ToString());
                            // Only the exception's own message is stored for the user.
                            mAOELMInteroperabilitaet.Fehlermeldung = sds2.Message;
                            // Every visited exception leaves the result failed.
                            mAOELMInteroperabilitaet.InteroperabilitaetOK = false;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Non-aggregate exceptions, such as an error while building the request or
                // comparing the response, end up here.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString());
                // The plain message of the outer exception is what the user sees.
                mAOELMInteroperabilitaet.Fehlermeldung = exp.Message;
                // This also clears a true flag, although only a late exception after the checks
                // could have set one.
                mAOELMInteroperabilitaet.InteroperabilitaetOK = false;
            }

            // The result carries Request and Response only when they were assigned before any
            // failure.
            return mAOELMInteroperabilitaet;
        }

        /// <summary>
        /// Lohnmeldung übermitteln - DeklareSalaryRequest
        /// </summary>
        /// <param name="pELMEinstellungen"></param>
        /// <returns>DeclareSalaryRespons</returns>
        public static AOTransStrukELMDeclareSalary DeclareSalary(AOTransStrukELMEinstellungen pELMEinstellungen)
        {
            // DeclareSalaryOK is not set in the try or the catch blocks. Only the finally block
            // decides it, from whether Fehlermeldung is empty.
            AOTransStrukELMDeclareSalary mAOELMDeclareSalary = new AOTransStrukELMDeclareSalary();
            
            // Declared outside the try so that the finally block can copy it onto the result on
            // every path.
            Reference.DeclareSalaryResponse mDeclareSalaryResponse = null;
            // Also declared outside the try. It becomes non-null once the empty request below is
            // created.
            Reference.DeclareSalaryRequest mDeclareSalaryRequest = null;

            // Loading the XML, sending and handling the response all run inside this try. The
            // finally block runs after each of them, including the validation return.
            try
            {
                // The declaration needs the URL, both certificates, and either an XML stream or a
                // file path.
                string vValidierung = ValidateELMEinstellungen(pELMEinstellungen, AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.Lohnmeldungsdatensatz);
                // A non-empty result means at least one "- " line, and nothing is loaded or sent.
                if (!string.IsNullOrEmpty(vValidierung))
                {
                    // The validation lines become the message. The finally block then logs them as
                    // an error.
                    mAOELMDeclareSalary.Fehlermeldung = vValidierung;
                    // This value is set again in the finally block from the same message, with the
                    // same outcome.
                    mAOELMDeclareSalary.DeclareSalaryOK = false;
                    // The finally block still runs after this early return. Fehlermeldung is
                    // already set, so the result ends up not OK and the validation text is logged,
                    // with Request and Response left null.
                    return mAOELMDeclareSalary;
                }

                // From here on the request is non-null. If the XML load below fails, the finally
                // block copies this empty request onto the result.
                mDeclareSalaryRequest = new Reference.DeclareSalaryRequest();

                // This helper turns an XmlDocument into the generated request type. Its GetType<T>
                // is a generic method of the helper, not object.GetType.
                Brirelio.Transmitter._20130514.Utils20130514 mDeclareSalaryUtils = new Brirelio.Transmitter._20130514.Utils20130514();

                // The stream takes precedence over the file path. The path is read only when no
                // stream was supplied.
                if (pELMEinstellungen.XMLStream == null)
                {
                    // A new document per load, so nothing from an earlier call carries over.
                    XmlDocument xmlDoc = new XmlDocument();
                    // XmlDocument.Load with a string reads from a file path or URI. A missing file
                    // throws, and the general catch picks it up.
                    xmlDoc.Load(pELMEinstellungen.XMLDateiPfadUndName);
                    // The deserialized request replaces the empty placeholder created above.
                    mDeclareSalaryRequest = mDeclareSalaryUtils.GetType<Reference.DeclareSalaryRequest>(xmlDoc);
                }
                else
                {
                    // Same handling as the file branch, but the XML is read from the supplied
                    // stream.
                    XmlDocument xmlDoc = new XmlDocument();
                    // The same stream is read again by the status and result calls. Rewinding to
                    // the start is required, because a stream left at its end would load as an
                    // empty document.
                    pELMEinstellungen.XMLStream.Seek(0, SeekOrigin.Begin);
                    // Loading reads the stream to its end, which is why the other calls rewind it
                    // before each load.
                    xmlDoc.Load(pELMEinstellungen.XMLStream);
                    // The request sent is exactly what the XML describes, apart from the
                    // monitoring ID set next.
                    mDeclareSalaryRequest = mDeclareSalaryUtils.GetType<Reference.DeclareSalaryRequest>(xmlDoc);
                }

                // The monitoring ID from the settings replaces whatever the XML contained. The
                // status and result calls do the same, so all calls of one job carry the same ID.
                mDeclareSalaryRequest.RequestContext.MonitoringID = pELMEinstellungen.MonitoringID;

                // The certificates from the settings were checked for null by the validator before
                // this point.
                Brirelio.Transmitter._20130514.BrirelioTransmitter20130514 mBrirelioTransmitter = new Brirelio.Transmitter._20130514.BrirelioTransmitter20130514
                {
                    ClientCertificate = pELMEinstellungen.ClientCertification,//Client-Zertifikat aus DB zuweisen
                    ServerCertificate = pELMEinstellungen.ServiceCertification //Service-Zertifikat aus DB zuweisen
                };

                // The settings object goes along with the request. The transmitter reads the
                // distributor URL from it.
                mDeclareSalaryResponse = mBrirelioTransmitter.DeclareSalary(mDeclareSalaryRequest, pELMEinstellungen);

                // A null response leaves both Meldung and Fehlermeldung empty. The finally block
                // then reports success even though no answer arrived.
                if (mDeclareSalaryResponse != null)
                {
                    // This is a literal German success text, not a resource entry. It is stored in
                    // Meldung, while success itself depends only on Fehlermeldung.
                    mAOELMDeclareSalary.Meldung = "Die Lohnmeldungübermittlung wurde erfolgreich beendet.";
                }
            }
            catch (AggregateException aexp)
            {
                // An empty inner list sets no message, so the finally block would then report
                // success.
                if (aexp.InnerExceptions != null && aexp.InnerExceptions.Count > 0)
                {
                    // The loop visits every leaf exception. Each branch overwrites both title and
                    // message, so the last exception decides what the caller sees.
                    foreach (Exception originalException in aexp.Flatten().InnerExceptions)
                    {
                        // The order of these branches matters. Both typed faults derive from
                        // FaultException, so they must be tested before the generic FaultException
                        // branch, or they would be reported as a plain SOAPFault.
                        if (originalException is FaultException<Version_4.SalaryDeclarationFaultType>)
                        {
                            // The cast is safe after the type test.
                            FaultException<Version_4.SalaryDeclarationFaultType> sdFault = (FaultException<Version_4.SalaryDeclarationFaultType>)originalException;
                            // The title tells the caller which kind of failure happened,
                            // separately from the message text.
                            mAOELMDeclareSalary.Fehlertitel = "SalaryDeclarationFault";
#pragma warning disable S4467 // Change this code to not concatenate exception. Raised on SonarCloud
                            // The fault is turned into text from its code and notifications.
                            mAOELMDeclareSalary.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
#pragma warning restore S4467 // Change this code to not concatenate exception
                        }
                        else if (originalException is MessageSecurityException)
                        {
                            // WCF raises MessageSecurityException when message security processing
                            // fails, for example a signature or certificate that is not accepted.
                            // It is labelled as a transmission error.
                            mAOELMDeclareSalary.Fehlertitel = "Transmission error";
                            // The exception's own message is shown, not its inner message.
                            mAOELMDeclareSalary.Fehlermeldung = originalException.Message;
                        }
                        else if (originalException is FaultException<Version_4.SalaryDeclarationFaultType>)
                        {
                            FaultException<Version_4.SalaryDeclarationFaultType> sdFault = (FaultException<Version_4.SalaryDeclarationFaultType>)originalException;
                            mAOELMDeclareSalary.Fehlertitel = "SalaryDeclarationFault";
#pragma warning disable S4467 // Change this code to not concatenate exception. Raised on SonarCloud
                            mAOELMDeclareSalary.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
#pragma warning restore S4467 // Change this code to not concatenate exception
                            // Only the container fault type is kept on the result for later
                            // evaluation. The Reference fault type is turned into text only.
                            mAOELMDeclareSalary.SalaryDeclarationFault = sdFault;
                        }
                        else if (originalException is EndpointNotFoundException)
                        {
                            // Filled by exactly one of the two branches below.
                            string vStrMsg = string.Empty;

                            if (originalException.InnerException == null)
                            {
                                // Without an inner cause, the full text of the innermost exception
                                // is used.
                                vStrMsg = originalException.GetBaseException().ToString();
                            }
                            else
                            {
                                // With an inner cause, its message usually names the unreachable
                                // address or the socket error.
                                vStrMsg = originalException.InnerException.Message.ToString();
                            }

                            // The exception type name is used as the title.
                            mAOELMDeclareSalary.Fehlertitel = "EndpointNotFoundException";
                            // This message is logged by the finally block, since it is non-empty.
                            mAOELMDeclareSalary.Fehlermeldung = vStrMsg;
                        }
                        else if (originalException is FaultException)
                        {
                            // This is the generic SOAP fault branch, reached by fault types not
                            // handled above.
                            string vStrMsg = string.Empty;

                            // The inner message is preferred when one exists, otherwise the
                            // fault's own reason text is used.
                            if (originalException.InnerException != null)
                            {
                                // Taken from the inner exception of the fault.
                                vStrMsg = originalException.InnerException.Message;
                            }
                            else
                            {
                                // The fault reason text.
                                vStrMsg = originalException.Message;
                            }

                            // A fixed title for every SOAP fault not handled by the typed
                            // branches.
                            mAOELMDeclareSalary.Fehlertitel = "SOAPFault";
                            // The finally block turns this message into a failed result and logs
                            // it.
                            mAOELMDeclareSalary.Fehlermeldung = vStrMsg;
                        }
                        else if (originalException is XmlSchemaValidationException)
                        {
                            // A schema validation failure of the declaration XML gets its own
                            // title.
                            mAOELMDeclareSalary.Fehlertitel = "Validation Exception";
                            // The validation message usually names the offending element and
                            // position.
                            mAOELMDeclareSalary.Fehlermeldung = originalException.Message;
                        }
                        else if (originalException is TargetInvocationException)
                        {
                            // Only the wrapper's own message is used here, not that of its inner
                            // exception.
                            mAOELMDeclareSalary.Fehlertitel = "Exception";
                            // The generic title "Exception" is shared with the default branch
                            // below.
                            mAOELMDeclareSalary.Fehlermeldung = originalException.Message;
                        }
                        else
                        {
                            // This default branch covers every remaining exception type.
                            string vStrMsg = string.Empty;

                            // Like the SOAP fault branch, it prefers the inner message.
                            if (originalException.InnerException != null)
                            {
                                // Taken from the inner exception.
                                vStrMsg = originalException.InnerException.Message;
                            }
                            else
                            {
                                // The outer message is the fallback.
                                vStrMsg = originalException.Message;
                            }
                            // The title is generic because the type is not known here.
                            mAOELMDeclareSalary.Fehlertitel = "Exception";
                            // Any exception that reaches this point marks the declaration as
                            // failed in the finally block.
                            mAOELMDeclareSalary.Fehlermeldung = vStrMsg;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Used for every exception that was not wrapped in an AggregateException.
                string vStrMsg = string.Empty;

                // For a plain exception the inner message is preferred when one exists. Load and
                // parse errors of the XML usually arrive here rather than in the
                // AggregateException branch.
                if (exp.InnerException != null)
                {
                    // The inner message of the exception.
                    vStrMsg = exp.InnerException.Message;
                }
                else
                {
                    // Used when there is no inner exception.
                    vStrMsg = exp.Message;
                }

                // A fixed title, the same as for unknown aggregate exceptions.
                mAOELMDeclareSalary.Fehlertitel = "Exception";
                // Setting the message here is what makes the finally block mark the call as
                // failed.
                mAOELMDeclareSalary.Fehlermeldung = vStrMsg;
            }
            finally
            {
                // Request and Response are copied in finally, so the caller sees them even when
                // the call failed. Either one may be null, depending on how far the method got.
                mAOELMDeclareSalary.Request = mDeclareSalaryRequest;
                // The response is null whenever the call did not complete normally.
                mAOELMDeclareSalary.Response = mDeclareSalaryResponse;

                // Success is defined only by an empty Fehlermeldung. Any branch that sets a
                // message marks the call as failed, and that message is also written to the log.
                if (string.IsNullOrEmpty(mAOELMDeclareSalary.Fehlermeldung))
                {
                    // This is reached also when no response came back, as long as no branch set a
                    // message.
                    mAOELMDeclareSalary.DeclareSalaryOK = true;
                }
                else
                {
                    // Every failure is logged once here, whether it came from the validator or
                    // from an exception.
                    AALGlobalLog.Write(TraceLevel.Error, mAOELMDeclareSalary.Fehlermeldung);
                    // False exactly when a message was set, and this is the value the caller
                    // reads.
                    mAOELMDeclareSalary.DeclareSalaryOK = false;
                }
            }

            // The result always carries Request, Response, title, message and the OK flag as set
            // in the finally block.
            return mAOELMDeclareSalary;
        }

        /// <summary>
        /// Statusabfrage zum Abrufen des Status zu abgegebenen Lohnmeldungen. Ab hier wird der PollingDauftrag nicht mehr benötigt!
        /// </summary>
        /// <param name="pELMEinstellungen"></param>
        /// <param name="pResponseJobKey"></param>
        /// <returns></returns>
        public static AOTransStrukELMGetStatusFromDeclareSalary GetStatusFromDeclareSalary(AOTransStrukELMEinstellungen pELMEinstellungen, string pResponseJobKey)
        {
            // GetStatusFromDeclareSalaryOK is decided only in the finally block, from whether
            // Fehlermeldung is empty.
            AOTransStrukELMGetStatusFromDeclareSalary mAOELMGetStatusFromDeclareSalary = new AOTransStrukELMGetStatusFromDeclareSalary();
            // Declared outside the try, so that the finally block can copy it even after a
            // failure.
            Reference.GetStatusFromDeclareSalaryRequest mGetStatusFromDeclareSalaryRequest = null;
            // Null unless the status call returned normally.
            Reference.GetStatusFromDeclareSalaryResponse mGetStatusFromDeclareSalaryResponse = null;

            // The declaration loaded from XML serves only as the source of the request context.
            Reference.DeclareSalaryRequest mDeclareSalaryRequest = null;
            // The helper that turns the loaded XML into the request type.
            Utils20130514 mDeclareSalaryUtils = new Utils20130514();

            // The finally block runs after the early return, after every exception and after
            // normal completion.
            try
            {
                // An empty job key returns at once, but the finally block still runs.
                // Fehlermeldung is empty there, so the result reports OK with null Request and
                // Response.
                if (string.IsNullOrEmpty(pResponseJobKey))
                    return mAOELMGetStatusFromDeclareSalary;

                // The XML source is chosen the same way as in DeclareSalary: the stream is used
                // when present, otherwise the file path.
                if (pELMEinstellungen.XMLStream == null)
                {
                    // A new document for each load.
                    XmlDocument xmlDoc = new XmlDocument();
                    // A missing or unreadable file throws, and the exception handlers below pick
                    // it up.
                    xmlDoc.Load(pELMEinstellungen.XMLDateiPfadUndName);
                    // The deserialized declaration, used only for its request context.
                    mDeclareSalaryRequest = mDeclareSalaryUtils.GetType<Reference.DeclareSalaryRequest>(xmlDoc);
                }
                else
                {
                    // A new document is created for the stream as well.
                    XmlDocument xmlDoc = new XmlDocument();
                    // Rewinding is needed because an earlier DeclareSalary call left this stream
                    // at its end.
                    pELMEinstellungen.XMLStream.Seek(0, SeekOrigin.Begin);
                    // Loading reads the stream to its end again.
                    xmlDoc.Load(pELMEinstellungen.XMLStream);
                    // The same deserialization as in the file branch.
                    mDeclareSalaryRequest = mDeclareSalaryUtils.GetType<Reference.DeclareSalaryRequest>(xmlDoc);
                }

                // The request context comes from the stored declaration XML. The status query
                // therefore carries the same context as the original submission.
                mDeclareSalaryRequest.RequestContext.MonitoringID = pELMEinstellungen.MonitoringID;

                // This reference points into the freshly deserialized declaration. Changing it
                // affects only this local copy, not any stored XML.
                Version_4.RequestContextType mRequestContextType = mDeclareSalaryRequest.RequestContext;
                // Each poll gets a fresh request ID, while the monitoring ID stays the same. A
                // reused request ID would make two polls indistinguishable.
                mRequestContextType.RequestID = Guid.NewGuid().ToString();
                // The status request consists of the reused context and the job key returned by
                // the declaration.
                mGetStatusFromDeclareSalaryRequest = new Reference.GetStatusFromDeclareSalaryRequest(mRequestContextType, pResponseJobKey);

                // The certificates come from the settings. No validation runs first, so a null
                // certificate surfaces only inside the transmitter.
                BrirelioTransmitter20130514 mBrirelioTransmitter = new BrirelioTransmitter20130514
                {
                    ClientCertificate = pELMEinstellungen.ClientCertification,//Client-Zertifikat aus DB zuweisen
                    ServerCertificate = pELMEinstellungen.ServiceCertification //Service-Zertifikat aus DB zuweisen
                };

                // The settings object supplies the endpoint to the transmitter.
                mGetStatusFromDeclareSalaryResponse = mBrirelioTransmitter.GetStatusFromDeclareSalary(mGetStatusFromDeclareSalaryRequest, pELMEinstellungen);

                // A response with JobFinished false and a null PlausibilityState throws on the
                // type test below, which ends in the general catch with a failed result. A null
                // response sets only Meldung, so the result still counts as OK.
                if (mGetStatusFromDeclareSalaryResponse != null)
                {
                    //Für die Statusabfrage existieren vier verschiedene Responsezustände:
                    if (mGetStatusFromDeclareSalaryResponse.JobFinished)
                    {
                        //  1. Successful: Wenn der Job erfolgreich abgeschlossen wurde (JobFinished=true), dann wurde die Prüfung erfolgreich durchgeführt und die Lohnmeldung freigegeben.
                        mAOELMGetStatusFromDeclareSalary.Meldung = AOResource.TXT_ELM_Statusabfrage_erfolgreich_beendet;
                    }
                    else
                    {
                        //  2. ValidationPlausibilityCheckNotFinished: Wenn der Job noch nicht beendet ist. PlausibilityState enthält bei dieser Meldung den Typ Emptytype. Es kann weitere Statusabfragen geben.
                        if (mGetStatusFromDeclareSalaryResponse.PlausibilityState.Item.GetType() == typeof(Version_4.EmptyType))
                            mAOELMGetStatusFromDeclareSalary.Meldung = AOResource.TXT_ELM_Distributor_Validierungs_Plausibilitaetspruefung_nicht_abgeschlossen;

                        //	3. ValidationFailed: Wenn die Prüfung durch den Distributor (unzulässige Objekte, Struktur-Fehler, etc.) und nicht durch die Logik der Sozialversicherungsinstitutionen verhindert wurde.
                        //	  Der Job ist beendet und wird nicht mehr verpflichtend an die Institutionen propagiert. Es wird vom Distributor eine Meldung zurückgegeben, ausgestattet mit einem Credential und einer Start-URL für ELM-User-Interface, um den Fehler in der Meldung zu korrigieren.
                        //	4. PlausibilityFinished wurde nicht durchgeführt. I.A. hier die Postdatierung bis spätestens zum 25. des Folgemonats.
                        //    5. ValidationFailed ist ein FaultFehler der keinen JobFinished Status liefert.
                        else
                            mAOELMGetStatusFromDeclareSalary.Meldung = AOResource.TXT_ELM_Statusabfrage_nicht_erfolgreich_beendet1;
                    }
                }
                else
                {
                    //	5. ValidationFailed ist ein FaultFehler der keinen JobFinished Status liefert.
                    mAOELMGetStatusFromDeclareSalary.Meldung = AOResource.TXT_ELM_Statusabfrage_nicht_erfolgreich_beendet1;
                }
            }
            catch (AggregateException aexp)
            {
                // Only aggregates with at least one inner exception produce a message.
                if (aexp.InnerExceptions != null && aexp.InnerExceptions.Count > 0)
                {
                    // Every leaf is visited, and the last one decides title and message.
                    foreach (Exception originalException in aexp.Flatten().InnerExceptions)
                    {
                        // This first typed branch fills only title and message.
                        if (originalException is FaultException<Version_4.SalaryDeclarationFaultType>)
                        {
                            // The cast is safe after the type test.
                            FaultException<Version_4.SalaryDeclarationFaultType> sdFault = (FaultException<Version_4.SalaryDeclarationFaultType>)originalException;

                            // Same title as in DeclareSalary for typed faults.
                            mAOELMGetStatusFromDeclareSalary.Fehlertitel = "SalaryDeclarationFault";
                            // The formatted fault text becomes the message, which the finally
                            // block logs.
                            mAOELMGetStatusFromDeclareSalary.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
                        }
                        else if (originalException is FaultException<Version_4.SalaryDeclarationFaultType>)
                        {
                            FaultException<Version_4.SalaryDeclarationFaultType> sdFault = (FaultException<Version_4.SalaryDeclarationFaultType>)originalException;
                            mAOELMGetStatusFromDeclareSalary.Fehlertitel = "SalaryDeclarationFault";
#pragma warning disable S4467 // Change this code to not concatenate exception. Raised on SonarCloud
                            mAOELMGetStatusFromDeclareSalary.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
#pragma warning restore S4467 // Change this code to not concatenate exception
                            mAOELMGetStatusFromDeclareSalary.SalaryDeclarationFault = sdFault;
                        }
                        else if (originalException is FaultException)
                        {
                            // This is the generic SOAP fault case.
                            string vStrMsg = string.Empty;

                            // The inner message is preferred when there is one.
                            if (originalException.InnerException != null)
                            {
                                // Taken from the inner exception.
                                vStrMsg = originalException.InnerException.Message;
                            }
                            else
                            {
                                // The fault reason text is the fallback.
                                vStrMsg = originalException.Message;
                            }

                            // A fixed title for generic SOAP faults.
                            mAOELMGetStatusFromDeclareSalary.Fehlertitel = "SOAPFault";
                            // A non-empty message here marks the status query as failed.
                            mAOELMGetStatusFromDeclareSalary.Fehlermeldung = vStrMsg;
                        }
                        else if (originalException is XmlSchemaValidationException)
                        {
                            // Schema validation failures keep their own message.
                            mAOELMGetStatusFromDeclareSalary.Fehlertitel = "Validation Exception";
                            // This message is logged in the finally block.
                            mAOELMGetStatusFromDeclareSalary.Fehlermeldung = originalException.Message;
                        }
                        else if (originalException is EndpointNotFoundException)
                        {
                            // Endpoint failures are handled as in the other methods.
                            string vStrMsg = string.Empty;

                            // Without an inner exception, the full base exception text is used.
                            if (originalException.InnerException == null)
                            {
                                // The full text of the innermost exception, stack trace included.
                                vStrMsg = originalException.GetBaseException().ToString();
                            }
                            else
                            {
                                // Otherwise only the inner message is used.
                                vStrMsg = originalException.InnerException.Message.ToString();
                            }
                            // The exception type name serves as the title.
                            mAOELMGetStatusFromDeclareSalary.Fehlertitel = "EndpointNotFoundException";
                            // The finally block marks the call as failed because of this message.
                            mAOELMGetStatusFromDeclareSalary.Fehlermeldung = vStrMsg;
                        }
                        else
                        {
                            // Every other exception type is reduced to its own message.
                            mAOELMGetStatusFromDeclareSalary.Fehlertitel = "Exception";
                            // The inner message is not consulted here, unlike the SOAP fault
                            // branch.
                            mAOELMGetStatusFromDeclareSalary.Fehlermeldung = originalException.Message;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Non-aggregate exceptions, including XML load errors and null references, get the
                // generic title.
                mAOELMGetStatusFromDeclareSalary.Fehlertitel = "Exception";
                // Only the outer message is kept.
                mAOELMGetStatusFromDeclareSalary.Fehlermeldung = exp.Message;
            }
            finally
            {
                // Copied on every path, so the caller sees what was sent even after a failure.
                mAOELMGetStatusFromDeclareSalary.Request = mGetStatusFromDeclareSalaryRequest;
                // Null unless the transmitter call returned.
                mAOELMGetStatusFromDeclareSalary.Response = mGetStatusFromDeclareSalaryResponse;

                // Success means only that no message was set. A response that reports the job as
                // unfinished still counts as OK.
                if (string.IsNullOrEmpty(mAOELMGetStatusFromDeclareSalary.Fehlermeldung))
                {
                    // The caller then evaluates the response itself.
                    mAOELMGetStatusFromDeclareSalary.GetStatusFromDeclareSalaryOK = true;
                }
                else
                {
                    // Any message set above makes the query fail.
                    mAOELMGetStatusFromDeclareSalary.GetStatusFromDeclareSalaryOK = false;
                    // The message is logged once here.
                    AALGlobalLog.Write(TraceLevel.Error, mAOELMGetStatusFromDeclareSalary.Fehlermeldung);
                }
            }

            // The result always carries Request, Response and the OK flag.
            return mAOELMGetStatusFromDeclareSalary;
        }

        /// <summary>
        /// Ergebnis der Prüfung eines Lohnmeldejobs abrufen, also die Ergebnisse der einzelnen Institutionen.
        /// </summary>
        /// <param name="pELMEinstellungen"></param>
        /// <param name="pDomainIdentification"></param>
        /// <returns></returns>
        public static AOTransStrukELMGetResultFromDeclareSalary GetResultFromDeclareSalary(AOTransStrukELMEinstellungen pELMEinstellungen, Version_4.DomainIdentificationType pDomainIdentification)
        {
            // GetResultFromDeclareSalaryOK is decided in the finally block from whether
            // Fehlermeldung is empty.
            AOTransStrukELMGetResultFromDeclareSalary mAOELMGetResultFromDeclareSalary = new AOTransStrukELMGetResultFromDeclareSalary();
            // Declared outside the try so that the finally block can copy it.
            Reference.GetResultFromDeclareSalaryRequest mGetResultFromDeclareSalaryRequest = null;
            // Null unless the call returned.
            Reference.GetResultFromDeclareSalaryResponse mGetResultFromDeclareSalaryResponse = null;

            // Used only as the source of the request context.
            Reference.DeclareSalaryRequest mDeclareSalaryRequest = null;

            // Loading the XML, building the request and the call all run inside this try.
            try
            {
                // Unlike DeclareSalary, this method does no settings validation. Missing
                // certificates or a missing path only surface as exceptions from the transmitter
                // or the XML load.
                Utils20130514 mDeclareSalaryUtils = new Utils20130514();

                // The stream takes precedence over the file path, as in the other two calls.
                if (pELMEinstellungen.XMLStream == null)
                {
                    // A new document per load.
                    XmlDocument xmlDoc = new XmlDocument();
                    // Reads from the path in the settings. If the path is empty or the file is
                    // missing, this throws.
                    xmlDoc.Load(pELMEinstellungen.XMLDateiPfadUndName);
                    // The deserialized declaration supplies the context.
                    mDeclareSalaryRequest = mDeclareSalaryUtils.GetType<Reference.DeclareSalaryRequest>(xmlDoc);
                }
                else
                {
                    // A new document for the stream.
                    XmlDocument xmlDoc = new XmlDocument();
                    // Rewinding is required because earlier calls in the same job have read this
                    // stream to its end.
                    pELMEinstellungen.XMLStream.Seek(0, SeekOrigin.Begin);
                    // Loads the declaration from the stream.
                    xmlDoc.Load(pELMEinstellungen.XMLStream);
                    // Same deserialization as in the file branch.
                    mDeclareSalaryRequest = mDeclareSalaryUtils.GetType<Reference.DeclareSalaryRequest>(xmlDoc);
                }

                // The monitoring ID from the settings replaces the one in the XML, so every call
                // of the job carries the same value.
                mDeclareSalaryRequest.RequestContext.MonitoringID = pELMEinstellungen.MonitoringID;

                // A reference into the local declaration object. It is changed on the next step.
                Version_4.RequestContextType mRequestContextType = mDeclareSalaryRequest.RequestContext;
                // As in the status query, the result query reuses the declaration's context with a
                // new request ID for each call.
                mRequestContextType.RequestID = Guid.NewGuid().ToString();
                // The domain identification picks which institution's result is requested. One
                // call returns the result for one domain only.
                mGetResultFromDeclareSalaryRequest = new Reference.GetResultFromDeclareSalaryRequest(mRequestContextType, pDomainIdentification);

                // The transmitter is built from the settings certificates without any prior null
                // check.
                BrirelioTransmitter20130514 mBrirelioTransmitter = new BrirelioTransmitter20130514
                {
                    ClientCertificate = pELMEinstellungen.ClientCertification,//Client-Zertifikat aus DB zuweisen
                    ServerCertificate = pELMEinstellungen.ServiceCertification //Service-Zertifikat aus DB zuweisen
                };

                // The endpoint comes from the settings passed along.
                mGetResultFromDeclareSalaryResponse = mBrirelioTransmitter.GetResultFromDeclareSalary(mGetResultFromDeclareSalaryRequest, pELMEinstellungen);

                // A null response is the only non-exception failure. It sets Fehlermeldung, so the
                // finally block marks the call as failed.
                if (mGetResultFromDeclareSalaryResponse == null)
                {
                    //	5. ValidationFailed ist ein FaultFehler der keinen JobFinished Status liefert.
                    mAOELMGetResultFromDeclareSalary.Fehlermeldung = "Die Resultabfrage der Lohnmeldungübermittlung wurde nicht erfolgreich beendet.";
                }
            }
            catch (AggregateException aexp)
            {
                // An empty aggregate leaves Fehlermeldung untouched, so a null response is then
                // the only failure reported.
                if (aexp.InnerExceptions != null && aexp.InnerExceptions.Count > 0)
                {
                    // The last visited exception decides title and message.
                    foreach (Exception originalException in aexp.Flatten().InnerExceptions)
                    {
                        // Only the container fault type is handled as a typed fault here. Any
                        // other typed fault is caught by the generic FaultException branch and
                        // labelled SOAPFault.
                        if (originalException is FaultException<Version_4.SalaryDeclarationFaultType>)
                        {
                            // The cast is safe after the type test.
                            FaultException<Version_4.SalaryDeclarationFaultType> sdFault = (FaultException<Version_4.SalaryDeclarationFaultType>)originalException;
                            // The typed fault title, the same as in the other calls.
                            mAOELMGetResultFromDeclareSalary.Fehlertitel = "SalaryDeclarationFault";
#pragma warning disable S4467 // Change this code to not concatenate exception. Raised on SonarCloud
                            // The formatted fault text becomes the message.
                            mAOELMGetResultFromDeclareSalary.Fehlermeldung = ShowSalaryDeclarationFault(sdFault);
#pragma warning restore S4467 // Change this code to not concatenate exception
                            // The fault object itself is kept on the result, so the caller can
                            // read its details beyond the formatted text.
                            mAOELMGetResultFromDeclareSalary.SalaryDeclarationFault = sdFault;
                        }
                        else if (originalException is FaultException)
                        {
                            // The generic SOAP fault case.
                            string vStrMsg = string.Empty;

                            // The inner message is preferred when there is one.
                            if (originalException.InnerException != null)
                            {
                                // Taken from the inner exception.
                                vStrMsg = originalException.InnerException.Message;
                            }
                            else
                            {
                                // The fault's own reason text is the fallback.
                                vStrMsg = originalException.Message;
                            }
                            // A fixed title for generic SOAP faults.
                            mAOELMGetResultFromDeclareSalary.Fehlertitel = "SOAPFault";
                            // A message here marks the result query as failed.
                            mAOELMGetResultFromDeclareSalary.Fehlermeldung = vStrMsg;
                        }
                        else if (originalException is XmlSchemaValidationException)
                        {
                            // Schema validation failures keep their own title.
                            mAOELMGetResultFromDeclareSalary.Fehlertitel = "Validation Exception";
                            // The validation message is stored unchanged.
                            mAOELMGetResultFromDeclareSalary.Fehlermeldung = originalException.Message;
                        }
                        else if (originalException is EndpointNotFoundException)
                        {
                            // Endpoint failures are handled as in the other calls.
                            string vStrMsg = string.Empty;

                            // Without an inner exception, the full base exception text is used.
                            if (originalException.InnerException == null)
                            {
                                // The full text of the innermost exception, stack trace included.
                                vStrMsg = originalException.GetBaseException().ToString();
                            }
                            else
                            {
                                // Otherwise only the inner message is used.
                                vStrMsg = originalException.InnerException.Message.ToString();
                            }

                            // The exception type name serves as the title.
                            mAOELMGetResultFromDeclareSalary.Fehlertitel = "EndpointNotFoundException";
                            // This message makes the query fail in the finally block.
                            mAOELMGetResultFromDeclareSalary.Fehlermeldung = vStrMsg;
                        }
                        else
                        {
                            // The default for every other exception type.
                            mAOELMGetResultFromDeclareSalary.Fehlertitel = "Exception";
                            // Only the outer message is kept.
                            mAOELMGetResultFromDeclareSalary.Fehlermeldung = originalException.Message;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Non-aggregate exceptions, such as a failed XML load, end here with a generic
                // title.
                mAOELMGetResultFromDeclareSalary.Fehlertitel = "Exception";
                // The outer message becomes the user-facing text.
                mAOELMGetResultFromDeclareSalary.Fehlermeldung = exp.Message;
            }
            finally
            {
                // Null when the failure happened before the request was built.
                mAOELMGetResultFromDeclareSalary.Request = mGetResultFromDeclareSalaryRequest;
                // Null when the call did not return or returned nothing.
                mAOELMGetResultFromDeclareSalary.Response = mGetResultFromDeclareSalaryResponse;

                // Success is defined only by an empty message. The caller still has to interpret
                // the result content of the response.
                if (string.IsNullOrEmpty(mAOELMGetResultFromDeclareSalary.Fehlermeldung))
                {
                    // A returned response with no exception leads here.
                    mAOELMGetResultFromDeclareSalary.GetResultFromDeclareSalaryOK = true;
                }
                else
                {
                    // Either an exception or a null response leads here.
                    mAOELMGetResultFromDeclareSalary.GetResultFromDeclareSalaryOK = false;
                    // The message is logged once, at this single place.
                    AALGlobalLog.Write(TraceLevel.Error, mAOELMGetResultFromDeclareSalary.Fehlermeldung);
                }
            }

            // The caller receives Request, Response, the optional fault object and the OK flag.
            return mAOELMGetResultFromDeclareSalary;
        }

        /// <summary>
        /// Fehler ausgeben für SalaryDeclarationFaultType 20130514
        /// </summary>
        /// <param name="sdFault"></param>
        /// <returns></returns>
        private static string ShowSalaryDeclarationFault(FaultException<Version_4.SalaryDeclarationFaultType> sdFault)
        {
            // The result always starts with the fault string and the code, followed by one block
            // per notification in the order Error, Warning, Info. FaultState is read without a
            // null check, so a fault without FaultState throws inside the catch handler.
            string vStrMsg = string.Empty;

            // Detail is the typed fault payload that WCF deserializes from the SOAP fault message.
            Version_4.SalaryDeclarationFaultType exceptionDetail = sdFault.Detail;
            // Everything is collected in one builder, and the blocks of each notification kind are
            // appended in turn.
            StringBuilder vStrErrorMessage = new StringBuilder();
            // For a FaultException, Message holds the fault reason text sent by the server.
            vStrErrorMessage.AppendLine("FaultString: " + sdFault.Message);
            // The code is appended by string concatenation, which uses its ToString form, for an
            // enum the member name.
            vStrErrorMessage.AppendLine("FaultState.Code: " + exceptionDetail.FaultState.Code);

            // Errors come first. A null array adds nothing.
            if (exceptionDetail.FaultState.Error != null)
            {
                // GetNotifications returns one four-line block per error, each labelled "Error".
                vStrErrorMessage.Append(GetNotifications(exceptionDetail.FaultState.Error, "Error"));
            }
            // Warnings come after the errors.
            if (exceptionDetail.FaultState.Warning != null)
            {
                // Each warning block is labelled "Warning".
                vStrErrorMessage.Append(GetNotifications(exceptionDetail.FaultState.Warning, "Warning"));
            }
            // Infos are listed last.
            if (exceptionDetail.FaultState.Info != null)
            {
                // Each info block is labelled "Info".
                vStrErrorMessage.Append(GetNotifications(exceptionDetail.FaultState.Info, "Info"));
            }

            // Example: one error and one warning give two header lines followed by eight
            // notification lines.
            return vStrErrorMessage.ToString();
        }
        /// <summary>
        /// Turns one notification array into text blocks: type label, quality level, description
        /// and description code, each on its own line. An empty array returns an empty string. The
        /// callers check for null first, because foreach over a null array would throw.
        /// </summary>
        private static string GetNotifications(Version_4.NotificationType1[] notifications, string type)
        {
            // A local builder, so the caller appends the finished text in one step.
            StringBuilder vStrErrorMessage = new StringBuilder();
            // The array order is kept, so the notifications appear in the order the server sent
            // them.
            foreach (Version_4.NotificationType1 notification in notifications)
            {
                // The label is the same for every entry of this call.
                vStrErrorMessage.AppendLine("Type: " + type);
                // The quality level is shown as the enum's ToString form, not through
                // QualityLevelConverter.
                vStrErrorMessage.AppendLine("Notification.QualityLevel: " + notification.QualityLevel.ToString());
                // The description text as the server sent it.
                vStrErrorMessage.AppendLine("Notification.Description: " + notification.Description);
                // The code is appended through ToString.
                vStrErrorMessage.AppendLine("Notification.DescriptionCode: " + notification.DescriptionCode.ToString());
            }

            // Example: two warnings give eight lines, all labelled "Warning".
            return vStrErrorMessage.ToString();
        }

        /// <summary>
        /// The return value is a list of "- " lines. An empty string means the settings are usable
        /// for the requested function.
        /// </summary>
        public static string ValidateELMEinstellungen(AOTransStrukELMEinstellungen pELMEinstellungen, AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp pFunktionsTyp)
        {
            // This stays empty when the settings are null or an exception occurs, and both cases
            // then count as valid for the caller.
            string vValidierung = string.Empty;

            // Each missing item adds one line, so several problems are reported together.
            StringBuilder vStrMsg = new StringBuilder();

            // An exception while reading the settings is logged, and the method still returns
            // normally.
            try
            {
                // A null settings object skips all checks and returns an empty string, which
                // callers read as valid. Their later use of the object then throws and ends in
                // their own catch.
                if (pELMEinstellungen != null)
                {
                    // IsNullOrEmpty does not treat whitespace as empty, so a URL of only spaces
                    // passes this check.
                    if (string.IsNullOrEmpty(pELMEinstellungen.URLDistributor))
                    {
                        // The URL is required for every function type, Ping included.
                        vStrMsg.AppendLine("- " + AOResource.VAL_ELMEinstellungen_URL_Muss);
                    }

                    // Certificates are mandatory only for interoperability and the declaration.
                    // Ping and other function types pass with just a URL.
                    if (pFunktionsTyp == AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.Interoperabilitaet || pFunktionsTyp == AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.Lohnmeldungsdatensatz)
                    {
                        // The client certificate is checked only for null. An expired or
                        // unsuitable certificate passes here.
                        if (pELMEinstellungen.ClientCertification == null)
                        {
                            // The resource text names the missing client certificate.
                            vStrMsg.AppendLine("- " + AOResource.VAL_ELMEinstellungen_ClientCertificate_Muss);
                        }

                        // The service certificate is checked only for null as well.
                        if (pELMEinstellungen.ServiceCertification == null)
                        {
                            // Each missing certificate gets its own line.
                            vStrMsg.AppendLine("- " + AOResource.VAL_ELMEinstellungen_ServiceCertificate_Muss);
                        }
                    }

                    // The XML source matters only for the declaration. The status and result calls
                    // do not go through this validator.
                    if (pFunktionsTyp == AMAMOLOTransmitterJobDetail.AMAMOEnumBrirelioFunktionsTyp.Lohnmeldungsdatensatz)
                    {
                        // Either source is enough. The stream is checked first, so a supplied
                        // stream makes an empty path acceptable.
                        if (pELMEinstellungen.XMLStream == null && string.IsNullOrEmpty(pELMEinstellungen.XMLDateiPfadUndName))
                        {
                            // One line covers both the missing stream and the missing path.
                            vStrMsg.AppendLine("- " + AOResource.VAL_ELMEinstellungen_PfadDateinameXML_Muss);
                        }
                    }

                    // Example: a missing URL and a missing client certificate give two "- " lines,
                    // and the caller sends nothing.
                    vValidierung = vStrMsg.ToString();
                }
            }
            catch (Exception exp)
            {
                // After a logged exception the method returns the empty initial value, not the
                // lines collected so far.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString());
            }

            // Either the collected lines or an empty string.
            return vValidierung;
        }

        /// <summary>
        /// Two overloads map the quality levels of two generated enum types to the same
        /// resource texts. A value outside the four known levels yields an empty string, which is
        /// what gets stored.
        /// </summary>
        public static string QualityLevelConverter(Version_4.QualityLevelType1 pQualityLevel)
        {
            // The default result is an empty string, which is also stored when the level is
            // unknown.
            string mStrQualitaetsStufe = string.Empty;

            try
            {
                // Each of the four known levels maps to its own resource text.
                switch (pQualityLevel)
                {
                    case Version_4.QualityLevelType1.Validation:
                        // The validation level.
                        mStrQualitaetsStufe = AOResource.TXT_Validierung;
                        break;
                    case Version_4.QualityLevelType1.Plausibility:
                        // The plausibility level.
                        mStrQualitaetsStufe = AOResource.TXT_Plausibilisierung;
                        break;
                    case Version_4.QualityLevelType1.Acceptance:
                        // The acceptance level.
                        mStrQualitaetsStufe = AOResource.TXT_Akzeptierung;
                        break;
                    case Version_4.QualityLevelType1.Comment:
                        // The comment level.
                        mStrQualitaetsStufe = AOResource.TXT_Kommentar;
                        break;
                    // Any other value, for example a level added to the enum later, leaves the
                    // empty string.
                    default:
                        break;
                }
            }
            catch (Exception exp)
            {
                // The error is only logged, and the empty string is returned.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString());
            }

            // A resource text or an empty string.
            return mStrQualitaetsStufe;
        }
        /// <summary>
        /// This overload is for the other Version_4 enum. Its cases mirror the first overload one to
        /// one.
        /// </summary>
        public static string QualityLevelConverter(Version_4.QualityLevelType pQualityLevel)
        {
            // Same default as in the first overload.
            string mStrQualitaetsStufe = string.Empty;

            try
            {
                // The same four-way mapping for the second enum type.
                switch (pQualityLevel)
                {
                    case Version_4.QualityLevelType.Validation:
                        // The validation level.
                        mStrQualitaetsStufe = AOResource.TXT_Validierung;
                        break;
                    case Version_4.QualityLevelType.Plausibility:
                        // The plausibility level.
                        mStrQualitaetsStufe = AOResource.TXT_Plausibilisierung;
                        break;
                    case Version_4.QualityLevelType.Acceptance:
                        // The acceptance level.
                        mStrQualitaetsStufe = AOResource.TXT_Akzeptierung;
                        break;
                    case Version_4.QualityLevelType.Comment:
                        // The comment level.
                        mStrQualitaetsStufe = AOResource.TXT_Kommentar;
                        break;
                    // Unknown values fall through and leave the empty string.
                    default:
                        break;
                }
            }
            catch (Exception exp)
            {
                // Errors are logged and not passed on.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString());
            }

            // Callers store this text as the quality level of a message.
            return mStrQualitaetsStufe;
        }

        #endregion

        #region Methoden Prozesse 

        /// <summary>
        /// JobKopfMeldung speichern für alle Institutionen nachdem DeclareSalary abgeschickt wurde
        /// </summary>
        /// <param name="pTransmitterJobKopf"></param>
        /// <param name="pPlausibleNotifications"></param>
        public static void VerarbeitungGetStatusAlleInstitutionen(AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
        {
            // Exceptions from deleting the old messages or inserting new ones end in this catch.
            // The four institution passes catch their own exceptions and never bring them here.
            try
            {
                // A missing header or missing notifications does nothing at all, including no
                // deletion of existing messages.
                if (pTransmitterJobKopf != null && pPlausibleNotifications != null)
                {
                    using AOMandantLohnContextCore vContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString);
                    // This method opens its own context and passes it to the four institution
                    // passes below. All of them write through this one context.
                    AOMandantLohnContextCore.CheckDbConnectionOpen(vContextMandantLohn);
                    // Vorhandene JobKopfMeldungen löschen
                    AMADBLOTransmitterJobKopfMeldung.Loeschen(vContextMandantLohn, pTransmitterJobKopf);
                    // Saving right after the delete makes the removal permanent even if a later
                    // insert fails. An error in between leaves the header with no messages.
                    vContextMandantLohn.SaveChanges();

                    // A null warning array skips this block, but the infos below are still
                    // processed.
                    if (pPlausibleNotifications.Warning != null)
                    {
                        // Each message is saved on its own. An exception partway through keeps the
                        // messages already written and drops the rest.
                        foreach (NotificationType1 vWarning in new List<NotificationType1>(pPlausibleNotifications.Warning))
                        {
                            // One new header message row per warning.
                            AMAMOLOTransmitterJobKopfMeldung vMeldung = new();
                            // Year and job ID together form the header's key, which the row must
                            // carry to belong to it.
                            vMeldung.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
                            // The job ID from the header.
                            vMeldung.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
                            // Warnings and infos go to the same table, told apart only by the
                            // message type.
                            vMeldung.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung;
                            // The quality level is stored as display text, not as the enum value.
                            vMeldung.AMATKMQualitaetsStufe = QualityLevelConverter(vWarning.QualityLevel);
                            // The code from the distributor is stored unchanged.
                            vMeldung.AMATKMCode = vWarning.DescriptionCode;
                            // The description from the distributor is stored unchanged.
                            vMeldung.AMATKMBeschreibung = vWarning.Description;
                            // Inserted through the context shared with the institution passes.
                            AMADBLOTransmitterJobKopfMeldung.Insert(vContextMandantLohn, vMeldung);
                            // Saving after each insert means an exception partway through keeps
                            // the messages already written.
                            vContextMandantLohn.SaveChanges();
                        }
                    }

                    // Infos are stored after the warnings, with their own message type.
                    if (pPlausibleNotifications.Info != null)
                    {
                        // The array is copied into a list before it is iterated.
                        foreach (NotificationType1 vInfo in new List<NotificationType1>(pPlausibleNotifications.Info))
                        {
                            // One new header message row per info.
                            AMAMOLOTransmitterJobKopfMeldung vMeldung = new();
                            // The header's year.
                            vMeldung.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
                            // The header's job ID.
                            vMeldung.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
                            // Infos are told apart from warnings only by this type value.
                            vMeldung.AMATKMMeldungsTyp = (int)AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information;
                            // The same quality level mapping as for warnings.
                            vMeldung.AMATKMQualitaetsStufe = QualityLevelConverter(vInfo.QualityLevel);
                            // The code from the distributor.
                            vMeldung.AMATKMCode = vInfo.DescriptionCode;
                            // The description from the distributor.
                            vMeldung.AMATKMBeschreibung = vInfo.Description;
                            // Inserted through the shared context.
                            AMADBLOTransmitterJobKopfMeldung.Insert(vContextMandantLohn, vMeldung);
                            // Each info is saved right after it is inserted.
                            vContextMandantLohn.SaveChanges();
                        }
                    }

                    // The institution passes run only when a job state exists. Plausibility
                    // warnings and infos on their own are stored even without one.
                    if (pPlausibleNotifications.JobState != null)
                    {
                        // Each of the four passes handles its own kind of institution: social
                        // insurances, cantonal tax offices, federal statistics, and withholding
                        // tax. Their order does not matter, because they write different rows.
                        VerarbeitungGetStatusInstitutionen(vContextMandantLohn, pTransmitterJobKopf, pPlausibleNotifications, pVerarbeitungsDatum);

                        // Each pass catches its own exceptions. A failure in the social insurance
                        // pass therefore does not stop this tax pass.
                        VerarbeitungGetStatusInstitutionenTax(vContextMandantLohn, pTransmitterJobKopf, pPlausibleNotifications, pVerarbeitungsDatum);

                        // The statistics pass handles at most one institution.
                        VerarbeitungGetStatusInstitutionenStatistik(vContextMandantLohn, pTransmitterJobKopf, pPlausibleNotifications, pVerarbeitungsDatum);

                        // The withholding tax pass runs last. Its rows are found by canton.
                        VerarbeitungGetStatusInstitutionenQST(vContextMandantLohn, pTransmitterJobKopf, pPlausibleNotifications, pVerarbeitungsDatum);

                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception that reaches this point is logged, and the method returns without
                // informing the caller.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Handles the status answer for the six social insurance lists. A known institution that
        /// is still in processing is updated. An unknown one is inserted for any of the four
        /// states. Each row is saved before its messages are written. Rows that are already final
        /// are skipped for later answers, so repeated polls never overwrite a final state.
        /// </summary>
        public static void VerarbeitungGetStatusInstitutionen(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
        {
            // These two values are kept across loop iterations. An error response without
            // FaultInformation therefore passes on the fault state of an earlier institution in
            // this call, or null.
            FaultStateType vLastFaultState = null;
            // Holds the response state of the latest Success, whose warnings and infos are
            // attached after the row is saved.
            ResponseStateType vLastResponseState = null;

            // Any exception stops the remaining institutions of this pass. Rows saved before it
            // remain.
            try
            {
                // The guard repeats the caller's checks, so this pass can also be called on its
                // own.
                if (pTransmitterJobKopf != null && pPlausibleNotifications != null && pPlausibleNotifications.JobState != null)
                {
                    // The six social insurance lists are merged into one list, so that every
                    // institution is handled by the same code below.
                    List<WorkingStateMultiType> vListWorkingStateMultiType = new List<WorkingStateMultiType>();

                    // The old-age insurance list, added when present.
                    if (pPlausibleNotifications.JobState.AHVAVS != null)
                    {
                        // AddRange appends in array order, so the institutions are processed in
                        // the order of these six blocks.
                        vListWorkingStateMultiType.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.AHVAVS));
                    }

                    // The accident insurance list.
                    if (pPlausibleNotifications.JobState.UVGLAA != null)
                    {
                        // Appended after the old-age insurance entries.
                        vListWorkingStateMultiType.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.UVGLAA));
                    }

                    // The supplementary accident insurance list.
                    if (pPlausibleNotifications.JobState.UVGZLAAC != null)
                    {
                        // Appended next.
                        vListWorkingStateMultiType.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.UVGZLAAC));
                    }

                    // The daily sickness benefit insurance list.
                    if (pPlausibleNotifications.JobState.KTGAMC != null)
                    {
                        // Appended next.
                        vListWorkingStateMultiType.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.KTGAMC));
                    }

                    // The occupational pension list.
                    if (pPlausibleNotifications.JobState.BVGLPP != null)
                    {
                        // Appended next.
                        vListWorkingStateMultiType.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.BVGLPP));
                    }

                    // The family compensation fund list.
                    if (pPlausibleNotifications.JobState.FAKCAF != null)
                    {
                        // Appended last.
                        vListWorkingStateMultiType.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.FAKCAF));
                    }

                    // The list was created above and is never null. An empty list simply skips the
                    // loop.
                    if (vListWorkingStateMultiType != null)
                    {
                        // One iteration per institution across all six lists.
                        foreach (WorkingStateMultiType vWorkingStateMultiType in vListWorkingStateMultiType)
                        {
                            // The institution ID reference is cut down to the numeric insurer ID.
                            // A value that does not convert throws, and the whole pass stops in
                            // the catch.
                            int vVersichererId = Convert.ToInt32(AOLOViewgenShared.IDRefCut(vWorkingStateMultiType.institutionIDRef));
                            // The lookup uses year, job ID and insurer ID. A null result means
                            // this institution has no row for the job yet.
                            AMAMOLOTransmitterJobInstitution vJobInstitution = AMADBLOTransmitterJobInstitution.SelectOne(pContextMandantLohn, pTransmitterJobKopf.AMAKJJahr, pTransmitterJobKopf.AMATKJobID, vVersichererId);

                            // Existing rows are updated, and missing ones are inserted in the else
                            // branch.
                            if (vJobInstitution != null)
                            {
                                // An existing institution changes only while it is still in
                                // processing. Once it is OK, Fehler or Ignoriert, later polls
                                // leave it untouched.
                                if (vJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung && (
                                    vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Processing || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Ignored
                                    ))
                                {
                                    // The query date is set before the state changes, so even a
                                    // Processing answer records when the institution was last
                                    // asked.
                                    vJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;

                                    // A Processing answer only refreshes the date of the last
                                    // status query. The status stays InVerarbeitung.
                                    if (vWorkingStateMultiType.ItemElementName != ItemChoiceType2.Processing)
                                    {
                                        // The error case stores the texts and the fault code from
                                        // the answer.
                                        if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error)
                                        {
                                            // The cast assumes that an Error element carries an
                                            // ErrorResponseType. Another item type would throw and
                                            // end the pass.
                                            ErrorResponseType vErrorResponse = (ErrorResponseType)vWorkingStateMultiType.Item;
                                            // Fehler is final, so later polls leave this row
                                            // unchanged.
                                            vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                                            // The text meant for the end user, shown in the status
                                            // line.
                                            vJobInstitution.AMATIFehlermeldung = vErrorResponse.EndUserInformation;
                                            // The technical detail text.
                                            vJobInstitution.AMATIFehlermeldungDetail = vErrorResponse.DetailInformation;

                                            // The fault code and the messages are taken only when
                                            // the fault information and its state are both
                                            // present.
                                            if (vErrorResponse.FaultInformation != null && vErrorResponse.FaultInformation.FaultState != null)
                                            {
                                                // EnumToDescription turns the fault code into its
                                                // description text for display.
                                                vJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorResponse.FaultInformation.FaultState.Code);
                                                // The fault state is kept to add its error, warning
                                                // and info messages once the row has been saved.
                                                vLastFaultState = vErrorResponse.FaultInformation.FaultState;
                                            }
                                        }
                                        else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Ignored)
                                        {
                                            // An ignored institution gets no result status and no
                                            // messages.
                                            vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert;
                                        }
                                        else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success)
                                        {
                                            // The cast assumes that a Success element carries a
                                            // SuccessResponseType.
                                            SuccessResponseType vSuccessResponse = (SuccessResponseType)vWorkingStateMultiType.Item;
                                            // On success the response code is stored in the same
                                            // column as the fault code.
                                            vJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vSuccessResponse.ResponseState.Code);
                                            // The response state is kept to add its warning and
                                            // info messages once the row has been saved.
                                            vLastResponseState = vSuccessResponse.ResponseState;
                                            // OK is final for the status query. From here on only
                                            // the result status changes.
                                            vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                                            // A successful status always leads to
                                            // FreigabeErforderlich for the result. The release
                                            // flags below decide whether the user has to release
                                            // it or only has to fetch it.
                                            vJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich;

                                            // CompletionAndResult carries a release URL and a
                                            // deadline. Its presence marks the institution as one
                                            // that needs a release by the user.
                                            if (vSuccessResponse.CompletionAndResult != null)
                                            {
                                                // The release key from the distributor, used with
                                                // the release URL.
                                                vJobInstitution.AMATIFreigabeKey = vSuccessResponse.CompletionAndResult.Credentials.Key;
                                                // The release password that belongs to the key.
                                                vJobInstitution.AMATIFreigabePasswort = vSuccessResponse.CompletionAndResult.Credentials.Password;
                                                // The address where the user carries out the
                                                // release.
                                                vJobInstitution.AMATIFreigabeURL = vSuccessResponse.CompletionAndResult.Completion.Url;
                                                // The release deadline is shown in the status text
                                                // and decides which text appears there.
                                                vJobInstitution.AMATIFreigabeBisDatum = vSuccessResponse.CompletionAndResult.Completion.ExpiryDate;
                                                // The release button uses this flag, together with
                                                // the result status FreigabeErforderlich.
                                                vJobInstitution.AMATIInstitutionMitFreigabe = true;
                                            }

                                            // When Result is also present, its credentials
                                            // overwrite those from CompletionAndResult and the
                                            // release flag becomes false again. The URL and the
                                            // deadline set above are kept.
                                            if (vSuccessResponse.Result != null)
                                            {
                                                // These credentials replace the release credentials
                                                // set just above.
                                                vJobInstitution.AMATIFreigabeKey = vSuccessResponse.Result.Credentials.Key;
                                                // The matching password replaces the earlier one.
                                                vJobInstitution.AMATIFreigabePasswort = vSuccessResponse.Result.Credentials.Password;
                                                // With a direct result available, the institution
                                                // offers the result query button instead of the
                                                // release button.
                                                vJobInstitution.AMATIInstitutionMitFreigabe = false;
                                            }
                                        }
                                    }

                                    // The institution is saved before its messages are written.
                                    // The messages use the institution's keys, and
                                    // InsertInstitutionMeldung writes them through a separate
                                    // context.
                                    AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, vJobInstitution, false);
                                    // The update is saved before the messages are written through
                                    // their own context.
                                    pContextMandantLohn.SaveChanges();

                                    // Only Success and Error produce institution messages.
                                    // Processing and Ignored add none.
                                    if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success)
                                    {
                                        // The source type marks these messages as coming from the
                                        // declaration answer. Messages from the result query use a
                                        // different source value.
                                        InsertInstitutionMeldung(vJobInstitution, vLastResponseState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                    }
                                    else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error)
                                    {
                                        // With a null fault state, InsertInstitutionMeldung stores
                                        // nothing.
                                        InsertInstitutionMeldung(vJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                    }
                                }
                            }
                            else
                            {
                                // An institution not yet known is inserted for any of the four
                                // states. This includes Processing, so that later polls find it
                                // and can update it.
                                if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Processing || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Ignored)
                                {
                                    // A new row for an institution this job has not stored yet.
                                    AMAMOLOTransmitterJobInstitution vTransmitterJobInstitution = new AMAMOLOTransmitterJobInstitution();
                                    // The row belongs to the header through year and job ID.
                                    vTransmitterJobInstitution.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
                                    // The job ID from the header.
                                    vTransmitterJobInstitution.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
                                    // A result of zero or less leaves the insurer ID and the
                                    // insurance type unset on the new row.
                                    int vIstTest = Convert.ToInt32(AOLOViewgenShared.IDRefCut(vWorkingStateMultiType.institutionIDRef));

                                    // A zero or negative ID skips the insurer lookup.
                                    if (vIstTest > 0)
                                    {
                                        // The insurer is looked up in the same year as the job. If
                                        // none is found, the row is stored without an insurer ID
                                        // or type.
                                        AMAMOLOVersicherung vVersicherung = AMADBLOVersicherung.SelectOne(pContextMandantLohn, new AMAMOLOVersicherung() { AMAKJJahr = pTransmitterJobKopf.AMAKJJahr, AMAVEVersicherungID = vIstTest });
                                        // The insurer exists for that year.
                                        if (vVersicherung != null)
                                        {
                                            // This links the row to the insurer, and the display
                                            // name is built from it later.
                                            vTransmitterJobInstitution.AMAVEVersicherungID = vVersicherung.AMAVEVersicherungID;
                                            // The insurance type drives the button rules, for
                                            // example the AHV print.
                                            vTransmitterJobInstitution.AMATIVersicherungsArt = vVersicherung.AMAVEVersicherungsArt;
                                        }
                                    }

                                    // The first query date is the date of this pass.
                                    vTransmitterJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;

                                    // The four states are mapped in turn. Only one of these
                                    // branches runs.
                                    if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Ignored)
                                    {
                                        // Stored as final, so later polls skip this row.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert;
                                    }
                                    else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Processing)
                                    {
                                        // Stored as still in processing, so a later poll can
                                        // update it.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                                    }
                                    else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error)
                                    {
                                        // The cast assumes an ErrorResponseType item.
                                        ErrorResponseType vErrorResponse = (ErrorResponseType)vWorkingStateMultiType.Item;
                                        // The new row starts in the final error state.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                                        // The end-user text from the answer.
                                        vTransmitterJobInstitution.AMATIFehlermeldung = vErrorResponse.EndUserInformation;
                                        // The detail text from the answer.
                                        vTransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorResponse.DetailInformation;

                                        // Both levels must be present before the code is read.
                                        if (vErrorResponse.FaultInformation != null && vErrorResponse.FaultInformation.FaultState != null)
                                        {
                                            // The fault code as its description text.
                                            vTransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorResponse.FaultInformation.FaultState.Code);
                                            // Remembered for the messages written after the
                                            // insert.
                                            vLastFaultState = vErrorResponse.FaultInformation.FaultState;
                                        }
                                    }
                                    else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success)
                                    {
                                        // The cast assumes a SuccessResponseType item.
                                        SuccessResponseType vSuccessResponse = (SuccessResponseType)vWorkingStateMultiType.Item;
                                        // The response code is stored in the shared code column.
                                        vTransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vSuccessResponse.ResponseState.Code);
                                        // Remembered for the warnings and infos written after the
                                        // insert.
                                        vLastResponseState = vSuccessResponse.ResponseState;
                                        // The status query is finished for this institution.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                                        // The next step for the user is either a release or a
                                        // result query.
                                        vTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich;

                                        // The release data is copied only when it is present.
                                        if (vSuccessResponse.CompletionAndResult != null)
                                        {
                                            // The release key.
                                            vTransmitterJobInstitution.AMATIFreigabeKey = vSuccessResponse.CompletionAndResult.Credentials.Key;
                                            // The release password.
                                            vTransmitterJobInstitution.AMATIFreigabePasswort = vSuccessResponse.CompletionAndResult.Credentials.Password;
                                            // The release address.
                                            vTransmitterJobInstitution.AMATIFreigabeURL = vSuccessResponse.CompletionAndResult.Completion.Url;
                                            // The release deadline.
                                            vTransmitterJobInstitution.AMATIFreigabeBisDatum = vSuccessResponse.CompletionAndResult.Completion.ExpiryDate;
                                            // Marks the institution as needing a release.
                                            vTransmitterJobInstitution.AMATIInstitutionMitFreigabe = true;
                                        }

                                        // A direct result overrides the release credentials.
                                        if (vSuccessResponse.Result != null)
                                        {
                                            // The result key replaces the release key.
                                            vTransmitterJobInstitution.AMATIFreigabeKey = vSuccessResponse.Result.Credentials.Key;
                                            // The result password replaces the release password.
                                            vTransmitterJobInstitution.AMATIFreigabePasswort = vSuccessResponse.Result.Credentials.Password;
                                            // The institution now offers a result query instead of
                                            // a release.
                                            vTransmitterJobInstitution.AMATIInstitutionMitFreigabe = false;
                                        }
                                    }

                                    // Insert is expected to return the new entity with its
                                    // generated ID. Only then are messages attached, because they
                                    // need AMATIJobInstitutionID.
                                    AMAMOLOTransmitterJobInstitution vJobInstitutionNeu = AMADBLOTransmitterJobInstitution.Insert(pContextMandantLohn, vTransmitterJobInstitution);
                                    // Saving here gives the new row its generated ID before the
                                    // messages refer to it.
                                    pContextMandantLohn.SaveChanges();

                                    // Without a returned entity, no messages are written for this
                                    // institution.
                                    if (vJobInstitutionNeu != null)
                                    {
                                        // Success messages come from the remembered response
                                        // state.
                                        if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success)
                                        {
                                            // Marked as coming from the declaration answer.
                                            InsertInstitutionMeldung(vJobInstitutionNeu, vLastResponseState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                        }
                                        else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error)
                                        {
                                            // Error messages come from the remembered fault state,
                                            // which may be null.
                                            InsertInstitutionMeldung(vJobInstitutionNeu, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                        }
                                    }
                                }
                            }//Ende if (vJobInstitution != null)
                        }//Ende For Each (WorkingStateMultiType vWorkingStateMultiType in vListWorkingStateMultiType)
                    }
                }
            }
            catch (Exception vE)
            {
                // Only the innermost exception is logged. Institutions already saved stay saved.
                AALGlobalLog.Write(TraceLevel.Error, vE.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Handles the cantonal tax offices of the status answer. The flow is the same as for the
        /// social insurances, but rows are matched by canton name and insurance type. On success
        /// both the status and the result become OK at once, and the two certificate counts are
        /// stored.
        /// </summary>
        public static void VerarbeitungGetStatusInstitutionenTax(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
        {
            // Remembered across iterations, like in the social insurance pass.
            FaultStateType vLastFaultState = null;
            // The response state of the latest Success.
            ResponseStateType vLastResponseState = null;

            try
            {
                // The same guard as in the other passes.
                if (pTransmitterJobKopf != null && pPlausibleNotifications != null && pPlausibleNotifications.JobState != null)
                {
                    // The tax entries are copied into a list of their own type.
                    List<TaxWorkingStateType> vListWorkingStateMultiType = new List<TaxWorkingStateType>();

                    if (pPlausibleNotifications.JobState.Tax != null)
                    {
                        // Appended in the order the server sent them.
                        vListWorkingStateMultiType.AddRange(new List<TaxWorkingStateType>(pPlausibleNotifications.JobState.Tax));
                    }

                    if (vListWorkingStateMultiType != null)
                    {
                        // One iteration per canton entry.
                        foreach (TaxWorkingStateType vTaxWorkingState in vListWorkingStateMultiType)
                        {
                            // Tax offices are matched by canton name, not by ID. The enum name of
                            // the canton must equal the stored AMATIKanton.
                            string vVersichererKanton = Enum.GetName(typeof(CantonAndEXType), vTaxWorkingState.canton);
                            // The lookup uses year, job ID, canton name and the tax office type.
                            // The same canton under another type is not matched.
                            AMAMOLOTransmitterJobInstitution vJobInstitution = AMADBLOTransmitterJobInstitution.SelectOne(pContextMandantLohn, pTransmitterJobKopf.AMAKJJahr, pTransmitterJobKopf.AMATKJobID, vVersichererKanton, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleSteuerverwaltung);

                            // Existing rows are updated, and unknown cantons are inserted below.
                            if (vJobInstitution != null)
                            {
                                // The tax branches use a different choice enum. Processing means
                                // still in processing, Error is an error, Success is
                                // finished, and Ignored is stored as Ignoriert.
                                if (vJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung && (
                                    vTaxWorkingState.ItemElementName == ItemChoiceType3.Processing || vTaxWorkingState.ItemElementName == ItemChoiceType3.Error || vTaxWorkingState.ItemElementName == ItemChoiceType3.Success || vTaxWorkingState.ItemElementName == ItemChoiceType3.Ignored
                                    ))
                                {
                                    // The query date is refreshed for each accepted answer.
                                    vJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;

                                    // Processing on an existing tax office only updates the
                                    // query date, just as Processing does for the insurances.
                                    if (vTaxWorkingState.ItemElementName != ItemChoiceType3.Processing)
                                    {
                                        // The error handling matches the other passes.
                                        if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Error)
                                        {
                                            // The cast assumes an ErrorResponseType item.
                                            ErrorResponseType vErrorResponse = (ErrorResponseType)vTaxWorkingState.Item;
                                            // The final error state.
                                            vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                                            // The end-user text.
                                            vJobInstitution.AMATIFehlermeldung = vErrorResponse.EndUserInformation;
                                            // The detail column is filled from the answer's error
                                            // information.
                                            vJobInstitution.AMATIFehlermeldungDetail = vErrorResponse.EndUserInformation;

                                            // The code is taken only when the fault state is
                                            // present.
                                            if (vErrorResponse.FaultInformation != null && vErrorResponse.FaultInformation.FaultState != null)
                                            {
                                                // The fault code as its description text.
                                                vJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorResponse.FaultInformation.FaultState.Code);
                                                // Remembered for the messages.
                                                vLastFaultState = vErrorResponse.FaultInformation.FaultState;
                                            }
                                        }
                                        else if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Ignored)
                                        {
                                            // Final state, with no messages.
                                            vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert;
                                        }
                                        else if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Success)
                                        {
                                            // Tax offices answer with their own success type.
                                            TaxStateSuccessType vTaxResponse = (TaxStateSuccessType)vTaxWorkingState.Item;
                                            // The response code as its description text.
                                            vJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vTaxResponse.ResponseState.Code);
                                            // Remembered for the messages.
                                            vLastResponseState = vTaxResponse.ResponseState;
                                            // The status query is finished.
                                            vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                                            // Tax offices skip the release step. Success sets the
                                            // result status straight to OK, and no result query
                                            // follows.
                                            vJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;

                                            // The casts to int assume the counts fit into the int
                                            // range. A larger value makes the cast throw and ends
                                            // the pass in the catch.
                                            if (vTaxResponse.ProcessFinished != null)
                                            {
                                                // Two separate counts are stored for salary
                                                // certificates and pension certificates.
                                                vJobInstitution.AMATIAnzLohnausweis = (int)vTaxResponse.ProcessFinished.NumberOfTaxSalaryTags;
                                                // The number of pension certificates reported by the
                                                // tax office.
                                                vJobInstitution.AMATIAnzRentenbescheinigung = (int)vTaxResponse.ProcessFinished.NumberOfTaxAnnuityTags;
                                            }
                                        }
                                    }

                                    // Saved before the messages are written.
                                    AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, vJobInstitution, false);
                                    // Commits the update through the shared context.
                                    pContextMandantLohn.SaveChanges();

                                    // Only Success and Error produce messages.
                                    if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Success)
                                    {
                                        // Warnings and infos of the success response.
                                        InsertInstitutionMeldung(vJobInstitution, vLastResponseState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                    }
                                    else if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Error)
                                    {
                                        // Errors, warnings and infos of the fault state, when it
                                        // is present.
                                        InsertInstitutionMeldung(vJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                    }
                                }
                            }
                            else
                            {
                                // All four states insert a new canton row.
                                if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Processing || vTaxWorkingState.ItemElementName == ItemChoiceType3.Error || vTaxWorkingState.ItemElementName == ItemChoiceType3.Success || vTaxWorkingState.ItemElementName == ItemChoiceType3.Ignored)
                                {
                                    // A new row for this canton.
                                    AMAMOLOTransmitterJobInstitution vTransmitterJobInstitution = new AMAMOLOTransmitterJobInstitution();
                                    // The header's year.
                                    vTransmitterJobInstitution.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
                                    // The header's job ID.
                                    vTransmitterJobInstitution.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
                                    // Tax offices have no insurer row. The type identifies them.
                                    vTransmitterJobInstitution.AMATIVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleSteuerverwaltung;
                                    // The enum member name becomes the canton key that later
                                    // lookups compare against.
                                    vTransmitterJobInstitution.AMATIKanton = Enum.GetName(typeof(CantonAndEXType), vTaxWorkingState.canton);
                                    // The first query date.
                                    vTransmitterJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;

                                    // For a new tax office, Ignored is stored as Ignoriert and
                                    // Processing as InVerarbeitung, in line with the update
                                    // branch above.
                                    if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Ignored)
                                    {
                                        // Stored as final.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert;
                                    }
                                    else if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Processing)
                                    {
                                        // Stored as still in processing.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                                    }
                                    else if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Error)
                                    {
                                        // The cast assumes an ErrorResponseType item.
                                        ErrorResponseType vErrorResponse = (ErrorResponseType)vTaxWorkingState.Item;
                                        // The final error state.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                                        // The end-user text.
                                        vTransmitterJobInstitution.AMATIFehlermeldung = vErrorResponse.EndUserInformation;
                                        // For new tax rows the detail column holds the detail
                                        // text.
                                        vTransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorResponse.DetailInformation;

                                        // The code is taken only when both levels are present.
                                        if (vErrorResponse.FaultInformation != null && vErrorResponse.FaultInformation.FaultState != null)
                                        {
                                            // The fault code as its description text.
                                            vTransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorResponse.FaultInformation.FaultState.Code);
                                            // Remembered for the messages.
                                            vLastFaultState = vErrorResponse.FaultInformation.FaultState;
                                        }
                                    }
                                    else if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Success)
                                    {
                                        // The tax success type.
                                        TaxStateSuccessType vTaxResponse = (TaxStateSuccessType)vTaxWorkingState.Item;
                                        // The response code.
                                        vTransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vTaxResponse.ResponseState.Code);
                                        // Remembered for the messages.
                                        vLastResponseState = vTaxResponse.ResponseState;
                                        // The status is finished.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                                        // The result is finished at once, so no result query is
                                        // ever offered for tax offices.
                                        vTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;

                                        // The counts are optional in the answer.
                                        if (vTaxResponse.ProcessFinished != null)
                                        {
                                            // Convert.ToInt32 throws on overflow, while the
                                            // unchecked cast in the update branch above may wrap.
                                            // Both paths store the same two counts.
                                            vTransmitterJobInstitution.AMATIAnzLohnausweis = Convert.ToInt32(vTaxResponse.ProcessFinished.NumberOfTaxSalaryTags);
                                            // The pension certificate count. A value beyond the
                                            // int range throws and ends the pass.
                                            vTransmitterJobInstitution.AMATIAnzRentenbescheinigung = Convert.ToInt32(vTaxResponse.ProcessFinished.NumberOfTaxAnnuityTags);
                                        }
                                    }

                                    // The insert returns the stored entity, which the messages
                                    // then use.
                                    AMAMOLOTransmitterJobInstitution vJobInstitutionNeu = AMADBLOTransmitterJobInstitution.Insert(pContextMandantLohn, vTransmitterJobInstitution);
                                    // Saving gives the row its ID before the messages are written.
                                    pContextMandantLohn.SaveChanges();

                                    // No messages without a returned entity.
                                    if (vJobInstitutionNeu != null)
                                    {
                                        // Success messages from the response state.
                                        if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Success)
                                        {
                                            // Marked as coming from the declaration answer.
                                            InsertInstitutionMeldung(vJobInstitutionNeu, vLastResponseState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                        }
                                        else if (vTaxWorkingState.ItemElementName == ItemChoiceType3.Error)
                                        {
                                            // Error messages from the fault state.
                                            InsertInstitutionMeldung(vJobInstitutionNeu, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                        }
                                    }
                                }
                            }//Ende if (vJobInstitution != null)
                        }//Ende For Each (TaxWorkingStateType vWorkingStateMultiType in vListWorkingStateMultiType)
                    }
                }
            }
            catch (Exception vE)
            {
                // The exception is logged, and the other passes still run.
                AALGlobalLog.Write(TraceLevel.Error, vE.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Handles the single federal statistics state of the status answer. It follows the social
        /// insurance rules, but there is at most one row, found by job alone and stored with the
        /// statistics insurance type and no insurer.
        /// </summary>
        public static void VerarbeitungGetStatusInstitutionenStatistik(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
        {
            // The fault state of an Error answer, for the messages.
            FaultStateType vLastFaultState = null;
            // The response state of a Success answer, for the messages.
            ResponseStateType vLastResponseState = null;

            try
            {
                // The same guard as in the other passes.
                if (pTransmitterJobKopf != null && pPlausibleNotifications != null && pPlausibleNotifications.JobState != null)
                {
                    // Statistics reports a single state, not a list. Without a Statistic entry,
                    // the empty placeholder has no Item and the pass does nothing.
                    WorkingStateType vWorkingStateType = new WorkingStateType();

                    // Without a Statistic element the placeholder stays in place, and nothing is
                    // processed.
                    if (pPlausibleNotifications.JobState.Statistic != null)
                    {
                        // The answer's statistics state replaces the placeholder.
                        vWorkingStateType = pPlausibleNotifications.JobState.Statistic;
                    }

                    // The Item null test covers the placeholder and an answer without content.
                    if (vWorkingStateType != null && vWorkingStateType.Item != null)
                    {
                        // There is at most one statistics institution per job. It is found by year
                        // and job ID alone.
                        AMAMOLOTransmitterJobInstitution vJobInstitution = AMADBLOTransmitterJobInstitution.SelectOneBundesamtStatistik(pContextMandantLohn, pTransmitterJobKopf.AMAKJJahr, pTransmitterJobKopf.AMATKJobID);

                        // An existing row is updated, and otherwise one is inserted.
                        if (vJobInstitution != null)
                        {
                            // Only a row still in processing accepts the answer.
                            if (vJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung && (
                                vWorkingStateType.ItemElementName == ItemChoiceType2.Processing || vWorkingStateType.ItemElementName == ItemChoiceType2.Error || vWorkingStateType.ItemElementName == ItemChoiceType2.Success || vWorkingStateType.ItemElementName == ItemChoiceType2.Ignored
                                ))
                            {
                                // The statistics row follows the same rules as the social
                                // insurances, except that there is only one row, found by its
                                // type.
                                vJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;

                                // Processing only refreshes the date, as in the other passes.
                                if (vWorkingStateType.ItemElementName != ItemChoiceType2.Processing)
                                {
                                    // The error state stores texts and the code.
                                    if (vWorkingStateType.ItemElementName == ItemChoiceType2.Error)
                                    {
                                        // The cast assumes an ErrorResponseType item.
                                        ErrorResponseType vErrorResponse = (ErrorResponseType)vWorkingStateType.Item;
                                        // The final error state.
                                        vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                                        // The end-user text.
                                        vJobInstitution.AMATIFehlermeldung = vErrorResponse.EndUserInformation;
                                        // The detail column is filled from the answer's error
                                        // information.
                                        vJobInstitution.AMATIFehlermeldungDetail = vErrorResponse.EndUserInformation;

                                        // The code is taken only when both levels are present.
                                        if (vErrorResponse.FaultInformation != null && vErrorResponse.FaultInformation.FaultState != null)
                                        {
                                            // The fault code as its description text.
                                            vJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorResponse.FaultInformation.FaultState.Code);
                                            // Remembered for the messages.
                                            vLastFaultState = vErrorResponse.FaultInformation.FaultState;
                                        }
                                    }
                                    else if (vWorkingStateType.ItemElementName == ItemChoiceType2.Ignored)
                                    {
                                        // The final ignored state.
                                        vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert;
                                    }
                                    else if (vWorkingStateType.ItemElementName == ItemChoiceType2.Success)
                                    {
                                        // The statistics answer uses the general success type.
                                        SuccessResponseType vSuccessResponse = (SuccessResponseType)vWorkingStateType.Item;
                                        // The response code.
                                        vJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vSuccessResponse.ResponseState.Code);
                                        // Remembered for the messages.
                                        vLastResponseState = vSuccessResponse.ResponseState;
                                        // The status is finished.
                                        vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                                        // The result still needs a release or a query.
                                        vJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich;

                                        // The release data is copied when present.
                                        if (vSuccessResponse.CompletionAndResult != null)
                                        {
                                            // The release key.
                                            vJobInstitution.AMATIFreigabeKey = vSuccessResponse.CompletionAndResult.Credentials.Key;
                                            // The release password.
                                            vJobInstitution.AMATIFreigabePasswort = vSuccessResponse.CompletionAndResult.Credentials.Password;
                                            // The release address.
                                            vJobInstitution.AMATIFreigabeURL = vSuccessResponse.CompletionAndResult.Completion.Url;
                                            // The release deadline.
                                            vJobInstitution.AMATIFreigabeBisDatum = vSuccessResponse.CompletionAndResult.Completion.ExpiryDate;
                                            // Marks the release as required.
                                            vJobInstitution.AMATIInstitutionMitFreigabe = true;
                                        }

                                        // A direct result overrides the release credentials.
                                        if (vSuccessResponse.Result != null)
                                        {
                                            // The result key.
                                            vJobInstitution.AMATIFreigabeKey = vSuccessResponse.Result.Credentials.Key;
                                            // The result password.
                                            vJobInstitution.AMATIFreigabePasswort = vSuccessResponse.Result.Credentials.Password;
                                            // The result query replaces the release.
                                            vJobInstitution.AMATIInstitutionMitFreigabe = false;
                                        }
                                    }
                                }

                                // The row is saved before its messages are written.
                                AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, vJobInstitution, false);
                                // Commits through the shared context.
                                pContextMandantLohn.SaveChanges();

                                // Success adds warnings and infos.
                                if (vWorkingStateType.ItemElementName == ItemChoiceType2.Success)
                                {
                                    // From the remembered response state.
                                    InsertInstitutionMeldung(vJobInstitution, vLastResponseState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                }
                                else if (vWorkingStateType.ItemElementName == ItemChoiceType2.Error)
                                {
                                    // Error adds the messages of the fault state, if there is one.
                                    InsertInstitutionMeldung(vJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                }
                            }
                        }
                        else
                        {
                            if (vWorkingStateType.ItemElementName == ItemChoiceType2.Processing || vWorkingStateType.ItemElementName == ItemChoiceType2.Error || vWorkingStateType.ItemElementName == ItemChoiceType2.Success || vWorkingStateType.ItemElementName == ItemChoiceType2.Ignored)
                            {
                                // A new statistics row.
                                AMAMOLOTransmitterJobInstitution vTransmitterJobInstitution = new AMAMOLOTransmitterJobInstitution();
                                // The header's year.
                                vTransmitterJobInstitution.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
                                // The header's job ID.
                                vTransmitterJobInstitution.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
                                // The statistics institution has no insurer row. It is identified
                                // only by the insurance type BundesStatistik.
                                vTransmitterJobInstitution.AMAVEVersicherungID = null;
                                // This type is what SelectOneBundesamtStatistik and the display
                                // name rely on.
                                vTransmitterJobInstitution.AMATIVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BundesStatistik;
                                // The first query date.
                                vTransmitterJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;

                                // The four states are mapped in turn.
                                if (vWorkingStateType.ItemElementName == ItemChoiceType2.Ignored)
                                {
                                    // Final.
                                    vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert;
                                }
                                else if (vWorkingStateType.ItemElementName == ItemChoiceType2.Processing)
                                {
                                    // Still in processing.
                                    vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                                }
                                else if (vWorkingStateType.ItemElementName == ItemChoiceType2.Error)
                                {
                                    // The cast assumes an ErrorResponseType item.
                                    ErrorResponseType vErrorResponse = (ErrorResponseType)vWorkingStateType.Item;
                                    // The final error state.
                                    vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                                    // The end-user text.
                                    vTransmitterJobInstitution.AMATIFehlermeldung = vErrorResponse.EndUserInformation;
                                    // The detail column is filled from the answer's error
                                    // information.
                                    vTransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorResponse.EndUserInformation;

                                    // The code is taken only when both levels are present.
                                    if (vErrorResponse.FaultInformation != null && vErrorResponse.FaultInformation.FaultState != null)
                                    {
                                        // The fault code as its description text.
                                        vTransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorResponse.FaultInformation.FaultState.Code);
                                        // Remembered for the messages.
                                        vLastFaultState = vErrorResponse.FaultInformation.FaultState;
                                    }
                                }
                                else if (vWorkingStateType.ItemElementName == ItemChoiceType2.Success)
                                {
                                    // The general success type.
                                    SuccessResponseType vSuccessResponse = (SuccessResponseType)vWorkingStateType.Item;
                                    // The response code.
                                    vTransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vSuccessResponse.ResponseState.Code);
                                    // Remembered for the messages.
                                    vLastResponseState = vSuccessResponse.ResponseState;
                                    // The status is finished.
                                    vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                                    // The result needs a release or a query.
                                    vTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich;

                                    // Release data when present.
                                    if (vSuccessResponse.CompletionAndResult != null)
                                    {
                                        // The release key.
                                        vTransmitterJobInstitution.AMATIFreigabeKey = vSuccessResponse.CompletionAndResult.Credentials.Key;
                                        // The release password.
                                        vTransmitterJobInstitution.AMATIFreigabePasswort = vSuccessResponse.CompletionAndResult.Credentials.Password;
                                        // The release address.
                                        vTransmitterJobInstitution.AMATIFreigabeURL = vSuccessResponse.CompletionAndResult.Completion.Url;
                                        // The release deadline.
                                        vTransmitterJobInstitution.AMATIFreigabeBisDatum = vSuccessResponse.CompletionAndResult.Completion.ExpiryDate;
                                        // Release required.
                                        vTransmitterJobInstitution.AMATIInstitutionMitFreigabe = true;
                                    }

                                    // A direct result overrides.
                                    if (vSuccessResponse.Result != null)
                                    {
                                        // The result key.
                                        vTransmitterJobInstitution.AMATIFreigabeKey = vSuccessResponse.Result.Credentials.Key;
                                        // The result password.
                                        vTransmitterJobInstitution.AMATIFreigabePasswort = vSuccessResponse.Result.Credentials.Password;
                                        // No release needed.
                                        vTransmitterJobInstitution.AMATIInstitutionMitFreigabe = false;
                                    }
                                }

                                // The stored entity with its generated ID.
                                AMAMOLOTransmitterJobInstitution vJobInstitutionNeu = AMADBLOTransmitterJobInstitution.Insert(pContextMandantLohn, vTransmitterJobInstitution);
                                // Saved before the messages are written.
                                pContextMandantLohn.SaveChanges();

                                // No messages without a returned entity.
                                if (vJobInstitutionNeu != null)
                                {
                                    // Success messages.
                                    if (vWorkingStateType.ItemElementName == ItemChoiceType2.Success)
                                    {
                                        // From the response state.
                                        InsertInstitutionMeldung(vJobInstitutionNeu, vLastResponseState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                    }
                                    else if (vWorkingStateType.ItemElementName == ItemChoiceType2.Error)
                                    {
                                        // From the fault state.
                                        InsertInstitutionMeldung(vJobInstitutionNeu, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                    }
                                }
                            }
                        }//Ende if (vJobInstitution != null)
                    }
                }
            }
            catch (Exception vE)
            {
                // Logged only, and the withholding tax pass still runs.
                AALGlobalLog.Write(TraceLevel.Error, vE.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Handles the withholding tax cantons of the status answer. Rows are matched by the canton
        /// cut from the institution ID reference, together with the withholding tax type. The state
        /// handling is the same as for the social insurances, including the release step.
        /// </summary>
        public static void VerarbeitungGetStatusInstitutionenQST(AOMandantLohnContextCore pContextMandantLohn, AMAMOLOTransmitterJobKopf pTransmitterJobKopf, PlausibleNotificationsType pPlausibleNotifications, DateTime pVerarbeitungsDatum)
        {
            // The fault state of the latest Error answer.
            FaultStateType vLastFaultState = null;
            // The response state of the latest Success answer.
            ResponseStateType vLastResponseState = null;

            try
            {
                // The same guard as in the other passes.
                if (pTransmitterJobKopf != null && pPlausibleNotifications != null && pPlausibleNotifications.JobState != null)
                {
                    // Withholding tax entries share the social insurance entry type.
                    List<WorkingStateMultiType> vListWorkingStateMultiType = new List<WorkingStateMultiType>();

                    if (pPlausibleNotifications.JobState.TaxAtSource != null)
                    {
                        // Appended in the order the server sent them.
                        vListWorkingStateMultiType.AddRange(new List<WorkingStateMultiType>(pPlausibleNotifications.JobState.TaxAtSource));
                    }

                    if (vListWorkingStateMultiType != null)
                    {
                        // One iteration per canton.
                        foreach (WorkingStateMultiType vWorkingStateMultiType in vListWorkingStateMultiType)
                        {
                            // The withholding tax canton is taken from the institution ID
                            // reference. The cut value is used both for the lookup and as
                            // AMATIKanton of a new row.
                            string vVersichererId = AOLOViewgen.IDRefQSTKantonCut(vWorkingStateMultiType.institutionIDRef);
                            // The lookup uses canton and type, so a canton also used by a tax
                            // office row is not confused with it.
                            AMAMOLOTransmitterJobInstitution vJobInstitution = AMADBLOTransmitterJobInstitution.SelectOne(pContextMandantLohn, pTransmitterJobKopf.AMAKJJahr, pTransmitterJobKopf.AMATKJobID, vVersichererId, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleQuellensteuerVerwaltung);

                            // An existing row is updated, and otherwise one is inserted.
                            if (vJobInstitution != null)
                            {
                                // The rules match the social insurance pass: existing rows change
                                // only while InVerarbeitung, and unknown ones are inserted for any
                                // of the four states.
                                if (vJobInstitution.AMATIGetStatusVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung && (
                                    vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Processing || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Ignored
                                    ))
                                {
                                    // The query date is refreshed.
                                    vJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;

                                    // Processing changes nothing else.
                                    if (vWorkingStateMultiType.ItemElementName != ItemChoiceType2.Processing)
                                    {
                                        // The error state.
                                        if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error)
                                        {
                                            // The cast assumes an ErrorResponseType item.
                                            ErrorResponseType vErrorResponse = (ErrorResponseType)vWorkingStateMultiType.Item;
                                            // The final error state.
                                            vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                                            // The end-user text.
                                            vJobInstitution.AMATIFehlermeldung = vErrorResponse.EndUserInformation;
                                            // The detail column is filled from the answer's error
                                            // information.
                                            vJobInstitution.AMATIFehlermeldungDetail = vErrorResponse.EndUserInformation;

                                            // The code is taken only when both levels are present.
                                            if (vErrorResponse.FaultInformation != null && vErrorResponse.FaultInformation.FaultState != null)
                                            {
                                                // The fault code as its description text.
                                                vJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorResponse.FaultInformation.FaultState.Code);
                                                // Remembered for the messages.
                                                vLastFaultState = vErrorResponse.FaultInformation.FaultState;
                                            }
                                        }
                                        else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Ignored)
                                        {
                                            // The final ignored state.
                                            vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert;
                                        }
                                        else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success)
                                        {
                                            // The general success type.
                                            SuccessResponseType vSuccessResponse = (SuccessResponseType)vWorkingStateMultiType.Item;
                                            // The response code.
                                            vJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vSuccessResponse.ResponseState.Code);
                                            // Remembered for the messages.
                                            vLastResponseState = vSuccessResponse.ResponseState;
                                            // The status is finished.
                                            vJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                                            // The withholding tax result goes through release or
                                            // query, unlike the tax offices.
                                            vJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich;

                                            // Release data when present.
                                            if (vSuccessResponse.CompletionAndResult != null)
                                            {
                                                // The release key.
                                                vJobInstitution.AMATIFreigabeKey = vSuccessResponse.CompletionAndResult.Credentials.Key;
                                                // The release password.
                                                vJobInstitution.AMATIFreigabePasswort = vSuccessResponse.CompletionAndResult.Credentials.Password;
                                                // The release address.
                                                vJobInstitution.AMATIFreigabeURL = vSuccessResponse.CompletionAndResult.Completion.Url;
                                                // The release deadline.
                                                vJobInstitution.AMATIFreigabeBisDatum = vSuccessResponse.CompletionAndResult.Completion.ExpiryDate;
                                                // Release required.
                                                vJobInstitution.AMATIInstitutionMitFreigabe = true;
                                            }

                                            // A direct result overrides.
                                            if (vSuccessResponse.Result != null)
                                            {
                                                // The result key.
                                                vJobInstitution.AMATIFreigabeKey = vSuccessResponse.Result.Credentials.Key;
                                                // The result password.
                                                vJobInstitution.AMATIFreigabePasswort = vSuccessResponse.Result.Credentials.Password;
                                                // No release needed.
                                                vJobInstitution.AMATIInstitutionMitFreigabe = false;
                                            }
                                        }
                                    }

                                    // The row is saved before its messages.
                                    AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, vJobInstitution, false);
                                    // Commits through the shared context.
                                    pContextMandantLohn.SaveChanges();

                                    // Success messages.
                                    if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success)
                                    {
                                        // From the response state.
                                        InsertInstitutionMeldung(vJobInstitution, vLastResponseState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                    }
                                    else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error)
                                    {
                                        // From the fault state.
                                        InsertInstitutionMeldung(vJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                    }
                                }
                            }
                            else
                            {
                                if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Processing || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success || vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Ignored)
                                {
                                    // A new withholding tax row.
                                    AMAMOLOTransmitterJobInstitution vTransmitterJobInstitution = new AMAMOLOTransmitterJobInstitution();
                                    // The header's year.
                                    vTransmitterJobInstitution.AMAKJJahr = pTransmitterJobKopf.AMAKJJahr;
                                    // The header's job ID.
                                    vTransmitterJobInstitution.AMATKJobID = pTransmitterJobKopf.AMATKJobID;
                                    // The type that the lookup above and the display name depend
                                    // on.
                                    vTransmitterJobInstitution.AMATIVersicherungsArt = (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleQuellensteuerVerwaltung;
                                    // The cut canton value becomes the key for later polls of this
                                    // job.
                                    vTransmitterJobInstitution.AMATIKanton = vVersichererId;
                                    // The first query date.
                                    vTransmitterJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;

                                    // The four states are mapped in turn.
                                    if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Ignored)
                                    {
                                        // Final.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert;
                                    }
                                    else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Processing)
                                    {
                                        // Still in processing.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                                    }
                                    else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error)
                                    {
                                        // The cast assumes an ErrorResponseType item.
                                        ErrorResponseType vErrorResponse = (ErrorResponseType)vWorkingStateMultiType.Item;
                                        // The final error state.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                                        // The end-user text.
                                        vTransmitterJobInstitution.AMATIFehlermeldung = vErrorResponse.EndUserInformation;
                                        // For new rows the detail column holds the detail text.
                                        vTransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorResponse.DetailInformation;

                                        // The code is taken only when both levels are present.
                                        if (vErrorResponse.FaultInformation != null && vErrorResponse.FaultInformation.FaultState != null)
                                        {
                                            // The fault code as its description text.
                                            vTransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorResponse.FaultInformation.FaultState.Code);
                                            // Remembered for the messages.
                                            vLastFaultState = vErrorResponse.FaultInformation.FaultState;
                                        }
                                    }
                                    else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success)
                                    {
                                        // The general success type.
                                        SuccessResponseType vSuccessResponse = (SuccessResponseType)vWorkingStateMultiType.Item;
                                        // The response code.
                                        vTransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vSuccessResponse.ResponseState.Code);
                                        // Remembered for the messages.
                                        vLastResponseState = vSuccessResponse.ResponseState;
                                        // The status is finished.
                                        vTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                                        // Release or query comes next.
                                        vTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich;

                                        // Release data when present.
                                        if (vSuccessResponse.CompletionAndResult != null)
                                        {
                                            // The release key.
                                            vTransmitterJobInstitution.AMATIFreigabeKey = vSuccessResponse.CompletionAndResult.Credentials.Key;
                                            // The release password.
                                            vTransmitterJobInstitution.AMATIFreigabePasswort = vSuccessResponse.CompletionAndResult.Credentials.Password;
                                            // The release address.
                                            vTransmitterJobInstitution.AMATIFreigabeURL = vSuccessResponse.CompletionAndResult.Completion.Url;
                                            // The release deadline.
                                            vTransmitterJobInstitution.AMATIFreigabeBisDatum = vSuccessResponse.CompletionAndResult.Completion.ExpiryDate;
                                            // Release required.
                                            vTransmitterJobInstitution.AMATIInstitutionMitFreigabe = true;
                                        }

                                        // A direct result overrides.
                                        if (vSuccessResponse.Result != null)
                                        {
                                            // The result key.
                                            vTransmitterJobInstitution.AMATIFreigabeKey = vSuccessResponse.Result.Credentials.Key;
                                            // The result password.
                                            vTransmitterJobInstitution.AMATIFreigabePasswort = vSuccessResponse.Result.Credentials.Password;
                                            // No release needed.
                                            vTransmitterJobInstitution.AMATIInstitutionMitFreigabe = false;
                                        }
                                    }

                                    // The stored entity with its ID.
                                    AMAMOLOTransmitterJobInstitution vJobInstitutionNeu = AMADBLOTransmitterJobInstitution.Insert(pContextMandantLohn, vTransmitterJobInstitution);
                                    // Saved before the messages are written.
                                    pContextMandantLohn.SaveChanges();

                                    // No messages without a returned entity.
                                    if (vJobInstitutionNeu != null)
                                    {
                                        // Success messages.
                                        if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Success)
                                        {
                                            // From the response state.
                                            InsertInstitutionMeldung(vJobInstitutionNeu, vLastResponseState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                        }
                                        else if (vWorkingStateMultiType.ItemElementName == ItemChoiceType2.Error)
                                        {
                                            // From the fault state.
                                            InsertInstitutionMeldung(vJobInstitutionNeu, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.DeklareSalaryAntwort);
                                        }
                                    }
                                }
                            }//Ende if (vJobInstitution != null)
                        }//Ende For Each (WorkingStateMultiType vWorkingStateMultiType in vListWorkingStateMultiType)
                    }
                }
            }
            catch (Exception vE)
            {
                // Logged only. This is the last pass, so control returns to the header method.
                AALGlobalLog.Write(TraceLevel.Error, vE.GetBaseException().ToString());
            }
        }
        #endregion

        #region Methoden GetResul

        /// <summary>
        /// The caller owns the context and the institution wrapper. This method updates both the
        /// stored row and the display fields of the wrapper.
        /// </summary>
        public static void VerarbeitungGetResultAlleInstitutionen(AOMandantLohnContextCore pContextMandantLohn, AOTransStrukELMJobInstitution pTransmitterJobInstitution, SalaryResultType pSalaryResultType, DateTime pVerarbeitungsDatum)
        {
            // Set only by an error answer that carries a fault state, and used for that answer's
            // messages.
            FaultStateType vLastFaultState = null;

            // Any exception, including casts that do not match, is logged. The row changes up to
            // that point are then not saved.
            try
            {
                // Without a wrapper or a result, nothing changes, not even the query date.
                if (pTransmitterJobInstitution != null && pSalaryResultType != null)
                {
                    // The inner row is checked only for this reset. The code below uses it without
                    // checking again.
                    if (pTransmitterJobInstitution.TransmitterJobInstitution != null)
                    {
                        // The expected availability is cleared at the start of every result query.
                        // Only a processing answer that carries a date sets it again, so an old
                        // date never remains.
                        pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = null;
                    }

                    // Each branch accepts the full and the reduced result type and casts both to
                    // the full type. This works only while the reduced type can be assigned to the
                    // full one.
                    if (pSalaryResultType.Item.GetType() == typeof(AHVAVSSalaryResultType) || pSalaryResultType.Item.GetType() == typeof(AHVAVSReducedSalaryResultType))
                    {
                        // The reduced variant is cast to the full type.
                        AHVAVSSalaryResultType vAHVAVSSalaryResultType = (AHVAVSSalaryResultType)pSalaryResultType.Item;
                        // Infos are stored whatever the outcome turns out to be.
                        if (vAHVAVSSalaryResultType.Info != null)
                        {
                            // The array is copied into a list, as InsertListInstitutionMeldung
                            // expects.
                            List<NotificationType1> vListInfo = new List<NotificationType1>(vAHVAVSSalaryResultType.Info);
                            // Infos and warnings of the result are stored for every outcome,
                            // before the outcome itself is evaluated.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Warnings are stored after the infos.
                        if (vAHVAVSSalaryResultType.Warning != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListWarning = new List<NotificationType1>(vAHVAVSSalaryResultType.Warning);
                            // Each warning gets its own row, with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // The choice element decides the result status. NotSupported,
                        // CompletionReleaseIsMissing, Processing, Error and Success each map to their own
                        // status value.
                        if (vAHVAVSSalaryResultType.ItemElementName == ItemChoiceType4.NotSupported)
                        {
                            // The institution does not support a result. The status converter
                            // shows this as not supported.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NotSupported;
                        }
                        else if (vAHVAVSSalaryResultType.ItemElementName == ItemChoiceType4.CompletionReleaseIsMissing)
                        {
                            // A missing release maps to ResponseStateErhalten, which brings back
                            // the release button and the action text on the header.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten;
                        }
                        else if (vAHVAVSSalaryResultType.ItemElementName == ItemChoiceType4.Processing)
                        {
                            // Still in processing on the institution's side.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                            // The direct cast gives null for a null item, and the next check
                            // handles that.
                            AHVAVSProcessingType vAHVAVSProcessingType = (AHVAVSProcessingType)vAHVAVSSalaryResultType.Item;
                            // The date is taken only when the answer marks it as specified.
                            if (vAHVAVSProcessingType != null && vAHVAVSProcessingType.ExpectedAvailabilitySpecified)
                            {
                                // Shown in the status text as the expected availability.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = vAHVAVSProcessingType.ExpectedAvailability;
                            }
                        }
                        else if (vAHVAVSSalaryResultType.ItemElementName == ItemChoiceType4.Error)
                        {
                            // The cast assumes an ErrorResponseType item.
                            ErrorResponseType vErrorType = (ErrorResponseType)vAHVAVSSalaryResultType.Item;
                            // The error status offers the repeat and waive buttons.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                            // Only an error answer writes the end-user text. Other outcomes keep
                            // the stored text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = vErrorType.EndUserInformation;
                            // The detail text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorType.DetailInformation;

                            // The code and the messages require both levels.
                            if (vErrorType.FaultInformation != null && vErrorType.FaultInformation.FaultState != null)
                            {
                                // The fault code as its description text.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorType.FaultInformation.FaultState.Code);
                                // Passed to the message insert.
                                vLastFaultState = vErrorType.FaultInformation.FaultState;

                                // Error messages are stored only when a fault state is present.
                                // Without one, only the end user and detail texts end up on the
                                // row.
                                InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                            }
                        }
                        else if (vAHVAVSSalaryResultType.ItemElementName == ItemChoiceType4.Success)
                        {
                            // The AHV success type carries the person data.
                            AHVAVSSuccessType vAHVAVSSuccessType = (AHVAVSSuccessType)vAHVAVSSalaryResultType.Item;
                            // OK enables the result view and, with proof data, the AHV print.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                            // Only the AHV and withholding tax successes carry further data. For
                            // the other institutions, success only sets the status to OK.
                            VerarbeitungGetResultSuccessAHV(pContextMandantLohn, pTransmitterJobInstitution, vAHVAVSSuccessType);

                        }
                    }
                    else if (pSalaryResultType.Item.GetType() == typeof(UVGLAASalaryResultType) || pSalaryResultType.Item.GetType() == typeof(UVGLAAReducedSalaryResultType))
                    {
                        // The reduced variant is cast to the full type.
                        UVGLAASalaryResultType vUVGLAASalaryResultType = (UVGLAASalaryResultType)pSalaryResultType.Item;
                        // Infos first.
                        if (vUVGLAASalaryResultType.Info != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListInfo = new List<NotificationType1>(vUVGLAASalaryResultType.Info);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Then warnings.
                        if (vUVGLAASalaryResultType.Warning != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListWarning = new List<NotificationType1>(vUVGLAASalaryResultType.Warning);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Not supported.
                        if (vUVGLAASalaryResultType.ItemElementName == ItemChoiceType5.NotSupported)
                        {
                            // Shown as not supported.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NotSupported;
                        }
                        else if (vUVGLAASalaryResultType.ItemElementName == ItemChoiceType5.CompletionReleaseIsMissing)
                        {
                            // A release is missing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten;
                        }
                        else if (vUVGLAASalaryResultType.ItemElementName == ItemChoiceType5.Processing)
                        {
                            // Still in processing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                            // A null item casts to null and is skipped.
                            UVGLAAProcessingType vUVGLAAProcessingType = (UVGLAAProcessingType)vUVGLAASalaryResultType.Item;
                            // Only a specified date is taken.
                            if (vUVGLAAProcessingType != null && vUVGLAAProcessingType.ExpectedAvailabilitySpecified)
                            {
                                // The expected availability.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = vUVGLAAProcessingType.ExpectedAvailability;
                            }
                        }
                        else if (vUVGLAASalaryResultType.ItemElementName == ItemChoiceType5.Error)
                        {
                            // The cast assumes an ErrorResponseType item.
                            ErrorResponseType vErrorType = (ErrorResponseType)vUVGLAASalaryResultType.Item;
                            // The error status.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                            // The end-user text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = vErrorType.EndUserInformation;
                            // The detail text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorType.DetailInformation;

                            // Both levels are needed.
                            if (vErrorType.FaultInformation != null && vErrorType.FaultInformation.FaultState != null)
                            {
                                // The fault code as its description text.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorType.FaultInformation.FaultState.Code);
                                // Passed to the message insert.
                                vLastFaultState = vErrorType.FaultInformation.FaultState;

                                // Stored with the result source type.
                                InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                            }
                        }
                        else if (vUVGLAASalaryResultType.ItemElementName == ItemChoiceType5.Success)
                        {
                            // A success only sets OK. The answer's content is not stored.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                        }
                    }
                    else if (pSalaryResultType.Item.GetType() == typeof(UVGZLAACSalaryResultType) || pSalaryResultType.Item.GetType() == typeof(UVGZLAACReducedSalaryResultType))
                    {
                        // The reduced variant is cast to the full type.
                        UVGZLAACSalaryResultType vUVGZLAACSalaryResultType = (UVGZLAACSalaryResultType)pSalaryResultType.Item;
                        // Infos first.
                        if (vUVGZLAACSalaryResultType.Info != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListInfo = new List<NotificationType1>(vUVGZLAACSalaryResultType.Info);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Then warnings.
                        if (vUVGZLAACSalaryResultType.Warning != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListWarning = new List<NotificationType1>(vUVGZLAACSalaryResultType.Warning);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Not supported.
                        if (vUVGZLAACSalaryResultType.ItemElementName == ItemChoiceType6.NotSupported)
                        {
                            // Shown as not supported.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NotSupported;
                        }
                        else if (vUVGZLAACSalaryResultType.ItemElementName == ItemChoiceType6.CompletionReleaseIsMissing)
                        {
                            // A release is missing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten;
                        }
                        else if (vUVGZLAACSalaryResultType.ItemElementName == ItemChoiceType6.Processing)
                        {
                            // Still in processing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                            // A null item casts to null.
                            UVGZLAACProcessingType vUVGZLAACProcessingType = (UVGZLAACProcessingType)vUVGZLAACSalaryResultType.Item;
                            // Only a specified date is taken.
                            if (vUVGZLAACProcessingType != null && vUVGZLAACProcessingType.ExpectedAvailabilitySpecified)
                            {
                                // The expected availability.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = vUVGZLAACProcessingType.ExpectedAvailability;
                            }
                        }
                        else if (vUVGZLAACSalaryResultType.ItemElementName == ItemChoiceType6.Error)
                        {
                            // The cast assumes an ErrorResponseType item.
                            ErrorResponseType vErrorType = (ErrorResponseType)vUVGZLAACSalaryResultType.Item;
                            // The error status.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                            // The end-user text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = vErrorType.EndUserInformation;
                            // The detail text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorType.DetailInformation;

                            // Both levels are needed.
                            if (vErrorType.FaultInformation != null && vErrorType.FaultInformation.FaultState != null)
                            {
                                // The fault code as its description text.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorType.FaultInformation.FaultState.Code);
                                // Passed to the message insert.
                                vLastFaultState = vErrorType.FaultInformation.FaultState;

                                // Stored with the result source type.
                                InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                            }
                        }
                        else if (vUVGZLAACSalaryResultType.ItemElementName == ItemChoiceType6.Success)
                        {
                            // Success sets OK only.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                        }
                    }
                    else if (pSalaryResultType.Item.GetType() == typeof(KTGAMCSalaryResultType) || pSalaryResultType.Item.GetType() == typeof(KTGAMCReducedSalaryResultType))
                    {
                        // The reduced variant is cast to the full type.
                        KTGAMCSalaryResultType vKTGAMCSalaryResultType = (KTGAMCSalaryResultType)pSalaryResultType.Item;
                        // Infos first.
                        if (vKTGAMCSalaryResultType.Info != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListInfo = new List<NotificationType1>(vKTGAMCSalaryResultType.Info);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Then warnings.
                        if (vKTGAMCSalaryResultType.Warning != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListWarning = new List<NotificationType1>(vKTGAMCSalaryResultType.Warning);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Not supported.
                        if (vKTGAMCSalaryResultType.ItemElementName == ItemChoiceType7.NotSupported)
                        {
                            // Shown as not supported.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NotSupported;
                        }
                        else if (vKTGAMCSalaryResultType.ItemElementName == ItemChoiceType7.CompletionReleaseIsMissing)
                        {
                            // A release is missing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten;
                        }
                        else if (vKTGAMCSalaryResultType.ItemElementName == ItemChoiceType7.Processing)
                        {
                            // Still in processing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                            // A null item casts to null.
                            KTGAMCProcessingType vKTGAMCProcessingType = (KTGAMCProcessingType)vKTGAMCSalaryResultType.Item;
                            // Only a specified date is taken.
                            if (vKTGAMCProcessingType != null && vKTGAMCProcessingType.ExpectedAvailabilitySpecified)
                            {
                                // The expected availability.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = vKTGAMCProcessingType.ExpectedAvailability;
                            }
                        }
                        else if (vKTGAMCSalaryResultType.ItemElementName == ItemChoiceType7.Error)
                        {
                            // The cast assumes an ErrorResponseType item.
                            ErrorResponseType vErrorType = (ErrorResponseType)vKTGAMCSalaryResultType.Item;
                            // The error status.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                            // The end-user text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = vErrorType.EndUserInformation;
                            // The detail text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorType.DetailInformation;

                            // Both levels are needed.
                            if (vErrorType.FaultInformation != null && vErrorType.FaultInformation.FaultState != null)
                            {
                                // The fault code as its description text.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorType.FaultInformation.FaultState.Code);
                                // Passed to the message insert.
                                vLastFaultState = vErrorType.FaultInformation.FaultState;

                                // Stored with the result source type.
                                InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                            }
                        }
                        else if (vKTGAMCSalaryResultType.ItemElementName == ItemChoiceType7.Success)
                        {
                            // Success sets OK only.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                        }
                    }
                    else if (pSalaryResultType.Item.GetType() == typeof(BVGLPPSalaryResultType) || pSalaryResultType.Item.GetType() == typeof(BVGLPPReducedSalaryResultType))
                    {
                        // The BVG result stores only infos and warnings. Its result status is not
                        // changed here and keeps whatever value it had before.
                        BVGLPPSalaryResultType vBVGLPPSalaryResultType = (BVGLPPSalaryResultType)pSalaryResultType.Item;
                        // Infos are stored when present.
                        if (vBVGLPPSalaryResultType.Info != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListInfo = new List<NotificationType1>(vBVGLPPSalaryResultType.Info);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Warnings are stored when present.
                        if (vBVGLPPSalaryResultType.Warning != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListWarning = new List<NotificationType1>(vBVGLPPSalaryResultType.Warning);
                            // Stored with the result source type. Nothing else changes for this
                            // institution.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }
                    }
                    else if (pSalaryResultType.Item.GetType() == typeof(FAKCAFSalaryResultType) || pSalaryResultType.Item.GetType() == typeof(FAKCAFReducedSalaryResultType))
                    {
                        // The reduced variant is cast to the full type.
                        FAKCAFSalaryResultType vFAKCAFSalaryResultType = (FAKCAFSalaryResultType)pSalaryResultType.Item;
                        // Infos first.
                        if (vFAKCAFSalaryResultType.Info != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListInfo = new List<NotificationType1>(vFAKCAFSalaryResultType.Info);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Then warnings.
                        if (vFAKCAFSalaryResultType.Warning != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListWarning = new List<NotificationType1>(vFAKCAFSalaryResultType.Warning);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Not supported.
                        if (vFAKCAFSalaryResultType.ItemElementName == ItemChoiceType8.NotSupported)
                        {
                            // Shown as not supported.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NotSupported;
                        }
                        else if (vFAKCAFSalaryResultType.ItemElementName == ItemChoiceType8.CompletionReleaseIsMissing)
                        {
                            // A release is missing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten;
                        }
                        else if (vFAKCAFSalaryResultType.ItemElementName == ItemChoiceType8.Processing)
                        {
                            // Still in processing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                            // A null item casts to null.
                            FAKCAFProcessingType vFAKCAFProcessingType = (FAKCAFProcessingType)vFAKCAFSalaryResultType.Item;
                            // Only a specified date is taken.
                            if (vFAKCAFProcessingType != null && vFAKCAFProcessingType.ExpectedAvailabilitySpecified)
                            {
                                // The expected availability.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = vFAKCAFProcessingType.ExpectedAvailability;
                            }
                        }
                        else if (vFAKCAFSalaryResultType.ItemElementName == ItemChoiceType8.Error)
                        {
                            // The cast assumes an ErrorResponseType item.
                            ErrorResponseType vErrorType = (ErrorResponseType)vFAKCAFSalaryResultType.Item;
                            // The error status.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                            // The end-user text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = vErrorType.EndUserInformation;
                            // The detail text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorType.DetailInformation;

                            // Both levels are needed.
                            if (vErrorType.FaultInformation != null && vErrorType.FaultInformation.FaultState != null)
                            {
                                // The fault code as its description text.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorType.FaultInformation.FaultState.Code);
                                // Passed to the message insert.
                                vLastFaultState = vErrorType.FaultInformation.FaultState;

                                // Stored with the result source type.
                                InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                            }
                        }
                        else if (vFAKCAFSalaryResultType.ItemElementName == ItemChoiceType8.Success)
                        {
                            // Success sets OK only.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                        }
                    }
                    else if (pSalaryResultType.Item.GetType() == typeof(StatisticSalaryResultType) || pSalaryResultType.Item.GetType() == typeof(StatisticReducedSalaryResultType))
                    {
                        // The reduced variant is cast to the full type.
                        StatisticSalaryResultType vStatisticSalaryResultType = (StatisticSalaryResultType)pSalaryResultType.Item;
                        // Infos first.
                        if (vStatisticSalaryResultType.Info != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListInfo = new List<NotificationType1>(vStatisticSalaryResultType.Info);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Then warnings.
                        if (vStatisticSalaryResultType.Warning != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListWarning = new List<NotificationType1>(vStatisticSalaryResultType.Warning);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Statistics and withholding tax are told apart by the runtime type of
                        // Item and not by a choice enum. An exact type match is needed, so a
                        // derived type falls through every branch.
                        if (vStatisticSalaryResultType.Item.GetType() == typeof(ResultStateBaseType))
                        {
                            // A plain result state means data has been received and a release is
                            // still outstanding.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten;
                        }
                        else if (vStatisticSalaryResultType.Item.GetType() == typeof(StatisticProcessingType))
                        {
                            // Still in processing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                            // The cast is safe after the exact type test.
                            StatisticProcessingType vStatisticProcessingType = (StatisticProcessingType)vStatisticSalaryResultType.Item;
                            // Only a specified date is taken.
                            if (vStatisticProcessingType != null && vStatisticProcessingType.ExpectedAvailabilitySpecified)
                            {
                                // The expected availability.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = vStatisticProcessingType.ExpectedAvailability;
                            }
                        }
                        else if (vStatisticSalaryResultType.Item.GetType() == typeof(ErrorResponseType))
                        {
                            // The cast is safe after the exact type test.
                            ErrorResponseType vErrorType = (ErrorResponseType)vStatisticSalaryResultType.Item;
                            // The error status.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                            // The end-user text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = vErrorType.EndUserInformation;
                            // The detail text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorType.DetailInformation;

                            // Both levels are needed.
                            if (vErrorType.FaultInformation != null && vErrorType.FaultInformation.FaultState != null)
                            {
                                // The fault code as its description text.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorType.FaultInformation.FaultState.Code);
                                // Passed to the message insert on the next line.
                                vLastFaultState = vErrorType.FaultInformation.FaultState;
                                // Stored with the result source type.
                                InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                            }
                        }
                        else if (vStatisticSalaryResultType.Item.GetType() == typeof(StatisticSuccessType))
                        {
                            // Success sets OK only.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                        }
                    }
                    else if (pSalaryResultType.Item.GetType() == typeof(TaxAtSourceSalaryResultType) || pSalaryResultType.Item.GetType() == typeof(TaxAtSourceReducedSalaryResultType))
                    {
                        // The reduced variant is cast to the full type.
                        TaxAtSourceSalaryResultType vTaxAtSourceSalaryResultType = (TaxAtSourceSalaryResultType)pSalaryResultType.Item;
                        // Infos first.
                        if (vTaxAtSourceSalaryResultType.Info != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListInfo = new List<NotificationType1>(vTaxAtSourceSalaryResultType.Info);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // Then warnings.
                        if (vTaxAtSourceSalaryResultType.Warning != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListWarning = new List<NotificationType1>(vTaxAtSourceSalaryResultType.Warning);
                            // Stored with the result source type.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                        }

                        // The minimal result state means data has been received and a release is
                        // still outstanding.
                        if (vTaxAtSourceSalaryResultType.Item.GetType() == typeof(TaxAtSourceMinimalResultStateType))
                        {
                            // Brings back the release button.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten;
                        }
                        else if (vTaxAtSourceSalaryResultType.Item.GetType() == typeof(TaxAtSourceProcessingType))
                        {
                            // Still in processing.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung;
                            // The cast is safe after the exact type test.
                            TaxAtSourceProcessingType vTaxAtSourceProcessingType = (TaxAtSourceProcessingType)vTaxAtSourceSalaryResultType.Item;
                            // Only a specified date is taken.
                            if (vTaxAtSourceProcessingType != null && vTaxAtSourceProcessingType.ExpectedAvailabilitySpecified)
                            {
                                // The expected availability.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit = vTaxAtSourceProcessingType.ExpectedAvailability;
                            }
                        }
                        else if (vTaxAtSourceSalaryResultType.Item.GetType() == typeof(ErrorResponseType))
                        {
                            // The cast is safe after the exact type test.
                            ErrorResponseType vErrorType = (ErrorResponseType)vTaxAtSourceSalaryResultType.Item;
                            // The error status.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler;
                            // The end-user text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung = vErrorType.EndUserInformation;
                            // The detail text.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail = vErrorType.DetailInformation;

                            // Both levels are needed.
                            if (vErrorType.FaultInformation != null && vErrorType.FaultInformation.FaultState != null)
                            {
                                // The fault code as its description text.
                                pTransmitterJobInstitution.TransmitterJobInstitution.AMATIResponseFaultCode = AOUTools.EnumToDescription(vErrorType.FaultInformation.FaultState.Code);
                                // Passed to the message insert.
                                vLastFaultState = vErrorType.FaultInformation.FaultState;
                                // Stored with the result source type.
                                InsertInstitutionMeldung(pTransmitterJobInstitution.TransmitterJobInstitution, vLastFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp.ResoultAntwostOderFehler);
                            }
                        }
                        else if (vTaxAtSourceSalaryResultType.Item.GetType() == typeof(TaxAtSourceResultSuccessType))
                        {
                            // The success type with the person data.
                            TaxAtSourceResultSuccessType vTaxAtSourceResultSuccessType = (TaxAtSourceResultSuccessType)vTaxAtSourceSalaryResultType.Item;
                            // OK is set before the person rows are written, so a failure there
                            // still leaves the status OK.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus = (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK;
                            // The person rows are written before the row update at the end of the
                            // method, through the same caller context.
                            VerarbeitungGetResultSuccessQST(pContextMandantLohn, pTransmitterJobInstitution, vTaxAtSourceResultSuccessType);
                        }
                    }

                    // The query date is set on both the wrapper and the row, so that the screen
                    // and the database agree without a reload.
                    pTransmitterJobInstitution.LetzteStatusAbfragesDatum = pVerarbeitungsDatum;
                    // Set on the row, which the update below saves.
                    pTransmitterJobInstitution.TransmitterJobInstitution.AMATILetzteStatusAbfrageDatum = pVerarbeitungsDatum;

                    // The wrapper mirrors the stored error texts, which the branches above may
                    // have just replaced.
                    pTransmitterJobInstitution.Fehlermeldung = pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldung;
                    // Both the wrapper and the row now hold the same detail text.
                    pTransmitterJobInstitution.FehlermeldungDetail = pTransmitterJobInstitution.TransmitterJobInstitution.AMATIFehlermeldungDetail;

                    // This save also persists the changes made in VerarbeitungGetResultSuccessAHV,
                    // which updates the row without saving it.
                    AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, false);
                    // A failing save throws into the catch, and the wrapper's display fields below
                    // are then not refreshed.
                    pContextMandantLohn.SaveChanges();

                    // The message flags are read back from the database after all inserts. They
                    // therefore include messages from earlier queries as well as from this one.
                    if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehlermeldung) > 0)
                    {
                        // At least one error message is stored for this institution.
                        pTransmitterJobInstitution.JobMeldungenFehlerVorhanden = true;
                    }
                    else
                    {
                        // Reset explicitly, so the wrapper does not keep an old true.
                        pTransmitterJobInstitution.JobMeldungenFehlerVorhanden = false;
                    }

                    // The same count query, for warnings.
                    if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung) > 0)
                    {
                        // At least one warning is stored.
                        pTransmitterJobInstitution.JobMeldungenWarnungVorhanden = true;
                    }
                    else
                    {
                        // No warnings are stored.
                        pTransmitterJobInstitution.JobMeldungenWarnungVorhanden = false;
                    }

                    // The same count query, for infos.
                    if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information) > 0)
                    {
                        // At least one info is stored.
                        pTransmitterJobInstitution.JobMeldungenInfoVorhanden = true;
                    }
                    else
                    {
                        // No infos are stored.
                        pTransmitterJobInstitution.JobMeldungenInfoVorhanden = false;
                    }

                    // The status text and all button flags are recomputed from the updated row, so
                    // the screen matches the new state without reloading the list.
                    pTransmitterJobInstitution.Statusmeldung = TransmitterVerarbeitungsstatusConverter(pTransmitterJobInstitution.TransmitterJobInstitution);
                    // The release button, from the row's status pair.
                    pTransmitterJobInstitution.ShowFreigebenButton = ShowInstitutionFreigebenButton(pTransmitterJobInstitution.TransmitterJobInstitution);
                    // The result query button.
                    pTransmitterJobInstitution.ShowResultatsabfrageButton = ShowInstitutionResultatsabfrageButton(pTransmitterJobInstitution.TransmitterJobInstitution);
                    // The waive button.
                    pTransmitterJobInstitution.ShowResultatsabfrageVerzichtenButton = ShowInstitutionResultatsabfrageVerzichtenButton(pTransmitterJobInstitution.TransmitterJobInstitution);
                    // The AHV print button.
                    pTransmitterJobInstitution.ShowDruckAuswertungButton = ShowDruckAuswertungButton(pTransmitterJobInstitution.TransmitterJobInstitution);
                    // The withholding tax print button.
                    pTransmitterJobInstitution.ShowDruckResultatButton = ShowDruckQSTResultButton(pTransmitterJobInstitution.TransmitterJobInstitution);
                    // The further-processing button. It opens its own database context for its
                    // check.
                    pTransmitterJobInstitution.ShowWeiterverarbeitungButton = ShowWeiterverarbeitungButton(pTransmitterJobInstitution.TransmitterJobInstitution);
                    // The result view button.
                    pTransmitterJobInstitution.ShowResultatAnzeigeButton = ShowResultatAnzeigenButton(pTransmitterJobInstitution.TransmitterJobInstitution);

                    // The button reads "result query" only while the release is still pending.
                    // Every other state offers a repeated query instead.
                    if (pTransmitterJobInstitution.TransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich)
                    {
                        // The first query.
                        pTransmitterJobInstitution.ResultatsabfrageButtonText = AOResource.BUT_Resultatsabfrage;
                    }
                    else
                    {
                        // Every other state offers a repeated query.
                        pTransmitterJobInstitution.ResultatsabfrageButtonText = AOResource.BUT_Erneute_Resultatsabfrage;
                    }

                    // The button texts are fixed and independent of the institution. Whether a
                    // button is visible is decided only by the Show flags above.
                    pTransmitterJobInstitution.DruckAuswertungButtonText = AOResource.BUT_Druck_AHV_Verscherungsnachweis;
                    // The withholding tax print caption.
                    pTransmitterJobInstitution.DruckResultatButtonText = AOResource.BUT_Druck_Antwort_KSTV;
                    // The further-processing caption.
                    pTransmitterJobInstitution.WeiterverarbeitungButtonText = AOResource.BUT_Weiterverarbeitung;
                }
            }
            catch (Exception exp)
            {
                // Only the log records a failure. The caller's wrapper may then be partly updated.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Decides from the AHV success answer whether any person carries a proof of insurance, and
        /// sets the flag that enables the AHV print. The row is updated in the caller's context,
        /// and the caller saves it.
        /// </summary>
        private static void VerarbeitungGetResultSuccessAHV(AOMandantLohnContextCore pContextMandantLohn, AOTransStrukELMJobInstitution pTransmitterJobInstitution, AHVAVSSuccessType pAHVAVSSuccessType)
        {
            // Exceptions are logged, and the caller continues with its own save.
            try
            {
                // Without a success object the flag is left as it was.
                if (pTransmitterJobInstitution != null && pTransmitterJobInstitution.TransmitterJobInstitution != null && pAHVAVSSuccessType != null)
                {
                    // The flag is reset first, so a result without persons or without proof of
                    // insurance clears an earlier true.
                    pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = false;

                    // Only item counts of 1 and 3 are handled. A count of 1 carries no person
                    // list, and any other count leaves the flag false.
                    if (pAHVAVSSuccessType.Items != null && pAHVAVSSuccessType.Items.Count() != 0)
                    {
                        // A single item carries no person list, so the flag stays false.
                        if (pAHVAVSSuccessType.Items != null && pAHVAVSSuccessType.Items.Count() == 1)
                        {
                            //Nichts mehr machen!
                        }
                        else if (pAHVAVSSuccessType.Items != null && pAHVAVSSuccessType.Items.Count() == 3)
                        {
                            // Set false again before the person list is examined.
                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = false;

                            // With three items, the person list is expected at index 1. If another
                            // type is found there, the flag stays false.
                            if (pAHVAVSSuccessType.Items[1].GetType() == typeof(AHVAVSPersonsType))
                            {
                                // The cast is safe after the exact type test.
                                AHVAVSPersonsType vAHVAVSPersonsType = (AHVAVSPersonsType)pAHVAVSSuccessType.Items[1];
                                // Null or empty person lists leave the flag false.
                                if (vAHVAVSPersonsType != null && vAHVAVSPersonsType.Person != null && vAHVAVSPersonsType.Person.Count() > 0)
                                {
                                    // A list copy for the LINQ count below.
                                    List<AHVAVSPersonType> vListAHVAVSPersonType = vAHVAVSPersonsType.Person.ToList();
                                    // The check repeats the one above on the copy.
                                    if (vListAHVAVSPersonType != null && vListAHVAVSPersonType.Count > 0)
                                    {
                                        // One person with a proof of insurance is enough to offer
                                        // the AHV print.
                                        int vAnzahlVersicherungsnachweis = vListAHVAVSPersonType.Where(w => w.ProofOfInsurance != null).Count();
                                        // Example: three persons, one of them with a proof, give a
                                        // count of 1, and the flag becomes true.
                                        if (vAnzahlVersicherungsnachweis > 0)
                                            pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = true;
                                    }
                                }
                            }

                            // The update is not saved here. The caller's SaveChanges after the
                            // return writes it.
                            AMADBLOTransmitterJobInstitution.Update(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution, false);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Logged only. The caller's update still saves whatever flag value was reached.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Turns the withholding tax success answer into person rows: one per canton entry and
        /// correction kind, for persons whose salary entries carry corrections. It also sets the
        /// proof flag that the print button checks. All rows are inserted in one call at the end,
        /// through the caller's context.
        /// </summary>
        private static void VerarbeitungGetResultSuccessQST(AOMandantLohnContextCore pContextMandantLohn, AOTransStrukELMJobInstitution pTransmitterJobInstitution, TaxAtSourceResultSuccessType pQSTSuccessType)
        {
            // Rows are collected first and written together at the end. An exception partway
            // through loses the whole list, while earlier state changes on the row are kept.
            List<AMAMOLOTransmitterJobInstQSTResultPers> vListInsert = new List<AMAMOLOTransmitterJobInstQSTResultPers>();

            // The try covers everything. On failure only the log records it, and the caller goes
            // on.
            try
            {
                // A missing wrapper or an empty item list leaves everything unchanged, including
                // the proof flag.
                if (pTransmitterJobInstitution != null && pQSTSuccessType != null && pQSTSuccessType.Items != null && pQSTSuccessType.Items.Count() != 0)
                {
                    // A single item counts as a result without further data. The proof flag is
                    // also used for withholding tax and is what the print button in
                    // ShowDruckQSTResultButton checks.
                    if (pQSTSuccessType.Items != null && pQSTSuccessType.Items.Count() == 1)
                    {
                        //Nichts mehr machen!
                        pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = true;
                    }
                    else if (pQSTSuccessType.Items != null && pQSTSuccessType.Items.Count() == 3)
                    {
                        // With three items the flag is first cleared and set again only when
                        // persons are found.
                        pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = false;

                        // The person list is expected as the middle item.
                        if (pQSTSuccessType.Items[1].GetType() == typeof(TaxAtSourcePersonsType))
                        {
                            // The cast is safe after the exact type test.
                            TaxAtSourcePersonsType vTaxAtSourcePersonsType = (TaxAtSourcePersonsType)pQSTSuccessType.Items[1];
                            // Null or empty person lists leave the flag false and write no rows.
                            if (vTaxAtSourcePersonsType != null && vTaxAtSourcePersonsType.Person != null && vTaxAtSourcePersonsType.Person.Count() > 0)
                            {
                                // A list copy for the loop.
                                List<TaxAtSourcePersonType> vListTaxAtSourcePersonType = vTaxAtSourcePersonsType.Person.ToList();
                                // The check repeats the one above on the copy.
                                if (vListTaxAtSourcePersonType != null && vListTaxAtSourcePersonType.Count > 0)
                                {
                                    // The flag is set before any row is built, so it stays true
                                    // even if the row building fails.
                                    pTransmitterJobInstitution.TransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden = true;

                                    // Person rows hang on the job detail of the declaration.
                                    // Without that detail, nothing is collected, though the flag
                                    // is already set to true.
                                    AMAMOLOTransmitterJobDetail vTransmitterJobDetail = AMADBLOTransmitterJobDetail.SelectLohnmeldungResult(pContextMandantLohn, pTransmitterJobInstitution.TransmitterJobInstitution.AMAKJJahr, pTransmitterJobInstitution.TransmitterJobInstitution.AMATKJobID, pTransmitterJobInstitution.TransmitterJobInstitution.AMATIJobInstitutionID);
                                    // Without a job detail no person rows are built.
                                    if (vTransmitterJobDetail != null)
                                    {
                                        // One base row per person, copied per canton below.
                                        foreach (TaxAtSourcePersonType vTaxAtSourcePersonType in vListTaxAtSourcePersonType)
                                        {
                                            // The base row holds the fields shared by all canton
                                            // entries of this person.
                                            AMAMOLOTransmitterJobInstQSTResultPers mResultPers = new AMAMOLOTransmitterJobInstQSTResultPers();
                                            // The year comes from the job detail, not from the
                                            // institution.
                                            mResultPers.AMAKJJahr = vTransmitterJobDetail.AMAKJJahr;
                                            // The job ID from the job detail.
                                            mResultPers.AMATKJobID = vTransmitterJobDetail.AMATKJobID;
                                            // The job detail ID ties the person rows to the
                                            // declaration's result.
                                            mResultPers.AMATDJobDetailID = vTransmitterJobDetail.AMATDJobDetailID;
                                            // Every person row starts as "answer received, still
                                            // to be processed". Only the check further down can
                                            // move it to completed.
                                            mResultPers.AMATRPStatusErledigt = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.NichtErledigt;
                                            // The raw employee number as sent.
                                            mResultPers.AMATRPXMLEmployeeNumber = vTaxAtSourcePersonType.EmployeeNumber;

                                            // An empty insurance identification marks the number
                                            // as unknown. Otherwise the item's text becomes the
                                            // social security number.
                                            if (vTaxAtSourcePersonType.SocialInsuranceIdentification.Item.GetType() == typeof(EmptyType1))
                                            {
                                                // Marks the number as unknown instead of storing an
                                                // empty value.
                                                mResultPers.AMATRPVersicherungsNrUnbekannt = true;
                                            }
                                            else
                                            {
                                                // The item's ToString becomes the stored number.
                                                mResultPers.AMATRPSozialversicherungsNr = vTaxAtSourcePersonType.SocialInsuranceIdentification.Item.ToString();
                                            }

                                            // The employee number string holds both the personnel
                                            // number and an internal employee ID, which are
                                            // extracted separately. The ID is stored only when it
                                            // is numeric.
                                            string vPersNrAusString = AOLOViewgenShared.GetPersNrAusPersonalNrString(vTaxAtSourcePersonType.EmployeeNumber).ToString();
                                            // The personnel number part, stored as text.
                                            mResultPers.AMATRPPersonalNummer = vPersNrAusString;
                                            // The ID part, checked next before it is stored.
                                            string vIDAusString = AOLOViewgen.GetIDAusPersonalNrString(vTaxAtSourcePersonType.EmployeeNumber).ToString();

                                            // A non-numeric or empty ID leaves the employee link
                                            // unset.
                                            if (!string.IsNullOrEmpty(vIDAusString) && AALGlobal.IsNumeric(vIDAusString))
                                            {
                                                // This links the row to the employee.
                                                mResultPers.AMAMIMitarbeiterID = Convert.ToInt32(vIDAusString);
                                            }

                                            // The last name as sent.
                                            mResultPers.AMATRPName = vTaxAtSourcePersonType.Lastname;
                                            // The first name as sent.
                                            mResultPers.AMATRPVorname = vTaxAtSourcePersonType.Firstname;                                            

                                            // The sex is stored only when the answer marks it as
                                            // specified.
                                            if (vTaxAtSourcePersonType.SexSpecified)
                                            {
                                                // The enum member name is stored as text.
                                                mResultPers.AMATRPGeschlecht = vTaxAtSourcePersonType.Sex.ToString();
                                            }

                                            // The birth date is stored only when specified.
                                            if (vTaxAtSourcePersonType.DateOfBirthSpecified)
                                            {
                                                // The birth date as sent.
                                                mResultPers.AMATRPGeburtsdatum = vTaxAtSourcePersonType.DateOfBirth;
                                            }

                                            // A missing civil status leaves the field unset.
                                            if (vTaxAtSourcePersonType.CivilStatus != null)
                                            {
                                                // A civil status counts as allowed for tariff use
                                                // whenever it is present. Its content is not
                                                // evaluated beyond the optional valid-from date.
                                                mResultPers.AMATRPZivilstand = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumZivilstand.wieAHV;

                                                // The valid-from date is taken only when specified.
                                                if (vTaxAtSourcePersonType.CivilStatus.ValidAsOfSpecified)
                                                {
                                                    // The date from which the civil status applies.
                                                    mResultPers.AMATRPZivilstandGueltigAb = vTaxAtSourcePersonType.CivilStatus.ValidAsOf;
                                                }
                                            }                                            

                                            // A person without salary entries produces no rows.
                                            if (vTaxAtSourcePersonType.TaxAtSourceSalaries != null && vTaxAtSourcePersonType.TaxAtSourceSalaries != null && vTaxAtSourcePersonType.TaxAtSourceSalaries.Count() != 0)
                                            {
                                                // Each canton or salary entry gets a deep clone of
                                                // the person row, so that fields set per canton
                                                // never leak into another canton's row.
                                                foreach (TaxAtSourceSalaryConsumerType vTaxAtSourceSalary in vTaxAtSourcePersonType.TaxAtSourceSalaries.ToList())
                                                {
                                                    // Replaced at once by the copy on the next line.
                                                    AMAMOLOTransmitterJobInstQSTResultPers mResultPersKanton = new AMAMOLOTransmitterJobInstQSTResultPers();
                                                    // The copy keeps the person fields, and the canton
                                                    // fields are added to it only.
                                                    mResultPersKanton = mResultPers.DeepClone<AMAMOLOTransmitterJobInstQSTResultPers>();

                                                    // The canton as the enum member name.
                                                    mResultPersKanton.AMATRPQSTKanton = vTaxAtSourceSalary.TaxAtSourceCanton.ToString();
                                                    // The municipality ID as sent.
                                                    mResultPersKanton.AMATRPQSTGemeindeNr = vTaxAtSourceSalary.TaxAtSourceMunicipalityID;

                                                    // Year and month are read only when a current month
                                                    // is given.
                                                    if (!string.IsNullOrEmpty(vTaxAtSourceSalary.CurrentMonth))
                                                    {
#pragma warning disable S3220 // Method calls should not resolve ambiguously to overloads with "params". Raised on SonarCloud
                                                        // CurrentMonth is read as year and month by
                                                        // position: characters 0 to 3 are the year and
                                                        // characters 5 and 6 the month, as in "YYYY-MM".
                                                        // Substring never returns null, so these checks
                                                        // always pass. A string shorter than 7 characters
                                                        // throws and ends the whole method in the catch.
                                                        if (vTaxAtSourceSalary.CurrentMonth.Substring(0, 4) != null)
                                                        {
                                                            // The first four characters.
                                                            string vAktuellesJahr = vTaxAtSourceSalary.CurrentMonth.Substring(0, 4);
                                                            // A part that is not numeric leaves the year or
                                                            // month unset instead of failing.
                                                            if (AALGlobal.IsNumeric(vAktuellesJahr))
                                                                mResultPersKanton.AMATRPAktuellesJahr = Convert.ToInt32(vAktuellesJahr);
                                                        }

                                                        // The two characters after the separator.
                                                        if (vTaxAtSourceSalary.CurrentMonth.Substring(5, 2) != null)
                                                        {
                                                            // Example: characters 5 and 6 "07" give month 7,
                                                            // since Convert.ToInt32 drops the leading zero.
                                                            string vAktuellerMonat = vTaxAtSourceSalary.CurrentMonth.Substring(5, 2);
                                                            // A non-numeric month leaves the field unset.
                                                            if (AALGlobal.IsNumeric(vAktuellerMonat))
                                                                mResultPersKanton.AMATRPAktuellerMonat = Convert.ToInt32(vAktuellerMonat);
                                                        }
#pragma warning restore S3220 // Method calls should not resolve ambiguously to overloads with "params". Raised on SonarCloud
                                                    }

                                                    // The mere presence of a confirmation marks the
                                                    // month as confirmed. Its content is not read.
                                                    if (vTaxAtSourceSalary.CurrentConfirmed != null)
                                                    {
                                                        // The flag is only ever set to true here and never
                                                        // set false.
                                                        mResultPersKanton.AMATRPAktuellerMonatBestaetigt = true;
                                                    }

                                                    // The completed status depends on the confirmation
                                                    // set just above.
                                                    if (mResultPersKanton.AMATRPAktuellerMonatBestaetigt == true)
                                                    {
                                                        // A confirmed month counts as completed only if the
                                                        // person has no warnings at all.
                                                        if (vTaxAtSourcePersonType.Warning == null || vTaxAtSourcePersonType.Warning.Count() == 0)
                                                        {
                                                            // The status is set before the correction rows are
                                                            // copied, so those rows inherit it.
                                                            mResultPersKanton.AMATRPStatusErledigt = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTVerarbeitungsstatus.AutoErledigt;
                                                        }
                                                    }

                                                    // Only entries with corrections produce rows. A
                                                    // canton entry without corrections is dropped, so
                                                    // persons without corrections are not stored.
                                                    if (vTaxAtSourceSalary.Correction != null && vTaxAtSourceSalary.Correction.Count() > 0)
                                                    {
                                                        // A list copy of the corrections.
                                                        List<CorrectionResultType> vListCorrectionResultType = vTaxAtSourceSalary.Correction.ToList();
                                                        
                                                        // Collects the reversals.
                                                        List<ReversalResultType> vListReversalResultType = new List<ReversalResultType>();
                                                        // Collects the awaited corrections from the company.
                                                        List<AwaitCorrectionFromCompanyType> vListAwaitCorrectionFromCompanyType = new List<AwaitCorrectionFromCompanyType>();

                                                        // Corrections are split by the type of their item.
                                                        // Types other than reversal and await-correction are
                                                        // not counted.
                                                        foreach (CorrectionResultType vCorrectionResultType in vListCorrectionResultType)
                                                        {
                                                            // An exact type match, so a derived item type is not
                                                            // counted.
                                                            if (vCorrectionResultType.Item.GetType() == typeof(ReversalResultType))
                                                            {
                                                                // Counted as a reversal.
                                                                vListReversalResultType.Add((ReversalResultType)vCorrectionResultType.Item);
                                                            }
                                                            else if (vCorrectionResultType.Item.GetType() == typeof(AwaitCorrectionFromCompanyType))
                                                            {
                                                                // Counted as an awaited correction.
                                                                vListAwaitCorrectionFromCompanyType.Add((AwaitCorrectionFromCompanyType)vCorrectionResultType.Item);
                                                            }
                                                        }

                                                        // A row is added only when at least one reversal
                                                        // exists.
                                                        if (vListReversalResultType != null && vListReversalResultType.Count > 0)
                                                        {
                                                            // Each correction kind becomes its own row holding
                                                            // the count. Example: 2 reversals and 1 awaited
                                                            // correction give two rows, with counts 2 and 1.
                                                            AMAMOLOTransmitterJobInstQSTResultPers mResultPersKantonKorrektur = mResultPersKanton.Clone<AMAMOLOTransmitterJobInstQSTResultPers>();
                                                            // The row holds the count, not one row per
                                                            // correction.
                                                            mResultPersKantonKorrektur.AMATRPAnzahlKorrekturen = vListReversalResultType.Count;
                                                            // The correction kind with reversal.
                                                            mResultPersKantonKorrektur.AMATRPKorrekturTyp = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitStorno;
                                                            // Collected for the single insert at the end.
                                                            vListInsert.Add(mResultPersKantonKorrektur);
                                                            // Clearing the local changes nothing in the list.
                                                            mResultPersKantonKorrektur = null;

                                                        }

                                                        // A separate row for awaited corrections.
                                                        if (vListAwaitCorrectionFromCompanyType != null && vListAwaitCorrectionFromCompanyType.Count > 0)
                                                        {
                                                            // Copied from the same canton row, so it shares
                                                            // person and canton fields.
                                                            AMAMOLOTransmitterJobInstQSTResultPers mResultPersKantonKorrektur = mResultPersKanton.Clone<AMAMOLOTransmitterJobInstQSTResultPers>();
                                                            // The number of awaited corrections.
                                                            mResultPersKantonKorrektur.AMATRPAnzahlKorrekturen = vListAwaitCorrectionFromCompanyType.Count;
                                                            // The correction kind with tariff notice.
                                                            mResultPersKantonKorrektur.AMATRPKorrekturTyp = (int)AMAMOLOTransmitterJobInstQSTResultPers.AMAMOEnumTrasmitterQSTKorrekturTyp.KorrekturMitTarifmitteilung;
                                                            // Collected for the insert at the end.
                                                            vListInsert.Add(mResultPersKantonKorrektur);
                                                            // Clearing the local changes nothing in the list.
                                                            mResultPersKantonKorrektur = null;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Set on a copy that is discarded on the next line,
                                                        // so nothing is stored for this entry.
                                                        mResultPersKanton.AMATRPAnzahlKorrekturen = 0;
                                                        // Without corrections this canton entry produces no
                                                        // row.
                                                        mResultPersKanton = null;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // An empty list skips the insert, so nothing is written.
                                    if (vListInsert != null && vListInsert.Count > 0)
                                    {
                                        // Every collected row is written in one call, once all
                                        // persons have been processed.
                                        AMADBLOTransmitterJobInstQSTResultPers.InsertList(pContextMandantLohn, vListInsert, true);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Only the innermost exception is logged.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString());
            }
        }

        #endregion

        #region Application Methoden

        /// <summary>
        /// Builds one display wrapper per stored institution row, sorted by insurance type. It
        /// fills names, release data, message flags, status text, button flags and captions. On an
        /// exception the list built so far is returned.
        /// </summary>
        public static List<AOTransStrukELMJobInstitution> TransmitterInstitutionInStruktur(AOMandantLohnContextCore pContextMandantLohn, List<AMAMOLOTransmitterJobInstitution> pListTransmitterInstitution, bool pNurAnzeigenInvers)
        {
            // The list returned is never null, and it is empty when there are no rows or an early
            // failure.
            List<AOTransStrukELMJobInstitution> mListAOTransmitterInstitution = new List<AOTransStrukELMJobInstitution>();

            try
            {
                // A null or empty input list returns the empty list.
                if (pListTransmitterInstitution != null && pListTransmitterInstitution.Count > 0)
                {
                    // Rows are sorted by insurance type, so institutions of the same kind appear
                    // together in the list.
                    foreach (AMAMOLOTransmitterJobInstitution mJI in pListTransmitterInstitution.OrderBy(o => o.AMATIVersicherungsArt))
                    {
                        // One wrapper per row.
                        AOTransStrukELMJobInstitution mAOTransmitterInstitution = new AOTransStrukELMJobInstitution();
                        
                        // The job ID, for later calls from the screen.
                        mAOTransmitterInstitution.JobID = mJI.AMATKJobID;
                        // The institution's own ID.
                        mAOTransmitterInstitution.JobInstitutionID = mJI.AMATIJobInstitutionID;
                        
                        // The release address.
                        mAOTransmitterInstitution.FreigabeURL = mJI.AMATIFreigabeURL;
                        // The release key.
                        mAOTransmitterInstitution.FreigabeKey = mJI.AMATIFreigabeKey;
                        // The release password.
                        mAOTransmitterInstitution.FreigabePasswort = mJI.AMATIFreigabePasswort;
                        // The release deadline.
                        mAOTransmitterInstitution.FreigabeBisDatum = mJI.AMATIFreigabeBisDatum;
                        // Whether a release is required.
                        mAOTransmitterInstitution.InstitutionMitFreigabe = mJI.AMATIInstitutionMitFreigabe;
                        // The last query date.
                        mAOTransmitterInstitution.LetzteStatusAbfragesDatum = mJI.AMATILetzteStatusAbfrageDatum;

                        // The status number is stored as text, for example "3" rather than a name.
                        mAOTransmitterInstitution.GetStatusVerarbeitungsStatus = mJI.AMATIGetStatusVerarbeitungsStatus.ToString();

                        // The end-user error text.
                        mAOTransmitterInstitution.Fehlermeldung = mJI.AMATIFehlermeldung;
                        // The detail error text.
                        mAOTransmitterInstitution.FehlermeldungDetail = mJI.AMATIFehlermeldungDetail;

                        // The response or fault code text.
                        mAOTransmitterInstitution.ResponseOrFaultCode = mJI.AMATIResponseFaultCode;

                        // The display name comes from the linked insurer when there is one. Tax
                        // offices, statistics and withholding tax have no insurer and are named by
                        // type and canton.
                        if (mJI.Versicherung != null)
                        {
                            // The insurer object is handed to the wrapper.
                            mAOTransmitterInstitution.Versicherung = mJI.Versicherung;
                            mAOTransmitterInstitution.InstitutionName = AOLOTools.ConcatVersicherungsArtMitVersicherungsName(mAOTransmitterInstitution.Versicherung);
                        }
                        else if (mJI.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleSteuerverwaltung)
                        {
                            // Example: the tax office resource text, then " - ", then the stored
                            // canton name.
                            mAOTransmitterInstitution.InstitutionName = AOResource.TXT_Kantonales_Steueramt + " - " + mJI.AMATIKanton;
                        }
                        else if (mJI.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BundesStatistik)
                        {
                            // The statistics office has a fixed name.
                            mAOTransmitterInstitution.InstitutionName = AOResource.TXT_Bundesamt_Statistik;
                        }
                        else if (mJI.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleQuellensteuerVerwaltung)
                        {
                            // The canton resource text, then the stored canton.
                            mAOTransmitterInstitution.InstitutionName = AOResource.TXT_Kanton + " " + mJI.AMATIKanton;
                        }
                        else
                        {
                            // Any other type without an insurer is shown as unknown.
                            mAOTransmitterInstitution.InstitutionName = AOResource.TXT_Unbekannt;
                        }

                        // The message flags require three queries per institution, so building the
                        // list costs three database calls per row.
                        if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, mJI, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehlermeldung) > 0)
                        {
                            // At least one error message is stored.
                            mAOTransmitterInstitution.JobMeldungenFehlerVorhanden = true;
                        }
                        else
                        {
                            // No error messages are stored.
                            mAOTransmitterInstitution.JobMeldungenFehlerVorhanden = false;
                        }

                        if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, mJI, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung) > 0)
                        {
                            mAOTransmitterInstitution.JobMeldungenWarnungVorhanden = true;
                        }
                        else
                        {
                            // No warnings are stored.
                            mAOTransmitterInstitution.JobMeldungenWarnungVorhanden = false;
                        }

                        if (AMADBLOTransmitterJobInstitutionMeldung.CheckExist(pContextMandantLohn, mJI, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information) > 0)
                        {
                            // At least one info is stored.
                            mAOTransmitterInstitution.JobMeldungenInfoVorhanden = true;
                        }
                        else
                        {
                            // No infos are stored.
                            mAOTransmitterInstitution.JobMeldungenInfoVorhanden = false;
                        }

                        // The display mode is passed through unchanged.
                        mAOTransmitterInstitution.NurAnzeigenInvers = pNurAnzeigenInvers;
                        // The wrapper keeps the row itself, which the result processing later
                        // updates.
                        mAOTransmitterInstitution.TransmitterJobInstitution = mJI;
                        // The status text from the two status values.
                        mAOTransmitterInstitution.Statusmeldung = TransmitterVerarbeitungsstatusConverter(mJI);
                        // The release button.
                        mAOTransmitterInstitution.ShowFreigebenButton = ShowInstitutionFreigebenButton(mJI);
                        // The result query button.
                        mAOTransmitterInstitution.ShowResultatsabfrageButton = ShowInstitutionResultatsabfrageButton(mJI);
                        // The waive button.
                        mAOTransmitterInstitution.ShowResultatsabfrageVerzichtenButton = ShowInstitutionResultatsabfrageVerzichtenButton(mJI);
                        // The AHV print button.
                        mAOTransmitterInstitution.ShowDruckAuswertungButton = ShowDruckAuswertungButton(mJI);
                        // The withholding tax print button.
                        mAOTransmitterInstitution.ShowDruckResultatButton = ShowDruckQSTResultButton(mJI);
                        // This check opens a database context for each withholding tax row.
                        mAOTransmitterInstitution.ShowWeiterverarbeitungButton = ShowWeiterverarbeitungButton(mJI);
                        // The result view button.
                        mAOTransmitterInstitution.ShowResultatAnzeigeButton = ShowResultatAnzeigenButton(mJI);

                        // The same button text rule is applied as after a result query, so freshly
                        // loaded rows and updated rows look the same.
                        if (mJI.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich)
                        {
                            // The first query.
                            mAOTransmitterInstitution.ResultatsabfrageButtonText = AOResource.BUT_Resultatsabfrage;
                        }
                        else
                        {
                            // A repeated query.
                            mAOTransmitterInstitution.ResultatsabfrageButtonText = AOResource.BUT_Erneute_Resultatsabfrage;
                        }

                        // The fixed AHV print caption.
                        mAOTransmitterInstitution.DruckAuswertungButtonText = AOResource.BUT_Druck_AHV_Verscherungsnachweis;
                        // The fixed withholding tax print caption.
                        mAOTransmitterInstitution.DruckResultatButtonText = AOResource.BUT_Druck_Antwort_KSTV;
                        // The fixed further-processing caption.
                        mAOTransmitterInstitution.WeiterverarbeitungButtonText = AOResource.BUT_Weiterverarbeitung;
                        // Added only after every field is set. A row that fails halfway is
                        // therefore left out.
                        mListAOTransmitterInstitution.Add(mAOTransmitterInstitution);
                    }
                }
            }
            catch (Exception exp)
            {
                // Logged with the extra flag. The partial list is still returned.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // The wrappers, ordered by insurance type.
            return mListAOTransmitterInstitution;
        }

        /// <summary>
        /// Status des Transmitters (Linke Seite Transmittermeldungen) ermitteln
        /// </summary>
        /// <param name="pTransmitterKopf"></param>
        /// <returns></returns>
        public static string GetTransmitterKopfStatusmeldung(AMAMOLOTransmitterJobKopf pTransmitterKopf)
        {
            // Stays empty for a null header or a finished job without institutions.
            string vStatusmeldung = string.Empty;
            // Set when an institution needs action or is not finished.
            bool vFehlerGef = false;

            try
            {
                // A null header returns the empty text.
                if (pTransmitterKopf != null)
                {
                    // The checks run in a fixed order: EIV mode, no plausibility outcome (shown as
                    // a SOAP fault), plausibility failed, job not finished, and finally the
                    // per-institution results.
                    if (pTransmitterKopf.AMATKELMVerfahren == (int)AOTransStrukELMEinstellungen.AALStrukELMVerfahren.EIV)
                    {
                        // EIV jobs get a fixed text, whatever their other values.
                        vStatusmeldung = AOResource.TXT_TransmitterKopf_StatusMeldung01;
                    }
                    else if (pTransmitterKopf.AMATKValPlauPruefungOK == null)
                    {
                        // The error resource text with a SOAP fault suffix.
                        vStatusmeldung = AOResource.TXT_Fehler + " (SOAP-Fault)";
                    }
                    else if (pTransmitterKopf.AMATKValPlauPruefungOK == false)
                    {
                        // Plausibility failed.
                        vStatusmeldung = AOResource.TXT_TransmitterKopf_StatusMeldung03;
                    }
                    else if (pTransmitterKopf.AMATKJobFinished == false)
                    {
                        // The job is not finished yet.
                        vStatusmeldung = AOResource.TXT_TransmitterKopf_StatusMeldung04;
                    }
                    else
                    {
                        // A finished job with no institutions leaves the status text empty.
                        if (pTransmitterKopf.ListJobInstitution != null && pTransmitterKopf.ListJobInstitution.Count > 0)
                        {
                            // The first pass looks only for a missing release.
                            foreach (AMAMOLOTransmitterJobInstitution jobInstitution in pTransmitterKopf.ListJobInstitution)
                            {
                                // One institution in ResponseStateErhalten is enough for the
                                // "action needed" text. It takes precedence over every other
                                // institution state.
                                if (jobInstitution.AMATIGetResultVerarbeitungsStatus == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten)
                                {
                                    // Takes precedence over every other institution state.
                                    vStatusmeldung = AOResource.TXT_TransmitterKopf_StatusMeldung05;
                                    vFehlerGef = true;
                                    break;
                                }
                            }

                            // The second pass runs only when no release is missing.
                            if (!vFehlerGef)
                            {
                                // Looks for any institution without a final OK result.
                                foreach (AMAMOLOTransmitterJobInstitution jobInstitution in pTransmitterKopf.ListJobInstitution)
                                {
                                    // Any result status other than OK gives the "not all finished"
                                    // text. Only when all are OK does the final text appear.
                                    if (jobInstitution.AMATIGetResultVerarbeitungsStatus != (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK)
                                    {
                                        // Example: results OK, FreigabeErforderlich and OK stop
                                        // here at the second row.
                                        vFehlerGef = true;
                                        break;
                                    }
                                }

                                // At least one result is not OK.
                                if (vFehlerGef)
                                {
                                    // Not all finished.
                                    vStatusmeldung = AOResource.TXT_TransmitterKopf_StatusMeldung06;
                                }
                                else
                                {
                                    // All institutions are OK.
                                    vStatusmeldung = AOResource.TXT_TransmitterKopf_StatusMeldung07;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // The text for the header in the job list.
            return vStatusmeldung;
        }

        /// <summary>
        /// Statusanzeige in Transmitter Detail
        /// </summary>
        /// <param name="pTransmitterJobInstitution"></param>
        /// <returns></returns>
        public static string TransmitterVerarbeitungsstatusConverter(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // Empty for status values not handled below, for example a status of
            // FreigabeErforderlich.
            string vGetStatusVerarbeitungsStatus = string.Empty;

            // The status query value.
            int vGetStatusVerarbeitungsStatus_DB = 0;
            // The result query value.
            int vGetResultVerarbeitungsStatus_DB = 0;

            try
            {
                // A null row gives an empty text.
                if (pTransmitterJobInstitution != null)
                {
                    vGetStatusVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
                    vGetResultVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

                    // The status query state is checked first. The result state is shown only once
                    // the status is OK.
                    if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ignoriert)
                    {
                        // Ignored institutions show only this word.
                        vGetStatusVerarbeitungsStatus = AOResource.TXT_Ignoriert;
                    }
                    else if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung)
                    {
                        // Still in processing, and another status query is needed.
                        vGetStatusVerarbeitungsStatus = AOResource.TXT_InVerarbeitung + " / " + AOResource.TXT_Erneute_Statusabfrage_Erforderlich;
                    }
                    else if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler)
                    {
                        // The status query failed.
                        vGetStatusVerarbeitungsStatus = AOResource.TXT_Fehler;

                        // The stored end-user text is appended when there is one.
                        if (!string.IsNullOrEmpty(pTransmitterJobInstitution.AMATIFehlermeldung))
                        {
                            // Example: the error word, " / ", then the text.
                            vGetStatusVerarbeitungsStatus = vGetStatusVerarbeitungsStatus + " / " + pTransmitterJobInstitution.AMATIFehlermeldung;
                        }
                    }
                    else if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK)
                    {
                        // Not supported.
                        if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.NotSupported)
                        {
                            // Shown as not supported.
                            vGetStatusVerarbeitungsStatus = AOResource.TXT_Nicht_Unterstuetzt;
                        }
                        else if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten || vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich)
                        {
                            // A release deadline is shown as the date and a short time. With no
                            // deadline and no release required, the result query is shown as
                            // pending. With release required but no deadline, the text stays
                            // empty.
                            if (pTransmitterJobInstitution.AMATIFreigabeBisDatum != null)
                            {
                                // The date part in the current culture's short format.
                                string vFreigabeDatum = pTransmitterJobInstitution.AMATIFreigabeBisDatum.GetValueOrDefault().ToShortDateString();
                                // The time part in the current culture's short format.
                                string vFreigabeZeit = pTransmitterJobInstitution.AMATIFreigabeBisDatum.GetValueOrDefault().ToShortTimeString();

                                // Example: the date, a comma and a space, then the time.
                                string vStrFreigabe = vFreigabeDatum + ", " + vFreigabeZeit;

                                // The formatted deadline is inserted into the resource format
                                // string.
                                vGetStatusVerarbeitungsStatus = AOResource.TXT_Daten_erhalten + " / " + string.Format(AOResource.TXT_Freigabe_bis, vStrFreigabe);
                            }
                            else if (pTransmitterJobInstitution.AMATIInstitutionMitFreigabe == false)
                            {
                                // The result query is outstanding.
                                vGetStatusVerarbeitungsStatus = AOResource.TXT_Daten_erhalten + " / " + AOResource.TXT_Resultatsabfage_ausstehend;
                            }
                        }
                        else if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung)
                        {
                            // The expected date is shown when known.
                            if (pTransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit != null)
                            {
                                // Only the date is shown, not the time.
                                string vErwarteteVerfuegbarkeitDatum = pTransmitterJobInstitution.AMATIInVerarbeitungErwarteteVerfuegbarkeit.GetValueOrDefault().ToShortDateString();
                                // Processing, followed by the expected availability.
                                vGetStatusVerarbeitungsStatus = AOResource.TXT_InVerarbeitung + " / " + AOResource.TXT_Erwartete_Verfuegbarkeit + " " + vErwarteteVerfuegbarkeitDatum;
                            }
                            else
                            {
                                // Processing, without a date.
                                vGetStatusVerarbeitungsStatus = AOResource.TXT_InVerarbeitung;
                            }
                        }
                        else if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler)
                        {
                            // The result query failed.
                            vGetStatusVerarbeitungsStatus = AOResource.TXT_Fehler;

                            // The stored error text is appended when there is one.
                            if (!string.IsNullOrEmpty(pTransmitterJobInstitution.AMATIFehlermeldung))
                            {
                                // The error word, " / ", then the text.
                                vGetStatusVerarbeitungsStatus = vGetStatusVerarbeitungsStatus + " / " + pTransmitterJobInstitution.AMATIFehlermeldung;
                            }
                        }
                        else if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK)
                        {
                            // Withholding tax offices get an extra note, because only they deliver
                            // a settlement result that must be processed further.
                            if (pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleQuellensteuerVerwaltung)
                            {
                                // Finished, with the note that a settlement result arrived.
                                vGetStatusVerarbeitungsStatus = AOResource.TXT_Verarbeitung_abgeschlossen + ", " + AOResource.TXT_QST_Abrechnungsresultat_erhalten;
                            }
                            else
                            {
                                // Finished.
                                vGetStatusVerarbeitungsStatus = AOResource.TXT_Verarbeitung_abgeschlossen;
                            }
                        }
                        else if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.SOAPFault)
                        {
                            // A SOAP fault in the result query.
                            vGetStatusVerarbeitungsStatus = AOResource.TXT_Fehler + " (SOAP-Fault)";
                        }
                        else if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Ausnahme)
                        {
                            // The user waived the result query.
                            vGetStatusVerarbeitungsStatus = AOResource.TXT_Ausnahme_Anwender_verzichtet_Resultatsabfrage;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Logged with the extra flag. The text stays empty.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // The status line for the institution.
            return vGetStatusVerarbeitungsStatus;
        }

        /// <summary>
        /// Wenn Button Freigeben angezeigt werden soll 
        /// </summary>
        /// <param name="pTransmitterJobInstitution"></param>
        /// <returns></returns>
        public static bool ShowInstitutionFreigebenButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // False unless one of the conditions below holds.
            bool vShowButton = false;
            // The status query value.
            int vGetStatusVerarbeitungsStatus_DB = 0;
            // The result query value.
            int vGetResultVerarbeitungsStatus_DB = 0;

            try
            {
                // A null row hides the button.
                if (pTransmitterJobInstitution != null)
                {
                    //Nicht für kantonale Steuerverwaltung
                    if (pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleSteuerverwaltung)
                    {
                        // Tax offices never show the release button.
                        return vShowButton;
                    }

                    // The status query value from the row.
                    vGetStatusVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
                    // The result query value from the row.
                    vGetResultVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

                    // The status query must be OK.
                    if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK)
                    {
                        // Release is offered after a response state, or when a release is required
                        // and the institution has the release flag. The result query button covers
                        // the other FreigabeErforderlich case, so the two buttons do not both
                        // appear for it.
                        if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten)
                        {
                            // A missing release reported by the result query.
                            vShowButton = true;
                        }
                        else if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich && pTransmitterJobInstitution.AMATIInstitutionMitFreigabe == true)
                        {
                            // A release required by the status answer.
                            vShowButton = true;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception hides the button.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // Example: status OK, result FreigabeErforderlich, release flag true gives true.
            return vShowButton;
        }


        /// <summary>
        /// Wenn Button Resultatsabfrage angezeigt werden soll 
        /// </summary>
        /// <param name="pTransmitterJobInstitution"></param>
        /// <returns></returns>
        public static bool ShowInstitutionResultatsabfrageButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // False by default.
            bool vShowButton = false;
            // The status query value.
            int vGetStatusVerarbeitungsStatus_DB = 0;
            // The result query value.
            int vGetResultVerarbeitungsStatus_DB = 0;

            try
            {
                // A null row hides the button.
                if (pTransmitterJobInstitution != null)
                {
                    //Nicht für kantonale Steuerverwaltung
                    if (pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleSteuerverwaltung)
                    {
                        // Tax offices have no result query.
                        return vShowButton;
                    }

                    // The status query value from the row.
                    vGetStatusVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
                    // The result query value from the row.
                    vGetResultVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

                    // The status query must be OK.
                    if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK)
                    {
                        // These four results allow a query. With ResponseStateErhalten the release
                        // button shows as well.
                        if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.ResponseStateErhalten || vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.InVerarbeitung || vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.SOAPFault || vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler)
                        {
                            // A query or repeated query is possible.
                            vShowButton = true;
                        }
                        else if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich && pTransmitterJobInstitution.AMATIInstitutionMitFreigabe == false)
                        {
                            // A result is available without a release.
                            vShowButton = true;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception hides the button.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // Example: status OK, result InVerarbeitung gives true.
            return vShowButton;
        }

        /// <summary>
        /// Wenn Button Resultatsabfrage verzichten angezeigt werden soll 
        /// </summary>
        /// <param name="pTransmitterJobInstitution"></param>
        /// <returns></returns>
        public static bool ShowInstitutionResultatsabfrageVerzichtenButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // False by default.
            bool vShowButton = false;
            // The status query value.
            int vGetStatusVerarbeitungsStatus_DB = 0;
            // The result query value.
            int vGetResultVerarbeitungsStatus_DB = 0;

            try
            {
                // A null row hides the button.
                if (pTransmitterJobInstitution != null)
                {
                    //Nicht für kantonale Steuerverwaltung
                    if (pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleSteuerverwaltung)
                    {
                        // Tax offices cannot waive.
                        return vShowButton;
                    }

                    // The status query value from the row.
                    vGetStatusVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
                    // The result query value from the row.
                    vGetResultVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

                    // The status query must be OK.
                    if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK)
                    {
                        // Waiving the result query is offered only after a failed query, whether a
                        // SOAP fault or an error.
                        if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.SOAPFault || vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.Fehler)
                        {
                            // Waiving is allowed.
                            vShowButton = true;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception hides the button.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // Example: status OK, result Fehler gives true.
            return vShowButton;
        }

        /// <summary>
        /// Wenn Button Druck AHV (AHV) angezeigt werden soll 
        /// </summary>
        /// <param name="pTransmitterJobInstitution"></param>
        /// <returns></returns>
        public static bool ShowDruckAuswertungButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // False by default.
            bool vShowButton = false;
            // The status query value.
            int vGetStatusVerarbeitungsStatus_DB = 0;
            // The result query value.
            int vGetResultVerarbeitungsStatus_DB = 0;

            try
            {
                // The AHV print needs insurance type AHV, status OK, result OK and at least one
                // person with a proof of insurance.
                if (pTransmitterJobInstitution != null && pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AHV)
                {
                    // The status query value from the row.
                    vGetStatusVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
                    // The result query value from the row.
                    vGetResultVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

                    // All three conditions must hold at once.
                    if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK && (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK) &&
                            (pTransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden == true))
                    {
                        // The AHV print is available.
                        vShowButton = true;
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception hides the button.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // Example: an AHV row with both values OK and the flag true gives true.
            return vShowButton;
        }

        /// <summary>
        /// Wenn Button Druck Antwort (QST) angezeigt werden soll 
        /// </summary>
        /// <param name="pTransmitterJobInstitution"></param>
        /// <returns></returns>
        public static bool ShowDruckQSTResultButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // False by default.
            bool vShowButton = false;
            // The status query value.
            int vGetStatusVerarbeitungsStatus_DB = 0;
            // The result query value.
            int vGetResultVerarbeitungsStatus_DB = 0;

            try
            {
                // Only withholding tax rows can show this button.
                if (pTransmitterJobInstitution != null && pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleQuellensteuerVerwaltung)
                {
                    // The status query value from the row.
                    vGetStatusVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
                    // The result query value from the row.
                    vGetResultVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

                    // The withholding tax print uses the same proof flag. For these institutions
                    // the flag is set in VerarbeitungGetResultSuccessQST and means that person
                    // data arrived.
                    if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK && (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK) &&
                            (pTransmitterJobInstitution.AMATIAHVVersicherungsnachweisVorhanden == true))
                    {
                        // The withholding tax print is available.
                        vShowButton = true;
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception hides the button.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // Example: a withholding tax row, both values OK, flag true gives true.
            return vShowButton;
        }

        /// <summary>
        /// Wenn Button Weiterverarbeitung angezeigt werden soll 
        /// </summary>
        /// <param name="pTransmitterJobInstitution"></param>
        /// <returns></returns>
        public static bool ShowWeiterverarbeitungButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // False by default.
            bool vShowButton = false;
            // The status query value.
            int vGetStatusVerarbeitungsStatus_DB = 0;
            // The result query value.
            int vGetResultVerarbeitungsStatus_DB = 0;

            try
            {
                // Only withholding tax rows can show this button.
                if (pTransmitterJobInstitution != null && pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleQuellensteuerVerwaltung)
                {
                    // The status query value from the row.
                    vGetStatusVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
                    // The result query value from the row.
                    vGetResultVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

                    // Both queries must be OK.
                    if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK && (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK))
                    {
                        // A separate context is opened for each call. Since this is evaluated once
                        // per row in the list, each withholding tax row costs a connection and two
                        // queries.
                        using (AOMandantLohnContextCore vContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // Ensures the connection is open before the queries run.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(vContextMandantLohn);

                            // The job detail that the person rows hang on.
                            AMAMOLOTransmitterJobDetail vTransmitterJobDetail = AMADBLOTransmitterJobDetail.SelectLohnmeldungResult(vContextMandantLohn, pTransmitterJobInstitution.AMAKJJahr, pTransmitterJobInstitution.AMATKJobID, pTransmitterJobInstitution.AMATIJobInstitutionID);
                            // Without a job detail there is nothing to process further.
                            if (vTransmitterJobDetail != null)
                            {
                                // Further processing is offered only when person rows exist for
                                // the job detail, which means at least one person had corrections.
                                int vAnzahlQSTPersonen = AMADBLOTransmitterJobInstQSTResultPers.CheckExist(vContextMandantLohn, vTransmitterJobDetail);
                                // At least one person row exists.
                                if (vAnzahlQSTPersonen > 0)
                                {
                                    // Further processing is available.
                                    vShowButton = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception hides the button.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // Example: a withholding tax row with two stored person rows gives true.
            return vShowButton;
        }

        /// <summary>
        /// Wenn Button Resultatanzeige angezeigt werden soll
        /// </summary>
        /// <param name="pTransmitterJobInstitution"></param>
        /// <returns></returns>
        public static bool ShowResultatAnzeigenButton(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution)
        {
            // False by default.
            bool vShowButton = false;
            // The status query value.
            int vGetStatusVerarbeitungsStatus_DB = 0;
            // The result query value.
            int vGetResultVerarbeitungsStatus_DB = 0;

            try
            {
                // Every type except tax offices.
                if (pTransmitterJobInstitution != null && pTransmitterJobInstitution.AMATIVersicherungsArt != (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleSteuerverwaltung)
                {
                    // The status query value from the row.
                    vGetStatusVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
                    // The result query value from the row.
                    vGetResultVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

                    // The status query must be OK.
                    if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK)
                    {
                        // While a release is pending there is nothing to show yet. Every other
                        // state after a successful status, including errors, allows the result
                        // view.
                        if (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.FreigabeErforderlich)
                        {
                            // The release is still pending.
                            vShowButton = false;
                        }
                        else
                        {
                            // Any other result value shows the button, including not supported and
                            // waived.
                            vShowButton = true;
                        }
                    }
                }
                else if (pTransmitterJobInstitution != null && pTransmitterJobInstitution.AMATIVersicherungsArt == (int)AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.KantonaleSteuerverwaltung)
                {
                    // Tax offices are handled separately.
                    vGetStatusVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetStatusVerarbeitungsStatus;
                    // Their result value.
                    vGetResultVerarbeitungsStatus_DB = pTransmitterJobInstitution.AMATIGetResultVerarbeitungsStatus;

                    // Both values must be OK.
                    if (vGetStatusVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK && 
                        (vGetResultVerarbeitungsStatus_DB == (int)AMAMOLOTransmitterJobInstitution.AMAMOEnumTrasmitterVerarbeitungsStatus.OK))
                    {
                        // Since tax offices reach result OK with their status answer, this follows
                        // that answer directly.
                        vShowButton = true;
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception hides the button.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }

            // Example: a non-tax row with status OK and result InVerarbeitung gives true.
            return vShowButton;
        }
        #endregion

        #region Methoden Funktionen

        /// <summary>
        /// An exact type match decides between response and fault. A derived type, or any other
        /// object, is silently ignored.
        /// </summary>
        public static void InsertInstitutionMeldung(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution, object pResponseOrFaultState, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp pTrasmitterQuelle)
        {
            // Errors are logged, and the caller continues.
            try
            {
                // A null state stores nothing. This covers error answers without fault
                // information.
                if (pResponseOrFaultState != null)
                {
                    // A response state has no error list. Only warnings and infos are stored from
                    // it.
                    if (pResponseOrFaultState.GetType() == typeof(ResponseStateType))
                    {
                        // The cast is safe after the exact type test.
                        ResponseStateType vResponseState = (ResponseStateType)pResponseOrFaultState;
                        // Warnings of the response state.
                        if (vResponseState.Warning != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListWarning = new List<NotificationType1>(vResponseState.Warning);
                            // Each warning gets its own row.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, pTrasmitterQuelle);
                        }

                        // Infos of the response state.
                        if (vResponseState.Info != null)
                        {
                            // Copied into a list.
                            List<NotificationType1> vListInfo = new List<NotificationType1>(vResponseState.Info);
                            // Each info gets its own row.
                            InsertListInstitutionMeldung(pTransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, pTrasmitterQuelle);
                        }
                    }
                    else if (pResponseOrFaultState.GetType() == typeof(FaultStateType))
                    {
                        // A fault state can carry errors, warnings and infos. Each kind is stored
                        // with its own message type.
                        FaultStateType vFaultState = (FaultStateType)pResponseOrFaultState;
                        // The cast result is not null after the type test.
                        if (vFaultState != null)
                        {
                            // Errors of the fault state.
                            if (vFaultState.Error != null)
                            {
                                // Copied into a list.
                                List<NotificationType1> vListError = new List<NotificationType1>(vFaultState.Error);
                                // Stored as error messages, which the error flag counts.
                                InsertListInstitutionMeldung(pTransmitterJobInstitution, vListError, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Fehlermeldung, pTrasmitterQuelle);
                            }

                            // Warnings of the fault state.
                            if (vFaultState.Warning != null)
                            {
                                // Copied into a list.
                                List<NotificationType1> vListWarning = new List<NotificationType1>(vFaultState.Warning);
                                // Stored as warnings.
                                InsertListInstitutionMeldung(pTransmitterJobInstitution, vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warnung, pTrasmitterQuelle);
                            }

                            // Infos of the fault state.
                            if (vFaultState.Info != null)
                            {
                                // Copied into a list.
                                List<NotificationType1> vListInfo = new List<NotificationType1>(vFaultState.Info);
                                // Stored as infos.
                                InsertListInstitutionMeldung(pTransmitterJobInstitution, vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information, pTrasmitterQuelle);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Only the log records the failure.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }
        }
        /// <summary>
        /// Writes one institution message row per notification, tagged with message type and
        /// source. Each row uses its own short-lived context. Nothing happens for a null
        /// institution or an empty list.
        /// </summary>
        public static void InsertListInstitutionMeldung(AMAMOLOTransmitterJobInstitution pTransmitterJobInstitution, List<NotificationType1> pListMeldung, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp pMeldungsTyp, AMAMOLOTransmitterJobInstitutionMeldung.AMAMOEnumTransmitterQuellenTyp pQuellenTyp)
        {
            // An exception stops the remaining messages, and those already saved stay.
            try
            {
                // Each message is written in its own short-lived context and saved at once. The
                // writes do not depend on the caller's context and are kept even if the caller
                // later fails.
                if (pTransmitterJobInstitution != null && pListMeldung != null && pListMeldung.Count > 0)
                {
                    // In the order of the list.
                    foreach (NotificationType1 vMeldung in pListMeldung)
                    {
                        // A new row per notification.
                        AMAMOLOTransmitterJobInstitutionMeldung vJobInstitutionMeldung = new AMAMOLOTransmitterJobInstitutionMeldung();
                        // The institution's year.
                        vJobInstitutionMeldung.AMAKJJahr = pTransmitterJobInstitution.AMAKJJahr;
                        // The institution's job ID.
                        vJobInstitutionMeldung.AMATKJobID = pTransmitterJobInstitution.AMATKJobID;
                        // The institution ID, which must already be generated, so callers save the
                        // institution first.
                        vJobInstitutionMeldung.AMATIJobInstitutionID = pTransmitterJobInstitution.AMATIJobInstitutionID;
                        // The message type decides which of the three display flags counts this
                        // row.
                        vJobInstitutionMeldung.AMATKMMeldungsTyp = (int)pMeldungsTyp;
                        // The source tells declaration answers apart from result answers.
                        vJobInstitutionMeldung.AMATKMQuelle = (int)pQuellenTyp;
                        // The quality level uses the same text mapping as the header messages, so
                        // both tables show identical texts.
                        vJobInstitutionMeldung.AMATKMQualitaetsStufe = QualityLevelConverter(vMeldung.QualityLevel);
                        // The code from the distributor.
                        vJobInstitutionMeldung.AMATKMCode = vMeldung.DescriptionCode;
                        // The description from the distributor.
                        vJobInstitutionMeldung.AMATKMBeschreibung = vMeldung.Description;

                        // A new context per message.
                        using (AOMandantLohnContextCore vContextMandantLohn = new(AALGlobal.GLDatenbankMandantConnectionString))
                        {
                            // Ensures the connection is open.
                            AOMandantLohnContextCore.CheckDbConnectionOpen(vContextMandantLohn);
                            // Inserted into this message's own context.
                            AMADBLOTransmitterJobInstitutionMeldung.Insert(vContextMandantLohn, vJobInstitutionMeldung);
                            // Saved at once, before the next message.
                            vContextMandantLohn.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Logged with the extra flag.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true);
            }
        }
        #endregion    
    }
}
