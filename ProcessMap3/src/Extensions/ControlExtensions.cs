/*
 * Opens a compiled help file for a control, picking both the file and the topic by the current UI
 * language.
 */
#region Using Directives

using System.Threading;
using System.Windows.Forms;

#endregion

namespace ProcessMap3.Extensions
{
    internal static class ControlExtensions
    {
        #region Public Methods

        public static void ShowUserGuideHelp(this Control control, string helpName)
        {
            // For UI culture "de" and helpName "Intro.htm", this opens
            // Documentation/Userguidede.chm at topic de/Intro.htm.
            Help.ShowHelp(control,
                          $"Documentation/Userguide{Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName}.chm",
                          $"{Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName}/{helpName}");
        }

        #endregion
    }
}
