using System.Drawing;
using System.Windows.Forms;

namespace LordeMex
{
    partial class ZentevikCombinedControl
    {
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpControlMain;
        private TableLayoutPanel tlpUnits;
        private ZentevikLabel lblItem;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpControlMain = new TableLayoutPanel();
            this.tlpUnits = new TableLayoutPanel();
            this.lblItem = new ZentevikLabel();
            this.tlpControlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpControlMain
            // 
            this.tlpControlMain.AutoSize = true;
            this.tlpControlMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpControlMain.ColumnCount = 3;
            this.tlpControlMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 240F));
            this.tlpControlMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.tlpControlMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpControlMain.Controls.Add(this.tlpUnits, 2, 0);
            this.tlpControlMain.Controls.Add(this.lblItem, 0, 0);
            this.tlpControlMain.Dock = DockStyle.Fill;
            this.tlpControlMain.Location = new Point(0, 0);
            this.tlpControlMain.MinimumSize = new Size(240, 25);
            this.tlpControlMain.Name = "tlpControlMain";
            this.tlpControlMain.RowCount = 1;
            this.tlpControlMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tlpControlMain.Size = new Size(240, 27);
            this.tlpControlMain.TabIndex = 0;
            // 
            // tlpUnits
            // 
            this.tlpUnits.AutoSize = true;
            this.tlpUnits.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpUnits.ColumnCount = 1;
            this.tlpUnits.ColumnStyles.Add(new ColumnStyle());
            this.tlpUnits.Dock = DockStyle.Fill;
            this.tlpUnits.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
            this.tlpUnits.Location = new Point(242, 3);
            this.tlpUnits.Name = "tlpUnits";
            this.tlpUnits.RowCount = 1;
            this.tlpUnits.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpUnits.Size = new Size(253, 26);
            this.tlpUnits.TabIndex = 0;
            // 
            // lblItem
            // 
            this.lblItem.AutoSize = true;
            this.lblItem.BackColor = Color.FromArgb(33, 33, 33);
            this.lblItem.Dock = DockStyle.Fill;
            this.lblItem.Font = new Font("Nirmala UI", 9F);
            this.lblItem.ForeColor = Color.FromArgb(28, 28, 28);
            this.lblItem.Location = new Point(3, 0);
            this.lblItem.Margin = new Padding(3, 0, 0, 0);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new Size(227, 27);
            this.lblItem.TabIndex = 1;
            this.lblItem.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ZentevikCombinedControl
            // 
            this.AutoScaleDimensions = new SizeF(8F, 9F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tlpControlMain);
            this.Margin = new Padding(0);
            this.Name = "ZentevikCombinedControl";
            this.Size = new Size(240, 27);
            this.tlpControlMain.ResumeLayout(false);
            this.tlpControlMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
