/*
 * Turns the reply to a salary-declaration result query into a tree of display nodes, with one
 * builder for FAK results and one for statistics results. Each builder checks the runtime type of
 * SalaryResult.Item and creates a root node named after the insurance. It lifts the warning and
 * info notifications straight under that root, then picks one status branch. Each branch sets the
 * root's image and tooltips, passes a heading to SetTitel, and adds receipt, availability,
 * addressee and error children through the shared AufbauTreeView helpers. Any exception is logged
 * and swallowed, so callers get null, an empty node or the finished tree, never a throw.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using System;
using Microsoft.EntityFrameworkCore;
using GalneLor.Report;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GalneLor.Utilities;
using System.ServiceModel;
using System.ServiceModel.Channels;

using GalneLor.Lohn.Version_4;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System.Diagnostics;
using GalneLor.Resources;
using GalneLor.Resources.Resources;
using static GalneLor.Model.AMAMOLOTransmitterJobKopfMeldung;
using System.Runtime.CompilerServices;
using static GalneLor.Lohn.WIELMResultDetailViewModel;
namespace GalneLor.Lohn
{
    public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
    {

        /// <summary>
        /// Returns null when the response or its SalaryResult is null. It returns an empty NodeItem
        /// when Item is neither FAK result type, or when anything throws after the SalaryResult
        /// check. Only a fully built tree comes back with content. SetTitel is called at most once,
        /// from the status branch that is taken.
        /// </summary>
        private NodeItem AufbauTreeViewFAK(GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse, string pVersicherungsName)
        {
            // Stays null only if one of the two null checks below fails or an exception happens
            // before the next assignment.
            NodeItem xNodeRoot = null;
            try
            {
                if (pGetResultFromDeclareSalaryResponse != null)
                {

                    if (pGetResultFromDeclareSalaryResponse.SalaryResult != null)
                    {
                        // This node is created before the type check and is replaced only at the
                        // end of the method. So a non-FAK Item, a null Item (GetType throws into
                        // the catch) or any later exception all leave the caller with this empty
                        // node.
                        xNodeRoot = new NodeItem();

                        // GetType() is compared for exact equality, so a subclass of either type
                        // does not count as a FAK result and the empty node is returned.
                        if (pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(FAKCAFSalaryResultType) ||
                            pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(FAKCAFReducedSalaryResultType))
                        {

                            NodeItem xNodeRootFAK = new NodeItem();
                            // The root gets sort value 10. Warning children get 20 and info
                            // children get 30 below, so the three groups carry distinct values.
                            xNodeRootFAK.NodeSort = 10;
                            xNodeRootFAK.NodeImageVisibility = Visibility.Visible;
                            // Starts as the insurance name alone. Each branch that has an
                            // Institution appends its text in parentheses, for example name "A"
                            // and institution text "B" give "A (B)".
                            xNodeRootFAK.NodeText = pVersicherungsName;
                            xNodeRootFAK.IsExpanded = true;


                            // Warning, Info, ItemElementName and Item below are all read from this
                            // cast value.
                            FAKCAFSalaryResultType xFKasCafSalaryResultTyp = ((FAKCAFSalaryResultType)pGetResultFromDeclareSalaryResponse.SalaryResult.Item);

                            #region Warnungen
                            // Warning is an array. It is copied into a list because the
                            // notification helper takes a List.
                            if (xFKasCafSalaryResultTyp.Warning != null)  //Warnungen vorhanden
                            {

                                List<NotificationType1> xNotifikation = new List<NotificationType1>(xFKasCafSalaryResultTyp.Warning);
                                // The helper returns a wrapper node. Only its children are kept,
                                // and the wrapper itself is not attached to the tree.
                                NodeItem xNodeRootNotifikationWarnung = AufbauTreeViewNotification(xNotifikation, AMAMOEnumTransmitterMeldungsTyp.Warnung);
                                xNodeRootNotifikationWarnung.NodeSort = 20;

                                // Each warning child is given sort value 20 and added directly
                                // under the FAK root, as a sibling of the status children.
                                // ToList() gives the ForEach method, and it also copies the
                                // children first so the wrapper's collection is not enumerated
                                // while the nodes are added elsewhere.
                                if (xNodeRootNotifikationWarnung != null && xNodeRootNotifikationWarnung.Items != null && xNodeRootNotifikationWarnung.Items.Count > 0)
                                {
                                    (xNodeRootNotifikationWarnung.Items).ToList().ForEach(a => a.NodeSort = 20);
                                    (xNodeRootNotifikationWarnung.Items).ToList().ForEach(xNodeRootFAK.Items.Add);
                                }
                            }
                            #endregion 

                            #region Nachrichten
                            // Info notifications are handled the same way as warnings, but with
                            // the Nachricht message type.
                            if (xFKasCafSalaryResultTyp.Info != null)  //Nachrichten vorhanden
                            {

                                List<NotificationType1> xNotifikation = new List<NotificationType1>(xFKasCafSalaryResultTyp.Info);
                                NodeItem xNodeRootNotifikationWarnung = AufbauTreeViewNotification(xNotifikation, AMAMOEnumTransmitterMeldungsTyp.Nachricht);
                                xNodeRootNotifikationWarnung.NodeSort = 30;

                                // Info children get sort value 30 and are added directly under the
                                // FAK root after any warning children.
                                if (xNodeRootNotifikationWarnung != null && xNodeRootNotifikationWarnung.Items != null && xNodeRootNotifikationWarnung.Items.Count > 0)
                                {
                                    (xNodeRootNotifikationWarnung.Items).ToList().ForEach(a => a.NodeSort = 30);
                                    (xNodeRootNotifikationWarnung.Items).ToList().ForEach(xNodeRootFAK.Items.Add);
                                }
                            }
                            #endregion

                            #region Items
                            //---------------------------------------------------------------------
                            if (xFKasCafSalaryResultTyp.ItemElementName == ItemChoiceType8.Success)  //FAK-Lohnmeldung wurde erfolgreich verarbeitet. Die möglichen Beteiligten wurden an die gewählte Adresse versandt
                            {
                                // ItemElementName says which choice Item holds, and Item is then
                                // cast to the matching class. Success maps to FAKCAFSuccessType,
                                // NotSupported and CompletionReleaseIsMissing to
                                // FAKCAFMinimalResultStateType, Processing to
                                // FAKCAFProcessingType, and Error to ErrorResponseType. If the
                                // value matches none of these, the root keeps only the
                                // notification children and no image or tooltip is set.
                                xNodeRootFAK.NodeTextTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                xNodeRootFAK.NodeImageTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                // The success image is set on the root, and both tooltips show the
                                // same success text.
                                xNodeRootFAK.NodeImage = AOUImgResources.ImgOKKnopf;

                                // Under the Success choice, Item holds the success payload that
                                // carries the institution, the optional receipt and the addressee
                                // context.
                                FAKCAFSuccessType xFSuccessType = (FAKCAFSuccessType)xFKasCafSalaryResultTyp.Item;
                                #region Institution
                                if (xFSuccessType.Institution != null)
                                {
                                    // The helper turns the institution into one string, which is
                                    // appended to the root text.
                                    string xFAKInstitutionText = AufbauTreeViewFAKInstitutionText(xFSuccessType.Institution);

                                    xNodeRootFAK.NodeText = xNodeRootFAK.NodeText + " (" + xFAKInstitutionText + ")";
                                }
                                #endregion

                                #region Quittung ohne Vollzug
                                // Without a receipt, the heading is the result label, a colon and
                                // the success text.
                                if (xFSuccessType.FAKCAFQuittanceWithoutCompletion == null)
                                {

                                    SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_erfolgreich);

                                }
                                else if (xFSuccessType.FAKCAFQuittanceWithoutCompletion != null)
                                {
                                    // With a receipt, the heading drops the result label and reads
                                    // as the success text followed by the receipt label in
                                    // parentheses.
                                    SetTitel(AOResource.TXT_Verarbeitung_erfolgreich + " (" + AOResource.TXT_Quittung + ")");

                                    // The receipt node is attached before its contents are
                                    // checked. An empty canton array therefore still shows an
                                    // expanded receipt node with no children.
                                    NodeItem xNodeRootQuittung = new NodeItem();
                                    xNodeRootQuittung.NodeImage = AOUImgResources.ImgQuittung;
                                    xNodeRootQuittung.NodeImageVisibility = Visibility.Visible;
                                    xNodeRootQuittung.NodeText = AOResource.TXT_Quittung;
                                    xNodeRootQuittung.IsExpanded = true;
                                    xNodeRootFAK.Items.Add(xNodeRootQuittung);

                                    //0..n FAK-Beiträge pro Kanton  
                                    if (xFSuccessType.FAKCAFQuittanceWithoutCompletion.GetType() == typeof(TotalFAKCAFPerCantonType[]) &&
                                        (from xCanton in xFSuccessType.FAKCAFQuittanceWithoutCompletion select xCanton).Count() > 0)
                                    {
                                        // The loop runs only when the receipt is a
                                        // TotalFAKCAFPerCantonType array with at least one
                                        // element. The LINQ query projects each element unchanged,
                                        // and ToList() fixes the sequence before iterating. Each
                                        // array element becomes one canton node.
                                        foreach (TotalFAKCAFPerCantonType xFKCAFCanton in (from xCanton in xFSuccessType.FAKCAFQuittanceWithoutCompletion
                                                                                           select xCanton).ToList())
                                        {
                                            NodeItem xNodeQuittungKanton = new NodeItem();
                                            xNodeQuittungKanton.NodeImage = AOUImgResources.ImgVersicherung;
                                            xNodeQuittungKanton.NodeImageVisibility = Visibility.Visible;
                                            // The text is the canton label, a colon and the
                                            // element's Canton value converted to a string.
                                            xNodeQuittungKanton.NodeText = AOResource.TXT_Kanton + ": " + xFKCAFCanton.Canton;
                                            xNodeQuittungKanton.IsExpanded = true;
                                            xNodeRootQuittung.Items.Add(xNodeQuittungKanton);


                                            {
                                                // The contributory salary total is always added for
                                                // each canton. The family allowance total below is
                                                // optional.
                                                NodeItem xNodeTotalFAKCAFContributorySalary = new NodeItem();
                                                xNodeTotalFAKCAFContributorySalary.NodeImage = AOUImgResources.ImgBetragswert;
                                                xNodeTotalFAKCAFContributorySalary.NodeImageVisibility = Visibility.Visible;
                                                // The custom format groups the digits and always
                                                // shows two decimals. Grouping and decimal symbols
                                                // come from the current culture: with comma grouping
                                                // and dot decimals, 1234567.5 gives "1,234,567.50"
                                                // and 0 gives "0.00" because of the "0"
                                                // placeholders.
                                                xNodeTotalFAKCAFContributorySalary.NodeText = AOResource.TXT_Summe_FAK_Loehne + ": " + xFKCAFCanton.TotalFAKCAFContributorySalary.ToString("#,###,###,###,###,##0.00;");
                                                xNodeTotalFAKCAFContributorySalary.NodeTextTooltipText = AOResource.TXT_Summe_FAK_Loehne_Tooltip;
                                                xNodeQuittungKanton.Items.Add(xNodeTotalFAKCAFContributorySalary);
                                            }

                                            {
                                                // The Specified flag paired with the optional value
                                                // decides whether the family allowance total is
                                                // present. When it is false, the value is not shown
                                                // at all, not even as zero.
                                                if (xFKCAFCanton.TotalFAKCAFFamilyIncomeSupplementSpecified == true)
                                                {
                                                    NodeItem xTotalFAKCAFFamilyIncomeSupplement = new NodeItem();
                                                    xTotalFAKCAFFamilyIncomeSupplement.NodeImage = AOUImgResources.ImgBetragswert;
                                                    xTotalFAKCAFFamilyIncomeSupplement.NodeImageVisibility = Visibility.Visible;
                                                    // Uses the same two-decimal grouped format as the
                                                    // contributory salary line.
                                                    xTotalFAKCAFFamilyIncomeSupplement.NodeText = AOResource.TXT_Summe_ausbezahlte_Familienzulagen + ": " + xFKCAFCanton.TotalFAKCAFFamilyIncomeSupplement.ToString("#,###,###,###,###,##0.00;");
                                                    xTotalFAKCAFFamilyIncomeSupplement.NodeTextTooltipText = AOResource.TXT_Summe_ausbezahlte_Familienzulagen_Tooltip;
                                                    xNodeQuittungKanton.Items.Add(xTotalFAKCAFFamilyIncomeSupplement);
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion

                                #region Meldungen
                                //---------------------------------------------------------------------------------
                                //Adressat
                                if (xFSuccessType.AddresseeContext != null)
                                {
                                    // The addressee helper builds a subtree for the addressee
                                    // context. A null return adds nothing.
                                    NodeItem xNodeRootNotifikation = AufbauTreeViewAddresseeContext(xFSuccessType.AddresseeContext);
                                    if (xNodeRootNotifikation != null)  //Nachrichten vorhanden
                                    {
                                        xNodeRootFAK.Items.Add(xNodeRootNotifikation);
                                    }
                                }
                                #endregion

                            }
                            //---------------------------------------------------------------------
                            else if (xFKasCafSalaryResultTyp.ItemElementName == ItemChoiceType8.NotSupported) //Die zuständige Zentrale Ausgleichsstelle verarbeitet in Ihrem Auftrag eine FAK-Lohnmeldung."
                            {
                                // NotSupported is shown with the warning-style processing image
                                // and the unsupported-operation text.
                                xNodeRootFAK.NodeTextTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                                xNodeRootFAK.NodeImageTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                                xNodeRootFAK.NodeImage = AOUImgResources.ImgVerarbeitungWarnung;

                                // NotSupported and CompletionReleaseIsMissing both carry this
                                // minimal state type, which holds only an institution and an
                                // addressee context.
                                FAKCAFMinimalResultStateType xTFAKCAFMinimalResultStateType = (FAKCAFMinimalResultStateType)xFKasCafSalaryResultTyp.Item;
                                #region Institution
                                if (xTFAKCAFMinimalResultStateType.Institution != null)
                                {
                                    string xFAKInstitutionText = AufbauTreeViewFAKInstitutionText(xTFAKCAFMinimalResultStateType.Institution);

                                    // The institution is appended in the same "(text)" way as in
                                    // the Success branch.
                                    xNodeRootFAK.NodeText = xNodeRootFAK.NodeText + " (" + xFAKInstitutionText + ")";
                                }
                                #endregion
                                // In this branch the heading is set after the root text is
                                // complete.
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Operation_wird_nicht_unterstuetzt);

                                #region Meldungen
                                //---------------------------------------------------------------------------------
                                //Adressat
                                if (xTFAKCAFMinimalResultStateType != null && xTFAKCAFMinimalResultStateType.AddresseeContext != null)
                                {
                                    // As in the Success branch, a null subtree from the addressee
                                    // helper is skipped.
                                    NodeItem xNodeRootNotifikation = AufbauTreeViewAddresseeContext(xTFAKCAFMinimalResultStateType.AddresseeContext);
                                    if (xNodeRootNotifikation != null)  //Nachrichten vorhanden
                                    {
                                        xNodeRootFAK.Items.Add(xNodeRootNotifikation);
                                    }
                                }
                                #endregion


                            }
                            //---------------------------------------------------------------------
                            else if (xFKasCafSalaryResultTyp.ItemElementName == ItemChoiceType8.Processing)
                            {
                                xNodeRootFAK.NodeTextTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                xNodeRootFAK.NodeImageTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                // The in-progress image marks a result that is not yet available.
                                xNodeRootFAK.NodeImage = AOUImgResources.ImgInVerarbeitung;

                                // The processing payload can carry an expected availability date
                                // in addition to the institution and addressee.
                                FAKCAFProcessingType xFAKCAFProcessingType = (FAKCAFProcessingType)xFKasCafSalaryResultTyp.Item;
                                #region Institution
                                if (xFAKCAFProcessingType.Institution != null)
                                {
                                    string xFAKInstitutionText = AufbauTreeViewFAKInstitutionText(xFAKCAFProcessingType.Institution);

                                    xNodeRootFAK.NodeText = xNodeRootFAK.NodeText + " (" + xFAKInstitutionText + ")";
                                }
                                #endregion
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_System_noch_am_Verarbeiten);

                                #region erwartete Verfügbarkeit
                                // ExpectedAvailability counts only when its Specified flag is
                                // true. Otherwise no availability node is added.
                                if (xFAKCAFProcessingType != null && xFAKCAFProcessingType.ExpectedAvailabilitySpecified)
                                {
                                    NodeItem xNodeRootExpectedAvailability = new NodeItem();
                                    // The availability node gets the same sort value as the root.
                                    // It is the only child in this method given 10.
                                    xNodeRootExpectedAvailability.NodeSort = 10;
                                    // "dd.MM.yyyy" gives a two-digit day and month and a
                                    // four-digit year, joined by dots, with no time part.
                                    xNodeRootExpectedAvailability.NodeText = AOResource.TXT_Erwartete_Verfuegbarkeit + ": " + xFAKCAFProcessingType.ExpectedAvailability.ToString("dd.MM.yyyy");
                                    xNodeRootFAK.Items.Add(xNodeRootExpectedAvailability);
                                }
                                #endregion

                                #region Meldungen
                                //---------------------------------------------------------------------------------
                                //Adressat
                                if (xFAKCAFProcessingType != null && xFAKCAFProcessingType.AddresseeContext != null)
                                {
                                    // Addressee context is handled the same as in the other
                                    // branches.
                                    NodeItem xNodeRootNotifikation = AufbauTreeViewAddresseeContext(xFAKCAFProcessingType.AddresseeContext);
                                    if (xNodeRootNotifikation != null)  //Nachrichten vorhanden
                                    {
                                        xNodeRootFAK.Items.Add(xNodeRootNotifikation);
                                    }
                                }
                                #endregion

                            }
                            //---------------------------------------------------------------------
                            else if (xFKasCafSalaryResultTyp.ItemElementName == ItemChoiceType8.CompletionReleaseIsMissing) //Um die Verarbeitung anzustossen, müssen Sie noch den Befehl zur Freigabe schicken."
                            {
                                xNodeRootFAK.NodeTextTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                xNodeRootFAK.NodeImageTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                // The plain warning image marks a declaration that needs a release
                                // by the end user before processing continues.
                                xNodeRootFAK.NodeImage = AOUImgResources.ImgWarnung;

                                // The same minimal state type as NotSupported is read here, with
                                // the same institution and addressee handling.
                                FAKCAFMinimalResultStateType xTFAKCAFMinimalResultStateType = (FAKCAFMinimalResultStateType)xFKasCafSalaryResultTyp.Item;
                                #region Institution
                                if (xTFAKCAFMinimalResultStateType.Institution != null)
                                {
                                    string xFAKInstitutionText = AufbauTreeViewFAKInstitutionText(xTFAKCAFMinimalResultStateType.Institution);

                                    xNodeRootFAK.NodeText = xNodeRootFAK.NodeText + " (" + xFAKInstitutionText + ")";
                                }
                                #endregion
                                // The heading uses the release text that is also set as the
                                // tooltips.
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt);

                                #region Meldungen
                                //---------------------------------------------------------------------------------
                                //Adressat
                                if (xTFAKCAFMinimalResultStateType != null && xTFAKCAFMinimalResultStateType.AddresseeContext != null)
                                {
                                    // Addressee subtree is added only when the helper returns a
                                    // node.
                                    NodeItem xNodeRootNotifikation = AufbauTreeViewAddresseeContext(xTFAKCAFMinimalResultStateType.AddresseeContext);
                                    if (xNodeRootNotifikation != null)  //Nachrichten vorhanden
                                    {
                                        xNodeRootFAK.Items.Add(xNodeRootNotifikation);
                                    }
                                }
                                #endregion

                            }
                            //---------------------------------------------------------------------
                            else if (xFKasCafSalaryResultTyp.ItemElementName == ItemChoiceType8.Error)
                            {
                                xNodeRootFAK.NodeTextTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                xNodeRootFAK.NodeImageTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                // The error image is set, and the heading is set before the
                                // payload is cast.
                                xNodeRootFAK.NodeImage = AOUImgResources.ImgFehler;
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_nicht_erfolgreich);

                                // The Error choice carries an ErrorResponseType rather than a
                                // FAK-specific type, so there is no institution text in this
                                // branch.
                                ErrorResponseType xErrorResponseType = (ErrorResponseType)xFKasCafSalaryResultTyp.Item;

                                if (xErrorResponseType != null)
                                {
                                    // The error helper returns a flat list. Each entry is added
                                    // directly under the FAK root, with no grouping node in
                                    // between.
                                    List<NodeItem> xNodeRootNotifikationFehler = AufbauTreeViewErrorResponse(xErrorResponseType);

                                    if (xNodeRootNotifikationFehler != null && xNodeRootNotifikationFehler.Count > 0)  //Fehler vorhanden
                                    {
                                        foreach (NodeItem xNodeRootNotifikationFehlerItem in xNodeRootNotifikationFehler)
                                        {
                                            xNodeRootFAK.Items.Add(xNodeRootNotifikationFehlerItem);
                                        }
                                    }
                                }
                            }
                            #endregion



                            // This is the only place the finished tree replaces the empty node, so
                            // it is reached only if every step above completed without throwing.
                            xNodeRoot = xNodeRootFAK;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Only the innermost exception's text is written, at error level. The method then
                // returns whatever xNodeRoot held at the time of the throw.
                AALGlobalLog.Write(TraceLevel.Error, "" + ex.GetBaseException().ToString(), true, "");
            }
            // The result is null, the empty node or the FAK tree, as described for the method.
            return xNodeRoot;
        }


        /// <summary>
        /// Mirrors AufbauTreeViewFAK for statistics results. The branch is chosen by the exact
        /// runtime type of the inner Item, not by a choice enum. There is no institution text and
        /// no not-supported branch. The null, empty-node and exception rules for the return value
        /// are the same.
        /// </summary>
        private NodeItem AufbauTreeViewStatistik(GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse, string pVersicherungsName)
        {
            NodeItem xNodeRoot = null;
            try
            {
                if (pGetResultFromDeclareSalaryResponse != null)
                {

                    if (pGetResultFromDeclareSalaryResponse.SalaryResult != null)
                    {
                        // As in the FAK builder, this empty node is what a non-statistics Item, a
                        // null Item or any later exception leaves for the caller.
                        xNodeRoot = new NodeItem();

                        // Exact type comparison: only these two statistics result types are built
                        // into a tree.
                        if (pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(StatisticSalaryResultType) ||
                            pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(StatisticReducedSalaryResultType))
                        {

                            NodeItem xNodeRootStatistik = new NodeItem();
                            // The root gets sort value 10. Warning and info children get 20 and
                            // 30, as in the FAK builder.
                            xNodeRootStatistik.NodeSort = 10;
                            xNodeRootStatistik.NodeImageVisibility = Visibility.Visible;
                            xNodeRootStatistik.NodeText = pVersicherungsName;
                            xNodeRootStatistik.IsExpanded = true;


                            // Warning, Info and Item below are all read from this cast value.
                            StatisticSalaryResultType xStatisticSalaryResultTyp = ((StatisticSalaryResultType)pGetResultFromDeclareSalaryResponse.SalaryResult.Item);

                            #region Warnungen
                            if (xStatisticSalaryResultTyp.Warning != null)  //Warnungen vorhanden
                            {
                                List<NotificationType1> xNotifikation = new List<NotificationType1>(xStatisticSalaryResultTyp.Warning);
                                // The warning wrapper from the helper is used only for its
                                // children.
                                NodeItem xNodeRootNotifikationWarnung = AufbauTreeViewNotification(xNotifikation, AMAMOEnumTransmitterMeldungsTyp.Warnung);
                                xNodeRootNotifikationWarnung.NodeSort = 20;

                                // The children get sort value 20 and are moved under the
                                // statistics root. ToList() supplies ForEach and copies the
                                // children first.
                                if (xNodeRootNotifikationWarnung != null && xNodeRootNotifikationWarnung.Items != null && xNodeRootNotifikationWarnung.Items.Count > 0)
                                {
                                    (xNodeRootNotifikationWarnung.Items).ToList().ForEach(a => a.NodeSort = 20);
                                    (xNodeRootNotifikationWarnung.Items).ToList().ForEach(xNodeRootStatistik.Items.Add);
                                }
                            }
                            #endregion

                            #region Nachrichten
                            if (xStatisticSalaryResultTyp.Info != null)  //Nachrichten vorhanden
                            {
                                List<NotificationType1> xNotifikation = new List<NotificationType1>(xStatisticSalaryResultTyp.Info);
                                // Info notifications use the Nachricht message type.
                                NodeItem xNodeRootNotifikationNachricht = AufbauTreeViewNotification(xNotifikation, AMAMOEnumTransmitterMeldungsTyp.Nachricht);
                                xNodeRootNotifikationNachricht.NodeSort = 30;

                                // Info children get sort value 30 and follow the warning children
                                // under the statistics root.
                                if (xNodeRootNotifikationNachricht != null && xNodeRootNotifikationNachricht.Items != null && xNodeRootNotifikationNachricht.Items.Count > 0)
                                {
                                    (xNodeRootNotifikationNachricht.Items).ToList().ForEach(a => a.NodeSort = 30);
                                    (xNodeRootNotifikationNachricht.Items).ToList().ForEach(xNodeRootStatistik.Items.Add);
                                }
                            }

                            #endregion
                            #region Items
                            //---------------------------------------------------------------------
                            if (xStatisticSalaryResultTyp.Item.GetType() == typeof(StatisticSuccessType))  //Statistik-Lohndaten wurde erfolgreich verarbeitet.
                            {
                                // Four branches are tested by exact runtime type:
                                // StatisticSuccessType, StatisticProcessingType,
                                // ResultStateBaseType and ErrorResponseType. A subclass of any of
                                // them matches no branch, and the root then keeps only its
                                // notification children, with no image or tooltip.
                                StatisticSuccessType xStatisticSuccessType = (StatisticSuccessType)xStatisticSalaryResultTyp.Item;

                                xNodeRootStatistik.NodeTextTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                xNodeRootStatistik.NodeImageTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                // The success image is set on the root, with the success text as
                                // both tooltips.
                                xNodeRootStatistik.NodeImage = AOUImgResources.ImgOKKnopf;

                                #region Quittung ohne Vollzug
                                // Without a receipt, the heading is the result label, a colon and
                                // the success text.
                                if (xStatisticSuccessType.StatisticQuittanceWithoutCompletion == null)
                                {

                                    SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_erfolgreich);

                                }
                                else if (xStatisticSuccessType.StatisticQuittanceWithoutCompletion != null)
                                {
                                    // With a receipt, the heading is the success text plus the
                                    // receipt label in parentheses, as in the FAK builder.
                                    SetTitel(AOResource.TXT_Verarbeitung_erfolgreich + " (" + AOResource.TXT_Quittung + ")");

                                    // The receipt node is attached before its content is checked,
                                    // so it can appear with no children.
                                    NodeItem xNodeRootQuittung = new NodeItem();
                                    xNodeRootQuittung.NodeImage = AOUImgResources.ImgQuittung;
                                    xNodeRootQuittung.NodeImageVisibility = Visibility.Visible;
                                    xNodeRootQuittung.NodeText = AOResource.TXT_Quittung;
                                    xNodeRootQuittung.IsExpanded = true;
                                    xNodeRootStatistik.Items.Add(xNodeRootQuittung);

                                    // The statistics receipt is a single object, not a per-canton
                                    // array, so it yields at most one child.
                                    if (xStatisticSuccessType.StatisticQuittanceWithoutCompletion.GetType() == typeof(StatisticQuittanceType))
                                    {
                                        StatisticQuittanceType xTStatisticQuittance = xStatisticSuccessType.StatisticQuittanceWithoutCompletion;

                                        {
                                            NodeItem xNodeNumberOfPersonTags = new NodeItem();
                                            xNodeNumberOfPersonTags.NodeImage = AOUImgResources.ImgBetragswert;
                                            xNodeNumberOfPersonTags.NodeImageVisibility = Visibility.Visible;
                                            // Shows the number of person records counted in the
                                            // declaration, as its default string form with no
                                            // grouping.
                                            xNodeNumberOfPersonTags.NodeText = AOResource.TXT_Anzahl_StatistikLoehne_innerhalb_Lohnmeldung + ": " + xTStatisticQuittance.NumberOfPersonTags.ToString();
                                            xNodeNumberOfPersonTags.NodeTextTooltipText = AOResource.TXT_Anzahl_StatistikLoehne_aller_Personen_einer_Lohnstrukturerhebung;
                                            xNodeRootQuittung.Items.Add(xNodeNumberOfPersonTags);
                                        }

                                    }

                                }
                                #endregion

                                #region Meldungen
                                //---------------------------------------------------------------------------------
                                //Adressat
                                if (xStatisticSuccessType.AddresseeContext != null)
                                {
                                    // A null subtree from the addressee helper is skipped.
                                    NodeItem xNodeRootNotifikation = AufbauTreeViewAddresseeContext(xStatisticSuccessType.AddresseeContext);
                                    if (xNodeRootNotifikation != null)  //Nachrichten vorhanden
                                    {
                                        xNodeRootStatistik.Items.Add(xNodeRootNotifikation);
                                    }
                                }
                                #endregion

                            }
                            //---------------------------------------------------------------------
                            else if (xStatisticSalaryResultTyp.Item.GetType() == typeof(StatisticProcessingType)) //Die Verarbeitung der Statistikmeldung läuft."
                            {
                                xNodeRootStatistik.NodeTextTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                xNodeRootStatistik.NodeImageTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                // The in-progress image marks a statistics result that is not yet
                                // available.
                                xNodeRootStatistik.NodeImage = AOUImgResources.ImgInVerarbeitung;

                                StatisticProcessingType xTStatisticProcessing = (StatisticProcessingType)xStatisticSalaryResultTyp.Item;
                                // The processing heading is set before the optional availability
                                // node is added.
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_System_noch_am_Verarbeiten);
                                #region erwartete Verfügbarkeit
                                // The expected date is shown only when its Specified flag is set.
                                if (xTStatisticProcessing != null && xTStatisticProcessing.ExpectedAvailabilitySpecified)
                                {
                                    NodeItem xNodeRootExpectedAvailability = new NodeItem();
                                    // Sort value 10 matches the root, as in the FAK processing
                                    // branch.
                                    xNodeRootExpectedAvailability.NodeSort = 10;
                                    // Same "dd.MM.yyyy" date text as in the FAK builder.
                                    xNodeRootExpectedAvailability.NodeText = AOResource.TXT_Erwartete_Verfuegbarkeit + ": " + xTStatisticProcessing.ExpectedAvailability.ToString("dd.MM.yyyy");
                                    xNodeRootStatistik.Items.Add(xNodeRootExpectedAvailability);
                                }
                                #endregion

                                #region Meldungen
                                //---------------------------------------------------------------------------------
                                //Adressat
                                if (xTStatisticProcessing != null && xTStatisticProcessing.AddresseeContext != null)
                                {
                                    // Addressee context is handled the same as in the success
                                    // branch.
                                    NodeItem xNodeRootNotifikation = AufbauTreeViewAddresseeContext(xTStatisticProcessing.AddresseeContext);
                                    if (xNodeRootNotifikation != null)  //Nachrichten vorhanden
                                    {
                                        xNodeRootStatistik.Items.Add(xNodeRootNotifikation);
                                    }
                                }
                                #endregion

                            }
                            //---------------------------------------------------------------------
                            else if (xStatisticSalaryResultTyp.Item.GetType() == typeof(ResultStateBaseType)) //Um die Verarbeitung anzustossen, müssen Sie noch den Befehl zur Freigabe schicken."
                            {
                                // An Item of exactly ResultStateBaseType is shown as awaiting the
                                // end user's release, with the warning image.
                                xNodeRootStatistik.NodeTextTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                xNodeRootStatistik.NodeImageTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                xNodeRootStatistik.NodeImage = AOUImgResources.ImgWarnung;

                                // The base state type provides only the addressee context, which
                                // is the only content added in this branch.
                                ResultStateBaseType xTResultStateBaseType = (ResultStateBaseType)xStatisticSalaryResultTyp.Item;
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt);

                                #region Meldungen
                                //---------------------------------------------------------------------------------
                                //Adressat
                                if (xTResultStateBaseType != null && xTResultStateBaseType.AddresseeContext != null)
                                {
                                    // A null subtree from the addressee helper is skipped.
                                    NodeItem xNodeRootNotifikation = AufbauTreeViewAddresseeContext(xTResultStateBaseType.AddresseeContext);
                                    if (xNodeRootNotifikation != null)  //Nachrichten vorhanden
                                    {
                                        xNodeRootStatistik.Items.Add(xNodeRootNotifikation);
                                    }
                                }
                                #endregion

                            }
                            //---------------------------------------------------------------------
                            else if (xStatisticSalaryResultTyp.Item.GetType() == typeof(ErrorResponseType))
                            {
                                xNodeRootStatistik.NodeTextTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                xNodeRootStatistik.NodeImageTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                // The error image and heading are set before the error payload is
                                // read.
                                xNodeRootStatistik.NodeImage = AOUImgResources.ImgFehler;
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_nicht_erfolgreich);

                                ErrorResponseType xErrorResponseType = (ErrorResponseType)xStatisticSalaryResultTyp.Item;

                                if (xErrorResponseType != null)
                                {
                                    // The flat list of error nodes is added directly under the
                                    // statistics root, in the order the helper returns them.
                                    List<NodeItem> xNodeRootNotifikationFehler = AufbauTreeViewErrorResponse(xErrorResponseType);

                                    if (xNodeRootNotifikationFehler != null && xNodeRootNotifikationFehler.Count > 0)  //Fehler vorhanden
                                    {
                                        foreach (NodeItem xNodeRootNotifikationFehlerItem in xNodeRootNotifikationFehler)
                                        {
                                            xNodeRootStatistik.Items.Add(xNodeRootNotifikationFehlerItem);
                                        }
                                    }
                                }
                            }
                            #endregion




                            // This is the only place the finished statistics tree replaces the
                            // empty node.
                            xNodeRoot = xNodeRootStatistik;
                        }

                    }

                }

            }
            catch (Exception ex)
            {
                // Only the innermost exception's text is logged at error level, and the exception
                // does not propagate.
                AALGlobalLog.Write(TraceLevel.Error, "" + ex.GetBaseException().ToString(), true, "");
            }
            // The result is null, the empty node or the statistics tree, as described for the
            // method.
            return xNodeRoot;
        }
    }
}
