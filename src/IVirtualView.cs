using System;
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// <seealso cref="VirtualViewPort"/> に登録するための様々なメソッドを提供します。
    /// </summary>
    public interface IVirtualView
    {
        /// <summary>
        /// 仮想的な表示領域の大きさを表す <seealso cref="Size"/> を取得します。
        /// </summary>
        Size Size { get; }

        /// <summary>
        /// スクロールバーの移動量を表す <seealso cref="Size"/> を取得します。
        /// </summary>
        Size Unit { get; }

        /// <summary>
        /// 表示領域の背景色を表す <seealso cref="Color"/> を取得します。
        /// </summary>
        Color BackColor { get; }

        /// <summary>
        /// The clip rectangle is the visible area in view coordinates; force is true only for
        /// Paint-driven redraws.
        /// </summary>
        void Render(Graphics graphics, Rectangle clipRectangle, bool force);

        void ProcessKeyMessage(KeyTrackingMessage message);

        void ProcessMouseMessage(MouseTrackingMessage message);

        /// <summary>
        /// Returns the scroll step in pixels per 100 ms tick; Point.Empty stops auto-scrolling.
        /// </summary>
        Point ProcessAutoScroll(Rectangle viewPortRectangle, Point mousePosition);

        /// <summary>
        /// <seealso cref="IVirtualView.Size"/> の変更を通知するために発生するイベントです。
        /// </summary>
        event EventHandler SizeChanged;

        /// <summary>
        /// ビットマップの変更を通知するために発生するイベントです。
        /// </summary>
        event EventHandler ImageChanged;
    }
}
