namespace ExcelOPC64
{
	partial class FormMain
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btOPC = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.tbTagValue = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbTagName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbOPCServerClass = new System.Windows.Forms.TextBox();
			this.tbOPCMachineName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.timerGUI = new System.Windows.Forms.Timer(this.components);
			this.tbLog = new System.Windows.Forms.TextBox();
			this.groupBoxExcel = new System.Windows.Forms.GroupBox();
			this.btnExcelCalculate = new System.Windows.Forms.Button();
			this.btnExcelRead = new System.Windows.Forms.Button();
			this.btnExcelWrite = new System.Windows.Forms.Button();
			this.tbExcelPath = new System.Windows.Forms.TextBox();
			this.groupBox2.SuspendLayout();
			this.groupBoxExcel.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.btOPC);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.tbTagValue);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.tbTagName);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.tbOPCServerClass);
			this.groupBox2.Controls.Add(this.tbOPCMachineName);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(12, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(776, 88);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "OPC";
			// 
			// btOPC
			// 
			this.btOPC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btOPC.Location = new System.Drawing.Point(668, 58);
			this.btOPC.Name = "btOPC";
			this.btOPC.Size = new System.Drawing.Size(102, 23);
			this.btOPC.TabIndex = 12;
			this.btOPC.Text = "CONNECT";
			this.btOPC.UseVisualStyleBackColor = true;
			this.btOPC.Click += new System.EventHandler(this.btOPC_Click);
			// 
			// label5
			// 
			this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(665, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(59, 13);
			this.label5.TabIndex = 11;
			this.label5.Text = "Tag Value:";
			// 
			// tbTagValue
			// 
			this.tbTagValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbTagValue.Location = new System.Drawing.Point(668, 32);
			this.tbTagValue.Name = "tbTagValue";
			this.tbTagValue.Size = new System.Drawing.Size(102, 20);
			this.tbTagValue.TabIndex = 10;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(327, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "Tag Name:";
			// 
			// tbTagName
			// 
			this.tbTagName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbTagName.Location = new System.Drawing.Point(330, 32);
			this.tbTagName.Name = "tbTagName";
			this.tbTagName.Size = new System.Drawing.Size(332, 20);
			this.tbTagName.TabIndex = 8;
			this.tbTagName.Text = "Simulation Examples.Functions.Ramp1";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(165, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(69, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "Server Class:";
			// 
			// tbOPCServerClass
			// 
			this.tbOPCServerClass.Location = new System.Drawing.Point(168, 32);
			this.tbOPCServerClass.Name = "tbOPCServerClass";
			this.tbOPCServerClass.Size = new System.Drawing.Size(156, 20);
			this.tbOPCServerClass.TabIndex = 6;
			// 
			// tbOPCMachineName
			// 
			this.tbOPCMachineName.Location = new System.Drawing.Point(6, 32);
			this.tbOPCMachineName.Name = "tbOPCMachineName";
			this.tbOPCMachineName.Size = new System.Drawing.Size(156, 20);
			this.tbOPCMachineName.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(82, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Machine Name:";
			// 
			// timerGUI
			// 
			this.timerGUI.Tick += new System.EventHandler(this.timerGUI_Tick);
			// 
			// tbLog
			// 
			this.tbLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbLog.Location = new System.Drawing.Point(12, 171);
			this.tbLog.Multiline = true;
			this.tbLog.Name = "tbLog";
			this.tbLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbLog.Size = new System.Drawing.Size(776, 267);
			this.tbLog.TabIndex = 13;
			// 
			// groupBoxExcel
			// 
			this.groupBoxExcel.Controls.Add(this.tbExcelPath);
			this.groupBoxExcel.Controls.Add(this.btnExcelCalculate);
			this.groupBoxExcel.Controls.Add(this.btnExcelRead);
			this.groupBoxExcel.Controls.Add(this.btnExcelWrite);
			this.groupBoxExcel.Location = new System.Drawing.Point(14, 106);
			this.groupBoxExcel.Name = "groupBoxExcel";
			this.groupBoxExcel.Size = new System.Drawing.Size(773, 54);
			this.groupBoxExcel.TabIndex = 14;
			this.groupBoxExcel.TabStop = false;
			this.groupBoxExcel.Text = "groupBox1";
			// 
			// btnExcelCalculate
			// 
			this.btnExcelCalculate.Location = new System.Drawing.Point(665, 17);
			this.btnExcelCalculate.Name = "btnExcelCalculate";
			this.btnExcelCalculate.Size = new System.Drawing.Size(102, 23);
			this.btnExcelCalculate.TabIndex = 9;
			this.btnExcelCalculate.Text = "CALCULATE";
			this.btnExcelCalculate.UseVisualStyleBackColor = true;
			this.btnExcelCalculate.Click += new System.EventHandler(this.btnExcelCalculate_Click);
			// 
			// btnExcelRead
			// 
			this.btnExcelRead.Location = new System.Drawing.Point(557, 17);
			this.btnExcelRead.Name = "btnExcelRead";
			this.btnExcelRead.Size = new System.Drawing.Size(102, 23);
			this.btnExcelRead.TabIndex = 8;
			this.btnExcelRead.Text = "READ";
			this.btnExcelRead.UseVisualStyleBackColor = true;
			this.btnExcelRead.Click += new System.EventHandler(this.btnExcelRead_Click);
			// 
			// btnExcelWrite
			// 
			this.btnExcelWrite.Location = new System.Drawing.Point(449, 17);
			this.btnExcelWrite.Name = "btnExcelWrite";
			this.btnExcelWrite.Size = new System.Drawing.Size(102, 23);
			this.btnExcelWrite.TabIndex = 7;
			this.btnExcelWrite.Text = "WRITE";
			this.btnExcelWrite.UseVisualStyleBackColor = true;
			this.btnExcelWrite.Click += new System.EventHandler(this.btnExcelWrite_Click);
			// 
			// tbExcelPath
			// 
			this.tbExcelPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbExcelPath.Location = new System.Drawing.Point(6, 18);
			this.tbExcelPath.Name = "tbExcelPath";
			this.tbExcelPath.Size = new System.Drawing.Size(437, 20);
			this.tbExcelPath.TabIndex = 10;
			this.tbExcelPath.Text = "D:\\TEMP\\Book1.xls";
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.Controls.Add(this.groupBoxExcel);
			this.Controls.Add(this.tbLog);
			this.Controls.Add(this.groupBox2);
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ExcelOPC";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBoxExcel.ResumeLayout(false);
			this.groupBoxExcel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btOPC;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tbTagValue;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox tbTagName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbOPCServerClass;
		private System.Windows.Forms.TextBox tbOPCMachineName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Timer timerGUI;
		private System.Windows.Forms.TextBox tbLog;
		private System.Windows.Forms.GroupBox groupBoxExcel;
		private System.Windows.Forms.Button btnExcelCalculate;
		private System.Windows.Forms.Button btnExcelRead;
		private System.Windows.Forms.Button btnExcelWrite;
		private System.Windows.Forms.TextBox tbExcelPath;
	}
}
