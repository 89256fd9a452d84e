/*
 * Picks the background brush of the Ansatz cell from two bound values: value[0] is the row object
 * and value[1] is a flag that locks the whole mask. The mask flag wins. Only when it is not true
 * is the row's Lohnart passed to AOUTools.EingabeGesperrt, and its IsAnsatzGesperrt decides.
 * Locked cells get a transparent brush, while editable cells keep the opaque tint set at the
 * start. ConvertBack throws, so the multi-binding must be one-way.
 */
using GalneLor.Model;
using GalneLor.Global;
using System.Windows.Media;
using System;

namespace GalneLor.Utilities
{
    public class AOLOLohnartCellAnsatzBackgrondConverter : System.Windows.Data.IMultiValueConverter
    {
        #region Interface IMultiValueConverter 
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // A new brush is built on every call, so no brush instance is shared between cells.
            // This tint is the result for an editable cell and for any row type that none of the
            // checks below recognise.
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
                // The array needs at least two values. A second value that is not a bool, for
                // example DependencyProperty.UnsetValue while the binding is unresolved, leaves
                // the mask unlocked.
                if (value[1] is bool)
                {
                    _istGesperrt_Maske = (bool)value[1];
                }

                if (_istGesperrt_Maske == true)
                {
                    _istGesperrt = true;
                }
                else
                {
                    // Four row shapes are recognised, and each reaches its Lohnart by its own
                    // path; for the two row wrappers, the Lohnart sits inside VorerfassungLA or
                    // LohndatenLA.
                    if (value[0] is AMAMOLOMitarbeiterLA)
                    {
                        _istGesperrt = AOUTools.EingabeGesperrt(((AMAMOLOMitarbeiterLA)value[0]).Lohnart).IsAnsatzGesperrt;
                    }
                    if (value[0] is GalneLor.Global.AALStrukVorerfassungZeile)
                    {
                        _vorerfassungLA = ((GalneLor.Global.AALStrukVorerfassungZeile)value[0]).VorerfassungLA;
                        _istGesperrt = AOUTools.EingabeGesperrt(((GalneLor.Global.AALStrukVorerfassungZeile)value[0]).VorerfassungLA.Lohnart).IsAnsatzGesperrt;
                    }

                    if (value[0] is GalneLor.Model.AMAMOLOMandantVorerfassungLA)
                    {
                        _istGesperrt = AOUTools.EingabeGesperrt(((GalneLor.Model.AMAMOLOMandantVorerfassungLA)value[0]).Lohnart).IsAnsatzGesperrt;
                    }

                    if (value[0] is GalneLor.Global.AALStrukLohndatenZeile)
                    {
                        _istGesperrt = AOUTools.EingabeGesperrt(((GalneLor.Global.AALStrukLohndatenZeile)value[0]).LohndatenLA.Lohnart).IsAnsatzGesperrt;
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
