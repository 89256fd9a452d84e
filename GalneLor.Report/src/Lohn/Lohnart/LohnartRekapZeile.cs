using GalneLor.Datenbank;
using GalneLor.Global;
using GalneLor.Model;
using GalneLor.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace GalneLor.Report.Lohn.Lohnart
{
    /// <summary>
    /// Klasse, welche die Eigenschaften einer Zeile vom Lohnartenrekap enthält.
    /// </summary>
    public class LohnartRekapZeile
    {
        #region ---Konstruktoren---
        /// <summary>
        /// Konstruktor
        /// </summary>
        public LohnartRekapZeile()
        {
            LohnartNr = 0;
            Bezeichnung = string.Empty;
            QSTCode = null;
            Betrag = null;
            IstEineTotalzeile = false;
        }
        #endregion

        #region ---Eigenschaften---
        /// <summary>
        /// Lohnartnummer
        /// </summary>
        public int LohnartNr { get; set; }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Sonderschlüssel (in der LUPO-Datei wird dies als QSTCode bezeichnet)
        /// </summary>
        public string QSTCode { get; set; }

        /// <summary>
        /// Betrag
        /// </summary>
        public decimal? Betrag { get; set; }

        /// <summary>
        /// Ist eine Totalzeile
        /// </summary>
        public bool IstEineTotalzeile { get; set; }
        #endregion

        #region ---Methoden---
        /// <summary>
        /// Einlesen der Positionen des Lohnartenrekap.
        /// </summary>
        /// <param name="pContextMandantLohn">Kontext</param>
        /// <param name="pStrukRepSelektionLohnartenRekap">Parameter</param>
        /// <returns>Ausgabe</returns>
        public static List<LohnartRekapZeile> GetDatenListLohnartenRekapZeilen(AOMandantLohnContextCore pContextMandantLohn, AALStrukRepSelektionLohnartenRekap pStrukRepSelektionLohnartenRekap)
        {
            List<LohnartRekapZeile> ListLohnartenRekapZeile = new List<LohnartRekapZeile>();
            List<AALStrukLohndatenLA> ListLohndatenLAAlle = null;
            List<AALStrukLohndatenLA> ListLohndatenLAGruppiert = null;
            List<AMAMOLOLohnart> ListLohnart;

            try
            {
                // Wage types are loaded once for the selected calendar year and handed to both
                // queries, so both result sets refer to the same wage type definitions.
                ListLohnart = new List<AMAMOLOLohnart>(AMADBLOLohnart.SelectAllIncludeNoTracking(pContextMandantLohn, pStrukRepSelektionLohnartenRekap.Kalenderjahr));

                //Lohndaten einlesen
                ListLohndatenLAAlle = AMADBLOLohndatenLA.SelectLohnkonto(pContextMandantLohn, 0, ListLohnart, pStrukRepSelektionLohnartenRekap);
                // The second query returns rows already grouped from the base data; they are
                // appended to the first list and merged with it by the post-processing below.
                ListLohndatenLAGruppiert = AMADBLOLohndatenBasen.SelectLohnkonto(pContextMandantLohn, 0, ListLohnart, pStrukRepSelektionLohnartenRekap);

                //Lohndaten vereinen
                ListLohndatenLAAlle.AddRange(ListLohndatenLAGruppiert);

                //Daten nachbearbeiten (Rekap erstellen)
                if (ListLohndatenLAAlle != null)
                {
                    // The null check only guards the post-processing; AddRange above has already
                    // been called on the list, so a null result from the first query ends in the
                    // catch with an empty result.
                    ListLohnartenRekapZeile = LohnartRekapZeileNachbearbeiten(ListLohndatenLAAlle);
                }
            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            return ListLohnartenRekapZeile;
        }

        /// <summary>
        /// Bei den eingelesenen Hilfsdaten wird nur noch die relevanten Infos übernommen.
        /// </summary>
        /// <param name="pListLohndatenLAGruppiert">Liste mit den Lohnkontendaten die zusammengefasst wurden.</param>
        /// <returns>Gibt die tfm-Daten zurück</returns>
        private static List<LohnartRekapZeile> LohnartRekapZeileNachbearbeiten(List<AALStrukLohndatenLA> pListLohndatenLAGruppiert)
        {
            // Accumulates one row per distinct pair of wage type number and tax code, in input
            // order; sorting happens at the end into a separate list.
            List<LohnartRekapZeile> ListLohnartenRekapZeile = new List<LohnartRekapZeile>();
            LohnartRekapZeileTmp LohnartenZeileTmp;
            List<LohnartRekapZeile> ListLohnartenRekapZeileAlle = new List<LohnartRekapZeile>();

            try
            {
                ListLohnartenRekapZeile.Clear();

                foreach (AALStrukLohndatenLA _item in pListLohndatenLAGruppiert)
                {
                    // The key compares the tax code of the item, normalised like the stored code
                    // (trimmed, null for an empty code), with the stored code.
                    int Index = ListLohnartenRekapZeile.FindIndex(x => x.LohnartNr == _item.Lohnart.AMALALohnartNr && x.QSTCode == (string.IsNullOrEmpty(_item.QSTCode) ? null : _item.QSTCode.Trim()));

                    //Es wurde kein Eintrag mit der im Datensatz vorhandene LohnartNr gefunden, deshalb wird ein neuer Eintrag erstellt.
                    if (Index < 0)
                    {
                        LohnartenZeileTmp = new LohnartRekapZeileTmp();
                        // Dereferences the wage type before the null check below, so an item
                        // without a wage type throws and the whole method returns an empty list.
                        LohnartenZeileTmp.LohnartNr = _item.Lohnart.AMALALohnartNr;

                        if (_item.Lohnart != null)
                        {
                            // A deep copy is kept so the row does not share state with the tracked
                            // or cached wage type object.
                            LohnartenZeileTmp.Lohnart = _item.Lohnart.DeepClone<AMAMOLOLohnart>();

                            //Spezialfall für eine Totalzeile (AMALALohnartTyp = 40, AMALABerechnungsTyp = 9)
                            if (_item.Lohnart.AMALALohnartTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartTyp.Hilfszeilen && _item.Lohnart.AMALABerechnungsTyp == (int)AMAMOLOLohnart.AMAMOEnumLohnartBerechnungsTyp.Totale)
                            {
                                LohnartenZeileTmp.IstEineTotalzeile = true;
                            }
                        }

                        if (string.IsNullOrEmpty(_item.QSTCode))
                        {
                            LohnartenZeileTmp.Bezeichnung = _item.Lohnart.AMALABezeichnung;
                        }
                        else
                        {
                            // The designation uses the untrimmed code while the key field stores
                            // the trimmed one, so padding in the code shows up in the text.
                            LohnartenZeileTmp.Bezeichnung = _item.Lohnart.AMALABezeichnung + " " + _item.QSTCode;
                            LohnartenZeileTmp.QSTCode = _item.QSTCode.Trim();
                        }

                        LohnartenZeileTmp.Betrag = _item.TotalBetrag;

                        ListLohnartenRekapZeile.Add(LohnartenZeileTmp);
                    }
                    //Es wurde ein Eintrag mit der im Datensatz vorhandene LohnartNr gefunden, deshalb wird keinen neuen Eintrag erstellt. Die Beträge werden addiert.
                    else
                    {
                        // A null amount on an existing row counts as 0, so the first addition
                        // yields just the item total.
                        ListLohnartenRekapZeile[Index].Betrag = ListLohnartenRekapZeile[Index].Betrag.GetValueOrDefault() + _item.TotalBetrag;
                    }
                }

                //Liste sortieren
                ListLohnartenRekapZeileAlle = new List<LohnartRekapZeile>(ListLohnartenRekapZeile.OrderBy(o => o.LohnartNr).ThenBy(o => o.QSTCode));

            }
            catch (Exception ex)
            {
                AALGlobalLog.Write(TraceLevel.Error, ex.GetBaseException().ToString(), true);
            }

            // On exception the result is the empty sorted list, even if rows were already
            // accumulated.
            return ListLohnartenRekapZeileAlle;
        }
        #endregion
    }

    /// <summary>
    /// Hilfsklasse überschreiben
    /// </summary>
    public class LohnartRekapZeileTmp : LohnartRekapZeile
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public LohnartRekapZeileTmp() : base()
        { 
            Lohnart = new AMAMOLOLohnart();
        }

        /// <summary>
        /// Die ganze Lohnart
        /// </summary>
        public AMAMOLOLohnart Lohnart { get; set; }
    }
}
