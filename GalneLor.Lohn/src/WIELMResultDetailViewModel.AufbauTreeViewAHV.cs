/*
 * Turns a salary-declaration result response for AHV into a NodeItem tree for a wizard tab, and
 * sets the dialog title to match the outcome. The root node carries the insurance name. It gets
 * response-level warnings and infos as direct children, then a status image, tooltips and further
 * children chosen by the response's ItemElementName: success, not supported, processing, missing
 * end-user release or error. On success, the number of entries in the success payload decides
 * between a plain result, a receipt with wage totals, or a per-person breakdown. Notification,
 * institution, addressee and error nodes come from helper methods of the same partial class, and
 * this method calls SetTitel at most once per result.
 */
using Brirelio.Transmitter._20130514.Reference;
using GalneLor.Global;
using GalneLor.Lohn.Version_4;
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static GalneLor.Model.AMAMOLOTransmitterJobKopfMeldung;

namespace GalneLor.Lohn
{
    public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
    {
        /// <summary>
        /// Aufbau des Trees fuer die Anzeige der AHV-Resultate im Wizard TAB.
        /// </summary>
        /// <see cref="https://transmitter.brirelio.ch/schemaservices/doc581978d6-d741-44ee-8f85-a36e63ef2637/AHVAVS/Reference.GetResultFromDeclareSalaryResponse[AHVAVS]/"/>
        private NodeItem AufbauTreeViewAHV(GetResultFromDeclareSalaryResponseType pGetResultFromDeclareSalaryResponse, string pVersicherungsName)
        {
            // Stays null when the response or its SalaryResult is missing, so the caller gets null
            // in that case. The catch block below also returns whatever this holds at the moment
            // an exception is thrown.
            NodeItem vResult = null;
            try
            {
                if (pGetResultFromDeclareSalaryResponse != null && pGetResultFromDeclareSalaryResponse.SalaryResult != null)
                {
                    // Empty placeholder node. If SalaryResult.Item is neither of the two AHV
                    // result types, or an exception is thrown before the final assignment, the
                    // caller receives this childless node instead of null.
                    vResult = new NodeItem();
                    // GetType() compares exact runtime types, so a subclass of either type would
                    // not pass this test. A null Item throws here, lands in the catch block, and
                    // the method returns the empty placeholder node.
                    if (pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(AHVAVSSalaryResultType) || pGetResultFromDeclareSalaryResponse.SalaryResult.Item.GetType() == typeof(AHVAVSReducedSalaryResultType))
                    {
                        // Root node of the returned tree, labelled with the insurance name passed
                        // in. Every status, notification and detail node below hangs off it, and
                        // institution text may later be appended to its label in parentheses.
                        NodeItem vResultItem = new NodeItem();
                        vResultItem.NodeSort = (int)AOEnumNodeSort.Ebene_1;
                        vResultItem.NodeImageVisibility = Visibility.Visible;
                        vResultItem.NodeText = pVersicherungsName;
                        vResultItem.IsExpanded = true;
                        /// Hinweise 
                        AHVAVSSalaryResultType vRespone = (AHVAVSSalaryResultType)pGetResultFromDeclareSalaryResponse.SalaryResult.Item;
                        // Response-level warnings are the first children of the root, then infos,
                        // then the nodes chosen by the result kind.
                        if (vRespone.Warning != null)
                        {
                            // The warning array is copied into a list because
                            // AufbauTreeViewNotification is called with a list of
                            // NotificationType1 together with the message kind.
                            List<NotificationType1> vWarningList = new List<NotificationType1>(vRespone.Warning);
                            NodeItem vWarningNodeItems = AufbauTreeViewNotification(vWarningList, AMAMOEnumTransmitterMeldungsTyp.Warning);
                            vWarningNodeItems.NodeSort = (int)AOEnumNodeSort.Ebene_2_Warning;
                            // Only the children of the container node returned by the helper are
                            // moved. The container itself is dropped, so warnings appear as direct
                            // children of the root rather than under a grouping node.
                            if (vWarningNodeItems != null && vWarningNodeItems.Items != null && vWarningNodeItems.Items.Count > 0)
                            {
                                // ToList turns Items into a List so List.ForEach can be used. Each
                                // child is tagged Ebene_2_Warning before it is attached under the
                                // root.
                                vWarningNodeItems.Items.ToList().ForEach(a => { a.NodeSort = (int)AOEnumNodeSort.Ebene_2_Warning; });
                                vWarningNodeItems.Items.ToList().ForEach(vResultItem.Items.Add);
                            }
                        }
                        // Infos follow the same pattern as warnings, are added after them, and are
                        // tagged Ebene_2_Info.
                        if (vRespone.Info != null)
                        {
                            List<NotificationType1> vInfoList = new List<NotificationType1>(vRespone.Info);
                            NodeItem vInfoNodeItems = AufbauTreeViewNotification(vInfoList, AMAMOEnumTransmitterMeldungsTyp.Info);
                            vInfoNodeItems.NodeSort = (int)AOEnumNodeSort.Ebene_2_Info;
                            if (vInfoNodeItems != null && vInfoNodeItems.Items != null && vInfoNodeItems.Items.Count > 0)
                            {
                                vInfoNodeItems.Items.ToList().ForEach(a => { a.NodeSort = (int)AOEnumNodeSort.Ebene_2_Info; });
                                vInfoNodeItems.Items.ToList().ForEach(vResultItem.Items.Add);
                            }
                        }

                        // Erfolgreich KomponenteSozial 
                        if (vRespone.ItemElementName == ItemChoiceType4.Success)
                        {
                            // Success: the root gets the OK image and success tooltips. What else
                            // is shown depends on how many entries the success payload's Items
                            // holds, with separate handling for 0, 1 and 3.
                            AHVAVSSuccessType vAHVAVSSuccessType = (AHVAVSSuccessType)vRespone.Item;
                            vResultItem.NodeTextTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                            vResultItem.NodeImageTooltipText = AOResource.TXT_Verarbeitung_erfolgreich;
                            vResultItem.NodeImage = AOUImgResources.ImgOKKnopf;

                            // Institution text built by AufbauTreeViewAHVInstitutionText is
                            // appended as "Name (institution text)". The not-supported, processing
                            // and missing-release branches do the same.
                            if (vAHVAVSSuccessType.Institution != null)
                            {
                                string vInstitutionText = AufbauTreeViewAHVInstitutionText(vAHVAVSSuccessType.Institution);
                                vResultItem.NodeText = vResultItem.NodeText + " (" + vInstitutionText + ")";
                            }

                            /// Quittung vorhanden?
                            if (vAHVAVSSuccessType.Items == null || vAHVAVSSuccessType.Items.Count() == 0)
                            {
                                // Null or empty Items: only the title is set, and no result
                                // sub-node is added. For a count of 2 or more than 3, none of the
                                // three branches matches, so the title stays unchanged and there
                                // is no sub-node.
                                SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_erfolgreich);

                                /// Mit Quittung 
                            }
                            else if (vAHVAVSSuccessType.Items == null || vAHVAVSSuccessType.Items.Count() == 1)
                            {
                                // Exactly one item: a receipt node is added under the root. It is
                                // filled only when that item is an AHVAVSTotalsConsumerType; any
                                // other single item leaves the receipt node empty.
                                SetTitel(AOResource.TXT_Verarbeitung_erfolgreich + " (" + AOResource.TXT_Quittung + ")");
                                NodeItem vItemResultat = new NodeItem();
                                vItemResultat.NodeImage = AOUImgResources.ImgQuittung;
                                vItemResultat.NodeImageVisibility = Visibility.Visible;
                                vItemResultat.NodeText = AOResource.TXT_Quittung;
                                vItemResultat.IsExpanded = true;
                                vResultItem.Items.Add(vItemResultat);

                                if (vAHVAVSSuccessType.Items[0].GetType() == typeof(AHVAVSTotalsConsumerType))
                                {
                                    AHVAVSTotalsConsumerType vAHVAVSTotalsConsumerType = (AHVAVSTotalsConsumerType)vAHVAVSSuccessType.Items[0];

                                    NodeItem vNodeItem = new NodeItem();
                                    vNodeItem.NodeImage = AOUImgResources.ImgBetragswert;
                                    vNodeItem.NodeImageVisibility = Visibility.Visible;
                                    // The format groups thousands and always shows two decimals.
                                    // For example, 1234567.5 renders as 1,234,567.50 and zero as
                                    // 0.00 under a culture using comma grouping and a dot decimal.
                                    // The actual separators come from the current culture, because
                                    // no culture is passed.
                                    vNodeItem.NodeText = AOResource.TXT_Summe_aller_AHV_Loehne + ": " + vAHVAVSTotalsConsumerType.TotalAHVAVSIncomes.ToString("#,###,###,###,###,##0.00;");
                                    vItemResultat.Items.Add(vNodeItem);

                                    // The totals for AHV-free, ALV, ALV-free and ALVZ incomes use
                                    // the same node shape. They are always added, in this fixed
                                    // order, after the AHV total.
                                    NodeItem vNodeAHVFreieLoehne = new NodeItem();
                                    vNodeAHVFreieLoehne.NodeImage = AOUImgResources.ImgBetragswert;
                                    vNodeAHVFreieLoehne.NodeImageVisibility = Visibility.Visible;
                                    vNodeAHVFreieLoehne.NodeText = AOResource.TXT_Summe_aller_AHV_freien_Loehne + ": " + vAHVAVSTotalsConsumerType.TotalAHVAVSOpen.ToString("#,###,###,###,###,##0.00;");
                                    vItemResultat.Items.Add(vNodeAHVFreieLoehne);

                                    NodeItem vNodeALVLoehne = new NodeItem();
                                    vNodeALVLoehne.NodeImage = AOUImgResources.ImgBetragswert;
                                    vNodeALVLoehne.NodeImageVisibility = Visibility.Visible;
                                    vNodeALVLoehne.NodeText = AOResource.TXT_Summe_aller_ALV_Loehne + ": " + vAHVAVSTotalsConsumerType.TotalALVACIncomes.ToString("#,###,###,###,###,##0.00;");
                                    vItemResultat.Items.Add(vNodeALVLoehne);

                                    NodeItem vNodeALVFreieLoehne = new NodeItem();
                                    vNodeALVFreieLoehne.NodeImage = AOUImgResources.ImgBetragswert;
                                    vNodeALVFreieLoehne.NodeImageVisibility = Visibility.Visible;
                                    vNodeALVFreieLoehne.NodeText = AOResource.TXT_Summe_aller_ALV_freien_Loehne + ": " + vAHVAVSTotalsConsumerType.TotalALVACOpen.ToString("#,###,###,###,###,##0.00;");
                                    vItemResultat.Items.Add(vNodeALVFreieLoehne);

                                    NodeItem vNodeALVZLoehne = new NodeItem();
                                    vNodeALVZLoehne.NodeImage = AOUImgResources.ImgBetragswert;
                                    vNodeALVZLoehne.NodeImageVisibility = Visibility.Visible;
                                    vNodeALVZLoehne.NodeText = AOResource.TXT_Summe_aller_ALVZ_Loehne + ": " + vAHVAVSTotalsConsumerType.TotalALVZACSIncomes.ToString("#,###,###,###,###,##0.00;");
                                    vItemResultat.Items.Add(vNodeALVZLoehne);

                                    // The FLG total is the only optional total. Its Specified
                                    // flag, the XML serializer convention for optional values,
                                    // decides whether the node is shown at all, so it is skipped
                                    // when the value was not supplied.
                                    if (vAHVAVSTotalsConsumerType.TotalFLGLFAIncomesSpecified)
                                    {
                                        NodeItem vNodeFLGLoehne = new NodeItem();
                                        vNodeFLGLoehne.NodeImage = AOUImgResources.ImgBetragswert;
                                        vNodeFLGLoehne.NodeImageVisibility = Visibility.Visible;
                                        vNodeFLGLoehne.NodeText = AOResource.TXT_Summe_aller_FLG_Loehne + ": " + vAHVAVSTotalsConsumerType.TotalFLGLFAIncomes.ToString("#,###,###,###,###,##0.00;");
                                        vItemResultat.Items.Add(vNodeFLGLoehne);
                                    }
                                }

                                /// Mit Personendetails 
                            }
                            else if (vAHVAVSSuccessType.Items == null || vAHVAVSSuccessType.Items.Count() == 3)
                            {
                                // Exactly three items: the code expects a positional layout.
                                // Items[0] is an optional date, Items[1] is the person list and
                                // Items[2] is the summary, and each position's type is checked
                                // before use.
                                SetTitel(AOResource.TXT_Verarbeitung_erfolgreich + " (" + AOResource.TXT_Resultat_mit_Personaldetails + ")");
                                NodeItem vItemResultat = new NodeItem();
                                vItemResultat.NodeImage = AOUImgResources.ImgMitarbeiterstamm;
                                vItemResultat.NodeImageVisibility = Visibility.Visible;
                                vItemResultat.NodeText = AOResource.TXT_Peronendetails;
                                vItemResultat.IsExpanded = true;
                                // The person-details node is attached to the root before it is
                                // filled, so it appears even if the person list later turns out to
                                // be missing or empty.
                                vResultItem.Items.Add(vItemResultat);

                                /// [1] DateTime - AendernBisDatum 

                                DateTime? vAendernBisDatum = null;
                                // Items[0] only counts as a date when it really is a DateTime;
                                // otherwise the date suffix is simply left off the label.
                                if (vAHVAVSSuccessType.Items[0].GetType() == typeof(DateTime))
                                {
                                    vAendernBisDatum = Convert.ToDateTime(vAHVAVSSuccessType.Items[0]);
                                }

                                /// [2] AHVAVSPersonsType - Personendetails

                                if (vAHVAVSSuccessType.Items[1].GetType() == typeof(AHVAVSPersonsType))
                                {
                                    AHVAVSPersonsType vAHVAVSPersonsType = (AHVAVSPersonsType)vAHVAVSSuccessType.Items[1];
                                    // For a missing or empty person list nothing below runs, so
                                    // the person-details node keeps its plain label and has no
                                    // children.
                                    if (vAHVAVSPersonsType != null && vAHVAVSPersonsType.Person != null && vAHVAVSPersonsType.Person.Count() > 0)
                                    {
                                        List<AHVAVSPersonType> vPersonList = vAHVAVSPersonsType.Person.ToList();
                                        if (vPersonList != null && vPersonList.Count > 0)
                                        {
                                            // Count and date go into the label only when Items[2]
                                            // really is the summary. The person nodes below are
                                            // built either way.
                                            if (vAHVAVSSuccessType.Items[2].GetType() == typeof(AHVAVSSummaryType))
                                            {
                                                AHVAVSSummaryType vAHVAVSSummaryType = (AHVAVSSummaryType)vAHVAVSSuccessType.Items[2];
                                                // The person count comes from the summary, not from
                                                // the list length. For example, NumberOfPersonTags
                                                // 12 gives "label (12x)".
                                                vItemResultat.NodeText = vItemResultat.NodeText + " (" + vAHVAVSSummaryType.NumberOfPersonTags.ToString() + "x)";

                                                if (vAendernBisDatum.HasValue)
                                                {
                                                    // Adds " - " plus the changes-considered text and
                                                    // the date in dd.MM.yyyy form, giving "label (12x) -
                                                    // text dd.MM.yyyy".
                                                    vItemResultat.NodeText = vItemResultat.NodeText + " - " + AOResource.TXT_Aenderungen_beruecksichtigt_bis + " " + vAendernBisDatum.Value.ToString("dd.MM.yyyy");
                                                }
                                            }

                                            // Each person becomes one employee node with status,
                                            // category, notification and detail children. The node
                                            // is attached to the person-details node only after
                                            // all its children are built.
                                            foreach (AHVAVSPersonType vAHVAVSPersonType in vPersonList)
                                            {
                                                // The employee number string is passed through
                                                // GetPersNrAusPersonalNrString and the result turned
                                                // back into text. A result of "0" or an empty string
                                                // is treated as having no personnel number.
                                                string vPersNr = AOLOViewgenShared.GetPersNrAusPersonalNrString(vAHVAVSPersonType.EmployeeNumber).ToString();
                                                string vLastname = vAHVAVSPersonType.Lastname;
                                                string vFirstname = vAHVAVSPersonType.Firstname;

                                                NodeItem vItemMitarbeiter = new NodeItem();
                                                vItemMitarbeiter.NodeImage = AOUImgResources.ImgMitarbeiter;
                                                vItemMitarbeiter.NodeImageVisibility = Visibility.Visible;
                                                // The label is "PersNr - Lastname Firstname", for
                                                // example "42 - Lastname Firstname". With an empty
                                                // or "0" number it is just "Lastname Firstname".
                                                if (!string.IsNullOrEmpty(vPersNr))
                                                {
                                                    if (vPersNr != "0")
                                                    {
                                                        vItemMitarbeiter.NodeText = vPersNr + " - " + vLastname + " " + vFirstname;
                                                    }
                                                    else
                                                    {
                                                        vItemMitarbeiter.NodeText = vLastname + " " + vFirstname;
                                                    }
                                                }
                                                else
                                                {
                                                    vItemMitarbeiter.NodeText = vLastname + " " + vFirstname;
                                                }

                                                /// Warnung
                                                if (vAHVAVSPersonType.Warning != null && vAHVAVSPersonType.Warning.Count() > 0)
                                                {
                                                    vItemMitarbeiter.NodeImageZusatz01 = AOUImgResources.ImgWarnung;
                                                    vItemMitarbeiter.NodeImageZusatz01Visibility = Visibility.Visible;
                                                    vItemMitarbeiter.NodeImageZusatz01TooltipText = AOResource.TXT_Tooltip_Mitarbeiter_Warnung;
                                                }

                                                /// Info
                                                if (vAHVAVSPersonType.Info != null && vAHVAVSPersonType.Info.Count() > 0)
                                                {
                                                    vItemMitarbeiter.NodeImageZusatz02 = AOUImgResources.ImgInformation;
                                                    vItemMitarbeiter.NodeImageZusatz02Visibility = Visibility.Visible;
                                                    vItemMitarbeiter.NodeImageZusatz02TooltipText = AOResource.TXT_Tooltip_Mitarbeiter_Information;
                                                }

                                                // vProcessText stays empty, so each tooltip below is
                                                // just the process resource text.
                                                string vProcessText = string.Empty;
                                                // The process status appends a suffix in
                                                // parentheses, swaps the employee image and sets the
                                                // tooltip. Any value other than processed, manual
                                                // and reject keeps the plain employee image and
                                                // label with no tooltip.
                                                switch (vAHVAVSPersonType.Process)
                                                {
                                                    case ProcessType.processed:
                                                        vItemMitarbeiter.NodeText = vItemMitarbeiter.NodeText + " (" + AOResource.TXT_beendet + ")";
                                                        vItemMitarbeiter.NodeImage = AOUImgResources.ImgMitarbeiterOK;
                                                        vItemMitarbeiter.NodeTextTooltipText = vProcessText + AOResource.TXT_Prozess_Beendet;
                                                        break;
                                                    case ProcessType.manual:
                                                        vItemMitarbeiter.NodeText = vItemMitarbeiter.NodeText + " (" + AOResource.TXT_manuelle_Weiterverarbeitung + ")";
                                                        vItemMitarbeiter.NodeImage = AOUImgResources.ImgMitarbeiterManuell;
                                                        vItemMitarbeiter.NodeTextTooltipText = vProcessText + AOResource.TXT_Prozess_Manuelle_Weiterverarbeitung;
                                                        break;
                                                    case ProcessType.reject:
                                                        vItemMitarbeiter.NodeText = vItemMitarbeiter.NodeText + " (" + AOResource.TXT_zurueckgewiesen + ")";
                                                        vItemMitarbeiter.NodeImage = AOUImgResources.ImgMitarbeiterFehler;
                                                        vItemMitarbeiter.NodeTextTooltipText = vProcessText + AOResource.TXT_Prozessd_Zurueckgewiesen;
                                                        break;
                                                    default:
                                                        break;
                                                }

                                                // Entry and withdrawal each produce their own
                                                // category node with the ValidAsOf date in
                                                // dd.MM.yyyy form, so one person can show both.
                                                // Entry comes first.
                                                if (vAHVAVSPersonType.DeclarationCategory != null)
                                                {
                                                    if (vAHVAVSPersonType.DeclarationCategory.Entry != null)
                                                    {
                                                        string vInfoText = AOResource.TXT_Eintritt + " " + AOResource.TXT_Per + " " + vAHVAVSPersonType.DeclarationCategory.Entry.ValidAsOf.ToString("dd.MM.yyyy");
                                                        NodeItem vNodeItemInfo = new NodeItem();
                                                        vNodeItemInfo.NodeText = AOResource.TXT_Deklarationskategorie + ": " + vInfoText;
                                                        vNodeItemInfo.NodeImage = AOUImgResources.ImgKalenderMitarbeiter;
                                                        vNodeItemInfo.NodeImageVisibility = Visibility.Visible;
                                                        vItemMitarbeiter.Items.Add(vNodeItemInfo);
                                                    }
                                                    if (vAHVAVSPersonType.DeclarationCategory.Withdrawal != null)
                                                    {
                                                        string vInfoText = AOResource.TXT_Austritt + " " + AOResource.TXT_Per + " " + vAHVAVSPersonType.DeclarationCategory.Withdrawal.ValidAsOf.ToString("dd.MM.yyyy");
                                                        NodeItem vNodeItemInfo = new NodeItem();
                                                        vNodeItemInfo.NodeText = AOResource.TXT_Deklarationskategorie + ": " + vInfoText;
                                                        vNodeItemInfo.NodeImage = AOUImgResources.ImgKalenderMitarbeiter;
                                                        vNodeItemInfo.NodeImageVisibility = Visibility.Visible;
                                                        vItemMitarbeiter.Items.Add(vNodeItemInfo);
                                                    }
                                                }

                                                // Only the presence of a proof of insurance is
                                                // reported, through a fixed "present" text; none of
                                                // its content is shown.
                                                if (vAHVAVSPersonType.ProofOfInsurance != null)
                                                {
                                                    string vInfoText = AOResource.TXT_Versicherungsnachweis + ": ";
                                                    NodeItem vNodeItemInfo = new NodeItem();
                                                    vNodeItemInfo.NodeImage = AOUImgResources.ImgDruckOK;
                                                    vNodeItemInfo.NodeImageVisibility = Visibility.Visible;
                                                    vInfoText = vInfoText + AOResource.TXT_vorhanden;
                                                    vNodeItemInfo.NodeText = vInfoText;
                                                    vItemMitarbeiter.Items.Add(vNodeItemInfo);
                                                }

                                                /// Hinweise
                                                if (vAHVAVSPersonType.Warning != null)
                                                {
                                                    // Person-level notifications use NotificationType,
                                                    // not the NotificationType1 of the response level.
                                                    // Like the root-level ones, they are flattened
                                                    // directly under the employee node after the
                                                    // category and proof nodes.
                                                    List<NotificationType> vNotificationWarningList = new List<NotificationType>(vAHVAVSPersonType.Warning);
                                                    NodeItem vNodeItemWarnung = AufbauTreeViewNotification(vNotificationWarningList, AMAMOEnumTransmitterMeldungsTyp.Warning);
                                                    if (vNodeItemWarnung != null && vNodeItemWarnung.Items != null && vNodeItemWarnung.Items.Count > 0)
                                                    {
                                                        vNodeItemWarnung.Items.ToList().ForEach(a => { a.NodeSort = (int)AOEnumNodeSort.Ebene_2_Warning; });
                                                        vNodeItemWarnung.Items.ToList().ForEach(vItemMitarbeiter.Items.Add);
                                                    }
                                                }

                                                /// Information
                                                if (vAHVAVSPersonType.Info != null)
                                                {
                                                    // Person infos follow the warnings and are tagged
                                                    // Ebene_2_Info.
                                                    List<NotificationType> vNotificationInformationList = new List<NotificationType>(vAHVAVSPersonType.Info);
                                                    NodeItem vNodeItemInformation = AufbauTreeViewNotification(vNotificationInformationList, AMAMOEnumTransmitterMeldungsTyp.Info);
                                                    if (vNodeItemInformation != null && vNodeItemInformation.Items != null && vNodeItemInformation.Items.Count > 0)
                                                    {
                                                        vNodeItemInformation.Items.ToList().ForEach(a => { a.NodeSort = (int)AOEnumNodeSort.Ebene_2_Info; });
                                                        vNodeItemInformation.Items.ToList().ForEach(vItemMitarbeiter.Items.Add);
                                                    }
                                                }

                                                // The personal-details node is always added as the
                                                // employee's last child. It holds the social
                                                // insurance number first, then sex, nationality and
                                                // birth date when present.
                                                string vPersonaldetailsText = AOResource.TXT_Personaldetails;
                                                NodeItem vNodeItem = new NodeItem();
                                                vNodeItem.NodeImage = AOUImgResources.ImgMitarbeiterAendern;
                                                vNodeItem.NodeImageVisibility = Visibility.Visible;
                                                vNodeItem.NodeText = vPersonaldetailsText;
                                                vItemMitarbeiter.Items.Add(vNodeItem);

                                                string vSVNText = AOResource.TXT_Sozialversicherungsnummer + ": ";
                                                // An EmptyType1 item is shown as unknown; any other
                                                // item is shown through its ToString. A null
                                                // SocialInsuranceIdentification or Item throws,
                                                // which aborts the whole build through the catch
                                                // block.
                                                if (vAHVAVSPersonType.SocialInsuranceIdentification.Item.GetType() == typeof(GalneLor.Lohn.Version_4.EmptyType1))
                                                {
                                                    vSVNText = vSVNText + " " + AOResource.TXT_Unbekannt;
                                                }
                                                else
                                                {
                                                    vSVNText = vSVNText + " " + vAHVAVSPersonType.SocialInsuranceIdentification.Item.ToString();
                                                }
                                                // The insurance number node sits under the
                                                // personal-details node, not directly under the
                                                // employee.
                                                NodeItem vNodeSVN = new NodeItem();
                                                vNodeSVN.NodeText = vSVNText;
                                                vNodeItem.Items.Add(vNodeSVN);

                                                if (vAHVAVSPersonType.SexSpecified)
                                                {
                                                    string vGeschlecht = AOResource.TXT_Geschlecht + ": ";
                                                    // Sex is compared by its trimmed text form. "F" maps
                                                    // to TXT_weiblich, "M" maps to TXT_maennlich, and
                                                    // anything else maps to unknown.
                                                    string vGeschlechtKennung = vAHVAVSPersonType.Sex.ToString().Trim();
                                                    if (vGeschlechtKennung == "F")
                                                    {
                                                        vGeschlecht = vGeschlecht + " " + AOResource.TXT_weiblich;
                                                    }
                                                    else if (vGeschlechtKennung == "M")
                                                    {
                                                        vGeschlecht = vGeschlecht + " " + AOResource.TXT_maennlich;
                                                    }
                                                    else
                                                    {
                                                        vGeschlecht = vGeschlecht + " " + AOResource.TXT_Unbekannt;
                                                    }

                                                    NodeItem vNodeGeschlecht = new NodeItem();
                                                    vNodeGeschlecht.NodeText = vGeschlecht;
                                                    vNodeItem.Items.Add(vNodeGeschlecht);
                                                }

                                                if (vAHVAVSPersonType.Nationality != null)
                                                {
                                                    string vNationalitaet = AOResource.TXT_Nationalitaet + ": ";
                                                    // Nationality is shown as its trimmed code text.
                                                    // Code 11 additionally gets TXT_unbegrenzt and code
                                                    // 22 gets TXT_staatenlos appended; any other code
                                                    // stands alone.
                                                    string vNationalitaetKennung = vAHVAVSPersonType.Nationality.ToString().Trim();
                                                    if (vNationalitaetKennung == "11")
                                                    {
                                                        vNationalitaet = vNationalitaet + " " + vNationalitaetKennung + " " + AOResource.TXT_unbegrenzt;
                                                    }
                                                    else if (vNationalitaetKennung == "22")
                                                    {
                                                        vNationalitaet = vNationalitaet + " " + vNationalitaetKennung + " " + AOResource.TXT_staatenlos;
                                                    }
                                                    else
                                                    {
                                                        vNationalitaet = vNationalitaet + " " + vNationalitaetKennung;
                                                    }

                                                    NodeItem vNodeNationalitaet = new NodeItem();
                                                    vNodeNationalitaet.NodeText = vNationalitaet;
                                                    vNodeItem.Items.Add(vNodeNationalitaet);
                                                }

                                                // The birth date is shown only when its Specified
                                                // flag is set, formatted dd.MM.yyyy.
                                                if (vAHVAVSPersonType.DateOfBirthSpecified)
                                                {
                                                    string vGeburtsdatum = AOResource.TXT_Geburtsdatum + ": ";
                                                    vGeburtsdatum = vGeburtsdatum + vAHVAVSPersonType.DateOfBirth.ToString("dd.MM.yyyy");
                                                    NodeItem vNodeGeburtsdatum = new NodeItem();
                                                    vNodeGeburtsdatum.NodeText = vGeburtsdatum;
                                                    vNodeItem.Items.Add(vNodeGeburtsdatum);
                                                }

                                                // Persons appear in the order of the response's
                                                // list, with no sorting here.
                                                vItemResultat.Items.Add(vItemMitarbeiter);
                                            }
                                        }
                                    }
                                }
                            }

                            /// Addressat 
                            if (vAHVAVSSuccessType.AddresseeContext != null)
                            {
                                // The addressee node is built by AufbauTreeViewAddresseeContext
                                // and becomes the last success child. It is added only when the
                                // helper returns a node.
                                NodeItem vNodeItem = AufbauTreeViewAddresseeContext(vAHVAVSSuccessType.AddresseeContext);
                                if (vNodeItem != null)
                                {
                                    vResultItem.Items.Add(vNodeItem);
                                }
                            }

                            /// Wird nicht unterstuetzt
                        }
                        else if (vRespone.ItemElementName == ItemChoiceType4.NotSupported)
                        {
                            // Not supported: warning image and tooltips. After that, the same
                            // institution and addressee handling as success, but there is no
                            // payload detail.
                            vResultItem.NodeTextTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                            vResultItem.NodeImageTooltipText = AOResource.TXT_Operation_wird_nicht_unterstuetzt;
                            vResultItem.NodeImage = AOUImgResources.ImgVerarbeitungWarnung;

                            // For this result kind the payload is read as the minimal result
                            // state, which carries only institution and addressee.
                            AHVAVSMinimalResultStateType vAHVAVSMinimalResultStateType = (AHVAVSMinimalResultStateType)vRespone.Item;

                            if (vAHVAVSMinimalResultStateType.Institution != null)
                            {
                                string vInstitutionText = AufbauTreeViewAHVInstitutionText(vAHVAVSMinimalResultStateType.Institution);
                                vResultItem.NodeText = vResultItem.NodeText + " (" + vInstitutionText + ")";
                            }

                            SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Operation_wird_nicht_unterstuetzt);

                            /// Addressat 
                            if (vAHVAVSMinimalResultStateType.AddresseeContext != null)
                            {
                                NodeItem vNodeItem = AufbauTreeViewAddresseeContext(vAHVAVSMinimalResultStateType.AddresseeContext);
                                if (vNodeItem != null)
                                {
                                    vResultItem.Items.Add(vNodeItem);
                                }
                            }

                            /// In Verarbeitung
                        }
                        else if (vRespone.ItemElementName == ItemChoiceType4.Processing)
                        {
                            // Processing: in-progress image and tooltips, plus the institution
                            // suffix and the title.
                            vResultItem.NodeTextTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                            vResultItem.NodeImageTooltipText = AOResource.TXT_System_noch_am_Verarbeiten;
                            vResultItem.NodeImage = AOUImgResources.ImgInVerarbeitung;

                            AHVAVSProcessingType vAHVAVSProcessingType = (AHVAVSProcessingType)vRespone.Item;

                            if (vAHVAVSProcessingType.Institution != null)
                            {
                                string vInstitutionText = AufbauTreeViewAHVInstitutionText(vAHVAVSProcessingType.Institution);
                                vResultItem.NodeText = vResultItem.NodeText + " (" + vInstitutionText + ")";
                            }

                            SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_System_noch_am_Verarbeiten);

                            // When ExpectedAvailability is specified, a date node tagged Ebene_1
                            // is added in dd.MM.yyyy form, before the addressee node.
                            if (vAHVAVSProcessingType != null && vAHVAVSProcessingType.ExpectedAvailabilitySpecified)
                            {
                                NodeItem vItemVerfuegbarkeit = new NodeItem();
                                vItemVerfuegbarkeit.NodeSort = (int)AOEnumNodeSort.Ebene_1;
                                vItemVerfuegbarkeit.NodeText = AOResource.TXT_Erwartete_Verfuegbarkeit + ": " + vAHVAVSProcessingType.ExpectedAvailability.ToString("dd.MM.yyyy");
                                vResultItem.Items.Add(vItemVerfuegbarkeit);
                            }

                            /// Addressat 
                            if (vAHVAVSProcessingType != null && vAHVAVSProcessingType.AddresseeContext != null)
                            {
                                NodeItem vNodeItem = AufbauTreeViewAddresseeContext(vAHVAVSProcessingType.AddresseeContext);
                                if (vNodeItem != null)
                                {
                                    vResultItem.Items.Add(vNodeItem);
                                }
                            }

                            /// Endbnutzer fehlt
                        }
                        else if (vRespone.ItemElementName == ItemChoiceType4.CompletionReleaseIsMissing)
                        {
                            // Missing end-user release has the same shape as not supported, with
                            // the warning image, its own tooltip text and its own title.
                            vResultItem.NodeTextTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                            vResultItem.NodeImageTooltipText = AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt;
                            vResultItem.NodeImage = AOUImgResources.ImgWarnung;

                            AHVAVSMinimalResultStateType vAHVAVSMinimalResultStateType = (AHVAVSMinimalResultStateType)vRespone.Item;

                            if (vAHVAVSMinimalResultStateType.Institution != null)
                            {
                                string vInstitutionText = AufbauTreeViewAHVInstitutionText(vAHVAVSMinimalResultStateType.Institution);
                                vResultItem.NodeText = vResultItem.NodeText + " (" + vInstitutionText + ")";
                            }

                            SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Eine_Freigabe_durch_Endbenutzer_fehlt);

                            /// Addressat 
                            if (vAHVAVSMinimalResultStateType.AddresseeContext != null)
                            {
                                NodeItem vNodeItem = AufbauTreeViewAddresseeContext(vAHVAVSMinimalResultStateType.AddresseeContext);
                                if (vNodeItem != null)
                                {
                                    vResultItem.Items.Add(vNodeItem);
                                }
                            }

                            /// Fehler 
                        }
                        else if (vRespone.ItemElementName == ItemChoiceType4.Error)
                        {
                            // Error: error image, tooltips and title. Unlike the other branches,
                            // no institution text is appended.
                            vResultItem.NodeTextTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                            vResultItem.NodeImageTooltipText = AOResource.TXT_Verarbeitung_nicht_erfolgreich;
                            vResultItem.NodeImage = AOUImgResources.ImgFehler;
                            SetTitel(AOResource.TXT_Resultat + ": " + AOResource.TXT_Verarbeitung_nicht_erfolgreich);

                            ErrorResponseType pVersicherung = (ErrorResponseType)vRespone.Item;
                            if (pVersicherung != null)
                            {
                                // The nodes from AufbauTreeViewErrorResponse are added one by one
                                // directly under the root, after any notification nodes. A null or
                                // empty list adds nothing.
                                List<NodeItem> vNodeItems = AufbauTreeViewErrorResponse(pVersicherung);
                                if (vNodeItems != null && vNodeItems.Count > 0)
                                {
                                    foreach (NodeItem vNodeItem in vNodeItems)
                                    {
                                        vResultItem.Items.Add(vNodeItem);
                                    }
                                }
                            }
                        }

                        // Reached for every ItemElementName. For a value no branch handles, the
                        // root carries only its name and notification children, with no status
                        // image and no title change.
                        vResult = vResultItem;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged at Error level with the innermost exception's text and
                // is not rethrown. The method then returns null or the empty placeholder, never a
                // partly built root, because vResult is only assigned the root after all building
                // is done.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, e.GetBaseException().ToString());
            }

            return vResult;
        }
    }
}
