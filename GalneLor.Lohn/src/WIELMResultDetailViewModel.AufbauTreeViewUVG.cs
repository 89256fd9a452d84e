/*
 * Builds a display tree from a UVG salary-result reply. The tree has one root node named after the
 * insurer. The root carries the reply's warnings and infos, a status icon and tooltip, and
 * children that depend on the status. These can be receipt totals per branch, an expected
 * availability date, addressee context or error entries. The method reads SalaryResult.Item,
 * chooses a branch from ItemElementName, and casts Item to the type that branch reads. It passes
 * sub-parts to the other AufbauTreeView builders and calls SetTitel at most once with a status
 * text. Exceptions are logged and not rethrown, so callers get a node or null.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using System.Web;
using Brirelio.Transmitter;
using DevExpress.Xpf.Grid;
using Brirelio.Transmitter.Common;
using Brirelio.Elm.Viewgen.Shared;
using DevExpress.Utils;
using System.Windows.Media.Imaging;
using GalneLor.Resources;

namespace GalneLor.Lohn
{
    public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// The result has four possible outcomes. It is null when the reply or its SalaryResult is
        /// null. It is an empty NodeItem when Item's runtime type is neither accepted type. It is
        /// the filled root node when processing succeeds. It is again the empty NodeItem when
        /// anything after the empty node's creation throws. For example, a null Item makes GetType
        /// throw, the catch logs it, and the empty node is returned.
        /// </summary>
        private NodeItem? AufbauTreeViewUVG(GalneLor.Lohn.Version_4.GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse, string pVersicherungsName)
        {
            NodeItem? vReturn = null;

            try
            {
                if (pGetResultFromDeclareSalaryResponse != null && pGetResultFromDeclareSalaryResponse.SalaryResult != null)
                {
                    // This is assigned before the type check. A reply whose Item has another type,
                    // or whose processing throws further down, therefore still yields this empty
                    // node rather than null.
                    vReturn = new NodeItem();

                    // GetType is compared for exact equality, so a subclass of either accepted
                    // type does not match and the empty node is returned.
                    if (pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.UVGLAASalaryResultType)
                        || pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(GalneLor.Lohn.Version_4.UVGLAAReducedSalaryResultType))
                    {
                        // The root node sorts with NodeSort 10, starts expanded and shows the
                        // insurer name passed in. The status branches below may add an institution
                        // suffix to that name.
                        NodeItem vNodeItem = new NodeItem();
                        vNodeItem.NodeSort = 10;
                        vNodeItem.NodeImageVisibility = System.Windows.Visibility.Visible;
                        vNodeItem.NodeText = pVersicherungsName;
                        vNodeItem.IsExpanded = true;

                        // Both accepted types are read through this one UVGLAASalaryResultType
                        // view. Warning, Info, ItemElementName and Item all come from it.
                        GalneLor.Lohn.Version_4.UVGLAASalaryResultType vUVGLAASalaryResultType = (GalneLor.Lohn.Version_4.UVGLAASalaryResultType)pGetResultFromDeclareSalaryResponse.SalaryResult.Item;

                        if (vUVGLAASalaryResultType.Warning != null)
                        {
                            // The warning array is copied into a list because
                            // AufbauTreeViewNotification takes a List.
                            List<GalneLor.Lohn.Version_4.NotificationType1> vListWarning = new List<GalneLor.Lohn.Version_4.NotificationType1>(vUVGLAASalaryResultType.Warning);
                            // The node returned here serves only as a container. It is never added
                            // to the tree, and only its children are moved under the root.
                            NodeItem vNodeItemWarning = AufbauTreeViewNotification(vListWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.AMAMOStatusWarning);
                            vNodeItemWarning.NodeSort = 20;

                            if (vNodeItemWarning != null && vNodeItemWarning.Items != null && vNodeItemWarning.Items.Count > 0)
                            {
                                // Each warning child gets NodeSort 20, so warnings share one rank
                                // between the root's own 10 and the infos' 30. ToList takes a
                                // snapshot, so the ForEach runs over a copy rather than the Items
                                // collection itself.
                                vNodeItemWarning.Items.ToList().ForEach(a => a.NodeSort = 20);
                                // The children are added to the root in their returned order,
                                // using the root's Items.Add as the method group.
                                vNodeItemWarning.Items.ToList().ForEach(vNodeItem.Items.Add);
                            }
                        }

                        if (vUVGLAASalaryResultType.Info != null)
                        {
                            // Infos follow the same path as the warnings: the array is copied to a
                            // list, a container is built, and its children are moved up.
                            List<GalneLor.Lohn.Version_4.NotificationType1> vListInfo = new List<GalneLor.Lohn.Version_4.NotificationType1>(vUVGLAASalaryResultType.Info);
                            NodeItem vNodeItemInfo = AufbauTreeViewNotification(vListInfo, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.AMAMOStatusInfo);

                            // Info children get NodeSort 30, one rank after the warnings.
                            vNodeItemInfo.NodeSort = 30;

                            if (vNodeItemInfo != null && vNodeItemInfo.Items != null && vNodeItemInfo.Items.Count > 0)
                            {
                                vNodeItemInfo.Items.ToList().ForEach(a => a.NodeSort = 30);
                                vNodeItemInfo.Items.ToList().ForEach(vNodeItem.Items.Add);
                            }
                        }

                        // ItemElementName names which element Item holds, and each branch below
                        // casts Item to the type it expects. The checks run in order: Success,
                        // NotSupported, Processing, the enum's default value, then Error. If no
                        // branch matches, the root keeps only its name, warnings and infos, and
                        // SetTitel is not called.
                        if (vUVGLAASalaryResultType.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType5.Success)
                        {
                            GalneLor.Lohn.Version_4.UVGLAASuccessType vUVGLAASuccessType = (GalneLor.Lohn.Version_4.UVGLAASuccessType)vUVGLAASalaryResultType.Item;

                            // On success, the same success text is set as the tooltip for both the
                            // node text and the image, and the image is the OK icon.
                            vNodeItem.NodeTextTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                            vNodeItem.NodeImageTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                            vNodeItem.NodeImage = (BitmapImage)AOUImgResources.ImgOKKnopf;

                            if (vUVGLAASuccessType.Institution != null)
                            {
                                // The institution text is appended in parentheses. For example, an
                                // insurer name "A" with institution text "B" becomes "A (B)".
                                string vInstitutionName = AufbauTreeViewBaseInstitutionText(vUVGLAASuccessType.Institution);
                                vNodeItem.NodeText += " (" + vInstitutionName + ")";
                            }

                            // The title depends on whether a receipt without completion is
                            // present. Without one, the title is the result label, a colon and the
                            // success text.
                            if (vUVGLAASuccessType.UVGLAAQuittanceWithoutCompletion == null)
                            {
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_erfolgreich);
                            }
                            else if (vUVGLAASuccessType.UVGLAAQuittanceWithoutCompletion != null)
                            {
                                // With a receipt, the title drops the result label and appends the
                                // receipt text in parentheses.
                                SetTitel(AOResource.TXT_Verarbeitung_erfolgreich + " (" + AOResource.TXT_Quittung + ")");

                                // The receipt node holds one node per branch total, followed by a
                                // single summary node.
                                NodeItem vNodeItemQuittung = new NodeItem();
                                vNodeItemQuittung.NodeImage = (BitmapImage)AOUImgResources.ImgQuittung;
                                vNodeItemQuittung.NodeImageVisibility = Visibility.Visible;
                                vNodeItemQuittung.NodeText = AOResource.TXT_Quittung;
                                vNodeItemQuittung.IsExpanded = true;
                                vNodeItem.Items.Add(vNodeItemQuittung);

                                // This is an exact type check. If it fails, the receipt node stays
                                // in the tree with no children.
                                if (vUVGLAASuccessType.UVGLAAQuittanceWithoutCompletion.GetType() == typeof(GalneLor.Lohn.Version_4.UVGLAATotalsConsumerType))
                                {
                                    GalneLor.Lohn.Version_4.UVGLAATotalsConsumerType vUVGLAAQuittanceWithoutCompletion = vUVGLAASuccessType.UVGLAAQuittanceWithoutCompletion;

                                    if (vUVGLAAQuittanceWithoutCompletion.UVGLAABranchTotals != null)
                                    {
                                        List<GalneLor.Lohn.Version_4.UVGLAABranchTotalType> vListUVGLAABranchTotalType = new List<GalneLor.Lohn.Version_4.UVGLAABranchTotalType>(vUVGLAAQuittanceWithoutCompletion.UVGLAABranchTotals);
                                        if (vListUVGLAABranchTotalType != null)
                                        {
                                            // Each branch adds seven nodes under the receipt node.
                                            // These are the branch node, a female group with two
                                            // amounts and a male group with two amounts. For
                                            // example, three branches add 21 nodes before the
                                            // summary.
                                            foreach (GalneLor.Lohn.Version_4.UVGLAABranchTotalType vUVGLAABranchTotalType in vListUVGLAABranchTotalType)
                                            {
                                                NodeItem vNodeItemBranch = new NodeItem();
                                                vNodeItemBranch.NodeImage = (BitmapImage)AOUImgResources.ImgVersicherung;
                                                vNodeItemBranch.NodeImageVisibility = Visibility.Visible;
                                                // The text is the branch label, a colon and the
                                                // BranchIdentifier as delivered, for example "label:
                                                // 7".
                                                vNodeItemBranch.NodeText = AOResource.TXT_Details_Betriebsteil + ": " + vUVGLAABranchTotalType.BranchIdentifier;
                                                vNodeItemBranch.IsExpanded = true;
                                                vNodeItemQuittung.Items.Add(vNodeItemBranch);


                                                // The female group node starts expanded and holds
                                                // the two female amount nodes.
                                                NodeItem vNodeItemFrauen = new NodeItem();
                                                vNodeItemFrauen.NodeImage = (BitmapImage)AOUImgResources.ImgGruppeFrauenCoins;
                                                vNodeItemFrauen.NodeImageVisibility = Visibility.Visible;
                                                vNodeItemFrauen.NodeText = AOResource.TXT_Lohnsumme_Frauen;
                                                vNodeItemFrauen.IsExpanded = true;
                                                vNodeItemBranch.Items.Add(vNodeItemFrauen);

                                                NodeItem vNodeItemFrauenNBUVBUV = new NodeItem();
                                                vNodeItemFrauenNBUVBUV.NodeImage = (BitmapImage)AOUImgResources.ImgBetragswert;
                                                vNodeItemFrauenNBUVBUV.NodeImageVisibility = Visibility.Visible;
                                                // The custom format groups digits with the current
                                                // culture's group separator and always shows two
                                                // decimals. For example, 1234567.5 becomes
                                                // "1,234,567.50" in a culture using comma and point,
                                                // and 0 becomes "0.00" because of the trailing 0
                                                // placeholder.
                                                vNodeItemFrauenNBUVBUV.NodeText = AOResource.TXT_Summe_BUV_NBUV_Loehne + ": " + vUVGLAABranchTotalType.FemaleTotals.NBUBUANPAPTotal.ToString(@"#,###,###,###,###,##0.00;");
                                                vNodeItemFrauenNBUVBUV.NodeTextTooltipText = AOResource.TXT_Alle_UVG_Codes_1_2_enden;
                                                vNodeItemFrauen.Items.Add(vNodeItemFrauenNBUVBUV);

                                                NodeItem vNodeItemFrauenBUV = new NodeItem();
                                                vNodeItemFrauenBUV.NodeImage = (BitmapImage)AOUImgResources.ImgBetragswert;
                                                vNodeItemFrauenBUV.NodeImageVisibility = Visibility.Visible;
                                                // This uses the same format as above, applied to the
                                                // female BUAPTotal.
                                                vNodeItemFrauenBUV.NodeText = AOResource.TXT_Summe_BUV_Loehne + ": " + vUVGLAABranchTotalType.FemaleTotals.BUAPTotal.ToString(@"#,###,###,###,###,##0.00;");
                                                vNodeItemFrauenBUV.NodeTextTooltipText = AOResource.TXT_Alle_UVG_Codes_3_enden;
                                                vNodeItemFrauen.Items.Add(vNodeItemFrauenBUV);

                                                // The male group mirrors the female group node for
                                                // node. It reads MaleTotals instead of FemaleTotals
                                                // and uses the same two resource labels and
                                                // tooltips.
                                                NodeItem vNodeItemMann = new NodeItem();
                                                vNodeItemMann.NodeImage = (BitmapImage)AOUImgResources.ImgGruppeMaennerCoins;
                                                vNodeItemMann.NodeImageVisibility = Visibility.Visible;
                                                vNodeItemMann.NodeText = AOResource.TXT_Lohnsumme_Maenner;
                                                vNodeItemMann.IsExpanded = true;
                                                vNodeItemBranch.Items.Add(vNodeItemMann);

                                                NodeItem vNodeItemMannNBUVBUV = new NodeItem();
                                                vNodeItemMannNBUVBUV.NodeImage = (BitmapImage)AOUImgResources.ImgBetragswert;
                                                vNodeItemMannNBUVBUV.NodeImageVisibility = Visibility.Visible;
                                                vNodeItemMannNBUVBUV.NodeText = AOResource.TXT_Summe_BUV_NBUV_Loehne + ": " + vUVGLAABranchTotalType.MaleTotals.NBUBUANPAPTotal.ToString(@"#,###,###,###,###,##0.00;");
                                                vNodeItemMannNBUVBUV.NodeTextTooltipText = AOResource.TXT_Alle_UVG_Codes_1_2_enden;
                                                vNodeItemMann.Items.Add(vNodeItemMannNBUVBUV);

                                                NodeItem vNodeItemMannBUV = new NodeItem();
                                                vNodeItemMannBUV.NodeImage = (BitmapImage)AOUImgResources.ImgBetragswert;
                                                vNodeItemMannBUV.NodeImageVisibility = Visibility.Visible;
                                                vNodeItemMannBUV.NodeText = AOResource.TXT_Summe_BUV_Loehne + ": " + vUVGLAABranchTotalType.MaleTotals.BUAPTotal.ToString(@"#,###,###,###,###,##0.00;");
                                                vNodeItemMannBUV.NodeTextTooltipText = AOResource.TXT_Alle_UVG_Codes_3_enden;
                                                vNodeItemMann.Items.Add(vNodeItemMannBUV);

                                            }
                                        }
                                    }

                                    // The summary node is added after the loop and outside the
                                    // null check on UVGLAABranchTotals. It is therefore present
                                    // even when there are no branch totals, and it always comes
                                    // after every branch node.
                                    NodeItem vNodeItemSumme = new NodeItem();
                                    vNodeItemSumme.NodeImage = (BitmapImage)AOUImgResources.ImgSumme;
                                    vNodeItemSumme.NodeImageVisibility = Visibility.Visible;
                                    vNodeItemSumme.NodeText = AOResource.TXT_Zusammenfassung_Betriebsteile;
                                    vNodeItemSumme.IsExpanded = true;
                                    vNodeItemQuittung.Items.Add(vNodeItemSumme);

                                    NodeItem vNodeItemSummetotal = new NodeItem();
                                    vNodeItemSummetotal.NodeImage = (BitmapImage)AOUImgResources.ImgBetragswert;
                                    vNodeItemSummetotal.NodeImageVisibility = Visibility.Visible;
                                    // The master total uses the same two-decimal grouped format as
                                    // the branch amounts.
                                    vNodeItemSummetotal.NodeText = AOResource.TXT_UVG_Gesamttotal + ": " + vUVGLAAQuittanceWithoutCompletion.UVGLAAMasterTotal.ToString(@"#,###,###,###,###,##0.00;");
                                    vNodeItemSumme.Items.Add(vNodeItemSummetotal);

                                    NodeItem vNodeItemSummeFrauen = new NodeItem();
                                    vNodeItemSummeFrauen.NodeImage = (BitmapImage)AOUImgResources.ImgGruppeFrauen;
                                    vNodeItemSummeFrauen.NodeImageVisibility = Visibility.Visible;
                                    // The person counts are concatenated with their default string
                                    // form, so they get no grouping separators.
                                    vNodeItemSummeFrauen.NodeText = AOResource.TXT_Anzahl_Frauen + ": " + vUVGLAAQuittanceWithoutCompletion.NumberOfFemalePersons;
                                    vNodeItemSumme.Items.Add(vNodeItemSummeFrauen);

                                    NodeItem vNodeItemSummeManner = new NodeItem();
                                    vNodeItemSummeManner.NodeImage = (BitmapImage)AOUImgResources.ImgGruppeMaenner;
                                    vNodeItemSummeManner.NodeImageVisibility = Visibility.Visible;
                                    vNodeItemSummeManner.NodeText = AOResource.TXT_Anzahl_Maenner + ": " + vUVGLAAQuittanceWithoutCompletion.NumberOfMalePersons;
                                    vNodeItemSumme.Items.Add(vNodeItemSummeManner);
                                }
                            }

                            // Addressee context is appended last under the root, after any receipt
                            // node. It is added only when the builder returns a node.
                            if (vUVGLAASuccessType.AddresseeContext != null)
                            {
                                NodeItem? vNodeItemAddresseeContext = AufbauTreeViewAddresseeContext(vUVGLAASuccessType.AddresseeContext);
                                if (vNodeItemAddresseeContext != null)
                                {
                                    vNodeItem.Items.Add(vNodeItemAddresseeContext);
                                }
                            }

                        }
                        else if (vUVGLAASalaryResultType.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType5.NotSupported)
                        {
                            // For NotSupported, the same text is set as both tooltips, and the
                            // image is the processing-warning icon.
                            vNodeItem.NodeTextTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                            vNodeItem.NodeImageTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                            vNodeItem.NodeImage = (BitmapImage)AOUImgResources.ImgVerarbeitungWarnung;

                            // In this branch Item is read as the minimal result state type. Only
                            // its Institution and AddresseeContext are used.
                            GalneLor.Lohn.Version_4.UVGLAAMinimalResultStateType vUVGLAAMinimalResultStateType = (GalneLor.Lohn.Version_4.UVGLAAMinimalResultStateType)vUVGLAASalaryResultType.Item;
                            if (vUVGLAAMinimalResultStateType.Institution != null)
                            {
                                string vInstitutionName = AufbauTreeViewBaseInstitutionText(vUVGLAAMinimalResultStateType.Institution);
                                vNodeItem.NodeText += " (" + vInstitutionName + ")";
                            }

                            // The title is the result label, a colon and the not-supported text.
                            // It is set after the institution suffix is applied.
                            SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Operation_wird_nicht_unterstuetzt);

                            if (vUVGLAAMinimalResultStateType != null && vUVGLAAMinimalResultStateType.AddresseeContext != null)
                            {
                                // This is the same addressee-context step as in the success
                                // branch. It is the last child under the root here.
                                NodeItem? vNodeItemAddresseeContext = AufbauTreeViewAddresseeContext(vUVGLAAMinimalResultStateType.AddresseeContext);
                                if (vNodeItemAddresseeContext != null)
                                {
                                    vNodeItem.Items.Add(vNodeItemAddresseeContext);
                                }
                            }
                        }
                        else if (vUVGLAASalaryResultType.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType5.Processing)
                        {
                            // For Processing, the same in-progress text is set as both tooltips,
                            // and the image is the in-progress icon.
                            vNodeItem.NodeTextTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                            vNodeItem.NodeImageTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                            vNodeItem.NodeImage = (BitmapImage)AOUImgResources.ImgInVerarbeitung;

                            // In this branch Item is read as UVGLAAProcessingType, which
                            // additionally carries the expected availability.
                            GalneLor.Lohn.Version_4.UVGLAAProcessingType vUVGLAAProcessingType = (GalneLor.Lohn.Version_4.UVGLAAProcessingType)vUVGLAASalaryResultType.Item;
                            if (vUVGLAAProcessingType.Institution != null)
                            {
                                string vInstitutionName = AufbauTreeViewBaseInstitutionText(vUVGLAAProcessingType.Institution);
                                vNodeItem.NodeText += " (" + vInstitutionName + ")";
                            }

                            SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_System_noch_am_Verarbeiten);

                            // ExpectedAvailability is shown only when its Specified flag is true.
                            // Without the flag, a default date would be displayed as if it had
                            // been delivered.
                            if (vUVGLAAProcessingType != null && vUVGLAAProcessingType.ExpectedAvailabilitySpecified == true)
                            {
                                NodeItem vNodeVerfuegbarkeit = new NodeItem();
                                // The availability node uses NodeSort 10, the same rank as the
                                // root node itself. The date is shown day and month zero-padded
                                // with a four-digit year, separated by points.
                                vNodeVerfuegbarkeit.NodeSort = 10;
                                vNodeVerfuegbarkeit.NodeText = AOResource.TXT_Erwartete_Verfuegbarkeit + ": " + vUVGLAAProcessingType.ExpectedAvailability.ToString("dd.MM.yyyy");
                                vNodeItem.Items.Add(vNodeVerfuegbarkeit);
                            }

                            if (vUVGLAAProcessingType != null && vUVGLAAProcessingType.AddresseeContext != null)
                            {
                                // Addressee context again comes after the availability node.
                                NodeItem? vNodeItemAddresseeContext = AufbauTreeViewAddresseeContext(vUVGLAAProcessingType.AddresseeContext);
                                if (vNodeItemAddresseeContext != null)
                                {
                                    vNodeItem.Items.Add(vNodeItemAddresseeContext);
                                }
                            }
                        }
                        else if (vUVGLAASalaryResultType.ItemElementName == default(Brirelio.Transmitter._20130514.Reference.ItemChoiceType5))
                        {
                            // Because this check comes after Success, NotSupported and Processing,
                            // it is reached only when ItemElementName equals the enum's default
                            // value and that value is none of those three. The root then gets the
                            // missing end-user release text as both tooltips and the warning icon.
                            vNodeItem.NodeTextTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                            vNodeItem.NodeImageTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                            vNodeItem.NodeImage = (BitmapImage)AOUImgResources.ImgWarnung;

                            // This branch reads Item as the same minimal result state type as the
                            // NotSupported branch.
                            GalneLor.Lohn.Version_4.UVGLAAMinimalResultStateType vUVGLAAMinimalResultStateType = (GalneLor.Lohn.Version_4.UVGLAAMinimalResultStateType)vUVGLAASalaryResultType.Item;
                            if (vUVGLAAMinimalResultStateType.Institution != null)
                            {
                                string vInstitutionName = AufbauTreeViewBaseInstitutionText(vUVGLAAMinimalResultStateType.Institution);
                                vNodeItem.NodeText += " (" + vInstitutionName + ")";
                            }

                            // The title is the result label, a colon and the missing-release text.
                            SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt);

                            if (vUVGLAAMinimalResultStateType != null && vUVGLAAMinimalResultStateType.AddresseeContext != null)
                            {
                                NodeItem? vNodeItemAddresseeContext = AufbauTreeViewAddresseeContext(vUVGLAAMinimalResultStateType.AddresseeContext);
                                if (vNodeItemAddresseeContext != null)
                                {
                                    vNodeItem.Items.Add(vNodeItemAddresseeContext);
                                }
                            }
                        }
                        else if (vUVGLAASalaryResultType.ItemElementName == Brirelio.Transmitter._20130514.Reference.ItemChoiceType5.Error)
                        {
                            // For Error, the same not-successful text is set as both tooltips, and
                            // the image is the error icon.
                            vNodeItem.NodeTextTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                            vNodeItem.NodeImageTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                            vNodeItem.NodeImage = (BitmapImage)AOUImgResources.ImgFehler;

                            // The title is set before Item is cast, so it is already changed when
                            // the cast or the error builder throws.
                            SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_nicht_erfolgreich);

                            GalneLor.Lohn.Version_4.ErrorResponseType vErrorResponseType = (GalneLor.Lohn.Version_4.ErrorResponseType)vUVGLAASalaryResultType.Item;
                            if (vErrorResponseType != null)
                            {
                                // AufbauTreeViewErrorResponse turns the error response into a flat
                                // list of nodes. An empty or null list adds nothing.
                                List<NodeItem> vListNodeItemError = AufbauTreeViewErrorResponse(vErrorResponseType);
                                if (vListNodeItemError != null && vListNodeItemError.Count > 0)
                                {
                                    foreach (NodeItem vNodeItemError in vListNodeItemError)
                                    {
                                        // Error nodes are appended directly under the root in the
                                        // order the builder returned them, after any warnings and
                                        // infos.
                                        vNodeItem.Items.Add(vNodeItemError);
                                    }
                                }
                            }
                        }

                        // Only here does the filled root replace the empty node. An exception
                        // anywhere above leaves the empty node as the result.
                        vReturn = vNodeItem;
                    }
                }
            }
            catch (Exception vExc)
            {
                // Only the innermost exception's text is logged. The exception is swallowed, so
                // the return below still runs with whatever vReturn holds at that point.
                AALGlobalLog.Write(TraceLevel.Error, vExc.GetBaseException().ToString(), true, "");
            }

            return vReturn;
        }

    }
}
