/*
 * Builds the tree-view nodes and one-line texts that show a transmitter result's faults and the
 * institutions it is addressed to, as part of WIELMResultDetailViewModel. The two fault builders
 * first set the view title. They then turn either a typed salary-declaration fault (with its
 * error, warning and info notifications and its fault context) or a plain SOAP fault into an
 * expanded node with the error image, whose children carry the details. The institution builders
 * come in pairs for the AHV, base insurer, FAK and tax-at-source identification types: a ...Text
 * method joins the fields into one comma-separated string, and a node method makes a heading node
 * with one child per field. Every method returns null for null input, and catches any exception,
 * logs its base exception through AALGlobalLog and returns whatever its result variable held at
 * that point.
 */
#region Namespace

using Brirelio.Transmitter._20130514.Reference;
using GalneLor.Global;
using GalneLor.Lohn.Version_4;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GalneLor.Resources.Resources;
#endregion

namespace GalneLor.Lohn
{
    public partial class WIELMResultDetailViewModel : ObservableRecipient, IAOCleanup
    {
        #region Methoden

        /// <summary>
        /// Builds the node for a salary-declaration fault. The heading comes from the fault code
        /// and the insurer name, and the tooltip from FaultCode and FaultString. The error, warning
        /// and info notifications follow, flattened in as direct children, and then the fault
        /// context. Returns null when the input or its SalaryDeclarationFault is null.
        /// </summary>
        private NodeItem AufbauTreeViewSalaryDeclarationFault(AOLOStrukturen.AALTransStrukGetResultXML pTransStrukGetResultXML, string pVersicherungsName)
        {
            NodeItem vNi = null;

            try
            {
                // The title is set before any null check, so it switches to the SOAP-fault text
                // even when this method then returns null.
                SetTitel("SOAP-Fault: " + AOResource.TXT_Verarbeitung_nicht_erfolgreich);

                if (pTransStrukGetResultXML != null && pTransStrukGetResultXML.SalaryDeclarationFault != null)
                {
                    // Placeholder: if an exception occurs before vNi is reassigned at the end, the
                    // caller receives this empty node instead of null.
                    vNi = new NodeItem();

                    NodeItem vNiSalaryDeclarationFault = new NodeItem();
                    vNiSalaryDeclarationFault.NodeSort = 10;
                    vNiSalaryDeclarationFault.NodeImage = AOUImgResources.ImgFehler;
                    vNiSalaryDeclarationFault.NodeImageVisibility = System.Windows.Visibility.Visible;
                    vNiSalaryDeclarationFault.IsExpanded = true;

                    // Stays empty when FaultState is null or its code is none of NOT_valid,
                    // NOT_plausible or NOT_accepted. The heading then shows only " - " followed by
                    // the insurer name, or nothing at all.
                    string vMeldung = string.Empty;
                    if (pTransStrukGetResultXML.SalaryDeclarationFault.FaultState != null)
                    {
                        if (pTransStrukGetResultXML.SalaryDeclarationFault.FaultState.Code == FaultCodeType.NOT_valid)
                        {
                            vMeldung = AOResource.TXT_Validierungsfehler;
                        }
                        else if (pTransStrukGetResultXML.SalaryDeclarationFault.FaultState.Code == FaultCodeType.NOT_plausible)
                        {
                            vMeldung = AOResource.TXT_Plausibilisierungsfehler;
                        }
                        // Code can equal only one of the three values, so this separate if behaves
                        // like a third else-if branch.
                        if (pTransStrukGetResultXML.SalaryDeclarationFault.FaultState.Code == FaultCodeType.NOT_accepted)
                        {
                            vMeldung = AOResource.TXT_Nicht_akzeptiert;
                        }

                    }

                    // Example: with insurer name "X" the heading reads "<message> - X"; with a
                    // null or empty name it is the message alone.
                    if (!string.IsNullOrEmpty(pVersicherungsName))
                    {
                        vNiSalaryDeclarationFault.NodeText = vMeldung + " - " + pVersicherungsName;
                    }
                    else
                    {
                        vNiSalaryDeclarationFault.NodeText = vMeldung;
                    }

                    vNiSalaryDeclarationFault.IsExpanded = true;

                    // Example: FaultCode " Client " and FaultString "Bad value" give the tooltip
                    // Fault-Code: "Client" (Bad value) after trimming. The same text is used for
                    // both the image tooltip and the text tooltip.
                    if (!string.IsNullOrEmpty(pTransStrukGetResultXML.FaultCode) || !string.IsNullOrEmpty(pTransStrukGetResultXML.FaultString))
                    {
                        vNiSalaryDeclarationFault.NodeImageTooltipText = "Fault-Code: \"" + pTransStrukGetResultXML.FaultCode.ToString().Trim() + "\" (" + pTransStrukGetResultXML.FaultString.ToString().Trim() + ")";
                        vNiSalaryDeclarationFault.NodeTextTooltipText = vNiSalaryDeclarationFault.NodeImageTooltipText;
                    }


                    // FaultState is checked again here because the message block above only read
                    // its code.
                    if (pTransStrukGetResultXML.SalaryDeclarationFault.FaultState != null)
                    {
                        if (pTransStrukGetResultXML.SalaryDeclarationFault.FaultState.Error != null)
                        {
                            // Copies the error array into a list, the form that
                            // AufbauTreeViewNotification is called with.
                            List<NotificationType1> vNotificationError = new List<NotificationType1>(pTransStrukGetResultXML.SalaryDeclarationFault.FaultState.Error);
                            // The helper returns a wrapper node. Only its children are kept and
                            // moved under the fault node; the wrapper itself is discarded.
                            NodeItem vNiNotificationError = AufbauTreeViewNotification(vNotificationError, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.enuTransmitterMeldungsTypFehler);
                            if (vNiNotificationError != null)
                            {
                                if (vNiNotificationError.Items != null)
                                {
                                    // Every error child gets NodeSort 10, warnings 20 and infos
                                    // 30, replacing the keys the helper gave them. The children
                                    // therefore group by severity under the fault node. ToList
                                    // takes a snapshot of the wrapper's children before they are
                                    // changed and added.
                                    if (vNiNotificationError.Items.Count > 0)
                                    {
                                        // Sortierung aufheben
                                        vNiNotificationError.Items.ToList<NodeItem>().ForEach(a => a.NodeSort = 10);
                                        // Items einfügen
                                        vNiNotificationError.Items.ToList<NodeItem>().ForEach(vNiSalaryDeclarationFault.Items.Add);
                                    }
                                }
                            }
                        }

                        // Same flattening step for warnings, which all receive sort key 20.
                        if (pTransStrukGetResultXML.SalaryDeclarationFault.FaultState.Warning != null)
                        {
                            List<NotificationType1> vNotificationWarning = new List<NotificationType1>(pTransStrukGetResultXML.SalaryDeclarationFault.FaultState.Warning);
                            NodeItem vNiNotificationWarning = AufbauTreeViewNotification(vNotificationWarning, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.enuTransmitterMeldungsTypWarnung);
                            if (vNiNotificationWarning != null)
                            {
                                if (vNiNotificationWarning.Items != null)
                                {
                                    if (vNiNotificationWarning.Items.Count > 0)
                                    {
                                        // Sortierung aufheben
                                        vNiNotificationWarning.Items.ToList<NodeItem>().ForEach(a => a.NodeSort = 20);
                                        // Items einfügen
                                        vNiNotificationWarning.Items.ToList<NodeItem>().ForEach(vNiSalaryDeclarationFault.Items.Add);
                                    }
                                }
                            }
                        }

                        // Same flattening step for info notices, which all receive sort key 30.
                        if (pTransStrukGetResultXML.SalaryDeclarationFault.FaultState.Info != null)
                        {
                            List<NotificationType1> vNotificationInformation = new List<NotificationType1>(pTransStrukGetResultXML.SalaryDeclarationFault.FaultState.Info);
                            NodeItem vNiNotificationInformation = AufbauTreeViewNotification(vNotificationInformation, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp.enuTransmitterMeldungsTypHinweis);
                            if (vNiNotificationInformation != null)
                            {
                                if (vNiNotificationInformation.Items != null)
                                {
                                    if (vNiNotificationInformation.Items.Count > 0)
                                    {
                                        // Sortierung aufheben
                                        vNiNotificationInformation.Items.ToList<NodeItem>().ForEach(a => a.NodeSort = 30);
                                        // Items einfügen
                                        vNiNotificationInformation.Items.ToList<NodeItem>().ForEach(vNiSalaryDeclarationFault.Items.Add);
                                    }
                                }
                            }
                        }
                    }

                    // The fault context is added after all notifications, as one nested node
                    // rather than flattened, and keeps whatever sort key its helper gives it.
                    if (pTransStrukGetResultXML.SalaryDeclarationFault.FaultContext != null)
                    {
                        NodeItem vNiNotificationFaultContext = AufbauTreeViewFaultContext(pTransStrukGetResultXML.SalaryDeclarationFault.FaultContext);
                        if (vNiNotificationFaultContext != null)
                        {
                            vNiSalaryDeclarationFault.Items.Add(vNiNotificationFaultContext);
                        }
                    }

                    // Only now does the fully built fault node replace the placeholder.
                    vNi = vNiSalaryDeclarationFault;
                }

            }
            catch (Exception exp)
            {
                // The innermost exception is logged and swallowed, so the caller gets null or the
                // placeholder and never an exception.
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vNi;
        }

        /// <summary>
        /// Builds the node for a transport-level SOAP fault, recognised by the SOAPFault flag
        /// rather than a typed fault body. The node has a "SOAP-Fault" heading, plus the insurer
        /// name, and two children showing the trimmed FaultCode and FaultString. Returns null when
        /// the input is null or SOAPFault is false.
        /// </summary>
        private NodeItem AufbauTreeViewSOAPFault(AOLOStrukturen.AALTransStrukGetResultXML pTransStrukGetResultXML, string pVersicherungsName)
        {
            NodeItem vNi = null;

            try
            {
                // As in the salary-declaration path, the title is set before the input is checked,
                // so a null or non-fault result still changes it.
                SetTitel("SOAP-Fault: " + AOResource.TXT_Verarbeitung_nicht_erfolgreich);

                if (pTransStrukGetResultXML != null)
                {
                    if (pTransStrukGetResultXML.SOAPFault == true)
                    {
                        // Placeholder that is returned if an exception occurs before the finished
                        // node is assigned.
                        vNi = new NodeItem();

                        NodeItem vNiSalaryDeclarationFault = new NodeItem();
                        vNiSalaryDeclarationFault.NodeSort = 10;
                        vNiSalaryDeclarationFault.NodeImage = AOUImgResources.ImgFehler;
                        vNiSalaryDeclarationFault.NodeImageVisibility = System.Windows.Visibility.Visible;
                        vNiSalaryDeclarationFault.IsExpanded = true;

                        var vMeldung = "SOAP-Fault";

                        // Example: insurer name "X" gives the heading "SOAP-Fault - X"; with no
                        // name the heading is just "SOAP-Fault".
                        if (!string.IsNullOrEmpty(pVersicherungsName))
                        {
                            vNiSalaryDeclarationFault.NodeText = vMeldung + " - " + pVersicherungsName;
                        }
                        else
                        {
                            vNiSalaryDeclarationFault.NodeText = vMeldung;
                        }

                        vNiSalaryDeclarationFault.IsExpanded = true;


                        // Both detail children share sort key 10 and the language image. The code
                        // child is added first and the string child second.
                        NodeItem vNiFaultCode = new NodeItem();
                        vNiFaultCode.NodeSort = 10;
                        vNiFaultCode.NodeImage = AOUImgResources.ImgSprache;
                        vNiFaultCode.NodeImageVisibility = System.Windows.Visibility.Visible;
                        // Trim strips surrounding whitespace, e.g. a FaultCode of " Server "
                        // becomes "Fault-Code: Server".
                        vNiFaultCode.NodeText = "Fault-Code: " + pTransStrukGetResultXML.FaultCode.ToString().Trim();
                        vNiSalaryDeclarationFault.Items.Add(vNiFaultCode);

                        NodeItem vNiFaultCodeString = new NodeItem();
                        vNiFaultCodeString.NodeSort = 10;
                        vNiFaultCodeString.NodeImage = AOUImgResources.ImgSprache;
                        vNiFaultCodeString.NodeImageVisibility = System.Windows.Visibility.Visible;
                        vNiFaultCodeString.NodeText = "Fault-String: " + pTransStrukGetResultXML.FaultString.ToString().Trim();

                        vNiSalaryDeclarationFault.Items.Add(vNiFaultCodeString);

                        vNi = vNiSalaryDeclarationFault;
                    }


                }

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vNi;
        }

        /// <summary>
        /// Returns the AHV identification as one comma-separated line of resource labels and
        /// values, or null for null input. Example: branch "001", customer "12345" and no sub
        /// number give "&lt;TXT_AusgleichskassenNummer&gt;: 001, &lt;TXT_MitgliederNummer&gt;:
        /// 12345". A sub number "7" would append ", &lt;TXT_SubNummer&gt;: 7".
        /// </summary>
        private string AufbauTreeViewAHVInstitutionText(AHVAVSCustomerIdentificationConsumerType pInstitution)
        {
            string vInstitution = null;

            try
            {
                if (pInstitution != null)
                {
                    string vAHVInstitution = null;

                    vAHVInstitution = AOResource.TXT_AusgleichskassenNummer + ": " + pInstitution.AKCCBranchNumber;

                    vAHVInstitution = vAHVInstitution + ", " + AOResource.TXT_MitgliederNummer + ": " + pInstitution.AKCCCustomerNumber;

                    // Only the sub number is optional. Branch and customer number are always
                    // written, and a null value just leaves the label followed by nothing.
                    if (pInstitution.AKCCSubNumber != null)
                    {
                        vAHVInstitution = vAHVInstitution + ", " + AOResource.TXT_SubNummer + ": " + pInstitution.AKCCSubNumber;
                    }

                    vInstitution = vAHVInstitution;
                }

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vInstitution;
        }

        /// <summary>
        /// Node counterpart of AufbauTreeViewAHVInstitutionText: a heading labelled with the
        /// insurer text and one child per field. The children follow the same order and include the
        /// sub number under the same condition.
        /// </summary>
        private NodeItem AufbauTreeViewAHVInstitution(AHVAVSCustomerIdentificationConsumerType pAHVInstitution)
        {
            NodeItem vNi = null;

            try
            {
                if (pAHVInstitution != null)
                {
                    // Placeholder as in the fault builders; the heading node replaces it at the
                    // end.
                    vNi = new NodeItem();

                    NodeItem vNiAHVInstitution = new NodeItem();
                    // All four institution node builders use sort key 50, a key distinct from the
                    // 10, 20 and 30 used for fault notifications.
                    vNiAHVInstitution.NodeSort = 50;
                    vNiAHVInstitution.NodeImage = AOUImgResources.ImgVersicherung;
                    vNiAHVInstitution.NodeImageVisibility = System.Windows.Visibility.Visible;
                    vNiAHVInstitution.NodeText = AOResource.TXT_Versicherer;

                    NodeItem vNiAKCBranchNumber = new NodeItem();
                    vNiAKCBranchNumber.NodeText = AOResource.TXT_AusgleichskassenNummer + ": " + pAHVInstitution.AKCCBranchNumber;
                    vNiAHVInstitution.Items.Add(vNiAKCBranchNumber);

                    NodeItem vNiAKCCCustomerNumber = new NodeItem();
                    vNiAKCCCustomerNumber.NodeText = AOResource.TXT_MitgliederNummer + ": " + pAHVInstitution.AKCCCustomerNumber;
                    vNiAHVInstitution.Items.Add(vNiAKCCCustomerNumber);

                    if (pAHVInstitution.AKCCSubNumber != null)
                    {
                        NodeItem vNiAKCCSubNumber = new NodeItem();
                        vNiAKCCSubNumber.NodeText = AOResource.TXT_SubNummer + ": " + pAHVInstitution.AKCCSubNumber;
                        vNiAHVInstitution.Items.Add(vNiAKCCSubNumber);
                    }

                    vNi = vNiAHVInstitution;
                }

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vNi;
        }

        /// <summary>
        /// Returns the base insurer identification as one comma-separated line: insurer number,
        /// company name, the customer identity only when non-null, and always the contract number
        /// last. Example: "&lt;TXT_VersichererNummer&gt;: 12, &lt;TXT_Name&gt;: N,
        /// &lt;TXT_VertragsNummer&gt;: K" when there is no customer identity.
        /// </summary>
        private string AufbauTreeViewBaseInstitutionText(CustomerIdentificationBaseType pInstitution)
        {
            string vInstitution = null;

            try
            {
                if (pInstitution != null)
                {
                    string vBaseInstitution = null;

                    vBaseInstitution = AOResource.TXT_VersichererNummer + ": " + pInstitution.InsuranceID;
                    vBaseInstitution = vBaseInstitution + ", " + AOResource.TXT_Name + ": " + pInstitution.InsuranceCompanyName;

                    if (pInstitution.CustomerIdentity != null)
                    {
                        vBaseInstitution = vBaseInstitution + ", " + AOResource.TXT_KundenNummer + ": " + pInstitution.CustomerIdentity;
                    }

                    vBaseInstitution = vBaseInstitution + ", " + AOResource.TXT_VertragsNummer + ": " + pInstitution.ContractIdentity;

                    vInstitution = vBaseInstitution;
                }

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vInstitution;
        }

        /// <summary>
        /// Node counterpart of the base text: a heading with one child each for insurer number,
        /// company name, optional customer identity and contract number, in that order. The name
        /// child takes its label from AOResource.Name, whereas the text form uses
        /// AOResource.TXT_Name.
        /// </summary>
        private NodeItem AufbauTreeViewBaseInstitution(CustomerIdentificationBaseType pInstitution)
        {
            NodeItem vNi = null;

            try
            {
                if (pInstitution != null)
                {
                    vNi = new NodeItem();

                    NodeItem vNiBaseInstitution = new NodeItem();
                    vNiBaseInstitution.NodeSort = 50;
                    vNiBaseInstitution.NodeImage = AOUImgResources.ImgVersicherung;
                    vNiBaseInstitution.NodeImageVisibility = System.Windows.Visibility.Visible;
                    vNiBaseInstitution.NodeText = AOResource.TXT_Versicherer;

                    NodeItem vNiInsuranceID = new NodeItem();
                    vNiInsuranceID.NodeText = AOResource.TXT_VersichererNummer + ": " + pInstitution.InsuranceID;
                    vNiBaseInstitution.Items.Add(vNiInsuranceID);

                    NodeItem vNiInsuranceCompanyName = new NodeItem();
                    vNiInsuranceCompanyName.NodeText = AOResource.Name + ": " + pInstitution.InsuranceCompanyName;
                    vNiBaseInstitution.Items.Add(vNiInsuranceCompanyName);

                    // Customer identity is the only optional child; the contract-number child is
                    // always added after it.
                    if (pInstitution.CustomerIdentity != null)
                    {
                        NodeItem vNiCustomerIdentity = new NodeItem();
                        vNiCustomerIdentity.NodeText = AOResource.TXT_KundenNummer + ": " + pInstitution.CustomerIdentity;
                        vNiBaseInstitution.Items.Add(vNiCustomerIdentity);
                    }

                    NodeItem vNiContractIdentity = new NodeItem();
                    vNiContractIdentity.NodeText = AOResource.TXT_VertragsNummer + ": " + pInstitution.ContractIdentity;
                    vNiBaseInstitution.Items.Add(vNiContractIdentity);

                    vNi = vNiBaseInstitution;
                }

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vNi;
        }

        /// <summary>
        /// Returns the FAK identification as one comma-separated line: FAK number, member number,
        /// and the sub number only when non-null. Example: branch "5", member "900" and sub "2"
        /// give "&lt;TXT_FAKNr&gt;: 5, &lt;TXT_MitgliederNummer&gt;: 900, &lt;TXT_SubNummer&gt;:
        /// 2".
        /// </summary>
        private string AufbauTreeViewFAKInstitutionText(FAKCAFCustomerIdentificationConsumerType pInstitution)
        {
            string vInstitution = null;

            try
            {
                if (pInstitution != null)
                {
                    string vBaseInstitution = null;

                    vBaseInstitution = AOResource.TXT_FAKNr + ": " + pInstitution.FAKCAFBranchNumber;

                    vBaseInstitution = vBaseInstitution + ", " + AOResource.TXT_MitgliederNummer + ": " + pInstitution.FAKCAFCustomerNumber;

                    if (pInstitution.FAKCAFSubNumber != null)
                    {
                        vBaseInstitution = vBaseInstitution + ", " + AOResource.TXT_SubNummer + ": " + pInstitution.FAKCAFSubNumber;
                    }

                    vInstitution = vBaseInstitution;
                }

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vInstitution;
        }

        /// <summary>
        /// Node counterpart of the FAK text, with one child per field and the optional sub number
        /// last.
        /// </summary>
        private NodeItem AufbauTreeViewFAKInstitution(FAKCAFCustomerIdentificationConsumerType pFAKInstitution)
        {
            NodeItem vNi = null;

            try
            {
                if (pFAKInstitution != null)
                {
                    vNi = new NodeItem();

                    NodeItem vNiBaseInstitution = new NodeItem();
                    vNiBaseInstitution.NodeSort = 50;
                    vNiBaseInstitution.NodeImage = AOUImgResources.ImgVersicherung;
                    vNiBaseInstitution.NodeImageVisibility = System.Windows.Visibility.Visible;
                    // The heading here is a fixed literal rather than the
                    // AOResource.TXT_Versicherer entry that the AHV and base builders use.
                    vNiBaseInstitution.NodeText = "Versicherer";

                    NodeItem vNiFAKCAFBranchNumber = new NodeItem();
                    vNiFAKCAFBranchNumber.NodeText = AOResource.TXT_FAKNr + ": " + pFAKInstitution.FAKCAFBranchNumber;
                    vNiBaseInstitution.Items.Add(vNiFAKCAFBranchNumber);

                    NodeItem vNiFAKCAFCustomerNumber = new NodeItem();
                    vNiFAKCAFCustomerNumber.NodeText = AOResource.TXT_MitgliederNummer + ": " + pFAKInstitution.FAKCAFCustomerNumber;
                    vNiBaseInstitution.Items.Add(vNiFAKCAFCustomerNumber);

                    // Sub number is optional, matching AufbauTreeViewFAKInstitutionText.
                    if (pFAKInstitution.FAKCAFSubNumber != null)
                    {
                        NodeItem vNiFAKCAFSubNumber = new NodeItem();
                        vNiFAKCAFSubNumber.NodeText = AOResource.TXT_SubNummer + ": " + pFAKInstitution.FAKCAFSubNumber;
                        vNiBaseInstitution.Items.Add(vNiFAKCAFSubNumber);
                    }

                    vNi = vNiBaseInstitution;
                }

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vNi;
        }

        /// <summary>
        /// Returns the tax-at-source identification as one comma-separated line: canton, customer
        /// identity, and the payroll unit only when non-null. Example: customer "C1" and payroll
        /// unit "PU" give "&lt;TXT_Kanton&gt;: &lt;canton&gt;, &lt;TXT_KundenNummer&gt;: C1,
        /// &lt;TXT_Buchungskreis&gt;: PU".
        /// </summary>
        private string AufbauTreeViewQSTInstitutionText(TaxAtSourceCustomerIdentificationConsumerType pInstitution)
        {
            string vInstitution = null;

            try
            {
                if (pInstitution != null)
                {
                    string vBaseInstitution = null;

                    // CantonID is rendered through ToString(), unlike the other fields, which are
                    // concatenated directly.
                    vBaseInstitution = AOResource.TXT_Kanton + ": " + pInstitution.CantonID.ToString();

                    vBaseInstitution = vBaseInstitution + ", " + AOResource.TXT_KundenNummer + ": " + pInstitution.CustomerIdentity;

                    if (pInstitution.PayrollUnit != null)
                    {
                        vBaseInstitution = vBaseInstitution + ", " + AOResource.TXT_Buchungskreis + ": " + pInstitution.PayrollUnit;
                    }

                    vInstitution = vBaseInstitution;
                }

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vInstitution;
        }

        /// <summary>
        /// Node counterpart of the tax-at-source text. Its heading uses the cantonal tax office
        /// label instead of the insurer label, and the children are canton, customer identity and
        /// the optional payroll unit.
        /// </summary>
        private NodeItem AufbauTreeViewQSTInstitution(TaxAtSourceCustomerIdentificationConsumerType pQSTInstitution)
        {
            NodeItem vNi = null;

            try
            {
                if (pQSTInstitution != null)
                {
                    vNi = new NodeItem();

                    NodeItem vNiBaseInstitution = new NodeItem();
                    vNiBaseInstitution.NodeSort = 50;
                    vNiBaseInstitution.NodeImage = AOUImgResources.ImgVersicherung;
                    vNiBaseInstitution.NodeImageVisibility = System.Windows.Visibility.Visible;
                    vNiBaseInstitution.NodeText = AOResource.TXT_Kantonales_Steueramt;

                    NodeItem vNiCantonID = new NodeItem();
                    vNiCantonID.NodeText = AOResource.TXT_Kanton + ": " + pQSTInstitution.CantonID.ToString();
                    vNiBaseInstitution.Items.Add(vNiCantonID);

                    NodeItem vNiCustomerIdentity = new NodeItem();
                    vNiCustomerIdentity.NodeText = AOResource.TXT_KundenNummer + ": " + pQSTInstitution.CustomerIdentity;
                    vNiBaseInstitution.Items.Add(vNiCustomerIdentity);

                    // Payroll unit is the only optional child and is added last, matching the
                    // order of the text form.
                    if (pQSTInstitution.PayrollUnit != null)
                    {
                        NodeItem vNiPayrollUnit = new NodeItem();
                        vNiPayrollUnit.NodeText = AOResource.TXT_Buchungskreis + ": " + pQSTInstitution.PayrollUnit;
                        vNiBaseInstitution.Items.Add(vNiPayrollUnit);
                    }

                    vNi = vNiBaseInstitution;
                }

            }
            catch (Exception exp)
            {
                AALGlobalLog.Write(TraceLevel.Error, exp.GetBaseException().ToString(), true, "");
            }

            return vNi;
        }
        #endregion
    }
}
