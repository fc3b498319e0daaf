/*
 * Pairs a colour bitmap with a mask bitmap and owns both, so disposing the pair disposes the two
 * bitmaps. ParameterUI keeps one as a cache and hands out its Color and Mask bitmaps when it
 * renders.
 */
using System;
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
    /// <summary>色付き背景付きマスク付きスプライト画像を表します。</summary>
    public class MaskedSpriteImage : IDisposable
    {
        private Bitmap colorImage;
        private Bitmap maskImage;

        /// <summary>指定の画像でスプライトを生成します。</summary>
        /// <param name="whiteBackImage">白背景のビットマップ。</param>
        /// <param name="whiteMaskImage">マスク形状をデザインした白背景のビットマップ。<paramref name="whiteBackImage"/>と同じ大きさであること。</param>
        public MaskedSpriteImage(Bitmap whiteBackImage, Bitmap whiteMaskImage)
        {
            if (whiteBackImage == null || whiteMaskImage == null) {
                throw new ArgumentNullException();
            }
            // The bitmaps are stored as given, not copied. The caller hands over ownership,
            // because Dispose releases them.
            this.colorImage = whiteBackImage;
            this.maskImage = whiteMaskImage;
        }

        /// <summary>色付きビットマップを取得します。</summary>
        public Bitmap Color
        {
            get { return this.colorImage; }
        }
        
        /// <summary>マスクのビットマップを取得します。</summary>
        public Bitmap Mask
        {
            get { return this.maskImage; }
        }

        /// <summary>オブジェクトが使用しているリソースを解放します。</summary>
        public void Dispose()
        {
            this.colorImage.Dispose();
            this.colorImage = null;
            this.maskImage.Dispose();
            this.maskImage = null;
        }
    }
}
