namespace MultiOne.Forms.UserPreferences.PreferencesViews
{
    internal partial class ProxyPreferencesView
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ProxyPreferencesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ProxyPreferencesView";
            this.Size = new System.Drawing.Size(368, 169);
            this.ResumeLayout(false);
        }
    }
}
