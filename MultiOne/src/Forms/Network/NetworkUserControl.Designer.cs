using System.Windows.Forms;

namespace MultiOne.Forms.Network
{
    internal partial class NetworkUserControl
    {
        private TableLayoutPanel tlpNetworkView;
        private TreeView treeNetwork;

        private void InitializeComponent()
        {
            this.tlpNetworkView = new System.Windows.Forms.TableLayoutPanel();
            this.treeNetwork = new System.Windows.Forms.TreeView();
            this.tlpNetworkView.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpNetworkView
            // 
            this.tlpNetworkView.ColumnCount = 1;
            this.tlpNetworkView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpNetworkView.Controls.Add(this.treeNetwork, 0, 0);
            this.tlpNetworkView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpNetworkView.Location = new System.Drawing.Point(0, 0);
            this.tlpNetworkView.Name = "tlpNetworkView";
            this.tlpNetworkView.RowCount = 2;
            this.tlpNetworkView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNetworkView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpNetworkView.Size = new System.Drawing.Size(208, 466);
            this.tlpNetworkView.TabIndex = 2;
            // 
            // treeNetwork
            // 
            this.treeNetwork.AllowDrop = true;
            this.treeNetwork.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeNetwork.HideSelection = false;
            this.treeNetwork.LabelEdit = true;
            this.treeNetwork.Location = new System.Drawing.Point(3, 3);
            this.treeNetwork.Name = "treeNetwork";
            this.treeNetwork.Size = new System.Drawing.Size(202, 425);
            this.treeNetwork.TabIndex = 0;
            this.treeNetwork.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.NetworkViewAfterLabelEdit);
            this.treeNetwork.DragDrop += new System.Windows.Forms.DragEventHandler(this.NetworkViewDragDrop);
            this.treeNetwork.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.NetworkViewAfterSelect);
            this.treeNetwork.MouseMove += new System.Windows.Forms.MouseEventHandler(this.NetworkViewMouseMove);
            this.treeNetwork.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NetworkViewMouseDown);
            this.treeNetwork.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.NetworkViewBeforeLabelEdit);
            this.treeNetwork.DragOver += new System.Windows.Forms.DragEventHandler(this.NetworkViewDragOver);
            // 
            // NetworkUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpNetworkView);
            this.Name = "NetworkUserControl";
            this.Size = new System.Drawing.Size(208, 466);
            this.tlpNetworkView.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
