using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MultiOne.Forms.Network;
using NetworkLayout;
using LordeMex;

namespace MultiOne.Forms.Device_Settings;

/// <summary>
///     Lists the devices of the network that holds a group. The user ticks the devices that are to be members of the
///     group; the form keeps only the changes against the starting membership.
/// </summary>
internal class GroupConfigurationForm : Form
{
    private readonly List<NetworkNode> _devicesToAdd = new();
    private readonly List<NetworkNode> _devicesToRemove = new();
    private readonly NetworkNode _group;
    private readonly NetworkNode _network;
    private TableLayoutPanel tableLayoutPanel1;
    private FlickerFreePanel pnlDevices;
    private Label lblGroup;
    private ZentevikButton btnCancel;
    private ZentevikButton btnOK;

    /// <summary>
    ///     Initializes a new instance of the <c>GroupConfigurationForm</c> class.
    /// </summary>
    /// <param name="group">Group for which the member devices need to be configured.</param>
    /// <param name="model">Groups model whose selected network holds the group and its devices.</param>
    internal GroupConfigurationForm(NetworkNode group, GroupsViewModel model)
    {
        InitializeComponent();

        _group = group;
        _network = model.SelectedNodeForGroups;

        lblGroup.Text = string.Format(lblGroup.Text, _group.Name);
        InitializeDevices();
    }

    /// <summary>
    ///     Devices that are to join the group. Read before the form is disposed.
    /// </summary>
    internal IEnumerable<NetworkNode> DevicesToAdd
    {
        get
        {
            CheckDisposedStatus();
            return _devicesToAdd;
        }
    }

    /// <summary>
    ///     Devices that are to leave the group. Read before the form is disposed.
    /// </summary>
    internal IEnumerable<NetworkNode> DevicesToRemove
    {
        get
        {
            CheckDisposedStatus();
            return _devicesToRemove;
        }
    }

    /// <summary>
    ///     Whether a device of the network may be put in a group; only device nodes can, as in the groups tree.
    /// </summary>
    protected virtual bool CanBeGrouped(NetworkNode node)
    {
        return node is DeviceNode;
    }

    private void CheckDisposedStatus()
    {
        if (IsDisposed)
            throw new ObjectDisposedException(GetType().Name);
    }

    /// <summary>
    ///     One check box per device of the network, checked when the device is already in the group.
    /// </summary>
    private void InitializeDevices()
    {
        pnlDevices.Controls.Clear();

        int curTop = 10;
        foreach (NetworkNode device in _network.Nodes.Where(CanBeGrouped))
        {
            ZentevikCheckBox chkDevice = new();
            chkDevice.LabelText = device.ToString();
            chkDevice.Tag = device;
            chkDevice.Width = pnlDevices.Width - 30;
            chkDevice.Left = 10;
            chkDevice.Top = curTop;
            chkDevice.Checked = _group.Nodes.Contains(device);
            pnlDevices.Controls.Add(chkDevice);
            curTop += 20;

            // Attached after Checked is set, so the starting membership is not recorded as a change.
            chkDevice.CheckChangedEvent += ChkDeviceOnCheckChangedEvent;
        }
    }

    private void ChkDeviceOnCheckChangedEvent(object sender, EventArgs e)
    {
        if (sender is not ZentevikCheckBox chkDevice)
            return;

        if (chkDevice.Tag is not NetworkNode device)
            return;

        // Toggling back cancels the pending opposite change.
        if (chkDevice.Checked)
        {
            if (_devicesToRemove.Contains(device))
                _devicesToRemove.Remove(device);
            else
                _devicesToAdd.Add(device);
        }
        else
        {
            if (_devicesToAdd.Contains(device))
                _devicesToAdd.Remove(device);
            else
                _devicesToRemove.Add(device);
        }
    }

    private void BtnCancelClick(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void BtnOkClick(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    private void InitializeComponent()
    {
        tableLayoutPanel1 = new TableLayoutPanel();
        pnlDevices = new FlickerFreePanel();
        lblGroup = new Label();
        btnCancel = new ZentevikButton();
        btnOK = new ZentevikButton();
        tableLayoutPanel1.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 2;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 82F));
        tableLayoutPanel1.Controls.Add(lblGroup, 0, 0);
        tableLayoutPanel1.Controls.Add(pnlDevices, 0, 1);
        tableLayoutPanel1.Controls.Add(btnOK, 0, 2);
        tableLayoutPanel1.Controls.Add(btnCancel, 1, 2);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 3;
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
        tableLayoutPanel1.Size = new System.Drawing.Size(371, 314);
        tableLayoutPanel1.TabIndex = 0;
        // 
        // pnlDevices
        // 
        pnlDevices.AutoScroll = true;
        pnlDevices.BackColor = System.Drawing.Color.White;
        pnlDevices.BorderStyle = BorderStyle.FixedSingle;
        tableLayoutPanel1.SetColumnSpan(pnlDevices, 2);
        pnlDevices.Dock = DockStyle.Fill;
        pnlDevices.Name = "pnlDevices";
        pnlDevices.Size = new System.Drawing.Size(365, 238);
        pnlDevices.TabIndex = 0;
        // 
        // lblGroup
        // 
        lblGroup.AutoSize = true;
        lblGroup.Location = new System.Drawing.Point(3, 12);
        lblGroup.Name = "lblGroup";
        lblGroup.TabIndex = 1;
        lblGroup.Text = "Selected devices for group {0}:";
        // 
        // btnCancel
        // 
        btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Font = new System.Drawing.Font("Verdana", 8F);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(75, 23);
        btnCancel.TabIndex = 3;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += BtnCancelClick;
        // 
        // btnOK
        // 
        btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnOK.Font = new System.Drawing.Font("Verdana", 8F);
        btnOK.Name = "btnOK";
        btnOK.Size = new System.Drawing.Size(75, 23);
        btnOK.TabIndex = 2;
        btnOK.Text = "OK";
        btnOK.UseVisualStyleBackColor = true;
        btnOK.Click += BtnOkClick;
        // 
        // GroupConfigurationForm
        // 
        AcceptButton = btnOK;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new System.Drawing.Size(371, 314);
        Controls.Add(tableLayoutPanel1);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Name = "GroupConfigurationForm";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Group configuration";
        tableLayoutPanel1.ResumeLayout(false);
        tableLayoutPanel1.PerformLayout();
        ResumeLayout(false);
    }
}
