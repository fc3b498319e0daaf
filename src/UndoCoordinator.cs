/*
 * Records undo states for a host and a selector. Each host change or selection change pushes a
 * snapshot of both, and Undo and Redo move through the saved snapshots, restoring one and raising
 * Undone or Redone. The constructor pushes the starting state, so the list is never empty.
 */
using System;
using System.Collections.Generic;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {
  public class UndoCoordinator: IUndoCoordinator {
    #region UndoList
    /// <summary>
    /// Index 0 holds the newest snapshot, and index points at the one last pushed or restored. Undo
    /// moves toward older entries and Redo toward newer ones.
    /// </summary>
    private class UndoList {
      /// <summary>
      /// Holds up to 11 snapshots: the current state plus ten undo steps.
      /// </summary>
      private const int stackSize = 11;
      private int index;
      private List<IRestorableState> restorables;

      public UndoList() {
        index = 0;
        restorables = new List<IRestorableState>();
      }

      public bool CanUndo {
        get {
          return !IsIndexEnd();
        }
      }

      public bool CanRedo {
        get {
          return !IsIndexStart();
        }
      }

      public void Undo() {
        if (!IsIndexEnd()) {
          // Example: with [B, A] at index 0, Undo restores A and sets index to 1; Redo then
          // restores B at index 0.
          GetRestorableState(++index).Restore();
        }
      }

      public void Redo() {
        if (!IsIndexStart()) {
          GetRestorableState(--index).Restore();
        }
      }

      public void Push(IRestorableState undo) {
        // Pushing after an undo first drops the newer entries. With [B, A] at index 1, B is
        // removed and C is inserted, giving [C, A].
        restorables.RemoveRange(0, index);
        index = 0;
        // When the list is full, the oldest entry at the end is dropped, so the count stays at
        // stackSize.
        if (restorables.Count + 1 > stackSize) {
          restorables.RemoveAt(restorables.Count - 1);
        }
        restorables.Insert(0, undo);
      }

      private bool IsIndexStart() {
        return index == 0;
      }

      private bool IsIndexEnd() {
        // An empty list counts as the end, so CanUndo is false and Undo does nothing.
        return restorables.Count == 0 || index == restorables.Count - 1;
      }

      private IRestorableState GetRestorableState(int index) {
        return restorables[index];
      }
    }
    #endregion UndoList

    #region Memento
    private class Memento: IRestorableState {
      private IRestorableState host;
      private IRestorableState selector;

      public Memento(UndoCoordinator coord) {
        if (coord == null) {
          throw new ArgumentNullException();
        }
        this.host = coord.host.CreateRestorable();
        this.selector = coord.selector.CreateRestorable();
      }

      public void Restore() {
        // The host state is restored before the selection.
        host.Restore();
        selector.Restore();
      }
    }
    #endregion Memento

    private IRestorableHost host;
    private IRestorableSelector selector;
    private UndoList undoList;
    #region Event
    private event EventHandler onUndone;
    private event EventHandler onRedone;
    #endregion Event

    public UndoCoordinator(IRestorableHost host, IRestorableSelector selector) {
      if (host == null || selector == null) {
        throw new ArgumentNullException();
      }
      this.host = host;
      this.host.Changed += host_Changed;
      this.selector = selector;
      this.selector.SelectionChanged += selector_SelectionChanged;
      this.undoList = new UndoList();
      this.undoList.Push(new Memento(this));
      onUndone += Fallback;
      onRedone += Fallback;
    }

    #region Event
    public event EventHandler Undone {
      add {
        onUndone += value;
      }
      remove {
        onUndone -= value;
      }
    }

    public event EventHandler Redone {
      add {
        onRedone += value;
      }
      remove {
        onRedone -= value;
      }
    }
    #endregion Event

    public bool CanUndo {
      get {
        return undoList.CanUndo;
      }
    }

    public bool CanRedo {
      get {
        return undoList.CanRedo;
      }
    }

    public void Undo() {
      undoList.Undo();
      // Undone is raised even when there was nothing to undo; the same holds for Redone below.
      onUndone(this, EventArgs.Empty);
    }

    public void Redo() {
      undoList.Redo();
      onRedone(this, EventArgs.Empty);
    }

    private void PushRestorableState() {
      undoList.Push(new Memento(this));
    }

    #region Listener
    private void host_Changed(object sender, EventArgs args) {
      PushRestorableState();
    }

    private void selector_SelectionChanged(object sender, EventArgs args) {
      PushRestorableState();
    }
    #endregion Listener

    #region Static Methods
    private static void Fallback(object sender, EventArgs args) { }
    #endregion Static Methods
  }
}
