namespace Oblador.Pipe.DataVisualizer
    {
    partial class DpsViewer
        {
        private System.ComponentModel.IContainer components = null;

        #region Требуется для поддержки конструктора - не изменяйте
        /// <summary> 
        /// Метод для поддержки конструктора — не изменяйте содержимое этого метода с 
        /// помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
            {
            this.tbValue = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbValueT = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbTime = new System.Windows.Forms.TextBox();
            this.tbUnit = new System.Windows.Forms.TextBox();
            this.GraphControl = new Oblador.Pipe.DataVisualizer.myZedGraph();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbValue
            // 
            this.tbValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbValue.BackColor = System.Drawing.Color.Black;
            this.tbValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbValue.Cursor = System.Windows.Forms.Cursors.Default;
            this.tbValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbValue.ForeColor = System.Drawing.Color.LightGreen;
            this.tbValue.Location = new System.Drawing.Point(257, 6);
            this.tbValue.Name = "tbValue";
            this.tbValue.ReadOnly = true;
            this.tbValue.Size = new System.Drawing.Size(279, 73);
            this.tbValue.TabIndex = 12;
            this.tbValue.TabStop = false;
            this.tbValue.Text = "00000";
            this.tbValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lbValueT);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.tbTime);
            this.panel1.Controls.Add(this.tbUnit);
            this.panel1.Controls.Add(this.tbValue);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 79);
            this.panel1.TabIndex = 13;
            // 
            // lbValueT
            // 
            this.lbValueT.AutoSize = true;
            this.lbValueT.Font = new System.Drawing.Font("Microsoft Sans Serif", 48.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbValueT.ForeColor = System.Drawing.Color.LightGreen;
            this.lbValueT.Location = new System.Drawing.Point(0, 3);
            this.lbValueT.Name = "lbValueT";
            this.lbValueT.Size = new System.Drawing.Size(158, 74);
            this.lbValueT.TabIndex = 18;
            this.lbValueT.Text = "00.0";
            this.lbValueT.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbValueT.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 42.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.ForeColor = System.Drawing.Color.LightGreen;
            this.label1.Location = new System.Drawing.Point(160, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 65);
            this.label1.TabIndex = 17;
            this.label1.Text = "°C";
            this.label1.Visible = false;
            // 
            // tbTime
            // 
            this.tbTime.BackColor = System.Drawing.Color.Black;
            this.tbTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.tbTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbTime.ForeColor = System.Drawing.Color.LightGreen;
            this.tbTime.Location = new System.Drawing.Point(3, 3);
            this.tbTime.Name = "tbTime";
            this.tbTime.ReadOnly = true;
            this.tbTime.Size = new System.Drawing.Size(159, 11);
            this.tbTime.TabIndex = 16;
            this.tbTime.TabStop = false;
            this.tbTime.Text = "00.0 Гц";
            this.tbTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbTime.Visible = false;
            // 
            // tbUnit
            // 
            this.tbUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbUnit.BackColor = System.Drawing.Color.Black;
            this.tbUnit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbUnit.Cursor = System.Windows.Forms.Cursors.Default;
            this.tbUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 48F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbUnit.ForeColor = System.Drawing.Color.LightGreen;
            this.tbUnit.Location = new System.Drawing.Point(538, 3);
            this.tbUnit.Name = "tbUnit";
            this.tbUnit.ReadOnly = true;
            this.tbUnit.Size = new System.Drawing.Size(259, 73);
            this.tbUnit.TabIndex = 15;
            this.tbUnit.TabStop = false;
            this.tbUnit.Text = "мм.рт.ст";
            // 
            // GraphControl
            // 
            this.GraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GraphControl.ForeColor = System.Drawing.SystemColors.Control;
            this.GraphControl.Location = new System.Drawing.Point(0, 79);
            this.GraphControl.Name = "GraphControl";
            this.GraphControl.ScrollGrace = 0;
            this.GraphControl.ScrollMaxX = 0;
            this.GraphControl.ScrollMaxY = 0;
            this.GraphControl.ScrollMaxY2 = 0;
            this.GraphControl.ScrollMinX = 0;
            this.GraphControl.ScrollMinY = 0;
            this.GraphControl.ScrollMinY2 = 0;
            this.GraphControl.Size = new System.Drawing.Size(800, 191);
            this.GraphControl.TabIndex = 9;
            this.GraphControl.TransparentImage = null;
            this.GraphControl.Load += new System.EventHandler(this.GraphControl_Load);
            // 
            // DpsViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.GraphControl);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(1);
            this.MinimumSize = new System.Drawing.Size(700, 270);
            this.Name = "DpsViewer";
            this.Size = new System.Drawing.Size(800, 270);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private myZedGraph GraphControl;
        private System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox tbUnit;
        private System.Windows.Forms.TextBox tbTime;
        private System.Windows.Forms.Label lbValueT;
        private System.Windows.Forms.Label label1;
        }
    }
