/*
 * Binds one colour-temperature settings control to its view model, with 0xFFFF (65535) meaning "no
 * value" and shown as an empty text box. The constructor builds the layout, creates the child
 * control, wires its six change events, fills it from the view model and then applies the edit
 * privilege. Values flow from model to control through PutValuesInView, a full refresh, and
 * through OnPropertyChanged, which redraws only the CCT step section. They flow back through one
 * handler per field, each parsing the text and writing the view model. Control events are
 * suspended while the view writes into the control, and DisposeControls detaches every handler
 * AddControls attached.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using FeatureDali209;
using FeatureGenerics.ViewModel;
using LordeMex.Features;
using PrivilegesWrapper;
using Utility;

namespace MultiOne.Features.View
{
    /// <summary>
    /// Settings panel for the colour-temperature feature. It hosts one ZentevikDali209Control and
    /// keeps it in step with Dali209ViewModel in both directions.
    /// </summary>
    internal class Dali209View : ViewBase
    {
        /// <summary>
        /// The "no value" marker is 0xFFFF, which is 65535. Every field except the CCT step turns
        /// it into an empty text box on the way in, and turns both empty text and a typed "65535"
        /// back into 65535 on the way out. It is declared long, so comparing it with an int value
        /// widens the int. Convert.ToInt32(MASK_VALUE) yields 65535, which fits in an int.
        /// </summary>
        private const long MASK_VALUE = 0xFFFF;

        /// <summary>
        /// Kept as the concrete view model type because the binding code reads and writes its
        /// feature-specific parameters, such as Scene0 to Scene15 and CCTStep.
        /// </summary>
        private readonly Dali209ViewModel _viewModel;
        /// <summary>
        /// Read only in InitializePrivileges, to decide whether the control allows editing.
        /// </summary>
        private readonly IPrivilegesAdapter _privileges;

        /// <summary>
        /// Null until AddControls creates it. PutValuesInView, DisposeControls and
        /// InitializePrivileges check for null; the update and change-handler methods use it
        /// directly.
        /// </summary>
        private ZentevikDali209Control _control;

        /// <summary>
        /// The same view model goes both to the base class and to the typed field.
        /// InitializeComponent runs first, so the child control is added to a view whose layout
        /// settings are already applied.
        /// </summary>
        internal Dali209View(Dali209ViewModel viewModel, IPrivilegesAdapter privileges)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _privileges = privileges;

            InitializeComponent();

            AddControls();
        }

        /// <summary>
        /// Detaches the six handlers attached in AddControls, so the child control no longer calls
        /// into this view or holds it through its event lists. Returns true whether or not the
        /// control was ever created.
        /// </summary>
        protected override bool DisposeControls()
        {
            if (_control != null)
            {
                _control.ChangedPowerOnCCT -= ControlOnChangedPowerOnCCT;
                _control.ChangedSystemFailureCCT -= ControlOnChangedSystemFailureCCT;
                _control.ChangedCCTCoolest -= ControlOnChangedCCTCoolest;
                _control.ChangedCCTWarmest -= ControlOnChangedCCTWarmest;
                _control.ChangedCCTStep -= OnControlOnChangedCCTStep;
                _control.ChangedScenes -= ControlOnChangedScenes;
            }
            return true;
        }

        /// <summary>
        /// Full refresh from model to control, sealed so this body is what AddControls runs during
        /// construction. Events are suspended for the whole fill, so the view's own writes do not
        /// drive the change handlers below and push the same values back into the view model.
        /// </summary>
        protected sealed override void PutValuesInView()
        {
            if (_control == null)
                return;

            _control.SuspentEvents();

            // The step range and value go in first, then the sixteen scenes, then the four CCT
            // fields. Each field gets its text, a border status converted from the parameter
            // status, and the status message.
            UpdateOthers();
            UpdateScenes();

            // For example, a PowerOnCCT value of 65535 shows as an empty box, while 4000 shows as
            // "4000". The other three CCT fields below use the same rule.
            _control.PowerOnCCT = _viewModel.PowerOnCCT.Value == MASK_VALUE ? string.Empty : _viewModel.PowerOnCCT.Value.ToString();
            _control.PowerOnCCTStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnCCT.Status);
            _control.PowerOnCCTStatusMessage = _viewModel.PowerOnCCT.StatusMessage;
            _control.SystemFailureCCT = _viewModel.SystemFailureCCT.Value == MASK_VALUE ? string.Empty : _viewModel.SystemFailureCCT.Value.ToString();
            _control.SystemFailureCCTStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureCCT.Status);
            _control.SystemFailureCCTStatusMessage = _viewModel.SystemFailureCCT.StatusMessage;
            _control.CCTCoolest = _viewModel.CCTCoolest.Value == MASK_VALUE ? string.Empty : _viewModel.CCTCoolest.Value.ToString();
            _control.CCTCoolestStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CCTCoolest.Status);
            _control.CCTCoolestStatusMessage = _viewModel.CCTCoolest.StatusMessage;
            _control.CCTWarmest = _viewModel.CCTWarmest.Value == MASK_VALUE ? string.Empty : _viewModel.CCTWarmest.Value.ToString();
            _control.CCTWarmestStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CCTWarmest.Status);
            _control.CCTWarmestStatusMessage = _viewModel.CCTWarmest.StatusMessage;
            // Pairs with the SuspentEvents call above; user edits raise change events again only
            // from this point.
            _control.ResumeEvents();
        }

        /// <summary>
        /// Reacts to view model property changes. Until the view's window handle is created,
        /// changes are dropped here rather than queued.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!Created)
                return;

            // The refresh is handed to Threading.ExecuteAction along with this view instead of
            // being run inline in the event handler.
            Threading.ExecuteAction(() => UpdateOnPropertyChanged(e), this);
        }

        /// <summary>
        /// Partial refresh. Only the CCT step property name leads to an update, and then only the
        /// step section is rewritten; scene and CCT value changes in the view model are not pushed
        /// to the control by this path. The update-state flag is set around the work, and the
        /// completion notification is raised for every property, even when nothing was rewritten.
        /// </summary>
        private void UpdateOnPropertyChanged(PropertyChangedEventArgs e)
        {
            SetUpdateState(true);
            _control.SuspentEvents();

            // The comparison is exact string equality with the name held in
            // FeatureSet.Dali209.CCTStep.
            if (e.PropertyName == FeatureSet.Dali209.CCTStep)
                UpdateOthers();

            _control.ResumeEvents();
            SetUpdateState(false);
            // Raised after the update flag is cleared, so whatever listens sees the view in its
            // normal state.
            InvokeViewUpdateCompleted();
        }

        /// <summary>
        /// Builds and wires the child control; called from the constructor. The Contains check
        /// returns early once this control is already a child of the view, so its handlers are
        /// never attached twice to the same instance.
        /// </summary>
        private void AddControls()
        {
            if (Controls.Contains(_control))
                return;

            // Dock Top stretches the control across the view's width at the top edge. Because
            // InitializeComponent sets AutoScroll, content taller than the view scrolls.
            _control = new ZentevikDali209Control { Dock = DockStyle.Top };
            // Handlers are attached before the first fill, but PutValuesInView suspends events, so
            // the initial values do not flow back into the view model.
            _control.ChangedPowerOnCCT += ControlOnChangedPowerOnCCT;
            _control.ChangedSystemFailureCCT += ControlOnChangedSystemFailureCCT;
            _control.ChangedCCTCoolest += ControlOnChangedCCTCoolest;
            _control.ChangedCCTWarmest += ControlOnChangedCCTWarmest;
            _control.ChangedCCTStep += OnControlOnChangedCCTStep;
            _control.ChangedScenes += ControlOnChangedScenes;

            // The control is parented before PutValuesInView sets its values.
            Controls.Add(_control);

            _control.SuspentEvents();
            _control.ResumeEvents();
            PutValuesInView();

            // Applied last, after the values are in place.
            InitializePrivileges();
        }

        /// <summary>
        /// Refreshes the CCT step section. The allowed range is passed in first (maximum, then
        /// minimum, then the control itself), and only then the value, so the value lands against
        /// the range taken from the current view model. Unlike the other fields, the step value
        /// gets no 0xFFFF mapping.
        /// </summary>
        private void UpdateOthers()
        {
            _control.InitializeCCTStepDefaults(_viewModel.CCTStep.Max, _viewModel.CCTStep.Min, _control);
            _control.CCTStep = _viewModel.CCTStep.Value;
            _control.CCTStepStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.CCTStep.Status);
            _control.CCTStepStatusMessage = _viewModel.CCTStep.StatusMessage;
        }

        /// <summary>
        /// Repeats one pattern for scenes 0 to 15: 65535 becomes empty text and any other value its
        /// decimal text, plus a border status and a message. Adding a scene needs a group here, a
        /// case in ControlOnChangedScenes, and the matching control and view model members.
        /// </summary>
        private void UpdateScenes()
        {
            _control.Scene0 = _viewModel.Scene0.Value == MASK_VALUE ? string.Empty : _viewModel.Scene0.Value.ToString();
            _control.Scene0Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene0.Status);
            _control.Scene0StatusMessage = _viewModel.Scene0.StatusMessage;
            _control.Scene1 = _viewModel.Scene1.Value == MASK_VALUE ? string.Empty : _viewModel.Scene1.Value.ToString();
            _control.Scene1Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene1.Status);
            _control.Scene1StatusMessage = _viewModel.Scene1.StatusMessage;
            _control.Scene2 = _viewModel.Scene2.Value == MASK_VALUE ? string.Empty : _viewModel.Scene2.Value.ToString();
            _control.Scene2Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene2.Status);
            _control.Scene2StatusMessage = _viewModel.Scene2.StatusMessage;
            _control.Scene3 = _viewModel.Scene3.Value == MASK_VALUE ? string.Empty : _viewModel.Scene3.Value.ToString();
            _control.Scene3Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene3.Status);
            _control.Scene3StatusMessage = _viewModel.Scene3.StatusMessage;
            _control.Scene4 = _viewModel.Scene4.Value == MASK_VALUE ? string.Empty : _viewModel.Scene4.Value.ToString();
            _control.Scene4Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene4.Status);
            _control.Scene4StatusMessage = _viewModel.Scene4.StatusMessage;
            _control.Scene5 = _viewModel.Scene5.Value == MASK_VALUE ? string.Empty : _viewModel.Scene5.Value.ToString();
            _control.Scene5Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene5.Status);
            _control.Scene5StatusMessage = _viewModel.Scene5.StatusMessage;
            _control.Scene6 = _viewModel.Scene6.Value == MASK_VALUE ? string.Empty : _viewModel.Scene6.Value.ToString();
            _control.Scene6Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene6.Status);
            _control.Scene6StatusMessage = _viewModel.Scene6.StatusMessage;
            _control.Scene7 = _viewModel.Scene7.Value == MASK_VALUE ? string.Empty : _viewModel.Scene7.Value.ToString();
            _control.Scene7Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene7.Status);
            _control.Scene7StatusMessage = _viewModel.Scene7.StatusMessage;
            _control.Scene8 = _viewModel.Scene8.Value == MASK_VALUE ? string.Empty : _viewModel.Scene8.Value.ToString();
            _control.Scene8Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene8.Status);
            _control.Scene8StatusMessage = _viewModel.Scene8.StatusMessage;
            _control.Scene9 = _viewModel.Scene9.Value == MASK_VALUE ? string.Empty : _viewModel.Scene9.Value.ToString();
            _control.Scene9Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene9.Status);
            _control.Scene9StatusMessage = _viewModel.Scene9.StatusMessage;
            _control.Scene10 = _viewModel.Scene10.Value == MASK_VALUE ? string.Empty : _viewModel.Scene10.Value.ToString();
            _control.Scene10Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene10.Status);
            _control.Scene10StatusMessage = _viewModel.Scene10.StatusMessage;
            _control.Scene11 = _viewModel.Scene11.Value == MASK_VALUE ? string.Empty : _viewModel.Scene11.Value.ToString();
            _control.Scene11Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene11.Status);
            _control.Scene11StatusMessage = _viewModel.Scene11.StatusMessage;
            _control.Scene12 = _viewModel.Scene12.Value == MASK_VALUE ? string.Empty : _viewModel.Scene12.Value.ToString();
            _control.Scene12Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene12.Status);
            _control.Scene12StatusMessage = _viewModel.Scene12.StatusMessage;
            _control.Scene13 = _viewModel.Scene13.Value == MASK_VALUE ? string.Empty : _viewModel.Scene13.Value.ToString();
            _control.Scene13Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene13.Status);
            _control.Scene13StatusMessage = _viewModel.Scene13.StatusMessage;
            _control.Scene14 = _viewModel.Scene14.Value == MASK_VALUE ? string.Empty : _viewModel.Scene14.Value.ToString();
            _control.Scene14Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene14.Status);
            _control.Scene14StatusMessage = _viewModel.Scene14.StatusMessage;
            _control.Scene15 = _viewModel.Scene15.Value == MASK_VALUE ? string.Empty : _viewModel.Scene15.Value.ToString();
            _control.Scene15Status = ViewUtility.ParameterStatusToBorderStatus(_viewModel.Scene15.Status);
            _control.Scene15StatusMessage = _viewModel.Scene15.StatusMessage;
        }

        /// <summary>
        /// A single check sets the edit permission: whether ConfigurationModify is allowed on the
        /// Dali209 feature. It is evaluated once, during construction, and nothing in this class
        /// re-evaluates it later.
        /// </summary>
        private void InitializePrivileges()
        {
            if (_control == null)
                return;

            _control.ConfiguringAllowed = _privileges.OperationAllowedOnFeature(Feature.Dali209,
                FeatureOperation.ConfigurationModify);
        }

        /// <summary>
        /// Writes one edited scene back to the view model. The scene is chosen by the event's Name,
        /// which must exactly match a text box name such as "scene3Textbox"; any other name is
        /// ignored. All sixteen cases use the same three-way rule, traced below for scene 0.
        /// </summary>
        private void ControlOnChangedScenes(object sender, PropertyEventArgs dali209EventArgs)
        {
            switch (dali209EventArgs.Name)
            {
                case "scene0Textbox":
                    // Trace: "65535" stores 65535 and clears the box, so the marker always
                    // displays as empty, as in PutValuesInView. An empty box stores 65535, and
                    // "4000" stores 4000. Text that is not a whole number, such as "40a", makes
                    // Convert.ToInt32 throw FormatException, and a number outside the Int32 range
                    // throws OverflowException.
                    if (_control.Scene0 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene0.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene0 = string.Empty;
                    }
                    else if (_control.Scene0 == string.Empty)
                        _viewModel.Scene0.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene0.Value = Convert.ToInt32(_control.Scene0);
                    break;
                case "scene1Textbox":
                    if (_control.Scene1 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene1.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene1 = string.Empty;
                    }
                    else if (_control.Scene1 == string.Empty)
                        _viewModel.Scene1.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene1.Value = Convert.ToInt32(_control.Scene1);
                    break;
                case "scene2Textbox":
                    if (_control.Scene2 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene2.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene2 = string.Empty;
                    }
                    else if (_control.Scene2 == string.Empty)
                        _viewModel.Scene2.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene2.Value = Convert.ToInt32(_control.Scene2);
                    break;
                case "scene3Textbox":
                    if (_control.Scene3 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene3.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene3 = string.Empty;
                    }
                    else if (_control.Scene3 == string.Empty)
                        _viewModel.Scene3.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene3.Value = Convert.ToInt32(_control.Scene3);
                    break;
                case "scene4Textbox":
                    if (_control.Scene4 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene4.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene4 = string.Empty;
                    }
                    else if (_control.Scene4 == string.Empty)
                        _viewModel.Scene4.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene4.Value = Convert.ToInt32(_control.Scene4);
                    break;
                case "scene5Textbox":
                    if (_control.Scene5 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene5.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene5 = string.Empty;
                    }
                    else if (_control.Scene5 == string.Empty)
                        _viewModel.Scene5.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene5.Value = Convert.ToInt32(_control.Scene5);
                    break;
                case "scene6Textbox":
                    if (_control.Scene6 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene6.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene6 = string.Empty;
                    }
                    else if (_control.Scene6 == string.Empty)
                        _viewModel.Scene6.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene6.Value = Convert.ToInt32(_control.Scene6);
                    break;
                case "scene7Textbox":
                    if (_control.Scene7 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene7.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene7 = string.Empty;
                    }
                    else if (_control.Scene7 == string.Empty)
                        _viewModel.Scene7.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene7.Value = Convert.ToInt32(_control.Scene7);
                    break;
                case "scene8Textbox":
                    if (_control.Scene8 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene8.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene8 = string.Empty;
                    }
                    else if (_control.Scene8 == string.Empty)
                        _viewModel.Scene8.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene8.Value = Convert.ToInt32(_control.Scene8);
                    break;
                case "scene9Textbox":
                    if (_control.Scene9 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene9.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene9 = string.Empty;
                    }
                    else if (_control.Scene9 == string.Empty)
                        _viewModel.Scene9.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene9.Value = Convert.ToInt32(_control.Scene9);
                    break;
                case "scene10Textbox":
                    if (_control.Scene10 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene10.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene10 = string.Empty;
                    }
                    else if (_control.Scene10 == string.Empty)
                        _viewModel.Scene10.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene10.Value = Convert.ToInt32(_control.Scene10);
                    break;
                case "scene11Textbox":
                    if (_control.Scene11 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene11.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene11 = string.Empty;
                    }
                    else if (_control.Scene11 == string.Empty)
                        _viewModel.Scene11.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene11.Value = Convert.ToInt32(_control.Scene11);
                    break;
                case "scene12Textbox":
                    if (_control.Scene12 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene12.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene12 = string.Empty;
                    }
                    else if (_control.Scene12 == string.Empty)
                        _viewModel.Scene12.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene12.Value = Convert.ToInt32(_control.Scene12);
                    break;
                case "scene13Textbox":
                    if (_control.Scene13 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene13.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene13 = string.Empty;
                    }
                    else if (_control.Scene13 == string.Empty)
                        _viewModel.Scene13.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene13.Value = Convert.ToInt32(_control.Scene13);
                    break;
                case "scene14Textbox":
                    if (_control.Scene14 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene14.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene14 = string.Empty;
                    }
                    else if (_control.Scene14 == string.Empty)
                        _viewModel.Scene14.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene14.Value = Convert.ToInt32(_control.Scene14);
                    break;
                case "scene15Textbox":
                    if (_control.Scene15 == MASK_VALUE.ToString())
                    {
                        _viewModel.Scene15.Value = Convert.ToInt32(MASK_VALUE);
                        _control.Scene15 = string.Empty;
                    }
                    else if (_control.Scene15 == string.Empty)
                        _viewModel.Scene15.Value = Convert.ToInt32(MASK_VALUE);
                    else
                        _viewModel.Scene15.Value = Convert.ToInt32(_control.Scene15);
                    break;
            }
        }

        /// <summary>
        /// Copies the step value straight through, with no marker or text conversion; UpdateOthers
        /// assigns it the same way in the other direction.
        /// </summary>
        private void OnControlOnChangedCCTStep(object sender, EventArgs args)
        {
            _viewModel.CCTStep.Value = _control.CCTStep;
        }

        /// <summary>
        /// Same three-way rule as the scene cases. "65535" is stored as 65535 and the box is
        /// cleared, and empty text is stored as 65535. Any other text goes through Convert.ToInt32,
        /// which throws for text that is not a whole number in Int32 range.
        /// </summary>
        private void ControlOnChangedCCTCoolest(object sender, EventArgs args)
        {
            if (_control.CCTCoolest == MASK_VALUE.ToString())
            {
                _viewModel.CCTCoolest.Value = Convert.ToInt32(MASK_VALUE);
                _control.CCTCoolest = string.Empty;
            }
            else if (_control.CCTCoolest == string.Empty)
                _viewModel.CCTCoolest.Value = Convert.ToInt32(MASK_VALUE);
            else
                _viewModel.CCTCoolest.Value = Convert.ToInt32(_control.CCTCoolest);

        }

        /// <summary>
        /// Same rule as ControlOnChangedCCTCoolest, applied to the warmest CCT field.
        /// </summary>
        private void ControlOnChangedCCTWarmest(object sender, EventArgs args)
        {
            if (_control.CCTWarmest == MASK_VALUE.ToString())
            {
                _viewModel.CCTWarmest.Value = Convert.ToInt32(MASK_VALUE);
                _control.CCTWarmest = string.Empty;
            }
            else if (_control.CCTWarmest == string.Empty)
                _viewModel.CCTWarmest.Value = Convert.ToInt32(MASK_VALUE);
            else
                _viewModel.CCTWarmest.Value = Convert.ToInt32(_control.CCTWarmest);

        }

        /// <summary>
        /// Same rule as ControlOnChangedCCTCoolest, applied to the system failure CCT field.
        /// </summary>
        private void ControlOnChangedSystemFailureCCT(object sender, EventArgs args)
        {
            if (_control.SystemFailureCCT == MASK_VALUE.ToString())
            {
                _viewModel.SystemFailureCCT.Value = Convert.ToInt32(MASK_VALUE);
                _control.SystemFailureCCT = string.Empty;
            }
            else if (_control.SystemFailureCCT == string.Empty)
                _viewModel.SystemFailureCCT.Value = Convert.ToInt32(MASK_VALUE);
            else
                _viewModel.SystemFailureCCT.Value = Convert.ToInt32(_control.SystemFailureCCT);

        }

        /// <summary>
        /// Same rule as ControlOnChangedCCTCoolest, applied to the power-on CCT field.
        /// </summary>
        private void ControlOnChangedPowerOnCCT(object sender, EventArgs args)
        {
            if (_control.PowerOnCCT == MASK_VALUE.ToString())
            {
                _viewModel.PowerOnCCT.Value = Convert.ToInt32(MASK_VALUE);
                _control.PowerOnCCT = string.Empty;
            }
            else if (_control.PowerOnCCT == string.Empty)
                _viewModel.PowerOnCCT.Value = Convert.ToInt32(MASK_VALUE);
            else
                _viewModel.PowerOnCCT.Value = Convert.ToInt32(_control.PowerOnCCT);

        }

        /// <summary>
        /// Sets up the view's own layout: font-based scaling from a 6x13 base, auto-scrolling, no
        /// margin and a 70x70 starting size. The settings are wrapped in SuspendLayout and
        /// ResumeLayout(false), so they do not trigger a layout pass by themselves.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            Margin = new Padding(0);
            Name = "Dali209View";
            Size = new System.Drawing.Size(70, 70);
            ResumeLayout(false);
        }
    }
}
