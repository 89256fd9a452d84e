/*
 * Pairs one DataRow with the wage-type base details belonging to it. The row starts null and the
 * detail list starts empty, so details can be added without a null check.
 */
using System.Collections.Generic;
using System.Data;

namespace GalneLor.Global
{
    /// <summary>
    /// Versicherungsbasen einer Datenzeile mit den zugehörigen Lohnartenbasen
    /// </summary>
    public class AALStrukMitarbeiterVersicherungBasen
    {
        public AALStrukMitarbeiterVersicherungBasen()
        {
            Zeile = null;
            ListMitarbeiterLABasenDetail = new List<AALStrukMitarbeiterLABasenDetail>();
        }

        public DataRow Zeile { get; set; }

        public List<AALStrukMitarbeiterLABasenDetail> ListMitarbeiterLABasenDetail { get; set; }
    }
}
