using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NetworkLayout;
using LordeMex;
using CommLayerInterface;

namespace MultiOne.Forms.Network;

/// <summary>
///     Displays a list of groups that are found in a particular network.  The user can then specify to which groups the
///     device is to be added to or removed from.
/// </summary>
internal class DeviceGroupConfigurationForm : Form
{
    /// <summary>
    ///     List container for all the new groups that the device needs to be added to.
    /// </summary>
    private readonly List<NetworkNode> _groupsToAddTo = new();
    /// <summary>
    ///     List container for all the new groups that the device needs to be removed from.
    /// </summary>
    private readonly List<NetworkNode> _groupsToRemoveFrom = new();
    private readonly NetworkNode _device;
    private readonly NetworkNode _network;
    private readonly ProtocolType _protocol;
    private TableLayoutPanel tableLayoutPanel1;
    private FlickerFreePanel pnlGroups1;
    private FlickerFreePanel pnlGroups2;
    private Label lblDevice;
    private ZentevikButton btnCancel;
    private ZentevikButton btnOK;

    /// <summary>
    ///     Initializes a new instance of the <c>DeviceGroupConfigurationForm</c> class.
    /// </summary>
    /// <remarks>
    ///     This constructor only exist to be able to use the WinForm designer and give
    ///     the right parameters to the other constructor.
    /// </remarks>
    internal DeviceGroupConfigurationForm()
    {
        // Only the designer uses this constructor, so _device and _network stay null and no groups
        // are loaded.
        InitializeComponent();
    }
      
    /// <summary>
    ///     Initializes a new instance of the <c>DeviceGroupConfigurationForm</c> class.
    /// </summary>
    /// <param name="device">Device for which group membership needs to be configured.</param>
    /// <param name="network">Network which contains the device and the list of groups.</param>
    internal DeviceGroupConfigurationForm(NetworkNode device, NetworkNode network)
    {
        InitializeComponent();

        _device = device;
        _network = network;
        _protocol = _device.Type;

        // These steps need _device and _protocol set first, because the label text and group list
        // depend on them.
        InitializeDevice();
        InitProtocol();
        InitializeAvailableGroups();
    }
    
    /// <summary>
    /// The lists hold only changes against the starting membership. Read them before the form is
    /// disposed, since access afterwards throws.
    /// </summary>
    internal IEnumerable<NetworkNode> GroupsToAddTo
    {
        get
        {
            CheckDisposedStatus();
            return _groupsToAddTo;
        }
    }

    internal IEnumerable<NetworkNode> GroupsToRemoveFrom
    {
        get
        {
            CheckDisposedStatus();
            return _groupsToRemoveFrom;
        }
    }
      
    private void CheckDisposedStatus()
    {
        if (IsDisposed)
            throw new ObjectDisposedException(GetType().Name);
    }
      
    /// <summary>
    ///     Sets the name of the device that's to be configured.
    /// </summary>
    private void InitializeDevice()
    {
        // Protocols other than ZigBee and DALI fill the {0} slot of the label's designer text with
        // the device name.
        if (_protocol == ProtocolType.Zigbee)
            lblDevice.Text = string.Format(ZigbeeNetworkResources.SelectedGroupsForDeviceText, _device.Name);
        else if (_protocol == ProtocolType.Dali)
            lblDevice.Text = string.Format(DaliNetworkResources.SelectedGroupsForDeviceText, _device.Name);
        else
            lblDevice.Text = string.Format(lblDevice.Text, _device.Name);
    }

    /// <summary>
    ///     Initialize the specific protocol behaviour.
    /// </summary>
    private void InitProtocol()
    {
        // DALI doesn't have ZigbeeZones, hide the panel and let groups1 expand.
        pnlGroups2.Visible = false;
        // pnlGroups2 is always hidden here, so pnlGroups1 spans all three table columns.
        tableLayoutPanel1.SetColumnSpan(pnlGroups1, 3);
    }

    /// <summary>
    ///     Initializes the group membership for the device.
    /// </summary>
    private void InitializeAvailableGroups()
    {
        // Clearing both panels first keeps a repeated call from stacking duplicate check boxes.
        pnlGroups1.Controls.Clear();
        pnlGroups2.Controls.Clear();

        // For any other protocol no groups are listed and both change lists stay empty.
        if (_protocol == ProtocolType.Zigbee)
            InitZigbeeGroups();
        else if (_protocol == ProtocolType.Dali)
            InitDaliGroups();
    }

    /// <summary>
    ///     Configure for Zigbee.
    /// </summary>
    private void InitZigbeeGroups()
    {
        // Rows start at 10 and are 20 pixels apart, so the third group sits at top 50.
        int curTop = 10;
        foreach (NetworkNode group in _network.Groups)
        {
            bool isMember = group.Nodes.Contains(_device);

            ZentevikRadioButton chkDevice = new();
            chkDevice.LabelText = @group.Name;
            chkDevice.Tag = group;
            chkDevice.Left = 10;
            chkDevice.Style = ZentevikCheckBox.DisplayStyle.RadioButton;
            chkDevice.Checked = isMember;

            if (group.Address is not ZigbeeZoneAddress address) continue;
            switch (address.Type)
            {
                case GroupType.Zigbee:
                    // We can't have a Single device group in Zigbee.
                    chkDevice.Top = curTop;
                    chkDevice.Width = pnlGroups1.Width - 30;
                    pnlGroups1.Controls.Add(chkDevice);
                    curTop += 20;
                    break;
            }

            // The handler is attached only after Checked is set, so the starting membership is not
            // recorded as a change.
            chkDevice.CheckChangedEvent += ChkDeviceOnCheckChangedEvent;
        }
    }

    /// <summary>
    ///     Configure for Dali.
    /// </summary>
    private void InitDaliGroups()
    {
        int curTop = 10;
        foreach (NetworkNode group in _network.Groups)
        {
            bool isMember = group.Nodes.Contains(_device);

            ZentevikCheckBox chkDevice = new();
            chkDevice.LabelText = @group.Name;
            chkDevice.Tag = group;
            // With a 180-pixel panel, each box is (180 / 2) - 30 = 60 pixels wide.
            chkDevice.Width = (pnlGroups1.Width / 2) - 30;
            chkDevice.Left = 10;
            chkDevice.Top = curTop;
            chkDevice.Style = ZentevikCheckBox.DisplayStyle.RadioButton;
            chkDevice.Checked = isMember;
            pnlGroups1.Controls.Add(chkDevice);
            curTop += 20;

            chkDevice.CheckChangedEvent += ChkDeviceOnCheckChangedEvent;
        }
    }
      
    /// <summary>
    ///     Event-handler for the CheckedChanged event of the ChkDevice checkbox.
    /// </summary>
    /// <param name="sender">Source of the event.</param>
    /// <param name="e">Event arguments that are passed with the event.</param>
    private void ChkDeviceOnCheckChangedEvent(object sender, EventArgs e)
    {
        if (sender is not ZentevikCheckBox chkDevice)
            return;

        if (chkDevice.Tag is not NetworkNode group)
            return;

        // Toggling back cancels the pending opposite change. For example, if the device is in
        // group A, unchecking puts A in the remove list, and rechecking takes it out again,
        // leaving both lists empty.
        if (chkDevice.Checked)
        {
            // Either add a group to the list of group to add to OR remove a group to the list of groups to remove from.
            if (_groupsToRemoveFrom.Contains(group))
                _groupsToRemoveFrom.Remove(group);
            else
                _groupsToAddTo.Add(group);
        }
        else
        {
            // Either add a group to the list of group to remove from OR remove a group to the list of groups to add to.
            if (_groupsToAddTo.Contains(group))
                _groupsToAddTo.Remove(group);
            else
                _groupsToRemoveFrom.Add(group);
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
        pnlGroups1 = new FlickerFreePanel();
        pnlGroups2 = new FlickerFreePanel();
        lblDevice = new Label();
        btnCancel = new ZentevikButton();
        btnOK = new ZentevikButton();
        tableLayoutPanel1.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 3;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 64.35986F));
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.64014F));
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 82F));
        tableLayoutPanel1.Controls.Add(pnlGroups1, 0, 2);
        tableLayoutPanel1.Controls.Add(pnlGroups2, 1, 2);
        tableLayoutPanel1.Controls.Add(lblDevice, 0, 1);
        tableLayoutPanel1.Controls.Add(btnCancel, 2, 3);
        tableLayoutPanel1.Controls.Add(btnOK, 1, 3);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 4;
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
        tableLayoutPanel1.Size = new System.Drawing.Size(371, 314);
        tableLayoutPanel1.TabIndex = 0;
        // 
        // pnlGroups1
        // 
        pnlGroups1.AutoScroll = true;
        pnlGroups1.BackColor = System.Drawing.Color.White;
        pnlGroups1.BorderStyle = BorderStyle.FixedSingle;
        pnlGroups1.Dock = DockStyle.Fill;
        pnlGroups1.Location = new System.Drawing.Point(3, 50);
        pnlGroups1.Name = "pnlGroups1";
        pnlGroups1.Size = new System.Drawing.Size(180, 226);
        pnlGroups1.TabIndex = 0;
        // 
        // pnlGroups2
        // 
        pnlGroups2.AutoScroll = true;
        pnlGroups2.BackColor = System.Drawing.Color.White;
        pnlGroups2.BorderStyle = BorderStyle.FixedSingle;
        tableLayoutPanel1.SetColumnSpan(pnlGroups2, 2);
        pnlGroups2.Dock = DockStyle.Fill;
        pnlGroups2.Location = new System.Drawing.Point(189, 50);
        pnlGroups2.Name = "pnlGroups2";
        pnlGroups2.Size = new System.Drawing.Size(179, 226);
        pnlGroups2.TabIndex = 1;
        // 
        // lblDevice
        // 
        lblDevice.AutoSize = true;
        lblDevice.Location = new System.Drawing.Point(3, 12);
        lblDevice.Name = "lblDevice";
        lblDevice.Size = new System.Drawing.Size(154, 13);
        lblDevice.TabIndex = 2;
        lblDevice.Text = "Selected groups for device {0}:";
        // 
        // btnCancel
        // 
        btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnCancel.BorderColor = System.Drawing.Color.Transparent;
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.FocusRectangleEnabled = true;
        btnCancel.Font = new System.Drawing.Font("Verdana", 8F);
        btnCancel.Image = null;
        btnCancel.ImageBorderColor = System.Drawing.Color.Chocolate;
        btnCancel.ImageBorderEnabled = true;
        btnCancel.ImageDropShadow = true;
        btnCancel.ImageFocused = null;
        btnCancel.ImageInactive = null;
        btnCancel.ImageMouseOver = null;
        btnCancel.ImageNormal = null;
        btnCancel.ImagePressed = null;
        btnCancel.InnerBorderColor = System.Drawing.Color.LightGray;
        btnCancel.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
        btnCancel.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
        btnCancel.Location = new System.Drawing.Point(293, 282);
        btnCancel.Name = "btnCancel";
        btnCancel.OffsetPressedContent = true;
        btnCancel.Pressed = false;
        btnCancel.Size = new System.Drawing.Size(75, 23);
        btnCancel.StretchImage = false;
        btnCancel.TabIndex = 3;
        btnCancel.Text = "Cancel";
        btnCancel.TextDropShadow = false;
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += BtnCancelClick;
        // 
        // btnOK
        // 
        btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnOK.BorderColor = System.Drawing.Color.Transparent;
        btnOK.FocusRectangleEnabled = true;
        btnOK.Font = new System.Drawing.Font("Verdana", 8F);
        btnOK.Image = null;
        btnOK.ImageBorderColor = System.Drawing.Color.Chocolate;
        btnOK.ImageBorderEnabled = true;
        btnOK.ImageDropShadow = true;
        btnOK.ImageFocused = null;
        btnOK.ImageInactive = null;
        btnOK.ImageMouseOver = null;
        btnOK.ImageNormal = null;
        btnOK.ImagePressed = null;
        btnOK.InnerBorderColor = System.Drawing.Color.LightGray;
        btnOK.InnerBorderColor_Focus = System.Drawing.Color.LightBlue;
        btnOK.InnerBorderColor_MouseOver = System.Drawing.Color.Gold;
        btnOK.Location = new System.Drawing.Point(211, 282);
        btnOK.Name = "btnOK";
        btnOK.OffsetPressedContent = true;
        btnOK.Pressed = false;
        btnOK.Size = new System.Drawing.Size(75, 23);
        btnOK.StretchImage = false;
        btnOK.TabIndex = 3;
        btnOK.Text = "OK";
        btnOK.TextDropShadow = false;
        btnOK.UseVisualStyleBackColor = true;
        btnOK.Click += BtnOkClick;
        // 
        // DeviceGroupConfigurationForm
        // 
        AcceptButton = btnOK;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new System.Drawing.Size(371, 314);
        Controls.Add(tableLayoutPanel1);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Name = "DeviceGroupConfigurationForm";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Device configuration";
        tableLayoutPanel1.ResumeLayout(false);
        tableLayoutPanel1.PerformLayout();
        ResumeLayout(false);
    }
}
