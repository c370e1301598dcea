/*
 * Holds the fixed colors and gradient modes of the docking theme as static read-only properties,
 * set once when the class is first used. Each gradient pair has the same start and end color, so
 * captions, tabs and strips draw as flat fills: active tabs are light grey with dark text, and
 * inactive tabs and captions are mid grey with white text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MultiOne.Forms.Theme
{
    public static class MultiOneColorScheme
    {
        #region Properties

        /// <summary>
        /// Read by the MultiOneDockPanel constructor as the panel background, and equal to both
        /// dock strip colors, so the strip and the panel show as one grey.
        /// </summary>
        public static Color DockBackColor { get; } = Color.FromArgb(100, 100, 100);

        public static Color ActiveCaptionGradientEndColor { get; } = Color.FromArgb(150, 150, 150);

        public static Color ActiveCaptionGradientStartColor { get; } = Color.FromArgb(150, 150, 150);

        public static Color ActiveCaptionGradientTextColor { get; } = Color.White;

        public static Color InactiveCaptionGradientEndColor { get; } = Color.FromArgb(150, 150, 150);

        public static Color InactiveCaptionGradientStartColor { get; } = Color.FromArgb(150, 150, 150);

        public static Color InactiveCaptionGradientTextColor { get; } = Color.White;

        public static Color ActiveTabGradientEndColor { get; } = Color.FromArgb(225, 225, 225);

        public static Color ActiveTabGradientStartColor { get; } = Color.FromArgb(225, 225, 225);

        public static Color ActiveTabGradientTextColor { get; } = Color.FromArgb(25, 25, 25);

        /// <summary>
        /// Both ends are 225 grey, so the vertical direction has no visible effect unless the two
        /// colors are made to differ.
        /// </summary>
        public static LinearGradientMode ActiveTabGradientLinearGradientMode { get; } = LinearGradientMode.Vertical;

        public static Color InactiveTabGradientEndColor { get; } = Color.FromArgb(150, 150, 150);

        public static Color InactiveTabGradientStartColor { get; } = Color.FromArgb(150, 150, 150);

        public static Color InactiveTabGradientTextColor { get; } = Color.FromArgb(255, 255, 255);

        public static Color DockStripGradientStartColor { get; } = Color.FromArgb(100, 100, 100);

        public static Color DockStripGradientEndColor { get; } = Color.FromArgb(100, 100, 100);

        public static Color TabGradientEndColor { get; } = Color.FromArgb(150, 150, 150);

        public static Color TabGradientStartColor { get; } = Color.FromArgb(150, 150, 150);

        /// <summary>
        /// Same as above: with 150 grey at both ends, the mode changes nothing on screen.
        /// </summary>
        public static LinearGradientMode TabGradientLinearGradientMode { get; } = LinearGradientMode.Vertical;

        public static Color TabGradientTextColor { get; } = Color.White;

        #endregion
    }
}
