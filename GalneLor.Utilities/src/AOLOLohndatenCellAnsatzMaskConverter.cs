/*
 * Returns a boxed bool for the Ansatz cell: true when the row's Lohnart matches one of a fixed set
 * of type and calculation combinations. Three row shapes are handled: an AMAMOLOMitarbeiterLA, a
 * row holding VorerfassungLA and a row holding LohndatenLA. Each runs the same eight-rule else-if
 * chain on its Lohnart, and the LohndatenLA row adds one more rule. Every rule only sets true, so
 * the order of the chain does not change the result. Null, other types and rows without Lohnart
 * give false. ConvertBack throws.
 */
using GalneLor.Model;
using DevExpress.Xpf.Editors.Settings;
using System;

namespace GalneLor.Utilities
{
    public class AOLOLohndatenCellAnsatzMaskConverter : System.Windows.Data.IValueConverter
    {
        #region Interface IValueConverter
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultureInfo)
        {
            // Stays false unless a rule matches; a null value skips every block and returns this
            // false.
            bool _retVal = false;
            
            AMAMOLOMitarbeiterLA _lohnArtNorm = new AMAMOLOMitarbeiterLA();
            GalneLor.Global.AALStrukVorerfassungZeile _strukVorerfasssungZeile = new GalneLor.Global.AALStrukVorerfassungZeile();
            AMAMOLOVorerfassungLA _vorfassungLA = new AMAMOLOVorerfassungLA();
            GalneLor.Global.AALStrukLohndatenZeile _strukLohndatenZeile = new GalneLor.Global.AALStrukLohndatenZeile();
            AMAMOLOLohndatenLA _lohndatenLA = new AMAMOLOLohndatenLA();

            if (value != null)
            {
                // Direct AMAMOLOMitarbeiterLA entry, tested by the chain of eight rules below.
                if (value is AMAMOLOMitarbeiterLA)
                {
                    _lohnArtNorm = (AMAMOLOMitarbeiterLA)value;
                    // A null Lohnart skips the whole chain, so the entry returns false instead of
                    // dereferencing null.
                    if (_lohnArtNorm.Lohnart != null)
                    {
                        //Individuelle Lohnart und TarifBasis Ansatz Indiv.
                        if (_lohnArtNorm.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AOUTools.AOLOIndividuelleFunktion.FestProzent &&
                            (_lohnArtNorm.Lohnart.AMALABerechIndivAnsatzTyp == (int)AOUTools.AOLOIndividuelleBasis.TarifBasis ||
                            _lohnArtNorm.Lohnart.AMALABerechIndivAnsatzTyp == (int)AOUTools.AOLOIndividuelleBasis.TarifBasisMultiplikator))
                        {
                            // Rule 1 covers a Zuschlaege Lohnart with individual function
                            // FestProzent whose individual Ansatz type is TarifBasis or
                            // TarifBasisMultiplikator. Neither this rule nor rule 2 consults
                            // AMALABerechnungsTyp.
                            _retVal = true;
                        }
                        else if (_lohnArtNorm.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AOUTools.AOLOIndividuelleFunktion.FestProzent &&
                            _lohnArtNorm.Lohnart.AMALABerechIndivAnsatzTyp == (int)AOUTools.AOLOIndividuelleBasis.NormaleLohnart &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsProzentReferenz == (int)AOUTools.AOLOLohnartenReferenz.TarifLohn)
                        {
                            // Rule 2 uses the same Zuschlaege and FestProzent pair but with Ansatz
                            // type NormaleLohnart, and it also needs the percent reference to be
                            // TarifLohn. Example: with any other reference this rule fails, and
                            // the chain moves on to rules 3 and 4, which test AMALABerechnungsTyp
                            // instead.
                            _retVal = true;
                        }
                        //Feste Pauschale
                        else if (_lohnArtNorm.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege && 
                            _lohnArtNorm.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.FestePauschale ||
                            _lohnArtNorm.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege && 
                            _lohnArtNorm.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Felder)
                        {
                            // Rule 3: because && binds tighter than ||, the condition reads
                            // (Zuschlaege and FestePauschale) or (Zuschlaege and Felder). Example:
                            // a Zuschlaege Lohnart with BerechnungsTyp Felder is true here,
                            // whatever its subtype fields hold.
                            _retVal = true;
                        }
                        //SollArbeitzeit
                        else if (_lohnArtNorm.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege && 
                            _lohnArtNorm.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.AutomatischeBerechnung &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AOUTools.AOLOAutomatischeBerechnung.SollGearbeitet)
                        {
                            // Rule 4: a Zuschlaege Lohnart with AutomatischeBerechnung matches
                            // only for the automatic subtype SollGearbeitet. Other automatic
                            // subtypes reach false unless a later rule matches.
                            _retVal = true;
                        }
                        //Grundlohn
                        else if (_lohnArtNorm.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Normal && 
                            _lohnArtNorm.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.SummeGrundlohnaussenhalbvon3_5)
                        {
                            // Rule 5: a Normal Lohnart computed as Prozent on the percent basis
                            // SummeGrundlohnaussenhalbvon3_5.
                            _retVal = true;
                        }
                        //Vorerf Uberstunden
                        else if (_lohnArtNorm.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Ubernahme && 
                            _lohnArtNorm.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.SummeGrundlohnaussenhalbvon3_5)
                        {
                            // Rule 6: the same Prozent basis as rule 5, but for an Ubernahme
                            // Lohnart.
                            _retVal = true;
                        }
                        else if (_lohnArtNorm.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Normal &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                            (_lohnArtNorm.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.OeffnungenBasisLohnart &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsProzentReferenz == (int)AOUTools.AOLOLohnartenReferenz.TarifLohn))
                        {
                            // Rule 7: a Normal Lohnart with Prozent basis OeffnungenBasisLohnart,
                            // accepted only when the percent reference is TarifLohn.
                            _retVal = true;
                        }
                        else if (_lohnArtNorm.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Ubernahme &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                            (_lohnArtNorm.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.OeffnungenBasisLohnart &&
                            _lohnArtNorm.Lohnart.AMALABerechnungsProzentReferenz == (int)AOUTools.AOLOLohnartenReferenz.TarifLohn))
                        {
                            // Rule 8 is rule 7 for an Ubernahme Lohnart. Rules 5 to 8 cover Normal
                            // and Ubernahme, while rules 1 to 4 require Zuschlaege.
                            _retVal = true;
                        }
                    }
                }

                // For a row holding VorerfassungLA, the same eight rules run on
                // VorerfassungLA.Lohnart. A missing VorerfassungLA or Lohnart yields false instead
                // of a null dereference.
                if (value is GalneLor.Global.AALStrukVorerfassungZeile)
                {
                    _strukVorerfasssungZeile = (GalneLor.Global.AALStrukVorerfassungZeile)value;
                    if (_strukVorerfasssungZeile.VorerfassungLA != null && _strukVorerfasssungZeile.VorerfassungLA.Lohnart != null)
                    {
                        // Taken only after both references were checked above, so the chain below
                        // can read Lohnart directly.
                        _vorfassungLA = _strukVorerfasssungZeile.VorerfassungLA;
                        if (_vorfassungLA.Lohnart != null)
                        {
                            //Individuelle Lohnart und TarifBasis Ansatz Indiv.
                            if (_vorfassungLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                                _vorfassungLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AOUTools.AOLOIndividuelleFunktion.FestProzent &&
                                (_vorfassungLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AOUTools.AOLOIndividuelleBasis.TarifBasis ||
                                _vorfassungLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AOUTools.AOLOIndividuelleBasis.TarifBasisMultiplikator))
                            {
                                // Rule 1 as for the direct entry: FestProzent with TarifBasis or
                                // TarifBasisMultiplikator.
                                _retVal = true;
                            }
                            else if (_vorfassungLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                                _vorfassungLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AOUTools.AOLOIndividuelleFunktion.FestProzent &&
                                _vorfassungLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AOUTools.AOLOIndividuelleBasis.NormaleLohnart &&
                                _vorfassungLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AOUTools.AOLOLohnartenReferenz.TarifLohn)
                            {
                                // Rule 2 as for the direct entry, again requiring the TarifLohn
                                // reference.
                                _retVal = true;
                            }
                            //Feste Pauschale
                            else if (_vorfassungLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                                _vorfassungLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.FestePauschale ||
                                _vorfassungLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                                _vorfassungLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Felder)
                            {
                                // Rule 3 with the same && before || grouping: FestePauschale or
                                // Felder on a Zuschlaege Lohnart.
                                _retVal = true;
                            }
                            //SollArbeitzeit
                            else if (_vorfassungLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                                _vorfassungLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.AutomatischeBerechnung &&
                                _vorfassungLA.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AOUTools.AOLOAutomatischeBerechnung.SollGearbeitet)
                            {
                                // Rule 4 as for the direct entry: only the automatic subtype
                                // SollGearbeitet.
                                _retVal = true;
                            }
                            //Grundlohn
                            else if (_vorfassungLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Normal &&
                                _vorfassungLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                                _vorfassungLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.SummeGrundlohnaussenhalbvon3_5)
                            {
                                // Rules 5 and 6 test the SummeGrundlohnaussenhalbvon3_5 basis for
                                // Normal and Ubernahme.
                                _retVal = true;
                            }
                            //Vorerf Uberstunden
                            else if (_vorfassungLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Ubernahme &&
                                _vorfassungLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                                _vorfassungLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.SummeGrundlohnaussenhalbvon3_5)
                            {
                                _retVal = true;
                            }
                            else if (_vorfassungLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Normal &&
                                _vorfassungLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                                (_vorfassungLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.OeffnungenBasisLohnart &&
                                _vorfassungLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AOUTools.AOLOLohnartenReferenz.TarifLohn))
                            {
                                // Rules 7 and 8 test OeffnungenBasisLohnart with the TarifLohn
                                // reference for Normal and Ubernahme.
                                _retVal = true;
                            }
                            else if (_vorfassungLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Ubernahme &&
                                _vorfassungLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                                (_vorfassungLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.OeffnungenBasisLohnart &&
                                _vorfassungLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AOUTools.AOLOLohnartenReferenz.TarifLohn))
                            {
                                _retVal = true;
                            }
                        }
                    }
                }

                // For a row holding LohndatenLA, both LohndatenLA and its Lohnart are checked
                // here, so the chain below reads Lohnart without a further guard.
                if (value is GalneLor.Global.AALStrukLohndatenZeile)
                {
                    _strukLohndatenZeile = (GalneLor.Global.AALStrukLohndatenZeile)value;
                    if (_strukLohndatenZeile.LohndatenLA != null && _strukLohndatenZeile.LohndatenLA.Lohnart != null)
                    {
                        _lohndatenLA = _strukLohndatenZeile.LohndatenLA;
                        //Individuelle Lohnart und TarifBasis Ansatz Indiv.
                        if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                            _lohndatenLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AOUTools.AOLOIndividuelleFunktion.FestProzent &&
                            (_lohndatenLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AOUTools.AOLOIndividuelleBasis.TarifBasis ||
                            _lohndatenLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AOUTools.AOLOIndividuelleBasis.TarifBasisMultiplikator))
                        {
                            // Rules 1 to 6 here repeat the direct-entry chain unchanged for
                            // LohndatenLA.Lohnart.
                            _retVal = true;
                        }
                        else if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                            _lohndatenLA.Lohnart.AMALABerechnungsIndividuellSubTyp == (int)AOUTools.AOLOIndividuelleFunktion.FestProzent &&
                            _lohndatenLA.Lohnart.AMALABerechIndivAnsatzTyp == (int)AOUTools.AOLOIndividuelleBasis.NormaleLohnart &&
                            _lohndatenLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AOUTools.AOLOLohnartenReferenz.TarifLohn)
                        {
                            _retVal = true;
                        }
                        //Feste Pauschale
                        else if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                            _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.FestePauschale ||
                            _lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                            _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Felder)
                        {
                            _retVal = true;
                        }
                        //SollArbeitzeit
                        else if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Zuschlaege &&
                            _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.AutomatischeBerechnung &&
                            _lohndatenLA.Lohnart.AMALABerechnungsAutoGenSubTyp == (int)AOUTools.AOLOAutomatischeBerechnung.SollGearbeitet)
                        {
                            _retVal = true;
                        }
                        //Grundlohn
                        else if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Normal &&
                            _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                            _lohndatenLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.SummeGrundlohnaussenhalbvon3_5)
                        {
                            _retVal = true;
                        }
                        //Vorerf Uberstunden
                        else if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Ubernahme &&
                            _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                            _lohndatenLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.SummeGrundlohnaussenhalbvon3_5)
                        {
                            _retVal = true;
                        }
                        else if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Normal &&
                            _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Automatisch &&
                            _lohndatenLA.Lohnart.AMALABerechnungsAutomatischSubTyp == (int)AOUTools.AOLOAutomatischeBerechnung.IstGearbeitet)
                        {
                            // Only LohndatenLA rows have this rule: a Normal Lohnart with
                            // BerechnungsTyp Automatisch and AMALABerechnungsAutomatischSubTyp
                            // IstGearbeitet. It uses the Automatisch code and the
                            // AutomatischSubTyp field, not the AutomatischeBerechnung code and
                            // AutoGenSubTyp field that rule 4 uses, so it is a separate test. The
                            // same Lohnart in a direct entry or a VorerfassungLA row returns false
                            // unless another rule matches.
                            _retVal = true;
                        }
                        else if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Normal &&
                            _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                            (_lohndatenLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.OeffnungenBasisLohnart &&
                            _lohndatenLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AOUTools.AOLOLohnartenReferenz.TarifLohn))
                        {
                            // Rules 7 and 8 follow as in the other two chains, after the extra
                            // rule.
                            _retVal = true;
                        }
                        else if (_lohndatenLA.Lohnart.AMALALohnartTyp == (int)AOUTools.AOLOLohnartTyp.Ubernahme &&
                            _lohndatenLA.Lohnart.AMALABerechnungsTyp == (int)AOUTools.AOLOBerechnungsTyp.Prozent &&
                            (_lohndatenLA.Lohnart.AMALABerechnungsProzentSubTyp == (int)AOUTools.AOLOProzentLohnbasis.OeffnungenBasisLohnart &&
                            _lohndatenLA.Lohnart.AMALABerechnungsProzentReferenz == (int)AOUTools.AOLOLohnartenReferenz.TarifLohn))
                        {
                            _retVal = true;
                        }
                    }
                }
            }

            // False here covers null input, row types without a block above such as
            // AMAMOLOMandantVorerfassungLA, a missing Lohnart, and a Lohnart that no rule matches.
            return _retVal;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion Interface IValueConverter
    }
}
