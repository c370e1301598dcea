namespace MultiOne.Features.View
{
    internal partial class LANRALINView
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LANRALINView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "LANRALINView";
            this.Size = new System.Drawing.Size(616, 125);
            this.ResumeLayout(false);
        }
    }
}
