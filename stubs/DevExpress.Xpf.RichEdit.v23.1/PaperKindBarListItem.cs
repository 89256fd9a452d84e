// Stand-in for DevExpress.Xpf.RichEdit.UI (assembly DevExpress.Xpf.RichEdit.v23.1), written from the callers:
// the paper-size list of the rich text editor's page layout ribbon.
namespace DevExpress.Xpf.RichEdit.UI
{
    public class PaperKindBarListItem : DevExpress.Xpf.Bars.BarListItem { }
}
