namespace LordeMex
{
    /// <summary>
    /// A check box whose state stands for one of two values. ZentevikCodedMainsControl gives the
    /// check boxes among its inputs their defaults through InitializeValueDefaults.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ZentevikPrimaryCheckBox : ZentevikCheckBox
    {
        /// <summary>
        /// As with the spinners beside it, the box starts at its minimum: checked only when the
        /// minimum is not 0.
        /// </summary>
        public void InitializeValueDefaults(int maximum, int minimum)
        {
            Checked = minimum != 0;
        }
    }
}
