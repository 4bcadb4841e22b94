/*
 * A form that lets the user pick a running process or an executable to launch, choose an output
 * folder and a profiler version, and then start or stop a ProfilerTrace against that process. The
 * Start/Stop button toggles on whether _trace is null: a start checks the selection and folder,
 * resolves a Process, builds a .vsp output path and configures and starts the trace, while a stop
 * or form closing ends it. The radio buttons decide which process source is used, and their
 * handlers enable only the matching controls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Profiler
{
    public partial class ProfilerForm : Form
    {
        /// <summary>
        /// Process chosen in the selection dialog; it stays set even when the user switches to the
        /// new-process option.
        /// </summary>
        private Process _existingProcess;
        /// <summary>
        /// Running trace, or null when idle; the Start/Stop handler uses null to decide whether a
        /// click starts or stops.
        /// </summary>
        private ProfilerTrace _trace;

        public ProfilerForm()
        {
            InitializeComponent();

            txtOutput.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Index 2 is the third list entry, the same version the switch in btnStartStop_Click
            // falls back to.
            cmbVersion.SelectedIndex = 2;
            btnStartStop.Enabled = false;

            rbtExistingProcess.Checked = true;
            // Checking rbtExistingProcess fires only its own handler, because rbtNewProcess was
            // already unchecked, so the new-process controls are disabled here by a direct call.
            rbtNewProcess_CheckedChanged(null, null);
            cmbVersion_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// True only when the checked radio button has its input: a chosen process, or a non-blank
        /// executable path; false if neither is checked.
        /// </summary>
        private bool IsValidSelection
        {
            get
            {
                if (rbtExistingProcess.Checked)
                {
                    return _existingProcess != null;
                }
                else if (rbtNewProcess.Checked)
                {
                    return !string.IsNullOrWhiteSpace(txtNewProcessPath.Text);
                }
                return false;
            }
        }

        private void btnOutput_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = true;
            fbd.SelectedPath = txtOutput.Text;
            DialogResult res = fbd.ShowDialog();
            if (res == DialogResult.OK)
            {
                txtOutput.Text = fbd.SelectedPath;
            }
        }

        private void btnStartStop_Click(object sender, EventArgs e)
        {
            if (_trace == null)
            {
                // The button stays enabled after either source has been filled in once, so
                // switching radio buttons can leave it enabled for a source with no input; this
                // check catches that.
                if (!IsValidSelection)
                {
                    return;
                }
                if (!Directory.Exists(txtOutput.Text))
                {
                    MessageBox.Show("Invalid output directory", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Process existingProcess = null;

                if (rbtExistingProcess.Checked)
                {
                    existingProcess = _existingProcess;
                }
                else if (rbtNewProcess.Checked)
                {
                    // The executable is launched here and its id returned; a zero id is treated as
                    // failure and nothing is started.
                    int processId = Win32.CreateUnElevatedProcess(txtNewProcessPath.Text, txtNewProcessArgs.Text);
                    if (processId == 0)
                    {
                        MessageBox.Show("Failed to start process", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    existingProcess = Process.GetProcessById(processId);
                }

                // The name is the process name, two underscores and a timestamp to the second, so
                // "notepad" gives "notepad__" followed by the time and ".vsp".
                string filename = string.Format("{0}__{1}.vsp", existingProcess.ProcessName, DateTime.Now.ToString("yyyy-dd-MM_HH-mm-ss"));
                string filepath = Path.Combine(txtOutput.Text, filename);

                _trace = new ProfilerTrace(existingProcess, filepath);
                if (chkDebug.Checked)
                {
                    // With the debug box checked, the debug file sits beside the trace with the
                    // same name and a .txt extension.
                    _trace.DebugFile = Path.ChangeExtension(filepath, ".txt");
                }

                // Each list index maps in order to a version; any other index falls back to
                // vs2013.
                switch (cmbVersion.SelectedIndex)
                {
                    case 0:
                        _trace.ProfilerVersion = Profiler.ProfilerVersion.vs2010;
                        break;
                    case 1:
                        _trace.ProfilerVersion = Profiler.ProfilerVersion.vs2012;
                        break;
                    case 2:
                        _trace.ProfilerVersion = Profiler.ProfilerVersion.vs2013;
                        break;
                    case 3:
                        _trace.ProfilerVersion = Profiler.ProfilerVersion.vs2015;
                        break;
                    default:
                        _trace.ProfilerVersion = Profiler.ProfilerVersion.vs2013;
                        break;
                }

                _trace.Start();
                btnStartStop.Text = "Stop";
            }
            else
            {
                _trace.Stop();
                // Clearing the field makes the next click build a fresh trace rather than stop
                // this one again.
                _trace = null;
                btnStartStop.Text = "Start";
            }
        }

        private void cmbVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnSelectExistingProcess_Click(object sender, EventArgs e)
        {
            // The radio button is checked first so the chosen process matches the source Start
            // will use.
            rbtExistingProcess.Checked = true;
            using (SelectProcessForm selectProcess = new SelectProcessForm())
            {
                if (selectProcess.ShowDialog() == DialogResult.OK)
                {
                    _existingProcess = selectProcess.SelectedProcess;
                    txtProcess.Text = "PID " + _existingProcess.Id + " - " + _existingProcess.ProcessName;
                    btnStartStop.Enabled = true;
                }
            }
        }

        private void btnNewProcessPath_Click(object sender, EventArgs e)
        {
            // Choosing an executable also switches the source to a new process.
            rbtNewProcess.Checked = true;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Executable Files (.exe)|*.exe|All Files (*.*)|*.*";
            ofd.FilterIndex = 1;
            ofd.CheckFileExists = true;
            ofd.FileName = txtOutput.Text;
            ofd.AddExtension = true;
            DialogResult res = ofd.ShowDialog();
            if (res != DialogResult.OK)
            {
                return;
            }
            txtNewProcessPath.Text = ofd.FileName;
            btnStartStop.Enabled = true;
        }

        private void rbtExistingProcess_CheckedChanged(object sender, EventArgs e)
        {
            txtProcess.Enabled = rbtExistingProcess.Checked;
            btnSelectExistingProcess.Enabled = rbtExistingProcess.Checked;
        }

        private void rbtNewProcess_CheckedChanged(object sender, EventArgs e)
        {
            lblNewProcessPath.Enabled = rbtNewProcess.Checked;
            txtNewProcessPath.Enabled = rbtNewProcess.Checked;
            btnNewProcessPath.Enabled = rbtNewProcess.Checked;
            lblNewProcessArgs.Enabled = rbtNewProcess.Checked;
            txtNewProcessArgs.Enabled = rbtNewProcess.Checked;
        }

        private void ProfilerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A running trace is stopped before the form closes; an idle form closes without
            // further work.
            if (_trace != null)
            {
                _trace.Stop();
            }
        }
    }
}
