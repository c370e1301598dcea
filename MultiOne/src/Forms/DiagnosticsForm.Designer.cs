namespace MultiOne.Forms
{
    partial class DiagnosticsForm
    {
        private LordeMex.ZentevikLabel lblMessage;

        private System.Windows.Forms.Panel pnlDiagnostics;

        private System.Windows.Forms.Panel pnlMain;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagnosticsForm));
            this.lblMessage = new LordeMex.ZentevikLabel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.pnlDiagnostics = new System.Windows.Forms.Panel();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.lblMessage.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblMessage.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
            this.lblMessage.Location = new System.Drawing.Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(58, 13);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "message";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.Controls.Add(this.pnlDiagnostics);
            this.pnlMain.Controls.Add(this.lblMessage);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(734, 471);
            this.pnlMain.TabIndex = 1;
            // 
            // pnlDiagnostics
            // 
            this.pnlDiagnostics.AutoScroll = true;
            this.pnlDiagnostics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDiagnostics.Location = new System.Drawing.Point(0, 0);
            this.pnlDiagnostics.Name = "pnlDiagnostics";
            this.pnlDiagnostics.Size = new System.Drawing.Size(734, 471);
            this.pnlDiagnostics.TabIndex = 1;
            // 
            // DiagnosticsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(734, 471);
            this.Controls.Add(this.pnlMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DiagnosticsForm";
            this.Text = "Diagnostics";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiagnosticsFormClosing);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
