/*
 * Part of the detail view model for a salary declaration result: it turns an error response into
 * NodeItem tree nodes for display, fills response, institution-level and person-level objects with
 * sample notifications, and releases the view model's data and message registrations.
 * AufbauTreeViewErrorResponse builds top-level nodes for the end-user, detail and fault
 * information. Under the fault node it gathers the child nodes made by AufbauTreeViewNotification
 * for errors, warnings and infos, plus the node made by AufbauTreeViewFaultContext. The three
 * test-data methods write into the object they receive and return that same reference, adding
 * notification arrays only where a slot is still null. The tree and test-data methods each catch
 * their exceptions, log the base exception through AALGlobalLog and return whatever result they
 * held at that moment.
 */
using Brirelio.Transmitter._20130514.Reference;
using GalneLor.Global;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using GalneLor.Resources.Resources;
namespace GalneLor.Lohn
{
    /// <summary
    /// View-Model
    /// 
    /// Ansicht der Gesamt-Meldung an die Ausgleichskasse
    /// </summary>
	public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region Hilfs Methoden
        /// <summary
        /// AUFBAU TREE
        /// 
        /// Baut einen Tree zur Darstellung auf für den Fehlerantwort-Typ
        /// </summary>
        /// <returns>TREE</returns>
        private List<NodeItem> AufbauTreeViewErrorResponse(ErrorResponseType pErrorResponse)
        {
            // Stays null when pErrorResponse is null, so callers get null rather than an empty
            // list for a missing response. Once the list is created, it is returned even if a
            // later step throws.
            List<NodeItem> nodeReturn = null;
            try
            {
                if (pErrorResponse != null)
                {
                    nodeReturn = new List<NodeItem>();

                    // The end-user line is the first node for every non-null response. If
                    // EndUserInformation is null, C# concatenation treats it as empty, so the text
                    // simply ends after the colon and space.
                    NodeItem nodeEuInfo = new NodeItem();
                    nodeEuInfo.NodeSort = 10;
                    nodeEuInfo.NodeText = AOResource.TXT_Endbenutzer_Information + ": " + pErrorResponse.EndUserInformation;
                    nodeReturn.Add(nodeEuInfo);

                    // The detail node is added only when the detail text has content. A null or
                    // empty string both count as absent, and no placeholder node is created.
                    if (pErrorResponse.DetailInformation != null && !String.IsNullOrEmpty(pErrorResponse.DetailInformation))
                    {
                        NodeItem nodeDetailInfo = new NodeItem();
                        nodeDetailInfo.NodeSort = 10;
                        nodeDetailInfo.NodeText = AOResource.TXT_Detailinformation + ": " + pErrorResponse.DetailInformation;
                        nodeReturn.Add(nodeDetailInfo);
                    }

                    // The fault node is built completely, children included, and added to the list
                    // only at the end. An exception while building it, such as a null FaultState
                    // when reading Code, drops this node but still returns the end-user and detail
                    // nodes already added.
                    if (pErrorResponse.FaultInformation != null)
                    {
                        NodeItem nodeFaultInfo = new NodeItem();
                        // Only the fault node gets an image, and it is made visible here.
                        // NodeItem's constructor sets every image to collapsed, so without this
                        // line the picture would not show.
                        nodeFaultInfo.NodeImage = (System.Windows.Media.Imaging.BitmapImage)AOUImgResources.ImgReportFehler;
                        nodeFaultInfo.NodeImageVisibility = System.Windows.Visibility.Visible;
                        nodeFaultInfo.NodeSort = 10;
                        // The enum code is written out by its name through ToString; for example,
                        // FaultCodeType.NOT_accepted appears as "NOT_accepted" after the recipient
                        // fault label.
                        nodeFaultInfo.NodeText = AOResource.TXT_Fehlerinformation_Empfaenger + ": " + pErrorResponse.FaultInformation.FaultState.Code.ToString();
           
                        #region #Notification
                        #region ! Notification Error      
                        if (pErrorResponse.FaultInformation.FaultState.Error != null)
                        {
                            // The error array is copied into a List so it can be passed to
                            // AufbauTreeViewNotification together with the FEHLER message type.
                            List<NotificationType1> tNotificationError = new List<NotificationType1>(pErrorResponse.FaultInformation.FaultState.Error);
                            NodeItem nodeNotificationError = AufbauTreeViewNotification(tNotificationError, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.FEHLER);
                            // Only the children of the returned wrapper node are used, and the
                            // wrapper itself never enters the tree, so errors hang directly under
                            // the fault node. A null result, or one without children, adds
                            // nothing.
                            if (nodeNotificationError != null && nodeNotificationError.Items != null && nodeNotificationError.Items.Count > 0)
                            {
                                // ToList takes a snapshot so List.ForEach can be used. The items
                                // are shared NodeItem references, so setting NodeSort on the
                                // snapshot changes the real nodes. Errors get 10, warnings 20 and
                                // infos 30, which ranks them in that order wherever siblings are
                                // sorted by NodeSort.
                                nodeNotificationError.Items.ToList().ForEach(a => a.NodeSort = 10);
                                // Children are appended after anything already under the fault
                                // node, so the insertion order there is errors, then warnings,
                                // then infos, then the fault context.
                                nodeNotificationError.Items.ToList().ForEach(nodeFaultInfo.Items.Add);
                            }                            
                        }
                        #endregion

                        #region ! Notification Warning
                        if (pErrorResponse.FaultInformation.FaultState.Warning != null)
                        {
                            List<NotificationType1> tNotificationWarning = new List<NotificationType1>(pErrorResponse.FaultInformation.FaultState.Warning);
                            // Same handling as for errors, but with the WARNUNG message type.
                            NodeItem nodeNotificationWarning = AufbauTreeViewNotification(tNotificationWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.WARNUNG);
                            if (nodeNotificationWarning != null && nodeNotificationWarning.Items != null && nodeNotificationWarning.Items.Count > 0)
                            {
                                // Warnings get 20, between errors at 10 and infos at 30.
                                nodeNotificationWarning.Items.ToList().ForEach(a => a.NodeSort = 20);
                                nodeNotificationWarning.Items.ToList().ForEach(nodeFaultInfo.Items.Add);
                            }                            
                        }
                        #endregion

                        #region ! Notification Info
                        if (pErrorResponse.FaultInformation.FaultState.Info != null)
                        {
                            List<NotificationType1> tNotificationInfo = new List<NotificationType1>(pErrorResponse.FaultInformation.FaultState.Info);
                            // Same handling as for errors and warnings, with the INFO message
                            // type.
                            NodeItem nodeNotificationInfo = AufbauTreeViewNotification(tNotificationInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.INFO);
                            if (nodeNotificationInfo != null && nodeNotificationInfo.Items != null && nodeNotificationInfo.Items.Count > 0)
                            {
                                // Infos get 30, the highest of the three notification ranks, so
                                // they follow errors and warnings when sorted.
                                nodeNotificationInfo.Items.ToList().ForEach(a => a.NodeSort = 30);
                                nodeNotificationInfo.Items.ToList().ForEach(nodeFaultInfo.Items.Add);
                            }                            
                        }
                        #endregion
                        #endregion
                
                        #region #FaultContext    
                        // The fault context node, if one is built, becomes the last child of the
                        // fault node. It keeps whatever NodeSort AufbauTreeViewFaultContext gave
                        // it, because its sort value is not reassigned here.
                        if (pErrorResponse.FaultInformation.FaultContext != null)
                        {
                            NodeItem nodeFaultContext = AufbauTreeViewFaultContext(pErrorResponse.FaultInformation.FaultContext);
                            if (nodeFaultContext != null)
                            {
                                nodeFaultInfo.Items.Add(nodeFaultContext);
                            }
                        }
                        #endregion

                        nodeReturn.Add(nodeFaultInfo);
                    }
                }
            }
            catch (Exception _Err)
            {
                // GetBaseException logs the innermost cause rather than an outer wrapper. Nothing
                // is rethrown, so the caller sees only a null or partly filled list.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, _Err.GetBaseException().ToString(), true);
            }
            return nodeReturn;
        }


        /// <summary
        /// TESTDATEN
        /// 
        /// Ùbernimmt die Fehlerbehandlung von Notifications der Stufe Institution
        /// </summary>
        private ErrorResponseType CreateTestdatenInstitution(ErrorResponseType pErrorResponseType)
        {
            // Null input returns null. Otherwise the result is the very object that was passed in,
            // changed in place.
            ErrorResponseType returnvalue = null;
            try
            {
                if (pErrorResponseType != null)
                {
                    returnvalue = new ErrorResponseType();
                    // This assignment replaces the instance created on the line above. Every
                    // change below therefore lands on the caller's pErrorResponseType and is
                    // visible through any other reference to it.
                    returnvalue = pErrorResponseType;

                    // Any existing FaultInformation, with its context and notifications, is
                    // replaced by a new one. The null checks below therefore look at the fresh
                    // FaultState, not at the caller's earlier data.
                    returnvalue.FaultInformation = new SalaryDeclarationFaultType();
                    returnvalue.FaultInformation.FaultContext = new FaultContextType();
                    returnvalue.FaultInformation.FaultState = new FaultStateType();
                    // The code set here is the value AufbauTreeViewErrorResponse prints after the
                    // recipient fault label.
                    returnvalue.FaultInformation.FaultState.Code = FaultCodeType.NOT_accepted;
                    returnvalue.FaultInformation.FaultContext.UserAgent = new UserAgentType();
                    returnvalue.FaultInformation.FaultContext.UserAgent.Producer = "Test Applikations-Hersteller";
                    returnvalue.FaultInformation.FaultContext.UserAgent.Name = "Test Name";
                    returnvalue.FaultInformation.FaultContext.UserAgent.Version = "Test Version";
                    returnvalue.FaultInformation.FaultContext.UserAgent.Certificate = "Test Zertifikat";
                    returnvalue.FaultInformation.FaultContext.UserAgent.ELMSalaryStandardVersion = 4;
                    returnvalue.FaultInformation.FaultContext.InstitutionName = "Test Institutions-Name";
                    // DateTime.Now stamps the local time, so each call gives a different
                    // transmission date.
                    returnvalue.FaultInformation.FaultContext.TransmissionDate = DateTime.Now;
                    returnvalue.FaultInformation.FaultContext.ResponseID = "Test Response-ID";
                    returnvalue.FaultInformation.FaultContext.RequestID = "Test Request-ID";

                    // Each notification slot is filled only while it is null. Each one gets four
                    // entries with the quality levels Acceptance, Comment, Plausibility and
                    // Validity, in that order.
                    if (returnvalue.FaultInformation.FaultState.Error == null)
                    {
                        List<NotificationType1> tNotificationTypes = new List<NotificationType1>();
                        NotificationType1 tNotificationType = new NotificationType1();
                        tNotificationType.DescriptionCode = "000100";
                        tNotificationType.QualityLevel = QualityLevelType1.Acceptance;
                        tNotificationType.Description = "Das ist ein Test-Fehler auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType);

                        NotificationType1 tNotificationType2 = new NotificationType1();
                        tNotificationType2.DescriptionCode = "000200";
                        tNotificationType2.QualityLevel = QualityLevelType1.Comment;
                        tNotificationType2.Description = "Das ist ein Test-Fehler auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType2);

                        NotificationType1 tNotificationType3 = new NotificationType1();
                        tNotificationType3.DescriptionCode = "000300";
                        tNotificationType3.QualityLevel = QualityLevelType1.Plausibility;
                        tNotificationType3.Description = "Das ist ein Test-Fehler auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType3);

                        NotificationType1 tNotificationType4 = new NotificationType1();
                        tNotificationType4.DescriptionCode = "000400";
                        tNotificationType4.QualityLevel = QualityLevelType1.Validity;
                        tNotificationType4.Description = "Das ist ein Test-Fehler auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType4);

                        // ToArray turns the list into the array the Error property holds.
                        // AufbauTreeViewErrorResponse later copies this array back into a list.
                        returnvalue.FaultInformation.FaultState.Error = tNotificationTypes.ToArray();
                    }

                    // Warnings follow the same pattern as errors, with codes 111100 to 111400 and
                    // their own description text.
                    if (returnvalue.FaultInformation.FaultState.Warning == null)
                    {
                        List<NotificationType1> tNotificationTypes = new List<NotificationType1>();
                        NotificationType1 tNotificationType = new NotificationType1();
                        tNotificationType.DescriptionCode = "111100";
                        tNotificationType.QualityLevel = QualityLevelType1.Acceptance;
                        tNotificationType.Description = "Das ist ein Test-Warnung auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType);

                        NotificationType1 tNotificationType2 = new NotificationType1();
                        tNotificationType2.DescriptionCode = "111200";
                        tNotificationType2.QualityLevel = QualityLevelType1.Comment;
                        tNotificationType2.Description = "Das ist ein Test-Warnung auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType2);

                        NotificationType1 tNotificationType3 = new NotificationType1();
                        tNotificationType3.DescriptionCode = "111300";
                        tNotificationType3.QualityLevel = QualityLevelType1.Plausibility;
                        tNotificationType3.Description = "Das ist ein Test-Warnung auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType3);

                        NotificationType1 tNotificationType4 = new NotificationType1();
                        tNotificationType4.DescriptionCode = "111400";
                        tNotificationType4.QualityLevel = QualityLevelType1.Validity;
                        tNotificationType4.Description = "Das ist ein Test-Warnung auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType4);

                        returnvalue.FaultInformation.FaultState.Warning = tNotificationTypes.ToArray();
                    }

                    // Infos complete the set with codes 222100 to 222400, so all three categories
                    // hold four entries.
                    if (returnvalue.FaultInformation.FaultState.Info == null)
                    {
                        List<NotificationType1> tNotificationTypes = new List<NotificationType1>();
                        NotificationType1 tNotificationType = new NotificationType1();
                        tNotificationType.DescriptionCode = "222100";
                        tNotificationType.QualityLevel = QualityLevelType1.Acceptance;
                        tNotificationType.Description = "Das ist ein Test-Information auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType);

                        NotificationType1 tNotificationType2 = new NotificationType1();
                        tNotificationType2.DescriptionCode = "222200";
                        tNotificationType2.QualityLevel = QualityLevelType1.Comment;
                        tNotificationType2.Description = "Das ist ein Test-Information auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType2);

                        NotificationType1 tNotificationType3 = new NotificationType1();
                        tNotificationType3.DescriptionCode = "222300";
                        tNotificationType3.QualityLevel = QualityLevelType1.Plausibility;
                        tNotificationType3.Description = "Das ist ein Test-Information auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType3);

                        NotificationType1 tNotificationType4 = new NotificationType1();
                        tNotificationType4.DescriptionCode = "222400";
                        tNotificationType4.QualityLevel = QualityLevelType1.Validity;
                        tNotificationType4.Description = "Das ist ein Test-Information auf GetResult = Error!";
                        tNotificationTypes.Add(tNotificationType4);

                        returnvalue.FaultInformation.FaultState.Info = tNotificationTypes.ToArray();
                    }
                }
            }
            catch (Exception _Err)
            {
                // On failure the method still returns returnvalue, which by then may be the
                // caller's object, already partly filled.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, _Err.GetBaseException().ToString(), true);
            }

            return returnvalue;
        }

        /// <summary
        /// TESTDATEN
        /// 
        /// Ùbernimmt die Fehlerbehandlung von Notifications der Stufe Institution
        /// </summary>
        private AHVAVSSalaryResultType CreateTestdatenInstitution(AHVAVSSalaryResultType pAHVALVSalaryResult)
        {
            // Null input returns null. Otherwise the caller's result object is filled in place and
            // returned.
            AHVAVSSalaryResultType returnvalue = null;
            try
            {
                if (pAHVALVSalaryResult != null)
                {
                    returnvalue = new AHVAVSSalaryResultType();
                    // As in the error-response overload, this replaces the fresh instance, so the
                    // caller's pAHVALVSalaryResult is the object that gets changed.
                    returnvalue = pAHVALVSalaryResult;

                    // Unlike the error-response overload, there is no Error list here; only Info
                    // and Warning are filled. Both are filled only when null, so notifications
                    // already present on the result are kept.
                    if (returnvalue.Info == null)
                    {
                        List<NotificationType1> tNotificationTypes = new List<NotificationType1>();
                        NotificationType1 tNotificationType = new NotificationType1();
                        // The info codes 222100 to 222400 and the warning codes 111100 to 111400
                        // match those of the error-response overload; only the description text
                        // differs.
                        tNotificationType.DescriptionCode = "222100";
                        tNotificationType.QualityLevel = QualityLevelType1.Acceptance;
                        tNotificationType.Description = "Das ist eine Test-Information auf Stufe Institution!";
                        tNotificationTypes.Add(tNotificationType);

                        NotificationType1 tNotificationType2 = new NotificationType1();
                        tNotificationType2.DescriptionCode = "222200";
                        tNotificationType2.QualityLevel = QualityLevelType1.Comment;
                        tNotificationType2.Description = "Das ist eine Test-Information auf Stufe Institution!";
                        tNotificationTypes.Add(tNotificationType2);

                        NotificationType1 tNotificationType3 = new NotificationType1();
                        tNotificationType3.DescriptionCode = "222300";
                        tNotificationType3.QualityLevel = QualityLevelType1.Plausibility;
                        tNotificationType3.Description = "Das ist eine Test-Information auf Stufe Institution!";
                        tNotificationTypes.Add(tNotificationType3);

                        NotificationType1 tNotificationType4 = new NotificationType1();
                        tNotificationType4.DescriptionCode = "222400";
                        tNotificationType4.QualityLevel = QualityLevelType1.Validity;
                        tNotificationType4.Description = "Das ist eine Test-Information auf Stufe Institution!";
                        tNotificationTypes.Add(tNotificationType4);

                        // ToArray gives the array form the Info property holds. The list itself is
                        // not kept.
                        returnvalue.Info = tNotificationTypes.ToArray();
                    }

                    if (returnvalue.Warning == null)
                    {
                        List<NotificationType1> tNotificationTypes = new List<NotificationType1>();
                        NotificationType1 tNotificationType = new NotificationType1();
                        tNotificationType.DescriptionCode = "111100";
                        tNotificationType.QualityLevel = QualityLevelType1.Acceptance;
                        tNotificationType.Description = "Das ist eine Test-Warnung auf Stufe Institution!";
                        tNotificationTypes.Add(tNotificationType);

                        NotificationType1 tNotificationType2 = new NotificationType1();
                        tNotificationType2.DescriptionCode = "111200";
                        tNotificationType2.QualityLevel = QualityLevelType1.Comment;
                        tNotificationType2.Description = "Das ist eine Test-Warnung auf Stufe Institution!";
                        tNotificationTypes.Add(tNotificationType2);

                        NotificationType1 tNotificationType3 = new NotificationType1();
                        tNotificationType3.DescriptionCode = "111300";
                        tNotificationType3.QualityLevel = QualityLevelType1.Plausibility;
                        tNotificationType3.Description = "Das ist eine Test-Warnung auf Stufe Institution!";
                        tNotificationTypes.Add(tNotificationType3);

                        NotificationType1 tNotificationType4 = new NotificationType1();
                        tNotificationType4.DescriptionCode = "111400";
                        tNotificationType4.QualityLevel = QualityLevelType1.Validity;
                        tNotificationType4.Description = "Das ist eine Test-Warnung auf Stufe Institution!";
                        tNotificationTypes.Add(tNotificationType4);

                        // Warnings are set after infos, but neither assignment depends on the
                        // other.
                        returnvalue.Warning = tNotificationTypes.ToArray();
                    }
                }
            }
            catch (Exception _Err)
            {
                // Like the other methods, this logs and returns the current returnvalue instead of
                // rethrowing.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, _Err.GetBaseException().ToString(), true);
            }

            return returnvalue;
        }

        /// <summary
        /// TESTDATEN
        /// 
        /// Ùbernimmt die Fehlerbehandlung von Notifications der Stufe Person 
        /// </summary>
        private AHVAVSPersonType CreateTestdatenPerson(AHVAVSPersonType pAHVAVSPerson)
        {
            // Stays null for a null person, for an even employee number, and when the conversion
            // below fails.
            AHVAVSPersonType returnvalue = null;
            try
            {
                if (pAHVAVSPerson != null)
                {
                    // Only persons with an odd employee number get test data. For example, 7 % 2 =
                    // 1 continues, while 12 % 2 = 0 returns null and leaves the person unchanged.
                    // A negative odd number such as -3 gives -1 and also continues. If the
                    // conversion to a 16-bit integer throws, the catch logs it and null is
                    // returned.
                    if (Convert.ToInt16(pAHVAVSPerson.EmployeeNumber) % 2 == 0)
                    {
                        return returnvalue;
                    }

                    returnvalue = new AHVAVSPersonType();
                    // Replaces the fresh instance, so the caller's pAHVAVSPerson is the object
                    // filled below and returned.
                    returnvalue = pAHVAVSPerson;

                    // A missing declaration category gets fixed validity dates for entry and
                    // withdrawal. An existing category is left untouched, even if only partly
                    // filled.
                    if (returnvalue.DeclarationCategory == null)
                    {
                        returnvalue.DeclarationCategory = new AHVAVSDeclarationCategoryType();
                        returnvalue.DeclarationCategory.Entry = new DeclarationCategoryDetailBaseType();
                        returnvalue.DeclarationCategory.Entry.ValidAsOf = new DateTime(2012, 2, 1);
                        returnvalue.DeclarationCategory.Withdrawal = new DeclarationCategoryDetailBaseType();
                        returnvalue.DeclarationCategory.Withdrawal.ValidAsOf = new DateTime(2013, 12, 31);
                    }

                    if (returnvalue.Info == null)
                    {
                        // Person-level notifications use NotificationType and QualityLevelType,
                        // not the NotificationType1 and QualityLevelType1 used at institution
                        // level.
                        List<NotificationType> tNotificationTypes = new List<NotificationType>();
                        NotificationType tNotificationType = new NotificationType();
                        tNotificationType.DescriptionCode = "200100";
                        tNotificationType.QualityLevel = QualityLevelType.Acceptance;
                        tNotificationType.Description = "Das ist eine Test-Information auf Stufe Person!";
                        tNotificationTypes.Add(tNotificationType);

                        NotificationType tNotificationType2 = new NotificationType();
                        tNotificationType2.DescriptionCode = "200200";
                        tNotificationType2.QualityLevel = QualityLevelType.Comment;
                        tNotificationType2.Description = "Das ist eine Test-Information auf Stufe Person!";
                        tNotificationTypes.Add(tNotificationType2);

                        NotificationType tNotificationType3 = new NotificationType();
                        tNotificationType3.DescriptionCode = "200300";
                        tNotificationType3.QualityLevel = QualityLevelType.Plausibility;
                        tNotificationType3.Description = "Das ist eine Test-Information auf Stufe Person!";
                        tNotificationTypes.Add(tNotificationType3);

                        NotificationType tNotificationType4 = new NotificationType();
                        tNotificationType4.DescriptionCode = "200400";
                        tNotificationType4.QualityLevel = QualityLevelType.Validity;
                        tNotificationType4.Description = "Das ist eine Test-Information auf Stufe Person!";
                        tNotificationTypes.Add(tNotificationType4);

                        // Info is filled only when null, so a person that already has infos keeps
                        // them.
                        returnvalue.Info = tNotificationTypes.ToArray();
                    }

                    // Warnings use codes 100100 to 100400 with the same four quality levels as the
                    // infos.
                    if (returnvalue.Warning == null)
                    {
                        List<NotificationType> tNotificationTypes = new List<NotificationType>();
                        NotificationType tNotificationType = new NotificationType();
                        tNotificationType.DescriptionCode = "100100";
                        tNotificationType.QualityLevel = QualityLevelType.Acceptance;
                        tNotificationType.Description = "Das ist eine Test-Warnung auf Stufe Person!";
                        tNotificationTypes.Add(tNotificationType);

                        NotificationType tNotificationType2 = new NotificationType();
                        tNotificationType2.DescriptionCode = "100200";
                        tNotificationType2.QualityLevel = QualityLevelType.Comment;
                        tNotificationType2.Description = "Das ist eine Test-Warnung auf Stufe Person!";
                        tNotificationTypes.Add(tNotificationType2);

                        NotificationType tNotificationType3 = new NotificationType();
                        tNotificationType3.DescriptionCode = "100300";
                        tNotificationType3.QualityLevel = QualityLevelType.Plausibility;
                        tNotificationType3.Description = "Das ist eine Test-Warnung auf Stufe Person!";
                        tNotificationTypes.Add(tNotificationType3);

                        NotificationType tNotificationType4 = new NotificationType();
                        tNotificationType4.DescriptionCode = "100400";
                        tNotificationType4.QualityLevel = QualityLevelType.Validity;
                        tNotificationType4.Description = "Das ist eine Test-Warnung auf Stufe Person!";
                        tNotificationTypes.Add(tNotificationType4);

                        returnvalue.Warning = tNotificationTypes.ToArray();
                    }
                }

            }
            catch (Exception _Err)
            {
                // The exception is logged and the person reference, or null, is returned.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, _Err.GetBaseException().ToString(), true);
            }

            return returnvalue;
        }
        #endregion
        

        #region #Interface IAOCleanup
        /// <summary
        /// IAOCleanup
        /// 
        /// Bereinigt Daten und alle Lock's 
        /// </summary>
        public void AOCleanup()
        {
            // Data is reset first, then all messenger registrations of this instance are removed
            // so no later message reaches the cleared state, and finally the deactivation hook
            // runs.
            InitData();
            Messenger.UnregisterAll(this);
            // OnDeactivated is called directly here, not through the IsActive setter of
            // ObservableRecipient.
            OnDeactivated();
        }
        #endregion
    }
}
