using System.Windows.Forms;

namespace FilterForms
{
    /// <summary>
    /// The filter form a step keeps in its State (GaugeResultPage); nothing is read from it.
    /// </summary>
    internal class FilterForm : Form
    {
    }
}
