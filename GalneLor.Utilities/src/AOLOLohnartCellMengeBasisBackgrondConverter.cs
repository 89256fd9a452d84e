/*
 * Chooses the background brush of the Menge/Basis cell the same way as the Ansatz converter, but
 * reads IsBasisMengeGesperrt from AOUTools.EingabeGesperrt. value[0] is the row and value[1] is
 * the mask lock flag, and a true flag always makes the cell transparent. For a Lohndaten row, a
 * lock reported by EingabeGesperrt is lifted again for one kind of automatic Zuschlaege Lohnart
 * whose AMALABVGBeitragsArt is TarifAbhaengig. Editable cells keep the opaque tint. ConvertBack
 * throws.
 */
using GalneLor.Model;
using GalneLor.Global;
using System.Windows.Media;
using System;

namespace GalneLor.Utilities
{
    public class AOLOLohnartCellMengeBasisBackgrondConverter : System.Windows.Data.IMultiValueConverter
    {
        #region Interface IMultiValueConverter 
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // This tint is the default for editable cells and for unrecognised row types; a new
            // brush per call keeps brush instances unshared between cells.
            System.Windows.Media.Brush _retBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 188, 211, 182));
            bool _istGesperrt = false;
            bool _istGesperrt_Maske = false;
            AMAMOLOMitarbeiterLA _lohnArtNorm = new AMAMOLOMitarbeiterLA();
            GalneLor.Model.AMAMOLOVorerfassungLA _vorerfassungLA = new AMAMOLOVorerfassungLA();
            GalneLor.Global.AALStrukVorerfassungZeile _strukVorErfassungZeile = new GalneLor.Global.AALStrukVorerfassungZeile();
            GalneLor.Model.AMAMOLOMandantVorerfassungLA _mandantVorerfassungLA = new AMAMOLOMandantVorerfassungLA();
            GalneLor.Global.AALStrukLohndatenZeile _strukLohndatenZeile = new GalneLor.Global.AALStrukLohndatenZeile();
            GalneLor.Model.AMAMOLOLohndatenLA _lohndatenLA = new AMAMOLOLohndatenLA();
            if (value != null)
            {
                // The array needs at least two bound values; a second value that is not a bool
                // leaves the mask flag false.
                if(value[1] is bool)
                {
                    _istGesperrt_Maske = (bool)value[1];
                }

                // The override further down lives in the else branch. So a locked mask keeps the
                // cell locked, even for the automatic Zuschlaege rows that are otherwise unlocked.
                if (_istGesperrt_Maske == true)
                {
                    _istGesperrt = true;
                }
                else
                {
                    if (value[0] is AMAMOLOMitarbeiterLA)
                    {
                        _istGesperrt = AOUTools.EingabeGesperrt(((AMAMOLOMitarbeiterLA)value[0]).Lohnart).IsBasisMengeGesperrt;
                    }
                    if (value[0] is GalneLor.Global.AALStrukVorerfassungZeile)
                    {
                        _istGesperrt = AOUTools.EingabeGesperrt(((GalneLor.Global.AALStrukVorerfassungZeile)value[0]).VorerfassungLA.Lohnart).IsBasisMengeGesperrt;
                    }

                    if (value[0] is GalneLor.Model.AMAMOLOMandantVorerfassungLA)
                    {
                        // The cast result is also stored in _mandantVorerfassungLA before its
                        // Lohnart is read.
                        _istGesperrt = AOUTools.EingabeGesperrt(((_mandantVorerfassungLA = ((GalneLor.Model.AMAMOLOMandantVorerfassungLA)value[0])).Lohnart)).IsBasisMengeGesperrt;
                    }

                    if (value[0] is GalneLor.Global.AALStrukLohndatenZeile)
                    {
                        _lohndatenLA = ((GalneLor.Global.AALStrukLohndatenZeile)value[0]).LohndatenLA;
                        // EingabeGesperrt runs first. The check below can only turn a true result
                        // into false; it never locks a cell that EingabeGesperrt reported as open.
                        _istGesperrt = AOUTools.EingabeGesperrt(_lohndatenLA.Lohnart).IsBasisMengeGesperrt;

                        //Eingabe auf der Mengen BasisMaske nicht gesperrt weil es sich um ein automatische Lohnart handelt, weil es wegen Anzeige essentiell ist,
                        //ist die Basis beim Mitarbeiterabrechnung editierbar. Allerdings muss der Wert nachher persistiert werden
                        if (_lohndatenLA != null &&
                            _lohndatenLA.Lohnart != null &&
                            _lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                            _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.FestePauschale &&
                            (_lohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AOUTools.AOLOAutomatischeBerechnung.BruttolohnIMMaengelbefreiteLohnartenBeitragsgrundlage ||
                            _lohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AOUTools.AOLOAutomatischeBerechnung.BruttolohnIMMaengelbefreiteLohnartenBeitragsgrundlageFE))
                        {
                            // Example: take a Zuschlaege Lohnart with FestePauschale, AutoGen
                            // subtype BruttolohnIMMaengelbefreiteLohnartenBeitragsgrundlageFE and
                            // AMALABVGBeitragsArt TarifAbhaengig. Its cell is editable even if
                            // IsBasisMengeGesperrt was true. With a null AMALABVGBeitragsArt, or
                            // any other value, the EingabeGesperrt result stands.
                            if (_lohndatenLA.Lohnart.AMALABVGBeitragsArt != null && _lohndatenLA.Lohnart.AMALABVGBeitragsArt == (int)AOUTools.AOLOBVGBeitragsArt.TarifAbhaengig)
                            {
                                _istGesperrt = false;
                            }
                        }
                    }
                }

                // A locked cell, whether locked by the mask flag or by the Lohnart, loses the tint
                // and shows transparent.
                if (_istGesperrt == true)
                {
                    _retBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
                }
            }

            return _retBrush;
        }
        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion Interface IMultiValueConverter 
    }
}
