/*
 * Starts the admin tool: installs the error trapper, sets the visual-style and text-rendering
 * defaults before any window exists, initializes the client, then wires up a model, view and
 * controller and runs the view as the main form until it closes.
 */
using System;
using System.Windows.Forms;

using ProcessMap.Admin.Views;
using ProcessMap.Admin.Models;
using ProcessMap.Admin.Controllers;
using Beldavia.ErrorTrapper;
using ProcessMap.Client;

namespace ProcessMap.Admin
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ErrorHandler.SetupErrorTrapper("Valnomex ErrorTrapper for ProcessMap Admin");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ClientApplication.Initialize();
            AdminModel model = new AdminModel();
            AdminView view = new AdminView(model);
            new AdminController(view, model);
            Application.Run(view);
        }
    }
}
