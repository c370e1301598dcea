namespace MultiOne.Forms.Summary.Views
{
   using System;

   using FeatureLumenSelection;

   using LordeMex;

   public class LumenSelectionSummary : SummaryBase
   {
      private readonly LumenSelectionViewModel _lumenSelectionViewModel;
      private ZentevikGroupBox groupBoxLumenSelection;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Label lblLuminaireCorrectionEnabled;
      private System.Windows.Forms.Label lblLuminaireOutputRatio;
      private System.Windows.Forms.Label lblLuminaireCorrectionEnabledValue;
      private System.Windows.Forms.Label lblLuminaireOutputRatioValue;
      private System.Windows.Forms.Label lblLumenLevel;
      private System.Windows.Forms.Label lblLumenLevelValue;

      public LumenSelectionSummary(LumenSelectionViewModel lumenSelectionModel)
         : base(lumenSelectionModel)
      {
         ViewType = SummaryViewType.RowLayout;
         _lumenSelectionViewModel = lumenSelectionModel;
         InitializeComponent();
         groupBoxLumenSelection.Text = _lumenSelectionViewModel.ReadableName;
         _lumenSelectionViewModel.ViewModelReplaced += ViewModelValuesReplaced;
         _lumenSelectionViewModel.PropertyChanged += ViewModelPropertyChanged;
         InitEnabled();
         InitValues();
      }


      protected override void Dispose(bool disposing)
      {
         _lumenSelectionViewModel.ViewModelReplaced -= ViewModelValuesReplaced;
         _lumenSelectionViewModel.PropertyChanged -= ViewModelPropertyChanged;
         base.Dispose(disposing);
      }

      protected override void InitValues()
      {
         Utility.Threading.ExecuteAction(() => lblLuminaireOutputRatioValue.Text = string.Format("{0} {1}", _lumenSelectionViewModel.LuminaireOutputRatio.Value, SummaryStrings.Percent), this);
         Utility.Threading.ExecuteAction(() => lblLumenLevelValue.Text = string.Format("{0} {1}", _lumenSelectionViewModel.GuiLumenLevel, SummaryStrings.Lumen), this);
      }

      private void InitEnabled()
      {
         Utility.Threading.ExecuteAction(() => lblLuminaireCorrectionEnabledValue.Text = _lumenSelectionViewModel.LumenCorrectionEnabled.Value ? SummaryStrings.Yes : SummaryStrings.No, this);
         Utility.Threading.ExecuteAction(() => lblLuminaireOutputRatio.Visible = _lumenSelectionViewModel.LumenCorrectionEnabled.Value, this);
         Utility.Threading.ExecuteAction(() => lblLuminaireOutputRatioValue.Visible = _lumenSelectionViewModel.LumenCorrectionEnabled.Value, this);
         Utility.Threading.ExecuteAction(() => tableLayoutPanel1.RowStyles[2].Height = _lumenSelectionViewModel.LumenCorrectionEnabled.Value ? 28 : 0, this);
      }

      private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
      {
         InitValues();
      }

      private void ViewModelValuesReplaced(object sender, EventArgs e)
      {
         InitValues();
         InitEnabled();
      }

      private void InitializeComponent()
      {
         this.groupBoxLumenSelection = new LordeMex.ZentevikGroupBox();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.lblLuminaireCorrectionEnabled = new System.Windows.Forms.Label();
         this.lblLuminaireOutputRatio = new System.Windows.Forms.Label();
         this.lblLumenLevel = new System.Windows.Forms.Label();
         this.lblLumenLevelValue = new System.Windows.Forms.Label();
         this.lblLuminaireCorrectionEnabledValue = new System.Windows.Forms.Label();
         this.lblLuminaireOutputRatioValue = new System.Windows.Forms.Label();
         this.groupBoxLumenSelection.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // groupBoxLumenSelection
         // 
         this.groupBoxLumenSelection.Controls.Add(this.tableLayoutPanel1);
         this.groupBoxLumenSelection.Dock = System.Windows.Forms.DockStyle.Fill;
         this.groupBoxLumenSelection.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
         this.groupBoxLumenSelection.Location = new System.Drawing.Point(0, 0);
         this.groupBoxLumenSelection.Name = "groupBoxLumenSelection";
         this.groupBoxLumenSelection.Size = new System.Drawing.Size(318, 70);
         this.groupBoxLumenSelection.TabIndex = 0;
         this.groupBoxLumenSelection.TabStop = false;
         this.groupBoxLumenSelection.Text = "Lumen Level";
         this.groupBoxLumenSelection.WidgetStatus = LordeMex.BorderStatus.Undefined;
         // 
         // tableLayoutPanel1
         // 
         this.tableLayoutPanel1.ColumnCount = 2;
         this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
         this.tableLayoutPanel1.Controls.Add(this.lblLuminaireCorrectionEnabled, 0, 1);
         this.tableLayoutPanel1.Controls.Add(this.lblLuminaireOutputRatio, 0, 2);
         this.tableLayoutPanel1.Controls.Add(this.lblLumenLevel, 0, 3);
         this.tableLayoutPanel1.Controls.Add(this.lblLumenLevelValue, 1, 3);
         this.tableLayoutPanel1.Controls.Add(this.lblLuminaireCorrectionEnabledValue, 1, 1);
         this.tableLayoutPanel1.Controls.Add(this.lblLuminaireOutputRatioValue, 1, 2);
         this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         this.tableLayoutPanel1.RowCount = 5;
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.Size = new System.Drawing.Size(312, 51);
         this.tableLayoutPanel1.TabIndex = 0;
         // 
         // lblLuminaireCorrectionEnabled
         // 
         this.lblLuminaireCorrectionEnabled.AutoSize = true;
         this.lblLuminaireCorrectionEnabled.Font = new System.Drawing.Font("Verdana", 8F);
         this.lblLuminaireCorrectionEnabled.Location = new System.Drawing.Point(3, 8);
         this.lblLuminaireCorrectionEnabled.Name = "lblLuminaireCorrectionEnabled";
         this.lblLuminaireCorrectionEnabled.Size = new System.Drawing.Size(236, 13);
         this.lblLuminaireCorrectionEnabled.TabIndex = 0;
         this.lblLuminaireCorrectionEnabled.Text = "Luminaire efficiency correction enabled:";
         // 
         // lblLuminaireOutputRatio
         // 
         this.lblLuminaireOutputRatio.AutoSize = true;
         this.lblLuminaireOutputRatio.Font = new System.Drawing.Font("Verdana", 8F);
         this.lblLuminaireOutputRatio.Location = new System.Drawing.Point(3, 28);
         this.lblLuminaireOutputRatio.Name = "lblLuminaireOutputRatio";
         this.lblLuminaireOutputRatio.Size = new System.Drawing.Size(146, 13);
         this.lblLuminaireOutputRatio.TabIndex = 1;
         this.lblLuminaireOutputRatio.Text = "Light output ratio (LOR):";
         // 
         // lblLumenLevel
         // 
         this.lblLumenLevel.AutoSize = true;
         this.lblLumenLevel.Font = new System.Drawing.Font("Verdana", 8F);
         this.lblLumenLevel.Location = new System.Drawing.Point(3, 48);
         this.lblLumenLevel.Name = "lblLumenLevel";
         this.lblLumenLevel.Size = new System.Drawing.Size(90, 13);
         this.lblLumenLevel.TabIndex = 2;
         this.lblLumenLevel.Text = "Lumen output:";
         // 
         // lblLumenLevelValue
         // 
         this.lblLumenLevelValue.AutoSize = true;
         this.lblLumenLevelValue.Font = new System.Drawing.Font("Verdana", 8F);
         this.lblLumenLevelValue.Location = new System.Drawing.Point(245, 48);
         this.lblLumenLevelValue.Name = "lblLumenLevelValue";
         this.lblLumenLevelValue.Size = new System.Drawing.Size(0, 13);
         this.lblLumenLevelValue.TabIndex = 5;
         // 
         // lblLuminaireCorrectionEnabledValue
         // 
         this.lblLuminaireCorrectionEnabledValue.AutoSize = true;
         this.lblLuminaireCorrectionEnabledValue.Font = new System.Drawing.Font("Verdana", 8F);
         this.lblLuminaireCorrectionEnabledValue.Location = new System.Drawing.Point(245, 8);
         this.lblLuminaireCorrectionEnabledValue.Name = "lblLuminaireCorrectionEnabledValue";
         this.lblLuminaireCorrectionEnabledValue.Size = new System.Drawing.Size(22, 13);
         this.lblLuminaireCorrectionEnabledValue.TabIndex = 4;
         this.lblLuminaireCorrectionEnabledValue.Text = "No";
         // 
         // lblLuminaireOutputRatioValue
         // 
         this.lblLuminaireOutputRatioValue.AutoSize = true;
         this.lblLuminaireOutputRatioValue.Font = new System.Drawing.Font("Verdana", 8F);
         this.lblLuminaireOutputRatioValue.Location = new System.Drawing.Point(245, 28);
         this.lblLuminaireOutputRatioValue.Name = "lblLuminaireOutputRatioValue";
         this.lblLuminaireOutputRatioValue.Size = new System.Drawing.Size(0, 13);
         this.lblLuminaireOutputRatioValue.TabIndex = 3;
         //
         // LumenSelectionSummary
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.groupBoxLumenSelection);
         this.Name = "LumenSelectionSummary";
         this.Size = new System.Drawing.Size(318, 70);
         this.groupBoxLumenSelection.ResumeLayout(false);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);

      }
   }
}
