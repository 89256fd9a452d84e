/*
 * Builds the customer identification block that lists a company's insurance and withholding-tax
 * institutions for one calendar year. It reads all insurance records of the mandant for that year
 * once. Then, for each domain whose flag is set, it filters them by insurance type code and maps
 * each record into an array on a single CustomerIdentificationType. Withholding-tax entries come
 * from a separate table and can be restricted to a given list of cantons. Any exception is logged,
 * and whatever was filled before it is still returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Web;
using System.Xml.Serialization;

using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using GalneLor.Lohn.Version_4;
using GalneLor.Report;
using CommunityToolkit.Mvvm.ComponentModel;

using Brirelio.Elm.Viewgen.Shared;
using Brirelio.Elm.Viewgen.Plugin.Report.Qst;
using Brirelio.Elm.Viewgen.Plugin.Report.Ahv;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvg;
using Brirelio.Elm.Viewgen.Plugin.Report.Uvgz;
using Brirelio.Elm.Viewgen.Plugin.Report.Ktg;

using GalneLor.Lohn.Viewgen.Shared;

namespace GalneLor.Lohn.ELM.V4
{
	public static partial class AOLOViewgen
	{
		/// <summary>
		/// Returns a wrapper whose Verarbeitung carries the abort flag and messages, and whose
		/// Institutions is always assigned, even after a read failure or when no domain flag is
		/// set. Sections whose flag is false leave their array unassigned rather than empty.
		/// </summary>
		public static AALTestGetCompanyInstitutions GetCompanyInstitutions(AOMandantLohnContextCore pContextMandantLohn, int pKalenderJahr, AALStrukViewgenDomaeneAufbereiten pViewgenDomaeneAufbereiten, List<string> pListQSTKantoneMitDaten)
		{
			AALTestGetCompanyInstitutions result = new AALTestGetCompanyInstitutions();
			CustomerIdentificationType objBrirelioAnnMasResp = new CustomerIdentificationType();
			List<AMAMOLOVersicherung> listVers = null;
			// iVersIndex is shared by all sections and reset to 0 before each loop. Each section's
			// array is sized exactly to its filtered list and filled by position.
			Int32 iVersIndex = 0;

			try
			{
				//Versicherungen einlesen
				List<AMAMOLOVersicherung> listTmpVers = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAll(pContextMandantLohn, pKalenderJahr));
				if (listTmpVers == null)
				{	//Abbruch...
					// Abort is flagged and no section is built, but Institutions is still set to
					// the empty identification object below.
					result.Verarbeitung.Abbruch = true;
					String strMessage = String.Format("Fehler bei der Aufbereitung des Company-Institutions XML: Keine Versicherung auf der Datenbank vorhanden.");
					result.Verarbeitung.ListMessages.Add(strMessage);
				}
				else
				{
					#region AHVLOV
					// Either AHV/ALV flag builds the same section. The EMA variant is not treated
					// differently here.
					if (pViewgenDomaeneAufbereiten.DomaeneAHVALVAufbereiten || pViewgenDomaeneAufbereiten.DomaeneAHVALV_EMAAufbereiten)
					{
						//nur AHV / ALV
						listVers = new List<AMAMOLOVersicherung>(listTmpVers.Where(w => w.AMAVEVersicherungsArt == 1));
						if (listVers != null)
						{
							// The array length equals the number of records with type code 1. For
							// example, three such records give slots 0 to 2, and no matches give a
							// zero-length array.
							objBrirelioAnnMasResp.AHVAVS = new AHVAVSCustomerIdentificationType[listVers.Count];
							iVersIndex = 0;
							foreach (AMAMOLOVersicherung objVers in listVers)
							{
								AHVAVSCustomerIdentificationType objTmpLA = new AHVAVSCustomerIdentificationType();

								objTmpLA.AKCCBranchNumber = objVers.AMAVEVersichererNr;
								objTmpLA.AKCCCustomerNumber = objVers.AMAVEMitgliedNr;
								// The sub number is copied only when it is non-empty, so an empty
								// database value leaves AKCCSubNumber unassigned instead of
								// setting it to an empty string.
								if (!String.IsNullOrEmpty(objVers.AMAVESubNr))
								{
									objTmpLA.AKCCSubNumber = objVers.AMAVESubNr;
								}
								// institutionID is derived from the record's ID through
								// IDRefConcat, the same helper the UVG, UVGZ, KTG and FAK sections
								// use.
								objTmpLA.institutionID = AOLOViewgenShared.IDRefConcat(objVers.AMAVEVersicherungID.ToString());
								objBrirelioAnnMasResp.AHVAVS[iVersIndex] = objTmpLA;
								iVersIndex++;
							}
						}
					}
					#endregion
					#region UVG
					if (pViewgenDomaeneAufbereiten.DomaeneUVGAufbereiten)
					{
						// The UVG, UVGZ and KTG sections map the same four fields into
						// GenericCustomerIdentificationMultiType. They differ only in the type
						// code filtered (3, 4, 5) and the target array.
						listVers = new List<AMAMOLOVersicherung>(listTmpVers.Where(w => w.AMAVEVersicherungsArt == 3));
						if (listVers != null)
						{
							objBrirelioAnnMasResp.UVGLAA = new GenericCustomerIdentificationMultiType[listVers.Count];
							iVersIndex = 0;
							foreach (AMAMOLOVersicherung objVers in listVers)
							{
								GenericCustomerIdentificationMultiType objTmpLA = new GenericCustomerIdentificationMultiType();

								objTmpLA.InsuranceID = objVers.AMAVEVersichererNr;
								objTmpLA.InsuranceCompanyName = objVers.AMAVEName;
								objTmpLA.CustomerIdentity = objVers.AMAVEKundenNr;
								objTmpLA.ContractIdentity = objVers.AMAVEVertragsNr;
								objTmpLA.institutionID = AOLOViewgenShared.IDRefConcat(objVers.AMAVEVersicherungID.ToString());
								objBrirelioAnnMasResp.UVGLAA[iVersIndex] = objTmpLA;
								iVersIndex++;
							}
						}
					}
					#endregion
					#region UVGZ
					if (pViewgenDomaeneAufbereiten.DomaeneUVGZAufbereiten)
					{
						//nur UVGZ
						listVers = new List<AMAMOLOVersicherung>(listTmpVers.Where(w => w.AMAVEVersicherungsArt == 4));
						if (listVers != null)
						{
							objBrirelioAnnMasResp.UVGZLAAC = new GenericCustomerIdentificationMultiType[listVers.Count];
							iVersIndex = 0;
							foreach (AMAMOLOVersicherung objVers in listVers)
							{
								GenericCustomerIdentificationMultiType objTmpLA = new GenericCustomerIdentificationMultiType();

								objTmpLA.InsuranceID = objVers.AMAVEVersichererNr;
								objTmpLA.InsuranceCompanyName = objVers.AMAVEName;
								objTmpLA.CustomerIdentity = objVers.AMAVEKundenNr;
								objTmpLA.ContractIdentity = objVers.AMAVEVertragsNr;
								objTmpLA.institutionID = AOLOViewgenShared.IDRefConcat(objVers.AMAVEVersicherungID.ToString());
								objBrirelioAnnMasResp.UVGZLAAC[iVersIndex] = objTmpLA;
								iVersIndex++;
							}
						}
					}
					#endregion
					#region KTG
					if (pViewgenDomaeneAufbereiten.DomaeneKTGAufbereiten)
					{
						listVers = new List<AMAMOLOVersicherung>(listTmpVers.Where(w => w.AMAVEVersicherungsArt == 5));
						if (listVers != null)
						{
							objBrirelioAnnMasResp.KTGAMC = new GenericCustomerIdentificationMultiType[listVers.Count];
							iVersIndex = 0;
							foreach (AMAMOLOVersicherung objVers in listVers)
							{
								GenericCustomerIdentificationMultiType objTmpLA = new GenericCustomerIdentificationMultiType();

								objTmpLA.InsuranceID = objVers.AMAVEVersichererNr;
								objTmpLA.InsuranceCompanyName = objVers.AMAVEName;
								objTmpLA.CustomerIdentity = objVers.AMAVEKundenNr;
								objTmpLA.ContractIdentity = objVers.AMAVEVertragsNr;
								objTmpLA.institutionID = AOLOViewgenShared.IDRefConcat(objVers.AMAVEVersicherungID.ToString());
								objBrirelioAnnMasResp.KTGAMC[iVersIndex] = objTmpLA;
								iVersIndex++;
							}
						}
					}
					#endregion
					#region FAK
					if (pViewgenDomaeneAufbereiten.DomaeneFAKAufbereiten)
					{
						// FAK follows the AHV/ALV mapping, with branch, member and optional sub
						// number, but filters type code 2 and fills FAKCAF.
						listVers = new List<AMAMOLOVersicherung>(listTmpVers.Where(w => w.AMAVEVersicherungsArt == 2));
						if (listVers != null)
						{
							objBrirelioAnnMasResp.FAKCAF = new FAKCAFCustomerIdentificationType[listVers.Count];
							iVersIndex = 0;
							foreach (AMAMOLOVersicherung objVers in listVers)
							{
								FAKCAFCustomerIdentificationType objTmpLA = new FAKCAFCustomerIdentificationType();

								objTmpLA.FAKCAFBranchNumber = objVers.AMAVEVersichererNr;
								objTmpLA.FAKCAFCustomerNumber = objVers.AMAVEMitgliedNr;
								if (!String.IsNullOrEmpty(objVers.AMAVESubNr))
								{
									objTmpLA.FAKCAFSubNumber = objVers.AMAVESubNr;
								}
								objTmpLA.institutionID = AOLOViewgenShared.IDRefConcat(objVers.AMAVEVersicherungID.ToString());
								objBrirelioAnnMasResp.FAKCAF[iVersIndex] = objTmpLA;
								iVersIndex++;
							}
						}
					}
					#endregion
					#region QST
					if (pViewgenDomaeneAufbereiten.DomaeneQSTAufbereiten)
					{
						// QST entries go into a list first because the canton filter below can
						// drop records, so the final count is only known after the loop.
						List<TaxAtSourceCustomerIdentificationType> listTmpQSTControl = new List<TaxAtSourceCustomerIdentificationType>();
						List<AMAMOLOMandantQST> listQST = new List<AMAMOLOMandantQST>(AMADBLOMandantQST.SelectAll(pContextMandantLohn, pKalenderJahr));
						if (listQST != null)
						{
							foreach (AMAMOLOMandantQST objQST in listQST)
							{
								TaxAtSourceCustomerIdentificationType objTmpQSTControl = new TaxAtSourceCustomerIdentificationType();
								// CantonID is converted through GetAdressKanton, while
								// institutionID is built from the raw canton code through
								// IDRefQSTKantonConcat.
								objTmpQSTControl.CantonID = GetAdressKanton(objQST.AMAMQQSTKantonCD);
								objTmpQSTControl.CustomerIdentity = objQST.AMAMQQSTID;
								if (!String.IsNullOrEmpty(objQST.AMAMQBuchungskreis))
								{
									objTmpQSTControl.PayrollUnit = objQST.AMAMQBuchungskreis;
								}
								objTmpQSTControl.institutionID = AOLOViewgenShared.IDRefQSTKantonConcat(objQST.AMAMQQSTKantonCD.ToString());
								// With a null or empty canton list, every QST record is kept.
								// Otherwise a record is kept only if its institutionID, as the
								// concatenated reference string rather than the raw canton code,
								// appears in the list.
								if (pListQSTKantoneMitDaten != null && pListQSTKantoneMitDaten.Count > 0)
								{
									if (!String.IsNullOrEmpty(pListQSTKantoneMitDaten.Where(w => w == objTmpQSTControl.institutionID).FirstOrDefault()))
									{
										listTmpQSTControl.Add(objTmpQSTControl);
									}
								}
								else
								{
									listTmpQSTControl.Add(objTmpQSTControl);
								}
							}
							// If the canton filter removes every record, TaxAtSource becomes an
							// empty array rather than staying unassigned.
							objBrirelioAnnMasResp.TaxAtSource = listTmpQSTControl.ToArray();
						}
					}
					#endregion
				}
			}
			catch (Exception exc)
			{
				// Only the base exception is logged, and no abort flag or message is set. The
				// caller therefore gets the sections filled before the failure with no sign of the
				// error in the result.
				AALGlobalLog.Write(TraceLevel.Error, exc.GetBaseException().ToString(), false, "");
			}
			// This assignment runs on every path, including abort and exception.
			result.Institutions = objBrirelioAnnMasResp;
			return result;
		}
	}
}
