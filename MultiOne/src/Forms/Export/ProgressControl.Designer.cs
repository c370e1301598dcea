using System;
using System.Drawing;
using System.Windows.Forms;
using LordeMex;
using Utility;

namespace MultiOne.Forms.Export
{
    class ProgressControl : UserControl
    {
        #region Constructor

        internal ProgressControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Methods

        internal void UpdateDeviceLabel(string progressText)
        {
            Threading.ExecuteAction(() => this.lblProgress.Text = progressText, this);
        }

        #endregion

        #region Designer Generated Code

        private ZentevikGroupBox grpProgress;
        private TableLayoutPanel tlpBaseLayout;
        private ZentevikLabel lblProgress;

        private void InitializeComponent()
        {
            this.grpProgress = new LordeMex.ZentevikGroupBox();
            this.tlpBaseLayout = new System.Windows.Forms.TableLayoutPanel();
            this.lblProgress = new LordeMex.ZentevikLabel();
            this.grpProgress.SuspendLayout();
            this.tlpBaseLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpProgress
            // 
            this.grpProgress.Controls.Add(this.tlpBaseLayout);
            this.grpProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpProgress.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.grpProgress.Location = new System.Drawing.Point(0, 0);
            this.grpProgress.Name = "grpProgress";
            this.grpProgress.Size = new System.Drawing.Size(926, 100);
            this.grpProgress.TabIndex = 3;
            this.grpProgress.TabStop = false;
            this.grpProgress.WidgetStatus = LordeMex.BorderStatus.Default;
            // 
            // tlpBaseLayout
            // 
            this.tlpBaseLayout.ColumnCount = 1;
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBaseLayout.Controls.Add(this.lblProgress, 0, 0);
            this.tlpBaseLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBaseLayout.Location = new System.Drawing.Point(3, 16);
            this.tlpBaseLayout.Name = "tlpBaseLayout";
            this.tlpBaseLayout.RowCount = 1;
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBaseLayout.Size = new System.Drawing.Size(920, 81);
            this.tlpBaseLayout.TabIndex = 3;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProgress.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblProgress.Location = new System.Drawing.Point(3, 3);
            this.lblProgress.Margin = new System.Windows.Forms.Padding(3);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(914, 75);
            this.lblProgress.TabIndex = 1;
            this.lblProgress.Text = "Progress Placeholder...";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProgressControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpProgress);
            this.Name = "ProgressControl";
            this.Size = new System.Drawing.Size(926, 100);
            this.grpProgress.ResumeLayout(false);
            this.tlpBaseLayout.ResumeLayout(false);
            this.tlpBaseLayout.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
