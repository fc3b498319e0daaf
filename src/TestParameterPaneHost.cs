/*
 * Adapts a TestParameterPaneUI to the designer's browsable, background, masked sprite and restore
 * host interfaces. The control of each parameter UI is moved into a parking control placed
 * off-screen at a negative location. StartUp, each commit that changes a sprite, and each restore
 * briefly show that parking control so every parameter UI can refresh its image. Edits go through
 * transactional wrappers: CreateTransactional wraps the targets, Update refreshes them, and Commit
 * applies the modified ones before raising the Changed events of the affected interfaces.
 * CreateRestorable snapshots the pane, and a later Restore repaints and notifies without raising
 * the restorable event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

namespace Agilent.B1500.Test.Creation.ApplicationTest.Design {

	public class TestParameterPaneHost : IBrowsableProviderHost, IBackgroundHost, IMaskedSpriteHost, IRestorableHost, IRestorableStateProvider, IDisposable {
		/// <summary>
		/// Extra distance beyond the parking control's own size, so that CalcHideLocation places
		/// the whole control above and to the left of the visible area.
		/// </summary>
		private static readonly Size parkingLocationMargin = new Size(100, 100);
		/// <summary>
		/// Padding added to the union of the parked controls' bounds when ExpandParking resizes the
		/// parking control.
		/// </summary>
		private static readonly Size parkingExpandMargin = new Size(20, 20);

		private TestParameterPaneUI paneUI;
		private Snapper snapper;
		private RenderingControlParking parking;

		public TestParameterPaneHost(TestParameterPaneUI paneUI) {
			if( paneUI == null ) { throw new ArgumentNullException(); }

			this.paneUI = paneUI;

			this.snapper = new Snapper();

			this.parking = new RenderingControlParking();
			// Each surface control is reparented into the parking control, and Dispose later
			// disposes it from there.
			foreach( var parameterUI in paneUI.ParameterUIs ) {
				this.parking.Controls.Add(parameterUI.Surface.Control);
			}
			this.parking.Location = CalcHideLocation(this.parking.Size);

			// Each private event gets a no-op handler, so OnChanged can raise it without a null
			// check.
			this.onRestorableChanged += Fallback;
			this.onMaskedSpriteChanged += Fallback;
			this.onBackgroundChanged += Fallback;
			this.onBrowsableObjectChanged += Fallback;
			this.onChanged += Fallback;
		}

		event EventHandler IBrowsableProviderHost.Changed {
			add { this.onBrowsableObjectChanged += value; }
			remove { this.onBrowsableObjectChanged -= value; }
		}
		event EventHandler IBackgroundHost.Changed {
			add { this.onBackgroundChanged += value; }
			remove { this.onBackgroundChanged -= value; }
		}
		event EventHandler IMaskedSpriteHost.Changed {
			add { this.onMaskedSpriteChanged += value; }
			remove { this.onMaskedSpriteChanged -= value; }
		}
		event EventHandler IRestorableHost.Changed {
			add { this.onRestorableChanged += value; }
			remove { this.onRestorableChanged -= value; }
		}

		/// <summary>
		/// Results keep the order of the input. A background is wrapped in TransactionalRoot, which
		/// pairs the shared snapper's grid settings with the background's own transactional copy,
		/// and any other provider uses its own Create.
		/// </summary>
		IBrowsable[] IBrowsableProviderHost.CreateTransactional(IBrowsableProvider[] targets) {
			var transactionaltargets = new List<IBrowsable>();
			foreach( var target in targets ) {
				var background = target as IBackground;
				if( background != null ) {
					transactionaltargets.Add(new TransactionalRoot(this.snapper, background.CreateTransactional()));
				}
				else {
					transactionaltargets.Add(target.Create());
				}
			}
			return transactionaltargets.ToArray();
		}
		void IBrowsableProviderHost.Update(IBrowsable[] targets) {
			foreach( var target in targets ) {
				target.Update();
			}
		}
		void IBrowsableProviderHost.Commit(IBrowsable[] targets) {
			// TransactionalRoot implements ITransactionalBackground, so a modified background
			// wrapper sets backgroundChanged here. Browsable and general Changed are raised even
			// when nothing was modified.
			var backgroundChanged = false;
			var spriteChanged = false;
			foreach( var target in targets ) {
				if( target.Modified ) {
					if( target is ITransactionalBackground ) {
						backgroundChanged = true;
						target.Commit();
					}
					else if( target is ITransactionalMaskedSprite ) {
						spriteChanged = true;
						target.Commit();
					}
				}
			}
			// Images are recaptured before notifying, so listeners see the updated sprite images.
			if( spriteChanged ) {
				UpdateSpriteImage();
			}
			OnChanged(spriteChanged, backgroundChanged);
		}

		IBackground IBackgroundHost.Background {
			get { return this.paneUI; }
		}

		int IMaskedSpriteHost.Count {
			get { return this.paneUI.SpriteCount; }
		}
		IMaskedSprite[] IMaskedSpriteHost.Sprites {
			get { return this.paneUI.Sprites; }
		}
		bool IMaskedSpriteHost.HitTest(Point position) {
			// IntersectsWith against a zero-size probe is strict on the sprite's left and top
			// edges. For bounds (10,10,20,20), the points (11,15) and (29,15) hit, while (10,15)
			// and (30,15) miss.
			var probe = new Rectangle(position, new Size());
			foreach( var sprite in this.paneUI.Sprites ) {
				if( sprite.Bounds.IntersectsWith(probe) ) { return true; }
			}
			return false;
		}
		IMaskedSprite[] IMaskedSpriteHost.Clip(Rectangle clip) {
			return this.ClipSprites(clip);
		}
		/// <summary>
		/// Returns the first sprite in paneUI.Sprites order that the point hits (same edge rule as
		/// HitTest), or null if none does.
		/// </summary>
		IMaskedSprite IMaskedSpriteHost.Get(Point position) {
			var probe = new Rectangle(position, new Size());
			foreach( var sprite in this.paneUI.Sprites ) {
				if( sprite.Bounds.IntersectsWith(probe) ) { return sprite; }
			}
			return null;
		}
		ITransactionalMaskedSprite[] IMaskedSpriteHost.CreateTransactional(IMaskedSprite[] targets) {
			var transactionaltargets = new List<ITransactionalMaskedSprite>();
			foreach( var sprite in targets ) {
				transactionaltargets.Add(sprite.CreateTransactional());
			}
			return transactionaltargets.ToArray();
		}
		void IMaskedSpriteHost.Commit(ITransactionalMaskedSprite[] targets) {
			var changed = false;
			foreach( var sprite in targets ) {
				if( sprite.Modified ) {
					changed = true;
					sprite.Commit();
				}
			}
			OnChanged(changed, false);
		}

		/// <summary>
		/// The Design properties write straight to the shared snapper, so grid settings take effect
		/// at once rather than on Commit. Only Size goes through the transactional background, and
		/// Modified reflects only that background.
		/// </summary>
		private class TransactionalRoot : ITransactionalBackground {
			private Snapper snapper;
			private ITransactionalBackground background;
			public TransactionalRoot(Snapper snapper, ITransactionalBackground background) {
				if( snapper == null || background == null ) { throw new ArgumentNullException(); }
				this.snapper = snapper;
				this.background = background;
			}
			[Category("Design")]
			public bool DrawGrid {
				get { return this.snapper.DrawGrid; }
				set { this.snapper.DrawGrid = value; }
			}
			[Category("Design")]
			public Size GridSize {
				get { return this.snapper.GridSize; }
				set { this.snapper.GridSize = value; }
			}
			[Category("Design")]
			public bool SnapToGrid {
				get { return this.snapper.SnapToGrid; }
				set { this.snapper.SnapToGrid = value; }
			}
			[Category("Layout")]
			public Size Size {
				get { return this.background.Size; }
				set { this.background.Size = value; }
			}
			[Browsable(false)]
			public bool Modified {
				get { return this.background.Modified; }
			}
			public void Update() {
				this.background.Update();
			}
			public void Commit() {
				this.background.Commit();
			}
		}

		public event EventHandler Changed {
			add { this.onChanged += value; }
			remove { this.onChanged -= value; }
		}

		public IBackground Background {
			get { return this.paneUI; }
		}
		public ISnapper Snapper {
			get { return this.snapper; }
		}
		public IMaskedSprite[] Clip(Rectangle clip) {
			return this.ClipSprites(clip);
		}

		/// <summary>
		/// The pane state is captured now, at creation time, not when Restore runs.
		/// </summary>
		public IRestorableState CreateRestorable() {
			return new Memento(this);
		}

		public void StartUp() {
			this.CaptureSpriteImage();
		}

		public void Dispose() {
			// dispose controls.
			foreach( Control control in this.parking.Controls ) {
				control.Dispose();
			}
			this.parking.Dispose();
			// remove references.
			snapper = null;
			paneUI = null;
		}

		private class Memento : IRestorableState {
			private TestParameterPaneHost target;
			private IRestorableState pane;
			public Memento(TestParameterPaneHost target) {
				if( target == null ) { throw new ArgumentNullException(); }
				this.target = target;
				this.pane = this.target.paneUI.CreateRestorable();
			}
			/// <summary>
			/// Passing restore=true raises every Changed event except the restorable one.
			/// </summary>
			public void Restore() {
				this.pane.Restore();
				this.target.UpdateSpriteImage();
				this.target.OnChanged(true, true, true);
			}
		}

		private void UpdateSpriteImage() {
			ExpandParking();
			CaptureSpriteImage();
		}
		private void ExpandParking() {
			// Starting from an empty rectangle at the origin means the union always includes
			// (0,0). Children (10,10,50,30) and (70,5,40,20) give (0,0,110,40), so the parking
			// size becomes 130x60.
			var paneBounds = new Rectangle();
			foreach( Control c in this.parking.Controls ) {
				paneBounds = Rectangle.Union(paneBounds, c.Bounds);
			}
			this.parking.Size = Size.Add(paneBounds.Size, parkingExpandMargin);
		}
		private void CaptureSpriteImage() {
			// The parking control is repositioned first because ExpandParking may have changed its
			// size. It must be shown while the images update, and the finally block hides it again
			// and restores the cursor even if UpdateImage throws.
			this.parking.Location = CalcHideLocation(this.parking.Size);
			this.parking.Show();
			var cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				foreach( var parameterUI in paneUI.ParameterUIs ) {
					parameterUI.UpdateImage();
				}
			}
			finally {
				this.parking.Hide();
				Cursor.Current = cursor;
			}
		}
		/// <summary>
		/// Selects by overlap with the clip rectangle rather than containment, keeping
		/// paneUI.Sprites order.
		/// </summary>
		private IMaskedSprite[] ClipSprites(Rectangle clip) {
			var sprites = new List<IMaskedSprite>();
			foreach( var sprite in this.paneUI.Sprites ) {
				if( clip.IntersectsWith(sprite.Bounds) ) {
					sprites.Add(sprite);
				}
			}
			return sprites.ToArray();
		}

		private void OnChanged(bool spriteChanged, bool backgroundChanged) {
			this.OnChanged(false, spriteChanged, backgroundChanged);
		}
		/// <summary>
		/// Events fire in this order: sprite, background, browsable, restorable (only outside a
		/// restore and only when something changed), then general Changed.
		/// </summary>
		private void OnChanged(bool restore, bool spriteChanged, bool backgroundChanged) {
			if( spriteChanged ) { this.onMaskedSpriteChanged(this, EventArgs.Empty); }
			if( backgroundChanged ) { this.onBackgroundChanged(this, EventArgs.Empty); }
			this.onBrowsableObjectChanged(this, EventArgs.Empty);
			if( !restore && (spriteChanged || backgroundChanged) ) { this.onRestorableChanged(this, EventArgs.Empty); }
			this.onChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// A 300x200 control is placed at (-400,-300), so its bottom-right corner sits at
		/// (-100,-100).
		/// </summary>
		private static Point CalcHideLocation(Size size) {
			return new Point(-(size.Width + parkingLocationMargin.Width), -(size.Height + parkingLocationMargin.Height));
		}

		private static void Fallback(Object sender, EventArgs args) { }
		private event EventHandler onRestorableChanged;
		private event EventHandler onMaskedSpriteChanged;
		private event EventHandler onBackgroundChanged;
		private event EventHandler onBrowsableObjectChanged;
		private event EventHandler onChanged;
	}
}
