namespace BiHuanClient
{
    partial class ShowView
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowView));
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.textBoxLength = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxInterval = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panelJiDian = new System.Windows.Forms.Panel();
            this.panelMpu = new System.Windows.Forms.Panel();
            this.paneltop = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.countControl1 = new CountControl();
            this.button1 = new BiHuanClient.Renders.ButtonX();
            this.button2 = new BiHuanClient.Renders.ButtonX();
            this.myProgreesBar1 = new BiHuanClient.MyProgreesBar();
            this.panel1.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.countControl1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.textBoxLength);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.textBoxInterval);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.myProgreesBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(260, 453);
            this.panel1.TabIndex = 0;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(66, 147);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(72, 16);
            this.checkBox1.TabIndex = 21;
            this.checkBox1.Text = "视频采集";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // textBoxLength
            // 
            this.textBoxLength.Location = new System.Drawing.Point(137, 115);
            this.textBoxLength.Name = "textBoxLength";
            this.textBoxLength.Size = new System.Drawing.Size(40, 21);
            this.textBoxLength.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(64, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "采集时长(s)";
            // 
            // textBoxInterval
            // 
            this.textBoxInterval.Location = new System.Drawing.Point(137, 88);
            this.textBoxInterval.Name = "textBoxInterval";
            this.textBoxInterval.Size = new System.Drawing.Size(40, 21);
            this.textBoxInterval.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(64, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "采集间隔(s)";
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panelJiDian);
            this.panelRight.Controls.Add(this.panelMpu);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRight.Location = new System.Drawing.Point(260, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(647, 453);
            this.panelRight.TabIndex = 1;
            // 
            // panelJiDian
            // 
            this.panelJiDian.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelJiDian.Location = new System.Drawing.Point(0, 0);
            this.panelJiDian.Name = "panelJiDian";
            this.panelJiDian.Size = new System.Drawing.Size(313, 453);
            this.panelJiDian.TabIndex = 0;
            // 
            // panelMpu
            // 
            this.panelMpu.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelMpu.Location = new System.Drawing.Point(313, 0);
            this.panelMpu.Name = "panelMpu";
            this.panelMpu.Size = new System.Drawing.Size(334, 453);
            this.panelMpu.TabIndex = 1;
            // 
            // paneltop
            // 
            this.paneltop.Dock = System.Windows.Forms.DockStyle.Top;
            this.paneltop.Location = new System.Drawing.Point(0, 0);
            this.paneltop.Name = "paneltop";
            this.paneltop.Size = new System.Drawing.Size(907, 58);
            this.paneltop.TabIndex = 2;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.panelRight);
            this.panelBottom.Controls.Add(this.panel1);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 58);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(907, 453);
            this.panelBottom.TabIndex = 3;
            // 
            // countControl1
            // 
            this.countControl1.Count = 0;
            this.countControl1.Location = new System.Drawing.Point(47, 185);
            this.countControl1.Name = "countControl1";
            this.countControl1.Size = new System.Drawing.Size(150, 49);
            this.countControl1.TabIndex = 6;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(57, 243);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(129, 48);
            this.button1.TabIndex = 0;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(57, 309);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(129, 48);
            this.button2.TabIndex = 1;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // myProgreesBar1
            // 
            this.myProgreesBar1.BackColor = System.Drawing.Color.Transparent;
            this.myProgreesBar1.Font = new System.Drawing.Font("Arial", 20F);
            this.myProgreesBar1.LineColor = System.Drawing.Color.SkyBlue;
            this.myProgreesBar1.Location = new System.Drawing.Point(24, 16);
            this.myProgreesBar1.Margin = new System.Windows.Forms.Padding(8);
            this.myProgreesBar1.Name = "myProgreesBar1";
            this.myProgreesBar1.Size = new System.Drawing.Size(205, 174);
            this.myProgreesBar1.TabIndex = 20;
            // 
            // ShowView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(907, 511);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.paneltop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ShowView";
            this.Text = "Showing";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShowView_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelMpu;
        private System.Windows.Forms.Panel panelJiDian;
        private System.Windows.Forms.TextBox textBoxLength;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxInterval;
        private System.Windows.Forms.Label label1;
        private Renders.ButtonX button2;
        private Renders.ButtonX button1;
        private System.Windows.Forms.Panel paneltop;
        private System.Windows.Forms.Panel panelBottom;
        private MyProgreesBar myProgreesBar1;
        private CountControl countControl1;
        private System.Windows.Forms.CheckBox checkBox1;
    }
}
