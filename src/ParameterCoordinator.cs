/*
 * Links one test parameter with its design-time ParameterUI. Construction reads the parameter's
 * alignment into a ParameterData that the UI then edits, and Flush writes that data back into the
 * parameter. Dispose releases the UI and drops the reference to the parameter.
 */
using System;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// パラメータとUIのコーディネータを表します。
    /// </summary>
    public class ParameterCoordinator : SingleAutoRefHolder, IDisposable
    {
        /// <summary>パラメータを取得します。</summary>
        public IParameter Parameter
        {
            get { return this.parameter; }
        }
        private IParameter parameter;

        /// <summary>パラメータに関連付けられたパラメータUIを取得します。</summary>
        public ParameterUI UI
        {
            get { return this.ui; }
        }
        private ParameterUI ui;

        /// <summary>パラメータのコーディネータを生成します。</summary>
        /// <param name="parameter">パラメータ。</param>
        /// <param name="surface">サーフェース。</param>
        /// <param name="tabIndex">試験項目パラメータリストに対するパラメータの順序を指すインデックス。</param>
        public ParameterCoordinator(IParameter parameter, IParameterUI surface, int tabIndex)
            : base(parameter)
        {
            if (parameter == null || surface == null) throw new System.ArgumentNullException();
            this.parameter = parameter;
            this.ui = new ParameterUI(new ParameterData(this.parameter, tabIndex), surface);
        }

        /// <summary>パラメータの変更を破棄します。</summary>
        public void Flush()
        {
            // Writes the UI's current layout values into the parameter. It reads ui.Data at call
            // time, so after a commit or a restore it uses whichever data instance the UI holds
            // then.
            this.ui.Data.Flush(this.parameter);
        }

        /// <summary>
        /// オブジェクトが使用しているリソースを解放します。
        /// </summary>
        /// <param name="disposing">管理リソースの解放を行う場合は true。非管理リソースのみ解放する場合は false。</param>
        protected override void Dispose(bool disposing)
        {
            // The null check lets Dispose run more than once without disposing the UI a second
            // time.
            if (this.ui != null) {
                this.ui.Dispose();
                this.ui = null;
            }
            this.parameter = null;
            base.Dispose(disposing);
        }
    }
}
