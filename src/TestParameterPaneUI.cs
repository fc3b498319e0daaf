/*
 * Keeps the size, background bitmap, back colour and parameter sprites of a design pane, and
 * renders its background for a requested clip. ClientRectangle works out the size: an explicitly
 * set size wins; otherwise the default area is grown to cover the background size and every added
 * sprite's bounds, clamped to 4000 x 4000. TransactionalTestParameterUI edits a pending size that
 * reaches the pane only on Commit. Memento snapshots the size plus each sprite's restorable state.
 * SizeChanged fires only when a change actually alters the stored size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using Agilent.B1500.GuiModels;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {
  public class TestParameterPaneUI: IBackground, IBrowsableProvider, IRestorableStateProvider, IDisposable {
    /// <summary>
    /// The Validate helpers use these bounds, so a validated size lies between 1 x 1 and 4000 x
    /// 4000.
    /// </summary>
    private static readonly Rectangle minimum = new Rectangle(0, 0, 1, 1);
    private static readonly Rectangle maximum = new Rectangle(0, 0, 4000, 4000);
    private static readonly Rectangle defaultClient = new Rectangle(0, 0, 658, 382);

    #region ClientRectangle
    private class ClientRectangle {
      #region Field
      /// <summary>
      /// Explicit size, left as Rectangle.Empty until one is set. Validate never returns an empty
      /// rectangle, so after SetSize the explicit size always beats union.
      /// </summary>
      private Rectangle client;
      private Rectangle union;
      #endregion Field

      public ClientRectangle() {
        client = Rectangle.Empty;
        union = new Rectangle();
      }

      public ClientRectangle(Size clientSize) {
        client = Rectangle.Empty;
        // The background image size seeds union, so an image larger than 658 x 382 grows the
        // automatic size to match it.
        union = Validate(new Rectangle(Rectangle.Empty.Location, clientSize));
      }

      public Rectangle Client {
        get {
          return GetClientRectangle();
        }
      }

      public Size Size {
        get {
          return GetClientRectangle().Size;
        }
        set {
          SetSize(value);
        }
      }

      public void Union(Rectangle rectangle) {
        // Anything outside 0..4000 on either axis is cut off. Example: bounds at (600, 300) of
        // size 200 x 200 extend a 658 x 382 union to 800 x 500.
        union = Rectangle.Union(Rectangle.Intersect(Rectangle.Union(union, rectangle), maximum), client);
      }

      /// <summary>
      /// An explicit size wins. Without one, a union that sticks out of the default area is
      /// returned grown to cover it; otherwise the default 658 x 382 applies.
      /// </summary>
      private Rectangle GetClientRectangle() {
        if (client != Rectangle.Empty) {
          return client;
        }
        if (!defaultClient.Contains(union)) {
          // Each axis keeps the larger extent. A 700 x 300 union is not contained in the default
          // area, so the result is 700 x 382.
          return Rectangle.Union(union, defaultClient);
        } else {
          return defaultClient;
        }
      }

      private void SetSize(Size value) {
        client = Validate(new Rectangle(Rectangle.Empty.Location, value));
      }

      #region Static Methods
      /// <summary>
      /// Each dimension is clamped on its own, so 0 x 5000 becomes 1 x 4000.
      /// </summary>
      public static Size Validate(Size value) {
        if (value.Width < minimum.Size.Width) {
          value.Width = minimum.Size.Width;
        } else if (value.Width > maximum.Size.Width) {
          value.Width = maximum.Size.Width;
        }
        if (value.Height < minimum.Size.Height) {
          value.Height = minimum.Size.Height;
        } else if (value.Height > maximum.Size.Height) {
          value.Height = maximum.Size.Height;
        }
        return value;
      }

      private static Rectangle Validate(Rectangle value) {
        // Intersecting with maximum and then uniting with minimum keeps the result anchored at the
        // origin and at least 1 x 1. A 0 x 0 request comes back as 1 x 1.
        return Rectangle.Union(Rectangle.Intersect(value, maximum), minimum);
      }
      #endregion Static Methods
    }
    #endregion ClientRectangle

    #region TransactionalTestParameterUI
    /// <summary>
    /// Pending-edit wrapper handed out for property browsing and background editing. It copies the
    /// pane size when created and writes it back only on Commit.
    /// </summary>
    private class TransactionalTestParameterUI: ITransactionalBackground, IBrowsable, ITransactional {
      private TestParameterPaneUI target;
      private Size size;
      private bool modified;

      public TransactionalTestParameterUI(TestParameterPaneUI target) {
        if (target == null) {
          throw new ArgumentNullException();
        }
        this.target = target;
        this.size = target.clientRectangle.Size;
        this.modified = false;
      }

      public Size Size {
        get {
          return size;
        }
        set {
          SetSize(value);
        }
      }

      [Browsable(false)]
      public bool Modified {
        get {
          return modified;
        }
      }

      public void Update() {
        // Re-reads the pane, so the pending size and the Modified flag start fresh after changes
        // made elsewhere.
        size = target.clientRectangle.Size;
        modified = false;
      }

      public void Commit() {
        // Goes through the pane's SetSize, so SizeChanged fires only if the stored size actually
        // differs.
        target.SetSize(size);
      }

      private void SetSize(Size value) {
        var size = ClientRectangle.Validate(value);
        // Modified compares against the pane, so setting the same value twice keeps it.
        modified = !target.clientRectangle.Size.Equals(size);
        this.size = size;
      }
    }
    #endregion TransactionalTestParameterUI

    #region Memento
    /// <summary>
    /// Captures the size and a restorable state from each sprite present when it is made. Restore
    /// reapplies the size through SetSize first, then the sprite states.
    /// </summary>
    private class Memento: IRestorableState {
      private TestParameterPaneUI target;
      private Size size;
      private List<IRestorableState> paramUIs;

      public Memento(TestParameterPaneUI target) {
        if (target == null) {
          throw new ArgumentNullException();
        }
        this.target = target;
        size = this.target.clientRectangle.Size;
        paramUIs = new List<IRestorableState>();
        foreach (var paramUI in this.target.paramUIs) {
          paramUIs.Add(paramUI.CreateRestorable());
        }
      }

      public void Restore() {
        target.SetSize(size);
        foreach (var paramUI in paramUIs) {
          paramUI.Restore();
        }
      }
    }
    #endregion Memento

    private Bitmap image;
    private Bitmap backgroundImage;
    private Color backColor;
    private ClientRectangle clientRectangle;
    private List<ParameterUI> paramUIs;
    #region Event
    private event EventHandler onSizeChanged;
    #endregion Event

    public TestParameterPaneUI(Bitmap backgroundImage) {
      // A 1 x 1 placeholder, so Render has a bitmap to return or dispose before the first real
      // render.
      image = new Bitmap(1, 1);
      this.backgroundImage = backgroundImage;
      if (this.backgroundImage != null) {
        // White pixels of the supplied bitmap are made transparent in place. The pane disposes
        // this bitmap in Dispose.
        this.backgroundImage.MakeTransparent(Color.White);
      }
      backColor = new FieldSetTraits().BackColor;
      clientRectangle = this.backgroundImage != null ? new ClientRectangle(this.backgroundImage.Size) : new ClientRectangle();
      paramUIs = new List<ParameterUI>();
      // The no-op handler keeps onSizeChanged non-null, so SetSize can raise it without a null
      // check.
      onSizeChanged += Fallback;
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
    #endregion Event

    public Color BackColor {
      get {
        return backColor;
      }
      set {
        backColor = value;
      }
    }

    public Rectangle Bounds {
      get {
        return new Rectangle(Point.Empty, clientRectangle.Size);
      }
    }

    public Size Size {
      get {
        return clientRectangle.Size;
      }
      set {
        SetSize(value);
      }
    }

    public int SpriteCount {
      get {
        return paramUIs.Count;
      }
    }

    public IMaskedSprite[] Sprites {
      get {
        // ToArray returns a new array, so callers cannot add or remove sprites through it.
        return paramUIs.ToArray();
      }
    }

    public ParameterUI[] ParameterUIs {
      get {
        return paramUIs.ToArray();
      }
    }

    IBrowsable IBrowsableProvider.Create() {
      return new TransactionalTestParameterUI(this);
    }

    ITransactionalBackground IBackground.CreateTransactional() {
      return new TransactionalTestParameterUI(this);
    }

    public void Add(ParameterUI parameterUI) {
      if (parameterUI == null) {
        throw new ArgumentNullException();
      }
      paramUIs.Add(parameterUI);
      // This only ever grows the automatic size; ClearParameterUI does not shrink it back.
      clientRectangle.Union(parameterUI.Bounds);
    }

    public void ClearParameterUI() {
      paramUIs.Clear();
    }

    /// <summary>
    /// The background is drawn at the clip location into a clip-sized bitmap; the previous rendered
    /// bitmap is disposed and replaced, so callers must not keep older results. An empty clip
    /// returns the previous bitmap.
    /// </summary>
    public Bitmap Render(Rectangle clip) {
      if (!IsCorrectRectangle(clip)) {
        return this.image;
      }
      var image = new Bitmap(clip.Width, clip.Height);
      using (var graphics = Graphics.FromImage(image)) {
        graphics.Clear(backColor);
        if (backgroundImage != null) {
          graphics.DrawImage(backgroundImage, clip.Location);
        }
      }
      // The old bitmap is disposed only after the new one has been fully drawn.
      this.image.Dispose();
      return this.image = image;
    }

    public IRestorableState CreateRestorable() {
      return new Memento(this);
    }

    #region IDisposable
    public void Dispose() {
      // Afterwards the list and both bitmaps are null, so the pane cannot be used again.
      paramUIs.Clear();
      paramUIs = null;
      if (backgroundImage != null) {
        backgroundImage.Dispose();
      }
      backgroundImage = null;
      image.Dispose();
      image = null;
    }
    #endregion IDisposable

    private void SetSize(Size value) {
      var before = clientRectangle.Size;
      clientRectangle.Size = value;
      // Compares the stored result rather than the request, so a request that clamps to the
      // current size raises nothing.
      if (before != clientRectangle.Size) {
        onSizeChanged(this, EventArgs.Empty);
      }
    }

    #region Static Methods
    private static Point Invert(Point target) {
      return new Point(-target.X, -target.Y);
    }

    private static bool IsCorrectRectangle(Rectangle target) {
      if (target.Width < 1 || target.Height < 1) {
        return false;
      }
      return true;
    }

    private static void Fallback(object sender, EventArgs args) { }
    #endregion Static Methods
  }
}
