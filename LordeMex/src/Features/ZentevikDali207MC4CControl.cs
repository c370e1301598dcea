using System;
using System.Windows.Forms;
using Color = System.Drawing.Color;


namespace LordeMex.Features
{
    // --- D207mc4c version ---

    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ZentevikDali207MC4CControl : UserControl
    {
        #region Data Members

        // -------------------------------------
        // --- Decorator Data Members -- START
        // -------------------------------------

        /// <summary>
        /// Control main decorator: Fast Fade Time.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorFadeTime;
        /// <summary>
        /// Like every decorator field here, this one is readonly, so it can be assigned only in a
        /// field initializer or a constructor of this class, never after construction.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorFadeTime2;

        /// <summary>
        /// Control main decorator: Dimming Curve.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorDimCurve;
        /// <summary>
        /// Second dimming curve decorator, kept beside the first so the two slave channels can be
        /// handled in parallel.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorDimCurve2;

        /// <summary>
        /// MC3 Specific decorators.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorFadeTime3;
        /// <summary>
        /// MC3 decorators are readonly too; the control cannot swap them for new instances later.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorDimCurve3;

        /// <summary>
        /// MC4 Specific decorators.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorFadeTime4;
        /// <summary>
        /// MC4 decorators follow the same readonly rule as the MC3 pair above.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorDimCurve4;

        /// <summary>
        /// Starts as false, as every bool field does until it is assigned.
        /// </summary>
        private bool _holdEvents;

        // -----------------------------------
        // Main Dimming Curve Decorator Section:
        // -----------------------------------

        /// <summary>
        /// D207 Slave Number 1 - Dimming Curve.
        /// </summary>
        private int _dimmingCurve;
        /// <summary>
        /// D207 Slave Number 2 - Dimming Curve.
        /// </summary>
        private int _dimmingCurve2;

        /// <summary>
        /// D207 Slave Number 1 Dimming Curve Status.
        /// </summary>
        private BorderStatus _dimmingCurveStatus;
        /// <summary>
        /// D207 Slave Number 2 Dimming Curve Status.
        /// </summary>
        private BorderStatus _dimmingCurveStatus2;

        /// <summary>
        /// D207 Slave Number 1 Dimming Curve Status Message.
        /// </summary>
        private String _dimmingCurveStatusMessage;
        /// <summary>
        /// D207 Slave Number 2 Dimming Curve Status Message.
        /// </summary>
        private String _dimmingCurveStatusMessage2;

        // -----------------------------------
        // Main Fast Fade Time Decorator Section:
        // -----------------------------------

        /// <summary>
        /// D207 Slave Number 1 - Fast Fade Time.
        /// </summary>
        private int _fastfadeTime;
        /// <summary>
        /// D207 Slave Number 2 - Fast Fade Time.
        /// </summary>
        private int _fastfadeTime2;

        /// <summary>
        /// D207 Slave Number 1 Fast Fade Time Status.
        /// </summary>
        private BorderStatus _fastfadeTimeStatus;
        /// <summary>
        /// D207 Slave Number 2 Fast Fade Time Status.
        /// </summary>
        private BorderStatus _fastfadeTimeStatus2;

        /// <summary>
        /// D207 Slave Number 1 Fast Fade Time Status Message.
        /// </summary>
        private String _fastfadeTimeStatusMessage;
        /// <summary>
        /// D207 Slave Number 2 Fast Fade Time Status Message.
        /// </summary>
        private String _fastfadeTimeStatusMessage2;

        // -----------------------------------
        // MC3 Decorator Section:
        // -----------------------------------

        /// <summary>
        /// MC3 Configuration -
        /// Dimming Curve.
        /// </summary>
        private int _dimmingCurveMC3;
        /// <summary>
        /// MC3 Configuration -
        /// Dimming Curve Status.
        /// </summary>
        private BorderStatus _dimmingCurveStatusMC3;
        /// <summary>
        /// MC3 Configuration -
        /// Dimming Curve Status Message.
        /// </summary>
        private String _dimmingCurveStatusMessageMC3;

        /// <summary>
        /// MC3 Configuration -
        /// Fast Fade Time.
        /// </summary>
        private int _fastfadeTimeMC3;
        /// <summary>
        /// MC3 Configuration -
        /// Fast Fade Time Status.
        /// </summary>
        private BorderStatus _fastfadeTimeStatusMC3;
        /// <summary>
        /// MC3 Configuration -
        /// Fast Fade Time Status Message.
        /// </summary>
        private String _fastfadeTimeStatusMessageMC3;

        // -----------------------------------
        // MC4 Decorator Section:
        // -----------------------------------

        /// <summary>
        /// MC4 Configuration -
        /// Dimming Curve.
        /// </summary>
        private int _dimmingCurveMC4;
        /// <summary>
        /// MC4 Configuration -
        /// Dimming Curve Status.
        /// </summary>
        private BorderStatus _dimmingCurveStatusMC4;
        /// <summary>
        /// MC4 Configuration -
        /// Dimming Curve Status Message.
        /// </summary>
        private String _dimmingCurveStatusMessageMC4;

        /// <summary>
        /// MC4 Configuration -
        /// Fast Fade Time.
        /// </summary>
        private int _fastfadeTimeMC4;
        /// <summary>
        /// MC4 Configuration -
        /// Fast Fade Time Status.
        /// </summary>
        private BorderStatus _fastfadeTimeStatusMC4;
        /// <summary>
        /// MC4 Configuration -
        /// Fast Fade Time Status Message.
        /// </summary>
        private String _fastfadeTimeStatusMessageMC4;

        // -----------------------------------
        // Main Control Known State Section:
        // -----------------------------------
        private bool _configuringAllowed;

        // ---------------------------------------
        // Decorator Data Members -- END
        // ---------------------------------------

        #endregion Data Members

        #region Controls

        private TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// These control references are null until they are assigned, so code that touches them
        /// must run only after they have been created.
        /// </summary>
        private ZentevikGroupBox zentevikGroupBox1;
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikLabel zentevikLabel2;
        private ZentevikComboBox cboDimmingCurve;
        private ZentevikComboBox cboFastFadeTime;
        private ZentevikLabel zentevikLabel1;
        private TableLayoutPanel tableLayoutPanel4;
        private ZentevikLabel zentevikLabel3;
        private ZentevikLabel zentevikLabel4;
        private ZentevikGroupBox zentevikGroupBox2;
        private TableLayoutPanel tableLayoutPanel3;
        private ZentevikLabel zentevikLabel6;
        private ZentevikComboBox cboDimmingCurve2;
        private ZentevikComboBox cboFastFadeTime2;
        private ZentevikLabel zentevikLabel8;
        private ZentevikLabel lblNote1;
        private ZentevikLabel lblNote2;
        private ZentevikGroupBox zentevikGroupBox3;
        private ZentevikLabel zentevikLabel5;
        private TableLayoutPanel tableLayoutPanel5;
        private ZentevikLabel zentevikLabel7;
        private ZentevikComboBox cboDimmingCurveMC2;
        private ZentevikComboBox cboFastFadeTimeMC2;
        private ZentevikLabel zentevikLabel9;
        private ZentevikGroupBox zentevikGroupBox4;
        private ZentevikLabel zentevikLabel10;
        private TableLayoutPanel tableLayoutPanel6;
        private ZentevikLabel zentevikLabel11;
        private ZentevikComboBox cboDimmingCurveMC4;
        private ZentevikComboBox cboFastFadeTimeMC4;
        private ZentevikLabel zentevikLabel12;

        #endregion Controls

        #region Events

        /// <summary>
        /// Raised when the user changes the fast fade time of D207 Slave 1.
        /// </summary>
        public event EventHandler ChangedFastFadeTime;

        /// <summary>
        /// Raised when the user changes the dimming curve of D207 Slave 1.
        /// </summary>
        public event EventHandler ChangedDimmingCurve;

        /// <summary>
        /// Raised when the user changes the fast fade time of D207 Slave 2.
        /// </summary>
        public event EventHandler ChangedFastFadeTime2;

        /// <summary>
        /// Raised when the user changes the dimming curve of D207 Slave 2.
        /// </summary>
        public event EventHandler ChangedDimmingCurve2;

        #endregion Events
    }
}
