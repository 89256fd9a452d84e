/*
 * Per-property validation for the employee detail dialog. For each property the binding asks
 * about, the indexer gets the message from ValidationDetail. If the property name is a key in
 * ValidProperties, it stores whether that property passed and calls ValidateProperties. Error is
 * always null, so only per-field messages appear. The rules cover required fields, a birth date
 * not in the future, Swiss versus foreign address fields, the format of any e-mail that is filled
 * in, and a civil-status date not before birth.
 */
using GalneLor.Resources.Resources;
using GalneLor.Utilities;

namespace GalneLor.Lohn
{
    /// <summary>
    /// IDataErrorInfo of the employee detail: ValidationDetail returns the message for one
    /// property (null when it is fine); ValidationAlles (…25.cs) asks it field by field before saving.
    /// </summary>
    public partial class WIMitarbeiterDetailNeuViewModel
    {
        /// <summary>
        /// Each rule first compares the name, so only the asked property's rules run; a name no
        /// rule matches returns null.
        /// </summary>
        public string ValidationDetail(string name)
        {
            // Zero and negative numbers both fail.
            if (name == PersonalnummerPropertyName && Personalnummer <= 0)
                return AOResource.VAL_Personalnummer_Muss;
            if (name == AnredeSelectedItemPropertyName && AnredeSelectedItem == null)
                return AOResource.VAL_Anrede_Muss;
            if (name == NamePropertyName && string.IsNullOrWhiteSpace(Name))
                return AOResource.VAL_Name_Muss;
            if (name == VornamePropertyName && string.IsNullOrWhiteSpace(Vorname))
                return AOResource.VAL_Vorname_Muss;
            if (name == GeburtsdatumPropertyName)
            {
                // Only the date part is compared with today: a birth date of today passes,
                // tomorrow fails.
                if (Geburtsdatum == null)
                    return AOResource.VAL_Geburtsdatum_Muss;
                if (Geburtsdatum.Value.Date > DateTime.Today)
                    return AOResource.VAL_Geburtsdatum_Groesser_Tagesdatum;
            }
            if (name == GeschlechtSelectedItemPropertyName && GeschlechtSelectedItem == null)
                return AOResource.VAL_Geschlecht_Muss;
            // The save takes the workplace and its detail from the chosen entry.
            if (name == ArbeitsstaetteDetailKeyComboboxPropertyName && (string.IsNullOrEmpty(ArbeitsstaetteDetailKeyCombobox) || SelectedArbeitsstaetteDetail == null))
                return AOResource.VAL_Arbeitsort_Muss;
            // Required unless the number is marked as unknown.
            if (name == SozialversicherungsNrPropertyName && !SozialUndAHVNrUnbekannt && string.IsNullOrWhiteSpace(SozialversicherungsNr))
                return AOResource.VAL_SozialversicherungsNummer_Muss;
            if (name == LandCDPropertyName && string.IsNullOrEmpty(LandCD))
                return AOResource.VAL_Land_Muss;
            // A Swiss address takes postcode and town from the postcode entry (the country's
            // setter empties the free fields); any other address needs the free fields.
            if (name == OrdnungsNrPlzPropertyName && LandCD == "CH" && (OrdnungsNrPlz ?? 0) <= 0)
                return AOResource.VAL_Plz_und_Ort_Muss;
            // For LandCD "DE", a blank Plz fails; for "CH", neither this rule nor the Ort rule
            // fails. A null LandCD counts as not "CH", so Plz and Ort are also reported next to
            // the missing country.
            if (name == PlzPropertyName && LandCD != "CH" && string.IsNullOrWhiteSpace(Plz))
                return AOResource.VAL_Plz_Muss;
            if (name == OrtPropertyName && LandCD != "CH" && string.IsNullOrWhiteSpace(Ort))
                return AOResource.VAL_Ort_Muss;
            // A blank address passes; only entered text is checked for format.
            if (name == EMailGeschaeftPropertyName && !string.IsNullOrWhiteSpace(EMailGeschaeft) && !AOUValidate.IsEmailFormat(EMailGeschaeft))
                return AOResource.VAL_EMail_FormatUngueltig;
            if (name == EMailPrivatPropertyName && !string.IsNullOrWhiteSpace(EMailPrivat) && !AOUValidate.IsEmailFormat(EMailPrivat))
                return AOResource.VAL_EMail_FormatUngueltig;
            if (name == ZivilstandSelectedItemPropertyName && ZivilstandSelectedItem == null)
                return AOResource.VAL_Zivilstand_Muss;
            // Needs both dates; if either is missing, no message. A valid-from date equal to the
            // birth date passes.
            if (name == ZivilstandGueltigAbPropertyName && ZivilstandGueltigAb != null && Geburtsdatum != null && ZivilstandGueltigAb < Geburtsdatum)
                return AOResource.VAL_ZivilstandGueltigAbDatum_Geburtsdatum;
            return null;
        }

        public string Error => null;

        public string this[string name]
        {
            get
            {
                string msg = ValidationDetail(name);
                // Names missing from ValidProperties only return their message and leave the
                // overall state unchanged.
                if (ValidProperties.ContainsKey(name))
                {
                    // A null or empty message counts as passed.
                    ValidProperties[name] = string.IsNullOrEmpty(msg);
                    ValidateProperties();
                }
                return msg;
            }
        }
    }
}
