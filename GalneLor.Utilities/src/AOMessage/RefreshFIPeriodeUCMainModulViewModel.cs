/*
 * Message that carries a free-form action string. The constructor stores it unchanged, with no
 * check for null or empty text.
 */
using System;

namespace GalneLor.Utilities.AOMessage
{
    public class RefreshFIPeriodeUCMainModulViewModel
    {

        // Constructors
        public RefreshFIPeriodeUCMainModulViewModel(string pAction)
        {            
            Action = pAction;
        }

        // Properties
        public string Action { get; set; }
    }
}
