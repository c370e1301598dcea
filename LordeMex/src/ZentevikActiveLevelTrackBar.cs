namespace LordeMex
{
    /// <summary>
    /// A level track bar whose bounds InitializeSceneDefaults of ZentevikDali102MC4Control sets.
    /// </summary>
    public class ZentevikActiveLevelTrackBar : ZentevikTrackBar
    {
        public int Min
        {
            get => Minimum;
            set => Minimum = value;
        }

        public int Max
        {
            get => Maximum;
            set => Maximum = value;
        }
    }
}
