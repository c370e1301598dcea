/*
 * Holds a wired ActiLume scene's switch-on level and application time through internal properties,
 * and provides a static lookup that converts a lamp selection number into a general dimming DALI
 * group type value.
 */
namespace FeaturesHandler.Scripts.ActiLume
{
    public class ActiLumeWiredSceneData
    {
        #region Fields
        int _switchOnLevel;
        int _sceneApplicationTime;
        #endregion

        #region Properties
        internal int SwitchOnLevel
        {
            get { return _switchOnLevel; }
            set { _switchOnLevel = value; }
        }
        internal int SceneApplicationTime
        {
            get { return _sceneApplicationTime; }
            set { _sceneApplicationTime = value; }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Checks the input against ten fixed values in turn and returns the paired result; some
        /// results are negative. Example: 128 returns 4601 and 126 returns -251, while 129 matches
        /// nothing and returns -1, as does any unlisted input.
        /// </summary>
        internal static int ConvertLampSelectionToGeneralDimmingDaliGroupTypeEnum(int value)
        {
            if (value == 115)
            {
                return 247;
            }
            if (value == 124)
            {
                return 254;
            }
            if (value == 126)
            {
                return -251;
            }
            if (value == 127)
            {
                return 244;
            }
            if (value == 128)
            {
                return 4601;
            }
            if (value == 132)
            {
                return -244;
            }
            if (value == 137)
            {
                return -256;
            }
            if (value == 138)
            {
                return -243;
            }
            if (value == 139)
            {
                return -245;
            }
            if (value == 140)
            {
                return -250;
            }
            return -1;
        }
        #endregion
    }
}
