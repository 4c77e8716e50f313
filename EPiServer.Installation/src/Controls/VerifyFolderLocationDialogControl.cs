/*
 * A fixed-size dialog: a message on top, a caption and a text box holding a folder path, and OK
 * and Cancel buttons. Callers set the title, message, caption and starting path through the
 * properties, show it with ShowDialog, and read SelectedPath when it returns OK; Enter presses OK
 * and Escape presses Cancel.
 */
using System.Windows.Forms;

namespace EPiServer.Installation.Controls
{
  /// <summary>
  /// Asks the user to confirm, or type, the folder some files are copied to.
  /// </summary>
  public class VerifyFolderLocationDialogControl : Form
  {
    private readonly Label _confirmation = new Label();
    private readonly Label _pathLabel = new Label();
    private readonly TextBox _path = new TextBox();

    public VerifyFolderLocationDialogControl()
    {
      ClientSize = new System.Drawing.Size(480, 150);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      _confirmation.SetBounds(10, 10, 460, 60);
      _pathLabel.SetBounds(10, 78, 110, 20);
      _path.SetBounds(120, 75, 350, 20);
      // A button with a DialogResult closes a modal form with that result when clicked, so neither
      // button needs a Click handler.
      Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
      ok.SetBounds(310, 112, 75, 25);
      Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      cancel.SetBounds(395, 112, 75, 25);
      Controls.AddRange(new Control[] { _confirmation, _pathLabel, _path, ok, cancel });
      AcceptButton = ok;
      CancelButton = cancel;
    }

    /// <summary>
    /// The form's caption; InstallerHost prints it as the form's Text when it answers the dialog.
    /// </summary>
    public string DialogTitle
    {
      get { return Text; }
      set { Text = value; }
    }

    public string ConfirmationText
    {
      get { return _confirmation.Text; }
      set { _confirmation.Text = value; }
    }

    public string PathLabelText
    {
      get { return _pathLabel.Text; }
      set { _pathLabel.Text = value; }
    }

    /// <summary>The folder shown, as the user leaves it.</summary>
    public string SelectedPath
    {
      get { return _path.Text; }
      set { _path.Text = value; }
    }
  }
}
