namespace SimpleSerial
{
    partial class PropellerSerialForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropellerSerialForm));
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.tbxSerialData = new System.Windows.Forms.TextBox();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.btnDetectPort = new System.Windows.Forms.Button();
            this.cbxSerialPort = new System.Windows.Forms.ComboBox();
            this.lblSelectPort = new System.Windows.Forms.Label();
            this.lblSelectSpeed = new System.Windows.Forms.Label();
            this.cbxSerialSpeed = new System.Windows.Forms.ComboBox();
            this.lblDataBits = new System.Windows.Forms.Label();
            this.tbxDataBits = new System.Windows.Forms.TextBox();
            this.lblParityBits = new System.Windows.Forms.Label();
            this.lblStopBits = new System.Windows.Forms.Label();
            this.cbxParityBits = new System.Windows.Forms.ComboBox();
            this.btnClearText = new System.Windows.Forms.Button();
            this.cbxStopBits = new System.Windows.Forms.ComboBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.tbxPropPortFound = new System.Windows.Forms.TextBox();
            this.tbxPropChipVersion = new System.Windows.Forms.TextBox();
            this.lblPropellerPort1 = new System.Windows.Forms.Label();
            this.lblPropellerPort2 = new System.Windows.Forms.Label();
            this.lblPropellerChipVersion = new System.Windows.Forms.Label();
            this.btnCopySerialDataTextBox = new System.Windows.Forms.Button();
            this.btnResetProp = new System.Windows.Forms.Button();
            this.tbxSendData = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(13, 13);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 0;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Location = new System.Drawing.Point(13, 42);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 23);
            this.btnStop.TabIndex = 1;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // tbxSerialData
            // 
            this.tbxSerialData.Location = new System.Drawing.Point(13, 263);
            this.tbxSerialData.Multiline = true;
            this.tbxSerialData.Name = "tbxSerialData";
            this.tbxSerialData.ReadOnly = true;
            this.tbxSerialData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxSerialData.Size = new System.Drawing.Size(541, 268);
            this.tbxSerialData.TabIndex = 2;
            this.tbxSerialData.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxSerialData_KeyPress);
            // 
            // serialPort1
            // 
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            // 
            // btnDetectPort
            // 
            this.btnDetectPort.Location = new System.Drawing.Point(477, 12);
            this.btnDetectPort.Name = "btnDetectPort";
            this.btnDetectPort.Size = new System.Drawing.Size(75, 23);
            this.btnDetectPort.TabIndex = 3;
            this.btnDetectPort.Text = "Detect Port";
            this.btnDetectPort.UseVisualStyleBackColor = true;
            this.btnDetectPort.Click += new System.EventHandler(this.btnDetectPort_Click);
            // 
            // cbxSerialPort
            // 
            this.cbxSerialPort.FormattingEnabled = true;
            this.cbxSerialPort.Location = new System.Drawing.Point(205, 53);
            this.cbxSerialPort.Name = "cbxSerialPort";
            this.cbxSerialPort.Size = new System.Drawing.Size(77, 21);
            this.cbxSerialPort.TabIndex = 4;
            // 
            // lblSelectPort
            // 
            this.lblSelectPort.AutoSize = true;
            this.lblSelectPort.Location = new System.Drawing.Point(130, 56);
            this.lblSelectPort.Name = "lblSelectPort";
            this.lblSelectPort.Size = new System.Drawing.Size(67, 13);
            this.lblSelectPort.TabIndex = 5;
            this.lblSelectPort.Text = "Select a port";
            // 
            // lblSelectSpeed
            // 
            this.lblSelectSpeed.AutoSize = true;
            this.lblSelectSpeed.Location = new System.Drawing.Point(121, 85);
            this.lblSelectSpeed.Name = "lblSelectSpeed";
            this.lblSelectSpeed.Size = new System.Drawing.Size(78, 13);
            this.lblSelectSpeed.TabIndex = 7;
            this.lblSelectSpeed.Text = "Select a speed";
            // 
            // cbxSerialSpeed
            // 
            this.cbxSerialSpeed.FormattingEnabled = true;
            this.cbxSerialSpeed.Location = new System.Drawing.Point(205, 82);
            this.cbxSerialSpeed.Name = "cbxSerialSpeed";
            this.cbxSerialSpeed.Size = new System.Drawing.Size(77, 21);
            this.cbxSerialSpeed.TabIndex = 6;
            // 
            // lblDataBits
            // 
            this.lblDataBits.AutoSize = true;
            this.lblDataBits.Location = new System.Drawing.Point(130, 117);
            this.lblDataBits.Name = "lblDataBits";
            this.lblDataBits.Size = new System.Drawing.Size(69, 13);
            this.lblDataBits.TabIndex = 8;
            this.lblDataBits.Text = "Set Data Bits";
            // 
            // tbxDataBits
            // 
            this.tbxDataBits.Location = new System.Drawing.Point(205, 114);
            this.tbxDataBits.Name = "tbxDataBits";
            this.tbxDataBits.Size = new System.Drawing.Size(43, 20);
            this.tbxDataBits.TabIndex = 9;
            this.tbxDataBits.Text = "8";
            this.tbxDataBits.TextChanged += new System.EventHandler(this.tbxDataBits_TextChanged);
            // 
            // lblParityBits
            // 
            this.lblParityBits.AutoSize = true;
            this.lblParityBits.Location = new System.Drawing.Point(8, 85);
            this.lblParityBits.Name = "lblParityBits";
            this.lblParityBits.Size = new System.Drawing.Size(53, 13);
            this.lblParityBits.TabIndex = 10;
            this.lblParityBits.Text = "Parity Bits";
            // 
            // lblStopBits
            // 
            this.lblStopBits.AutoSize = true;
            this.lblStopBits.Location = new System.Drawing.Point(8, 117);
            this.lblStopBits.Name = "lblStopBits";
            this.lblStopBits.Size = new System.Drawing.Size(49, 13);
            this.lblStopBits.TabIndex = 12;
            this.lblStopBits.Text = "Stop Bits";
            // 
            // cbxParityBits
            // 
            this.cbxParityBits.FormattingEnabled = true;
            this.cbxParityBits.Location = new System.Drawing.Point(63, 77);
            this.cbxParityBits.Name = "cbxParityBits";
            this.cbxParityBits.Size = new System.Drawing.Size(52, 21);
            this.cbxParityBits.TabIndex = 14;
            // 
            // btnClearText
            // 
            this.btnClearText.Location = new System.Drawing.Point(11, 164);
            this.btnClearText.Name = "btnClearText";
            this.btnClearText.Size = new System.Drawing.Size(75, 23);
            this.btnClearText.TabIndex = 15;
            this.btnClearText.Text = "Clear Text";
            this.btnClearText.UseVisualStyleBackColor = true;
            this.btnClearText.Click += new System.EventHandler(this.btnClearText_Click);
            // 
            // cbxStopBits
            // 
            this.cbxStopBits.FormattingEnabled = true;
            this.cbxStopBits.Location = new System.Drawing.Point(63, 113);
            this.cbxStopBits.Name = "cbxStopBits";
            this.cbxStopBits.Size = new System.Drawing.Size(52, 21);
            this.cbxStopBits.TabIndex = 16;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(477, 137);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 23);
            this.button3.TabIndex = 17;
            this.button3.Text = "Test Delim";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(477, 166);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 18;
            this.button4.Text = "Test Segm";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Visible = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // tbxPropPortFound
            // 
            this.tbxPropPortFound.Location = new System.Drawing.Point(461, 48);
            this.tbxPropPortFound.Name = "tbxPropPortFound";
            this.tbxPropPortFound.ReadOnly = true;
            this.tbxPropPortFound.Size = new System.Drawing.Size(100, 20);
            this.tbxPropPortFound.TabIndex = 19;
            // 
            // tbxPropChipVersion
            // 
            this.tbxPropChipVersion.Location = new System.Drawing.Point(461, 82);
            this.tbxPropChipVersion.Name = "tbxPropChipVersion";
            this.tbxPropChipVersion.ReadOnly = true;
            this.tbxPropChipVersion.Size = new System.Drawing.Size(100, 20);
            this.tbxPropChipVersion.TabIndex = 20;
            // 
            // lblPropellerPort1
            // 
            this.lblPropellerPort1.AutoSize = true;
            this.lblPropellerPort1.Location = new System.Drawing.Point(363, 42);
            this.lblPropellerPort1.Name = "lblPropellerPort1";
            this.lblPropellerPort1.Size = new System.Drawing.Size(92, 13);
            this.lblPropellerPort1.TabIndex = 21;
            this.lblPropellerPort1.Text = "Propeller appears ";
            // 
            // lblPropellerPort2
            // 
            this.lblPropellerPort2.AutoSize = true;
            this.lblPropellerPort2.Location = new System.Drawing.Point(388, 56);
            this.lblPropellerPort2.Name = "lblPropellerPort2";
            this.lblPropellerPort2.Size = new System.Drawing.Size(67, 13);
            this.lblPropellerPort2.TabIndex = 22;
            this.lblPropellerPort2.Text = "to be on port";
            // 
            // lblPropellerChipVersion
            // 
            this.lblPropellerChipVersion.AutoSize = true;
            this.lblPropellerChipVersion.Location = new System.Drawing.Point(347, 85);
            this.lblPropellerChipVersion.Name = "lblPropellerChipVersion";
            this.lblPropellerChipVersion.Size = new System.Drawing.Size(108, 13);
            this.lblPropellerChipVersion.TabIndex = 23;
            this.lblPropellerChipVersion.Text = "Propeller chip version";
            // 
            // btnCopySerialDataTextBox
            // 
            this.btnCopySerialDataTextBox.Location = new System.Drawing.Point(101, 164);
            this.btnCopySerialDataTextBox.Name = "btnCopySerialDataTextBox";
            this.btnCopySerialDataTextBox.Size = new System.Drawing.Size(75, 23);
            this.btnCopySerialDataTextBox.TabIndex = 24;
            this.btnCopySerialDataTextBox.Text = "Copy Text";
            this.btnCopySerialDataTextBox.UseVisualStyleBackColor = true;
            this.btnCopySerialDataTextBox.Click += new System.EventHandler(this.btnCopySerialDataTextBox_Click);
            // 
            // btnResetProp
            // 
            this.btnResetProp.Location = new System.Drawing.Point(122, 12);
            this.btnResetProp.Name = "btnResetProp";
            this.btnResetProp.Size = new System.Drawing.Size(75, 23);
            this.btnResetProp.TabIndex = 25;
            this.btnResetProp.Text = "Reset";
            this.btnResetProp.UseVisualStyleBackColor = true;
            this.btnResetProp.Click += new System.EventHandler(this.btnResetProp_Click);
            // 
            // tbxSendData
            // 
            this.tbxSendData.Location = new System.Drawing.Point(15, 210);
            this.tbxSendData.Multiline = true;
            this.tbxSendData.Name = "tbxSendData";
            this.tbxSendData.Size = new System.Drawing.Size(452, 20);
            this.tbxSendData.TabIndex = 26;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(473, 210);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 27;
            this.btnSend.Text = "Send Data";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // PropellerSerialForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 543);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.tbxSendData);
            this.Controls.Add(this.btnResetProp);
            this.Controls.Add(this.btnCopySerialDataTextBox);
            this.Controls.Add(this.lblPropellerChipVersion);
            this.Controls.Add(this.lblPropellerPort2);
            this.Controls.Add(this.lblPropellerPort1);
            this.Controls.Add(this.tbxPropChipVersion);
            this.Controls.Add(this.tbxPropPortFound);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.cbxStopBits);
            this.Controls.Add(this.btnClearText);
            this.Controls.Add(this.cbxParityBits);
            this.Controls.Add(this.lblStopBits);
            this.Controls.Add(this.lblParityBits);
            this.Controls.Add(this.tbxDataBits);
            this.Controls.Add(this.lblDataBits);
            this.Controls.Add(this.lblSelectSpeed);
            this.Controls.Add(this.cbxSerialSpeed);
            this.Controls.Add(this.lblSelectPort);
            this.Controls.Add(this.cbxSerialPort);
            this.Controls.Add(this.btnDetectPort);
            this.Controls.Add(this.tbxSerialData);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnStart);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PropellerSerialForm";
            this.Text = "Propeller Serial App";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SimpleSerial_FormClosing);
            this.Load += new System.EventHandler(this.SimpleSerial_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.TextBox tbxSerialData;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Button btnDetectPort;
        private System.Windows.Forms.ComboBox cbxSerialPort;
        private System.Windows.Forms.Label lblSelectPort;
        private System.Windows.Forms.Label lblSelectSpeed;
        private System.Windows.Forms.ComboBox cbxSerialSpeed;
        private System.Windows.Forms.Label lblDataBits;
        private System.Windows.Forms.TextBox tbxDataBits;
        private System.Windows.Forms.Label lblParityBits;
        private System.Windows.Forms.Label lblStopBits;
        private System.Windows.Forms.ComboBox cbxParityBits;
        private System.Windows.Forms.Button btnClearText;
        private System.Windows.Forms.ComboBox cbxStopBits;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.IntPtr handleValue;
        private System.Windows.Forms.TextBox tbxPropPortFound;
        private System.Windows.Forms.TextBox tbxPropChipVersion;
        private System.Windows.Forms.Label lblPropellerPort1;
        private System.Windows.Forms.Label lblPropellerPort2;
        private System.Windows.Forms.Label lblPropellerChipVersion;
        private System.Windows.Forms.Button btnCopySerialDataTextBox;
        private System.Windows.Forms.Button btnResetProp;
        private System.Windows.Forms.TextBox tbxSendData;
        private System.Windows.Forms.Button btnSend;
    }
}
