/*
 * Holds a parameter's layout as plain integers. The constructor reads pivot, left, top and width
 * from the parameter's alignment and truncates each value to int, and Flush writes them back as
 * integral values. Clone copies the five fields, so transactional edits and saved states can
 * change a copy without touching the live instance.
 */
using System;
using Agilent.B1500.DataModels;
using Agilent.B1500.Test.Methods.ApplicationTest.ServiceInterface;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>設計パラメータのデータを表します。</summary>
    public class ParameterData
    {
        /// <summary>ラベルを右寄せにするかどうかを表す値を取得または設定します。</summary>
        public bool Align
        {
            get { return this.align; }
            set { this.align = value; }
        }
        private bool align;

        /// <summary>このパラメータフィールドのX座標を取得または設定します。</summary>
        public int X
        {
            get { return this.x; }
            set { this.x = value; }
        }
        private int x;

        /// <summary>このパラメータのフィールドのY座標を取得または設定します。</summary>
        public int Y
        {
            get { return this.y; }
            set { this.y = value; }
        }
        private int y;

        /// <summary>このパラメータのフィールドのデフォルトの幅を取得または設定します。</summary>
        public int FieldWidth
        {
            get { return this.fieldWidth; }
            set { this.fieldWidth = value; }
        }
        private int fieldWidth;

        /// <summary>タブの順序を取得または設定します。</summary>
        public int TabIndex
        {
            get { return this.tabIndex; }
            set { this.tabIndex = value; }
        }
        private int tabIndex;

        /// <summary>設計パラメータのインスタンスを生成します。</summary>
        /// <param name="parameter">設計対象のパラメータのインスタンス。</param>
        /// <param name="tabIndex">当パラメータが所属する試験項目パラメータリストに対するインデックス。</param>
        public ParameterData(IParameter parameter, int tabIndex)
        {
            if (parameter == null) throw new ArgumentNullException();
            // Align is true only for the RightOrBottom pivot; Flush maps false back to LeftOrTop.
            this.align = (parameter.Alignment.Pivot == ParameterAlignmentPivot.RightOrBottom);
            // The int cast truncates toward zero, so 12.7 becomes 12 and -3.5 becomes -3.
            this.x = (int)((QualifiedDoubleBase)parameter.Alignment.Left).Value;
            this.y = (int)((QualifiedDoubleBase)parameter.Alignment.Top).Value;
            this.fieldWidth = (int)((QualifiedDoubleBase)parameter.Alignment.Width).Value;
            // The tab index comes from the caller, not from the parameter, and Flush does not
            // write it back.
            this.tabIndex = tabIndex;
        }

        /// <summary>指定の設計パラメータインスタンスと同等の設計パラメータを生成します。</summary>
        /// <param name="d">複製対象の設計パラメータインスタンス。</param>
        protected ParameterData(ParameterData d)
        {
            this.align = d.align;
            this.x = d.x;
            this.y = d.y;
            this.fieldWidth = d.fieldWidth;
            this.tabIndex = d.tabIndex;
        }

        /// <summary>当インスタンスと同等の設計パラメータを複製します。</summary>
        /// <returns>複製された設計パラメータのインスタンス。</returns>
        public ParameterData Clone()
        {
            // Clone copies the fields through the protected constructor. All five are value types,
            // so the copy shares no state with its source.
            return new ParameterData(this);
        }

        /// <summary>設計パラメータのデータを試験項目パラメータに適用します。</summary>
        /// <param name="target">適用対象の試験項目パラメータ。</param>
        public void Flush(IParameter target)
        {
            // Each Flush replaces the alignment values with new integral objects, so a left of
            // 12.7 read by the constructor is written back as 12.
            target.Alignment.Pivot = this.align ? ParameterAlignmentPivot.RightOrBottom : ParameterAlignmentPivot.LeftOrTop;
            target.Alignment.Left = new IntegralQualifiedDouble(this.x);
            target.Alignment.Top = new IntegralQualifiedDouble(this.y);
            target.Alignment.Width = new IntegralQualifiedDouble(this.fieldWidth);
        }
    }
}
