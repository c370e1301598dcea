namespace MultiOne.Forms.SoftwareUpdate
{
    partial class UpdateProgressControl
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpUpdateProgress = new LordeMex.ZentevikGroupBox();
            this.tlpBaseLayout = new System.Windows.Forms.TableLayoutPanel();
            this.barOverallProgress = new LordeMex.ZentevikProgressBar();
            this.lblOverallProgress = new LordeMex.ZentevikLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblActionDescription = new LordeMex.ZentevikLabel();
            this.flpProgressItems = new System.Windows.Forms.FlowLayoutPanel();
            this.lblResult = new LordeMex.ZentevikLabel();
            this.grpUpdateProgress.SuspendLayout();
            this.tlpBaseLayout.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpUpdateProgress
            // 
            this.grpUpdateProgress.Controls.Add(this.tlpBaseLayout);
            this.grpUpdateProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpUpdateProgress.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.grpUpdateProgress.Location = new System.Drawing.Point(0, 0);
            this.grpUpdateProgress.Name = "grpUpdateProgress";
            this.grpUpdateProgress.Size = new System.Drawing.Size(729, 395);
            this.grpUpdateProgress.TabIndex = 0;
            this.grpUpdateProgress.TabStop = false;
            this.grpUpdateProgress.Text = "Update progress";
            this.grpUpdateProgress.WidgetStatus = LordeMex.BorderStatus.Deselected;
            // 
            // tlpBaseLayout
            // 
            this.tlpBaseLayout.ColumnCount = 5;
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 421F));
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 141F));
            this.tlpBaseLayout.Controls.Add(this.barOverallProgress, 1, 1);
            this.tlpBaseLayout.Controls.Add(this.lblOverallProgress, 0, 1);
            this.tlpBaseLayout.Controls.Add(this.tableLayoutPanel1, 2, 2);
            this.tlpBaseLayout.Controls.Add(this.lblResult, 2, 3);
            this.tlpBaseLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBaseLayout.Location = new System.Drawing.Point(3, 16);
            this.tlpBaseLayout.Name = "tlpBaseLayout";
            this.tlpBaseLayout.RowCount = 4;
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tlpBaseLayout.Size = new System.Drawing.Size(723, 376);
            this.tlpBaseLayout.TabIndex = 2;
            // 
            // barOverallProgress
            // 
            this.barOverallProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(236)))), ((int)(((byte)(255)))));
            this.tlpBaseLayout.SetColumnSpan(this.barOverallProgress, 3);
            this.barOverallProgress.Cursor = System.Windows.Forms.Cursors.Default;
            this.barOverallProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.barOverallProgress.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.barOverallProgress.Location = new System.Drawing.Point(143, 23);
            this.barOverallProgress.Name = "barOverallProgress";
            this.barOverallProgress.Size = new System.Drawing.Size(435, 21);
            this.barOverallProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.barOverallProgress.TabIndex = 1;
            this.barOverallProgress.TabStop = false;
            // 
            // lblOverallProgress
            // 
            this.lblOverallProgress.AutoSize = true;
            this.lblOverallProgress.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblOverallProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOverallProgress.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblOverallProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblOverallProgress.Location = new System.Drawing.Point(3, 20);
            this.lblOverallProgress.Name = "lblOverallProgress";
            this.lblOverallProgress.Size = new System.Drawing.Size(134, 27);
            this.lblOverallProgress.TabIndex = 2;
            this.lblOverallProgress.Text = "Overall progress:";
            this.lblOverallProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblActionDescription, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flpProgressItems, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(153, 50);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(415, 281);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // lblActionDescription
            // 
            this.lblActionDescription.AutoSize = true;
            this.lblActionDescription.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblActionDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblActionDescription.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblActionDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblActionDescription.Location = new System.Drawing.Point(3, 45);
            this.lblActionDescription.Name = "lblActionDescription";
            this.lblActionDescription.Size = new System.Drawing.Size(409, 27);
            this.lblActionDescription.TabIndex = 0;
            this.lblActionDescription.Text = "Updating remaining 5 device(s) (Attempt 2)";
            this.lblActionDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // flpProgressItems
            // 
            this.flpProgressItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpProgressItems.Location = new System.Drawing.Point(3, 75);
            this.flpProgressItems.Name = "flpProgressItems";
            this.flpProgressItems.Size = new System.Drawing.Size(409, 203);
            this.flpProgressItems.TabIndex = 1;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tlpBaseLayout.SetColumnSpan(this.lblResult, 3);
            this.lblResult.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblResult.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblResult.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblResult.Location = new System.Drawing.Point(527, 334);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(193, 42);
            this.lblResult.TabIndex = 4;
            this.lblResult.Text = "0 device(s) successfully updated";
            this.lblResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UpdateProgressControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpUpdateProgress);
            this.Name = "UpdateProgressControl";
            this.Size = new System.Drawing.Size(729, 395);
            this.grpUpdateProgress.ResumeLayout(false);
            this.tlpBaseLayout.ResumeLayout(false);
            this.tlpBaseLayout.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private LordeMex.ZentevikGroupBox grpUpdateProgress;
        private LordeMex.ZentevikProgressBar barOverallProgress;
        private System.Windows.Forms.TableLayoutPanel tlpBaseLayout;
        private LordeMex.ZentevikLabel lblOverallProgress;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private LordeMex.ZentevikLabel lblActionDescription;
        private System.Windows.Forms.FlowLayoutPanel flpProgressItems;
        private LordeMex.ZentevikLabel lblResult;
    }
}
