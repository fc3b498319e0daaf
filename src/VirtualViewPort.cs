/*
 * Shows one IVirtualView through a scrollable window and asks the view to draw only the rectangle
 * currently visible. SetView hooks the view's SizeChanged and ImageChanged events, the scroll bar
 * changes, Paint and resize, and RemoveView unhooks them again. Each relayout decides which scroll
 * bars are needed, sets their ranges, and renders the visible rectangle, whose location is the
 * scroll offset. Mouse events pass through a MouseTracker, whose Tracking events reach the view in
 * virtual coordinates, followed by an auto-scroll check and a redraw. Registered keys reach the
 * view as key messages, and a timer repeats auto-scroll steps while the view returns a nonzero
 * offset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// 仮想的な表示領域を提供するコンポーネントです。
    /// </summary>
    /// <overview>
    /// <seealso cref="VirtualViewPort"/> には、このクラスのメソッドを操作するためのインターフェース <seealso cref="IVirtualView"/> を実装したクラスを操作対象から呼ぶメソッドを使って登録する必要があります。
    /// <seealso cref="VirtualViewPort"/> は、登録された <seealso cref="IVirtualView"/> が実装しているメソッド及びプロパティを使って自身の表示を更新します。
    /// <seealso cref="IVirtualView.Size"/> が表示エリアの大きさを超える場合は、スクロールバーを使って表示エリアを移動することが出来ます。
    /// 登録していた <seealso cref="IVirtualView"/> を削除するには、操作対象から呼んだメソッド <seealso cref="VirtualViewPort.RemoveView"/> を使います。
    /// 
    /// <seealso cref="VirtualViewPort"/> は、登録済みの <seealso cref="IVirtualView"/> が無い状態では、見かけは通常のコンポーネントと同じように表示されます。
    /// </overview>
    public class VirtualViewPort : UserControl
    {
        /// <summary>
        /// The registered view. It is null before SetView and after RemoveView, and the paint,
        /// resize, key and mouse handlers return early while it is null.
        /// </summary>
        private IVirtualView view;
        /// <summary>
        /// Keys that may be forwarded to the view. SetAllowKey fills this list and IsKeyAllow
        /// matches against it.
        /// </summary>
        private List<Keys> allowKeys;
        /// <summary>
        /// Receives the raw mouse down, move and up events and raises Tracking, which
        /// mouseTracker_Tracking forwards to the view.
        /// </summary>
        private MouseTracker mouseTracker;

        #region Component Designer generated code
        
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The Visible flags of the two bar panels are the stored record of which bars are shown.
        /// The parameterless offset, size and render helpers read these flags.
        /// </summary>
        private Panel hScrollBarBase;
        private Panel vScrollBarBase;
        /// <summary>
        /// Fills the corner beside the horizontal bar. It sits inside hScrollBarBase, so it only
        /// shows when both bars do.
        /// </summary>
        private Panel scrollBarSpace;
        private HScrollBar hScrollBar;
        private VScrollBar vScrollBar;
        /// <summary>
        /// Repeats auto-scroll steps every 100 ms while the view keeps returning a nonzero offset.
        /// It belongs to components, so Dispose releases it.
        /// </summary>
        private Timer autoScrollTimer;
        #endregion
        #region Methods

        /// <summary>
        /// Starts with no view. The mouse, key and focus handlers are wired here once, while the
        /// paint, resize and scroll handlers are wired only by SetView.
        /// </summary>
        public VirtualViewPort()
        {
            InitializeComponent();

            view = null;
            allowKeys = new List<Keys>();
            mouseTracker = new MouseTracker();

            mouseTracker.Tracking += new MouseTrackingEventHandler(this.mouseTracker_Tracking);
            this.KeyDown += new KeyEventHandler(this.VirtualViewPort_KeyDown);
            this.MouseDown += new MouseEventHandler(this.VirtualViewPort_MouseDown);
            this.MouseUp += new MouseEventHandler(this.VirtualViewPort_MouseUp);
            this.MouseMove += new MouseEventHandler(this.VirtualViewPort_MouseMove);
            this.LostFocus += new EventHandler(this.VirtualViewPort_LostFocus);
        }

        /// <summary>
        /// Registers the view, adopts its background color, hooks its events and the scroll bar
        /// changes, then lays out and renders once. Each call adds the handlers anew, so RemoveView
        /// is how a previous view is detached.
        /// </summary>
        public void SetView(IVirtualView view)
        {
             // A null view is rejected before any field or handler changes.
             if (view == null)
            {
                throw new ArgumentNullException();
            }

            this.view = view;
            this.BackColor = view.BackColor;

            view.SizeChanged += new EventHandler(this.view_SizeChanged);
            view.ImageChanged += new EventHandler(this.view_ImageChanged);
            vScrollBar.ValueChanged += new EventHandler(this.vScrollBar_ValueChanged);
            hScrollBar.ValueChanged += new EventHandler(this.hScrollBar_ValueChanged);

            // UpdateViewPort draws through CreateGraphics, so the first render happens here rather
            // than in a Paint event.
            UpdateViewPort();

            this.Paint += new PaintEventHandler(this.VirtualViewPort_Paint);
            this.SizeChanged += new EventHandler(this.VirtualViewPort_SizeChanged);
        }

        /// <summary>
        /// Reverses everything SetView hooked, restores the system control color and hides both bar
        /// panels, which hides scrollBarSpace with them. It does nothing when no view is set.
        /// </summary>
        public void RemoveView()
        {
            if (view != null)
            {
                hScrollBar.ValueChanged -= new EventHandler(this.hScrollBar_ValueChanged);
                vScrollBar.ValueChanged -= new EventHandler(this.vScrollBar_ValueChanged);
                view.ImageChanged -= new EventHandler(this.view_ImageChanged);
                view.SizeChanged -= new EventHandler(this.view_SizeChanged);
                this.Paint -= new PaintEventHandler(this.VirtualViewPort_Paint);
                this.SizeChanged -= new EventHandler(this.VirtualViewPort_SizeChanged);
                this.BackColor = SystemColors.Control;
                hScrollBarBase.Visible = false;
                vScrollBarBase.Visible = false;
                view = null;
            }
        }

        /// <summary>
        /// Duplicate entries do no harm, because IsKeyAllow returns at the first match.
        /// </summary>
        public void SetAllowKey(Keys key)
        {
            allowKeys.Add(key);
        }

        /// <summary>
        /// Returning false for bare arrow keys keeps them from being used for focus navigation, so
        /// they arrive at KeyDown and can reach the view if allowed. Arrows with a modifier still
        /// go to the base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) 
        {
            if (IsArrowKey(keyData))
            {
                return false;
            }
            
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Example: allowing Keys.Delete | Keys.Control matches Ctrl+Delete and Ctrl+Shift+Delete,
        /// but not plain Delete, since the Control bit is then missing from the key data.
        /// </summary>
        private bool IsKeyAllow(Keys key)
        {
            foreach (Keys allowKey in allowKeys)
            {
                // An allowed entry matches the same key code when all of its bits are in the
                // pressed key data, so allowing Keys.Delete also matches Ctrl+Delete.
                if ((allowKey & key) == allowKey && (allowKey & Keys.KeyCode) == (key & Keys.KeyCode))
                {
                    return true;
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// Compares the whole key data, so Shift+Up or any other modified arrow returns false.
        /// </summary>
        private bool IsArrowKey(Keys keys)
        {
            return Keys.Up.Equals(keys) ||
                   Keys.Down.Equals(keys) ||
                   Keys.Left.Equals(keys) ||
                   Keys.Right.Equals(keys);
        }

        /// <summary>
        /// Only decides whether the timer runs: a nonzero offset from the view starts it and
        /// Point.Empty stops it. The offset itself is applied later, in autoScrollTimer_Tick.
        /// </summary>
        private void ProcessAutoScroll()
        {
            if (view.ProcessAutoScroll(GetViewPortRectangleWithoutScrollBars(), GetMousePosition()) != Point.Empty)
            {
                StartAutoScroll();
            }
            else
            {
                StopAutoScroll();
            }
        }

        /// <summary>
        /// The Enabled guard keeps Tick from being attached a second time while the timer is
        /// already running.
        /// </summary>
        private void StartAutoScroll()
        {
            if (!autoScrollTimer.Enabled)
            {
                autoScrollTimer.Interval = 100;
                autoScrollTimer.Tick += new EventHandler(this.autoScrollTimer_Tick);
                autoScrollTimer.Enabled = true;
                autoScrollTimer.Start();
            }
        }

        /// <summary>
        /// Detaching Tick here balances the attach in StartAutoScroll, so each start and stop cycle
        /// leaves no extra handler behind.
        /// </summary>
        private void StopAutoScroll()
        {
            if (autoScrollTimer.Enabled)
            {
                autoScrollTimer.Stop();
                autoScrollTimer.Enabled = false;
                autoScrollTimer.Tick -= new EventHandler(this.autoScrollTimer_Tick);
            }
        }

        /// <summary>
        /// Recomputes the scroll bars and then renders exactly once. The ValueChanged handlers are
        /// detached so that setting Maximum and Value does not trigger extra renders from
        /// half-updated bars. Layout is suspended while the bar panels change visibility.
        /// </summary>
        private void UpdateViewPort()
        {
            if (view == null)
            {
                return;
            }

            this.SuspendLayout();

            hScrollBar.ValueChanged -= new EventHandler(this.hScrollBar_ValueChanged);
            vScrollBar.ValueChanged -= new EventHandler(this.vScrollBar_ValueChanged);

            bool vBarVisible, hBarVisible;

            UpdateScrollBar(out vBarVisible, out hBarVisible);
            RenderView(vBarVisible, hBarVisible);

            vScrollBar.ValueChanged += new EventHandler(this.vScrollBar_ValueChanged);
            hScrollBar.ValueChanged += new EventHandler(this.hScrollBar_ValueChanged);

            this.ResumeLayout();
        }

        private void UpdateScrollBar(out bool vBarVisible, out bool hBarVisible)
        {
            GetScrollBarVisiblity(out vBarVisible, out hBarVisible);
            // The settings must run before the visibility changes. They compare each panel's old
            // Visible flag with the new one, and reset the position to 0 when a bar appears or
            // disappears.
            UpdateScrollBarSettings(vBarVisible, hBarVisible);
            UpdateScrollBarVisibility(vBarVisible, hBarVisible);
        }

        /// <summary>
        /// A bar is needed when the view is larger than the client area in that direction. Showing
        /// one bar takes its thickness from the other direction, which can make the second bar
        /// necessary. Example: client 300x300, bars 16, view 290x310: the vertical bar is needed
        /// because 300 &lt; 310. The width then becomes 300 - 16 = 284, which is less than 290, so
        /// the horizontal bar is needed too.
        /// </summary>
        private void GetScrollBarVisiblity(out bool vBarVisible, out bool hBarVisible)
        {
            vBarVisible = ClientSize.Height < view.Size.Height;
            hBarVisible = ClientSize.Width < view.Size.Width;

            if (!(hBarVisible) && (vBarVisible))
            {
                hBarVisible = (ClientSize.Width - vScrollBarBase.Width) < view.Size.Width;
            }

            if (!(vBarVisible) && (hBarVisible))
            {
                vBarVisible = (ClientSize.Height - hScrollBarBase.Height) < view.Size.Height;
            }
        }

        private void UpdateScrollBarSettings(bool vBarVisible, bool hBarVisible)
        {
            UpdateVScrollBarSettings(vBarVisible, hBarVisible);
            UpdateHScrollBarSettings(vBarVisible, hBarVisible);
        }

        /// <summary>
        /// LargeChange is the whole client height. Maximum adds the horizontal bar's height when
        /// that bar is shown, so the rows hidden behind that bar can still be reached. Example:
        /// view height 500, client height 300, bar 16: Maximum is 516, and the value is capped at
        /// 517 - 300 = 217.
        /// </summary>
        private void UpdateVScrollBarSettings(bool vBarVisible, bool hBarVisible)
        {
            int largeChange, smallChange, maximum;

            largeChange = ClientSize.Height;
            smallChange = view.Unit.Height;

            maximum = !hBarVisible ? view.Size.Height : view.Size.Height + hScrollBarBase.Height;

            vScrollBar.Maximum = maximum;
            vScrollBar.SmallChange = smallChange;
            vScrollBar.LargeChange = largeChange;

            UpdateVScrollBarValue(vScrollBarBase.Visible != vBarVisible ? 0 : vScrollBar.Value);
        }

        /// <summary>
        /// Same rule for the horizontal bar. The width of the vertical bar is added to Maximum when
        /// that bar is shown.
        /// </summary>
        private void UpdateHScrollBarSettings(bool vBarVisible, bool hBarVisible)
        {
            int largeChange, smallChange, maximum;

            largeChange = ClientSize.Width;
            smallChange = view.Unit.Width;
            maximum = !vBarVisible ? view.Size.Width : view.Size.Width + vScrollBarBase.Width;

            hScrollBar.Maximum = maximum;
            hScrollBar.SmallChange = smallChange;
            hScrollBar.LargeChange = largeChange;

            UpdateHScrollBarValue(hScrollBarBase.Visible != hBarVisible ? 0 : hScrollBar.Value);
        }

        /// <summary>
        /// Clamps the value to the range 0 to Maximum + 1 - LargeChange, the highest value a scroll
        /// bar reaches through its own thumb. A negative bound, from a view smaller than
        /// LargeChange, clamps to 0. Example: Maximum 516, LargeChange 300: 400 becomes 217 and -5
        /// becomes 0.
        /// </summary>
        private void UpdateVScrollBarValue(int value)
        {
            int max = (1 + vScrollBar.Maximum) - vScrollBar.LargeChange;

            vScrollBar.Value = value < 0 ? 0 : value < max ? value : max < 0 ? 0 : max;
        }

        /// <summary>
        /// The same clamp as UpdateVScrollBarValue, applied to the horizontal bar.
        /// </summary>
        private void UpdateHScrollBarValue(int value)
        {
            int max = (1 + hScrollBar.Maximum) - hScrollBar.LargeChange;

            hScrollBar.Value = value < 0 ? 0 : value < max ? value : max < 0 ? 0 : max;
        }

        private void UpdateScrollBarVisibility(bool vBarVisible, bool hBarVisible)
        {
            vScrollBarBase.Visible = vBarVisible;
            hScrollBarBase.Visible = hBarVisible;
            scrollBarSpace.Visible = vBarVisible;
        }

        /// <summary>
        /// Draws outside a Paint event through a new Graphics, using the current panel visibility.
        /// The force flag is false here and is true only from the Paint handler.
        /// </summary>
        private void RenderView()
        {
            using (Graphics graphics = CreateGraphics())
            {
                RenderView(graphics, false);
            }
        }

        private void RenderView(Graphics graphics, bool force)
        {
            RenderView(graphics, vScrollBarBase.Visible, hScrollBarBase.Visible, force);
        }

        private void RenderView(bool vBarVisible, bool hBarVisible)
        {
            using (Graphics graphics = CreateGraphics())
            {
                RenderView(graphics, vBarVisible, hBarVisible, false);
            }
        }

        /// <summary>
        /// Every render overload ends here. The view receives the scroll offset as the rectangle's
        /// location and, as its size, the client area left over after the visible bars.
        /// </summary>
        private void RenderView(Graphics graphics, bool vBarVisible, bool hBarVisible, bool force)
        {
            view.Render(graphics, GetViewPortRectangleWithoutScrollBars(vBarVisible, hBarVisible), force);
        }

        private Point GetOffSet()
        {
            return GetOffSet(vScrollBarBase.Visible, hScrollBarBase.Visible);
        }

        /// <summary>
        /// A hidden bar contributes 0 even if its Value is nonzero.
        /// </summary>
        private Point GetOffSet(bool vBarVisible, bool hBarVisible)
        {
            return new Point(hBarVisible ? hScrollBar.Value : 0, vBarVisible ? vScrollBar.Value : 0);
        }
        
        /// <summary>
        /// Example: client 300x300, both bars shown at 16, horizontal value 40 and vertical value
        /// 100: the result is a rectangle at (40, 100) of size 284x284.
        /// </summary>
        private Rectangle GetViewPortRectangleWithoutScrollBars()
        {
            return GetViewPortRectangleWithoutScrollBars(vScrollBarBase.Visible, hScrollBarBase.Visible);
        }

        private Rectangle GetViewPortRectangleWithoutScrollBars(bool vBarVisible, bool hBarVisible)
        {
            return new Rectangle(GetOffSet(vBarVisible, hBarVisible), GetViewPortSizeWithoutScrollBars(vBarVisible, hBarVisible));
        }

        private Size GetViewPortSizeWithoutScrollBars()
        {
            return GetViewPortSizeWithoutScrollBars(vScrollBarBase.Visible, hScrollBarBase.Visible);
        }

        private Size GetViewPortSizeWithoutScrollBars(bool vBarVisible, bool hBarVisible)
        {
            return new Size(GetViewPortWidthWithoutScrollBar(vBarVisible), GetViewPortHeightWithoutScrollBar(hBarVisible));
        }

        private int GetViewPortWidthWithoutScrollBar()
        {
            return GetViewPortWidthWithoutScrollBar(vScrollBarBase.Visible);
        }

        private int GetViewPortWidthWithoutScrollBar(bool vBarVisible)
        {
            return !vBarVisible ? ClientSize.Width : ClientSize.Width - vScrollBarBase.Width;
        }

        private int GetViewPortHeightWithoutScrollBar()
        {
            return GetViewPortHeightWithoutScrollBar(hScrollBarBase.Visible);
        }

        private int GetViewPortHeightWithoutScrollBar(bool hBarVisible)
        {
            return !hBarVisible ? ClientSize.Height : ClientSize.Height - hScrollBarBase.Height;
        }
        
        /// <summary>
        /// Turns the live screen cursor into virtual-view coordinates: client coordinates plus the
        /// scroll offset. Because it reads the cursor directly, the timer tick sees the current
        /// position even when no mouse event arrives.
        /// </summary>
        private Point GetMousePosition()
        {
            Point mousePosition = PointToClient(MousePosition);

            mousePosition.Offset(GetOffSet());

            return mousePosition;
        }

        private void VirtualViewPort_Paint(object sender, PaintEventArgs args)
        {
            if (view == null)
            {
                return;
            }

            // Paint passes the Graphics that the system supplies, with force set to true.
            RenderView(args.Graphics, true);
        }

        private void VirtualViewPort_SizeChanged(object sender, EventArgs e)
        {
            if (view == null)
            {
                return;
            }

            UpdateViewPort();
        }

        private void VirtualViewPort_KeyDown(object sender, KeyEventArgs args)
        {
            if (view == null)
            {
                return;
            }

            // An allowed key first cancels any mouse tracking in progress, then reaches the view
            // as a KeyTrackingMessage.
            if (IsKeyAllow(args.KeyData))
            {
                mouseTracker.Cancel();
                view.ProcessKeyMessage(new KeyTrackingMessage(args.KeyData));
            }
        }

        /// <summary>
        /// Sends each tracking event to the view, translated by the scroll offset. It then rechecks
        /// auto-scroll from the current cursor and redraws, in that order.
        /// </summary>
        private void mouseTracker_Tracking(object sender, MouseTrackingEventArgs args)
        {
            view.ProcessMouseMessage(args.ToMessage(GetOffSet()));
            ProcessAutoScroll();
            RenderView();
        }

        private void VirtualViewPort_MouseDown(object sender, MouseEventArgs args)
        {
            if (view == null)
            {
                return;
            }

            mouseTracker.MouseDown(args);
        }

        private void VirtualViewPort_MouseUp(object sender, MouseEventArgs args)
        {
            if (view == null)
            {
                return;
            }

            mouseTracker.MouseUp(args);
        }

        private void VirtualViewPort_MouseMove(object sender, MouseEventArgs args)
        {
            if (view == null)
            {
                return;
            }

            mouseTracker.MouseMove(args);
        }

        /// <summary>
        /// Cancels tracking when focus leaves. Unlike the other input handlers, this runs even when
        /// no view is set.
        /// </summary>
        private void VirtualViewPort_LostFocus(object sender, EventArgs args)
        {
            mouseTracker.Cancel();
        }

        /// <summary>
        /// A size change alters the scroll ranges and may change which bars are shown, so this runs
        /// a full relayout.
        /// </summary>
        private void view_SizeChanged(object sender, EventArgs args)
        {
            UpdateViewPort();
        }

        /// <summary>
        /// Only the image changed, so a redraw with the current bars is enough.
        /// </summary>
        private void view_ImageChanged(object sender, EventArgs e)
        {
            RenderView();
        }

        /// <summary>
        /// Scrolling only moves the rectangle's origin, so a redraw is enough.
        /// </summary>
        private void hScrollBar_ValueChanged(object sender, EventArgs args)
        {
            RenderView();
        }

        private void vScrollBar_ValueChanged(object sender, EventArgs args)
        {
            RenderView();
        }

        /// <summary>
        /// Asks the view again on each tick, using the live cursor position. Point.Empty stops the
        /// timer; otherwise the offset is added to both bar values, and each value is clamped.
        /// Example: vertical value 100 and offset (0, 20) give 120, which is then capped at the
        /// bar's maximum.
        /// </summary>
        private void autoScrollTimer_Tick(object sender, EventArgs args)
        {
            Point mousePosition = GetMousePosition();
            Point offset = view.ProcessAutoScroll(GetViewPortRectangleWithoutScrollBars(), mousePosition);

            if (offset == Point.Empty)
            {
                StopAutoScroll();
                return;
            }

            // The handlers are detached so that changing both values leads to a single RenderView
            // instead of one render per bar.
            hScrollBar.ValueChanged -= new EventHandler(this.hScrollBar_ValueChanged);
            vScrollBar.ValueChanged -= new EventHandler(this.vScrollBar_ValueChanged);

            UpdateVScrollBarValue(vScrollBar.Value + offset.Y);
            UpdateHScrollBarValue(hScrollBar.Value + offset.X);

            RenderView();

            vScrollBar.ValueChanged += new EventHandler(this.vScrollBar_ValueChanged);
            hScrollBar.ValueChanged += new EventHandler(this.hScrollBar_ValueChanged);
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns autoScrollTimer, so disposing it also disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.hScrollBarBase = new System.Windows.Forms.Panel();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.scrollBarSpace = new System.Windows.Forms.Panel();
            this.vScrollBarBase = new System.Windows.Forms.Panel();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.autoScrollTimer = new System.Windows.Forms.Timer(this.components);
            this.hScrollBarBase.SuspendLayout();
            this.vScrollBarBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // hScrollBarBase
            // 
            this.hScrollBarBase.Controls.Add(this.hScrollBar);
            this.hScrollBarBase.Controls.Add(this.scrollBarSpace);
            this.hScrollBarBase.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBarBase.Location = new System.Drawing.Point(0, 284);
            this.hScrollBarBase.Margin = new System.Windows.Forms.Padding(0);
            this.hScrollBarBase.MaximumSize = new System.Drawing.Size(0, 16);
            this.hScrollBarBase.MinimumSize = new System.Drawing.Size(0, 16);
            this.hScrollBarBase.Name = "hScrollBarBase";
            this.hScrollBarBase.Size = new System.Drawing.Size(300, 16);
            this.hScrollBarBase.TabIndex = 1;
            // 
            // hScrollBar
            // 
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hScrollBar.Location = new System.Drawing.Point(0, 0);
            this.hScrollBar.MaximumSize = new System.Drawing.Size(0, 16);
            this.hScrollBar.MinimumSize = new System.Drawing.Size(0, 16);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(284, 16);
            this.hScrollBar.TabIndex = 1;
            // 
            // scrollBarSpace
            // 
            this.scrollBarSpace.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollBarSpace.Location = new System.Drawing.Point(284, 0);
            this.scrollBarSpace.Margin = new System.Windows.Forms.Padding(0);
            this.scrollBarSpace.MaximumSize = new System.Drawing.Size(16, 16);
            this.scrollBarSpace.MinimumSize = new System.Drawing.Size(16, 16);
            this.scrollBarSpace.Name = "scrollBarSpace";
            this.scrollBarSpace.Size = new System.Drawing.Size(16, 16);
            this.scrollBarSpace.TabIndex = 0;
            // 
            // vScrollBarBase
            // 
            this.vScrollBarBase.Controls.Add(this.vScrollBar);
            this.vScrollBarBase.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBarBase.Location = new System.Drawing.Point(284, 0);
            this.vScrollBarBase.Margin = new System.Windows.Forms.Padding(0);
            this.vScrollBarBase.MaximumSize = new System.Drawing.Size(16, 0);
            this.vScrollBarBase.MinimumSize = new System.Drawing.Size(16, 0);
            this.vScrollBarBase.Name = "vScrollBarBase";
            this.vScrollBarBase.Size = new System.Drawing.Size(16, 284);
            this.vScrollBarBase.TabIndex = 2;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vScrollBar.Location = new System.Drawing.Point(0, 0);
            this.vScrollBar.MaximumSize = new System.Drawing.Size(16, 0);
            this.vScrollBar.MinimumSize = new System.Drawing.Size(16, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(16, 284);
            this.vScrollBar.TabIndex = 0;
            // 
            // VirtualViewPort
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.vScrollBarBase);
            this.Controls.Add(this.hScrollBarBase);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "VirtualViewPort";
            this.Size = new System.Drawing.Size(300, 300);
            this.hScrollBarBase.ResumeLayout(false);
            this.vScrollBarBase.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
