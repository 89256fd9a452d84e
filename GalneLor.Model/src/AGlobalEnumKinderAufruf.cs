namespace GalneLor.Model;

/// <summary>
/// Where the child detail dialog (WIMitarbeiterKindDetailViewModel) was opened from; the dialog
/// hands it on to the child editor.
/// </summary>
public enum AGlobalEnumKinderAufruf
{
    NichtDefiniert = 0,

    /// <summary>From the employee detail (children page).</summary>
    MitarbeiterDetail = 10
}
