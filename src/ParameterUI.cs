/*
 * Presents one parameter as a movable, resizable sprite for a layout designer. Its X, Y, alignment
 * and field width live in a ParameterData, while the sprite's full size, label plus field, comes
 * from the surface control. With Align set, X marks the field's left edge, and a label of width
 * uiWidth minus FieldWidth lies to its left. Edge and center properties convert through static
 * helpers that TransactionalParameterUI shares when it edits a cloned ParameterData and copies it
 * back on Commit. Memento saves a clone for Restore, and UpdateImage rebuilds a cached
 * MaskedSpriteImage after a width change.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>設計オブジェクトのパラメータを表します。</summary>
    public sealed class ParameterUI: IMaskedSprite, ISprite, IBrowsableProvider, ISnap, IRestorableStateProvider, IDisposable
    {
        /// <summary>
        /// Commit and Restore replace this instance as a whole, so a reference taken from Data
        /// earlier no longer follows the UI after those calls.
        /// </summary>
        private ParameterData data;
        private IParameterUI surface;
        /// <summary>
        /// Created lazily by GetImage and rebuilt by UpdateImage. It is owned here and disposed
        /// when it is replaced or when this object is disposed.
        /// </summary>
        private MaskedSpriteImage spriteImage;
        /// <summary>
        /// Starts true, so the first UpdateImage builds a fresh image even if GetImage has already
        /// created one.
        /// </summary>
        private bool updateImage;

        /// <summary>指定のデータと表示サーフューフで設計パラメータを生成します。</summary>
        /// <param name="data">設計パラメータのデータ。</param>
        /// <param name="surface">サーフェース。</param>
        public ParameterUI(ParameterData data, IParameterUI surface)
        {
            if (data == null || surface == null) throw new ArgumentNullException();
            this.data = data;
            this.surface = surface;
            // The control itself stays at the origin; the sprite's design position is kept only in
            // data, never in the control's Location.
            this.surface.Control.Location = new Point(0, 0);
            this.surface.FixForCapture();
            this.spriteImage = null;
            this.updateImage = true;
        }

        /// <summary>パラメータが持つデータを取得します。</summary>
        public ParameterData Data
        {
            get { return this.data; }
        }

        // 設計連携用

        /// <summary>ラベルを右寄せにするかどうかを表す値を取得または設定します。</summary>
        public bool Align
        {
            get { return this.data.Align; }
            set { this.data.Align = value; }
        }

        /// <summary>このパラメータフィールドのX座標を取得または設定します。</summary>
        public int X
        {
            get { return this.data.X; }
            set { this.data.X = value; }
        }

        /// <summary>このパラメータのフィールドのY座標を取得または設定します。</summary>
        public int Y
        {
            get { return this.data.Y; }
            set { this.data.Y = value; }
        }

        /// <summary>このパラメータのフィールドのデフォルトの幅を取得または設定します。</summary>
        public int Width
        {
            get { return this.data.FieldWidth; }
            // Unlike X and Y, setting Width also resizes the surface, because the label width
            // depends on it, and marks the image for the next UpdateImage.
            set { SetWidth(value); }
        }

        /// <summary>タブの順序を取得または設定します。</summary>
        public int TabIndex
        {
            get { return this.data.TabIndex; }
            set { this.data.TabIndex = value; }
        }

        #region IMaskedSprite メンバ

        /// <summary>領域左座標の座標を取得または設定します。</summary>
        public int Left
        {
            // Left equals X even with Align, unlike Location, whose X is moved left by the label
            // width.
            get { return this.data.X; }
            set { this.data.X = value; }
        }

        /// <summary>領域幅の中心座標を取得または設定します。</summary>
        public int Center
        {
            get { return GetCenter(); }
            set { SetCenter(value); }
        }

        /// <summary>領域幅の右座標を取得または設定します。</summary>
        public int Right
        {
            get { return GetRight(); }
            set { SetRight(value); }
        }

        /// <summary>領域高さの上座標を取得または設定します。</summary>
        public int Top
        {
            get { return this.data.Y; }
            set { this.data.Y = value; }
        }

        /// <summary>領域高さの中心座標を取得または設定します。</summary>
        public int Middle
        {
            get { return GetMiddle(); }
            set { SetMiddle(value); }
        }

        /// <summary>領域高さの下座標を取得または設定します。</summary>
        public int Bottom
        {
            get { return GetBottom(); }
            set { SetBottom(value); }
        }

        /// <summary>表示サーフェースを取得します。</summary>
        public IParameterUI Surface
        {
            get
            {
                return this.surface;
            }
        }

        #endregion

        #region ISprite メンバ

        /// <summary>左上の座標を取得または設定します。</summary>
        public Point Location
        {
            get { return GetLocation(); }
            set { SetLocation(value); }
        }

        /// <summary>領域を取得します。</summary>
        public Rectangle Bounds
        {
            // Bounds spans the whole surface control, label included, starting at Location.
            get { return new Rectangle(GetLocation(), GetUISize()); }
        }

        #endregion

        #region IBrowsableProvider メンバ

        /// <summary>
        /// Each call creates a new TransactionalParameterUI with its own clone, here for the
        /// property grid and below for sprite editing. Neither copy changes this object until its
        /// Commit runs.
        /// </summary>
        IBrowsable IBrowsableProvider.Create()
        {
            return new TransactionalParameterUI(this);
        }

        #endregion

        #region IMaskedSpriteImage メンバ

        ITransactionalMaskedSprite IMaskedSprite.CreateTransactional()
        {
            return new TransactionalParameterUI(this);
        }

        #endregion

        #region IRenderableObject メンバ

        /// <summary>色付きビットマップの生成を行います。</summary>
        /// <param name="clip">描画対象の領域。</param>
        /// <returns>生成されたビットマップ。</returns>
        public Bitmap Render(Rectangle clip)
        {
            // The clip is not used and the whole cached image is returned. The bitmap stays owned
            // by the cached MaskedSpriteImage, which disposes it on rebuild or Dispose.
            return GetImage().Color;
        }

        /// <summary>マスクビットマップの生成を行います。</summary>
        /// <returns>生成されたビットマップ。</returns>
        public Bitmap RenderMask(Rectangle clip)
        {
            return GetImage().Mask;
        }

        #endregion

        /// <summary>描画キャッシュ更新を更新する</summary>
        public void UpdateImage()
        {
            // Rebuilds only after Width, a commit or a restore has changed the width; the old image
            // is disposed before it is replaced.
            if (this.updateImage) {
                this.updateImage = false;
                if (this.spriteImage != null) {
                    this.spriteImage.Dispose();
                }
                this.spriteImage = Renderer.CreateMaskedSpriteImage(this.surface.Control);
            }
        }

        /// <summary>
        /// 保存可能なデータインスタンスを生成する
        /// </summary>
        /// <returns>インスタンス</returns>
        public IRestorableState CreateRestorable()
        {
            // The memento clones the data at this moment; a later Restore puts that clone back and
            // resizes the surface if the width differs.
            return new Memento(this);
        }

        /// <summary>
        /// オブジェクトが使用しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // Surface and data are dropped as well, so no member that reads them can be used after
            // this call.
            if (this.spriteImage != null) {
                this.spriteImage.Dispose();
            }
            this.spriteImage = null;
            this.surface = null;
            this.data = null;
        }

        private void SetWidth(int value)
        {
            // A negative width is clamped to 0, so -5 stores 0, and the clamped value is also
            // passed on to the surface.
            this.data.FieldWidth = value >= 0 ? value : 0;
            this.surface.Width = this.data.FieldWidth;
            this.updateImage = true;
        }

        private int GetCenter()
        {
            return GetCenter(this.data, GetUISize().Width);
        }

        private void SetCenter(int value)
        {
            SetCenter(this.data, value, GetUISize().Width);
        }

        private int GetRight()
        {
            return GetRight(this.data, GetUISize().Width);
        }

        private void SetRight(int value)
        {
            SetRight(this.data, value, GetUISize().Width);
        }

        private int GetMiddle()
        {
            return GetMiddle(this.data, GetUISize().Height);
        }

        private void SetMiddle(int value)
        {
            SetMiddle(this.data, value, GetUISize().Height);
        }

        private int GetBottom()
        {
            return GetBottom(this.data, GetUISize().Height);
        }

        private void SetBottom(int value)
        {
            SetBottom(this.data, value, GetUISize().Height);
        }

        private Point GetLocation()
        {
            return GetLocation(this.data, GetUISize().Width);
        }

        private void SetLocation(Point point)
        {
            SetLocation(this.data, point, GetUISize().Width);
        }

        private int GetLabelWidth()
        {
            return GetLabelWidth(this.data, GetUISize().Width);
        }

        /// <summary>
        /// Every helper takes this live control size, so the label width and the right edge follow
        /// the control as it is resized.
        /// </summary>
        private Size GetUISize()
        {
            return this.surface.Control.Size;
        }

        private MaskedSpriteImage GetImage()
        {
            // Creates the image on first use without touching updateImage, so a later UpdateImage
            // still rebuilds it once.
            if (this.spriteImage == null) {
                this.spriteImage = Renderer.CreateMaskedSpriteImage(this.surface.Control);
            }
            return this.spriteImage;
        }

        private static int GetCenter(ParameterData data, int uiWidth)
        {
            // With Align the center is the field's center, otherwise the whole sprite's. For
            // X=100, FieldWidth=80 and uiWidth=200 this gives 140 when aligned and 200 when not.
            return data.X + (data.Align ? data.FieldWidth / 2 : uiWidth / 2);
        }

        private static void SetCenter(ParameterData data, int value, int uiWidth)
        {
            // Inverse of GetCenter with the same integer halving, so setting 140 with those sizes
            // stores X=100 when aligned; an odd width loses the half pixel both ways.
            data.X = value - (data.Align ? data.FieldWidth / 2 : uiWidth / 2);
        }

        private static int GetRight(ParameterData data, int uiWidth)
        {
            // With Align the right edge is X + uiWidth - label width, which comes to X +
            // FieldWidth. For X=100, FieldWidth=80 and uiWidth=200 this gives 180 when aligned and
            // 300 when not.
            return data.X + (data.Align ? uiWidth - GetLabelWidth(data, uiWidth) : uiWidth);
        }

        private static void SetRight(ParameterData data, int value, int uiWidth)
        {
            // Inverse of GetRight: setting 180 with those sizes gives X = 180 + 120 - 200 = 100
            // when aligned, and X = 180 - 200 = -20 when not.
            data.X = data.Align ? value + GetLabelWidth(data, uiWidth) - uiWidth : value - uiWidth;
        }

        /// <summary>
        /// Middle and Bottom ignore Align, because the label only shifts the horizontal position.
        /// </summary>
        private static int GetMiddle(ParameterData data, int uiHeight)
        {
            return data.Y + uiHeight / 2;
        }

        private static void SetMiddle(ParameterData data, int value, int uiHeight)
        {
            data.Y = value - uiHeight / 2;
        }

        private static int GetBottom(ParameterData data, int uiHeight)
        {
            return data.Y + uiHeight;
        }

        private static void SetBottom(ParameterData data, int value, int uiHeight)
        {
            data.Y = value - uiHeight;
        }

        private static int GetLocationX(ParameterData data, int uiWidth)
        {
            // With Align the sprite starts where the label starts, at X minus the label width. For
            // X=100, FieldWidth=80 and uiWidth=200 that is 100 - 120 = -20.
            return data.Align ? data.X - GetLabelWidth(data, uiWidth) : data.X;
        }

        private static void SetLocationX(ParameterData data, int value, int uiWidth)
        {
            // Inverse of GetLocationX, so moving the sprite to x=-20 with those sizes stores X=100
            // when aligned.
            data.X = data.Align ? value + GetLabelWidth(data, uiWidth) : value;
        }

        private static Point GetLocation(ParameterData data, int uiWidth)
        {
            return new Point(ParameterUI.GetLocationX(data, uiWidth), data.Y);
        }

        private static void SetLocation(ParameterData data, Point point, int uiWidth)
        {
            SetLocationX(data, point.X, uiWidth);
            data.Y = point.Y;
        }

        private static int GetLabelWidth(ParameterData data, int uiWidth)
        {
            // The label takes whatever part of the control is wider than the field; the formulas
            // above use this difference as it is.
            return uiWidth - data.FieldWidth;
        }

        /// <summary>
        /// Edits a cloned ParameterData and a snapshot of the control size, so changes can be
        /// previewed and measured without touching the target. Modified records whether any setter
        /// changed a value, Update discards the edits by cloning again, and Commit hands the clone
        /// to the target.
        /// </summary>
        class TransactionalParameterUI : ITransactionalMaskedSprite
        {
            private ParameterUI target;
            private ParameterData data;
            private Size uiSize;
            private bool modified;

            public TransactionalParameterUI(ParameterUI target)
            {
                if (target == null) throw new ArgumentNullException();
                this.target = target;
                this.data = target.data.Clone();
                // The size is a snapshot; SetWidth shifts it by each width change, so Right,
                // Center and Location use the size the surface would have.
                this.uiSize = target.GetUISize();
                this.modified = false;
            }

            #region IMaskedSprite

            /// <summary>
            /// The category groups these in the property grid. The members marked Browsable(false)
            /// below are hidden from the grid but stay reachable through IMaskedSprite and ISprite.
            /// </summary>
            [CategoryAttribute("Layout")]
            public bool Align
            {
                get { return this.data.Align; }
                set { SetAlign(value); }
            }

            [CategoryAttribute("Layout")]
            public int X
            {
                get { return this.data.X; }
                set { SetX(value); }
            }

            [CategoryAttribute("Layout")]
            public int Y
            {
                get { return this.data.Y; }
                set { SetY(value); }
            }

            [CategoryAttribute("Layout")]
            public int Width
            {
                get { return this.data.FieldWidth; }
                set { SetWidth(value); }
            }

            [CategoryAttribute("Behavior")]
            public int TabIndex
            {
                get { return this.data.TabIndex; }
                set { SetTabIndex(value); }
            }

            [BrowsableAttribute(false)]
            public int Left
            {
                get { return this.data.X; }
                set { SetX(value); }
            }

            [BrowsableAttribute(false)]
            public int Center
            {
                get { return GetCenter(this.data, this.uiSize.Width); }
                set { SetCenter(value); }
            }

            [BrowsableAttribute(false)]
            public int Right
            {
                get { return GetRight(this.data, this.uiSize.Width); }
                set { SetRight(value); }
            }

            [BrowsableAttribute(false)]
            public int Top
            {
                get { return this.data.Y; }
                set { SetY(value); }
            }

            [BrowsableAttribute(false)]
            public int Middle
            {
                get { return GetMiddle(this.data, this.uiSize.Height); }
                set { SetMiddle(value); }
            }

            [BrowsableAttribute(false)]
            public int Bottom
            {
                get { return GetBottom(this.data, this.uiSize.Height); }
                set { SetBottom(value); }
            }
            #endregion

            #region ISprite

            [BrowsableAttribute(false)]
            public Point Location
            {
                get { return GetLocation(this.data, this.uiSize.Width); }
                set { SetLocation(value); }
            }

            [BrowsableAttribute(false)]
            public Rectangle Bounds
            {
                get { return new Rectangle(GetLocation(this.data, this.uiSize.Width), this.uiSize); }
            }
            #endregion

            #region ITransactional メンバ

            [BrowsableAttribute(false)]
            public bool Modified
            {
                get { return this.modified; }
            }

            public void Update()
            {
                // Discards any uncommitted edits and takes a new clone and size from the target,
                // resetting Modified.
                this.data = this.target.data.Clone();
                this.uiSize = this.target.GetUISize();
                this.modified = false;
            }

            public void Commit()
            {
                // Update UI
                if (this.target.data.FieldWidth != this.data.FieldWidth) {
                    // Only a width change resizes the surface and marks the cached image for
                    // rebuild.
                    this.target.surface.Width = this.data.FieldWidth;
                    this.target.updateImage = true;
                }
                // The target adopts this data instance itself, not a clone of it.
                this.target.data = this.data;
            }
            #endregion

            /// <summary>
            /// Every setter stores the value but marks Modified only on a real change, so writing
            /// the same value back keeps Modified false.
            /// </summary>
            private void SetAlign(bool value)
            {
                if (this.data.Align != value) {
                    this.modified = true;
                }
                this.data.Align = value;
            }

            private void SetX(int value)
            {
                if (this.data.X != value) {
                    this.modified = true;
                }
                this.data.X = value;
            }

            private void SetY(int value)
            {
                if (this.data.Y != value) {
                    this.modified = true;
                }
                this.data.Y = value;
            }

            private void SetWidth(int value)
            {
                int newValue = value >= 0 ? value : 0;
                if (this.data.FieldWidth != newValue) {
                    this.modified = true;
                }
                // The snapshot width moves by the same amount as the field. For a field going from
                // 80 to 100 with a snapshot of 200, it becomes 220 and the label width stays 120.
                this.uiSize.Width += newValue - this.data.FieldWidth;
                this.data.FieldWidth = newValue;
            }

            private void SetTabIndex(int value)
            {
                if (this.data.TabIndex != value) {
                    this.modified = true;
                }
                this.data.TabIndex = value;
            }

            /// <summary>
            /// The position setters compare X or Y before and after the shared helper, because a
            /// new center or edge can map back to the same stored value.
            /// </summary>
            private void SetCenter(int value)
            {
                int oldValue = this.data.X;
                ParameterUI.SetCenter(this.data, value, this.uiSize.Width);
                if (this.data.X != oldValue) {
                    this.modified = true;
                }
            }

            private void SetRight(int value)
            {
                int oldValue = this.data.X;
                ParameterUI.SetRight(this.data, value, this.uiSize.Width);
                if (this.data.X != oldValue) {
                    this.modified = true;
                }
            }

            private void SetMiddle(int value)
            {
                int oldValue = this.data.Y;
                ParameterUI.SetMiddle(this.data, value, this.uiSize.Height);
                if (this.data.Y != oldValue) {
                    this.modified = true;
                }
            }

            private void SetBottom(int value)
            {
                int oldValue = this.data.Y;
                ParameterUI.SetBottom(this.data, value, this.uiSize.Height);
                if (this.data.Y != oldValue) {
                    this.modified = true;
                }
            }

            private void SetLocation(Point value)
            {
                int oldX = this.data.X;
                int oldY = this.data.Y;
                ParameterUI.SetLocation(this.data, value, this.uiSize.Width);
                if (oldX != this.data.X || oldY != this.data.Y) {
                    this.modified = true;
                }
            }
        }

        /// <summary>記録された状態のみを保持するクラスを表す。</summary>
        private class Memento : IRestorableState
        {
            private ParameterUI target;
            private ParameterData data;

            public Memento(ParameterUI target)
            {
                if (target == null) throw new ArgumentNullException();
                this.target = target;
                // Cloned at construction, so later edits to the target do not change the saved
                // state.
                this.data = this.target.data.Clone();
            }
            /// <summary>
            /// Restore hands the target this memento's clone; as in Commit, only a width difference
            /// resizes the surface and marks the image for rebuild.
            /// </summary>
            public void Restore()
            {
                // Update UI
                if (this.target.data.FieldWidth != this.data.FieldWidth) {
                    this.target.surface.Width = this.data.FieldWidth;
                    this.target.updateImage = true;
                }
                this.target.data = this.data;
            }
        }
    }
}
