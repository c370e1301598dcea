using System.Drawing;
using LordeMex.Properties;

namespace LordeMex
{
    /// <summary>
    /// The image and short text a status decorator shows for a widget status.
    /// </summary>
    public static class ZentevikWidgetHelper
    {
        public static Image GetStatusImage(BorderStatus status)
        {
            switch (status)
            {
                case BorderStatus.Busy: return Resources.ReadPending;
                case BorderStatus.Valid: return Resources.ReadSuccess;
                case BorderStatus.Invalid: return Resources.ReadError;
                default: return Resources.NoStatus;
            }
        }

        public static string GetStatusShortMessage(BorderStatus status) => status.ToString();
    }
}
