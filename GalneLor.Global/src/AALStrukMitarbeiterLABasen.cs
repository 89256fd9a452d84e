using GalneLor.Model;
using System.Collections.Generic;

namespace GalneLor.Global
{
    /// <summary>
    /// Besitzt Detailelemente mit allen relevanten Basen (Löhne Total, versicherte Löhne, QST, etc)
    /// </summary>
    public class AALStrukMitarbeiterLABasen
    {
        /// <summary>
        /// Bases of one employee; the detail list is created empty so it can be filled without a
        /// null check.
        /// </summary>
        public AALStrukMitarbeiterLABasen()
        {
            Mitarbeiter = null;
            ListMitarbeiterLABasenDetail = new List<AALStrukMitarbeiterLABasenDetail>();
        }

        public AMAMOLOMitarbeiter Mitarbeiter { get; set; }

        public List<AALStrukMitarbeiterLABasenDetail> ListMitarbeiterLABasenDetail { get; set; }
    }
}
