/*
 * Declares the state of a WinForms user control that edits color temperature settings: power-on,
 * system-failure, coolest and warmest values, a step size, and sixteen scene values. Each input
 * has a caption label, a numeric text box and a unit label, while the step uses a numeric up-down
 * instead. Each input also has a ZentevikStatusDecorator, and several have a stored status message
 * beside it. Four public events cover the four single-value settings only, so scene and step edits
 * have no event of their own here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace LordeMex.Features
{
    [SuppressMessage("ReSharper", "RedundantCast")]
    [SuppressMessage("ReSharper", "SuspiciousTypeConversion.Global")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    // ReSharper disable once ClassCanBeSealed.Global
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikDali209Control : UserControl
    {
        #region Private Contant

        /// <summary>
        /// Has all sixteen low bits set, so a bitwise AND with it keeps only those bits, for
        /// example 0x12345 &amp; MASK gives 0x2345.
        /// </summary>
        private const int MASK = 0xFFFF;

        #endregion

        #region Private Members

        /// <summary>
        /// Being readonly, each decorator can be assigned only in a field initializer or
        /// constructor and then stays bound to the same object for the control's lifetime.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorPowerOnCCT;
        private readonly ZentevikStatusDecorator _decoratorSystemFailureCCT;
        private readonly ZentevikStatusDecorator _decoratorCCTCoolest;
        private readonly ZentevikStatusDecorator _decoratorCCTWarmest;
        /// <summary>
        /// Unlike the per-scene decorators below it, this one is one shared decorator for the
        /// scenes as a group.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorScenes;
        private readonly ZentevikStatusDecorator _decoratorCCTStep;
        /// <summary>
        /// These sixteen fields run from scene 0 to scene 15, one for each scene text box from
        /// scene0Textbox to scene15Textbox.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorScene0;
        private readonly ZentevikStatusDecorator _decoratorScene1;
        private readonly ZentevikStatusDecorator _decoratorScene2;
        private readonly ZentevikStatusDecorator _decoratorScene3;
        private readonly ZentevikStatusDecorator _decoratorScene4;
        private readonly ZentevikStatusDecorator _decoratorScene5;
        private readonly ZentevikStatusDecorator _decoratorScene6;
        private readonly ZentevikStatusDecorator _decoratorScene7;
        private readonly ZentevikStatusDecorator _decoratorScene8;
        private readonly ZentevikStatusDecorator _decoratorScene9;
        private readonly ZentevikStatusDecorator _decoratorScene10;
        private readonly ZentevikStatusDecorator _decoratorScene11;
        private readonly ZentevikStatusDecorator _decoratorScene12;
        private readonly ZentevikStatusDecorator _decoratorScene13;
        private readonly ZentevikStatusDecorator _decoratorScene14;
        private readonly ZentevikStatusDecorator _decoratorScene15;

        /// <summary>
        /// Until something assigns it, this flag holds the bool default of false.
        /// </summary>
        private bool _configuringAllowed;

        /// <summary>
        /// Until something assigns it, this flag is also false.
        /// </summary>
        private bool _holdEvents;

        #region Scene messages

        /// <summary>
        /// These eighteen strings cover power-on, the sixteen scenes and system failure, and each
        /// is null until assigned; none of these inputs has a BorderStatus field, unlike coolest,
        /// warmest, step and the scene group.
        /// </summary>
        private string _powerOnCCTStatusMessage;
        private string _scene0StatusMessage;
        private string _scene1StatusMessage;
        private string _scene2StatusMessage;
        private string _scene3StatusMessage;
        private string _scene4StatusMessage;
        private string _scene5StatusMessage;
        private string _scene6StatusMessage;
        private string _scene7StatusMessage;
        private string _scene8StatusMessage;
        private string _scene9StatusMessage;
        private string _scene10StatusMessage;
        private string _scene11StatusMessage;
        private string _scene12StatusMessage;
        private string _scene13StatusMessage;
        private string _scene14StatusMessage;
        private string _scene15StatusMessage;
        private string _systemFailureCCTStatusMessage;

        #endregion

        /// <summary>
        /// Coolest, warmest, step and the scene group each keep a BorderStatus beside their
        /// message, so the status and its text are stored as a pair.
        /// </summary>
        private BorderStatus _cctCoolestStatus;
        private string _cctCoolestStatusMessage;
        private BorderStatus _cctWarmestStatus;
        private string _cctWarmestStatusMessage;

        /// <summary>
        /// Holds the int default of 0 until assigned, independent of numericCCTStep209's own value.
        /// </summary>
        private int _cctStep;
        private BorderStatus _cctStepStatus;
        private string _cctStepStatusMessage;
        /// <summary>
        /// These two fields are the group-level counterpart to the per-scene messages above.
        /// </summary>
        private BorderStatus _sceneStatus;
        private string _sceneStatusMessage;

        #endregion

        #region Controls

        /// <summary>
        /// The control fields are not readonly and start as null, so any code that uses them needs
        /// them to be created first.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel lblPowerOnCCT209;
        private ZentevikLabel lblSystemFailureCCT209;
        private ZentevikLabel lblCCTCoolest209;
        private ZentevikLabel lblCCTWarmest209;
        private TableLayoutPanel MainTableLayout209;
        private ZentevikLabel lblCCTWarningMessage;
        private ZentevikGroupBox grpScenes209;
        private TableLayoutPanel tableLayoutPanel2;
        private ZentevikLabel lblScene0209;
        private ZentevikLabel lblScene0209Unit;
        private ZentevikLabel lblScene1209;
        private ZentevikLabel lblScene1209Unit;
        private ZentevikLabel lblScene2209;
        private ZentevikLabel lblScene2209Unit;
        private ZentevikLabel lblScene3209;
        private ZentevikLabel lblScene3209Unit;
        private TableLayoutPanel tableLayoutCCT;
        private ZentevikLabel lblCCTIncrement209;
        /// <summary>
        /// This is the only up-down control; every other value is entered through a
        /// ZentevikNumericTextbox.
        /// </summary>
        private ZentevikNumericUpDown numericCCTStep209;
        private ZentevikLabel lblCCTIncrementUnit209;
        private ZentevikLabel lblScene4209;
        private ZentevikLabel lblScene4209Unit;
        private ZentevikLabel lblScene5209;
        private ZentevikLabel lblScene5209Unit;
        private ZentevikLabel lblScene6209;
        private ZentevikLabel lblScene6209Unit;
        private ZentevikLabel lblScene7209;
        private ZentevikLabel lblScene7209Unit;
        private ZentevikLabel lblScene8209;
        private ZentevikLabel lblScene8209Unit;
        private ZentevikLabel lblScene9209;
        private ZentevikLabel lblScene9209Unit;
        private ZentevikLabel lblScene10209;
        private ZentevikLabel lblScene10209Unit;
        private ZentevikLabel lblScene11209;
        private ZentevikLabel lblScene11209Unit;
        private ZentevikLabel lblScene12209;
        private ZentevikLabel lblScene12209Unit;
        private ZentevikLabel lblScene13209;
        private ZentevikLabel lblScene13209Unit;
        private ZentevikLabel lblScene14209;
        private ZentevikLabel lblScene14209Unit;
        private ZentevikLabel lblScene15209;
        private ZentevikLabel lblScene15209Unit;
        /// <summary>
        /// The twenty text boxes line up with the decorators: four single settings, then scenes 0
        /// through 15.
        /// </summary>
        private ZentevikNumericTextbox powerOnCCTTextbox;
        private ZentevikNumericTextbox systemFailureCCTTextbox;
        private ZentevikNumericTextbox cctCoolestTextbox;
        private ZentevikNumericTextbox cctWarmestTextbox;
        private ZentevikNumericTextbox scene0Textbox;
        private ZentevikNumericTextbox scene1Textbox;
        private ZentevikNumericTextbox scene2Textbox;
        private ZentevikNumericTextbox scene3Textbox;
        private ZentevikNumericTextbox scene4Textbox;
        private ZentevikNumericTextbox scene5Textbox;
        private ZentevikNumericTextbox scene6Textbox;
        private ZentevikNumericTextbox scene7Textbox;
        private ZentevikNumericTextbox scene8Textbox;
        private ZentevikNumericTextbox scene9Textbox;
        private ZentevikNumericTextbox scene10Textbox;
        private ZentevikNumericTextbox scene11Textbox;
        private ZentevikNumericTextbox scene12Textbox;
        private ZentevikNumericTextbox scene13Textbox;
        private ZentevikNumericTextbox scene14Textbox;
        private ZentevikNumericTextbox scene15Textbox;
        /// <summary>
        /// These unit labels go with the four single-setting text boxes, while the scene unit
        /// labels sit next to each scene label above.
        /// </summary>
        private ZentevikLabel lblPowerOnCCTUnit;
        private ZentevikLabel lblSystemFailureUnit;
        private ZentevikLabel lblCCTCoolestUnit;
        private ZentevikLabel lblCCTWarmestUnit;

        #endregion

        #region Events

        /// <summary>
        /// Each field-like event is null while nobody subscribes, so raising it calls for a null
        /// check or the ?. operator.
        /// </summary>
        public event EventHandler ChangedPowerOnCCT;
        public event EventHandler ChangedSystemFailureCCT;
        public event EventHandler ChangedCCTCoolest;
        public event EventHandler ChangedCCTWarmest;

        #endregion
    }
}
