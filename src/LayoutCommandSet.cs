/*
 * Builds the set of layout commands for a designer surface, pairing each LayoutCommands value with
 * a private handler that edits sprites on the host. Most handlers follow one pattern: they check
 * how many sprites are selected, get transactional sprites from CreateTransactional, change those
 * sprites' positions or TabIndex, and hand them back through Commit. Geometry comes from the
 * selector's primary selection, the snapper, or the background size. The two tab-order commands
 * act on every sprite on the host rather than on the selection. The handlers run only when the
 * commands' Invoke is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {
    public class LayoutCommandSet {

      private ISnapper snapper;
      private IBackgroundHost backgroundHost;
      private IMaskedSpriteHost spriteHost;
      private IMaskedSpriteSelector spriteSelector;
      private List<LayoutCommand> commands;

      /// <summary>
      /// A null host or selector throws ArgumentNullException. Eighteen commands are created, each
      /// with its handler attached before it is added to the list.
      /// </summary>
      public LayoutCommandSet(TestParameterPaneHost host, IMaskedSpriteSelector spriteSelector) {
        if (host == null || spriteSelector == null) {
          throw new System.ArgumentNullException();
        }
        // The one host object supplies the snapper and also serves as both the background host and
        // the sprite host.
        this.snapper = host.Snapper;
        this.backgroundHost = host;
        this.spriteHost = host;
        this.spriteSelector = spriteSelector;

        this.commands = new List<LayoutCommand>();

        LayoutCommand keyMoveUp = new LayoutCommand(LayoutCommands.KeyMoveUp);
        keyMoveUp.CommandInvoked += keyMoveUp_CommandInvoked;
        this.commands.Add(keyMoveUp);

        LayoutCommand keyMoveDown = new LayoutCommand(LayoutCommands.KeyMoveDown);
        keyMoveDown.CommandInvoked += keyMoveDown_CommandInvoked;
        this.commands.Add(keyMoveDown);

        LayoutCommand keyMoveLeft = new LayoutCommand(LayoutCommands.KeyMoveLeft);
        keyMoveLeft.CommandInvoked += keyMoveLeft_CommandInvoked;
        this.commands.Add(keyMoveLeft);

        LayoutCommand keyMoveRight = new LayoutCommand(LayoutCommands.KeyMoveRight);
        keyMoveRight.CommandInvoked += keyMoveRight_CommandInvoked;
        this.commands.Add(keyMoveRight);

        LayoutCommand selectAll = new LayoutCommand(LayoutCommands.SelectAll);
        selectAll.CommandInvoked += selectAll_CommandInvoked;
        this.commands.Add(selectAll);

        LayoutCommand alignLeft = new LayoutCommand(LayoutCommands.AlignLeft);
        alignLeft.CommandInvoked += alignLeft_CommandInvoked;
        this.commands.Add(alignLeft);

        LayoutCommand alignCenter = new LayoutCommand(LayoutCommands.AlignCenter);
        alignCenter.CommandInvoked += alignCenter_CommandInvoked;
        this.commands.Add(alignCenter);

        LayoutCommand alignRight = new LayoutCommand(LayoutCommands.AlignRight);
        alignRight.CommandInvoked += alignRight_CommandInvoked;
        this.commands.Add(alignRight);

        LayoutCommand alignTop = new LayoutCommand(LayoutCommands.AlignTop);
        alignTop.CommandInvoked += alignTop_CommandInvoked;
        this.commands.Add(alignTop);

        LayoutCommand alignMiddle = new LayoutCommand(LayoutCommands.AlignMiddle);
        alignMiddle.CommandInvoked += alignMiddle_CommandInvoked;
        this.commands.Add(alignMiddle);

        LayoutCommand alignBottom = new LayoutCommand(LayoutCommands.AlignBottom);
        alignBottom.CommandInvoked += alignBottom_CommandInvoked;
        this.commands.Add(alignBottom);

        LayoutCommand alignToGrid = new LayoutCommand(LayoutCommands.AlignToGrid);
        alignToGrid.CommandInvoked += alignToGrid_CommandInvoked;
        this.commands.Add(alignToGrid);

        LayoutCommand distributeHorizontally = new LayoutCommand(LayoutCommands.DistributeHorizontally);
        distributeHorizontally.CommandInvoked += distributeHorizontally_CommandInvoked;
        this.commands.Add(distributeHorizontally);

        LayoutCommand distributeVertically = new LayoutCommand(LayoutCommands.DistributeVertically);
        distributeVertically.CommandInvoked += distributeVertically_CommandInvoked;
        this.commands.Add(distributeVertically);

        LayoutCommand centralizeHorizontally = new LayoutCommand(LayoutCommands.CentralizeHorizontally);
        centralizeHorizontally.CommandInvoked += centralizeHorizontally_CommandInvoked;
        this.commands.Add(centralizeHorizontally);

        LayoutCommand centralizeVertically = new LayoutCommand(LayoutCommands.CnetralizeVertically);
        centralizeVertically.CommandInvoked += centralizeVertically_CommandInvoked;
        this.commands.Add(centralizeVertically);

        LayoutCommand topToBottom = new LayoutCommand(LayoutCommands.ToptoBottom);
        topToBottom.CommandInvoked += topToBottom_CommandInvoked;
        this.commands.Add(topToBottom);

        LayoutCommand leftToRight = new LayoutCommand(LayoutCommands.LefttoRight);
        leftToRight.CommandInvoked += leftToRight_CommandInvoked;
        this.commands.Add(leftToRight);
      }

      /// <summary>
      /// Returns a copy on each call, so callers can register the commands elsewhere without
      /// changing this list.
      /// </summary>
      public LayoutCommand[] Commands {
        get { return this.commands.ToArray(); }
      }

      #region Event Handlers

      /// <summary>
      /// The four key-move handlers do nothing when nothing is selected. Otherwise the snapper
      /// moves the transactional copies of the selection one step in its direction, and Commit
      /// applies the result.
      /// </summary>
      private void keyMoveUp_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 1) {
          return;
        }
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        this.snapper.SnapToNextTop(targets);
        this.spriteHost.Commit(targets);
      }

      private void keyMoveDown_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 1) {
          return;
        }
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        this.snapper.SnapToNextBottom(targets);
        this.spriteHost.Commit(targets);
      }

      private void keyMoveLeft_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 1) {
          return;
        }
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        this.snapper.SnapToNextLeft(targets);
        this.spriteHost.Commit(targets);
      }

      private void keyMoveRight_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 1) {
          return;
        }
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        this.snapper.SnapToNextRight(targets);
        this.spriteHost.Commit(targets);
      }

      private void selectAll_CommandInvoked(Object sender, EventArgs args) {
        // When the host and selector counts already match, the handler returns without
        // reselecting.
        if (this.spriteHost.Count == this.spriteSelector.Count) {
          return;
        }
        this.spriteSelector.Select(this.spriteHost.Sprites);
      }

      /// <summary>
      /// Alignment needs at least two selected sprites. The primary selection is the reference, and
      /// it is in the target list too, so it gets its own value back. The other align handlers
      /// differ only in the edge or center line they copy.
      /// </summary>
      private void alignLeft_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 2) {
          return;
        }
        IMaskedSprite primary = this.spriteSelector.PrimarySelection;
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        foreach (ITransactionalMaskedSprite target in targets) {
          target.Left = primary.Left;
        }
        this.spriteHost.Commit(targets);
      }

      private void alignCenter_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 2) {
          return;
        }
        IMaskedSprite primary = this.spriteSelector.PrimarySelection;
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        foreach (ITransactionalMaskedSprite target in targets) {
          target.Center = primary.Center;
        }
        this.spriteHost.Commit(targets);
      }

      private void alignRight_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 2) {
          return;
        }
        IMaskedSprite primary = this.spriteSelector.PrimarySelection;
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        foreach (ITransactionalMaskedSprite target in targets) {
          target.Right = primary.Right;
        }
        this.spriteHost.Commit(targets);
      }

      private void alignTop_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 2) {
          return;
        }
        IMaskedSprite primary = this.spriteSelector.PrimarySelection;
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        foreach (ITransactionalMaskedSprite target in targets) {
          target.Top = primary.Top;
        }
        this.spriteHost.Commit(targets);
      }

      private void alignMiddle_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 2) {
          return;
        }
        IMaskedSprite primary = this.spriteSelector.PrimarySelection;
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        foreach (ITransactionalMaskedSprite target in targets) {
          target.Middle = primary.Middle;
        }
        this.spriteHost.Commit(targets);
      }

      private void alignBottom_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 2) {
          return;
        }
        IMaskedSprite primary = this.spriteSelector.PrimarySelection;
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        foreach (ITransactionalMaskedSprite target in targets) {
          target.Bottom = primary.Bottom;
        }
        this.spriteHost.Commit(targets);
      }

      /// <summary>
      /// Needs at least one selection; the snapper sets each sprite's final position before Commit.
      /// </summary>
      private void alignToGrid_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 1) {
          return;
        }
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        this.snapper.Snap(targets);
        this.spriteHost.Commit(targets);
      }

      /// <summary>
      /// Needs three or more sprites, so that the two outer sprites stay in place and the inner
      /// ones are spaced evenly. Example: X 0 width 10, X 30 width 10, X 100 width 20 gives d=40,
      /// a=0, b=120, c=120, e=round(80/2)=40. The second sprite moves to 0+10+40=50 and the third
      /// to 50+10+40=100. When the total width d is at least the span c, e is 0 and the sprites are
      /// packed edge to edge.
      /// </summary>
      private void distributeHorizontally_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 3) {
          return;
        }
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        // TopToBottomComparer orders by Left first, so targets[0] and the last element are the
        // leftmost and rightmost sprites along X.
        Array.Sort(targets, new TopToBottomComparer());

        // d: Summation width of sprites
        int d = 0;
        foreach (ITransactionalMaskedSprite target in targets) {
          d += target.Bounds.Width;
        }

        // a: Left of first sprite
        int a = targets[0].Location.X;

        // b: Right of last sprite
        ITransactionalMaskedSprite last = targets[targets.Length - 1];
        int b = last.Location.X + last.Bounds.Width;

        // c: Length of distance (b - a)
        int c = b - a;

        // e: Distance among sprites
        int e = (d < c) ? (int)Math.Round((double)(c - d) / (targets.Length - 1)) : 0;

        // Each position is built from the already-moved previous sprite, so the loop must run
        // front to back. Only X changes; Y is kept.
        for (int i = 1; i < targets.Length; i++) {
          ITransactionalMaskedSprite prev = targets[i - 1];
          Point prevp = prev.Location;
          targets[i].Location = new Point(prevp.X + prev.Bounds.Width + e, targets[i].Location.Y);
        }
        this.spriteHost.Commit(targets);
      }

      /// <summary>
      /// Same spacing rule as the horizontal case, but along Y, using Top and Bounds.Height; X is
      /// kept.
      /// </summary>
      private void distributeVertically_CommandInvoked(object sender, EventArgs args) {
        if (this.spriteSelector.Count < 3) {
          return;
        }
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        // LeftToRightComparer orders by Top first, which gives the vertical order this spacing
        // needs.
        System.Array.Sort(targets, new LeftToRightComparer());

        // d: Summation height of sprites
        int d = 0;
        foreach (ITransactionalMaskedSprite target in targets) {
          d += target.Bounds.Height;
        }

        // a: Top of first sprite
        int a = targets[0].Location.Y;

        // b: Bottom of last sprite
        ITransactionalMaskedSprite last = targets[targets.Length - 1];
        int b = last.Location.Y + last.Bounds.Height;

        // c: Length of distance (b - a)
        int c = b - a;

        // e: Distance among sprites
        int e = (d < c) ? (int)Math.Round((double)(c - d) / (targets.Length - 1)) : 0;

        for (int i = 1; i < targets.Length; i++) {
          ITransactionalMaskedSprite prev = targets[i - 1];
          Point pervp = prev.Location;
          targets[i].Location = new Point(targets[i].Location.X, pervp.Y + prev.Bounds.Height + e);
        }
        this.spriteHost.Commit(targets);
      }

      /// <summary>
      /// Moves the whole selection sideways as one block, so that the center of the union of its
      /// bounds sits on the background's horizontal center. That center uses only the background's
      /// width, halved with integer division; the background's X is not added. Example: width 400
      /// gives center 200; a union at X 50 width 100 has center 100, so dl=100 and every Left grows
      /// by 100.
      /// </summary>
      private void centralizeHorizontally_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 1) {
          return;
        }
        Rectangle binding = this.backgroundHost.Background.Bounds;
        Point center = new Point(binding.Width / 2, this.backgroundHost.Background.Bounds.Height / 2);
        // Calculate target bounds for move.
        IMaskedSprite[] sprites = this.spriteSelector.Selections;
        // The union is taken from the live selected sprites before any transactional copies are
        // made.
        Rectangle bounds = sprites[0].Bounds;
        for (int i = 1; i < sprites.Length; i++) {
          bounds = Rectangle.Union(bounds, sprites[i].Bounds);
        }

        int dl = center.X - (bounds.X + (bounds.Width / 2));
        // When the block is already centered, the handler returns before creating transactional
        // copies or calling Commit.
        if (dl == 0) {
          return;
        }

        // Move to target bounds.
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        foreach (ITransactionalMaskedSprite target in targets) {
          target.Left += dl;
        }
        this.spriteHost.Commit(targets);
      }

      /// <summary>
      /// Vertical counterpart: centers the union of the selection on half the background's height
      /// and shifts each Top by the same dl.
      /// </summary>
      private void centralizeVertically_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteSelector.Count < 1) {
          return;
        }
        Rectangle binding = this.backgroundHost.Background.Bounds;
        Point center = new Point(binding.Width / 2, this.backgroundHost.Background.Bounds.Height / 2);
        // Calculate target bounds for move.
        IMaskedSprite[] sprites = this.spriteSelector.Selections;
        Rectangle bounds = sprites[0].Bounds;
        for (int i = 1; i < sprites.Length; i++) {
          bounds = Rectangle.Union(bounds, sprites[i].Bounds);
        }

        int dl = center.Y - (bounds.Y + (bounds.Height / 2));
        if (dl == 0) {
          return;
        }

        // Move to target bounds.
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteSelector.Selections);
        foreach (ITransactionalMaskedSprite target in targets) {
          target.Top += dl;
        }
        this.spriteHost.Commit(targets);
      }

      /// <summary>
      /// Renumbers TabIndex from 0 across every sprite on the host, not just the selection, in
      /// TopToBottomComparer order: by Left, then Top. Example: sprites at (Left 0, Top 50), (0,
      /// 10) and (80, 0) get TabIndex 1, 0 and 2, so numbering runs down each column before moving
      /// right.
      /// </summary>
      private void topToBottom_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteHost.Count < 1) {
          return;
        }
        ITransactionalMaskedSprite[] targets = this.spriteHost.CreateTransactional(this.spriteHost.Sprites);
        Array.Sort(targets, new TopToBottomComparer());
        for (int index = 0; index < targets.Length; ++index) {
          targets[index].TabIndex = index;
        }
        this.spriteHost.Commit(targets);
      }

      /// <summary>
      /// Same renumbering, but LeftToRightComparer orders by Top, then Left, so numbering runs
      /// across each row before moving down.
      /// </summary>
      private void leftToRight_CommandInvoked(Object sender, EventArgs args) {
        if (this.spriteHost.Count < 1) {
          return;
        }
        var targets = this.spriteHost.CreateTransactional(this.spriteHost.Sprites);
        Array.Sort(targets, new LeftToRightComparer());
        for (int index = 0; index < targets.Length; ++index) {
          targets[index].TabIndex = index;
        }
        this.spriteHost.Commit(targets);
      }

      #endregion

      #region Comparer Class

      /// <summary>
      /// Orders sprites by Left, then by Top, then by the existing TabIndex. Compare never returns
      /// 0, so ties on all three keys leave the order to the sort.
      /// </summary>
      private class TopToBottomComparer : IComparer<ITransactionalMaskedSprite> {

        public int Compare(ITransactionalMaskedSprite lhs, ITransactionalMaskedSprite rhs) {
          if (lhs.Left < rhs.Left) {
            return -1;
          }
          else if (lhs.Left == rhs.Left) {
            if (lhs.Top < rhs.Top) {
              return -1;
            }
            else if (lhs.Top == rhs.Top) {
              if (lhs.TabIndex < rhs.TabIndex) {
                return -1;
              }
              return 1;
            }
            return 1;
          }
          return 1;
        }
      }

      /// <summary>
      /// Orders sprites by Top, then by Left, then by the existing TabIndex; like the other
      /// comparer, it never returns 0.
      /// </summary>
      private class LeftToRightComparer : IComparer<ITransactionalMaskedSprite> {

        public int Compare(ITransactionalMaskedSprite lhs, ITransactionalMaskedSprite rhs) {
          if (lhs.Top < rhs.Top) {
            return -1;
          }
          else if (lhs.Top == rhs.Top) {
            if (lhs.Left < rhs.Left) {
              return -1;
            }
            else if (lhs.Left == rhs.Left) {
              if (lhs.TabIndex < rhs.TabIndex) {
                return -1;
              }
              return 1;
            }
            return 1;
          }
          return 1;
        }
      }

      #endregion
    }
  }
