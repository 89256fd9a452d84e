/*
 * Holds a calendar year and a canton code together with a flag for whether validation passed;
 * these start as no year, an empty code and false.
 */
using System;

namespace GalneLor.Lohn
{
    public class AOLOValiderungMitarbeiterQSTKanton
    {
        public AOLOValiderungMitarbeiterQSTKanton()
        {
            Kalenderjahr = null;
            KantonCD = string.Empty;
            ValidierungOK = false;
        }

        public Int32? Kalenderjahr { get; set; }
        public String KantonCD { get; set; }

        public Boolean ValidierungOK { get; set; }
    }
}
