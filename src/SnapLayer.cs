namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using Agilent.B1500.GuiModels;


	/// <summary>
	/// Guidance layer for snapping.
	/// </summary>
	public class SnapLayer : IRenderableLayer
	{
		private ISnapper snapper;

		/// <summary>
		/// This starts true, so the first IsRender call always asks for a draw. The snapper's
		/// Changed event sets it true again.
		/// </summary>
		private bool reRendering;
		private Rectangle beforeClip;

		/// <summary>
		/// Constructor with parameter.
		/// </summary>
		/// <param name="snapper">
		/// Snapper for specifing snap grid kind(shape).
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// <para><paramref name="snapper"/> is <c>null</c>.</para>
		/// </exception>
		/// <seealso cref="Agilent.B1500.GuiModels.ISnapper"/>
		public SnapLayer(ISnapper snapper) : base()
		{
			if(snapper == null)
			{
				throw new System.ArgumentNullException();
			}

			this.snapper = snapper;
			// The layer subscribes to the snapper but never unsubscribes, so the snapper keeps
			// this layer reachable.
			this.snapper.Changed += new System.EventHandler(snapper_Changed);
			this.reRendering = true;

			this.beforeClip = new Rectangle();
		}
	
		/// <summary>
		/// Whether rendering is necessary.
		/// </summary>
		/// <param name="clip">
		/// Clip area for rendering. 
		/// </param>
		/// <returns>
		/// Whether rendering is necessary.
		/// </returns>
		public bool IsRender(Rectangle clip)
		{
			return this.IsRenderingNeed(clip);
		}	


		/// <summary>
		/// Rendering grid for snbapping.
		/// </summary>
		/// <param name="graphics">
		/// Drawing context.
		/// </param>
		/// <param name="clip">
		/// Clip area for rendering.
		/// </param>
		public void Render(Graphics graphics, Rectangle clip)
		{			
			// The state is recorded before the DrawGrid check, so a hidden grid still counts as
			// rendered for this clip.
			this.reRendering = false;
			this.beforeClip = clip;

			if(!this.snapper.DrawGrid)
			{
				return;
			}

			Point clipLocation = Invert(clip.Location);
			Size gridSize = this.snapper.GridSize;
	
			using(Pen pen = new Pen(System.Drawing.Color.Black))
			{
				pen.DashStyle = DashStyle.Custom;
				// With a 1-pixel pen, this dash pattern draws one dot every gridSize.Width pixels
				// along each line, giving a dotted grid. GridSize is clamped to at least 5, so the
				// gap is never zero or negative.
				pen.DashPattern = new float[] {1, gridSize.Width - 1};

				// Here clipLocation is the clip origin negated, which aligns the dots to the grid.
				// For example, a clip at x = -13 on an 8-wide grid gives 13 % 8 = 5.
				int startX = clipLocation.X % gridSize.Width;
				// endX is rounded down to a whole number of cells, so the last dot lands on a grid
				// line.
				int endX = (clip.Width - startX) / gridSize.Width * gridSize.Width;
	
				int startY = clipLocation.Y % gridSize.Height;
				int endY = (clip.Height - startY) / gridSize.Height * gridSize.Height;								

				for(int y = startY; y <= endY; y += gridSize.Height)
				{
					Point sp = new Point(startX, y);
					Point ep = new Point(endX, y);
					
					graphics.DrawLine(pen, sp, ep);
				}
			}
		}

		private bool IsRenderingNeed(Rectangle clip)
		{
			// && binds tighter than ||. A pending change always forces a draw. Otherwise a draw is
			// needed only for a non-empty clip that differs from the last one.
			return this.reRendering || IsCorrectRectangle(clip) && !this.beforeClip.Equals(clip);
		}
		private void snapper_Changed(object sender, System.EventArgs args)
		{
			this.reRendering = true;
		}

		private static Point Invert(Point target)
		{
			return new Point(-target.X, -target.Y);
		}

		private static bool IsCorrectRectangle(Rectangle target)
		{
			if(target.Width < 1 || target.Height < 1)
			{
				return false;
			}

			return true;
		}
	}
}
