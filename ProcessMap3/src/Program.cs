/*
 * Starts the editor. It installs the error trapper first, sets the UI culture to Swedish,
 * configures WinForms rendering, and runs the main form only if its initialization succeeds.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Beldavia.ErrorTrapper;

namespace ProcessMap3
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
            ErrorHandler.SetupErrorTrapper("Valnomex ErrorTrapper for ProcessMap editor");

            // Set before the form is constructed, so the form loads its localized resources in
            // this culture.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("sv-SE");
			Application.EnableVisualStyles();
			// WinForms throws if this is called after the first window has been created, so it
			// must stay ahead of the form.
			Application.SetCompatibleTextRenderingDefault(false);
		    var view = new ProcessMapEditorView();
		    // When Init returns false, Main returns and the process exits without showing the
		    // form.
		    if (view.Init())
			    Application.Run(view);
		}
	}
}
