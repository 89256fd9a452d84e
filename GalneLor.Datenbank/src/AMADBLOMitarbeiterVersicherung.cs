/*
 * Reads and writes the rows of AMAMOLOMitarbeiterVersicherung, which link a Mitarbeiter to a
 * Versicherung and an optional detail for one year, in the AOMandantLohnContextCore passed to each
 * call. The static methods keep no state between calls. Each call either queries the context's set
 * directly or creates its own AOMandantRepositoryCore around that context. The read methods copy
 * their results into a new ObservableCollection, which comes back empty when a guard fails. The
 * write methods stamp the history fields from ADBHistorie before the repository call, and all but
 * Insert and UpdateList also clear the Mitarbeiter and Versicherung references. Update calls
 * SelectOne to recover the creator fields when the caller's object has none, and every method logs
 * the base exception text before rethrowing.
 */
using GalneLor.Global;
using GalneLor.Model;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;

namespace GalneLor.Datenbank
{
    /// <summary>
    /// Has only static methods and no fields, so concurrent callers share nothing here beyond the
    /// context they pass in.
    /// </summary>
    public class AMADBLOMitarbeiterVersicherung
    {
		/// <summary>
		/// Returns how many rows exist for the year and insurance. A detail ID of 0 means any
		/// detail; any other value narrows the count to that detail. Example: pJahr 2024,
		/// pVersicherungID 5, pVersicherungDetailID 0 counts every 2024 row of insurance 5,
		/// whatever its detail.
		/// </summary>
		public static int CheckExist(AOMandantLohnContextCore pContextMandantLohn,
									 int pJahr,
		                             int pVersicherungID,
									 int pVersicherungDetailID)
		{
			// Stays 0 when the context is null or the year is not positive, so callers cannot tell
			// a failed guard from an empty table.
			int lAnzahl = 0; // Rückgabewert MitarbeiterVersicherungen

			try
			{
				if (pContextMandantLohn != null && pJahr > 0)
				{
					if (pVersicherungDetailID == 0) 
	                {
						// AsNoTracking keeps the counted rows out of the context's change tracker,
						// and the Select projection does not change the count.
						lAnzahl =
						(
							pContextMandantLohn.AMAMOLOMitarbeiterVersicherung.AsNoTracking().
													           Where(_mitarbeiterVersicherung => (_mitarbeiterVersicherung.AMAKJJahr == pJahr) &&
											                                                     (_mitarbeiterVersicherung.AMAVEVersicherungID == pVersicherungID)).
				                                               Select(_mitarbeiterVersicherung => _mitarbeiterVersicherung.AMAVEVersicherungID)).Count();
						}
					else
	                {
						// Same query as the branch above, with the detail ID added as a third
						// condition.
						lAnzahl =
						(
							pContextMandantLohn.AMAMOLOMitarbeiterVersicherung.AsNoTracking().
													           Where(_mitarbeiterVersicherung => (_mitarbeiterVersicherung.AMAKJJahr == pJahr) &&
											                                                     (_mitarbeiterVersicherung.AMAVEVersicherungID == pVersicherungID) &&
											                                                     (_mitarbeiterVersicherung.AMAVEDVersicherungDetailID == pVersicherungDetailID)).
			                                                   Select(_mitarbeiterVersicherung => _mitarbeiterVersicherung.AMAVEVersicherungID)).Count();
						}
					}
			
		        return lAnzahl;
	            }
	            catch (Exception lErr)
	            {
				    // Logs the innermost exception's text before the exception propagates to the
				    // caller.
				    AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
				    throw lErr;
	            }
			}


        /// <summary>
        /// With pStatus 1 every row of the year is returned. Any other status keeps only rows whose
        /// Mitarbeiter has no AMAMILetzterAustritt or one after 31 December of pJahr. Example: for
        /// pJahr 2023, an exit on 2023-12-31 at midnight is excluded because the comparison is
        /// strict, while an exit on 2024-01-15 is kept. The g =&gt; g.Mitarbeiter argument is
        /// passed to SelectInclude1 next to the filter.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterVersicherung> SelectAllNurAktivInclude(AOMandantLohnContextCore pContextMandantLohn, 
		                                                                                             int pJahr,
		                                                                                             int pStatus)
        {
			// Erzeuge neue ObservableCollection --------------------------------------------------------------
			ObservableCollection<AMAMOLOMitarbeiterVersicherung> _carierCollection = new ObservableCollection<AMAMOLOMitarbeiterVersicherung>();

			// Stays null when the guard fails, but the loop that reads it is then never reached.
			IEnumerable<AMAMOLOMitarbeiterVersicherung> lListMitarbeiterVersicherung = null;

			if (pContextMandantLohn != null && pJahr > 0)
	        {
                try
                {
                    // The value is 31 December at 00:00. A pJahr above 9999 makes the DateTime
                    // constructor throw, and the catch below logs and rethrows that exception. An
                    // exit on 31 December with a time later than midnight counts as after this
                    // value.
                    DateTime _letzterTagJahr = new DateTime(pJahr, 12, 31);

                    AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (pStatus == 1)
		            {
			            lListMitarbeiterVersicherung = lAOMandantRepository.SelectInclude1<AMAMOLOMitarbeiterVersicherung>(g => g.Mitarbeiter, 
				                                                                                                           whereClause => (whereClause.AMAKJJahr == pJahr));
		            }
		            else
		            {
			            lListMitarbeiterVersicherung = lAOMandantRepository.SelectInclude1<AMAMOLOMitarbeiterVersicherung>(g => g.Mitarbeiter, 
				                                                                                                           whereClause => (whereClause.AMAKJJahr == pJahr) && 
																															              ((whereClause.Mitarbeiter.AMAMILetzterAustritt == null) || (whereClause.Mitarbeiter.AMAMILetzterAustritt > _letzterTagJahr)));
			            }

				    // lösche ItemsSource
                    _carierCollection.Clear();
		
					// The results are copied one by one because the method returns an
					// ObservableCollection rather than the repository's IEnumerable.
					foreach (AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherung in lListMitarbeiterVersicherung)
                    {
                        _carierCollection.Add(lMitarbeiterVersicherung);
                    }
                }
			    catch (Exception lErr)
			    {
				    AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
				    throw lErr;
			    }
            }
				
			// Empty, never null, when the context is null or pJahr is not positive.
			return _carierCollection;
        }


		 /// <summary>
		 /// Looks up the stored row that matches the argument's year, employee, insurance and
		 /// detail IDs, and returns the first one yielded or null. Update uses it to recover the
		 /// creator fields.
		 /// </summary>
		 public static AMAMOLOMitarbeiterVersicherung SelectOne(AOMandantLohnContextCore pContextMandantLohn,
		                                                        AMAMOLOMitarbeiterVersicherung pMitarbeiterVersicherung)
		{
			try
			{
				if (pContextMandantLohn != null && pMitarbeiterVersicherung != null)
                {
    		        AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
	
		            // Returning inside the loop stops at the first match, so if several rows
		            // matched, only one would come back.
		            foreach (AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherung in lAOMandantRepository.Select<AMAMOLOMitarbeiterVersicherung>(one => one.AMAKJJahr == pMitarbeiterVersicherung.AMAKJJahr &&
				                                                                                                                                     one.AMAMIMitarbeiterID == pMitarbeiterVersicherung.AMAMIMitarbeiterID &&
				                                                                                                                                     one.AMAVEVersicherungID == pMitarbeiterVersicherung.AMAVEVersicherungID &&
				                                                                                                                                     one.AMAVEDVersicherungDetailID == pMitarbeiterVersicherung.AMAVEDVersicherungDetailID))
    		            {
    			            return lMitarbeiterVersicherung;
						}
	            }
	
	            // Also reached when the context or the argument is null.
	            return null;
			}
			catch (Exception lErr)
			{
				AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
				throw lErr;
			}
		}


        /// <summary>
        /// Returns every row for all years, untracked. When TableExist reports that the table is
        /// missing, the result is an empty collection instead of a query failure.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn)
        {
            ObservableCollection<AMAMOLOMitarbeiterVersicherung> _carierCollection = new ObservableCollection<AMAMOLOMitarbeiterVersicherung>();

			try
			{
				if (pContextMandantLohn != null)
                {
                    AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

                    if (lAOMandantRepository.TableExist<AMAMOLOMitarbeiterVersicherung>())
		            {
                        // ToList loads the whole table into memory at once.
                        List<AMAMOLOMitarbeiterVersicherung> lListMitarbeiterVersicherung = pContextMandantLohn.AMAMOLOMitarbeiterVersicherung.AsNoTracking().ToList();
					        
						_carierCollection.Clear();
						
                        foreach (AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherung in lListMitarbeiterVersicherung)
                        {
                            _carierCollection.Add(lMitarbeiterVersicherung);
                        }
					}
                }

                return _carierCollection;
            }
			catch (Exception lErr)
			{
                AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString());
				throw lErr;
			}
        }		
		 
		 
		/// <summary>
		/// Filters by employee ID and year. Unlike the other year-based methods, it has no
		/// positive-year guard, so pJahr 0 simply runs a query for year 0.
		/// </summary>
		public static ObservableCollection<AMAMOLOMitarbeiterVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn,
		                                                                             int pMitarbeiterID,
		                                                                             int pJahr)
        {
            ObservableCollection<AMAMOLOMitarbeiterVersicherung> _carierCollection = new ObservableCollection<AMAMOLOMitarbeiterVersicherung>();

			try
			{
				if (pContextMandantLohn != null)
                {
   			        List<AMAMOLOMitarbeiterVersicherung> lListMitarbeiterVersicherung = pContextMandantLohn.AMAMOLOMitarbeiterVersicherung.AsNoTracking().Where(whereClause => (whereClause.AMAKJJahr == pJahr) && (whereClause.AMAMIMitarbeiterID == pMitarbeiterID)).ToList();
			
		            _carierCollection.Clear();
		
		            foreach (AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherung in lListMitarbeiterVersicherung)
                    {
                        _carierCollection.Add(lMitarbeiterVersicherung);
                    }
	            }
				return _carierCollection;
			}
			catch (Exception lErr)
			{
				AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
				throw lErr;
			}
		}


        /// <summary>
        /// Adds AMAMVVersicherungsArt to the employee and year filter, and loads each row's
        /// Versicherung through Include so callers can read it. A null pMitarbeiter yields an empty
        /// collection.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterVersicherung> SelectAll(AOMandantLohnContextCore pContextMandantLohn,
		                                                                             AMAMOLOMitarbeiter pMitarbeiter,
		                                                                             int pJahr,
				                                                                     int pVersicherungsArt)
        {
            ObservableCollection<AMAMOLOMitarbeiterVersicherung> _carierCollection = new ObservableCollection<AMAMOLOMitarbeiterVersicherung>();

			try
			{
				if (pContextMandantLohn != null && pMitarbeiter != null)
                {
   			        // The employee ID is read from pMitarbeiter, and that object is not itself
   			        // used in the query.
   			        List<AMAMOLOMitarbeiterVersicherung> lListMitarbeiterVersicherung = pContextMandantLohn.AMAMOLOMitarbeiterVersicherung.AsNoTracking().Include(i => i.Versicherung).Where(w => (w.AMAKJJahr == pJahr) && (w.AMAMIMitarbeiterID == pMitarbeiter.AMAMIMitarbeiterID) && (w.AMAMVVersicherungsArt == pVersicherungsArt)).ToList();
					
					_carierCollection.Clear();
			
					foreach (AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherung in lListMitarbeiterVersicherung)
                    {
                        _carierCollection.Add(lMitarbeiterVersicherung);
                    }
	            }

                return _carierCollection;
			}
			catch (Exception lErr)
			{
				AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
				throw lErr;
			}
		}


        /// <summary>
        /// Takes all three filter values (year, insurance ID and detail ID) from
        /// pVersicherungDetail, so the result is every employee row attached to that exact detail.
        /// </summary>
        public static ObservableCollection<AMAMOLOMitarbeiterVersicherung> SelectAllBVG(AOMandantLohnContextCore pContextMandantLohn,
		                                                                                AMAMOLOVersicherungDetail pVersicherungDetail)
        {
            ObservableCollection<AMAMOLOMitarbeiterVersicherung> _carierCollection = new ObservableCollection<AMAMOLOMitarbeiterVersicherung>();

			try
			{
				if (pContextMandantLohn != null && pVersicherungDetail != null)
                {
    		        AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
		
                    IEnumerable<AMAMOLOMitarbeiterVersicherung> lListMitarbeiterVersicherung = lAOMandantRepository.Select<AMAMOLOMitarbeiterVersicherung>(whereClause => (whereClause.AMAKJJahr == pVersicherungDetail.AMAKJJahr) &&
					                                                                                                                                        (whereClause.AMAVEVersicherungID == pVersicherungDetail.AMAVEVersicherungID) &&
					                                                                                                                                        (whereClause.AMAVEDVersicherungDetailID == pVersicherungDetail.AMAVEDVersicherungDetailID));
					_carierCollection.Clear();
					
                    foreach (AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherung in lListMitarbeiterVersicherung)
                    {
                        _carierCollection.Add(lMitarbeiterVersicherung);
                    }
	            }
                return _carierCollection;
			}
			catch (Exception lErr)
			{
				AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
				throw lErr;
			}
		}


		/// <summary>
		/// Requires a positive year, employee and insurance. The detail ID is not checked, so
		/// detail 0 is accepted. Returns the repository's result, or null when a guard fails and
		/// nothing is written.
		/// </summary>
		public static AMAMOLOMitarbeiterVersicherung Insert(AOMandantLohnContextCore pContextMandantLohn,
		                                                    AMAMOLOMitarbeiterVersicherung pMitarbeiterVersicherung)
        {
            AMAMOLOMitarbeiterVersicherung lmitarbeiterVersicherung = null;
			
			if (pContextMandantLohn != null && pMitarbeiterVersicherung != null)
			{
				if ((pMitarbeiterVersicherung.AMAKJJahr > 0) && (pMitarbeiterVersicherung.AMAMIMitarbeiterID > 0) && (pMitarbeiterVersicherung.AMAVEVersicherungID > 0))
				{
	               try
	               {
				       AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
		
					   // Setze Historie-Felder vom Aufrufer zurück
					   ADBHistorie lDBHistorie = ADBHistorie.SetHistorieForInsert();
		
					   // All four history fields are overwritten, so any creator or modifier
					   // values the caller set are discarded. The values are written onto the
					   // caller's own object.
					   pMitarbeiterVersicherung.AHIErsteller      = lDBHistorie.AHIErsteller;
					   pMitarbeiterVersicherung.AHIErstellDatum   = lDBHistorie.AHIErstellDatum;
					   pMitarbeiterVersicherung.AHIAenderer       = lDBHistorie.AHIAenderer;
					   pMitarbeiterVersicherung.AHIAenderungsDatum = lDBHistorie.AHIAenderungsDatum;
		
					   lDBHistorie = null;
	
				       // Unlike InsertList, Update and the single Loeschen, this path leaves
				       // Mitarbeiter and Versicherung as the caller set them.
				       lmitarbeiterVersicherung = lAOMandantRepository.Insert<AMAMOLOMitarbeiterVersicherung>(pMitarbeiterVersicherung);
	               }
	               catch (Exception lErr)
	               {
		               AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
		               throw lErr;
	               }
				}
			}

			return lmitarbeiterVersicherung;
		}
		

		/// <summary>
		/// Both branches null Mitarbeiter and Versicherung on every item. With pSetHistorieFelder
		/// false, the caller's history values are kept, for example when copying existing rows.
		/// </summary>
		public static void InsertList(AOMandantLohnContextCore pContextMandantLohn,
		                              List<AMAMOLOMitarbeiterVersicherung> pListMitarbeiterVersicherung,
		                              bool pSetHistorieFelder = true)
		{
			try
			{
	           if (pContextMandantLohn != null && pListMitarbeiterVersicherung != null)
               {
	               if (pListMitarbeiterVersicherung.Count > 0)
	               {
	                   // One ADBHistorie is created for the whole list, so every item gets the
	                   // same creator, modifier and timestamps.
	                   if (pSetHistorieFelder)
	                   {
	                      // Setze Historie-Felder vom Aufrufer zurück
	                      ADBHistorie lDBHistorie = ADBHistorie.SetHistorieForInsert();
		
	                      foreach (AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherung in pListMitarbeiterVersicherung)
	                      {
			                  // Setze Objektreferenzen zurück
			                  lMitarbeiterVersicherung.Mitarbeiter = null;
					          lMitarbeiterVersicherung.Versicherung = null;

			                  lMitarbeiterVersicherung.AHIErsteller      = lDBHistorie.AHIErsteller;
			                  lMitarbeiterVersicherung.AHIErstellDatum   = lDBHistorie.AHIErstellDatum;
			                  lMitarbeiterVersicherung.AHIAenderer       = lDBHistorie.AHIAenderer;
			                  lMitarbeiterVersicherung.AHIAenderungsDatum = lDBHistorie.AHIAenderungsDatum;
	                      }
		
	                      lDBHistorie = null;
	                   }
			           else
			           {
	                      foreach (AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherung in pListMitarbeiterVersicherung)
	                      {
			                  // Setze Objektreferenzen zurück
			                  lMitarbeiterVersicherung.Mitarbeiter = null;
					          lMitarbeiterVersicherung.Versicherung = null;
	                      }
			           }

		               AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

					   // When the table does not exist, nothing is inserted and no error is
					   // raised, but the items have already been modified above.
					   if (lAOMandantRepository.TableExist<AMAMOLOMitarbeiterVersicherung>())
					   {
				           lAOMandantRepository.InsertList<AMAMOLOMitarbeiterVersicherung>(pListMitarbeiterVersicherung);
					   }
	               }
               }
			}
			catch (Exception lErr)
			{
				AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString());
				throw lErr;
			}
		}


		/// <summary>
		/// Steps run in a fixed order. First, if the caller's AHIErsteller is null or empty, the
		/// creator fields are copied from the stored row. Next, unless pAufrufAusMigrationDB is
		/// true, the modifier fields are stamped. Then the navigation references are cleared, and
		/// finally the repository update runs. With pAufrufAusMigrationDB true, the caller's
		/// AHIAenderer and AHIAenderungsDatum are sent unchanged.
		/// </summary>
		public static void Update(AOMandantLohnContextCore pContextMandantLohn,
		                          AMAMOLOMitarbeiterVersicherung pMitarbeiterVersicherung,
		                          bool pAufrufAusMigrationDB = false)
        {
			if (pContextMandantLohn != null && pMitarbeiterVersicherung != null)
			{
	            try
	            {
		            AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);

					// The update is skipped without any message when year, employee or insurance
					// is zero or negative, or the detail is negative; Insert and the single delete
					// check only the first three.
					if (pMitarbeiterVersicherung.AMAKJJahr > 0 && pMitarbeiterVersicherung.AMAMIMitarbeiterID > 0 && pMitarbeiterVersicherung.AMAVEVersicherungID > 0 && pMitarbeiterVersicherung.AMAVEDVersicherungDetailID >= 0)
					{
						// The stored row is read only when the creator is empty. A caller that
						// supplies a creator is trusted for both creator fields.
						if (string.IsNullOrEmpty(pMitarbeiterVersicherung.AHIErsteller))
						{
							// The stored row is matched on year, employee, insurance and detail
							// together, the same four values the guard above checks.
							AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherungDB = SelectOne(pContextMandantLohn, pMitarbeiterVersicherung);

							// If no stored row matches, the creator fields stay empty and are sent
							// that way.
							if (lMitarbeiterVersicherungDB != null)
							{
								// Setze Historie-Felder
								pMitarbeiterVersicherung.AHIErsteller      = lMitarbeiterVersicherungDB.AHIErsteller;
								pMitarbeiterVersicherung.AHIErstellDatum   = lMitarbeiterVersicherungDB.AHIErstellDatum;

								lMitarbeiterVersicherungDB = null;
							}
						}

						if (!pAufrufAusMigrationDB)
						{
						    // Setze Historie-Felder
		                    ADBHistorie lDBHistorie = ADBHistorie.SetHistorieForUpdate();

				            // If SetHistorieForUpdate returns null, the modifier fields keep
				            // whatever the caller set.
				            if (lDBHistorie != null)
				            {
				                pMitarbeiterVersicherung.AHIAenderer       = lDBHistorie.AHIAenderer;
				                pMitarbeiterVersicherung.AHIAenderungsDatum = lDBHistorie.AHIAenderungsDatum;

								lDBHistorie = null;
			                }
						}

						// Setze Objektreferenzen zurück, damit Fehler vermieden wird
						pMitarbeiterVersicherung.Mitarbeiter = null;
						pMitarbeiterVersicherung.Versicherung= null;

						// Update
				        lAOMandantRepository.Update<AMAMOLOMitarbeiterVersicherung>(pMitarbeiterVersicherung);
					}
	            }
	            catch (Exception lErr)
	            {
		            AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
		            throw lErr;
	            }
            }
		}


		/// <summary>
		/// Stamps the modifier fields on each item, but SetHistorieForUpdate is called once per
		/// item, so timestamps within one list may differ. Unlike Update, it applies no key guard,
		/// does not recover creator fields, does not clear the navigation references and does not
		/// check that the table exists.
		/// </summary>
		public static void UpdateList(AOMandantLohnContextCore pContextMandantLohn,
		                              List<AMAMOLOMitarbeiterVersicherung> pListMitarbeiterVersicherung)
        {
			if (pContextMandantLohn != null && pListMitarbeiterVersicherung != null)
			{
			    if (pListMitarbeiterVersicherung.Count > 0)
			    {
			        try
			        {
				        foreach (AMAMOLOMitarbeiterVersicherung lMitarbeiterVersicherung in pListMitarbeiterVersicherung)
				        {
							// Setze Historie-Felder, damit die Historie-Informationen aktualisiert werden
							ADBHistorie lDBHistorie = ADBHistorie.SetHistorieForUpdate();
		
					        if (lDBHistorie != null)
					        {
					            lMitarbeiterVersicherung.AHIAenderer = lDBHistorie.AHIAenderer;
					            lMitarbeiterVersicherung.AHIAenderungsDatum = lDBHistorie.AHIAenderungsDatum;
								lDBHistorie = null;
							}
				        }
			
			            // The repository is created only after every item has been stamped, so all
			            // items are handed over in one UpdateList call.
			            AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
			            lAOMandantRepository.UpdateList<AMAMOLOMitarbeiterVersicherung>(pListMitarbeiterVersicherung);
			        }
			        catch (Exception lErr)
			        {
				        AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
				        throw lErr;
			        }
				}
	        }
		}


		/// <summary>
		/// Deletes one row only when year, employee and insurance are positive. Otherwise it
		/// returns silently, and the row is not deleted.
		/// </summary>
		public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn,
		                            AMAMOLOMitarbeiterVersicherung pMitarbeiterVersicherung)
        {
	        try
	        {
		        if (pContextMandantLohn != null && pMitarbeiterVersicherung != null)
                {
    		        AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
		
					if ((pMitarbeiterVersicherung.AMAKJJahr > 0) && (pMitarbeiterVersicherung.AMAMIMitarbeiterID > 0) && (pMitarbeiterVersicherung.AMAVEVersicherungID > 0))
					{
						// Setze Joins zurück, damit Fehler vermieden wird
						pMitarbeiterVersicherung.Mitarbeiter = null;
						pMitarbeiterVersicherung.Versicherung= null;

       			        lAOMandantRepository.Delete<AMAMOLOMitarbeiterVersicherung>(pMitarbeiterVersicherung);
					}
	            }
	        }
	        catch (Exception lErr)
	        {
		        AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
		        throw lErr;
	        }
		}


		/// <summary>
		/// Removes every row of the given year, for all employees and insurances, in one
		/// DeleteWhere call. A year of 0 or less deletes nothing.
		/// </summary>
		public static void Loeschen(AOMandantLohnContextCore pContextMandantLohn, int pJahr)
		{
			if (pContextMandantLohn != null && pJahr > 0)
			{
	            try
	            {
		            AOMandantRepositoryCore lAOMandantRepository = new AOMandantRepositoryCore(pContextMandantLohn);
			
		            lAOMandantRepository.DeleteWhere<AMAMOLOMitarbeiterVersicherung>(one => one.AMAKJJahr == pJahr);
	            }
	            catch (Exception lErr)
	            {
		            AALGlobalLog.Write(TraceLevel.Error, lErr.GetBaseException().ToString(), true);
		            throw lErr;
	            }
			}
		}		
	}
}
