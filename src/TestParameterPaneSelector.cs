/*
 * Tracks whether the designer has selected the pane background or a set of masked sprites on a
 * TestParameterPaneHost. The nested MaskedSpriteSelector keeps the sprite list and a primary
 * sprite. Its mode (replace, add or remove) is chosen from the Shift and Control keys held at the
 * moment of each call. Whenever it raises Changed, the outer selector sets backgroundSelected to
 * "no sprite selected" and raises its four SelectionChanged events. Mementos at both levels copy
 * the selection so a restore can reinstate it, and the outer restore notifies without raising the
 * restorable event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {
	public class TestParameterPaneSelector : IBrowsableProviderSelector, IBackgroundSelector, IMaskedSpriteSelector, IRestorableSelector, IRestorableStateProvider {
		private TestParameterPaneHost host;
		/// <summary>
		/// True exactly when no sprite is selected. OnChanged recomputes it from
		/// spriteSelector.Count, and it starts true because the sprite list starts empty.
		/// </summary>
		private bool backgroundSelected;

		private MaskedSpriteSelector spriteSelector;

		public TestParameterPaneSelector(TestParameterPaneHost host) {
			if( host == null ) { throw new ArgumentNullException(); }
			this.host = host;

			backgroundSelected = true;

			spriteSelector = new MaskedSpriteSelector();
			spriteSelector.Changed += this.spriteSelector_Changed;

			onRestorableSelectionChanged += Fallback;
			onMaskedSpriteSelectionChanged += Fallback;
			onBackgroundSelectionChanged += Fallback;
			onBrowsableProviderSelectionChanged += Fallback;
		}

		private class Memento : IRestorableState {
			private TestParameterPaneSelector target;
			private bool backgroundSelected;
			private IRestorableState spriteSelection;
			public Memento(TestParameterPaneSelector target) {
				if( target == null ) { throw new ArgumentNullException(); }
				this.target = target;
				this.backgroundSelected = this.target.backgroundSelected;
				this.spriteSelection = this.target.spriteSelector.CreateRestorable();
			}
			/// <summary>
			/// The nested Restore raises nothing, so OnChanged(true) supplies the notifications.
			/// OnChanged also recomputes backgroundSelected from the restored sprite count,
			/// overwriting the flag set on the line above.
			/// </summary>
			public void Restore() {
				this.target.backgroundSelected = this.backgroundSelected;
				this.spriteSelection.Restore();
				this.target.OnChanged(true);
			}
		}

		event EventHandler IBrowsableProviderSelector.SelectionChanged {
			add { this.onBrowsableProviderSelectionChanged += value; }
			remove { this.onBrowsableProviderSelectionChanged -= value; }
		}
		event EventHandler IBackgroundSelector.SelectionChanged {
			add { this.onBackgroundSelectionChanged += value; }
			remove { this.onBackgroundSelectionChanged -= value; }
		}
		event EventHandler IMaskedSpriteSelector.SelectionChanged {
			add { this.onMaskedSpriteSelectionChanged += value; }
			remove { this.onMaskedSpriteSelectionChanged -= value; }
		}
		event EventHandler IRestorableSelector.SelectionChanged {
			add { this.onRestorableSelectionChanged += value; }
			remove { this.onRestorableSelectionChanged -= value; }
		}

		IBrowsableProvider[] IBrowsableProviderSelector.Selections {
			get {
				// When the background is selected, the result is a one-element array holding the
				// host's background. Otherwise it is a fresh copy of the selected sprites.
				if( this.backgroundSelected ) {
					return new IBrowsableProvider[] { this.host.Background };
				}
				else {
					return this.spriteSelector.Selections;
				}
			}
		}
		/// <summary>
		/// The argument is only checked for null. Clearing the sprites in replace mode makes
		/// OnChanged mark the background as selected, but with Shift or Control held, Clear does
		/// nothing.
		/// </summary>
		void IBackgroundSelector.Select(IBackground target) {
			if( target == null ) { throw new ArgumentNullException(); }
			this.spriteSelector.Clear();
		}
		/// <summary>
		/// Rubber-band selection: the sprites overlapping the rectangle are applied in the current
		/// mode. In replace mode an empty result clears the selection, and Changed is still raised.
		/// </summary>
		void IBackgroundSelector.Select(Rectangle selection) {
			var targets = this.host.Clip(selection);
			this.spriteSelector.Select(targets);
		}
		int IMaskedSpriteSelector.Count {
			get { return this.spriteSelector.Count; }
		}
		IMaskedSprite IMaskedSpriteSelector.PrimarySelection {
			get { return this.spriteSelector.PrimarySelection; }
		}
		IMaskedSprite[] IMaskedSpriteSelector.Selections {
			get { return this.spriteSelector.Selections; }
		}
		bool IMaskedSpriteSelector.IsSelected(IMaskedSprite target) {
			if( target == null ) { throw new ArgumentNullException(); }
			return this.spriteSelector.IsSelected(target);
		}
		void IMaskedSpriteSelector.Select(IMaskedSprite target) {
			if( target == null ) { throw new ArgumentNullException(); }
			this.spriteSelector.Select(target);
		}
		void IMaskedSpriteSelector.Select(IMaskedSprite[] targets) {
			if( targets == null ) { throw new ArgumentNullException(); }
			this.spriteSelector.Select(targets);
		}

		public IRestorableState CreateRestorable() {
			return new Memento(this);
		}
		
		private void OnChanged() {
			this.OnChanged(false);
		}
		private void OnChanged(bool restore) {
			this.backgroundSelected = this.spriteSelector.Count < 1;
			this.onMaskedSpriteSelectionChanged(this, EventArgs.Empty);
			this.onBackgroundSelectionChanged(this, EventArgs.Empty);
			this.onBrowsableProviderSelectionChanged(this, EventArgs.Empty);
			// Skipped during a restore, so restorable listeners hear only of new selections.
			if( !restore ) { this.onRestorableSelectionChanged(this, EventArgs.Empty); }
		}
		private void spriteSelector_Changed(Object sender, EventArgs args) {
			this.OnChanged();
		}

		/// <summary>
		/// Keeps selections in insertion order, plus a primary selection that is null when the list
		/// is empty.
		/// </summary>
		private class MaskedSpriteSelector : IRestorableStateProvider {
			private IMaskedSprite primarySelection;
			private List<IMaskedSprite> selections;
			public MaskedSpriteSelector() {
				this.primarySelection = null;
				this.selections = new List<IMaskedSprite>();
				this.onChanged += Fallback;
			}
			public enum SelectTypes {
				Add, Remove, Replace
			}
			public event EventHandler Changed {
				add { this.onChanged += value; }
				remove { this.onChanged -= value; }
			}
			public int Count { get { return this.selections.Count; } }
			public IMaskedSprite PrimarySelection { get { return this.primarySelection; } }
			public IMaskedSprite[] Selections { get { return this.selections.ToArray(); } }
			public bool IsSelected(IMaskedSprite target) {
				return this.selections.Contains(target);
			}
			/// <summary>
			/// In replace mode a target that is already selected is added instead. Clicking an
			/// already-selected sprite without modifiers therefore keeps the group and only makes
			/// that sprite primary.
			/// </summary>
			public void Select(IMaskedSprite target) {
				this.Select(target, this.GetSelectType(target));
			}
			public void Select(IMaskedSprite[] targets) {
				this.Select(targets, this.GetSelectType());
			}
			/// <summary>
			/// Acts only in replace mode, and raises Changed only if something had been selected.
			/// </summary>
			public void Clear() {
				var selectType = this.GetSelectType();
				if( selectType == SelectTypes.Replace ) {
					var changed = this.selections.Count > 0;
					this.primarySelection = null;
					this.selections.Clear();
					if( changed ) {
						this.onChanged(this, EventArgs.Empty);
					}
				}
			}
			private void Select(IMaskedSprite target, SelectTypes type) {
				this.Select(new[] { target }, type);
			}
			private void Select(IMaskedSprite[] targets, SelectTypes type) {
				switch( type ) {
					case SelectTypes.Add:
						this.AddSelections(targets);
						break;
					case SelectTypes.Remove:
						this.RemoveSelections(targets);
						break;
					case SelectTypes.Replace:
						this.ReplaceSelections(targets);
						break;
				}
			}
			private SelectTypes GetSelectType(IMaskedSprite target) {
				var selectType = GetSelectType();
				if( (selectType == SelectTypes.Replace) && (this.selections.Contains(target)) ) { return SelectTypes.Add; }
				return selectType;
			}
			/// <summary>
			/// Shift is tested first, so holding Shift and Control together means Remove.
			/// </summary>
			private SelectTypes GetSelectType() {
				var keys = Control.ModifierKeys;
				if( (keys & Keys.Shift) == Keys.Shift ) { return SelectTypes.Remove; }
				if( (keys & Keys.Control) == Keys.Control ) { return SelectTypes.Add; }
				return SelectTypes.Replace;
			}
			/// <summary>
			/// Each new target is appended and made primary, and an already-selected target is only
			/// made primary. The primary therefore ends as the last target given. For example, [A]
			/// plus [B,A] gives [A,B] with primary A.
			/// </summary>
			private void AddSelections(IMaskedSprite[] targets) {
				bool changed = false;
				foreach( var target in targets ) {
					if( selections.Contains(target) ) {
						if( primarySelection != target ) {
							primarySelection = target;
							changed = true;
						}
						continue;
					}
					selections.Add(target);
					primarySelection = target;
					changed = true;
				}
				if( changed ) {
					this.onChanged(this, EventArgs.Empty);
				}
			}
			/// <summary>
			/// Removing the primary moves it to the first remaining sprite. For example, [A,B,C]
			/// with primary B, after removing [B], becomes [A,C] with primary A.
			/// </summary>
			private void RemoveSelections(IMaskedSprite[] targets) {
				bool changed = false;
				foreach( var target in targets ) {
					if( selections.Contains(target) ) {
						selections.Remove(target);
						if( primarySelection == target ) {
							primarySelection = selections.Count > 0 ? selections[0] : null;
						}
						changed = true;
					}
				}
				if( changed ) {
					this.onChanged(this, EventArgs.Empty);
				}
			}
			/// <summary>
			/// Always raises Changed, even when the new list equals the old one. Duplicate targets
			/// are kept as given.
			/// </summary>
			private void ReplaceSelections(IMaskedSprite[] targets) {
				this.selections.Clear();
				this.selections.AddRange(targets);
				this.primarySelection = (selections.Count > 0) ? selections[0] : null;
				this.onChanged(this, EventArgs.Empty);
			}
			public IRestorableState CreateRestorable() {
				return new Memento(this);
			}
			private class Memento : IRestorableState {
				private MaskedSpriteSelector target;
				private IMaskedSprite primary;
				private IMaskedSprite[] selections;
				public Memento(MaskedSpriteSelector target) {
					if( target == null ) { throw new ArgumentNullException(); }
					this.target = target;
					this.primary = this.target.primarySelection;
					// Copying into a new array keeps later list changes out of the snapshot.
					this.selections = new IMaskedSprite[this.target.Count];
					this.target.selections.CopyTo(this.selections);
				}
				/// <summary>
				/// Raises no Changed event; the outer Memento notifies through OnChanged(true).
				/// </summary>
				public void Restore() {
					this.target.primarySelection = this.primary;
					this.target.selections.Clear();
					this.target.selections.AddRange(this.selections);
				}
			}

			private static void Fallback(Object sender, EventArgs args) { }
			private event EventHandler onChanged;
		}

		private static void Fallback(Object sender, EventArgs args) { }
		private event EventHandler onRestorableSelectionChanged;
		private event EventHandler onMaskedSpriteSelectionChanged;
		private event EventHandler onBackgroundSelectionChanged;
		private event EventHandler onBrowsableProviderSelectionChanged;
	}
}
