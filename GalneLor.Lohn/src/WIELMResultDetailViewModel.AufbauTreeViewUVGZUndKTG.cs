/*
 * Builds the detail tree of NodeItem objects for a Version 4 salary-declaration result of the
 * UVGZ/LAAC or KTG/AMC insurance type, and sets the view title from the state of that result. Both
 * methods follow the same path. They check the response and its SalaryResult, accept the result
 * only if its exact runtime type is the full or reduced result type for that insurance, and create
 * a root node named after the insurance. They then move the warning and info notifications under
 * that root and branch on the choice element: success, not supported, processing, release missing
 * or error. Each branch sets the root's image and tooltips, calls SetTitel and adds its own child
 * nodes, using the class's AufbauTreeView helpers for notifications, institution text, addressee
 * context and error responses. Exceptions are logged, and the node held at that moment is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Resources.Resources;
using GalneLor.Lohn.Version_4;
using static GalneLor.Model.AMAMOLOTransmitterJobKopfMeldung;

namespace GalneLor.Lohn
{
    public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region Methods

        /// <summary>
        /// Erzeugen den File Inhalt für den Detail Tree View
        /// </summary>
        private NodeItem AufbauTreeViewUVGZ (Version_4.GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse, string pVersicherungsName)
        {
            // Holds the return value for both the try and the catch path. It stays null when the
            // response or its SalaryResult is null, becomes an empty NodeItem once SalaryResult
            // exists, and is replaced by the finished root only at the end. For example, a KTG
            // result passed here returns the empty node, not null.
            NodeItem tNodeItem = null;
            // Any exception below is logged, and the current tNodeItem is returned. A failure
            // inside a state branch therefore returns the empty node created first, because the
            // root is assigned to tNodeItem only after the branch completes.
            try
            {

                // With a null response, the method returns null without creating any node.
                if (pGetResultFromDeclareSalaryResponse != null)
                {
                    // Daten vorhanden
                    if (pGetResultFromDeclareSalaryResponse.SalaryResult != null)
                    {
                        // This is created before the type test. A SalaryResult whose Item is not a
                        // UVGZ/LAAC result still returns a non-null node with no text and no
                        // children.
                        tNodeItem = new NodeItem();

                        // UVGZ LAAC
                        // Kann in der Version 4 sowohl Full wie auch Reduced sein, leider nur von ItemChoiceType.
                        if (pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(Version_4.UVGZLAACSalaryResultType)
                            || pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(Version_4.UVGZLAACReducedSalaryResultType))
                        {
                            // The type test uses exact runtime types, so a subclass of either
                            // accepted type does not pass. The root gets NodeSort 10 and starts
                            // with the insurance name as its text; the institution text may be
                            // appended to it later.
                            NodeItem tNodeUVGZ = new NodeItem();
                            tNodeUVGZ.NodeSort = 10;
                            tNodeUVGZ.NodeImageVisibility = Visibility.Visible;
                            tNodeUVGZ.NodeText = pVersicherungsName;
                            tNodeUVGZ.IsExpanded = true;
                            // Both the full and the reduced result are read through the full
                            // result type. Warning, Info, ItemElementName and Item below are all
                            // taken from this cast value.
                            Version_4.UVGZLAACSalaryResultType tUVGZ = (Version_4.UVGZLAACSalaryResultType)pGetResultFromDeclareSalaryResponse.SalaryResult.Item;

                            #region Warnungen

                            // Warnings are skipped entirely when the Warning collection is null.
                            if (tUVGZ.Warning != null)
                            {
                                // The warnings are copied into a List because
                                // AufbauTreeViewNotification takes a List of NotificationType1.
                                List<Version_4.NotificationType1> tNotificationList = new List<Version_4.NotificationType1>(tUVGZ.Warning);
                                // The helper builds a container node for the given message type.
                                // Only the container's children are used afterwards; the container
                                // itself is not added to the tree.
                                NodeItem tNodeItemNotification = AufbauTreeViewNotification(tNotificationList, AMAMOEnumTransmitterMeldungsTyp.Warnung);
                                tNodeItemNotification.NodeSort = 20;
                                // Children are moved only when the container exists and has at
                                // least one child, so an empty warning collection adds nothing.
                                if (tNodeItemNotification != null && tNodeItemNotification.Items != null && tNodeItemNotification.Items.Count > 0)
                                {
                                    // ToList yields a List so that its ForEach can be used. Each
                                    // warning child is tagged with NodeSort 20, which is distinct
                                    // from the info children (30) and from the
                                    // expected-availability node (10).
                                    tNodeItemNotification.Items.ToList().ForEach(o => o.NodeSort = 20);
                                    // The warning nodes become direct children of the insurance
                                    // root, not of a separate warnings node. Because they are
                                    // added first, they come before the info nodes and every
                                    // state-specific child in Items.
                                    tNodeItemNotification.Items.ToList().ForEach(tNodeUVGZ.Items.Add);
                                }
                            }

                            #endregion

                            #region Infos

                            // Infos follow the same steps as the warnings but are built with the
                            // Info message type.
                            if (tUVGZ.Info != null)
                            {
                                List<Version_4.NotificationType1> tNotificationList = new List<Version_4.NotificationType1>(tUVGZ.Info);
                                // The container's children are the ones moved below, exactly as in
                                // the warning block.
                                NodeItem tNodeItemNotification = AufbauTreeViewNotification(tNotificationList, AMAMOEnumTransmitterMeldungsTyp.Info);
                                tNodeItemNotification.NodeSort = 30;
                                if (tNodeItemNotification != null && tNodeItemNotification.Items != null && tNodeItemNotification.Items.Count > 0)
                                {
                                    // Info children get NodeSort 30, so they can be told apart
                                    // from the warnings tagged 20.
                                    tNodeItemNotification.Items.ToList().ForEach(o => o.NodeSort = 30);
                                    // These are added after the warnings and before any node from
                                    // the state branches.
                                    tNodeItemNotification.Items.ToList().ForEach(tNodeUVGZ.Items.Add);
                                }                                
                            }

                            #endregion

                            // ItemElementName tells which type Item holds, and each branch casts
                            // Item to that type. A value that matches none of the five branches
                            // leaves the root with its name and notifications, but with no image
                            // and no tooltips.
                            if (tUVGZ.ItemElementName == ItemChoiceType6.Success)
                            {
                                #region Erfolgreiche Ausführung

                                // In the Success case, Item is cast to the success type that
                                // carries the institution, the optional receipt and the addressee
                                // context.
                                Version_4.UVGZLAACSuccessType tUVGZSuccess = (Version_4.UVGZLAACSuccessType)tUVGZ.Item;
                                // The same status text is used for the tooltip of the node text
                                // and for the tooltip of the image.
                                tNodeUVGZ.NodeTextTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                tNodeUVGZ.NodeImageTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                tNodeUVGZ.NodeImage = Resources.Resources.AOUImgResources.ImgOKKnopf;

                                // Institution
                                if (tUVGZSuccess.Institution != null)
                                {
                                    // The institution text is appended in parentheses. For
                                    // example, the insurance name "N" and the institution text "I"
                                    // give the root text "N (I)".
                                    string tInstitutionsText = AufbauTreeViewBaseInstitutionText(tUVGZSuccess.Institution);
                                    tNodeUVGZ.NodeText += " (" + tInstitutionsText + ")";
                                }

                                // Without a receipt, the result is a plain confirmation: only the
                                // title changes, and no receipt node is added.
                                if (tUVGZSuccess.UVGZLAACQuittanceWithoutCompletion == null)
                                {
                                    // Bestätigung, erfolgreiche Ausführung
                                    SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_erfolgreich);
                                }
                                else if (tUVGZSuccess.UVGZLAACQuittanceWithoutCompletion != null)
                                {
                                    // Quittung ohne Anschlusspflichten
                                    SetTitel(AOResource.TXT_Verarbeitung_erfolgreich + " (" + AOResource.TXT_Quittung + ")");
                                    // The receipt node is expanded and groups the wage totals
                                    // under the root.
                                    NodeItem tNodeQuittung = new NodeItem()
                                    {
                                        NodeImage = Resources.Resources.AOUImgResources.ImgQuittung,
                                        NodeImageVisibility = Visibility.Visible,
                                        NodeText = AOResource.TXT_Quittung,
                                        IsExpanded = true
                                    };
                                    // The receipt node is added to the root before the totals are
                                    // built, so the receipt shows even when no totals follow.
                                    tNodeUVGZ.Items.Add(tNodeQuittung);

                                    // Lohndaten
                                    if (tUVGZSuccess.UVGZLAACQuittanceWithoutCompletion.GetType() == typeof(Version_4.UVGZLAACTotalsConsumerType))
                                    {
                                        // This assignment needs no cast, so the property is
                                        // declared as the totals type. The GetType test above
                                        // therefore filters out only subclasses of that type.
                                        Version_4.UVGZLAACTotalsConsumerType tUVGZTotals = tUVGZSuccess.UVGZLAACQuittanceWithoutCompletion;

                                        // When the category totals are null, the category nodes
                                        // are skipped and the receipt holds only the grand total.
                                        if (tUVGZTotals.UVGZLAACCategoryTotals != null)
                                        {
                                            // Gruppierungen vorhanden -> List
                                            List<Version_4.GenericCategoryTotalType> tUVGZGenericCategoryTotalList = tUVGZTotals.UVGZLAACCategoryTotals.ToList();
                                            if (tUVGZGenericCategoryTotalList != null)
                                            {
                                                // sortieren 
                                                tUVGZGenericCategoryTotalList = new List<Version_4.GenericCategoryTotalType>(tUVGZGenericCategoryTotalList.OrderBy(o => o.CategoryCode));

                                                // The categories are visited in ascending
                                                // CategoryCode order using the default comparer, so
                                                // codes B, A and C appear as A, B and C. Each
                                                // category gets one expanded node with two children:
                                                // the female total first, then the male total.
                                                foreach (Version_4.GenericCategoryTotalType tUVGZGenericCategory in tUVGZGenericCategoryTotalList)
                                                {
                                                    // <UVGZGenericCategoryTotal>
                                                    NodeItem tNodeTypeUVGZGenericCategory = new NodeItem()
                                                    {
                                                        NodeImage = Resources.Resources.AOUImgResources.ImgVersicherung,
                                                        NodeImageVisibility = Visibility.Visible,
                                                        NodeText = AOResource.TXT_Lohntotale + " " + AOResource.TXT_UVGZCode + " " + tUVGZGenericCategory.CategoryCode,
                                                        IsExpanded = true
                                                    };
                                                    // The category label places only a space between the
                                                    // code label and the code. The KTG version puts a
                                                    // colon there instead.
                                                    tNodeQuittung.Items.Add(tNodeTypeUVGZGenericCategory);

                                                    // <UVGZGenericCategoryTotal><FrauKategorieGesamt>
                                                    NodeItem tNodeFemale = new NodeItem()
                                                    {
                                                        NodeImage = Resources.Resources.AOUImgResources.ImgGruppeFrauenCoins,
                                                        NodeImageVisibility = Visibility.Visible,
                                                        NodeText = AOResource.TXT_Lohnsumme_Frauen + ": " + tUVGZGenericCategory.FemaleTotal.ToString("#,###,###,###,###,##0.00;"),
                                                        NodeTextTooltipText = AOResource.TXT_Lohntotal_Kategorie_Frauen
                                                    };
                                                    // The format groups thousands, keeps two decimals
                                                    // and at least one integer digit. With comma
                                                    // grouping and a dot decimal mark, 1234567.5 becomes
                                                    // "1,234,567.50", and 0.5 becomes "0.50"; the
                                                    // separators come from the current culture.
                                                    tNodeTypeUVGZGenericCategory.Items.Add(tNodeFemale);

                                                    // <UVGZGenericCategoryTotal><MannKategorieGesamt>
                                                    NodeItem tNodeMale = new NodeItem()
                                                    {
                                                        NodeImage = Resources.Resources.AOUImgResources.ImgGruppeMaennerCoins,
                                                        NodeImageVisibility = Visibility.Visible,
                                                        NodeText = AOResource.TXT_Lohnsumme_Maenner + ": " + tUVGZGenericCategory.MaleTotal.ToString("#,###,###,###,###,##0.00;"),
                                                        NodeTextTooltipText = AOResource.TXT_Lohntotal_Kategorie_Maenner
                                                    };
                                                    // The male total uses the same format and becomes
                                                    // the second child of its category node.
                                                    tNodeTypeUVGZGenericCategory.Items.Add(tNodeMale);
                                                }
                                            }
                                        }

                                        // <UVGZLohntotaleGesamt>
                                        NodeItem tNodeTypeUVGZMasterTotal = new NodeItem()
                                        {
                                            NodeImage = Resources.Resources.AOUImgResources.ImgBetragswert,
                                            NodeImageVisibility = Visibility.Visible,
                                            NodeText = AOResource.TXT_UVGZ_Gesamttotal + ": " + tUVGZTotals.UVGZLAACMasterTotal.ToString("#,###,###,###,###,##0.00;")
                                        };
                                        // The grand total is added after every category node, so
                                        // it is the last child of the receipt. It is added even
                                        // when there are no category totals.
                                        tNodeQuittung.Items.Add(tNodeTypeUVGZMasterTotal);
                                    }
                                }

                                // Absender
                                if (tUVGZSuccess.AddresseeContext != null)
                                {
                                    // The addressee context node goes directly under the root,
                                    // after any receipt node. If the helper returns null, nothing
                                    // is added.
                                    NodeItem tNodeItemAddressExchangeContext = AufbauTreeViewAddresseeContext(tUVGZSuccess.AddresseeContext);
                                    if (tNodeItemAddressExchangeContext != null)
                                    {
                                        tNodeUVGZ.Items.Add(tNodeItemAddressExchangeContext);
                                    }
                                }

                                #endregion
                            }
                            else if (tUVGZ.ItemElementName == ItemChoiceType6.NotSupported)
                            {
                                #region Funktion wird nicht unterstuetzt

                                // NotSupported uses the processing-warning image and the
                                // "operation not supported" text for the tooltips and the title.
                                tNodeUVGZ.NodeTextTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                                tNodeUVGZ.NodeImageTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                                tNodeUVGZ.NodeImage = Resources.Resources.AOUImgResources.ImgVerarbeitungWarnung;
                                // NotSupported and CompletionReleaseIsMissing both carry the
                                // minimal result state type, which holds only the institution and
                                // the addressee context.
                                Version_4.UVGZLAACMinimalResultStateType tUVGZMinimalResultState = (Version_4.UVGZLAACMinimalResultStateType)tUVGZ.Item;
                                // Institution
                                if (tUVGZMinimalResultState.Institution != null)
                                {
                                    string tInstitutionsText = AufbauTreeViewBaseInstitutionText(tUVGZMinimalResultState.Institution);
                                    // The institution text is appended as "(text)" to the root, in
                                    // the same way as in the success branch.
                                    tNodeUVGZ.NodeText += " (" + tInstitutionsText + ")";
                                }
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Operation_wird_nicht_unterstuetzt);

                                // Absender
                                if (tUVGZMinimalResultState != null && tUVGZMinimalResultState.AddresseeContext != null)
                                {
                                    // The addressee context is the only child this branch adds
                                    // besides the notifications.
                                    NodeItem tNodeItemAddressExchangeContext = AufbauTreeViewAddresseeContext(tUVGZMinimalResultState.AddresseeContext);
                                    if (tNodeItemAddressExchangeContext != null)
                                    {
                                        tNodeUVGZ.Items.Add(tNodeItemAddressExchangeContext);
                                    }
                                }

                                #endregion
                            }
                            else if (tUVGZ.ItemElementName == ItemChoiceType6.Processing)
                            {
                                #region Verarbeitung

                                // Processing shows the in-progress image and the "system still
                                // processing" text.
                                tNodeUVGZ.NodeTextTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                tNodeUVGZ.NodeImageTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                tNodeUVGZ.NodeImage = Resources.Resources.AOUImgResources.ImgInVerarbeitung;
                                // The processing type also carries an optional expected
                                // availability date.
                                Version_4.UVGZLAACProcessingType tUVGZInProgress = (Version_4.UVGZLAACProcessingType)tUVGZ.Item;
                                // Institution
                                if (tUVGZInProgress.Institution != null)
                                {
                                    string tInstitutionsText = AufbauTreeViewBaseInstitutionText(tUVGZInProgress.Institution);
                                    tNodeUVGZ.NodeText += " (" + tInstitutionsText + ")";
                                }
                                // The title is set after the institution text is appended, in the
                                // same order as in the other branches.
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_System_noch_am_Verarbeiten);

                                // erwartete Verfügbarkeit
                                if (tUVGZInProgress != null && tUVGZInProgress.ExpectedAvailabilitySpecified)
                                {
                                    // The availability node is added only when
                                    // ExpectedAvailabilitySpecified is true; otherwise
                                    // ExpectedAvailability is not read. The date is shown as a
                                    // two-digit day and month and a four-digit year, separated by
                                    // dots. The node has NodeSort 10 and no image.
                                    NodeItem tNodeExpectedAvailability = new NodeItem()
                                    {
                                        NodeSort = 10,
                                        NodeText = AOResource.TXT_Erwartete_Verfuegbarkeit + ": " + tUVGZInProgress.ExpectedAvailability.ToString("dd.MM.yyyy")
                                    };
                                    tNodeUVGZ.Items.Add(tNodeExpectedAvailability);
                                }

                                // Absender
                                if (tUVGZInProgress != null && tUVGZInProgress.AddresseeContext != null)
                                {
                                    // The addressee node follows the availability node in Items
                                    // when both are present.
                                    NodeItem tNodeItemAddressExchangeContext = AufbauTreeViewAddresseeContext(tUVGZInProgress.AddresseeContext);
                                    if (tNodeItemAddressExchangeContext != null)
                                    {
                                        tNodeUVGZ.Items.Add(tNodeItemAddressExchangeContext);
                                    }
                                }
                                
                                #endregion
                            }
                            else if (tUVGZ.ItemElementName == ItemChoiceType6.CompletionReleaseIsMissing)
                            {
                                #region Warte auf aktion

                                // CompletionReleaseIsMissing shows the warning image and the text
                                // saying that the end user has not yet given a release.
                                tNodeUVGZ.NodeTextTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                tNodeUVGZ.NodeImageTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                tNodeUVGZ.NodeImage = Resources.Resources.AOUImgResources.ImgWarnung;
                                // The same minimal result state type as in the NotSupported branch
                                // is used, so only the institution and addressee context are read.
                                Version_4.UVGZLAACMinimalResultStateType tUVGZMinimalResultState = (Version_4.UVGZLAACMinimalResultStateType)tUVGZ.Item;
                                // Institution
                                if (tUVGZMinimalResultState.Institution != null)
                                {
                                    string tInstitutionsText = AufbauTreeViewBaseInstitutionText(tUVGZMinimalResultState.Institution);
                                    tNodeUVGZ.NodeText += " (" + tInstitutionsText + ")";
                                }
                                // The title states that the release is missing. No other child is
                                // built besides the addressee node.
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt);

                                // Absender
                                if (tUVGZMinimalResultState != null && tUVGZMinimalResultState.AddresseeContext != null)
                                {
                                    // The addressee context is added to the root when it is
                                    // present and the helper returns a node.
                                    NodeItem tNodeItemAddressExchangeContext = AufbauTreeViewAddresseeContext(tUVGZMinimalResultState.AddresseeContext);
                                    if (tNodeItemAddressExchangeContext != null)
                                    {
                                        tNodeUVGZ.Items.Add(tNodeItemAddressExchangeContext);
                                    }
                                }

                                #endregion
                            }
                            else if (tUVGZ.ItemElementName == ItemChoiceType6.Error)
                            {
                                #region Fehler

                                // The error image, the tooltips and the title are set before Item
                                // is read, so the failure shows even when the error yields no
                                // nodes.
                                tNodeUVGZ.NodeTextTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                tNodeUVGZ.NodeImageTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                tNodeUVGZ.NodeImage = Resources.Resources.AOUImgResources.ImgFehler;
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_nicht_erfolgreich);

                                // A null Item gives a null cast result here, and then only the
                                // status and the notifications remain.
                                Version_4.ErrorResponseType tUVGZMError = (Version_4.ErrorResponseType)tUVGZ.Item;
                                if (tUVGZMError != null)
                                {
                                    // AufbauTreeViewErrorResponse returns a list of nodes. They
                                    // are added directly under the root in list order, with no
                                    // wrapping error node.
                                    List<NodeItem> tNodeItemErrorResponses = AufbauTreeViewErrorResponse(tUVGZMError);
                                    if (tNodeItemErrorResponses != null && tNodeItemErrorResponses.Count > 0)
                                    {
                                        foreach (NodeItem tNodeItemErrorResponse in tNodeItemErrorResponses)
                                        {
                                            tNodeUVGZ.Items.Add(tNodeItemErrorResponse);
                                        }
                                    }
                                }

                                #endregion
                            }

                            // The root replaces the empty node only here, after the state branch
                            // has finished.
                            tNodeItem = tNodeUVGZ;
                        }
                    }
                }

                #region out

                // The returned node is null, the empty node or the insurance root, as described
                // for tNodeItem.
                return tNodeItem;
                #endregion
            }
            catch (Exception ex)
            {
                // GetBaseException logs the innermost exception. Its ToString includes the message
                // and the stack trace, and it is written at error level.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                // Returns the value tNodeItem had when the exception occurred. Because this is
                // normally the empty node, the view gets an empty node rather than a partial tree.
                return tNodeItem;
            }
        }        

        /// <summary>
        /// Mirrors AufbauTreeViewUVGZ for KTG/AMC results. It accepts KTGAMCSalaryResultType or
        /// KTGAMCReducedSalaryResultType, branches on ItemChoiceType7, and reads the KTGAMC receipt
        /// and totals under KTG labels. It returns null for missing data, an empty node for another
        /// result type, or the finished KTG root.
        /// </summary>
        private NodeItem AufbauTreeViewKTG(Version_4.GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse, string pVersicherungsName)
        {
            // As in the UVGZ method, this is null until a SalaryResult exists and holds the root
            // only after the branch has finished.
            NodeItem tNodeItem = null;
            try
            {

                if (pGetResultFromDeclareSalaryResponse != null)
                {
                    // Daten vorhanden
                    if (pGetResultFromDeclareSalaryResponse.SalaryResult != null)
                    {
                        // A non-KTG Item, such as a UVGZ result, leaves this empty node as the
                        // return value.
                        tNodeItem = new NodeItem();

                        // KTG AMC
                        // Kann in der Version 4 sowohl Full wie auch Reduced sein, leider nur von ItemChoiceType.
                        if (pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(Version_4.KTGAMCSalaryResultType)
                            || pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(Version_4.KTGAMCReducedSalaryResultType))
                        {
                            // The test uses exact runtime types. The root gets NodeSort 10 and the
                            // insurance name as its text.
                            NodeItem tNodeKTG = new NodeItem();
                            tNodeKTG.NodeSort = 10;
                            tNodeKTG.NodeImageVisibility = Visibility.Visible;
                            tNodeKTG.NodeText = pVersicherungsName;
                            tNodeKTG.IsExpanded = true;
                            // Both accepted types are read through the full KTG result type.
                            Version_4.KTGAMCSalaryResultType tKTG = (Version_4.KTGAMCSalaryResultType)pGetResultFromDeclareSalaryResponse.SalaryResult.Item;

                            #region Warnungen

                            // The warnings go through the notification helper, are tagged with
                            // NodeSort 20 and are moved flat under the KTG root.
                            if (tKTG.Warning != null)
                            {
                                List<Version_4.NotificationType1> tNotificationList = new List<Version_4.NotificationType1>(tKTG.Warning);
                                NodeItem tNodeItemNotification = AufbauTreeViewNotification(tNotificationList, AMAMOEnumTransmitterMeldungsTyp.Warnung);
                                tNodeItemNotification.NodeSort = 20;
                                if (tNodeItemNotification != null && tNodeItemNotification.Items != null && tNodeItemNotification.Items.Count > 0)
                                {
                                    tNodeItemNotification.Items.ToList().ForEach(o => o.NodeSort = 20);
                                    // Only the children of the container are added; the container
                                    // node itself is dropped.
                                    tNodeItemNotification.Items.ToList().ForEach(tNodeKTG.Items.Add);
                                }
                            }

                            #endregion

                            #region Infos

                            // The infos are handled the same way with NodeSort 30 and are added
                            // after the warnings.
                            if (tKTG.Info != null)
                            {
                                List<Version_4.NotificationType1> tNotificationList = new List<Version_4.NotificationType1>(tKTG.Info);
                                NodeItem tNodeItemNotification = AufbauTreeViewNotification(tNotificationList, AMAMOEnumTransmitterMeldungsTyp.Info);
                                tNodeItemNotification.NodeSort = 30;
                                if (tNodeItemNotification != null && tNodeItemNotification.Items != null && tNodeItemNotification.Items.Count > 0)
                                {
                                    tNodeItemNotification.Items.ToList().ForEach(o => o.NodeSort = 30);
                                    // The info nodes are placed before every node added by the
                                    // state branches.
                                    tNodeItemNotification.Items.ToList().ForEach(tNodeKTG.Items.Add);
                                }
                            }

                            #endregion

                            // The branching uses ItemChoiceType7, the KTG choice enum. Any other
                            // value leaves the root without an image or tooltips.
                            if (tKTG.ItemElementName == ItemChoiceType7.Success)
                            {
                                #region Erfolgreiche Ausführung

                                // The success type supplies the institution, the optional receipt
                                // and the addressee context.
                                Version_4.KTGAMCSuccessType tKTGSuccess = (Version_4.KTGAMCSuccessType)tKTG.Item;
                                tNodeKTG.NodeTextTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                tNodeKTG.NodeImageTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                tNodeKTG.NodeImage = Resources.Resources.AOUImgResources.ImgOKKnopf;

                                // Institution
                                if (tKTGSuccess.Institution != null)
                                {
                                    // Yields the text "insurance name (institution text)".
                                    string tInstitutionsText = AufbauTreeViewBaseInstitutionText(tKTGSuccess.Institution);
                                    tNodeKTG.NodeText += " (" + tInstitutionsText + ")";
                                }

                                // A null receipt only sets the plain success title.
                                if (tKTGSuccess.KTGAMCQuittanceWithoutCompletion == null)
                                {
                                    // Bestätigung, erfolgreiche Ausführung
                                    SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_erfolgreich);
                                }
                                else if (tKTGSuccess.KTGAMCQuittanceWithoutCompletion != null)
                                {
                                    // Quittung ohne Anschlusspflichten
                                    SetTitel(AOResource.TXT_Verarbeitung_erfolgreich + " (" + AOResource.TXT_Quittung + ")");
                                    // The receipt node is added to the root and collects the KTG
                                    // wage totals.
                                    NodeItem tNodeQuittung = new NodeItem()
                                    {
                                        NodeImage = Resources.Resources.AOUImgResources.ImgQuittung,
                                        NodeImageVisibility = Visibility.Visible,
                                        NodeText = AOResource.TXT_Quittung,
                                        IsExpanded = true
                                    };
                                    tNodeKTG.Items.Add(tNodeQuittung);

                                    // Lohndaten
                                    if (tKTGSuccess.KTGAMCQuittanceWithoutCompletion.GetType() == typeof(Version_4.KTGAMCTotalsConsumerType))
                                    {
                                        // The property is declared as the totals type, so the
                                        // GetType test above excludes only subclasses.
                                        Version_4.KTGAMCTotalsConsumerType tKTGTotals = tKTGSuccess.KTGAMCQuittanceWithoutCompletion;

                                        // When the category totals are null, only the grand total
                                        // is placed under the receipt.
                                        if (tKTGTotals.KTGAMCCategoryTotals != null)
                                        {
                                            // Gruppierungen vorhanden -> List
                                            List<Version_4.GenericCategoryTotalType> tKTGGenericCategoryTotalList = tKTGTotals.KTGAMCCategoryTotals.ToList();
                                            if (tKTGGenericCategoryTotalList != null)
                                            {
                                                // sortieren 
                                                tKTGGenericCategoryTotalList = new List<Version_4.GenericCategoryTotalType>(tKTGGenericCategoryTotalList.OrderBy(o => o.CategoryCode));

                                                // The categories are sorted ascending by
                                                // CategoryCode with the default comparer. Each one
                                                // yields a node with a female and a male child.
                                                foreach (Version_4.GenericCategoryTotalType tKTGGenericCategory in tKTGGenericCategoryTotalList)
                                                {
                                                    // <KTGGenericCategoryTotal>
                                                    NodeItem tNodeTypeKTGGenericCategory = new NodeItem()
                                                    {
                                                        NodeImage = Resources.Resources.AOUImgResources.ImgVersicherung,
                                                        NodeImageVisibility = Visibility.Visible,
                                                        NodeText = AOResource.TXT_Lohntotale + " " + AOResource.TXT_KTGCode + ": " + tKTGGenericCategory.CategoryCode,
                                                        IsExpanded = true
                                                    };
                                                    // Unlike in the UVGZ method, the label puts ": "
                                                    // between the KTG code label and the code.
                                                    tNodeQuittung.Items.Add(tNodeTypeKTGGenericCategory);

                                                    // <KTGGenericCategoryTotal><FrauKategorieGesamt>
                                                    NodeItem tNodeFemale = new NodeItem()
                                                    {
                                                        NodeImage = Resources.Resources.AOUImgResources.ImgGruppeFrauenCoins,
                                                        NodeImageVisibility = Visibility.Visible,
                                                        NodeText = AOResource.TXT_Lohnsumme_Frauen + ": " + tKTGGenericCategory.FemaleTotal.ToString("#,###,###,###,###,##0.00;"),
                                                        NodeTextTooltipText = AOResource.TXT_Lohntotal_Kategorie_Frauen
                                                    };
                                                    // Uses the same number format as the UVGZ totals;
                                                    // for example, 1234567.5 becomes "1,234,567.50" with
                                                    // comma grouping.
                                                    tNodeTypeKTGGenericCategory.Items.Add(tNodeFemale);

                                                    // <KTGGenericCategoryTotal><MannKategorieGesamt>
                                                    NodeItem tNodeMale = new NodeItem()
                                                    {
                                                        NodeImage = Resources.Resources.AOUImgResources.ImgGruppeMaennerCoins,
                                                        NodeImageVisibility = Visibility.Visible,
                                                        NodeText = AOResource.TXT_Lohnsumme_Maenner + ": " + tKTGGenericCategory.MaleTotal.ToString("#,###,###,###,###,##0.00;"),
                                                        NodeTextTooltipText = AOResource.TXT_Lohntotal_Kategorie_Maenner
                                                    };
                                                    // The male total is the second child of its category
                                                    // node.
                                                    tNodeTypeKTGGenericCategory.Items.Add(tNodeMale);
                                                }
                                            }
                                        }

                                        // <KTGLohntotaleGesamt>
                                        NodeItem tNodeTypeKTGMasterTotal = new NodeItem()
                                        {
                                            NodeImage = Resources.Resources.AOUImgResources.ImgBetragswert,
                                            NodeImageVisibility = Visibility.Visible,
                                            NodeText = AOResource.TXT_KTG_Gesamttotal + ": " + tKTGTotals.KTGAMCMasterTotal.ToString("#,###,###,###,###,##0.00;")
                                        };
                                        // The KTG grand total is always the last child of the
                                        // receipt and is added even without categories.
                                        tNodeQuittung.Items.Add(tNodeTypeKTGMasterTotal);
                                    }
                                }

                                // Absender
                                if (tKTGSuccess.AddresseeContext != null)
                                {
                                    // The addressee context node is added under the root when the
                                    // helper returns one.
                                    NodeItem tNodeItemAddressExchangeContext = AufbauTreeViewAddresseeContext(tKTGSuccess.AddresseeContext);
                                    if (tNodeItemAddressExchangeContext != null)
                                    {
                                        tNodeKTG.Items.Add(tNodeItemAddressExchangeContext);
                                    }
                                }

                                #endregion
                            }
                            else if (tKTG.ItemElementName == ItemChoiceType7.NotSupported)
                            {
                                #region Funktion wird nicht unterstuetzt

                                // NotSupported sets the processing-warning image and the matching
                                // tooltips and title.
                                tNodeKTG.NodeTextTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                                tNodeKTG.NodeImageTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                                tNodeKTG.NodeImage = Resources.Resources.AOUImgResources.ImgVerarbeitungWarnung;
                                // This minimal state type is also used by the
                                // CompletionReleaseIsMissing branch below.
                                Version_4.KTGAMCMinimalResultStateType tKTGMinimalResultState = (Version_4.KTGAMCMinimalResultStateType)tKTG.Item;
                                // Institution
                                if (tKTGMinimalResultState.Institution != null)
                                {
                                    string tInstitutionsText = AufbauTreeViewBaseInstitutionText(tKTGMinimalResultState.Institution);
                                    tNodeKTG.NodeText += " (" + tInstitutionsText + ")";
                                }
                                // The title is set after the institution text is appended.
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Operation_wird_nicht_unterstuetzt);

                                // Absender
                                if (tKTGMinimalResultState != null && tKTGMinimalResultState.AddresseeContext != null)
                                {
                                    NodeItem tNodeItemAddressExchangeContext = AufbauTreeViewAddresseeContext(tKTGMinimalResultState.AddresseeContext);
                                    if (tNodeItemAddressExchangeContext != null)
                                    {
                                        tNodeKTG.Items.Add(tNodeItemAddressExchangeContext);
                                    }
                                }

                                #endregion
                            }
                            else if (tKTG.ItemElementName == ItemChoiceType7.Processing)
                            {
                                #region Verarbeitung

                                // Processing shows the in-progress image and text.
                                tNodeKTG.NodeTextTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                tNodeKTG.NodeImageTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                tNodeKTG.NodeImage = Resources.Resources.AOUImgResources.ImgInVerarbeitung;
                                // The processing type may carry an expected availability date.
                                Version_4.KTGAMCProcessingType tKTGInProgress = (Version_4.KTGAMCProcessingType)tKTG.Item;
                                // Institution
                                if (tKTGInProgress.Institution != null)
                                {
                                    string tInstitutionsText = AufbauTreeViewBaseInstitutionText(tKTGInProgress.Institution);
                                    tNodeKTG.NodeText += " (" + tInstitutionsText + ")";
                                }
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_System_noch_am_Verarbeiten);

                                // erwartete Verfügbarkeit
                                if (tKTGInProgress != null && tKTGInProgress.ExpectedAvailabilitySpecified)
                                {
                                    // The date node is added only when
                                    // ExpectedAvailabilitySpecified is true. It has NodeSort 10
                                    // and uses the dd.MM.yyyy format.
                                    NodeItem tNodeExpectedAvailability = new NodeItem()
                                    {
                                        NodeSort = 10,
                                        NodeText = AOResource.TXT_Erwartete_Verfuegbarkeit + ": " + tKTGInProgress.ExpectedAvailability.ToString("dd.MM.yyyy")
                                    };
                                    tNodeKTG.Items.Add(tNodeExpectedAvailability);
                                }

                                // Absender
                                if (tKTGInProgress != null && tKTGInProgress.AddresseeContext != null)
                                {
                                    // The addressee node comes after the availability node.
                                    NodeItem tNodeItemAddressExchangeContext = AufbauTreeViewAddresseeContext(tKTGInProgress.AddresseeContext);
                                    if (tNodeItemAddressExchangeContext != null)
                                    {
                                        tNodeKTG.Items.Add(tNodeItemAddressExchangeContext);
                                    }
                                }

                                #endregion
                            }
                            else if (tKTG.ItemElementName == ItemChoiceType7.CompletionReleaseIsMissing)
                            {
                                #region Warte auf aktion

                                // A missing end-user release is shown with the warning image and
                                // matching texts.
                                tNodeKTG.NodeTextTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                tNodeKTG.NodeImageTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                tNodeKTG.NodeImage = Resources.Resources.AOUImgResources.ImgWarnung;
                                // Only the institution and the addressee context are read from
                                // this minimal state.
                                Version_4.KTGAMCMinimalResultStateType tKTGMinimalResultState = (Version_4.KTGAMCMinimalResultStateType)tKTG.Item;
                                // Institution
                                if (tKTGMinimalResultState.Institution != null)
                                {
                                    string tInstitutionsText = AufbauTreeViewBaseInstitutionText(tKTGMinimalResultState.Institution);
                                    tNodeKTG.NodeText += " (" + tInstitutionsText + ")";
                                }
                                // The title states that the release is missing.
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt);

                                // Absender
                                if (tKTGMinimalResultState != null && tKTGMinimalResultState.AddresseeContext != null)
                                {
                                    NodeItem tNodeItemAddressExchangeContext = AufbauTreeViewAddresseeContext(tKTGMinimalResultState.AddresseeContext);
                                    if (tNodeItemAddressExchangeContext != null)
                                    {
                                        tNodeKTG.Items.Add(tNodeItemAddressExchangeContext);
                                    }
                                }

                                #endregion
                            }
                            else if (tKTG.ItemElementName == ItemChoiceType7.Error)
                            {
                                #region Fehler

                                // The error status is set before the error item is read, so it
                                // shows even without detail nodes.
                                tNodeKTG.NodeTextTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                tNodeKTG.NodeImageTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                tNodeKTG.NodeImage = Resources.Resources.AOUImgResources.ImgFehler;
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_nicht_erfolgreich);

                                // If Item is null, no error nodes are added.
                                Version_4.ErrorResponseType tKTGError = (Version_4.ErrorResponseType)tKTG.Item;
                                if (tKTGError != null)
                                {
                                    // The error nodes are added flat under the KTG root in the
                                    // order the helper returns them.
                                    List<NodeItem> tNodeItemErrorResponses = AufbauTreeViewErrorResponse(tKTGError);
                                    if (tNodeItemErrorResponses != null && tNodeItemErrorResponses.Count > 0)
                                    {
                                        foreach (NodeItem tNodeItemErrorResponse in tNodeItemErrorResponses)
                                        {
                                            tNodeKTG.Items.Add(tNodeItemErrorResponse);
                                        }
                                    }
                                }

                                #endregion
                            }

                            // The root becomes the return value only after its branch has finished
                            // without an exception.
                            tNodeItem = tNodeKTG;
                        }
                    }
                }

                #region out

                // The result is null, the empty node or the KTG root.
                return tNodeItem;
                #endregion
            }
            catch (Exception ex)
            {
                // Logs the innermost exception at error level and then returns the node held at
                // that moment, which is usually the empty node.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString());
                return tNodeItem;
            }
        }
        #endregion Methods
    }
}
