/*
 * Holds one Binder, which carries both the settings and the scan results, plus an AsyncCallouts
 * built over that Binder and the status label. Load and Organize each first copy the controls into
 * the Binder and save its configuration. They then start their work through the callouts and show
 * the result in the work area: the days list after Load, and a read-only log box after Organize.
 * The Help button starts or ends a HelpCollection tour over the settings controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Builder.Photo.Engine;

namespace Builder.Photo.GUI {

	/// <summary>
	/// The main window: the scan and output settings on the left, the work area on the right where
	/// the days list, a slide show or the log is shown.
	/// </summary>
	internal class Toolkit : Form {
		#region " Window Designer "

		private System.ComponentModel.IContainer components;

		private Label lblLoadDirectory;
		private TextBox txtLoadDirectory;
		private CheckBox chkDeepDive;
		private Label lblOutputDirectory;
		private TextBox txtOutputDirectory;
		private Label lblPattern;
		private ComboBox cmbPattern;
		private Label lblDigits;
		private NumericUpDown numDigits;
		private CheckBox chkDeleteOriginal;
		private Label btnLoad;
		private Label btnOrganize;
		private Label btnHelp;
		private Label lblHelpDescription;
		private Label btnHelpPrevious;
		private Label btnHelpNext;
		private Label lblStatus;
		private Panel panelWorkarea;

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.lblLoadDirectory = new System.Windows.Forms.Label();
			this.txtLoadDirectory = new System.Windows.Forms.TextBox();
			this.chkDeepDive = new System.Windows.Forms.CheckBox();
			this.lblOutputDirectory = new System.Windows.Forms.Label();
			this.txtOutputDirectory = new System.Windows.Forms.TextBox();
			this.lblPattern = new System.Windows.Forms.Label();
			this.cmbPattern = new System.Windows.Forms.ComboBox();
			this.lblDigits = new System.Windows.Forms.Label();
			this.numDigits = new System.Windows.Forms.NumericUpDown();
			this.chkDeleteOriginal = new System.Windows.Forms.CheckBox();
			this.btnLoad = new System.Windows.Forms.Label();
			this.btnOrganize = new System.Windows.Forms.Label();
			this.btnHelp = new System.Windows.Forms.Label();
			this.lblHelpDescription = new System.Windows.Forms.Label();
			this.btnHelpPrevious = new System.Windows.Forms.Label();
			this.btnHelpNext = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.panelWorkarea = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.numDigits)).BeginInit();
			this.SuspendLayout();

			//lblLoadDirectory
			this.lblLoadDirectory.Location = new System.Drawing.Point(12, 12);
			this.lblLoadDirectory.Name = "lblLoadDirectory";
			this.lblLoadDirectory.Size = new System.Drawing.Size(230, 16);
			this.lblLoadDirectory.Text = "Load directory";
			//txtLoadDirectory
			this.txtLoadDirectory.Location = new System.Drawing.Point(12, 30);
			this.txtLoadDirectory.Name = "txtLoadDirectory";
			this.txtLoadDirectory.Size = new System.Drawing.Size(230, 20);
			this.txtLoadDirectory.TabIndex = 0;
			//chkDeepDive
			this.chkDeepDive.Location = new System.Drawing.Point(12, 54);
			this.chkDeepDive.Name = "chkDeepDive";
			this.chkDeepDive.Size = new System.Drawing.Size(230, 20);
			this.chkDeepDive.TabIndex = 1;
			this.chkDeepDive.Text = "Deep dive";
			//lblOutputDirectory
			this.lblOutputDirectory.Location = new System.Drawing.Point(12, 82);
			this.lblOutputDirectory.Name = "lblOutputDirectory";
			this.lblOutputDirectory.Size = new System.Drawing.Size(230, 16);
			this.lblOutputDirectory.Text = "Output directory";
			//txtOutputDirectory
			this.txtOutputDirectory.Location = new System.Drawing.Point(12, 100);
			this.txtOutputDirectory.Name = "txtOutputDirectory";
			this.txtOutputDirectory.Size = new System.Drawing.Size(230, 20);
			this.txtOutputDirectory.TabIndex = 2;
			//lblPattern
			this.lblPattern.Location = new System.Drawing.Point(12, 128);
			this.lblPattern.Name = "lblPattern";
			this.lblPattern.Size = new System.Drawing.Size(230, 16);
			this.lblPattern.Text = "File name pattern";
			//cmbPattern
			this.cmbPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPattern.Location = new System.Drawing.Point(12, 146);
			this.cmbPattern.Name = "cmbPattern";
			this.cmbPattern.Size = new System.Drawing.Size(230, 21);
			this.cmbPattern.TabIndex = 3;
			//lblDigits
			this.lblDigits.Location = new System.Drawing.Point(12, 178);
			this.lblDigits.Name = "lblDigits";
			this.lblDigits.Size = new System.Drawing.Size(60, 16);
			this.lblDigits.Text = "Digits";
			//numDigits
			this.numDigits.Location = new System.Drawing.Point(76, 176);
			this.numDigits.Minimum = new decimal(1);
			this.numDigits.Maximum = new decimal(10);
			this.numDigits.Name = "numDigits";
			this.numDigits.Size = new System.Drawing.Size(50, 20);
			this.numDigits.TabIndex = 4;
			//chkDeleteOriginal
			this.chkDeleteOriginal.Location = new System.Drawing.Point(12, 204);
			this.chkDeleteOriginal.Name = "chkDeleteOriginal";
			this.chkDeleteOriginal.Size = new System.Drawing.Size(230, 20);
			this.chkDeleteOriginal.TabIndex = 5;
			this.chkDeleteOriginal.Text = "Delete original";
			//btnLoad
			this.btnLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnLoad.ForeColor = System.Drawing.Color.Blue;
			this.btnLoad.Location = new System.Drawing.Point(12, 234);
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.Size = new System.Drawing.Size(70, 23);
			this.btnLoad.Text = "Load";
			this.btnLoad.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
			//btnOrganize
			this.btnOrganize.Font = this.btnLoad.Font;
			this.btnOrganize.ForeColor = System.Drawing.Color.Blue;
			this.btnOrganize.Location = new System.Drawing.Point(92, 234);
			this.btnOrganize.Name = "btnOrganize";
			this.btnOrganize.Size = new System.Drawing.Size(70, 23);
			this.btnOrganize.Text = "Organize";
			this.btnOrganize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnOrganize.Click += new System.EventHandler(this.btnOrganize_Click);
			//btnHelp
			this.btnHelp.Font = this.btnLoad.Font;
			this.btnHelp.ForeColor = System.Drawing.Color.Blue;
			this.btnHelp.Location = new System.Drawing.Point(172, 234);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(70, 23);
			this.btnHelp.Text = "Help";
			this.btnHelp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			//lblHelpDescription
			this.lblHelpDescription.Location = new System.Drawing.Point(12, 264);
			this.lblHelpDescription.Name = "lblHelpDescription";
			this.lblHelpDescription.Size = new System.Drawing.Size(230, 40);
			//btnHelpPrevious
			this.btnHelpPrevious.ForeColor = System.Drawing.Color.Blue;
			this.btnHelpPrevious.Location = new System.Drawing.Point(12, 306);
			this.btnHelpPrevious.Name = "btnHelpPrevious";
			this.btnHelpPrevious.Size = new System.Drawing.Size(70, 18);
			//btnHelpNext
			this.btnHelpNext.ForeColor = System.Drawing.Color.Blue;
			this.btnHelpNext.Location = new System.Drawing.Point(172, 306);
			this.btnHelpNext.Name = "btnHelpNext";
			this.btnHelpNext.Size = new System.Drawing.Size(70, 18);
			this.btnHelpNext.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//lblStatus
			this.lblStatus.Location = new System.Drawing.Point(12, 332);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(776, 18);
			//panelWorkarea
			this.panelWorkarea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelWorkarea.Location = new System.Drawing.Point(254, 12);
			this.panelWorkarea.Name = "panelWorkarea";
			this.panelWorkarea.Size = new System.Drawing.Size(534, 312);

			//Form
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(800, 356);
			this.Controls.Add(this.lblLoadDirectory);
			this.Controls.Add(this.txtLoadDirectory);
			this.Controls.Add(this.chkDeepDive);
			this.Controls.Add(this.lblOutputDirectory);
			this.Controls.Add(this.txtOutputDirectory);
			this.Controls.Add(this.lblPattern);
			this.Controls.Add(this.cmbPattern);
			this.Controls.Add(this.lblDigits);
			this.Controls.Add(this.numDigits);
			this.Controls.Add(this.chkDeleteOriginal);
			this.Controls.Add(this.btnLoad);
			this.Controls.Add(this.btnOrganize);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.lblHelpDescription);
			this.Controls.Add(this.btnHelpPrevious);
			this.Controls.Add(this.btnHelpNext);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.panelWorkarea);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Toolkit";
			this.Text = "Builder Photo";
			((System.ComponentModel.ISupportInitialize)(this.numDigits)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
		#region " Private Vars "

		private Binder _Binder;
		private AsyncCallouts _Callouts;
		private HelpCollection _Help;

		#endregion
		#region " Constructors / Destructors "

		internal Toolkit() {
			this.InitializeComponent();
			_Binder = new Binder();
			_Callouts = new AsyncCallouts(_Binder , lblStatus);
			// The controls start from the settings that Binder read from Configuration.xml.
			txtLoadDirectory.Text = _Binder.LoadDirectory;
			chkDeepDive.Checked = _Binder.DeepDive;
			txtOutputDirectory.Text = _Binder.OutputDirectory;
			for(int i = 0; i < _Binder.Patterns.Count; i++)
				cmbPattern.Items.Add(_Binder.Patterns[i]);
			// The saved index must lie within the patterns just added. A ComboBox throws
			// ArgumentOutOfRangeException for any index other than -1 that is out of range.
			cmbPattern.SelectedIndex = _Binder.Patterns.SelectedPattern;
			// numDigits accepts only 1 to 10. A saved value outside that range makes NumericUpDown
			// throw here.
			numDigits.Value = _Binder.NumberOfCharacters;
			chkDeleteOriginal.Checked = _Binder.DeleteOriginal;
			this.GenerateHelp();
		}//New

		#endregion
		#region " Control Events "

		private void btnLoad_Click(object sender , EventArgs e) {
			this.SaveSettings();
			// LoadDirectory is copied here, after SaveSettings, because SaveSettings does not copy
			// it.
			_Binder.LoadDirectory = txtLoadDirectory.Text;
			_Callouts.StartGenerateDates();
			// The days list reads Binder.Dates once, in its constructor, right after
			// StartGenerateDates returns. The GUI test finds every row straight after the click.
			this.SetWorkarea(new GenerateDates(this , _Binder));
		}//Sub btnLoad_Click
		private void btnOrganize_Click(object sender , EventArgs e) {
			this.SaveSettings();
			_Callouts.StartGenerateOutput();
			TextBox LogBox = new TextBox();
			LogBox.Multiline = true;
			LogBox.ReadOnly = true;
			LogBox.ScrollBars = ScrollBars.Both;
			// The log is read once, when Organize is clicked. The box does not follow later
			// changes to Binder.Log.
			LogBox.Text = _Binder.Log;
			this.SetWorkarea(LogBox);
		}//Sub btnOrganize_Click
		private void btnHelp_Click(object sender , EventArgs e) {
			if(_Help.Running)
				_Help.EndTour();
			else
				_Help.StartTour();
		}//Sub btnHelp_Click

		#endregion
		#region " Internal Methods "

		/// <summary>
		/// Shows one child filling the work area. The child it replaces is only taken out, not
		/// disposed, so a slide show can hand the same days list back.
		/// </summary>
		internal void SetWorkarea(Control Child) {
			panelWorkarea.Controls.Clear();
			Child.Dock = DockStyle.Fill;
			panelWorkarea.Controls.Add(Child);
			Child.Show();
		}//Sub SetWorkarea

		#endregion
		#region " Private Methods "

		private void SaveSettings() {
			_Binder.DeepDive = chkDeepDive.Checked;
			_Binder.OutputDirectory = txtOutputDirectory.Text;
			_Binder.Patterns.SelectedPattern = cmbPattern.SelectedIndex;
			// Casting to int is exact because NumericUpDown's DecimalPlaces stays at its default
			// of 0 here.
			_Binder.NumberOfCharacters = (int)numDigits.Value;
			_Binder.DeleteOriginal = chkDeleteOriginal.Checked;
			_Binder.SaveConfiguration();
		}//Sub SaveSettings

		private void GenerateHelp() {
			// Steps are added in the order the tour visits them. The GUI test reaches the sixth
			// and last step, chkDeleteOriginal, after five clicks on Next.
			_Help = new HelpCollection(lblHelpDescription , btnHelpNext , btnHelpPrevious);
			// This step also names its caption label, so that label is highlighted together with
			// the text box.
			_Help.Add(new HelpStep(_Help , txtLoadDirectory , lblLoadDirectory) , "The folder whose photos Load reads.");
			_Help.Add(new HelpStep(_Help , chkDeepDive) , "Reads the photos of the subfolders too.");
			_Help.Add(new HelpStep(_Help , txtOutputDirectory , lblOutputDirectory) , "Where Organize files the photos; empty puts them beside the originals.");
			_Help.Add(new HelpStep(_Help , cmbPattern) , "How the copied photos are named.");
			_Help.Add(new HelpStep(_Help , numDigits) , "How many digits the photo number has.");
			_Help.Add(new HelpStep(_Help , chkDeleteOriginal) , "Deletes each original once it is copied.");
		}//Sub GenerateHelp

		#endregion
	}//Class Toolkit
}
