/*
 * Exposes the lower and upper scene dim level bounds as read-only values from ConstantTable.arr.
 */
namespace FeatureActiLume.ViewModelDefaults
{
    public static class ActiLumeSceneViewModelDefaults
    {
        public static int MinDimLevel
        {
            get { return ConstantTable.arr(0); }
        }

        public static int MaxDimLevel
        {
            get { return ConstantTable.arr(21); }
        }
    }
}
