/*
 * Checks that Renderer.CreateMaskedSpriteImage splits an editor control into a colour image and a
 * mask of the control's size. The mask is white where the editor paints and black on bare
 * background. The test then checks that the control's back colour is restored.
 */
using System.Drawing;
using Agilent.B1500.Test.Creation.ApplicationTest.Design;
using Agilent.B1500.Test.Creation.ApplicationTest.Design.Editors;
using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;
using Agilent.B1500.DataModels;
using Xunit;

public class RendererTests
{
    [Fact]
    public void MaskIsWhiteWhereTheEditorPaintsAndBlackOnItsBackground()
    {
        var parameter = new Parameter("Vstart");
        parameter.Alignment.Width = new IntegralQualifiedDouble(60);
        var editor = new ParameterUIProvider().Create(parameter);
        editor.FixForCapture();
        var control = editor.Control;
        // Plum is set only so the test can check afterwards that the capture restored it.
        control.BackColor = Color.Plum;

        using (MaskedSpriteImage image = Renderer.CreateMaskedSpriteImage(control))
        {
            Assert.Equal(control.Size, image.Mask.Size);
            Assert.Equal(control.Size, image.Color.Size);
            // The field is taken as the rightmost 60 pixels because the width is 60. A control 150
            // wide gives fieldLeft 90.
            int fieldLeft = control.Width - 60;
            // Inside the white field box.
            Assert.Equal(Color.White.ToArgb(), image.Mask.GetPixel(fieldLeft + 30, 10).ToArgb());
            // The field's border, drawn in dark grey.
            Assert.Equal(Color.White.ToArgb(), image.Mask.GetPixel(fieldLeft, 10).ToArgb());
            // The border pixel keeps its dark grey in the colour image.
            Assert.Equal(Color.DimGray.ToArgb(), image.Color.GetPixel(fieldLeft, 10).ToArgb());
            // Bare background below the label's text and left of the field.
            Assert.Equal(Color.Black.ToArgb(), image.Mask.GetPixel(fieldLeft - 1, 19).ToArgb());
            // The background reads white in the colour image, not Plum.
            Assert.Equal(Color.White.ToArgb(), image.Color.GetPixel(fieldLeft - 1, 19).ToArgb());
            // Scans columns 0 to fieldLeft - 1, where the label sits.
            Assert.True(HasWhite(image.Mask, 0, fieldLeft), "the label's text is in the mask");
        }
        // The caller's back colour is restored.
        Assert.Equal(Color.Plum, control.BackColor);
    }

    /// <summary>
    /// Stops at the first white pixel, and returns false when left is not below right.
    /// </summary>
    private static bool HasWhite(Bitmap bitmap, int left, int right)
    {
        for (int x = left; x < right; x++)
            for (int y = 0; y < bitmap.Height; y++)
                if (bitmap.GetPixel(x, y).ToArgb() == Color.White.ToArgb()) return true;
        return false;
    }
}
