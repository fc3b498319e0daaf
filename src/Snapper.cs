namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using Agilent.B1500.GuiModels;


	/// <summary>
	/// Default implementation of snap model. <see cref="Agilent.B1500.GuiModels.ISnapper" />
	/// </summary>
	public class Snapper : ISnapper
	{
		private bool drawGrid;
		private Size gridSize;
		private bool snapToGrid;

		private event System.EventHandler onChanged;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public Snapper() : base()
		{
			this.drawGrid = true;

			this.gridSize = new Size(8, 8);

			this.snapToGrid = true;
			
			// A no-op handler keeps onChanged non-null, so the setters can call Invoke without a
			// null check.
			this.onChanged += new EventHandler(Fallback);
		}			

		/// <summary>
		/// Notify changing of this instance.
		/// </summary>
		public event System.EventHandler Changed
		{
			add
			{
				this.onChanged += value;
			}
			remove
			{
				this.onChanged -= value;
			}
		}

		/// <summary>
		/// Whether snap grid is drawable or not.		
		/// </summary>		
		public bool DrawGrid
		{
			get
			{
				return this.drawGrid;
			}
			set
			{
				this.SetDrawGrid(value);	
			}
		}
	
		/// <summary>
		/// Snap to grid or no.
		/// </summary>
		public bool SnapToGrid
		{
			get
			{
				return this.snapToGrid;
			}
			set
			{
				this.SetSnapToGrid(value);			
			}
		}

		/// <summary>
		/// Size of snap grid.
		/// </summary>
		public Size GridSize
		{
			get
			{
				return this.gridSize;
			}
			set
			{
				this.SetGridSize(value);				
			}
		}		

		/// <summary>
		/// Calculate snapped point of <paramref name="target"/>.	
		/// </summary>
		/// <param name="target">
		/// Snap target.
		/// </param>
		/// <returns>
		/// Calculated snapped point.
		/// </returns>
		/// <seealso cref="Agilent.B1500.GuiModels.ISnap" />
		public Point GetSnapPoint(ISnap target)
		{			
			if(this.snapToGrid)
			{
				return this.CalcSnapPoint(target);	
			}

			return new Point(target.Left, target.Top);	
		}


		/// <summary>
		/// Snap to array of <see cref="Agilent.B1500.GuiModels.ISnap"/>.
		/// </summary>
		/// <param name="targets">
		/// array of <see cref="Agilent.B1500.GuiModels.ISnap"/>.
		/// </param>
		public void Snap(ISnap[] targets)
		{	
			if(this.snapToGrid)
			{
				foreach(ISnap target in targets)
				{		
					Point snapPoint = this.CalcSnapPoint(target);
			
					target.Left = snapPoint.X;
					target.Top = snapPoint.Y;
				}			
			}
		}

		/// <summary>
		/// Allow <see cref="Agilent.B1500.GuiModels.ISnap.Top"/> to <see cref="Agilent.B1500.GuiModels.ISnapper.GridSize"/>.<see cref="System.Drawing.Size.Height"/>"/> px.
		/// </summary>
		/// <param name="targets">
		/// array of <see cref="Agilent.B1500.GuiModels.ISnap"/>.
		/// </param>
		public void SnapToNextTop(ISnap[] targets)
		{
			foreach(ISnap target in targets)
			{	
				if(!this.snapToGrid)
				{
					// With snapping off, each arrow step nudges the target by 1 pixel.
					target.Top -= 1;
				}
				else
				{
					Point snapPoint = this.CalcSnapPoint(target);

					// On the grid, the target always moves up by at least one step. For example,
					// with Height 8 and Top 13, the nearest point is 16, so Top becomes 8. With
					// Top 11, the nearest point is 8, so Top becomes 8. With Top 16, Top becomes
					// 8.
					if(snapPoint.Y == target.Top || snapPoint.Y > target.Top)
					{
						target.Top = snapPoint.Y - gridSize.Height;
					}	
					else
					{
						target.Top = snapPoint.Y;
					}
				}
			}		
		}

		/// <summary>
		/// Allow <see cref="Agilent.B1500.GuiModels.ISnap.Bottom"/> to <see cref="Agilent.B1500.GuiModels.ISnapper.GridSize"/>.<see cref="System.Drawing.Size.Height"/>"/> px.
		/// </summary>
		/// <param name="targets">
		/// array of <see cref="Agilent.B1500.GuiModels.ISnap"/>.
		/// </param>
		public void SnapToNextBottom(ISnap[] targets)
		{
			foreach(ISnap target in targets)
			{
				if(!this.snapToGrid)
				{
					target.Top += 1;
				}
				else
				{
					Point snapPoint = this.CalcSnapPoint(target);

					// This mirrors SnapToNextTop. For example, with Height 8, Top 13 becomes 16,
					// and Top 16 becomes 24.
					if(snapPoint.Y == target.Top || snapPoint.Y < target.Top)
					{
						target.Top = snapPoint.Y + gridSize.Height;
					}	
					else
					{
						target.Top = snapPoint.Y;
					}
				}
			}			
		}


		/// <summary>
		/// Allow <see cref="Agilent.B1500.GuiModels.ISnap.Left"/> to <see cref="Agilent.B1500.GuiModels.ISnapper.GridSize"/>.<see cref="System.Drawing.Size.Width"/>"/> px.
		/// </summary>
		/// <param name="targets">
		/// array of <see cref="Agilent.B1500.GuiModels.ISnap"/>.
		/// </param>
		public void SnapToNextLeft(ISnap[] targets)
		{
			foreach(ISnap target in targets)
			{	
				if(!this.snapToGrid)
				{
					target.Left -= 1;
				}
				else
				{
					Point snapPoint = this.CalcSnapPoint(target);

					// The same rule as SnapToNextTop applies, but on Left and GridSize.Width.
					if(snapPoint.X == target.Left || snapPoint.X > target.Left)
					{
						target.Left = snapPoint.X - gridSize.Width;
					}	
					else
					{
						target.Left = snapPoint.X;
					}
				}
			}		
		}

		/// <summary>
		/// Allow <see cref="Agilent.B1500.GuiModels.ISnap.Right"/> to <see cref="Agilent.B1500.GuiModels.ISnapper.GridSize"/>.<see cref="System.Drawing.Size.Width"/>"/> px.
		/// </summary>
		/// <param name="targets">
		/// array of <see cref="Agilent.B1500.GuiModels.ISnap"/>.
		/// </param>
		public void SnapToNextRight(ISnap[] targets)
		{
			foreach(ISnap target in targets)
			{
				if(!this.snapToGrid)
				{
					target.Left += 1;
				}
				else
				{
					Point snapPoint = this.CalcSnapPoint(target);

					// The same rule as SnapToNextBottom applies, but on Left and GridSize.Width.
					if(snapPoint.X == target.Left || snapPoint.X < target.Left)
					{
						target.Left = snapPoint.X + gridSize.Width;
					}	
					else
					{
						target.Left = snapPoint.X;
					}
				}
			}		
		}



		/// <summary>
		/// Setter of dependency property <see cref="DrawGrid"/>. 
		/// </summary>
		/// <param name="value">
		/// Dependency property <see cref="DrawGrid"/>.
		/// </param>
		private void SetDrawGrid(bool value)
		{
			bool oldDrawGrid = this.drawGrid;			
			this.drawGrid = value;

			if(this.drawGrid != oldDrawGrid)
			{
				// Changed is raised only when the value actually differs, so setting the same
				// value twice does not trigger a redraw.
				this.onChanged.Invoke(this, System.EventArgs.Empty);
			}
		}	

		/// <summary>
		/// Setter of dependency property <see cref="GridSize"/>. 
		/// </summary>
		/// <param name="size">
		/// Dependency property <see cref="GridSize"/>.
		/// </param>
		private void SetGridSize(Size size)
		{
			// validate
			if(size.Width < 5)
			{
				size.Width = 5;
			}
			else if(size.Width > 100)
			{
				size.Width = 100;
			}
			else
			{
				// do nothing.
			}

			if(size.Height < 5)
			{
				size.Height = 5;
			}
			else if(size.Height > 100)
			{
				size.Height = 100;
			}
			else
			{
				// do nothing.
			}
			
			Size oldGridSize = this.gridSize;			
			this.gridSize = size;

			// The comparison uses the clamped size. Setting 200 when the size is already 100
			// raises nothing.
			if(this.gridSize.Width != oldGridSize.Width || this.gridSize.Height != oldGridSize.Height)
			{
				this.onChanged.Invoke(this, System.EventArgs.Empty);
			}
		}	

		/// <summary>
		/// Setter of dependency property <see cref="SnapToGrid"/>. 
		/// </summary>
		/// <param name="value">
		/// Dependency property <see cref="SnapToGrid"/>.
		/// </param>
		private void SetSnapToGrid(bool value)
		{
			bool oldSnapToGrid = this.snapToGrid;			
			this.snapToGrid = value;

			if(this.snapToGrid != oldSnapToGrid)
			{
				this.onChanged.Invoke(this, System.EventArgs.Empty);
			}
		}	

		private Point CalcSnapPoint(ISnap target)
		{
			// Math.Round rounds halves to even. With a grid of 8, 12 gives 1.5, which rounds to 2,
			// giving 16. 20 gives 2.5, which also rounds to 2, giving 16.
			return new Point(
				(int)Math.Round((double)target.Left / gridSize.Width) * gridSize.Width, 
				(int)Math.Round((double)target.Top / gridSize.Height) * gridSize.Height);
		}

		private static void Fallback(object sender, System.EventArgs args)
		{
			// DO NOTHING
		}
	}
}
