// Stand-in for DevExpress.Data / DevExpress.Utils (DevExpress 23.1), written from the callers.
namespace DevExpress.Data
{
    /// <summary>A data source that names itself and its fields for report designers.</summary>
    public interface IDisplayNameProvider
    {
        string GetDataSourceDisplayName();
        string GetFieldDisplayName(string[] fieldAccessors);
    }

    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
}
