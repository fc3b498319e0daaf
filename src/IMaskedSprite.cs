/*
 * Combines a sprite with snap coordinates and browsable creation, and adds two things: a mask
 * bitmap rendered for a clip rectangle, and a factory for a transactional counterpart.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>
    /// マスク付きスプライトを提供します。
    /// </summary>
    public interface IMaskedSprite : ISprite, IBrowsableProvider, ISnap
    {
        /// <summary>
        /// 指定した矩形にレンダリングしたスプライトのマスクを表すビットマップを返します。
        /// </summary>
        /// <param name="clip">レンダリング領域を表す矩形を指定。</param>
        /// <returns>指定した矩形にレンダリングしたスプライトのマスクを表す Bitmap。</returns>
        Bitmap RenderMask(Rectangle clip);

        ITransactionalMaskedSprite CreateTransactional();
    }
}
