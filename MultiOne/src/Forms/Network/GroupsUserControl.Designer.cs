using System.Drawing;
using System.Windows.Forms;

namespace MultiOne.Forms.Network
{
    partial class GroupsUserControl
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tlpGroupsView = new TableLayoutPanel();
            this.treeGroups = new TreeView();
            this.cboNetworkSelection = new ComboBox();
            this.tlpGroupsView.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpGroupsView
            // 
            this.tlpGroupsView.ColumnCount = 1;
            this.tlpGroupsView.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpGroupsView.Controls.Add(this.treeGroups, 0, 1);
            this.tlpGroupsView.Controls.Add(this.cboNetworkSelection, 0, 0);
            this.tlpGroupsView.Dock = DockStyle.Fill;
            this.tlpGroupsView.Location = new Point(0, 0);
            this.tlpGroupsView.Name = "tlpGroupsView";
            this.tlpGroupsView.RowCount = 3;
            this.tlpGroupsView.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            this.tlpGroupsView.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpGroupsView.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tlpGroupsView.Size = new Size(201, 478);
            this.tlpGroupsView.TabIndex = 1;
            // 
            // treeGroups
            // 
            this.treeGroups.AllowDrop = true;
            this.treeGroups.BorderStyle = BorderStyle.FixedSingle;
            this.treeGroups.Dock = DockStyle.Fill;
            this.treeGroups.HideSelection = false;
            this.treeGroups.Location = new Point(3, 29);
            this.treeGroups.Name = "treeGroups";
            this.treeGroups.Size = new Size(195, 411);
            this.treeGroups.TabIndex = 0;
            this.treeGroups.AfterSelect += new TreeViewEventHandler(this.TreeGroupsAfterSelect);
            this.treeGroups.DragDrop += new DragEventHandler(this.TreeGroupsDragDrop);
            this.treeGroups.DragOver += new DragEventHandler(this.TreeGroupsDragOver);
            this.treeGroups.MouseDown += new MouseEventHandler(this.TreeGroupsOnMouseDown);
            this.treeGroups.MouseUp += new MouseEventHandler(this.TreeGroupsMouseUp);
            // 
            // cboNetworkSelection
            // 
            this.cboNetworkSelection.Dock = DockStyle.Fill;
            this.cboNetworkSelection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboNetworkSelection.FormattingEnabled = true;
            this.cboNetworkSelection.Location = new Point(3, 3);
            this.cboNetworkSelection.Name = "cboNetworkSelection";
            this.cboNetworkSelection.Size = new Size(195, 21);
            this.cboNetworkSelection.TabIndex = 1;
            // 
            // GroupsUserControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tlpGroupsView);
            this.Name = "GroupsUserControl";
            this.Size = new Size(201, 478);
            this.tlpGroupsView.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tlpGroupsView;
        private TreeView treeGroups;
        private ComboBox cboNetworkSelection;
    }
}
