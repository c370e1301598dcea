/*
 * Implements a scene editor for up to five lighting groups. Each group has a dim-behavior combo
 * box and a dim-level text box, laid out in a table. Public properties read and set each group's
 * behavior, level, border status and status message, and they reach the controls through
 * Threading.ExecuteAction with this control. Dim levels live in int fields: property setters push
 * the field into the text box, and each box's Validated handler parses the text back into its
 * field. Group 5 is shown only when full functionality is requested. Every public member throws
 * once the control is disposed.
 */
namespace LordeMex.Features
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Utility;

	[ComVisible(false)]
	public partial class ZentevikActiLumeWiredSceneControl : ZentevikActiLumeParentControl
	{
		#region Class Variables
		/// <summary>
		/// Character code 8, backspace in ASCII; textBoxKeyPress lets it through so typed digits
		/// can be erased.
		/// </summary>
		private const char DELETE = (Char)8;
		private const Int32 COLUMN_WIDTH_GROUP  = 85;
		private const Int32 COLUMN_WIDTH_GROUP_LABELS = 30;


		/// <summary>
		/// One decorator per combo box and text box. All are created at the end of the constructor
		/// and disposed in Dispose; the *StatusMessage properties read and write their
		/// StatusMessage.
		/// </summary>
		private readonly ZentevikStatusDecorator _group1DimBehaviorDecorator;
		private readonly ZentevikStatusDecorator _group2DimBehaviorDecorator;
		private readonly ZentevikStatusDecorator _group3DimBehaviorDecorator;
		private readonly ZentevikStatusDecorator _group4DimBehaviorDecorator;
		private readonly ZentevikStatusDecorator _group5DimBehaviorDecorator;
		private readonly ZentevikStatusDecorator _group1DimLevelDecorator;
		private readonly ZentevikStatusDecorator _group2DimLevelDecorator;
		private readonly ZentevikStatusDecorator _group3DimLevelDecorator;
		private readonly ZentevikStatusDecorator _group4DimLevelDecorator;
		private readonly ZentevikStatusDecorator _group5DimLevelDecorator;
		/// <summary>
		/// Set once from the constructor argument; when false, the group 5 column and its controls
		/// are hidden.
		/// </summary>
		private readonly bool _fullFunctionality;
		
		/// <summary>
		/// Dim levels per group, -1 until first set. The DimLevel getters return these fields and
		/// never read the text boxes, so typed text shows up only after that box's Validated
		/// handler has parsed it.
		/// </summary>
		private Int32 _group1DimLevel;
		private Int32 _group2DimLevel;
		private Int32 _group3DimLevel;
		private Int32 _group4DimLevel;
		private Int32 _group5DimLevel;
		/// <summary>
		/// Stored by SetDimBehaviors together with each new behavior list.
		/// </summary>
		private Int32 _manualDimLevelValue;

		/// <summary>
		/// Mirrors tableLayoutPanel.Enabled and starts true, as a new panel is enabled by default.
		/// </summary>
		private Boolean _configuringAllowed;
		#endregion

		#region Constructors and Destructors
		public ZentevikActiLumeWiredSceneControl(Boolean fullFunctionality)
		{
			// Must run first, because every later step touches the designer-created controls.
			InitializeComponent();

			_group1DimLevel = -1;
			_group2DimLevel = -1;
			_group3DimLevel = -1;
			_group4DimLevel = -1;
			_group5DimLevel = -1;
			_configuringAllowed = true;

			_fullFunctionality = fullFunctionality;
			// Seeds every combo box through InitializeComboBox with a one-entry placeholder map
			// (key 0, empty text) and a manual level of 0, until the caller supplies real
			// behaviors.
			SetDimBehaviors(new Dictionary<Int32, String>{ { 0, string.Empty} }, 0);

			// Columns 9 and 10 hold group 5's combo box, text box and unit label. Width 0
			// collapses them in reduced mode, and the visibility flags below hide the controls
			// themselves.
			this.tableLayoutPanel.ColumnStyles[9].Width = (fullFunctionality ? 258 : 0);
			this.tableLayoutPanel.ColumnStyles[10].Width = (fullFunctionality ? 24 : 0);

			lblGroup5DimLevelUnit.Visible = fullFunctionality;
			cboGroup5DimBehavior.Visible = fullFunctionality;
			lblGroup5.Visible = fullFunctionality;
			tbGroup5DimLevel.Visible = fullFunctionality;

			// Also called from comboBoxesSelectedIndexChanged whenever a behavior selection
			// changes.
			UpdateDimLevelAvailability();

			// The decorators are created only after the calls above, so no earlier step in the
			// constructor may use these fields.
			_group1DimBehaviorDecorator = new ZentevikStatusDecorator(cboGroup1DimBehavior);
			_group2DimBehaviorDecorator = new ZentevikStatusDecorator(cboGroup2DimBehavior);
			_group3DimBehaviorDecorator = new ZentevikStatusDecorator(cboGroup3DimBehavior);
			_group4DimBehaviorDecorator = new ZentevikStatusDecorator(cboGroup4DimBehavior);
			_group5DimBehaviorDecorator = new ZentevikStatusDecorator(cboGroup5DimBehavior);
			_group1DimLevelDecorator = new ZentevikStatusDecorator(tbGroup1DimLevel);
			_group2DimLevelDecorator = new ZentevikStatusDecorator(tbGroup2DimLevel);
			_group3DimLevelDecorator = new ZentevikStatusDecorator(tbGroup3DimLevel);
			_group4DimLevelDecorator = new ZentevikStatusDecorator(tbGroup4DimLevel);
			_group5DimLevelDecorator = new ZentevikStatusDecorator(tbGroup5DimLevel);
		}

		#endregion

		#region Methods Public

		#region Group1
		/// <summary>
		/// The selection is read with GetComboBoxValue inside ExecuteAction. The lambda writes the
		/// captured local v, so the getter returns 0 if the action has not run by the time
		/// ExecuteAction returns. Groups 2 to 5 repeat this pattern for their own combo boxes.
		/// </summary>
		public Int32 Group1DimBehavior
		{
			get
			{
				this.CheckDisposed();
				var v = 0;

				Threading.ExecuteAction(() => v = this.GetComboBoxValue(this.cboGroup1DimBehavior), this);

				return v;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.SetComboBoxValue(this.cboGroup1DimBehavior, value), this);
			}
		}

		/// <summary>
		/// The getter reads WidgetStatus directly, while the setter goes through ExecuteAction.
		/// </summary>
		public BorderStatus Group1DimBehaviorStatus
		{
			get
			{
				this.CheckDisposed();
				return this.cboGroup1DimBehavior.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.cboGroup1DimBehavior.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Forwards to this group's behavior decorator.
		/// </summary>
		public String Group1DimBehaviorStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group1DimBehaviorDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group1DimBehaviorDecorator.StatusMessage = value, this);
			}
		}
		#endregion

		#region Group2
		/// <summary>
		/// Same pattern as Group1DimBehavior, bound to cboGroup2DimBehavior.
		/// </summary>
		public Int32 Group2DimBehavior
		{
			get
			{
				this.CheckDisposed();
				var v = 0;

				Threading.ExecuteAction(() => v = this.GetComboBoxValue(this.cboGroup2DimBehavior), this);

				return v;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.SetComboBoxValue(this.cboGroup2DimBehavior, value), this);
			}
		}

		public BorderStatus Group2DimBehaviorStatus
		{
			get
			{
				this.CheckDisposed();
				return this.cboGroup2DimBehavior.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.cboGroup2DimBehavior.WidgetStatus = value, this);
			}
		}

		public String Group2DimBehaviorStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group2DimBehaviorDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group2DimBehaviorDecorator.StatusMessage = value, this);
			}
		}
		#endregion

		#region Group3
		public Int32 Group3DimBehavior
		{
			get
			{
				this.CheckDisposed();
				var v = 0;

				Threading.ExecuteAction(() => v = this.GetComboBoxValue(this.cboGroup3DimBehavior), this);

				return v;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.SetComboBoxValue(this.cboGroup3DimBehavior, value), this);
			}
		}

		public BorderStatus Group3DimBehaviorStatus
		{
			get
			{
				this.CheckDisposed();
				return this.cboGroup3DimBehavior.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.cboGroup3DimBehavior.WidgetStatus = value, this);
			}
		}

		public String Group3DimBehaviorStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group3DimBehaviorDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group3DimBehaviorDecorator.StatusMessage = value, this);
			}
		}
		#endregion

		#region Group4
		public Int32 Group4DimBehavior
		{
			get
			{
				this.CheckDisposed();
				var v = 0;

				Threading.ExecuteAction(() => v = this.GetComboBoxValue(this.cboGroup4DimBehavior), this);

				return v;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.SetComboBoxValue(this.cboGroup4DimBehavior, value), this);
			}
		}

		public BorderStatus Group4DimBehaviorStatus
		{
			get
			{
				this.CheckDisposed();
				return this.cboGroup4DimBehavior.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.cboGroup4DimBehavior.WidgetStatus = value, this);
			}
		}

		public String Group4DimBehaviorStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group4DimBehaviorDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group4DimBehaviorDecorator.StatusMessage = value, this);
			}
		}
		#endregion

		#region Group5

		/// <summary>
		/// Group 5's controls are hidden when full functionality is off, but these properties still
		/// read and write them.
		/// </summary>
		public Int32 Group5DimBehavior
		{
			get
			{
				this.CheckDisposed();
				var v = 0;

				Threading.ExecuteAction(() => v = this.GetComboBoxValue(this.cboGroup5DimBehavior), this);

				return v;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.SetComboBoxValue(this.cboGroup5DimBehavior, value), this);
			}
		}

		public BorderStatus Group5DimBehaviorStatus
		{
			get
			{
				this.CheckDisposed();
				return this.cboGroup5DimBehavior.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.cboGroup5DimBehavior.WidgetStatus = value, this);
			}
		}

		public String Group5DimBehaviorStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group5DimBehaviorDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group5DimBehaviorDecorator.StatusMessage = value, this);
			}
		}
		#endregion
		#region Group1 DimLevel

		/// <summary>
		/// The setter stores the new value first, then writes its invariant-culture text through
		/// ExecuteAction. An unchanged value writes nothing: setting 40 twice writes "40" once.
		/// This path raises no InvokeValuesChanged; only validated user edits do.
		/// </summary>
		public Int32 Group1DimLevel
		{
			get
			{
				this.CheckDisposed();

				return _group1DimLevel;
			}

			set
			{
				this.CheckDisposed();

				if (_group1DimLevel != value)
				{
					_group1DimLevel = value;
					Threading.ExecuteAction(() => this.tbGroup1DimLevel.Text = value.ToString(CultureInfo.InvariantCulture), this);
				}
			}
		}

		public BorderStatus Group1DimLevelStatus
		{
			get
			{
				this.CheckDisposed();
				return this.tbGroup1DimLevel.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.tbGroup1DimLevel.WidgetStatus = value, this);
			}
		}

		public String Group1DimLevelStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group1DimLevelDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group1DimLevelDecorator.StatusMessage = value, this);
			}
		}
		#endregion

		#region Group2 Dim Level

		/// <summary>
		/// Same as Group1DimLevel, but for tbGroup2DimLevel; user edits come back through
		/// tbGroup1DimLevelValidated.
		/// </summary>
		public Int32 Group2DimLevel
		{
			get
			{
				this.CheckDisposed();

				return _group2DimLevel;
			}

			set
			{
				this.CheckDisposed();

				if (_group2DimLevel != value)
				{
					_group2DimLevel = value;
					Threading.ExecuteAction(() => this.tbGroup2DimLevel.Text = value.ToString(CultureInfo.InvariantCulture), this);
				}
			}
		}

		public BorderStatus Group2DimLevelStatus
		{
			get
			{
				this.CheckDisposed();
				return this.tbGroup2DimLevel.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.tbGroup2DimLevel.WidgetStatus = value, this);
			}
		}

		public String Group2DimLevelStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group2DimLevelDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group2DimLevelDecorator.StatusMessage = value, this);
			}
		}
		#endregion

		#region Group3 Dim Level

		/// <summary>
		/// Same as Group1DimLevel, but for tbGroup3DimLevel; user edits come back through
		/// tbGroup2DimLevelValidated.
		/// </summary>
		public Int32 Group3DimLevel
		{
			get
			{
				this.CheckDisposed();

				return _group3DimLevel;
			}

			set
			{
				this.CheckDisposed();

				if (_group3DimLevel != value)
				{
					_group3DimLevel = value;
					Threading.ExecuteAction(() => this.tbGroup3DimLevel.Text = value.ToString(CultureInfo.InvariantCulture), this);
				}
			}
		}

		public BorderStatus Group3DimLevelStatus
		{
			get
			{
				this.CheckDisposed();
				return this.tbGroup3DimLevel.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.tbGroup3DimLevel.WidgetStatus = value, this);
			}
		}

		public String Group3DimLevelStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group3DimLevelDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group3DimLevelDecorator.StatusMessage = value, this);
			}
		}
		#endregion

		#region Group4 Dim Level

		/// <summary>
		/// Same as Group1DimLevel, but for tbGroup4DimLevel; user edits come back through
		/// tbGroup3DimLevelValidated.
		/// </summary>
		public Int32 Group4DimLevel
		{
			get
			{
				this.CheckDisposed();

				return _group4DimLevel;
			}

			set
			{
				this.CheckDisposed();

				if (_group4DimLevel != value)
				{
					_group4DimLevel = value;
					Threading.ExecuteAction(() => this.tbGroup4DimLevel.Text = value.ToString(CultureInfo.InvariantCulture), this);
				}
			}
		}

		public BorderStatus Group4DimLevelStatus
		{
			get
			{
				this.CheckDisposed();
				return this.tbGroup4DimLevel.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.tbGroup4DimLevel.WidgetStatus = value, this);
			}
		}

		public String Group4DimLevelStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group4DimLevelDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group4DimLevelDecorator.StatusMessage = value, this);
			}
		}
		#endregion

		#region Group5 Dim Level
		/// <summary>
		/// Same as Group1DimLevel, but for tbGroup5DimLevel; user edits come back through
		/// tbGroup4DimLevelValidated.
		/// </summary>
		public Int32 Group5DimLevel
		{
			get
			{
				this.CheckDisposed();

				return _group5DimLevel;
			}

			set
			{
				this.CheckDisposed();

				if (_group5DimLevel != value)
				{
					_group5DimLevel = value;
					Threading.ExecuteAction(() => this.tbGroup5DimLevel.Text = value.ToString(CultureInfo.InvariantCulture), this);
				}
			}
		}

		public BorderStatus Group5DimLevelStatus
		{
			get
			{
				this.CheckDisposed();
				return this.tbGroup5DimLevel.WidgetStatus;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => this.tbGroup5DimLevel.WidgetStatus = value, this);
			}
		}

		public String Group5DimLevelStatusMessage
		{
			get
			{
				this.CheckDisposed();
				return _group5DimLevelDecorator.StatusMessage;
			}
			set
			{
				this.CheckDisposed();
				Threading.ExecuteAction(() => _group5DimLevelDecorator.StatusMessage = value, this);
			}
		}
		#endregion


		/// <summary>
		/// Only a real change runs formConfigurationEnabled. That enables or disables the whole
		/// table, and with it every group's inputs.
		/// </summary>
		public Boolean ConfiguringAllowed
		{
			get
			{
				this.CheckDisposed();
				return _configuringAllowed;
			}

			set
			{
				this.CheckDisposed();

				if (value != _configuringAllowed)
				{
					_configuringAllowed = value;
					Threading.ExecuteAction(new Action(formConfigurationEnabled), this);
				}
			}
		}

		/// <summary>
		/// Stores the manual level, then rebuilds all five combo boxes from the same dictionary,
		/// including group 5 while it is hidden. Each combo box gets its own ExecuteAction call.
		/// The constructor calls this with a placeholder map.
		/// </summary>
		public void SetDimBehaviors(Dictionary<Int32, String> dimBehaviors, Int32 manualDimLevelValue)
		{
			this.CheckDisposed();

			_manualDimLevelValue = manualDimLevelValue;

			Threading.ExecuteAction(() => this.InitializeComboBox(this.cboGroup1DimBehavior, dimBehaviors), this);
			Threading.ExecuteAction(() => this.InitializeComboBox(this.cboGroup2DimBehavior, dimBehaviors), this);
			Threading.ExecuteAction(() => this.InitializeComboBox(this.cboGroup3DimBehavior, dimBehaviors), this);
			Threading.ExecuteAction(() => this.InitializeComboBox(this.cboGroup4DimBehavior, dimBehaviors), this);
			Threading.ExecuteAction(() => this.InitializeComboBox(this.cboGroup5DimBehavior, dimBehaviors), this);
		}

		#endregion

		#region Protected Methods
		/// <summary>
		/// Disposes all ten decorators before calling base.Dispose, whatever the disposing flag is.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			_group1DimBehaviorDecorator.Dispose();
			_group2DimBehaviorDecorator.Dispose();
			_group3DimBehaviorDecorator.Dispose();
			_group4DimBehaviorDecorator.Dispose();
			_group5DimBehaviorDecorator.Dispose();
			_group1DimLevelDecorator.Dispose();
			_group2DimLevelDecorator.Dispose();
			_group3DimLevelDecorator.Dispose();
			_group4DimLevelDecorator.Dispose();
			_group5DimLevelDecorator.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Guards every public member. IsDisposed becomes true after disposal, so any later access
		/// throws ObjectDisposedException with the concrete type name.
		/// </summary>
		private void CheckDisposed()
		{
			if (this.IsDisposed)
			{
				throw new ObjectDisposedException(this.GetType().Name);
			}
		}

		#region Group1 and Group2 Events
		/// <summary>
		/// Run through ExecuteAction by the ConfiguringAllowed setter, after the field has already
		/// been updated.
		/// </summary>
		private void formConfigurationEnabled()
		{
			this.tableLayoutPanel.Enabled = _configuringAllowed;
		}

		/// <summary>
		/// Shared SelectedIndexChanged handler for all five combo boxes; it does not check which
		/// one fired. Availability is updated before listeners are notified.
		/// </summary>
		private void comboBoxesSelectedIndexChanged(Object sender, EventArgs e)
		{
			UpdateDimLevelAvailability();
			InvokeValuesChanged();
		}

		/// <summary>
		/// Shared Validating handler for the five level boxes. It never sets e.Cancel; text that
		/// fails TryParse is replaced with a looked-up string instead. For example, an empty box
		/// fails and is replaced, while "075" parses and is kept as typed.
		/// </summary>
		private void textBoxValidating(object sender, CancelEventArgs e)
		{
			TextBox textBox = sender as TextBox;
		
			if (textBox != null)
			{
				Int32 result;

				if (!Int32.TryParse(textBox.Text, out result))
				{
					textBox.Text = StringLookup.ltg(55390);
				}
			}
		}

		/// <summary>
		/// Shared KeyPress filter for the level boxes. The key matched by ValueLookup.ltj(87) first
		/// validates the container. After that, any key other than a digit or char 8 is marked
		/// handled and never reaches the box. Together with MaxLength 3, this keeps keyboard entry
		/// to at most three digits.
		/// </summary>
		private void textBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			var keyChar = e.KeyChar;
			if (keyChar == ValueLookup.ltj(87))
			{
				this.Validate();
			}

			e.Handled = (!(char.IsDigit(e.KeyChar) || e.KeyChar == DELETE));
		}

		/// <summary>
		/// Wired to tbGroup1DimLevel's Validated event. It copies the text into _group1DimLevel and
		/// notifies listeners. Validated follows an uncancelled Validating, so textBoxValidating
		/// has already run on this text.
		/// </summary>
		private void tbDimLevelValidated(Object sender, EventArgs e)
		{
			_group1DimLevel = Int32.Parse(this.tbGroup1DimLevel.Text);

			InvokeValuesChanged();
		}

		/// <summary>
		/// Wired to tbGroup2DimLevel's Validated event, so it updates group 2, not group 1.
		/// </summary>
		private void tbGroup1DimLevelValidated(object sender, EventArgs e)
		{
			_group2DimLevel = Int32.Parse(this.tbGroup2DimLevel.Text);
			InvokeValuesChanged();
		}
		#endregion 

		/// <summary>
		/// Wired to tbGroup3DimLevel's Validated event and updates group 3.
		/// </summary>
		private void tbGroup2DimLevelValidated(object sender, EventArgs e)
		{
			_group3DimLevel = Int32.Parse(this.tbGroup3DimLevel.Text);
			InvokeValuesChanged();
		}

		/// <summary>
		/// Wired to tbGroup4DimLevel's Validated event and updates group 4.
		/// </summary>
		private void tbGroup3DimLevelValidated(object sender, EventArgs e)
		{
			_group4DimLevel = Int32.Parse(this.tbGroup4DimLevel.Text);
			InvokeValuesChanged();
		}
		/// <summary>
		/// Wired to tbGroup5DimLevel's Validated event and updates group 5.
		/// </summary>
		private void tbGroup4DimLevelValidated(object sender, EventArgs e)
		{
			_group5DimLevel = Int32.Parse(this.tbGroup5DimLevel.Text);
			InvokeValuesChanged();
		}

		#endregion
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblDimLevel = new ZentevikLabel();
			this.lblGroup1DimLevelUnit = new ZentevikLabel();
			this.lblGroup2DimLevelUnit = new ZentevikLabel();
			this.lblGroup3DimLevelUnit = new ZentevikLabel();
			this.lblGroup4DimLevelUnit = new ZentevikLabel();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.lblGroup5DimLevelUnit = new ZentevikLabel();
			this.tbGroup5DimLevel = new ZentevikTextBox();
			this.cboGroup5DimBehavior = new ZentevikComboBox();
			this.lblGroup5 = new ZentevikLabel();
			this.lblGroup1 = new ZentevikLabel();
			this.lblGroup2 = new ZentevikLabel();
			this.lblGroup3 = new ZentevikLabel();
			this.lblGroup4 = new ZentevikLabel();
			this.tbGroup1DimLevel = new ZentevikTextBox();
			this.tbGroup2DimLevel = new ZentevikTextBox();
			this.tbGroup3DimLevel = new ZentevikTextBox();
			this.tbGroup4DimLevel = new ZentevikTextBox();
			this.cboGroup1DimBehavior = new ZentevikComboBox();
			this.cboGroup2DimBehavior = new ZentevikComboBox();
			this.cboGroup3DimBehavior = new ZentevikComboBox();
			this.cboGroup4DimBehavior = new ZentevikComboBox();
			var lblDimBehavior = new ZentevikLabel();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDimBehavior
			// 
			lblDimBehavior.AutoSize = true;
			lblDimBehavior.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			lblDimBehavior.Dock = System.Windows.Forms.DockStyle.Fill;
			lblDimBehavior.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			lblDimBehavior.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			lblDimBehavior.Location = new System.Drawing.Point(10, 21);
			lblDimBehavior.Name = StringLookup.ltg(57093);
			lblDimBehavior.Size = new System.Drawing.Size(37, 27);
			lblDimBehavior.TabIndex = 12;
			lblDimBehavior.Text = StringLookup.ltg(57204);
			lblDimBehavior.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblDimLevel
			// 
			this.lblDimLevel.AutoSize = true;
			this.lblDimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDimLevel.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblDimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblDimLevel.Location = new System.Drawing.Point(10, 104);
			this.lblDimLevel.Name = "lblDimLevel";
			this.lblDimLevel.Size = new System.Drawing.Size(37, 27);
			this.lblDimLevel.TabIndex = 17;
			this.lblDimLevel.Text = "DIM %";
			this.lblDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblGroup1DimLevelUnit
			// 
			this.lblGroup1DimLevelUnit.AutoSize = true;
			this.lblGroup1DimLevelUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup1DimLevelUnit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblGroup1DimLevelUnit.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup1DimLevelUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup1DimLevelUnit.Location = new System.Drawing.Point(416, 104);
			this.lblGroup1DimLevelUnit.Name = "lblGroup1DimLevelUnit";
			this.lblGroup1DimLevelUnit.Size = new System.Drawing.Size(89, 27);
			this.lblGroup1DimLevelUnit.TabIndex = 230;
			this.lblGroup1DimLevelUnit.Text = "Units";
			this.lblGroup1DimLevelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblGroup2DimLevelUnit
			// 
			this.lblGroup2DimLevelUnit.AutoSize = true;
			this.lblGroup2DimLevelUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup2DimLevelUnit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblGroup2DimLevelUnit.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup2DimLevelUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup2DimLevelUnit.Location = new System.Drawing.Point(410, 104);
			this.lblGroup2DimLevelUnit.Name = "lblGroup2DimLevelUnit";
			this.lblGroup2DimLevelUnit.Size = new System.Drawing.Size(89, 27);
			this.lblGroup2DimLevelUnit.TabIndex = 76;
			this.lblGroup2DimLevelUnit.Text = "Units";
			this.lblGroup2DimLevelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblGroup3DimLevelUnit
			// 
			this.lblGroup3DimLevelUnit.AutoSize = true;
			this.lblGroup3DimLevelUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup3DimLevelUnit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblGroup3DimLevelUnit.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup3DimLevelUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup3DimLevelUnit.Location = new System.Drawing.Point(570, 104);
			this.lblGroup3DimLevelUnit.Name = "lblGroup3DimLevelUnit";
			this.lblGroup3DimLevelUnit.Size = new System.Drawing.Size(89, 27);
			this.lblGroup3DimLevelUnit.TabIndex = 98;
			this.lblGroup3DimLevelUnit.Text = "Units";
			this.lblGroup3DimLevelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblGroup4DimLevelUnit
			// 
			this.lblGroup4DimLevelUnit.AutoSize = true;
			this.lblGroup4DimLevelUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup4DimLevelUnit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblGroup4DimLevelUnit.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup4DimLevelUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup4DimLevelUnit.Location = new System.Drawing.Point(192, 104);
			this.lblGroup4DimLevelUnit.Name = "lblGroup4DimLevelUnit";
			this.lblGroup4DimLevelUnit.Size = new System.Drawing.Size(89, 27);
			this.lblGroup4DimLevelUnit.TabIndex = 186;
			this.lblGroup4DimLevelUnit.Text = "Units";
			this.lblGroup4DimLevelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tableLayoutPanel
			// 
			this.tableLayoutPanel.ColumnCount = 12;
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 5F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 5F));
			this.tableLayoutPanel.Controls.Add(this.lblGroup5DimLevelUnit, 10, 2);
			this.tableLayoutPanel.Controls.Add(this.tbGroup5DimLevel, 9, 2);
			this.tableLayoutPanel.Controls.Add(this.cboGroup5DimBehavior, 9, 1);
			this.tableLayoutPanel.Controls.Add(this.lblGroup5, 9, 0);
			this.tableLayoutPanel.Controls.Add(this.lblGroup1, 1, 0);
			this.tableLayoutPanel.Controls.Add(this.lblGroup2, 3, 0);
			this.tableLayoutPanel.Controls.Add(this.lblGroup3, 5, 0);
			this.tableLayoutPanel.Controls.Add(this.lblGroup4, 7, 0);
			this.tableLayoutPanel.Controls.Add(lblDimBehavior, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.lblDimLevel, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.lblGroup1DimLevelUnit, 2, 2);
			this.tableLayoutPanel.Controls.Add(this.lblGroup2DimLevelUnit, 4, 2);
			this.tableLayoutPanel.Controls.Add(this.lblGroup3DimLevelUnit, 6, 2);
			this.tableLayoutPanel.Controls.Add(this.lblGroup4DimLevelUnit, 8, 2);
			this.tableLayoutPanel.Controls.Add(this.tbGroup1DimLevel, 1, 2);
			this.tableLayoutPanel.Controls.Add(this.tbGroup2DimLevel, 3, 2);
			this.tableLayoutPanel.Controls.Add(this.tbGroup3DimLevel, 5, 2);
			this.tableLayoutPanel.Controls.Add(this.tbGroup4DimLevel, 7, 2);
			this.tableLayoutPanel.Controls.Add(this.cboGroup1DimBehavior, 1, 1);
			this.tableLayoutPanel.Controls.Add(this.cboGroup2DimBehavior, 3, 1);
			this.tableLayoutPanel.Controls.Add(this.cboGroup3DimBehavior, 5, 1);
			this.tableLayoutPanel.Controls.Add(this.cboGroup4DimBehavior, 7, 1);
			this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			this.tableLayoutPanel.RowCount = 4;
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
			this.tableLayoutPanel.Size = new System.Drawing.Size(571, 37);
			this.tableLayoutPanel.TabIndex = 73;
			// 
			// lblGroup5DimLevelUnit
			// 
			this.lblGroup5DimLevelUnit.AutoSize = true;
			this.lblGroup5DimLevelUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup5DimLevelUnit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblGroup5DimLevelUnit.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup5DimLevelUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup5DimLevelUnit.Location = new System.Drawing.Point(393, 104);
			this.lblGroup5DimLevelUnit.Name = "lblGroup5DimLevelUnit";
			this.lblGroup5DimLevelUnit.Size = new System.Drawing.Size(89, 27);
			this.lblGroup5DimLevelUnit.TabIndex = 184;
			this.lblGroup5DimLevelUnit.Text = "Units";
			this.lblGroup5DimLevelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tbGroup5DimLevel
			// 
			this.tbGroup5DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.tbGroup5DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbGroup5DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbGroup5DimLevel.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.tbGroup5DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.tbGroup5DimLevel.Location = new System.Drawing.Point(413, 45);
			this.tbGroup5DimLevel.MaxLength = 3;
			this.tbGroup5DimLevel.Name = "tbGroup5DimLevel";
			this.tbGroup5DimLevel.Size = new System.Drawing.Size(37, 230);
			this.tbGroup5DimLevel.TabIndex = 154;
			this.tbGroup5DimLevel.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.tbGroup5DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeyPress);
			this.tbGroup5DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxValidating);
			this.tbGroup5DimLevel.Validated += new System.EventHandler(this.tbGroup4DimLevelValidated);
			// 
			// cboGroup5DimBehavior
			// 
			this.cboGroup5DimBehavior.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel.SetColumnSpan(this.cboGroup5DimBehavior, 2);
			this.cboGroup5DimBehavior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup5DimBehavior.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.cboGroup5DimBehavior.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
			this.cboGroup5DimBehavior.FormattingEnabled = true;
			this.cboGroup5DimBehavior.Location = new System.Drawing.Point(413, 98);
			this.cboGroup5DimBehavior.Name = "cboGroup5DimBehavior";
			this.cboGroup5DimBehavior.Size = new System.Drawing.Size(181, 76);
			this.cboGroup5DimBehavior.TabIndex = 4;
			this.cboGroup5DimBehavior.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.cboGroup5DimBehavior.SelectedIndexChanged += new System.EventHandler(this.comboBoxesSelectedIndexChanged);
			// 
			// lblGroup5
			// 
			this.lblGroup5.AutoSize = true;
			this.lblGroup5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup5.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblGroup5.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup5.Location = new System.Drawing.Point(413, 0);
			this.lblGroup5.Name = "lblGroup5";
			this.lblGroup5.Size = new System.Drawing.Size(304, 21);
			this.lblGroup5.TabIndex = 185;
			this.lblGroup5.Text = "GROUP 5";
			this.lblGroup5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblGroup1
			// 
			this.lblGroup1.AutoSize = true;
			this.lblGroup1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup1.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblGroup1.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup1.Location = new System.Drawing.Point(325, 0);
			this.lblGroup1.Name = "lblGroup1";
			this.lblGroup1.Size = new System.Drawing.Size(304, 21);
			this.lblGroup1.TabIndex = 66;
			this.lblGroup1.Text = "GROUP 1";
			this.lblGroup1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblGroup2
			// 
			this.lblGroup2.AutoSize = true;
			this.lblGroup2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup2.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblGroup2.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup2.Location = new System.Drawing.Point(430, 0);
			this.lblGroup2.Name = "lblGroup2";
			this.lblGroup2.Size = new System.Drawing.Size(304, 21);
			this.lblGroup2.TabIndex = 32;
			this.lblGroup2.Text = "GROUP 2";
			this.lblGroup2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblGroup3
			// 
			this.lblGroup3.AutoSize = true;
			this.lblGroup3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup3.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblGroup3.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup3.Location = new System.Drawing.Point(228, 0);
			this.lblGroup3.Name = "lblGroup3";
			this.lblGroup3.Size = new System.Drawing.Size(304, 21);
			this.lblGroup3.TabIndex = 78;
			this.lblGroup3.Text = "GROUP 3";
			this.lblGroup3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblGroup4
			// 
			this.lblGroup4.AutoSize = true;
			this.lblGroup4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.lblGroup4.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblGroup4.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.lblGroup4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.lblGroup4.Location = new System.Drawing.Point(418, 0);
			this.lblGroup4.Name = "lblGroup4";
			this.lblGroup4.Size = new System.Drawing.Size(304, 21);
			this.lblGroup4.TabIndex = 79;
			this.lblGroup4.Text = "GROUP 4";
			this.lblGroup4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tbGroup1DimLevel
			// 
			this.tbGroup1DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.tbGroup1DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbGroup1DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbGroup1DimLevel.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.tbGroup1DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.tbGroup1DimLevel.Location = new System.Drawing.Point(325, 45);
			this.tbGroup1DimLevel.MaxLength = 3;
			this.tbGroup1DimLevel.Name = "tbGroup1DimLevel";
			this.tbGroup1DimLevel.Size = new System.Drawing.Size(37, 230);
			this.tbGroup1DimLevel.TabIndex = 2;
			this.tbGroup1DimLevel.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.tbGroup1DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeyPress);
			this.tbGroup1DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxValidating);
			this.tbGroup1DimLevel.Validated += new System.EventHandler(this.tbDimLevelValidated);
			// 
			// tbGroup2DimLevel
			// 
			this.tbGroup2DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.tbGroup2DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbGroup2DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbGroup2DimLevel.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.tbGroup2DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.tbGroup2DimLevel.Location = new System.Drawing.Point(430, 45);
			this.tbGroup2DimLevel.MaxLength = 3;
			this.tbGroup2DimLevel.Name = "tbGroup2DimLevel";
			this.tbGroup2DimLevel.Size = new System.Drawing.Size(37, 230);
			this.tbGroup2DimLevel.TabIndex = 5;
			this.tbGroup2DimLevel.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.tbGroup2DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeyPress);
			this.tbGroup2DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxValidating);
			this.tbGroup2DimLevel.Validated += new System.EventHandler(this.tbGroup1DimLevelValidated);
			// 
			// tbGroup3DimLevel
			// 
			this.tbGroup3DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.tbGroup3DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbGroup3DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbGroup3DimLevel.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.tbGroup3DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.tbGroup3DimLevel.Location = new System.Drawing.Point(228, 45);
			this.tbGroup3DimLevel.MaxLength = 3;
			this.tbGroup3DimLevel.Name = "tbGroup3DimLevel";
			this.tbGroup3DimLevel.Size = new System.Drawing.Size(37, 230);
			this.tbGroup3DimLevel.TabIndex = 8;
			this.tbGroup3DimLevel.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.tbGroup3DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeyPress);
			this.tbGroup3DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxValidating);
			this.tbGroup3DimLevel.Validated += new System.EventHandler(this.tbGroup2DimLevelValidated);
			// 
			// tbGroup4DimLevel
			// 
			this.tbGroup4DimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
			this.tbGroup4DimLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbGroup4DimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbGroup4DimLevel.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.tbGroup4DimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
			this.tbGroup4DimLevel.Location = new System.Drawing.Point(418, 45);
			this.tbGroup4DimLevel.MaxLength = 3;
			this.tbGroup4DimLevel.Name = "tbGroup4DimLevel";
			this.tbGroup4DimLevel.Size = new System.Drawing.Size(37, 230);
			this.tbGroup4DimLevel.TabIndex = 17;
			this.tbGroup4DimLevel.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.tbGroup4DimLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxKeyPress);
			this.tbGroup4DimLevel.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxValidating);
			this.tbGroup4DimLevel.Validated += new System.EventHandler(this.tbGroup3DimLevelValidated);
			// 
			// cboGroup1DimBehavior
			// 
			this.cboGroup1DimBehavior.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel.SetColumnSpan(this.cboGroup1DimBehavior, 2);
			this.cboGroup1DimBehavior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup1DimBehavior.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.cboGroup1DimBehavior.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
			this.cboGroup1DimBehavior.FormattingEnabled = true;
			this.cboGroup1DimBehavior.Location = new System.Drawing.Point(325, 98);
			this.cboGroup1DimBehavior.Name = "cboGroup1DimBehavior";
			this.cboGroup1DimBehavior.Size = new System.Drawing.Size(181, 76);
			this.cboGroup1DimBehavior.TabIndex = 73;
			this.cboGroup1DimBehavior.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.cboGroup1DimBehavior.SelectedIndexChanged += new System.EventHandler(this.comboBoxesSelectedIndexChanged);
			// 
			// cboGroup2DimBehavior
			// 
			this.cboGroup2DimBehavior.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel.SetColumnSpan(this.cboGroup2DimBehavior, 2);
			this.cboGroup2DimBehavior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup2DimBehavior.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.cboGroup2DimBehavior.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
			this.cboGroup2DimBehavior.FormattingEnabled = true;
			this.cboGroup2DimBehavior.Location = new System.Drawing.Point(430, 98);
			this.cboGroup2DimBehavior.Name = "cboGroup2DimBehavior";
			this.cboGroup2DimBehavior.Size = new System.Drawing.Size(181, 76);
			this.cboGroup2DimBehavior.TabIndex = 130;
			this.cboGroup2DimBehavior.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.cboGroup2DimBehavior.SelectedIndexChanged += new System.EventHandler(this.comboBoxesSelectedIndexChanged);
			// 
			// cboGroup3DimBehavior
			// 
			this.cboGroup3DimBehavior.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel.SetColumnSpan(this.cboGroup3DimBehavior, 2);
			this.cboGroup3DimBehavior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup3DimBehavior.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.cboGroup3DimBehavior.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
			this.cboGroup3DimBehavior.FormattingEnabled = true;
			this.cboGroup3DimBehavior.Location = new System.Drawing.Point(228, 98);
			this.cboGroup3DimBehavior.Name = "cboGroup3DimBehavior";
			this.cboGroup3DimBehavior.Size = new System.Drawing.Size(181, 76);
			this.cboGroup3DimBehavior.TabIndex = 83;
			this.cboGroup3DimBehavior.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.cboGroup3DimBehavior.SelectedIndexChanged += new System.EventHandler(this.comboBoxesSelectedIndexChanged);
			// 
			// cboGroup4DimBehavior
			// 
			this.cboGroup4DimBehavior.BackColor = System.Drawing.Color.White;
			this.tableLayoutPanel.SetColumnSpan(this.cboGroup4DimBehavior, 2);
			this.cboGroup4DimBehavior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup4DimBehavior.Font = new System.Drawing.Font("Zentevik Pro TT UI Light", 9F);
			this.cboGroup4DimBehavior.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(27)))), ((int)(((byte)(27)))));
			this.cboGroup4DimBehavior.FormattingEnabled = true;
			this.cboGroup4DimBehavior.Location = new System.Drawing.Point(418, 98);
			this.cboGroup4DimBehavior.Name = "cboGroup4DimBehavior";
			this.cboGroup4DimBehavior.Size = new System.Drawing.Size(181, 76);
			this.cboGroup4DimBehavior.TabIndex = 24;
			this.cboGroup4DimBehavior.WidgetStatus = LordeMex.BorderStatus.Normal;
			this.cboGroup4DimBehavior.SelectedIndexChanged += new System.EventHandler(this.comboBoxesSelectedIndexChanged);
			// 
			// ZentevikActiLumeWiredSceneControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "ZentevikActiLumeWiredSceneControl";
			this.Size = new System.Drawing.Size(571, 37);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Controls created by InitializeComponent. The cbo* and tb* fields back the public
		/// properties and the decorators.
		/// </summary>
		private ZentevikLabel lblGroup1DimLevelUnit;
		private ZentevikLabel lblGroup2DimLevelUnit;
		private ZentevikLabel lblGroup3DimLevelUnit;
		private ZentevikLabel lblGroup4DimLevelUnit;
		private ZentevikLabel lblDimLevel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private ZentevikLabel lblGroup5DimLevelUnit;
		private ZentevikTextBox tbGroup5DimLevel;
		private ZentevikComboBox cboGroup5DimBehavior;
		private ZentevikLabel lblGroup5;
		private ZentevikLabel lblGroup1;
		private ZentevikLabel lblGroup2;
		private ZentevikLabel lblGroup3;
		private ZentevikLabel lblGroup4;
		private ZentevikTextBox tbGroup1DimLevel;
		private ZentevikTextBox tbGroup2DimLevel;
		private ZentevikTextBox tbGroup3DimLevel;
		private ZentevikTextBox tbGroup4DimLevel;
		private ZentevikComboBox cboGroup1DimBehavior;
		private ZentevikComboBox cboGroup2DimBehavior;
		private ZentevikComboBox cboGroup3DimBehavior;
		private ZentevikComboBox cboGroup4DimBehavior;

		#endregion
	}
}
