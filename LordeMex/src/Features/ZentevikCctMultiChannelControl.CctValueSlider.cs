/*
 * Routes the sldCctValue slider through the control's shared InitSlider and InitSliderState
 * helpers, one call per setup step.
 */
using System.Windows.Forms;


namespace LordeMex.Features
{
    public partial class ZentevikCctMultiChannelControl : UserControl
    {
        private void InitSliderCctValue()
        {
            InitSlider(sldCctValue);
        }
        private void InitSliderCctValueState()
        {
            InitSliderState(sldCctValue);
        }
    }
}
