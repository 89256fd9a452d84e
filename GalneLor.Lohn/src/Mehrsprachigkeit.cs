namespace GalneLor.Lohn;

/// <summary>
/// Element type of the Result collection the dialogs of this module expose. The dialogs only hold
/// the collection (and set it to null on cancel); nothing reads members of its entries.
/// </summary>
public class Mehrsprachigkeit
{
}
