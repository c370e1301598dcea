namespace LordeMex.Features
{
    partial class ZentevikNtcOnLedSetGraphControl
    {
        private System.Windows.Forms.Panel graphPanel;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitComponent()
        {
            this.graphPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // graphPanel
            // 
            this.graphPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graphPanel.Location = new System.Drawing.Point(0, 0);
            this.graphPanel.Name = "graphPanel";
            this.graphPanel.Size = new System.Drawing.Size(497, 498);
            this.graphPanel.TabIndex = 2;
            // 
            // ZentevikNtcOnLedSetGraphControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.graphPanel);
            this.Name = "ZentevikNtcOnLedSetGraphControl";
            this.Size = new System.Drawing.Size(497, 498);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
