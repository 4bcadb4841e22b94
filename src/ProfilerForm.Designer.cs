namespace Profiler
{
    partial class ProfilerForm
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
            this.btnOutput = new System.Windows.Forms.Button();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.txtProcess = new System.Windows.Forms.TextBox();
            this.btnStartStop = new System.Windows.Forms.Button();
            this.cmbVersion = new System.Windows.Forms.ComboBox();
            this.rbtExistingProcess = new System.Windows.Forms.RadioButton();
            this.rbtNewProcess = new System.Windows.Forms.RadioButton();
            this.btnSelectExistingProcess = new System.Windows.Forms.Button();
            this.gbxProcess = new System.Windows.Forms.GroupBox();
            this.txtNewProcessArgs = new System.Windows.Forms.TextBox();
            this.txtNewProcessPath = new System.Windows.Forms.TextBox();
            this.lblNewProcessArgs = new System.Windows.Forms.Label();
            this.lblNewProcessPath = new System.Windows.Forms.Label();
            this.btnNewProcessPath = new System.Windows.Forms.Button();
            this.lblProfilerVersion = new System.Windows.Forms.Label();
            this.chkDebug = new System.Windows.Forms.CheckBox();
            this.gbxProcess.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOutput
            // 
            this.btnOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOutput.Location = new System.Drawing.Point(754, 149);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(32, 23);
            this.btnOutput.TabIndex = 4;
            this.btnOutput.Text = "...";
            this.btnOutput.UseVisualStyleBackColor = true;
            this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOutput.Location = new System.Drawing.Point(99, 151);
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.Size = new System.Drawing.Size(649, 20);
            this.txtOutput.TabIndex = 3;
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(10, 154);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(71, 13);
            this.lblOutput.TabIndex = 2;
            this.lblOutput.Text = "Output folder:";
            // 
            // txtProcess
            // 
            this.txtProcess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProcess.Location = new System.Drawing.Point(121, 19);
            this.txtProcess.Name = "txtProcess";
            this.txtProcess.ReadOnly = true;
            this.txtProcess.Size = new System.Drawing.Size(608, 20);
            this.txtProcess.TabIndex = 1;
            // 
            // btnStartStop
            // 
            this.btnStartStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartStop.Location = new System.Drawing.Point(711, 213);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.Size = new System.Drawing.Size(75, 23);
            this.btnStartStop.TabIndex = 5;
            this.btnStartStop.Text = "Start";
            this.btnStartStop.UseVisualStyleBackColor = true;
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            // 
            // cmbVersion
            // 
            this.cmbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVersion.FormattingEnabled = true;
            this.cmbVersion.Items.AddRange(new object[] {
            "Visual Studio 2010",
            "Visual Studio 2012",
            "Visual Studio 2013",
            "Visual Studio 2015"});
            this.cmbVersion.Location = new System.Drawing.Point(99, 213);
            this.cmbVersion.Name = "cmbVersion";
            this.cmbVersion.Size = new System.Drawing.Size(123, 21);
            this.cmbVersion.TabIndex = 6;
            this.cmbVersion.SelectedIndexChanged += new System.EventHandler(this.cmbVersion_SelectedIndexChanged);
            // 
            // rbtExistingProcess
            // 
            this.rbtExistingProcess.AutoSize = true;
            this.rbtExistingProcess.Location = new System.Drawing.Point(11, 20);
            this.rbtExistingProcess.Name = "rbtExistingProcess";
            this.rbtExistingProcess.Size = new System.Drawing.Size(104, 17);
            this.rbtExistingProcess.TabIndex = 7;
            this.rbtExistingProcess.Text = "Existing process:";
            this.rbtExistingProcess.UseVisualStyleBackColor = true;
            this.rbtExistingProcess.CheckedChanged += new System.EventHandler(this.rbtExistingProcess_CheckedChanged);
            // 
            // rbtNewProcess
            // 
            this.rbtNewProcess.AutoSize = true;
            this.rbtNewProcess.Location = new System.Drawing.Point(12, 44);
            this.rbtNewProcess.Name = "rbtNewProcess";
            this.rbtNewProcess.Size = new System.Drawing.Size(90, 17);
            this.rbtNewProcess.TabIndex = 8;
            this.rbtNewProcess.Text = "New process:";
            this.rbtNewProcess.UseVisualStyleBackColor = true;
            this.rbtNewProcess.CheckedChanged += new System.EventHandler(this.rbtNewProcess_CheckedChanged);
            // 
            // btnSelectExistingProcess
            // 
            this.btnSelectExistingProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectExistingProcess.Location = new System.Drawing.Point(735, 17);
            this.btnSelectExistingProcess.Name = "btnSelectExistingProcess";
            this.btnSelectExistingProcess.Size = new System.Drawing.Size(32, 23);
            this.btnSelectExistingProcess.TabIndex = 4;
            this.btnSelectExistingProcess.Text = "...";
            this.btnSelectExistingProcess.UseVisualStyleBackColor = true;
            this.btnSelectExistingProcess.Click += new System.EventHandler(this.btnSelectExistingProcess_Click);
            // 
            // gbxProcess
            // 
            this.gbxProcess.Controls.Add(this.txtNewProcessArgs);
            this.gbxProcess.Controls.Add(this.txtNewProcessPath);
            this.gbxProcess.Controls.Add(this.lblNewProcessArgs);
            this.gbxProcess.Controls.Add(this.lblNewProcessPath);
            this.gbxProcess.Controls.Add(this.txtProcess);
            this.gbxProcess.Controls.Add(this.btnNewProcessPath);
            this.gbxProcess.Controls.Add(this.btnSelectExistingProcess);
            this.gbxProcess.Controls.Add(this.rbtNewProcess);
            this.gbxProcess.Controls.Add(this.rbtExistingProcess);
            this.gbxProcess.Location = new System.Drawing.Point(13, 12);
            this.gbxProcess.Name = "gbxProcess";
            this.gbxProcess.Size = new System.Drawing.Size(773, 131);
            this.gbxProcess.TabIndex = 9;
            this.gbxProcess.TabStop = false;
            this.gbxProcess.Text = "Process";
            // 
            // txtNewProcessArgs
            // 
            this.txtNewProcessArgs.Location = new System.Drawing.Point(121, 96);
            this.txtNewProcessArgs.Name = "txtNewProcessArgs";
            this.txtNewProcessArgs.Size = new System.Drawing.Size(608, 20);
            this.txtNewProcessArgs.TabIndex = 10;
            // 
            // txtNewProcessPath
            // 
            this.txtNewProcessPath.Location = new System.Drawing.Point(121, 70);
            this.txtNewProcessPath.Name = "txtNewProcessPath";
            this.txtNewProcessPath.ReadOnly = true;
            this.txtNewProcessPath.Size = new System.Drawing.Size(608, 20);
            this.txtNewProcessPath.TabIndex = 10;
            // 
            // lblNewProcessArgs
            // 
            this.lblNewProcessArgs.AutoSize = true;
            this.lblNewProcessArgs.Location = new System.Drawing.Point(55, 99);
            this.lblNewProcessArgs.Name = "lblNewProcessArgs";
            this.lblNewProcessArgs.Size = new System.Drawing.Size(60, 13);
            this.lblNewProcessArgs.TabIndex = 9;
            this.lblNewProcessArgs.Text = "Arguments:";
            // 
            // lblNewProcessPath
            // 
            this.lblNewProcessPath.AutoSize = true;
            this.lblNewProcessPath.Location = new System.Drawing.Point(83, 72);
            this.lblNewProcessPath.Name = "lblNewProcessPath";
            this.lblNewProcessPath.Size = new System.Drawing.Size(32, 13);
            this.lblNewProcessPath.TabIndex = 9;
            this.lblNewProcessPath.Text = "Path:";
            // 
            // btnNewProcessPath
            // 
            this.btnNewProcessPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewProcessPath.Location = new System.Drawing.Point(735, 67);
            this.btnNewProcessPath.Name = "btnNewProcessPath";
            this.btnNewProcessPath.Size = new System.Drawing.Size(32, 23);
            this.btnNewProcessPath.TabIndex = 4;
            this.btnNewProcessPath.Text = "...";
            this.btnNewProcessPath.UseVisualStyleBackColor = true;
            this.btnNewProcessPath.Click += new System.EventHandler(this.btnNewProcessPath_Click);
            // 
            // lblProfilerVersion
            // 
            this.lblProfilerVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblProfilerVersion.AutoSize = true;
            this.lblProfilerVersion.Location = new System.Drawing.Point(14, 216);
            this.lblProfilerVersion.Name = "lblProfilerVersion";
            this.lblProfilerVersion.Size = new System.Drawing.Size(79, 13);
            this.lblProfilerVersion.TabIndex = 10;
            this.lblProfilerVersion.Text = "Profiler version:";
            // 
            // chkDebug
            // 
            this.chkDebug.AutoSize = true;
            this.chkDebug.Location = new System.Drawing.Point(99, 178);
            this.chkDebug.Name = "chkDebug";
            this.chkDebug.Size = new System.Drawing.Size(106, 17);
            this.chkDebug.TabIndex = 11;
            this.chkDebug.Text = "Create debug file";
            this.chkDebug.UseVisualStyleBackColor = true;
            // 
            // ProfilerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(798, 248);
            this.Controls.Add(this.chkDebug);
            this.Controls.Add(this.lblProfilerVersion);
            this.Controls.Add(this.gbxProcess);
            this.Controls.Add(this.btnOutput);
            this.Controls.Add(this.cmbVersion);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.btnStartStop);
            this.Controls.Add(this.lblOutput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ProfilerForm";
            this.Text = "Profiler";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProfilerForm_FormClosing);
            this.gbxProcess.ResumeLayout(false);
            this.gbxProcess.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox txtProcess;
        private System.Windows.Forms.Button btnOutput;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.Button btnStartStop;
        private System.Windows.Forms.ComboBox cmbVersion;
        private System.Windows.Forms.RadioButton rbtExistingProcess;
        private System.Windows.Forms.RadioButton rbtNewProcess;
        private System.Windows.Forms.Button btnSelectExistingProcess;
        private System.Windows.Forms.GroupBox gbxProcess;
        private System.Windows.Forms.TextBox txtNewProcessArgs;
        private System.Windows.Forms.TextBox txtNewProcessPath;
        private System.Windows.Forms.Label lblNewProcessArgs;
        private System.Windows.Forms.Label lblNewProcessPath;
        private System.Windows.Forms.Button btnNewProcessPath;
        private System.Windows.Forms.Label lblProfilerVersion;
        private System.Windows.Forms.CheckBox chkDebug;
    }
}
