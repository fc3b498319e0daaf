/*
 * Draws the selection highlight over the selected sprites and turns mouse clicks and moves into
 * selection changes and cursor feedback. The constructor subscribes to the host's Changed event
 * and the selector's SelectionChanged event, and both handlers only raise a redraw flag. IsRender
 * reads that flag together with the last drawn clip, and Render clears the flag and records the
 * clip. Render merges the bounds of every selected sprite into one path, tints the primary
 * selection more strongly and outlines each selected rectangle with a checkered pen. Process sends
 * click messages to a hit test that selects, and move messages to a cursor update.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>マスク付きスプライトの選択状態を表示するレイヤを表します。</summary>
    public class MaskedSpriteSelectionLayer : IRenderableLayer, IMouseProcessableLayer, ILayer
    {
        private IMaskedSpriteHost host;
        private IMaskedSpriteSelector selector;
        /// <summary>
        /// Set at construction, so the first IsRender asks for a draw, and set again by either
        /// event handler. Only Render clears it.
        /// </summary>
        private bool reRendering;
        /// <summary>
        /// Clip of the last Render, compared in IsRenderingNeed to detect a new area to draw.
        /// </summary>
        private Rectangle beforeClip;

        /// <summary>指定のスプライト保持インタフェース、スプライト選択インタフェースで選択レイヤを生成します。</summary>
        /// <param name="host">選択レイヤを描画するオブジェクトを保持するインスタンス。</param>
        /// <param name="selector">選択状態を取得するインタフェースを持つインスタンス。</param>
        public MaskedSpriteSelectionLayer(IMaskedSpriteHost host, IMaskedSpriteSelector selector)
        {
            if (host == null || selector == null) {
                throw new ArgumentNullException();
            }
            // register
            this.host = host;
            this.host.Changed += new EventHandler(host_Changed);
            this.selector = selector;
            this.selector.SelectionChanged += new EventHandler(selector_SelectionChanged);
            // initialize
            this.reRendering = true;
            this.beforeClip = new Rectangle();
        }

        /// <summary>指定の領域でレンダリングを行う必要があるか判定します。</summary>
        /// <param name="clip">描画対象の領域。</param>
        /// <returns>選択レイヤの描画が必要な場合は true。それ以外は false。</returns>
        public bool IsRender(Rectangle clip)
        {
            return IsRenderingNeed(clip);
        }

        /// <summary>指定の領域にレイヤを描画を行います。</summary>
        /// <param name="graphics">描画に使用するグラフィックス描画。</param>
        /// <param name="clip">描画対象の領域。</param>
        public void Render(Graphics graphics, Rectangle clip)
        {
            // The flag and the clip are recorded before the empty-selection return, so an empty
            // selection still counts as drawn for this clip.
            this.reRendering = false;
            this.beforeClip = clip;
            if (this.selector.Count <= 0) {
                return;
            }
            // 座標変換用
            Point offset = Invert(clip.Location);
            using (Brush brush = new SolidBrush(Color.FromArgb(90, Color.LightSkyBlue)))
            using (Brush hatch = new HatchBrush(HatchStyle.SmallCheckerBoard, Color.Black, Color.White))
            using (Pen pen = new Pen(hatch))
            // 全ての選択対象のマージ領域を計算する
            using (GraphicsPath path = new GraphicsPath()) {
                // Winding fill makes overlapping rectangles fill as one union; with the alternate
                // mode the overlaps would be left unfilled.
                path.FillMode = FillMode.Winding;
                foreach (IMaskedSprite target in this.selector.Selections) {
                    // Sprite locations are shifted by the negated clip origin. For a clip at (100,
                    // 50) and a sprite at (120, 60), the rectangle starts at (20, 10) in this
                    // graphics.
                    Rectangle rectangle = new Rectangle(new Point(offset.X + target.Location.X, offset.Y + target.Location.Y), target.Bounds.Size);
                    path.AddRectangle(rectangle);
                }
                using (Region merged = new Region(path))
                using (Brush primaryBrush = new SolidBrush(Color.FromArgb(130, Color.DodgerBlue))) {
                    // 優先オブジェクトを描画する
                    IMaskedSprite target = this.selector.PrimarySelection;
                    if (target != null) {
                        // プライマリオブジェクトの表示形状
                        Rectangle showArea = new Rectangle(
                             new Point(offset.X + target.Location.X, offset.Y + target.Location.Y), target.Bounds.Size);
                        // Cutting the primary rectangle out of the merged region keeps the lighter
                        // fill from being painted on top of the stronger primary tint.
                        merged.Exclude(showArea);
                        // わずかに色をかける
                        graphics.FillRectangle(primaryBrush, showArea);
                    }
                    // マージ領域を塗りつぶす
                    graphics.FillRegion(brush, merged);
                    // マージ領域を外線で描画する
                    graphics.DrawPath(pen, path);
                }
            }
        }

        /// <summary>指定のマウストラッキングメッセージを処理を行います。</summary>
        /// <param name="message">処理対象のメッセージ。</param>
        /// <returns>処理が行なわれた場合は true。それ以外は false。</returns>
        public bool Process(MouseTrackingMessage message)
        {
            // Only Click and Move are handled; every other tracking kind, including the drag
            // messages, returns false.
            switch (message.Tracking) {
                case MouseTracking.Click:
                    return Click(message.Position);
                case MouseTracking.Move:
                    return Move(message.Position);
            }
            return false;
        }

        private bool IsRenderingNeed(Rectangle clip)
        {
            // A draw is needed after any host or selection change, or when a clip with positive
            // width and height differs from the last one drawn. A 0x0 clip never triggers a draw
            // by itself.
            return this.reRendering || ( IsCorrectRectangle(clip) && !this.beforeClip.Equals(clip) );
        }

        private bool Click(Point position)
        {
            // hit test
            IMaskedSprite target = this.host.Get(position);
            // update selection state
            if (target != null) {
                // Only a hit changes the selection; a click on empty space leaves the selection as
                // it is and returns false.
                this.selector.Select(target);
                return true;
            }
            return false;
        }

        private bool Move(Point position)
        {
            // hit test
            Cursor cursor = null;
            if (this.host.HitTest(position)) {
                // when not empty, change cr to move
                cursor = Cursors.SizeAll;
            } else {
                // inverse, reset curor
                cursor = Cursors.Default;
            }
            // update cursor
            Cursor.Current = cursor;
            // Returns true only while the pointer is over a sprite, because that is the only case
            // in which the cursor is set to SizeAll.
            return cursor != Cursors.Default;
        }

        /// <summary>
        /// Both event handlers only raise the flag; the actual drawing waits for the next IsRender
        /// and Render pass.
        /// </summary>
        private void host_Changed(object sender, EventArgs args)
        {
            this.reRendering = true;
        }

        private void selector_SelectionChanged(object sender, EventArgs args)
        {
            this.reRendering = true;
        }

        private static Point Invert(Point target)
        {
            return new Point(-target.X, -target.Y);
        }

        private static bool IsCorrectRectangle(Rectangle target)
        {
            // A zero or negative width or height counts as having no area.
            if (target.Width < 1 || target.Height < 1) {
                return false;
            }
            return true;
        }
    }
}
