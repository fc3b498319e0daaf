/*
 * Lists the layout editing commands: arrow-key moves, select all, edge and center alignment, grid
 * alignment, horizontal and vertical distribution and centering, plus ToptoBottom and LefttoRight.
 */
namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public enum LayoutCommands
    {
        KeyMoveUp,
        KeyMoveDown,
        KeyMoveLeft,
        KeyMoveRight,

        SelectAll,

        AlignLeft,
        AlignCenter,
        AlignRight,

        AlignTop,
        AlignMiddle,
        AlignBottom,

        AlignToGrid,

        DistributeHorizontally,
        DistributeVertically,

        CentralizeHorizontally,
        CnetralizeVertically,

        ToptoBottom,
        LefttoRight
    }
}
