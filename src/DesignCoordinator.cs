using System;
using System.Resources;
using System.Windows.Forms;

using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// 設計作業ダイアログの実装を包含する型。
    /// </summary>
    public class DesignCoordinator : IDisposable
    {
        /// <summary>
        /// 作業実行を行ったことがあるか。
        /// </summary>
        private bool executed;

        /// <summary>
        /// ユーザーインターフェイス。
        /// </summary>
        private DesignUI ui;

        /// <summary>
        /// 試験パラメータユーザーインターフェイスシステム。
        /// </summary>
        private TestParameterPaneCoordinator testCoord;

        /// <summary>
        /// 試験パラメータユーザーインターフェイス。
        /// </summary>
        private TestParameterPaneView testView;

        /// <summary>
        /// ローカライズされた文字列のリソース。
        /// </summary>
        private ResourceManager resources;

        /// <summary>
        /// 試験パラメータ情報と、試験パラメータ情報を設定するためのユーザーインターフェイスの提供元を使用して、
        /// このオブジェクトを初期化する。
        /// </summary>
        /// <param name="definitionSet">
        /// 作成しようとする <see cref="DesignCoordinator" /> のインスタンスで使用可能とする <see cref="IParameterDefinitionSet" /> の
        /// 実装オブジェクト。
        /// </param>
        /// <param name="uiProvider">
        /// 作成しようとする <see cref="DesignCoordinator" /> のインスタンスが使用する <see cref="IParameterUIProvider" /> の
        /// 実装オブジェクト。
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// 引数が正しい値でない。
        /// </exception>
        public DesignCoordinator(IParameterDefinitionSet definitionSet, IParameterUIProvider uiProvider)
        {
            if (definitionSet == null || uiProvider == null)
            {
                throw new System.ArgumentNullException();
            }

            // Run refuses to show the dialog again once it has been shown; this flag is set in
            // gui_Shown, not when Run is called.
            this.executed = false;

            this.ui = new DesignUI();

            this.ui.Edit += new EventHandler(this.gui_Edit);
            this.ui.Undo += new EventHandler(this.gui_Undo);
            this.ui.Redo += new EventHandler(this.gui_Redo);
            this.ui.SelectAll += new EventHandler(this.gui_SelectAll);
            this.ui.AlignLeft += new EventHandler(this.gui_AlignLeft);
            this.ui.AlignCenter += new EventHandler(this.gui_AlignCenter);
            this.ui.AlignRight += new EventHandler(this.gui_AlignRight);
            this.ui.AlignTop += new EventHandler(this.gui_AlignTop);
            this.ui.AlignMiddle += new EventHandler(this.gui_AlignMiddle);
            this.ui.AlignBottom += new EventHandler(this.gui_AlignBottom);
            this.ui.AlignToGrid += new EventHandler(this.gui_AlignToGrid);
            this.ui.DistributeHorizontally += new EventHandler(this.gui_DistributeHorizontally);
            this.ui.DistributeVertically += new EventHandler(this.gui_DistributeVertically);
            this.ui.CentralizeHorizontally += new EventHandler(this.gui_CentralizeHorizontally);
            this.ui.CentralizeVertically += new EventHandler(this.gui_CentralizeVertically);
            this.ui.ToptoBottom += new EventHandler(this.gui_ToptoBottom);
            this.ui.LefttoRight += new EventHandler(this.gui_LefttoRight);
            this.ui.Shown += new EventHandler(this.gui_Shown);
            this.ui.FormClosing += new FormClosingEventHandler(this.gui_FormClosing);

            // (↑↓←→)キーを許可する。
            this.ui.TestPararameterViewPort.SetAllowKey(Keys.Up);
            this.ui.TestPararameterViewPort.SetAllowKey(Keys.Down);
            this.ui.TestPararameterViewPort.SetAllowKey(Keys.Left);
            this.ui.TestPararameterViewPort.SetAllowKey(Keys.Right);

            // The pane coordinator is created first because the view is built from its UI and also
            // shares the dialog's property UI.
            this.testCoord = new TestParameterPaneCoordinator(definitionSet, uiProvider);
            this.testView = new TestParameterPaneView(this.testCoord.UI, this.ui.PropertyUI);

            this.ui.TestPararameterViewPort.SetView(this.testView);

            this.resources = new ResourceManager(typeof(DesignCoordinator));
        }

        /// <summary>
        /// 試験パラメータ情報を取得する。
        /// </summary>
        public IParameterDefinition[] TestParameters
        {
            get { return this.testCoord.Parameters; }
        }

        /// <summary>
        /// 試験パラメータの順序が変更されたか。
        /// </summary>
        public bool TestParameterOrderChanged
        {
            get { return this.testCoord.ParameterOrderChanged; }
        }

        /// <summary>
        /// 設計作業を実行する。
        /// </summary>
        /// <returns>
        /// 作業が実行されて結果が保存された場合は true、そうでない場合は false。
        /// </returns>
        public bool Run()
        {
            Cursor current = Cursor.Current;
            // The wait cursor covers the time until the dialog appears; gui_Shown switches back to
            // the default cursor, and the finally block restores the caller's cursor whatever the
            // outcome.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // A second call returns false without showing anything, so one coordinator serves
                // for one editing session only.
                if (this.executed)
                {
                    return false;
                }

                if (this.ui.ShowDialog() == DialogResult.OK)
                {
                    // Only a dialog result of OK commits the edits through Flush. Any other result
                    // leaves them unsaved, and TestParameters then reflects whatever the
                    // coordinator held without a Flush.
                    this.testCoord.Flush();

                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// このオブジェクトが保持するリソースを解放する。
        /// </summary>
        public void Dispose()
        {
            this.resources = null;

            // The view is detached from the viewport before it is disposed, so the viewport no
            // longer refers to a disposed view. The handlers are removed before the form itself is
            // disposed.
            this.ui.TestPararameterViewPort.RemoveView();
            this.testView.Dispose();
            this.testCoord.Dispose();

            this.ui.FormClosing -= new FormClosingEventHandler(gui_FormClosing);
            this.ui.Shown -= new EventHandler(gui_Shown);
            this.ui.LefttoRight -= new EventHandler(gui_LefttoRight);
            this.ui.ToptoBottom -= new EventHandler(gui_ToptoBottom);
            this.ui.CentralizeVertically -= new EventHandler(gui_CentralizeVertically);
            this.ui.CentralizeHorizontally -= new EventHandler(gui_CentralizeHorizontally);
            this.ui.DistributeVertically -= new EventHandler(gui_DistributeVertically);
            this.ui.DistributeHorizontally -= new EventHandler(gui_DistributeHorizontally);
            this.ui.AlignToGrid -= new EventHandler(gui_AlignToGrid);
            this.ui.AlignBottom -= new EventHandler(gui_AlignBottom);
            this.ui.AlignMiddle -= new EventHandler(gui_AlignMiddle);
            this.ui.AlignTop -= new EventHandler(gui_AlignTop);
            this.ui.AlignRight -= new EventHandler(gui_AlignRight);
            this.ui.AlignCenter -= new EventHandler(gui_AlignCenter);
            this.ui.AlignLeft -= new EventHandler(gui_AlignLeft);
            this.ui.SelectAll -= new EventHandler(gui_SelectAll);
            this.ui.Redo -= new EventHandler(gui_Redo);
            this.ui.Undo -= new EventHandler(gui_Undo);
            this.ui.Edit -= new EventHandler(gui_Edit);

            this.ui.Dispose();
        }

        /// <summary>
        /// Undo と Redo のメニューを更新する。
        /// </summary>
        private void UpdateUndoAndRedoMenu()
        {
            // Both menu states are read after each Undo or Redo and whenever the Edit menu is
            // opened, so the items always match the undo history at that moment.
            this.ui.EnableRedoMenu = this.testView.Undo.CanRedo;
            this.ui.EnableUndoMenu = this.testView.Undo.CanUndo;
        }

        /// <summary>
        /// 確認ボックスを表示して真偽を返す。
        /// </summary>
        /// <returns>
        /// 確認ボックスで OK が選択された場合は true、OK 以外が選択された場合は false。
        /// </returns>
        private bool ConfirmDiscard()
        {
            // Returns true only for OK; Cancel, or closing the message box by any other means,
            // keeps the dialog open.
            return MessageBox.Show(
                this.resources.GetString("EditOfLayoutCancellationConfirmation.NlsMessage"),
                this.resources.GetString("EditOfLayoutCancellationInstruction.NlsMessage"),
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) ==
                DialogResult.OK;
        }

        /// <summary>
        /// 編集メニューアイテムが編集された時の処理。
        /// </summary>
        /// <param name="sender">
        /// 編集メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_Edit(object sender, System.EventArgs args)
        {
            this.UpdateUndoAndRedoMenu();
        }

        /// <summary>
        /// Undo メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// Undo メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_Undo(object sender, EventArgs args)
        {
            this.testView.Undo.Undo();
            this.UpdateUndoAndRedoMenu();
        }

        /// <summary>
        /// Redo メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// Redo メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_Redo(object sender, EventArgs args)
        {
            this.testView.Undo.Redo();
            this.UpdateUndoAndRedoMenu();
        }

        /// <summary>
        /// SelectAll メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// SelectAll メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_SelectAll(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.SelectAll);
        }

        /// <summary>
        /// AlignLeft メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// AlignLeft メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_AlignLeft(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.AlignLeft);
        }

        /// <summary>
        /// AlignCenter メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// AlignCenter メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_AlignCenter(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.AlignCenter);
        }

        /// <summary>
        /// AlignRight メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// AlignRight メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_AlignRight(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.AlignRight);
        }

        /// <summary>
        /// AlignTop メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// AlignTop メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_AlignTop(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.AlignTop);
        }

        /// <summary>
        /// AlignMiddle メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// AlignMiddle メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_AlignMiddle(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.AlignMiddle);
        }

        /// <summary>
        /// AlignBottom メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// AlignBottom メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_AlignBottom(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.AlignBottom);
        }

        /// <summary>
        /// AlignToGrid メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// AlignToGrid メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_AlignToGrid(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.AlignToGrid);
        }

        /// <summary>
        /// DistributeHorizontally メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// DistributeHorizontally メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_DistributeHorizontally(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.DistributeHorizontally);
        }

        /// <summary>
        /// DistributeVertically メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// DistributeVertically メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_DistributeVertically(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.DistributeVertically);
        }

        /// <summary>
        /// CentralizeHorizontally メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// CentralizeHorizontally メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_CentralizeHorizontally(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.CentralizeHorizontally);
        }

        /// <summary>
        /// CentralizeVertically メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// CentralizeVertically メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_CentralizeVertically(object sender, EventArgs args)
        {
            // The enum member name here is spelled differently from the event name and is used as
            // it stands.
            this.testView.Command.InvokeCommand(LayoutCommands.CnetralizeVertically);
        }

        /// <summary>
        /// ToptoBottom メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// ToptoBottom メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_ToptoBottom(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.ToptoBottom);
        }

        /// <summary>
        /// LefttoRight メニューアイテムがクリックされた時の処理。
        /// </summary>
        /// <param name="sender">
        /// LefttoRight メニューアイテム。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_LefttoRight(object sender, EventArgs args)
        {
            this.testView.Command.InvokeCommand(LayoutCommands.LefttoRight);
        }

        /// <summary>
        /// ui が表示された時の処理。
        /// </summary>
        /// <param name="sender">
        /// ui。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_Shown(object sender, EventArgs args)
        {
            // Marked as executed only once the form has actually appeared, so a ShowDialog call
            // that fails earlier leaves Run able to try again.
            this.executed = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// ui が閉じようとしている時の処理。
        /// </summary>
        /// <param name="sender">
        /// ui。
        /// </param>
        /// <param name="args">
        /// イベントパラメータ。
        /// </param>
        private void gui_FormClosing(object sender, FormClosingEventArgs args)
        {
            // The confirmation is asked only when the user closes the form and the dialog result
            // is not already OK. This way saving closes without a prompt, and closes that are
            // started from code are never blocked.
            args.Cancel = false;

            if (args.CloseReason == CloseReason.UserClosing && this.ui.DialogResult != DialogResult.OK)
            {
                args.Cancel = !this.ConfirmDiscard();
            }
        }
    }
}
