using System.Collections.Generic;

namespace DatabaseHandler.EcoFactoryLink
{
    /// <summary>
    /// Keeps in the local database what was last downloaded from one cloud.
    /// </summary>
    public interface ICloudDatabaseHandler
    {
        /// <summary>
        /// Replaces the stored luminaire types of this handler's cloud with these.
        /// </summary>
        void SaveLuminaireTypes(List<LuminaireType> luminaireTypes);
    }
}
