using System.Drawing;
using System.Drawing.Drawing2D;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// 主にユーザの操作を認識し、その解釈を <see cref="IBackgroundSelector" /> へ指示する <see cref="IMouseProcessableLayer" /> と
    /// <see cref="IAutoScrollProcessableLayer" /> の実装クラス。
    /// </summary>
    public class BackgroundSelectionLayer : IRenderableLayer, IMouseProcessableLayer, IAutoScrollProcessableLayer
    {
        /// <summary>
        /// 選択範囲を示す破線のパターン。
        /// </summary>
        private static float[] dashPattern = { 1, 2 };

        /// <summary>
        /// インソーラの描画内容を提供するオブジェクト。
        /// </summary>
        private IBackgroundHost host;

        /// <summary>
        /// 選択内容を適切に処理するオブジェクト。
        /// </summary>
        private IBackgroundSelector selector;

        /// <summary>
        /// 再描画要求フラグ。
        /// </summary>
        private bool reRendering;

        /// <summary>
        /// 選択範囲の始点。
        /// </summary>
        private Point startPoint;

        /// <summary>
        /// 選択範囲の追跡中の終点。
        /// </summary>
        private Point trackingPoint;

        /// <summary>
        /// ドラッグ中であるか否か。
        /// </summary>
        private bool mouseTracking;

        /// <summary>
        /// 描画する背景となるものを操作するオブジェクトを使って、このオブジェクトを初期化する。
        /// </summary>
        /// <param name="host">
        /// 作成しようとする <see cref="BackgroundSelectionLayer" /> のインスタンスが使用する <see cref="IBackgroundHost" /> の実装オブジェクト。
        /// </param>
        /// <param name="selector">
        /// 作成しようとする <see cref="BackgroundSelectionLayer" /> のインスタンスが使用する <see cref="IBackgroundSelector" /> の実装オブジェクト。
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        /// host が null です。
        /// ― または ―
        /// selector が null です。
        /// </exception>
        public BackgroundSelectionLayer(IBackgroundHost host, IBackgroundSelector selector)
        {
            if (host == null || selector == null)
            {
                throw new System.ArgumentNullException();
            }

            this.host = host;
            this.selector = selector;

            // Starts true so the first IsRender call reports that drawing is needed; Render then
            // paints nothing unless a drag is in progress.
            this.reRendering = true;
            this.startPoint = new Point();
            this.trackingPoint = new Point();
            this.mouseTracking = false;
        }

        /// <summary>
        /// このオブジェクトが再描画を必要としているかを取得する。
        /// </summary>
        /// <param name="clip">
        /// オブジェクト更新が要求された範囲。
        /// </param>
        /// <returns>
        /// このオブジェクトが再描画を必要としていれば true、必要としていなければ false。
        /// </returns>
        // @override Agilent.B1500.Test.Creation.ApplicationTest.Design.IRenderableLayer
        public bool IsRender(Rectangle clip)
        {
            return this.reRendering;
        }

        /// <summary>
        /// 指定された範囲を更新する。
        /// </summary>
        /// <param name="graphics">
        /// グラフィックオブジェクト。
        /// </param>
        /// <param name="clip">
        /// オブジェクト更新が要求された範囲。
        /// </param>
        // @override Agilent.B1500.Test.Creation.ApplicationTest.Design.IRenderableLayer
        public void Render(Graphics graphics, Rectangle clip)
        {
            // The flag is cleared even when nothing is drawn, so after a drag ends the erasing
            // pass happens once and then stops.
            this.reRendering = false;

            if (this.mouseTracking)
            {
                using (var pen = new Pen(Color.Black))
                using (var brush = new SolidBrush(Color.FromArgb(100, Color.White)))
                {
                    pen.DashStyle = DashStyle.Custom;
                    pen.DashPattern = dashPattern;

                    // The clip location is negated so the band, which is kept in surface
                    // coordinates, is drawn relative to the clip origin. The brush is a
                    // translucent white with alpha 100 out of 255.
                    graphics.FillRectangle(brush, CreateRectangle(Invert(clip.Location), this.startPoint, this.trackingPoint));
                    graphics.DrawRectangle(pen, CreateRectangle(Invert(clip.Location), this.startPoint, this.trackingPoint));
                }
            }
        }

        /// <summary>
        /// 入力されたマウス情報を解析し、必要に応じて適切な処理を行う。
        /// </summary>
        /// <param name="message">
        /// 解析する情報。
        /// </param>
        /// <returns>
        /// 解析された情報が処理されたか、および、それを行えるかを示す値。処理可能であるが、処理しなかった場合は false を返す。
        /// </returns>
        // @override Agilent.B1500.Test.Creation.ApplicationTest.Design.IMouseProcessableLayer
        bool IMouseProcessableLayer.Process(MouseTrackingMessage message)
        {
            // Every mouse message this layer recognizes is reported as handled; only unknown
            // tracking kinds return false.
            switch (message.Tracking)
            {
                case MouseTracking.Click: return this.Click(message.Position);
                case MouseTracking.DragBegin: return this.BeginDrag(message.Position);
                case MouseTracking.DragMove: return this.MoveDrag(message.Position);
                case MouseTracking.DragEnd: return this.EndDrag(message.Position);
                case MouseTracking.Cancel: return this.CancelDrag();
                default: return false;
            }
        }

        /// <summary>
        /// 自動スクロールの量を計算し、その量を返す。
        /// </summary>
        /// <param name="viewPortRectangle">
        /// 計算対象の表示範囲。
        /// </param>
        /// <param name="viewSize">
        /// 現在のスクロール量。
        /// </param>
        /// <param name="mousePosition">
        /// マウスカーソルの座標。
        /// </param>
        /// <returns>
        /// 指定された表示範囲でのスクロール量と表示範囲とマウスカーソルの座標からスクロール量を足したもの。
        /// </returns>
        // @override Agilent.B1500.Test.Creation.ApplicationTest.Design.IAutoScrollProcessableLayer
        Point IAutoScrollProcessableLayer.Process(Rectangle viewPortRectangle, System.Drawing.Size viewSize, Point mousePosition)
        {
            // Auto-scroll only happens while a band is being dragged. The result is how far the
            // pointer lies outside the viewport on each axis, negative toward the left or top. For
            // a viewport spanning X 0 to 500, a pointer at X 520 gives 20 and a pointer at X -15
            // gives -15.
            if (this.mouseTracking)
            {
                int hSroll = 0;
                // The comparisons use <= and >=, so a pointer exactly on the left or top edge
                // gives 0 and no scroll, while a pointer exactly on Right or Bottom gives 0 as
                // well, because those values already lie one pixel past the last column or row
                // inside.
                if (mousePosition.X <= viewPortRectangle.X)
                {
                    hSroll = mousePosition.X - viewPortRectangle.X;
                }
                else if (mousePosition.X >= viewPortRectangle.Right)
                {
                    hSroll = mousePosition.X - viewPortRectangle.Right;
                }

                int vSroll = 0;
                if (mousePosition.Y <= viewPortRectangle.Y)
                {
                    vSroll = mousePosition.Y - viewPortRectangle.Y;
                }
                else if (mousePosition.Y >= viewPortRectangle.Bottom)
                {
                    vSroll = mousePosition.Y - viewPortRectangle.Bottom;
                }

                // The band end is moved only when a scroll is returned, so the band follows the
                // pointer while the view scrolls even without further DragMove messages.
                if (hSroll != 0 || vSroll != 0)
                {
                    this.reRendering = true;
                    this.trackingPoint = mousePosition;
                }

                return new Point(hSroll, vSroll);
            }

            // Point.Empty is (0, 0), meaning no scroll.
            return Point.Empty;
        }

        /// <summary>
        /// クリック操作時の処理。
        /// </summary>
        /// <param name="position">
        /// マウスカーソルの座標。
        /// </param>
        /// <returns>
        /// 常に true を返す。
        /// </returns>
        private bool Click(Point position)
        {
            // A click ends any band that is still active so its outline gets erased on the next
            // render. It then selects the whole background, not anything at the click position.
            if (this.mouseTracking)
            {
                this.reRendering = true;
                this.mouseTracking = false;
            }

            this.trackingPoint = new Point();
            this.selector.Select(this.host.Background);

            return true;
        }

        /// <summary>
        /// ドラッグ開始時の処理。
        /// </summary>
        /// <param name="position">
        /// マウスカーソルの座標。
        /// </param>
        /// <returns>
        /// 常に true を返す。
        /// </returns>
        private bool BeginDrag(Point position)
        {
            // A new drag always overwrites any previous start, even when a band is already active.
            this.startPoint = position;
            this.trackingPoint = position;
            this.mouseTracking = true;

            return true;
        }

        /// <summary>
        /// ドラッグ操作時の処理。
        /// </summary>
        /// <param name="position">
        /// マウスカーソルの座標。
        /// </param>
        /// <returns>
        /// 常に true を返す。
        /// </returns>
        private bool MoveDrag(Point position)
        {
            // Moves arriving without a preceding DragBegin are ignored but still reported as
            // handled.
            if (this.mouseTracking)
            {
                this.trackingPoint = position;
                this.reRendering = true;
            }

            return true;
        }

        /// <summary>
        /// ドラッグ終了時の処理。
        /// </summary>
        /// <param name="position">
        /// マウスカーソルの座標。
        /// </param>
        /// <returns>
        /// 常に true を返す。
        /// </returns>
        private bool EndDrag(Point position)
        {
            if (this.mouseTracking)
            {
                // The final rectangle uses the end position from this message rather than the last
                // tracked point, and a zero offset keeps it in surface coordinates. The start
                // point and the end point may be in any order.
                this.selector.Select(CreateRectangle(new Point(), this.startPoint, position));

                this.startPoint = new Point();
                this.trackingPoint = new Point();
                this.mouseTracking = false;
                this.reRendering = true;
            }

            return true;
        }

        /// <summary>
        /// ドラッグをキャンセルする時の処理。
        /// </summary>
        /// <returns>
        /// 常に true を返す。
        /// </returns>
        private bool CancelDrag()
        {
            // A cancel selects nothing. It only clears the band and asks for one repaint to erase
            // it.
            if (this.mouseTracking)
            {
                this.startPoint = new Point();
                this.trackingPoint = new Point();
                this.mouseTracking = false;
                this.reRendering = true;
            }

            return true;
        }

        /// <summary>
        /// 選択範囲を返す。
        /// </summary>
        /// <param name="offset">
        /// 始点と終点をオフセットする度合。
        /// </param>
        /// <param name="lhs">
        /// 選択範囲の始点。
        /// </param>
        /// <param name="rhs">
        /// 選択範囲の終点。
        /// </param>
        /// <returns>
        /// 選択範囲を示す矩形。
        /// </returns>
        private static Rectangle CreateRectangle(Point offset, Point lhs, Point rhs)
        {
            // The two corners may come in any order. The result always has a non-negative size,
            // and equal coordinates give a zero width or height. For corners (50, 10) and (20,
            // 40), the result is position (20, 10) with size 30x30.
            var start = new Point();
            var size = new Size();

            lhs.X += offset.X;
            lhs.Y += offset.Y;

            rhs.X += offset.X;
            rhs.Y += offset.Y;

            if (lhs.X < rhs.X)
            {
                start.X = lhs.X;
                size.Width = rhs.X - lhs.X;
            }
            else
            {
                start.X = rhs.X;
                size.Width = lhs.X - rhs.X;
            }

            if (lhs.Y < rhs.Y)
            {
                start.Y = lhs.Y;
                size.Height = rhs.Y - lhs.Y;
            }
            else
            {
                start.Y = rhs.Y;
                size.Height = lhs.Y - rhs.Y;
            }

            return new Rectangle(start, size);
        }

        /// <summary>
        /// 座標を反転する。
        /// </summary>
        /// <param name="target">
        /// 変換対処点。
        /// </param>
        /// <returns>
        /// 変換後 Point。
        /// </returns>
        private static Point Invert(Point target)
        {
            return new Point(-target.X, -target.Y);
        }

        /// <summary>
        /// 指定矩形は描画可能範囲を耐えうるか。最小値以下または、最大値以上の場合は耐え得ない。
        /// </summary>
        /// <param name="target">
        /// 耐えうる数値であるか調べる矩形。
        /// </param>
        /// <returns>
        /// 指定矩形が耐えうる数値であれば true、耐え得ない数値であれば false。
        /// </returns>
        private static bool IsCorrectRectangle(Rectangle target)
        {
            if (target.Width < 1 || target.Height < 1)
            {
                return false;
            }

            return true;
        }
    }
}
