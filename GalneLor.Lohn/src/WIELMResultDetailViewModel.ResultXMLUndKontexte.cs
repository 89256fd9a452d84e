/*
 * Loads the stored transmission response for the job, institution or log entry held in
 * StartParameterObject, turns it into typed response objects, and builds tree nodes that show the
 * response, addressee and fault contexts, user agents and notifications. GetResultXMLFromDB picks
 * one database query, parses the stored XML and tries several response kinds in a fixed order. It
 * fills one result struct and sets MVersicherungsName on the way. The context builders call
 * AufbauTreeViewUserAgent for their optional user agent child. Each method catches its own
 * exceptions, logs them and returns whatever it had built.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Serialization;

using CommunityToolkit.Mvvm.ComponentModel;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

namespace GalneLor.Lohn;

public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
{
    /// <summary>
    ///     Lese die Response Daten aus der Datenbank.
    /// </summary>
    /// <returns></returns>
    private AOLOStrukturen.AALTransStrukGetResultXML GetResultXMLFromDB()
    {
        // The result struct is created up front and always returned, so callers get an object
        // whose response fields stay null for each kind that was not found, and after an exception
        // it holds whatever was filled before the failure.
        var TransStrukGetResultXML = new AOLOStrukturen.AALTransStrukGetResultXML();
        // Stays null when no start parameter matches or no query branch applies; the whole XML
        // parsing step is then skipped.
        AMAMOLOTransmitterJobDetail? TransmitterJobDetail = null;

        try
        {
            // Reset before the type check so a job header start parameter, or none at all, leaves
            // the insurance name empty instead of keeping a value from an earlier call.
            MVersicherungsName = string.Empty;
            // GetType() compares exact runtime types, so an instance of a subclass of one of the
            // three structures matches no branch and no query runs below.
            if (StartParameterObject is not null)
                if (StartParameterObject.GetType() == typeof(AOTransStrukELMJobInstitution))
                {
                    // For an institution start parameter, the insurance name shown in the view
                    // comes from the institution's InstitutionName.
                    TransStrukGetResultXML.TransStrukELMJobInstitution = (AOTransStrukELMJobInstitution)StartParameterObject;
                    if (TransStrukGetResultXML.TransStrukELMJobInstitution != null)
                        MVersicherungsName = TransStrukGetResultXML.TransStrukELMJobInstitution.InstitutionName;
                }
                else if (StartParameterObject.GetType() == typeof(AOTransStrukELMJobKopf))
                {
                    // A job header sets no insurance name; only the header structure is stored so
                    // the query below can use its year and job ID.
                    TransStrukGetResultXML.TransStrukELMJobKopf = (AOTransStrukELMJobKopf)StartParameterObject;
                }
                else if (StartParameterObject.GetType() == typeof(AOTransStrukELMLogDetail))
                {
                    // For a log detail the insurance name comes from its VersicherungsName field.
                    TransStrukGetResultXML.TransStrukELMLogDetail = (AOTransStrukELMLogDetail)StartParameterObject;
                    if (TransStrukGetResultXML.TransStrukELMLogDetail != null)
                        MVersicherungsName = TransStrukGetResultXML.TransStrukELMLogDetail.VersicherungsName;
                }

            // The context is disposed at the end of this block, before any XML is parsed; after
            // that, only the response string of the loaded detail is read.
            using (var DBMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
            {
                // The branches that follow are tried in order and at most one query runs. A job
                // header comes first. Next is an institution whose AMATIVersicherungsArt is 7,
                // which uses the same status query by year and job ID. Any other institution is
                // then queried by year, job ID and institution ID, and a log detail comes last,
                // queried with its own detail object. The value 7 test must stay ahead of the
                // general institution test, or that case would fall through to the result query.
                AOMandantLohnContextCore.CheckDbConnectionOpen(DBMandantLohn);
                //Hole aus der Datenbank die XML-Response-String
                if (TransStrukGetResultXML.TransStrukELMJobKopf != null && TransStrukGetResultXML.TransStrukELMJobKopf.TransmitterJobKopf != null)
                    TransmitterJobDetail =
                        AMADBLOTransmitterJobDetail.SelectLohnmeldungStatus(DBMandantLohn, TransStrukGetResultXML.TransStrukELMJobKopf.TransmitterJobKopf.AMAKJJahr,
                            TransStrukGetResultXML.TransStrukELMJobKopf.TransmitterJobKopf.AMATKJobID);
                else if (TransStrukGetResultXML.TransStrukELMJobInstitution is { TransmitterJobInstitution: { } } &&
                         TransStrukGetResultXML.TransStrukELMJobInstitution.TransmitterJobInstitution is
                         { AMATIVersicherungsArt: 7 })
                    //Bei Lohnmeldung die Informationen aus dem Kopf holen
                    TransmitterJobDetail =
                        AMADBLOTransmitterJobDetail.SelectLohnmeldungStatus(DBMandantLohn, TransStrukGetResultXML.TransStrukELMJobInstitution.TransmitterJobInstitution.AMAKJJahr,
                            TransStrukGetResultXML.TransStrukELMJobInstitution.TransmitterJobInstitution.AMATKJobID);
                else if (TransStrukGetResultXML.TransStrukELMJobInstitution != null &&
                         TransStrukGetResultXML.TransStrukELMJobInstitution.TransmitterJobInstitution != null)
                    //Bei Versicherungen muss die Information aus der Institution geholt werden
                    TransmitterJobDetail =
                        AMADBLOTransmitterJobDetail.SelectLohnmeldungResult(DBMandantLohn, TransStrukGetResultXML.TransStrukELMJobInstitution.TransmitterJobInstitution.AMAKJJahr,
                            TransStrukGetResultXML.TransStrukELMJobInstitution.TransmitterJobInstitution.AMATKJobID,
                            TransStrukGetResultXML.TransStrukELMJobInstitution.TransmitterJobInstitution.AMATIJobInstitutionID);
                else if (TransStrukGetResultXML.TransStrukELMLogDetail != null && TransStrukGetResultXML.TransStrukELMLogDetail.TransmitterJobDetail != null)
                    TransmitterJobDetail = AMADBLOTransmitterJobDetail.SelectOne(DBMandantLohn, TransStrukGetResultXML.TransStrukELMLogDetail.TransmitterJobDetail);
            }

            // When no detail row was found, nothing is parsed and the struct comes back with only
            // its start parameter field set.
            if (TransmitterJobDetail != null)
            {
                //XmlDokument für den Response String erstellen.
                var xmlDoc = new XmlDocument();
                // An empty or malformed response string makes LoadXml throw; the catch at the end
                // logs it and the struct is returned without any response data.
                var ResponseString = TransmitterJobDetail.AMATDResponse;
                xmlDoc.LoadXml(ResponseString);

                // Sind im Response ein PingResult vorhanden?
                XmlNodeList? XmlNodeList = null;
                // Holds the first matching element of whichever response kind is found; that node,
                // not the whole document, is what gets deserialised.
                XmlNode? XmlNode = null;

                // GetElementsByTagName with a local name and a namespace URI searches all
                // descendants of the document, so the element is found wherever it sits inside the
                // SOAP envelope.
                XmlNodeList = xmlDoc.GetElementsByTagName("PingResponse", "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes");
                // A ping response is recognised but the list is cleared, so the chain below still
                // goes on to check the other response kinds.
                if (XmlNodeList is { Count: > 0 })
                {
                    // Ping nur bei Lohnübermittlungen über ELM möglich. Enthält keine Daten
                    XmlNodeList = null;
                }

                // Sind im Response ein CheckInteroperabilityResult vorhanden?
                if (XmlNodeList == null || XmlNodeList.Count == 0)
                {
                    // Each step from here on runs only while no earlier step has left a non-empty
                    // list. The first kind present in this order wins: interoperability check,
                    // salary declaration, status, result, service fault, SOAP fault.
                    XmlNodeList = xmlDoc.GetElementsByTagName("CheckInteroperabilityResponse", "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes");
                    if (XmlNodeList is { Count: > 0 })
                    {
                        // The loop only takes the first node in document order; further matches of
                        // the same element are ignored.
                        foreach (XmlNode testNode in XmlNodeList)
                        {
                            XmlNode = testNode;
                            break;
                        }

                        // Reading from the chosen node keeps the surrounding envelope out of what
                        // CheckInteroperabilityResponseType receives.
                        var xmlSerializer = new XmlSerializer(typeof(CheckInteroperabilityResponseType));
                        // If Deserialize throws, this empty instance is what remains in
                        // ResponseIOP when the caught exception lets the struct be returned.
                        TransStrukGetResultXML.ResponseIOP = new CheckInteroperabilityResponseType();
                        using (var xmlReader = new XmlNodeReader(XmlNode))
                        {
                            // Deserialize returns object, so the result is cast to the target
                            // type; XML that does not fit the type makes the serializer throw into
                            // the outer catch.
                            TransStrukGetResultXML.ResponseIOP = (CheckInteroperabilityResponseType)xmlSerializer.Deserialize(xmlReader);
                        }
                    }
                }

                // Sind ein DeclareSalaryResult im Response vorhanden?
                if (XmlNodeList == null || XmlNodeList.Count == 0)
                {
                    // Same pattern for the salary declaration response, which fills
                    // ResponseDeclareSalary when an earlier step found nothing.
                    XmlNodeList = xmlDoc.GetElementsByTagName("DeclareSalaryResponse", "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes");
                    if (XmlNodeList is { Count: > 0 })
                    {
                        foreach (XmlNode testNode in XmlNodeList)
                        {
                            XmlNode = testNode;
                            break;
                        }

                        var xmlSerializer = new XmlSerializer(typeof(DeclareSalaryResponseType));
                        // As with the other kinds, this empty instance stays in place only if
                        // deserialisation fails.
                        TransStrukGetResultXML.ResponseDeclareSalary = new DeclareSalaryResponseType();
                        using (var xmlReader = new XmlNodeReader(XmlNode))
                        {
                            TransStrukGetResultXML.ResponseDeclareSalary = (DeclareSalaryResponseType)xmlSerializer.Deserialize(xmlReader);
                        }
                    }
                }

                // Sind ein GetStatusResult im Response vorhanden?
                if (XmlNodeList == null || XmlNodeList.Count == 0)
                {
                    // Reached only when neither an interoperability nor a declaration response was
                    // present; the status response fills GetStatusResponse.
                    XmlNodeList = xmlDoc.GetElementsByTagName("GetStatusFromDeclareSalaryResponse", "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes");
                    if (XmlNodeList is { Count: > 0 })
                    {
                        foreach (XmlNode testNode in XmlNodeList)
                        {
                            XmlNode = testNode;
                            break;
                        }

                        var xmlSerializer = new XmlSerializer(typeof(SalaryDeclarationStatusResponseType));
                        TransStrukGetResultXML.GetStatusResponse = new SalaryDeclarationStatusResponseType();
                        using (var xmlReader = new XmlNodeReader(XmlNode))
                        {
                            TransStrukGetResultXML.GetStatusResponse = (SalaryDeclarationStatusResponseType)xmlSerializer.Deserialize(xmlReader);
                        }
                    }
                }

                // Sind ein GetResultResult im Response vorhanden?
                if (XmlNodeList == null || XmlNodeList.Count == 0)
                {
                    // The result response fills GetResultResponse. As in the other steps, only the
                    // first matching element is read.
                    XmlNodeList = xmlDoc.GetElementsByTagName("GetResultFromDeclareSalaryResponse", "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes");
                    if (XmlNodeList is { Count: > 0 })
                    {
                        foreach (XmlNode testNode in XmlNodeList)
                        {
                            XmlNode = testNode;
                            break;
                        }

                        var xmlSerializer = new XmlSerializer(typeof(GetResultFromDeclareSalaryResponseType));
                        TransStrukGetResultXML.GetResultResponse = new GetResultFromDeclareSalaryResponseType();
                        using (var xmlReader = new XmlNodeReader(XmlNode))
                        {
                            TransStrukGetResultXML.GetResultResponse = (GetResultFromDeclareSalaryResponseType)xmlSerializer.Deserialize(xmlReader);
                        }
                    }
                }

                // ist ein SalaryDeclarationFault im Response vorhanden?
                if (XmlNodeList == null || XmlNodeList.Count == 0)
                {
                    // A fault element in the service namespace is deserialised into
                    // SalaryDeclarationFault, and the fault code and text are also copied out as
                    // plain strings.
                    XmlNodeList = xmlDoc.GetElementsByTagName("SalaryDeclarationFault", "http://www.brirelio.ch/schema/sd/20130514/SalaryDeclarationServiceTypes");
                    if (XmlNodeList is { Count: > 0 })
                    {
                        foreach (XmlNode testNode in XmlNodeList)
                        {
                            XmlNode = testNode;
                            break;
                        }

                        var xmlSerializer = new XmlSerializer(typeof(SalaryDeclarationFaultType));
                        TransStrukGetResultXML.SalaryDeclarationFault = new SalaryDeclarationFaultType();
                        using (var xmlReader = new XmlNodeReader(XmlNode))
                        {
                            TransStrukGetResultXML.SalaryDeclarationFault = (SalaryDeclarationFaultType)xmlSerializer.Deserialize(xmlReader);
                            
                            // Fehlercode und Fehlertext auslesen
                            XmlNodeList = xmlDoc.GetElementsByTagName("faultcode");
                            {
                                // faultcode is looked up by qualified name without a namespace, so
                                // only an unprefixed faultcode element anywhere in the document
                                // matches; a prefixed name such as soap:faultcode would not.
                                XmlNode? FehlerNode = null;
                                if (XmlNodeList is { Count: > 0 })
                                {
                                    foreach (XmlNode testNode in XmlNodeList)
                                    {
                                        // The first match in document order supplies FaultCode;
                                        // later faultcode elements are ignored.
                                        FehlerNode = testNode;
                                        break;
                                    }
                                    if (FehlerNode != null)
                                    { TransStrukGetResultXML.FaultCode = FehlerNode.InnerText; }
                                }
                            }
                            // Fehlercode und Fehlertext auslesen
                            XmlNodeList = xmlDoc.GetElementsByTagName("faultstring");
                            {
                                // After this lookup XmlNodeList holds the faultstring matches. The
                                // SOAP fault check below therefore runs only if no faultstring
                                // element was found.
                                XmlNode? FehlerNode = null;
                                if (XmlNodeList is { Count: > 0 })
                                {
                                    foreach (XmlNode testNode in XmlNodeList)
                                    {
                                        FehlerNode = testNode;
                                        break;
                                    }
                                    // FaultString gets the InnerText of the first faultstring
                                    // element, which includes the text of any child nodes.
                                    if (FehlerNode != null)
                                    { TransStrukGetResultXML.FaultString = FehlerNode.InnerText; }
                                }
                            }
                        }
                    }
                }
                
                // Sind ein SOAP Fault im Response vorhanden?
                if (XmlNodeList == null || XmlNodeList.Count == 0)
                {
                    // SOAP faults are looked up in the SOAP 1.1 envelope namespace rather than the
                    // service namespace used above.
                    XmlNodeList = xmlDoc.GetElementsByTagName("Fault", "http://schemas.xmlsoap.org/soap/envelope/");
                    if (XmlNodeList is { Count: > 0 })
                    {
                        // The flag is set as soon as a Fault element exists, before fault code and
                        // text are read, so it stays true even if those lookups find nothing.
                        TransStrukGetResultXML.SOAPFault = true;
                        foreach (XmlNode testNode in XmlNodeList)
                        {
                            // The chosen Fault node is not deserialised; only its presence and the
                            // separate faultcode and faultstring lookups feed the result.
                            XmlNode = testNode;
                            break;
                        }

                        // Fehlercode und Fehlertext auslesen
                        XmlNodeList = xmlDoc.GetElementsByTagName("faultcode");
                        {
                            // As in the service fault step, the first unprefixed faultcode element
                            // in the whole document supplies FaultCode, which need not be the one
                            // inside the Fault found above.
                            XmlNode? FehlerNode = null;
                            if (XmlNodeList is { Count: > 0 })
                            {
                                foreach (XmlNode testNode in XmlNodeList)
                                {
                                    FehlerNode = testNode;
                                    break;
                                }
                                if (FehlerNode != null)
                                { TransStrukGetResultXML.FaultCode = FehlerNode.InnerText; }
                            }
                        }
                        // Fehlercode und Fehlertext auslesen
                        XmlNodeList = xmlDoc.GetElementsByTagName("faultstring");
                        {
                            // When no faultstring element exists, FaultString keeps whatever value
                            // it had before.
                            XmlNode? FehlerNode = null;
                            if (XmlNodeList is { Count: > 0 })
                            {
                                foreach (XmlNode testNode in XmlNodeList)
                                {
                                    FehlerNode = testNode;
                                    break;
                                }
                                if (FehlerNode != null)
                                { TransStrukGetResultXML.FaultString = FehlerNode.InnerText; }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Failures from the database query, XML parsing or deserialisation all end here. The
            // base exception is logged and the method returns the partly filled struct instead of
            // rethrowing.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString() ?? "", true);
        }

        return TransStrukGetResultXML;
    }

    /// <summary>
    ///     Aufbau des TreeView Eintrags ResponseContext
    /// </summary>
    /// <param name="pResponseContext">UserAgent Context</param>
    /// <returns>Node mit UserAgent Informationen</returns>
    private NodeItem AufbauTreeViewResponseContext(ResponseContextType pResponseContext)
    {
        // Returns null when pResponseContext is null; otherwise the context node built below.
        NodeItem returnValue = null;
        NodeItem NodeImage;
        try
        {
            
            if (pResponseContext != null)
            {
                // From here until the final assignment the result is an empty NodeItem, so an
                // exception thrown while building returns that empty node rather than null.
                returnValue = new NodeItem();
                // Root of the context subtree and the node that is returned. Its children are the
                // user agent node and then the technical details node.
                NodeImage = new NodeItem
                {
                    NodeImage = AOUImgResources.ImgAuswertung,
                    NodeImageVisibility = Visibility.Visible,
                    NodeText = AOResource.TXT_Auftrags_Kontext
                };
                // The user agent child is added only when the context carries one and
                // AufbauTreeViewUserAgent returns a node; it then comes before the technical
                // details.
                if (pResponseContext.UserAgent != null)
                {
                    var DataResponseUserAgent = AufbauTreeViewUserAgent(pResponseContext.UserAgent);
                    if (DataResponseUserAgent != null) NodeImage.Items.Add(DataResponseUserAgent);
                }

                // Groups the plain text leaves below. Each leaf is the resource label, a colon and
                // a space, then the value.
                var DataResponseTechnicalDetails = new NodeItem
                {
                    NodeImage = AOUImgResources.ImgTool,
                    NodeImageVisibility = Visibility.Visible,
                    NodeText = AOResource.TXT_Technische_Details
                };
                NodeImage.Items.Add(DataResponseTechnicalDetails);

                var DataResponseContextInstitutionName = new NodeItem { NodeText = AOResource.TXT_Institutionname + ": " + pResponseContext.InstitutionName };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextInstitutionName);
                // The custom format gives day.month.year and 24-hour time with milliseconds; the
                // ':' in the pattern is replaced by the current culture's time separator.
                var DataResponseContextTransmissionDate = new NodeItem { NodeText = AOResource.TXT_Uebertragungszeitpunkt + ": " + pResponseContext.TransmissionDate.ToString("dd.MM.yyyy HH:mm:ss.fff") };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextTransmissionDate);
                // Only the response context shows a declaration ID; the addressee and fault
                // context builders omit this leaf.
                var DataResponseContextDeclarationId = new NodeItem { NodeText = AOResource.TXT_Declare_ID + ": " + pResponseContext.DeclarationID };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextDeclarationId);
                var DataResponseContextResponseId = new NodeItem { NodeText = AOResource.TXT_Response_ID + ": " + pResponseContext.ResponseID };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextResponseId);
                var DataResponseContextRequestId = new NodeItem { NodeText = AOResource.TXT_Request_ID + ": " + pResponseContext.RequestID };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextRequestId);
                // TestCase is checked only for presence: any non-null value shows the Ja text and
                // a null one shows Nein.
                var TextJaNin = AOResource.TXT_Nein;
                if (pResponseContext.TestCase != null) TextJaNin = AOResource.TXT_Ja;
                var DataResponseContextTestcase = new NodeItem() { NodeText = AOResource.TXT_Testfall + ": " + TextJaNin };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextTestcase);
                // Only now does the populated root replace the empty placeholder as the result.
                returnValue = NodeImage;
            }
        }
        catch (Exception ex)
        {
            // Logging leaves returnValue as it was, so a caller can receive null, an empty node or
            // the full subtree.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString() ?? "", true);
        }
        return returnValue;
    }

    /// <summary>
    ///     Aufbau des TreeView Eintrags AdresseeContext
    /// </summary>
    /// <param name="pAddresseeContext">AdresseeContext Kontext</param>
    /// <returns>Node mit Adressenangaben</returns>
    private NodeItem AufbauTreeViewAddresseeContext(AddresseeContextType pAddresseeContext)
    {
        // Null in gives null out. The structure mirrors AufbauTreeViewResponseContext apart from
        // the icon, the label, a sort value and the missing declaration ID.
        NodeItem returnValue = null;
        try
        {
            if (pAddresseeContext != null)
            {
                // As in the response context builder, an exception after this line returns this
                // empty node instead of null.
                returnValue = new NodeItem();
                NodeItem NodeImage;
                // NodeSort 40 is assigned only on this context root; the response and fault
                // context roots do not set NodeSort.
                NodeImage = new NodeItem
                {
                    NodeSort = 40,
                    NodeImage = AOUImgResources.ImgAdressKontext,
                    NodeImageVisibility = Visibility.Visible,
                    NodeText = AOResource.TXT_Adress_Kontext
                };
                // The optional user agent node is added before the technical details, as in the
                // other context builders.
                if (pAddresseeContext.UserAgent != null)
                {
                    var DataResponseUserAgent = AufbauTreeViewUserAgent(pAddresseeContext.UserAgent);
                    if (DataResponseUserAgent != null) NodeImage.Items.Add(DataResponseUserAgent);
                }

                var DataResponseTechnicalDetails = new NodeItem
                {
                    NodeImage = AOUImgResources.ImgTool,
                    NodeImageVisibility = Visibility.Visible,
                    NodeText = AOResource.TXT_Technische_Details
                };
                NodeImage.Items.Add(DataResponseTechnicalDetails);

                // The leaves are institution name, transmission time, response ID, request ID and
                // test case flag, in that order.
                var DataResponseContextInstitutionName = new NodeItem { NodeText = AOResource.TXT_Institutionname + ": " + pAddresseeContext.InstitutionName };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextInstitutionName);
                // Same timestamp format as the response context, with the culture's time
                // separator.
                var DataResponseContextTransmissionDate = new NodeItem { NodeText = AOResource.TXT_Uebertragungszeitpunkt + ": " + pAddresseeContext.TransmissionDate.ToString("dd.MM.yyyy HH:mm:ss.fff") };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextTransmissionDate);
                var DataResponseContextResponseId = new NodeItem { NodeText = AOResource.TXT_Response_ID + ": " + pAddresseeContext.ResponseID };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextResponseId);
                var DataResponseContextRequestId = new NodeItem { NodeText = AOResource.TXT_Request_ID + ": " + pAddresseeContext.RequestID };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextRequestId);
                var TextJaNin = AOResource.TXT_Nein;
                // The presence of TestCase, not its value, decides between Ja and Nein.
                if (pAddresseeContext.TestCase != null) TextJaNin = AOResource.TXT_Ja;
                var DataResponseContextTestcase = new NodeItem { NodeText = AOResource.TXT_Testfall + ": " + TextJaNin };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextTestcase);
                returnValue = NodeImage;
            }
        }
        catch (Exception ex)
        {
            // On failure the method returns null or the empty placeholder, depending on how far it
            // got.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString() ?? "", true);
        }
        return returnValue;
    }

    /// <summary>
    ///     Aufbau des TreeView Eintrags FaultContext
    /// </summary>
    /// <param name="pFaultContext">FaultContext Kontext</param>
    /// <returns>Node mit Adressenangaben</returns>
    private NodeItem AufbauTreeViewFaultContext(FaultContextType pFaultContext)
    {
        // Builds the same shape as the addressee context, but with the fault context icon and
        // label and no sort value.
        NodeItem returnValue = null;
        try
        {
            if (pFaultContext != null)
            {
                // An exception after this point leaves this empty node as the result.
                returnValue = new NodeItem();
                NodeItem NodeImage;
                NodeImage = new NodeItem
                {
                    NodeImage = AOUImgResources.ImgFehlerKontext,
                    NodeImageVisibility = Visibility.Visible,
                    NodeText = AOResource.TXT_Fehler_Kontext
                };
                // The user agent node is added first when present, ahead of the technical details
                // group.
                if (pFaultContext.UserAgent != null)
                {
                    var DataResponseUserAgent = AufbauTreeViewUserAgent(pFaultContext.UserAgent);
                    if (DataResponseUserAgent != null) NodeImage.Items.Add(DataResponseUserAgent);
                }

                var DataResponseTechnicalDetails = new NodeItem
                {
                    NodeImage = AOUImgResources.ImgTool,
                    NodeImageVisibility = Visibility.Visible,
                    NodeText = AOResource.TXT_Technische_Details
                };
                NodeImage.Items.Add(DataResponseTechnicalDetails);

                var DataResponseContextInstitutionName = new NodeItem { NodeText = AOResource.TXT_Institutionname + ": " + pFaultContext.InstitutionName };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextInstitutionName);
                // The timestamp uses the same day.month.year time pattern as the other contexts.
                var DataResponseContextTransmissionDate = new NodeItem { NodeText = AOResource.TXT_Uebertragungszeitpunkt + ": " + pFaultContext.TransmissionDate.ToString("dd.MM.yyyy HH:mm:ss.fff") };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextTransmissionDate);
                var DataResponseContextResponseId = new NodeItem { NodeText = AOResource.TXT_Response_ID + ": " + pFaultContext.ResponseID };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextResponseId);
                var DataResponseContextRequestId = new NodeItem { NodeText = AOResource.TXT_Request_ID + ": " + pFaultContext.RequestID };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextRequestId);
                var TextJaNin = AOResource.TXT_Nein;
                // Any non-null TestCase shows Ja; only a null one shows Nein.
                if (pFaultContext.TestCase != null) TextJaNin = AOResource.TXT_Ja;
                var DataResponseContextTestcase = new NodeItem { NodeText = AOResource.TXT_Testfall + ": " + TextJaNin };
                DataResponseTechnicalDetails.Items.Add(DataResponseContextTestcase);
                returnValue = NodeImage;
            }
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so the caller sees null, an empty node or the full
            // subtree.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString() ?? "", true);
        }
        return returnValue;
    }

    /// <summary>
    ///     Aufbau des TreeView Eintrags UserAgent
    /// </summary>
    /// <param name="pUserAgent">UserAgent Detailangaben</param>
    /// <returns>Node mit UserAgent Informationen</returns>
    private NodeItem AufbauTreeViewUserAgent(UserAgentType pUserAgent)
    {
        // Returns null for a null argument. Otherwise it returns a node labelled with the
        // application information text whose five leaves show producer, product name, version,
        // certificate and salary standard version.
        NodeItem returnValue = null;
        try
        {
            if (pUserAgent != null)
            {
                // If building throws after this line, the caller receives this empty node instead
                // of null.
                returnValue = new NodeItem();
                var DataResponseUserAgent = new NodeItem
                {
                    NodeImage = AOUImgResources.ImgApplikation,
                    NodeImageVisibility = Visibility.Visible,
                    NodeText = AOResource.TXT_Applikationsinformationen
                };
                // String concatenation turns a null Producer into an empty value, leaving only the
                // label and colon; the same holds for the name, version and certificate leaves.
                var DataResponseAgentProducer = new NodeItem { NodeText = AOResource.TXT_Applikations_Hersteller + ": " + pUserAgent.Producer };
                DataResponseUserAgent.Items.Add(DataResponseAgentProducer);
                var DataResponseAgentName = new NodeItem { NodeText = AOResource.TXT_Produkte_Name + ": " + pUserAgent.Name };
                DataResponseUserAgent.Items.Add(DataResponseAgentName);
                var DataResponseAgentVersion = new NodeItem { NodeText = AOResource.TXT_Produkte_Version + ": " + pUserAgent.Version };
                DataResponseUserAgent.Items.Add(DataResponseAgentVersion);
                var DataResponseAgentCertificate = new NodeItem { NodeText = AOResource.TXT_Zertifikat + ": " + pUserAgent.Certificate };
                DataResponseUserAgent.Items.Add(DataResponseAgentCertificate);
                var DataResponseAgentELMSalaryStandardVersion = new NodeItem { NodeText = AOResource.TXT_Lohnstandard_CH_Version + ": " + pUserAgent.ELMSalaryStandardVersion.ToString() };
                DataResponseUserAgent.Items.Add(DataResponseAgentELMSalaryStandardVersion);
                // The populated node replaces the empty placeholder only after all five leaves are
                // added.
                returnValue = DataResponseUserAgent;
            }
        }
        catch (Exception ex)
        {
            // Errors are logged, not rethrown, so the context builders must handle a null or empty
            // node here.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString() ?? "", true);
        }
        return returnValue;
    }

    /// <summary>
    ///     Aufbau der TreeView Eintrags Notification
    /// </summary>
    /// <param name="pListNotification">Liste aller Notification</param>
    /// <param name="pMeldungsTyp">MeldungsTyp 1-Warnung 2-Information 3-Fehler</param>
    /// <returns>Node mit Meldungen</returns>
    private NodeItem AufbauTreeViewNotification(List<NotificationType> pListNotification, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp pMeldungsTyp)
    {
        // Returns null for a null or empty list; otherwise one group node for the given message
        // type with a child for each notification.
        NodeItem returnValue = null;
        // Stays null for a message type other than error, warning or information, so the group and
        // its items then show no image.
        ImageSource ImageMeldungsTyp = null;
        // Starts as the bare message type label. A matched type appends a colon and its name; an
        // error, for example, gives the Mitteilungstyp text followed by ": " and the Fehler text.
        string NodeImageTooltipText = AOResource.TXT_Mitteilungstyp;
        try
        {
            if (pListNotification != null && pListNotification.Count() > 0)
            {
                // Left empty when the type matches none of the three branches, giving a group node
                // with no text.
                string MeldungsTyp = string.Empty;
                if (pMeldungsTyp == AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Error)
                {
                    MeldungsTyp = AOResource.TXT_Fehler;
                    ImageMeldungsTyp = AOUImgResources.ImgFehler;
                    NodeImageTooltipText = NodeImageTooltipText + ": " + AOResource.TXT_Fehler;
                }
                else if (pMeldungsTyp == AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warning)
                {
                    MeldungsTyp = AOResource.TXT_Warnung;
                    ImageMeldungsTyp = AOUImgResources.ImgWarnung;
                    NodeImageTooltipText = NodeImageTooltipText + ": " + AOResource.TXT_Warnung;
                }
                else if (pMeldungsTyp == AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information)
                {
                    MeldungsTyp = AOResource.TXT_Information;
                    ImageMeldungsTyp = AOUImgResources.ImgInformation;
                    NodeImageTooltipText = NodeImageTooltipText + ": " + AOResource.TXT_Information;
                }

                // The group node carries the type's image and text but no tooltip; only the
                // individual notification nodes get the tooltip.
                var DataResponseDataNotificationItemTyp = new NodeItem
                {
                    NodeImage = ImageMeldungsTyp,
                    NodeImageVisibility = Visibility.Visible,
                    NodeText = MeldungsTyp
                };
                // Notifications are added in list order. Each one gets its own node plus two
                // leaves for quality level and code.
                foreach (var notificationItem in pListNotification)
                {
                    // QualityLevelConverter turns the raw quality level into the text shown in the
                    // leaf.
                    var QualityLevel = AOLOELM.QualityLevelConverter(notificationItem.QualityLevel);
                    // The description passes through FormatBemerkung for the node text. The image
                    // and tooltip repeat the group's, so each entry shows its type.
                    var DataResponseNotification = new NodeItem
                    {
                        NodeImage = ImageMeldungsTyp,
                        NodeImageVisibility = Visibility.Visible,
                        NodeImageTooltipText = NodeImageTooltipText,
                        NodeText = AOUTools.FormatBemerkung(notificationItem.Description)
                    };
                    DataResponseDataNotificationItemTyp.Items.Add(DataResponseNotification);
                    
                    var DataResponseNotificationQualityLevel = new NodeItem { NodeText = AOResource.TXT_Pruefstufe + ": " + QualityLevel };
                    DataResponseNotification.Items.Add(DataResponseNotificationQualityLevel);
                    
                    // DescriptionCode is appended as it is; a null code leaves just the label and
                    // colon.
                    var DataResponseNotificationCode = new NodeItem { NodeText = AOResource.TXT_Code + ": " + notificationItem.DescriptionCode };
                    DataResponseNotification.Items.Add(DataResponseNotificationCode);
                }
                returnValue = DataResponseDataNotificationItemTyp;
            }
        }
        catch (Exception ex)
        {
            // An exception partway through the loop is logged and null is returned, because
            // returnValue is assigned only after the loop finishes.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString() ?? "", true);
        }
        return returnValue;
    }

    /// <summary>
    ///     Aufbau der TreeView Eintrags Notification
    /// </summary>
    /// <param name="pListNotification">Liste aller Notification</param>
    /// <param name="pMeldungsTyp">MeldungsTyp 1-Warnung 2-Information 3-Fehler</param>
    /// <returns>Node mit Meldungen</returns>
    private NodeItem AufbauTreeViewNotification(List<NotificationType1> pListNotification, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp pMeldungsTyp)
    {
        // Same logic as the NotificationType overload, for the separate NotificationType1 list
        // type. The two bodies are identical, so a change to one should be made in both.
        NodeItem returnValue = null;
        // Stays null when the message type is not error, warning or information, leaving every
        // node in the group without an image.
        ImageSource ImageMeldungsTyp = null;
        string NodeImageTooltipText = AOResource.TXT_Mitteilungstyp;
        try
        {
            // A null or empty list skips building, and the method returns null.
            if (pListNotification != null && pListNotification.Count() > 0)
            {
                string MeldungsTyp = string.Empty;
                if (pMeldungsTyp == AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Error)
                {
                    MeldungsTyp = AOResource.TXT_Fehler;
                    ImageMeldungsTyp = AOUImgResources.ImgFehler;
                    NodeImageTooltipText = NodeImageTooltipText + ": " + AOResource.TXT_Fehler;
                }
                else if (pMeldungsTyp == AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warning)
                {
                    MeldungsTyp = AOResource.TXT_Warnung;
                    ImageMeldungsTyp = AOUImgResources.ImgWarnung;
                    NodeImageTooltipText = NodeImageTooltipText + ": " + AOResource.TXT_Warnung;
                }
                else if (pMeldungsTyp == AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Information)
                {
                    MeldungsTyp = AOResource.TXT_Information;
                    ImageMeldungsTyp = AOUImgResources.ImgInformation;
                    NodeImageTooltipText = NodeImageTooltipText + ": " + AOResource.TXT_Information;
                }

                // The group node has the type's image and text but no tooltip.
                var DataResponseDataNotificationItemTyp = new NodeItem
                {
                    NodeImage = ImageMeldungsTyp,
                    NodeImageVisibility = Visibility.Visible,
                    NodeText = MeldungsTyp
                };
                // Each notification becomes a node with quality level and code leaves, added in
                // list order.
                foreach (var notificationItem in pListNotification)
                {
                    // The quality level is converted to display text with the same converter as
                    // the other overload.
                    var QualityLevel = AOLOELM.QualityLevelConverter(notificationItem.QualityLevel);
                    var DataResponseNotification = new NodeItem
                    {
                        NodeImage = ImageMeldungsTyp,
                        NodeImageVisibility = Visibility.Visible,
                        NodeImageTooltipText = NodeImageTooltipText,
                        NodeText = AOUTools.FormatBemerkung(notificationItem.Description)
                    };
                    DataResponseDataNotificationItemTyp.Items.Add(DataResponseNotification);
                    
                    var DataResponseNotificationQualityLevel = new NodeItem { NodeText = AOResource.TXT_Pruefstufe + ": " + QualityLevel };
                    DataResponseNotification.Items.Add(DataResponseNotificationQualityLevel);
                    
                    // A null DescriptionCode leaves only the label and colon in the leaf text.
                    var DataResponseNotificationCode = new NodeItem { NodeText = AOResource.TXT_Code + ": " + notificationItem.DescriptionCode };
                    DataResponseNotification.Items.Add(DataResponseNotificationCode);
                }
                returnValue = DataResponseDataNotificationItemTyp;
            }
        }
        catch (Exception ex)
        {
            // As in the other overload, failure before the final assignment returns null after
            // logging.
            AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString() ?? "", true);
        }
        return returnValue;
    }
}
