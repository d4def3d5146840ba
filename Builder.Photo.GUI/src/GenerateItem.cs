/*
 * Edits one scanned day in place. Each change to the check box, the title or the date is written
 * straight to the shared DateTimeItem, and the label shows the item's day and photo count. The
 * slide show button swaps the Toolkit's work area for a SlideShow over this day, starting at index
 * 0, and passes the days list and this row along.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Builder.Photo.Engine;

namespace Builder.Photo.GUI {

	/// <summary>
	/// One row of the days list (TopLevel is false): the day with its photo count, whether it is
	/// organized, its title and its date, and its slide show.
	/// </summary>
	internal class GenerateItem : Form {
		#region " Window Designer "

		private System.ComponentModel.IContainer components;

		private Label lblDate;
		private CheckBox chkUseDate;
		private TextBox txtTitle;
		private DateTimePicker dtpDate;
		private Label btnSlideShow;

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.lblDate = new System.Windows.Forms.Label();
			this.chkUseDate = new System.Windows.Forms.CheckBox();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.dtpDate = new System.Windows.Forms.DateTimePicker();
			this.btnSlideShow = new System.Windows.Forms.Label();
			this.SuspendLayout();

			//lblDate
			this.lblDate.Location = new System.Drawing.Point(4, 8);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(140, 16);
			//chkUseDate
			this.chkUseDate.Location = new System.Drawing.Point(148, 6);
			this.chkUseDate.Name = "chkUseDate";
			this.chkUseDate.Size = new System.Drawing.Size(48, 20);
			this.chkUseDate.TabIndex = 0;
			this.chkUseDate.Text = "Use";
			this.chkUseDate.CheckedChanged += new System.EventHandler(this.chkUseDate_CheckedChanged);
			//txtTitle
			this.txtTitle.Location = new System.Drawing.Point(200, 6);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(120, 20);
			this.txtTitle.TabIndex = 1;
			this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
			//dtpDate
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point(326, 6);
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.Size = new System.Drawing.Size(110, 20);
			this.dtpDate.TabIndex = 2;
			//btnSlideShow
			this.btnSlideShow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSlideShow.ForeColor = System.Drawing.Color.Blue;
			this.btnSlideShow.Location = new System.Drawing.Point(440, 6);
			this.btnSlideShow.Name = "btnSlideShow";
			this.btnSlideShow.Size = new System.Drawing.Size(76, 20);
			this.btnSlideShow.Text = "Slide Show";
			this.btnSlideShow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnSlideShow.Click += new System.EventHandler(this.btnSlideShow_Click);

			//Form
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(520, 32);
			this.Controls.Add(this.lblDate);
			this.Controls.Add(this.chkUseDate);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.dtpDate);
			this.Controls.Add(this.btnSlideShow);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "GenerateItem";
			this.ResumeLayout(false);
		}

		#endregion
		#region " Private Vars "

		private Toolkit _Toolkit;
		private GenerateDates _Dates;
		private DateTimeItem _Item;

		#endregion
		#region " Constructors / Destructors "

		internal GenerateItem(Toolkit toolkit , GenerateDates Dates , DateTimeItem Item) {
			this.InitializeComponent();
			this.TopLevel = false;
			_Toolkit = toolkit;
			_Dates = Dates;
			_Item = Item;
			// CheckedChanged is already wired by InitializeComponent, so this assignment can fire
			// it. When it does, it only writes the same value back to _Item.UseDate.
			chkUseDate.Checked = _Item.UseDate;
			dtpDate.Value = _Item.Date;
			this.ShowDate();
			// Wired after the value is set, so only the user's change moves the day.
			this.dtpDate.ValueChanged += new System.EventHandler(this.dtpDate_ValueChanged);
		}//New

		#endregion
		#region " Control Events "

		private void chkUseDate_CheckedChanged(object sender , EventArgs e) {
			_Item.UseDate = chkUseDate.Checked;
		}//Sub chkUseDate_CheckedChanged
		private void txtTitle_TextChanged(object sender , EventArgs e) {
			// Runs on every keystroke and passes the whole text each time, so the item always
			// holds the box's current title.
			_Item.SetTitle(txtTitle.Text);
		}//Sub txtTitle_TextChanged
		private void dtpDate_ValueChanged(object sender , EventArgs e) {
			// The label is refreshed after UpdateDate so it shows the item's new day. In the GUI
			// test, moving 2011.07.01 to 2011.08.01 makes Organize file that day under 2011.08.01.
			_Item.UpdateDate(dtpDate.Value);
			this.ShowDate();
		}//Sub dtpDate_ValueChanged
		private void btnSlideShow_Click(object sender , EventArgs e) {
			_Toolkit.SetWorkarea(new SlideShow(_Toolkit , _Dates , this , _Item , 0));
		}//Sub btnSlideShow_Click

		#endregion
		#region " Private Methods "

		private void ShowDate() {
			// This yields text such as "2010.03.05 (2 photos)". The GUI tests find rows by this
			// date prefix.
			lblDate.Text = _Item.Date.ToString("yyyy.MM.dd") + " (" + _Item.Count.ToString() + " photos)";
		}//Sub ShowDate

		#endregion
	}//Class GenerateItem
}
