/*
 * Collects layers into three ordered lists (rendering, mouse processing and auto-scroll) and hands
 * each back as an array in push order. A layer that implements several of these interfaces has to
 * be pushed into each list separately. A renderable layer that is also an IRootRenderableLayer
 * becomes the root, whose Bounds the stack reports as its rendering bounds.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {
    public class LayerStack {

      private IRootRenderableLayer rootRenderable;
      private List<IRenderableLayer> renderables;
      private List<IMouseProcessableLayer> mouseProcessables;
      private List<IAutoScrollProcessableLayer> autoScrollProcessables;

      public LayerStack() {
        this.rootRenderable = null;
        this.renderables = new List<IRenderableLayer>();
        this.mouseProcessables = new List<IMouseProcessableLayer>();
        this.autoScrollProcessables = new List<IAutoScrollProcessableLayer>();
      }

      /// <summary>
      /// Requires that a root layer has been pushed; until then rootRenderable is null and reading
      /// this property throws a NullReferenceException.
      /// </summary>
      public Rectangle RenderingBounds {
        get { return this.rootRenderable.Bounds; }
      }

      public void PushRenderable(IRenderableLayer layer) {
        if (layer == null) {
          throw new System.ArgumentNullException();
        }
        // A later root replaces an earlier one as the bounds source, but both stay in the
        // renderable list.
        IRootRenderableLayer root = layer as IRootRenderableLayer;
        if (root != null) {
          this.rootRenderable = root;
        }
        this.renderables.Add(layer);
      }

      public void PushMouseProcessable(IMouseProcessableLayer layer) {
        if (layer == null) {
          throw new System.ArgumentNullException();
        }
        this.mouseProcessables.Add(layer);
      }

      public void PushAutoScrollProcessable(IAutoScrollProcessableLayer layer) {
        if (layer == null) {
          throw new System.ArgumentNullException();
        }
        this.autoScrollProcessables.Add(layer);
      }

      /// <summary>
      /// Each call returns a new array, so changes to it do not affect the stack.
      /// </summary>
      public IRenderableLayer[] ToRenderableArray() {
        return this.renderables.ToArray();
      }

      public IMouseProcessableLayer[] ToMouseProcessableArray() {
        return this.mouseProcessables.ToArray();
      }

      public IAutoScrollProcessableLayer[] ToAutoScrollProcessableArray() {
        return this.autoScrollProcessables.ToArray();
      }
    }
  }
