using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {

    /// <summary>
    /// Represents the managed layer for draggging sprites.
    /// </summary>
    /// <remarks>
    /// This class manages information of dragging sprites operation.
    /// For example, this class has information of drag initial point, indicates "border target" in rendering, execute to move dragging object.
    /// </remarks>
    public class MaskedSpriteDraggingLayer : IRenderableLayer, IMouseProcessableLayer, IAutoScrollProcessableLayer {

      // Renderring helpers
      private static float[] dashPattern = new float[2] { 1.0f, 1.0f };

      private IMaskedSpriteHost host;
      private IMaskedSpriteSelector selector;
      private ISnapper snapper;

      // Internal rendering state.
      private bool reRendering;

      // Mouse dragging state.
      private bool mouseTracking;
      private Point beforePosition;
      private Rectangle boundingBox;
      private List<ITransactionalMaskedSprite> dragTargets;

      /// <summary>
      /// Intializes masked sprite draging layer instance.
      /// </summary>
      /// <param name="host">The interface to provide host for masked sprite objects.</param>
      /// <param name="snapper">The snapper object that will fix the position of dragging sprites.</param>
      /// <param name="selector">Providers the source of dragging sprites.</param>
      public MaskedSpriteDraggingLayer(IMaskedSpriteHost host, ISnapper snapper, IMaskedSpriteSelector selector) {
        if (host == null || snapper == null || selector == null) {
          throw new System.ArgumentNullException();
        }
        this.host = host;
        this.selector = selector;
        this.snapper = snapper;
        this.reRendering = true;
        this.mouseTracking = false;
        this.beforePosition = new Point();
        this.boundingBox = new Rectangle();
        this.dragTargets = new List<ITransactionalMaskedSprite>();
      }

      /// <summary>
      /// Called by parent tree in order to whether this layer should be rendered or not.
      /// </summary>
      /// <param name="clip">The clipping rectangle sprite will be rendered.</param>
      /// <returns>If object's state is changed, return true, so IRenderableLayer.
      /// Render is called after this method return. otherwise, retunt false.</returns>
      public bool IsRender(Rectangle clip) {
        // The clip is ignored; this layer redraws only after its own drag state changed.
        return this.reRendering;
      }

      /// <summary>
      /// If layer is changed, called by parent once.
      /// This method actually renders graphics.
      /// </summary>
      /// <param name="graphics">The drawing container that the sprites will be rendered.</param>
      /// <param name="clip">The clipping region of the images.</param>
      public void Render(System.Drawing.Graphics graphics, System.Drawing.Rectangle clip) {
        // The flag is cleared before the early return, so an idle layer does not keep asking to
        // render.
        this.reRendering = false;

        if (this.mouseTracking == false) {
          return;
        }

        Point start = Invert(clip.Location);
        using (Pen pen = new Pen(Color.Black)) {
          foreach (ITransactionalMaskedSprite dragTarget in this.dragTargets) {
            // Anchor point means, points the primary anchor of dragging point.
            int anchor = dragTarget.Left - dragTarget.Location.X;
            // Calculate old size.
            Size size = new Size(dragTarget.Right - dragTarget.Left, dragTarget.Bottom - dragTarget.Top);
            // Calculate render offset.
            Point offset = this.snapper.GetSnapPoint(dragTarget);
            // Draw bounding box.
            pen.DashStyle = DashStyle.Solid;
            graphics.DrawRectangle(pen, new Rectangle(start.X + offset.X, start.Y + offset.Y, size.Width, size.Height));
            // Draw anchor point.
            if (anchor != 0) {
              pen.DashStyle = DashStyle.Custom;
              pen.DashPattern = dashPattern;
              // The dashed box widens to the left by the anchor amount so it covers from the
              // sprite's Left edge to its Location.
              graphics.DrawRectangle(pen, new Rectangle(start.X + offset.X - anchor, start.Y + offset.Y, size.Width + anchor, size.Height));
            }
          }
        }
      }

      /// <summary>
      /// Called by mouse processor, this method processes mouse tracking message.
      /// </summary>
      /// <param name="message">Message of mouse tracking that coordinates value should be based on DisplayRectangle.</param>
      /// <returns>If tracking is consumed, return true, otherwise return false.</returns>
      bool IMouseProcessableLayer.Process(MouseTrackingMessage message) {
        switch (message.Tracking) {
          case MouseTracking.DragBegin:
            return this.BeginDrag(message.Position);
          case MouseTracking.DragMove:
            return this.MoveDrag(message.Position);
          case MouseTracking.DragEnd:
            return this.EndDrag(message.Position);
          case MouseTracking.Cancel:
            return this.CancelDrag();
          default:
            return false;
        }
      }

      /// <summary>
      /// Calculate the shift of drag if mouse is on the border of view port.
      /// </summary>
      /// <param name="viewPortRectangle">Represents Scopable.ViewPortRectangle.</param>
      /// <param name="viewSize">Represents view port size. "ViewPortRectangle.Size" means this size.</param>
      /// <param name="mousePosition">Represents last coorinates of mouse. "Position" of MouseTrackingMessage means this.</param>
      /// <returns>Returns the delta shift of auto scroll.</returns>
      Point IAutoScrollProcessableLayer.Process(Rectangle viewPortRectangle, Size viewSize, Point mousePosition) {
        if (this.mouseTracking) {
          // Calculate target bounding box.
          Rectangle boundingBox = this.boundingBox;
          // Projects the padded box to the current mouse without changing stored state, to test
          // against the view port edges.
          boundingBox.Location = new Point(boundingBox.Location.X - (this.beforePosition.X - mousePosition.X), boundingBox.Location.Y - (this.beforePosition.Y - mousePosition.Y));

          // Calculate x of point of shift
          int x = 0;
          // Touching an edge counts; a negative x or y scrolls left or up, a positive one right or
          // down.
          if (boundingBox.X <= viewPortRectangle.X) {
            x = boundingBox.X - viewPortRectangle.X;
          }
          else if (boundingBox.Right >= viewPortRectangle.Right) {
            x = boundingBox.Right - viewPortRectangle.Right;
          }

          // Calculate y of point of shift
          int y = 0;
          if (boundingBox.Y <= viewPortRectangle.Y) {
            y = boundingBox.Y - viewPortRectangle.Y;
          }
          else if (boundingBox.Bottom >= viewPortRectangle.Bottom) {
            y = boundingBox.Bottom - viewPortRectangle.Bottom;
          }

          // Sprites are moved only when a scroll is due, so the drag keeps up with the scrolled
          // view.
          if (x != 0 || y != 0) {
            // If we need auto scroll, update drag to auto scroll point.
            this.UpdateDragTragets(mousePosition);
          }

          // Return pair of delta value of the shift.
          return new Point(x, y);
        }
        return Point.Empty;
      }

      private bool BeginDrag(Point position) {
        // Drag starts only on a sprite that is already selected; other clicks are left to other
        // layers.
        IMaskedSprite target = this.host.Get(position);
        if (target != null && this.selector.IsSelected(target)) {
          this.mouseTracking = true;
          this.beforePosition = position;
          this.boundingBox = CreateDragBoundingBox(target.Bounds);
          // All selected sprites are dragged, not just the one under the mouse.
          this.dragTargets.AddRange(this.host.CreateTransactional(this.selector.Selections));
          return true;
        }
        return false;
      }

      private bool MoveDrag(Point position) {
        if (this.mouseTracking) {
          this.UpdateDragTragets(position);
          return true;
        }
        return false;
      }

      private void UpdateDragTragets(Point position) {
        this.reRendering = true;
        // Calculate delta offset from mouse position.
        Point delta = new Point(this.beforePosition.X - position.X, this.beforePosition.Y - position.Y);
        this.beforePosition = position;
        // Move bounding box locastion.
        this.boundingBox.Location = new Point(this.boundingBox.Location.X - delta.X, this.boundingBox.Location.Y - delta.Y);
        // Move sprites locastion.
        foreach (ITransactionalMaskedSprite target in this.dragTargets) {
          target.Location = new Point(target.Location.X - delta.X, target.Location.Y - delta.Y);
        }
      }

      private bool EndDrag(Point position) {
        if (this.mouseTracking) {
          this.reRendering = true;
          this.mouseTracking = false;
          // Calculate delta offset from mouse position.
          Point delta = new Point(this.beforePosition.X - position.X, this.beforePosition.Y - position.Y);
          this.beforePosition = new Point();
          this.boundingBox = new Rectangle();
          // Move sprites locastion.
          foreach (ITransactionalMaskedSprite target in this.dragTargets) {
            target.Location = new Point(target.Location.X - delta.X, target.Location.Y - delta.Y);
          }
          // Fix target sprite locations by snaper.
          ITransactionalMaskedSprite[] targets = this.dragTargets.ToArray();
          // Snapping happens only on drop; while dragging the sprites move freely.
          this.snapper.Snap(targets);
          // Save sprites.
          this.host.Commit(targets);
          // Clear drag targets.
          this.dragTargets.Clear();
          return true;
        }
        return false;
      }

      private bool CancelDrag() {
        if (this.mouseTracking) {
          this.reRendering = true;
          this.mouseTracking = false;
          this.beforePosition = new Point();
          this.boundingBox = new Rectangle();
          // Nothing is committed, so the sprites in the host keep their positions from before the
          // drag.
          this.dragTargets.Clear();
          return true;
        }
        return false;
      }

      private static Rectangle CreateDragBoundingBox(Rectangle bounds) {
        // Example: a 100x20 sprite at 50,50 gives a 120x40 box at 40,40, so auto-scroll begins 10
        // pixels before the sprite reaches the edge.
        bounds.Inflate(10, 10);
        return bounds;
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
      /// <returns>If size of rectangle is correct, return true. otherwise, return false.</returns>
      private static bool IsCorrectRectangle(Rectangle target) {
        if (target.Width < 1 || target.Height < 1) {
          return false;
        }
        return true;
      }

      private static void Fallback(Object sender, EventArgs args) {
      }
    }
  }
