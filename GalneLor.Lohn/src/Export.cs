/*
 * Two property-only holders: one carries a DevExpress grid summary item, the other pairs a field
 * name with settings.
 */
namespace GalneLor.Lohn
{
    public class Summary
    {
        public DevExpress.Xpf.Grid.GridSummaryItem SummaryItem { get; set; }
    }

    public class Column
    {
        public string FieldName { get; set; }

        public SettingsType Settings { get; set; }
    }
}
