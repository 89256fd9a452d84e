/*
 * Builds the display tree for a tax-at-source (QST) salary-declaration result: one root node
 * labelled with the given insurance name, whose image, tooltips and children depend on which
 * result variant the response carries. AufbauTreeViewQST reads the response and, as a side effect,
 * sets the window title through SetTitel. It hands notifications, institution text, addressee
 * context and error responses to the helpers AufbauTreeViewNotification,
 * AufbauTreeViewQSTInstitutionText, AufbauTreeViewAddresseeContext and
 * AufbauTreeViewErrorResponse. A success result is laid out by its item count: a plain success, a
 * receipt with month, year and correction totals, or per-person details with salaries, corrections
 * and personal data. Exceptions while building are logged, not passed on.
 */
#region using

using GalneLor.Lohn.Version_4;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using Brirelio.Transmitter._20130514.Reference;
using GalneLor.Global;
using GalneLor.Lohn.ELM.V4;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;

#endregion

namespace GalneLor.Lohn
{
    #region public class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup

/// <summary>
/// Klasse für die ViewModel der Fenster WIELMResultDetail zuständig.
/// In diese Klasse werden nur Lohn-Transmitter-Daten verarbeitet.
/// </summary>
    public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region private NodeItem AufbauTreeViewQST(GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse, string pVersicherungsName)

/// <summary>
/// Aufbau des Treeview für QST.
/// </summary>
        private NodeItem AufbauTreeViewQST(GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse, string pVersicherungsName)
        {
            // The result starts as null, so a null response or a null SalaryResult returns null.
            // Once a salary result exists, this variable is replaced by an empty placeholder node,
            // and the filled root takes its place only at the very end of the build.
            NodeItem resultNodeTaxAtSourceSalaryResultType = null;
            // The try covers the whole build. An exception raised while reading any nested element
            // is caught below and logged, and the caller gets whatever this variable holds at that
            // moment.
            try
            {
                if (pGetResultFromDeclareSalaryResponse != null)
                {
                    if (pGetResultFromDeclareSalaryResponse.SalaryResult != null)
                    {
                        // This placeholder is what gets returned if the item has neither accepted
                        // type or if an exception occurs later. In those cases callers get an
                        // empty node rather than null.
                        resultNodeTaxAtSourceSalaryResultType = new NodeItem();

                        #region TaxAtSourceSalaryResultType


                        // Only the two tax-at-source result types go on to build a tree. GetType()
                        // is compared for exact equality, so a subclass of either type would not
                        // match and the empty placeholder would be returned.
                        if (pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(TaxAtSourceSalaryResultType) |
                            pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(TaxAtSourceReducedSalaryResultType))
                        {
                            // Root node of the QST branch. NodeSort 10 is lower than the 20 and 30
                            // given below to warnings and infos. Its text starts as the insurance
                            // name and may get the institution text appended in parentheses.
                            NodeItem lNode = new NodeItem();

                            lNode.NodeSort = 10;
                            lNode.NodeImageVisibility = Visibility.Visible;
                            lNode.NodeText = pVersicherungsName;
                            lNode.IsExpanded = true;

                            TaxAtSourceSalaryResultType taxAtSourceSalaryResultType =
                            (TaxAtSourceSalaryResultType)pGetResultFromDeclareSalaryResponse.SalaryResult.Item;


                            #region Warning

                            if (taxAtSourceSalaryResultType.Warning != null)
                            {
                                // Warning is copied into a List of NotificationType1, the element
                                // type the notification helper takes here.
                                List<NotificationType1> notificationType1List = new List<NotificationType1>(taxAtSourceSalaryResultType.Warning);

                                // The helper returns a container node for the warnings. Only the
                                // container's children are used; the container itself is
                                // discarded.
                                NodeItem nodeNotification = AufbauTreeViewNotification(notificationType1List, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warning);

                                nodeNotification.NodeSort = 20;

                                // The warning children are tagged NodeSort 20 and added directly
                                // under the root, so the container level disappears. A null
                                // container or an empty child list adds nothing. ToList gives a
                                // List, which is what ForEach needs.
                                if (nodeNotification != null && nodeNotification.Items != null && nodeNotification.Items.Count > 0)
                                {
                                    nodeNotification.Items.ToList().ForEach(a => a.NodeSort = 20);
                                    nodeNotification.Items.ToList().ForEach(lNode.Items.Add);
                                }
                            }

                            #endregion

                            #region Info

                            // Infos are handled like the warnings, but with the Hint message type
                            // and NodeSort 30. Because this step runs after the warnings, info
                            // children come after the warning children in the root's item list.
                            if (taxAtSourceSalaryResultType.Info != null)
                            {
                                List<NotificationType1> notificationType1List = new List<NotificationType1>(taxAtSourceSalaryResultType.Info);

                                NodeItem nodeNotification = AufbauTreeViewNotification(notificationType1List, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Hint);

                                nodeNotification.NodeSort = 30;

                                if (nodeNotification != null && nodeNotification.Items != null && nodeNotification.Items.Count > 0)
                                {
                                    nodeNotification.Items.ToList().ForEach(a => a.NodeSort = 30);
                                    nodeNotification.Items.ToList().ForEach(lNode.Items.Add);
                                }
                            }

                            #endregion


                            #region TaxAtSourceResultSuccessType

                            // The exact runtime type of Item picks one of four layouts: success,
                            // still processing, minimal result state or error response. Any other
                            // type leaves the root with just the insurance name and the
                            // notification children added above.
                            if (taxAtSourceSalaryResultType.Item.GetType() == typeof(TaxAtSourceResultSuccessType))
                            {
                                TaxAtSourceResultSuccessType taxAtSourceResultSuccessType = (TaxAtSourceResultSuccessType)taxAtSourceSalaryResultType.Item;

                                // A successful result gets the OK image and the same success text
                                // in both tooltips.
                                lNode.NodeTextTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                lNode.NodeImageTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                                lNode.NodeImage = AOUImgResources.ImgOKKnopf;

                                #region Institution

                                // When an institution is present, its text is appended to the root
                                // label. For example, insurance name "A" and institution text "B"
                                // give the label "A (B)".
                                if (taxAtSourceResultSuccessType.Institution != null)
                                {
                                    string quellensteuerInstitutionText = AufbauTreeViewQSTInstitutionText(taxAtSourceResultSuccessType.Institution);
                                    lNode.NodeText = lNode.NodeText + " (" + quellensteuerInstitutionText + ")";
                                }

                                #endregion

                                #region Items

                                // The number of success items decides the layout. Null or zero
                                // items set only a title. One item builds the receipt, and three
                                // items build the person details. Any other count, for example
                                // two, adds no content nodes, and only the addressee context
                                // further down can still be attached.
                                if (taxAtSourceResultSuccessType.Items == null || taxAtSourceResultSuccessType.Items.Count() == 0)
                                {
                                    // With no items, the title shows only the result label and the
                                    // success text, and no child node is built for this case.
                                    SetTitel(AOResource.TXT_Resultat + ": " +
                                        AOResource.TXT_Verarbeitung_erfolgreich);
                                }
                                else if (taxAtSourceResultSuccessType.Items == null || taxAtSourceResultSuccessType.Items.Count() == 1)
                                {
                                    #region 1x Total

                                    // A single item means a totals receipt, which the title marks
                                    // by adding the TXT_Quittung text in parentheses.
                                    SetTitel(AOResource.TXT_Verarbeitung_erfolgreich + " (" +
                                        AOResource.TXT_Quittung + ")");

                                    // The receipt node is added to the root before its content is
                                    // known. If the single item is not a
                                    // TaxAtSourceTotalsConsumerType, the node still appears, but
                                    // it has no children.
                                    NodeItem nodeQuittung = new NodeItem();
                                    nodeQuittung.NodeImage = AOUImgResources.ImgQuittung;
                                    nodeQuittung.NodeImageVisibility = Visibility.Visible;
                                    nodeQuittung.NodeText = AOResource.TXT_Quittung;
                                    nodeQuittung.IsExpanded = true;
                                    lNode.Items.Add(nodeQuittung);

                                    // Only a consumer totals object fills the receipt. It
                                    // contributes a month block and a year block, each with three
                                    // amounts, and then an optional corrections block, in that
                                    // order under the receipt node.
                                    if (taxAtSourceResultSuccessType.Items[0].GetType() == typeof(TaxAtSourceTotalsConsumerType))
                                    {
                                        TaxAtSourceTotalsConsumerType taxAtSourceTotalsConsumerType = (TaxAtSourceTotalsConsumerType)taxAtSourceResultSuccessType.Items[0];

                                        #region Monatstotal

                                        // Month block title. It is expanded by default and is
                                        // added to the receipt even when it ends up with no text.
                                        NodeItem nodeTaxAtSourceTotalsConsumerTypeMonatstotalTitel = new NodeItem();
                                        nodeTaxAtSourceTotalsConsumerTypeMonatstotalTitel.NodeImage = AOUImgResources.ImgKalenderJahr;
                                        nodeTaxAtSourceTotalsConsumerTypeMonatstotalTitel.NodeImageVisibility = Visibility.Visible;
                                        nodeTaxAtSourceTotalsConsumerTypeMonatstotalTitel.IsExpanded = true;

                                        // Substring(0, 7) keeps the first seven characters of
                                        // CurrentMonth, so the value needs at least seven
                                        // characters. A shorter non-empty value throws, and the
                                        // whole build ends in the catch. A null or empty value
                                        // leaves the title without text.
                                        if (!string.IsNullOrEmpty(taxAtSourceTotalsConsumerType.TotalMonth.CurrentMonth))
                                        {
                                            var lMonat = taxAtSourceTotalsConsumerType.TotalMonth.CurrentMonth.Substring(0, 7);
                                            nodeTaxAtSourceTotalsConsumerTypeMonatstotalTitel.NodeText = AOResource.TXT_QST_Monatstotal + ": " + lMonat;
                                        }

                                        nodeQuittung.Items.Add(nodeTaxAtSourceTotalsConsumerTypeMonatstotalTitel);

                                        // Amounts use the custom format
                                        // "#,###,###,###,###,##0.00;", which groups digits with
                                        // the current culture's group separator and always shows
                                        // two decimals and at least one integer digit. For
                                        // example, 1234567.5 gives "1,234,567.50" in a culture
                                        // that groups with commas and uses a decimal point.
                                        NodeItem nodeMonthTotalTaxableEarning = new NodeItem();
                                        nodeMonthTotalTaxableEarning.NodeImage = AOUImgResources.ImgBetragswert;
                                        nodeMonthTotalTaxableEarning.NodeImageVisibility = Visibility.Visible;
                                        nodeMonthTotalTaxableEarning.NodeText = AOResource.TXT_Total_QST_Lohn + ": " +
                                            taxAtSourceTotalsConsumerType.TotalMonth.TotalTaxableEarning.ToString("#,###,###,###,###,##0.00;");
                                        nodeTaxAtSourceTotalsConsumerTypeMonatstotalTitel.Items.Add(nodeMonthTotalTaxableEarning);

                                        // The tax-at-source total of the month follows the taxable
                                        // earning, using the same formatting.
                                        NodeItem nodeMonthTotalTaxAtSource = new NodeItem();
                                        nodeMonthTotalTaxAtSource.NodeImage = AOUImgResources.ImgBetragswert;
                                        nodeMonthTotalTaxAtSource.NodeImageVisibility = Visibility.Visible;
                                        nodeMonthTotalTaxAtSource.NodeText = AOResource.TXT_Total_QST_Betrag + ": " +
                                            taxAtSourceTotalsConsumerType.TotalMonth.TotalTaxAtSource.ToString("#,###,###,###,###,##0.00;");
                                        nodeTaxAtSourceTotalsConsumerTypeMonatstotalTitel.Items.Add(nodeMonthTotalTaxAtSource);

                                        // The commission total is the third and last month amount;
                                        // all three use the total labels (TXT_Total_QST_…).
                                        NodeItem nodeMonthTotalCommission = new NodeItem();
                                        nodeMonthTotalCommission.NodeImage = AOUImgResources.ImgBetragswert;
                                        nodeMonthTotalCommission.NodeImageVisibility = Visibility.Visible;
                                        nodeMonthTotalCommission.NodeText = AOResource.TXT_Total_QST_Kommission + ": " +
                                            taxAtSourceTotalsConsumerType.TotalMonth.TotalCommission.ToString("#,###,###,###,###,##0.00;");
                                        nodeTaxAtSourceTotalsConsumerTypeMonatstotalTitel.Items.Add(nodeMonthTotalCommission);

                                        #endregion

                                        #region Jahrestotal

                                        // The year block title shows the period from and until as
                                        // dd.MM.yyyy. Dots are literal characters in .NET custom
                                        // date formats, so the separator does not depend on the
                                        // culture.
                                        NodeItem nodeTaxAtSourceTotalsConsumerTypeJahrestotalTitel = new NodeItem();
                                        nodeTaxAtSourceTotalsConsumerTypeJahrestotalTitel.NodeImage = AOUImgResources.ImgKalenderJahr;
                                        nodeTaxAtSourceTotalsConsumerTypeJahrestotalTitel.NodeImageVisibility = Visibility.Visible;
                                        nodeTaxAtSourceTotalsConsumerTypeJahrestotalTitel.NodeText = AOResource.TXT_QST_Jahrestotal + ": " +
                                            taxAtSourceTotalsConsumerType.TotalYear.Period.from.ToString("dd.MM.yyyy") + " - " + taxAtSourceTotalsConsumerType.TotalYear.Period.until.ToString("dd.MM.yyyy");
                                        nodeTaxAtSourceTotalsConsumerTypeJahrestotalTitel.IsExpanded = true;

                                        // The year block is added after the month block, so the
                                        // receipt lists the month, then the year, then any
                                        // corrections.
                                        nodeQuittung.Items.Add(nodeTaxAtSourceTotalsConsumerTypeJahrestotalTitel);

                                        // The year amounts mirror the three month amounts and are
                                        // read from TotalYear instead of TotalMonth.
                                        NodeItem nodeYearTotalTaxableEarning = new NodeItem();
                                        nodeYearTotalTaxableEarning.NodeImage = AOUImgResources.ImgBetragswert;
                                        nodeYearTotalTaxableEarning.NodeImageVisibility = Visibility.Visible;
                                        nodeYearTotalTaxableEarning.NodeText = AOResource.TXT_Total_QST_Lohn + ": " +
                                            taxAtSourceTotalsConsumerType.TotalYear.TotalTaxableEarning.ToString("#,###,###,###,###,##0.00;");
                                        nodeTaxAtSourceTotalsConsumerTypeJahrestotalTitel.Items.Add(nodeYearTotalTaxableEarning);

                                        NodeItem nodeYearTotalTaxAtSource = new NodeItem();
                                        nodeYearTotalTaxAtSource.NodeImage = AOUImgResources.ImgBetragswert;
                                        nodeYearTotalTaxAtSource.NodeImageVisibility = Visibility.Visible;
                                        nodeYearTotalTaxAtSource.NodeText = AOResource.TXT_Total_QST_Betrag + ": " +
                                            taxAtSourceTotalsConsumerType.TotalYear.TotalTaxAtSource.ToString("#,###,###,###,###,##0.00;");
                                        nodeTaxAtSourceTotalsConsumerTypeJahrestotalTitel.Items.Add(nodeYearTotalTaxAtSource);

                                        NodeItem nodeYearTotalCommission = new NodeItem();
                                        nodeYearTotalCommission.NodeImage = AOUImgResources.ImgBetragswert;
                                        nodeYearTotalCommission.NodeImageVisibility = Visibility.Visible;
                                        nodeYearTotalCommission.NodeText = AOResource.TXT_Total_QST_Kommission + ": " +
                                            taxAtSourceTotalsConsumerType.TotalYear.TotalCommission.ToString("#,###,###,###,###,##0.00;");
                                        nodeTaxAtSourceTotalsConsumerTypeJahrestotalTitel.Items.Add(nodeYearTotalCommission);

                                        #endregion

                                        #region Korrekturen

                                        // The corrections block is built only when CorrectionMonth
                                        // is not null. An empty collection still produces the
                                        // corrections title node, with no months under it.
                                        if (taxAtSourceTotalsConsumerType.CorrectionMonth != null)
                                        {
                                            NodeItem nodeTaxAtSourceCorrectionMonthTitel = new NodeItem();
                                            nodeTaxAtSourceCorrectionMonthTitel.NodeImage = AOUImgResources.ImgQuellensteuerAendern;
                                            nodeTaxAtSourceCorrectionMonthTitel.NodeImageVisibility = Visibility.Visible;
                                            nodeTaxAtSourceCorrectionMonthTitel.NodeText = AOResource.TXT_QST_Korrekturen;
                                            nodeQuittung.Items.Add(nodeTaxAtSourceCorrectionMonthTitel);

                                            // Each correction month gets its own node, labelled
                                            // with Month exactly as delivered. It holds three
                                            // amounts that use the non-total labels (TXT_QST_Lohn,
                                            // TXT_QST_Betrag, TXT_QST_Kommission) instead of the
                                            // totals labels.
                                            foreach (TaxAtSourceTotalsCorrectionMonthType corr in taxAtSourceTotalsConsumerType.CorrectionMonth.ToList<TaxAtSourceTotalsCorrectionMonthType>())
                                            {
                                                NodeItem nodeCorrectionMonth = new NodeItem();
                                                nodeCorrectionMonth.NodeImage = AOUImgResources.ImgKalenderJahr;
                                                nodeCorrectionMonth.NodeImageVisibility = Visibility.Visible;
                                                nodeCorrectionMonth.NodeText = AOResource.TXT_Korrektur + ": " + corr.Month;
                                                nodeTaxAtSourceCorrectionMonthTitel.Items.Add(nodeCorrectionMonth);

                                                // Taxable earning of this correction month, with the
                                                // same number format as the totals.
                                                NodeItem nodeTaxableEarning = new NodeItem();
                                                nodeTaxableEarning.NodeImage = AOUImgResources.ImgBetragswert;
                                                nodeTaxableEarning.NodeImageVisibility = Visibility.Visible;
                                                nodeTaxableEarning.NodeText = AOResource.TXT_QST_Lohn + ": " +
                                                    corr.TotalTaxableEarning.ToString("#,###,###,###,###,##0.00;");
                                                nodeCorrectionMonth.Items.Add(nodeTaxableEarning);

                                                // Tax-at-source amount of this correction month.
                                                NodeItem nodeTaxAtSource = new NodeItem();
                                                nodeTaxAtSource.NodeImage = AOUImgResources.ImgBetragswert;
                                                nodeTaxAtSource.NodeImageVisibility = Visibility.Visible;
                                                nodeTaxAtSource.NodeText = AOResource.TXT_QST_Betrag + ": " +
                                                    corr.TotalTaxAtSource.ToString("#,###,###,###,###,##0.00;");
                                                nodeCorrectionMonth.Items.Add(nodeTaxAtSource);

                                                // Commission of this correction month, the last
                                                // child of the month node.
                                                NodeItem nodeCommission = new NodeItem();
                                                nodeCommission.NodeImage = AOUImgResources.ImgBetragswert;
                                                nodeCommission.NodeImageVisibility = Visibility.Visible;
                                                nodeCommission.NodeText = AOResource.TXT_QST_Kommission + ": " +
                                                    corr.TotalCommission.ToString("#,###,###,###,###,##0.00;");
                                                nodeCorrectionMonth.Items.Add(nodeCommission);
                                            }
                                        }

                                        #endregion
                                    }

                                    #endregion
                                }
                                else if (taxAtSourceResultSuccessType.Items == null || taxAtSourceResultSuccessType.Items.Count() == 3)
                                {
                                    #region 3x Mitarbeiterdetails

                                    // Three items mean the result includes person details, which
                                    // the title marks with TXT_Resultat_mit_Personaldetails.
                                    SetTitel(AOResource.TXT_Verarbeitung_erfolgreich + " (" +
                                        AOResource.TXT_Resultat_mit_Personaldetails + ")");

                                    // Title node for all persons. Its text may later get the
                                    // person count and the since-date appended. The node is added
                                    // to the root at once, so it appears even if no persons
                                    // follow.
                                    NodeItem nodePersonendetailsTitel = new NodeItem();
                                    nodePersonendetailsTitel.NodeImage = AOUImgResources.ImgMitarbeiterstamm;
                                    nodePersonendetailsTitel.NodeImageVisibility = Visibility.Visible;
                                    nodePersonendetailsTitel.NodeText = AOResource.TXT_Peronendetails;
                                    nodePersonendetailsTitel.IsExpanded = true;
                                    lNode.Items.Add(nodePersonendetailsTitel);

                                    // The first item is taken as the since-date only when it is a
                                    // boxed DateTime; otherwise it stays null and no date is
                                    // shown. Convert.ToDateTime on a boxed DateTime returns that
                                    // value.
                                    DateTime? lSinceDateTime = null;

                                    if (taxAtSourceResultSuccessType.Items[0].GetType() == typeof(DateTime))
                                    {
                                        lSinceDateTime = Convert.ToDateTime(taxAtSourceResultSuccessType.Items[0]);
                                    }

                                    // The second item must be a TaxAtSourcePersonsType. If it is
                                    // not, the details branch ends with only the empty title node.
                                    if (taxAtSourceResultSuccessType.Items[1].GetType() == typeof(TaxAtSourcePersonsType))
                                    {
                                        TaxAtSourcePersonsType taxAtSourcePersonsType = (TaxAtSourcePersonsType)taxAtSourceResultSuccessType.Items[1];
                                        // A null Person collection or an empty one adds no person
                                        // nodes.
                                        if (taxAtSourcePersonsType != null && taxAtSourcePersonsType.Person != null && taxAtSourcePersonsType.Person.Count() > 0)
                                        {
                                            List<TaxAtSourcePersonType> personen = taxAtSourcePersonsType.Person.ToList<TaxAtSourcePersonType>();

                                            if (personen != null && personen.Count > 0)
                                            {
                                                // The count and the date are appended only when the
                                                // third item is a summary, but persons are listed
                                                // either way. For example, four persons and a
                                                // since-date give "<title> (4x) -
                                                // <TXT_Aenderungen_beruecksichtigt_bis> dd.MM.yyyy".
                                                if (taxAtSourceResultSuccessType.Items[2].GetType() == typeof(TaxAtSourceSummaryType))
                                                {
                                                    TaxAtSourceSummaryType summary = (TaxAtSourceSummaryType)taxAtSourceResultSuccessType.Items[2];
                                                    nodePersonendetailsTitel.NodeText = nodePersonendetailsTitel.NodeText + " (" + personen.Count().ToString() + "x)";

                                                    if (lSinceDateTime != null)
                                                    {
                                                        nodePersonendetailsTitel.NodeText = nodePersonendetailsTitel.NodeText + " - " +
                                                            AOResource.TXT_Aenderungen_beruecksichtigt_bis + " " + ((DateTime)lSinceDateTime).ToString("dd.MM.yyyy");
                                                    }
                                                }

                                                // Each person gets one node. Its children come in
                                                // this order: one node per salary month, then
                                                // warning entries, then info entries, then the
                                                // personal details subtree. The person node is added
                                                // to the title node only after all of them are
                                                // built.
                                                foreach (TaxAtSourcePersonType person in personen)
                                                {
                                                    // The personnel number is derived from
                                                    // EmployeeNumber by the shared helper and turned
                                                    // into a string for the label.
                                                    var personalNr = AOLOViewgenShared.GetPersNrAusPersonalNrString(person.EmployeeNumber).ToString();
                                                    var nachname = person.Lastname;
                                                    var vorname = person.Firstname;

                                                    NodeItem nodePerson = new NodeItem();
                                                    nodePerson.NodeImage = AOUImgResources.ImgMitarbeiter;
                                                    nodePerson.NodeImageVisibility = Visibility.Visible;

                                                    // A number of "0", or an empty one, is left out of
                                                    // the label. For example, "42" gives "42 -
                                                    // <Lastname> <Firstname>", while "0" gives
                                                    // "<Lastname> <Firstname>".
                                                    if (!String.IsNullOrEmpty(personalNr))
                                                    {
                                                        if (personalNr != "0")
                                                            nodePerson.NodeText = personalNr + " - " + nachname + " " + vorname;
                                                        else
                                                            nodePerson.NodeText = nachname + " " + vorname;
                                                    }
                                                    else
                                                    {
                                                        nodePerson.NodeText = nachname + " " + vorname;
                                                    }

                                                    // Persons with warnings get the warning icon in the
                                                    // first extra image slot. The warning texts
                                                    // themselves are added as child nodes further down.
                                                    if (person.Warning != null && person.Warning.Count() > 0)
                                                    {
                                                        nodePerson.NodeImageZusatz01 = AOUImgResources.ImgWarnung;
                                                        nodePerson.NodeImageZusatz01Visibility = Visibility.Visible;
                                                        nodePerson.NodeImageZusatz01TooltipText = AOResource.TXT_Tooltip_Mitarbeiter_Warnung;
                                                    }

                                                    // Persons with infos get the information icon in the
                                                    // second extra image slot, independent of the
                                                    // warning slot. Both icons can show at the same
                                                    // time.
                                                    if (person.Info != null && person.Info.Count() > 0)
                                                    {
                                                        nodePerson.NodeImageZusatz02 = AOUImgResources.ImgInformation;
                                                        nodePerson.NodeImageZusatz02Visibility = Visibility.Visible;
                                                        nodePerson.NodeImageZusatz02TooltipText = AOResource.TXT_Tooltip_Mitarbeiter_Information;
                                                    }

                                                    #region TaxAtSourceSalaries

                                                    // Each salary entry of the person becomes a month
                                                    // node. Its label reads "<CurrentMonth>, <canton>,
                                                    // <TXT_Gemeinde_Nr>: <municipality id>", and the
                                                    // node is expanded by default.
                                                    if (person.TaxAtSourceSalaries != null)
                                                    {
                                                        foreach (TaxAtSourceSalaryConsumerType taxAtSourceSalaryConsumerType in person.TaxAtSourceSalaries.ToList<TaxAtSourceSalaryConsumerType>())
                                                        {
                                                            // CurrentMonth
                                                            NodeItem nodeCurrentMonth = new NodeItem();
                                                            nodeCurrentMonth.NodeImage = AOUImgResources.ImgKalenderJahr;
                                                            nodeCurrentMonth.NodeImageVisibility = Visibility.Visible;
                                                            nodeCurrentMonth.IsExpanded = true;

                                                            // Erster Teil des Node mit Monat, Kanton und Gemeinde
                                                            string nodeCurrentMonthText = taxAtSourceSalaryConsumerType.CurrentMonth + ", " +
                                                                taxAtSourceSalaryConsumerType.TaxAtSourceCanton.ToString() + ", " +
                                                                AOResource.TXT_Gemeinde_Nr + ": " +
                                                                taxAtSourceSalaryConsumerType.TaxAtSourceMunicipalityID;

                                                            // Falls bereits bestätigt, Zusatzinformation und TooLip
                                                            if (taxAtSourceSalaryConsumerType.CurrentConfirmed != null)
                                                            {
                                                                // A confirmed entry changes the month icon and
                                                                // appends the confirmation text. It also sets the
                                                                // person's image and both tooltips. These
                                                                // person-level fields are overwritten for every
                                                                // salary entry, so with several entries the last one
                                                                // that sets them decides what is shown.
                                                                nodeCurrentMonth.NodeImage = AOUImgResources.ImgKalenderOK;
                                                                nodeCurrentMonthText = nodeCurrentMonthText + " " + AOResource.TXT_bestaetigt_aktuellen_Deklarationsmonat;

                                                                nodePerson.NodeImageTooltipText = AOResource.TXT_Gemeinde + " " +
                                                                    AOResource.TXT_bestaetigt_aktuellen_Deklarationsmonat;
                                                                nodePerson.NodeTextTooltipText = nodePerson.NodeImageTooltipText;
                                                                nodePerson.NodeImage = AOUImgResources.ImgMitarbeiterOK;
                                                            }

                                                            // The label is assigned only after the confirmation
                                                            // suffix may have been added. The month node then
                                                            // goes under the person before any correction
                                                            // children are attached to it.
                                                            nodeCurrentMonth.NodeText = nodeCurrentMonthText;
                                                            nodePerson.Items.Add(nodeCurrentMonth);


                                                            #region Correction

                                                            // Corrections mark the person with the error image
                                                            // and the TXT_Korrekturen_vorhanden tooltip. Because
                                                            // this runs after the confirmation step for the same
                                                            // entry, a corrected entry overrides the confirmed
                                                            // look.
                                                            if (taxAtSourceSalaryConsumerType.Correction != null && taxAtSourceSalaryConsumerType.Correction.Count() > 0)
                                                            {
                                                                // Falls Korrektur vorhanden, Zusatzinformation und TooLip
                                                                nodePerson.NodeImageTooltipText = AOResource.TXT_Korrekturen_vorhanden;
                                                                nodePerson.NodeTextTooltipText = nodePerson.NodeImageTooltipText;
                                                                nodePerson.NodeImage = AOUImgResources.ImgMitarbeiterFehler;

                                                                // The corrections are split by the exact runtime
                                                                // type of their Item into a reversal list and an
                                                                // awaiting-company-correction list. Items of any
                                                                // other type are dropped and are not shown.
                                                                List<CorrectionResultType> correctionResultTypeList = taxAtSourceSalaryConsumerType.Correction.ToList<CorrectionResultType>();

                                                                List<ReversalResultType> reversalResultTypeList = new List<ReversalResultType>();
                                                                List<AwaitCorrectionFromCompanyType> awaitCorrectionFromCompanyTypeList = new List<AwaitCorrectionFromCompanyType>();

                                                                foreach (CorrectionResultType item in correctionResultTypeList)
                                                                {
                                                                    if (item.Item.GetType() == typeof(ReversalResultType))
                                                                    {
                                                                        reversalResultTypeList.Add((ReversalResultType)item.Item);
                                                                    }
                                                                    else if (item.Item.GetType() == typeof(AwaitCorrectionFromCompanyType))
                                                                    {
                                                                        awaitCorrectionFromCompanyTypeList.Add((AwaitCorrectionFromCompanyType)item.Item);
                                                                    }
                                                                }

                                                                //
                                                                // ReversalResultType
                                                                //
                                                                if (reversalResultTypeList != null && reversalResultTypeList.Count > 0)
                                                                {
                                                                    // Node: ReversalResultType                                                              
                                                                    NodeItem nodeReversalResultType = new NodeItem();
                                                                    // The reversal group is the first correction child
                                                                    // of the month node. Under it, each reversal gets
                                                                    // one node per corrected month.
                                                                    nodeReversalResultType.NodeImage = AOUImgResources.ImgQuellensteuerAendern;
                                                                    nodeReversalResultType.NodeImageVisibility = Visibility.Visible;
                                                                    nodeReversalResultType.NodeText = AOResource.TXT_Korrekturen_mit_Storno;
                                                                    nodeCurrentMonth.Items.Add(nodeReversalResultType);

                                                                    foreach (ReversalResultType item in reversalResultTypeList)
                                                                    {
                                                                        NodeItem nodeMonth = new NodeItem();
                                                                        nodeMonth.NodeImage = AOUImgResources.ImgKalenderJahr;
                                                                        nodeMonth.NodeImageVisibility = Visibility.Visible;
                                                                        // Each reversal month node holds an Old subtree,
                                                                        // then a New subtree, then its comment nodes, in
                                                                        // that order.
                                                                        nodeMonth.NodeText = AOResource.TXT_Korrektur_fuer + ": " + item.Month;
                                                                        nodeReversalResultType.Items.Add(nodeMonth);


                                                                        // TaxAtSourceCorrectionTaxableEarningType: Old
                                                                        NodeItem nodeOld = new NodeItem();
                                                                        // Old values are shown inside their own node under
                                                                        // the month. Each of the three amounts appears only
                                                                        // when its …Specified flag is set, which in the
                                                                        // XmlSerializer convention marks the optional
                                                                        // element as present.
                                                                        nodeOld.NodeImage = AOUImgResources.ImgLohnverarbeitung;
                                                                        nodeOld.NodeImageVisibility = Visibility.Visible;
                                                                        nodeOld.NodeText = AOResource.TXT_Alt;
                                                                        nodeMonth.Items.Add(nodeOld);

                                                                        if (item.Old.TaxableEarningSpecified)
                                                                        {
                                                                            NodeItem node = new NodeItem();
                                                                            node.NodeImage = AOUImgResources.ImgBetragswert;
                                                                            node.NodeImageVisibility = Visibility.Visible;
                                                                            // The old taxable earning is negated so it reads as
                                                                            // the amount being reversed. For example, an old
                                                                            // value of 5000 is formatted as -5000.00.
                                                                            decimal lTaxableEarning = (item.Old.TaxableEarning * -1); // Wert ins negative weden!!!
                                                                            node.NodeText =
                                                                                AOResource.TXT_QST_Lohn + ": " + lTaxableEarning.ToString("#,###,###,###,###,##0.00;");
                                                                            nodeOld.Items.Add(node);
                                                                        }

                                                                        if (item.Old.AscertainedTaxableEarningSpecified)
                                                                        {
                                                                            NodeItem node = new NodeItem();
                                                                            node.NodeImage = AOUImgResources.ImgBetragswert;
                                                                            node.NodeImageVisibility = Visibility.Visible;
                                                                            // The old rate-determining earning
                                                                            // (TXT_QST_Satzbestimmender_Lohn) is negated in the
                                                                            // same way as the old taxable earning.
                                                                            decimal lTaxableEarning = (item.Old.AscertainedTaxableEarning * -1); // Wert ins negative weden!!!
                                                                            node.NodeText =
                                                                                AOResource.TXT_QST_Satzbestimmender_Lohn + ": " + lTaxableEarning.ToString("#,###,###,###,###,##0.00;");
                                                                            nodeOld.Items.Add(node);
                                                                        }

                                                                        if (item.Old.TaxAtSourceSpecified)
                                                                        {
                                                                            NodeItem node = new NodeItem();
                                                                            node.NodeImage = AOUImgResources.ImgBetragswert;
                                                                            node.NodeImageVisibility = Visibility.Visible;
                                                                            // The old tax-at-source amount is negated too, so
                                                                            // every old amount in a reversal is shown with its
                                                                            // sign flipped.
                                                                            decimal lTaxAtSourceSpecified = (item.Old.TaxAtSource * -1); // Wert ins negative weden!!!
                                                                            node.NodeText =
                                                                                AOResource.TXT_QST_Betrag + ": " + lTaxAtSourceSpecified.ToString("#,###,###,###,###,##0.00;");
                                                                            nodeOld.Items.Add(node);
                                                                        }


                                                                        // TaxAtSourceCorrectionTaxableEarningType: New
                                                                        NodeItem nodeNew = new NodeItem();
                                                                        // New values get their own node after the Old one
                                                                        // and are shown with their delivered sign, beside
                                                                        // the negated old amounts.
                                                                        nodeNew.NodeImage = AOUImgResources.ImgLohnverarbeitung;
                                                                        nodeNew.NodeImageVisibility = Visibility.Visible;
                                                                        nodeNew.NodeText = AOResource.TXT_Neu;
                                                                        nodeMonth.Items.Add(nodeNew);

                                                                        // The new taxable earning appears only when its
                                                                        // Specified flag is set, with no sign change.
                                                                        if (item.New.TaxableEarningSpecified)
                                                                        {
                                                                            NodeItem node = new NodeItem();
                                                                            node.NodeImage = AOUImgResources.ImgBetragswert;
                                                                            node.NodeImageVisibility = Visibility.Visible;
                                                                            node.NodeText = AOResource.TXT_QST_Lohn + ": " + item.New.TaxableEarning.ToString("#,###,###,###,###,##0.00;");
                                                                            nodeNew.Items.Add(node);
                                                                        }

                                                                        // The new rate-determining earning appears only when
                                                                        // flagged as present.
                                                                        if (item.New.AscertainedTaxableEarningSpecified)
                                                                        {
                                                                            NodeItem node = new NodeItem();
                                                                            node.NodeImage = AOUImgResources.ImgBetragswert;
                                                                            node.NodeImageVisibility = Visibility.Visible;
                                                                            node.NodeText =
                                                                                AOResource.TXT_QST_Satzbestimmender_Lohn + ": " + item.New.AscertainedTaxableEarning.ToString("#,###,###,###,###,##0.00;");
                                                                            nodeNew.Items.Add(node);
                                                                        }

                                                                        // The new tax-at-source amount appears only when
                                                                        // flagged as present.
                                                                        if (item.New.TaxAtSourceSpecified)
                                                                        {
                                                                            NodeItem node = new NodeItem();
                                                                            node.NodeImage = AOUImgResources.ImgBetragswert;
                                                                            node.NodeImageVisibility = Visibility.Visible;
                                                                            node.NodeText = AOResource.TXT_QST_Betrag + ": " + item.New.TaxAtSource.ToString("#,###,###,###,###,##0.00;");
                                                                            nodeNew.Items.Add(node);
                                                                        }


                                                                        // Comment
                                                                        if (item.Comment != null && item.Comment.Count() > 0)
                                                                        {
                                                                            // Each comment becomes a node placed directly under
                                                                            // the reversal month, after Old and New.
                                                                            // QualityLevelConverter turns the level into text,
                                                                            // and the node label reads "<formatted description>
                                                                            // (<TXT_Pruefstufe>: <level>, <TXT_Code>:
                                                                            // <DescriptionCode>)".
                                                                            foreach (NotificationType comment in item.Comment.ToList<NotificationType>())
                                                                            {
                                                                                string lQualityLevel = ELM.V4.AOLOELM.QualityLevelConverter(comment.QualityLevel);

                                                                                NodeItem nodeComment = new NodeItem();
                                                                                nodeComment.NodeImage = AOUImgResources.ImgSprache;
                                                                                nodeComment.NodeImageVisibility = Visibility.Visible;

                                                                                string lDescription = AOUTools.FormatBemerkung(comment.Description);

                                                                                nodeComment.NodeText = lDescription + " (" +
                                                                                    AOResource.TXT_Pruefstufe + ": " + lQualityLevel + ", " +
                                                                                    AOResource.TXT_Code + ": " +
                                                                                    comment.DescriptionCode +
                                                                                    ")";

                                                                                // Knoten des Strukturbaumes einen Eintrag hunzufügen.
                                                                                nodeMonth.Items.Add(nodeComment);
                                                                            }
                                                                        }
                                                                    }
                                                                }


                                                                //
                                                                // AwaitCorrectionFromCompanyType
                                                                //
                                                                if (awaitCorrectionFromCompanyTypeList.Count > 0)
                                                                {
                                                                    // Node: AwaitCorrectionFromCompanyType                                                              
                                                                    NodeItem nodeAwaitCorrectionFromCompanyType = new NodeItem();
                                                                    // The awaiting-correction group comes after the
                                                                    // reversal group under the same month node, and only
                                                                    // when at least one such item was collected.
                                                                    nodeAwaitCorrectionFromCompanyType.NodeImage = AOUImgResources.ImgQuellensteuerAendern;
                                                                    nodeAwaitCorrectionFromCompanyType.NodeImageVisibility = Visibility.Visible;
                                                                    nodeAwaitCorrectionFromCompanyType.NodeText = AOResource.TXT_Korrekturen_mit_Tarifmitteilungen;
                                                                    nodeCurrentMonth.Items.Add(nodeAwaitCorrectionFromCompanyType);

                                                                    foreach (AwaitCorrectionFromCompanyType item in awaitCorrectionFromCompanyTypeList)
                                                                    {
                                                                        // Each awaiting correction is listed under its
                                                                        // ValidAsOf value as delivered. Its category and
                                                                        // comments become children of that node.
                                                                        NodeItem nodeValidAsOf = new NodeItem();
                                                                        nodeValidAsOf.NodeImage = AOUImgResources.ImgKalenderJahr;
                                                                        nodeValidAsOf.NodeImageVisibility = Visibility.Visible;
                                                                        nodeValidAsOf.NodeText = AOResource.TXT_Korrektur_gueltig_ab +
                                                                            ": " + item.ValidAsOf;
                                                                        nodeAwaitCorrectionFromCompanyType.Items.Add(nodeValidAsOf);


                                                                        // KategorieAwaitCorrection
                                                                        // AwaitCorrectionFromCompanyType.TaxAtSourceCategory ist vom Type TaxAtSourceCategoryType
                                                                        if (item.TaxAtSourceCategory != null)
                                                                        {
                                                                            // The category node is added to the tree before its
                                                                            // text is set. If ItemElementName matches none of
                                                                            // the three handled choices, the node stays in the
                                                                            // tree without text.
                                                                            TaxAtSourceCategoryType taxAtSourceCategoryType = item.TaxAtSourceCategory;

                                                                            NodeItem nodeCategory = new NodeItem();
                                                                            nodeValidAsOf.Items.Add(nodeCategory);

                                                                            // ItemElementName is the XmlSerializer choice
                                                                            // identifier that tells which element Item holds. A
                                                                            // code or an open category is shown through Item's
                                                                            // ToString(), and a predefined category is an enum
                                                                            // that needs mapping.
                                                                            if (taxAtSourceCategoryType.ItemElementName == ItemChoiceType1.TaxAtSourceCode)
                                                                            {
                                                                                nodeCategory.NodeText = AOResource.TXT_QSTCode + ": " +
                                                                                    taxAtSourceCategoryType.Item?.ToString();
                                                                            }
                                                                            else if (taxAtSourceCategoryType.ItemElementName == ItemChoiceType1.CategoryPredefined)
                                                                            {
                                                                                // The cast to the enum relies on the choice
                                                                                // identifier saying CategoryPredefined.
                                                                                CategoryPredefinedType categoryPredefinedType =
                                                                                    (CategoryPredefinedType)taxAtSourceCategoryType.Item;

                                                                                // Only three predefined values have texts. Any other
                                                                                // value leaves the label ending in ": " with nothing
                                                                                // after it.
                                                                                nodeCategory.NodeText = AOResource.TXT_QST_Kategorie + ": ";

                                                                                if (categoryPredefinedType == CategoryPredefinedType.honoraryBoardOfDirectorsResidingAbroad)
                                                                                {
                                                                                    nodeCategory.NodeText = nodeCategory.NodeText + AOResource.COM_QSTKategorie_VRHonorarWohnsitzAusland;
                                                                                }
                                                                                else if (categoryPredefinedType == CategoryPredefinedType.monetaryValuesServicesResidingAbroad)
                                                                                {
                                                                                    nodeCategory.NodeText = nodeCategory.NodeText + AOResource.COM_QSTKategorie_GeldwertLeistungWohnsitzAusland;
                                                                                }
                                                                                else if (categoryPredefinedType == CategoryPredefinedType.specialAgreement)
                                                                                {
                                                                                    nodeCategory.NodeText = nodeCategory.NodeText + AOResource.COM_QSTKategorie_Sondervereinbarung;
                                                                                }
                                                                            }
                                                                            else if (taxAtSourceCategoryType.ItemElementName == ItemChoiceType1.CategoryOpen)
                                                                            {
                                                                                nodeCategory.NodeText = AOResource.TXT_QSTKategorien_Offene + ": " +
                                                                                     taxAtSourceCategoryType.Item?.ToString();
                                                                            }
                                                                        }


                                                                        // Comment
                                                                        if (item.Comment != null && item.Comment.Count() > 0)
                                                                        {
                                                                            // Comments here use the same label format as the
                                                                            // reversal comments, but they go under the
                                                                            // valid-as-of node instead of a month node.
                                                                            foreach (NotificationType comment in item.Comment.ToList<NotificationType>())
                                                                            {
                                                                                string lQualityLevel = ELM.V4.AOLOELM.QualityLevelConverter(comment.QualityLevel);

                                                                                NodeItem nodeComment = new NodeItem();
                                                                                nodeComment.NodeImage = AOUImgResources.ImgSprache;
                                                                                nodeComment.NodeImageVisibility = Visibility.Visible;

                                                                                string lDescription = AOUTools.FormatBemerkung(comment.Description);

                                                                                nodeComment.NodeText = lDescription + " (" +
                                                                                    AOResource.TXT_Pruefstufe + ": " + lQualityLevel + ", " +
                                                                                    AOResource.TXT_Code + ": " +
                                                                                    comment.DescriptionCode +
                                                                                    ")";

                                                                                // Knoten des Strukturbaumes einen Eintrag hunzufügen.
                                                                                nodeValidAsOf.Items.Add(nodeComment);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            #endregion
                                                        }
                                                    }

                                                    #endregion

                                                    #region Warning der Mitarbeiter

                                                    // Person warnings are flattened under the person
                                                    // node with NodeSort 20. The list holds
                                                    // NotificationType, not the NotificationType1 used
                                                    // for result-level messages.
                                                    if (person.Warning != null)
                                                    {
                                                        var notificationTypeList = new List<NotificationType>(person.Warning);
                                                        var nodeNotification = AufbauTreeViewNotification(notificationTypeList, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Warning);

                                                        if (nodeNotification != null && nodeNotification.Items != null && nodeNotification.Items.Count > 0)
                                                        {
                                                            nodeNotification.Items.ToList().ForEach(a => a.NodeSort = 20);
                                                            nodeNotification.Items.ToList().ForEach(nodePerson.Items.Add);
                                                        }
                                                    }

                                                    #endregion

                                                    #region Info der Mitarbeiter

                                                    // Person infos follow the warnings, with the Hint
                                                    // message type and NodeSort 30.
                                                    if (person.Info != null)
                                                    {
                                                        var notificationTypeList = new List<NotificationType>(person.Info);
                                                        var nodeNotification = AufbauTreeViewNotification(notificationTypeList, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.Hint);

                                                        if (nodeNotification != null && nodeNotification.Items != null && nodeNotification.Items.Count > 0)
                                                        {
                                                            nodeNotification.Items.ToList().ForEach(a => a.NodeSort = 30);
                                                            nodeNotification.Items.ToList().ForEach(nodePerson.Items.Add);
                                                        }
                                                    }

                                                    #endregion

                                                    #region Personaldetails der Mitarbeiter

                                                    // The personal details subtree is the last child of
                                                    // the person node. It holds the social insurance
                                                    // number and, when present, gender, civil status and
                                                    // birth date, in that order.
                                                    string lPersonSubTitel = AOResource.TXT_Personaldetails;
                                                    NodeItem nodePersonSubTitel = new NodeItem();
                                                    nodePersonSubTitel.NodeImage = AOUImgResources.ImgMitarbeiterAendern;
                                                    nodePersonSubTitel.NodeImageVisibility = Visibility.Visible;
                                                    nodePersonSubTitel.NodeText = lPersonSubTitel;
                                                    nodePerson.Items.Add(nodePersonSubTitel);

                                                    string lPersonNodeSVNNr = AOResource.TXT_Sozialversicherungsnummer + ": ";

                                                    // A SocialInsuranceIdentification whose Item is an
                                                    // EmptyType1 means no number is known, so
                                                    // TXT_Unbekannt is shown. Otherwise Item's
                                                    // ToString() is shown. A null identification or Item
                                                    // throws and ends in the catch.
                                                    if (person.SocialInsuranceIdentification.Item.GetType() == typeof(EmptyType1))
                                                    {
                                                        lPersonNodeSVNNr = lPersonNodeSVNNr + " " + AOResource.TXT_Unbekannt;
                                                    }
                                                    else
                                                    {
                                                        lPersonNodeSVNNr = lPersonNodeSVNNr + " " + person.SocialInsuranceIdentification.Item.ToString();
                                                    }

                                                    NodeItem nodePersonSVNNr = new NodeItem();
                                                    nodePersonSVNNr.NodeText = lPersonNodeSVNNr;
                                                    nodePersonSubTitel.Items.Add(nodePersonSVNNr);

                                                    // Gender is shown only when flagged as present. The
                                                    // enum name is trimmed and compared with "F" and
                                                    // "M"; any other name shows TXT_Unbekannt.
                                                    if (person.SexSpecified)
                                                    {
                                                        string lPersonNodeGender = AOResource.TXT_Geschlecht + ": ";
                                                        var lGeschlecht = person.Sex.ToString().Trim();

                                                        if (lGeschlecht == "F")
                                                        {
                                                            lPersonNodeGender = lPersonNodeGender + " " + AOResource.TXT_weiblich;
                                                        }
                                                        else if (lGeschlecht == "M")
                                                        {
                                                            lPersonNodeGender = lPersonNodeGender + " " + AOResource.TXT_maennlich;
                                                        }
                                                        else
                                                        {
                                                            lPersonNodeGender = lPersonNodeGender + " " + AOResource.TXT_Unbekannt;
                                                        }

                                                        NodeItem nodePersonGender = new NodeItem();
                                                        nodePersonGender.NodeText = lPersonNodeGender;
                                                        nodePersonSubTitel.Items.Add(nodePersonGender);
                                                    }

                                                    if (person.CivilStatus != null)
                                                    {
                                                        string lPersonNodeCivilStatus = AOResource.TXT_Zivilstand + ": ";

                                                        // The delivered status is first mapped to the
                                                        // application's civil-status enum. The enum is then
                                                        // turned into text by the converter, using its int
                                                        // value and the current culture.
                                                        AMAMOLOMitarbeiter.AMAMOEnumZivilstand zivilstand = ELM.V4.AOLOViewgen.GetZivilstand(person.CivilStatus.Status);

                                                        string lZivilstandGueltigAbStr = System.Convert.ToString(new AOLOZivilstandCodeToStringConverter().Convert((int)zivilstand, typeof(string), null, CultureInfo.CurrentCulture));

                                                        // The valid-as-of date is appended only for
                                                        // Verheiratet and only when it is flagged as
                                                        // present. For example, the label becomes
                                                        // "<TXT_Zivilstand>: <married text>,
                                                        // <TXT_GueltigAb>: dd.MM.yyyy".
                                                        if (zivilstand == AMAMOLOMitarbeiter.AMAMOEnumZivilstand.Verheiratet &&
                                                            person.CivilStatus.ValidAsOfSpecified)
                                                        {
                                                            lZivilstandGueltigAbStr = lZivilstandGueltigAbStr + ", " +
                                                                AOResource.TXT_GueltigAb + ": " + person.CivilStatus.ValidAsOf.ToString("dd.MM.yyyy");
                                                        }

                                                        lPersonNodeCivilStatus = lPersonNodeCivilStatus + lZivilstandGueltigAbStr;

                                                        NodeItem nodePersonCivilStatus = new NodeItem();
                                                        nodePersonCivilStatus.NodeText = lPersonNodeCivilStatus;
                                                        nodePersonSubTitel.Items.Add(nodePersonCivilStatus);
                                                    }

                                                    // The birth date is shown only when flagged as
                                                    // present, formatted as dd.MM.yyyy after the
                                                    // TXT_Geburtsdatum label.
                                                    if (person.DateOfBirthSpecified)
                                                    {
                                                        string lPersonNodeDateOfBirth = AOResource.TXT_Geburtsdatum + ": ";

                                                        var lPersonGeburtsdatum = person.DateOfBirth.ToString("dd.MM.yyyy");
                                                        lPersonNodeDateOfBirth = lPersonNodeDateOfBirth + lPersonGeburtsdatum;

                                                        NodeItem nodePersonDateOfBirth = new NodeItem();
                                                        nodePersonDateOfBirth.NodeText = lPersonNodeDateOfBirth;
                                                        nodePersonSubTitel.Items.Add(nodePersonDateOfBirth);
                                                    }

                                                    #endregion

                                                    // Person vom Node: nodePersonendetailsTitel hinzufügen
                                                    nodePersonendetailsTitel.Items.Add(nodePerson);
                                                }
                                            }
                                        }
                                    }

                                    #endregion
                                }

                                #endregion

                                #region AddresseeContext

                                // In the success case, the addressee context is appended as the
                                // last child of the root, whatever the item count. A null node
                                // from the helper is skipped.
                                if (taxAtSourceResultSuccessType.AddresseeContext != null)
                                {
                                    NodeItem node = AufbauTreeViewAddresseeContext(taxAtSourceResultSuccessType.AddresseeContext);

                                    if (node != null)
                                    {
                                        lNode.Items.Add(node);
                                    }
                                }

                                #endregion

                            }

                            #endregion


                            #region TaxAtSourceProcessingType

                            else if (taxAtSourceSalaryResultType.Item.GetType() == typeof(TaxAtSourceProcessingType))
                            {
                                // A result that is still being processed gets the in-progress
                                // image and the same text in both tooltips.
                                lNode.NodeTextTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                lNode.NodeImageTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                                lNode.NodeImage = AOUImgResources.ImgInVerarbeitung;

                                TaxAtSourceProcessingType taxAtSourceProcessingType =
                                    (TaxAtSourceProcessingType)taxAtSourceSalaryResultType.Item;


                                #region Institution

                                // As in the success case, the institution text goes in parentheses
                                // after the insurance name.
                                if (taxAtSourceProcessingType.Institution != null)
                                {
                                    string quellensteuerInstitutionText = AufbauTreeViewQSTInstitutionText(taxAtSourceProcessingType.Institution);
                                    lNode.NodeText = lNode.NodeText + " (" + quellensteuerInstitutionText + ")";
                                }

                                #endregion       

                                // The title shows the result label and the still-processing text.
                                SetTitel(AOResource.TXT_Resultat + ": " +
                                    AOResource.TXT_System_noch_am_Verarbeiten);

                                // When an expected availability date is present, it is added as a
                                // child node with NodeSort 10, formatted as dd.MM.yyyy.
                                if (taxAtSourceProcessingType != null && taxAtSourceProcessingType.ExpectedAvailabilitySpecified)
                                {
                                    NodeItem nodeErwarteteVerfuegbarkeit = new NodeItem();
                                    nodeErwarteteVerfuegbarkeit.NodeSort = 10;
                                    nodeErwarteteVerfuegbarkeit.NodeText = AOResource.TXT_Erwartete_Verfuegbarkeit +
                                        ": " + taxAtSourceProcessingType.ExpectedAvailability.ToString("dd.MM.yyyy");
                                    lNode.Items.Add(nodeErwarteteVerfuegbarkeit);
                                }

                                #region AddresseeContext                                        

                                // The addressee context is appended after the availability node,
                                // and only when the helper returns a node.
                                if (taxAtSourceProcessingType != null && taxAtSourceProcessingType.AddresseeContext != null)
                                {
                                    NodeItem node = AufbauTreeViewAddresseeContext(taxAtSourceProcessingType.AddresseeContext);

                                    if (node != null)
                                    {
                                        lNode.Items.Add(node);
                                    }
                                }

                                #endregion
                            }

                            #endregion


                            #region TaxAtSourceMinimalResultStateType

                            else if (taxAtSourceSalaryResultType.Item.GetType() == typeof(TaxAtSourceMinimalResultStateType))
                            {
                                // The minimal result state means a release by the end user is
                                // missing. It is shown with the warning image and that text in
                                // both tooltips.
                                lNode.NodeTextTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                lNode.NodeImageTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                                lNode.NodeImage = AOUImgResources.ImgWarnung;

                                TaxAtSourceMinimalResultStateType taxAtSourceMinimalResultStateType =
                                    (TaxAtSourceMinimalResultStateType)taxAtSourceSalaryResultType.Item;


                                #region Institution

                                // The institution text is appended to the root label here too, in
                                // the same format as the other branches.
                                if (taxAtSourceMinimalResultStateType.Institution != null)
                                {
                                    string quellensteuerInstitutionText = AufbauTreeViewQSTInstitutionText(taxAtSourceMinimalResultStateType.Institution);
                                    lNode.NodeText = lNode.NodeText + " (" + quellensteuerInstitutionText + ")";
                                }

                                #endregion

                                // The title repeats the missing-release text after the result
                                // label.
                                SetTitel(AOResource.TXT_Resultat + ": " +
                                         AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt);

                                #region AddresseeContext                                

                                // The addressee context is the only possible child added in this
                                // branch, besides the notifications.
                                if (taxAtSourceMinimalResultStateType.AddresseeContext != null)
                                {
                                    NodeItem node = AufbauTreeViewAddresseeContext(taxAtSourceMinimalResultStateType.AddresseeContext);

                                    if (node != null)
                                    {
                                        lNode.Items.Add(node);
                                    }
                                }

                                #endregion
                            }

                            #endregion
                            

                            #region GetResultFromDeclareSalaryResponseType für ErrorResponseType

                            else if (taxAtSourceSalaryResultType.Item.GetType() == typeof(ErrorResponseType))
                            {
                                // An error response gets the error image and the not-successful
                                // text in both tooltips and in the title.
                                lNode.NodeTextTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                lNode.NodeImageTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                                lNode.NodeImage = AOUImgResources.ImgFehler;

                                SetTitel(AOResource.TXT_Resultat + ": " +
                                    AOResource.TXT_Verarbeitung_nicht_erfolgreich);

                                ErrorResponseType errorResponseType = (ErrorResponseType)taxAtSourceSalaryResultType.Item;

                                if (errorResponseType != null)
                                {
                                    // The error helper returns a list of nodes. They are added to
                                    // the root in the order given, after any warning and info
                                    // children, and an empty or null list adds nothing.
                                    var lNodes = AufbauTreeViewErrorResponse(errorResponseType);
                                    if (lNodes != null && lNodes.Count > 0)
                                    {
                                        foreach (var take in lNodes)
                                        {
                                            lNode.Items.Add(take);
                                        }
                                    }
                                }
                            }

                            #endregion


                            // The built root replaces the placeholder only here. This line runs
                            // only when no exception occurred before it.
                            resultNodeTaxAtSourceSalaryResultType = lNode;
                        }

                        #endregion
                    }
                }

            }
            catch (Exception ex)
            {
                // Only the string of the innermost exception is logged. Nothing is rethrown, so
                // the caller receives the empty placeholder, or null if the exception came before
                // the placeholder was created.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, string.Empty);
            }

            // The caller gets null when there is no salary result, the empty placeholder when
            // building failed or the type was not accepted, and the filled root otherwise.
            return resultNodeTaxAtSourceSalaryResultType;
        }

        #endregion private NodeItem AufbauTreeViewQST(GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse, string pVersicherungsName)

    }

    #endregion public class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
}
