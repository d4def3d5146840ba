/*
 * Drives the real forms with no user input. Controls are found by their designer Name, and label
 * buttons are clicked by calling Control.OnClick through reflection. The assembly attribute runs
 * the tests one at a time because Binder instances share one saved configuration, which each
 * Toolkit reads at construction and which Load and Organize write.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Builder.Photo.Engine;
using Builder.Photo.GUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Builder.Photo.Tests
{
    public class GuiTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all nested children. If no control has the name, indexing [0]
            // throws.
            return (T)parent.Controls.Find(name, true)[0];
        }

        // Labels serve as buttons; a click is their OnClick.
        private static void Click(Control parent, string name)
        {
            // OnClick is protected, so it is reached through reflection. It raises Click just as a
            // mouse click on the label would.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Find<Control>(parent, name), new object[] { EventArgs.Empty });
        }

        [Fact]
        public void SettingsComeBackInTheNextBinder()
        {
            Binder first = new Binder();
            first.DeepDive = true;
            first.DeleteOriginal = true;
            first.NumberOfCharacters = 5;
            first.Patterns.SelectedPattern = 1;
            first.OutputDirectory = string.Empty;
            first.SaveConfiguration();

            // The settings come back in a fresh Binder only because SaveConfiguration wrote them
            // first.
            Binder next = new Binder();

            Assert.True(next.DeepDive);
            Assert.True(next.DeleteOriginal);
            Assert.Equal(5, next.NumberOfCharacters);
            Assert.Equal(1, next.Patterns.SelectedPattern);
            // An empty output directory round-trips as an empty string.
            Assert.Equal(string.Empty, next.OutputDirectory);

            first.OutputDirectory = "/tmp/sorted";
            first.SaveConfiguration();
            // Saving again replaces the earlier value.
            Assert.Equal("/tmp/sorted", new Binder().OutputDirectory);
        }

        [Fact]
        public void LoadListsTheDaysWhoseEditsOrganizeFilesBesideTheOriginals()
        {
            using (PhotoFolder photos = new PhotoFolder("sub"))
            using (Toolkit toolkit = new Toolkit())
            {
                Find<TextBox>(toolkit, "txtLoadDirectory").Text = photos.Path;
                Find<CheckBox>(toolkit, "chkDeepDive").Checked = true;
                Find<TextBox>(toolkit, "txtOutputDirectory").Text = string.Empty;
                Find<NumericUpDown>(toolkit, "numDigits").Value = 3;
                Find<ComboBox>(toolkit, "cmbPattern").SelectedIndex = 0;
                Find<CheckBox>(toolkit, "chkDeleteOriginal").Checked = false;
                // Load saves these control values as the shared configuration before scanning, so
                // later tests start from them.
                Click(toolkit, "btnLoad");

                Control workarea = Find<Panel>(toolkit, "panelWorkarea");
                // Rows are found by the Name "GenerateItem" that GenerateItem's
                // InitializeComponent gives them.
                GenerateItem[] rows = workarea.Controls.Find("GenerateItem", true).Cast<GenerateItem>().ToArray();
                Func<string, GenerateItem> row = day => rows.Single(r => Find<Label>(r, "lblDate").Text.StartsWith(day));
                // Three rows appear because deep dive adds the day from sub/c.jpg.
                Assert.Equal(3, rows.Length);
                Assert.Equal("2010.03.05 (2 photos)", Find<Label>(row("2010.03.05"), "lblDate").Text);

                Find<CheckBox>(row("2001.02.03"), "chkUseDate").Checked = false;
                Find<TextBox>(row("2010.03.05"), "txtTitle").Text = "Trip";
                // The picker's handler is wired after construction, so this change moves the day
                // to 2011.08.01.
                Find<DateTimePicker>(row("2011.07.01"), "dtpDate").Value = new DateTime(2011, 8, 1);
                Click(toolkit, "btnOrganize");

                // With an empty output directory, digits set to 3 and pattern 0, the day folder
                // takes the title, and the second photo is named "2010.03.05 - Trip - 002.jpg".
                Assert.True(File.Exists(photos.In(Path.Combine("2010.03.05 - Trip", "2010.03.05 - Trip - 002.jpg"))));
                Assert.True(File.Exists(photos.In(Path.Combine("2011.08.01", "2011.08.01 - 001.jpg"))));
                Assert.False(Directory.Exists(photos.In("2001.02.03")));
                // After Organize the work area holds only the log box, so Controls[0] is that box.
                Assert.Contains("Copy To :", ((TextBox)workarea.Controls[0]).Text);
            }
        }

        [Fact]
        public void SlideShowStepsThroughTheDayWrappingAndCloseGivesTheDaysBack()
        {
            using (PhotoFolder photos = new PhotoFolder())
            using (Toolkit toolkit = new Toolkit())
            {
                DateTimeItem day = new DateTimeItem(new DateTime(2010, 3, 5));
                foreach (string name in new[] { "a.jpg", "b.jpg", "c.jpg" })
                    day.AddItem(new DateTimePhoto(photos.In(name), string.Empty, day.Date));
                // The days list is built over a fresh Binder and put in the work area first, so
                // Close has a list to hand back.
                GenerateDates dates = new GenerateDates(toolkit, new Binder());
                toolkit.SetWorkarea(dates);
                // Passing null for the row and 0 as the start makes the slide show open on a.jpg.
                SlideShow show = new SlideShow(toolkit, dates, null, day, 0);
                toolkit.SetWorkarea(show);
                toolkit.Show();
                Panel picture = Find<Panel>(show, "panelPicture");
                Func<int> shownWidth = () => ((SlideshowItem)picture.Controls.Cast<Control>().Single()).Image.Width;

                // Traced through the clicks, the shown widths are 16 for a.jpg, 12 for b.jpg and 8
                // for c.jpg.
                Assert.Equal(16, shownWidth());
                SlideshowItem first = (SlideshowItem)picture.Controls[0];
                Image firstPhoto = first.Image;
                Click(show, "btnNext");
                Assert.Equal(12, shownWidth());
                Assert.True(first.IsDisposed);
                // Moving on disposed the previous item together with its bitmap copy. Reading
                // Width from a disposed GDI+ image throws ArgumentException.
                Assert.Throws<ArgumentException>(() => firstPhoto.Width);
                Click(show, "btnLast");
                Assert.Equal(8, shownWidth());
                Click(show, "btnNext");
                // Next from the last photo wraps round to the first, and Previous from the first
                // wraps to the last.
                Assert.Equal(16, shownWidth());
                Click(show, "btnPrevious");
                Assert.Equal(8, shownWidth());

                Click(show, "btnClose");
                Assert.Same(dates, Find<Panel>(toolkit, "panelWorkarea").Controls.Cast<Control>().Single());
                // Close puts back the same list object, not disposed, because SetWorkarea only
                // removes the child it replaces.
                Assert.False(dates.IsDisposed);
            }
        }

        [Fact]
        public void HelpTourHighlightsEachSettingInTurnAndGivesTheLooksBack()
        {
            using (Toolkit toolkit = new Toolkit())
            {
                TextBox load = Find<TextBox>(toolkit, "txtLoadDirectory");
                Label loadLabel = Find<Label>(toolkit, "lblLoadDirectory");
                CheckBox deepDive = Find<CheckBox>(toolkit, "chkDeepDive");
                CheckBox deleteOriginal = Find<CheckBox>(toolkit, "chkDeleteOriginal");
                Label next = Find<Label>(toolkit, "btnHelpNext");
                Label previous = Find<Label>(toolkit, "btnHelpPrevious");
                // The original looks are kept so the test can check that the tour restores them.
                Color loadBack = load.BackColor, labelFore = loadLabel.ForeColor, deleteBack = deleteOriginal.BackColor;

                Click(toolkit, "btnHelp");
                // The current step is marked with a black background and a red caption label. On
                // the first step, Previous shows no text.
                Assert.Equal(Color.Black, load.BackColor);
                Assert.Equal(Color.Red, loadLabel.ForeColor);
                Assert.Equal("Next", next.Text);
                Assert.Equal(string.Empty, previous.Text);

                Click(toolkit, "btnHelpNext");
                Assert.Equal(loadBack, load.BackColor);
                Assert.Equal(labelFore, loadLabel.ForeColor);
                Assert.Equal(Color.Black, deepDive.BackColor);
                Assert.Equal("Previous", previous.Text);

                // Five more clicks on Next reach the sixth and last step, where Next shows no
                // text.
                for (int i = 0; i < 5; i++)
                    Click(toolkit, "btnHelpNext");
                Assert.Equal(Color.Black, deleteOriginal.BackColor);
                Assert.Equal(string.Empty, next.Text);

                // Clicking Help while the tour runs ends it, restores the last step's looks and
                // clears the description.
                Click(toolkit, "btnHelp");
                Assert.Equal(deleteBack, deleteOriginal.BackColor);
                Assert.Equal(string.Empty, Find<Label>(toolkit, "lblHelpDescription").Text);
            }
        }
    }
}
