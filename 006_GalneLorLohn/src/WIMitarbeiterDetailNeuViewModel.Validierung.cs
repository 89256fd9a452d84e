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
        public string ValidationDetail(string name)
        {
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
                if (Geburtsdatum == null)
                    return AOResource.VAL_Geburtsdatum_Muss;
                if (Geburtsdatum.Value.Date > DateTime.Today)
                    return AOResource.VAL_Geburtsdatum_Groesser_Tagesdatum;
            }
            if (name == SozialversicherungsNrPropertyName && !SozialUndAHVNrUnbekannt && string.IsNullOrWhiteSpace(SozialversicherungsNr))
                return AOResource.VAL_SozialversicherungsNummer_Muss;
            if (name == PlzPropertyName && string.IsNullOrWhiteSpace(Plz))
                return AOResource.VAL_Plz_Muss;
            if (name == OrtPropertyName && string.IsNullOrWhiteSpace(Ort))
                return AOResource.VAL_Ort_Muss;
            if (name == EMailGeschaeftPropertyName && !string.IsNullOrWhiteSpace(EMailGeschaeft) && !AOUValidate.IsEmailFormat(EMailGeschaeft))
                return AOResource.VAL_EMail_FormatUngueltig;
            if (name == EMailPrivatPropertyName && !string.IsNullOrWhiteSpace(EMailPrivat) && !AOUValidate.IsEmailFormat(EMailPrivat))
                return AOResource.VAL_EMail_FormatUngueltig;
            if (name == ZivilstandSelectedItemPropertyName && ZivilstandSelectedItem == null)
                return AOResource.VAL_Zivilstand_Muss;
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
                if (ValidProperties.ContainsKey(name))
                {
                    ValidProperties[name] = string.IsNullOrEmpty(msg);
                    ValidateProperties();
                }
                return msg;
            }
        }
    }
}
