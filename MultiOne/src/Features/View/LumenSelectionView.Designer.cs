namespace MultiOne.Features.View
{
   using System;
   using System.Drawing;
   using System.Windows.Forms;

   using FeatureLumenSelection;

   using LordeMex;
   using LordeMex.Features;

   class LumenSelectionView : UserControl
   {
      private readonly LumenSelectionViewModel _viewModel;
      private readonly PrivilegesWrapper.IPrivilegesAdapter _privileges;
      private ZentevikLumenSelectionControl _control;
      private bool _suspendEventHandling;

      internal LumenSelectionView(LumenSelectionViewModel viewModel, PrivilegesWrapper.IPrivilegesAdapter privileges)
      {
         _viewModel = viewModel;
         _viewModel.InitialLoad = true;
         _privileges = privileges;
         _viewModel.ViewModelReplaced += ViewModelValuesReplaced;
         _viewModel.PropertyChanged += ViewModelValuesReplaced;
         InitializeComponent();
         AddControls();
      }

      protected override void Dispose(bool disposing)
      {
         _viewModel.ViewModelReplaced -= ViewModelValuesReplaced;
         _viewModel.PropertyChanged -= ViewModelValuesReplaced;

         if (_control != null)
         {
            _control.LumenLevelValueCorrected -= SliderLumenLevelChanged;
            _control.LumenLevelChanged -= ZentevikLumenSelectionLumenLevelChanged;
            _control.LuminaireOutputRatioChanged -= ZentevikLumenSelectionLuminaireOutputRatioChanged;
            _control.LumenCorrectionEnabledChanged -= ZentevikLumenSelectionLumenCorrectionEnabledChanged;
         }

         base.Dispose(disposing);
      }

      private void AddControls()
      {
         if (!Controls.Contains(_control))
         {
            _control = new ZentevikLumenSelectionControl();
            _control.BackColor = Color.FromArgb(255, 255, 255);
            _control.Dock = DockStyle.Fill;
            _control.LumenCorrectionEnabled = false;
            _control.Location = new Point(0, 0);
            _control.Name = "_zentevikLumenSelection";
            _control.Size = new Size(616, 113);
            _control.TabIndex = 0;

            _control.LumenLevelValueCorrected += SliderLumenLevelChanged;
            _control.LumenLevelChanged += ZentevikLumenSelectionLumenLevelChanged;
            _control.LuminaireOutputRatioChanged += ZentevikLumenSelectionLuminaireOutputRatioChanged;
            _control.LumenCorrectionEnabledChanged += ZentevikLumenSelectionLumenCorrectionEnabledChanged;
            Controls.Add(_control);
            CopyViewModelToControl();
            InitializePrivileges();
         }
      }

      private void SliderLumenLevelChanged(object sender, EventArgs eventArgs)
      {
         if (_viewModel.InitialLoad && !_viewModel.InitialRead)
         {
            _viewModel.LumenLevel.Value = (int)Math.Round(_control.LumenLevel * 100.0 / _control.LuminaireOutputRatio);
         }
      }

      private void CopyViewModelToControl()
      {
         if (_control != null)
         {
            _suspendEventHandling = true;
            _control.MinimumLuminaireOutputRatio = _viewModel.LuminaireOutputRatio.Min;
            _control.MaximumLuminaireOutputRatio = _viewModel.LuminaireOutputRatio.Max;
            _control.LuminaireOutputRatio = _viewModel.LuminaireOutputRatio.Value;
            _control.LuminaireOutputRatioStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.LuminaireOutputRatio.Status);
            _control.LuminaireOutputRatioStatusMessage = _viewModel.LuminaireOutputRatio.StatusMessage;
            _control.LumenCorrectionEnabled = _viewModel.LumenCorrectionEnabled.Value;
            _control.StepSize = _viewModel.GuiStepSize != 0 ? _viewModel.GuiStepSize : 1;
            _control.MinimumLumenLevel = _viewModel.GuiMinimumLumenLevel;
            _control.MaximumLumenLevel = _viewModel.GuiMaximumLumenLevel;
            _control.LumenLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.LumenLevel.Status);
            _control.LumenLevelStatusMessage = _viewModel.LumenLevel.StatusMessage;
            _control.LumenLevel = _viewModel.GuiLumenLevel;
            _viewModel.InitialLoad = false;
            _viewModel.InitialRead = false;
            _suspendEventHandling = false;
         }
      }

      private void InitializePrivileges()
      {
         if (_control != null)
         {
            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(PrivilegesWrapper.Feature.LumenSelection, PrivilegesWrapper.FeatureOperation.ConfigurationModify);
         }
      }

      private void ViewModelValuesReplaced(object sender, EventArgs e)
      {
         if (!_suspendEventHandling)
         {
            CopyViewModelToControl();
         }
      }

      private void ZentevikLumenSelectionLumenLevelChanged(object sender, EventArgs e)
      {
         if (!_suspendEventHandling)
         {
            _viewModel.LumenLevel.Value = (int)Math.Round(_control.LumenLevel * 100.0 / _control.LuminaireOutputRatio);
         }
      }

      private void ZentevikLumenSelectionLuminaireOutputRatioChanged(object sender, EventArgs e)
      {
         if (!_suspendEventHandling)
         {
            if (!_viewModel.InitialLoad)
            {
               _viewModel.LumenCorrectionEnabled.Value = _control.LumenCorrectionEnabled;
            }
            _viewModel.LuminaireOutputRatio.Value = _control.LuminaireOutputRatio;
         }
      }

      private void ZentevikLumenSelectionLumenCorrectionEnabledChanged(object sender, EventArgs e)
      {
         if (!_suspendEventHandling)
         {
            _viewModel.LumenCorrectionEnabled.Value = _control.LumenCorrectionEnabled;
            _viewModel.LuminaireOutputRatio.Value = _control.LuminaireOutputRatio;
         }
      }

      private void InitializeComponent()
      {
         this.SuspendLayout();
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Name = "LumenSelectionView";
         this.Size = new Size(633, 113);
         this.ResumeLayout(false);
      }
   }
}
