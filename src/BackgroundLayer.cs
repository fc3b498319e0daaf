using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// ルート レイヤに描画される。<see cref="IBackgroundHost" /> によって提供された<see cref="Bitmap" /> で
    /// 背景を描画する <see cref="IRootRenderableLayer" /> の実装クラス。
    /// </summary>
    public class BackgroundLayer : IRootRenderableLayer
    {
        /// <summary>
        /// <see cref="Bitmap" /> を提供するオブジェクト。
        /// </summary>
        private IBackgroundHost host;

        /// <summary>
        /// 再描画要求フラグ。
        /// </summary>
        private bool reRendering;

        /// <summary>
        /// 前回の描画範囲。
        /// </summary>
        private Rectangle beforeClip;

        /// <summary>
        /// 描画する背景となるものを操作するオブジェクトを使って、このオブジェクトを初期化する。
        /// </summary>
        /// <param name="host">
        /// 作成しようとする <see cref="BackgroundLayer" /> のインスタンスが使用する <see cref="IBackgroundHost" /> の実装オブジェクト。
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// host が null です。
        /// </exception>
        public BackgroundLayer(IBackgroundHost host)
        {
            if (host == null)
            {
                throw new ArgumentNullException();
            }

            this.host = host;
            // Subscribing here means any change reported by the host forces the next IsRender call
            // to return true, even when the requested clip is unchanged.
            this.host.Changed += new EventHandler(this.host_Changed);

            // Starts true so the very first IsRender call always requests a paint, before any clip
            // has been recorded.
            reRendering = true;
            beforeClip = new Rectangle();
        }

        /// <summary>
        /// <see cref="BackgroundLayer" /> に順次割り当てられる矩形。
        /// 矩形のサイズは <see cref="IBackgroundHost" /> で定義され、矩形の左上端の座標は、常に (0, 0) です。
        /// </summary>
        // @override Agilent.B1500.Test.Creation.ApplicationTest.Design.IRenderableLayer
        public System.Drawing.Rectangle Bounds
        {
            get { return this.host.Background.Bounds; }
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
            return this.IsRenderingNeed(clip);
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
            // The flag and the last clip are recorded before drawing, so a later IsRender with the
            // same clip returns false unless the host raises Changed again.
            this.reRendering = false;
            this.beforeClip = clip;

            // The clip location is negated so the host renders the region starting at the clip
            // origin, and the result is drawn at (0, 0) of the supplied graphics. For a clip at
            // (40, 30) of size 200x100, the host is asked for the rectangle at (-40, -30) of size
            // 200x100.
            graphics.DrawImage(this.host.Background.Render(new Rectangle(Invert(clip.Location), clip.Size)), 0, 0);
        }

        /// <summary>
        /// 再描画要求フラグと前回の描画範囲を使って再描画の有無を取得する。
        /// </summary>
        /// <param name="clip">
        /// 表示範囲。
        /// </param>
        /// <returns>
        /// 次に行う描画処理が再描画処理である場合は true、そうでない場合は false。
        /// </returns>
        private bool IsRenderingNeed(Rectangle clip)
        {
            // A clip narrower or shorter than 1 pixel never triggers a repaint by itself.
            // Otherwise any clip that differs from the one last rendered triggers one, for example
            // after the view has scrolled.
            return reRendering || (IsCorrectRectangle(clip) && !this.beforeClip.Equals(clip));
        }

        /// <summary>
        /// 描画する背景となるものを操作するオブジェクトが変化したときの処理。
        /// </summary>
        /// <param name="sender">
        /// host。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void host_Changed(object sender, EventArgs args)
        {
            this.reRendering = true;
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
            // Zero and negative sizes are rejected. A rectangle built from a reversed pair of
            // corners can have a negative width.
            if (target.Width < 1 || target.Height < 1)
            {
                return false;
            }

            return true;
        }
    }
}
