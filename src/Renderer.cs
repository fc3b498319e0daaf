namespace Agilent.B1500.Test.Creation.ApplicationTest.Design
{
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Drawing.Imaging;
	using System.Drawing.Drawing2D;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	public class Renderer
	{
		/// <summary>
		/// Create masked sprite image. 
		/// </summary>
		/// <param name="control">UI target.</param>
		/// <returns>Masked sprite image.</returns>
		/// <exception cref="System.ArgumentNullException">
		/// <para><paramref name="control"/> is <c>null</c>.</para>
		/// </exception>
		public static MaskedSpriteImage CreateMaskedSpriteImage(Control control)
		{
			// The caller's back colour is saved first so the finally block can restore it, even if
			// a capture throws.
			if(control == null)
			{
				throw new System.ArgumentNullException();
			}

			Color rawBackColor = control.BackColor;

			try
			{
				// The control is captured twice, once on black and once on white. The two captures
				// differ only where the background shows through.
				control.BackColor = System.Drawing.Color.Black;

				using(Bitmap mask = Capture(control))
				{
					// This is set only after the black capture is taken. Capture draws the control
					// as it is at the moment of the call.
					control.BackColor = System.Drawing.Color.White;

					Bitmap image = Capture(control);

					// gdiMask wraps the black-background capture, and the BitBlt below writes
					// into it. GetHbitmap makes a GDI copy, so the managed bitmap can be released
					// at once.
					using(GDIBitmap gdiMask = new GDIBitmap(mask))
					{
						mask.Dispose();	

						// gdiImage wraps the white-background capture. That capture is also
						// returned unchanged as the first argument below.
						using(GDIBitmap gdiImage = new GDIBitmap(image))
						{
							// MERGEPAINT sets dest = (NOT source) OR dest, with the source being
							// the white capture and the destination the black capture. The copy
							// size is the control size, which matches both captures.
							Gdi32.BitBlt(gdiMask.HMemoryDC, 
								0, 
								0, 
								control.Width, 
								control.Height,
								gdiImage.HMemoryDC, 
								0, 
								0, 
								Gdi32.RasterOperation.MERGEPAINT);
						}

						// ToBitmap must run before gdiMask is disposed, because Dispose deletes
						// the HBITMAP it reads.
						return new MaskedSpriteImage(image, gdiMask.ToBitmap());
					}
				}
			}
			finally
			{
				control.BackColor = rawBackColor;
			}
		}

		private static Bitmap Capture(Control target)
		{	
			// The bitmap is always the control's full size. A control with zero width or height
			// makes the Bitmap constructor throw.
			Bitmap image = new Bitmap(target.Width, target.Height);			
			target.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, target.Width, target.Height));

			return image;
		}
		
		/// <summary>
		/// This class selects a GDI copy of a bitmap into a memory DC so it can be used as a BitBlt
		/// source or destination. It owns both handles and frees them once.
		/// </summary>
		private class GDIBitmap : IDisposable
		{
			private IntPtr hBitmap;
			private IntPtr hMemoryDC;
			private IntPtr hOldObject;

			public GDIBitmap(Bitmap target)
			{
				if(target == null)
				{
					throw new ArgumentNullException();
				}
				
				this.hBitmap = target.GetHbitmap();
				this.hMemoryDC = Gdi32.CreateCompatibleDC(System.IntPtr.Zero);
				// The previously selected object is kept so it can be selected back before the DC
				// is deleted.
				this.hOldObject = Gdi32.SelectObject(hMemoryDC, hBitmap);
			}			

			~GDIBitmap()
			{
				Dispose(false);				
			}	

			public IntPtr HMemoryDC
			{
				get
				{
					return this.hMemoryDC;
				}
			}

			public Bitmap ToBitmap()
			{
				return System.Drawing.Image.FromHbitmap(hBitmap);
			}

			public void Dispose()
			{
				this.Dispose(true);
				GC.SuppressFinalize(this);				
			}

			/// <summary>
			/// Handles are zeroed after release, so a second Dispose or the finalizer does nothing.
			/// The same work runs whether disposing is true or false, because only unmanaged
			/// handles are held.
			/// </summary>
			private void Dispose(bool disposing)
			{
				if(hBitmap != IntPtr.Zero)
				{
					Gdi32.DeleteObject(hBitmap);
					hBitmap = IntPtr.Zero;
				}

				if(hMemoryDC != IntPtr.Zero)
				{
					// The original object is restored before DeleteDC, so the DC is deleted
					// without a bitmap selected into it.
					Gdi32.SelectObject(hMemoryDC, hOldObject);
					hOldObject = IntPtr.Zero;				
					Gdi32.DeleteDC(hMemoryDC);
					hMemoryDC = IntPtr.Zero;
				}
			}			
		}

		private class Gdi32
		{
			public enum RasterOperation : int
			{
				SRCCOPY			= 0x00CC0020, /* dest = source                   */ 
				SRCPAINT		= 0x00EE0086, /* dest = source OR dest           */ 
				SRCAND			= 0x008800C6, /* dest = source AND dest          */ 
				SRCINVERT		= 0x00660046, /* dest = source XOR dest          */ 
				SRCERASE		= 0x00440328, /* dest = source AND (NOT dest )   */ 
				NOTSRCCOPY		= 0x00330008, /* dest = (NOT source)             */ 
				NOTSRCERASE		= 0x001100A6, /* dest = (NOT src) AND (NOT dest) */ 
				MERGECOPY		= 0x00C000CA, /* dest = (source AND pattern)     */ 
				MERGEPAINT		= 0x00BB0226, /* dest = (NOT source) OR dest     */ 
				PATCOPY			= 0x00F00021, /* dest = pattern                  */ 
				PATPAINT		= 0x00FB0A09, /* dest = DPSnoo                   */ 
				PATINVERT		= 0x005A0049, /* dest = pattern XOR dest         */ 
				DSTINVERT		= 0x00550009, /* dest = (NOT dest)               */
				BLACKNESS		= 0x00000042, /* dest = BLACK                    */ 
				WHITENESS		= 0x00FF0062, /* dest = WHITE                    */
			}

			[DllImport("gdi32.dll")] 
			public static extern IntPtr CreateCompatibleDC(IntPtr hdc); 

			[DllImport("gdi32.dll")] 
			public static extern int DeleteDC(IntPtr hdc); 

			[DllImport("gdi32.dll")] 
			public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj); 

			[DllImport("gdi32.dll")] 
			public static extern int DeleteObject(IntPtr hObject); 

			[DllImport("gdi32.dll")] 
			public static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int xYSrc, RasterOperation rop);
		}
	}
}
