namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Agilent.B1500.GuiModels;

	/// <summary>
	/// Parking window for rendering control. 
	/// </summary>
	/// <seealso cref="RenderingControl"/>
	public class RenderingControlParking : AutoForm
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// This extended window style stops the window from being activated when clicked.
		/// ShowWithoutActivation covers the moment the window is first shown.
		/// </summary>
		private const int WS_EX_NOACTIVATE = 0x08000000;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public RenderingControlParking()
		{			
			InitializeComponent();
		}		

		/// <summary>
		/// Always <c>true</c>.
		/// </summary>
		protected override bool ShowWithoutActivation
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Override base <see cref="Form.CreateParams"/> for enhancementv .
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				// The flag is OR-ed in, so every style the base form sets is kept.
				cp.ExStyle = cp.ExStyle | WS_EX_NOACTIVATE;

				return cp;
			}
		}

		/// <summary>
	    /// Releases the unmanaged resources used by the <see cref="RenderingControlParking"/>
		/// and optionally releases the managed resources. 
		/// </summary> 
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Components
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// RenderingControlParking
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 292);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Parking";	
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
