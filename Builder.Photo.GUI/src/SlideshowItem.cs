using System;
using System.Drawing;
using System.Windows.Forms;

namespace Builder.Photo.GUI {

	/// <summary>
	/// One photo of a slide show, fitted into the picture panel with its proportions kept.
	/// </summary>
	internal class SlideshowItem : PictureBox {
		#region " Constructors / Destructors "

		internal SlideshowItem(string FileName) {
			this.Dock = DockStyle.Fill;
			this.SizeMode = PictureBoxSizeMode.Zoom;
			// Draws a copy, so the file itself is not held open while the photo is shown.
			using(Image Photo = Image.FromFile(FileName)) {
				this.Image = new Bitmap(Photo);
			}
		}//New

		/// <summary>
		/// Releases the copy of the photo together with the control.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && this.Image != null)
				this.Image.Dispose();
			base.Dispose(disposing);
		}//Sub Dispose

		#endregion
	}//Class SlideshowItem
}
