namespace MultiOne.MenuStrip
{
    /// <summary>
    /// IsBuilding while MenuStripController builds the menus, so updates wait until it is Normal.
    /// </summary>
    internal enum MenuStripState
    {
        Normal,
        IsBuilding
    }
}
