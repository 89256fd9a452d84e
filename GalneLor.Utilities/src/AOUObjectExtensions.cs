using GalneLor.Global;

namespace GalneLor.Utilities
{
    /// <summary>Extension form of AALGlobal.IsNumeric for the value converters.</summary>
    public static class AOUObjectExtensions
    {
        public static bool IsNumeric(this object pWert)
        {
            return AALGlobal.IsNumeric(pWert);
        }
    }
}
