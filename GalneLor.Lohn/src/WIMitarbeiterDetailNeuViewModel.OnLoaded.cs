/*
 * Prepares the employee detail dialog each time its view loads. It first swaps the messenger
 * subscriptions, removing each one and adding it again, so that child controls and dialogs can
 * report changes to the last exit date, to the UVG, supplementary UVG and KTG insurance choices
 * and to the BVG choice, as well as opacity, QST children and the list records, and have them
 * routed to this view model's handlers. Next it tells the calling screen to apply the current
 * opacity, picking the message by StartAufrufAus. It then reads the user settings and, for an
 * existing employee that is not being copied, sets up the payroll account and working-time tabs.
 * All lookup lists and the employee itself are loaded through one mandant database context.
 * MDataEditModus stays false while this runs and is switched on only after everything has loaded;
 * any exception shows an error box and closes the dialog with Abbruch.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using GalneLor.Utilities.AOMessage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace GalneLor.Lohn
{
    public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
    {
        /// <summary>
        /// Has no return value and reports problems only through the catch block. Because every
        /// subscription is removed before it is added again, calling this method a second time on
        /// the same instance leaves exactly one handler per message type.
        /// </summary>
        private void OnLoaded()
        {
            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<OnChangedLOMitarbeiterLetzterAustrittToolsMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<OnChangedLOMitarbeiterLetzterAustrittToolsMessage>(this, (r, m) =>
            {
                // Only the LetzterAustritt value from the message is forwarded. The lambda calls
                // the instance method directly rather than going through the recipient parameter
                // r.
                OnChangedLOMitarbeiterLetzterAustritt(m.LetzterAustritt);
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<OnChangedLOMitarbeiterVersicherungUVGZKTGMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<OnChangedLOMitarbeiterVersicherungUVGZKTGMessage>(this, (r, m) =>
            {
                // The message carries no data; the handler reads the current state itself.
                OnChangedLOMitarbeiterVersicherungUVGZKTG();
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<OnChangedLOMitarbeiterVersicherungBVGMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<OnChangedLOMitarbeiterVersicherungBVGMessage>(this, (r, m) =>
            {
                // Like the UVG/ZKTG case, this is only a change notification with no payload.
                OnChangedLOMitarbeiterVersicherungBVG();
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<OnSetOpacityWIMitarbeiterDetailNeuViewModelMessage>(this, (r, m) =>
            {
                // The opacity value from the message is applied to this dialog, for example while
                // another dialog is open on top of it.
                SetOpacity(m.Opacity);
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<SetKinderListeVonQSTKindWIMitarbeiterQSTErstellenViewModelMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<SetKinderListeVonQSTKindWIMitarbeiterQSTErstellenViewModelMessage>(this, (r, m) =>
            {
                // Replaces the children data with the list sent by the QST creation dialog.
                SetKinderListeVonQST(m.ListMitarbeiterKind);
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<SetOrAddInListEinAustrittWIMitarbeiterDetailViewModelMessage>(this, (r, m) =>
            {
                // Only Update and Add are handled. Any other ListAction value is ignored, and the
                // message changes nothing.
                if (m.ListAction == MessageEnumListAction.Update)
                {
                    // Unlike the other list handlers, the entry/exit handlers also receive the
                    // mandant context that the message supplies.
                    SetMitarbeiterEinAustrittInListe(m.ContextMandantLohn, m.MitarbeiterEinAustritt);
                }
                else if (m.ListAction == MessageEnumListAction.Add)
                {
                    AddMitarbeiterEinAustrittInListe(m.ContextMandantLohn, m.MitarbeiterEinAustritt);
                }
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListKindWIMitarbeiterDetailViewModelMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<SetOrAddInListKindWIMitarbeiterDetailViewModelMessage>(this, (r, m) =>
            {
                if (m.ListAction == MessageEnumListAction.Update)
                {
                    // Update replaces an existing child entry in the list; Add appends a new one
                    // below.
                    SetMitarbeiterKindInListe(m.MitarbeiterKind);
                }
                else if (m.ListAction == MessageEnumListAction.Add)
                {
                    AddMitarbeiterKindInListe(m.MitarbeiterKind);
                }
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListAuszahlungWIMitarbeiterDetailViewModelMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<SetOrAddInListAuszahlungWIMitarbeiterDetailViewModelMessage>(this, (r, m) =>
            {
                // Payouts use the same Update/Add routing as the other list messages.
                if (m.ListAction == MessageEnumListAction.Update)
                {
                    SetMitarbeiterAuszahlungInListe(m.MitarbeiterAuszahlung);
                }
                else if (m.ListAction == MessageEnumListAction.Add)
                {
                    AddMitarbeiterAuszahlungInListe(m.MitarbeiterAuszahlung);
                }
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListAufgabeWIMitarbeiterDetailViewModelMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<SetOrAddInListAufgabeWIMitarbeiterDetailViewModelMessage>(this, (r, m) =>
            {
                // Tasks use the same Update/Add routing as the other list messages.
                if (m.ListAction == MessageEnumListAction.Update)
                {
                    SetMitarbeiterAufgabeInListe(m.MitarbeiterAufgabe);
                }
                else if (m.ListAction == MessageEnumListAction.Add)
                {
                    AddMitarbeiterAufgabeInListe(m.MitarbeiterAufgabe);
                }
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListVorschussWIMitarbeiterDetailViewModelMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<SetOrAddInListVorschussWIMitarbeiterDetailViewModelMessage>(this, (r, m) =>
            {
                // Advances use the same Update/Add routing as the other list messages.
                if (m.ListAction == MessageEnumListAction.Update)
                {
                    SetMitarbeiterVorschussInListe(m.MitarbeiterVorschuss);
                }
                else if (m.ListAction == MessageEnumListAction.Add)
                {
                    AddMitarbeiterVorschussInListe(m.MitarbeiterVorschuss);
                }
            });

            // Message-Pool abmelden
            WeakReferenceMessenger.Default.Unregister<SetOrAddInListQSTWIMitarbeiterDetailViewModelMessage>(this);
            // Message abholen, falls im Control eine Änderung stattgefunden hat.
            WeakReferenceMessenger.Default.Register<SetOrAddInListQSTWIMitarbeiterDetailViewModelMessage>(this, (r, m) =>
            {
                // QST records use the same Update/Add routing as the other list messages.
                if (m.ListAction == MessageEnumListAction.Update)
                {
                    SetMitarbeiterQSTInListe(m.MitarbeiterQST);
                }
                else if (m.ListAction == MessageEnumListAction.Add)
                {
                    AddMitarbeiterQSTInListe(m.MitarbeiterQST);
                }
            });

            // Only two caller types receive an opacity message: the employee master data module
            // and the payroll run validation. With any other StartAufrufAus value, nothing is
            // sent.
            if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufMitarbeiterDetail.AusMitarbeiterstamm)
                WeakReferenceMessenger.Default.Send(new OpacityChangedUCMainModuleViewModelMessage(AALGlobal.GLAktuellerOpacityValue));
            else if (StartAufrufAus == AOLOTools.AMAMOEnumAufrufMitarbeiterDetail.AusLohnlaufValidierung)
                WeakReferenceMessenger.Default.Send<OnSetOpacityWILohnverarbeitungErstellungViewModelMessage>(new OnSetOpacityWILohnverarbeitungErstellungViewModelMessage(AALGlobal.GLAktuellerOpacityValue));

            // This stays false for the whole load and becomes true only at the end of the
            // successful path. If an exception is thrown, it remains false.
            MDataEditModus = false;
            // Every step after this point is guarded. A failure while loading closes the dialog
            // instead of leaving it half filled.
            try
            {
                // Font, zoom and Enter-as-Tab behaviour are copied from the global user
                // configuration.
                FontFamily = AALGlobal.GLBenutzerKonfigurationen.FontFamily;
                ZoomValue = AALGlobal.GLAktuellerZoomValue;
                EnterKeyTraversal = AALGlobal.GLBenutzerKonfigurationen.TastaturSteuerungEnterAlsTabAktiv;

                // A calendar year of 0 is treated as "no year", so the button shows only the base
                // text. With any other year, the button shows the base text, a space and the year.
                if (AALGlobal.GLLOKalenderJahr != 0)
                {
                    ButtonTextLohnausweis = AOResource.TXT_Lohnausweis + " " + AALGlobal.GLLOKalenderJahr.ToString();
                }
                else
                {
                    ButtonTextLohnausweis = AOResource.TXT_Lohnausweis;
                }

                // Without a global payroll mandant, QST is treated as inactive.
                if (AALGlobal.GLMandantLohn != null)
                {
                    QSTAktiv = AALGlobal.GLMandantLohn.AMAMLQSTAktiv;
                }
                else
                {
                    QSTAktiv = false;
                }


                // Both extra tabs are hidden by default. Only the branch below turns them on.
                HelpContent = null;
                VisibilityReiterLohnKonto = false;
                VisibilityReiterArbeitszeit = false;

                // The payroll account and working-time tabs exist only for an existing employee
                // opened normally. A new employee, or copy mode, keeps them hidden.
                if (StartMitarbeiter != null && StartKopierModus == false)
                {
                    ContentMitarbeiterKonto = new UCMitarbeiterLohnKontoView();
                    UCMitarbeiterLohnKontoViewModel lohnkkontoviewModel = null;
                    // The exact type is checked, so a subclass of the view model would not match.
                    // In that case a new view model is created and assigned.
                    if (ContentMitarbeiterKonto.DataContext != null && ContentMitarbeiterKonto.DataContext.GetType() == typeof(UCMitarbeiterLohnKontoViewModel))
                    {
                        lohnkkontoviewModel = (UCMitarbeiterLohnKontoViewModel)ContentMitarbeiterKonto.DataContext;
                    }
                    else
                    {
                        lohnkkontoviewModel = new UCMitarbeiterLohnKontoViewModel();
                        ContentMitarbeiterKonto.DataContext = lohnkkontoviewModel;
                    }
                    // The child view model receives the calendar year and the employee ID through
                    // its Start properties.
                    lohnkkontoviewModel.StartKalenderJahr = AALGlobal.GLLOKalenderJahr;
                    lohnkkontoviewModel.StartMitarbeiterID = StartMitarbeiter.AMAMIMitarbeiterID;

                    VisibilityReiterLohnKonto = true;
                    VisibilityReiterArbeitszeit = true;
                    // The working-time tab uses the same pattern: reuse a DataContext of the exact
                    // type or attach a new one, then hand over the year and the ID.
                    ContentMitarbeiterArbeitszeit = new UCMitarbeiterStundenLektionenView();
                    UCMitarbeiterStundenLektionenViewModel stundenlektionenviewModel = null;
                    if (ContentMitarbeiterArbeitszeit.DataContext != null && ContentMitarbeiterArbeitszeit.DataContext.GetType() == typeof(UCMitarbeiterStundenLektionenViewModel))
                    {
                        stundenlektionenviewModel = (UCMitarbeiterStundenLektionenViewModel)ContentMitarbeiterArbeitszeit.DataContext;
                    }
                    else
                    {
                        stundenlektionenviewModel = new UCMitarbeiterStundenLektionenViewModel();
                        ContentMitarbeiterArbeitszeit.DataContext = stundenlektionenviewModel;
                    }
                    stundenlektionenviewModel.StartKalenderJahr = AALGlobal.GLLOKalenderJahr;
                    stundenlektionenviewModel.StartMitarbeiterID = StartMitarbeiter.AMAMIMitarbeiterID;
                }

                // The postcode list is loaded before the mandant context is opened, with a null
                // argument.
                ListPlz = ASYDBPlz.SelectAllFromListOrDB(null);

                // The context is disposed when this block ends. Every database read below shares
                // it, and the handlers called here receive it as a parameter.
                using (AOMandantLohnContextCore ctx = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
                {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(ctx);

                    // The professions are read without the ctx parameter.
                    AlleAusgefuehrteBerufeLesen();


                    if (ListAbteilung != null)
                    {
                        // The old collection instance is emptied before the reference is replaced
                        // by the one SelectAll returns.
                        ListAbteilung.Clear();
                    }
                    ListAbteilung = AMADBLOAbteilung.SelectAll(ctx);

                    if (ListGruppe != null)
                    {
                        ListGruppe.Clear();
                    }
                    ListGruppe = AMADBLOGruppe.SelectAll(ctx);


                    if (ListSprache != null)
                    {
                        ListSprache.Clear();
                    }
                    // Languages are loaded with an extra true flag passed to SelectAll.
                    ListSprache = AMADBLOSprache.SelectAll(ctx, true);


                    if (ListArbeitsstaettenDetail != null)
                    {
                        ListArbeitsstaettenDetail.Clear();
                    }
                    // Workplaces come from a query made for combobox display.
                    ListArbeitsstaettenDetail = AMADBLOMandantArbeitsstaetteDetail.SelectAllForCombobox(ctx);



                    // Liste laden und direkt in die dafür vorgesehenden Listen aufteilen

                    // Versicherung
                    List<AMAMOLOVersicherung> cVesicherungList = new List<AMAMOLOVersicherung>(AMADBLOVersicherung.SelectAll(ctx, AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEnumVersicherungArtNichtExistent));

                    // AHV, ALV
                    if (ListVersicherungAHVALV != null)
                    {
                        // All insurances for the year are loaded once with the "not existent" type
                        // as the filter, and the list is then split in memory by
                        // AMAVEVersicherungsArt: 1 for AHV/ALV, 2 for FAK.
                        ListVersicherungAHVALV.Clear();
                    }
                    if (cVesicherungList != null)
                    {
                        // Each split takes one LINQ pass over the preloaded list instead of
                        // another query. For example, of three insurances with types 1, 2 and 1,
                        // two go to this list.
                        ListVersicherungAHVALV = new ObservableCollection<AMAMOLOVersicherung>(cVesicherungList.Where(w => w.AMAVEVersicherungsArt == 1));
                    }
                    else
                    {
                        ListVersicherungAHVALV = AMADBLOVersicherung.SelectAll(ctx, AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEnumVersicherungArtAHVALV);
                    }

                    // FAK
                    if (ListVersicherungFAK != null)
                    {
                        ListVersicherungFAK.Clear();
                    }
                    if (cVesicherungList != null)
                    {
                        // Type 2 goes to the FAK list.
                        ListVersicherungFAK = new ObservableCollection<AMAMOLOVersicherung>(cVesicherungList.Where(w => w.AMAVEVersicherungsArt == 2));
                    }
                    else
                    {
                        ListVersicherungFAK = AMADBLOVersicherung.SelectAll(ctx, AALGlobal.GLLOKalenderJahr, AMAMOLOVersicherung.AMAMOEnumVersicherungsArt.AMAMOEnumVersicherungArtFAK);
                    }


                    // Versicherungsdetails

                    List<AMAMOLOVersicherungDetail> cVesicherungDetailList = new List<AMAMOLOVersicherungDetail>(AMADBLOVersicherungDetail.SelectAll(ctx, new AMAMOLOVersicherung { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAVEVersicherungID = 0, AMAVEVersicherungsArt = 0 }));

                    // UVG
                    ListVersicherungUVG.Clear();
                    // Details are loaded once with a template insurance that has ID 0 and type 0.
                    // They are then filtered by the type of their parent insurance: 3 for UVG, 4
                    // for UVGZ, 5 for KTG and 6 for BVG.
                    if (cVesicherungDetailList != null)
                    {
                        ListVersicherungUVG = new ObservableCollection<AMAMOLOVersicherungDetail>(cVesicherungDetailList.Where(w => w.Versicherung.AMAVEVersicherungsArt == 3));
                    }
                    else
                    {
                        ListVersicherungUVG = AMADBLOVersicherungDetail.SelectAll(ctx, new AMAMOLOVersicherung { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAVEVersicherungID = 0, AMAVEVersicherungsArt = 3 });
                    }

                    // UVGZ
                    if (ListVersicherungUVGZ != null)
                    {
                        ListVersicherungUVGZ.Clear();
                    }
                    if (cVesicherungDetailList != null)
                    {
                        // Type 4 goes to the supplementary UVG list.
                        ListVersicherungUVGZ = new ObservableCollection<AMAMOLOVersicherungDetail>(cVesicherungDetailList.Where(w => w.Versicherung.AMAVEVersicherungsArt == 4));
                    }
                    else
                    {
                        ListVersicherungUVGZ = AMADBLOVersicherungDetail.SelectAll(ctx, new AMAMOLOVersicherung { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAVEVersicherungID = 0, AMAVEVersicherungsArt = 4 });
                    }

                    VisibilityUVGZEineVersicherung = false;
                    // The flag is set only when more than one entry exists. One UVGZ detail gives
                    // false; two give true.
                    if (ListVersicherungUVGZ.Count > 1)
                    {
                        VisibilityUVGZEineVersicherung = true;
                    }

                    // KTG
                    if (ListVersicherungKTG != null)
                    {
                        ListVersicherungKTG.Clear();
                    }
                    if (cVesicherungDetailList != null)
                    {
                        // Type 5 goes to the KTG list.
                        ListVersicherungKTG = new ObservableCollection<AMAMOLOVersicherungDetail>(cVesicherungDetailList.Where(w => w.Versicherung.AMAVEVersicherungsArt == 5));
                    }
                    else
                    {
                        ListVersicherungKTG = AMADBLOVersicherungDetail.SelectAll(ctx, new AMAMOLOVersicherung { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAVEVersicherungID = 0, AMAVEVersicherungsArt = 5 });
                    }

                    VisibilityKTGEineVersicherung = false;
                    // The same rule as for UVGZ: the flag is true only when there are at least two
                    // KTG details.
                    if (ListVersicherungKTG.Count > 1)
                    {
                        VisibilityKTGEineVersicherung = true;
                    }

                    // BVG
                    ListVersicherungDetailBVG = null;

                    // The BVG detail selection is reset before the BVG list is rebuilt.
                    if (ListVersicherungBVG != null)
                    {
                        ListVersicherungBVG.Clear();
                    }
                    if (cVesicherungDetailList != null)
                    {
                        ListVersicherungBVG = new ObservableCollection<AMAMOLOVersicherungDetail>(cVesicherungDetailList.Where(w => w.Versicherung.AMAVEVersicherungsArt == 6));
                    }
                    else
                    {
                        ListVersicherungBVG = AMADBLOVersicherungDetail.SelectAll(ctx, new AMAMOLOVersicherung { AMAKJJahr = AALGlobal.GLLOKalenderJahr, AMAVEVersicherungID = 0, AMAVEVersicherungsArt = 6 });
                    }

                    VisibilityBVGEineVersicherung = false;
                    // The same more-than-one rule applies to BVG.
                    if (ListVersicherungBVG.Count > 1)
                    {
                        VisibilityBVGEineVersicherung = true;
                    }

                    if (ListLohnart != null)
                    {
                        ListLohnart.Clear();
                    }
                    // Only wage types not yet assigned to StartMitarbeiter for the calendar year
                    // are offered.
                    ListLohnart = AMADBLOLohnart.SelectAllNotInMitarbeiter(ctx, StartMitarbeiter, AALGlobal.GLLOKalenderJahr);


                    // Advance wage types are loaded separately for the year, using fixed filter
                    // arguments.
                    ListVorschussLohnart = AMADBLOLohnart.SelectAll(ctx, AALGlobal.GLLOKalenderJahr, 30, 8, 0, 0);

                    // This must run before the tooltip, because the tooltip text reads
                    // HoechstePersonalNr. The text ends with a closing parenthesis.
                    GetHoechstePersonalNr(ctx);
                    ToolTipTextHoechstePersonalNr = AOResource.TXT_Hoechste_Freie_MandantenID + " " + HoechstePersonalNr.ToString() + ")";

                    // The read-only setting is applied first. Then the employee is loaded from
                    // StartMitarbeiter, post-processed with the same context, and the advance
                    // totals are calculated.
                    SetNurAnzeigen();
                    GetMitarbeiter(ctx, StartMitarbeiter);
                    GetMitarbeiterNachbearbeiten(ctx);
                    GetVorschussTotale();

                    // A new List is built from ListQSTMitarbeiter, so the callee receives its own
                    // list object rather than the bound collection.
                    SetQSTAngabenSperren(ctx, QSTPflichtig, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));

                    SetTextFuerGesperrteQSTDaten();
                    SetVisibilityQSTAuszahlungsTyp();

                    // Edit mode is switched on and all change flags are cleared only after
                    // loading, so the dialog starts with no recorded changes from the values set
                    // during the load.
                    MDataEditModus = true;
                    MDataChanged = false;
                    MDataChangedBeschaeftigungsgrad = false;
                    MDataChangedIndivArbeitsZeitProWoche = false;
                    MDataChangedIndivLektionenProWoche = false;
                    HelpIsOpen = false;
                    HelpContent = null;

                    // These steps fill the tooltips, the title texts and the BVG-related enabled
                    // state from the data loaded above.
                    SetToolTipText();
                    CheckAktuellesKalenderjahrVorhanden();
                    SetTitel();
                    SetTitelVersicherungZuteilung();
                    SetTitelLohnartenZuteilung();
                    SetEnabledNichtBVGUnterstellt();
                    
                    // The BVG grid can be edited only when CheckBVGVersicherungSelektiert returns
                    // true.
                    IsEnabledBVGGrid = CheckBVGVersicherungSelektiert();
                    
                    SetFeldAHVVerzichtFreibetrag(MitarbeiterID);
                    // As above, the QST list is copied into a new List before it is passed on.
                    SetFeldQSTRelevantePersonInaktiv(MitarbeiterID, new List<AALStrukQSTMitarbeiter>(ListQSTMitarbeiter));
                    SetVisibilityQSTReiter();

                    // All sub-tabs return to their first page, and the main tab shows the general
                    // page.
                    SelectedQSTTabIndex = 0;
                    SelectedVersicherungTabIndex = 0;
                    SelectedLohnausweisTabIndex = 0;
                    SelectedIndex = MTabIndexAllgemein;
                    SetTabQSTAngabenIndex(true);

                    // Focus is set last, once all data and tabs are in place.
                    SetFocus();
                }
            }
            catch (Exception ex)
            {
                // The mouse cursor is reset before the modal error box appears.
                AALGlobal.SetMouseCursorToNull();
                // Only the exception message is shown, with the main window as owner.
                DevExpress.Xpf.WindowsUI.WinUIMessageBox.Show(Application.Current.MainWindow, ex.Message, AOResource.MSG_Box_Titel_Fehlermeldung, MessageBoxButton.OK, MessageBoxImage.Error);
                // The change flag is cleared before the dialog is closed with Abbruch.
                MDataChanged = false;
                // Aufrufenden Datensatz schliessen bei Fehler
                Messenger.Send(new CloseWIMitarbeiterDetailNeuViewMessage(MessageEnumCloseAction.Abbruch));
            }
        }
    }
}
