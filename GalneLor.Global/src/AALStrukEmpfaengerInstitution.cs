/*
 * Groups a recipient institution's label with its list of AALStrukEmpfaengerInstitutionDetail
 * entries.
 */
using System.Collections.Generic;

namespace GalneLor.Global
{
    public class AALStrukEmpfaengerInstitution
    {
        public AALStrukEmpfaengerInstitution()
        {
            Bezeichnung = string.Empty;
            // Starts as an empty list rather than null, so callers can add details straight away.
            ListEmpfaengerDetail = new List<AALStrukEmpfaengerInstitutionDetail>();
        }

        public string Bezeichnung { get; set; }
        public List<AALStrukEmpfaengerInstitutionDetail> ListEmpfaengerDetail { get; set; }
    }
}
