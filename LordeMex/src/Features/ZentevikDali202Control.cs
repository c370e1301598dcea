/*
 * Edits five numeric settings with sliders and shows two lamp counters as labels. Each setting has
 * a value property backed by its slider, a status property and a message property. Setters write
 * to the widgets through Utility.Threading.ExecuteAction and skip the write when their change test
 * finds nothing new. Slider ValueChangedEvent handlers and the emergency-level checkbox call
 * private Fire methods, which raise the matching Changed event unless SuspendEvents has set the
 * hold flag. The constructor builds the widgets first, then wraps five sliders in
 * ZentevikStatusDecorator objects that hold the status messages and are disposed with the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
	[ComVisible(false)]
	public class ZentevikDali202Control : UserControl
	{
		#region Variable Declaration
		private const byte MASK = 0xFF;

		/// <summary>
		/// Each decorator wraps one slider and keeps that slider's status message. The message
		/// getters read from the decorator, not from the cached string fields.
		/// </summary>
		private readonly ZentevikStatusDecorator _decoratorEmergencyLevel;
		private readonly ZentevikStatusDecorator _decoratorProlongTime;
		private readonly ZentevikStatusDecorator _decoratorFunctionTestInterval;
		private readonly ZentevikStatusDecorator _decoratorDurationTestInterval;
		private readonly ZentevikStatusDecorator _decoratorTestExecutionTimeout;
		
		/// <summary>
		/// Starts false. Only ConfiguringAllowed reads or writes it.
		/// </summary>
		private bool _configuringAllowed;
		/// <summary>
		/// Set by SuspendEvents and cleared by ResumeEvents. While it is true, every Fire method
		/// returns before raising its event.
		/// </summary>
		private bool _holdEvents;
		
		private int _emergencyLevel;
		/// <summary>
		/// Last status assigned through EmergencyLevelStatus. The setter tests against this cache,
		/// which starts at the enum's default value, rather than against the slider's own status.
		/// </summary>
		private BorderStatus _emergencyLevelStatus;
		/// <summary>
		/// Starts null, so assigning null as the first message is skipped by the setter's
		/// inequality test.
		/// </summary>
		private string _emergencyLevelMessage;
		
		private int _prolongTime;
		private BorderStatus _prolongTimeStatus;
		private string _prolongTimeMessage;
		
		private int _functionTestInterval;
		private BorderStatus _functionTestIntervalStatus;
		private string _functionTestIntervalMessage;
		
		private int _durationTestInterval;
		private BorderStatus _durationTestIntervalStatus;
		private string _durationTestIntervalStatusMessage;
		
		private int _testExecutionTimeout;
		private BorderStatus _testExecutionTimeoutStatus;
		private string _testExecutionTimeoutStatusMessage;
		
		/// <summary>
		/// The lamp getters return these cached values, so they match what was assigned even though
		/// the labels show formatted or scaled text.
		/// </summary>
		private int _lampEmergencyTime;
		private int _lampTotalOperationTime;
		#endregion Variable Declaration

		#region Public Methods	
		public ZentevikDali202Control()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because the sliders passed to the decorators are
			// only created there.
			_decoratorEmergencyLevel = new ZentevikStatusDecorator(slEmergencyLevel);
			_decoratorProlongTime = new ZentevikStatusDecorator(slProlongTime);
			_decoratorFunctionTestInterval = new ZentevikStatusDecorator(slFunctionTestInterval);
			_decoratorDurationTestInterval = new ZentevikStatusDecorator(slDurationTestInterval);
			_decoratorTestExecutionTimeout = new ZentevikStatusDecorator(slTestExecutionTimeout);
		}

		// Events
		public event EventHandler ChangedEmergencyLevel;
		public event EventHandler ChangedProlongTime;
		public event EventHandler ChangedFunctionTestInterval;
		public event EventHandler ChangedDurationTestInterval;
		public event EventHandler ChangedTestExecutionTimeout;
		
		// Properties
		public int EmergencyLevel
		{
			get
			{
				EnsureInstanceNotDisposed();
				// A checked box overrides the slider. For example, with the box checked and the
				// slider at 20, the getter returns the Off value, not 20.
				return chkEmergencyLevel.Checked ? (int)AllowOnOffValues.Off : slEmergencyLevel.Value;
			}
			
			set
			{
				EnsureInstanceNotDisposed();

				// The Off value only checks the box and returns. The slider keeps its old
				// position, so clearing the box later shows that earlier level again.
				if (value == (int) AllowOnOffValues.Off)
				{
					Utility.Threading.ExecuteAction(() => chkEmergencyLevel.Checked = true, this);
					return;
				}

				// The slider is compared, not the cache. If the user has moved the slider, setting
				// the value last set from code moves it back.
				if (slEmergencyLevel.Value != value)
				{
					_emergencyLevel = value;
					Utility.Threading.ExecuteAction(() => slEmergencyLevel.Value = value, this);
				}

				// Any other value clears the box. This re-enables the slider through the checkbox
				// handler, even when the slider already held the value.
				Utility.Threading.ExecuteAction(() => chkEmergencyLevel.Checked = false, this);
			}
		}

		public BorderStatus EmergencyLevelStatus
		{
			get
			{
				EnsureInstanceNotDisposed();
				// The getter reads the slider's status, while the setter compares against the
				// cached field. The two can differ if the slider's status is changed elsewhere.
				return slEmergencyLevel.WidgetStatus;
			}
			set
			{
				EnsureInstanceNotDisposed();

				var status = value;

				if (_emergencyLevelStatus != status)
				{
					_emergencyLevelStatus = status;
					Utility.Threading.ExecuteAction(()=> slEmergencyLevel.WidgetStatus = status, this);
				}
			}
		}

		public string EmergencyLevelStatusMessage
		{
			get
			{
				EnsureInstanceNotDisposed();
				return _decoratorEmergencyLevel.StatusMessage;
			}

			set
			{
				EnsureInstanceNotDisposed();
				// String inequality compares contents, so assigning an equal message again does
				// nothing.
				if (_emergencyLevelMessage != value)
				{
					_emergencyLevelMessage = value;
					Utility.Threading.ExecuteAction(() => _decoratorEmergencyLevel.StatusMessage = value, this);
				}
			}
		}

		public double ProlongTimeMultiplyFactor
		{
			get
			{
				EnsureInstanceNotDisposed();
				return slProlongTime.MultiplyFactorDecimal;
			}
			set
			{
				EnsureInstanceNotDisposed();
				// There is no cache or change test here, so every assignment is passed on to the
				// slider.
				Utility.Threading.ExecuteAction(() => slProlongTime.MultiplyFactorDecimal = value, this);
			}
		}

		public int ProlongTime
		{
			get
			{
				EnsureInstanceNotDisposed();
				return slProlongTime.Value;
			}
			set
			{
				EnsureInstanceNotDisposed();
				if (slProlongTime.Value != value)
				{
					_prolongTime = value;
					Utility.Threading.ExecuteAction(() => slProlongTime.Value = value, this);
				}
			}
		}

		public BorderStatus ProlongTimeStatus
		{
			get
			{
				EnsureInstanceNotDisposed();
				return slProlongTime.WidgetStatus;
			}
			set
			{
				EnsureInstanceNotDisposed();
				var status = value;
				// Same change test as the other status setters: the cached field is compared, not
				// slider.WidgetStatus.
				if (_prolongTimeStatus != status)
				{
					_prolongTimeStatus = status;
					Utility.Threading.ExecuteAction(()=> slProlongTime.WidgetStatus = status, this);
				}
			}
		}

		public string ProlongTimeStatusMessage
		{
			get
			{
				EnsureInstanceNotDisposed();
				return _decoratorProlongTime.StatusMessage;
			}
			set
			{
				EnsureInstanceNotDisposed();
				if (_prolongTimeMessage != value)
				{
					_prolongTimeMessage = value;
					Utility.Threading.ExecuteAction(()=> _decoratorProlongTime.StatusMessage = value, this);
				}
			}
		}

		public int FunctionTestInterval
		{
			get
			{
				EnsureInstanceNotDisposed();
				return slFunctionTestInterval.Value;
			}
			set
			{
				EnsureInstanceNotDisposed();
				if (slFunctionTestInterval.Value != value)
				{
					_functionTestInterval = value;
					Utility.Threading.ExecuteAction(()=> slFunctionTestInterval.Value = value, this);
				}
			}
		}

		public BorderStatus FunctionTestIntervalStatus
		{
			get
			{
				EnsureInstanceNotDisposed();
				return slFunctionTestInterval.WidgetStatus;
			}
			set
			{
				EnsureInstanceNotDisposed();
				var status = value;
				if (_functionTestIntervalStatus != status)
				{
					_functionTestIntervalStatus = status;
					Utility.Threading.ExecuteAction(()=> slFunctionTestInterval.WidgetStatus = status, this);
				}
			}
		}

		public string FunctionTestIntervalStatusMessage
		{
			get
			{
				EnsureInstanceNotDisposed();
				return _decoratorFunctionTestInterval.StatusMessage;
			}
			set
			{
				EnsureInstanceNotDisposed();
				if (_functionTestIntervalMessage != value)
				{
					_functionTestIntervalMessage = value;
					Utility.Threading.ExecuteAction(()=> _decoratorFunctionTestInterval.StatusMessage = value, this);
				}
			}
		}

		public int DurationTestInterval
		{
			get
			{
				EnsureInstanceNotDisposed();
				return slDurationTestInterval.Value;
			}
			set
			{
				EnsureInstanceNotDisposed();
				if (slDurationTestInterval.Value != value)
				{
					_durationTestInterval = value;
					Utility.Threading.ExecuteAction(()=> slDurationTestInterval.Value = value, this);
				}
			}
		}

		public BorderStatus DurationTestIntervalStatus
		{
			get
			{
				EnsureInstanceNotDisposed();
				return slDurationTestInterval.WidgetStatus;
			}
			set
			{
				EnsureInstanceNotDisposed();
				var status = value;
				if (_durationTestIntervalStatus != status)
				{
					_durationTestIntervalStatus = status;
					Utility.Threading.ExecuteAction(()=> slDurationTestInterval.WidgetStatus = status, this);
				}
			}
		}

		public string DurationTestIntervalStatusMessage
		{
			get
			{
				EnsureInstanceNotDisposed();
				return _decoratorDurationTestInterval.StatusMessage;
			}
			set
			{
				EnsureInstanceNotDisposed();
				if (_durationTestIntervalStatusMessage != value)
				{
					_durationTestIntervalStatusMessage = value;
					Utility.Threading.ExecuteAction(()=> _decoratorDurationTestInterval.StatusMessage = value, this);
				}
			}
		}

		public int TestExecutionTimeout
		{
			get
			{
				EnsureInstanceNotDisposed();
				return slTestExecutionTimeout.Value;
			}
			set
			{
				EnsureInstanceNotDisposed();
				if (slTestExecutionTimeout.Value != value)
				{
					_testExecutionTimeout = value;
					Utility.Threading.ExecuteAction(()=> slTestExecutionTimeout.Value = value, this);
				}
			}
		}

		public BorderStatus TestExecutionTimeoutStatus
		{
			get
			{
				EnsureInstanceNotDisposed();
				return slTestExecutionTimeout.WidgetStatus;
			}
			set
			{
				EnsureInstanceNotDisposed();
				var status = value;
				if (_testExecutionTimeoutStatus != status)
				{
					_testExecutionTimeoutStatus = status;
					Utility.Threading.ExecuteAction(()=> slTestExecutionTimeout.WidgetStatus = status, this);
				}
			}
		}

		public string TestExecutionTimeoutStatusMessage
		{
			get
			{
				EnsureInstanceNotDisposed();
				return _decoratorTestExecutionTimeout.StatusMessage;
			}
			set
			{
				EnsureInstanceNotDisposed();
				if (_testExecutionTimeoutStatusMessage != value)
				{
					_testExecutionTimeoutStatusMessage = value;
					Utility.Threading.ExecuteAction(()=>_decoratorTestExecutionTimeout.StatusMessage = value, this);
				}
			}
		}

		public int LampEmergencyTime
		{
			get
			{
				EnsureInstanceNotDisposed();
				// The cached value is returned, not the label text.
				return _lampEmergencyTime;
			}
			set
			{
				EnsureInstanceNotDisposed();
				// The cache starts at 0, so assigning 0 before any other value leaves the label
				// with its designer text.
				if (_lampEmergencyTime != value)
				{
					_lampEmergencyTime = value;
					Utility.Threading.ExecuteAction(() => lblLampEmergencyTimeValue.Text = $@"{value}", this);
				}
			}
		}

		public int LampTotalOperationTime
		{
			get
			{
				EnsureInstanceNotDisposed();
				// The label holds the scaled figure, so the cached value that was set is returned.
				return _lampTotalOperationTime;
			}
			set
			{
				EnsureInstanceNotDisposed();
				if (_lampTotalOperationTime != value)
				{
					_lampTotalOperationTime = value;
					// Integer division gives 30000 / 2721 = 11. An assigned value of 100 is
					// therefore shown as "1100", while the getter still returns 100.
					const int calValue = 30000 / 2721;
					Utility.Threading.ExecuteAction(() => lblLampTotalOperationTimeValue.Text = $@"{value * calValue}", this);
				}
			}
		}

		public bool ConfiguringAllowed
		{
			get
			{
				EnsureInstanceNotDisposed();
				return _configuringAllowed;
			}
			set
			{
				EnsureInstanceNotDisposed();
				// The panel is compared as well as the flag, so assigning false first disables it.
				if (_configuringAllowed != value || tlpMain.Enabled != value)
				{
					_configuringAllowed = value;
					// Disabling the table panel disables every slider, label and checkbox placed
					// in it.
					Utility.Threading.ExecuteAction(() => tlpMain.Enabled = value, this);
				}
			}
		}
		
		public void SuspendEvents()
		{
			EnsureInstanceNotDisposed();
			// Only blocks the Changed events. Property setters still update the widgets while
			// events are suspended.
			_holdEvents = true;
		}
		
		public void ResumeEvents()
		{
			EnsureInstanceNotDisposed();
			// Events that would have fired while suspended are not replayed.
			_holdEvents = false;
		}
		#endregion Public Methods


		/// <inheritdoc />
		protected override void Dispose(bool disposing)
		{
			// The decorators are disposed before the base control, whether disposing is true or
			// false.
			_decoratorEmergencyLevel.Dispose();
			_decoratorProlongTime.Dispose();
			_decoratorFunctionTestInterval.Dispose();
			_decoratorDurationTestInterval.Dispose();
			_decoratorTestExecutionTimeout.Dispose();

			base.Dispose(disposing);
		}
		
		///<summary>
		/// Throws an <see cref="ObjectDisposedException"/> if the instance is disposed.
		/// </summary>
		private void EnsureInstanceNotDisposed()
		{
			if (IsDisposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
		}
		
		
		// Event Methods
		//
		private void FireInformationChange()
		{
			// The hold flag is checked first, so no event is raised at all while events are
			// suspended.
			if (_holdEvents)
				return;
			
			// Copying the delegate to a local first means a handler removed between the null test
			// and the call cannot cause a null reference.
			var handler = ChangedEmergencyLevel;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
		
		private void FireProlongTimeChange()
		{
			if (_holdEvents)
				return;
			
			var prolongTimeHandler = ChangedProlongTime;
			if (prolongTimeHandler != null)
				prolongTimeHandler(this, EventArgs.Empty);
		}
		
		private void FireFunctionTestIntervalChange()
		{
			if (_holdEvents)
				return;
			
			var functionTestIntervalHandler = ChangedFunctionTestInterval;
			if (functionTestIntervalHandler != null)
				functionTestIntervalHandler(this, EventArgs.Empty);
		}
		
		private void FireDurationTestIntervalChange()
		{
			if (_holdEvents)
				return;
			
			var durationTestIntervalHandler = ChangedDurationTestInterval;
			if (durationTestIntervalHandler != null)
				durationTestIntervalHandler(this, EventArgs.Empty);
		}
		
		private void FireTestExecutionTimeoutChange()
		{
			if (_holdEvents)
				return;
			
			var testExecutionTimeoutHandler = ChangedTestExecutionTimeout;
			if (testExecutionTimeoutHandler != null)
				testExecutionTimeoutHandler(this, EventArgs.Empty);
		}
		
		private void slEmergencyLevel_ValueChangedEvent(object sender, EventArgs e)
		{
			// The unit text is refreshed before the event is raised. It is refreshed even while
			// events are held, so the display always follows the slider.
			norSetLabelText();
			FireInformationChange();
		}

		private void slProlongTime_ValueChangedEvent(object sender, EventArgs e)
		{
			FireProlongTimeChange();
		}

		private void slFunctionTestInterval_ValueChangedEvent(object sender, EventArgs e)
		{
			FireFunctionTestIntervalChange();
		}

		private void slDurationTestInterval_ValueChangedEvent(object sender, EventArgs e)
		{
			FireDurationTestIntervalChange();
		}

		private void slTestExecutionTimeout_ValueChangedEvent(object sender, EventArgs e)
		{
			FireTestExecutionTimeoutChange();
		}

		private void chkEmergencyLevel_CheckChangedEvent(object sender, EventArgs e)
		{
			// A checked box disables the slider, so the user cannot change a level that the
			// EmergencyLevel getter would ignore.
			slEmergencyLevel.Enabled = (chkEmergencyLevel.Checked == false);

			// Unchecking and checking both raise ChangedEmergencyLevel, because either one changes
			// what EmergencyLevel returns.
			FireInformationChange();
		}

		private void norSetLabelText()
		{
			// The unit shown beside the slider is rebuilt from the current slider value through
			// Utility.Dali.ArcPowerToLightLevel on every change.
			slEmergencyLevel.Unit = @"% " + Utility.Dali.ArcPowerToLightLevel(slEmergencyLevel.Value) + " %";
		}
		
		// Designer Methods
		//
		
		private void InitializeComponent()
		{
			tlpMain = new TableLayoutPanel();
			lblEmergencyLevel = new ZentevikLabel();
			lblProlongTime = new ZentevikLabel();
			lblFunctionTestInterval = new ZentevikLabel();
			lblDurationTestInterval = new ZentevikLabel();
			lblTestExecutionTimeout = new ZentevikLabel();
			lblLampEmergencyTime = new ZentevikLabel();
			lblLampTotalOperationTime = new ZentevikLabel();
			slEmergencyLevel = new ZentevikSlider();
			slProlongTime = new ZentevikSlider();
			slFunctionTestInterval = new ZentevikSlider();
			slDurationTestInterval = new ZentevikSlider();
			slTestExecutionTimeout = new ZentevikSlider();
			chkEmergencyLevel = new ZentevikCheckBox();
			lblLampEmergencyTimeValue = new ZentevikLabel();
			lblLampTotalOperationTimeValue = new ZentevikLabel();
			tlpMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			tlpMain.ColumnCount = 10;
			tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 117F));
			tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 43F));
			tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
			tlpMain.Controls.Add(lblLampEmergencyTime, 2, 1);
			tlpMain.Controls.Add(lblEmergencyLevel, 2, 2);
			tlpMain.Controls.Add(slEmergencyLevel, 0, 2);
			tlpMain.Controls.Add(lblLampTotalOperationTime, 2, 12);
			tlpMain.Controls.Add(lblProlongTime, 2, 0);
			tlpMain.Controls.Add(lblDurationTestInterval, 2, 10);
			tlpMain.Controls.Add(slProlongTime, 0, 0);
			tlpMain.Controls.Add(lblTestExecutionTimeout, 2, 11);
			tlpMain.Controls.Add(lblFunctionTestInterval, 2, 3);
			tlpMain.Controls.Add(slFunctionTestInterval, 0, 3);
			tlpMain.Controls.Add(slDurationTestInterval, 0, 10);
			tlpMain.Controls.Add(slTestExecutionTimeout, 0, 11);
			tlpMain.Controls.Add(chkEmergencyLevel, 3, 2);
			tlpMain.Controls.Add(lblLampEmergencyTimeValue, 0, 1);
			tlpMain.Controls.Add(lblLampTotalOperationTimeValue, 0, 12);
			tlpMain.Dock = DockStyle.Fill;
			tlpMain.Location = new Point(2, 2);
			tlpMain.Name = "tlpMain";
			tlpMain.RowCount = 13;
			tlpMain.RowStyles.Add(new RowStyle());
			tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
			tlpMain.RowStyles.Add(new RowStyle());
			tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
			tlpMain.RowStyles.Add(new RowStyle());
			tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
			tlpMain.RowStyles.Add(new RowStyle());
			tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
			tlpMain.RowStyles.Add(new RowStyle());
			tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
			tlpMain.RowStyles.Add(new RowStyle());
			tlpMain.RowStyles.Add(new RowStyle());
			tlpMain.Size = new Size(395, 316);
			tlpMain.TabIndex = 2;
			// 
			// lblEmergencyLevel
			// 
			lblEmergencyLevel.AutoSize = false;
			lblEmergencyLevel.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			lblEmergencyLevel.Dock = DockStyle.Fill;
			lblEmergencyLevel.Font = new Font("Verdana", 8F);
			lblEmergencyLevel.ForeColor = Color.FromArgb(0x1c, 0x1c, 0x1c);
			lblEmergencyLevel.Location = new Point(0xa, 2);
			lblEmergencyLevel.Name = "lblEmergencyLevel";
			lblEmergencyLevel.Size = new Size(0xdb, 0x17);
			lblEmergencyLevel.TabIndex = 2;
			lblEmergencyLevel.Text = @"Emergency Level";
			lblEmergencyLevel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblProlongTime
			// 
			lblProlongTime.AutoSize = false;
			lblProlongTime.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			lblProlongTime.Dock = DockStyle.Fill;
			lblProlongTime.Font = new Font("Verdana", 8F);
			lblProlongTime.ForeColor = Color.FromArgb(0x1c, 0x1c, 0x1c);
			lblProlongTime.Location = new Point(0xa, 0x17);
			lblProlongTime.Name = "lblProlongTime";
			lblProlongTime.Size = new Size(0xdb, 0x17);
			lblProlongTime.TabIndex = 0;
			lblProlongTime.Text = @"Prolong Time";
			lblProlongTime.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblFunctionTestInterval
			// 
			lblFunctionTestInterval.AutoSize = false;
			lblFunctionTestInterval.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			lblFunctionTestInterval.Dock = DockStyle.Fill;
			lblFunctionTestInterval.Font = new Font("Verdana", 8F);
			lblFunctionTestInterval.ForeColor = Color.FromArgb(0x1c, 0x1c, 0x1c);
			lblFunctionTestInterval.Location = new Point(0xa, 0x56);
			lblFunctionTestInterval.Name = "lblFunctionTestInterval";
			lblFunctionTestInterval.Size = new Size(0xdb, 0x17);
			lblFunctionTestInterval.TabIndex = 3;
			lblFunctionTestInterval.Text = @"Function Test Interval";
			lblFunctionTestInterval.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblDurationTestInterval
			// 
			lblDurationTestInterval.AutoSize = false;
			lblDurationTestInterval.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			lblDurationTestInterval.Dock = DockStyle.Fill;
			lblDurationTestInterval.Font = new Font("Verdana", 8F);
			lblDurationTestInterval.ForeColor = Color.FromArgb(0x1c, 0x1c, 0x1c);
			lblDurationTestInterval.Location = new Point(0xa, 0x8a);
			lblDurationTestInterval.Name = "lblDurationTestInterval";
			lblDurationTestInterval.Size = new Size(0xdb, 0x17);
			lblDurationTestInterval.TabIndex = 11;
			lblDurationTestInterval.Text = @"Duration Test Interval";
			lblDurationTestInterval.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblTestExecutionTimeout
			// 
			lblTestExecutionTimeout.AutoSize = false;
			lblTestExecutionTimeout.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			lblTestExecutionTimeout.Dock = DockStyle.Fill;
			lblTestExecutionTimeout.Font = new Font("Verdana", 8F);
			lblTestExecutionTimeout.ForeColor = Color.FromArgb(0x1c, 0x1c, 0x1c);
			lblTestExecutionTimeout.Location = new Point(0xa, 0x13a);
			lblTestExecutionTimeout.Name = "lblTestExecutionTimeout";
			lblTestExecutionTimeout.Size = new Size(0xdb, 0x17);
			lblTestExecutionTimeout.TabIndex = 12;
			lblTestExecutionTimeout.Text = @"Test Execution Timeout";
			lblTestExecutionTimeout.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblLampEmergencyTime
			// 
			lblLampEmergencyTime.AutoSize = false;
			lblLampEmergencyTime.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			lblLampEmergencyTime.Dock = DockStyle.Fill;
			lblLampEmergencyTime.Font = new Font("Verdana", 8F);
			lblLampEmergencyTime.ForeColor = Color.FromArgb(0x1c, 0x1c, 0x1c);
			lblLampEmergencyTime.Location = new Point(0xa, 0x1f);
			lblLampEmergencyTime.Name = "lblLampEmergencyTime";
			lblLampEmergencyTime.Size = new Size(0xdb, 0x17);
			lblLampEmergencyTime.TabIndex = 13;
			lblLampEmergencyTime.Text = @"Lamp Emergency Time";
			lblLampEmergencyTime.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblLampTotalOperationTime
			// 
			lblLampTotalOperationTime.AutoSize = false;
			lblLampTotalOperationTime.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			lblLampTotalOperationTime.Dock = DockStyle.Fill;
			lblLampTotalOperationTime.Font = new Font("Verdana", 8F);
			lblLampTotalOperationTime.ForeColor = Color.FromArgb(0x1c, 0x1c, 0x1c);
			lblLampTotalOperationTime.Location = new Point(0xa, 0x18c);
			lblLampTotalOperationTime.Name = "lblLampTotalOperationTime";
			lblLampTotalOperationTime.Size = new Size(0xdb, 0x56);
			lblLampTotalOperationTime.TabIndex = 14;
			lblLampTotalOperationTime.Text = @"Lamp Total Operation Time";
			lblLampTotalOperationTime.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// slEmergencyLevel
			// 
			slEmergencyLevel.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			slEmergencyLevel.Dock = DockStyle.Fill;
			slEmergencyLevel.InnerMaxValue = 0x2c;
			slEmergencyLevel.Location = new Point(0x3a, 10);
			slEmergencyLevel.Maximum = 0x2c;
			slEmergencyLevel.Name = "slEmergencyLevel";
			slEmergencyLevel.Size = new Size(0x18d, 0xb8);
			slEmergencyLevel.TabIndex = 15;
			slEmergencyLevel.Unit = "Unit";
			slEmergencyLevel.WidgetStatus = BorderStatus.Allowed;
			slEmergencyLevel.ValueChangedEvent += slEmergencyLevel_ValueChangedEvent;
			// 
			// slProlongTime
			// 
			slProlongTime.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			slProlongTime.Dock = DockStyle.Fill;
			slProlongTime.InnerMaxValue = 0x21;
			slProlongTime.Location = new Point(0x3a, 0xc5);
			slProlongTime.Maximum = 0x21;
			slProlongTime.Name = "slProlongTime";
			slProlongTime.Size = new Size(0x18d, 0xb8);
			slProlongTime.TabIndex = 16;
			slProlongTime.Unit = "Minutes";
			slProlongTime.WidgetStatus = BorderStatus.Allowed;
			slProlongTime.ValueChangedEvent += slProlongTime_ValueChangedEvent;
			// 
			// slFunctionTestInterval
			// 
			slFunctionTestInterval.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			slFunctionTestInterval.Dock = DockStyle.Fill;
			slFunctionTestInterval.InnerMaxValue = 0x21;
			slFunctionTestInterval.Location = new Point(0x3a, 0xc4);
			slFunctionTestInterval.Maximum = 0x21;
			slFunctionTestInterval.Name = "slFunctionTestInterval";
			slFunctionTestInterval.Size = new Size(0x18d, 0xb8);
			slFunctionTestInterval.TabIndex = 17;
			slFunctionTestInterval.Unit = "Unit";
			slFunctionTestInterval.Value = 13;
			slFunctionTestInterval.WidgetStatus = BorderStatus.Allowed;
			slFunctionTestInterval.ValueChangedEvent += slFunctionTestInterval_ValueChangedEvent;
			// 
			// slDurationTestInterval
			// 
			slDurationTestInterval.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			slDurationTestInterval.Dock = DockStyle.Fill;
			slDurationTestInterval.InnerMaxValue = 0x176;
			slDurationTestInterval.Location = new Point(0x3a, 0x54);
			slDurationTestInterval.Maximum = 0x176;
			slDurationTestInterval.Name = "slDurationTestInterval";
			slDurationTestInterval.Size = new Size(0x18d, 0xb8);
			slDurationTestInterval.TabIndex = 87;
			slDurationTestInterval.Unit = "Hours";
			slDurationTestInterval.Value = 0x29;
			slDurationTestInterval.WidgetStatus = BorderStatus.Allowed;
			slDurationTestInterval.ValueChangedEvent += slDurationTestInterval_ValueChangedEvent;
			// 
			// slTestExecutionTimeout
			// 
			slTestExecutionTimeout.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			slTestExecutionTimeout.Dock = DockStyle.Fill;
			slTestExecutionTimeout.InnerMaxValue = 0x21;
			slTestExecutionTimeout.Location = new Point(0x3a, 0x146);
			slTestExecutionTimeout.Maximum = 0x21;
			slTestExecutionTimeout.Name = "slTestExecutionTimeout";
			slTestExecutionTimeout.Size = new Size(0x18d, 0xb8);
			slTestExecutionTimeout.TabIndex = 66;
			slTestExecutionTimeout.Unit = "Seconds";
			slTestExecutionTimeout.Value = 13;
			slTestExecutionTimeout.WidgetStatus = BorderStatus.Allowed;
			slTestExecutionTimeout.ValueChangedEvent += slTestExecutionTimeout_ValueChangedEvent;
			// 
			// chkEmergencyLevel
			// 
			chkEmergencyLevel.Checked = true;
			chkEmergencyLevel.ChildTag = null;
			chkEmergencyLevel.Dock = DockStyle.Fill;
			chkEmergencyLevel.Font = new Font("Verdana", 8F);
			chkEmergencyLevel.LabelText = @"Off";
			chkEmergencyLevel.Location = new Point(0x147, 10);
			chkEmergencyLevel.Name = "chkEmergencyLevel";
			chkEmergencyLevel.ParentTag = null;
			chkEmergencyLevel.Size = new Size(0x38, 0xb8);
			chkEmergencyLevel.TabIndex = 4;
			this.chkEmergencyLevel.WidgetStatus = BorderStatus.Allowed;
			chkEmergencyLevel.CheckChangedEvent += chkEmergencyLevel_CheckChangedEvent;
			slEmergencyLevel.Enabled = (chkEmergencyLevel.Checked == false);
			// 
			// lblLampEmergencyTimeValue
			// 
			lblLampEmergencyTimeValue.AutoSize = false;
			lblLampEmergencyTimeValue.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			lblLampEmergencyTimeValue.Dock = DockStyle.Fill;
			lblLampEmergencyTimeValue.Font = new Font("Verdana", 8F);
			lblLampEmergencyTimeValue.ForeColor = Color.FromArgb(0x1c, 0x1c, 0x1c);
			lblLampEmergencyTimeValue.Location = new Point(0x3a, 0x1f);
			lblLampEmergencyTimeValue.Name = "lblLampEmergencyTimeValue";
			lblLampEmergencyTimeValue.Size = new Size(0x18d, 0x17);
			lblLampEmergencyTimeValue.TabIndex = 76;
			lblLampEmergencyTimeValue.Text = @"label16";
			lblLampEmergencyTimeValue.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblLampTotalOperationTimeValue
			// 
			lblLampTotalOperationTimeValue.AutoSize = false;
			lblLampTotalOperationTimeValue.BackColor = Color.FromArgb(0x21, 0x21, 0x21);
			lblLampTotalOperationTimeValue.Dock = DockStyle.Fill;
			lblLampTotalOperationTimeValue.Font = new Font("Verdana", 8F);
			lblLampTotalOperationTimeValue.ForeColor = Color.FromArgb(0x1c, 0x1c, 0x1c);
			lblLampTotalOperationTimeValue.Location = new Point(0x3a, 0x18c);
			lblLampTotalOperationTimeValue.Name = "lblLampTotalOperationTimeValue";
			lblLampTotalOperationTimeValue.Size = new Size(0x18d, 0x56);
			lblLampTotalOperationTimeValue.TabIndex = 165;
			lblLampTotalOperationTimeValue.Text = @"label16";
			lblLampTotalOperationTimeValue.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ZentevikDali202Control
			// 
			this.AutoScaleDimensions = new SizeF(8F, 9F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.Controls.Add(tlpMain);
			this.Name = "ZentevikDali202Control";
			this.Size = new Size(395, 316);
			tlpMain.ResumeLayout(false);
			tlpMain.PerformLayout();
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// The table panel that holds every widget. ConfiguringAllowed toggles its Enabled property
		/// to lock or unlock the whole control.
		/// </summary>
		private TableLayoutPanel tlpMain;
		private ZentevikLabel lblEmergencyLevel;
		private ZentevikLabel lblProlongTime;
		private ZentevikLabel lblFunctionTestInterval;
		private ZentevikLabel lblDurationTestInterval;
		private ZentevikLabel lblTestExecutionTimeout;
		private ZentevikLabel lblLampEmergencyTime;
		private ZentevikLabel lblLampTotalOperationTime;
		/// <summary>
		/// This slider's ValueChangedEvent both updates its unit text and raises
		/// ChangedEmergencyLevel.
		/// </summary>
		private ZentevikSlider slEmergencyLevel;
		private ZentevikSlider slProlongTime;
		private ZentevikSlider slFunctionTestInterval;
		private ZentevikSlider slDurationTestInterval;
		private ZentevikSlider slTestExecutionTimeout;
		/// <summary>
		/// Starts checked in InitializeComponent, so EmergencyLevel reads as Off and the slider is
		/// disabled until the box is cleared.
		/// </summary>
		private ZentevikCheckBox chkEmergencyLevel;
		private ZentevikLabel lblLampEmergencyTimeValue;
		private ZentevikLabel lblLampTotalOperationTimeValue;
	}
}
