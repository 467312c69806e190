namespace Oblador.Pipe.DataVisualizer
{
  partial class VisualizerForm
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
      this.toolStrip = new System.Windows.Forms.ToolStrip();
      this.btnNewDoc = new System.Windows.Forms.ToolStripButton();
      this.btnCloseDoc = new System.Windows.Forms.ToolStripButton();
      this.btnSensorConfig = new System.Windows.Forms.ToolStripButton();
      this.lbScale = new System.Windows.Forms.ToolStripLabel();
      this.cbScale = new System.Windows.Forms.ToolStripComboBox();
      this.dpsViewer = new Oblador.Pipe.DataVisualizer.DpsViewer();
      this.toolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip
      // 
      this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewDoc,
            this.btnCloseDoc,
            this.btnSensorConfig,
            this.lbScale,
            this.cbScale});
      this.toolStrip.Location = new System.Drawing.Point(0, 0);
      this.toolStrip.Name = "toolStrip";
      this.toolStrip.Size = new System.Drawing.Size(800, 25);
      this.toolStrip.TabIndex = 0;
      // 
      // btnNewDoc
      // 
      this.btnNewDoc.Name = "btnNewDoc";
      this.btnNewDoc.Text = "Старт";
      // 
      // btnCloseDoc
      // 
      this.btnCloseDoc.Name = "btnCloseDoc";
      this.btnCloseDoc.Text = "Стоп";
      // 
      // btnSensorConfig
      // 
      this.btnSensorConfig.Name = "btnSensorConfig";
      this.btnSensorConfig.Text = "Датчик...";
      // 
      // lbScale
      // 
      this.lbScale.Name = "lbScale";
      this.lbScale.Text = "Окно графика:";
      // 
      // cbScale
      // 
      this.cbScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbScale.Items.AddRange(new object[] {
            "1 мин",
            "5 мин",
            "10 мин",
            "30 мин",
            "1 ч",
            "3 ч"});
      this.cbScale.Name = "cbScale";
      this.cbScale.Size = new System.Drawing.Size(80, 25);
      this.cbScale.SelectedIndexChanged += new System.EventHandler(this.cbScale_SelectedIndexChanged);
      // 
      // dpsViewer
      // 
      this.dpsViewer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dpsViewer.Location = new System.Drawing.Point(0, 25);
      this.dpsViewer.Name = "dpsViewer";
      this.dpsViewer.Size = new System.Drawing.Size(800, 425);
      this.dpsViewer.TabIndex = 1;
      // 
      // VisualizerForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 450);
      this.Controls.Add(this.dpsViewer);
      this.Controls.Add(this.toolStrip);
      this.MinimumSize = new System.Drawing.Size(720, 330);
      this.Name = "VisualizerForm";
      this.Text = "Визуализатор давления и температуры";
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripButton btnNewDoc;
    private System.Windows.Forms.ToolStripButton btnCloseDoc;
    private System.Windows.Forms.ToolStripButton btnSensorConfig;
    private System.Windows.Forms.ToolStripLabel lbScale;
    private System.Windows.Forms.ToolStripComboBox cbScale;
    private DpsViewer dpsViewer;
  }
}
