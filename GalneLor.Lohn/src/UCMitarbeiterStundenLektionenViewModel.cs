/*
 * Loads one employee's hours and lessons for one calendar year and presents them as a fixed
 * twelve-month list for a grid. StartKalenderJahr and StartMitarbeiterID must be set before the
 * view raises LoadedCommand, because OnLoaded reads them once, only while ListStundenLektionen is
 * still null. The rows returned by SelectAusbezahlteStundenLektionen are merged by PeriodeID into
 * twelve prepared month rows, which replace ListStundenLektionen. Errors are logged rather than
 * rethrown. AOCleanup clears the list and unregisters the instance from the messenger.
 */
using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Resources.Resources;
using GalneLor.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace GalneLor.Lohn
{
    public class UCMitarbeiterStundenLektionenViewModel : ObservableRecipient, IAOCleanup
    {
        public RelayCommand LoadedCommand { get; private set; }
        public RelayCommand<GridColumnDataEventArgs> GridCustomUnboundColumnDataCommand { get; private set; }

        // StartKalenderjahr
        public const string StartKalenderJahrPropertyName = "StartKalenderJahr";
        /// <summary>
        /// Zero means not set. MitarbeiterStundenLektionenLesen skips the database read unless both
        /// this and StartMitarbeiterID are greater than zero, so the grid then shows twelve empty
        /// months.
        /// </summary>
        private Int32 _startKalenderjahr = 0;
        public Int32 StartKalenderJahr
        {
            get => _startKalenderjahr;
            set
            {
                if (_startKalenderjahr != value)
                {
                    _startKalenderjahr = value;
                    OnPropertyChanged(StartKalenderJahrPropertyName);
                }
            }
        }

        // StartMitarbeiterID
        public const string StartMitarbeiterIDPropertyName = "StartMitarbeiterID";
        private Int32 _startMitarbeiterID = 0;
        public Int32 StartMitarbeiterID
        {
            get => _startMitarbeiterID;
            set
            {
                if (_startMitarbeiterID != value)
                {
                    _startMitarbeiterID = value;
                    OnPropertyChanged(StartMitarbeiterIDPropertyName);
                }
            }
        }

        // List Mitarbeiter Stunden Lektionen
        public const string ListStundenLektionenPropertyName = "ListStundenLektionen";
        /// <summary>
        /// Null doubles as the "not yet loaded" flag checked in OnLoaded. A repeated Loaded event
        /// therefore does not query again until AOCleanup resets it to null.
        /// </summary>
        private List<AALStrukMitarbeiterStundenLektionen> _listStundenLektionen = null;
        public List<AALStrukMitarbeiterStundenLektionen> ListStundenLektionen
        {
            get => _listStundenLektionen;
            set
            {
                // This is a reference comparison, so changing rows inside the same list instance
                // raises no change notification; only assigning a new list does.
                if (_listStundenLektionen != value)
                {
                    _listStundenLektionen = value;
                    OnPropertyChanged(ListStundenLektionenPropertyName);
                }
            }
        }

        public UCMitarbeiterStundenLektionenViewModel()
        {
            // The view binds its Loaded event and the grid's unbound-column event to these
            // commands.
            GridCustomUnboundColumnDataCommand = new(CustomUnboundColumnData);
            LoadedCommand = new(OnLoaded);
        }

        #region Commands

        private void OnLoaded()
        {
            try
            {
                // The load is skipped once a list exists, even if the start year or employee has
                // changed since.
                if (ListStundenLektionen == null)
                    MitarbeiterStundenLektionenLesen(StartKalenderJahr, StartMitarbeiterID);
            }
            catch (Exception ex)
            {
                // Only the base exception is logged, so the failure does not reach the view.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
        }

        // CustomUnboundColumnData
        private void CustomUnboundColumnData(GridColumnDataEventArgs e)
        {

        }

        #endregion


        // MitarbeiterStundenLektionenLesen
        private void MitarbeiterStundenLektionenLesen(Int32 pJahr, Int32 pMitarbeiterID)
        {
            // This stays null when the year or ID is not positive. The post-processing step still
            // builds twelve empty rows from it.
            List<AALStrukStundenLektionen> listMitarbeiterStundenLektionenGruppiert = null;

            try
            {
                // The wait cursor is reset in the finally block, so it is restored even when the
                // query throws.
                AALGlobal.SetMouseCursorToWait();
                if (pJahr > 0 && pMitarbeiterID > 0)
                {
                    // The context is disposed right after the query. The returned list is used
                    // after disposal, so it must not depend on the open context.
                    using (AOMandantLohnContextCore dbx = new(AALGlobal.GLDatenbankMandantConnectionString))
                    {
                        AOMandantLohnContextCore.CheckDbConnectionOpen(dbx);
                        listMitarbeiterStundenLektionenGruppiert = AMADBLOLohndatenLA.SelectAusbezahlteStundenLektionen(dbx, pJahr, pMitarbeiterID);
                    }
                }

                // Liste aufbereiten
                ListStundenLektionen = MitarbeiterStundenLektionenLesenNachbearbeiten(listMitarbeiterStundenLektionenGruppiert);
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }
            finally
            {
                AALGlobal.SetMouseCursorToNull();
            }
        }


        /// <summary>
        /// The returned list is never null and always starts with twelve rows for PeriodeID 1 to
        /// 12, in order.
        /// </summary>
        private List<AALStrukMitarbeiterStundenLektionen> MitarbeiterStundenLektionenLesenNachbearbeiten(List<AALStrukStundenLektionen> pListMitarbeiterStundenLektionenGruppiert)
        {
            List<AALStrukMitarbeiterStundenLektionen> listMitarbeiterStundenLektionen = new();

            try
            {
                // This Clear has no effect on the freshly created list; the twelve month rows
                // below are what define its content.
                listMitarbeiterStundenLektionen.Clear();

                // Null Stunden and Lektionen mark a month with no data, which differs from a month
                // whose totals are zero.
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 1, Monat = AOResource.TXT_Januar, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 2, Monat = AOResource.TXT_Februar, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 3, Monat = AOResource.TXT_Maerz, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 4, Monat = AOResource.TXT_April, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 5, Monat = AOResource.TXT_Mai, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 6, Monat = AOResource.TXT_Juni, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 7, Monat = AOResource.TXT_Juli, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 8, Monat = AOResource.TXT_August, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 9, Monat = AOResource.TXT_September, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 10, Monat = AOResource.TXT_Oktober, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 11, Monat = AOResource.TXT_November, Stunden = null, Lektionen = null });
                listMitarbeiterStundenLektionen.Add(new AALStrukMitarbeiterStundenLektionen { PeriodeID = 12, Monat = AOResource.TXT_Dezember, Stunden = null, Lektionen = null });

                if (pListMitarbeiterStundenLektionenGruppiert != null)
                {
                    foreach (var item in pListMitarbeiterStundenLektionenGruppiert)
                    {
                        // For example, an item with PeriodeID 3 finds index 2, and the March row
                        // receives its totals. An item with PeriodeID 13 or 0 gives -1 and is
                        // dropped. If two items share a PeriodeID, the later one overwrites the
                        // earlier.
                        int index = listMitarbeiterStundenLektionen.FindIndex(x => x.PeriodeID == item.PeriodeID);
                        if (index >= 0) 
                        {
                            listMitarbeiterStundenLektionen[index].Stunden = item.TotalStunden;
                            listMitarbeiterStundenLektionen[index].Lektionen = item.TotalLektionen;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception, the rows built so far are still returned, possibly with only
                // some months filled.
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true, "");
            }

            return listMitarbeiterStundenLektionen;
        }

        public void AOCleanup()
        {
            // Resetting to null lets a later Loaded event read the data again.
            ListStundenLektionen = null;
            Messenger.UnregisterAll(this);
            OnDeactivated();
        }
    }
}
