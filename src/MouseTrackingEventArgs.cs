/*
 * Carries one tracking kind and a mouse position as raised by MouseTracker. It can turn itself
 * into a layer message whose position is shifted by an offset.
 */
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>マウストラッキングイベントのデータを表します。</summary>
    public class MouseTrackingEventArgs
    {
        private MouseTracking tracking;
        private Point position;

        /// <summary>指定のトラッキング状態と位置でイベントデータを生成します。</summary>
        /// <param name="tracking">トラッキング状態。</param>
        /// <param name="position">マウスの位置。</param>
        public MouseTrackingEventArgs(MouseTracking tracking, Point position)
        {
            this.tracking = tracking;
            this.position = position;
        }

        /// <summary>トラッキング状態を取得します。</summary>
        public MouseTracking Tracking
        {
            get { return this.tracking; }
        }

        /// <summary>マウスの位置を取得します。</summary>
        public Point Position
        {
            get { return this.position; }
        }

        /// <summary>指定のオフセットを加えたメッセージを生成します。</summary>
        /// <param name="offset">位置に加えるオフセット。</param>
        /// <returns>生成されたメッセージ。</returns>
        public MouseTrackingMessage ToMessage(Point offset)
        {
            // The offset is added to the position and the tracking kind is copied unchanged. For
            // example, (5,5) with offset (-100,-50) gives a message at (-95,-45).
            return new MouseTrackingMessage(this.tracking, Add(offset, this.position));
        }

        private static Point Add(Point lhs, Point rhs)
        {
            return new Point(lhs.X + rhs.X, lhs.Y + rhs.Y);
        }
    }
}
