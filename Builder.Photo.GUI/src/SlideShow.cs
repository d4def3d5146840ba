/*
 * Shows the photos of one DateTimeItem one at a time, in a borderless form embedded as a child
 * control. Navigation labels jump to the first, previous, next or last photo, and previous and
 * next wrap at the ends. A timer advances every 5 seconds while started. Each step swaps a new
 * SlideshowItem into the picture panel. Closing stops the timer and hands the GenerateDates back
 * to Toolkit.SetWorkarea.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Builder.Photo.Engine;

namespace Builder.Photo.GUI {

	internal class SlideShow : Form {
		#region " Window Designer "

		private const string cSTART = "Start";
		/// <summary>
		/// The start/stop label's text doubles as the slideshow state that btnStartStop_Click
		/// tests.
		/// </summary>
		private const string cSTOP = "Stop";
			private System.ComponentModel.IContainer components;

			private Label btnClose;
			private Panel panelTitle;
			private Label btnLast;
			private Label btnNext;
			private Label btnStartStop;
			private Label btnPrevious;
			private Label btnFirst;
			private Panel panelPicture;
			private Timer watchSlideShow;

			/// <summary>
			/// components owns the timer, so disposing the form also disposes it.
			/// </summary>
			protected override void Dispose(bool disposing) {
				if(disposing && components != null) {
					components.Dispose();
				}
				base.Dispose(disposing);
			}

			private void InitializeComponent() {
				this.components = new System.ComponentModel.Container();
				this.btnClose = new System.Windows.Forms.Label();
				this.panelTitle = new System.Windows.Forms.Panel();
				this.btnPrevious = new System.Windows.Forms.Label();
				this.btnFirst = new System.Windows.Forms.Label();
				this.btnLast = new System.Windows.Forms.Label();
				this.btnNext = new System.Windows.Forms.Label();
				this.btnStartStop = new System.Windows.Forms.Label();
				this.panelPicture = new System.Windows.Forms.Panel();
				this.watchSlideShow = new System.Windows.Forms.Timer(this.components);
				this.panelTitle.SuspendLayout();
				this.SuspendLayout();

				//Close
				this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.btnClose.ForeColor = System.Drawing.Color.Blue;
				this.btnClose.Location = new System.Drawing.Point(454, 256);
				this.btnClose.Name = "btnClose";
				this.btnClose.Size = new System.Drawing.Size(56, 23);
				this.btnClose.TabIndex = 3;
				this.btnClose.Text = "Close";
				this.btnClose.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

				//panelTitle
				this.panelTitle.BackColor = System.Drawing.Color.Gainsboro;
				this.panelTitle.Controls.Add(this.btnPrevious);
				this.panelTitle.Controls.Add(this.btnFirst);
				this.panelTitle.Controls.Add(this.btnLast);
				this.panelTitle.Controls.Add(this.btnNext);
				this.panelTitle.Controls.Add(this.btnStartStop);
				this.panelTitle.Location = new System.Drawing.Point(91, 253);
				this.panelTitle.Name = "panelTitle";
				this.panelTitle.Size = new System.Drawing.Size(357, 31);
				this.panelTitle.TabIndex = 17;

				//btnPrevious
				this.btnPrevious.Location = new System.Drawing.Point(117, 5);
				this.btnPrevious.Name = "btnPrevious";
				this.btnPrevious.Size = new System.Drawing.Size(36, 18);
				this.btnPrevious.TabIndex = 23;
				this.btnPrevious.Text = "<";
				this.btnPrevious.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
				//btnFirst
				this.btnFirst.Location = new System.Drawing.Point(85, 5);
				this.btnFirst.Name = "btnFirst";
				this.btnFirst.Size = new System.Drawing.Size(36, 18);
				this.btnFirst.TabIndex = 22;
				this.btnFirst.Text = "|<";
				this.btnFirst.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
				//btnLast
				this.btnLast.Location = new System.Drawing.Point(233, 5);
				this.btnLast.Name = "btnLast";
				this.btnLast.Size = new System.Drawing.Size(36, 18);
				this.btnLast.TabIndex = 21;
				this.btnLast.Text = ">|";
				this.btnLast.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
				//btnNext
				this.btnNext.Location = new System.Drawing.Point(201, 5);
				this.btnNext.Name = "btnNext";
				this.btnNext.Size = new System.Drawing.Size(36, 18);
				this.btnNext.TabIndex = 20;
				this.btnNext.Text = ">";
				this.btnNext.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
				//btnStartStop
				this.btnStartStop.Location = new System.Drawing.Point(159, 5);
				this.btnStartStop.Name = "btnStartStop";
				this.btnStartStop.Size = new System.Drawing.Size(36, 18);
				this.btnStartStop.TabIndex = 19;
				this.btnStartStop.Text = cSTART;
				this.btnStartStop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);

				//panelPicture
				this.panelPicture.Location = new System.Drawing.Point(12, 12);
				this.panelPicture.Name = "panelPicture";
				this.panelPicture.Size = new System.Drawing.Size(498, 235);
				this.panelPicture.TabIndex = 18;

				//Timer
				this.watchSlideShow.Interval = 5000;
				this.watchSlideShow.Tick += new System.EventHandler(this.watchSlideShow_Tick);

				//Form
				this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.BackColor = System.Drawing.Color.White;
				this.ClientSize = new System.Drawing.Size(522, 285);
				this.Controls.Add(this.panelPicture);
				this.Controls.Add(this.panelTitle);
				this.Controls.Add(this.btnClose);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
				this.Name = "SlideShow";
				this.panelTitle.ResumeLayout(false);
				this.ResumeLayout(false);

			}


		#endregion
		#region " Private Vars "

		/// <summary>
		/// Index into _Item of the photo now shown; only GenerateImage sets it.
		/// </summary>
		private int _CurrentItem;
		private Toolkit _Toolkit;
		private GenerateDates _Dates;
		private DateTimeItem _Item;
		private GenerateItem _ParentForm;

		#endregion

		#region " Constructors / Destructors "

		internal SlideShow(Toolkit toolkit , GenerateDates Dates , GenerateItem ParentForm , DateTimeItem Item , int Index) {
			this.InitializeComponent();
			// A non-top-level form can be added to another control's Controls collection.
			this.TopLevel = false;
			_Toolkit = toolkit;
			_Dates = Dates;
			_ParentForm = ParentForm;
			_Item = Item;
			GenerateImage(Index);
		}//New

		#endregion
		#region " Control Events "

		private void watchSlideShow_Tick(object sender , EventArgs e) {
			int NextItem = _CurrentItem + 1;
			// With 4 photos, index 3 wraps to 0.
			if(NextItem == _Item.Count)
				NextItem = 0;
			GenerateImage(NextItem);
		} 
		private void btnStartStop_Click(object sender , EventArgs e) {
			if(btnStartStop.Text == cSTART) {
				watchSlideShow.Enabled = true;
				btnStartStop.Text = cSTOP;
			} else {
				watchSlideShow.Enabled = false;
				btnStartStop.Text = cSTART;
			}//If btnStartStop

		}//Sub btnStartStop_Click
		private void btnFirst_Click(object sender , EventArgs e) {
			GenerateImage(0);
		}//Sub btnFirst_Click
		private void btnPrevious_Click(object sender , EventArgs e) {
			int NextItem = _CurrentItem - 1;
			if(NextItem < 0)
				NextItem = _Item.Count - 1;
			GenerateImage(NextItem);
		}//Sub btnPrevious_Click
		private void btnNext_Click(object sender , EventArgs e) {
			int NextItem = _CurrentItem + 1;
			if(NextItem == _Item.Count)
				NextItem = 0;
			GenerateImage(NextItem);
		}//Sub btnNext_Click
		private void btnLast_Click(object sender , EventArgs e) {
			GenerateImage(_Item.Count - 1);
		}//Sub btnLast_Click
		private void btnClose_Click(object sender , EventArgs e) {
			// Stopping first keeps a pending tick from loading another photo into the closed form.
			watchSlideShow.Enabled = false;
			this.Close();
			_Toolkit.SetWorkarea(_Dates);
		}//Sub btnClose_Click

		#endregion

		#region " Private Methods "

		/// <summary>
		/// Adds the new picture before removing the old one so the panel is never empty between the
		/// two steps; the old one is then disposed with its photo.
		/// </summary>
		private void GenerateImage(int NextItem) {
			SlideshowItem oldItem;
			// At most one item sits in the panel between calls, since each call removes the old
			// item after adding the new one.
			if(panelPicture.Controls.Count > 0)
				oldItem = (SlideshowItem)panelPicture.Controls[0];
			else
				oldItem = null;
			_CurrentItem = NextItem;
			SlideshowItem newItem = new SlideshowItem(_Item[_CurrentItem].FileName);
			panelPicture.Controls.Add(newItem);
			newItem.Show();
			if(oldItem != null) {
				panelPicture.Controls.Remove(oldItem);
				oldItem.Dispose();
			}//If oldItem
		}//Sub GenerateImage

		#endregion
	}//Class SlideShow
}
