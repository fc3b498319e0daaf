// Stand-in for the host program's parameter editors, which the library's caller hands the
// designer: an editor paints the parameter's name as a label and a boxed value field to its
// right, in its own OnPaint, so that it can be captured off screen. Not the host's editors.
using System.Drawing;
using System.Windows.Forms;
using Agilent.B1500.Test.Creation.ApplicationTest.Design;
using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design.Editors
{
    public class ParameterUIProvider : IParameterUIProvider
    {
        public IParameterUI Create(IParameter paramter)
        {
            return new ParameterEditor(paramter);
        }
    }

    public class ParameterEditor : Control, IParameterUI
    {
        private const int FieldHeight = 20;
        private int labelWidth;
        private int fieldWidth;

        public ParameterEditor(IParameter parameter)
        {
            this.Text = parameter.Name;
            this.fieldWidth = (int)parameter.Alignment.Width.Value;
        }

        public Control Control
        {
            get { return this; }
        }

        /// <summary>The field's width; the control grows or shrinks with it, the label stays.</summary>
        int IParameterUI.Width
        {
            get { return this.fieldWidth; }
            set
            {
                this.Width += value - this.fieldWidth;
                this.fieldWidth = value;
            }
        }

        /// <summary>Measures the label in the font in use and sizes the control to the label and the field.</summary>
        public void FixForCapture()
        {
            this.labelWidth = TextRenderer.MeasureText(this.Text, this.Font).Width;
            this.Size = new Size(this.labelWidth + this.fieldWidth, FieldHeight);
        }

        protected override void OnPaint(PaintEventArgs args)
        {
            using (Brush brush = new SolidBrush(this.ForeColor)) {
                args.Graphics.DrawString(this.Text, this.Font, brush, 0, (FieldHeight - this.Font.Height) / 2);
            }
            Rectangle field = new Rectangle(this.labelWidth, 0, this.fieldWidth - 1, FieldHeight - 1);
            args.Graphics.FillRectangle(Brushes.White, field);
            args.Graphics.DrawRectangle(Pens.DimGray, field);
            base.OnPaint(args);
        }
    }
}
