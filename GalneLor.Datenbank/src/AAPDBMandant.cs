/*
 * Reads, writes and formats Mandant records through a repository built on a caller-supplied
 * AOApplikationContextCore; a null context makes a method return an empty collection, null or 0,
 * or do nothing. Before handing an entity to the repository, writes stamp its creator and changer
 * fields from ADBHistorie. Update keeps the stored creator by reading the previous row through
 * SelectOne, while Insert and InsertList take all four audit values from a fresh insert history.
 * Deleting a Mandant also removes its memo through AAPDBMandantMemo. The two formatters build
 * one-line or multi-line address text from the name and address fields.
 */
using System;
using GalneLor.Global;
using GalneLor.Model;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using GalneLor.Resources;

namespace GalneLor.Datenbank
{
    public static class AAPDBMandant
    {
        #region Selects
        /// <summary>
        /// Selects one object from AAPMOMandant object list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pMandant">AAPMOMandant</param>
        public static AAPMOMandant SelectOne(AOApplikationContextCore pContextApplikation, AAPMOMandant pMandant)
        {
            try
            {
                if (pContextApplikation != null )
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // The query filters on the ID alone, so AAPMAMandantID is the only part of
                    // pMandant that matters. The loop returns the first match at once and falls
                    // through to null when nothing matches.
                    foreach (AAPMOMandant one in repo.Select<AAPMOMandant>(one => one.AAPMAMandantID == pMandant.AAPMAMandantID))
                    {
                        return one;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                // GetBaseException puts the text of the innermost wrapped exception into the log.
                // The exception is then rethrown, so callers still see the failure.
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Gets a List of all items
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        public static ObservableCollection<AAPMOMandant> SelectAll(AOApplikationContextCore pContextApplikation)
        {
            // Created before the try, so a null context yields an empty collection rather than
            // null.
            ObservableCollection<AAPMOMandant> list = new ObservableCollection<AAPMOMandant>();
            try
            {
                if (pContextApplikation != null)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Unfiltered select: every Mandant row the repository yields is copied into
                    // the observable collection in the order received.
                    IEnumerable<AAPMOMandant> res = repo.Select<AAPMOMandant>();
                    list.Clear();
                    foreach (var one in res)
                    {
                        list.Add(one);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Gets a List of all sachbearbeiten from Mandant list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        public static ObservableCollection<string> SelectAllSachbearbeiter(AOApplikationContextCore pContextApplikation)
        {
            ObservableCollection<string> list = new ObservableCollection<string>();
            try
            {
                if (pContextApplikation != null)
                {
                    // Blank and whitespace-only names are filtered out, then the rest are ordered,
                    // projected to the name and de-duplicated. For example, 'Meier', '  ', 'Abt',
                    // 'Meier' gives 'Abt' and 'Meier' once each.
                    foreach (var one in pContextApplikation.AAPMOMandant.Where(u => u.AAPMASachbearbeiter.Trim() != "").OrderBy(u => u.AAPMASachbearbeiter).Select(u => u.AAPMASachbearbeiter).Distinct())
                    {
                        list.Add(one);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Select HoechsteNummer from AAPMOMandant list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        public static int SelectHoechsteMandantID(AOApplikationContextCore pContextApplikation)
        {
            // Defaults to 0, so a null context and an empty table both report 0.
            int res = 0;
            try
            {
                if (pContextApplikation != null)
                {
                    // Max on an empty int sequence throws InvalidOperationException, which the
                    // count check avoids. With stored IDs 3, 7 and 5 the result is 7.
                    if (pContextApplikation.AAPMOMandant.Select(_mandant => _mandant.AAPMAMandantID).Count() > 0)
                    {
                        res = pContextApplikation.AAPMOMandant.Select(_mandant => _mandant.AAPMAMandantID).Max();
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
        #endregion


        #region Update, Insert, Delete
        /// <summary>
        /// Update to AAPMOMandant list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pMandant">AAPMOMandant</param>
        public static void Update(AOApplikationContextCore pContextApplikation, AAPMOMandant pMandant)
        {
            // A null context or entity makes the whole call a no-op with nothing logged or thrown,
            // since this check sits outside the try.
            if (pContextApplikation != null && pMandant != null)
            {
                try
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    // Only rows with a positive ID are written, and only when a company name or a
                    // surname is present. Otherwise the call returns without a write.
                    if (pMandant.AAPMAMandantID > 0)
                    {
                        if (!String.IsNullOrEmpty(pMandant.AAPMAFirmenname) || !String.IsNullOrEmpty(pMandant.AAPMAName))
                        {
                            // Reloads the stored row by ID to carry its creator and creation date
                            // over, so these come from the database rather than from the incoming
                            // object. If no stored row exists, the fields stay as passed in.
                            AAPMOMandant prev = SelectOne(pContextApplikation, pMandant);
                            if (prev != null)
                            {
                                pMandant.AHIErsteller = prev.AHIErsteller;
                                pMandant.AHIErstellDatum = prev.AHIErstellDatum;
                                prev = null;
                            }

                            // Only the changer and change date come from the update history; a
                            // null history leaves them as passed in.
                            ADBHistorie history = ADBHistorie.SetHistorieForUpdate();
                            if (history != null)
                            {
                                pMandant.AHIAenderer = history.AHIAenderer;
                                pMandant.AHIAenderungsDatum = history.AHIAenderungsDatum;
                                history = null;
                            }

                            repo.Update<AAPMOMandant>(pMandant);
                        }
                    }
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Insert to AAPMOMandant list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pMandant">AAPMOMandant</param>
        public static void Insert(AOApplikationContextCore pContextApplikation, AAPMOMandant pMandant)
        {
            // The ID must already be positive before the call, because this method assigns none.
            // With an ID of 0, nothing is inserted.
            if (pContextApplikation != null && pMandant != null && pMandant.AAPMAMandantID > 0)
            {
                try
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);

                    // Creator and changer fields all come from the same insert history, so a new
                    // row starts with equal creation and change values.
                    ADBHistorie history = ADBHistorie.SetHistorieForInsert();
                    pMandant.AHIErsteller = history.AHIErsteller;
                    pMandant.AHIErstellDatum = history.AHIErstellDatum;
                    pMandant.AHIAenderer = history.AHIAenderer;
                    pMandant.AHIAenderungsDatum = history.AHIAenderungsDatum;
                    history = null;

                    repo.Insert<AAPMOMandant>(pMandant);
                }
                catch (Exception ex)
                {
                    AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                    throw ex;
                }
            }
        }

        /// <summary>
        /// InsertOderUpdate to AAPMOMandant list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pMandant">AAPMOMandant</param>
        /// <param name="pNeuModus">Bool</param>
        public static void InsertOderUpdate(AOApplikationContextCore pContextApplikation, AAPMOMandant pMandant, bool pNeuModus)
        {
            // The caller's flag alone picks the path, and no lookup checks whether the ID already
            // exists. AAPDBMandantMemo.InsertOderUpdate, by contrast, decides by a lookup.
            if (pNeuModus) { Insert(pContextApplikation, pMandant); }
            else { Update(pContextApplikation, pMandant); }
        }

        /// <summary>
        /// InsertList to AAPMOMandant list
        /// </summary>
        /// <param name="pContextApplikation">AOApplikationContextCore</param>
        /// <param name="pListMandant">List<AAPMOMandant></param>
        public static void InsertList(AOApplikationContextCore pContextApplikation, List<AAPMOMandant> pListMandant)
        {
            try
            {
                if (pContextApplikation != null && pListMandant != null && pListMandant.Count > 0)
                {
                    // One history is fetched for the whole list, so every item gets the same
                    // creator, changer and timestamps. Unlike Insert, items are not checked for
                    // positive IDs here.
                    ADBHistorie history = ADBHistorie.SetHistorieForInsert();
                    foreach (var item in pListMandant)
                    {
                        item.AHIErsteller = history.AHIErsteller;
                        item.AHIErstellDatum = history.AHIErstellDatum;
                        item.AHIAenderer = history.AHIAenderer;
                        item.AHIAenderungsDatum = history.AHIAenderungsDatum;
                    }
                    history = null;
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.InsertList<AAPMOMandant>(pListMandant);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Deletes from AAPMOMandant list
        /// </summary>
        /// <param name="pContextApplikation">pContextApplikation</param>
        /// <param name="pMandant">pMandant</param>
        public static void Loeschen(AOApplikationContextCore pContextApplikation, AAPMOMandant pMandant)
        {
            try
            {
                // A null context, a null entity or a non-positive ID skips the delete and the memo
                // cleanup entirely.
                if (pContextApplikation != null && pMandant != null && pMandant.AAPMAMandantID > 0)
                {
                    AOApplikationRepositoryCore repo = new AOApplikationRepositoryCore(pContextApplikation);
                    repo.Delete<AAPMOMandant>(pMandant);

                    // Memos are tied to the Mandant by its ID. A new memo object carrying only
                    // that ID is passed to AAPDBMandantMemo.Loeschen, and the count check avoids
                    // the call when no memo exists.
                    if ((repo.Count<AAPMOMandantMemo>(one => one.AAPMAMMandantID == pMandant.AAPMAMandantID)) > 0)
                    {
                        AAPDBMandantMemo.Loeschen(pContextApplikation, new AAPMOMandantMemo() { AAPMAMMandantID = pMandant.AAPMAMandantID });
                    }
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(System.Diagnostics.TraceLevel.Error, ex.GetBaseException().ToString());
                throw ex;
            }
        }
        #endregion


        #region  Converts
        /// <summary>
        /// Converts an Mandant alements into a string
        /// </summary>
        /// <param name="pMandant">Mandant</param>
        /// <param name="pInklusivlStrasse">Bool</param>
        /// <param name="pMandantZuerestNeuLesen">Bool</param>
        public static string AdresseToString(AAPMOMandant pMandant, bool pInklusivlStrasse, bool pMandantZuerestNeuLesen)
        {
            string res = "";
            string vName = "";
            string vStrasse = "";
            // When a re-read is requested, a separate context is opened on the global connection
            // string and disposed after the lookup, so the text reflects stored data. If no row
            // matches, pMandant becomes null and the method returns an empty string.
            if (pMandantZuerestNeuLesen)
            {
                using (var ctx = new AOApplikationContextCore(AALGlobal.GLDatenbankApplikationConnectionString))
                {
                    AOApplikationContextCore.CheckDbConnectionOpen(ctx);
                    pMandant = AAPDBMandant.SelectOne(ctx, pMandant);
                }
            }
            if (pMandant != null)
            {
                // A company name wins over the personal name. Only without one are surname and
                // first name joined with a space, surname first.
                if (!String.IsNullOrEmpty(pMandant.AAPMAFirmenname))
                {
                    vName = pMandant.AAPMAFirmenname;
                }
                else
                {
                    if (!String.IsNullOrEmpty(pMandant.AAPMAName))
                    {
                        vName = pMandant.AAPMAName;
                    }
                    if (!String.IsNullOrEmpty(pMandant.AAPMAVorname))
                    {
                        if (!String.IsNullOrEmpty(vName))
                        {
                            vName = vName + " " + pMandant.AAPMAVorname;
                        }
                        else
                        {
                            vName = pMandant.AAPMAVorname;
                        }
                    }
                }
                // The street is used only when requested, but postcode and town are appended
                // either way.
                if (pInklusivlStrasse)
                {
                    if (!String.IsNullOrEmpty(pMandant.AAPMAStrasse))
                    {
                        vStrasse = pMandant.AAPMAStrasse;
                    }
                }
                // The postcode follows the street after ', ' and the town follows after a space.
                // Each falls back to standing alone when nothing precedes it.
                if (!String.IsNullOrEmpty(pMandant.AAPMAPlz))
                {
                    if (!String.IsNullOrEmpty(vStrasse))
                    {
                        vStrasse = vStrasse + ", " + pMandant.AAPMAPlz;
                    }
                    else
                    {
                        vStrasse = pMandant.AAPMAPlz;
                    }
                }

                if (!String.IsNullOrEmpty(pMandant.AAPMAOrt))
                {
                    if (!String.IsNullOrEmpty(vStrasse))
                    {
                        vStrasse = vStrasse + " " + pMandant.AAPMAOrt;
                    }
                    else
                    {
                        vStrasse = pMandant.AAPMAOrt;
                    }
                }
                // Example: ID 12, no company, surname Muster, first name Anna, street Weg 1,
                // postcode 8000, town Bern, street included. This gives the TXT_Mandant resource
                // text followed by ': 12 - Muster Anna, Weg 1, 8000 Bern'. The ', ' between name
                // and address is written even when either part is empty.
                res = GalneLor.Resources.Resources.AOResource.TXT_Mandant + ": " + pMandant.AAPMAMandantID.ToString() + " - " + vName + ", " + vStrasse;
            }
            return res;
        }

        /// <summary>
        /// Converts an Mandant alements into a string
        /// </summary>
        /// <param name="pMandant">Mandant</param>
        /// <param name="pInklusivName">Bool</param>
        public static string MandantenAdresseFormatiert(AAPMOMandant pMandant, bool pInklusivName)
        {
            string strAdresse = "";
            string vName = "";
            string vStrasse = "";
            // A null Mandant returns an empty string. Otherwise the name is chosen with the same
            // company-first rule as AdresseToString, but only when pInklusivName is set.
            if (pMandant != null)
            {
                if (pInklusivName)
                {
                    if (!String.IsNullOrEmpty(pMandant.AAPMAFirmenname))
                    {
                        vName = pMandant.AAPMAFirmenname;
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(pMandant.AAPMAName)) { vName = pMandant.AAPMAName; }
                        if (!String.IsNullOrEmpty(pMandant.AAPMAVorname))
                        {
                            if (!String.IsNullOrEmpty(vName)) { vName = vName + " " + pMandant.AAPMAVorname; }
                            else { vName = pMandant.AAPMAVorname; }
                        }
                    }
                }
                // Street, additional line and postcode are separated by Environment.NewLine, but
                // only between non-empty parts. Without a postcode, the town is appended with a
                // space to whatever line precedes it.
                if (!String.IsNullOrEmpty(pMandant.AAPMAStrasse)) { vStrasse = pMandant.AAPMAStrasse; }
                if (!String.IsNullOrEmpty(pMandant.AAPMAZusatz))
                {
                    if (!String.IsNullOrEmpty(vStrasse)) { vStrasse = vStrasse + Environment.NewLine + pMandant.AAPMAZusatz; }
                    else { vStrasse = pMandant.AAPMAZusatz; }
                }
                if (!String.IsNullOrEmpty(pMandant.AAPMAPlz))
                {
                    if (!String.IsNullOrEmpty(vStrasse)) { vStrasse = vStrasse + Environment.NewLine + pMandant.AAPMAPlz; }
                    else { vStrasse = pMandant.AAPMAPlz; }
                }

                if (!String.IsNullOrEmpty(pMandant.AAPMAOrt))
                {
                    if (!String.IsNullOrEmpty(vStrasse)) { vStrasse = vStrasse + " " + pMandant.AAPMAOrt; }
                    else { vStrasse = pMandant.AAPMAOrt; }
                }

                // Example: no company, surname Muster, first name Anna, street Weg 1, no
                // additional line, postcode 8000, town Bern. With the name included this gives
                // 'Muster Anna', 'Weg 1' and '8000 Bern' on three lines. If the name is requested
                // but every name field is empty, the result still starts with a line break.
                if (pInklusivName) { strAdresse = vName + Environment.NewLine + vStrasse; }
                else { strAdresse = vStrasse; }
            }
            return strAdresse;
        }
        #endregion
    }
}
