/*
 * Sets the Absolute or Relative radio button from ValueLookup.ltj, called with 0 or 2, one button
 * and one argument per method.
 */
using System.Windows.Forms;
using LordeMex;
using LordeMex.Features;

namespace LordeMex.Features
{
    /// <summary>
    /// Injector Control UI for Coded Light. 
    /// </summary>
    public partial class ZentevikCodedLightInjectorControl : UserControl
    {
        /// <summary>
        /// A nonzero result checks the button and zero clears it; for example, ltj(0) returning 5
        /// checks rbAbsolute.
        /// </summary>
        private void UpdateAbsoluteFromModeZero()
        {
            rbAbsolute.Checked = (ValueLookup.ltj(0) != 0) ? true : false;
        }

        private void UpdateRelativeFromModeTwo()
        {
            rbRelative.Checked = (ValueLookup.ltj(2) != 0) ? true : false;
        }

        /// <summary>
        /// Feeds argument 2 into rbAbsolute, the same argument UpdateRelativeFromModeTwo feeds into
        /// rbRelative.
        /// </summary>
        private void UpdateAbsoluteFromModeTwo()
        {
            rbAbsolute.Checked = (ValueLookup.ltj(2) != 0) ? true : false;
        }   

        private void UpdateRelativeFromModeZero()
        {
            rbRelative.Checked = (ValueLookup.ltj(0) != 0) ? true : false;
        }
    }
}
