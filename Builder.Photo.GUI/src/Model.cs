/*
 * Drives a guided help tour over form controls and holds the GUI's settings. HelpCollection keeps
 * HelpSteps in order and moves a current index when its Next and Previous labels are clicked. Each
 * move unhighlights the old step before highlighting the new one. A step writes its description
 * and the Next/Previous captions into the collection's labels, recolours its controls, and
 * restores them from snapshots taken at construction. Binder carries the values the background
 * jobs read and write, and loads or saves the persistent ones in Configuration.xml beside the
 * executable.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Builder.Photo.Engine;

namespace Builder.Photo.GUI {

	/// <summary>
	/// One tour stop bound to a single control, or to a textbox with its label; the constructor
	/// used fixes which kind, and only that kind gets an _Original snapshot.
	/// </summary>
	internal class HelpStep {
		#region " Private Vars "

		private HelpCollection _Collection;
		private Label _DisplayLabel;

		private string _Description;
		private TextBox _SelectedTextbox;
		private Label _SelectedLabel;
		private CheckBox _SelectedCheckBox;
		private ComboBox _SelectedComboBox;
		private NumericUpDown _SelectedNumericUpDown;

		/// <summary>
		/// Unattached controls that only hold the bound control's colours and font as they were at
		/// construction, for unhighlighting to restore.
		/// </summary>
		private TextBox _OriginalTextbox;
		private Label _OriginalLabel;
		private CheckBox _OriginalCheckBox;
		private ComboBox _OriginalComboBox;
		private NumericUpDown _OriginalNumericUpDown;
		#endregion
		#region " Constructors "

		/// <summary>
		/// Copies BackColor, ForeColor and Font into a fresh CheckBox; the other constructors do
		/// the same for their own control kind.
		/// </summary>
		internal HelpStep(HelpCollection Collection, CheckBox c) {
			_Collection = Collection;
			_Description = string.Empty;
			_SelectedTextbox = null;
			_SelectedLabel = null;
			_SelectedCheckBox = c;
			_SelectedComboBox = null;
			_SelectedNumericUpDown = null;
			// Nulls every snapshot, so only the one created on the following lines exists for this
			// step.
			InitializeOriginalElements();
			_OriginalCheckBox = new CheckBox();
			_OriginalCheckBox.BackColor = _SelectedCheckBox.BackColor;
			_OriginalCheckBox.ForeColor = _SelectedCheckBox.ForeColor;
			_OriginalCheckBox.Font = _SelectedCheckBox.Font;
		}//New

		internal HelpStep(HelpCollection Collection, ComboBox c) {
			_Collection = Collection;
			_Description = string.Empty;
			_SelectedTextbox = null;
			_SelectedLabel = null;
			_SelectedCheckBox = null;
			_SelectedComboBox = c;
			_SelectedNumericUpDown = null;
			InitializeOriginalElements();
			_OriginalComboBox = new ComboBox();
			_OriginalComboBox.BackColor = _SelectedComboBox.BackColor;
			_OriginalComboBox.ForeColor = _SelectedComboBox.ForeColor;
			_OriginalComboBox.Font = _SelectedComboBox.Font;
		}//New

		internal HelpStep(HelpCollection Collection, NumericUpDown n) {
			_Collection = Collection;
			_Description = string.Empty;
			_SelectedTextbox = null;
			_SelectedLabel = null;
			_SelectedCheckBox = null;
			_SelectedComboBox = null;
			_SelectedNumericUpDown = n;
			InitializeOriginalElements();
			_OriginalNumericUpDown = new NumericUpDown();
			_OriginalNumericUpDown.BackColor = _SelectedNumericUpDown.BackColor;
			_OriginalNumericUpDown.ForeColor = _SelectedNumericUpDown.ForeColor;
			_OriginalNumericUpDown.Font = _SelectedNumericUpDown.Font;
		}//New

		internal HelpStep(HelpCollection Collection , TextBox tb , Label l) {
			_Collection = Collection;
			_Description = string.Empty;
			_SelectedTextbox = tb;
			_SelectedLabel = l;
			_SelectedCheckBox = null;
			_SelectedComboBox = null;
			_SelectedNumericUpDown = null;
			InitializeOriginalElements();
			_OriginalTextbox = new TextBox();
			_OriginalTextbox.BackColor = _SelectedTextbox.BackColor;
			_OriginalTextbox.ForeColor = _SelectedTextbox.ForeColor;
			_OriginalTextbox.Font = _SelectedTextbox.Font;
			_OriginalLabel = new Label();
			_OriginalLabel.BackColor = _SelectedLabel.BackColor;
			_OriginalLabel.ForeColor = _SelectedLabel.ForeColor;
			_OriginalLabel.Font = _SelectedLabel.Font;
		}//New

		internal HelpStep(HelpCollection Collection , TextBox tb) {
			_Collection = Collection;
			_Description = string.Empty;
			_SelectedTextbox = tb;
			_SelectedLabel = null;
			_SelectedCheckBox = null;
			_SelectedComboBox = null;
			_SelectedNumericUpDown = null;
			InitializeOriginalElements();
			_OriginalTextbox = new TextBox();
			_OriginalTextbox.BackColor = _SelectedTextbox.BackColor;
			_OriginalTextbox.ForeColor = _SelectedTextbox.ForeColor;
			_OriginalTextbox.Font = _SelectedTextbox.Font;
		}//New

		internal HelpStep(HelpCollection Collection , Label l) {
			_Collection = Collection;
			_Description = string.Empty;
			_SelectedTextbox = null;
			_SelectedLabel = l;
			_SelectedCheckBox = null;
			_SelectedComboBox = null;
			_SelectedNumericUpDown = null;
			InitializeOriginalElements();
			_OriginalLabel = new Label();
			_OriginalLabel.BackColor = _SelectedLabel.BackColor;
			_OriginalLabel.ForeColor = _SelectedLabel.ForeColor;
			_OriginalLabel.Font = _SelectedLabel.Font;
		}//New

		#endregion
		#region " Properties "

		internal string Description {
			get { return _Description; }
			set { _Description = value; }
		}//GET-SET Description
		internal TextBox SelectedTextbox {
			get { return _SelectedTextbox; }
			set { _SelectedTextbox = value; }
		}//GET-SET SelectedTextbox
		internal Label SelectedLabel {
			get { return _SelectedLabel; }
			set { _SelectedLabel = value; }
		}//GET-SET SelectedLabel
		internal CheckBox SelectedCheckBox {
			get { return _SelectedCheckBox; }
			set { _SelectedCheckBox = value; }
		}//GET-SET SelectedCheckBox
		internal ComboBox SelectedComboBox {
			get { return _SelectedComboBox; }
			set { _SelectedComboBox = value; }
		}//GET-SET SelectedComboBox
		internal NumericUpDown SelectedNumericUpDown {
			get { return _SelectedNumericUpDown; }
			set { _SelectedNumericUpDown = value; }
		}//GET-SET SelectedNumericUpDown
		internal bool HasTextbox {
			get { return _SelectedTextbox != null; }
		}//GET HasTextbox
		internal bool HasLabel {
			get { return _SelectedLabel != null; }
		}//GET HasLabel
		internal bool HasCheckBox {
			get { return _SelectedCheckBox != null; }
		}//GET HasCheckBox
		internal bool HasComboBox {
			get { return _SelectedComboBox != null; }
		}//GET HasComboBox
		internal bool HasNumericUpDown {
			get { return _SelectedNumericUpDown != null; }
		}//GET HasNumericUpDown
		#endregion
		#region " Public Methods "

		/// <summary>
		/// Only the first matching branch runs, in the order textbox with label, textbox, label,
		/// combo box, check box, numeric box, so a step built with a textbox and label highlights
		/// both. Highlighting sets a black background and white text, except on a label.
		/// </summary>
		internal void HighlightItems() {
			//TEXTBOX
			if(this.HasTextbox && this.HasLabel)
				this.HighlightTextboxLabel();
			else if(this.HasTextbox)
				this.HighlightTextbox();
			//LABEL
			else if(this.HasLabel)
				this.HighlightLabel();
			//COMBOBOX
			else if(this.HasComboBox)
				this.HighlightComboBox();
			//CHECKBOX
			else if(this.HasCheckBox)
				this.HighlightCheckBox();
			//NUMERICUPDOWN
			else if(this.HasNumericUpDown)
				this.HighlightNumericUpDown();
			_Collection.DisplayLabel.Text = this.Description;
			// Captions are set only where a neighbour exists; on the last of three steps, Next
			// keeps the empty text left by the previous step's unhighlight, so it reads as blank.
			if(_Collection.HasNext(this))
				_Collection.NextStep.Text = "Next";
			if(_Collection.HasPrevious(this))
				_Collection.PreviousStep.Text = "Previous";
		}//Sub HighlightItems

		/// <summary>
		/// Takes the same branch as HighlightItems so the controls recoloured are the ones
		/// restored; restoring also resets Font.
		/// </summary>
		internal void UnhighlightItems() {
			//TEXTBOX
			if(this.HasTextbox && this.HasLabel)
				this.UnhighlightTextboxLabel();
			else if(this.HasTextbox)
				this.UnhighlightTextbox();
			//LABEL
			else if(this.HasLabel)
				this.UnhighlightLabel();
			//COMBOBOX
			else if(this.HasComboBox)
				this.UnhighlightComboBox();
			//CHECKBOX
			else if(this.HasCheckBox)
				this.UnhighlightCheckBox();
			//NUMERICUPDOWN
			else if(this.HasNumericUpDown)
				this.UnhighlightNumericUpDown();
			_Collection.DisplayLabel.Text = string.Empty;
			// Clears a caption only where this step set one, which is why MoveTo unhighlights
			// before highlighting: the reverse order would wipe the new step's captions.
			if(_Collection.HasNext(this))
				_Collection.NextStep.Text = string.Empty;
			if(_Collection.HasPrevious(this))
				_Collection.PreviousStep.Text = string.Empty;
		}//Sub UnhighlightItems

		#endregion
		#region " Private Methods "

		private void InitializeOriginalElements() {
			this._OriginalTextbox = null;
			this._OriginalLabel = null;
			this._OriginalCheckBox = null;
			this._OriginalComboBox = null;
			this._OriginalNumericUpDown = null;
		}//Sub InitializeOriginalElements

		//TEXTBOX-LABEL
		private void HighlightTextboxLabel() {
			this.HighlightTextbox();
			this.HighlightLabel();
		}//Sub HighlightTextboxLabel
		private void HighlightTextbox() {
			_SelectedTextbox.BackColor = System.Drawing.Color.Black;
			_SelectedTextbox.ForeColor = System.Drawing.Color.White;
		}//Sub HighlightTextbox
		private void HighlightLabel() {
			// A highlighted label keeps its background and font; only the text turns red, while
			// unhighlighting resets all three.
			_SelectedLabel.ForeColor = System.Drawing.Color.Red;
		}//Sub HighlightLabel
		//CHECKBOX
		private void HighlightCheckBox() {
			_SelectedCheckBox.BackColor = System.Drawing.Color.Black;
			_SelectedCheckBox.ForeColor = System.Drawing.Color.White;
		}//Sub HighlightCheckBox
		//COMBOBOX
		private void HighlightComboBox() {
			_SelectedComboBox.BackColor = System.Drawing.Color.Black;
			_SelectedComboBox.ForeColor = System.Drawing.Color.White;
		}//Sub HighlightComboBox
		//NUMERICUPDOWN
		private void HighlightNumericUpDown() {
			_SelectedNumericUpDown.BackColor = System.Drawing.Color.Black;
			_SelectedNumericUpDown.ForeColor = System.Drawing.Color.White;
		}//Sub HighlightNumericUpDown

		//TEXTBOX-LABEL
		private void UnhighlightTextboxLabel() {
			this.UnhighlightTextbox();
			this.UnhighlightLabel();
		}//Sub UnhighlightTextboxLabel
		private void UnhighlightTextbox() {
			// Needs _OriginalTextbox, which only the two textbox constructors create.
			_SelectedTextbox.BackColor = _OriginalTextbox.BackColor;
			_SelectedTextbox.ForeColor = _OriginalTextbox.ForeColor;
			_SelectedTextbox.Font = _OriginalTextbox.Font;
		}//Sub UnhighlightTextbox
		private void UnhighlightLabel() {
			_SelectedLabel.BackColor = _OriginalLabel.BackColor;
			_SelectedLabel.ForeColor = _OriginalLabel.ForeColor;
			_SelectedLabel.Font = _OriginalLabel.Font;
		}//Sub UnhighlightLabel
		//CHECKBOX
		private void UnhighlightCheckBox() {
			_SelectedCheckBox.BackColor = _OriginalCheckBox.BackColor;
			_SelectedCheckBox.ForeColor = _OriginalCheckBox.ForeColor;
			_SelectedCheckBox.Font = _OriginalCheckBox.Font;
		}//Sub UnhighlightCheckBox
		//COMBOBOX
		private void UnhighlightComboBox() {
			_SelectedComboBox.BackColor = _OriginalComboBox.BackColor;
			_SelectedComboBox.ForeColor = _OriginalComboBox.ForeColor;
			_SelectedComboBox.Font = _OriginalComboBox.Font;
		}//Sub UnhighlightComboBox
		//NUMERICUPDOWN
		private void UnhighlightNumericUpDown() {
			_SelectedNumericUpDown.BackColor = _OriginalNumericUpDown.BackColor;
			_SelectedNumericUpDown.ForeColor = _OriginalNumericUpDown.ForeColor;
			_SelectedNumericUpDown.Font = _OriginalNumericUpDown.Font;
		}//Sub UnhighlightNumericUpDown

		#endregion

	}//Class HelpStep

	/// <summary>
	/// The help tour: the steps in order, the one highlighted now, and the description, Next and
	/// Previous labels that the steps write into.
	/// </summary>
	internal class HelpCollection {
		#region " Private Vars "

		private Label _DisplayLabel;
		private Label _NextStep;
		private Label _PreviousStep;

		/// <summary>
		/// Steps in tour order; positions in this list are what HasNext, HasPrevious and MoveTo
		/// work with.
		/// </summary>
		private System.Collections.ArrayList _Steps;
		private int _CurrentStep;

		#endregion
		#region " Constructors "

		internal HelpCollection(Label DisplayLabel , Label NextStep , Label PreviousStep) {
			_DisplayLabel = DisplayLabel;
			_NextStep = NextStep;
			_PreviousStep = PreviousStep;
			_Steps = new System.Collections.ArrayList();
			// -1 while no tour runs.
			_CurrentStep = -1;
			// Subscribed once here; the handlers ignore clicks unless a tour is running (Next) or
			// past its first step (Previous).
			_NextStep.Click += new EventHandler(this.NextStep_Click);
			_PreviousStep.Click += new EventHandler(this.PreviousStep_Click);
		}//New

		#endregion
		#region " Properties "

		internal Label DisplayLabel {
			get { return _DisplayLabel; }
		}//GET DisplayLabel
		internal Label NextStep {
			get { return _NextStep; }
		}//GET NextStep
		internal Label PreviousStep {
			get { return _PreviousStep; }
		}//GET PreviousStep
		internal bool Running {
			get { return _CurrentStep >= 0; }
		}//GET Running

		#endregion
		#region " Public Methods "

		/// <summary>
		/// Appending sets the tour order; Description is stored on the step itself, so adding the
		/// same step twice keeps only the later text.
		/// </summary>
		internal void Add(HelpStep Step , string Description) {
			Step.Description = Description;
			_Steps.Add(Step);
		}//Sub Add
		internal bool HasNext(HelpStep Step) {
			// IndexOf gives the first occurrence, or -1 for a step not in the list; with 3 steps,
			// index 1 gives 1 < 2, true, and index 2 gives 2 < 2, false.
			return _Steps.IndexOf(Step) < _Steps.Count - 1;
		}//Function HasNext
		internal bool HasPrevious(HelpStep Step) {
			// Both -1 for an unknown step and 0 for the first step give false.
			return _Steps.IndexOf(Step) > 0;
		}//Function HasPrevious
		internal void StartTour() {
			// With no steps the index stays -1, so Running stays false and the click handlers do
			// nothing.
			if(_Steps.Count == 0)
				return;
			_CurrentStep = 0;
			((HelpStep)_Steps[_CurrentStep]).HighlightItems();
		}//Sub StartTour
		internal void EndTour() {
			// Only a running tour has a highlighted step to restore; a second call finds Running
			// false and only resets the index.
			if(this.Running)
				((HelpStep)_Steps[_CurrentStep]).UnhighlightItems();
			_CurrentStep = -1;
		}//Sub EndTour

		#endregion
		#region " Control Events "

		private void NextStep_Click(object sender , EventArgs e) {
			// From -1, the Running test blocks a move; from the last index (Count - 1), the bound
			// blocks it.
			if(this.Running && _CurrentStep < _Steps.Count - 1)
				this.MoveTo(_CurrentStep + 1);
		}//Sub NextStep_Click
		private void PreviousStep_Click(object sender , EventArgs e) {
			// This test also excludes -1, so a stopped tour is not moved.
			if(_CurrentStep > 0)
				this.MoveTo(_CurrentStep - 1);
		}//Sub PreviousStep_Click

		#endregion
		#region " Private Methods "

		/// <summary>
		/// The index must be in range and a tour must be running; both click handlers check this
		/// before calling.
		/// </summary>
		private void MoveTo(int Index) {
			((HelpStep)_Steps[_CurrentStep]).UnhighlightItems();
			_CurrentStep = Index;
			((HelpStep)_Steps[_CurrentStep]).HighlightItems();
		}//Sub MoveTo

		#endregion
	}//Class HelpCollection

	/// <summary>
	/// Settings and results shared between the form and the background jobs. DeepDive,
	/// DeleteOriginal, NumberOfCharacters, the selected output pattern and OutputDirectory persist,
	/// while LoadDirectory, Dates, Log and Status live only in memory.
	/// </summary>
	internal class Binder {
		#region " Private Vars "

		private DateTimeCollection _Dates;
		
		private bool _DeepDive;
		private bool _DeleteOriginal;

		private string _LoadDirectory;
		private string _Log;
		private int _NumberOfCharacters;
		private string _OutputDirectory;

		private OutputPatterns _Patterns;
		/// <summary>
		/// Handed to the engine calls so their progress text can be polled from the UI thread.
		/// </summary>
		private Postback _Status;

		#endregion
		#region " Constructors "

		internal Binder() {
			_Dates = new DateTimeCollection();

			_DeepDive = false;
			_DeleteOriginal = false;
			_LoadDirectory = string.Empty;
			_NumberOfCharacters = 3;
			_OutputDirectory = string.Empty;

			// Must exist before LoadConfiguration, which writes its SelectedPattern.
			_Patterns = new OutputPatterns();
			_Status = new Postback();
			// Overwrites the defaults above from the file; on first run the file is missing, so
			// these defaults are saved and read straight back, e.g. NumberOfCharacters 3.
			LoadConfiguration();
		}//New

		#endregion
		#region " Properties "

		public DateTimeCollection Dates {
			get { return _Dates; }
			set { _Dates = value; }
		}//GET-SET Dates
		public bool DeepDive {
			get { return _DeepDive; }
			set { _DeepDive = value; }
		}//GET-SET DeepDive
		public bool DeleteOriginal {
			get { return _DeleteOriginal; }
			set { _DeleteOriginal = value; }
		}//GET-SET DeleteOriginal
		public string LoadDirectory {
			get { return _LoadDirectory; }
			set { _LoadDirectory = value; }
		}//GET-SET LoadDirectory
		public string Log {
			get { return _Log; }
			set { _Log = value; }
		}//GET-SET Log
		public int NumberOfCharacters {
			get { return _NumberOfCharacters; }
			set { _NumberOfCharacters = value; }
		}//GET-SET NumberOfCharacters
		public string OutputDirectory {
			get { return _OutputDirectory; }
			set { _OutputDirectory = value; }
		}//GET-SET OutputDirectory
		public OutputPatterns Patterns {
			get { return _Patterns; }
			set { _Patterns = value; }
		}//GET-SET Patterns
		public Postback Status {
			get { return _Status; }
			set { _Status = value; }
		}//GET-SET Status

		#endregion
		#region " Control Methods "

		internal void LoadConfiguration() {
			if(System.IO.File.Exists(this.GetDirectory() + "Configuration.xml") == false)
				this.SaveConfiguration();
			XmlDocument ConfigDoc = new XmlDocument();
			// With no resolver, the loader fetches no external entities or DTDs that the file
			// might reference.
			ConfigDoc.XmlResolver = null;
			ConfigDoc.Load(this.GetDirectory() + "Configuration.xml");
			// A missing element makes SelectSingleNode return null and GetValue throw, and a value
			// that bool.Parse or int.Parse cannot read throws FormatException; either failure
			// propagates out of the Binder constructor.
			_DeepDive = bool.Parse(this.GetValue(ConfigDoc , "DeepDive"));
			_DeleteOriginal = bool.Parse(this.GetValue(ConfigDoc , "DeleteOriginal"));
			_NumberOfCharacters = int.Parse(this.GetValue(ConfigDoc , "NumberOfCharacters"));
			_Patterns.SelectedPattern = int.Parse(this.GetValue(ConfigDoc , "OutputFilePattern"));
			_OutputDirectory = this.GetValue(ConfigDoc , "OutputDirectory");
		}//Sub LoadConfiguration
		internal void SaveConfiguration() {
			// Builds a new document each time and overwrites the file, so elements not written
			// here are not kept.
			XmlDocument ConfigDoc = new XmlDocument();
			ConfigDoc.LoadXml("<Config></Config>");
			// bool.ToString writes True or False, which bool.Parse in LoadConfiguration reads
			// back.
			this.SetValue(ConfigDoc , "DeepDive" , _DeepDive.ToString());
			this.SetValue(ConfigDoc , "DeleteOriginal" , _DeleteOriginal.ToString());
			this.SetValue(ConfigDoc , "NumberOfCharacters" , _NumberOfCharacters.ToString());
			this.SetValue(ConfigDoc , "OutputFilePattern" , _Patterns.SelectedPattern.ToString());
			this.SetValue(ConfigDoc , "OutputDirectory" , _OutputDirectory);
			ConfigDoc.Save(this.GetDirectory() + "Configuration.xml");
		}//Sub SaveConfiguration

		#endregion
		
		#region " Private Methods "

		private string GetValue(XmlDocument ConfigDoc , string NodeTitle) {
			// Matches only direct children of the root whose name equals NodeTitle, taking the
			// first.
			return ConfigDoc.DocumentElement.SelectSingleNode(NodeTitle).InnerText;
		}//Function GetValue
		private void SetValue(XmlDocument ConfigDoc , string NodeTitle , string NodeValue) {
			// Appends one child per call, so the saved element order follows the calls in
			// SaveConfiguration.
			XmlElement el = ConfigDoc.CreateElement(NodeTitle);
			el.InnerText = NodeValue;
			ConfigDoc.DocumentElement.AppendChild(el);
		}//Sub SetValue
		private string GetDirectory() {
			string ModifiedFileName = Application.ExecutablePath;
			// Trims the file name after the last separator and keeps the trailing one, e.g.
			// C:\App\tool.exe becomes C:\App\.
			return ModifiedFileName.Substring(0 , ModifiedFileName.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
		}//Function GetDirectory

		#endregion
		
	}//Class Binder
}
