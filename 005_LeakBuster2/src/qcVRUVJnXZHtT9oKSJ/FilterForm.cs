using System.Windows.Forms;

namespace qcVRUVJnXZHtT9oKSJ
{
    /// <summary>
    /// The filter form a step keeps in its State (GaugeResultPage); nothing is read from it.
    /// </summary>
    internal class FilterForm : Form
    {
    }
}
