using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// レイヤーに矩形の描画バッファを操作するためのメソッドを提供します。
    /// </summary>
    public interface IRootRenderableLayer : IRenderableLayer
    {
        #region Properties

        /// <summary>
        /// レイヤーの範囲を表す Rectangle を取得します。
        /// </summary>
        Rectangle Bounds { get; }

        #endregion
    }
}
