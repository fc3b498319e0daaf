// Stand-in for the outside GuiModels assembly: the base form and the field set colours that the
// designer uses. Not the real assembly.
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.B1500.GuiModels
{
    /// <summary>Base form of the designer's windows.</summary>
    public class AutoForm : Form
    {
    }

    /// <summary>Colours of a field set, such as the parameter pane.</summary>
    public class FieldSetTraits
    {
        public Color BackColor
        {
            get { return SystemColors.Control; }
        }
    }
}
