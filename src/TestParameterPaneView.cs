/*
 * Drives interactive editing of a parameter pane. It starts a host around the pane UI, then builds
 * on that host a selector, layout commands, a stack of drawing and input layers, and property and
 * undo coordinators. Rendering, arrow keys, mouse messages and auto-scroll requests are passed on
 * to the layers or commands. Changes reported by the UI, host, undo coordinator and command
 * service are re-raised as SizeChanged or ImageChanged, so a viewer can resize or repaint.
 * Fallback handlers keep both events non-null when raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {
  public class TestParameterPaneView: IVirtualView, IDisposable {
    private TestParameterPaneUI ui;
    private TestParameterPaneHost host;
    private TestParameterPaneSelector selector;
    private Color backColor;
    private LayoutCommandSet commander;
    private LayoutCommandService commandService;
    private LayerStack layerStack;
    private PropertyCoordinator propertyCoord;
    private UndoCoordinator undoCoord;
    #region Event
    private event EventHandler onSizeChanged;
    private event EventHandler onImageChanged;
    #endregion Event

    public TestParameterPaneView(TestParameterPaneUI ui, PropertyUI propertyUI) {
      if (ui == null || propertyUI == null) {
        throw new ArgumentNullException();
      }
      this.ui = ui;
      this.ui.SizeChanged += ui_SizeChanged;
      host = new TestParameterPaneHost(this.ui);
      // The host is started before anything else is built on it and before its Changed event is
      // hooked.
      host.StartUp();
      host.Changed += host_Changed;
      selector = new TestParameterPaneSelector(host);
      backColor = new Agilent.B1500.GuiModels.FieldSetTraits().BackColor;
      commander = new LayoutCommandSet(host, selector);
      commandService = new LayoutCommandService();
      commandService.AddRange(commander.Commands);
      // The service holds the command set's commands, and its CommandInvoked event is turned into
      // ImageChanged by the listener below.
      commandService.CommandInvoked += commandService_CommandInvoked;
      layerStack = BuildLayerStack(host, selector);
      propertyCoord = new PropertyCoordinator(host, selector, propertyUI);
      undoCoord = new UndoCoordinator(host, selector);
      undoCoord.Undone += undoCoord_Undone;
      undoCoord.Redone += undoCoord_Redone;
      onSizeChanged += Fallback;
      onImageChanged += Fallback;
    }

    #region Event
    public event EventHandler SizeChanged {
      add {
        onSizeChanged += value;
      }
      remove {
        onSizeChanged -= value;
      }
    }

    public event EventHandler ImageChanged {
      add {
        onImageChanged += value;
      }
      remove {
        onImageChanged -= value;
      }
    }
    #endregion Event

    public Size Size {
      get {
        return ui.Size;
      }
    }

    public Size Unit {
      get {
        return new Size(1, 1);
      }
    }

    public Color BackColor {
      get {
        return backColor;
      }
    }

    public LayoutCommandService Command {
      get {
        return commandService;
      }
    }

    public IUndoCoordinator Undo {
      get {
        return undoCoord;
      }
    }

    #region IDispose
    public void Dispose() {
      undoCoord = null;
      propertyCoord.Dispose();
      layerStack = null;
      commandService = null;
      commander = null;
      selector = null;
      host.Changed -= host_Changed;
      host.Dispose();
      host = null;
      ui.SizeChanged -= ui_SizeChanged;
      // Render and the input methods read fields set to null above, so the view cannot be reused
      // after Dispose.
      ui = null;
    }
    #endregion IDispose

    /// <summary>
    /// Skips drawing unless forced or some layer reports that the visible part of the clip needs
    /// rendering; an empty clip, as from a view port shrunk below its scroll bars, draws nothing.
    /// </summary>
    public void Render(Graphics graphics, Rectangle clipRectangle, bool force) {
      var renderableLayers = layerStack.ToRenderableArray();
      // Example: a 100 x 50 clip against rendering bounds of 80 x 200 at the origin gives an 80 x
      // 50 target. Layers are asked about, and drawn for, only that part.
      var clipTarget = Rectangle.Intersect(layerStack.RenderingBounds, clipRectangle);
      var isRendering = force;
      if (!isRendering) {
        foreach (var renderableLayer in renderableLayers) {
          // One layer asking to render is enough; the remaining layers are not queried.
          if (renderableLayer.IsRender(clipTarget)) {
            isRendering = true;
            break;
          }
        }
      }
      if (isRendering && clipRectangle.Width > 0 && clipRectangle.Height > 0) {
        // Layers draw into an off-screen bitmap the size of the whole clip, which is then copied
        // onto graphics at 0, 0 in one step.
        using (var image = new Bitmap(clipRectangle.Width, clipRectangle.Height)) {
          using (var imageGraphics = Graphics.FromImage(image)) {
            imageGraphics.Clear(backColor);
            // The region sits at the bitmap origin with the target's size, so any part of the clip
            // beyond the rendering bounds keeps the back colour.
            imageGraphics.Clip = new Region(new Rectangle(Point.Empty, clipTarget.Size));
            foreach (var renderableLayer in renderableLayers) {
              renderableLayer.Render(imageGraphics, clipTarget);
            }
          }
          graphics.DrawImage(image, 0, 0);
        }
      }
    }

    public void ProcessKeyMessage(KeyTrackingMessage message) {
      // Only the four arrow keys are mapped, each to a move command; every other key is ignored.
      switch (message.Keys) {
        case Keys.Up  : commandService.InvokeCommand(LayoutCommands.KeyMoveUp   ); break;
        case Keys.Down: commandService.InvokeCommand(LayoutCommands.KeyMoveDown ); break;
        case Keys.Left: commandService.InvokeCommand(LayoutCommands.KeyMoveLeft ); break;
        case Keys.Right: commandService.InvokeCommand(LayoutCommands.KeyMoveRight); break;
      }
    }

    public void ProcessMouseMessage(MouseTrackingMessage message) {
      var mouseProcessables = layerStack.ToMouseProcessableArray();
      foreach (var mouseProcessable in mouseProcessables) {
        // The first layer whose Process returns true consumes the message, and later layers never
        // see it.
        if (mouseProcessable.Process(message)) {
          break;
        }
      }
    }

    public Point ProcessAutoScroll(Rectangle viewPortRectangle, Point mousePosition) {
      var result = Point.Empty;
      var autoScrollProcessables = layerStack.ToAutoScrollProcessableArray();
      foreach (var autoScrollProcessable in autoScrollProcessables) {
        // Each layer gets the view port, the pane size and the mouse position. The first non-empty
        // offset wins, and Point.Empty means no scroll.
        result = autoScrollProcessable.Process(viewPortRectangle, Size, mousePosition);
        if (result != Point.Empty) {
          return result;
        }
      }
      return result;
    }

    #region Listener
    private void ui_SizeChanged(object sender, EventArgs args) {
      onSizeChanged(this, EventArgs.Empty);
    }

    private void host_Changed(object sender, EventArgs args) {
      // Host changes, undo, redo and command invocations all become ImageChanged, so a listener
      // repaints after each one.
      onImageChanged(this, EventArgs.Empty);
    }

    private void undoCoord_Undone(object sender, EventArgs args) {
      onImageChanged(this, EventArgs.Empty);
    }

    private void undoCoord_Redone(object sender, EventArgs args) {
      onImageChanged(this, EventArgs.Empty);
    }

    private void commandService_CommandInvoked(object sender, EventArgs args) {
      onImageChanged(this, EventArgs.Empty);
    }
    #endregion Listener

    #region Static Method.BuildStackList
    private static LayerStack BuildLayerStack(TestParameterPaneHost host, TestParameterPaneSelector selector) {
      var layerStack = new LayerStack();
      var backgroundLayer = new BackgroundLayer(host);
      var snapLayer = new SnapLayer(host.Snapper);
      var maskedSpriteLayer = new MaskedSpriteLayer(host);
      var maskedSpriteSelectionLayer = new MaskedSpriteSelectionLayer(host, selector);
      var maskedSpriteDraggingLayer = new MaskedSpriteDraggingLayer(host, host.Snapper, selector);
      var backgroundSelectionLayer = new BackgroundSelectionLayer(host, selector);
      // Renderable layers are pushed from the background first to background selection last. The
      // dragging layer and both selection layers also handle the mouse, and dragging plus
      // background selection handle auto-scroll. The snap and dragging layers share the host's
      // Snapper.
      layerStack.PushRenderable(backgroundLayer);
      layerStack.PushRenderable(snapLayer);
      layerStack.PushRenderable(maskedSpriteLayer);
      layerStack.PushRenderable(maskedSpriteSelectionLayer);
      layerStack.PushRenderable(maskedSpriteDraggingLayer);
      layerStack.PushRenderable(backgroundSelectionLayer);
      layerStack.PushMouseProcessable(maskedSpriteDraggingLayer);
      layerStack.PushMouseProcessable(maskedSpriteSelectionLayer);
      layerStack.PushMouseProcessable(backgroundSelectionLayer);
      layerStack.PushAutoScrollProcessable(maskedSpriteDraggingLayer);
      layerStack.PushAutoScrollProcessable(backgroundSelectionLayer);
      return layerStack;
    }
    #endregion Static Method.BuildStackList

    private static void Fallback(object sender, EventArgs args) { }
  }
}
