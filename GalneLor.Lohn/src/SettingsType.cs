// Written from its one user (Export.cs: Column.Settings, the saved display settings of a grid column);
// no caller reads a member of it.
namespace GalneLor.Lohn;

public class SettingsType
{
}
