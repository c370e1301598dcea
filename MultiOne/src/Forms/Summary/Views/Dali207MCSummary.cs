/*
 * Shows a read-only summary of fast fade time and dimming curve settings for three channels, taken
 * from a feature view model. The constructor builds the controls, sets the group box title from
 * the feature's short name, then calls InitValues. InitValues copies view-model values into value
 * labels that sit beside caption labels in a two-column table. A dimming curve is written as a
 * name only when a helper check accepts it.
 */
namespace MultiOne.Forms.Summary.Views
{
    using System.Drawing;
    using System.Windows.Forms;

    using Utility;

    internal class Dali207MCSummary : SummaryBase
    {
        /// <summary>
        /// Typed view model that InitValues reads every displayed value from.
        /// </summary>
        private readonly FeatureDali207MC.Dali207MCViewModel _viewModel;

        private LordeMex.ZentevikGroupBox zentevikGroupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private LordeMex.ZentevikLabel zentevikLabel1;
        private LordeMex.ZentevikLabel zentevikLabel2;
        private LordeMex.ZentevikLabel FadeTime2PlaceHolder;
        private LordeMex.ZentevikLabel DimmingCurve2PlaceHolder;
        private LordeMex.ZentevikLabel zentevikLabel3;
        private LordeMex.ZentevikLabel zentevikLabel4;
        private LordeMex.ZentevikLabel FadeTime1PlaceHolder;
        private LordeMex.ZentevikLabel dimmingCurve1PlaceHolder;
        private LordeMex.ZentevikLabel zentevikLabel7;
        private LordeMex.ZentevikLabel ChannelNumberPlaceHolder;
        private LordeMex.ZentevikLabel zentevikLabel9;
        private LordeMex.ZentevikLabel zentevikLabel10;
        private LordeMex.ZentevikLabel zentevikLabel5;
        private LordeMex.ZentevikLabel zentevikLabel6;
        private LordeMex.ZentevikLabel zentevikLabel8;
        private LordeMex.ZentevikLabel FadeTime3PlaceHolder;
        private LordeMex.ZentevikLabel DimmingCurve3PlaceHolder;


        internal Dali207MCSummary(FeatureDali207MC.Dali207MCViewModel viewModel)
            : base(viewModel)
        {
            // Controls must exist before the title and InitValues use them, and _viewModel must be
            // set before InitValues reads it.
            this.InitializeComponent();
            this._viewModel = viewModel;
            this.ViewType = SummaryViewType.RowLayout;

            this.zentevikGroupBox1.Text = FeatureSet.Dali207MC.ShortName;

            this.InitValues();
        }


        protected sealed override void InitValues()
        {
            // The curve value is used as an index into this array: 0 shows Logarithmic and 1 shows
            // Linear.
            var dimmingCurveNames = new string[]
            {
                "Logarithmic",
                "Linear"
            };

            this.FadeTime1PlaceHolder.Text = this._viewModel.FastFadeTime.Value.ToString();
            // When the helper rejects the curve, the label keeps the text "placeHolder" set in
            // InitializeComponent.
            if (Dali207MCSummaryHelper.IsValidDimmingCurve(this._viewModel))
            {
                this.dimmingCurve1PlaceHolder.Text = dimmingCurveNames[this._viewModel.DimmingCurve.Value].ToString();
            }

            this.FadeTime2PlaceHolder.Text = this._viewModel.FastFadeTime2.Value.ToString();
            if (Dali207MCSummaryHelper.IsValidDimmingCurve2(this._viewModel))
            {
                this.DimmingCurve2PlaceHolder.Text = dimmingCurveNames[this._viewModel.DimmingCurve2.Value].ToString();
            }

            this.ChannelNumberPlaceHolder.Text = this._viewModel.Channel2.ToString();

            this.FadeTime3PlaceHolder.Text = this._viewModel.FastFadeTime3.Value.ToString();
            if (Dali207MCSummaryHelper.IsValidDimmingCurve3(this._viewModel))
            {
                this.DimmingCurve3PlaceHolder.Text = dimmingCurveNames[this._viewModel.DimmingCurve3.Value].ToString();
            }
            this.ChannelNumberPlaceHolder.Text = this._viewModel.Channel3.ToString();
        }


        /// <summary>
        /// Places captions in column 0 (130 px) and values in column 1 (79 px) of a ten-row table;
        /// rows 0, 3 and 6 hold only the channel headings.
        /// </summary>
        private void InitializeComponent()
        {
            this.zentevikGroupBox1 = new LordeMex.ZentevikGroupBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.zentevikLabel3 = new LordeMex.ZentevikLabel();
            this.zentevikLabel4 = new LordeMex.ZentevikLabel();
            this.FadeTime1PlaceHolder = new LordeMex.ZentevikLabel();
            this.dimmingCurve1PlaceHolder = new LordeMex.ZentevikLabel();
            this.zentevikLabel2 = new LordeMex.ZentevikLabel();
            this.DimmingCurve2PlaceHolder = new LordeMex.ZentevikLabel();
            this.zentevikLabel1 = new LordeMex.ZentevikLabel();
            this.FadeTime2PlaceHolder = new LordeMex.ZentevikLabel();
            this.zentevikLabel9 = new LordeMex.ZentevikLabel();
            this.zentevikLabel10 = new LordeMex.ZentevikLabel();
            this.zentevikLabel7 = new LordeMex.ZentevikLabel();
            this.ChannelNumberPlaceHolder = new LordeMex.ZentevikLabel();
            this.zentevikLabel5 = new LordeMex.ZentevikLabel();
            this.zentevikLabel6 = new LordeMex.ZentevikLabel();
            this.zentevikLabel8 = new LordeMex.ZentevikLabel();
            this.FadeTime3PlaceHolder = new LordeMex.ZentevikLabel();
            this.DimmingCurve3PlaceHolder = new LordeMex.ZentevikLabel();
            this.zentevikGroupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // zentevikGroupBox1
            // 
            this.zentevikGroupBox1.Controls.Add(this.tableLayoutPanel1);
            this.zentevikGroupBox1.Font = new Font("Verdana", 8F, FontStyle.Bold);
            this.zentevikGroupBox1.Location = new Point(3, 3);
            this.zentevikGroupBox1.Name = "zentevikGroupBox1";
            this.zentevikGroupBox1.Size = new Size(400, 205);
            this.zentevikGroupBox1.TabIndex = 1;
            this.zentevikGroupBox1.TabStop = false;
            this.zentevikGroupBox1.Text = "zentevikGroupBox1";
            this.zentevikGroupBox1.WidgetStatus = LordeMex.BorderStatus.Normal;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 79F));
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.FadeTime1PlaceHolder, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.dimmingCurve1PlaceHolder, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel2, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.DimmingCurve2PlaceHolder, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.FadeTime2PlaceHolder, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel9, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel10, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel5, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel6, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.zentevikLabel8, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.FadeTime3PlaceHolder, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.DimmingCurve3PlaceHolder, 1, 8);
            this.tableLayoutPanel1.Location = new Point(0, 19);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 21F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 21F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(434, 180);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // zentevikLabel3
            // 
            this.zentevikLabel3.AutoSize = true;
            this.zentevikLabel3.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel3.Font = new Font("Verdana", 8F);
            this.zentevikLabel3.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel3.Location = new Point(3, 20);
            this.zentevikLabel3.Name = "zentevikLabel3";
            this.zentevikLabel3.Size = new Size(96, 13);
            this.zentevikLabel3.TabIndex = 4;
            this.zentevikLabel3.Text = "Fast Fade Time:";
            this.zentevikLabel3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel4
            // 
            this.zentevikLabel4.AutoSize = true;
            this.zentevikLabel4.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel4.Font = new Font("Verdana", 8F);
            this.zentevikLabel4.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel4.Location = new Point(3, 40);
            this.zentevikLabel4.Name = "zentevikLabel4";
            this.zentevikLabel4.Size = new Size(102, 13);
            this.zentevikLabel4.TabIndex = 5;
            this.zentevikLabel4.Text = "Dimming Curve:";
            this.zentevikLabel4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FadeTime1PlaceHolder
            // 
            this.FadeTime1PlaceHolder.AutoSize = true;
            this.FadeTime1PlaceHolder.BackColor = Color.FromArgb(255, 255, 255);
            this.FadeTime1PlaceHolder.Font = new Font("Verdana", 8F);
            this.FadeTime1PlaceHolder.ForeColor = Color.FromArgb(75, 75, 75);
            this.FadeTime1PlaceHolder.Location = new Point(133, 20);
            this.FadeTime1PlaceHolder.Name = "FadeTime1PlaceHolder";
            this.FadeTime1PlaceHolder.Size = new Size(74, 13);
            this.FadeTime1PlaceHolder.TabIndex = 6;
            this.FadeTime1PlaceHolder.Text = "placeHolder";
            this.FadeTime1PlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dimmingCurve1PlaceHolder
            // 
            this.dimmingCurve1PlaceHolder.AutoSize = true;
            this.dimmingCurve1PlaceHolder.BackColor = Color.FromArgb(255, 255, 255);
            this.dimmingCurve1PlaceHolder.Font = new Font("Verdana", 8F);
            this.dimmingCurve1PlaceHolder.ForeColor = Color.FromArgb(75, 75, 75);
            this.dimmingCurve1PlaceHolder.Location = new Point(133, 40);
            this.dimmingCurve1PlaceHolder.Name = "dimmingCurve1PlaceHolder";
            this.dimmingCurve1PlaceHolder.Size = new Size(74, 13);
            this.dimmingCurve1PlaceHolder.TabIndex = 7;
            this.dimmingCurve1PlaceHolder.Text = "placeHolder";
            this.dimmingCurve1PlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel2
            // 
            this.zentevikLabel2.AutoSize = true;
            this.zentevikLabel2.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel2.Font = new Font("Verdana", 8F);
            this.zentevikLabel2.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel2.Location = new Point(3, 102);
            this.zentevikLabel2.Name = "zentevikLabel2";
            this.zentevikLabel2.Size = new Size(102, 13);
            this.zentevikLabel2.TabIndex = 1;
            this.zentevikLabel2.Text = "Dimming Curve:";
            this.zentevikLabel2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // DimmingCurve2PlaceHolder
            // 
            this.DimmingCurve2PlaceHolder.AutoSize = true;
            this.DimmingCurve2PlaceHolder.BackColor = Color.FromArgb(255, 255, 255);
            this.DimmingCurve2PlaceHolder.Font = new Font("Verdana", 8F);
            this.DimmingCurve2PlaceHolder.ForeColor = Color.FromArgb(75, 75, 75);
            this.DimmingCurve2PlaceHolder.Location = new Point(133, 102);
            this.DimmingCurve2PlaceHolder.Name = "DimmingCurve2PlaceHolder";
            this.DimmingCurve2PlaceHolder.Size = new Size(74, 13);
            this.DimmingCurve2PlaceHolder.TabIndex = 3;
            this.DimmingCurve2PlaceHolder.Text = "placeHolder";
            this.DimmingCurve2PlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel1
            // 
            this.zentevikLabel1.AutoSize = true;
            this.zentevikLabel1.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel1.Font = new Font("Verdana", 8F);
            this.zentevikLabel1.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel1.Location = new Point(3, 81);
            this.zentevikLabel1.Name = "zentevikLabel1";
            this.zentevikLabel1.Size = new Size(96, 13);
            this.zentevikLabel1.TabIndex = 0;
            this.zentevikLabel1.Text = "Fast Fade Time:";
            this.zentevikLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FadeTime2PlaceHolder
            // 
            this.FadeTime2PlaceHolder.AutoSize = true;
            this.FadeTime2PlaceHolder.BackColor = Color.FromArgb(255, 255, 255);
            this.FadeTime2PlaceHolder.Font = new Font("Verdana", 8F);
            this.FadeTime2PlaceHolder.ForeColor = Color.FromArgb(75, 75, 75);
            this.FadeTime2PlaceHolder.Location = new Point(133, 81);
            this.FadeTime2PlaceHolder.Name = "FadeTime2PlaceHolder";
            this.FadeTime2PlaceHolder.Size = new Size(74, 13);
            this.FadeTime2PlaceHolder.TabIndex = 2;
            this.FadeTime2PlaceHolder.Text = "placeHolder";
            this.FadeTime2PlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel9
            // 
            this.zentevikLabel9.AutoSize = true;
            this.zentevikLabel9.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel9.Font = new Font("Verdana", 8F);
            this.zentevikLabel9.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel9.Location = new Point(3, 0);
            this.zentevikLabel9.Name = "zentevikLabel9";
            this.zentevikLabel9.Size = new Size(70, 13);
            this.zentevikLabel9.TabIndex = 10;
            this.zentevikLabel9.Text = "Channel 1:";
            this.zentevikLabel9.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel10
            // 
            this.zentevikLabel10.AutoSize = true;
            this.zentevikLabel10.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel10.Font = new Font("Verdana", 8F);
            this.zentevikLabel10.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel10.Location = new Point(3, 60);
            this.zentevikLabel10.Name = "zentevikLabel10";
            this.zentevikLabel10.Size = new Size(70, 13);
            this.zentevikLabel10.TabIndex = 11;
            this.zentevikLabel10.Text = "Channel 2:";
            this.zentevikLabel10.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel7
            // 
            this.zentevikLabel7.AutoSize = true;
            this.zentevikLabel7.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel7.Font = new Font("Verdana", 8F);
            this.zentevikLabel7.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel7.Location = new Point(3, 20);
            this.zentevikLabel7.Name = "zentevikLabel7";
            this.zentevikLabel7.Size = new Size(167, 13);
            this.zentevikLabel7.TabIndex = 8;
            this.zentevikLabel7.Text = "Number of active Channels:";
            this.zentevikLabel7.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ChannelNumberPlaceHolder
            // 
            this.ChannelNumberPlaceHolder.AutoSize = true;
            this.ChannelNumberPlaceHolder.BackColor = Color.FromArgb(255, 255, 255);
            this.ChannelNumberPlaceHolder.Font = new Font("Verdana", 8F);
            this.ChannelNumberPlaceHolder.ForeColor = Color.FromArgb(75, 75, 75);
            this.ChannelNumberPlaceHolder.Location = new Point(188, 20);
            this.ChannelNumberPlaceHolder.Name = "ChannelNumberPlaceHolder";
            this.ChannelNumberPlaceHolder.Size = new Size(74, 13);
            this.ChannelNumberPlaceHolder.TabIndex = 9;
            this.ChannelNumberPlaceHolder.Text = "placeHolder";
            this.ChannelNumberPlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel5
            // 
            this.zentevikLabel5.AutoSize = true;
            this.zentevikLabel5.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel5.Font = new Font("Verdana", 8F);
            this.zentevikLabel5.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel5.Location = new Point(3, 122);
            this.zentevikLabel5.Name = "zentevikLabel5";
            this.zentevikLabel5.Size = new Size(70, 13);
            this.zentevikLabel5.TabIndex = 12;
            this.zentevikLabel5.Text = "Channel 3:";
            this.zentevikLabel5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel6
            // 
            this.zentevikLabel6.AutoSize = true;
            this.zentevikLabel6.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel6.Font = new Font("Verdana", 8F);
            this.zentevikLabel6.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel6.Location = new Point(3, 142);
            this.zentevikLabel6.Name = "zentevikLabel6";
            this.zentevikLabel6.Size = new Size(96, 13);
            this.zentevikLabel6.TabIndex = 13;
            this.zentevikLabel6.Text = "Fast Fade Time:";
            this.zentevikLabel6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // zentevikLabel8
            // 
            this.zentevikLabel8.AutoSize = true;
            this.zentevikLabel8.BackColor = Color.FromArgb(255, 255, 255);
            this.zentevikLabel8.Font = new Font("Verdana", 8F);
            this.zentevikLabel8.ForeColor = Color.FromArgb(75, 75, 75);
            this.zentevikLabel8.Location = new Point(3, 162);
            this.zentevikLabel8.Name = "zentevikLabel8";
            this.zentevikLabel8.Size = new Size(102, 13);
            this.zentevikLabel8.TabIndex = 14;
            this.zentevikLabel8.Text = "Dimming Curve:";
            this.zentevikLabel8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FadeTime3PlaceHolder
            // 
            this.FadeTime3PlaceHolder.AutoSize = true;
            this.FadeTime3PlaceHolder.BackColor = Color.FromArgb(255, 255, 255);
            this.FadeTime3PlaceHolder.Font = new Font("Verdana", 8F);
            this.FadeTime3PlaceHolder.ForeColor = Color.FromArgb(75, 75, 75);
            this.FadeTime3PlaceHolder.Location = new Point(133, 142);
            this.FadeTime3PlaceHolder.Name = "FadeTime3PlaceHolder";
            this.FadeTime3PlaceHolder.Size = new Size(74, 13);
            this.FadeTime3PlaceHolder.TabIndex = 15;
            this.FadeTime3PlaceHolder.Text = "placeHolder";
            this.FadeTime3PlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // DimmingCurve3PlaceHolder
            // 
            this.DimmingCurve3PlaceHolder.AutoSize = true;
            this.DimmingCurve3PlaceHolder.BackColor = Color.FromArgb(255, 255, 255);
            this.DimmingCurve3PlaceHolder.Font = new Font("Verdana", 8F);
            this.DimmingCurve3PlaceHolder.ForeColor = Color.FromArgb(75, 75, 75);
            this.DimmingCurve3PlaceHolder.Location = new Point(133, 162);
            this.DimmingCurve3PlaceHolder.Name = "DimmingCurve3PlaceHolder";
            this.DimmingCurve3PlaceHolder.Size = new Size(74, 13);
            this.DimmingCurve3PlaceHolder.TabIndex = 16;
            this.DimmingCurve3PlaceHolder.Text = "placeHolder";
            this.DimmingCurve3PlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // Dali207MCSummary
            // 
            this.Controls.Add(this.zentevikGroupBox1);
            this.Name = "Dali207MCSummary";
            this.Size = new Size(412, 210);
            this.zentevikGroupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
