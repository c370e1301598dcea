/*
 * Copies level settings edited in a multi-channel control into the matching view-model parameters,
 * one event handler per level and channel. Each handler checks FeatureVersion: a value of 3 reads
 * from _controlMC3, and any other value reads from _controlMC4. The fourth-channel handlers skip
 * that check and always read _controlMC4. Every value is cast to byte before it is assigned to the
 * parameter's Value. The handlers hold no state of their own; they only move one value from the
 * control to the view model.
 */
using Feature_DALI_Lifesense_Rail.View;
using FeatureDali102MC;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    internal partial class Dali102MCView : ViewBase
    {
        #region Event Handling

        /// <summary>
        /// Writes the first-channel minimum level into MinLevel.
        /// </summary>
        private void ControlOnChangedMinLevel(object sender, System.EventArgs args)
        {
            // Only version 3 selects _controlMC3, so an unexpected version such as 5 still reads
            // from _controlMC4.
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.MinLevel.Value = (byte)_controlMC3.MinLevel;
            }
            else
            {
                _viewModel.MinLevel.Value = (byte)_controlMC4.MinLevel;
            }
        }

        /// <summary>
        /// Follows the same version split, but writes the second-channel minimum level into
        /// MinLevel_2.
        /// </summary>
        private void ControlOnChangedMinLevel2(object sender, System.EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.MinLevel_2.Value = (byte)_controlMC3.MinLevel2;
            }
            else
            {
                _viewModel.MinLevel_2.Value = (byte)_controlMC4.MinLevel2;
            }
        }

        /// <summary>
        /// System-failure levels for channels one to three follow the same pattern, writing
        /// SystemFailureLevel, SystemFailureLevel_2 and SystemFailureLevel_3.
        /// </summary>
        private void ControlOnChangedSystemFailureLevel(object sender, System.EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.SystemFailureLevel.Value = (byte)_controlMC3.SystemFailureLevel;
            }
            else
            {
                _viewModel.SystemFailureLevel.Value = (byte)_controlMC4.SystemFailureLevel;
            }
        }

        private void ControlOnChangedSystemFailureLevel2(object sender, System.EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.SystemFailureLevel_2.Value = (byte)_controlMC3.SystemFailureLevel2;
            }
            else
            {
                _viewModel.SystemFailureLevel_2.Value = (byte)_controlMC4.SystemFailureLevel2;
            }
        }

        private void ControlOnChangedSystemFailureLevel3(object sender, System.EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.SystemFailureLevel_3.Value = (byte)_controlMC3.SystemFailureLevel3;
            }
            else
            {
                _viewModel.SystemFailureLevel_3.Value = (byte)_controlMC4.SystemFailureLevel3;
            }
        }

        /// <summary>
        /// Has no version branch: it always reads _controlMC4, even when FeatureVersion is 3.
        /// </summary>
        private void ControlOnChangedSystemFailureLevel4(object sender, System.EventArgs args)
        {
            _viewModel.SystemFailureLevel_4.Value = (byte)_controlMC4.SystemFailureLevel4;
        }

        /// <summary>
        /// Power-on levels use the same version split as the minimum levels.
        /// </summary>
        private void ControlOnChangedPowerOnLevel(object sender, System.EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.PowerOnLevel.Value = (byte)_controlMC3.PowerOnLevel;
            }
            else
            {
                _viewModel.PowerOnLevel.Value = (byte)_controlMC4.PowerOnLevel;
            }
        }

        /// <summary>
        /// Channels two and three write to PowerOnLevel_MC_2 and PowerOnLevel_MC_3, not to names
        /// ending in a plain _2 or _3 like the other levels.
        /// </summary>
        private void ControlOnChangedPowerOnLevel2(object sender, System.EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.PowerOnLevel_MC_2.Value = (byte)_controlMC3.PowerOnLevel2;
            }
            else
            {
                _viewModel.PowerOnLevel_MC_2.Value = (byte)_controlMC4.PowerOnLevel2;
            }
        }

        private void ControlOnChangedPowerOnLevel3(object sender, System.EventArgs args)
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _viewModel.PowerOnLevel_MC_3.Value = (byte)_controlMC3.PowerOnLevel3;
            }
            else
            {
                _viewModel.PowerOnLevel_MC_3.Value = (byte)_controlMC4.PowerOnLevel3;
            }
        }

        /// <summary>
        /// Like the fourth system-failure handler, it reads _controlMC4 with no version check and
        /// writes PowerOnLevel_MC_4.
        /// </summary>
        private void ControlOnChangedPowerOnLevel4(object sender, System.EventArgs args)
        {
            _viewModel.PowerOnLevel_MC_4.Value = (byte)_controlMC4.PowerOnLevel4;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Dali102MCView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Dali102MCView";
            this.Size = new System.Drawing.Size(70, 70);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
