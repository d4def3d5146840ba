/*
 * Runs one of two engine jobs, date scanning or image output, on a background thread while the
 * calling thread waits in a polling loop. Every 100 ms the loop copies the Binder's Status text
 * into a label. The worker reads its inputs from the Binder and stores its result back there,
 * Dates or Log. It then sets a shared flag that ends the loop. Output generation reads the Dates
 * that the date job stored.
 */
using System.Windows.Forms;
using System.Threading;
using Builder.Photo.Engine;

namespace Builder.Photo.GUI {
	internal class AsyncCallouts {
		#region " Private Vars "

		/// <summary>
		/// Shared by both threads: reset before each start and set only after the worker has stored
		/// its result.
		/// </summary>
		private bool _FinishedTask;

		private Binder _Binder;
		private Label _Status;

		#endregion
		#region " Constructor / Destructor "

		public AsyncCallouts(Binder binder , Label Status) {
			_Binder = binder;
			_Status = Status;
		}//New

		#endregion
		#region " External Calls "

		public void StartGenerateDates() {
			_FinishedTask = false;
			//Start Thread
			Thread ThreadGenerator = new Thread(new ThreadStart(this.GenerateDatesCaller));
			ThreadGenerator.IsBackground = true;
			ThreadGenerator.Start();
			int Counter = 0;
			// Blocks the caller until the worker finishes; Refresh repaints the label without
			// pumping other window messages.
			while(_FinishedTask == false) {
				_Status.Text = _Binder.Status.Status;
				_Status.Refresh();
				// With 100 ms sleeps, a count of 60 lets DoEvents pump queued messages about every
				// 6 seconds.
				if(++Counter == 60) {
					Application.DoEvents();
					Counter = 0;
				}//If Counter
				Thread.Sleep(100);
			}//While FinishedTask
			//End
			_Status.Text = _Binder.Status.Status;
			_Status.Refresh();
			ThreadGenerator = null;
			_Status.Text = string.Empty;
		}//Sub StartGenerateDates

		public void StartGenerateOutput() {
			_FinishedTask = false;
			//Start Thread
			Thread ThreadGenerator = new Thread(new ThreadStart(this.GenerateOutputCaller));
			ThreadGenerator.IsBackground = true;
			ThreadGenerator.Start();
			while(_FinishedTask == false) {
				_Status.Text = _Binder.Status.Status;
				_Status.Refresh();
				Thread.Sleep(100);
			}//While FinishedTask
			//End
			_Status.Text = _Binder.Status.Status;
			_Status.Refresh();
			ThreadGenerator = null;
			_Status.Text = string.Empty;
		}//Sub StartGenerateOutput

		#endregion
		#region " Thread Calls "

		private void GenerateDatesCaller() {
			_Binder.Dates = DirectoryEngine.GenerateDates(_Binder.LoadDirectory , "*.jpg" , _Binder.DeepDive , _Binder.Status);
			_FinishedTask = true;
		}//Sub GenerateDatesCaller
		private void GenerateOutputCaller() {
			ImageParameters Parameters = new ImageParameters();
			Parameters.Directory = _Binder.LoadDirectory;
			Parameters.OutputDirectory = _Binder.OutputDirectory;
			Parameters.OutputDateFormat = new DatePatterns();
			Parameters.OutputFileFormat = _Binder.Patterns;
			Parameters.DeleteOriginalFileAfterCopy = _Binder.DeleteOriginal;
			Parameters.NumberOfItems = _Binder.NumberOfCharacters;
			_Binder.Log = DirectoryEngine.GenerateImages(Parameters , _Binder.Dates , _Binder.Status);
			_FinishedTask = true;
		}//Sub GenerateOutputCaller

		#endregion
	}//Class AsyncCallouts
}
