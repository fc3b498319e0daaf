/*
 * Exposes settable left, center and right x values and top, middle and bottom y values used as
 * snapping coordinates.
 */
namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface ISnap
    {
        int Left { get; set; }
        int Center { get; set; }
        int Right { get; set; }

        int Top { get; set; }
        int Middle { get; set; }
        int Bottom { get; set; }
    }
}
