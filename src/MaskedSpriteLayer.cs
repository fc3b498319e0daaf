using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {

    /// <summary>
    /// Represents render layer which has masked sprites.
    /// </summary>
    /// <remarks>
    /// MaskedSpriteLayer has intelligence to render itself and caching rendered image to make it render needed portion of mask sprites.
    /// This object want to be deeply immutable but it has cache of render image and re-rendering state changed by Render method.
    /// </remarks>
    public class MaskedSpriteLayer : IRenderableLayer {

      private IMaskedSpriteHost host;

      private Bitmap maskImageCache;

      private Bitmap colorImageCache;

      private bool reRendering;

      private Rectangle beforeClip;

      /// <summary>
      /// Intializes masked sprite layer instance.
      /// </summary>
      /// <param name="host">The interface to provide host for masked sprite objects.</param>
      public MaskedSpriteLayer(IMaskedSpriteHost host) {
        if (host == null) {
          throw new System.ArgumentNullException();
        }
        this.host = host;
        this.host.Changed += host_Changed;
        // 1x1 placeholders let Render dispose the caches unconditionally on the first real draw.
        this.maskImageCache = new Bitmap(1, 1);
        this.colorImageCache = new Bitmap(1, 1);
        // Forces a full draw on the first Render.
        this.reRendering = true;
        this.beforeClip = new Rectangle();
      }

      /// <summary>
      /// Gets whether the next rendering needed or not.
      /// </summary>
      /// <param name="clip">The clipping rectangle sprite will be rendered.</param>
      /// <returns>
      /// If rendering is needed, return true.
      /// If rendering is not needed, return false.
      /// </returns>
      /// <remarks>If you call Render without calling this method, Render judges whether rendering is necessary.</remarks>
      public bool IsRender(Rectangle clip) {
        return this.IsRenderingNeed(clip);
      }

      /// <summary>
      /// Renders the masked sprite layer.
      /// </summary>
      /// <param name="graphics">The drawing container that the sprites will be rendered.</param>
      /// <param name="clip">The clipping region of the images.</param>
      public void Render(Graphics graphics, Rectangle clip) {
        // An empty clip has no buffer to draw into, so a pending redraw waits for a real one.
        if (this.IsRenderingNeed(clip) && IsCorrectRectangle(clip)) {
          // Create buffer
          this.maskImageCache.Dispose();
          // The buffers match the clip size; sprites are shifted by the negated clip origin so the
          // clip's top-left lands at 0,0.
          this.maskImageCache = new Bitmap(clip.Width, clip.Height);
          this.colorImageCache.Dispose();
          this.colorImageCache = new Bitmap(clip.Width, clip.Height);

          // Calculate render offset.
          Point start = Invert(clip.Location);
          using (Graphics maskGraphics = Graphics.FromImage(this.maskImageCache)) {
            using (Graphics colorGraphics = Graphics.FromImage(this.colorImageCache)) {
              foreach (IMaskedSprite sprite in this.host.Clip(clip)) {
                Point location = new Point(start.X + sprite.Location.X, start.Y + sprite.Location.Y);
                maskGraphics.DrawImage(sprite.RenderMask(clip), location);
                colorGraphics.DrawImage(sprite.Render(clip), location);
              }
            }
          }
          // Black mask areas and white colour areas become transparent so both layers can overlay
          // what lies beneath.
          this.maskImageCache.MakeTransparent(Color.Black);
          this.colorImageCache.MakeTransparent(Color.White);
        }

        // Set after every Render, so a draw skipped for an unchanged clip still clears the pending
        // flag only after a redraw.
        this.reRendering = false;
        this.beforeClip = clip;

        // Both cached images are drawn at 0,0 on every call, even when nothing was re-rendered.
        graphics.DrawImage(this.maskImageCache, 0, 0);
        graphics.DrawImage(this.colorImageCache, 0, 0);
      }

      private bool IsRenderingNeed(Rectangle clip) {
        // An empty or negative clip never triggers a redraw by itself, only a host change does.
        return this.reRendering || (IsCorrectRectangle(clip) && !this.beforeClip.Equals(clip));
      }

      /// <summary>
      /// Any host change invalidates the whole cache; the next Render rebuilds it.
      /// </summary>
      private void host_Changed(object sender, System.EventArgs args) {
        this.reRendering = true;
      }

      /// <summary>
      /// Inverts the specified point. For offset rendering.
      /// </summary>
      /// <param name="target">The source point to invert.</param>
      /// <returns>The inverted point.</returns>
      private static Point Invert(Point target) {
        return new Point(-target.X, -target.Y);
      }

      /// <summary>
      /// Calcuates whether the specified rectangle is correct.
      /// </summary>
      /// <param name="target">The target rectangle to check.</param>
      /// <returns>If size of rectangle is correct, return true. Otherwise, return false.</returns>
      private static bool IsCorrectRectangle(Rectangle target) {
        if (target.Width < 1 || target.Height < 1) {
          return false;
        }
        return true;
      }
    }
  }
