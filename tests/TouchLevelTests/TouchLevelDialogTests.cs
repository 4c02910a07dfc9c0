/*
 * Each test opens a TouchLevelDialog and usually connects it to COM1 through the port box. It then
 * works the dialog's buttons, checkboxes and handlers, and checks the labels, the drawn graph,
 * written files and the hex trace of commands that reached TouchModule. Console.Error, the levels
 * environment variable and TouchModule's static threshold, size, switches and HID flag are shared
 * by the whole process. For that reason tests run one at a time, and the constructor puts that
 * state back before each test. Results that depend on a frame are read only after NextFrame,
 * because polling runs on the dialog's timer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using GTOMP;
using JaltaNex;
using NoritakeUSBCOM;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TouchLevelTests
{
    /// <summary>
    /// Drives the Touch Level Tool window through its own controls and handlers, with the module
    /// stand-in on the far end. Its trace of received commands is caught from standard error.
    /// </summary>
    public class TouchLevelDialogTests : IDisposable
    {
        /// <summary>
        /// This is what the status label shows, built from TouchModule's status replies to items
        /// 01, 02, 30, 40 and 41, 70, 71 and 72. Tests add the threshold after "Th:".
        /// </summary>
        private const string Status = "B:0100 F:0210 GT800X480A-C903 800x480 Pack:TOUCH PACKAGE 1 ID:0001 G:8 Th:";
        /// <summary>
        /// These flags reach the dialog's private fields, handlers and methods by name.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The real standard error is kept here so that Dispose can restore it after the trace has
        /// taken its place.
        /// </summary>
        private readonly TextWriter stderr = Console.Error;
        /// <summary>
        /// TouchModule writes every command it receives to Console.Error as one line of spaced hex,
        /// so this writer collects the commands in the order they were sent.
        /// </summary>
        private readonly StringWriter trace = new StringWriter();
        /// <summary>
        /// This is a fresh random folder for each test. It holds the levels file and logs, and
        /// Dispose deletes it with its contents.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private TouchLevelDialog dialog;
        /// <summary>
        /// Answer sets this field only after it has found a modal form and clicked its button.
        /// Tests check it for non-null to show that a modal did appear.
        /// </summary>
        private Form answered;

        public TouchLevelDialogTests()
        {
            Console.SetError(trace);
            // Six columns and four rows, one touch of 800 in the second line.
            File.WriteAllText(Path.Combine(folder, "levels.txt"), "0 0 0 0 0 0\n0 0 800 0 0 0\n0 0 0 0 0 0\n0 0 0 0 0 0\n");
            // TouchModule reads this file again for every frame. A test can therefore rewrite it
            // partway through and change the next frame.
            Environment.SetEnvironmentVariable("GT_TOUCH_LEVELS", Path.Combine(folder, "levels.txt"));
            // Earlier tests may have left TouchModule's static threshold changed, so it is set
            // back to 40 with a real threshold command.
            Send(0x1F, 0x4B, 0x70, 0x00, 40);
            TouchModule.Width = "800";
            TouchModule.Height = "480";
            // The setup command is cleared from the trace so that tests see only their own
            // commands.
            trace.GetStringBuilder().Clear();
        }

        public void Dispose()
        {
            // Some tests have already closed the window, so it is closed here only when it still
            // exists.
            if (dialog != null && !dialog.IsDisposed) dialog.Close();
            Console.SetError(stderr);
            Environment.SetEnvironmentVariable("GT_TOUCH_LEVELS", null);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Sends a command on a port of its own and throws away any reply. Open succeeds only on
        /// TouchModule.PortName, and Write hands the bytes to TouchModule at once.
        /// </summary>
        private static void Send(params byte[] command)
        {
            CommunicationPort port = new CommunicationPort(TouchModule.PortName, 38400, System.IO.Ports.Parity.None);
            port.Open();
            port.Write(command, 0, command.Length);
            port.Close();
        }

        /// <summary>
        /// SR is set before Show, so handlers that run on showing already see the caller. Pump with
        /// a condition that is already true runs exactly one round of the message loop.
        /// </summary>
        private void Open(string caller = "")
        {
            dialog = new TouchLevelDialog();
            dialog.SR = caller;
            dialog.Show();
            Pump(() => true);
        }

        private void Connect()
        {
            // button1 fills the box with the port names and drops it down. The list is closed and
            // COM1 is chosen by index, and choosing it is what connects and reads the status.
            Get<Button>("button1").PerformClick();
            Get<ComboBox>("comboBox1").DroppedDown = false;
            Get<ComboBox>("comboBox1").SelectedIndex = 0;
        }

        private T Get<T>(string name)
        {
            return (T)typeof(TouchLevelDialog).GetField(name, Members).GetValue(dialog);
        }

        private void Set(string name, object value)
        {
            typeof(TouchLevelDialog).GetField(name, Members).SetValue(dialog, value);
        }

        private void Call(string method, params object[] args)
        {
            typeof(TouchLevelDialog).GetMethod(method, Members).Invoke(dialog, args);
        }

        /// <summary>
        /// Runs the message loop every 20 ms until the condition holds or 5 seconds pass. The
        /// do-while always runs at least one round. A timeout returns quietly, so the assertions
        /// that follow report the failure.
        /// </summary>
        private static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            do { Application.DoEvents(); Thread.Sleep(20); } while (!until() && DateTime.Now < end);
        }

        /// <summary>Pumps until the timer has drawn a frame and shown it.</summary>
        private void NextFrame()
        {
            // The image is cleared first so that the wait ends only on a frame drawn after this
            // call, not on the one already shown.
            Get<PictureBox>("pictureBox1").Image = null;
            Pump(() => Get<PictureBox>("pictureBox1").Image != null);
        }

        private string Commands()
        {
            return trace.ToString();
        }

        /// <summary>Answers the next modal dialog, which Mono shows as a form, with one of its buttons.</summary>
        private void Answer(string button)
        {
            // A modal blocks the test's own call, so a UI timer started beforehand looks for it
            // every 100 ms. It runs inside the modal's message loop, clicks the named button and
            // stops itself.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Any open form other than the tool's window is taken to be the modal.
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is TouchLevelDialog));
                if (modal == null) return;
                timer.Stop();
                answered = modal;
                modal.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
        }

        /// <summary>The rows of every pixel of that colour in the graph.</summary>
        private int[] Pixels(Color color)
        {
            // Scans every pixel and returns the y of each one that matches, so Min gives the
            // topmost pixel of that colour.
            Bitmap bmp = (Bitmap)Get<PictureBox>("pictureBox1").Image;
            return (from x in Enumerable.Range(0, bmp.Width)
                    from y in Enumerable.Range(0, bmp.Height)
                    where bmp.GetPixel(x, y).ToArgb() == color.ToArgb()
                    select y).ToArray();
        }

        [Fact]
        public void StartOpensTheWindowWithoutAPort()
        {
            // Main is a non-public static method, so it is found by reflection through the
            // dialog's assembly.
            MethodInfo main = typeof(TouchLevelDialog).Assembly.GetType("GTOMP.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            string shown = null;
            // Application.Run inside Main blocks until the window closes. This timer inspects the
            // window after 700 ms and closes it, which lets Invoke return.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 700 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                dialog = Application.OpenForms.OfType<TouchLevelDialog>().Single();
                shown = string.Join("|", dialog.Text, dialog.SR, dialog.Icon.Width, dialog.Controls.Count, Get<ComboBox>("comboBox1").Text);
                dialog.Close();
            };
            timer.Start();
            // The argument "GTCP" becomes the dialog's SR.
            main.Invoke(null, new object[] { new[] { "GTCP" } });
            Assert.Equal("Touch Level Tool|GTCP|16|5|", shown);
            // An empty port box and an empty trace show that starting up opens no port and sends
            // nothing.
            Assert.Equal("", Commands());
        }

        [Fact]
        public void ListPortsFillsThePortBox()
        {
            Open();
            Get<Button>("button1").PerformClick();
            // GetDeviceNames returns only TouchModule.PortName.
            Assert.Equal(new object[] { "COM1" }, Get<ComboBox>("comboBox1").Items.Cast<object>());
            Assert.True(Get<ComboBox>("comboBox1").DroppedDown);
            Get<ComboBox>("comboBox1").DroppedDown = false;
        }

        [Fact]
        public void ChoosingAPortReadsTheStatus()
        {
            Open();
            Connect();
            Assert.Equal(Status + "40", Get<ToolStripStatusLabel>("toolStripStatusLabel2").Text);
            Assert.Equal(40, Get<TrackBar>("trackBar1").Value);
            // These fields come from the reply to status item 74: 0, 0, columns, rows, columns,
            // rows. The levels file has 6 columns and 4 rows.
            Assert.Equal(new[] { 0, 0, 6, 4, 6, 4 }, new[] { "d_xoff", "d_yoff", "d_x", "d_y", "d_xttl", "d_yttl" }.Select(Get<int>));
            Assert.True(Get<System.Windows.Forms.Timer>("t1").Enabled);
            NextFrame();
            Assert.Equal("40", Get<TextBox>("textBoxTh").Text);
            Assert.Contains("1F 28 65 40 74", Commands());
            // The width and height replies "800" and "480" are parsed into X and Y.
            Assert.Equal(new short[] { 800, 480 }, new[] { Get<GT1P>("GT").X, Get<GT1P>("GT").Y });
            // A panel 1024 wide spells its height with four digits.
            TouchModule.Width = "1024";
            TouchModule.Height = "0600";
            // Rereading the status picks up the new replies, and the four-digit "0600" is read as
            // 600.
            Call("updateStatus");
            Assert.Equal(new short[] { 1024, 600 }, new[] { Get<GT1P>("GT").X, Get<GT1P>("GT").Y });
        }

        [Fact]
        public void APortNoModuleAnswersOnIsCleared()
        {
            Open();
            // COM7 passes the port constructor but Open leaves it closed because only COM1
            // answers. "abc" fails the constructor's COM-name check. Both cases empty the box,
            // stop polling and send nothing.
            foreach (string typed in new[] { "COM7", "abc" })
            {
                Get<ComboBox>("comboBox1").Text = typed;
                Call("updateStatus");
                Assert.Equal("", Get<ComboBox>("comboBox1").Text);
                Assert.False(Get<System.Windows.Forms.Timer>("t1").Enabled);
            }
            Assert.Equal("", Commands());
        }

        [Fact]
        public void LiveGraphDrawsTheFrameAndPeak()
        {
            Open();
            Connect();
            NextFrame();
            // TouchModule answers this frame request with 'D' and seven zero bytes, then two bytes
            // per level, low byte first, column by column.
            Assert.Contains("1F 4B 70 DB", Commands());
            // The single peak of 800 divided by 8 gives 100.
            Assert.Equal("Max./8:100", Get<Label>("label2").Text);
            Assert.Equal("050 - 075", Get<Label>("label1").Text);
            int markAt40 = Pixels(Color.Blue).Min();
            int redAt40 = Pixels(Color.Red).Length;
            // 800 / 10 stays under a threshold of 90, so only the peak mark is red, and the
            // threshold mark stands higher on the scale.
            Get<TrackBar>("trackBar1").Value = 90;
            NextFrame();
            Assert.True(Pixels(Color.Red).Length < redAt40);
            // Raising the threshold from 40 to 90 lifts the blue mark by 50 rows, one pixel per
            // step.
            Assert.Equal(markAt40 - 50, Pixels(Color.Blue).Min());
            // Each new frame frees the image it replaces.
            Image shown = Get<PictureBox>("pictureBox1").Image;
            Pump(() => Get<PictureBox>("pictureBox1").Image != shown);
            // The next frame disposes the bitmap it replaces, and reading Width from a disposed
            // bitmap throws ArgumentException.
            Assert.Throws<ArgumentException>(() => shown.Width);
            // A frame shorter than the display area times out; the port is closed and cleared.
            File.WriteAllText(Path.Combine(folder, "levels.txt"), "0 0\n0 0\n");
            Pump(() => Get<ComboBox>("comboBox1").Text == "");
            Assert.False(Get<CommunicationPort>("com").IsOpen);
        }

        [Fact]
        public void ShowDataPrintsTheLevelTable()
        {
            Open();
            Connect();
            // The note typed here appears as the "Note:" line of the table.
            Get<TextBox>("textBox2").Text = "finger";
            Get<CheckBox>("checkBoxShowRawData").Checked = true;
            NextFrame();
            string[] lines = Get<TextBox>("textBox1").Text.Split(new[] { "\r\n" }, StringSplitOptions.None);
            // The first line holds four digits, a space and further text, then the status. The
            // four digits are what the snapshot file name ends with.
            Assert.Matches(@"^\d{4} .+ " + Regex.Escape(Status) + "40$", lines[0]);
            Assert.Equal("Note:finger", lines[1]);
            // Each level is right-aligned in six characters. Rows print from the top, in the same
            // order as the file's lines, so the 800 is in the second table row.
            Assert.Equal("     0     0     0     0     0     0", lines[2]);
            Assert.Equal("     0     0   800     0     0     0", lines[3]);
            Assert.Equal(6, lines.Length - 2);
        }

        [Fact]
        public void RecordLogAppendsToAnExistingFile()
        {
            string log = Path.Combine(folder, "touch.log");
            File.WriteAllText(log, "earlier\r\n");
            Open();
            Connect();
            // Setting the file name directly lets the save modal answer with "Save" and no typing.
            Set("recordFileName", log);
            Answer("Save");
            Get<CheckBox>("checkBoxRecord").Checked = true;
            Assert.True(Get<CheckBox>("checkBoxRecord").Checked);
            // Ticking record also ticks show data, because the log is made of the printed table.
            Assert.True(Get<CheckBox>("checkBoxShowRawData").Checked);
            NextFrame();
            string text = File.ReadAllText(log);
            // The log is opened for appending, so the earlier text stays and the header comes
            // after it.
            Assert.StartsWith("earlier\r\nContoso FLETUS Touch Log\r\n", text);
            Assert.Contains("Note:\r\n     0     0     0     0     0     0\r\n", text);
        }

        [Fact]
        public void RecordLogCreatesANewFileAndCancelUnticks()
        {
            string log = Path.Combine(folder, "new.log");
            Open();
            Set("recordFileName", log);
            Answer("Save");
            Get<CheckBox>("checkBoxRecord").Checked = true;
            // The file is created empty at once. Without a connected port no frame is written to
            // it.
            Assert.Equal("", File.ReadAllText(log));
            Get<CheckBox>("checkBoxRecord").Checked = false;
            // Answering the save modal with Cancel makes the tick undo itself.
            Answer("Cancel");
            Get<CheckBox>("checkBoxRecord").Checked = true;
            Assert.NotNull(answered);
            Assert.False(Get<CheckBox>("checkBoxRecord").Checked);
        }

        [Fact]
        public void ClickingTheGraphTakesASnapshot()
        {
            Open();
            Get<CheckBox>("checkBoxSnapShot").Checked = true;
            // Ticking snapshot also ticks show data, since a snapshot saves the shown table.
            Assert.True(Get<CheckBox>("checkBoxShowRawData").Checked);
            string folderOfSnapshots = Get<string>("snapshotPath");
            // Before any levels are shown there is nothing to save.
            Call("pictureBox1_Click", dialog, EventArgs.Empty);
            Assert.Empty(Directory.GetFiles(folderOfSnapshots));
            Connect();
            NextFrame();
            string text = Get<TextBox>("textBox1").Text;
            Call("pictureBox1_Click", dialog, EventArgs.Empty);
            // The snapshot is named with "_" and the first four characters of the table, and it
            // holds the table text exactly.
            string file = Directory.GetFiles(folderOfSnapshots).Single(f => f.EndsWith("_" + text.Substring(0, 4) + ".txt"));
            Assert.Equal(text, File.ReadAllText(file));
            // snapshotPath lies outside the temp folder, so the test removes the file itself.
            File.Delete(file);
        }

        [Fact]
        public void UntickingShowDataStopsSnapshots()
        {
            Open();
            Get<CheckBox>("checkBoxSnapShot").Checked = true;
            Get<CheckBox>("checkBoxShowRawData").Checked = false;
            // Unticking show data also unticks snapshot, which depends on it.
            Assert.False(Get<CheckBox>("checkBoxSnapShot").Checked);
        }

        [Fact]
        public void SetThresholdSendsItAndReadsTheStatusAgain()
        {
            Open();
            Connect();
            Get<TrackBar>("trackBar1").Value = 77;
            Get<Button>("buttonSetTh").PerformClick();
            // 77 is 0x4D, sent as the value byte of the threshold command.
            Assert.Contains("1F 4B 70 00 4D", Commands());
            // After sending, the dialog reads the status again, so the label shows the new
            // threshold.
            Assert.Equal(Status + "77", Get<ToolStripStatusLabel>("toolStripStatusLabel2").Text);
            Assert.Equal(77, Get<TrackBar>("trackBar1").Value);
        }

        [Fact]
        public void WriteToMemswSendsMemorySwitch59()
        {
            Open();
            Connect();
            Get<TrackBar>("trackBar1").Value = 66;
            Get<Button>("buttonMemSw").PerformClick();
            // The slider value 66 (0x42) is written to switch 59 (0x3B). TouchModule keeps it in
            // its switch table.
            Assert.Contains("1F 28 65 03 3B 42", Commands());
            Assert.True(Get<Button>("buttonMemSw").Enabled);
        }

        [Fact]
        public void GetThresholdReadsTheModulesThreshold()
        {
            Open();
            Connect();
            // The threshold is changed behind the dialog's back, so the button can only get 99 by
            // asking the module.
            Send(0x1F, 0x4B, 0x70, 0x00, 99);
            Get<Button>("buttonDefault").PerformClick();
            Assert.Equal(99, Get<TrackBar>("trackBar1").Value);
        }

        [Fact]
        public void ThresholdControlsFollowEachOther()
        {
            Open();
            TrackBar slider = Get<TrackBar>("trackBar1");
            slider.Value = 100;
            Assert.Equal("100", Get<TextBox>("textBoxTh").Text);
            // 100 is 0x64.
            Assert.Equal("( 64 h)", Get<Label>("labelThHex").Text);
            Get<Button>("buttonThUp").PerformClick();
            Assert.Equal("101", Get<TextBox>("textBoxTh").Text);
            Get<Button>("buttonThDown").PerformClick();
            Get<Button>("buttonThDown").PerformClick();
            Assert.Equal(99, slider.Value);
            Get<TextBox>("textBoxTh").Text = "300";
            // The text box accepts 300 and shows it as 12C in hex, but the slider keeps 99.
            Assert.Equal(99, slider.Value);
            Assert.Equal("( 12C h)", Get<Label>("labelThHex").Text);
        }

        [Fact]
        public void ClickingTheStatusBarCopiesIt()
        {
            Open();
            Connect();
            // Copying shows a message, so Answer is armed first to click its OK.
            Answer("OK");
            Call("statusStrip1_ItemClicked", dialog, new ToolStripItemClickedEventArgs(Get<ToolStripStatusLabel>("toolStripStatusLabel2")));
            Assert.Equal(Status + "40", Clipboard.GetText());
            Assert.NotNull(answered);
        }

        [Fact]
        public void GtvpCallerStopsHidAndGtvpOrGt1pStartsItOnClose()
        {
            foreach (string caller in new[] { "GTVP", "GT1P" })
            {
                // The trace is cleared for each caller so that the check covers only that caller's
                // commands.
                trace.GetStringBuilder().Clear();
                Open(caller);
                Connect();
                // Only the caller GTVP sends 1F 50 22 00, which clears TouchModule's HID flag when
                // the port connects.
                Assert.Equal(caller == "GTVP", Commands().Contains("1F 50 22 00"));
                dialog.Close();
                // Closing the window sends 1F 50 22 03 as the last command for either caller,
                // which sets the flag again.
                Assert.EndsWith("1F 50 22 03" + Environment.NewLine, Commands());
            }
        }

        [Fact]
        public void GtcpCallerPausesPollingWhileInactive()
        {
            Open("GTCP");
            Connect();
            // For the caller GTCP, losing focus stops polling and getting focus back restarts it.
            // With an empty SR, losing focus leaves the timer running.
            Call("TouchLevelDialog_Deactivate", dialog, EventArgs.Empty);
            Assert.False(Get<System.Windows.Forms.Timer>("t1").Enabled);
            Call("TouchLevelDialog_Activated", dialog, EventArgs.Empty);
            Assert.True(Get<System.Windows.Forms.Timer>("t1").Enabled);
            dialog.SR = "";
            Call("TouchLevelDialog_Deactivate", dialog, EventArgs.Empty);
            Assert.True(Get<System.Windows.Forms.Timer>("t1").Enabled);
        }

        [Fact]
        public void OpacityAppliesOnTheChosenMonitorOnly()
        {
            Open();
            // opa is the opacity to use and scrn is the monitor it applies to. Moving the window
            // makes the dialog check which monitor it is on.
            Set("opa", 0.5);
            Set("scrn", Screen.FromControl(dialog));
            dialog.Location = new Point(dialog.Location.X + 10, dialog.Location.Y);
            Assert.Equal(0.5, dialog.Opacity, 2);
            // A screen that is not the window's one stands for another monitor.
            Set("scrn", FormatterServices.GetUninitializedObject(typeof(Screen)));
            dialog.Location = new Point(dialog.Location.X + 10, dialog.Location.Y);
            Assert.Equal(1.0, dialog.Opacity, 2);
        }
    }
}
