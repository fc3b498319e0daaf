/*
 * Declares a layer that returns a Point from viewport rectangle, view size and mouse position.
 */
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public interface IAutoScrollProcessableLayer : ILayer
    {
        Point Process(Rectangle viewPortRectangle, Size viewSize, Point mousePosition);
    }
}
