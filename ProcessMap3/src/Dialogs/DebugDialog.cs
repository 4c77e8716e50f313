/*
 * Shows Trace output in a single, reusable window. A nested TraceListener sends each message to
 * Log, which moves it to the UI thread and appends it with a timestamp. The DebugListenerEnabled
 * property adds the listener to Trace.Listeners or removes it. Closing the window hides it and
 * removes the listener, and showing it again adds the listener back. Toolbar buttons clear the
 * log, switch capturing on or off, and set the shared DataFactory's credentials or data service to
 * null.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ProcessMap3.Dialogs
{
    public partial class DebugDialog : Form
    {
        private static readonly object InstanceLock = new object();
        private readonly DebugDiagTraceListener _debugDiagTraceListener;
        private bool _debugListenerEnabled;
        private static DebugDialog _instance;

        public bool DebugListenerEnabled
        {
            get { return _debugListenerEnabled; }
            set
            {
                // Returning early when nothing changes keeps the listener from being added twice,
                // which would print every message twice.
                if (_debugListenerEnabled == value)
                    return;
                // Acts on the old value, so true→false removes the listener and false→true adds
                // it.
                if (_debugListenerEnabled)
                    Trace.Listeners.Remove(_debugDiagTraceListener);
                else
                    Trace.Listeners.Add(_debugDiagTraceListener);

                _debugListenerEnabled = value;
            }
        }

        public static DebugDialog Instance
        {
            get
            {
                // Double-checked locking means the lock is taken only until the first instance
                // exists. The check inside the lock stops two threads from each creating a window.
                if (_instance == null)
                {
                    lock (InstanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new DebugDialog();
                        }
                    }
                }
                return _instance;
            }
        }
        
        private System.ComponentModel.IContainer components = null;
        
        public DebugDialog()
        {
            InitializeComponent();
            // The listener must exist before DebugListenerEnabled is set, because the setter adds
            // it to Trace.Listeners.
            _debugDiagTraceListener = new DebugDiagTraceListener(this);
            DebugListenerEnabled = true;
        }

        private void Log(string message)
        {
            if (InvokeRequired)
            {
                // BeginInvoke does not wait, so the thread that wrote the trace is not blocked
                // while the UI thread runs Log again with the same message.
                BeginInvoke(new Action<string>(Log), message);
                return;
            }
            // Write and WriteLine both end up here, so each call becomes its own line in the form
            // "yyyy-MM-dd HH:mm:ss", a tab, then the message.
            if (!message.EndsWith(Environment.NewLine))
                message += Environment.NewLine;
            // Trace output can come from any thread; calls from other threads are passed to the UI thread above.
            richTextBox1.AppendText(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + message);
        }
        
        internal class DebugDiagTraceListener : TraceListener
        {
            private readonly DebugDialog _dialog;

            public DebugDiagTraceListener(DebugDialog dialog)
            {
                _dialog = dialog;
            }

            public override void Write(string message)
            {
                _dialog.Log(message);
            }

            public override void WriteLine(string message)
            {
                _dialog.Log(message);
            }
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            richTextBox1.Text = "";
        }

        private void toggleDebugTracing_CheckedChanged(object sender, EventArgs e)
        {
            DebugListenerEnabled = toggleDebugTracing.Checked;
        }

        private void disconnectFromServerButton_Click(object sender, EventArgs e)
        {
            ProcessMapEditor.Data.DataFactory.Instance.Credentials = null;
            Log("Clearing credentials will disconnect from server");
        }

        private void DebugDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form alive, so Instance can return the same window
            // later.
            e.Cancel = true;
            DebugListenerEnabled = false; // remove tracing!
            Hide();
        }

        private void DebugDialog_VisibleChanged(object sender, EventArgs e)
        {
            // Showing the window after it was hidden turns capturing back on.
            if (Visible && !DebugListenerEnabled) DebugListenerEnabled = true;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            ProcessMapEditor.Data.DataFactory.Instance.DataService = null;
            Log("Clear Web Service!");
        }
    }
}
