using GalneLor.Model;
using System;
using static GalneLor.Global.AALGlobal;

namespace GalneLor.Global
{
    /// <summary>
    /// Status der Mandantendatenbank Migration.
    /// </summary>
    public class AALStrukMandantDBCreateMigration
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AALStrukMandantDBCreateMigration()
        {
            // The client starts as null, even though the property is declared without a nullable
            // marker, so readers must check it before use.
            Mandant = null;
            // False is the starting value until the tables of the client database have been found.
            MandantDBExist = false;
        }


        /// <summary>
        /// Mandantendaten.
        /// </summary>
        public AAPMOMandant Mandant { get; set; }


        /// <summary>
        /// Flag, ob die Tables der MandantenDB vorhanden sind.
        /// </summary>
        public Boolean MandantDBExist
        {
            get; set;
        }


    }
}
