/*
 * Defines fixed lookup lists of code and text pairs, with the texts read from the resource class,
 * and one-way WPF value converters that turn a stored code back into its text for display. Each
 * list type has a static factory that builds a new list on every call. Each matching converter
 * fills its own copy of that list in a field initializer and, in Convert, finds the entry in one
 * of two ways. Lists whose IDs run 1..Count in order are indexed at code-1, and the other lists
 * are searched by ID. Every code-to-text converter falls back to a single space, and every
 * converter here throws from ConvertBack. A separate converter turns a boolean into a cell
 * background brush, and the tariff group factories build a Display string from an enum-derived
 * code plus its text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace GalneLor.Utilities
{
    /// <summary>
    /// Integer ID and text pair for one entry of the list below; the default ID of 0 matches no
    /// entry that GetListKonfession produces.
    /// </summary>
    public class AOLOKonfession
    {
        public int ID { get; set; } = 0;
        public string Bezeichnung { get; set; }

        /// <summary>
        /// IDs 1 to 4 are always present; pass false to leave out entry 5, for example in a
        /// selection list. The converter relies on IDs matching list positions, so new entries must
        /// continue the sequence.
        /// </summary>
        public static List<AOLOKonfession> GetListKonfession(bool pInklAndereOhneKonfession = true)
        {
            // Each call creates a new list and new objects, so a caller may add, remove or edit
            // entries without changing what other callers or converter instances hold.
            List<AOLOKonfession> _lKonfession = new List<AOLOKonfession>();
            // Each text is read from the resource class once, while the list is built; an already
            // built list keeps these strings even if the resources would later return other texts.
            _lKonfession.Add(new AOLOKonfession { ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Konfession_EvangelsichReformiert });
            _lKonfession.Add(new AOLOKonfession { ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Konfession_RoemischKatholisch });
            _lKonfession.Add(new AOLOKonfession { ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Konfession_ChristKatholisch });
            _lKonfession.Add(new AOLOKonfession { ID = 4, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Konfession_IsrealitischeKulturgemeinde });

            // With the default true the list has five entries; with false it stops at ID 4, so a
            // record holding 5 has no matching entry in that returned list.
            if (pInklAndereOhneKonfession)
            {
                _lKonfession.Add(new AOLOKonfession { ID = 5, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Konfession_AnderOhneKeine });
            }

            return _lKonfession;
        }

    }
    /// <summary>
    /// One-way converter from a stored integer code to its text; it calls GetListKonfession with
    /// the default, so it always resolves codes 1 to 5.
    /// </summary>
    public class AOLOKonfessionCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance, so the texts stay in the UI language active when the
        /// converter was created. The list always includes entry 5, so codes 1 to 5 resolve.
        /// </summary>
        private List<AOLOKonfession> MListKonfession = AOLOKonfession.GetListKonfession();

        /// <summary>
        /// targetType, parameter and cultureInfo are not read, so neither the binding's culture nor
        /// a converter parameter changes the text returned.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            // A single space rather than an empty string is what the grid shows for null,
            // non-numeric, out-of-range or failing values.
            string _Bezeichnung = " ";

            // The try covers both Convert.ToInt32 calls and the unboxing cast; for example, an
            // OverflowException from Convert.ToInt32 on a number outside the int range lands in
            // the catch and yields the single space.
            try
            {
                if (value != null)
                {
                    // A stored code maps to position code-1 in the list, so this lookup only works
                    // while IDs run 1..Count in list order with no gaps; e.g. code 3 picks the
                    // third entry. Anything outside 1..Count, including 0, keeps the single-space
                    // fallback.
                    if (GalneLor.Global.AALGlobal.IsNumeric(value) && MListKonfession.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListKonfession.Count)
                    {
                        // The unboxing cast only succeeds for a boxed int; another numeric type
                        // such as long or decimal passes the check above but throws here, and the
                        // catch then returns the single space.
                        int _id = (int)value;
                        // ElementAtOrDefault returns null instead of throwing for an index outside
                        // the list, which gives a second guard behind the range check above.
                        AOLOKonfession _Konfession = MListKonfession.ElementAtOrDefault(_id - 1);
                        if (_Konfession != null)
                        {
                            _Bezeichnung = _Konfession.Bezeichnung;
                        }
                    }
                }
                return _Bezeichnung;
            }
            catch
            {
                // The exception is neither rethrown nor logged, so a wrongly typed binding value
                // shows as a blank cell rather than surfacing as an error.
                return _Bezeichnung;
            }
        }
        /// <summary>
        /// Always throws NotImplementedException, so only bindings that never write back to the
        /// source can use this converter without reaching this call.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }

    /// <summary>
    /// Integer ID and text pair with two possible entries; its converter resolves them by list
    /// position, so IDs and positions must stay aligned.
    /// </summary>
    public class AOLOBeschaeftigung
    {
        public int ID { get; set; } = 0;
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new two-entry list on every call; a further entry would need ID 3 and the last
        /// position for the index lookup in the converter to find it.
        /// </summary>
        public static List<AOLOBeschaeftigung> GetListBeschaeftigung()
        {
            return new List<AOLOBeschaeftigung>()
            {
                new AOLOBeschaeftigung {ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Beschaeftigung_Haupterwerb},
                new AOLOBeschaeftigung {ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Beschaeftigung_Nebenerwerb}
            };
        }
    }
    /// <summary>
    /// One-way converter from a stored code to its text, built the same way as the converter for
    /// AOLOKonfession.
    /// </summary>
    public class AOLOBeschaeftigungCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Filled by the field initializer, so each converter instance owns its own list from
        /// construction on, and the texts are fixed at that moment.
        /// </summary>
        private List<AOLOBeschaeftigung> MListBeschaeftigung = AOLOBeschaeftigung.GetListBeschaeftigung();

        /// <summary>
        /// Trace: a boxed int 2 passes IsNumeric, 2 &gt; 0 and 2 &lt;= 2, indexes position 1 and
        /// returns the second text; 3 fails the upper bound and 0 fails the lower bound, and both
        /// return a single space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string _Bezeichnung = " ";

            try
            {
                if (value != null)
                {
                    // Same position lookup as for religion: code 1 or 2 maps to the first or
                    // second entry, every other value shows a single space.
                    if (GalneLor.Global.AALGlobal.IsNumeric(value) && MListBeschaeftigung.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListBeschaeftigung.Count)
                    {
                        // Unboxing cast that succeeds only for a boxed int; any other numeric type
                        // ends in the catch below.
                        int _id = (int)value;
                        // The index is always 0 or 1 here because the range check has already
                        // limited _id to 1..Count.
                        AOLOBeschaeftigung _Beschaeftigung = MListBeschaeftigung.ElementAtOrDefault(_id - 1);
                        if (_Beschaeftigung != null)
                        {
                            _Bezeichnung = _Beschaeftigung.Bezeichnung;
                        }
                    }
                }
                return _Bezeichnung;
            }
            catch
            {
                return _Bezeichnung;
            }
        }
        /// <summary>
        /// Always throws, so this converter suits one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
    /// <summary>
    /// Integer ID and text pair with IDs 1 to 3, resolved by position in its converter.
    /// </summary>
    public class AOLOWeitereBeschaeftigung
    {
        public int ID { get; set; } = 0;
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Returns a new list on every call, with IDs 1, 2 and 3 in that order to match the index
        /// lookup in AOLOWeitereBeschaeftigungCodeToStringConverter.
        /// </summary>
        public static List<AOLOWeitereBeschaeftigung> GetListWeieterBeschaeftigung()
        {
            return new List<AOLOWeitereBeschaeftigung>()
            {
                new AOLOWeitereBeschaeftigung {ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_WeitereBeschaeftigung_AndereBeschaeftigungSchweiz},
                new AOLOWeitereBeschaeftigung {ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_WeitereBeschaeftigung_AndereBeschaeftigungAusland},
                new AOLOWeitereBeschaeftigung {ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_WeitereBeschaeftigung_AndereBeschaeftigungSchweizAusland}
            };

        }

    }
    /// <summary>
    /// One-way converter from a stored code to its text, using code-1 as the list index.
    /// </summary>
    public class AOLOWeitereBeschaeftigungCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per instance in the field initializer; the converter never refreshes it
        /// afterwards.
        /// </summary>
        private List<AOLOWeitereBeschaeftigung> MListWeitereBeschaeftigung = AOLOWeitereBeschaeftigung.GetListWeieterBeschaeftigung();

        /// <summary>
        /// null skips every check and returns the single space directly; 0 fails the &gt; 0 test
        /// and 4 fails &lt;= 3, and both also return the single space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string _Bezeichnung = " ";

            try
            {
                if (value != null)
                {
                    // Codes 1 to 3 map to list positions 0 to 2; this only holds while the IDs
                    // stay contiguous and in order.
                    if (GalneLor.Global.AALGlobal.IsNumeric(value) && MListWeitereBeschaeftigung.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListWeitereBeschaeftigung.Count)
                    {
                        // Only a boxed int survives this cast; a long or decimal that passed the
                        // checks above throws here and is answered with the single space.
                        int _id = (int)value;
                        // The index runs from 0 to 2 here, since _id is already limited to
                        // 1..Count.
                        AOLOWeitereBeschaeftigung _WeitereBeschaeftigung = MListWeitereBeschaeftigung.ElementAtOrDefault(_id - 1);
                        if (_WeitereBeschaeftigung != null)
                        {
                            _Bezeichnung = _WeitereBeschaeftigung.Bezeichnung;
                        }
                    }
                }
                return _Bezeichnung;
            }
            catch
            {
                return _Bezeichnung;
            }
        }
        /// <summary>
        /// Always throws, so this converter suits one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
    /// <summary>
    /// Integer ID and text pair whose default ID of 0 is none of the IDs its list uses.
    /// </summary>
    public class AOLOWeitereAGErsatzeinkuenfteTyp
    {
        public int ID { get; set; } = 0;
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Since the converter searches by ID, a new entry may take any unused ID and any position;
        /// the position only sets the order of the returned list.
        /// </summary>
        public static List<AOLOWeitereAGErsatzeinkuenfteTyp> GetListWeitereAGErsatzeinkuenfte()
        {
            // IDs are 10, 20 and 30, not list positions, so the converter for this type has to
            // search by ID instead of indexing.
            return new List<AOLOWeitereAGErsatzeinkuenfteTyp>()
            {
                new AOLOWeitereAGErsatzeinkuenfteTyp {ID = 10, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_WeiterAGErsatzeinkuenfteTYP_PensumNichtBekannt},
                new AOLOWeitereAGErsatzeinkuenfteTyp {ID = 20, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_WeiterAGErsatzeinkuenfteTYP_BeschaeftigungsgradBekannt},
                new AOLOWeitereAGErsatzeinkuenfteTyp {ID = 30, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_WeiterAGErsatzeinkuenfteTYP_BruttolohnsummeBekannt}
            };

        }

    }
    /// <summary>
    /// One-way converter that resolves a code by searching its list for a matching ID rather than
    /// by list position.
    /// </summary>
    public class AOLOWeitereAGErsatzeinkuenfteCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance in the field initializer.
        /// </summary>
        private List<AOLOWeitereAGErsatzeinkuenfteTyp> MListWeitereAGErsatzeinkuenfte = AOLOWeitereAGErsatzeinkuenfteTyp.GetListWeitereAGErsatzeinkuenfte();
        /// <summary>
        /// Unlike the index-based converters this method never calls Convert.ToInt32; the unboxing
        /// cast is the only conversion, so no text appears for any value except a boxed int.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string _Bezeichnung = " ";
            try
            {
                if (value != null)
                {
                    // No range check here because FindIndex compares the ID itself; e.g. code 20
                    // finds index 1, and an unknown code returns -1 and keeps the single space.
                    if (GalneLor.Global.AALGlobal.IsNumeric(value) && MListWeitereAGErsatzeinkuenfte != null && MListWeitereAGErsatzeinkuenfte.Count > 0)
                    {
                        // A boxed value of another numeric type passes the check but fails this
                        // cast, and the catch returns the single space.
                        int _id = (int)value;
                        // FindIndex returns the first matching position, so if two entries ever
                        // shared an ID the earlier one would win.
                        var _Typ = MListWeitereAGErsatzeinkuenfte.FindIndex(w => w.ID == _id);
                        // -1 means no entry has this ID; for example, 15 is numeric but absent, so
                        // the single space stays.
                        if (_Typ >= 0)
                        {
                            _Bezeichnung = MListWeitereAGErsatzeinkuenfte[_Typ].Bezeichnung;
                        }
                    }
                }
                return _Bezeichnung;
            }
            catch
            {
                return _Bezeichnung;
            }

        }

        /// <summary>
        /// Always throws, so this converter suits one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Integer ID and text pair for a two-state answer, resolved by list position in its converter.
    /// </summary>
    public class AOLORente
    {
        public int ID { get; set; } = 0;
        public string Bezeichnung { get; set; }
        /// <summary>
        /// ID 1 is yes and 2 is no, not 1 and 0, so a stored 0 shows as a single space in the grid.
        /// </summary>
        public static List<AOLORente> GetListRente()
        {
            // The texts are the general yes and no resources rather than keys specific to this
            // type, so changing those resources changes every place that uses them.
            return new List<AOLORente>()
            {
                new AOLORente {ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.TXT_Ja},
                new AOLORente {ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.TXT_Nein}
            };
        }
    }
    /// <summary>
    /// One-way converter from a stored code to a yes or no text, using code-1 as the list index.
    /// </summary>
    public class AOLORenteCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance in the field initializer.
        /// </summary>
        private List<AOLORente> MListRente = AOLORente.GetListRente();
        /// <summary>
        /// Trace: 1 indexes position 0 and returns the yes text, 2 indexes position 1 and returns
        /// the no text, and 0 or 3 fails the range check and returns a single space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string _Bezeichnung = " ";

            try
            {
                if (value != null)
                {
                    if (GalneLor.Global.AALGlobal.IsNumeric(value) && MListRente.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListRente.Count)
                    {
                        // A boxed value of any type other than int throws here, and the catch
                        // returns the single space.
                        int _id = (int)value;
                        // Index 0 or 1 only, since the range check limits _id to 1 or 2.
                        AOLORente _Rente = MListRente.ElementAtOrDefault(_id - 1);
                        if (_Rente != null)
                        {
                            _Bezeichnung = _Rente.Bezeichnung;
                        }
                    }
                }
                return _Bezeichnung;
            }
            catch
            {
                return _Bezeichnung;
            }
        }
        /// <summary>
        /// Always throws, so this converter suits one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Integer ID and text pair with three states, resolved by list position in its converter.
    /// </summary>
    public class AOLOKonkubinat
    {
        public int ID { get; set; } = 0;
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Three states, with 3 for unknown, so a missing answer has its own code apart from no.
        /// </summary>
        public static List<AOLOKonkubinat> GetListKonkubinat()
        {
            // Returns a new list on every call, with IDs equal to position plus one, which is what
            // the index lookup in the converter depends on.
            return new List<AOLOKonkubinat>()
            {
                new AOLOKonkubinat {ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Konkubinat_Ja},
                new AOLOKonkubinat {ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Konkubinat_Nein},
                new AOLOKonkubinat {ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Konkubinat_Unbekannt}
            };
        }
    }
    /// <summary>
    /// One-way converter from a stored code to its text, using code-1 as the list index.
    /// </summary>
    public class AOLOKonkubinatCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance in the field initializer.
        /// </summary>
        private List<AOLOKonkubinat> MListKonkubinat = AOLOKonkubinat.GetListKonkubinat();
        /// <summary>
        /// Trace: 3 passes 3 &gt; 0 and 3 &lt;= 3, indexes position 2 and returns the third text; 4
        /// or any negative value returns a single space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string _Bezeichnung = " ";

            try
            {
                if (value != null)
                {
                    if (GalneLor.Global.AALGlobal.IsNumeric(value) && MListKonkubinat.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListKonkubinat.Count)
                    {
                        // Only a boxed int passes this cast; any other type ends in the catch with
                        // the single space.
                        int _id = (int)value;
                        // Index from 0 to 2, already bounded by the range check above.
                        AOLOKonkubinat _Konkubinat = MListKonkubinat.ElementAtOrDefault(_id - 1);
                        if (_Konkubinat != null)
                        {
                            _Bezeichnung = _Konkubinat.Bezeichnung;
                        }
                    }
                }
                return _Bezeichnung;
            }
            catch
            {
                return _Bezeichnung;
            }
        }
        /// <summary>
        /// Always throws, so this converter suits one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }


    /// <summary>
    /// Integer ID and text pair with IDs 1 to 3; its default ID of 0 matches none of them.
    /// </summary>
    public class AOLOPartnerEinkommen
    {
        public int ID { get; set; } = 0;
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Codes 1 to 3 are resolved by list position in the converter, so their order here must
        /// match their IDs.
        /// </summary>
        public static List<AOLOPartnerEinkommen> GetListPartnerEinkommen()
        {
            return new List<AOLOPartnerEinkommen>()
            {
                new AOLOPartnerEinkommen {ID = 1, Bezeichnung =  GalneLor.Resources.Resources.AOResource.COM_PartnerEinkommen_LohnOderErstazeinkommen},
                new AOLOPartnerEinkommen {ID = 2, Bezeichnung =  GalneLor.Resources.Resources.AOResource.COM_PartnerEinkommen_LohnOderErstazeinkommenUndRente},
                new AOLOPartnerEinkommen {ID = 3, Bezeichnung =  GalneLor.Resources.Resources.AOResource.COM_PartnerEinkommen_Rente}
            };
        }
    }
    /// <summary>
    /// One-way converter from a stored code to its text, using code-1 as the list index.
    /// </summary>
    public class AOLOPartnerEinkommenCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance in the field initializer.
        /// </summary>
        private List<AOLOPartnerEinkommen> MListPartnerEinkommen = AOLOPartnerEinkommen.GetListPartnerEinkommen();
        /// <summary>
        /// Trace: 2 passes 2 &gt; 0 and 2 &lt;= 3, indexes position 1 and returns the second text;
        /// null, 0 and 4 all return the single space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string _Bezeichnung = " ";

            try
            {
                if (value != null)
                {
                    if (GalneLor.Global.AALGlobal.IsNumeric(value) && MListPartnerEinkommen.Count > 0 && System.Convert.ToInt32(value) > 0 && System.Convert.ToInt32(value) <= MListPartnerEinkommen.Count)
                    {
                        // Only a boxed int passes this cast; other numeric types end in the catch.
                        int _id = (int)value;
                        // Index from 0 to 2, already bounded by the range check above.
                        AOLOPartnerEinkommen _PartnerEinkommen = MListPartnerEinkommen.ElementAtOrDefault(_id - 1);
                        if (_PartnerEinkommen != null)
                        {
                            _Bezeichnung = _PartnerEinkommen.Bezeichnung;
                        }
                    }
                }
                return _Bezeichnung;
            }
            catch
            {
                return _Bezeichnung;
            }
        }
        /// <summary>
        /// Always throws, so this converter suits one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Applies only to a boolean binding: false yields the fixed cell colour, while true or null
    /// return DoNothing so the cell keeps the background it already has.
    /// </summary>
    public class AOLOZelleBackgrondMuitierbarConverter : IValueConverter
    {
        /// <summary>
        /// targetType, parameter and cultureInfo are not read; the result is either
        /// Binding.DoNothing or a Brush.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            SolidColorBrush _SolidColorBrush = new System.Windows.Media.SolidColorBrush(Colors.Transparent);
            GalneLor.Model.AMAMOLOLohndatenLA _LOLohndatenLA = new Model.AMAMOLOLohndatenLA();
            GalneLor.Global.AALStrukMitarbeiterLohnkonto _StrukMitarbeiterLohnkonto = new Global.AALStrukMitarbeiterLohnkonto();


            // null never reaches the cast below, so only a non-null value can make this converter
            // throw.
            if (value != null)
            {
                // The direct cast throws for any non-boolean value; there is no catch in this
                // converter.
                if ((bool)value)
                {
                    return Binding.DoNothing;
                }
                else
                {
                    // A new BrushConverter and a new brush are created on every call with false;
                    // ConvertFromString parses the hex colour string into a SolidColorBrush, which
                    // is returned typed as Brush.
                    BrushConverter _BrushConverter = new BrushConverter();
                    return (Brush)_BrushConverter.ConvertFromString("#FFAFC5AA");
                }
            }
            else
            {
                return Binding.DoNothing;
            }
        }
        /// <summary>
        /// Always throws, so this converter suits one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Unlike the integer-ID types, the key here is a string Code taken from an enum member's
    /// description, and Display is set only by the two factory methods below.
    /// </summary>
    public class AOLOQSTTarifgruppe
    {
        public string Code { get; set; }
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Stays null on instances that the two factory methods did not build.
        /// </summary>
        public string Display { get; set; }
        /// <summary>
        /// Display joins code and text, e.g. code A and its text become "A - " followed by the
        /// translated text, for combo boxes that show both.
        /// </summary>
        public static List<AOLOQSTTarifgruppe> GetListQSTTarifgruppe()
        {
            // Builds fifteen entries in letter order A, B, C, D, F, H, L, M, N, O, P, R, S, T and
            // U; each Code comes from EnumToDescription, so changing an enum description changes
            // the Code and the Display here.
            List<AOLOQSTTarifgruppe> _ListQSTTarifgruppe = new List<AOLOQSTTarifgruppe>();
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.A_Alleinstehende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_A_Alleinstehende });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.B_AlleinverdienendeVerheiratet), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_B_AlleinverdienendeVerheiratet });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.C_Doppelverdienende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_C_Doppelverdienende });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.D_Nebenerwerb), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_D_Nebenerwerb });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.F_GrenzgaengerItalien), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_F_GrenzgaengerItalien });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.H_AlleinstehendeMitKindern), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_H_AlleinstehendeMitKindern });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.L_GrenzgaengerDeutschlandAlleinstehende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_L_GrenzgaengerDeutschlandAlleinstehende });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.M_GrenzgaengerDeutschlandVerheiratetAlleinverdienende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_M_GrenzgaengerDeutschlandVerheiratetAlleinverdienende });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.N_GrenzgaengerDeutschlandDoppelverdienende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_N_GrenzgaengerDeutschlandDoppelverdienende });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.O_GrenzgaengerDeutschlandMitNebenverdienst), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_O_GrenzgaengerDeutschlandMitNebenverdienst });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.P_GrenzgaengerDeutschlandMitKindern), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_P_GrenzgaengerDeutschlandMitKindern });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.R_TI_GrenzgaengerItalienAlleinstehendePerson), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_R_TI_AlleinstehendePerson });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.S_TI_GrenzgaengerItalienAlleinverdienendeVerheiratete), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_S_TI_AlleinverdienendeVerheiratetePerson });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.T_TI_GrenzgaengerItalienDoppelverdienendePerson), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_T_TI_DoppelverdienendePerson });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.U_TI_GrenzgaengerItalienAlleinstehendeMitKindern), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_U_TI_AlleinstehendePersonMitKindern });

            // Display is filled only after all entries exist; because string concatenation treats
            // null as empty, a null Bezeichnung still yields the code followed by " - ".
            foreach (AOLOQSTTarifgruppe _Tarifgruppe in _ListQSTTarifgruppe)
            {
                _Tarifgruppe.Display = _Tarifgruppe.Code + " - " + _Tarifgruppe.Bezeichnung;
            }
            return _ListQSTTarifgruppe;
        }
        /// <summary>
        /// Same codes as the list above except that D and O are left out, and several groups use
        /// their newer wording texts. A record stored with D or O has no matching entry in this
        /// list.
        /// </summary>
        public static List<AOLOQSTTarifgruppe> GetListQSTTarifgruppeNeu()
        {
            // Built independently rather than by filtering the list above, so a group added to one
            // list has to be added to the other as well if it belongs in both.
            List<AOLOQSTTarifgruppe> _ListQSTTarifgruppe = new List<AOLOQSTTarifgruppe>();
            // A and H use the same resource keys as in the first list; every other entry uses a
            // different key.
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.A_Alleinstehende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_A_Alleinstehende });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.B_AlleinverdienendeVerheiratet), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_B_AlleinverdienendeVerheiratet_Neu });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.C_Doppelverdienende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_C_DoppelverdienendeVerheiratet_Neu });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.F_GrenzgaengerItalien), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_F_GrenzgaengerItalien_Neu });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.H_AlleinstehendeMitKindern), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_H_AlleinstehendeMitKindern });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.L_GrenzgaengerDeutschlandAlleinstehende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_L_GrenzgaengerDeutschlandAlleinstehende_Neu });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.M_GrenzgaengerDeutschlandVerheiratetAlleinverdienende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_M_GrenzgaengerDeutschlandVerheiratetAlleinverdienende_Neu });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.N_GrenzgaengerDeutschlandDoppelverdienende), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_N_GrenzgaengerDeutschlandDoppelverdienende_Neu });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.P_GrenzgaengerDeutschlandMitKindern), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_P_GrenzgaengerDeutschlandMitKindern_Neu });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.R_TI_GrenzgaengerItalienAlleinstehendePerson), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_R_GrenzgaengerItalienTI_AlleinstehendePerson });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.S_TI_GrenzgaengerItalienAlleinverdienendeVerheiratete), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_S_GrenzgaengerItalienTI_AlleinverdienendeVerheiratetePerson });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.T_TI_GrenzgaengerItalienDoppelverdienendePerson), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_T_GrenzgaengerItalienTI_DoppelverdienendeVerheiratetePerson });
            _ListQSTTarifgruppe.Add(new AOLOQSTTarifgruppe { Code = GalneLor.Utilities.AOUTools.EnumToDescription(GalneLor.Model.AMAMOLOMitarbeiterQST.AMAMOEnumQSTTarifgruppe.U_TI_GrenzgaengerItalienAlleinstehendeMitKindern), Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QST_Tariffgruppe_U_GrenzgaengerItalienTI_AlleinstehendePersonMitKindern });

            // Same Display rule as in the first list, applied after all thirteen entries have been
            // added.
            foreach (AOLOQSTTarifgruppe _Tarifgruppe in _ListQSTTarifgruppe)
            {
                _Tarifgruppe.Display = _Tarifgruppe.Code + " - " + _Tarifgruppe.Bezeichnung;
            }
            return _ListQSTTarifgruppe;
        }

    }

    /// <summary>
    /// Integer ID and text pair; its default ID of 0 is not among the IDs 1 to 3 used in its list.
    /// </summary>
    public class AOLOQSTAufenthalter
    {
        public int ID { get; set; } = 0;
        public string Bezeichnung { get; set; }

        public static List<AOLOQSTAufenthalter> GetListQSTAufenthalter()
        {
            // The list order is not the ID order: residence in Switzerland (3) comes first so it
            // shows first in selection lists, which is why the converter must look up by ID, not
            // by position.
            return new List<AOLOQSTAufenthalter>()
            {
                new AOLOQSTAufenthalter {ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Aufenthalter_Wohnsitz_Schweiz},
                new AOLOQSTAufenthalter {ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Aufenthalter_Wohnsitz_Tagesaufenthalter},
                new AOLOQSTAufenthalter {ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_Aufenthalter_Wohnsitz_Wochenaufenthalter}
            };

        }

    }
    /// <summary>
    /// One-way converter that resolves a code by searching for a matching ID, since list position
    /// and ID differ for this type.
    /// </summary>
    public class AOLOQSTAufenthalterCodeToStringConverter : IValueConverter
    {
        /// <summary>
        /// Built once per converter instance in the field initializer, keeping the order 3, 1, 2.
        /// </summary>
        private List<AOLOQSTAufenthalter> MListQSTAufenthalter = AOLOQSTAufenthalter.GetListQSTAufenthalter();

        /// <summary>
        /// Trace: 1 finds index 1 and returns the second text, 2 finds index 2, and 4 finds nothing
        /// and returns a single space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo cultureInfo)
        {
            string _Bezeichnung = " ";
            try
            {
                if (value != null)
                {
                    // Lookup by ID rather than position; e.g. code 3 finds index 0. Unknown codes
                    // keep the single space.
                    if (GalneLor.Global.AALGlobal.IsNumeric(value) && MListQSTAufenthalter != null && MListQSTAufenthalter.Count > 0)
                    {
                        // Same as the other converters, only a boxed int survives this cast; other
                        // types end in the catch with a single space.
                        int _id = (int)value;
                        // The lambda compares against the unboxed _id; FindIndex returns the first
                        // matching position, or -1.
                        var _Typ = MListQSTAufenthalter.FindIndex(w => w.ID == _id);
                        if (_Typ >= 0)
                        {
                            _Bezeichnung = MListQSTAufenthalter[_Typ].Bezeichnung;
                        }
                    }
                }
                return _Bezeichnung;
            }
            catch
            {
                return _Bezeichnung;
            }

        }

        /// <summary>
        /// Always throws, so this converter suits one-way bindings only.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class AOLOQSTCodeKategorieTyp
    {
        public int ID { get; set; } = 0;
        public string Bezeichnung { get; set; }

        /// <summary>
        /// IDs 1 to 3 follow list order. No converter for this type is shown here, so any
        /// code-to-text mapping must be done by the caller.
        /// </summary>
        public static List<AOLOQSTCodeKategorieTyp> GetListQSTCodeKategorieTyp()
        {
            // Returns a new list on every call, so callers may change it without affecting other
            // callers.
            return new List<AOLOQSTCodeKategorieTyp>()
            {
                new AOLOQSTCodeKategorieTyp {ID = 1, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTCodeKategorieTyp_Code},
                new AOLOQSTCodeKategorieTyp {ID = 2, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTCodeKategorieTyp_VordefinierteKategorie},
                new AOLOQSTCodeKategorieTyp {ID = 3, Bezeichnung = GalneLor.Resources.Resources.AOResource.COM_QSTCodeKategorieTyp_OffeneKategorie}
            };

        }

    }
}
