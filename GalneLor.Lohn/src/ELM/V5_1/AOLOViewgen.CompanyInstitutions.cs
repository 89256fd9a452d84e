/*
 * Builds the company-institutions part of a payroll report for one client context and calendar
 * year. It loads the insurance rows for that year once. For each domain flag set in
 * pViewgenDomaeneAufbereiten, it filters those rows by AMAVEVersicherungsArt and maps each match
 * into the matching list on a CustomerIdentificationType. The tax-at-source list comes from a
 * separate query of client canton rows and can be narrowed to the cantons named in
 * pListQSTKantoneMitDaten. Problems are reported through Verarbeitung on the returned object
 * rather than thrown, and the institutions built so far are attached even after a caught
 * exception.
 */
using GalneLor.Lohn.Viewgen.Shared;
using GalneLor.Lohn.Version_5_1;
using GalneLor.Model;
using GalneLor.Datenbank;
using System;
using System.Collections.Generic;
using System.Linq;
using GalneLor.Global;
using System.Diagnostics;
using Brirelio.Transmitter._20200220.Reference;

namespace GalneLor.Lohn.ELM.V5_1;
public static partial class AOLOViewgen
{
    #region Sub-Methods

    /// <summary>
    /// Returns a result whose Institutions holds the built lists and whose Verarbeitung carries the
    /// Abbruch flag and messages. A failure midway still returns the lists built before it, with
    /// Abbruch set.
    /// </summary>
    public static AALTestGetCompanyInstitutions GetCompanyInstitutions(
        AOMandantLohnContextCore pContextMandantLohn,
        int pKalenderJahr,
        AALStrukViewgenDomaeneAufbereiten pViewgenDomaeneAufbereiten,
        List<string> pListQSTKantoneMitDaten)
    {
       AALTestGetCompanyInstitutions _oAALTestGetCompanyInstitutions = new();
       // Collects every domain list. It is assigned to the result only after the try/catch, so
       // whatever was filled before an exception is still returned.
       CustomerIdentificationType _controlInstitutionID = new();

       // Reused by every domain region below to hold that region's filtered rows. Each region
       // overwrites it, so it never carries rows from one domain into the next.
       List<AMAMOLOVersicherung> _listAMAMOLOVersicherung = null;

       try
       {
          // All insurance rows for the year are loaded once, and each domain region filters this
          // same list. A row therefore appears only under the domain whose AMAVEVersicherungsArt
          // code it carries.
          List<AMAMOLOVersicherung> _listAMAMOLOVersicherungFull = new(
              AMADBLOVersicherung.SelectAll(
                  pContextMandantLohn,
                  pKalenderJahr));

          if (_listAMAMOLOVersicherungFull == null)
          {
             // Abbruch is set on this path and by the catch block further down.
             _oAALTestGetCompanyInstitutions.Verarbeitung.Abbruch = true;
             string _message = string.Format("Fehler bei der Aufbereitung des Company-Institutions XML: Keine Versicherung auf der Datenbank vorhanden.");
             _oAALTestGetCompanyInstitutions.Verarbeitung.ListMessages.Add(_message);
          }
          else
          {
             #region AHV/IV/EO/EL/ALV

             // Either AHV flag enables this region, and rows with AMAVEVersicherungsArt 1 become
             // AHVAVS entries. With both flags false, this method never assigns AHVAVS.
             if (pViewgenDomaeneAufbereiten.DomaeneAHVALVAufbereiten ||
                 pViewgenDomaeneAufbereiten.DomaeneAHVALV_EMAAufbereiten)
             {
                _listAMAMOLOVersicherung = 
                   new List<AMAMOLOVersicherung>(
                       _listAMAMOLOVersicherungFull
                           .Where(w => w.AMAVEVersicherungsArt == 1));

                if (_listAMAMOLOVersicherung != null)
                {
                   // The list is created even when no row matches, so an enabled domain with no
                   // insurance yields an empty list rather than an unset one.
                   _controlInstitutionID.AHVAVS = new List<AHVAVSCustomerIdentificationType>();
                   foreach (AMAMOLOVersicherung _oAMAMOLOVersicherung in _listAMAMOLOVersicherung)
                   {
                      AHVAVSCustomerIdentificationType _controlAHVAVS = new();
                      _controlAHVAVS.AKCCBranchNumber = _oAMAMOLOVersicherung.AMAVEVersichererNr;
                      _controlAHVAVS.AKCCCustomerNumber = _oAMAMOLOVersicherung.AMAVEMitgliedNr;
                      // The sub number is copied only when it is non-empty. Otherwise
                      // AKCCSubNumber keeps its default instead of getting an empty string.
                      if (!string.IsNullOrEmpty(_oAMAMOLOVersicherung.AMAVESubNr))
                      {
                         _controlAHVAVS.AKCCSubNumber = _oAMAMOLOVersicherung.AMAVESubNr;
                      }
                      // institutionID is derived from the row's AMAVEVersicherungID via
                      // IDRefConcat, the same way in every insurance domain, so rows with the same
                      // ID get the same reference.
                      _controlAHVAVS.institutionID = AOLOViewgenShared.IDRefConcat(_oAMAMOLOVersicherung.AMAVEVersicherungID.ToString());

                      InsuranceControlType _controlUVGLAAInsurance = new();
                      // ItemsElementName and Items are parallel arrays: the enum at index 0 names
                      // which choice the object at index 0 fills. Both are therefore sized 1 and
                      // set together.
                      _controlUVGLAAInsurance.ItemsElementName = new ItemsChoiceType1[1];
                      _controlUVGLAAInsurance.ItemsElementName[0] = ItemsChoiceType1.NoneWithReason;
                      _controlUVGLAAInsurance.Items = new object[1];
                      _controlUVGLAAInsurance.Items[0] = "Keine UVG-Versicherung. Begründung: ???";
                      _controlAHVAVS.UVGLAAInsurance = _controlUVGLAAInsurance;

                      // A separate InsuranceControlType instance is built for BVGLPP with the same
                      // one-element layout, so each AHVAVS entry gets its own two control objects.
                      InsuranceControlType _controlBVGLPPInsurance = new();
                      _controlBVGLPPInsurance.ItemsElementName = new ItemsChoiceType1[1];
                      _controlBVGLPPInsurance.ItemsElementName[0] = ItemsChoiceType1.NoneWithReason;
                      _controlBVGLPPInsurance.Items = new object[1];
                      _controlBVGLPPInsurance.Items[0] = "Keine BVG-Pensionskasse. Begründung: ???";
                      _controlAHVAVS.BVGLPPInsurance = _controlBVGLPPInsurance;

                      _controlInstitutionID.AHVAVS.Add(_controlAHVAVS);
                   }
                }
             }

             #endregion

             #region UVGLAA

             if (pViewgenDomaeneAufbereiten.DomaeneUVGAufbereiten)
             {
                // UVG uses code 3, UVGZ code 4 and KTG code 5. All three map the same four fields
                // plus institutionID into BaseCustomerIdentificationMultiType.
                _listAMAMOLOVersicherung =
                    new List<AMAMOLOVersicherung>(
                        _listAMAMOLOVersicherungFull
                            .Where(w => w.AMAVEVersicherungsArt == 3));

                if (_listAMAMOLOVersicherung != null)
                {
                   _controlInstitutionID.UVGLAA = new List<BaseCustomerIdentificationMultiType>();
                   foreach (AMAMOLOVersicherung _oAMAMOLOVersicherung in _listAMAMOLOVersicherung)
                   {
                      BaseCustomerIdentificationMultiType _controlUVGLAA = new();
                      _controlUVGLAA.InsuranceID = _oAMAMOLOVersicherung.AMAVEVersichererNr;
                      _controlUVGLAA.InsuranceCompanyName = _oAMAMOLOVersicherung.AMAVEName;
                      _controlUVGLAA.CustomerIdentity = _oAMAMOLOVersicherung.AMAVEKundenNr;
                      _controlUVGLAA.ContractIdentity = _oAMAMOLOVersicherung.AMAVEVertragsNr;
                      _controlUVGLAA.institutionID = AOLOViewgenShared.IDRefConcat(_oAMAMOLOVersicherung.AMAVEVersicherungID.ToString());

                      _controlInstitutionID.UVGLAA.Add(_controlUVGLAA);
                   }
                }
             }

             #endregion

             #region UVGZLAAC

             if (pViewgenDomaeneAufbereiten.DomaeneUVGZAufbereiten)
             {
                _listAMAMOLOVersicherung =
                    new List<AMAMOLOVersicherung>(
                        _listAMAMOLOVersicherungFull
                            .Where(w => w.AMAVEVersicherungsArt == 4));

                if (_listAMAMOLOVersicherung != null)
                {
                   _controlInstitutionID.UVGZLAAC = new List<BaseCustomerIdentificationMultiType>();
                   foreach (AMAMOLOVersicherung _oAMAMOLOVersicherung in _listAMAMOLOVersicherung)
                   {
                      BaseCustomerIdentificationMultiType _controlUVGZLAAC = new();
                      _controlUVGZLAAC.InsuranceID = _oAMAMOLOVersicherung.AMAVEVersichererNr;
                      _controlUVGZLAAC.InsuranceCompanyName = _oAMAMOLOVersicherung.AMAVEName;
                      _controlUVGZLAAC.CustomerIdentity = _oAMAMOLOVersicherung.AMAVEKundenNr;
                      _controlUVGZLAAC.ContractIdentity = _oAMAMOLOVersicherung.AMAVEVertragsNr;
                      _controlUVGZLAAC.institutionID = AOLOViewgenShared.IDRefConcat(_oAMAMOLOVersicherung.AMAVEVersicherungID.ToString());

                      _controlInstitutionID.UVGZLAAC.Add(_controlUVGZLAAC);
                   }
                }
             }

             #endregion

             #region KTGAMC

             if (pViewgenDomaeneAufbereiten.DomaeneKTGAufbereiten)
             {
                 _listAMAMOLOVersicherung =
                    new List<AMAMOLOVersicherung>(
                        _listAMAMOLOVersicherungFull
                            .Where(w => w.AMAVEVersicherungsArt == 5));

                if (_listAMAMOLOVersicherung != null)
                {
                   _controlInstitutionID.KTGAMC = new List<BaseCustomerIdentificationMultiType>();
                   foreach (AMAMOLOVersicherung _oAMAMOLOVersicherung in _listAMAMOLOVersicherung)
                   {
                      BaseCustomerIdentificationMultiType _controlKTGAMC = new();
                      _controlKTGAMC.InsuranceID = _oAMAMOLOVersicherung.AMAVEVersichererNr;
                      _controlKTGAMC.InsuranceCompanyName = _oAMAMOLOVersicherung.AMAVEName;
                      _controlKTGAMC.CustomerIdentity = _oAMAMOLOVersicherung.AMAVEKundenNr;
                      _controlKTGAMC.ContractIdentity = _oAMAMOLOVersicherung.AMAVEVertragsNr;
                      _controlKTGAMC.institutionID = AOLOViewgenShared.IDRefConcat(_oAMAMOLOVersicherung.AMAVEVersicherungID.ToString());

                      _controlInstitutionID.KTGAMC.Add(_controlKTGAMC);
                   }
                }
             }

             #endregion

             #region FAKCAF

             if (pViewgenDomaeneAufbereiten.DomaeneFAKAufbereiten)
             {
                 // FAK uses code 2 and mirrors the AHV mapping of branch, member and optional sub
                 // number, but without the insurance control objects.
                 _listAMAMOLOVersicherung =
                    new List<AMAMOLOVersicherung>(
                        _listAMAMOLOVersicherungFull
                            .Where(w => w.AMAVEVersicherungsArt == 2));

                if (_listAMAMOLOVersicherung != null)
                {
                   _controlInstitutionID.FAKCAF = new List<FAKCAFCustomerIdentificationType>();
                   foreach (AMAMOLOVersicherung _oAMAMOLOVersicherung in _listAMAMOLOVersicherung)
                   {
                      FAKCAFCustomerIdentificationType _controlFAKCAF = new();
                      _controlFAKCAF.FAKCAFBranchNumber = _oAMAMOLOVersicherung.AMAVEVersichererNr;
                      _controlFAKCAF.FAKCAFCustomerNumber = _oAMAMOLOVersicherung.AMAVEMitgliedNr;
                      if (!string.IsNullOrEmpty(_oAMAMOLOVersicherung.AMAVESubNr))
                      {
                         _controlFAKCAF.FAKCAFSubNumber = _oAMAMOLOVersicherung.AMAVESubNr;
                      }
                      _controlFAKCAF.institutionID = AOLOViewgenShared.IDRefConcat(_oAMAMOLOVersicherung.AMAVEVersicherungID.ToString());

                      _controlInstitutionID.FAKCAF.Add(_controlFAKCAF);
                   }
                }
             }

             #endregion

             #region TaxAtSource

             if (pViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten)
             {
                 // Entries are built in a local list and assigned to TaxAtSource only after the
                 // loop, so the canton filter below can drop some of them.
                 List<TaxAtSourceCustomerIdentificationType> _listTaxAtSourceCustomerIdentificationType = new();

                 // Canton rows come from their own table rather than from the insurance list, so
                 // this region does not depend on AMAVEVersicherungsArt.
                 List<AMAMOLOMandantQST> _listAMAMOLOMandantQST =
                     new List<AMAMOLOMandantQST>(
                         AMADBLOMandantQST
                             .SelectAll(
                                 pContextMandantLohn,
                                 pKalenderJahr));

                if (_listAMAMOLOMandantQST != null)
                {
                   foreach (AMAMOLOMandantQST _oMandatQST in _listAMAMOLOMandantQST)
                   {
                      TaxAtSourceCustomerIdentificationType _controlTaxAtSource = new();
                      // CantonID is looked up from the canton code by GetAdressKanton, while
                      // institutionID is built from the same code by IDRefQSTKantonConcat.
                      _controlTaxAtSource.CantonID = GetAdressKanton(_oMandatQST.AMAMQQSTKantonCD);
                      _controlTaxAtSource.CustomerIdentity = _oMandatQST.AMAMQQSTID;
                      if (!string.IsNullOrEmpty(_oMandatQST.AMAMQBuchungskreis))
                      {
                         _controlTaxAtSource.PayrollUnit = _oMandatQST.AMAMQBuchungskreis;
                      }
                      _controlTaxAtSource.institutionID = AOLOViewgenShared.IDRefQSTKantonConcat(_oMandatQST.AMAMQQSTKantonCD.ToString());

                      // A null or empty pListQSTKantoneMitDaten keeps every canton row. Otherwise
                      // a row is kept only if the list holds a string equal to its institutionID.
                      // For example, with three canton rows and a list naming one of their IDs,
                      // one entry is added. Rows sharing a canton code share an ID, so they are
                      // all kept or all dropped.
                      if (pListQSTKantoneMitDaten != null &&
                          pListQSTKantoneMitDaten.Count > 0)
                      {
                          if (!string.IsNullOrEmpty(
                              pListQSTKantoneMitDaten
                                  .Where(w => w == _controlTaxAtSource.institutionID)
                                  .FirstOrDefault()))
                          {
                              _listTaxAtSourceCustomerIdentificationType.Add(_controlTaxAtSource);
                          }
                      }
                      else
                      {
                          _listTaxAtSourceCustomerIdentificationType.Add(_controlTaxAtSource);
                      }
                   }

                   _controlInstitutionID.TaxAtSource = _listTaxAtSourceCustomerIdentificationType;
                }
             }

             #endregion
          }
       }
       catch (Exception exc)
       {
          // Only the base exception is logged. Abbruch is set, but no message is added to
          // ListMessages on this path.
          AALGlobalLog.Write(
              TraceLevel.Error, exc.GetBaseException().ToString(),
              false, string.Empty);
          _oAALTestGetCompanyInstitutions.Verarbeitung.Abbruch = true;
       }

       // Runs after both success and a caught failure, so partial lists from regions that finished
       // before an exception are returned.
       _oAALTestGetCompanyInstitutions.Institutions = _controlInstitutionID;

       return _oAALTestGetCompanyInstitutions;
    }

    #endregion
}
