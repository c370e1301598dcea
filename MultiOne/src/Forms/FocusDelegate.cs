namespace MultiOne.Forms
{
    /// <summary>
    /// Tells the main form which document got the focus (ParentUserForm.InvokeFocusDelegate).
    /// </summary>
    public delegate void FocusDelegate(ParentUserForm form);
}
