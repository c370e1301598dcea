/*
 * Turns a DataGridView into a grid with a fixed look and a custom border. The constructor builds
 * three cell styles and the layout settings. The color and style properties then hand back those
 * fixed values, and their setters reapply them instead of the assigned value. WndProc lets the
 * base class paint first and then draws a border through the window DC based on the current
 * WidgetStatus. Background-erase messages are answered with WM_PRINTCLIENT instead of the default
 * erase.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static LordeMex.ColorScheme;


namespace LordeMex
{
    [ComVisible(false)]
    public class ZentevikDataGridView : DataGridView, IWidgetStatus
    {

        #region Winapi calls

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam,
            IntPtr lParam);



        [DllImport("user32")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32")]
        public static extern int ReleaseDC(
            IntPtr hWnd,
            IntPtr hDC
        );
        #endregion

    private const int WM_ERASEBKGND = 0x0014;
    private const int WM_PAINT = 0x000f;
    private const int WM_NC_PAINT = 0x0085;
    private const int WM_PRINTCLIENT = 0x0318;
    /// <summary>
    /// Read on every WM_PAINT and passed to WidgetBorderPainter, so it decides how the border is
    /// drawn.
    /// </summary>
    private BorderStatus _borderStatus = BorderStatus.M;
    /// <summary>
    /// Column-header style; 41 holds the regular cell style and 42 the row-header style. All three
    /// stay null until InitializeComponent runs.
    /// </summary>
    private DataGridViewCellStyle _dataGridViewCellStyle1;
    private DataGridViewCellStyle _dataGridViewCellStyle2;
    private DataGridViewCellStyle _dataGridViewCellStyle3;

    public ZentevikDataGridView()
    {

        InitializeComponent();
    }
    // Make some of the properties non-browsable - these should not be
    // reset in the designer.
    [
    DefaultValue(typeof(Color), "0xEAECFF"),
    Description("BackgroundColor"),
    Category("Appearance")
    ]
    public new Color BackgroundColor
    {
        get
        {
            CheckDisposed();
            // Only a getter exists, so the designer cannot change it. InitializeComponent copies
            // this value into base.BackgroundColor.
            return Color.FromArgb(37,64,143);
        }
    }

    [
    Description("GridColor"),
    Category("Appearance")
    ]
    public new Color GridColor
    {
        get
        {
            CheckDisposed();
            return ZentevikDataGridViewColors.GridColor;
        }
        set
        {
            CheckDisposed();
            // The assigned value is discarded, and the base always receives the scheme color.
            base.GridColor = ZentevikDataGridViewColors.GridColor;

        }
    }

    public new DataGridViewCellStyle DefaultCellStyle
    {
        get
        {
            CheckDisposed();
            return _dataGridViewCellStyle2;
        }
        set
        {
            CheckDisposed();
            // Writes the stored style to the base whatever is assigned, so the getter and the base
            // stay in step.
            base.DefaultCellStyle = _dataGridViewCellStyle2;
        }
    }

    public new DataGridViewCellStyle ColumnHeadersDefaultCellStyle
    {
        get
        {
            CheckDisposed();
            return _dataGridViewCellStyle1;
        }
        set
        {
            CheckDisposed();
            base.ColumnHeadersDefaultCellStyle = _dataGridViewCellStyle1;
        }
    }

    public new DataGridViewCellStyle RowHeadersDefaultCellStyle
    {
        get
        {
            CheckDisposed();
            return _dataGridViewCellStyle3;
        }
        set
        {
            CheckDisposed();
            base.RowHeadersDefaultCellStyle = _dataGridViewCellStyle3;
        }
    }

        public BorderStatus WidgetStatus
        {
            get
            {
                CheckDisposed();
                return _borderStatus;
            }
            set
            {
                CheckDisposed();
                // Invalidates only on a real change, so setting the same status does not trigger a
                // repaint.
                if (_borderStatus != value)
                {
                    _borderStatus = value;
                    Invalidate();
                }
            }
        }
        private void CheckDisposed()
        {
            if (IsDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            // WM_PAINT: the base paints the client area first so the border lands on top.
            // GetWindowDC also covers the non-client area, and each DC it returns is released
            // below.
            case 0x000f:
                {
                        base.WndProc(ref m);
                        IntPtr hdc = GetWindowDC(Handle);

                        using (Graphics graphics = Graphics.FromHdc(hdc))
                        {
                            Rectangle rect = DisplayRectangle; //Retangulo da área de trabalho
                            WidgetBorderPainter.PaintBorder(graphics, rect, _borderStatus);
                        }
                        ReleaseDC(m.HWnd, hdc);
                        return;
                }

            // WM_ERASEBKGND: the client area is printed into the window DC, and the method returns
            // before base.WndProc so the default erase does not run.
            case 0x0014:
                {
                    IntPtr hdc = GetWindowDC(Handle);
                    SendMessage(Handle, WM_PRINTCLIENT, hdc, IntPtr.Zero);
                    // Refresh DataGridView Headers.
                    RefreshDataGridView();
                    // Here, we prevent DataGridView from doing other works on
                    // WM_ERASEBKGND message:
                    m.Result = (IntPtr)(0);
                    ReleaseDC(m.HWnd, hdc);
                    return;
                }
        }
        base.WndProc(ref m);
    }

        private void RefreshDataGridView()
    {
            IntPtr hdc = default(IntPtr);
            // Uses a client-area Graphics, and the finally block releases the HDC and disposes it
            // even if SendMessage throws.
            Graphics g = CreateGraphics();

            // Device Content.
            try
        {
            hdc = g.GetHdc();
            SendMessage(Handle, WM_PRINTCLIENT, hdc, IntPtr.Zero);
        }
        finally
        {
            g.ReleaseHdc(hdc);
            g.Dispose();
        }
    }

    /// <summary>
    /// The styles must be built before the property setters below run, because each setter pushes
    /// its field into the base. Column headers are fixed at 45 pixels because resizing is disabled.
    /// </summary>
    private void InitializeComponent() //Inicializado via codigo
    {
        // 
        // dataGridViewCellStyle1
        // 
        _dataGridViewCellStyle1 = new DataGridViewCellStyle();
        _dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
        _dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
        _dataGridViewCellStyle1.BackColor = ZentevikDataGridViewColors.HeaderColor;
        _dataGridViewCellStyle1.SelectionBackColor = GeneralColors.SelectedBackColor;
        _dataGridViewCellStyle1.SelectionForeColor = GeneralColors.SelectedForeColor;
        _dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        _dataGridViewCellStyle1.ForeColor = ZentevikDataGridViewColors.HeaderFontColor;
        // 
        // dataGridViewCellStyle2
        // 
        _dataGridViewCellStyle2 = new DataGridViewCellStyle();
        _dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
        _dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
        _dataGridViewCellStyle2.BackColor = ZentevikDataGridViewColors.DarkColor;
        _dataGridViewCellStyle2.SelectionBackColor = GeneralColors.SelectedBackColor;
        _dataGridViewCellStyle2.SelectionForeColor = GeneralColors.SelectedForeColor;
        _dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        _dataGridViewCellStyle2.ForeColor = ZentevikDataGridViewColors.TextColor;
        // 
        // dataGridViewCellStyle3
        // 
        _dataGridViewCellStyle3 = new DataGridViewCellStyle();
        _dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
        _dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
        _dataGridViewCellStyle3.BackColor = ZentevikDataGridViewColors.HeaderColor;
        _dataGridViewCellStyle3.SelectionBackColor = GeneralColors.SelectedBackColor;
        _dataGridViewCellStyle3.SelectionForeColor = GeneralColors.SelectedForeColor;
        _dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
        _dataGridViewCellStyle3.ForeColor = ZentevikDataGridViewColors.HeaderFontColor;
        AllowUserToAddRows = false;
        AllowUserToDeleteRows = false;
        MultiSelect = false;
        AllowUserToResizeRows = false;
        AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        ColumnHeadersHeight = 45;
        RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        RowTemplate.Height = 25;
        ColumnHeadersDefaultCellStyle = _dataGridViewCellStyle1;
        RowHeadersDefaultCellStyle = _dataGridViewCellStyle3;
        DefaultCellStyle = _dataGridViewCellStyle2;
        base.BackgroundColor = BackgroundColor;
        }

    }

}
