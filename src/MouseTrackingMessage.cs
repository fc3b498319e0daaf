/*
 * A read-only pair of a tracking kind and a position that a layer's Process reads.
 * MouseTrackingEventArgs.ToMessage builds it with the offset already applied.
 */
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>レイヤに渡すマウストラッキングのメッセージを表します。</summary>
    public class MouseTrackingMessage
    {
        private MouseTracking tracking;
        private Point position;

        /// <summary>指定のトラッキング状態と位置でメッセージを生成します。</summary>
        /// <param name="tracking">トラッキング状態。</param>
        /// <param name="position">マウスの位置。</param>
        public MouseTrackingMessage(MouseTracking tracking, Point position)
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
    }
}
