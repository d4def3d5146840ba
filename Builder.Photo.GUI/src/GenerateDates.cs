/*
 * Lays out one GenerateItem row for each entry of binder.Dates in a scrolling, borderless panel
 * that the Toolkit hosts. Each row is handed the Toolkit and this list, so that a slide show
 * started from a row can put this same list back in the work area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Builder.Photo.Engine;

namespace Builder.Photo.GUI {

	/// <summary>
	/// Hosted in the Toolkit's work area (TopLevel is false); lists one row per day that the scan
	/// found, in the order of Binder.Dates.
	/// </summary>
	internal class GenerateDates : Form {
		#region " Window Designer "

		private System.ComponentModel.IContainer components;

		private Panel panelItems;

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.panelItems = new System.Windows.Forms.Panel();
			this.SuspendLayout();

			//panelItems
			this.panelItems.AutoScroll = true;
			this.panelItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelItems.Name = "panelItems";

			//Form
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(522, 285);
			this.Controls.Add(this.panelItems);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "GenerateDates";
			this.ResumeLayout(false);
		}

		#endregion
		#region " Constructors / Destructors "

		internal GenerateDates(Toolkit toolkit , Binder binder) {
			this.InitializeComponent();
			this.TopLevel = false;
			for(int i = 0; i < binder.Dates.Count; i++) {
				GenerateItem Row = new GenerateItem(toolkit , this , binder.Dates[i]);
				// Rows are stacked by index times row height. With a 32-pixel row, the row at i =
				// 2 sits at y = 64. AutoScroll lets the panel scroll once the rows run past its
				// height.
				Row.Location = new Point(0 , i * Row.Height);
				panelItems.Controls.Add(Row);
				Row.Show();
			}//For Dates
		}//New

		#endregion
	}//Class GenerateDates
}
