/*
 * Names two kinds of settings, Default (value 0) and Combo.
 */
namespace GalneLor.BelnoLor.ViewModel;

public enum SettingsType
{
    Default,
    Combo
}
