/*
 * Turns raw WinForms mouse events into tracking events. A left press raises Click and waits;
 * movement beyond the system drag size then raises DragBegin, further moves raise DragMove, and a
 * left release ends the drag with DragEnd. Moves with no press pending raise Move. A three-state
 * field carries this from call to call, so MouseDown, MouseMove and MouseUp must be fed in the
 * order the control raises them. Cancel returns to Normal from any state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>マウスドラッグをトラッキングする機能を持つインスタンスを表します。</summary>
    public class MouseTracker
    {
        private enum State
        {
            Normal = 0,
            DragWait = 1,
            Dragging = 2,
        }

        private State state;
        private Point dragStartPosition;
        private MouseTrackingEventHandler onMouseTracking;

        /// <summary>マウストラッキングの機能を持つインスタンスを生成します。</summary>
        public MouseTracker()
        {
            this.state = State.Normal;
            this.dragStartPosition = new Point();

            // A private no-op handler is always subscribed, so the delegate is never null and
            // every Invoke below needs no null check, even with no outside subscribers.
            this.onMouseTracking += new MouseTrackingEventHandler(Fallback);
        }

        /// <summary>マウス移動の状態を通知するイベントを定義します。</summary>
        public event MouseTrackingEventHandler Tracking
        {
            add { this.onMouseTracking += value; }
            remove { this.onMouseTracking -= value; }
        }

        /// <summary>マウス押下状態を通知</summary>
        public void MouseDown(MouseEventArgs args)
        {
            // The bit test lets a left press count even when other buttons are held down at the
            // same time.
            if ((args.Button & MouseButtons.Left) == MouseButtons.Left) {
                // Save 
                this.dragStartPosition = args.Location;
                this.state = State.DragWait;

                // mouse click
                this.onMouseTracking.Invoke(this, new MouseTrackingEventArgs(MouseTracking.Click, args.Location));
            }
        }

        /// <summary>マウス解除状態を通知</summary>
        public void MouseUp(MouseEventArgs args)
        {
            // End
            if ((args.Button & MouseButtons.Left) == MouseButtons.Left) {
                // A release before the pointer left the drag tolerance raises nothing, since Click
                // was already sent on the press.
                if (this.state == State.Dragging) {
                    this.onMouseTracking.Invoke(this, new MouseTrackingEventArgs(MouseTracking.DragEnd, args.Location));
                }
                this.state = State.Normal;
            }
        }

        /// <summary>マウス移動状態を通知</summary>
        public void MouseMove(MouseEventArgs args)
        {
            switch (this.state) {
                case State.Normal:
                    this.onMouseTracking.Invoke(this, new MouseTrackingEventArgs(MouseTracking.Move, args.Location));
                    break;
                case State.DragWait:
                    // Checks area
                    Size tolerance = SystemInformation.DragSize;
                    // Leaving the tolerance on either axis starts the drag. With a 4x4 drag size
                    // and a press at (10,10), a move to (15,10) gives 5 > 4 and starts dragging,
                    // while (14,14) does not.
                    if (tolerance.Width < Math.Abs(this.dragStartPosition.X - args.X) ||
                        tolerance.Height < Math.Abs(this.dragStartPosition.Y - args.Y)) {
                        this.state = State.Dragging;
                        // DragBegin carries the press point rather than the current one, so the
                        // drag starts where the button went down.
                        this.onMouseTracking.Invoke(this, new MouseTrackingEventArgs(MouseTracking.DragBegin, this.dragStartPosition));
                    }
                    break;
                case State.Dragging:
                    // Call Back
                    this.onMouseTracking.Invoke(this, new MouseTrackingEventArgs(MouseTracking.DragMove, args.Location));
                    break;
                default:
                    break;
            }
        }

        /// <summary>トラッキング状態をキャンセルします。</summary>
        public void Cancel()
        {
            this.state = State.Normal;
            // Cancel is raised with the origin point, which stands for no position.
            this.onMouseTracking.Invoke(this, new MouseTrackingEventArgs(MouseTracking.Cancel, new Point()));
        }

        private static void Fallback(object sender, MouseTrackingEventArgs args)
        {
            // no operation
        }
    }
}
