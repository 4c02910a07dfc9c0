namespace GTOMP
{
    partial class TouchLevelDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TouchLevelDialog));
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxSnapShot = new System.Windows.Forms.CheckBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.labelNote = new System.Windows.Forms.Label();
            this.buttonMemSw = new System.Windows.Forms.Button();
            this.checkBoxRecord = new System.Windows.Forms.CheckBox();
            this.checkBoxShowRawData = new System.Windows.Forms.CheckBox();
            this.buttonSetTh = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.buttonThDown = new System.Windows.Forms.Button();
            this.buttonThUp = new System.Windows.Forms.Button();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.panel7 = new System.Windows.Forms.Panel();
            this.buttonDefault = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labelThHex = new System.Windows.Forms.Label();
            this.textBoxTh = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labelThreshold = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel11.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.panel7.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBoxSnapShot);
            this.panel1.Controls.Add(this.textBox2);
            this.panel1.Controls.Add(this.labelNote);
            this.panel1.Controls.Add(this.buttonMemSw);
            this.panel1.Controls.Add(this.checkBoxRecord);
            this.panel1.Controls.Add(this.checkBoxShowRawData);
            this.panel1.Controls.Add(this.buttonSetTh);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.labelPort);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(517, 101);
            this.panel1.TabIndex = 0;
            // 
            // checkBoxSnapShot
            // 
            this.checkBoxSnapShot.AutoSize = true;
            this.checkBoxSnapShot.Location = new System.Drawing.Point(44, 31);
            this.checkBoxSnapShot.Name = "checkBoxSnapShot";
            this.checkBoxSnapShot.Size = new System.Drawing.Size(178, 17);
            this.checkBoxSnapShot.TabIndex = 9;
            this.checkBoxSnapShot.Text = "Click Graph to Take a Snapshot";
            this.checkBoxSnapShot.UseVisualStyleBackColor = true;
            this.checkBoxSnapShot.CheckedChanged += new System.EventHandler(this.checkBoxSnapShot_CheckedChanged);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(43, 76);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(462, 20);
            this.textBox2.TabIndex = 8;
            // 
            // labelNote
            // 
            this.labelNote.AutoSize = true;
            this.labelNote.Location = new System.Drawing.Point(9, 77);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(30, 13);
            this.labelNote.TabIndex = 7;
            this.labelNote.Text = "Note";
            // 
            // buttonMemSw
            // 
            this.buttonMemSw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonMemSw.Location = new System.Drawing.Point(350, 41);
            this.buttonMemSw.Name = "buttonMemSw";
            this.buttonMemSw.Size = new System.Drawing.Size(155, 32);
            this.buttonMemSw.TabIndex = 6;
            this.buttonMemSw.Text = "Write to MEMSW";
            this.buttonMemSw.UseVisualStyleBackColor = true;
            this.buttonMemSw.Click += new System.EventHandler(this.buttonMemSw_Click);
            // 
            // checkBoxRecord
            // 
            this.checkBoxRecord.AutoSize = true;
            this.checkBoxRecord.Location = new System.Drawing.Point(134, 9);
            this.checkBoxRecord.Name = "checkBoxRecord";
            this.checkBoxRecord.Size = new System.Drawing.Size(85, 17);
            this.checkBoxRecord.TabIndex = 5;
            this.checkBoxRecord.Text = "Record_Log";
            this.checkBoxRecord.UseVisualStyleBackColor = true;
            this.checkBoxRecord.CheckedChanged += new System.EventHandler(this.checkBoxRecord_CheckedChanged);
            // 
            // checkBoxShowRawData
            // 
            this.checkBoxShowRawData.AutoSize = true;
            this.checkBoxShowRawData.Location = new System.Drawing.Point(44, 9);
            this.checkBoxShowRawData.Name = "checkBoxShowRawData";
            this.checkBoxShowRawData.Size = new System.Drawing.Size(79, 17);
            this.checkBoxShowRawData.TabIndex = 4;
            this.checkBoxShowRawData.Text = "Show Data";
            this.checkBoxShowRawData.UseVisualStyleBackColor = true;
            this.checkBoxShowRawData.CheckedChanged += new System.EventHandler(this.checkBoxShowRawData_CheckedChanged);
            // 
            // buttonSetTh
            // 
            this.buttonSetTh.Location = new System.Drawing.Point(349, 7);
            this.buttonSetTh.Name = "buttonSetTh";
            this.buttonSetTh.Size = new System.Drawing.Size(156, 32);
            this.buttonSetTh.TabIndex = 3;
            this.buttonSetTh.Text = "Set Threshold";
            this.buttonSetTh.UseVisualStyleBackColor = true;
            this.buttonSetTh.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(308, 51);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "v";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(43, 52);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(285, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(11, 57);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(26, 13);
            this.labelPort.TabIndex = 0;
            this.labelPort.Text = "Port";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel11);
            this.panel3.Controls.Add(this.statusStrip1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 393);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(517, 117);
            this.panel3.TabIndex = 4;
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.textBox1);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(517, 95);
            this.panel11.TabIndex = 2;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(517, 95);
            this.textBox1.TabIndex = 0;
            this.textBox1.WordWrap = false;
            this.textBox1.Click += new System.EventHandler(this.textBox1_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 95);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(517, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.statusStrip1_ItemClicked);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(42, 17);
            this.toolStripStatusLabel1.Text = "Status:";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(20, 17);
            this.toolStripStatusLabel2.Text = "BF";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(435, 101);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(82, 292);
            this.panel4.TabIndex = 5;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel8);
            this.panel6.Controls.Add(this.panel7);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 72);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(82, 220);
            this.panel6.TabIndex = 2;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.panel10);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(82, 180);
            this.panel8.TabIndex = 3;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.buttonThDown);
            this.panel10.Controls.Add(this.buttonThUp);
            this.panel10.Controls.Add(this.trackBar1);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(0, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(82, 180);
            this.panel10.TabIndex = 1;
            this.panel10.SizeChanged += new System.EventHandler(this.panel10_SizeChanged);
            // 
            // buttonThDown
            // 
            this.buttonThDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonThDown.Location = new System.Drawing.Point(45, 91);
            this.buttonThDown.Name = "buttonThDown";
            this.buttonThDown.Size = new System.Drawing.Size(37, 89);
            this.buttonThDown.TabIndex = 4;
            this.buttonThDown.Text = "-";
            this.buttonThDown.UseVisualStyleBackColor = true;
            this.buttonThDown.Click += new System.EventHandler(this.buttonThDown_Click);
            // 
            // buttonThUp
            // 
            this.buttonThUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonThUp.Location = new System.Drawing.Point(45, 0);
            this.buttonThUp.Name = "buttonThUp";
            this.buttonThUp.Size = new System.Drawing.Size(37, 91);
            this.buttonThUp.TabIndex = 3;
            this.buttonThUp.Text = "+";
            this.buttonThUp.UseVisualStyleBackColor = true;
            this.buttonThUp.Click += new System.EventHandler(this.buttonThUp_Click);
            // 
            // trackBar1
            // 
            this.trackBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.trackBar1.LargeChange = 16;
            this.trackBar1.Location = new System.Drawing.Point(0, 0);
            this.trackBar1.Maximum = 255;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBar1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trackBar1.Size = new System.Drawing.Size(45, 180);
            this.trackBar1.TabIndex = 2;
            this.trackBar1.TickFrequency = 16;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar1.Value = 50;
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.buttonDefault);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel7.Location = new System.Drawing.Point(0, 180);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(82, 40);
            this.panel7.TabIndex = 1;
            // 
            // buttonDefault
            // 
            this.buttonDefault.Location = new System.Drawing.Point(2, 3);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new System.Drawing.Size(79, 32);
            this.buttonDefault.TabIndex = 0;
            this.buttonDefault.Text = "Get Thre.";
            this.buttonDefault.UseVisualStyleBackColor = true;
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.labelThHex);
            this.panel5.Controls.Add(this.textBoxTh);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.labelThreshold);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(82, 72);
            this.panel5.TabIndex = 1;
            // 
            // labelThHex
            // 
            this.labelThHex.AutoSize = true;
            this.labelThHex.Location = new System.Drawing.Point(39, 26);
            this.labelThHex.Name = "labelThHex";
            this.labelThHex.Size = new System.Drawing.Size(13, 13);
            this.labelThHex.TabIndex = 5;
            this.labelThHex.Text = "h";
            // 
            // textBoxTh
            // 
            this.textBoxTh.Location = new System.Drawing.Point(42, 3);
            this.textBoxTh.Name = "textBoxTh";
            this.textBoxTh.Size = new System.Drawing.Size(37, 20);
            this.textBoxTh.TabIndex = 4;
            this.textBoxTh.Text = "50";
            this.textBoxTh.TextChanged += new System.EventHandler(this.textBoxTh_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Delta";
            // 
            // labelThreshold
            // 
            this.labelThreshold.AutoSize = true;
            this.labelThreshold.Location = new System.Drawing.Point(4, 5);
            this.labelThreshold.Name = "labelThreshold";
            this.labelThreshold.Size = new System.Drawing.Size(32, 13);
            this.labelThreshold.TabIndex = 0;
            this.labelThreshold.Text = "Thre.";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 101);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(435, 292);
            this.panel2.TabIndex = 6;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 383);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(435, 10);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(435, 292);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // TouchLevelDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 510);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TouchLevelDialog";
            this.Text = "Touch Level Tool";
            this.Activated += new System.EventHandler(this.TouchLevelDialog_Activated);
            this.Deactivate += new System.EventHandler(this.TouchLevelDialog_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TouchLevelDialog_FormClosing);
            this.Load += new System.EventHandler(this.TouchLevelDialog_Load);
            this.Enter += new System.EventHandler(this.TouchLevelDialog_Enter);
            this.Leave += new System.EventHandler(this.TouchLevelDialog_Leave);
            this.Move += new System.EventHandler(this.TouchLevelDialog_Move);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.panel7.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button buttonSetTh;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label labelThreshold;
        private System.Windows.Forms.CheckBox checkBoxShowRawData;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.CheckBox checkBoxRecord;
        private System.Windows.Forms.Button buttonMemSw;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button buttonDefault;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label labelNote;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.CheckBox checkBoxSnapShot;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Button buttonThDown;
        private System.Windows.Forms.Button buttonThUp;
        private System.Windows.Forms.TextBox textBoxTh;
        private System.Windows.Forms.Label labelThHex;
    }
}
