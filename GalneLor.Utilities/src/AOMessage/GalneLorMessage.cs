/*
 * Defines a set of small data-carrier classes that have no behaviour of their own. Each
 * constructor copies its arguments unchanged into public read/write properties, with no null or
 * range checks, so any checking falls to the code that reads them. Several classes have the same
 * shape, such as one AAPMOMandant, one string or one int index, and differ only in their type
 * name, so code that tells them apart has to do so by type. The classes with empty constructors
 * carry no data at all, and their type is the only information they hold.
 */
using static GalneLor.Global.AALGlobal;
using GalneLor.Model;

namespace GalneLor.Utilities.AOMessage
{
    public class AllExecuteFunctionUCMainModulContentViewMMessage
    {
        public AllExecuteFunctionUCMainModulContentViewMMessage(AALAlleFunktionen pExecuteFunktion)
        {
            ExecuteFunktion = pExecuteFunktion;
        }

        public AALAlleFunktionen ExecuteFunktion { get; set; }
    }

    /// <summary>
    /// This class holds the same single AALAlleFunktionen value as the class above, but names it
    /// Funktion instead of ExecuteFunktion. The two types are not interchangeable.
    /// </summary>
    public class AllCloseFensterExecuteUCMainModulContentViewMessage
    {
        public AllCloseFensterExecuteUCMainModulContentViewMessage(AALAlleFunktionen pFunktion)
        {
            Funktion = pFunktion;
        }

        public AALAlleFunktionen Funktion { get; set; }
    }

    public class SetMandantAngabenVisibilityUCMainModuleViewModelMessage
    {
        /// <summary>
        /// The flag is stored exactly as given, and nothing in the class reacts when it is set or
        /// changed.
        /// </summary>
        public SetMandantAngabenVisibilityUCMainModuleViewModelMessage(bool pMandantenAngabenAnzeigen)
        {
            MandantenAngabenAnzeigen = pMandantenAngabenAnzeigen;
        }

        public bool MandantenAngabenAnzeigen { get; set; }
    }

    /// <summary>
    /// This class and the next hold only a Mandant and have identical members, so the only way to
    /// tell one from the other is by type.
    /// </summary>
    public class OnChangedMandantMainCenterViewModelMessage
    {
        public OnChangedMandantMainCenterViewModelMessage(AAPMOMandant pMandant)
        {
            Mandant = pMandant;
        }

        public AAPMOMandant Mandant { get; set; }
    }

    public class OnChangedApplikationsTitelMainCenterViewModelMessage
    {
        public OnChangedApplikationsTitelMainCenterViewModelMessage(AAPMOMandant pMandant)
        {
            Mandant = pMandant;
        }

        public AAPMOMandant Mandant { get; set; }
    }

    public class SetMandantUCMainModuleViewModelMessage
    {
        public SetMandantUCMainModuleViewModelMessage(AAPMOMandant pMandant)
        {
            Mandant = pMandant;
        }

        public AAPMOMandant Mandant { get; set; }
    }

    /// <summary>
    /// This class has no members beyond an empty constructor, so an instance carries no data.
    /// </summary>
    public class OnChangedUCBenutzerEinstellungenViewModelMessage
    {
        public OnChangedUCBenutzerEinstellungenViewModelMessage()
        {
        }
    }

    public class UnLoadContentBenutzerUCCenterViewModelMessage
    {
        public UnLoadContentBenutzerUCCenterViewModelMessage()
        {
        }
    }

    public class LoadLockContentUCMainMandantViewModelMessage
    {
        /// <summary>
        /// The Action string is stored as given, and an empty or null string is accepted. Any
        /// meaning of its content lies with the code that reads it.
        /// </summary>
        public LoadLockContentUCMainMandantViewModelMessage(string pAction)
        {
            Action = pAction;
        }

        public string Action { get; set; }
    }

    public class MandantLoadLockContentUCMainMandantViewModelMessage
    {
        public MandantLoadLockContentUCMainMandantViewModelMessage(AAPMOMandant pMandant)
        {
            Mandant = pMandant;
        }

        public AAPMOMandant Mandant { get; set; }
    }

    /// <summary>
    /// It has the same shape as the load counterpart above, and only the type name separates load
    /// from unload.
    /// </summary>
    public class UnLoadLockContentUCMainMandantViewModelMessage
    {
        public UnLoadLockContentUCMainMandantViewModelMessage(string pAction)
        {
            Action = pAction;
        }

        public string Action { get; set; }
    }

    public class LoadLockContentUCMainBenutzerViewModelMessage
    {
        public LoadLockContentUCMainBenutzerViewModelMessage(string pAction)
        {
            Action = pAction;
        }

        public string Action { get; set; }
    }

    public class UnLoadLockContentUCMainBenutzerViewModelMessage
    {
        public UnLoadLockContentUCMainBenutzerViewModelMessage(string pAction)
        {
            Action = pAction;
        }

        public string Action { get; set; }
    }

    public class ActionContentUCMainBenutzerViewModelMessage
    {
        public ActionContentUCMainBenutzerViewModelMessage(string pAction)
        {
            Action = pAction;
        }

        public string Action { get; set; }
    }

    public class ActionTileUCCenterViewModelMessage
    {
        /// <summary>
        /// The tile tag name is kept without any check that ties it to an existing tile.
        /// </summary>
        public ActionTileUCCenterViewModelMessage(string pTileTagName)
        {
            TileTagName = pTileTagName;
        }

        public string TileTagName { get; set; }
    }

    public class OnApplicationLoadUCCenterViewMessage
    {
        public OnApplicationLoadUCCenterViewMessage()
        {
        }
    }

    public class OnApplicationCloseUCCenterViewMessage
    {
        public OnApplicationCloseUCCenterViewMessage()
        {
        }
    }

    public class ActionTileCenterMainCenterModelMessage
    {
        public ActionTileCenterMainCenterModelMessage(string pAction)
        {
            Action = pAction;
        }

        public string Action { get; set; }
    }

    public class MandantTileCenterMainCenterModelMessage
    {
        public MandantTileCenterMainCenterModelMessage(AAPMOMandant pMandant)
        {
            Mandant = pMandant;
        }

        public AAPMOMandant Mandant { get; set; }
    }

    public class OnSaveWIMandantMemoWindowMessage
    {
        /// <summary>
        /// The int identifier is not validated, so zero or negative values are kept as passed.
        /// </summary>
        public OnSaveWIMandantMemoWindowMessage(int pMandantID)
        {
            MandantID = pMandantID;
        }

        public int MandantID { get; set; }
    }

    public class SetFocusEelementUCMandantViewModelMessage
    {
        /// <summary>
        /// The parameter pField ends up in ControlName. The names differ, but it is the same
        /// string, stored unchanged.
        /// </summary>
        public SetFocusEelementUCMandantViewModelMessage(string pField)
        {
            ControlName = pField;
        }

        public string ControlName { get; set; }
    }

    public class SetFocusEelementUCMandantDetailViewModelMessage
    {
        public SetFocusEelementUCMandantDetailViewModelMessage(string pField)
        {
            ControlName = pField;
        }

        public string ControlName { get; set; }
    }

    public class SetFocusEelementWIMandantMemoWindowMessage
    {
        public SetFocusEelementWIMandantMemoWindowMessage(string pField)
        {
            ControlName = pField;
        }

        public string ControlName { get; set; }
    }

    public class SetFocusedOnGridRowUCMandantViewModelMessage
    {
        /// <summary>
        /// Index is not range-checked, so a value such as -1, or one past the last row, is kept as
        /// given. The next class has this same shape.
        /// </summary>
        public SetFocusedOnGridRowUCMandantViewModelMessage(int pIndex)
        {
            Index = pIndex;
        }

        public int Index { get; set; }
    }

    public class SetFocusedRowUCMandantViewModelMessage
    {
        public SetFocusedRowUCMandantViewModelMessage(int pIndex)
        {
            Index = pIndex;
        }

        public int Index { get; set; }
    }

    public class RefreshGridUCMandantViewModelMessage
    {
        public RefreshGridUCMandantViewModelMessage()
        {
        }
    }

    public class SetDatenMandantDetailUCMandantDetailViewModelMessage
    {
        public SetDatenMandantDetailUCMandantDetailViewModelMessage(AAPMOMandant pMandant)
        {
            Mandant = pMandant;
        }

        public AAPMOMandant Mandant { get; set; }
    }

    public class SetOrAddInListUCMandantViewModelMessage
    {
        /// <summary>
        /// This is the only class here with three values. The constructor sets all three in
        /// parameter order, so a caller must supply the mandant, the list action and the cursor
        /// flag together.
        /// </summary>
        public SetOrAddInListUCMandantViewModelMessage(AAPMOMandant pMandant, MessageEnumListAction pListAction, bool pRowCursorSetzen)
        {
            Mandant = pMandant;
            ListAction = pListAction;
            RowCursorSetzen = pRowCursorSetzen;
        }

        public AAPMOMandant Mandant { get; set; }

        public MessageEnumListAction ListAction { get; set; }

        /// <summary>
        /// Nothing in the class ties RowCursorSetzen to ListAction, and each holds whatever the
        /// caller passed.
        /// </summary>
        public bool RowCursorSetzen { get; set; }
    }

    /// <summary>
    /// It has the same layout as the mandant detail carrier above, but holds an AAPMOBenutzer
    /// instead.
    /// </summary>
    public class SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage
    {
        public SetDatenBenutzerDetailUCBenutzerDetailViewModelMessage(AAPMOBenutzer pBenutzer)
        {
            Benutzer = pBenutzer;
        }

        public AAPMOBenutzer Benutzer { get; set; }
    }

    public class SetFocusEelementUCBenutzerViewModelMessage
    {
        public SetFocusEelementUCBenutzerViewModelMessage(string pField)
        {
            ControlName = pField;
        }

        public string ControlName { get; set; }
    }

    /// <summary>
    /// This name ends in ViewMessage rather than ViewModelMessage, but like its neighbours it holds
    /// a single ControlName string taken from pField.
    /// </summary>
    public class SetFocusEelementUCMainBenutzerViewMessage
    {
        public SetFocusEelementUCMainBenutzerViewMessage(string pField)
        {
            ControlName = pField;
        }

        public string ControlName { get; set; }
    }

    public class SetFocusEelementUCBenutzerDetailViewModelMessage
    {
        public SetFocusEelementUCBenutzerDetailViewModelMessage(string pField)
        {
            ControlName = pField;
        }

        public string ControlName { get; set; }
    }
}
