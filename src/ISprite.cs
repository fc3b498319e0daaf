using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// スプライトを提供します。
    /// </summary>
    public interface ISprite : IBrowsableProvider, ISnap
    {
        /// <summary>
        /// スプライトの位置を表す Point を取得または設定します。
        /// </summary>
        Point Location { get; set; }

        /// <summary>
        /// スプライトの配置位置と大きさを表す Rectangle を取得します。
        /// </summary>
        Rectangle Bounds { get; }

        /// <summary>
        /// 指定した矩形にレンダリングしたスプライトのビットマップを返します。
        /// </summary>
        /// <param name="clip">レンダリング領域を表す矩形を指定。</param>
        /// <returns>指定した矩形にレンダリングしたスプライトのビットマップを表す Bitmap。</returns>
        Bitmap Render(Rectangle clip);
    }
}
