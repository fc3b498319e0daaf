/*
 * Hosts a PropertyGrid in a tool window. SelectShows puts objects into the grid, Selections reads
 * them back as IBrowsable, and each grid edit is forwarded through the PropertyValueChanged event.
 * A close by the user hides the window instead of closing it, so it can be shown again.
 */
using System;
using System.Windows.Forms;
using Agilent.B1500.GuiModels;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// プロパティフォームを表します。
    /// </summary>
    public partial class PropertyUI: AutoForm
    {
        private PropertyValueChangedEventHandler onPropertyValueChanged;

        /// <summary>プロパティ管理エディタの設計図を生成します。</summary>
        public PropertyUI()
        {
            InitializeComponent();
            // The private no-op handler keeps the delegate non-null, so
            // propertyGrid_PropertyValueChanged can invoke it without a check.
            this.onPropertyValueChanged += new PropertyValueChangedEventHandler(Fallback);
        }

        #region PropertyUI メンバ

        /// <summary>プロパティ値の変更通知ハンドラを追加または削除するイベント。</summary>
        public event PropertyValueChangedEventHandler PropertyValueChanged
        {
            add { this.onPropertyValueChanged += value; }
            remove { this.onPropertyValueChanged -= value; }
        }

        /// <summary>選択中のオブジェクトの配列を取得します。</summary>
        public IBrowsable[] Selections
        {
            get
            {
                object[] selectedObjects = propertyGrid.SelectedObjects;
                IBrowsable[] results = new IBrowsable[selectedObjects.Length];
                // Array.Copy casts each element and throws if an object in the grid is not an
                // IBrowsable; an empty grid gives an empty array.
                Array.Copy(selectedObjects, results, results.Length);
                return results;
            }
        }

        /// <summary>指定オブジェクトを表示する</summary>
        public void SelectShows(IBrowsable obj)
        {
            this.propertyGrid.SelectedObject = obj;
        }

        /// <summary>複数オブジェクトを表示する</summary>
        public void SelectShows(IBrowsable[] objs)
        {
            this.propertyGrid.SelectedObjects = objs;
        }

        /// <summary>プロパティを更新する。</summary>
        public void Update()
        {
            // Refresh repaints the grid, which reads the property values of the shown objects
            // again.
            this.propertyGrid.Refresh();
        }
        #endregion

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs args)
        {
            this.onPropertyValueChanged(this, args);
        }

        /// <summary>閉じられたら隠すように動作させる</summary>
        private void PropertyUI_FormClosing(object sender, FormClosingEventArgs args)
        {
            // ユーザー操作によってのみ、消さないように動作
            if (args.CloseReason == CloseReason.UserClosing) {
                // Only a close started by the user is cancelled and turned into Hide; closes for
                // other reasons, such as application exit, go ahead.
                args.Cancel = true;
                this.Hide();
            }
        }

        private static void Fallback(object sender, PropertyValueChangedEventArgs args) 
        {
            // no operation
        }

        /// <summary>
        /// 使用しているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                this.components.Dispose();
                if (this.propertyGrid != null) {
                    this.propertyGrid.Dispose();
                }
                this.propertyGrid = null;
            }
            base.Dispose(disposing);
        }
    }
}
