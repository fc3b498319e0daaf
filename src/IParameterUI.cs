/*
 * Wraps a Windows Forms control with an adjustable width and a FixForCapture hook.
 */
using System.Windows.Forms;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IParameterUI
    {
        Control Control { get; }

        int Width { get; set; }

        void FixForCapture();
    }
}
