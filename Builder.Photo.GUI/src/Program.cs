using System;
using System.Windows.Forms;

namespace Builder.Photo.GUI {
	/// <summary>
	/// Starts the program with the main window.
	/// </summary>
	internal static class Program {
		[STAThread]
		private static void Main() {
			Application.EnableVisualStyles();
			Application.Run(new Toolkit());
		}//Sub Main
	}//Class Program
}
