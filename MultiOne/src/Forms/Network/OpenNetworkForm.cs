using System;
using System.Windows.Forms;
using CommLayer;
using CommLayer.InterfaceProxy;
using NetworkLayout;
using LordeMex;
using Utility;
using Utility.EventArgs;

namespace MultiOne.Forms.Network;

/// <summary>
///     Opens a Zigbee network for new devices when shown, counts the devices that join and reports when the network
///     closes again.
/// </summary>
internal class OpenNetworkForm : Form
{
    private readonly NetworkBuilderProxy _networkBuilderProxy;
    private readonly NetworkNode _network;
    private int _joinedDevices;
    private TableLayoutPanel tableLayoutPanel1;
    private Label lblStatus;
    private Label lblJoined;
    private ZentevikButton btnClose;

    /// <summary>
    ///     Initializes a new instance of the <c>OpenNetworkForm</c> class.
    /// </summary>
    /// <param name="commManager">Communication manager whose current handler opens the network.</param>
    /// <param name="network">Network to open.</param>
    internal OpenNetworkForm(ICommunicationManager commManager, NetworkNode network)
    {
        InitializeComponent();

        _network = network;
        _networkBuilderProxy = new NetworkBuilderProxy(commManager);
        lblStatus.Text = string.Format(lblStatus.Text, _network.Name);
        lblJoined.Text = string.Format(lblJoined.Text, _joinedDevices);
    }

    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        _networkBuilderProxy.DeviceJoined += NetworkBuilderProxyOnDeviceJoined;
        _networkBuilderProxy.NetworkClosed += NetworkBuilderProxyOnNetworkClosed;
        _networkBuilderProxy.OpenNetwork(_network);
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        // The network may stay open after the form is gone; its later reports no longer reach the form.
        _networkBuilderProxy.DeviceJoined -= NetworkBuilderProxyOnDeviceJoined;
        _networkBuilderProxy.NetworkClosed -= NetworkBuilderProxyOnNetworkClosed;
        base.OnFormClosed(e);
    }

    private void NetworkBuilderProxyOnDeviceJoined(object sender, ResultEventArgs e)
    {
        if (!e.Result)
            return;

        Threading.ExecuteActionAsync(() =>
        {
            _joinedDevices++;
            lblJoined.Text = string.Format("Devices joined: {0}", _joinedDevices);
        }, this);
    }

    private void NetworkBuilderProxyOnNetworkClosed(object sender, ResultEventArgs e)
    {
        Threading.ExecuteActionAsync(() =>
        {
            lblStatus.Text = e.Result
                ? string.Format("Network {0} is closed again.", _network.Name)
                : string.Format("Network {0} could not be opened.", _network.Name);
        }, this);
    }

    private void BtnCloseClick(object sender, EventArgs e)
    {
        Close();
    }

    private void InitializeComponent()
    {
        tableLayoutPanel1 = new TableLayoutPanel();
        lblStatus = new Label();
        lblJoined = new Label();
        btnClose = new ZentevikButton();
        tableLayoutPanel1.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 2;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 82F));
        tableLayoutPanel1.Controls.Add(lblStatus, 0, 0);
        tableLayoutPanel1.Controls.Add(lblJoined, 0, 1);
        tableLayoutPanel1.Controls.Add(btnClose, 1, 2);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 3;
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
        tableLayoutPanel1.Size = new System.Drawing.Size(371, 120);
        tableLayoutPanel1.TabIndex = 0;
        // 
        // lblStatus
        // 
        lblStatus.AutoSize = true;
        tableLayoutPanel1.SetColumnSpan(lblStatus, 2);
        lblStatus.Name = "lblStatus";
        lblStatus.TabIndex = 0;
        lblStatus.Text = "Network {0} is open for new devices.";
        // 
        // lblJoined
        // 
        lblJoined.AutoSize = true;
        tableLayoutPanel1.SetColumnSpan(lblJoined, 2);
        lblJoined.Name = "lblJoined";
        lblJoined.TabIndex = 1;
        lblJoined.Text = "Devices joined: {0}";
        // 
        // btnClose
        // 
        btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnClose.DialogResult = DialogResult.Cancel;
        btnClose.Font = new System.Drawing.Font("Verdana", 8F);
        btnClose.Name = "btnClose";
        btnClose.Size = new System.Drawing.Size(75, 23);
        btnClose.TabIndex = 2;
        btnClose.Text = "Close";
        btnClose.UseVisualStyleBackColor = true;
        btnClose.Click += BtnCloseClick;
        // 
        // OpenNetworkForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnClose;
        ClientSize = new System.Drawing.Size(371, 120);
        Controls.Add(tableLayoutPanel1);
        FormBorderStyle = FormBorderStyle.FixedToolWindow;
        Name = "OpenNetworkForm";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Open network";
        tableLayoutPanel1.ResumeLayout(false);
        tableLayoutPanel1.PerformLayout();
        ResumeLayout(false);
    }
}
