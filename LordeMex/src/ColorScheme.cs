/*
 * Holds the application's shared palette and fonts as private static readonly Color and Font
 * fields, and exposes them through nested static classes, one per control kind or view. Each
 * public member is set to one of the private fields or to a named system colour. Many public
 * members point at the same private field, so changing one private value recolours every member
 * bound to it. Fonts are built once when ColorScheme is first used and are then shared by
 * reference between the nested classes. Colours are copied by value, because Color is a struct.
 */
#region namespace

using System.Drawing;
using System.Runtime.InteropServices;
using Languages;

#endregion

namespace LordeMex
{
  /// <summary>
  /// Could have been an XML file but that would require distributing said XML file
  /// which is escallating. Settings through hard-coded but centralized colors
  /// should well suffice :- ) Just for readability/maintainability: it also prevents
  /// declaring too many static fields.
  /// </summary>
  [ComVisible(false)]
  public static class ColorScheme
  {
    #region private readonly colors

    // Normal grayscales
    private static readonly Color _cxa = Color.FromArgb(2, 2, 2);
    /// <summary>
    /// Color.FromArgb with three arguments gives a fully opaque colour (alpha 255). The fields are
    /// not in numeric order, so look up a field's value by its name rather than by its place in the
    /// list.
    /// </summary>
    private static readonly Color _cxb = Color.FromArgb(27, 27, 27);
    /// <summary>
    /// _cxc has the same components as _cga, and _cxe the same as _cgb below. They are still
    /// separate fields, so editing one leaves the other unchanged.
    /// </summary>
    private static readonly Color _cxc = Color.FromArgb(20, 20, 20);
    private static readonly Color _cxd = Color.FromArgb(28, 28, 28);
    private static readonly Color _cxe = Color.FromArgb(19, 19, 19);
    private static readonly Color _cxf = Color.FromArgb(29, 29, 29);
    private static readonly Color _cxg = Color.FromArgb(30, 30, 30);
    private static readonly Color _cxh = Color.FromArgb(31, 31, 31);
    private static readonly Color _cxi = Color.FromArgb(32, 32, 32);
    private static readonly Color _cxj = Color.FromArgb(33, 33, 33);
    // Normal colors
    private static readonly Color _cxk = Color.FromArgb(34, 33, 2);
    private static readonly Color _cxl = Color.FromArgb(35, 34, 2);
    private static readonly Color _cxm = Color.FromArgb(2, 33, 33);
    private static readonly Color _cxn = Color.FromArgb(2, 34, 33);
    private static readonly Color _cxo = Color.FromArgb(33, 36, 2);
    private static readonly Color _cxp = Color.FromArgb(34, 2, 2);
    private static readonly Color _cxq = Color.FromArgb(17, 37, 38);
    // Greyscales
    private static readonly Color _cga = Color.FromArgb(20, 20, 20);
    /// <summary>
    /// _cgb repeats _cxe's components and _cgc repeats _cxj's. Two unnamed FromArgb colours with
    /// equal components compare equal with ==.
    /// </summary>
    private static readonly Color _cgb = Color.FromArgb(19, 19, 19);
    private static readonly Color _cgc = Color.FromArgb(33, 33, 33);
    private static readonly Color _cgd = Color.FromArgb(35, 39, 40);
    private static readonly Color _cge = Color.FromArgb(41, 42, 43);
    private static readonly Color _cgf = Color.FromArgb(44, 31, 45);
    private static readonly Color _cgg = Color.FromArgb(46, 47, 48);
    private static readonly Color _cgh = Color.FromArgb(49, 50, 51);
    private static readonly Color _cgi = Color.FromArgb(52, 41, 42);
    private static readonly Color _cgj = Color.FromArgb(53, 36, 54);
    // Remaining/purpose-driven
    private static readonly Color _someKindOfOrange = Color.FromArgb(55, 56, 23);
    /// <summary>
    /// _darkLime feeds only ZentevikStatusTabColors.ProgressBarDark.
    /// </summary>
    private static readonly Color _darkLime = Color.FromArgb(35, 57, 2);
    /// <summary>
    /// _brightYellow feeds only ZentevikStatusTabColors.WarningStatus.
    /// </summary>
    private static readonly Color _brightYellow = Color.FromArgb(33, 33, 2);
    /// <summary>
    /// _someKindOfGray feeds only ZentevikStatusTabColors.StatusBorder.
    /// </summary>
    private static readonly Color _someKindOfGray = Color.FromArgb(58, 58, 58);
    // United fonts
    private static readonly Font _defaultFont = new Font(Properties.Resources.User_Interface_Font, 8.25F, FontStyle.Regular);
    /// <summary>
    /// Every font takes its family name from the User_Interface_Font resource string. The
    /// three-argument Font constructor measures size in points. If building any font throws, the
    /// static initialiser fails, and every later access to ColorScheme or to any nested class that
    /// reads it throws TypeInitializationException.
    /// </summary>
    private static readonly Font _defaultFontBold = new Font(Properties.Resources.User_Interface_Font, 8.25F, FontStyle.Bold);
    private static readonly Font _defaultFontLarge = new Font(Properties.Resources.User_Interface_Font, 9.00F, FontStyle.Regular);
    private static readonly Font _defaultFontLargeBold = new Font(Properties.Resources.User_Interface_Font, 9.00F, FontStyle.Bold);
    /// <summary>
    /// Despite its name, _defaultFont12 is 9 points regular, identical in family, size and style to
    /// _defaultFontLarge, but a separate Font object.
    /// </summary>
    private static readonly Font _defaultFont12 = new Font(Properties.Resources.User_Interface_Font, 9.00F, FontStyle.Regular);
    /// <summary>
    /// _defaultFont16 and _defaultFont18 are both 10 points regular, again as two distinct objects.
    /// </summary>
    private static readonly Font _defaultFont16 = new Font(Properties.Resources.User_Interface_Font, 10.00F, FontStyle.Regular);
    private static readonly Font _defaultFont18 = new Font(Properties.Resources.User_Interface_Font, 10.00F, FontStyle.Regular);

    #endregion

    /// <summary>
    /// Reading any member here runs ColorScheme's static initialiser first, so the private fields
    /// are always set before they are copied.
    /// </summary>
    public static class GeneralColors
    {
      /// <summary>
      /// _cxp is also used for button warning borders, status-tab and label errors, label red text
      /// and network collisions, so changing _cxp changes all of them together.
      /// </summary>
      public static readonly Color StatusBorderError = _cxp;
      public static readonly Color StatusBorderWarning = _cgg;
      public static readonly Color StatusBorderNoBorder = _cxj;
      /// <summary>
      /// The busy border and BackgroundColor3 are the same value, _cxg.
      /// </summary>
      public static readonly Color StatusBorderBusy = _cxg;
      public static readonly Color BackgroundColor4 = _cxe;
      public static readonly Color BackgroundColor3 = _cxg;
      public static readonly Color BackgroundColor2 = _cxi;
      /// <summary>
      /// BackgroundColor1, TextColorBright and StatusBorderNoBorder all resolve to _cxj.
      /// </summary>
      public static readonly Color BackgroundColor1 = _cxj;
      public static readonly Color ForegroundColor1 = _cxa;
      public static readonly Color TextColor = _cxd;
      public static readonly Color TextColorDark = _cxb;
      public static readonly Color TextColorBright = _cxj;
      /// <summary>
      /// The selected and pressed states differ only in background; both use _cxb for foreground.
      /// </summary>
      public static readonly Color SelectedBackColor = _cxk;
      public static readonly Color SelectedForeColor = _cxb;
      public static readonly Color PressedBackColor = _cxo;
      public static readonly Color PressedForeColor = _cxb;
      // Font settings...  
      public static readonly Font DefaultFont = _defaultFont;
      public static readonly Font DefaultFontBold = _defaultFontBold;
      public static readonly Font DefaultFontLarge = _defaultFontLarge;
      public static readonly Font DefaultFontLargeBold = _defaultFontLargeBold;
    }

    /// <summary>
    /// Button dark and bright shades come from the grayscale block, while the borders and focus
    /// come from the status and purpose-driven colours.
    /// </summary>
    public static class ZentevikButtonColors
    {
      public static readonly Color PressedDarkColor = _cxa;
      /// <summary>
      /// PressedBrightColor and BrightColor are both _cxf, so the bright shade does not change when
      /// pressed.
      /// </summary>
      public static readonly Color PressedBrightColor = _cxf;
      public static readonly Color InactiveColor = _cxg;
      public static readonly Color DarkColor = _cxd;
      public static readonly Color BrightColor = _cxf;
      public static readonly Color ForeColor = _cxj;
      // This one's 'Transparent' because the Automation Framework prefers it as such
      public static readonly Color BorderColor = Color.Transparent;
      /// <summary>
      /// The warning and OK borders reuse the status colours _cxp and _cxl, matching ErrorStatus
      /// and SuccessStatus in ZentevikStatusTabColors.
      /// </summary>
      public static readonly Color BorderWarningColor = _cxp;
      public static readonly Color BorderOkColor = _cxl;
      /// <summary>
      /// FocusColor is the only member bound to _someKindOfOrange.
      /// </summary>
      public static readonly Color FocusColor = _someKindOfOrange;
      // Fonts
      public static readonly Font ButtonFont = _defaultFont;
      public static readonly Font ButtonFontBold = _defaultFontBold;
      public static readonly Font ButtonFontLarge = _defaultFontLarge;
      public static readonly Font ButtonFontLargeBold = _defaultFontLargeBold;
    }

    /// <summary>
    /// TextColor and GridColor share _cxe, so cell text and grid lines use one colour.
    /// </summary>
    public static class ZentevikDataGridViewColors
    {
      public static readonly Color HeaderFontColor = _cxj;
      public static readonly Color TextColor = _cxe;
      public static readonly Color HeaderColor = _cxf;
      public static readonly Color DarkColor = _cxh;
      public static readonly Color BrightColor = _cxi;
      public static readonly Color GridColor = _cxe;
    }

    /// <summary>
    /// The selected tab uses _cxb text on _cxi; inactive tabs invert to _cxj text on _cxg.
    /// </summary>
    public static class ZentevikTabControlColors
    {
      public static readonly Color SelectedColor = _cxi;
      public static readonly Color InactiveColor = _cxg;
      public static readonly Color ActiveTextColor = _cxb;
      public static readonly Color InactiveTextColor = _cxj;
    }

    /// <summary>
    /// The group caption uses the bold 8.25-point font and the label inside uses the regular one.
    /// </summary>
    public static class ZentevikGroupsBoxColors
    {
      public static readonly Color BackColor = _cxj;
      public static readonly Color ForeColor = _cxe;
      public static readonly Font Font = _defaultFontBold;
      public static readonly Font LabelFont = _defaultFont;
    }

    // ReSharper disable InconsistentNaming
    public static class ZentevikGraphControlColors
    {
      public static readonly Color BackColor = _cxj;
      public static readonly Color DarkColor = _cxo;
      /// <summary>
      /// Named colours such as Color.Yellow carry a known-colour identity, so they do not compare
      /// equal with == to a FromArgb colour of the same components.
      /// </summary>
      public static readonly Color BrightColor = Color.Yellow;
      public static readonly Color LineColor = Color.Black;
      public static readonly Color LineSelectedColor = Color.Red;
      public static readonly Color MarkColor = Color.White;
      public static readonly Color MarkSelectedColor = Color.Red;
      public static readonly Color GridColor = Color.White;
      public static readonly Color GridBackColor = _cxh;
      public static readonly Color AxisColor = Color.Black;
      public static readonly Color ConstantLineColor = Color.Red;
    }
    // ReSharper restore InconsistentNaming

    public static class ZentevikCloColors
    {
      /// <summary>
      /// The top and bottom colours are separate fields, _cxn and _cxe.
      /// </summary>
      public static readonly Color TopColor = _cxn;
      public static readonly Color BottomColor = _cxe;
    }

    public static class ZentevikTrackBarColors
    {
      public static readonly Color BackColor = _cxj;
      public static readonly Color ForeColor = _cxa;
    }

    public static class ZentevikCheckBoxColors
    {
      public static readonly Color BackColor = _cxj;
      public static readonly Color CheckBoxColor = _cxg;
      public static readonly Color CheckColor = _cxa;
      public static readonly Color InactiveForeColor = _cxg;
      public static readonly Font Font = _defaultFont;
    }

    public static class ZentevikCollapsiblePanelColors
    {
      /// <summary>
      /// ProgressColor uses _cxl, the same value as the success colours.
      /// </summary>
      public static readonly Color ProgressColor = _cxl;
      public static readonly Color HeaderColorBright = _cxg;
      /// <summary>
      /// HeaderColorBright and HeaderColorDark are both _cxg, so only the header font colour tells
      /// the two variants apart.
      /// </summary>
      public static readonly Color HeaderColorDark = _cxg;
      public static readonly Color HeaderFontColorDark = _cxb;
      public static readonly Color HeaderFontColorBright = _cxj;
    }

    public static class ZentevikScrollablePanelColors
    {
      public static readonly Color Background = _cxi;
      public static readonly Color ScrollInactiveBackground = _cxg;
      public static readonly Color ScrollInactiveForeground = _cxj;
      public static readonly Color ScrollInactiveBorder = _cxa;
      /// <summary>
      /// The active scroll background is the only member bound to _cxc; the other scroll parts
      /// match the inactive state apart from background.
      /// </summary>
      public static readonly Color ScrollActiveBackground = _cxc;
      public static readonly Color ScrollActiveForeground = _cxj;
      public static readonly Color ScrollActiveBorder = _cxa;
    }

    public static class ZentevikStatusTabColors
    {
      public static readonly Color InactiveBackground = _cxh;
      public static readonly Color InactiveForeground = _cxe;
      public static readonly Color ActiveBackground = _cxj;
      public static readonly Color ActiveForeground = _cxe;
      // Compound colors
      public static readonly Color ProgressBarDark = _darkLime;
      public static readonly Color ProgressBarLight = _cxk;
      // Status colors
      public static readonly Color PendingStatus = _cxj;
      public static readonly Color InProgressStatus = _cxj;
      public static readonly Color SuccessStatus = _cxl;
      public static readonly Color WarningStatus = _brightYellow;
      public static readonly Color ErrorStatus = _cxp;
      // Other
      public static readonly Color StatusBorder = _someKindOfGray;
      /// <summary>
      /// The status tab font is the shared bold 8.25-point instance.
      /// </summary>
      public static readonly Font Font = _defaultFontBold;
    }

    public static class ZentevikVerticalTabControlColors
    {
      /// <summary>
      /// Background and HeaderBackground are both _cxi, so the header blends into the body unless
      /// something else marks it.
      /// </summary>
      public static readonly Color Background = _cxi;
      public static readonly Color HeaderBackground = _cxi;
      public static readonly Color HeaderForeground = _cxe;
      public static readonly Font HeaderFont = _defaultFontBold;
    }

    public static class ZentevikLabelColors
    {
      /// <summary>
      /// Font12 is 9 points, and Font16 and Font18 are both 10 points; the numbers in the names do
      /// not match the sizes.
      /// </summary>
      public static readonly Font Font = _defaultFont;
      public static readonly Font Font12 = _defaultFont12;
      public static readonly Font Font16 = _defaultFont16;
      public static readonly Font Font18 = _defaultFont18;
      public static readonly Color ForeColorBlack = _cxa;
      public static readonly Color ForeColorGray = _cxd;
      public static readonly Color ForeColorGreen = _cxl;
      /// <summary>
      /// ForeColorOrange is _cxo, the same value as GeneralColors.PressedBackColor and the graph
      /// DarkColor.
      /// </summary>
      public static readonly Color ForeColorOrange = _cxo;
      public static readonly Color ForeColorRed = _cxp;
      public static readonly Color ForeColorWhite = _cxj;
      /// <summary>
      /// ForeColorBlue is the only member bound to _cxq.
      /// </summary>
      public static readonly Color ForeColorBlue = _cxq;
      public static readonly Color SuccessStatus = _cxl;
      public static readonly Color ErrorStatus = _cxp;
    }

    public static class ZentevikComboBoxColors
    {
      /// <summary>
      /// Only a font is defined for combo boxes; their colours come from elsewhere.
      /// </summary>
      public static readonly Font Font = _defaultFont;
    }

    public static class ZentevikTextBoxColors
    {
      public static readonly Color ActiveForeColor = _cxa;
      /// <summary>
      /// This is the same entry as ZentevikCheckBoxColors.InactiveForeColor, so disabled text in
      /// text boxes and check boxes matches.
      /// </summary>
      public static readonly Color InactiveForeColor = _cxg;
      public static readonly Font Font = _defaultFont;
      public static readonly Font FontBold = _defaultFontBold;
      public static readonly Font FontLarge = _defaultFontLarge;
      public static readonly Font FontLargeBold = _defaultFontLargeBold;
    }

    /// <summary>
    /// These members mix scheme fields with named system colours. BackColorSelected and
    /// ForeColorSelected swap roles so that ForeColorSelected equals BackColor.
    /// </summary>
    public static class NetworkViewColors
    {
      public static readonly Color CollisionStatus = _cxp;
      public static readonly Color UnsupportedStatus = Color.DodgerBlue;
      public static readonly Color ForeColor = _cxa;
      public static readonly Color BackColor = _cxj;
      public static readonly Color ForeColorSelected = _cxj;
      public static readonly Color BackColorSelected = Color.DarkBlue;
      public static readonly Color IsInUpdateMode = Color.Firebrick;
      public static readonly Color UnidentifiedOrUnInitialized = Color.Orange;
    }
  }
}
