/*
 * Turns parsed transmitter responses into NodeItem trees for the detail view of a salary
 * declaration result. The two status builders walk a list of per-institution working states. For
 * each state they pick an icon, tooltips and expansion from which choice element the state
 * carries, then hang error, warning, info, credential and addressee children under that node. The
 * first builder also looks up insurer names in the database through one shared context. The three
 * result builders each wrap a single result or fault node under a temporary root and return that
 * root's children as the top level of the tree. Every builder catches and logs any exception and
 * then returns whatever it had built, which may be null.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Media.Imaging;

namespace GalneLor.Lohn
{
    public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Builds one top-level node per working state in pListInstitution for the non-tax
        /// institutions. The node text starts from pVersicherungsName and is extended according to
        /// pVersicherungsArt. Its icon, tooltips and children depend on whether the state is
        /// Ignored, Processing, Error or Success.
        /// </summary>
        private List<NodeItem> AufbauTreeGetStatusSuccessResponse(List<GalneLor.Lohn.Version_4.WorkingStateMultiType> pListInstitution, string pVersicherungsName, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt pVersicherungsArt)
        {
            // Stays null unless the input list has at least one entry, so a null or empty input
            // returns null rather than an empty list, and callers must handle null.
            List<NodeItem> ListNodes = null;

            try
            {

                // Both the null check and the count check guard the database context below, so no
                // connection is opened when there is nothing to show.
                if (pListInstitution != null && pListInstitution.Count > 0)
                {
                    ListNodes = new List<NodeItem>();

                    // One context is opened for the whole loop and shared by every SelectOne call;
                    // the using block disposes it even when an exception leaves the loop early.
                    using (AOMandantLohnContextCore sContext = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        // The connection is checked once before the loop, not per lookup, so every
                        // lookup below relies on this single call.
                        AOMandantLohnContextCore.CheckDbConnectionOpen(sContext);

                        foreach (var vLO 
                            in pListInstitution)
                        {
                            // Starts from the passed name again for every entry, so suffixes added
                            // for one institution never carry over into the next.
                            String sVersicherungsName = pVersicherungsName;

                            #region Versicherung 
                            // Only kinds other than PFL and BVG look up an insurer in the
                            // database; for BVG neither branch runs and the node text is exactly
                            // pVersicherungsName.
                            if (pVersicherungsArt != AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.PFL
                                && pVersicherungsArt != AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.BVG)
                            {
                                // The lookup object carries the global calendar year and the
                                // institution ID, so the same ID can resolve to a different record
                                // per year.
                                AMAMOLOVersicherung sVersicherungSQLOrderBy = new AMAMOLOVersicherung();
                                sVersicherungSQLOrderBy.AMAKJJahr = AALGlobal.GLLOKalenderJahr;
                                // The ID comes from the institution reference via IDRefCut and
                                // Convert.ToInt32; text that is not a number throws here, and the
                                // outer catch then ends the whole loop.
                                sVersicherungSQLOrderBy.AMAVEVersicherungID = Convert.ToInt32(AOLOViewgenShared.IDRefCut(vLO.institutionIDRef));

                                // SelectOne returns null when no record matches, which is handled
                                // just below instead of throwing.
                                AMAMOLOVersicherung sVersicherung =
                                    AMADBLOVersicherung.SelectOne(sContext,
                                        sVersicherungSQLOrderBy
                                    );

                                // Example: a name of "A" and a found record named "B" gives "A -
                                // B"; with no record the text becomes "A: " followed by the
                                // unknown-text resource.
                                if (sVersicherung != null)
                                {
                                    sVersicherungsName = sVersicherungsName + " - " + sVersicherung.AMAVEName;
                                }
                                else
                                {
                                    sVersicherungsName = sVersicherungsName + ": " + AOResource.TXT_Unbekannt;
                                }
                            }
                            else if (pVersicherungsArt == AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.PFL)
                            {
                                // For PFL the canton is taken from the institution reference
                                // instead of from the database, so no query runs for these
                                // entries.
                                var sCanton = ELM.V4.AOLOViewgen.IDRefQSTKantonCut(vLO.institutionIDRef);
                                // An empty or null canton falls back to the same unknown suffix
                                // used for a missing insurer record.
                                if (!String.IsNullOrEmpty(sCanton))
                                {
                                    sVersicherungsName = sVersicherungsName + " -  " + AOResource.TXT_Kanton + " " + sCanton;
                                }
                                else
                                {
                                    sVersicherungsName = sVersicherungsName + ": " + AOResource.TXT_Unbekannt;
                                }
                            }
                            #endregion


                            // Every entry yields exactly one node, whatever its state, and it gets
                            // sort value 10 so it stays ahead of child rows sorted 20 and 30.
                            NodeItem sNodeInstitution = new NodeItem();
                            sNodeInstitution.NodeSort = 10;

                            sNodeInstitution.NodeImageVisibility = System.Windows.Visibility.Visible;
                            sNodeInstitution.NodeText = sVersicherungsName;

                            #region Ignored
                            // ItemElementName tells which choice element Item holds. That decides
                            // which icon is shown and which cast below is valid. A value matching
                            // none of the four branches leaves the node with only its text and
                            // sort value.
                            if (vLO.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType2.Ignored)
                            {
                                sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgVerarbeitungWarnung;
                                sNodeInstitution.NodeImageTooltipText = AOResource.TXT_Ignoriert;
                                sNodeInstitution.NodeTextTooltipText = AOResource.TXT_Ignoriert;
                            }
                            #endregion

                            #region Equipped
                            else if (vLO.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType2.Processing)
                            {
                                sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgInVerarbeitung;
                                sNodeInstitution.NodeImageTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                sNodeInstitution.NodeTextTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                            }
                            #endregion

                            #region Fault
                            else if (vLO.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType2.Error)
                            {
                                sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgFehler;
                                sNodeInstitution.NodeImageTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                sNodeInstitution.NodeTextTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;

                                // Error nodes open expanded so the error details added below are
                                // visible without a click.
                                sNodeInstitution.IsExpanded = true;

                                #region SOAPFault
                                // An explicit cast throws if Item holds another type, but a null
                                // Item passes through as null, which is why the null check
                                // follows.
                                GalneLor.Lohn.Version_4.ErrorResponseType sErrorResponse = (GalneLor.Lohn.Version_4.ErrorResponseType)vLO.Item;

                                if (sErrorResponse != null)
                                {
                                    // The error builder returns a list of nodes, and each of them
                                    // becomes a direct child of the institution node in the
                                    // returned order.
                                    List<NodeItem> sListErrorResponse = AufbauTreeViewErrorResponse(sErrorResponse);

                                    if (sListErrorResponse != null && sListErrorResponse.Count > 0)
                                    {
                                        foreach (var vNode in
                                            sListErrorResponse
                                            )
                                        {
                                            sNodeInstitution.Items.Add(vNode);
                                        }
                                    }
                                }
                                #endregion
                            }
                            #endregion

                            #region SuccessResponse
                            else if (vLO.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType2.Success)
                            {
                                // Item is cast to the success type and its ResponseState is read
                                // directly, so this branch relies on both being present.
                                GalneLor.Lohn.Version_4.SuccessResponseType sSuccessResponse = (GalneLor.Lohn.Version_4.SuccessResponseType)vLO.Item;

                                // Only success and acceptedWithWarning set an icon and tooltips;
                                // any other code leaves them unset while the children below are
                                // still added.
                                if (sSuccessResponse.ResponseState.Code == GalneLor.Lohn.Version_4.ResponseCodeType.success)
                                {
                                    sNodeInstitution.NodeImageTooltipText = AOResource.TXT_Erfolgreich_verarbeitet;
                                    sNodeInstitution.NodeTextTooltipText = AOResource.TXT_Erfolgreich_verarbeitet;

                                    sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgOKKnopf;
                                }
                                else if (sSuccessResponse.ResponseState.Code == GalneLor.Lohn.Version_4.ResponseCodeType.acceptedWithWarning) //Verarbeitet mit Warnungen 
                                {
                                    sNodeInstitution.NodeImageTooltipText = AOResource.TXT_Verarbeitet_mit_Warnungen;
                                    sNodeInstitution.NodeTextTooltipText = AOResource.TXT_Verarbeitet_mit_Warnungen;

                                    sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgOKKnopf;

                                    // Warnings open the node expanded, matching the error branch,
                                    // so the warning rows are visible at once.
                                    sNodeInstitution.IsExpanded = true;
                                }

                                #region ResponseState Results
                                #region WARNING
                                if (sSuccessResponse.ResponseState.Warning != null)
                                {
                                    // The warning entries are copied into a List because that is
                                    // the type the notification builder takes.
                                    List<GalneLor.Lohn.Version_4.NotificationType1> sListWarning = new List<GalneLor.Lohn.Version_4.NotificationType1>(sSuccessResponse.ResponseState.Warning);

                                    // Only the children of the returned node are moved under the
                                    // institution node, and each gets sort value 20 on the way.
                                    NodeItem sNodeWarning = AufbauTreeViewNotification(sListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.WARN);
                                    sNodeWarning.NodeSort = 10;

                                    if (sNodeWarning != null && sNodeWarning.Items != null && sNodeWarning.Items.Count > 0)
                                    {
                                        sNodeWarning.Items.ToList().ForEach(a => a.NodeSort = 20);

                                        // ToList takes a copy first, so adding to the institution
                                        // node never enumerates the same collection it changes.
                                        sNodeWarning.Items.ToList().ForEach(sNodeInstitution.Items.Add);
                                    }
                                }
                                #endregion

                                #region INFO
                                if (sSuccessResponse.ResponseState.Info != null)
                                {
                                    // Info rows follow the same path as warnings, but their
                                    // children get sort value 30 so they can sort after the
                                    // warnings.
                                    List<GalneLor.Lohn.Version_4.NotificationType1> sListInfo = new List<GalneLor.Lohn.Version_4.NotificationType1>(sSuccessResponse.ResponseState.Info);

                                    NodeItem sNodeInfo = AufbauTreeViewNotification(sListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.INFO);
                                    sNodeInfo.NodeSort = 20;

                                    if (sNodeInfo != null && sNodeInfo.Items != null && sNodeInfo.Items.Count > 0)
                                    {
                                        sNodeInfo.Items.ToList().ForEach(a => a.NodeSort = 30);

                                        sNodeInfo.Items.ToList().ForEach(sNodeInstitution.Items.Add);
                                    }
                                }
                                #endregion

                                // This node is added for every Success entry, even when neither
                                // Result nor CompletionAndResult is set, in which case its text
                                // stays unset.
                                NodeItem sNodeSprache = new NodeItem();
                                sNodeSprache.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgSprache;

                                sNodeSprache.NodeImageVisibility = System.Windows.Visibility.Visible;
                                sNodeInstitution.Items.Add(sNodeSprache);

                                // Result is checked first, so when both parts are present the
                                // Result text is shown, while credentials from both are still
                                // listed below.
                                if (sSuccessResponse.Result != null)
                                {
                                    sNodeSprache.NodeText = AOResource.TXT_Information_Komplettierung;
                                }
                                else if (sSuccessResponse.CompletionAndResult != null)
                                {
                                    sNodeSprache.NodeText = AOResource.TXT_Information_Komplettierung_Freigabe;
                                }

                                // Key and password from CompletionAndResult come first under this
                                // node, followed by those from Result and then the completion
                                // details.
                                if (sSuccessResponse.CompletionAndResult != null && sSuccessResponse.CompletionAndResult.Credentials != null)
                                {
                                    NodeItem sKey = new NodeItem();
                                    sKey.NodeText = AOResource.TXT_Schluessel + ": " + sSuccessResponse.CompletionAndResult.Credentials.Key;
                                    sNodeSprache.Items.Add(sKey);

                                    NodeItem sPW = new NodeItem();
                                    sPW.NodeText = AOResource.TXT_Passwort + ": " + sSuccessResponse.CompletionAndResult.Credentials.Password;
                                    sNodeSprache.Items.Add(sPW);
                                }

                                if (sSuccessResponse.Result != null && sSuccessResponse.Result.Credentials != null)
                                {
                                    NodeItem sKey = new NodeItem();
                                    sKey.NodeText = AOResource.TXT_Schluessel + ": " + sSuccessResponse.Result.Credentials.Key;
                                    sNodeSprache.Items.Add(sKey);

                                    NodeItem sPW = new NodeItem();
                                    sPW.NodeText = AOResource.TXT_Passwort + ": " + sSuccessResponse.Result.Credentials.Password;
                                    sNodeSprache.Items.Add(sPW);
                                }

                                if (sSuccessResponse.CompletionAndResult != null && sSuccessResponse.CompletionAndResult.Completion != null)
                                {
                                    NodeItem sURL = new NodeItem();
                                    sURL.NodeText = AOResource.TXT_Url + ": " + sSuccessResponse.CompletionAndResult.Completion.Url;
                                    sNodeSprache.Items.Add(sURL);

                                    NodeItem sDatum = new NodeItem();
                                    // The expiry date is written as a two-digit day, a two-digit
                                    // month and a four-digit year, joined by dots.
                                    sDatum.NodeText = AOResource.TXT_Ablaudatum + ": " + sSuccessResponse.CompletionAndResult.Completion.ExpiryDate.ToString("dd.MM.yyyy");
                                    sNodeSprache.Items.Add(sDatum);
                                }

                                #region AddresseeContext
                                // The addressee node is appended last and only when the builder
                                // returns one.
                                if (sSuccessResponse.AddresseeContext != null)
                                {
                                    NodeItem sNodeAddresseeContext =
                                        AufbauTreeViewAddresseeContext(sSuccessResponse.AddresseeContext);

                                    if (sNodeAddresseeContext != null)
                                    {
                                        sNodeInstitution.Items.Add(sNodeAddresseeContext);
                                    }
                                }
                                #endregion
                                #endregion
                            }
                            #endregion

                            // The node is added only after all its children are in place; an
                            // exception while building it drops this node but keeps those added
                            // earlier.
                            ListNodes.Add(sNodeInstitution);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The base exception is logged and the method still returns ListNodes, so a
                // failure partway through returns the institutions built so far.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return ListNodes;
        }
        /// <summary>
        /// Tax version of the status builder: one node per cantonal tax working state, built
        /// without a database lookup. On Success the node also shows the counts from
        /// ProcessFinished.
        /// </summary>
        private List<NodeItem> AufbauTreeGetStatusSuccessResponseTAX(List<GalneLor.Lohn.Version_4.TaxWorkingStateType> pListInstitution)
        {
            List<NodeItem> ListNodes = null;

            try
            {
                if (pListInstitution != null && pListInstitution.Count > 0)
                {
                    ListNodes = new List<NodeItem>();

                    foreach (var vLO
                        in pListInstitution)
                    {
                        NodeItem sNodeInstitution = new NodeItem();
                        sNodeInstitution.NodeSort = 10;

                        // The node text is the tax office label joined to the string form of the
                        // canton field.
                        sNodeInstitution.NodeText = AOResource.TXT_Kantonales_Steueramt + " - " + vLO.canton.ToString();
                        sNodeInstitution.NodeImageVisibility = System.Windows.Visibility.Visible;

                        #region Ignored
                        // The Ignored, Processing and Error branches match the non-tax builder,
                        // but they test ItemChoiceType3 values instead of ItemChoiceType2.
                        if (vLO.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType3.Ignored)
                        {
                            sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgVerarbeitungWarnung;
                            sNodeInstitution.NodeImageTooltipText = AOResource.TXT_Ignoriert;
                            sNodeInstitution.NodeTextTooltipText = AOResource.TXT_Ignoriert;
                        }
                        #endregion

                        #region Equipped
                        else if (vLO.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType3.Processing)
                        {
                            sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgInVerarbeitung;
                            sNodeInstitution.NodeImageTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                            sNodeInstitution.NodeTextTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                        }
                        #endregion

                        #region Fault
                        else if (vLO.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType3.Error)
                        {
                            sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgFehler;
                            sNodeInstitution.NodeImageTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                            sNodeInstitution.NodeTextTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;

                            sNodeInstitution.IsExpanded = true;

                            #region SOAPFault
                            GalneLor.Lohn.Version_4.ErrorResponseType sErrorResponse = (GalneLor.Lohn.Version_4.ErrorResponseType)vLO.Item;

                            if (sErrorResponse != null)
                            {
                                List<NodeItem> sListErrorResponse = AufbauTreeViewErrorResponse(sErrorResponse);

                                if (sListErrorResponse != null && sListErrorResponse.Count > 0)
                                {
                                    foreach (var vNode in
                                        sListErrorResponse
                                        )
                                    {
                                        sNodeInstitution.Items.Add(vNode);
                                    }
                                }
                            }
                            #endregion
                        }
                        #endregion

                        #region SuccessResponse
                        else if (vLO.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType3.Success)
                        {
                            // Item is cast to the tax success type, and both ResponseState and
                            // ProcessFinished are read from it without null checks.
                            GalneLor.Lohn.Version_4.TaxStateSuccessType sSuccessResponse = (GalneLor.Lohn.Version_4.TaxStateSuccessType)vLO.Item;

                            if (sSuccessResponse.ResponseState.Code == GalneLor.Lohn.Version_4.ResponseCodeType.success)
                            {
                                sNodeInstitution.NodeImageTooltipText = AOResource.TXT_Erfolgreich_verarbeitet;
                                sNodeInstitution.NodeTextTooltipText = AOResource.TXT_Erfolgreich_verarbeitet;

                                sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgOKKnopf;
                            }
                            else if (sSuccessResponse.ResponseState.Code == GalneLor.Lohn.Version_4.ResponseCodeType.acceptedWithWarning) //Verarbeitet mit Warnungen 
                            {
                                sNodeInstitution.NodeImageTooltipText = AOResource.TXT_Verarbeitet_mit_Warnungen;
                                sNodeInstitution.NodeTextTooltipText = AOResource.TXT_Verarbeitet_mit_Warnungen;

                                sNodeInstitution.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgOKKnopf;

                                sNodeInstitution.IsExpanded = true;
                            }

                            #region ResponseState Results
                            // The annuity and salary certificate counts are added before warnings
                            // and info and get no NodeSort here, so their place after any sorting
                            // depends on NodeItem's default.
                            NodeItem sAnzahlRentenbescheinigungen = new NodeItem();
                            sAnzahlRentenbescheinigungen.NodeText = AOResource.TXT_Anzahl_Rentenbescheinigungen + ": " + sSuccessResponse.ProcessFinished.NumberOfTaxAnnuityTags.ToString();

                            sAnzahlRentenbescheinigungen.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgSprache;
                            sAnzahlRentenbescheinigungen.NodeImageVisibility = System.Windows.Visibility.Visible;
                            sNodeInstitution.Items.Add(sAnzahlRentenbescheinigungen);

                            NodeItem sAnzahlLohnausweise = new NodeItem();
                            sAnzahlLohnausweise.NodeText = AOResource.TXT_Anzahl_Lohnausweise + ": " + sSuccessResponse.ProcessFinished.NumberOfTaxSalaryTags.ToString();

                            sAnzahlLohnausweise.NodeImage = (BitmapImage)GalneLor.Resources.Resources.AOUImgResources.ImgSprache;
                            sAnzahlLohnausweise.NodeImageVisibility = System.Windows.Visibility.Visible;
                            sNodeInstitution.Items.Add(sAnzahlLohnausweise);

                            #region WARNING
                            if (sSuccessResponse.ResponseState.Warning != null)
                            {
                                // Warnings get sort value 20 and info gets 30, the same values the
                                // non-tax builder gives its child rows.
                                List<GalneLor.Lohn.Version_4.NotificationType1> sListWarning = new List<GalneLor.Lohn.Version_4.NotificationType1>(sSuccessResponse.ResponseState.Warning);

                                NodeItem sNodeWarning = AufbauTreeViewNotification(sListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.WARN);
                                sNodeWarning.NodeSort = 20;

                                if (sNodeWarning != null && sNodeWarning.Items != null && sNodeWarning.Items.Count > 0)
                                {
                                    sNodeWarning.Items.ToList().ForEach(a => a.NodeSort = 20);

                                    sNodeWarning.Items.ToList().ForEach(sNodeInstitution.Items.Add);
                                }
                            }
                            #endregion

                            #region INFO
                            if (sSuccessResponse.ResponseState.Info != null)
                            {
                                List<GalneLor.Lohn.Version_4.NotificationType1> sListInfo = new List<GalneLor.Lohn.Version_4.NotificationType1>(sSuccessResponse.ResponseState.Info);

                                NodeItem sNodeInfo = AufbauTreeViewNotification(sListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.INFO);
                                sNodeInfo.NodeSort = 30;

                                if (sNodeInfo != null && sNodeInfo.Items != null && sNodeInfo.Items.Count > 0)
                                {
                                    sNodeInfo.Items.ToList().ForEach(a => a.NodeSort = 30);

                                    sNodeInfo.Items.ToList().ForEach(sNodeInstitution.Items.Add);
                                }
                            }
                            #endregion

                            #region AddresseeContext
                            if (sSuccessResponse.AddresseeContext != null)
                            {
                                NodeItem sNodeAddresseeContext =
                                    AufbauTreeViewAddresseeContext(sSuccessResponse.AddresseeContext);

                                if (sNodeAddresseeContext != null)
                                {
                                    sNodeInstitution.Items.Add(sNodeAddresseeContext);
                                }
                            }
                            #endregion
                            #endregion
                        }
                        #endregion

                        // Nodes are appended in input order; this method does not sort them.
                        ListNodes.Add(sNodeInstitution);
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return ListNodes;
        }
        /// <summary>
        /// Builds the tree for a GetResult response: it picks a builder from the runtime type of
        /// the salary result item and sorts that node's children. It then adds the response context
        /// and returns the children of a temporary root, not the root itself.
        /// </summary>
        private ObservableCollection<NodeItem> AufbauTreeGetResultResponse(AOLOStrukturen.AALTransStrukGetResultXML pResponseXML)
        {
            // Stays null if anything below throws, so the caller receives null instead of a
            // partial tree.
            ObservableCollection<NodeItem> ListNodeRoot = null;

            NodeItem sNodeResult = new NodeItem();

            sNodeResult.NodeText = "Resultat der Lohnmeldung";
            sNodeResult.IsExpanded = true;

            NodeItem sNodeSalaryResult = null;

            try
            {
                // Each branch accepts both the full and the reduced result type and sends them to
                // the same builder. A type that matches no branch leaves sNodeSalaryResult null,
                // and a null Item throws on GetType and lands in the catch.
                if (pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.AHVAVSSalaryResultType) || pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.AHVAVSReducedSalaryResultType))
                {
                    sNodeSalaryResult = AufbauTreeViewAHV(pResponseXML.GetResultResponse, MVersicherungsName);
                }
                else if (pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.UVGLAASalaryResultType) || pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.UVGLAAReducedSalaryResultType))
                {
                    sNodeSalaryResult = AufbauTreeViewUVG(pResponseXML.GetResultResponse, MVersicherungsName);
                }
                else if (pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.UVGZLAACSalaryResultType) || pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.UVGZLAACReducedSalaryResultType))
                {
                    sNodeSalaryResult = AufbauTreeViewUVGZ(pResponseXML.GetResultResponse, MVersicherungsName);
                }
                else if (pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.KTGAMCSalaryResultType) || pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.KTGAMCReducedSalaryResultType))
                {
                    sNodeSalaryResult = AufbauTreeViewKTG(pResponseXML.GetResultResponse, MVersicherungsName);
                }
                else if (pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.FAKCAFSalaryResultType) || pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.FAKCAFReducedSalaryResultType))
                {
                    sNodeSalaryResult = AufbauTreeViewFAK(pResponseXML.GetResultResponse, MVersicherungsName);
                }
                else if (pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.StatisticSalaryResultType) || pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.StatisticReducedSalaryResultType))
                {
                    sNodeSalaryResult = AufbauTreeViewStatistik(pResponseXML.GetResultResponse, MVersicherungsName);
                }
                else if (pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.TaxAtSourceSalaryResultType) || pResponseXML.GetResultResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.TaxAtSourceReducedSalaryResultType))
                {
                    sNodeSalaryResult = AufbauTreeViewQST(pResponseXML.GetResultResponse, MVersicherungsName);
                }

                // Without a matching builder the tree holds at most the response context node.
                if (sNodeSalaryResult != null)
                {
                    // Sorting needs at least two children. OrderBy is stable, so children with
                    // sort values 30, 20, 20 become 20, 20, 30 with the two 20s kept in their old
                    // order.
                    if (sNodeSalaryResult.Items != null && sNodeSalaryResult.Items.Count > 1)
                    {
                        // The Items collection is replaced rather than sorted in place, so any
                        // earlier reference to the old collection no longer reflects the node.
                        sNodeSalaryResult.Items = new ObservableCollection<NodeItem>(sNodeSalaryResult.Items.OrderBy(o => o.NodeSort));
                    }

                    sNodeResult.Items.Add(sNodeSalaryResult);
                }

                // The response context is added after the salary result, so it sits below it in
                // the tree.
                NodeItem sNodeResonseContext = AufbauTreeViewResponseContext(pResponseXML.GetResultResponse.ResponseContext);
                if (sNodeResonseContext != null)
                {
                    sNodeResult.Items.Add(sNodeResonseContext);
                }

                // Copies the root's children into a new collection, so the root's own text and
                // expansion never reach the view.
                ListNodeRoot = new ObservableCollection<NodeItem>(sNodeResult.Items);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return ListNodeRoot;
        }

        /// <summary>
        /// Builds the tree for a salary declaration fault. The whole response is handed to the
        /// fault builder, and the single node it returns is the top level.
        /// </summary>
        private ObservableCollection<NodeItem> AufbauTreeSalaryDeclarationFaultResponse(AOLOStrukturen.AALTransStrukGetResultXML pResponseXML)
        {
            ObservableCollection<NodeItem> ListNodeRoot = null;

            NodeItem sNodeResult = new NodeItem();

            sNodeResult.NodeText = "Resultat der Lohnmeldung";
            sNodeResult.IsExpanded = true;

            NodeItem sNodeSalaryResult = null;

            try
            {
                // The fault builder receives the full response plus the member MVersicherungsName,
                // not just the inner result.
                sNodeSalaryResult = AufbauTreeViewSalaryDeclarationFault(pResponseXML, MVersicherungsName);

                sNodeResult.Items.Add(sNodeSalaryResult);

                // The returned collection holds the one node added above; an exception before this
                // point leaves the result null.
                ListNodeRoot = new ObservableCollection<NodeItem>(sNodeResult.Items);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return ListNodeRoot;
        }

        /// <summary>
        /// Builds the tree for a SOAP fault the same way: one node from the SOAP fault builder
        /// wrapped under a temporary root, whose children are returned.
        /// </summary>
        private ObservableCollection<NodeItem> AufbauSOAPFaultResponse(AOLOStrukturen.AALTransStrukGetResultXML pResponseXML)
        {
            ObservableCollection<NodeItem> ListNodeRoot = null;

            NodeItem sNodeResult = new NodeItem();

            sNodeResult.NodeText = "Resultat der Lohnmeldung";
            sNodeResult.IsExpanded = true;

            NodeItem sNodeSalaryResult = null;

            try
            {
                // As in the other fault method, the full response and MVersicherungsName are
                // passed, and the node is added without a null check.
                sNodeSalaryResult = AufbauTreeViewSOAPFault(pResponseXML, MVersicherungsName);

                sNodeResult.Items.Add(sNodeSalaryResult);

                ListNodeRoot = new ObservableCollection<NodeItem>(sNodeResult.Items);
            }
            catch (Exception ex)
            {
                // Logging here means the caller gets null instead of an exception when the fault
                // tree cannot be built.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
            }

            return ListNodeRoot;
        }
    }
}
