namespace RuleEvaluation.Controls
{
    partial class SyslogControl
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
            this.dtpSyslogTime = new System.Windows.Forms.DateTimePicker();
            this.dtpSyslogDate = new System.Windows.Forms.DateTimePicker();
            this.tbSyslogRawMessage = new System.Windows.Forms.TextBox();
            this.lblSyslogRawMessagePrompt = new System.Windows.Forms.Label();
            this.tbSyslogSourcePid = new System.Windows.Forms.TextBox();
            this.lblSyslogSourcePidPrompt = new System.Windows.Forms.Label();
            this.tbSyslogSourceProcess = new System.Windows.Forms.TextBox();
            this.lblSyslogSourceProcessPrompt = new System.Windows.Forms.Label();
            this.lblSyslogDatePrompt = new System.Windows.Forms.Label();
            this.lblSyslogTimePrompt = new System.Windows.Forms.Label();
            this.tbSyslogSeverity = new System.Windows.Forms.TextBox();
            this.lblSyslogSeverityPrompt = new System.Windows.Forms.Label();
            this.tbSyslogSourceComputer = new System.Windows.Forms.TextBox();
            this.lblSyslogSourceComputerPrompt = new System.Windows.Forms.Label();
            this.tbSyslogFacility = new System.Windows.Forms.TextBox();
            this.lblSyslogFacilityPrompt = new System.Windows.Forms.Label();
            this.tbSyslogMessage = new System.Windows.Forms.TextBox();
            this.lblSyslogMessagePrompt = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtpSyslogTime
            // 
            this.dtpSyslogTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpSyslogTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpSyslogTime.Location = new System.Drawing.Point(280, 29);
            this.dtpSyslogTime.Name = "dtpSyslogTime";
            this.dtpSyslogTime.ShowUpDown = true;
            this.dtpSyslogTime.Size = new System.Drawing.Size(92, 20);
            this.dtpSyslogTime.TabIndex = 7;
            // 
            // dtpSyslogDate
            // 
            this.dtpSyslogDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpSyslogDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpSyslogDate.Location = new System.Drawing.Point(86, 29);
            this.dtpSyslogDate.Name = "dtpSyslogDate";
            this.dtpSyslogDate.Size = new System.Drawing.Size(91, 20);
            this.dtpSyslogDate.TabIndex = 5;
            // 
            // tbSyslogRawMessage
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.tbSyslogRawMessage, 3);
            this.tbSyslogRawMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSyslogRawMessage.Location = new System.Drawing.Point(86, 107);
            this.tbSyslogRawMessage.Name = "tbSyslogRawMessage";
            this.tbSyslogRawMessage.Size = new System.Drawing.Size(286, 20);
            this.tbSyslogRawMessage.TabIndex = 17;
            // 
            // lblSyslogRawMessagePrompt
            // 
            this.lblSyslogRawMessagePrompt.AutoSize = true;
            this.lblSyslogRawMessagePrompt.Location = new System.Drawing.Point(3, 104);
            this.lblSyslogRawMessagePrompt.Name = "lblSyslogRawMessagePrompt";
            this.lblSyslogRawMessagePrompt.Size = new System.Drawing.Size(77, 13);
            this.lblSyslogRawMessagePrompt.TabIndex = 16;
            this.lblSyslogRawMessagePrompt.Text = "Raw message:";
            // 
            // tbSyslogSourcePid
            // 
            this.tbSyslogSourcePid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSyslogSourcePid.Location = new System.Drawing.Point(280, 55);
            this.tbSyslogSourcePid.Name = "tbSyslogSourcePid";
            this.tbSyslogSourcePid.Size = new System.Drawing.Size(92, 20);
            this.tbSyslogSourcePid.TabIndex = 11;
            // 
            // lblSyslogSourcePidPrompt
            // 
            this.lblSyslogSourcePidPrompt.AutoSize = true;
            this.lblSyslogSourcePidPrompt.Location = new System.Drawing.Point(183, 52);
            this.lblSyslogSourcePidPrompt.Name = "lblSyslogSourcePidPrompt";
            this.lblSyslogSourcePidPrompt.Size = new System.Drawing.Size(65, 13);
            this.lblSyslogSourcePidPrompt.TabIndex = 10;
            this.lblSyslogSourcePidPrompt.Text = "Source PID:";
            // 
            // tbSyslogSourceProcess
            // 
            this.tbSyslogSourceProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSyslogSourceProcess.Location = new System.Drawing.Point(280, 81);
            this.tbSyslogSourceProcess.Name = "tbSyslogSourceProcess";
            this.tbSyslogSourceProcess.Size = new System.Drawing.Size(92, 20);
            this.tbSyslogSourceProcess.TabIndex = 15;
            // 
            // lblSyslogSourceProcessPrompt
            // 
            this.lblSyslogSourceProcessPrompt.AutoSize = true;
            this.lblSyslogSourceProcessPrompt.Location = new System.Drawing.Point(183, 78);
            this.lblSyslogSourceProcessPrompt.Name = "lblSyslogSourceProcessPrompt";
            this.lblSyslogSourceProcessPrompt.Size = new System.Drawing.Size(84, 13);
            this.lblSyslogSourceProcessPrompt.TabIndex = 14;
            this.lblSyslogSourceProcessPrompt.Text = "Source process:";
            // 
            // lblSyslogDatePrompt
            // 
            this.lblSyslogDatePrompt.AutoSize = true;
            this.lblSyslogDatePrompt.Location = new System.Drawing.Point(3, 26);
            this.lblSyslogDatePrompt.Name = "lblSyslogDatePrompt";
            this.lblSyslogDatePrompt.Size = new System.Drawing.Size(33, 13);
            this.lblSyslogDatePrompt.TabIndex = 4;
            this.lblSyslogDatePrompt.Text = "Date:";
            // 
            // lblSyslogTimePrompt
            // 
            this.lblSyslogTimePrompt.AutoSize = true;
            this.lblSyslogTimePrompt.Location = new System.Drawing.Point(183, 26);
            this.lblSyslogTimePrompt.Name = "lblSyslogTimePrompt";
            this.lblSyslogTimePrompt.Size = new System.Drawing.Size(33, 13);
            this.lblSyslogTimePrompt.TabIndex = 6;
            this.lblSyslogTimePrompt.Text = "Time:";
            // 
            // tbSyslogSeverity
            // 
            this.tbSyslogSeverity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSyslogSeverity.Location = new System.Drawing.Point(86, 81);
            this.tbSyslogSeverity.Name = "tbSyslogSeverity";
            this.tbSyslogSeverity.Size = new System.Drawing.Size(91, 20);
            this.tbSyslogSeverity.TabIndex = 13;
            // 
            // lblSyslogSeverityPrompt
            // 
            this.lblSyslogSeverityPrompt.AutoSize = true;
            this.lblSyslogSeverityPrompt.Location = new System.Drawing.Point(3, 78);
            this.lblSyslogSeverityPrompt.Name = "lblSyslogSeverityPrompt";
            this.lblSyslogSeverityPrompt.Size = new System.Drawing.Size(48, 13);
            this.lblSyslogSeverityPrompt.TabIndex = 12;
            this.lblSyslogSeverityPrompt.Text = "Severity:";
            // 
            // tbSyslogSourceComputer
            // 
            this.tbSyslogSourceComputer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSyslogSourceComputer.Location = new System.Drawing.Point(280, 3);
            this.tbSyslogSourceComputer.Name = "tbSyslogSourceComputer";
            this.tbSyslogSourceComputer.Size = new System.Drawing.Size(92, 20);
            this.tbSyslogSourceComputer.TabIndex = 3;
            // 
            // lblSyslogSourceComputerPrompt
            // 
            this.lblSyslogSourceComputerPrompt.AutoSize = true;
            this.lblSyslogSourceComputerPrompt.Location = new System.Drawing.Point(183, 0);
            this.lblSyslogSourceComputerPrompt.Name = "lblSyslogSourceComputerPrompt";
            this.lblSyslogSourceComputerPrompt.Size = new System.Drawing.Size(91, 13);
            this.lblSyslogSourceComputerPrompt.TabIndex = 2;
            this.lblSyslogSourceComputerPrompt.Text = "Source computer:";
            // 
            // tbSyslogFacility
            // 
            this.tbSyslogFacility.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSyslogFacility.Location = new System.Drawing.Point(86, 55);
            this.tbSyslogFacility.Name = "tbSyslogFacility";
            this.tbSyslogFacility.Size = new System.Drawing.Size(91, 20);
            this.tbSyslogFacility.TabIndex = 9;
            // 
            // lblSyslogFacilityPrompt
            // 
            this.lblSyslogFacilityPrompt.AutoSize = true;
            this.lblSyslogFacilityPrompt.Location = new System.Drawing.Point(3, 52);
            this.lblSyslogFacilityPrompt.Name = "lblSyslogFacilityPrompt";
            this.lblSyslogFacilityPrompt.Size = new System.Drawing.Size(42, 13);
            this.lblSyslogFacilityPrompt.TabIndex = 8;
            this.lblSyslogFacilityPrompt.Text = "Facility:";
            // 
            // tbSyslogMessage
            // 
            this.tbSyslogMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSyslogMessage.Location = new System.Drawing.Point(86, 3);
            this.tbSyslogMessage.Name = "tbSyslogMessage";
            this.tbSyslogMessage.Size = new System.Drawing.Size(91, 20);
            this.tbSyslogMessage.TabIndex = 1;
            // 
            // lblSyslogMessagePrompt
            // 
            this.lblSyslogMessagePrompt.AutoSize = true;
            this.lblSyslogMessagePrompt.Location = new System.Drawing.Point(3, 0);
            this.lblSyslogMessagePrompt.Name = "lblSyslogMessagePrompt";
            this.lblSyslogMessagePrompt.Size = new System.Drawing.Size(53, 13);
            this.lblSyslogMessagePrompt.TabIndex = 0;
            this.lblSyslogMessagePrompt.Text = "Message:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblSyslogMessagePrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbSyslogSourceProcess, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbSyslogSourcePid, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.dtpSyslogTime, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbSyslogMessage, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbSyslogRawMessage, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblSyslogSourcePidPrompt, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblSyslogSourceProcessPrompt, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.dtpSyslogDate, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSyslogSourceComputerPrompt, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.tbSyslogSourceComputer, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblSyslogTimePrompt, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSyslogRawMessagePrompt, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblSyslogDatePrompt, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblSyslogFacilityPrompt, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tbSyslogSeverity, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblSyslogSeverityPrompt, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tbSyslogFacility, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(375, 131);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // SyslogControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SyslogControl";
            this.Size = new System.Drawing.Size(375, 131);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DateTimePicker dtpSyslogTime;
        private System.Windows.Forms.DateTimePicker dtpSyslogDate;
        private System.Windows.Forms.TextBox tbSyslogRawMessage;
        private System.Windows.Forms.Label lblSyslogRawMessagePrompt;
        private System.Windows.Forms.TextBox tbSyslogSourcePid;
        private System.Windows.Forms.Label lblSyslogSourcePidPrompt;
        private System.Windows.Forms.TextBox tbSyslogSourceProcess;
        private System.Windows.Forms.Label lblSyslogSourceProcessPrompt;
        private System.Windows.Forms.Label lblSyslogDatePrompt;
        private System.Windows.Forms.Label lblSyslogTimePrompt;
        private System.Windows.Forms.TextBox tbSyslogSeverity;
        private System.Windows.Forms.Label lblSyslogSeverityPrompt;
        private System.Windows.Forms.TextBox tbSyslogSourceComputer;
        private System.Windows.Forms.Label lblSyslogSourceComputerPrompt;
        private System.Windows.Forms.TextBox tbSyslogFacility;
        private System.Windows.Forms.Label lblSyslogFacilityPrompt;
        private System.Windows.Forms.TextBox tbSyslogMessage;
        private System.Windows.Forms.Label lblSyslogMessagePrompt;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
