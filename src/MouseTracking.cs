/*
 * Declares the handler delegate for mouse tracking events and the tracking phases, from click and
 * move through the drag stages to cancel.
 */
namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    public delegate void MouseTrackingEventHandler(object sender, MouseTrackingEventArgs args);

    public enum MouseTracking
    {
        Click,
        Move,
        DragBegin,
        DragMove,
        DragEnd,
        Cancel
    }
}
