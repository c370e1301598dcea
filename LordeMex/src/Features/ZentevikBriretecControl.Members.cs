namespace LordeMex.Features
{
    /// <summary>
    /// The member the control's constructor, HasBriretecMin and the enabled check box call but no
    /// file held.
    /// </summary>
    public partial class ZentevikBriretecControl
    {
        /// <summary>
        /// The minimum row shows only when the device has a BRIRETEC minimum.
        /// </summary>
        private void UpdateHasBriretecMin()
        {
            lblBriretecMin.Visible = _hasBriretecMin;
            briretecMinSlider.Visible = _hasBriretecMin;
        }
    }
}
