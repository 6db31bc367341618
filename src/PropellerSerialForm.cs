/*
 * Runs a Windows Forms terminal for a serial port and uses the native Propellent library to find
 * which port answers as a Propeller chip. On load, and again when Detect Port is clicked, the port
 * list is rebuilt, each port is opened and closed once, and the library's version text is split
 * into a port name and a chip version that preselect the port. Start copies the chosen settings
 * onto the shared serialPort1 and opens it, retrying while a timed notice box is shown. While the
 * port is open, keystrokes in the data box and lines from the send box go out on it. Received text
 * goes to the UI thread through the RxString field and is appended to the data box.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SimpleSerial
{
    public partial class PropellerSerialForm : Form
    {
        /// <summary>
        /// Sent together through SendMessage so the waiting notice closes as though its own close
        /// command had been chosen.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_CLOSE = 0xF060;
        /// <summary>
        /// Holds the text that DisplayText appends; it is only written on the UI thread, just
        /// before DisplayText runs.
        /// </summary>
        private string RxString;

        #region Dll Imports
        
        [DllImport("user32.dll", EntryPoint = "FindWindowEx", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll", EntryPoint = "FindWindowEx", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, IntPtr windowTitle);

        /// <summary>
        /// FindWindow returns the handle as an int, and SendMessage takes that int directly, so the
        /// two are used as a pair.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int FindWindow(string strClassName, string strWindowName);
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr SendMessage(int hWnd, uint Msg, int wParam, int lParam);
                
        /// <summary>
        /// Every Propellent.dll entry uses the cdecl convention; text comes back as an IntPtr and
        /// is read with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("Propellent.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void InitPropellent(IntPtr winHandle, bool storePrefs, string regPath);

        [DllImport("Propellent.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetPropellerVersion();

        [DllImport("Propellent.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ShowEditPorts();

        [DllImport("Propellent.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetPorts();

        [DllImport("Propellent.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetSerialSearchRules();

        [DllImport("Propellent.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetGUIMode(int mode);

        [DllImport("Propellent.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetResetSignal();

        [DllImport("Propellent.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetResetSignal();

        [DllImport("Propellent.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FinalizePropellent();
        #endregion
        
        /// <summary>
        /// Inside this class, Handle hides the Form's window handle and reads or writes handleValue
        /// instead.
        /// </summary>
        public IntPtr Handle { get { return handleValue; } set { handleValue = value; } }

        private void SimpleSerial_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The port is closed before FinalizePropellent, so the native library is shut down
            // last.
            if (serialPort1.IsOpen) serialPort1.Close();
            FinalizePropellent();
        }

        public IntPtr HandleFake = (IntPtr) 20;
        private System.Collections.Generic.Queue<byte> recievedData = new System.Collections.Generic.Queue<byte>();

        /// <summary>
        /// Runs before Load, whose detection clears and refills the port list built here.
        /// </summary>
        public PropellerSerialForm()
        {
            InitializeComponent();
            //COnfigure the serial communications component
            cbxSerialSpeed.Items.Add("115200");
            cbxSerialSpeed.Items.Add("57600");
            cbxSerialSpeed.Items.Add("38400");
            cbxSerialSpeed.Items.Add("28800");
            cbxSerialSpeed.Items.Add("19200");
            cbxSerialSpeed.Items.Add("14400");
            cbxSerialSpeed.Items.Add("9600");
            cbxSerialSpeed.Items.Add("4800");
            // Index 0 selects 115200, the same speed that detection uses.
            cbxSerialSpeed.SelectedIndex = 0;

            cbxParityBits.Items.Add("Even");
            cbxParityBits.Items.Add("Mark");
            cbxParityBits.Items.Add("None");
            cbxParityBits.Items.Add("Odd");
            cbxParityBits.Items.Add("Space");
            // Index 2 selects "None".
            cbxParityBits.SelectedIndex = 2;

            cbxStopBits.Items.Add("None");

            cbxStopBits.Items.Add("1");
            cbxStopBits.Items.Add("1.5");
            cbxStopBits.Items.Add("2");
            // Index 1 selects one stop bit; index 0, "None", is rejected by Start.
            cbxStopBits.SelectedIndex = 1;

            //Get a list of serial port names.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            // InitPropellent and SetGUIMode(0) run only when at least one serial port name exists.
            if (ports.Length > 0)
            {
                foreach (string port in ports)
                {
                    cbxSerialPort.Items.Add(port);
                }
                cbxSerialPort.SelectedIndex = 0;

                InitPropellent(HandleFake, false, "");
                SetGUIMode(0);
            }
        }
        
        private void buttonStart_Click(object sender, EventArgs e)
        {
            // Nothing is selected when no port exists or detection did not find its port listed.
            if (cbxSerialPort.SelectedItem == null)
            {
                MessageBox.Show("No serial port is selected");
                return;
            }
            // Port name and speed are set here, but the ASCII encoding left by detection is kept.
            serialPort1.PortName = cbxSerialPort.SelectedItem.ToString();
            serialPort1.BaudRate = Convert.ToInt32(cbxSerialSpeed.SelectedItem.ToString());
            // Convert.ToInt32 throws a FormatException if the data bits box does not hold a whole
            // number.
            serialPort1.DataBits = Convert.ToInt32(tbxDataBits.Text);

            // The cases match the five parity items added in the constructor.
            switch (cbxParityBits.SelectedItem.ToString())
            {
                case "Even":
                    serialPort1.Parity = System.IO.Ports.Parity.Even;
                    break;
                case "Mark":
                    serialPort1.Parity = System.IO.Ports.Parity.Mark;
                    break;
                case "None":
                    serialPort1.Parity = System.IO.Ports.Parity.None;
                    break;
                case "Odd":
                    serialPort1.Parity = System.IO.Ports.Parity.Odd;
                    break;
                case "Space":
                    serialPort1.Parity = System.IO.Ports.Parity.Space;
                    break;
            }

            switch (cbxStopBits.SelectedItem.ToString())
            {
                case "None":
                    // A serial port always sends at least one stop bit, so the port rejects None.
                    MessageBox.Show("Port cannot be opened with no stop bits");
                    return;
                case "1":
                    serialPort1.StopBits = System.IO.Ports.StopBits.One;
                    break;
                case "1.5":
                    serialPort1.StopBits = System.IO.Ports.StopBits.OnePointFive;
                    break;
                case "2":
                    serialPort1.StopBits = System.IO.Ports.StopBits.Two;
                    break;
            }

            if (!serialPort1.IsOpen)
            {
                int i;
                // Eleven attempts, i from 0 to 10, each about half a second apart; for example, at
                // i = 3 the notice says another 7 second(s).
                for (i = 0; i < 11; ++i)
                {
                    // The notice runs on its own thread so that MessageBox.Show blocks that thread
                    // and not this loop.
                    System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(displayBox));
                    t.Start(i);
                    System.Threading.Thread.Sleep(500);
                    // A null class name matches a window of any class, so the box is found only by
                    // the caption that displayBox gives it.
                    int hwnd = FindWindow(null, "Waiting for serial port...");
                    SendMessage(hwnd, WM_SYSCOMMAND, SC_CLOSE, 0);

                    try
                    {
                        // A failed open is ignored here; IsOpen after the try decides whether the
                        // loop stops.
                        serialPort1.Open();
                    }
                    catch (System.Exception)
                    {
                    }

                    if (serialPort1.IsOpen) break;
                }
                // Reached after all eleven attempts fail.
                if (!serialPort1.IsOpen)
                {
                    MessageBox.Show("Port cannot be opened");
                    return;
                }
            }
            else
                serialPort1.Open();
            
            // While open, Start and Detect Port are disabled and the data box becomes writable so
            // that KeyPress can send.
            if (serialPort1.IsOpen)
            {
                btnStart.Enabled = false;
                btnDetectPort.Enabled = false;
                btnStop.Enabled = true;
                tbxSerialData.ReadOnly = false;
            }
        }

        /// <summary>
        /// The caption here must stay equal to the title that buttonStart_Click passes to
        /// FindWindow, or the box is not closed.
        /// </summary>
        void displayBox(object i)
        {
            MessageBox.Show("Waiting for serial port to become available, will try for another " + (10 - Convert.ToInt32(i)) + " second(s)", "Waiting for serial port...");
        }

        /// <summary>
        /// Reverses the control states that Start set, but only when the port was open.
        /// </summary>
        private void buttonStop_Click(object sender, EventArgs e)
        {
            if(serialPort1.IsOpen)
            {
                serialPort1.Close();
                btnStart.Enabled = true;
                btnDetectPort.Enabled = true;
                btnStop.Enabled = false;
                tbxSerialData.ReadOnly = true;
            }
        }

        /// <summary>
        /// Sends each typed character as one byte while the port is open; when the port is closed,
        /// nothing is sent.
        /// </summary>
        private void tbxSerialData_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (serialPort1.IsOpen)
            {
                byte[] hold = new byte[1];
                // The cast keeps only the low 8 bits of the character, so characters above 255
                // lose their high bits.
                hold[0] = (byte)e.KeyChar;
                serialPort1.Write(hold, 0, 1);

                // Leaving Handled false lets the text box also show the typed character locally.
                e.Handled = false;
            }
        }

        private void DisplayText(object sender, EventArgs e)
        {
            // Each CR becomes CR LF, which a multiline TextBox needs to start a new line.
            RxString = System.Text.RegularExpressions.Regex.Replace(RxString, "\\r", "\r\n");
            this.tbxSerialData.AppendText(RxString);
        }

        /// <summary>
        /// DataReceived is raised on a worker thread, so the text is handed to the UI thread
        /// through BeginInvoke before any control is touched. The worker does not wait for the
        /// UI thread, which may itself be waiting in Close for the worker to finish.
        /// </summary>
        private void serialPort1_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            string text = serialPort1.ReadExisting();
            // Each read's text is set into RxString on the UI thread just before DisplayText
            // runs, so the next read cannot replace it first.
            this.BeginInvoke(new MethodInvoker(delegate
            {
                RxString = text;
                DisplayText(this, EventArgs.Empty);
            }));
        }

        /// <summary>
        /// Performs the same steps as detectPropPort.
        /// </summary>
        private void btnDetectPort_Click(object sender, EventArgs e)
        {
            cbxSerialPort.Items.Clear();

            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            // Each port is opened and closed once at 115200 baud with ASCII; a port that cannot be
            // opened, e.g. one in use elsewhere, is passed over.
            foreach (string port in ports)
            {
                cbxSerialPort.Items.Add(port);
                // Selection is reset to the first item on each pass, and the matching port is
                // selected after the loop.
                cbxSerialPort.SelectedIndex = 0;
                serialPort1.PortName = port;
                serialPort1.BaudRate = 115200;
                serialPort1.Encoding = System.Text.Encoding.ASCII;
                try
                {
                    serialPort1.Open();
                    serialPort1.Close();
                }
                catch (System.Exception)
                {
                }
            }

            // Called after every port has been opened and closed once.
            IntPtr propInfoIntPtr = GetPropellerVersion();
            string propInfo = Marshal.PtrToStringAnsi(propInfoIntPtr);

            // Without a colon in the text, the boxes and the selection stay as the loop left them.
            int colonIndex = propInfo.IndexOf(':');
            if (colonIndex > -1)
            {
                // Keeps only the characters before the one just ahead of the colon; for text
                // shaped like "A : B", the colon is at 2 and this gives "A".
                string portFound = propInfo.Remove(colonIndex - 1);
                // Drops everything through the colon plus one more character; for "A : B" it
                // starts at index 4 and gives "B".
                string chipFound = propInfo.Remove(0, colonIndex + 2);

                tbxPropPortFound.Text = portFound;
                tbxPropChipVersion.Text = chipFound;
                
                // FindString returns -1 when no item starts with portFound, which clears the
                // selection, so Start then reports that no port is selected.
                int selectIndex = cbxSerialPort.FindString(portFound);
                cbxSerialPort.SelectedIndex = selectIndex;
            }
        }

        private void btnClearText_Click(object sender, EventArgs e)
        {
            tbxSerialData.Text = "";
        }

        /// <summary>
        /// Pulses pins 16 to 23 up and back twice; each pin is set to 1, held for 100 ms, then set
        /// to 0, and the next pin is set right after with no pause. The designer hides this button.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            serialPortWrite("pin16=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin16=0");
            serialPortWrite("pin17=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin17=0");
            serialPortWrite("pin18=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin18=0");
            serialPortWrite("pin19=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin19=0");
            serialPortWrite("pin20=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin20=0");
            serialPortWrite("pin21=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin21=0");
            serialPortWrite("pin22=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin22=0");
            serialPortWrite("pin23=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin23=0");
            serialPortWrite("pin22=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin22=0");
            serialPortWrite("pin21=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin21=0");
            serialPortWrite("pin20=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin20=0");
            serialPortWrite("pin19=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin19=0");
            serialPortWrite("pin18=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin18=0");
            serialPortWrite("pin17=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin17=0");
            serialPortWrite("pin16=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin16=0");
            serialPortWrite("pin17=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin17=0");
            serialPortWrite("pin18=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin18=0");
            serialPortWrite("pin19=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin19=0");
            serialPortWrite("pin20=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin20=0");
            serialPortWrite("pin21=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin21=0");
            serialPortWrite("pin22=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin22=0");
            serialPortWrite("pin23=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin23=0");
            serialPortWrite("pin22=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin22=0");
            serialPortWrite("pin21=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin21=0");
            serialPortWrite("pin20=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin20=0");
            serialPortWrite("pin19=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin19=0");
            serialPortWrite("pin18=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin18=0");
            serialPortWrite("pin17=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin17=0");
            serialPortWrite("pin16=1");
            System.Threading.Thread.Sleep(100);
            serialPortWrite("pin16=0");
        }

        /// <summary>
        /// Writes the text as UTF-8 followed by one CR byte; "pin16=1" becomes 8 bytes, and an
        /// empty string sends only the CR.
        /// </summary>
        private void serialPortWrite(string lineToWrite)
        {
            byte[] hold = System.Text.Encoding.UTF8.GetBytes(lineToWrite);
            byte[] writeBuffer = new byte[hold.Length + 1];
            int index = 0;
            foreach (byte i in hold)
            {
                writeBuffer[index++] = i;
            }

            // index ends at hold.Length + 1, which equals the buffer length.
            writeBuffer[index++] = 13;   //carraige return
            serialPort1.Write(writeBuffer, 0, writeBuffer.Length);
        }

        /// <summary>
        /// Queries the version with GUI mode 3 and then restores mode 0, the mode the constructor
        /// sets. The designer hides this button.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            SetGUIMode(3);
            IntPtr propInfoIntPtr = GetPropellerVersion();
            string propInfo = Marshal.PtrToStringAnsi(propInfoIntPtr);
            SetGUIMode(0);
            
            MessageBox.Show(propInfo.ToString());
        }

        private void tbxDataBits_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clipboard.SetText throws on an empty string, so this fails while the data box is empty.
        /// </summary>
        private void btnCopySerialDataTextBox_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(tbxSerialData.Text);
        }

        /// <summary>
        /// Rebuilds the port list, tries each port at 115200 baud with ASCII, and leaves
        /// serialPort1 set to the last port tried. It then fills the found-port and chip-version
        /// boxes from the library text.
        /// </summary>
        private void detectPropPort()
        {
            cbxSerialPort.Items.Clear();

            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            foreach (string port in ports)
            {
                cbxSerialPort.Items.Add(port);
                cbxSerialPort.SelectedIndex = 0;
                serialPort1.PortName = port;
                serialPort1.BaudRate = 115200;
                serialPort1.Encoding = System.Text.Encoding.ASCII;
                try
                {
                    serialPort1.Open();
                    serialPort1.Close();
                }
                catch (System.Exception)
                {
                }
            }

            IntPtr propInfoIntPtr = GetPropellerVersion();
            string propInfo = Marshal.PtrToStringAnsi(propInfoIntPtr);

            int colonIndex = propInfo.IndexOf(':');
            if (colonIndex > -1)
            {
                string portFound = propInfo.Remove(colonIndex - 1);
                string chipFound = propInfo.Remove(0, colonIndex + 2);

                tbxPropPortFound.Text = portFound;
                tbxPropChipVersion.Text = chipFound;

                int selectIndex = cbxSerialPort.FindString(portFound);
                cbxSerialPort.SelectedIndex = selectIndex;
            }
        }

        /// <summary>
        /// Detection runs on every load, so the port and chip boxes are filled before the user
        /// clicks anything.
        /// </summary>
        private void SimpleSerial_Load(object sender, EventArgs e)
        {
            detectPropPort();            
        }

        private void btnResetProp_Click(object sender, EventArgs e)
        {
            // Sends "0" followed by a CR through serialPortWrite.
            serialPortWrite("0");
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // The send box is cleared only after the write returns; a write to a closed port
            // throws, and the text then stays.
            serialPortWrite(tbxSendData.Text);
            tbxSendData.Text = "";
        }
    }
}
