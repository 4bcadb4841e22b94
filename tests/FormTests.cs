/*
 * Drives the main window through its named controls the way a user would. Buttons that open modal
 * dialogs are clicked while a timer answers the dialog from inside its message loop. Each test
 * gets a shown form, its own output folder and a sleep process, and tests run one at a time
 * because they share static logging and processes. Log waits for tool output that arrives later on
 * other threads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Profiler.Tests
{
	/// <summary>
	/// The main window as a person uses it, under Xvfb, on the stand-ins laid beside the build.
	/// </summary>
	public class FormTests : IDisposable
	{
		private readonly ProfilerForm form = new ProfilerForm();
		private readonly string output = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		private readonly Process sleep = Process.Start("/bin/sleep", "60");

		public FormTests()
		{
			form.Show();
			// Each test writes into its own folder, so checks such as Single and Empty see only
			// that test's files.
			Get<TextBox>("txtOutput").Text = output;
		}

		public void Dispose()
		{
			// Some tests close the form themselves, and calling Close on a disposed form would
			// throw.
			if (!form.IsDisposed)
			{
				form.Close();
			}
			sleep.Kill();
			Profiler.EnableLogging(null);
			Directory.Delete(output, true);
		}

		private T Get<T>(string name) where T : Control
		{
			// Searches nested controls too; Single fails the test if the name is missing or
			// repeated.
			return (T)form.Controls.Find(name, true).Single();
		}

		private static Control Find(Control parent, Func<Control, bool> match)
		{
			// Depth-first: a child is returned if it matches, otherwise its own subtree is
			// searched; the result is null when nothing matches.
			return parent.Controls.Cast<Control>().Select(c => match(c) ? c : Find(c, match)).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// Answers the next modal dialog that the message loop shows, while the returned timer lives.
		/// </summary>
		private static Timer Answer(Action<Form> answer)
		{
			// The tick is raised on the UI thread, also while a dialog's own message loop runs,
			// which is how a blocking ShowDialog gets answered.
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				// The last modal form is taken as the newest dialog. The timer stops before
				// answering so the same dialog is not answered twice.
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (dialog != null)
				{
					timer.Stop();
					answer(dialog);
				}
			};
			timer.Start();
			return timer;
		}

		private void Click(string button, Action<Form> answer = null)
		{
			// Disposing the timer once the click returns ends polling if no dialog appeared. By
			// default the dialog is simply closed.
			using (Answer(answer ?? (dialog => dialog.Close())))
			{
				Get<Button>(button).PerformClick();
			}
		}

		private static void ClickText(Form dialog, string text)
		{
			((Button)Find(dialog, c => c is Button && c.Text == text)).PerformClick();
		}

		private void PickProcess(Process process)
		{
			Click("btnSelectExistingProcess", dialog =>
			{
				ListView list = (ListView)Find(dialog, c => c.Name == "lvwProcesses");
				// Rows are matched on their first column, the PID text.
				ListViewItem row = list.Items.Cast<ListViewItem>().Single(item => item.Text == process.Id.ToString());
				Assert.Equal(new[] { "sleep", Environment.MachineName + "\\" + Environment.UserName, "Yes", "No" },
					row.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(sub => sub.Text));
				row.Selected = true;
				ClickText(dialog, "OK");
			});
		}

		private string StartOnExistingProcess(bool debug)
		{
			Get<CheckBox>("chkDebug").Checked = debug;
			PickProcess(sleep);
			Click("btnStartStop");
			// Exactly one report named after the process must appear in the output folder.
			return Directory.GetFiles(output, "sleep__*.vsp").Single();
		}

		private void ChooseNewProcess(string path)
		{
			Get<RadioButton>("rbtNewProcess").Checked = true;
			Click("btnNewProcessPath", dialog =>
			{
				// The name box is taken to be the plain ComboBox whose text does not start with
				// Executable.
				Find(dialog, c => c.GetType() == typeof(ComboBox) && !c.Text.StartsWith("Executable")).Text = path;
				ClickText(dialog, "Open");
			});
		}

		/// <summary>
		/// The debug file beside the trace once it holds the text (up to 20 s): tool output is logged as it arrives, on thread-pool threads.
		/// </summary>
		internal static string Log(string vsp, string text = "COMMAND: ")
		{
			string log = Path.ChangeExtension(vsp, ".txt");
			// Polls every 100 ms, at most 200 times, which is up to 20 s. After a timeout the file
			// is read anyway, so a missing file throws and missing text fails the caller's assert.
			for (int i = 0; i < 200 && !(File.Exists(log) && Read(log).Contains(text)); i++)
			{
				System.Threading.Thread.Sleep(100);
			}
			return Read(log);
		}

		/// <summary>
		/// Reads the file while letting the program append to it: Mono, like Windows, refuses a writer while a
		/// reader shares for reading only, and the tool output line being appended then is lost.
		/// </summary>
		private static string Read(string path)
		{
			using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
			{
				return reader.ReadToEnd();
			}
		}

		[Fact]
		public void OpensWithDocumentsVs2013AndExistingProcess()
		{
			ProfilerForm fresh = new ProfilerForm();
			fresh.Show();
			Func<string, Control> get = name => fresh.Controls.Find(name, true).Single();
			// A fresh form is used because the fixture's form already had its output box changed.
			Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal), get("txtOutput").Text);
			Assert.Equal("Visual Studio 2013", get("cmbVersion").Text);
			Assert.True(((RadioButton)get("rbtExistingProcess")).Checked);
			Assert.False(get("txtNewProcessPath").Enabled || get("btnNewProcessPath").Enabled || get("txtNewProcessArgs").Enabled);
			Assert.False(get("btnStartStop").Enabled);
			fresh.Close();
		}

		[Fact]
		public void OutputButtonPutsChosenFolderInBox()
		{
			string chosen = Directory.CreateDirectory(Path.Combine(output, "chosen")).FullName;
			Click("btnOutput", dialog =>
			{
				// The dialog opens at Desktop: walk from My Computer's file system root to the folder.
				TreeView tree = (TreeView)Find(dialog, c => c is TreeView);
				TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "My Computer");
				node.Expand();
				node = node.Nodes[0];
				// For example, /tmp/x/chosen splits into "", tmp, x and chosen, and Skip(1) drops
				// the empty part before the root.
				foreach (string part in chosen.Split('/').Skip(1))
				{
					node.Expand();
					node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == part);
				}
				tree.SelectedNode = node;
				ClickText(dialog, "OK");
			});
			Assert.Equal(chosen, Get<TextBox>("txtOutput").Text);
		}

		[Fact]
		public void ChosenExistingProcessIsShownAndEnablesStart()
		{
			PickProcess(sleep);
			// The box shows "PID <id> - <name>".
			Assert.Equal("PID " + sleep.Id + " - sleep", Get<TextBox>("txtProcess").Text);
			Assert.True(Get<Button>("btnStartStop").Enabled);
		}

		[Fact]
		public void NewProcessPathButtonSetsPathAndEnablesStart()
		{
			ChooseNewProcess("/bin/sleep");
			Assert.Equal("/bin/sleep", Get<TextBox>("txtNewProcessPath").Text);
			Assert.True(Get<Button>("btnStartStop").Enabled);
		}

		[Fact]
		public void StartOnExistingProcessWritesTraceAndReadsStop()
		{
			string vsp = StartOnExistingProcess(false);
			Assert.Contains("/attach:" + sleep.Id, File.ReadAllText(vsp));
			Assert.Equal("Stop", Get<Button>("btnStartStop").Text);
		}

		[Fact]
		public void OutputFolderThatDoesNotExistStartsNothing()
		{
			PickProcess(sleep);
			// The folder is set after picking, so only it is wrong. Empty then confirms nothing
			// was created, not even the missing folder.
			Get<TextBox>("txtOutput").Text = Path.Combine(output, "missing");
			string caption = null;
			Click("btnStartStop", dialog => { caption = dialog.Text; dialog.Close(); });
			Assert.Equal("Error", caption);
			Assert.Equal("Start", Get<Button>("btnStartStop").Text);
			Assert.Empty(Directory.GetFileSystemEntries(output));
		}

		[Fact]
		public void StartOnNewProcessTracesItWithItsArguments()
		{
			ChooseNewProcess("/bin/sleep");
			Get<TextBox>("txtNewProcessArgs").Text = "61";
			Click("btnStartStop");
			string vsp = Directory.GetFiles(output, "sleep__*.vsp").Single();
			// The id must be followed by a space in the report, so that sleep 12 is not matched by
			// a report for 123.
			Process started = Process.GetProcessesByName("sleep").Single(p => File.ReadAllText(vsp).Contains("/attach:" + p.Id + " "));
			// cmdline holds NUL-terminated arguments: the program path, then 61.
			Assert.Equal("/bin/sleep\061\0", File.ReadAllText("/proc/" + started.Id + "/cmdline"));
			started.Kill();
		}

		[Fact]
		public void FailedLaunchSaysSoAndStartsNothing()
		{
			// A text file, not a program, so launching it fails.
			File.WriteAllText(Path.Combine(output, "program"), "not runnable");
			ChooseNewProcess(Path.Combine(output, "program"));
			string caption = null;
			Click("btnStartStop", dialog => { caption = dialog.Text; dialog.Close(); });
			Assert.Equal("Error", caption);
			Assert.Equal("Start", Get<Button>("btnStartStop").Text);
		}

		[Fact]
		public void StopDetachesAndReadsStart()
		{
			string vsp = StartOnExistingProcess(true);
			Click("btnStartStop");
			Assert.Equal("Start", Get<Button>("btnStartStop").Text);
			// Tool output is logged on pool threads, so this waits for the detach line.
			Assert.Contains("/detach", Log(vsp, "OUTPUT: VSPerf.exe /detach"));
		}

		[Fact]
		public void DebugFileLogsCommandsAndOutput()
		{
			string log = Log(StartOnExistingProcess(true), "OUTPUT: VSPerf.exe /attach:" + sleep.Id);
			Assert.Contains("COMMAND: ", log);
			Assert.Contains("OUTPUT: VSPerf.exe /attach:" + sleep.Id, log);
		}

		[Fact]
		public void VersionPicksItsToolFolder()
		{
			Get<ComboBox>("cmbVersion").SelectedIndex = 0;
			// Index 0 is expected to be the 2010 entry, and its tool folder must show in the
			// logged commands.
			Assert.Contains("Performance Tools vs2010", Log(StartOnExistingProcess(true)));
		}

		[Fact]
		public void ClosingWindowStopsTrace()
		{
			string vsp = StartOnExistingProcess(true);
			form.Close();
			// Closing the window must stop the trace, which shows as the detach output in the log.
			Assert.Contains("/detach", Log(vsp, "OUTPUT: VSPerf.exe /detach"));
		}
	}
}
