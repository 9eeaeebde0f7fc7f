namespace BiHuanClient
{
    partial class BluesManagerView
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
            this.buttonSearch = new BiHuanClient.Renders.ButtonX();
            this.buttonConnect = new BiHuanClient.Renders.ButtonX();
            this.backButton1 = new BiHuanClient.Protocols.BackButton();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.backButton1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(20, 20);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(129, 48);
            this.buttonSearch.TabIndex = 0;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(165, 20);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(129, 48);
            this.buttonConnect.TabIndex = 1;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // backButton1
            // 
            this.backButton1.Controls.Add(this.listBox1);
            this.backButton1.Location = new System.Drawing.Point(20, 84);
            this.backButton1.Name = "backButton1";
            this.backButton1.Size = new System.Drawing.Size(440, 260);
            this.backButton1.TabIndex = 2;
            // 
            // listBox1
            // 
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox1.Font = new System.Drawing.Font("宋体", 12F);
            this.listBox1.ItemHeight = 16;
            this.listBox1.Location = new System.Drawing.Point(15, 15);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(410, 230);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // BluesManagerView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 364);
            this.Controls.Add(this.backButton1);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.buttonSearch);
            this.Name = "BluesManagerView";
            this.Text = "蓝牙连接";
            this.backButton1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Renders.ButtonX buttonSearch;
        private Renders.ButtonX buttonConnect;
        private Protocols.BackButton backButton1;
        private System.Windows.Forms.ListBox listBox1;
    }
}
