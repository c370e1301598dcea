namespace FeatureOsGlb
{
    /// <summary>
    /// Scene data of the OsGlb view model. No file gives a scene field, so it carries none and
    /// Copy and Refresh have nothing to move or clear.
    /// </summary>
    public class MData_scene
    {
        /// <summary>
        /// Copies the scene fields of <paramref name="other"/> into this scene.
        /// </summary>
        public void Copy(MData_scene other)
        {
        }

        /// <summary>
        /// Clears the scene before it is dropped.
        /// </summary>
        public void Refresh()
        {
        }
    }
}
