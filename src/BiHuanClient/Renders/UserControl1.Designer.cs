namespace BiHuanClient.Renders
{
	partial class UserControl1
	{
        public int ZhenLV = 0;
        public int MpuLv = 0;
        public int ImuLv = 0;
        public int Dian = 0;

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

		#region 组件设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要修改
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(213, 150);
            this.ResumeLayout(false);

        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            using (System.Drawing.Bitmap head1 = Properties.Resources.head1)
            using (System.Drawing.Font font = new System.Drawing.Font("Arial", 12))
            {
                e.Graphics.DrawImage(head1, new System.Drawing.Rectangle(0, 0, this.Bounds.Width, this.Bounds.Height));

                e.Graphics.DrawString(ZhenLV.ToString(), font, System.Drawing.Brushes.White, this.Right - 420, this.Top + 40);

                e.Graphics.DrawString(MpuLv.ToString(), font, System.Drawing.Brushes.White, this.Right - 40, this.Top + 40);
            }
        }
        #endregion
    }
}
