/*
 * Keeps the property window in step with the current selection. On construction and on every
 * SelectionChanged it asks the host for transactional copies of the selected objects and shows
 * them in the PropertyUI. A value edited in the grid is committed back through the host, and a
 * host change refreshes the copies and the grid. Dispose unsubscribes all three handlers and
 * clears the grid.
 */
using System;
using System.Windows.Forms;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>プロパティ管理クラスを表します。</summary>
    /// <remarks>
    /// 取り扱いオブジェクトの選択状態を SelectionChanged ハンドラを通じて通知を受け取り、
    /// プロパティ設定対象の各オブジェクトを生成して
    /// プロバイダーから PropertyUI に通知します。
    /// </remarks>
    public class PropertyCoordinator : IDisposable
    {
        private IBrowsableProviderHost host;
        private IBrowsableProviderSelector selector;
        private PropertyUI ui;

        /// <summary>プロパティ管理設計図を生成します。</summary>
        /// <param name="host">プロパティオブジェクト管理するインスタンス。</param>
        /// <param name="selector">プロパティ管理対象を選択するインスタンス。</param>
        /// <param name="ui">プロパティ表示ビュー。</param>
        public PropertyCoordinator(IBrowsableProviderHost host, IBrowsableProviderSelector selector, PropertyUI ui)
        {
            if (host == null || selector == null || ui == null) {
                throw new ArgumentNullException();
            }
            // ホストのイベント受ける
            this.host = host;
            this.host.Changed += new EventHandler(host_Changed);
            // プロパティ対象の受付
            this.selector = selector;
            this.selector.SelectionChanged += new EventHandler(selector_SelectionChanged);
            // UIイベントの初期化
            this.ui = ui;
            // Fills the grid with the current selection right away, before any SelectionChanged
            // arrives.
            this.ui.SelectShows(this.host.CreateTransactional(this.selector.Selections));
            this.ui.PropertyValueChanged += new PropertyValueChangedEventHandler(ui_PropertyValueChanged);
        }

        /// <summary>
        /// オブジェクトが保持しているリソースを解放します。
        /// </summary>
        public void Dispose()
        {
            // Removing with a new delegate works because delegates to the same method on the same
            // instance compare equal.
            this.ui.PropertyValueChanged -= new PropertyValueChangedEventHandler(ui_PropertyValueChanged);
            // An empty array clears the grid, so it no longer holds the transactional objects.
            this.ui.SelectShows(new IBrowsable[0]);
            this.ui = null;
            this.selector.SelectionChanged -= new EventHandler(selector_SelectionChanged);
            this.selector = null;
            this.host.Changed -= new EventHandler(host_Changed);
            this.host = null;
        }

        /// <summary>
        /// Passes the objects now shown in the grid to the host's Update first and then refreshes
        /// the grid, so the repaint reads whatever Update left in them.
        /// </summary>
        private void host_Changed(object sender, EventArgs args)
        {
            // fix selected 
            this.host.Update(this.ui.Selections);
            // UI update
            this.ui.Update();
        }

        private void selector_SelectionChanged(object sender, EventArgs args)
        {
            this.ui.SelectShows(this.host.CreateTransactional(this.selector.Selections));
        }

        /// <summary>
        /// Passes every object shown in the grid to Commit, not only the one whose property was
        /// edited.
        /// </summary>
        private void ui_PropertyValueChanged(object sender, PropertyValueChangedEventArgs args)
        {
            this.host.Commit(this.ui.Selections);
        }

        private static void Fallback(object sender, PropertyValueChangedEventArgs args)
        {
            // no operation
        }
    }
}
