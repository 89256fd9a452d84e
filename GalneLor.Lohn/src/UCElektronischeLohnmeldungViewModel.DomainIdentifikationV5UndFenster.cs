/*
 * Part of the view model for the electronic payroll report screen. It builds the version 5 domain
 * identification that tells a receiving institution which key, password and customer data a
 * transmission carries, and maps canton codes to the version 4 and version 5 canton enums. Its
 * dialog launchers follow one sequence: dim the main module, open a modal window owned by the main
 * window, hand it its start data, clean up after it closes, and restore full opacity. On load, the
 * view model subscribes to messenger notifications, sets the read-only flag, and loads reports
 * only if none are held yet. A business-year change reloads the list and the title.
 */
#nullable disable

using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace GalneLor.Lohn
{
    public partial class UCElektronischeLohnmeldungViewModel : ObservableRecipient, IAOCleanup
    {
        #region Methods

        /// <summary>
        /// Builds the identification for one job institution, choosing the concrete identification
        /// type from the institution's insurance kind, 1 to 9. If the input is null, or the kind is
        /// outside 1 to 9, the returned object is empty with no Item set. Any exception is logged
        /// and swallowed, so callers always get an object back, possibly only partly filled. For
        /// example, kind 5 yields a KTGAMC identification whose Item holds the key, the password
        /// and the insurer block.
        /// </summary>
        private GalneLor.Lohn.Version_5_1.DomainIdentificationType GetDomainIdentifikationV5(AOTransStrukELMJobInstitution pTransmitterInstitution)
        {
            // Created before the try so that the catch and the unmatched-kind path still return a
            // non-null object.
            var mRetourOBJ = new GalneLor.Lohn.Version_5_1.DomainIdentificationType();

            try
            {
                if (pTransmitterInstitution != null)
                {
                    // The case values are the only link between the stored insurance kind and the
                    // identification type, so a new kind needs a new case here.
                    switch (pTransmitterInstitution.TransmitterJobInstitution.AMATIVersicherungsArt)
                    {
                        // AHV - Sozialversicherung
                        case 1:
                            var mIdentificationAHVAVS = new GalneLor.Lohn.Version_5_1.AHVAVSIdentificationType();
                            // Every case copies the same release key and password. Only the
                            // Institution block differs between the kinds.
                            mIdentificationAHVAVS.Key = pTransmitterInstitution.FreigabeKey;
                            mIdentificationAHVAVS.Password = pTransmitterInstitution.FreigabePasswort;

                            // Without an insurer record the Institution block stays null, and only
                            // the key and password are sent.
                            if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                            {
                                mIdentificationAHVAVS.Institution = new GalneLor.Lohn.Version_5_1.AHVAVSCustomerIdentificationConsumerType();
                                mIdentificationAHVAVS.Institution.AKCCBranchNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                                // The sub number is assigned only when it has text, so an empty
                                // sub number leaves the element at its default instead of sending
                                // an empty string.
                                if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVESubNr))
                                    mIdentificationAHVAVS.Institution.AKCCSubNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVESubNr;
                                mIdentificationAHVAVS.Institution.AKCCCustomerNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEMitgliedNr;
                            }

                            // Item and ItemElementName are set as a pair: ItemElementName names
                            // which choice Item holds, and a mismatch between them would describe
                            // the object wrongly.
                            mRetourOBJ.Item = mIdentificationAHVAVS;
                            // The choice enum comes from the Brirelio _20200220 namespace, while
                            // the item types come from Version_5_1, so both must stay on the same
                            // schema generation.
                            mRetourOBJ.ItemElementName = Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.AHVAVSIdentification;
                            break;
                        // FAK - Familienausgleichskasse
                        case 2:
                            var mIdentificationFAKCAF = new GalneLor.Lohn.Version_5_1.FAKCAFIdentificationType();
                            mIdentificationFAKCAF.Key = pTransmitterInstitution.FreigabeKey;
                            mIdentificationFAKCAF.Password = pTransmitterInstitution.FreigabePasswort;
                            if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                            {
                                mIdentificationFAKCAF.Institution = new GalneLor.Lohn.Version_5_1.FAKCAFCustomerIdentificationConsumerType();
                                mIdentificationFAKCAF.Institution.FAKCAFBranchNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                                if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVESubNr))
                                    mIdentificationFAKCAF.Institution.FAKCAFSubNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVESubNr;
                                mIdentificationFAKCAF.Institution.FAKCAFCustomerNumber = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEMitgliedNr;
                            }

                            mRetourOBJ.Item = mIdentificationFAKCAF;
                            mRetourOBJ.ItemElementName = Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.FAKCAFIdentification;
                            break;
                        // UVG - Unfallversicherungsgesetz
                        case 3:
                            // Kinds 3 to 6 share BaseCustomerIdentificationMultiConsumerType,
                            // filling insurer ID, company name and contract number, plus the
                            // customer number when it is present.
                            var mIdentificationUVGLAA = new GalneLor.Lohn.Version_5_1.UVGLAAIdentificationType();
                            mIdentificationUVGLAA.Key = pTransmitterInstitution.FreigabeKey;
                            mIdentificationUVGLAA.Password = pTransmitterInstitution.FreigabePasswort;
                            if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                            {
                                mIdentificationUVGLAA.Institution = new GalneLor.Lohn.Version_5_1.BaseCustomerIdentificationMultiConsumerType();
                                mIdentificationUVGLAA.Institution.InsuranceID = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                                mIdentificationUVGLAA.Institution.InsuranceCompanyName = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEName;
                                mIdentificationUVGLAA.Institution.ContractIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVertragsNr;
                                // CustomerIdentity is optional here and follows the same non-empty
                                // rule as the sub number above.
                                if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr))
                                    mIdentificationUVGLAA.Institution.CustomerIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr;
                            }
                            mRetourOBJ.Item = mIdentificationUVGLAA;
                            mRetourOBJ.ItemElementName = Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.UVGLAAIdentification;
                            break;
                        // UVGZ - Unfallversicherungsgesetz
                        case 4:
                            var mIdentificationUVGZLAAC = new GalneLor.Lohn.Version_5_1.UVGZLAACIdentificationType();
                            mIdentificationUVGZLAAC.Key = pTransmitterInstitution.FreigabeKey;
                            mIdentificationUVGZLAAC.Password = pTransmitterInstitution.FreigabePasswort;
                            if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                            {
                                mIdentificationUVGZLAAC.Institution = new GalneLor.Lohn.Version_5_1.BaseCustomerIdentificationMultiConsumerType();
                                mIdentificationUVGZLAAC.Institution.InsuranceID = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                                mIdentificationUVGZLAAC.Institution.InsuranceCompanyName = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEName;
                                mIdentificationUVGZLAAC.Institution.ContractIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVertragsNr;
                                if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr))
                                    mIdentificationUVGZLAAC.Institution.CustomerIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr;
                            }
                            mRetourOBJ.Item = mIdentificationUVGZLAAC;
                            mRetourOBJ.ItemElementName = Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.UVGZLAACIdentification;
                            break;
                        // KTG - Krankentaggeldversicherung
                        case 5:
                            var mIdentificationKTGAMC = new GalneLor.Lohn.Version_5_1.KTGAMCIdentificationType();
                            mIdentificationKTGAMC.Key = pTransmitterInstitution.FreigabeKey;
                            mIdentificationKTGAMC.Password = pTransmitterInstitution.FreigabePasswort;
                            if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                            {
                                mIdentificationKTGAMC.Institution = new GalneLor.Lohn.Version_5_1.BaseCustomerIdentificationMultiConsumerType();
                                mIdentificationKTGAMC.Institution.InsuranceID = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                                mIdentificationKTGAMC.Institution.InsuranceCompanyName = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEName;
                                mIdentificationKTGAMC.Institution.ContractIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVertragsNr;
                                if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr))
                                    mIdentificationKTGAMC.Institution.CustomerIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr;
                            }
                            mRetourOBJ.Item = mIdentificationKTGAMC;
                            mRetourOBJ.ItemElementName = Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.KTGAMCIdentification;
                            break;
                        // BVG - Berufliche Vorsorge
                        case 6:
                            var mIdentificationBVGLPP = new GalneLor.Lohn.Version_5_1.BVGLPPIdentificationType();
                            mIdentificationBVGLPP.Key = pTransmitterInstitution.FreigabeKey;
                            mIdentificationBVGLPP.Password = pTransmitterInstitution.FreigabePasswort;
                            if (pTransmitterInstitution.TransmitterJobInstitution != null && pTransmitterInstitution.TransmitterJobInstitution.Versicherung != null)
                            {
                                mIdentificationBVGLPP.Institution = new GalneLor.Lohn.Version_5_1.BaseCustomerIdentificationMultiConsumerType();
                                mIdentificationBVGLPP.Institution.InsuranceID = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVersichererNr;
                                mIdentificationBVGLPP.Institution.InsuranceCompanyName = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEName;
                                mIdentificationBVGLPP.Institution.ContractIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEVertragsNr;
                                if (!string.IsNullOrEmpty(pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr))
                                    mIdentificationBVGLPP.Institution.CustomerIdentity = pTransmitterInstitution.TransmitterJobInstitution.Versicherung.AMAVEKundenNr;
                            }
                            mRetourOBJ.Item = mIdentificationBVGLPP;
                            mRetourOBJ.ItemElementName = Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.BVGLPPIdentification;
                            break;
                        // Steuerverwaltung
                        case 7:
                            var mIdentificationTax = new GalneLor.Lohn.Version_5_1.TaxIdentificationType();
                            mIdentificationTax.Key = pTransmitterInstitution.FreigabeKey;
                            mIdentificationTax.Password = pTransmitterInstitution.FreigabePasswort;
                            // Tax identification carries no insurer data. It sends only the
                            // canton, mapped from the job institution's canton code.
                            if (pTransmitterInstitution.TransmitterJobInstitution != null)
                            {
                                mIdentificationTax.Institution = new GalneLor.Lohn.Version_5_1.TaxCustomerIdentificationConsumerType();
                                // An unknown canton code does not fail here: GetKantonV5 returns
                                // the enum's default value instead.
                                mIdentificationTax.Institution.CantonID = GetKantonV5(pTransmitterInstitution.TransmitterJobInstitution.AMATIKanton);
                            }
                            mRetourOBJ.Item = mIdentificationTax;
                            mRetourOBJ.ItemElementName = Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.TaxIdentification;
                            break;
                        case 8:
                            // Kind 8 has no Institution block at all, only key and password in the
                            // base request type.
                            var mIdentificationStatistic = new GalneLor.Lohn.Version_5_1.RequestIdentificationBaseType();
                            mIdentificationStatistic.Key = pTransmitterInstitution.FreigabeKey;
                            mIdentificationStatistic.Password = pTransmitterInstitution.FreigabePasswort;
                            mRetourOBJ.Item = mIdentificationStatistic;
                            mRetourOBJ.ItemElementName = Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.StatisticIdentification;
                            break;
                        // QST - Quellensteuer
                        case 9:
                            var mIdentificationTaxAtSource = new GalneLor.Lohn.Version_5_1.TaxAtSourceIdentificationType();
                            mIdentificationTaxAtSource.Key = pTransmitterInstitution.FreigabeKey;
                            mIdentificationTaxAtSource.Password = pTransmitterInstitution.FreigabePasswort;
                            if (pTransmitterInstitution.TransmitterJobInstitution != null)
                            {
                                // Withholding tax needs the canton plus the client's withholding
                                // tax ID for that year and canton, which is read from the client
                                // database.
                                mIdentificationTaxAtSource.Institution = new GalneLor.Lohn.Version_5_1.TaxAtSourceCustomerIdentificationConsumerType();
                                mIdentificationTaxAtSource.Institution.CantonID = GetKantonV5(pTransmitterInstitution.TransmitterJobInstitution.AMATIKanton);
                                // A new database context is opened for each call and disposed by
                                // the using block, so repeated calls each pay for a connection.
                                using (var mAOMandantLohnContextCore = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                                {
                                    AOMandantLohnContextCore.CheckDbConnectionOpen(mAOMandantLohnContextCore);
                                    // The lookup key is the job's year and canton code. For
                                    // example, year 2023 with the canton code of the job
                                    // institution selects that single client record.
                                    var mAMAMOLOMandantQST = AMADBLOMandantQST.SelectOne(mAOMandantLohnContextCore, new AMAMOLOMandantQST { AMAKJJahr = pTransmitterInstitution.TransmitterJobInstitution.AMAKJJahr, AMAMQQSTKantonCD = pTransmitterInstitution.TransmitterJobInstitution.AMATIKanton });
                                    // With no matching record, CustomerIdentity and PayrollUnit
                                    // stay unset and the identification is still returned.
                                    if (mAMAMOLOMandantQST != null)
                                    {
                                        mIdentificationTaxAtSource.Institution.CustomerIdentity = mAMAMOLOMandantQST.AMAMQQSTID;
                                        // The payroll unit is optional and copied only when the
                                        // stored value has text.
                                        if (!string.IsNullOrEmpty(mAMAMOLOMandantQST.AMAMQBuchungskreis))
                                            mIdentificationTaxAtSource.Institution.PayrollUnit = mAMAMOLOMandantQST.AMAMQBuchungskreis;
                                    }
                                }
                            }
                            mRetourOBJ.Item = mIdentificationTaxAtSource;
                            mRetourOBJ.ItemElementName = Brirelio.Transmitter._20200220.Reference.ItemChoiceType11.TaxAtSourceIdentification;
                            break;
                    }
                }
            }
            catch (Exception bE)
            {
                // GetBaseException logs the innermost cause, such as a database error wrapped by
                // the context.
                AALGlobalLog.Write(TraceLevel.Error, bE.GetBaseException().ToString());
            }
            return mRetourOBJ;
        }

        /// <summary>
        /// Maps a canton code to the version 4 canton enum by comparing each member's name with the
        /// code.
        /// </summary>
        private static Brirelio.Transmitter._20130514.Reference.CantonAddressType GetKantonV4(string pKantonCD)
        {
            // Starts at the enum's default, its zero value, which is returned when no member name
            // matches or the code is null.
            Brirelio.Transmitter._20130514.Reference.CantonAddressType mRetourWert = default(Brirelio.Transmitter._20130514.Reference.CantonAddressType);
            // The comparison is ordinal and case-sensitive, so a code differing only in letter
            // case from a member name does not match.
            foreach (var mKanton in Enum.GetValues(typeof(Brirelio.Transmitter._20130514.Reference.CantonAddressType)).Cast<Brirelio.Transmitter._20130514.Reference.CantonAddressType>())
                if (mKanton.ToString() == pKantonCD)
                {
                    mRetourWert = mKanton;
                    break;
                }
            return mRetourWert;
        }

        /// <summary>
        /// Same lookup as GetKantonV4, but against the version 5 enum used by
        /// GetDomainIdentifikationV5.
        /// </summary>
        private static Brirelio.Transmitter._20200220.Reference.CantonAddressType GetKantonV5(string pKantonCD)
        {
            Brirelio.Transmitter._20200220.Reference.CantonAddressType mRetourWert = default(Brirelio.Transmitter._20200220.Reference.CantonAddressType);
            foreach (var mKanton in Enum.GetValues(typeof(Brirelio.Transmitter._20200220.Reference.CantonAddressType)).Cast<Brirelio.Transmitter._20200220.Reference.CantonAddressType>())
                if (mKanton.ToString() == pKantonCD)
                {
                    mRetourWert = mKanton;
                    break;
                }

            return mRetourWert;
        }

        /// <summary>
        /// Opens the modal dialog that sends reports for one job header and one institution of the
        /// given report type. It returns only after the dialog closes.
        /// </summary>
        private void StartJahreslohnmeldungMeldungen(AOTransStrukELMJobKopf pELMJobKopf, AOTransStrukELMJobInstitution pELMJobInstitution, AMAMOLOTransmitterJobKopfMeldung.AMAMOEnumTransmitterMeldungsTyp pMeldungsTyp)
        {
            try
            {
                // Dims the main module with the current opacity value while the dialog is open.
                // The finally block always restores full opacity.
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                var view = new WITransmitterMeldungenView();
                WITransmitterMeldungenViewModel viewModel;
                // The view may create its own view model. It is reused only when its type matches
                // exactly; otherwise a new one replaces it.
                if (view.DataContext != null && view.DataContext.GetType() == typeof(WITransmitterMeldungenViewModel))
                    viewModel = (WITransmitterMeldungenViewModel)view.DataContext;
                else
                {
                    viewModel = new WITransmitterMeldungenViewModel();
                    view.DataContext = viewModel;
                }

                // The start values are set before ShowDialog because ShowDialog blocks until the
                // window closes, so anything assigned later would come too late for the dialog.
                viewModel.StartELMJobKopf = pELMJobKopf;
                viewModel.StartELMJobInstitution = pELMJobInstitution;
                viewModel.StartMeldungsTyp = pMeldungsTyp;
                // Owning the window by the main window keeps it in front of the application and
                // centers it there.
                view.Owner = Application.Current.MainWindow;
                view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // The view model gets its own window so it can close the dialog itself.
                viewModel.StartOwnerWindow = view;
                view.ShowDialog();

                (view as IAOCleanup)?.AOCleanup();
                viewModel = null;
                view = null;
            }
            catch (Exception mException)
            {
                AALGlobalLog.Write(TraceLevel.Error, mException.GetBaseException().ToString());
            }
            finally
            {
                // Runs even after an exception, so the main module is never left dimmed.
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        /// <summary>
        /// Opens the release dialog for one institution and returns the dialog result the view
        /// model reports when it closes.
        /// </summary>
        private bool StartFreigabe(AOTransStrukELMJobInstitution pELMJobInstitution)
        {
            // Starts as false, so an exception before the result is read makes the method return
            // false.
            bool? mRetourWert = false;
            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                var view = new WIELMFreigabeView();
                WIELMFreigabeViewModel viewModel;
                if (view.DataContext != null && view.DataContext.GetType() == typeof(WIELMFreigabeViewModel))
                    viewModel = (WIELMFreigabeViewModel)view.DataContext;
                else
                {
                    viewModel = new WIELMFreigabeViewModel();
                    view.DataContext = viewModel;
                }

                viewModel.StartELMJobInstitution = pELMJobInstitution;
                view.Owner = Application.Current.MainWindow;
                view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                viewModel.StartOwnerWindow = view;
                view.ShowDialog();
                // The result is taken from the view model, not the window, after ShowDialog has
                // returned.
                mRetourWert = viewModel.DialogResult;

                (view as IAOCleanup)?.AOCleanup();
                viewModel = null;
                view = null;
            }
            catch (Exception mException)
            {
                AALGlobalLog.Write(TraceLevel.Error, mException.GetBaseException().ToString());
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
            // The nullable result is converted to a plain bool for the caller.
            return (bool)mRetourWert;
        }

        /// <summary>
        /// Opens the receipt dialog of one institution.
        /// </summary>
        private void StartQuittung(AOTransStrukELMJobInstitution pELMJobInstitution)
        {
            try
            {
                // Same dim-and-restore sequence as the other dialogs.
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                WIELMQuittungView view = new WIELMQuittungView();
                // The pattern match reuses the view's own data context when it is a
                // WIELMQuittungViewModel, including subclasses, unlike the exact type check used
                // by the other launchers.
                if (view.DataContext is not WIELMQuittungViewModel viewModel)
                {
                    viewModel = new WIELMQuittungViewModel();
                    view.DataContext = viewModel;
                }

                viewModel.StartELMJobInstitution = pELMJobInstitution;
                view.Owner = Application.Current.MainWindow;
                view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                viewModel.StartOwnerWindow = view;
                view.ShowDialog();
                // Cleanup is called on the view model here, not on the view as in the other
                // launchers.
                viewModel.AOCleanup();
            }
            catch (Exception mException)
            {
                AALGlobalLog.Write(TraceLevel.Error, mException.GetBaseException().ToString());
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        /// <summary>
        /// Opens the result detail dialog and passes the parameter object through untyped, leaving
        /// its interpretation to WIELMResultDetailViewModel.
        /// </summary>
        private void StartResultDetailAnzeigen(object pELMParameterObject)
        {
            try
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
                var view = new WIELMResultDetailView();
                WIELMResultDetailViewModel viewModel;
                if (view.DataContext != null && view.DataContext.GetType() == typeof(WIELMResultDetailViewModel))
                    viewModel = (WIELMResultDetailViewModel)view.DataContext;
                else
                {
                    viewModel = new WIELMResultDetailViewModel();
                    view.DataContext = viewModel;
                }

                // Set before the modal ShowDialog, for the same reason as in the other launchers.
                viewModel.StartParameterObject = pELMParameterObject;
                view.Owner = Application.Current.MainWindow;
                view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                viewModel.StartOwnerWindow = view;
                view.ShowDialog();

                (view as IAOCleanup)?.AOCleanup();
                viewModel = null;
                view = null;
            }
            catch (Exception mException)
            {
                AALGlobalLog.Write(TraceLevel.Error, mException.GetBaseException().ToString());
            }
            finally
            {
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(100));
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Runs each time the view is loaded, so every step must stay valid when repeated.
        /// </summary>
        private void OnLoaded()
        {
            // WeakReferenceMessenger throws if a recipient registers twice for the same message
            // type, so each registration is first removed to make a repeated load safe.
            WeakReferenceMessenger.Default.Unregister<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this);
            WeakReferenceMessenger.Default.Register<OnChangedLOGeschaeftsJahrUCMainModulViewModelMessage>(this, (r, m) => OnChangedLOGeschaeftsJahr());

            WeakReferenceMessenger.Default.Unregister<OnChangedLOWeiterverarbeitungQSTKorrekturMessage>(this);
            // The handler receives the affected withholding tax result records carried by the
            // message.
            WeakReferenceMessenger.Default.Register<OnChangedLOWeiterverarbeitungQSTKorrekturMessage>(this, (r, m) => OnChangedLOWeiterverarbeitungQSTKorrektur(m.TransmitterJobInstQSTResultPers));

            FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
            // InitData runs before SetNurAnzeigen and the data read, so the state they rely on is
            // prepared first.
            InitData();
            SetNurAnzeigen();
            // Reports are read only when the list is empty, so a list already loaded survives a
            // repeated load.
            if (ListJahreslohnmeldung.Count == 0)
                AlleMeldungenLesen();
            // The title and tooltips are set after the data so they match the current year state.
            SetTitel();
            SetToolTipText();

            // Clears the cursor once loading has finished.
            AALGlobal.SetMouseCursorToNull();
        }

        private void CloseFenster()
        {
            // Asks the main module to close this screen, identified by its function code, rather
            // than closing a window directly.
            WeakReferenceMessenger.Default.Send(new AllCloseFensterExecuteUCMainModulContentViewMessage(AALGlobal.AALAlleFunktionen.LOELMDeleteFrame));
        }

        /// <summary>
        /// Sets the read-only flag from the signed-in user's security group permission for this
        /// function.
        /// </summary>
        private void SetNurAnzeigen()
        {
            // Reset first, so any permission result other than display-only leaves the screen
            // editable.
            NurAnzeigen = false;
            // Reading Value on the user's security group ID requires that ID to be present.
            if (AAPDBBerechtigungsObjekt.GetBenutzerBerechtigung(AALGlobal.GLAngemeldeterBenutzer.AAPSGSicherheitsGrID.Value, 60, 604000, 604000) == AAPMOSicherheitsGrBerechtigungsObj.AktivitaetsCode.NurAnzeigen)
                NurAnzeigen = true;
            // The inverse is kept as its own property so bindings can use either form without a
            // converter.
            NurAnzeigenInvers = !NurAnzeigen;
        }

        /// <summary>
        /// Builds the window title from the current calendar year text. If that step throws, the
        /// error is logged and the previous title stays.
        /// </summary>
        private void SetTitel()
        {
            try
            {
                var mAktuellesKalenderjahrText = AOUTools.SetKalenderjahrText();
                // When a calendar year exists, the title is the report name, a dash, and the year
                // text. Otherwise the year helper's text alone is shown.
                if (mAktuellesKalenderjahrText.KalenderjahrVorhanden == true)
                {
                    Text = AOResource.TXT_ELM + " - " + mAktuellesKalenderjahrText.KalenderjahrText;
                }
                else
                    Text = mAktuellesKalenderjahrText.KalenderjahrText;
            }
            catch (Exception mException)
            {
                AALGlobalLog.Write(TraceLevel.Error, mException.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Handles the business-year change message registered in OnLoaded by reloading reports for
        /// the new calendar year.
        /// </summary>
        private void OnChangedLOGeschaeftsJahr()
        {
            // The year check runs before the reload so the list and title reflect the new year.
            CheckAktuellesKalenderjahrVorhanden();
            // The old collection is cleared before being replaced, so any binding still holding it
            // sees it empty.
            ListJahreslohnmeldung.Clear();
            // Replaces the collection with the reports of the calendar year now selected globally.
            ListJahreslohnmeldung = new ObservableCollection<AOTransStrukELMJobKopf>(GetLohnsmeldungsDaten(AALGlobal.GLLOKalenderJahr));
            // Focus moves to the first row only after the new list is in place.
            SetFocusAufErsteZeile();
            SetTitel();
        }

        #endregion
    }
}
