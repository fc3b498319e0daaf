using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// 背景を提供します。
    /// </summary>
    public interface IBackground : IBrowsableProvider
    {
        /// <summary>
        /// 配置位置と大きさを表す Rectangle を取得します。
        /// </summary>
        Rectangle Bounds { get; }

        /// <summary>
        /// 背景に登録されているスプライトの配列を返します。
        /// </summary>
        IMaskedSprite[] Sprites { get; }

        /// <summary>
        /// 指定した矩形にレンダリングしたビットマップを返します。
        /// </summary>
        /// <param name="clip">レンダリング領域を表す矩形を指定。</param>
        /// <returns>指定した矩形にレンダリングしたビットマップを表す Bitmap。</returns>
        Bitmap Render(Rectangle clip);

        /// <summary>
        /// Returns an editable copy of the background, so its size can change before a commit.
        /// </summary>
        ITransactionalBackground CreateTransactional();
    }
}
