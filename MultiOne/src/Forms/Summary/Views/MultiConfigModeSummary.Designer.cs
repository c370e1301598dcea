namespace MultiOne.Forms.Summary.Views
{
    partial class MultiConfigModeSummary
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.zentevikGroupBox1 = new LordeMex.ZentevikGroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblSummeryConfigMode = new LordeMex.ZentevikLabel();   
            this.ConfigurationModePlaceHolder = new LordeMex.ZentevikLabel();
            this.zentevikGroupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // zentevikGroupBox1
            // 
            this.zentevikGroupBox1.Controls.Add(this.tableLayoutPanel1);
            this.zentevikGroupBox1.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            this.zentevikGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.zentevikGroupBox1.Name = "zentevikGroupBox1";
            this.zentevikGroupBox1.Size = new System.Drawing.Size(274, 56);
            this.zentevikGroupBox1.TabIndex = 1;
            this.zentevikGroupBox1.TabStop = false;
            this.zentevikGroupBox1.Text = "zentevikGroupBox1";
            this.zentevikGroupBox1.WidgetStatus = LordeMex.BorderStatus.Status2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 132F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 132F));
            this.tableLayoutPanel1.Controls.Add(this.lblSummeryConfigMode, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ConfigurationModePlaceHolder, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 19);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(269, 25);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblSummeryConfigMode
            // 
            this.lblSummeryConfigMode.AutoSize = true;
            this.lblSummeryConfigMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblSummeryConfigMode.Font = new System.Drawing.Font("Verdana", 8F);
            this.lblSummeryConfigMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.lblSummeryConfigMode.Location = new System.Drawing.Point(3, 0);
            this.lblSummeryConfigMode.Name = "lblSummeryConfigMode";
            this.lblSummeryConfigMode.Size = new System.Drawing.Size(123, 13);
            this.lblSummeryConfigMode.TabIndex = 0;
            this.lblSummeryConfigMode.Text = "Configuration Mode:";
            this.lblSummeryConfigMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ConfigurationModePlaceHolder
            // 
            this.ConfigurationModePlaceHolder.AutoSize = true;
            this.ConfigurationModePlaceHolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ConfigurationModePlaceHolder.Font = new System.Drawing.Font("Verdana", 8F);
            this.ConfigurationModePlaceHolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(75)))), ((int)(((byte)(75)))));
            this.ConfigurationModePlaceHolder.Location = new System.Drawing.Point(135, 0);
            this.ConfigurationModePlaceHolder.Name = "ConfigurationModePlaceHolder";
            this.ConfigurationModePlaceHolder.Size = new System.Drawing.Size(131, 26);
            this.ConfigurationModePlaceHolder.TabIndex = 2;
            this.ConfigurationModePlaceHolder.Text = "ConfigurationModePlaceHolder";
            this.ConfigurationModePlaceHolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MultiConfigModeSummary
            // 
            this.Controls.Add(this.zentevikGroupBox1);
            this.Name = "MultiConfigModeSummary";
            this.Size = new System.Drawing.Size(276, 50);
            this.zentevikGroupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private LordeMex.ZentevikGroupBox zentevikGroupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private LordeMex.ZentevikLabel lblSummeryConfigMode;
        private LordeMex.ZentevikLabel ConfigurationModePlaceHolder;
    }
}
