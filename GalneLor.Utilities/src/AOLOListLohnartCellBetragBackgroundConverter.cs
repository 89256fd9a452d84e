/*
 * WPF binding converters that decide how cells of a payroll-type grid look and behave: a
 * background brush and an enabled flag for the amount cell, enabled flags for the Menge Basis and
 * Ansatz fix cells, a tooltip for the marker column, enabled flags for detail buttons, and a
 * formatted status tooltip for the payroll list. Four of them accept one of several row objects
 * (AMAMOLOMitarbeiterLA, AALStrukVorerfassungZeile, AMAMOLOMandantVorerfassungLA,
 * AALStrukLohndatenZeile), take the Lohnart from the row or from its inner record, and read one
 * lock flag from AOUTools.EingabeGesperrt. The two amount converters add the same code-specific
 * overrides for payroll data rows, so a change to one of them usually belongs in the other too.
 * Every ConvertBack throws, so all bindings using these converters must be one-way.
 */
using GalneLor.Global;
using GalneLor.Model;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace GalneLor.Utilities
{

    /// <summary>
    /// Stellt die Hintergrundfarbe der Zelle 'AMALLSummeDevex.DisplayValue' (Summe Betrag) je 
    /// Lohnartart zur Verfügung.
    /// Zurück kommt ein Brush. Mit der Brushfarbe transparent wird der Lohnart Betrag 
    /// gesperrt dargestellt.
    /// </summary>
    //Rückgabewert: Brush
    //Parameter: Struk-Zeile, IsReadOnly(Mandant gesperte Lohnabrechnung)
    public class AOLOLohnartCellBetragBackgrondConverter : IMultiValueConverter
    {
        /// <summary>  
        /// Wandelt eine Farbe in einen Brush um (Für die Hintergrund der Zelle 
        /// 'LohnartBetragBackground')
        /// </summary>
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Default result is an opaque solid brush built from fixed ARGB components. It is
            // returned unchanged while the amount stays editable and is replaced by a transparent
            // brush only at the end, when input is locked.
            Brush background = new SolidColorBrush(Color.FromArgb(255, 188, 211, 182));
            // Holds the lock decision from the branches below. It stays false when value is null
            // or value[0] is none of the handled types, so unknown rows keep the coloured,
            // editable-looking background.
            bool eingabeGesperrt = false;
            bool isGesperrt = false;
            AMAMOLOMitarbeiterLA struktMitterbeiterLA = new AMAMOLOMitarbeiterLA();
            AMAMOLOVorerfassungLA struktVorerfLA = new AMAMOLOVorerfassungLA();
            AALStrukVorerfassungZeile struktVorerfZeile = new AALStrukVorerfassungZeile();
            AMAMOLOMandantVorerfassungLA struktMandantLA = new AMAMOLOMandantVorerfassungLA();
            AMAMOLOLohndatenLA struktLohndatenLA = new AMAMOLOLohndatenLA();
            AALStrukLohndatenZeile struktLohndatenZeile = new AALStrukLohndatenZeile();
            AMAMOLohndatenLADetail struktDetail = new AMAMOLohndatenLADetail();


            // The MultiBinding supplies the row object in value[0] and the read-only flag of the
            // payroll in value[1]. A value[1] that is not a bool counts as not locked.
            if (value != null)
            {
                //Ist die Lohnabrechnung schon gesperrt (z.B. Lohnabrechnung vom Mandan ist Read Only)?
                if (value[1] is bool) { isGesperrt = (bool)value[1]; }
                // A locked payroll overrides every per-type rule: the row checks in the else
                // branch are skipped, so the background is transparent whatever the Lohnart says.
                if (isGesperrt)
                {
                    eingabeGesperrt = true;
                } 
                else
                {
                    // Each row type has its own if rather than else-if. The Lohnart comes from the
                    // object itself or, for the wrapper rows, from VorerfassungLA or LohndatenLA,
                    // and IsBetragGesperrt of AOUTools.EingabeGesperrt decides the lock.
                    if (value[0] is AMAMOLOMitarbeiterLA)
                    {
                        struktMitterbeiterLA = (AMAMOLOMitarbeiterLA)value[0];
                        eingabeGesperrt = AOUTools.EingabeGesperrt(struktMitterbeiterLA.Lohnart).IsBetragGesperrt;
                    }
                    if (value[0] is AALStrukVorerfassungZeile)
                    {
                        struktVorerfZeile = (AALStrukVorerfassungZeile)value[0];
                        struktVorerfLA = struktVorerfZeile.VorerfassungLA;
                        eingabeGesperrt = AOUTools.EingabeGesperrt(struktVorerfLA.Lohnart).IsBetragGesperrt;
                    }
                    if (value[0] is AMAMOLOMandantVorerfassungLA)
                    {
                        struktMandantLA = (AMAMOLOMandantVorerfassungLA)value[0];
                        eingabeGesperrt = AOUTools.EingabeGesperrt(struktMandantLA.Lohnart).IsBetragGesperrt;
                    }
                    if (value[0] is AALStrukLohndatenZeile)
                    {
                        struktLohndatenZeile = (AALStrukLohndatenZeile)value[0];
                        struktLohndatenLA = struktLohndatenZeile.LohndatenLA;
                        // The generic flag is computed first and may then be overwritten by the
                        // two code checks below, so a matching code combination wins over it.
                        // Example: codes 10/4/3 with AMALLManuellErfasst true give false, even if
                        // EingabeGesperrt returned true, and the coloured brush is kept.
                        eingabeGesperrt = AOUTools.EingabeGesperrt(struktLohndatenLA.Lohnart).IsBetragGesperrt;
                        // The guard covers only the overrides. The first override forces a lock
                        // and never clears one. The second replaces the result completely with the
                        // negation of AMALLManuellErfasst.
                        if (struktLohndatenLA != null && struktLohndatenLA.Lohnart != null)
                        {
                            //BVG
                            if (struktLohndatenLA.Lohnart.AMALALohnartTyp == 20 && struktLohndatenLA.Lohnart.AMALABerechnungsTyp == 6 && struktLohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == 7 && struktLohndatenLA.Lohnart.AMALABVGBeitragsArt == 1 && struktLohndatenLA.AMALLBVGAnteilAGVomTotal == 100)
                            {
                                // Set only for Lohnart codes 20/6/7 with BVGBeitragsArt 1 and an
                                // AG share of exactly 100. With a share of 99 the EingabeGesperrt
                                // result stays in place.
                                eingabeGesperrt = true;
                            }
                            //AHV Arbeitnehmer
                            if (struktLohndatenLA.Lohnart.AMALALohnartTyp == 10 && struktLohndatenLA.Lohnart.AMALABerechnungsTyp == 4 && struktLohndatenLA.Lohnart.AMALABerechnungsAutomatischSubTyp == 3)
                            {
                                //Immer Gestellt ist manuell erfasst
                                if (struktLohndatenLA.AMALLManuellErfasst == false) { eingabeGesperrt = true; } else { eingabeGesperrt = false; }
                            }                            
                        }
                    }
                    // Detail rows do not consult EingabeGesperrt. DetailTyp 1 unlocks and
                    // DetailTyp 2 locks. Any other DetailTyp keeps the initial false, so the cell
                    // stays coloured.
                    if (value[0] is AMAMOLohndatenLADetail)
                    {
                        struktDetail = (AMAMOLohndatenLADetail)value[0];
                        //Manuelle Berechung 
                        if (struktDetail.DetailTyp == 1)
                        {
                            eingabeGesperrt = false;
                        }
                        //Automatische Berechung Spesen
                        else if (struktDetail.DetailTyp == 2)
                        {
                            eingabeGesperrt = true;
                        }
                    }                    
                }
            }
            // A transparent background is the visual sign of a locked amount cell. The editable
            // case returns the default brush created at the top.
            if (eingabeGesperrt)
            {
                background = new SolidColorBrush(Colors.Transparent);
            }
            return background;
        }

        /// <summary>
        /// Multibinding Convert-Back wird nicht benötigt
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reached only through a two-way MultiBinding, which would then throw. Bindings to
            // this converter must therefore stay one-way.
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Stellt das Enabled der Zelle 'Menge Basis' je Lohnartart zur Verfügung.
    /// Zurück kommt ein Boolean. Mit False wird der Lohnart Menge Basis
    /// gesperrt dargestellt.
    /// </summary>
    //Rückgabewert: Bool
    //Parameter: Struk-Zeile
    public class AOLOLohnartCellMengeBasisIsEnabledConverter : IValueConverter
    {
        /// <summary>  
        /// Erhält ein Wert vom Typ 'AMAMOLohndatenLA' und wandelt diesen in einen 'true' oder 'false'
        /// um. Das Enabled der Zelle 'Menge Basis' wird gesetzt
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Defaults to false, so a null value or an unhandled row type gives a disabled Menge
            // Basis cell. The background converter defaults the other way, to not locked.
            bool isEnabled = false;
            AMAMOLOMitarbeiterLA struktLAMitarbeiter = new AMAMOLOMitarbeiterLA();
            AALStrukVorerfassungZeile struktVorerfzeile = new AALStrukVorerfassungZeile();
            AMAMOLOVorerfassungLA struktVorerfLA = new AMAMOLOVorerfassungLA();
            AMAMOLOMandantVorerfassungLA struktMandantLA = new AMAMOLOMandantVorerfassungLA();
            AALStrukLohndatenZeile struktLohndatenZeile = new AALStrukLohndatenZeile();
            AMAMOLOLohndatenLA struktLohndatenLA = new AMAMOLOLohndatenLA();
                        
            if (value != null)
            {
                // Uses the same unwrapping as the amount converters but inverts
                // IsBasisMengeGesperrt. It takes a single value, so there is no read-only flag,
                // and there are no code-specific overrides: only the Lohnart's own flag decides.
                if (value is AMAMOLOMitarbeiterLA)
                {
                    struktLAMitarbeiter = (AMAMOLOMitarbeiterLA)value;
                    isEnabled = !AOUTools.EingabeGesperrt(struktLAMitarbeiter.Lohnart).IsBasisMengeGesperrt;
                }
                if (value is AALStrukVorerfassungZeile)
                {
                    struktVorerfzeile = (AALStrukVorerfassungZeile)value;
                    struktVorerfLA = struktVorerfzeile.VorerfassungLA;
                    isEnabled = !AOUTools.EingabeGesperrt(struktVorerfLA.Lohnart).IsBasisMengeGesperrt;
                }
                if (value is AMAMOLOMandantVorerfassungLA)
                {
                    struktMandantLA = (AMAMOLOMandantVorerfassungLA)value;
                    isEnabled = !AOUTools.EingabeGesperrt(struktMandantLA.Lohnart).IsBasisMengeGesperrt;
                }
                if (value is AALStrukLohndatenZeile)
                {
                    struktLohndatenZeile = (AALStrukLohndatenZeile)value;
                    struktLohndatenLA = struktLohndatenZeile.LohndatenLA;
                    // For AALStrukLohndatenZeile the flag comes from the inner LohndatenLA, not
                    // from the row wrapper itself.
                    isEnabled = !AOUTools.EingabeGesperrt(struktLohndatenLA.Lohnart).IsBasisMengeGesperrt;
                }                
            }
            return isEnabled;
        }

        /// <summary>
        /// Convert-Back wird nicht benötigt
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Stellt das Enabled der Zelle 'Ansatz fix' je Lohnartart zur Verfügung.
    /// Zurück kommt ein Boolean. Mit False wird der Lohnart Ansatz Fix
    /// gesperrt dargestellt.
    /// </summary>
    //Rückgabewert: Bool
    //Parameter: Struk-Zeile
    public class AOLOLohnartCellAnsatzIsEnabledConverter : IValueConverter
    {
        /// <summary>  
        /// Erhält ein Wert vom Typ 'AMAMOLohndatenLA' und wandelt diesen in einen 'true' oder 'false'
        /// um. Das Enabled der Zelle 'Ansatz fix' wird gesetzt
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Mirrors the Menge Basis converter but inverts IsAnsatzGesperrt instead. Null or
            // unhandled input disables the Ansatz fix cell.
            bool isEnabled = false;
            AMAMOLOMitarbeiterLA struktLAMitarbeiter = new AMAMOLOMitarbeiterLA();
            AALStrukVorerfassungZeile struktVorerfzeile = new AALStrukVorerfassungZeile();
            AMAMOLOVorerfassungLA struktVorerfLA = new AMAMOLOVorerfassungLA();
            AMAMOLOMandantVorerfassungLA struktMandantLA = new AMAMOLOMandantVorerfassungLA();
            AMAMOLOLohndatenLA struktLohndatenLA = new AMAMOLOLohndatenLA();
            AALStrukLohndatenZeile struktLohndatenZeile = new AALStrukLohndatenZeile();
                        

            if (value != null)
            {
                if (value is AMAMOLOMitarbeiterLA)
                {
                    struktLAMitarbeiter = (AMAMOLOMitarbeiterLA)value;                    
                    // Each branch overwrites isEnabled on its own. If an object matched several of
                    // these type tests, the last matching branch would decide.
                    isEnabled = !AOUTools.EingabeGesperrt(struktLAMitarbeiter.Lohnart).IsAnsatzGesperrt;
                }
                if (value is AALStrukVorerfassungZeile)
                {
                    struktVorerfzeile = (AALStrukVorerfassungZeile)value;
                    struktVorerfLA = struktVorerfzeile.VorerfassungLA;
                    isEnabled = !AOUTools.EingabeGesperrt(struktVorerfLA.Lohnart).IsAnsatzGesperrt;
                }
                if (value is AMAMOLOMandantVorerfassungLA)
                {
                    struktMandantLA = (AMAMOLOMandantVorerfassungLA)value;
                    isEnabled = !AOUTools.EingabeGesperrt(struktMandantLA.Lohnart).IsAnsatzGesperrt;
                }
                if (value is AALStrukLohndatenZeile)
                {
                    struktLohndatenZeile = (AALStrukLohndatenZeile)value;
                    struktLohndatenLA = struktLohndatenZeile.LohndatenLA;
                    isEnabled = !AOUTools.EingabeGesperrt(struktLohndatenLA.Lohnart).IsAnsatzGesperrt;
                } 
            }
            return isEnabled;
        }

        /// <summary>
        /// Convert-Back wird nicht benötigt
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }


    /// <summary>
    /// Stellt das Enabled der Zelle 'AMALLSummeDevex.DisplayValue' (Summe Betrag) je 
    /// Lohnartart zur Verfügung.
    /// Zurück kommt ein Boolean. Mit False wird der Lohnart Betrag 
    /// gesperrt dargestellt.
    /// </summary>
    //Rückgabewert: Bool
    //Parameter: Struk-Zeile
    public class AOLOLohnartCellBetragIsEnabledConverter : IValueConverter
    {
        /// <summary>  
        /// Erhält eine Struk-Zeile und wandelt diese in einen 'true' oder 'false'
        /// um. Das Enabled der Zelle 'Betrag' wird gesetzt
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Enabled state of the amount cell, meant to match the background converter for the
            // same row. It uses the same IsBetragGesperrt flag and the same two overrides for
            // payroll data rows. Detail rows and the payroll read-only flag are handled only by
            // the background converter.
            bool isEnabled = false;
            bool eingabeGesperrt = false;
            AMAMOLOMitarbeiterLA struktLAMitarbeiter = new AMAMOLOMitarbeiterLA();
            AALStrukVorerfassungZeile struktVorerfzeile = new AALStrukVorerfassungZeile();
            AMAMOLOVorerfassungLA struktVorerfLA = new AMAMOLOVorerfassungLA();
            AMAMOLOMandantVorerfassungLA struktMandantLA = new AMAMOLOMandantVorerfassungLA();
            AMAMOLOLohndatenLA struktLohndatenLA = new AMAMOLOLohndatenLA();
            AALStrukLohndatenZeile struktLohndatenZeile = new AALStrukLohndatenZeile();
            
            
            if (value != null)
            {
                if (value is AMAMOLOMitarbeiterLA)
                {
                    struktLAMitarbeiter = (AMAMOLOMitarbeiterLA)value;
                    eingabeGesperrt = AOUTools.EingabeGesperrt(struktLAMitarbeiter.Lohnart).IsBetragGesperrt;
                    isEnabled = !eingabeGesperrt;
                }
                if (value is AALStrukVorerfassungZeile)
                {
                    struktVorerfzeile = (AALStrukVorerfassungZeile)value;
                    struktVorerfLA = struktVorerfzeile.VorerfassungLA;
                    eingabeGesperrt = AOUTools.EingabeGesperrt(struktVorerfLA.Lohnart).IsBetragGesperrt;
                    isEnabled = !eingabeGesperrt;
                }
                if (value is AMAMOLOMandantVorerfassungLA)
                {
                    struktMandantLA = (AMAMOLOMandantVorerfassungLA)value;
                    eingabeGesperrt = AOUTools.EingabeGesperrt(struktMandantLA.Lohnart).IsBetragGesperrt;
                    isEnabled = !eingabeGesperrt;
                }
                if (value is AALStrukLohndatenZeile)
                {
                    struktLohndatenZeile = (AALStrukLohndatenZeile)value;
                    struktLohndatenLA = struktLohndatenZeile.LohndatenLA;
                    // The base flag comes first. The overrides below may replace it before
                    // isEnabled is derived at the end of this branch.
                    eingabeGesperrt = AOUTools.EingabeGesperrt(struktLohndatenLA.Lohnart).IsBetragGesperrt;

                    //BVG AG
                    if (struktLohndatenLA != null && struktLohndatenLA.Lohnart != null && struktLohndatenLA.Lohnart.AMALALohnartTyp == 20 && struktLohndatenLA.Lohnart.AMALABerechnungsTyp == 6 && struktLohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == 7 && struktLohndatenLA.Lohnart.AMALABVGBeitragsArt == 1 && struktLohndatenLA.AMALLBVGAnteilAGVomTotal == 100)
                    {
                        // Codes 20/6/7 with BVGBeitragsArt 1 and an AG share of exactly 100 lock
                        // the amount even when EingabeGesperrt allowed input. Here the null checks
                        // are part of the same condition.
                        eingabeGesperrt = true;
                    }

                    //AHV Arbeitnehmer
                    if (struktLohndatenLA != null && struktLohndatenLA.Lohnart != null && struktLohndatenLA.Lohnart.AMALALohnartTyp == 10 && struktLohndatenLA.Lohnart.AMALABerechnungsTyp == 4 && struktLohndatenLA.Lohnart.AMALABerechnungsAutomatischSubTyp == 3)
                    {
                        //Immer Gestellt ist manuell erfasst
                        if (struktLohndatenLA.AMALLManuellErfasst == false) { eingabeGesperrt = true; }
                        else { eingabeGesperrt = false; }
                    }

                    // Derived only after both overrides have run. For codes 10/4/3 the result is
                    // simply AMALLManuellErfasst: true gives an enabled cell, false a disabled
                    // one.
                    isEnabled = !eingabeGesperrt;
                }
            }
            return isEnabled;
        }

        /// <summary>
        /// Convert-Back wird nicht benötigt
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Stellt das Tooltip der Zelle 'LohnartKennzeichen' je Kennzeichen zur Verfügung.
    /// </summary>
    //Rückgabewert: String
    //Parameter: Struk-Zeile
    public class AOLOLohnartCellKennzeichenTooltipConverter : IValueConverter
    {
        /// <summary>  
        /// Erhält das Kennzeichen als String und gibt den passenden Tooltip-Text zurück.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // The general legend text is the fallback for null, for non-string values and for
            // every other marker. Only the exact string "1)", including the parenthesis, selects
            // the value-1 text.
            string strTooltip = GalneLor.Resources.Resources.AOResource.TXT_Legende_LohnartKennzeichen;
            //Kennzeichen 1
            if ((value != null) && (value is string) && (Equals(value, "1)")))
            {
                strTooltip = GalneLor.Resources.Resources.AOResource.TXT_Legende_LohnartKennzeichen_Wert1;
            }
            return strTooltip;
        }

        /// <summary>
        /// Convert-Back wird nicht benötigt
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    

    /// <summary>
    /// Stellt das Enabled Button-Detail der Zelle 'Aufzeichnung' => Gibt true oder false zurück.
    /// </summary>
    //Rückgabewert: Bool
    //Parameter: AMAMOLohndatenLA
    public class AOLOLohnartShowDetailButtonConverter : IValueConverter
    {
        /// <summary>  
        /// Erhält eine Lohndaten-Zeile und wandelt diese in einen 'true' oder 'false'
        /// um. Das Enabled des Button-Detail wird gesetzt
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Enabled state of the detail button. It stays false unless value is an
            // AALStrukLohndatenZeile whose Lohnart matches one of the branches below.
            bool hasDetails = false;
            AMAMOLOLohndatenLA struktLohndatenLA = new AMAMOLOLohndatenLA();
            AALStrukLohndatenZeile struktLohndatenZeile = new AALStrukLohndatenZeile();
                                    
            if (value != null)
            {
                if (value is AALStrukLohndatenZeile)
                {
                    struktLohndatenZeile = (AALStrukLohndatenZeile)value;
                    struktLohndatenLA = struktLohndatenZeile.LohndatenLA;
                    // The branches are exclusive (if / else if) and checked in order. Calculation
                    // type 5 with AMALAFAKMitKindDetail, or calculation type 8, enables the button
                    // regardless of any lists. The two type-20 cases need a non-empty detail list.
                    if (struktLohndatenLA.Lohnart != null)
                    {
                        //Korrektur direkte Bundessteuer vom Total = Alle Zeilen wo Direkte Bundessteuer vom Total vorkommt
                        if (
                            (struktLohndatenLA.Lohnart.AMALABerechnungsTyp == 5 && struktLohndatenLA.Lohnart.AMALAFAKMitKindDetail == true) || 
                            struktLohndatenLA.Lohnart.AMALABerechnungsTyp == 8
                            )
                            {
                            hasDetails = true;
                        }
                            //QstKorrektur QstTotal/QstAbzug
                        else if (struktLohndatenLA.Lohnart.AMALALohnartTyp == 20 && struktLohndatenLA.Lohnart.AMALABerechnungsTyp == 13)
                        {
                            // Type 20 with calculation type 13 needs at least one entry in
                            // ListLADetailQSTKorrektur. A null or empty list keeps the button
                            // disabled.
                            if (struktLohndatenLA.ListLADetailQSTKorrektur != null && struktLohndatenLA.ListLADetailQSTKorrektur.Count > 0)
                            {
                                hasDetails = true;
                            }
                        }
                        else if (struktLohndatenLA.Lohnart.AMALALohnartTyp == 20 && struktLohndatenLA.Lohnart.AMALABerechnungsTyp == 6 && struktLohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == 8)
                        {
                            // Type 20, calculation type 6, sub-type 8 checks ListLADetailQSTAbzug
                            // instead, with the same non-empty rule.
                            if (struktLohndatenLA.ListLADetailQSTAbzug != null && struktLohndatenLA.ListLADetailQSTAbzug.Count > 0)
                            {
                                hasDetails = true;
                            }
                        }
                        
                    }
                }
            }
            return hasDetails;
        }

        /// <summary>
        /// Convert-Back wird nicht benötigt
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }   


    /// <summary>
    /// Muba => Stellt das Enabled Button-Detail der Zelle 'MULOKDevex.DisplayValue' => Gibt true oder false zurück.
    /// True => Details für Lohnart Muba vorhanden sind.
    /// </summary>
    //Rückgabewert: Bool
    //Parameter: LLDetailAnzahl
    public class AOLOShowDetailButtonConverter : IValueConverter
    {
        /// <summary>  
        ///  Wert grösser 0 = Details vorhanden. Enabled des Button Details wird auf true gestellt
        ///  sonst Enabled des Button Details wird auf False gestellt.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // value must be a boxed int count. Null, 0 or a negative number give false, and 3
            // gives true. There is no try/catch here, so a boxed value of another type would throw
            // on the unboxing cast.
            bool hasDetails = false;
            //Aufzeichnungen / Details vorhanden?
            if (value != null && (int)value > 0)
            {
                hasDetails = true;
            }
            return hasDetails;
        }

        /// <summary>
        /// Convert-Back wird nicht benötigt
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Zeigt den Text des Status der Lohnabrechnung auf der Lohnabrechnungsliste
    /// im Tooltip des Index der Spalte 'MLO_StatusDevex' an.
    /// </summary>
    //Rückgabewert: TextBlock
    //Parameter: Struk LO Status Zeile
    public class AOLOLohnabrechnungStatusTypToStringConverter : IValueConverter
    {
        /// <summary>
        /// Builds a formatted TextBlock from a DataRowView for use as a tooltip. For any other
        /// input, or when reading the row fails, it returns null, because the catch swallows every
        /// exception and returns the still-null statusText.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            System.Windows.Controls.TextBlock statusText = null;
            try
            {
                if (value != null && value is System.Data.DataRowView)
                {
                    System.Data.DataRowView dataRowView = (System.Data.DataRowView)value;
                    // Columns are read by position: 6 as bool, 8 and 9 as int, 10 as text. The
                    // casts need exactly these boxed types, so a changed column order or a DBNull
                    // in 6, 8 or 9 ends in the catch and no tooltip is shown.
                    bool isRowEditable = (bool)dataRowView.Row.ItemArray[6];
                    int IntAuszahlungOption = (int)dataRowView.Row.ItemArray[8];
                    int IntKontrolleStatus = (int)dataRowView.Row.ItemArray[9];
                    string StrKontrolleInfos = dataRowView.Row.ItemArray[10].ToString();

                    // Content is built from inlines so the payout heading can be bold. Wrapping
                    // lets the appended info text break across lines.
                    System.Windows.Controls.TextBlock statusTextTemp = new System.Windows.Controls.TextBlock();
                    statusTextTemp.TextWrapping = System.Windows.TextWrapping.Wrap;

                    // Options 1 and 2 differ only in the bold heading resource. Status 10 and 20
                    // append their control texts, and any other status appends nothing. Example:
                    // option 2 with status 20 gives the bold TXT_Mehrfachzahlung line, a line
                    // break, then TXT_Kontrolliert_Zahlungsfreigabe_erteilt. Other options leave
                    // the TextBlock empty.
                    if (IntAuszahlungOption == 1)
                    {
                        statusTextTemp.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(GalneLor.Resources.Resources.AOResource.TXT_Einfachzahlung)));
                        statusTextTemp.Inlines.Add(Environment.NewLine);

                        if (IntKontrolleStatus == 10)
                        {
                            statusTextTemp.Inlines.Add(GalneLor.Resources.Resources.AOResource.TXT_Kontrolle_Zahlungsfreigabe_ausstehend);
                        }
                        else if (IntKontrolleStatus == 20)
                        {
                            statusTextTemp.Inlines.Add(GalneLor.Resources.Resources.AOResource.TXT_Kontrolliert_Zahlungsfreigabe_erteilt);
                        }
                    }
                    else if (IntAuszahlungOption == 2)
                    {
                        statusTextTemp.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run(GalneLor.Resources.Resources.AOResource.TXT_Mehrfachzahlung)));
                        statusTextTemp.Inlines.Add(Environment.NewLine);

                        if (IntKontrolleStatus == 10)
                        {
                            statusTextTemp.Inlines.Add(GalneLor.Resources.Resources.AOResource.TXT_Kontrolle_Zahlungsfreigabe_ausstehend);
                        }
                        else if (IntKontrolleStatus == 20)
                        {
                            statusTextTemp.Inlines.Add(GalneLor.Resources.Resources.AOResource.TXT_Kontrolliert_Zahlungsfreigabe_erteilt);
                        }
                    }

                    // The note is appended only for a row whose column 6 is false and whose info
                    // text is not empty. Two line breaks separate it from the status block, and it
                    // is added even when the option branch added nothing.
                    if (statusTextTemp != null && !isRowEditable && !string.IsNullOrEmpty(StrKontrolleInfos))
                    {
                        statusTextTemp.Inlines.Add(Environment.NewLine);
                        statusTextTemp.Inlines.Add(Environment.NewLine);
                        statusTextTemp.Inlines.Add(new System.Windows.Documents.Italic(new System.Windows.Documents.Bold(new System.Windows.Documents.Run("Die Lohnabrechnung kann nicht gelöscht werden:"))));
                        statusTextTemp.Inlines.Add(Environment.NewLine);
                        statusTextTemp.Inlines.Add(new System.Windows.Documents.Italic(new System.Windows.Documents.Run(StrKontrolleInfos)));
                    }
                    
                    if (statusTextTemp != null)
                    {
                        statusText = statusTextTemp;
                    }
                    
                }

                // An empty TextBlock (unknown option and no note) is still returned, not null.
                // Null comes only from a value that is not a DataRowView or from an exception.
                return statusText;
            }
            catch
            {
                return statusText;
            }
        }

        /// <summary>
        /// Convert-Back wird nicht benötigt
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
