/*
 * Implements the form of the layout dialog. The designer's viewport fills it, a menu bar and an
 * OK/Cancel strip frame it, and a separate property form sits beside it. Each menu item only
 * passes its click, or the Edit menu's opening, to a public event of this form, so whatever
 * subscribes does the real work. The events start with a no-op handler, so they can be raised
 * without a null check. The property form is created with the dialog, shown to its right once the
 * dialog runs, hidden when it closes and disposed with it. Undo and Redo states are set from
 * outside through write-only properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.B1500.GuiModels;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// 設計作業ダイアログのフォームを表します。
    /// </summary>
    public partial class DesignUI: AutoForm
    {
        /// <summary>設計作業ダイアログを生成します。</summary>
        public DesignUI()
        {
            // The property form is built after the designer's controls and belongs to this form
            // for its whole life: ShowPropertyUI and the View menu show it, OnFormClosed hides it
            // and Dispose frees it.
            InitializeComponent();
            this.propertyUI = new PropertyUI();
        }

        #region DesignUI メンバ

        /// <summary>編集メニューが開かれる時に発生するイベント。</summary>
        public event EventHandler Edit = Fallback;
        /// <summary>
        /// Like Edit, each event starts with Fallback as its one handler, so the relays below can
        /// raise it directly even when nothing else has subscribed.
        /// </summary>
        public event EventHandler Undo = Fallback;
        public event EventHandler Redo = Fallback;
        public event EventHandler SelectAll = Fallback;
        public event EventHandler AlignLeft = Fallback;
        public event EventHandler AlignCenter = Fallback;
        public event EventHandler AlignRight = Fallback;
        public event EventHandler AlignTop = Fallback;
        public event EventHandler AlignMiddle = Fallback;
        public event EventHandler AlignBottom = Fallback;
        public event EventHandler AlignToGrid = Fallback;
        public event EventHandler DistributeHorizontally = Fallback;
        public event EventHandler DistributeVertically = Fallback;
        public event EventHandler CentralizeHorizontally = Fallback;
        public event EventHandler CentralizeVertically = Fallback;
        public event EventHandler ToptoBottom = Fallback;
        public event EventHandler LefttoRight = Fallback;

        /// <summary>試験パラメータを表示するビューポートを取得します。</summary>
        public VirtualViewPort TestPararameterViewPort
        {
            get { return this.viewPort; }
        }

        /// <summary>ダイアログのプロパティフォームを取得します。</summary>
        public PropertyUI PropertyUI
        {
            get { return this.propertyUI; }
        }

        /// <summary>Undo メニューアイテムの有効状態を設定します。</summary>
        public bool EnableUndoMenu
        {
            // Write-only, so the dialog never reads these states back; the Edit event, raised as
            // the menu opens, is where a subscriber can refresh them.
            set { this.undoMenuItem.Enabled = value; }
        }

        /// <summary>Redo メニューアイテムの有効状態を設定します。</summary>
        public bool EnableRedoMenu
        {
            set { this.redoMenuItem.Enabled = value; }
        }
        #endregion

        /// <summary>表示されたらプロパティフォームを右隣に表示する</summary>
        protected override void OnShown(EventArgs args)
        {
            // Shown after the modal loop has started: Mono raises Shown before it disables the
            // other forms for the loop, which would disable the property form as well.
            this.BeginInvoke(new MethodInvoker(this.ShowPropertyUI));
            base.OnShown(args);
        }

        /// <summary>
        /// Places the property form against the dialog's right edge, level with its top, and passes
        /// this form as owner so that the property form stays in front of it.
        /// </summary>
        private void ShowPropertyUI()
        {
            this.propertyUI.StartPosition = FormStartPosition.Manual;
            this.propertyUI.Location = new Point(this.Right, this.Top);
            this.propertyUI.Show(this);
        }

        /// <summary>閉じられたらプロパティフォームも隠す</summary>
        protected override void OnFormClosed(FormClosedEventArgs args)
        {
            // Only hidden, not closed, so the same property form object lives on until Dispose.
            this.propertyUI.Hide();
            base.OnFormClosed(args);
        }

        /// <summary>
        /// Raised as the Edit menu opens rather than on a click, so a subscriber can set
        /// EnableUndoMenu and EnableRedoMenu before the items are seen; the Undo and Redo test
        /// reads the states right after opening the menu.
        /// </summary>
        private void editMenuItem_DropDownOpening(object sender, EventArgs args) { this.Edit(this, args); }
        /// <summary>
        /// Each relay passes this form, not the menu item, as the sender.
        /// </summary>
        private void undoMenuItem_Click(object sender, EventArgs args) { this.Undo(this, args); }
        private void redoMenuItem_Click(object sender, EventArgs args) { this.Redo(this, args); }
        private void selectAllMenuItem_Click(object sender, EventArgs args) { this.SelectAll(this, args); }
        private void alignLeftMenuItem_Click(object sender, EventArgs args) { this.AlignLeft(this, args); }
        private void alignCenterMenuItem_Click(object sender, EventArgs args) { this.AlignCenter(this, args); }
        private void alignRightMenuItem_Click(object sender, EventArgs args) { this.AlignRight(this, args); }
        private void alignTopMenuItem_Click(object sender, EventArgs args) { this.AlignTop(this, args); }
        private void alignMiddleMenuItem_Click(object sender, EventArgs args) { this.AlignMiddle(this, args); }
        private void alignBottomMenuItem_Click(object sender, EventArgs args) { this.AlignBottom(this, args); }
        private void alignToGridMenuItem_Click(object sender, EventArgs args) { this.AlignToGrid(this, args); }
        private void distributeHorizontallyMenuItem_Click(object sender, EventArgs args) { this.DistributeHorizontally(this, args); }
        private void distributeVerticallyMenuItem_Click(object sender, EventArgs args) { this.DistributeVertically(this, args); }
        private void centralizeHorizontallyMenuItem_Click(object sender, EventArgs args) { this.CentralizeHorizontally(this, args); }
        private void centralizeVerticallyMenuItem_Click(object sender, EventArgs args) { this.CentralizeVertically(this, args); }
        private void toptoBottomMenuItem_Click(object sender, EventArgs args) { this.ToptoBottom(this, args); }
        private void lefttoRightMenuItem_Click(object sender, EventArgs args) { this.LefttoRight(this, args); }

        private void propertyMenuItem_Click(object sender, EventArgs args)
        {
            // Lets the user bring the property form back after it was hidden, again with this form
            // as owner.
            this.propertyUI.Show(this);
        }

        /// <summary>Cancel はクローズボックスと同じくユーザー操作として閉じる</summary>
        private void cancelButton_Click(object sender, EventArgs args)
        {
            // Unlike OK, this button has no DialogResult, so the dialog ends through the normal
            // closing path; the cancel test expects the dialog to stay visible after this click
            // when the confirmation is answered Cancel.
            this.Close();
        }

        /// <summary>
        /// The default handler of every event above; it keeps each invocation list non-empty for
        /// the relays.
        /// </summary>
        private static void Fallback(object sender, EventArgs args)
        {
            // no operation
        }

        /// <summary>
        /// 使用しているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    this.components.Dispose();
                }
                // Needs no null check, because the constructor always creates it; it is disposed
                // only on an explicit Dispose, not from a finalizer.
                this.propertyUI.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
