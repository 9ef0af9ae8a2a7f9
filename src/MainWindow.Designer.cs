namespace UpgradeUtility
{
    partial class MainWindow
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
            this.label1 = new System.Windows.Forms.Label();
            this.comPortComboBox = new System.Windows.Forms.ComboBox();
            this.upgradePathTextBox = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.upgradePathButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openCloseButton = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.remoteNumberNumeric = new System.Windows.Forms.NumericUpDown();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.deviceGroupBox = new System.Windows.Forms.GroupBox();
            this.dongleRadioButton = new System.Windows.Forms.RadioButton();
            this.radioRadioButton = new System.Windows.Forms.RadioButton();
            this.sensorRadioButton = new System.Windows.Forms.RadioButton();
            this.bootloadButton = new System.Windows.Forms.Button();
            this.refreshButton = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.remoteNumberNumeric)).BeginInit();
            this.deviceGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "COM Port:";
            // 
            // comPortComboBox
            // 
            this.comPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comPortComboBox.FormattingEnabled = true;
            this.comPortComboBox.Location = new System.Drawing.Point(74, 38);
            this.comPortComboBox.Name = "comPortComboBox";
            this.comPortComboBox.Size = new System.Drawing.Size(70, 21);
            this.comPortComboBox.Sorted = true;
            this.comPortComboBox.TabIndex = 1;
            this.comPortComboBox.SelectedIndexChanged += new System.EventHandler(this.comPortComboBox_SelectedIndexChanged);
            // 
            // upgradePathTextBox
            // 
            this.upgradePathTextBox.Location = new System.Drawing.Point(15, 116);
            this.upgradePathTextBox.Name = "upgradePathTextBox";
            this.upgradePathTextBox.Size = new System.Drawing.Size(439, 20);
            this.upgradePathTextBox.TabIndex = 2;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "test.hex";
            this.openFileDialog.Filter = "Compatible files (.hex, .bin, .txt)|*.hex;*.bin;*.txt|HEX files|*.hex|Bin files|*.bin|txt files|*.txt";
            // 
            // upgradePathButton
            // 
            this.upgradePathButton.Location = new System.Drawing.Point(460, 116);
            this.upgradePathButton.Name = "upgradePathButton";
            this.upgradePathButton.Size = new System.Drawing.Size(30, 20);
            this.upgradePathButton.TabIndex = 3;
            this.upgradePathButton.Text = "...";
            this.upgradePathButton.UseVisualStyleBackColor = true;
            this.upgradePathButton.Click += new System.EventHandler(this.UpgradePathButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Upgrade Path:";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(606, 24);
            this.menuStrip1.TabIndex = 5;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // openCloseButton
            // 
            this.openCloseButton.Location = new System.Drawing.Point(36, 61);
            this.openCloseButton.Name = "openCloseButton";
            this.openCloseButton.Size = new System.Drawing.Size(98, 23);
            this.openCloseButton.TabIndex = 6;
            this.openCloseButton.Text = "Open";
            this.openCloseButton.UseVisualStyleBackColor = true;
            this.openCloseButton.Click += new System.EventHandler(this.OpenCloseButton_Click);
            // 
            // startButton
            // 
            this.startButton.Enabled = false;
            this.startButton.Location = new System.Drawing.Point(15, 143);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(119, 23);
            this.startButton.TabIndex = 7;
            this.startButton.Text = "Start Upgrade";
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(210, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Remote Number:";
            // 
            // remoteNumberNumeric
            // 
            this.remoteNumberNumeric.AutoSize = true;
            this.remoteNumberNumeric.Location = new System.Drawing.Point(303, 38);
            this.remoteNumberNumeric.Name = "remoteNumberNumeric";
            this.remoteNumberNumeric.Size = new System.Drawing.Size(41, 20);
            this.remoteNumberNumeric.TabIndex = 10;
            this.remoteNumberNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(140, 143);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(350, 23);
            this.progressBar.TabIndex = 11;
            this.progressBar.Visible = false;
            // 
            // deviceGroupBox
            // 
            this.deviceGroupBox.Controls.Add(this.dongleRadioButton);
            this.deviceGroupBox.Controls.Add(this.radioRadioButton);
            this.deviceGroupBox.Controls.Add(this.sensorRadioButton);
            this.deviceGroupBox.Location = new System.Drawing.Point(360, 27);
            this.deviceGroupBox.Name = "deviceGroupBox";
            this.deviceGroupBox.Size = new System.Drawing.Size(237, 32);
            this.deviceGroupBox.TabIndex = 12;
            this.deviceGroupBox.TabStop = false;
            this.deviceGroupBox.Text = "Device";
            // 
            // dongleRadioButton
            // 
            this.dongleRadioButton.AutoSize = true;
            this.dongleRadioButton.Location = new System.Drawing.Point(158, 11);
            this.dongleRadioButton.Name = "dongleRadioButton";
            this.dongleRadioButton.Size = new System.Drawing.Size(59, 17);
            this.dongleRadioButton.TabIndex = 2;
            this.dongleRadioButton.TabStop = true;
            this.dongleRadioButton.Text = "Dongle";
            this.dongleRadioButton.UseVisualStyleBackColor = true;
            this.dongleRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // radioRadioButton
            // 
            this.radioRadioButton.AutoSize = true;
            this.radioRadioButton.Location = new System.Drawing.Point(17, 11);
            this.radioRadioButton.Name = "radioRadioButton";
            this.radioRadioButton.Size = new System.Drawing.Size(53, 17);
            this.radioRadioButton.TabIndex = 0;
            this.radioRadioButton.TabStop = true;
            this.radioRadioButton.Text = "Radio";
            this.radioRadioButton.UseVisualStyleBackColor = true;
            this.radioRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // sensorRadioButton
            // 
            this.sensorRadioButton.AutoSize = true;
            this.sensorRadioButton.Location = new System.Drawing.Point(85, 11);
            this.sensorRadioButton.Name = "sensorRadioButton";
            this.sensorRadioButton.Size = new System.Drawing.Size(58, 17);
            this.sensorRadioButton.TabIndex = 1;
            this.sensorRadioButton.TabStop = true;
            this.sensorRadioButton.Text = "Sensor";
            this.sensorRadioButton.UseVisualStyleBackColor = true;
            this.sensorRadioButton.CheckedChanged += new System.EventHandler(this.RadioButtons_CheckedChanged);
            // 
            // bootloadButton
            // 
            this.bootloadButton.Enabled = false;
            this.bootloadButton.Location = new System.Drawing.Point(377, 61);
            this.bootloadButton.Name = "bootloadButton";
            this.bootloadButton.Size = new System.Drawing.Size(127, 23);
            this.bootloadButton.TabIndex = 13;
            this.bootloadButton.Text = "Bootload Dongle";
            this.bootloadButton.UseVisualStyleBackColor = true;
            this.bootloadButton.Click += new System.EventHandler(this.BootloadButton_Click);
            // 
            // refreshButton
            // 
            this.refreshButton.Location = new System.Drawing.Point(150, 36);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(54, 23);
            this.refreshButton.TabIndex = 14;
            this.refreshButton.Text = "Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(606, 178);
            this.Controls.Add(this.refreshButton);
            this.Controls.Add(this.bootloadButton);
            this.Controls.Add(this.deviceGroupBox);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.remoteNumberNumeric);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.openCloseButton);
            this.Controls.Add(this.upgradePathButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.upgradePathTextBox);
            this.Controls.Add(this.comPortComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainWindow";
            this.Text = "Upgrade Utility";
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.remoteNumberNumeric)).EndInit();
            this.deviceGroupBox.ResumeLayout(false);
            this.deviceGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comPortComboBox;
        private System.Windows.Forms.TextBox upgradePathTextBox;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button upgradePathButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Button openCloseButton;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown remoteNumberNumeric;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.GroupBox deviceGroupBox;
        private System.Windows.Forms.RadioButton dongleRadioButton;
        private System.Windows.Forms.RadioButton radioRadioButton;
        private System.Windows.Forms.RadioButton sensorRadioButton;
        private System.Windows.Forms.Button bootloadButton;
        private System.Windows.Forms.Button refreshButton;
    }
}
