using System.Drawing;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        private void InitializeComponent()
        {
            this.tlpCctMultiChannel = new TableLayoutPanel();
            this.lblCctCurveValueTitle = new ZentevikLabel();
            this.lblCctValueTitle = new ZentevikLabel();
            this.lblColdEfficacyTitle = new ZentevikLabel();
            this.lblColdPercentageTitle = new ZentevikLabel();
            this.lblMaxCctValueTitle = new ZentevikLabel();
            this.lblMinCct = new ZentevikLabel();
            this.lblNumberOfCurvesTitle = new ZentevikLabel();
            this.lblWarmEfficacyTitle = new ZentevikLabel();
            this.lblWarmPercentageTitle = new ZentevikLabel();
            this.nudCctCurveValue01 = new ZentevikNumericUpDown();
            this.nudCctCurveValue02 = new ZentevikNumericUpDown();
            this.nudCctCurveValue03 = new ZentevikNumericUpDown();
            this.nudCctCurveValue04 = new ZentevikNumericUpDown();
            this.nudCctCurveValue05 = new ZentevikNumericUpDown();
            this.nudCctCurveValue06 = new ZentevikNumericUpDown();
            this.nudCctCurveValue07 = new ZentevikNumericUpDown();
            this.nudCctCurveValue08 = new ZentevikNumericUpDown();
            this.nudCctCurveValue09 = new ZentevikNumericUpDown();
            this.nudCctCurveValue10 = new ZentevikNumericUpDown();
            this.nudCctCurveValue11 = new ZentevikNumericUpDown();
            this.nudCctCurveValue12 = new ZentevikNumericUpDown();
            this.nudCctCurveValue13 = new ZentevikNumericUpDown();
            this.nudCctCurveValue14 = new ZentevikNumericUpDown();
            this.nudCctCurveValue15 = new ZentevikNumericUpDown();
            this.nudCctCurveValue16 = new ZentevikNumericUpDown();
            this.nudCctCurveValue17 = new ZentevikNumericUpDown();
            this.nudCctCurveValue18 = new ZentevikNumericUpDown();
            this.nudCctCurveValue19 = new ZentevikNumericUpDown();
            this.nudCctCurveValue20 = new ZentevikNumericUpDown();
            this.nudCctCurveValue21 = new ZentevikNumericUpDown();
            this.nudCctCurveValue22 = new ZentevikNumericUpDown();
            this.nudCctCurveValue23 = new ZentevikNumericUpDown();
            this.nudCctCurveValue24 = new ZentevikNumericUpDown();
            this.nudCctCurveValue25 = new ZentevikNumericUpDown();
            this.nudCctCurveValue26 = new ZentevikNumericUpDown();
            this.nudCctCurveValue27 = new ZentevikNumericUpDown();
            this.nudCctCurveValue28 = new ZentevikNumericUpDown();
            this.nudCctCurveValue29 = new ZentevikNumericUpDown();
            this.nudCctCurveValue30 = new ZentevikNumericUpDown();
            this.nudColdValue01 = new ZentevikNumericUpDown();
            this.nudColdValue02 = new ZentevikNumericUpDown();
            this.nudColdValue03 = new ZentevikNumericUpDown();
            this.nudColdValue04 = new ZentevikNumericUpDown();
            this.nudColdValue05 = new ZentevikNumericUpDown();
            this.nudColdValue06 = new ZentevikNumericUpDown();
            this.nudColdValue07 = new ZentevikNumericUpDown();
            this.nudColdValue08 = new ZentevikNumericUpDown();
            this.nudColdValue09 = new ZentevikNumericUpDown();
            this.nudColdValue10 = new ZentevikNumericUpDown();
            this.nudColdValue11 = new ZentevikNumericUpDown();
            this.nudColdValue12 = new ZentevikNumericUpDown();
            this.nudColdValue13 = new ZentevikNumericUpDown();
            this.nudColdValue14 = new ZentevikNumericUpDown();
            this.nudColdValue15 = new ZentevikNumericUpDown();
            this.nudColdValue16 = new ZentevikNumericUpDown();
            this.nudColdValue17 = new ZentevikNumericUpDown();
            this.nudColdValue18 = new ZentevikNumericUpDown();
            this.nudColdValue19 = new ZentevikNumericUpDown();
            this.nudColdValue20 = new ZentevikNumericUpDown();
            this.nudColdValue21 = new ZentevikNumericUpDown();
            this.nudColdValue22 = new ZentevikNumericUpDown();
            this.nudColdValue23 = new ZentevikNumericUpDown();
            this.nudColdValue24 = new ZentevikNumericUpDown();
            this.nudColdValue25 = new ZentevikNumericUpDown();
            this.nudColdValue26 = new ZentevikNumericUpDown();
            this.nudColdValue27 = new ZentevikNumericUpDown();
            this.nudColdValue28 = new ZentevikNumericUpDown();
            this.nudColdValue29 = new ZentevikNumericUpDown();
            this.nudColdValue30 = new ZentevikNumericUpDown();
            this.nudNumberOfCurves = new ZentevikNumericUpDown();
            this.nudWarmValue01 = new ZentevikNumericUpDown();
            this.nudWarmValue02 = new ZentevikNumericUpDown();
            this.nudWarmValue03 = new ZentevikNumericUpDown();
            this.nudWarmValue04 = new ZentevikNumericUpDown();
            this.nudWarmValue05 = new ZentevikNumericUpDown();
            this.nudWarmValue06 = new ZentevikNumericUpDown();
            this.nudWarmValue07 = new ZentevikNumericUpDown();
            this.nudWarmValue08 = new ZentevikNumericUpDown();
            this.nudWarmValue09 = new ZentevikNumericUpDown();
            this.nudWarmValue10 = new ZentevikNumericUpDown();
            this.nudWarmValue11 = new ZentevikNumericUpDown();
            this.nudWarmValue12 = new ZentevikNumericUpDown();
            this.nudWarmValue13 = new ZentevikNumericUpDown();
            this.nudWarmValue14 = new ZentevikNumericUpDown();
            this.nudWarmValue15 = new ZentevikNumericUpDown();
            this.nudWarmValue16 = new ZentevikNumericUpDown();
            this.nudWarmValue17 = new ZentevikNumericUpDown();
            this.nudWarmValue18 = new ZentevikNumericUpDown();
            this.nudWarmValue19 = new ZentevikNumericUpDown();
            this.nudWarmValue20 = new ZentevikNumericUpDown();
            this.nudWarmValue21 = new ZentevikNumericUpDown();
            this.nudWarmValue22 = new ZentevikNumericUpDown();
            this.nudWarmValue23 = new ZentevikNumericUpDown();
            this.nudWarmValue24 = new ZentevikNumericUpDown();
            this.nudWarmValue25 = new ZentevikNumericUpDown();
            this.nudWarmValue26 = new ZentevikNumericUpDown();
            this.nudWarmValue27 = new ZentevikNumericUpDown();
            this.nudWarmValue28 = new ZentevikNumericUpDown();
            this.nudWarmValue29 = new ZentevikNumericUpDown();
            this.nudWarmValue30 = new ZentevikNumericUpDown();
            this.sldCctValue = new ZentevikSlider();
            this.sldColdEfficacy = new ZentevikSlider();
            this.sldMaxCctValue = new ZentevikSlider();
            this.sldMinCctValue = new ZentevikSlider();
            this.sldWarmEfficacy = new ZentevikSlider();
            this.pnlNeededForScrollBar = new Panel();
            this.lblMinCctValueTitle = new ZentevikLabel();
            this.tlpCctMultiChannel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue01).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue02).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue03).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue04).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue05).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue06).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue07).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue08).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue09).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue10).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue11).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue12).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue13).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue14).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue15).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue16).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue17).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue18).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue19).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue20).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue21).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue22).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue23).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue24).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue25).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue26).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue27).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue28).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue29).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue30).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue01).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue02).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue03).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue04).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue05).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue06).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue07).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue08).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue09).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue10).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue11).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue12).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue13).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue14).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue15).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue16).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue17).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue18).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue19).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue20).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue21).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue22).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue23).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue24).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue25).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue26).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue27).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue28).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue29).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue30).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudNumberOfCurves).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue01).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue02).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue03).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue04).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue05).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue06).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue07).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue08).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue09).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue10).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue11).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue12).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue13).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue14).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue15).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue16).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue17).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue18).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue19).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue20).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue21).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue22).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue23).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue24).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue25).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue26).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue27).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue28).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue29).BeginInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue30).BeginInit();
            this.pnlNeededForScrollBar.SuspendLayout();
            this.SuspendLayout();

            this.tlpCctMultiChannel.AutoSize = false;
            this.tlpCctMultiChannel.ColumnCount = 11;
            this.tlpCctMultiChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tlpCctMultiChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tlpCctMultiChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tlpCctMultiChannel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpCctMultiChannel.Controls.Add((Control)this.lblCctCurveValueTitle, 2, 15);
            this.tlpCctMultiChannel.Controls.Add((Control)this.lblCctValueTitle, 2, 10);
            this.tlpCctMultiChannel.Controls.Add((Control)this.lblColdEfficacyTitle, 2, 1);
            this.tlpCctMultiChannel.Controls.Add((Control)this.lblColdPercentageTitle, 3, 15);
            this.tlpCctMultiChannel.Controls.Add((Control)this.lblMaxCctValueTitle, 2, 3);
            this.tlpCctMultiChannel.Controls.Add((Control)this.lblMinCct, 2, 0);
            this.tlpCctMultiChannel.Controls.Add((Control)this.lblNumberOfCurvesTitle, 2, 13);
            this.tlpCctMultiChannel.Controls.Add((Control)this.lblWarmEfficacyTitle, 2, 11);
            this.tlpCctMultiChannel.Controls.Add((Control)this.lblWarmPercentageTitle, 0, 15);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue01, 2, 16);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue02, 2, 17);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue03, 2, 18);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue04, 2, 87);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue05, 2, 69);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue06, 2, 66);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue07, 2, 5);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue08, 2, 78);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue09, 2, 79);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue10, 2, 230);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue11, 2, 21);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue12, 2, 76);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue13, 2, 165);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue14, 2, 98);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue15, 2, 89);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue16, 2, 27);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue17, 2, 186);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue18, 2, 73);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue19, 2, 130);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue20, 2, 83);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue21, 2, 24);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue22, 2, 185);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue23, 2, 4);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue24, 2, 154);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue25, 2, 184);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue26, 2, 119);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue27, 2, 91);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue28, 2, 94);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue29, 2, 125);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudCctCurveValue30, 2, 126);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue01, 3, 16);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue02, 3, 17);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue03, 3, 18);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue04, 3, 87);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue05, 3, 69);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue06, 3, 66);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue07, 3, 5);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue08, 3, 78);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue09, 3, 79);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue10, 3, 230);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue11, 3, 21);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue12, 3, 76);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue13, 3, 165);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue14, 3, 98);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue15, 3, 89);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue16, 3, 27);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue17, 3, 186);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue18, 3, 73);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue19, 3, 130);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue20, 3, 83);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue21, 3, 24);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue22, 3, 185);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue23, 3, 4);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue24, 3, 154);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue25, 3, 184);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue26, 3, 119);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue27, 3, 91);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue28, 3, 94);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue29, 3, 125);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudColdValue30, 3, 126);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudNumberOfCurves, 0, 13);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue01, 0, 16);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue02, 0, 17);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue03, 0, 18);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue04, 0, 87);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue05, 0, 69);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue06, 0, 66);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue07, 0, 5);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue08, 0, 78);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue09, 0, 79);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue10, 0, 230);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue11, 0, 21);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue12, 0, 76);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue13, 0, 165);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue14, 0, 98);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue15, 0, 89);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue16, 0, 27);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue17, 0, 186);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue18, 0, 73);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue19, 0, 130);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue20, 0, 83);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue21, 0, 24);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue22, 0, 185);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue23, 0, 4);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue24, 0, 154);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue25, 0, 184);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue26, 0, 119);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue27, 0, 91);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue28, 0, 94);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue29, 0, 125);
            this.tlpCctMultiChannel.Controls.Add((Control)this.nudWarmValue30, 0, 126);
            this.tlpCctMultiChannel.Controls.Add((Control)this.sldCctValue, 0, 10);
            this.tlpCctMultiChannel.Controls.Add((Control)this.sldColdEfficacy, 0, 1);
            this.tlpCctMultiChannel.Controls.Add((Control)this.sldMaxCctValue, 0, 3);
            this.tlpCctMultiChannel.Controls.Add((Control)this.sldMinCctValue, 0, 0);
            this.tlpCctMultiChannel.Controls.Add((Control)this.sldWarmEfficacy, 0, 11);
            this.tlpCctMultiChannel.Dock = DockStyle.Fill;
            this.tlpCctMultiChannel.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            this.tlpCctMultiChannel.Location = new System.Drawing.Point(2, 2);
            this.tlpCctMultiChannel.Margin = new Padding(14, 13, 14, 13);
            this.tlpCctMultiChannel.Name = "tlpCctMultiChannel";
            this.tlpCctMultiChannel.RowCount = 86;
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 115F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 115F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 115F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 115F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 115F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 116F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 115F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 116F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Absolute, 12F));
            this.tlpCctMultiChannel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpCctMultiChannel.Size = new System.Drawing.Size(332, 333);
            this.tlpCctMultiChannel.TabIndex = 0;

            // 
            // lblCctCurveValueTitle
            // 
            this.lblCctCurveValueTitle.AutoSize = false;
            this.lblCctCurveValueTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCctCurveValueTitle.Dock = DockStyle.Fill;
            this.lblCctCurveValueTitle.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblCctCurveValueTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCctCurveValueTitle.Location = new System.Drawing.Point(14, 334);
            this.lblCctCurveValueTitle.Margin = new Padding(14, 2, 14, 2);
            this.lblCctCurveValueTitle.Name = "lblCctCurveValueTitle";
            this.lblCctCurveValueTitle.Size = new System.Drawing.Size(335, 53);
            this.lblCctCurveValueTitle.TabIndex = 40;
            this.lblCctCurveValueTitle.Text = "CCT";
            this.lblCctCurveValueTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // lblCctValueTitle
            // 
            this.lblCctValueTitle.AutoSize = false;
            this.lblCctValueTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblCctValueTitle.Dock = DockStyle.Fill;
            this.lblCctValueTitle.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblCctValueTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblCctValueTitle.Location = new System.Drawing.Point(17, 336);
            this.lblCctValueTitle.Margin = new Padding(17, 16, 17, 16);
            this.lblCctValueTitle.Name = "lblCctValueTitle";
            this.lblCctValueTitle.Size = new System.Drawing.Size(337, 232);
            this.lblCctValueTitle.TabIndex = 12;
            this.lblCctValueTitle.Text = "CCT";
            this.lblCctValueTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblColdEfficacyTitle
            // 
            this.lblColdEfficacyTitle.AutoSize = false;
            this.lblColdEfficacyTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblColdEfficacyTitle.Dock = DockStyle.Fill;
            this.lblColdEfficacyTitle.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblColdEfficacyTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblColdEfficacyTitle.Location = new System.Drawing.Point(17, 302);
            this.lblColdEfficacyTitle.Margin = new Padding(17, 16, 17, 16);
            this.lblColdEfficacyTitle.Name = "lblColdEfficacyTitle";
            this.lblColdEfficacyTitle.Size = new System.Drawing.Size(337, 232);
            this.lblColdEfficacyTitle.TabIndex = 14;
            this.lblColdEfficacyTitle.Text = "Cool White Efficacy (Lm/W)";
            this.lblColdEfficacyTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblColdPercentageTitle
            // 
            this.lblColdPercentageTitle.AutoSize = false;
            this.lblColdPercentageTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblColdPercentageTitle.Dock = DockStyle.Fill;
            this.lblColdPercentageTitle.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblColdPercentageTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblColdPercentageTitle.Location = new System.Drawing.Point(338, 334);
            this.lblColdPercentageTitle.Margin = new Padding(14, 2, 14, 2);
            this.lblColdPercentageTitle.Name = "lblColdPercentageTitle";
            this.lblColdPercentageTitle.Size = new System.Drawing.Size(335, 53);
            this.lblColdPercentageTitle.TabIndex = 304;
            this.lblColdPercentageTitle.Text = "Cool White";
            this.lblColdPercentageTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // lblMaxCctValueTitle
            // 
            this.lblMaxCctValueTitle.AutoSize = false;
            this.lblMaxCctValueTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblMaxCctValueTitle.Dock = DockStyle.Fill;
            this.lblMaxCctValueTitle.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblMaxCctValueTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblMaxCctValueTitle.Location = new System.Drawing.Point(17, 339);
            this.lblMaxCctValueTitle.Margin = new Padding(17, 16, 17, 16);
            this.lblMaxCctValueTitle.Name = "lblMaxCctValueTitle";
            this.lblMaxCctValueTitle.Size = new System.Drawing.Size(337, 232);
            this.lblMaxCctValueTitle.TabIndex = 11;
            this.lblMaxCctValueTitle.Text = "Max CCT Value";
            this.lblMaxCctValueTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblMinCct
            // 
            this.lblMinCct.AutoSize = false;
            this.lblMinCct.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblMinCct.Dock = DockStyle.Fill;
            this.lblMinCct.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblMinCct.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblMinCct.Location = new System.Drawing.Point(17, 184);
            this.lblMinCct.Margin = new Padding(17, 16, 17, 16);
            this.lblMinCct.Name = "lblMinCct";
            this.lblMinCct.Size = new System.Drawing.Size(337, 232);
            this.lblMinCct.TabIndex = 66;
            this.lblMinCct.Text = "Min Cool White";
            this.lblMinCct.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblNumberOfCurvesTitle
            // 
            this.lblNumberOfCurvesTitle.AutoSize = false;
            this.lblNumberOfCurvesTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblNumberOfCurvesTitle.Dock = DockStyle.Fill;
            this.lblNumberOfCurvesTitle.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblNumberOfCurvesTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblNumberOfCurvesTitle.Location = new System.Drawing.Point(14, 340);
            this.lblNumberOfCurvesTitle.Margin = new Padding(14, 2, 14, 2);
            this.lblNumberOfCurvesTitle.Name = "lblNumberOfCurvesTitle";
            this.lblNumberOfCurvesTitle.Size = new System.Drawing.Size(335, 96);
            this.lblNumberOfCurvesTitle.TabIndex = 24;
            this.lblNumberOfCurvesTitle.Text = "No. of Curves";
            this.lblNumberOfCurvesTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblWarmEfficacyTitle
            // 
            this.lblWarmEfficacyTitle.AutoSize = false;
            this.lblWarmEfficacyTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblWarmEfficacyTitle.Dock = DockStyle.Fill;
            this.lblWarmEfficacyTitle.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblWarmEfficacyTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblWarmEfficacyTitle.Location = new System.Drawing.Point(17, 341);
            this.lblWarmEfficacyTitle.Margin = new Padding(17, 16, 17, 16);
            this.lblWarmEfficacyTitle.Name = "lblWarmEfficacyTitle";
            this.lblWarmEfficacyTitle.Size = new System.Drawing.Size(337, 232);
            this.lblWarmEfficacyTitle.TabIndex = 13;
            this.lblWarmEfficacyTitle.Text = "Warm White Efficacy (Lm/W)";
            this.lblWarmEfficacyTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // lblWarmPercentageTitle
            // 
            this.lblWarmPercentageTitle.AutoSize = false;
            this.lblWarmPercentageTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.lblWarmPercentageTitle.Dock = DockStyle.Fill;
            this.lblWarmPercentageTitle.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblWarmPercentageTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblWarmPercentageTitle.Location = new System.Drawing.Point(342, 334);
            this.lblWarmPercentageTitle.Margin = new Padding(14, 2, 14, 2);
            this.lblWarmPercentageTitle.Name = "lblWarmPercentageTitle";
            this.lblWarmPercentageTitle.Size = new System.Drawing.Size(335, 53);
            this.lblWarmPercentageTitle.TabIndex = 41;
            this.lblWarmPercentageTitle.Text = "Warm White";
            this.lblWarmPercentageTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // nudCctCurveValue01
            // 
            this.nudCctCurveValue01.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue01.Dock = DockStyle.Fill;
            this.nudCctCurveValue01.Location = new System.Drawing.Point(14, 343);
            this.nudCctCurveValue01.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue01.Name = "nudCctCurveValue01";
            this.nudCctCurveValue01.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue01.TabIndex = 12;
            this.nudCctCurveValue01.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue01.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue02
            // 
            this.nudCctCurveValue02.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue02.Dock = DockStyle.Fill;
            this.nudCctCurveValue02.Location = new System.Drawing.Point(14, 344);
            this.nudCctCurveValue02.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue02.Name = "nudCctCurveValue02";
            this.nudCctCurveValue02.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue02.TabIndex = 15;
            this.nudCctCurveValue02.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue02.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue03
            // 
            this.nudCctCurveValue03.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue03.Dock = DockStyle.Fill;
            this.nudCctCurveValue03.Location = new System.Drawing.Point(14, 345);
            this.nudCctCurveValue03.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue03.Name = "nudCctCurveValue03";
            this.nudCctCurveValue03.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue03.TabIndex = 18;
            this.nudCctCurveValue03.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue03.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue04
            // 
            this.nudCctCurveValue04.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue04.Dock = DockStyle.Fill;
            this.nudCctCurveValue04.Location = new System.Drawing.Point(14, 346);
            this.nudCctCurveValue04.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue04.Name = "nudCctCurveValue04";
            this.nudCctCurveValue04.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue04.TabIndex = 66;
            this.nudCctCurveValue04.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue04.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue05
            // 
            this.nudCctCurveValue05.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue05.Dock = DockStyle.Fill;
            this.nudCctCurveValue05.Location = new System.Drawing.Point(14, 347);
            this.nudCctCurveValue05.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue05.Name = "nudCctCurveValue05";
            this.nudCctCurveValue05.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue05.TabIndex = 79;
            this.nudCctCurveValue05.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue05.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue06
            // 
            this.nudCctCurveValue06.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue06.Dock = DockStyle.Fill;
            this.nudCctCurveValue06.Location = new System.Drawing.Point(14, 348);
            this.nudCctCurveValue06.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue06.Name = "nudCctCurveValue06";
            this.nudCctCurveValue06.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue06.TabIndex = 76;
            this.nudCctCurveValue06.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue06.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue07
            // 
            this.nudCctCurveValue07.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue07.Dock = DockStyle.Fill;
            this.nudCctCurveValue07.Location = new System.Drawing.Point(14, 349);
            this.nudCctCurveValue07.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue07.Name = "nudCctCurveValue07";
            this.nudCctCurveValue07.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue07.TabIndex = 89;
            this.nudCctCurveValue07.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue07.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue08
            // 
            this.nudCctCurveValue08.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue08.Dock = DockStyle.Fill;
            this.nudCctCurveValue08.Location = new System.Drawing.Point(14, 350);
            this.nudCctCurveValue08.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue08.Name = "nudCctCurveValue08";
            this.nudCctCurveValue08.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue08.TabIndex = 73;
            this.nudCctCurveValue08.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue08.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue09
            // 
            this.nudCctCurveValue09.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue09.Dock = DockStyle.Fill;
            this.nudCctCurveValue09.Location = new System.Drawing.Point(14, 351);
            this.nudCctCurveValue09.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue09.Name = "nudCctCurveValue09";
            this.nudCctCurveValue09.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue09.TabIndex = 24;
            this.nudCctCurveValue09.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue09.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue10
            // 
            this.nudCctCurveValue10.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue10.Dock = DockStyle.Fill;
            this.nudCctCurveValue10.Location = new System.Drawing.Point(14, 352);
            this.nudCctCurveValue10.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue10.Name = "nudCctCurveValue10";
            this.nudCctCurveValue10.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue10.TabIndex = 154;
            this.nudCctCurveValue10.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue10.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue11
            // 
            this.nudCctCurveValue11.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue11.Dock = DockStyle.Fill;
            this.nudCctCurveValue11.Location = new System.Drawing.Point(14, 353);
            this.nudCctCurveValue11.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue11.Name = "nudCctCurveValue11";
            this.nudCctCurveValue11.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue11.TabIndex = 96;
            this.nudCctCurveValue11.Visible = false;
            this.nudCctCurveValue11.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue11.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue12
            // 
            this.nudCctCurveValue12.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue12.Dock = DockStyle.Fill;
            this.nudCctCurveValue12.Location = new System.Drawing.Point(14, 354);
            this.nudCctCurveValue12.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue12.Name = "nudCctCurveValue12";
            this.nudCctCurveValue12.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue12.TabIndex = 126;
            this.nudCctCurveValue12.Visible = false;
            this.nudCctCurveValue12.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue12.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue13
            // 
            this.nudCctCurveValue13.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue13.Dock = DockStyle.Fill;
            this.nudCctCurveValue13.Location = new System.Drawing.Point(14, 355);
            this.nudCctCurveValue13.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue13.Name = "nudCctCurveValue13";
            this.nudCctCurveValue13.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue13.TabIndex = 93;
            this.nudCctCurveValue13.Visible = false;
            this.nudCctCurveValue13.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue13.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue14
            // 
            this.nudCctCurveValue14.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue14.Dock = DockStyle.Fill;
            this.nudCctCurveValue14.Location = new System.Drawing.Point(14, 356);
            this.nudCctCurveValue14.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue14.Name = "nudCctCurveValue14";
            this.nudCctCurveValue14.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue14.TabIndex = 104;
            this.nudCctCurveValue14.Visible = false;
            this.nudCctCurveValue14.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue14.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue15
            // 
            this.nudCctCurveValue15.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue15.Dock = DockStyle.Fill;
            this.nudCctCurveValue15.Location = new System.Drawing.Point(14, 357);
            this.nudCctCurveValue15.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue15.Name = "nudCctCurveValue15";
            this.nudCctCurveValue15.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue15.TabIndex = 45;
            this.nudCctCurveValue15.Visible = false;
            this.nudCctCurveValue15.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue15.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue16
            // 
            this.nudCctCurveValue16.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue16.Dock = DockStyle.Fill;
            this.nudCctCurveValue16.Location = new System.Drawing.Point(14, 358);
            this.nudCctCurveValue16.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue16.Name = "nudCctCurveValue16";
            this.nudCctCurveValue16.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue16.TabIndex = 40;
            this.nudCctCurveValue16.Visible = false;
            this.nudCctCurveValue16.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue16.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue17
            // 
            this.nudCctCurveValue17.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue17.Dock = DockStyle.Fill;
            this.nudCctCurveValue17.Location = new System.Drawing.Point(14, 359);
            this.nudCctCurveValue17.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue17.Name = "nudCctCurveValue17";
            this.nudCctCurveValue17.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue17.TabIndex = 108;
            this.nudCctCurveValue17.Visible = false;
            this.nudCctCurveValue17.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue17.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue18
            // 
            this.nudCctCurveValue18.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue18.Dock = DockStyle.Fill;
            this.nudCctCurveValue18.Location = new System.Drawing.Point(14, 360);
            this.nudCctCurveValue18.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue18.Name = "nudCctCurveValue18";
            this.nudCctCurveValue18.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue18.TabIndex = 182;
            this.nudCctCurveValue18.Visible = false;
            this.nudCctCurveValue18.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue18.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue19
            // 
            this.nudCctCurveValue19.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue19.Dock = DockStyle.Fill;
            this.nudCctCurveValue19.Location = new System.Drawing.Point(14, 361);
            this.nudCctCurveValue19.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue19.Name = "nudCctCurveValue19";
            this.nudCctCurveValue19.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue19.TabIndex = 53;
            this.nudCctCurveValue19.Visible = false;
            this.nudCctCurveValue19.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue19.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue20
            // 
            this.nudCctCurveValue20.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue20.Dock = DockStyle.Fill;
            this.nudCctCurveValue20.Location = new System.Drawing.Point(14, 362);
            this.nudCctCurveValue20.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue20.Name = "nudCctCurveValue20";
            this.nudCctCurveValue20.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue20.TabIndex = 157;
            this.nudCctCurveValue20.Visible = false;
            this.nudCctCurveValue20.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue20.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue21
            // 
            this.nudCctCurveValue21.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue21.Dock = DockStyle.Fill;
            this.nudCctCurveValue21.Location = new System.Drawing.Point(14, 363);
            this.nudCctCurveValue21.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue21.Name = "nudCctCurveValue21";
            this.nudCctCurveValue21.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue21.TabIndex = 246;
            this.nudCctCurveValue21.Visible = false;
            this.nudCctCurveValue21.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue21.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue22
            // 
            this.nudCctCurveValue22.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue22.Dock = DockStyle.Fill;
            this.nudCctCurveValue22.Location = new System.Drawing.Point(14, 364);
            this.nudCctCurveValue22.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue22.Name = "nudCctCurveValue22";
            this.nudCctCurveValue22.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue22.TabIndex = 43;
            this.nudCctCurveValue22.Visible = false;
            this.nudCctCurveValue22.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue22.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue23
            // 
            this.nudCctCurveValue23.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue23.Dock = DockStyle.Fill;
            this.nudCctCurveValue23.Location = new System.Drawing.Point(14, 365);
            this.nudCctCurveValue23.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue23.Name = "nudCctCurveValue23";
            this.nudCctCurveValue23.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue23.TabIndex = 318;
            this.nudCctCurveValue23.Visible = false;
            this.nudCctCurveValue23.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue23.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue24
            // 
            this.nudCctCurveValue24.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue24.Dock = DockStyle.Fill;
            this.nudCctCurveValue24.Location = new System.Drawing.Point(14, 366);
            this.nudCctCurveValue24.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue24.Name = "nudCctCurveValue24";
            this.nudCctCurveValue24.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue24.TabIndex = 28;
            this.nudCctCurveValue24.Visible = false;
            this.nudCctCurveValue24.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue24.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue25
            // 
            this.nudCctCurveValue25.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue25.Dock = DockStyle.Fill;
            this.nudCctCurveValue25.Location = new System.Drawing.Point(14, 367);
            this.nudCctCurveValue25.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue25.Name = "nudCctCurveValue25";
            this.nudCctCurveValue25.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue25.TabIndex = 232;
            this.nudCctCurveValue25.Visible = false;
            this.nudCctCurveValue25.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue25.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue26
            // 
            this.nudCctCurveValue26.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue26.Dock = DockStyle.Fill;
            this.nudCctCurveValue26.Location = new System.Drawing.Point(14, 368);
            this.nudCctCurveValue26.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue26.Name = "nudCctCurveValue26";
            this.nudCctCurveValue26.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue26.TabIndex = 177;
            this.nudCctCurveValue26.Visible = false;
            this.nudCctCurveValue26.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue26.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue27
            // 
            this.nudCctCurveValue27.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue27.Dock = DockStyle.Fill;
            this.nudCctCurveValue27.Location = new System.Drawing.Point(14, 369);
            this.nudCctCurveValue27.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue27.Name = "nudCctCurveValue27";
            this.nudCctCurveValue27.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue27.TabIndex = 210;
            this.nudCctCurveValue27.Visible = false;
            this.nudCctCurveValue27.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue27.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue28
            // 
            this.nudCctCurveValue28.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue28.Dock = DockStyle.Fill;
            this.nudCctCurveValue28.Location = new System.Drawing.Point(14, 370);
            this.nudCctCurveValue28.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue28.Name = "nudCctCurveValue28";
            this.nudCctCurveValue28.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue28.TabIndex = 371;
            this.nudCctCurveValue28.Visible = false;
            this.nudCctCurveValue28.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue28.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue29
            // 
            this.nudCctCurveValue29.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue29.Dock = DockStyle.Fill;
            this.nudCctCurveValue29.Location = new System.Drawing.Point(14, 372);
            this.nudCctCurveValue29.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue29.Name = "nudCctCurveValue29";
            this.nudCctCurveValue29.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue29.TabIndex = 135;
            this.nudCctCurveValue29.Visible = false;
            this.nudCctCurveValue29.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue29.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudCctCurveValue30
            // 
            this.nudCctCurveValue30.BackColor = System.Drawing.Color.White;
            this.nudCctCurveValue30.Dock = DockStyle.Fill;
            this.nudCctCurveValue30.Location = new System.Drawing.Point(14, 373);
            this.nudCctCurveValue30.Margin = new Padding(14, 13, 14, 13);
            this.nudCctCurveValue30.Name = "nudCctCurveValue30";
            this.nudCctCurveValue30.Size = new System.Drawing.Size(335, 125);
            this.nudCctCurveValue30.TabIndex = 263;
            this.nudCctCurveValue30.Visible = false;
            this.nudCctCurveValue30.WidgetStatus = BorderStatus.Normal;
            this.nudCctCurveValue30.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue01
            // 
            this.nudColdValue01.BackColor = System.Drawing.Color.White;
            this.nudColdValue01.Dock = DockStyle.Fill;
            this.nudColdValue01.Location = new System.Drawing.Point(338, 343);
            this.nudColdValue01.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue01.Name = "nudColdValue01";
            this.nudColdValue01.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue01.TabIndex = 14;
            this.nudColdValue01.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue01.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue02
            // 
            this.nudColdValue02.BackColor = System.Drawing.Color.White;
            this.nudColdValue02.Dock = DockStyle.Fill;
            this.nudColdValue02.Location = new System.Drawing.Point(338, 344);
            this.nudColdValue02.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue02.Name = "nudColdValue02";
            this.nudColdValue02.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue02.TabIndex = 17;
            this.nudColdValue02.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue02.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue03
            // 
            this.nudColdValue03.BackColor = System.Drawing.Color.White;
            this.nudColdValue03.Dock = DockStyle.Fill;
            this.nudColdValue03.Location = new System.Drawing.Point(338, 345);
            this.nudColdValue03.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue03.Name = "nudColdValue03";
            this.nudColdValue03.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue03.TabIndex = 69;
            this.nudColdValue03.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue03.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue04
            // 
            this.nudColdValue04.BackColor = System.Drawing.Color.White;
            this.nudColdValue04.Dock = DockStyle.Fill;
            this.nudColdValue04.Location = new System.Drawing.Point(338, 346);
            this.nudColdValue04.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue04.Name = "nudColdValue04";
            this.nudColdValue04.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue04.TabIndex = 78;
            this.nudColdValue04.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue04.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue05
            // 
            this.nudColdValue05.BackColor = System.Drawing.Color.White;
            this.nudColdValue05.Dock = DockStyle.Fill;
            this.nudColdValue05.Location = new System.Drawing.Point(338, 347);
            this.nudColdValue05.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue05.Name = "nudColdValue05";
            this.nudColdValue05.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue05.TabIndex = 21;
            this.nudColdValue05.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue05.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue06
            // 
            this.nudColdValue06.BackColor = System.Drawing.Color.White;
            this.nudColdValue06.Dock = DockStyle.Fill;
            this.nudColdValue06.Location = new System.Drawing.Point(338, 348);
            this.nudColdValue06.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue06.Name = "nudColdValue06";
            this.nudColdValue06.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue06.TabIndex = 98;
            this.nudColdValue06.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue06.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue07
            // 
            this.nudColdValue07.BackColor = System.Drawing.Color.White;
            this.nudColdValue07.Dock = DockStyle.Fill;
            this.nudColdValue07.Location = new System.Drawing.Point(338, 349);
            this.nudColdValue07.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue07.Name = "nudColdValue07";
            this.nudColdValue07.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue07.TabIndex = 186;
            this.nudColdValue07.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue07.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue08
            // 
            this.nudColdValue08.BackColor = System.Drawing.Color.White;
            this.nudColdValue08.Dock = DockStyle.Fill;
            this.nudColdValue08.Location = new System.Drawing.Point(338, 350);
            this.nudColdValue08.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue08.Name = "nudColdValue08";
            this.nudColdValue08.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue08.TabIndex = 83;
            this.nudColdValue08.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue08.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue09
            // 
            this.nudColdValue09.BackColor = System.Drawing.Color.White;
            this.nudColdValue09.Dock = DockStyle.Fill;
            this.nudColdValue09.Location = new System.Drawing.Point(338, 351);
            this.nudColdValue09.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue09.Name = "nudColdValue09";
            this.nudColdValue09.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue09.TabIndex = 4;
            this.nudColdValue09.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue09.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue10
            // 
            this.nudColdValue10.BackColor = System.Drawing.Color.White;
            this.nudColdValue10.Dock = DockStyle.Fill;
            this.nudColdValue10.Location = new System.Drawing.Point(338, 352);
            this.nudColdValue10.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue10.Name = "nudColdValue10";
            this.nudColdValue10.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue10.TabIndex = 119;
            this.nudColdValue10.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue10.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue11
            // 
            this.nudColdValue11.BackColor = System.Drawing.Color.White;
            this.nudColdValue11.Dock = DockStyle.Fill;
            this.nudColdValue11.Location = new System.Drawing.Point(338, 353);
            this.nudColdValue11.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue11.Name = "nudColdValue11";
            this.nudColdValue11.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue11.TabIndex = 374;
            this.nudColdValue11.Visible = false;
            this.nudColdValue11.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue11.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue12
            // 
            this.nudColdValue12.BackColor = System.Drawing.Color.White;
            this.nudColdValue12.Dock = DockStyle.Fill;
            this.nudColdValue12.Location = new System.Drawing.Point(338, 354);
            this.nudColdValue12.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue12.Name = "nudColdValue12";
            this.nudColdValue12.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue12.TabIndex = 86;
            this.nudColdValue12.Visible = false;
            this.nudColdValue12.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue12.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue13
            // 
            this.nudColdValue13.BackColor = System.Drawing.Color.White;
            this.nudColdValue13.Dock = DockStyle.Fill;
            this.nudColdValue13.Location = new System.Drawing.Point(338, 355);
            this.nudColdValue13.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue13.Name = "nudColdValue13";
            this.nudColdValue13.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue13.TabIndex = 62;
            this.nudColdValue13.Visible = false;
            this.nudColdValue13.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue13.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue14
            // 
            this.nudColdValue14.BackColor = System.Drawing.Color.White;
            this.nudColdValue14.Dock = DockStyle.Fill;
            this.nudColdValue14.Location = new System.Drawing.Point(338, 356);
            this.nudColdValue14.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue14.Name = "nudColdValue14";
            this.nudColdValue14.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue14.TabIndex = 244;
            this.nudColdValue14.Visible = false;
            this.nudColdValue14.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue14.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue15
            // 
            this.nudColdValue15.BackColor = System.Drawing.Color.White;
            this.nudColdValue15.Dock = DockStyle.Fill;
            this.nudColdValue15.Location = new System.Drawing.Point(338, 357);
            this.nudColdValue15.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue15.Name = "nudColdValue15";
            this.nudColdValue15.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue15.TabIndex = 20;
            this.nudColdValue15.Visible = false;
            this.nudColdValue15.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue15.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue16
            // 
            this.nudColdValue16.BackColor = System.Drawing.Color.White;
            this.nudColdValue16.Dock = DockStyle.Fill;
            this.nudColdValue16.Location = new System.Drawing.Point(338, 358);
            this.nudColdValue16.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue16.Name = "nudColdValue16";
            this.nudColdValue16.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue16.TabIndex = 304;
            this.nudColdValue16.Visible = false;
            this.nudColdValue16.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue16.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue17
            // 
            this.nudColdValue17.BackColor = System.Drawing.Color.White;
            this.nudColdValue17.Dock = DockStyle.Fill;
            this.nudColdValue17.Location = new System.Drawing.Point(338, 359);
            this.nudColdValue17.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue17.Name = "nudColdValue17";
            this.nudColdValue17.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue17.TabIndex = 50;
            this.nudColdValue17.Visible = false;
            this.nudColdValue17.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue17.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue18
            // 
            this.nudColdValue18.BackColor = System.Drawing.Color.White;
            this.nudColdValue18.Dock = DockStyle.Fill;
            this.nudColdValue18.Location = new System.Drawing.Point(338, 360);
            this.nudColdValue18.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue18.Name = "nudColdValue18";
            this.nudColdValue18.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue18.TabIndex = 183;
            this.nudColdValue18.Visible = false;
            this.nudColdValue18.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue18.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue19
            // 
            this.nudColdValue19.BackColor = System.Drawing.Color.White;
            this.nudColdValue19.Dock = DockStyle.Fill;
            this.nudColdValue19.Location = new System.Drawing.Point(338, 361);
            this.nudColdValue19.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue19.Name = "nudColdValue19";
            this.nudColdValue19.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue19.TabIndex = 178;
            this.nudColdValue19.Visible = false;
            this.nudColdValue19.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue19.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue20
            // 
            this.nudColdValue20.BackColor = System.Drawing.Color.White;
            this.nudColdValue20.Dock = DockStyle.Fill;
            this.nudColdValue20.Location = new System.Drawing.Point(338, 362);
            this.nudColdValue20.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue20.Name = "nudColdValue20";
            this.nudColdValue20.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue20.TabIndex = 65;
            this.nudColdValue20.Visible = false;
            this.nudColdValue20.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue20.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue21
            // 
            this.nudColdValue21.BackColor = System.Drawing.Color.White;
            this.nudColdValue21.Dock = DockStyle.Fill;
            this.nudColdValue21.Location = new System.Drawing.Point(338, 363);
            this.nudColdValue21.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue21.Name = "nudColdValue21";
            this.nudColdValue21.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue21.TabIndex = 220;
            this.nudColdValue21.Visible = false;
            this.nudColdValue21.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue21.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue22
            // 
            this.nudColdValue22.BackColor = System.Drawing.Color.White;
            this.nudColdValue22.Dock = DockStyle.Fill;
            this.nudColdValue22.Location = new System.Drawing.Point(338, 364);
            this.nudColdValue22.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue22.Name = "nudColdValue22";
            this.nudColdValue22.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue22.TabIndex = 235;
            this.nudColdValue22.Visible = false;
            this.nudColdValue22.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue22.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue23
            // 
            this.nudColdValue23.BackColor = System.Drawing.Color.White;
            this.nudColdValue23.Dock = DockStyle.Fill;
            this.nudColdValue23.Location = new System.Drawing.Point(338, 365);
            this.nudColdValue23.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue23.Name = "nudColdValue23";
            this.nudColdValue23.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue23.TabIndex = 97;
            this.nudColdValue23.Visible = false;
            this.nudColdValue23.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue23.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue24
            // 
            this.nudColdValue24.BackColor = System.Drawing.Color.White;
            this.nudColdValue24.Dock = DockStyle.Fill;
            this.nudColdValue24.Location = new System.Drawing.Point(338, 366);
            this.nudColdValue24.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue24.Name = "nudColdValue24";
            this.nudColdValue24.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue24.TabIndex = 237;
            this.nudColdValue24.Visible = false;
            this.nudColdValue24.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue24.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue25
            // 
            this.nudColdValue25.BackColor = System.Drawing.Color.White;
            this.nudColdValue25.Dock = DockStyle.Fill;
            this.nudColdValue25.Location = new System.Drawing.Point(338, 367);
            this.nudColdValue25.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue25.Name = "nudColdValue25";
            this.nudColdValue25.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue25.TabIndex = 22;
            this.nudColdValue25.Visible = false;
            this.nudColdValue25.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue25.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue26
            // 
            this.nudColdValue26.BackColor = System.Drawing.Color.White;
            this.nudColdValue26.Dock = DockStyle.Fill;
            this.nudColdValue26.Location = new System.Drawing.Point(338, 368);
            this.nudColdValue26.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue26.Name = "nudColdValue26";
            this.nudColdValue26.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue26.TabIndex = 196;
            this.nudColdValue26.Visible = false;
            this.nudColdValue26.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue26.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue27
            // 
            this.nudColdValue27.BackColor = System.Drawing.Color.White;
            this.nudColdValue27.Dock = DockStyle.Fill;
            this.nudColdValue27.Location = new System.Drawing.Point(338, 369);
            this.nudColdValue27.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue27.Name = "nudColdValue27";
            this.nudColdValue27.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue27.TabIndex = 143;
            this.nudColdValue27.Visible = false;
            this.nudColdValue27.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue27.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue28
            // 
            this.nudColdValue28.BackColor = System.Drawing.Color.White;
            this.nudColdValue28.Dock = DockStyle.Fill;
            this.nudColdValue28.Location = new System.Drawing.Point(338, 370);
            this.nudColdValue28.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue28.Name = "nudColdValue28";
            this.nudColdValue28.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue28.TabIndex = 56;
            this.nudColdValue28.Visible = false;
            this.nudColdValue28.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue28.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue29
            // 
            this.nudColdValue29.BackColor = System.Drawing.Color.White;
            this.nudColdValue29.Dock = DockStyle.Fill;
            this.nudColdValue29.Location = new System.Drawing.Point(338, 372);
            this.nudColdValue29.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue29.Name = "nudColdValue29";
            this.nudColdValue29.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue29.TabIndex = 101;
            this.nudColdValue29.Visible = false;
            this.nudColdValue29.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue29.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudColdValue30
            // 
            this.nudColdValue30.BackColor = System.Drawing.Color.White;
            this.nudColdValue30.Dock = DockStyle.Fill;
            this.nudColdValue30.Location = new System.Drawing.Point(338, 373);
            this.nudColdValue30.Margin = new Padding(14, 13, 14, 13);
            this.nudColdValue30.Name = "nudColdValue30";
            this.nudColdValue30.Size = new System.Drawing.Size(335, 125);
            this.nudColdValue30.TabIndex = 375;
            this.nudColdValue30.Visible = false;
            this.nudColdValue30.WidgetStatus = BorderStatus.Normal;
            this.nudColdValue30.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudNumberOfCurves
            // 
            this.nudNumberOfCurves.Anchor = ((AnchorStyles)(((AnchorStyles.Right | AnchorStyles.None))));
            this.nudNumberOfCurves.BackColor = System.Drawing.Color.White;
            this.nudNumberOfCurves.Location = new System.Drawing.Point(342, 376);
            this.nudNumberOfCurves.Margin = new Padding(14, 13, 14, 13);
            this.nudNumberOfCurves.Name = "nudNumberOfCurves";
            this.nudNumberOfCurves.Size = new System.Drawing.Size(377, 125);
            this.nudNumberOfCurves.TabIndex = 1;
            this.nudNumberOfCurves.WidgetStatus = BorderStatus.Normal;
            this.nudNumberOfCurves.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown2_ValueChanged);

            // 
            // nudWarmValue01
            // 
            this.nudWarmValue01.BackColor = System.Drawing.Color.White;
            this.nudWarmValue01.Dock = DockStyle.Fill;
            this.nudWarmValue01.Location = new System.Drawing.Point(342, 343);
            this.nudWarmValue01.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue01.Name = "nudWarmValue01";
            this.nudWarmValue01.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue01.TabIndex = 13;
            this.nudWarmValue01.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue01.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudWarmValue02
            // 
            this.nudWarmValue02.BackColor = System.Drawing.Color.White;
            this.nudWarmValue02.Dock = DockStyle.Fill;
            this.nudWarmValue02.Location = new System.Drawing.Point(342, 344);
            this.nudWarmValue02.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue02.Name = "nudWarmValue02";
            this.nudWarmValue02.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue02.TabIndex = 16;
            this.nudWarmValue02.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue02.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudWarmValue03
            // 
            this.nudWarmValue03.BackColor = System.Drawing.Color.White;
            this.nudWarmValue03.Dock = DockStyle.Fill;
            this.nudWarmValue03.Location = new System.Drawing.Point(342, 345);
            this.nudWarmValue03.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue03.Name = "nudWarmValue03";
            this.nudWarmValue03.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue03.TabIndex = 87;
            this.nudWarmValue03.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue03.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudWarmValue04
            // 
            this.nudWarmValue04.BackColor = System.Drawing.Color.White;
            this.nudWarmValue04.Dock = DockStyle.Fill;
            this.nudWarmValue04.Location = new System.Drawing.Point(342, 346);
            this.nudWarmValue04.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue04.Name = "nudWarmValue04";
            this.nudWarmValue04.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue04.TabIndex = 5;
            this.nudWarmValue04.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue04.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudWarmValue05
            // 
            this.nudWarmValue05.BackColor = System.Drawing.Color.White;
            this.nudWarmValue05.Dock = DockStyle.Fill;
            this.nudWarmValue05.Location = new System.Drawing.Point(342, 347);
            this.nudWarmValue05.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue05.Name = "nudWarmValue05";
            this.nudWarmValue05.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue05.TabIndex = 230;
            this.nudWarmValue05.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue05.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudWarmValue06
            // 
            this.nudWarmValue06.BackColor = System.Drawing.Color.White;
            this.nudWarmValue06.Dock = DockStyle.Fill;
            this.nudWarmValue06.Location = new System.Drawing.Point(342, 348);
            this.nudWarmValue06.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue06.Name = "nudWarmValue06";
            this.nudWarmValue06.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue06.TabIndex = 165;
            this.nudWarmValue06.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue06.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudWarmValue07
            // 
            this.nudWarmValue07.BackColor = System.Drawing.Color.White;
            this.nudWarmValue07.Dock = DockStyle.Fill;
            this.nudWarmValue07.Location = new System.Drawing.Point(342, 349);
            this.nudWarmValue07.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue07.Name = "nudWarmValue07";
            this.nudWarmValue07.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue07.TabIndex = 27;
            this.nudWarmValue07.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue07.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // 
            // nudWarmValue08
            // 
            this.nudWarmValue08.BackColor = System.Drawing.Color.White;
            this.nudWarmValue08.Dock = DockStyle.Fill;
            this.nudWarmValue08.Location = new System.Drawing.Point(342, 350);
            this.nudWarmValue08.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue08.Name = "nudWarmValue08";
            this.nudWarmValue08.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue08.TabIndex = 130;
            this.nudWarmValue08.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue08.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue09
            //
            this.nudWarmValue09.BackColor = System.Drawing.Color.White;
            this.nudWarmValue09.Dock = DockStyle.Fill;
            this.nudWarmValue09.Location = new System.Drawing.Point(342, 351);
            this.nudWarmValue09.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue09.Name = "nudWarmValue09";
            this.nudWarmValue09.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue09.TabIndex = 185;
            this.nudWarmValue09.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue09.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue10
            // 
            this.nudWarmValue10.BackColor = System.Drawing.Color.White;
            this.nudWarmValue10.Dock = DockStyle.Fill;
            this.nudWarmValue10.Location = new System.Drawing.Point(342, 352);
            this.nudWarmValue10.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue10.Name = "nudWarmValue10";
            this.nudWarmValue10.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue10.TabIndex = 184;
            this.nudWarmValue10.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue10.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue11
            // 
            this.nudWarmValue11.BackColor = System.Drawing.Color.White;
            this.nudWarmValue11.Dock = DockStyle.Fill;
            this.nudWarmValue11.Location = new System.Drawing.Point(342, 353);
            this.nudWarmValue11.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue11.Name = "nudWarmValue11";
            this.nudWarmValue11.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue11.TabIndex = 378;
            this.nudWarmValue11.Visible = false;
            this.nudWarmValue11.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue11.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue12
            //
            this.nudWarmValue12.BackColor = System.Drawing.Color.White;
            this.nudWarmValue12.Dock = DockStyle.Fill;
            this.nudWarmValue12.Location = new System.Drawing.Point(342, 354);
            this.nudWarmValue12.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue12.Name = "nudWarmValue12";
            this.nudWarmValue12.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue12.TabIndex = 23;
            this.nudWarmValue12.Visible = false;
            this.nudWarmValue12.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue12.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue13
            //
            this.nudWarmValue13.BackColor = System.Drawing.Color.White;
            this.nudWarmValue13.Dock = DockStyle.Fill;
            this.nudWarmValue13.Location = new System.Drawing.Point(342, 355);
            this.nudWarmValue13.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue13.Name = "nudWarmValue13";
            this.nudWarmValue13.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue13.TabIndex = 197;
            this.nudWarmValue13.Visible = false;
            this.nudWarmValue13.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue13.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue14
            //
            this.nudWarmValue14.BackColor = System.Drawing.Color.White;
            this.nudWarmValue14.Dock = DockStyle.Fill;
            this.nudWarmValue14.Location = new System.Drawing.Point(342, 356);
            this.nudWarmValue14.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue14.Name = "nudWarmValue14";
            this.nudWarmValue14.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue14.TabIndex = 63;
            this.nudWarmValue14.Visible = false;
            this.nudWarmValue14.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue14.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue15
            //
            this.nudWarmValue15.BackColor = System.Drawing.Color.White;
            this.nudWarmValue15.Dock = DockStyle.Fill;
            this.nudWarmValue15.Location = new System.Drawing.Point(342, 357);
            this.nudWarmValue15.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue15.Name = "nudWarmValue15";
            this.nudWarmValue15.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue15.TabIndex = 147;
            this.nudWarmValue15.Visible = false;
            this.nudWarmValue15.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue15.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue16
            //
            this.nudWarmValue16.BackColor = System.Drawing.Color.White;
            this.nudWarmValue16.Dock = DockStyle.Fill;
            this.nudWarmValue16.Location = new System.Drawing.Point(342, 358);
            this.nudWarmValue16.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue16.Name = "nudWarmValue16";
            this.nudWarmValue16.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue16.TabIndex = 41;
            this.nudWarmValue16.Visible = false;
            this.nudWarmValue16.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue16.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue17
            //
            this.nudWarmValue17.BackColor = System.Drawing.Color.White;
            this.nudWarmValue17.Dock = DockStyle.Fill;
            this.nudWarmValue17.Location = new System.Drawing.Point(342, 359);
            this.nudWarmValue17.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue17.Name = "nudWarmValue17";
            this.nudWarmValue17.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue17.TabIndex = 48;
            this.nudWarmValue17.Visible = false;
            this.nudWarmValue17.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue17.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue18
            //
            this.nudWarmValue18.BackColor = System.Drawing.Color.White;
            this.nudWarmValue18.Dock = DockStyle.Fill;
            this.nudWarmValue18.Location = new System.Drawing.Point(342, 360);
            this.nudWarmValue18.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue18.Name = "nudWarmValue18";
            this.nudWarmValue18.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue18.TabIndex = 180;
            this.nudWarmValue18.Visible = false;
            this.nudWarmValue18.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue18.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue19
            //
            this.nudWarmValue19.BackColor = System.Drawing.Color.White;
            this.nudWarmValue19.Dock = DockStyle.Fill;
            this.nudWarmValue19.Location = new System.Drawing.Point(342, 361);
            this.nudWarmValue19.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue19.Name = "nudWarmValue19";
            this.nudWarmValue19.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue19.TabIndex = 51;
            this.nudWarmValue19.Visible = false;
            this.nudWarmValue19.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue19.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue20
            //
            this.nudWarmValue20.BackColor = System.Drawing.Color.White;
            this.nudWarmValue20.Dock = DockStyle.Fill;
            this.nudWarmValue20.Location = new System.Drawing.Point(342, 362);
            this.nudWarmValue20.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue20.Name = "nudWarmValue20";
            this.nudWarmValue20.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue20.TabIndex = 7;
            this.nudWarmValue20.Visible = false;
            this.nudWarmValue20.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue20.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue21
            //
            this.nudWarmValue21.BackColor = System.Drawing.Color.White;
            this.nudWarmValue21.Dock = DockStyle.Fill;
            this.nudWarmValue21.Location = new System.Drawing.Point(342, 363);
            this.nudWarmValue21.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue21.Name = "nudWarmValue21";
            this.nudWarmValue21.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue21.TabIndex = 112;
            this.nudWarmValue21.Visible = false;
            this.nudWarmValue21.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue21.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue22
            //
            this.nudWarmValue22.BackColor = System.Drawing.Color.White;
            this.nudWarmValue22.Dock = DockStyle.Fill;
            this.nudWarmValue22.Location = new System.Drawing.Point(342, 364);
            this.nudWarmValue22.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue22.Name = "nudWarmValue22";
            this.nudWarmValue22.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue22.TabIndex = 25;
            this.nudWarmValue22.Visible = false;
            this.nudWarmValue22.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue22.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue23
            //
            this.nudWarmValue23.BackColor = System.Drawing.Color.White;
            this.nudWarmValue23.Dock = DockStyle.Fill;
            this.nudWarmValue23.Location = new System.Drawing.Point(342, 365);
            this.nudWarmValue23.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue23.Name = "nudWarmValue23";
            this.nudWarmValue23.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue23.TabIndex = 269;
            this.nudWarmValue23.Visible = false;
            this.nudWarmValue23.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue23.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue24
            //
            this.nudWarmValue24.BackColor = System.Drawing.Color.White;
            this.nudWarmValue24.Dock = DockStyle.Fill;
            this.nudWarmValue24.Location = new System.Drawing.Point(342, 366);
            this.nudWarmValue24.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue24.Name = "nudWarmValue24";
            this.nudWarmValue24.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue24.TabIndex = 379;
            this.nudWarmValue24.Visible = false;
            this.nudWarmValue24.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue24.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue25
            //
            this.nudWarmValue25.BackColor = System.Drawing.Color.White;
            this.nudWarmValue25.Dock = DockStyle.Fill;
            this.nudWarmValue25.Location = new System.Drawing.Point(342, 367);
            this.nudWarmValue25.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue25.Name = "nudWarmValue25";
            this.nudWarmValue25.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue25.TabIndex = 249;
            this.nudWarmValue25.Visible = false;
            this.nudWarmValue25.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue25.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue26
            //
            this.nudWarmValue26.BackColor = System.Drawing.Color.White;
            this.nudWarmValue26.Dock = DockStyle.Fill;
            this.nudWarmValue26.Location = new System.Drawing.Point(342, 368);
            this.nudWarmValue26.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue26.Name = "nudWarmValue26";
            this.nudWarmValue26.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue26.TabIndex = 330;
            this.nudWarmValue26.Visible = false;
            this.nudWarmValue26.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue26.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue27
            //
            this.nudWarmValue27.BackColor = System.Drawing.Color.White;
            this.nudWarmValue27.Dock = DockStyle.Fill;
            this.nudWarmValue27.Location = new System.Drawing.Point(342, 369);
            this.nudWarmValue27.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue27.Name = "nudWarmValue27";
            this.nudWarmValue27.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue27.TabIndex = 257;
            this.nudWarmValue27.Visible = false;
            this.nudWarmValue27.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue27.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue28
            //
            this.nudWarmValue28.BackColor = System.Drawing.Color.White;
            this.nudWarmValue28.Dock = DockStyle.Fill;
            this.nudWarmValue28.Location = new System.Drawing.Point(342, 370);
            this.nudWarmValue28.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue28.Name = "nudWarmValue28";
            this.nudWarmValue28.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue28.TabIndex = 300;
            this.nudWarmValue28.Visible = false;
            this.nudWarmValue28.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue28.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue29
            //
            this.nudWarmValue29.BackColor = System.Drawing.Color.White;
            this.nudWarmValue29.Dock = DockStyle.Fill;
            this.nudWarmValue29.Location = new System.Drawing.Point(342, 372);
            this.nudWarmValue29.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue29.Name = "nudWarmValue29";
            this.nudWarmValue29.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue29.TabIndex = 285;
            this.nudWarmValue29.Visible = false;
            this.nudWarmValue29.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue29.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // nudWarmValue30
            //
            this.nudWarmValue30.BackColor = System.Drawing.Color.White;
            this.nudWarmValue30.Dock = DockStyle.Fill;
            this.nudWarmValue30.Location = new System.Drawing.Point(342, 373);
            this.nudWarmValue30.Margin = new Padding(14, 13, 14, 13);
            this.nudWarmValue30.Name = "nudWarmValue30";
            this.nudWarmValue30.Size = new System.Drawing.Size(335, 125);
            this.nudWarmValue30.TabIndex = 37;
            this.nudWarmValue30.Visible = false;
            this.nudWarmValue30.WidgetStatus = BorderStatus.Normal;
            this.nudWarmValue30.ValueChanged += new System.EventHandler(this.ZentevikNumericUpDown_ValueChanged);

            // sldCctValue
            //
            this.sldCctValue.BackColor = Color.FromArgb(33, 33, 33);
            this.tlpCctMultiChannel.SetColumnSpan(this.sldCctValue, 10);
            this.sldCctValue.Dock = DockStyle.Fill;
            this.sldCctValue.InnerMaxValue = 380;
            this.sldCctValue.InnerMinValue = 0;
            this.sldCctValue.Location = new System.Drawing.Point(381, 49);
            this.sldCctValue.Margin = new Padding(76, 78, 76, 78);
            this.sldCctValue.Maximum = 380;
            this.sldCctValue.Minimum = 0;
            this.sldCctValue.Name = "sldCctValue";
            this.sldCctValue.Size = new System.Drawing.Size(382, 7);
            this.sldCctValue.TabIndex = 3;
            this.sldCctValue.Unit = "K";
            this.sldCctValue.Value = 0;
            this.sldCctValue.WidgetStatus = BorderStatus.Normal;
            this.sldCctValue.ValueChangedEvent += new System.EventHandler(this.ZentevikSlider_ValueChangedEvent);

            // sldColdEfficacy
            //
            this.sldColdEfficacy.BackColor = Color.FromArgb(33, 33, 33);
            this.tlpCctMultiChannel.SetColumnSpan(this.sldColdEfficacy, 10);
            this.sldColdEfficacy.Dock = DockStyle.Fill;
            this.sldColdEfficacy.InnerMaxValue = 380;
            this.sldColdEfficacy.InnerMinValue = 0;
            this.sldColdEfficacy.Location = new System.Drawing.Point(381, 383);
            this.sldColdEfficacy.Margin = new Padding(76, 78, 76, 78);
            this.sldColdEfficacy.Maximum = 380;
            this.sldColdEfficacy.Minimum = 0;
            this.sldColdEfficacy.Name = "sldColdEfficacy";
            this.sldColdEfficacy.Size = new System.Drawing.Size(382, 7);
            this.sldColdEfficacy.TabIndex = 11;
            this.sldColdEfficacy.Unit = "";
            this.sldColdEfficacy.Value = 0;
            this.sldColdEfficacy.WidgetStatus = BorderStatus.Normal;
            this.sldColdEfficacy.ValueChangedEvent += new System.EventHandler(this.ZentevikSlider_ValueChangedEvent1);

            // sldMaxCctValue
            //
            this.sldMaxCctValue.BackColor = Color.FromArgb(33, 33, 33);
            this.tlpCctMultiChannel.SetColumnSpan(this.sldMaxCctValue, 10);
            this.sldMaxCctValue.Dock = DockStyle.Fill;
            this.sldMaxCctValue.InnerMaxValue = 380;
            this.sldMaxCctValue.InnerMinValue = 0;
            this.sldMaxCctValue.Location = new System.Drawing.Point(381, 58);
            this.sldMaxCctValue.Margin = new Padding(76, 78, 76, 78);
            this.sldMaxCctValue.Maximum = 380;
            this.sldMaxCctValue.Minimum = 0;
            this.sldMaxCctValue.Name = "sldMaxCctValue";
            this.sldMaxCctValue.Size = new System.Drawing.Size(382, 7);
            this.sldMaxCctValue.TabIndex = 0;
            this.sldMaxCctValue.Unit = "K";
            this.sldMaxCctValue.Value = 0;
            this.sldMaxCctValue.WidgetStatus = BorderStatus.Normal;
            this.sldMaxCctValue.ValueChangedEvent += new System.EventHandler(this.ZentevikSlider_ValueChangedEvent2);

            // sldMinCctValue
            //
            this.sldMinCctValue.BackColor = Color.FromArgb(33, 33, 33);
            this.tlpCctMultiChannel.SetColumnSpan(this.sldMinCctValue, 10);
            this.sldMinCctValue.Dock = DockStyle.Fill;
            this.sldMinCctValue.InnerMaxValue = 380;
            this.sldMinCctValue.InnerMinValue = 0;
            this.sldMinCctValue.Location = new System.Drawing.Point(381, 86);
            this.sldMinCctValue.Margin = new Padding(76, 78, 76, 78);
            this.sldMinCctValue.Maximum = 380;
            this.sldMinCctValue.Minimum = 0;
            this.sldMinCctValue.Name = "sldMinCctValue";
            this.sldMinCctValue.Size = new System.Drawing.Size(382, 7);
            this.sldMinCctValue.TabIndex = 2;
            this.sldMinCctValue.Unit = "K";
            this.sldMinCctValue.Value = 0;
            this.sldMinCctValue.WidgetStatus = BorderStatus.Normal;
            this.sldMinCctValue.ValueChangedEvent += new System.EventHandler(this.ZentevikSlider_ValueChangedEvent3);

            // sldWarmEfficacy
            //
            this.sldWarmEfficacy.BackColor = Color.FromArgb(33, 33, 33);
            this.tlpCctMultiChannel.SetColumnSpan(this.sldWarmEfficacy, 10);
            this.sldWarmEfficacy.Dock = DockStyle.Fill;
            this.sldWarmEfficacy.InnerMaxValue = 380;
            this.sldWarmEfficacy.InnerMinValue = 0;
            this.sldWarmEfficacy.Location = new System.Drawing.Point(381, 128);
            this.sldWarmEfficacy.Margin = new Padding(76, 78, 76, 78);
            this.sldWarmEfficacy.Maximum = 380;
            this.sldWarmEfficacy.Minimum = 0;
            this.sldWarmEfficacy.Name = "sldWarmEfficacy";
            this.sldWarmEfficacy.Size = new System.Drawing.Size(382, 7);
            this.sldWarmEfficacy.TabIndex = 10;
            this.sldWarmEfficacy.Unit = "";
            this.sldWarmEfficacy.Value = 0;
            this.sldWarmEfficacy.WidgetStatus = BorderStatus.Normal;
            this.sldWarmEfficacy.ValueChangedEvent += new System.EventHandler(this.ZentevikSlider_ValueChangedEvent4);

            // pnlNeededForScrollBar
            //
            this.pnlNeededForScrollBar.AutoScroll = false;
            this.pnlNeededForScrollBar.BackColor = System.Drawing.Color.White;
            this.pnlNeededForScrollBar.Controls.Add((Control)this.tlpCctMultiChannel);
            this.pnlNeededForScrollBar.Dock = DockStyle.Fill;
            this.pnlNeededForScrollBar.Location = new System.Drawing.Point(2, 2);
            this.pnlNeededForScrollBar.Margin = new Padding(14, 13, 14, 13);
            this.pnlNeededForScrollBar.Name = "pnlNeededForScrollBar";
            this.pnlNeededForScrollBar.Size = new System.Drawing.Size(384, 385);
            this.pnlNeededForScrollBar.TabIndex = 3;

            // lblMinCctValueTitle
            //
            this.lblMinCctValueTitle.AutoSize = false;
            this.lblMinCctValueTitle.BackColor = Color.FromArgb(33, 33, 33);
            this.lblMinCctValueTitle.Dock = DockStyle.Fill;
            this.lblMinCctValueTitle.Font = new System.Drawing.Font("Zentevik Clan", 8F);
            this.lblMinCctValueTitle.ForeColor = Color.FromArgb(28, 28, 28);
            this.lblMinCctValueTitle.Location = new System.Drawing.Point(11, 37);
            this.lblMinCctValueTitle.Margin = new Padding(11);
            this.lblMinCctValueTitle.Name = "lblMinCctValueTitle";
            this.lblMinCctValueTitle.Size = new System.Drawing.Size(386, 387);
            this.lblMinCctValueTitle.TabIndex = 1;
            this.lblMinCctValueTitle.Text = "MIN CCT VALUE";
            this.lblMinCctValueTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // ZentevikCctMultiChannelControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = false;
            this.Controls.Add((Control)this.pnlNeededForScrollBar);
            this.Margin = new Padding(14, 13, 14, 13);
            this.Name = "ZentevikCctMultiChannelControl";
            this.Size = new System.Drawing.Size(384, 385);
            this.tlpCctMultiChannel.ResumeLayout(false);
            this.tlpCctMultiChannel.PerformLayout();

            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue01).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue02).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue03).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue04).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue05).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue06).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue07).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue08).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue09).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue10).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue11).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue12).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue13).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue14).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue15).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue16).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue17).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue18).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue19).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue20).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue21).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue22).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue23).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue24).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue25).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue26).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue27).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue28).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue29).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudCctCurveValue30).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue01).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue02).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue03).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue04).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue05).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue06).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue07).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue08).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue09).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue10).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue11).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue12).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue13).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue14).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue15).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue16).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue17).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue18).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue19).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue20).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue21).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue22).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue23).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue24).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue25).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue26).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue27).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue28).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue29).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudColdValue30).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudNumberOfCurves).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue01).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue02).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue03).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue04).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue05).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue06).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue07).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue08).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue09).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue10).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue11).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue12).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue13).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue14).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue15).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue16).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue17).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue18).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue19).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue20).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue21).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue22).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue23).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue24).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue25).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue26).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue27).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue28).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue29).EndInit();
            ((System.ComponentModel.ISupportInitialize) this.nudWarmValue30).EndInit();
            this.pnlNeededForScrollBar.ResumeLayout(false);
            this.pnlNeededForScrollBar.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
