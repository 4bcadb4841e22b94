/*
 * Lists the running processes in PID order, one row each, and keeps each row's Process in its Tag.
 * Choosing a row with OK or a double-click hands that Process back through SelectedProcess and
 * closes the modal dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Profiler
{
    public partial class SelectProcessForm : Form
    {
        public Process SelectedProcess { get; private set; }

        public SelectProcessForm()
        {
            InitializeComponent();

            foreach (Process process in Process.GetProcesses().OrderBy(p => p.Id))
            {
                try
                {
                    ListViewItem item = new ListViewItem(new string[] {
                        process.Id.ToString(),
                        process.ProcessName,
                        process.GetOwner(),
                        process.Is64bit() ? "Yes" : "No",
                        process.IsManaged() ? "Yes" : "No" });
                    // btnOK_Click reads the Process back from this Tag, so the row text never has
                    // to be parsed.
                    item.Tag = process;
                    lvwProcesses.Items.Add(item);
                }
                // A process that exits or refuses access while the list is read is left out.
                catch (InvalidOperationException)
                {
                }
                catch (Win32Exception)
                {
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no row chosen, DialogResult is left unset, so a stray double-click or OK leaves
            // the dialog open.
            if (lvwProcesses.SelectedItems.Count == 0)
            {
                return;
            }
            // MultiSelect is off, so item 0 is the only chosen row.
            SelectedProcess = (Process)lvwProcesses.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
        }
    }
}
