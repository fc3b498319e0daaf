using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// レイヤーに矩形の描画バッファを操作するためのメソッドを提供します。
    /// </summary>
    public interface IRenderableLayer: ILayer
    {
        /// <summary>
        /// 矩形と交差するか否かを返します。
        /// </summary>
        /// <param name="clip">矩形が交差するか否かを調べる対象の矩形を表す Rectangle。</param>
        /// <returns>矩形と交差した場合は true そうでない場合は false。</returns>
        bool IsRender(Rectangle clip);

        /// <summary>
        /// 指定した矩形を描画します。
        /// </summary>
        /// <param name="graphics">描画対象を表す Graphics。</param>
        /// <param name="clip">描画対象の矩形を表す Rectangle。</param>
        void Render(Graphics graphics, Rectangle clip);
    }
}
