/*
 * Runs the serial form end to end by clicking its buttons and setting its controls, reaching
 * private members such as `serialPort1` and its event handlers through reflection. xUnit builds a
 * new instance for each test, so every test gets a freshly loaded form, and `Dispose` closes that
 * form. `Start` has to come before `Receive`, because `Receive` only polls an open port and then
 * hands the bytes to the form's `DataReceived` handler on a worker thread. `StartAndCloseMessages`
 * counts the message boxes a refused Start shows by closing them from a UI timer.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SimpleSerial.Tests
{
    /// <summary>
    /// Drives the form as the program builds it, against the board stand-in on /dev/ttyUSB0
    /// (run through stubs/run). One class, since every test shares the one port.
    /// </summary>
    public class PropellerSerialFormTests : IDisposable
    {
        /// <summary>
        /// This port is expected to be the one detection finds, and the one selected by default.
        /// </summary>
        private const string Port = "/dev/ttyUSB0";
        // A plain file named as a port: Open fails on it as on a port in use elsewhere.
        private const string PortInUse = "/dev/ttyS9";
        private readonly PropellerSerialForm form;

        /// <summary>
        /// `Show` runs the form's load, so the start-up test can check the detected port and
        /// settings without clicking anything.
        /// </summary>
        public PropellerSerialFormTests()
        {
            form = new PropellerSerialForm();
            form.Show();
        }

        /// <summary>
        /// `Close` comes before `Dispose`, so the form's closing path runs and releases any port a
        /// test left open.
        /// </summary>
        public void Dispose()
        {
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// The string indexer searches only the form's direct child controls and gives null for a
        /// name that isn't there.
        /// </summary>
        private Control Find(string name)
        {
            return form.Controls[name];
        }

        private SerialPort SerialPort1
        {
            get { return (SerialPort)Member("serialPort1", BindingFlags.GetField); }
        }

        private object Call(string method, params object[] args)
        {
            return Member(method, BindingFlags.InvokeMethod, args);
        }

        /// <summary>
        /// `Instance | NonPublic` is added to every lookup, so only private or internal instance
        /// members are reached; a wrong name throws instead of returning null.
        /// </summary>
        private object Member(string name, BindingFlags kind, params object[] args)
        {
            return typeof(PropellerSerialForm).InvokeMember(name, kind | BindingFlags.Instance | BindingFlags.NonPublic, null, form, args);
        }

        private void Pick(string comboBox, string item)
        {
            ComboBox box = (ComboBox)Find(comboBox);
            // `IndexOf` returns -1 for an item the list doesn't hold, so a misspelled item leaves
            // the box with no selection rather than failing here.
            box.SelectedIndex = box.Items.IndexOf(item);
        }

        /// <summary>
        /// Clicks Start, then lets the waiting notices close and drops any echo left in the port.
        /// </summary>
        private void Start()
        {
            ((Button)Find("btnStart")).PerformClick();
            DateTime end = DateTime.Now.AddSeconds(10);
            // Pumping messages lets the notices opened by Start close themselves; a count above
            // one means a form besides the main one is still open after up to 10 seconds.
            while (Application.OpenForms.Count > 1 && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.Single(Application.OpenForms);
            Assert.True(SerialPort1.IsOpen);
            // Dropping what is already buffered means `Receive` compares only text that arrives
            // after this point.
            SerialPort1.DiscardInBuffer();
        }

        private void TypeKey(char key)
        {
            // `OnKeyPress` is protected, so calling it through reflection raises the box's
            // `KeyPress` handlers without real keyboard input; an exception from a handler arrives
            // wrapped and fails the test.
            MethodInfo onKeyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
            onKeyPress.Invoke(Find("tbxSerialData"), new object[] { new KeyPressEventArgs(key) });
        }

        /// <summary>
        /// Clicks Start and closes each message box it shows; returns how many it showed.
        /// </summary>
        private int StartAndCloseMessages()
        {
            int shown = 0;
            // A Windows Forms timer ticks on the UI thread, even inside a message box's modal
            // loop, so it can close the boxes while `PerformClick` is blocked on them.
            Timer closer = new Timer();
            closer.Interval = 100;
            closer.Tick += delegate
            {
                // The forms are copied first because closing one removes it from `OpenForms`
                // during the loop.
                foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (open != form)
                    {
                        shown++;
                        open.Close();
                    }
                }
            };
            closer.Start();
            try
            {
                ((Button)Find("btnStart")).PerformClick();
            }
            finally
            {
                // Disposing stops the timer, so it can't close forms in later tests.
                closer.Dispose();
            }
            return shown;
        }

        /// <summary>
        /// Raises DataReceived on a worker thread as Windows' .NET would, while the UI thread
        /// waits for it as Close does, until the output box shows the text or time runs out;
        /// returns what it shows.
        /// </summary>
        private string Receive(string expected)
        {
            TextBox output = (TextBox)Find("tbxSerialData");
            DateTime end = DateTime.Now.AddSeconds(5);
            // The loop keeps going until the box matches exactly or 5 seconds pass, then returns
            // whatever text is there, so a failure shows the actual output.
            while (output.Text != expected && DateTime.Now < end)
            {
                if (SerialPort1.BytesToRead > 0)
                {
                    // The handler gets the port as its sender and null as its event arguments.
                    System.Threading.Thread worker = new System.Threading.Thread(delegate() { Call("serialPort1_DataReceived", SerialPort1, null); });
                    worker.IsBackground = true;
                    worker.Start();
                    // The UI thread is blocked in this `Join`, so a handler that waited on it
                    // would time out after 2 seconds instead of returning.
                    Assert.True(worker.Join(2000), "DataReceived waits on the UI thread");
                }
                else
                    System.Threading.Thread.Sleep(20);
                // Updates the handler posted to the UI thread only run here, when messages are
                // pumped.
                Application.DoEvents();
            }
            return output.Text;
        }

        [Fact]
        public void StartUpFillsSettingsAndDetectsThePropeller()
        {
            ComboBox speed = (ComboBox)Find("cbxSerialSpeed");
            // The list starts with 115200, and that first entry is also the default choice.
            Assert.Equal("115200", speed.Items[0]);
            Assert.Equal("115200", speed.SelectedItem);
            Assert.Equal("None", ((ComboBox)Find("cbxParityBits")).SelectedItem);
            Assert.Equal("1", ((ComboBox)Find("cbxStopBits")).SelectedItem);
            Assert.Equal("8", Find("tbxDataBits").Text);
            Assert.Equal(Port, Find("tbxPropPortFound").Text);
            Assert.Equal("1", Find("tbxPropChipVersion").Text);
            // Detection also selects the found port in the port list.
            Assert.Equal(Port, ((ComboBox)Find("cbxSerialPort")).SelectedItem);
        }

        [Fact]
        public void DetectPortFindsThePropellerAgain()
        {
            // Clearing the results first proves that the click itself fills them again.
            Find("tbxPropPortFound").Text = "";
            Find("tbxPropChipVersion").Text = "";
            ((ComboBox)Find("cbxSerialPort")).SelectedIndex = -1;

            ((Button)Find("btnDetectPort")).PerformClick();

            Assert.Equal(Port, Find("tbxPropPortFound").Text);
            Assert.Equal("1", Find("tbxPropChipVersion").Text);
            Assert.Equal(Port, ((ComboBox)Find("cbxSerialPort")).SelectedItem);
        }

        [Fact]
        public void DetectionPassesOverAPortThatCannotBeOpened()
        {
            System.IO.File.WriteAllText(PortInUse, "");
            try
            {
                // A second form checks that detection during load also skips the port that won't
                // open.
                using (PropellerSerialForm loaded = new PropellerSerialForm())
                {
                    loaded.Show();
                    Assert.Equal(Port, loaded.Controls["tbxPropPortFound"].Text);
                    loaded.Close();
                }
                Find("tbxPropPortFound").Text = "";

                ((Button)Find("btnDetectPort")).PerformClick();

                // The port that fails to open is still listed, but the working one is the one
                // chosen.
                Assert.Contains(PortInUse, ((ComboBox)Find("cbxSerialPort")).Items.Cast<string>());
                Assert.Equal(Port, Find("tbxPropPortFound").Text);
                Assert.Equal(Port, ((ComboBox)Find("cbxSerialPort")).SelectedItem);
            }
            finally
            {
                System.IO.File.Delete(PortInUse);
            }
        }

        [Fact]
        public void StartRefusesStopBitsNoneAndNoSelectedPort()
        {
            // Stop bits "None" is refused with exactly one message, and the port stays closed.
            Pick("cbxStopBits", "None");
            Assert.Equal(1, StartAndCloseMessages());
            Assert.False(SerialPort1.IsOpen);

            Pick("cbxStopBits", "1");
            ((ComboBox)Find("cbxSerialPort")).SelectedIndex = -1;
            Assert.Equal(1, StartAndCloseMessages());
            Assert.False(SerialPort1.IsOpen);
            Assert.True(Find("btnStart").Enabled);
        }

        [Fact]
        public void StartOpensWithTheChosenSettingsAndStopCloses()
        {
            // Each value differs from its default, so every assertion below proves that the chosen
            // setting was applied.
            Pick("cbxSerialSpeed", "9600");
            Pick("cbxParityBits", "Even");
            Pick("cbxStopBits", "2");
            Find("tbxDataBits").Text = "7";

            Start();

            Assert.Equal(Port, SerialPort1.PortName);
            Assert.Equal(9600, SerialPort1.BaudRate);
            Assert.Equal(Parity.Even, SerialPort1.Parity);
            Assert.Equal(7, SerialPort1.DataBits);
            Assert.Equal(StopBits.Two, SerialPort1.StopBits);
            Assert.False(Find("btnStart").Enabled);
            Assert.False(Find("btnDetectPort").Enabled);
            Assert.True(Find("btnStop").Enabled);
            Assert.False(((TextBox)Find("tbxSerialData")).ReadOnly);

            ((Button)Find("btnStop")).PerformClick();

            Assert.False(SerialPort1.IsOpen);
            Assert.True(Find("btnStart").Enabled);
            Assert.True(Find("btnDetectPort").Enabled);
            Assert.False(Find("btnStop").Enabled);
            Assert.True(((TextBox)Find("tbxSerialData")).ReadOnly);
        }

        [Fact]
        public void SendDataShowsTheEchoedLine()
        {
            Start();
            Find("tbxSendData").Text = "pin16=1";

            ((Button)Find("btnSend")).PerformClick();

            // The send box is emptied once its text is written.
            Assert.Equal("", Find("tbxSendData").Text);
            // The line comes back followed by CR LF.
            Assert.Equal("pin16=1\r\n", Receive("pin16=1\r\n"));
        }

        [Fact]
        public void ResetSendsTheResetLine()
        {
            Start();

            ((Button)Find("btnResetProp")).PerformClick();

            Assert.Equal("0\r\n", Receive("0\r\n"));
        }

        [Fact]
        public void TypedKeysAreSentOnlyWhileThePortIsOpen()
        {
            // A key typed before Start must not throw; any echo would be dropped by Start's
            // discard, so only Z is expected.
            TypeKey('Y');
            Start();

            TypeKey('Z');

            Assert.Equal("Z", Receive("Z"));
        }

        [Fact]
        public void CopyTextAndClearText()
        {
            Find("tbxSerialData").Text = "pin16=1\r\n";

            ((Button)Find("btnCopySerialDataTextBox")).PerformClick();
            Assert.Equal("pin16=1\r\n", Clipboard.GetText());

            ((Button)Find("btnClearText")).PerformClick();
            Assert.Equal("", Find("tbxSerialData").Text);
        }

        [Fact]
        public void TestDelimSweepsThePins()
        {
            // There are 29 entries: 16 up to 23 (8), back to 16 (7), up to 23 (7), back to 16 (7);
            // each pin produces an "=1" line and an "=0" line.
            int[] pins = { 16, 17, 18, 19, 20, 21, 22, 23, 22, 21, 20, 19, 18, 17, 16, 17, 18, 19, 20, 21, 22, 23, 22, 21, 20, 19, 18, 17, 16 };
            StringBuilder expected = new StringBuilder();
            foreach (int pin in pins)
                expected.Append("pin" + pin + "=1\r\npin" + pin + "=0\r\n");
            Start();

            // The handler is invoked by name with a null sender, since no control is clicked.
            Call("button3_Click", null, EventArgs.Empty);

            Assert.Equal(expected.ToString(), Receive(expected.ToString()));
            // 29 pins × 2 lines = 58 newline-terminated lines.
            Assert.Equal(58, Find("tbxSerialData").Text.Split('\n').Length - 1);
        }

        [Fact]
        public void ClosingTheFormClosesThePort()
        {
            Start();

            // Closing the form must release the port without Stop being clicked.
            form.Close();

            Assert.False(SerialPort1.IsOpen);
        }
    }
}
