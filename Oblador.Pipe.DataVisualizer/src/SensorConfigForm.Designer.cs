namespace Oblador.Pipe.DataVisualizer
{
  partial class SensorConfigForm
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
      this.label1 = new System.Windows.Forms.Label();
      this.cbPort = new System.Windows.Forms.ComboBox();
      this.btnRead = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.lbSerial = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.lbRangeP = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.lbRangeT = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.cbOutputUnit = new Oblador.Pipe.ComboBoxEnum();
      this.chkModeT = new System.Windows.Forms.CheckBox();
      this.chkNetworkMode = new System.Windows.Forms.CheckBox();
      this.label6 = new System.Windows.Forms.Label();
      this.nudSlaveId = new System.Windows.Forms.NumericUpDown();
      this.lbStatus = new System.Windows.Forms.Label();
      this.btnWrite = new System.Windows.Forms.Button();
      this.btnClose = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.nudSlaveId)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(12, 15);
      this.label1.Name = "label1";
      this.label1.Text = "Порт:";
      // 
      // cbPort
      // 
      this.cbPort.Location = new System.Drawing.Point(150, 12);
      this.cbPort.Name = "cbPort";
      this.cbPort.Size = new System.Drawing.Size(170, 21);
      this.cbPort.TabIndex = 0;
      // 
      // btnRead
      // 
      this.btnRead.Location = new System.Drawing.Point(330, 10);
      this.btnRead.Name = "btnRead";
      this.btnRead.Size = new System.Drawing.Size(100, 25);
      this.btnRead.TabIndex = 1;
      this.btnRead.Text = "Прочитать";
      this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(12, 48);
      this.label2.Name = "label2";
      this.label2.Text = "Серийный номер:";
      // 
      // lbSerial
      // 
      this.lbSerial.AutoSize = true;
      this.lbSerial.Location = new System.Drawing.Point(150, 48);
      this.lbSerial.Name = "lbSerial";
      this.lbSerial.Text = "-";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(12, 73);
      this.label3.Name = "label3";
      this.label3.Text = "Диапазон давления:";
      // 
      // lbRangeP
      // 
      this.lbRangeP.AutoSize = true;
      this.lbRangeP.Location = new System.Drawing.Point(150, 73);
      this.lbRangeP.Name = "lbRangeP";
      this.lbRangeP.Text = "-";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(12, 98);
      this.label4.Name = "label4";
      this.label4.Text = "Диапазон температуры:";
      // 
      // lbRangeT
      // 
      this.lbRangeT.AutoSize = true;
      this.lbRangeT.Location = new System.Drawing.Point(150, 98);
      this.lbRangeT.Name = "lbRangeT";
      this.lbRangeT.Text = "-";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(12, 126);
      this.label5.Name = "label5";
      this.label5.Text = "Единицы вывода:";
      // 
      // cbOutputUnit
      // 
      this.cbOutputUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbOutputUnit.Location = new System.Drawing.Point(150, 123);
      this.cbOutputUnit.Name = "cbOutputUnit";
      this.cbOutputUnit.Size = new System.Drawing.Size(120, 21);
      this.cbOutputUnit.TabIndex = 2;
      // 
      // chkModeT
      // 
      this.chkModeT.AutoSize = true;
      this.chkModeT.Location = new System.Drawing.Point(150, 153);
      this.chkModeT.Name = "chkModeT";
      this.chkModeT.TabIndex = 3;
      this.chkModeT.Text = "Температурный режим";
      // 
      // chkNetworkMode
      // 
      this.chkNetworkMode.AutoSize = true;
      this.chkNetworkMode.Location = new System.Drawing.Point(150, 178);
      this.chkNetworkMode.Name = "chkNetworkMode";
      this.chkNetworkMode.TabIndex = 4;
      this.chkNetworkMode.Text = "Сетевой режим";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(12, 206);
      this.label6.Name = "label6";
      this.label6.Text = "Адрес в сети (slave id):";
      // 
      // nudSlaveId
      // 
      this.nudSlaveId.Location = new System.Drawing.Point(150, 203);
      this.nudSlaveId.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
      this.nudSlaveId.Name = "nudSlaveId";
      this.nudSlaveId.Size = new System.Drawing.Size(60, 20);
      this.nudSlaveId.TabIndex = 5;
      // 
      // lbStatus
      // 
      this.lbStatus.Location = new System.Drawing.Point(12, 235);
      this.lbStatus.Name = "lbStatus";
      this.lbStatus.Size = new System.Drawing.Size(418, 30);
      // 
      // btnWrite
      // 
      this.btnWrite.Enabled = false;
      this.btnWrite.Location = new System.Drawing.Point(224, 272);
      this.btnWrite.Name = "btnWrite";
      this.btnWrite.Size = new System.Drawing.Size(100, 25);
      this.btnWrite.TabIndex = 6;
      this.btnWrite.Text = "Записать";
      this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
      // 
      // btnClose
      // 
      this.btnClose.Location = new System.Drawing.Point(330, 272);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(100, 25);
      this.btnClose.TabIndex = 7;
      this.btnClose.Text = "Закрыть";
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // SensorConfigForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(442, 309);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.label1, this.cbPort, this.btnRead, this.label2, this.lbSerial, this.label3,
            this.lbRangeP, this.label4, this.lbRangeT, this.label5, this.cbOutputUnit, this.chkModeT,
            this.chkNetworkMode, this.label6, this.nudSlaveId, this.lbStatus, this.btnWrite, this.btnClose});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SensorConfigForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Датчик";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SensorConfigForm_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this.nudSlaveId)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox cbPort;
    private System.Windows.Forms.Button btnRead;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label lbSerial;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label lbRangeP;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label lbRangeT;
    private System.Windows.Forms.Label label5;
    private ComboBoxEnum cbOutputUnit;
    private System.Windows.Forms.CheckBox chkModeT;
    private System.Windows.Forms.CheckBox chkNetworkMode;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.NumericUpDown nudSlaveId;
    private System.Windows.Forms.Label lbStatus;
    private System.Windows.Forms.Button btnWrite;
    private System.Windows.Forms.Button btnClose;
  }
}
