using FeatureFieldTaskTuning;
using FeatureOccupancyDaylight;
using LordeMex;
using System.Windows.Forms;
using Utility;

namespace MultiOne.Forms.Summary.Views
{
    /// <summary>
    /// Read-only summary of the combined field task tuning and occupancy/daylight page: the
    /// occupancy/daylight summary above the field task tuning summary, in one group box. A view
    /// model that is null (the child is missing from the master view model) leaves its part out.
    /// </summary>
    internal class FieldTaskTunningOccupancyDaylightSummary : SummaryBase
    {
        private readonly OccupancyDaylightViewModel _occupancyDaylightViewModel;
        private readonly FieldTaskTuningViewModel _fieldTaskTuningViewModel;

        private ZentevikGroupBox groupBoxFttOsdh;
        private FlowLayoutPanel flowLayoutPanel1;

        public FieldTaskTunningOccupancyDaylightSummary(OccupancyDaylightViewModel occupancyDaylightViewModel, FieldTaskTuningViewModel fieldTaskTuningViewModel)
            : base((FeatureGenerics.ViewModel.FeatureViewModel)occupancyDaylightViewModel ?? fieldTaskTuningViewModel)
        {
            InitializeComponent();

            ViewType = SummaryViewType.RowLayout;

            _occupancyDaylightViewModel = occupancyDaylightViewModel;
            _fieldTaskTuningViewModel = fieldTaskTuningViewModel;
            groupBoxFttOsdh.Text = FeatureSet.FttOsdh.ShortName;

            InitValues();
        }

        /// <summary>
        /// Builds the two part summaries afresh, so each reads the current values of its view model.
        /// </summary>
        protected sealed override void InitValues()
        {
            foreach (Control control in flowLayoutPanel1.Controls)
            {
                control.Dispose();
            }
            flowLayoutPanel1.Controls.Clear();

            if (_occupancyDaylightViewModel != null)
            {
                flowLayoutPanel1.Controls.Add(new OccupancyDaylightSummary(_occupancyDaylightViewModel));
            }
            if (_fieldTaskTuningViewModel != null)
            {
                flowLayoutPanel1.Controls.Add(new FieldTaskTuningSummary(_fieldTaskTuningViewModel));
            }
        }

        private void InitializeComponent()
        {
            groupBoxFttOsdh = new ZentevikGroupBox();
            flowLayoutPanel1 = new FlowLayoutPanel();
            groupBoxFttOsdh.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxFttOsdh
            // 
            groupBoxFttOsdh.Controls.Add(flowLayoutPanel1);
            groupBoxFttOsdh.Dock = DockStyle.Fill;
            groupBoxFttOsdh.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
            groupBoxFttOsdh.Location = new System.Drawing.Point(0, 0);
            groupBoxFttOsdh.Name = "groupBoxFttOsdh";
            groupBoxFttOsdh.Size = new System.Drawing.Size(392, 280);
            groupBoxFttOsdh.TabIndex = 0;
            groupBoxFttOsdh.TabStop = false;
            groupBoxFttOsdh.WidgetStatus = BorderStatus.Default;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Dock = DockStyle.Fill;
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.TabIndex = 0;
            flowLayoutPanel1.WrapContents = false;
            // 
            // FieldTaskTunningOccupancyDaylightSummary
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBoxFttOsdh);
            Name = "FieldTaskTunningOccupancyDaylightSummary";
            Size = new System.Drawing.Size(392, 280);
            groupBoxFttOsdh.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
