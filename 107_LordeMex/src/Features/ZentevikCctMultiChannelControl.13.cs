using System.Windows.Forms;

using Utility.DataTypes;
using Zentevik.ZentevikControlLib;
using Utility.HW;
using Zentevik.CctSpectrumWidgetLib;
using Utility.Resources.MultiLanguage;
using Zentevik.LordeMex;
using FadeBehaviour = Utility.Resources.MultiLanguage.FadeBehaviour;
using ScaleMode = Utility.Resources.MultiLanguage.ScaleMode;

namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        /// <summary>
        /// Both methods pass the same sldCctValue slider, so one sets up the control and the other
        /// only its state, matching the Init pattern.
        /// </summary>
        private void InitSliderCctValue()
        {
            InitSlider(sldCctValue);
        }
        /// <summary>
        /// Uses the shared InitSliderState helper.
        /// </summary>
        private void InitSliderCctValueState()
        {
            InitSliderState(sldCctValue);
        }
    }
}
