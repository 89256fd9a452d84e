/*
 * Builds the version 4 domain identification block that names one receiving institution of a
 * transmission job, choosing the identification type from the integer insurance type stored on the
 * job institution. Every branch copies FreigabeKey and FreigabePasswort into the block. The
 * institution details come from different places: the linked insurer record (Versicherung) for
 * most types, the canton code for the tax types, nothing for one type, and a per-year, per-canton
 * client record read from the database for the last type. The private enum holds the integers that
 * the stored type is compared against. GetKantonV4 converts canton codes for the tax branches.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Lohn;
using GalneLor.Model;
using GalneLor.Report;
using GalneLor.Utilities;
using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using GalneLor.Report.Lohn;

namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel: ObservableRecipient, IAOCleanup
    {

        /*****************************
         * 
         * Transmitter
         * 
         ****************************/

        private enum ELMVersicherungsArt
        {
            /// <summary>
            /// These numbers are compared against the integer in AMATIVersicherungsArt, so changing
            /// a value changes which identification type a stored number selects; for example, a
            /// stored 4 selects the UVGZ branch.
            /// </summary>
            AHV = 1,
            FAK = 2,
            UVG = 3,
            UVGZ = 4,
            KTG_KVG = 5,
            BVG = 6,
            QST = 7,
            ALV = 8,
            /// <summary>
            /// Value 9 is the only case that opens a database context; every other value is built
            /// from data already on the job institution.
            /// </summary>
            QSTAtSource = 9
        }

        /// <summary>
        /// Builds the Brirelio identification block for one receiving institution. The element type
        /// is chosen by insurance type, and Key and Password are always copied from the release
        /// data. The result is never null. If the input is null, the type matches no branch, or an
        /// exception is thrown, the block is returned with Item unset. The error is only logged, so
        /// callers cannot tell a failure apart from an unknown type.
        /// </summary>
        private GalneLor.Lohn.Version_4.DomainIdentificationType GetDomainIdentifikationV4(AOTransStrukELMJobInstitution pTransmitterInstitution)
        {
            // Created before the try block so the catch path still has an object to return; Item
            // stays null until a branch assigns it.
            GalneLor.Lohn.Version_4.DomainIdentificationType rReturn = new GalneLor.Lohn.Version_4.DomainIdentificationType();
            try
            {
                // Each branch tests the same stored integer against one enum member and the first
                // match wins; a stored 0 or 10, for example, matches nothing and leaves Item null.
                if (pTransmitterInstitution != null)
                {
                    // AHV
                    if (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == (int)ELMVersicherungsArt.AHV)
                    {
                        // Credentials are set before the institution details, so a block whose
                        // insurer record is missing still carries Key and Password but no
                        // Institution.
                        GalneLor.Lohn.Version_4.AHVAVSIdentificationType rTemp = new GalneLor.Lohn.Version_4.AHVAVSIdentificationType();
                        rTemp.Key = pTransmitterInstitution.FreigabeKey;
                        rTemp.Password = pTransmitterInstitution.FreigabePasswort;

                        // Without an insurer record, Institution is left null rather than filled
                        // with empty numbers.
                        if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                        {
                            rTemp.Institution = new GalneLor.Lohn.Version_4.AHVAVSCustomerIdentificationConsumerType();
                            // For this type the insurer number fills the branch-number field, and
                            // the member number below fills the customer number.
                            rTemp.Institution.AKCCBranchNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                            // A null or empty sub number leaves AKCCSubNumber at its default
                            // instead of setting it to an empty string; the branch and customer
                            // numbers are copied whatever their value.
                            if(!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVESubNr))
                            {
                                rTemp.Institution.AKCCSubNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVESubNr;
                            }
                            rTemp.Institution.AKCCCustomerNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEMitgliedNr;
                        }
                        // Item is assigned only after the identification is fully filled, so the
                        // returned block never holds a half-built entry from this branch.
                        rReturn.Item = rTemp;
                    }
                    // FAK
                    else if (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == (int)ELMVersicherungsArt.FAK)
                    {
                        // Same shape as the first branch, using the FAKCAF types and fields;
                        // branch, sub and customer numbers map from the same three insurer fields,
                        // and the sub number is again optional.
                        GalneLor.Lohn.Version_4.FAKCAFIdentificationType rTemp = new GalneLor.Lohn.Version_4.FAKCAFIdentificationType();
                        rTemp.Key = pTransmitterInstitution.FreigabeKey;
                        rTemp.Password = pTransmitterInstitution.FreigabePasswort;

                        if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                        {
                            rTemp.Institution = new GalneLor.Lohn.Version_4.FAKCAFCustomerIdentificationConsumerType();
                            rTemp.Institution.FAKCAFBranchNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                            if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVESubNr))
                            {
                                rTemp.Institution.FAKCAFSubNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVESubNr;
                            }
                            rTemp.Institution.FAKCAFCustomerNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEMitgliedNr;
                        }
                        rReturn.Item = rTemp;
                    }
                    // UVG
                    else if (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == (int)ELMVersicherungsArt.UVG)
                    {
                        // The UVG, UVGZ, KTG_KVG and BVG branches all use
                        // BaseCustomerIdentificationMultiConsumerType filled from the same four
                        // insurer fields; only the outer identification type differs.
                        GalneLor.Lohn.Version_4.UVGLAAIdentificationType rTemp = new GalneLor.Lohn.Version_4.UVGLAAIdentificationType();
                        rTemp.Key = pTransmitterInstitution.FreigabeKey;
                        rTemp.Password = pTransmitterInstitution.FreigabePasswort;

                        if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                        {
                            rTemp.Institution = new GalneLor.Lohn.Version_4.BaseCustomerIdentificationMultiConsumerType();
                            rTemp.Institution.InsuranceID = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                            // Unlike the first two branches, the insurer name and contract number
                            // are also sent; they are copied even when null or empty.
                            rTemp.Institution.InsuranceCompanyName = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEName;
                            rTemp.Institution.ContractIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVertragsNr;
                            // Only the customer number is optional here; when it is null or empty,
                            // CustomerIdentity keeps its default.
                            if(!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr))
                            {
                                rTemp.Institution.CustomerIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr;
                            }
                        }
                        rReturn.Item = rTemp;
                    }
                    // UVGZ
                    else if (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == (int)ELMVersicherungsArt.UVGZ)
                    {
                        // Same filling as the branch above, wrapped in the UVGZ identification
                        // type.
                        GalneLor.Lohn.Version_4.UVGZLAACIdentificationType rTemp = new GalneLor.Lohn.Version_4.UVGZLAACIdentificationType();
                        rTemp.Key = pTransmitterInstitution.FreigabeKey;
                        rTemp.Password = pTransmitterInstitution.FreigabePasswort;

                        if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                        {
                            rTemp.Institution = new GalneLor.Lohn.Version_4.BaseCustomerIdentificationMultiConsumerType();
                            rTemp.Institution.InsuranceID = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                            rTemp.Institution.InsuranceCompanyName = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEName;
                            rTemp.Institution.ContractIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVertragsNr;
                            if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr))
                            {
                                rTemp.Institution.CustomerIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr;
                            }
                        }
                        rReturn.Item = rTemp;
                    }
                    // KTG/KVG
                    else if (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == (int)ELMVersicherungsArt.KTG_KVG)
                    {
                        // Same filling as the UVG branch, wrapped in the KTG identification type
                        // for stored value 5.
                        GalneLor.Lohn.Version_4.KTGAMCIdentificationType rTemp = new GalneLor.Lohn.Version_4.KTGAMCIdentificationType();
                        rTemp.Key = pTransmitterInstitution.FreigabeKey;
                        rTemp.Password = pTransmitterInstitution.FreigabePasswort;

                        if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                        {
                            rTemp.Institution = new GalneLor.Lohn.Version_4.BaseCustomerIdentificationMultiConsumerType();
                            rTemp.Institution.InsuranceID = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                            rTemp.Institution.InsuranceCompanyName = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEName;
                            rTemp.Institution.ContractIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVertragsNr;
                            if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr))
                            {
                                rTemp.Institution.CustomerIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr;
                            }
                        }
                        rReturn.Item = rTemp;
                    }
                    // BVG
                    else if (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == (int)ELMVersicherungsArt.BVG)
                    {
                        // Same filling as the UVG branch, wrapped in the BVG identification type
                        // for stored value 6.
                        GalneLor.Lohn.Version_4.BVGLPPIdentificationType rTemp = new GalneLor.Lohn.Version_4.BVGLPPIdentificationType();
                        rTemp.Key = pTransmitterInstitution.FreigabeKey;
                        rTemp.Password = pTransmitterInstitution.FreigabePasswort;

                        if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                        {
                            rTemp.Institution = new GalneLor.Lohn.Version_4.BaseCustomerIdentificationMultiConsumerType();
                            rTemp.Institution.InsuranceID = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                            rTemp.Institution.InsuranceCompanyName = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEName;
                            rTemp.Institution.ContractIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVertragsNr;
                            if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr))
                            {
                                rTemp.Institution.CustomerIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr;
                            }
                        }
                        rReturn.Item = rTemp;
                    }
                    // QST
                    else if (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == (int)ELMVersicherungsArt.QST)
                    {
                        // The tax identification does not use the insurer record; its institution
                        // is built from the canton code alone.
                        GalneLor.Lohn.Version_4.TaxIdentificationType rTemp = new GalneLor.Lohn.Version_4.TaxIdentificationType();
                        rTemp.Key = pTransmitterInstitution.FreigabeKey;
                        rTemp.Password = pTransmitterInstitution.FreigabePasswort;
                        // Only the job institution is needed here, because CantonID is the only
                        // institution field this branch fills.
                        if (pTransmitterInstitution.TransmitterJobInstitution != null)
                        {
                            rTemp.Institution = new GalneLor.Lohn.Version_4.TaxCustomerIdentificationConsumerType();
                            // The canton code stored on the job institution is turned into the
                            // Brirelio canton address type.
                            rTemp.Institution.CantonID = GetKantonV4(pTransmitterInstitution.TransmitterJobInstitution.AMATIKanton);
                        }
                        rReturn.Item = rTemp;
                    }
                    // ALV
                    else if (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == (int)ELMVersicherungsArt.ALV)
                    {
                        // This type sends credentials only; no institution element is attached,
                        // whatever insurer or canton data exists.
                        GalneLor.Lohn.Version_4.RequestIdentificationBaseType rTemp = new GalneLor.Lohn.Version_4.RequestIdentificationBaseType();
                        rTemp.Key = pTransmitterInstitution.FreigabeKey;
                        rTemp.Password = pTransmitterInstitution.FreigabePasswort;
                        rReturn.Item = rTemp;
                    }
                    else if (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt == (int)ELMVersicherungsArt.QSTAtSource)
                    {
                        // Besides the canton, this type needs a customer identity and an optional
                        // payroll unit, both taken from the client record for the job's year and
                        // canton.
                        GalneLor.Lohn.Version_4.TaxAtSourceIdentificationType rTemp = new GalneLor.Lohn.Version_4.TaxAtSourceIdentificationType();
                        rTemp.Key = pTransmitterInstitution.FreigabeKey;
                        rTemp.Password = pTransmitterInstitution.FreigabePasswort;

                        if (pTransmitterInstitution.TransmitterJobInstitution != null)
                        {
                            rTemp.Institution = new GalneLor.Lohn.Version_4.TaxAtSourceCustomerIdentificationConsumerType();
                            // The canton is converted the same way as in the plain tax branch
                            // above.
                            rTemp.Institution.CantonID = GetKantonV4(pTransmitterInstitution.TransmitterJobInstitution.AMATIKanton);

                            // A fresh context on the client connection string is opened just for
                            // this lookup and disposed when the using block ends. If the
                            // connection or query throws, control jumps to the catch and Item is
                            // not assigned.
                            using (AOMandantLohnContextCore rContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                            {
                                AOMandantLohnContextCore.CheckDbConnectionOpen(rContextCore);
                                // The filter object sets only the year and the canton code, so the
                                // record found depends on both; the same canton in another year
                                // can give a different customer identity.
                                AMAMOLOMandantQST rQSTVorlage = AMADBLOMandantQST.SelectOne(rContextCore, new AMAMOLOMandantQST()
                                {
                                    AMAKJJahr = pTransmitterInstitution.TransmitterJobInstitution.AMAKJJahr,
                                    AMAMQQSTKantonCD = pTransmitterInstitution.TransmitterJobInstitution.AMATIKanton
                                });
                                // When no record matches, the institution keeps only its CantonID,
                                // and the block is still assigned below.
                                if (rQSTVorlage != null)
                                {
                                    // AMAMQQSTID is copied even if empty; only the payroll unit is
                                    // checked before assignment.
                                    rTemp.Institution.CustomerIdentity = rQSTVorlage.AMAMQQSTID;
                                    // For example, a record whose AMAMQBuchungskreis is empty
                                    // leaves PayrollUnit unset, while the customer identity is
                                    // still filled.
                                    if (!string.IsNullOrEmpty(rQSTVorlage.AMAMQBuchungskreis))
                                    {
                                        rTemp.Institution.PayrollUnit = rQSTVorlage.AMAMQBuchungskreis;
                                    }
                                }
                            }
                        }
                        // Reached only when the lookup finished without throwing, so a failed
                        // query never yields a block with a partial institution.
                        rReturn.Item = rTemp;
                    }
                }
            }
            catch (Exception ex)
            {
                // GetBaseException writes the innermost exception, so a failure inside the
                // database layer is logged as its root error rather than as an outer wrapper.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            // Returned on every path, including after the catch, so callers never receive null.
            return rReturn;

        }

    }

}
