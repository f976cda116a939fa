// Stand-in for the maker's control library CNCSoftware.Controls (no registry serves it): the three
// controls that the PelroLin.UI views place, as the plain WPF controls they extend; the views use
// only their names, Header, ToolTip and content.
using System.Windows.Controls;

namespace CNCSoftware.Controls
{
    public class AdvancedExpander : Expander { }

    public class EvaluatorBox : TextBox { }

    public class FeedRateUnitComboBox : ComboBox { }
}
