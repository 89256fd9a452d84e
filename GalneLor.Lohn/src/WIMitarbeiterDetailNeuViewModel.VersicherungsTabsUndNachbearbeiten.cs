/*
 * Builds the lists and tab view models that an employee detail screen shows, and sets screen flags
 * from the company's payroll settings. GetListLaVonMitarbeiterKopieren reads every employee from
 * the database and adds two copy-source entries for each one except the employee being edited. The
 * three Aufbauen methods wrap each qualifying insurance detail in a tab view model, show the tab
 * only if at least one was added, and then call the matching Selected method. That method picks
 * the tab whose detail has the same year, insurance ID and detail ID. GetMitarbeiterNachbearbeiten
 * resets the expense, company-car and participation fields, reloads the company record and then
 * calls ShowSpesenreglementHelpButton, which reads the Spesenreglement value that may have just
 * been preset.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using DevExpress.Xpf.Grid;

namespace GalneLor.Lohn;
public partial class WIMitarbeiterDetailNeuViewModel : ObservableRecipient, IAOCleanup, IDataErrorInfo
{
     #region ### Mitarbeiter Lohnartvorschläge ###
     /// <summary>
     /// Adds entries to ListLAvonMitarbeiter and ListLAvonMitarbeiterMitDaten from all employees,
     /// skipping the one whose ID equals pMitarbeiter's. The collections are not cleared here, so
     /// new entries are appended to whatever they already hold. Any exception is logged rather than
     /// rethrown, which can leave the collections partly filled.
     /// </summary>
     private void GetListLaVonMitarbeiterKopieren(AMAMOLOMitarbeiter? pMitarbeiter)
     {
          // Reset for every employee in the loop, so one skipped employee does not cause later
          // ones to be skipped.
          bool lContinue = true;
          try
          {
               // Shows the wait cursor. The finally block restores it on both success and failure.
               AALGlobal.SetMouseCursorToWait();
               // The context lives only for this read and is disposed when the using block ends.
               using (var lContextMandantLohn = new AOMandantLohnContextCore(AALGlobal.GLDatenbankMandantConnectionString))
               {
                    AOMandantLohnContextCore.CheckDbConnectionOpen(lContextMandantLohn);
                    // Copies the query result into a list. If the result holds no employees, the
                    // loop is skipped and both collections stay as they were.
                    List<AMAMOLOMitarbeiter> lListMitarbeiterAll = new List<AMAMOLOMitarbeiter>(AMADBLOMitarbeiter.SelectAllForXML(lContextMandantLohn));
                    if (lListMitarbeiterAll != null && lListMitarbeiterAll.Count > 0)
                    {
                         foreach (AMAMOLOMitarbeiter lMitarbeiterTransfer in lListMitarbeiterAll)
                         {
                              lContinue = true;
                              // Only the employee with the same ID as pMitarbeiter is excluded.
                              // When pMitarbeiter is null, every employee is kept.
                              if (pMitarbeiter != null && pMitarbeiter.AMAMIMitarbeiterID == lMitarbeiterTransfer.AMAMIMitarbeiterID)
                              {
                                   lContinue = false;
                              }
                              if (lContinue)
                              {
                                   AALStrukLAvonMitarbeiterKopieren lAALStrukLAvonMitarbeiterKop;
                                   // The KopierArt 1 entry goes into ListLAvonMitarbeiter. Its
                                   // text is Personalnummer, " - ", name, a space and first name;
                                   // Personalnummer 17 gives "17 - " followed by name and first
                                   // name. Both entries per employee use the same item command.
                                   lAALStrukLAvonMitarbeiterKop = new AALStrukLAvonMitarbeiterKopieren
                                   {
                                        KopierArt = 1,
                                        DisplayText = lMitarbeiterTransfer.AMAMIPersonalnummer.ToString() + " - " + lMitarbeiterTransfer.AMAMIName + " " + lMitarbeiterTransfer.AMAMIVorname,
                                        MitarbeiterID = lMitarbeiterTransfer.AMAMIMitarbeiterID,
                                        ItemCommand = MitarbeiterLohnartKopierenNurLACommand,
                                        Mitarbeiter = lMitarbeiterTransfer
                                   };
                                   // Created lazily on the first kept employee, so the collection
                                   // can stay null when every employee is skipped.
                                   if (this.ListLAvonMitarbeiter == null)
                                   {
                                        this.ListLAvonMitarbeiter = new ObservableCollection<AALStrukLAvonMitarbeiterKopieren>();
                                   }
                                   this.ListLAvonMitarbeiter.Add(lAALStrukLAvonMitarbeiterKop);
                                   lAALStrukLAvonMitarbeiterKop = null;

                                   AALStrukLAvonMitarbeiterKopieren lAALStrukLAvonMitarbeiterKopMLD;
                                   // The KopierArt 2 entry has the same text, ID, command and
                                   // employee, but goes into ListLAvonMitarbeiterMitDaten.
                                   lAALStrukLAvonMitarbeiterKopMLD = new AALStrukLAvonMitarbeiterKopieren
                                   {
                                        KopierArt = 2,
                                        DisplayText = lMitarbeiterTransfer.AMAMIPersonalnummer.ToString() + " - " + lMitarbeiterTransfer.AMAMIName + " " + lMitarbeiterTransfer.AMAMIVorname,
                                        MitarbeiterID = lMitarbeiterTransfer.AMAMIMitarbeiterID,
                                        ItemCommand = MitarbeiterLohnartKopierenNurLACommand,
                                        Mitarbeiter = lMitarbeiterTransfer
                                   };
                                   if (this.ListLAvonMitarbeiterMitDaten == null)
                                   {
                                        this.ListLAvonMitarbeiterMitDaten = new ObservableCollection<AALStrukLAvonMitarbeiterKopieren>();
                                   }
                                   this.ListLAvonMitarbeiterMitDaten.Add(lAALStrukLAvonMitarbeiterKopMLD);
                                   lAALStrukLAvonMitarbeiterKopMLD = null;
                              }
                         }
                         // Sorts both collections by name and then first name. Each sort builds a
                         // new collection instance, so bound views receive it through the property
                         // setters rather than through change notifications.
                         if (this.ListLAvonMitarbeiter != null && this.ListLAvonMitarbeiter.Count > 0)
                         {
                              this.ListLAvonMitarbeiter = new ObservableCollection<AALStrukLAvonMitarbeiterKopieren>(ListLAvonMitarbeiter.OrderBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));
                              this.ListLAvonMitarbeiterMitDaten = new ObservableCollection<AALStrukLAvonMitarbeiterKopieren>(ListLAvonMitarbeiterMitDaten.OrderBy(o => o.Mitarbeiter.AMAMIName).ThenBy(o => o.Mitarbeiter.AMAMIVorname));
                         }
                    }
               }
          }
          catch (Exception w)
          {
               // Logs the innermost exception's text. Nothing is rethrown to the caller.
               AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, w.GetBaseException().ToString(), true);
          }
          finally
          {
               AALGlobal.SetMouseCursorToNull();
          }
     }
     #endregion

     #region ### Mitarbeiter Versicherungen ###
     /// <summary>
     /// Finds the UVGZ tab view model whose detail matches pVersicherungDetail on year, insurance
     /// ID and detail ID, and makes it the selected tab. A null argument, a null tab list or no
     /// match leaves the current selection unchanged.
     /// </summary>
     private void TabVersicherungUVGZSelected(AMAMOLOVersicherungDetail? pVersicherungDetail)
     {
          try
          {
               if (pVersicherungDetail != null && this.ListVersicherungDetailUVGZ != null)
               {
                    int lIndex = this.ListVersicherungUVGZ.IndexOf(pVersicherungDetail);
                    WIMitarbeiterDetailVersicherungUVGZKTGViewModel lWIMitarbeiterDetailVersicherung;
                    // Matches on key values rather than object identity, so a different instance
                    // of a detail with the same keys still finds its tab. If several tabs match,
                    // the first one wins.
                    lWIMitarbeiterDetailVersicherung = this.ListVersicherungDetailUVGZ.Where(w => w.VersicherungDetail.AMAKJJahr == pVersicherungDetail.AMAKJJahr && w.VersicherungDetail.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID && w.VersicherungDetail.AMAVEDVersicherungDetailID == pVersicherungDetail.AMAVEDVersicherungDetailID).FirstOrDefault();
                    if (lWIMitarbeiterDetailVersicherung != null)
                    {
                         this.UVGZVersicherungDetailTabSelectedItem = lWIMitarbeiterDetailVersicherung;
                    }
               }
          }
          catch (Exception w)
          {
               AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, w.GetBaseException().ToString(), true);
          }
     }

     /// <summary>
     /// Rebuilds the UVGZ tabs from pListVersicherungDetail and then selects the tab for
     /// AktuelleVersicherungUVGZ. The detail objects are changed in place: a missing
     /// MitarbeiterVersicherung is created and its monthly value is set.
     /// </summary>
     private void TabVersicherungUVGZAufbauen(List<AMAMOLOVersicherungDetail> pListVersicherungDetail)
     {
          try
          {
               // Hidden first, so a null or empty list, or a list with no qualifying detail,
               // leaves the tab hidden.
               this.VisibilityUVGZTab = System.Windows.Visibility.Collapsed;
               if (pListVersicherungDetail != null && pListVersicherungDetail.Count > 0)
               {
                    // An existing collection is cleared rather than replaced, so bound views keep
                    // the same instance. With null or empty input this branch is not reached and
                    // old tabs remain in the collection while the tab is hidden.
                    if (this.ListVersicherungDetailUVGZ == null)
                    {
                         this.ListVersicherungDetailUVGZ = new ObservableCollection<WIMitarbeiterDetailVersicherungUVGZKTGViewModel>();
                    }
                    else
                    {
                         this.ListVersicherungDetailUVGZ.Clear();
                    }

                    foreach (AMAMOLOVersicherungDetail lVersicherungDetail in pListVersicherungDetail)
                    {
                         // A detail qualifies if it is marked selected. It also qualifies if it is
                         // the only detail in the list and a UVGZ insurance is selected. For
                         // example, a single unmarked detail is included when
                         // VersicherungUVGZSelectedItem is set, but with two unmarked details
                         // neither is included.
                         if (lVersicherungDetail.AOSelektion == true || (pListVersicherungDetail.Count == 1 && this.VersicherungUVGZSelectedItem != null))
                         {
                              WIMitarbeiterDetailVersicherungUVGZKTGViewModel lVersicherungUVGZ = new WIMitarbeiterDetailVersicherungUVGZKTGViewModel();
                              // Only details with BeitragsArt 3 get a tab. For any other value the
                              // view model is created and then dropped.
                              if (lVersicherungDetail.AMAVEDBVGBeitragsArt == 3)
                              {
                                   lVersicherungUVGZ.HeaderText = lVersicherungDetail.AMAVEDCode + " - " + lVersicherungDetail.AMAVEDBeschreibung;

                                   // Makes sure the detail has a MitarbeiterVersicherung before
                                   // the monthly value is written into it.
                                   if (lVersicherungDetail.MitarbeiterVersicherung == null)
                                   {
                                        lVersicherungDetail.MitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();
                                   }

                                   // Derives the monthly fixed wage sum from the yearly one
                                   // through AOUTools.CalcMonatsBeitrag and stores it on the
                                   // detail, which the tab view model then references.
                                   lVersicherungDetail.MitarbeiterVersicherung.FixeLohnsummePM = AOUTools.CalcMonatsBeitrag(lVersicherungDetail.MitarbeiterVersicherung.AMAMVFixeLohnsummePJ, true);
                                   lVersicherungUVGZ.VersicherungDetail = lVersicherungDetail;
                                   this.ListVersicherungDetailUVGZ.Add(lVersicherungUVGZ);
                              }
                         }
                    }

                    // The tab is shown only when at least one view model was added. The selection
                    // runs after the list is complete, because the lookup searches this list.
                    if (this.ListVersicherungDetailUVGZ != null && this.ListVersicherungDetailUVGZ.Count > 0)
                    {
                         this.VisibilityUVGZTab = System.Windows.Visibility.Visible;
                         TabVersicherungUVGZSelected(this.AktuelleVersicherungUVGZ);
                    }
               }
          }
          catch (Exception w)
          {
               AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, w.GetBaseException().ToString(), true);
          }
     }

     /// <summary>
     /// KTG counterpart of the UVGZ selection. It matches on the same three keys, searches
     /// ListVersicherungDetailKTG and sets KTGVersicherungDetailTabSelectedItem.
     /// </summary>
     private void TabVersicherungKTGSelected(AMAMOLOVersicherungDetail? pVersicherungDetail)
     {
          try
          {
               if (pVersicherungDetail != null && this.ListVersicherungDetailKTG != null)
               {
                    int lIndex = this.ListVersicherungKTG.IndexOf(pVersicherungDetail);
                    WIMitarbeiterDetailVersicherungUVGZKTGViewModel lWIMitarbeiterDetailVersicherung;
                    lWIMitarbeiterDetailVersicherung = this.ListVersicherungDetailKTG.Where(w => w.VersicherungDetail.AMAKJJahr == pVersicherungDetail.AMAKJJahr && w.VersicherungDetail.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID && w.VersicherungDetail.AMAVEDVersicherungDetailID == pVersicherungDetail.AMAVEDVersicherungDetailID).FirstOrDefault();
                    if (lWIMitarbeiterDetailVersicherung != null)
                    {
                         this.KTGVersicherungDetailTabSelectedItem = lWIMitarbeiterDetailVersicherung;
                    }
               }
          }
          catch (Exception w)
          {
               AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, w.GetBaseException().ToString(), true);
          }
     }

     /// <summary>
     /// KTG counterpart of the UVGZ build. It uses the same selection rule with
     /// VersicherungKTGSelectedItem, the same BeitragsArt 3 filter and the same monthly
     /// calculation, then selects the tab for AktuelleVersicherungKTG.
     /// </summary>
     private void TabVersicherungKTGAufbauen(List<AMAMOLOVersicherungDetail> pListVersicherungDetail)
     {
          try
          {
               // Hidden first, so input that adds nothing leaves the KTG tab hidden.
               this.VisibilityKTGTab = System.Windows.Visibility.Collapsed;
               if (pListVersicherungDetail != null && pListVersicherungDetail.Count > 0)
               {
                    if (this.ListVersicherungDetailKTG == null)
                    {
                         this.ListVersicherungDetailKTG = new ObservableCollection<WIMitarbeiterDetailVersicherungUVGZKTGViewModel>();
                    }
                    else
                    {
                         this.ListVersicherungDetailKTG.Clear();
                    }

                    foreach (AMAMOLOVersicherungDetail lVersicherungDetail in pListVersicherungDetail)
                    {
                         // Included when marked selected, or when it is the only detail and a KTG
                         // insurance is selected.
                         if (lVersicherungDetail.AOSelektion == true || (pListVersicherungDetail.Count == 1 && this.VersicherungKTGSelectedItem != null))
                         {
                              WIMitarbeiterDetailVersicherungUVGZKTGViewModel lVersicherungUVGZ = new WIMitarbeiterDetailVersicherungUVGZKTGViewModel();
                              if (lVersicherungDetail.AMAVEDBVGBeitragsArt == 3)
                              {
                                   lVersicherungUVGZ.HeaderText = lVersicherungDetail.AMAVEDCode + " - " + lVersicherungDetail.AMAVEDBeschreibung;

                                   if (lVersicherungDetail.MitarbeiterVersicherung == null)
                                   {
                                        lVersicherungDetail.MitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();
                                   }
                                   
                                   // Same derivation as for UVGZ: the yearly fixed wage sum is
                                   // turned into a monthly value stored on the detail.
                                   lVersicherungDetail.MitarbeiterVersicherung.FixeLohnsummePM = AOUTools.CalcMonatsBeitrag(lVersicherungDetail.MitarbeiterVersicherung.AMAMVFixeLohnsummePJ, true);
                                   lVersicherungUVGZ.VersicherungDetail = lVersicherungDetail;
                                   this.ListVersicherungDetailKTG.Add(lVersicherungUVGZ);
                              }
                         }
                    }

                    // Shows the KTG tab and selects the current KTG detail only when at least one
                    // tab was built.
                    if (this.ListVersicherungDetailKTG != null && this.ListVersicherungDetailKTG.Count > 0)
                    {
                         this.VisibilityKTGTab = System.Windows.Visibility.Visible;
                         TabVersicherungKTGSelected(this.AktuelleVersicherungKTG);
                    }
               }
          }
          catch (Exception w)
          {
               AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, w.GetBaseException().ToString(), true);
          }
     }
     #endregion

     #region ### BVG ###
     #region ### Mitarbeiter Versicherungen ###
     /// <summary>
     /// BVG counterpart of the tab selection. It matches year, insurance ID and detail ID against
     /// ListVersicherungDetailBVG and sets BVGVersicherungDetailTabSelectedItem; a null argument, a
     /// null tab list or no match leaves the selection unchanged.
     /// </summary>
     private void TabVersicherungBVGSelected(AMAMOLOVersicherungDetail? pVersicherungDetail)
     {
          try
          {
               if (pVersicherungDetail != null && this.ListVersicherungDetailBVG != null)
               {
                    int lIndex = this.ListVersicherungBVG.IndexOf(pVersicherungDetail);
                    WIMitarbeiterDetailVersicherungBVGViewModel lWIMitarbeiterDetailVersicherung;
                    lWIMitarbeiterDetailVersicherung = this.ListVersicherungDetailBVG.Where(w => w.VersicherungDetail.AMAKJJahr == pVersicherungDetail.AMAKJJahr && w.VersicherungDetail.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID && w.VersicherungDetail.AMAVEDVersicherungDetailID == pVersicherungDetail.AMAVEDVersicherungDetailID).FirstOrDefault();
                    if (lWIMitarbeiterDetailVersicherung != null)
                    {
                         this.BVGVersicherungDetailTabSelectedItem = lWIMitarbeiterDetailVersicherung;
                    }
               }
          }
          catch (Exception w)
          {
               AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, w.GetBaseException().ToString(), true);
          }
     }

     /// <summary>
     /// Rebuilds the BVG tabs. Unlike UVGZ and KTG, there is no BeitragsArt filter and no monthly
     /// calculation: every qualifying detail gets a tab, and BeitragsArt only controls which areas
     /// are visible.
     /// </summary>
     private void TabVersicherungBVGAufbauen(List<AMAMOLOVersicherungDetail> pListVersicherungDetail)
     {
          try
          {
               // Hidden first, so null, empty or unqualified input leaves the BVG tab hidden. Old
               // entries stay in the collection if the input is null or empty.
               this.VisibilityBVGTab = System.Windows.Visibility.Collapsed;
               if (pListVersicherungDetail != null && pListVersicherungDetail.Count > 0)
               {
                    if (this.ListVersicherungDetailBVG == null)
                    {
                         this.ListVersicherungDetailBVG = new ObservableCollection<WIMitarbeiterDetailVersicherungBVGViewModel>();
                    }
                    else
                    {
                         this.ListVersicherungDetailBVG.Clear();
                    }

                    foreach (AMAMOLOVersicherungDetail lVersicherungDetail in pListVersicherungDetail)
                    {
                         // Included when marked selected, or when it is the only detail and a BVG
                         // insurance is selected.
                         if (lVersicherungDetail.AOSelektion == true || (pListVersicherungDetail.Count == 1 && this.VersicherungBVGSelectedItem != null))
                         {
                              WIMitarbeiterDetailVersicherungBVGViewModel lVersicherungBVG = new WIMitarbeiterDetailVersicherungBVGViewModel();
                              // When the code is null or empty the header is the description
                              // alone; otherwise it is code, " - ", description. Code "A1" with
                              // description "Basis" gives "A1 - Basis".
                              if (string.IsNullOrEmpty(lVersicherungDetail.AMAVEDCode) == true)
                              {
                                   lVersicherungBVG.HeaderText = lVersicherungDetail.AMAVEDBeschreibung;
                              }
                              else
                              {
                                   lVersicherungBVG.HeaderText = lVersicherungDetail.AMAVEDCode + " - " + lVersicherungDetail.AMAVEDBeschreibung;
                              }

                              // BeitragsArt 1 shows the fixed-amount area and hides the calculated
                              // one. Any other value shows the calculated area and hides both
                              // fixed-contribution fields.
                              if (lVersicherungDetail.AMAVEDBVGBeitragsArt == 1)
                              {
                                   lVersicherungBVG.VisibilityBereichFixerBetrag = System.Windows.Visibility.Visible;
                                   lVersicherungBVG.VisibilityBereichBerechneterBetrag = System.Windows.Visibility.Collapsed;

                                   // Exactly one fixed field is visible. A zero AN share of the
                                   // total shows only the AG field; any other value, including a
                                   // negative one, shows only the AN field.
                                   if (lVersicherungDetail.AMAVEDBVGAnteilANVomTotal == 0)
                                   {
                                        lVersicherungBVG.VisibilityFixerBeitragAN = System.Windows.Visibility.Collapsed;
                                        lVersicherungBVG.VisibilityFixerBeitragAG = System.Windows.Visibility.Visible;
                                   }
                                   else
                                   {
                                        lVersicherungBVG.VisibilityFixerBeitragAN = System.Windows.Visibility.Visible;
                                        lVersicherungBVG.VisibilityFixerBeitragAG = System.Windows.Visibility.Collapsed;
                                   }
                              }
                              else
                              {
                                   lVersicherungBVG.VisibilityBereichFixerBetrag = System.Windows.Visibility.Collapsed;
                                   lVersicherungBVG.VisibilityBereichBerechneterBetrag = System.Windows.Visibility.Visible;
                                   lVersicherungBVG.VisibilityFixerBeitragAN = System.Windows.Visibility.Collapsed;
                                   lVersicherungBVG.VisibilityFixerBeitragAG = System.Windows.Visibility.Collapsed;
                              }

                              // A newly created MitarbeiterVersicherung starts with
                              // AMAMVBVGAusnahmeGrenzwerte false. An existing one keeps its stored
                              // flag.
                              if (lVersicherungDetail.MitarbeiterVersicherung == null)
                              {
                                   lVersicherungDetail.MitarbeiterVersicherung = new AMAMOLOMitarbeiterVersicherung();
                                   lVersicherungDetail.MitarbeiterVersicherung.AMAMVBVGAusnahmeGrenzwerte = false;
                              }

                              lVersicherungBVG.VersicherungDetail = lVersicherungDetail;
                              this.ListVersicherungDetailBVG.Add(lVersicherungBVG);
                         }
                    }


                    // Shows the BVG tab and selects the tab for AktuelleVersicherungBVG only after
                    // the list is complete.
                    if (this.ListVersicherungDetailBVG != null && this.ListVersicherungDetailBVG.Count > 0)
                    {
                         this.VisibilityBVGTab = System.Windows.Visibility.Visible;
                         TabVersicherungBVGSelected(this.AktuelleVersicherungBVG);
                    }
               }
          }
          catch (Exception w)
          {
               AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, w.GetBaseException().ToString(), true);
          }
     }
     #endregion
     #endregion

     /// <summary>
     /// Sets the company-level display state on the screen from the company payroll record read
     /// through the caller's context, which this method does not dispose. It has no try/catch, so a
     /// failing read reaches the caller.
     /// </summary>
     private void GetMitarbeiterNachbearbeiten(AOMandantLohnContextCore pContextMandantLohn)
     {
          // Resets all three groups first, so values from an earlier load do not remain when no
          // mandant is set, no record is found or a setting has a value other than 2 or 3.
          SpesenreglementUnternehmen = false;
          SpesenreglementKanton = string.Empty;
          SpesenreglementDatum = string.Empty;
          VisibilitySpesenreglement = false;
          VisibilitySpesenreglementHelpButton = System.Windows.Visibility.Collapsed;
          VisibilitySpesenreglementHelpButton1 = System.Windows.Visibility.Collapsed;
          VisibilitySpesenreglementDetail = false;

          PrivatGeschaeftswagenUnternehmen = false;
          PrivatGeschaeftswagenKanton = string.Empty;
          PrivatGeschaeftswagenDatum = string.Empty;
          VisibilityPrivatGeschaeftswagen = false;
          VisibilityPrivatGeschaeftswagenDetail = false;

          MitarbeiterbeteiligungUnternehmen = false;
          MitarbeiterbeteiligungKanton = string.Empty;
          MitarbeiterbeteiligungDatum = string.Empty;
          VisibilityMitarbeiterbeteiligung = false;
          VisibilityMitarbeiterbeteiligungDetail = false;

          // With mandant ID 0 nothing is read. The fields keep their reset values, while
          // MAktuelleUnternehmensdaten and TextEinstellungRz52Unternehmen keep their previous
          // values.
          if (AALGlobal.GLAktuelleMandantenID != 0)
          {
               // Always reads the record with AMAMLMandantLohnID 1 through the given context. The
               // current mandant ID is only checked for being non-zero.
               MAktuelleUnternehmensdaten = AMADBLOMandantLohn.SelectOne(pContextMandantLohn, new AMAMOLOMandantLohn() { AMAMLMandantLohnID = 1 });
               if (MAktuelleUnternehmensdaten != null)
               {
                    // Value 1 selects the Eingehalten text. Any other value selects
                    // NichtEingehalten. The text is wrapped in parentheses.
                    if (MAktuelleUnternehmensdaten.AMAMLBedingungenRz52Eingehalten == 1)
                    {
                         TextEinstellungRz52Unternehmen = "(" + Resources.Resources.AOResource.COM_Rz52Eingehalten_Eingehalten + ")";
                    }
                    else
                    {
                         TextEinstellungRz52Unternehmen = "(" + Resources.Resources.AOResource.COM_Rz52Eingehalten_NichtEingehalten + ")";
                    }

                    // Values 2 and 3 show the detail area. Value 3 shows the employee's own option
                    // and presets Spesenreglement to true in new mode. Value 2 sets the company
                    // flag instead. Any other value keeps the reset state.
                    if (MAktuelleUnternehmensdaten.AMAMLSpesenreglement == 3 || MAktuelleUnternehmensdaten.AMAMLSpesenreglement == 2)
                    {
                         VisibilitySpesenreglementDetail = true;
                         if (MAktuelleUnternehmensdaten.AMAMLSpesenreglement == 3)
                         {
                              VisibilitySpesenreglement = true;
                              if (MNeuModus)
                              {
                                   Spesenreglement = true;
                              }
                         }
                         else
                         {
                              SpesenreglementUnternehmen = true;
                         }

                         // Canton text and date are filled only when the canton object is loaded.
                         // The date uses two-digit day and month and a four-digit year, and the
                         // "/" in the format is replaced by the current culture's date separator.
                         if (MAktuelleUnternehmensdaten.ASYMOSpesenreglementKanton != null)
                         {
                              SpesenreglementKanton = MAktuelleUnternehmensdaten.ASYMOSpesenreglementKanton.ASYKAKantonCode + " - " + MAktuelleUnternehmensdaten.ASYMOSpesenreglementKanton.ASYKABezeichnung;
                              SpesenreglementDatum = String.Format("{0:dd/MM/yyyy}", MAktuelleUnternehmensdaten.AMAMLSpesenreglementDatum).ToString();
                         }
                    }
                    // Must run after the preset above, because the help button for value 3 depends
                    // on Spesenreglement. It runs for every setting value and resets both buttons
                    // itself.
                    ShowSpesenreglementHelpButton(MAktuelleUnternehmensdaten);

                    // Same pattern for the company car setting, with its own canton and date. No
                    // help button exists for this group.
                    if (MAktuelleUnternehmensdaten.AMAMLPrivatGeschaeftswagen == 3 || MAktuelleUnternehmensdaten.AMAMLPrivatGeschaeftswagen == 2)
                    {
                         VisibilityPrivatGeschaeftswagenDetail = true;
                         if (MAktuelleUnternehmensdaten.AMAMLPrivatGeschaeftswagen == 3)
                         {
                              VisibilityPrivatGeschaeftswagen = true;
                              if (MNeuModus)
                              {
                                   PrivatGeschaeftswagen = true;
                              }
                         }
                         else
                         {
                              PrivatGeschaeftswagenUnternehmen = true;
                         }

                         if (MAktuelleUnternehmensdaten.ASYMOGeschaeftswagenKanton != null)
                         {
                              PrivatGeschaeftswagenKanton = MAktuelleUnternehmensdaten.ASYMOGeschaeftswagenKanton.ASYKAKantonCode + " - " + MAktuelleUnternehmensdaten.ASYMOGeschaeftswagenKanton.ASYKABezeichnung;
                              PrivatGeschaeftswagenDatum = String.Format("{0:dd/MM/yyyy}", MAktuelleUnternehmensdaten.AMAMLPrivatGeschaeftswagenDatum).ToString();
                         }
                    }

                    // Same pattern for employee participation. Values 2 and 3 show the detail, and
                    // 3 shows the employee option and presets it in new mode.
                    if (MAktuelleUnternehmensdaten.AMAMLMitarbeiterbeteiligung == 3 || MAktuelleUnternehmensdaten.AMAMLMitarbeiterbeteiligung == 2)
                    {
                         VisibilityMitarbeiterbeteiligungDetail = true;
                         if (MAktuelleUnternehmensdaten.AMAMLMitarbeiterbeteiligung == 3)
                         {
                              VisibilityMitarbeiterbeteiligung = true;
                              if (MNeuModus)
                              {
                                   Mitarbeiterbeteiligung = true;
                              }
                         }
                         else
                         {
                              MitarbeiterbeteiligungUnternehmen = true;
                         }

                         if (MAktuelleUnternehmensdaten.ASYMOMitarbeiterbeteiligungKanton != null)
                         {
                              MitarbeiterbeteiligungKanton = MAktuelleUnternehmensdaten.ASYMOMitarbeiterbeteiligungKanton.ASYKAKantonCode + " - " + MAktuelleUnternehmensdaten.ASYMOMitarbeiterbeteiligungKanton.ASYKABezeichnung;
                              MitarbeiterbeteiligungDatum = String.Format("{0:dd/MM/yyyy}", MAktuelleUnternehmensdaten.AMAMLMitarbeiterbeteiligungDatum).ToString();
                         }
                    }
               }
          }
     }

     /// <summary>
     /// Decides which of the two expense-rule help buttons, if any, is shown. This depends on where
     /// the Rz52 condition is defined, whether it is met, and the company's Spesenreglement value.
     /// </summary>
     private void ShowSpesenreglementHelpButton(AMAMOLOMandantLohn pAktuelleUnternehmensdaten)
     {
          // Stays false unless one of the branches below finds the condition met. False keeps both
          // buttons hidden.
          bool lRz52EingehaltenUnternehmen = false;
          try
          {
               // Both buttons are hidden at the start of every call, so a stale button disappears
               // even when the company data is null.
               this.VisibilitySpesenreglementHelpButton = System.Windows.Visibility.Collapsed;
               this.VisibilitySpesenreglementHelpButton1 = System.Windows.Visibility.Collapsed;
               if (pAktuelleUnternehmensdaten != null)
               {
                    // Definition ID 1 takes the condition from the company record (value 1 means
                    // met). ID 2 takes it from Rz52EingehaltenSelectedItem (ID 1 means met). Any
                    // other ID, or a null selection, leaves it unmet.
                    if (this.DefinitionEinstellungSelectedItem != null)
                    {
                         if (this.DefinitionEinstellungSelectedItem.ID == 1)
                         {
                              if (pAktuelleUnternehmensdaten.AMAMLBedingungenRz52Eingehalten == 1)
                              {
                                   lRz52EingehaltenUnternehmen = true;
                              }
                         }
                         else
                         {
                              if (this.DefinitionEinstellungSelectedItem.ID == 2 && this.Rz52EingehaltenSelectedItem != null)
                              {
                                   if (this.Rz52EingehaltenSelectedItem.ID == 1)
                                   {
                                        lRz52EingehaltenUnternehmen = true;
                                   }
                              }
                         }
                    }

                    // At most one button becomes visible. Setting 3 shows the first button only
                    // while Spesenreglement is true; setting 2 shows the second button regardless
                    // of Spesenreglement. For example, definition 2 with selection ID 1 and
                    // setting 3 while Spesenreglement is false shows neither.
                    if (lRz52EingehaltenUnternehmen && pAktuelleUnternehmensdaten.AMAMLSpesenreglement != 1)
                    {
                         if (pAktuelleUnternehmensdaten.AMAMLSpesenreglement == 3)
                         {
                              if (this.Spesenreglement)
                              {
                                   this.VisibilitySpesenreglementHelpButton = System.Windows.Visibility.Visible;
                              }
                         }
                         else
                         {
                              if (pAktuelleUnternehmensdaten.AMAMLSpesenreglement == 2)
                              {
                                   this.VisibilitySpesenreglementHelpButton1 = System.Windows.Visibility.Visible;
                              }
                         }
                    }
               }
          }
          catch (Exception w)
          {
               // Failures are logged, not rethrown, so the caller continues with whatever
               // visibilities were set before the failure.
               AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, w.GetBaseException().ToString(), true);
          }
     }
}
