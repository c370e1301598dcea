namespace MultiOne.Forms.UserPreferences.PreferencesViews
{
    internal partial class UpdatesPreferencesView
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UpdatesPreferencesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UpdatesPreferencesView";
            this.ResumeLayout(false);
        }
    }
}
