/*
 * A WinForms control that shows the scene settings for up to five groups. Each group has a
 * dim-level text box, an enable-daylight check box and an override-daylight check box, and a
 * status decorator wraps each of these widgets. The constructor runs in a fixed order: designer
 * setup, then sizing for the fullFunctionality flag, then InitializeControls, then the decorators.
 * Each public property calls ValidateState first, and each setter writes through
 * Utility.Threading.ExecuteAction, passing this control. Only the dim-level setters call
 * InvokeValuesChanged, and they skip it when the value is unchanged.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LordeMex.Features
{
	[ComVisible(false)]
	public partial class ZentevikActiLumeSceneControl : ZentevikActiLumeParentControl
	{
		#region Private member fields

		/// <summary>
		/// The constructor creates one decorator per editable widget, so fifteen in total. Being
		/// readonly, they can be assigned only there. The StatusMessage properties read and write
		/// the message stored on these decorators.
		/// </summary>
		private readonly ZentevikStatusDecorator _group1DimLevelDecorator;

		private readonly ZentevikStatusDecorator _group2DimLevelDecorator;

		private readonly ZentevikStatusDecorator _group3DimLevelDecorator;

		private readonly ZentevikStatusDecorator _group4DimLevelDecorator;

		private readonly ZentevikStatusDecorator _group5DimLevelDecorator;

		private readonly ZentevikStatusDecorator _group1EnableDaylightDecorator;

		private readonly ZentevikStatusDecorator _group2EnableDaylightDecorator;

		private readonly ZentevikStatusDecorator _group3EnableDaylightDecorator;

		private readonly ZentevikStatusDecorator _group4EnableDaylightDecorator;

		private readonly ZentevikStatusDecorator _group5EnableDaylightDecorator;

		private readonly ZentevikStatusDecorator _group1OverrideDaylightDecorator;

		private readonly ZentevikStatusDecorator _group2OverrideDaylightDecorator;

		private readonly ZentevikStatusDecorator _group3OverrideDaylightDecorator;

		private readonly ZentevikStatusDecorator _group4OverrideDaylightDecorator;

		private readonly ZentevikStatusDecorator _group5OverrideDaylightDecorator;

		/// <summary>
		/// Set to false in the constructor before InitializeComponent runs.
		/// </summary>
		private bool _configuringAllowed;

		private ZentevikLabel lblDimLevel;

		private ZentevikLabel lblGroup4;

		private ZentevikLabel lblEnableDaylight;

		private ZentevikLabel lblGroup3;

		private ZentevikLabel lblGroup2;

		private ZentevikLabel lblGroup1;

		private ZentevikLabel zentevikLabel1;

		private ZentevikLabel zentevikLabel3;

		private ZentevikLabel zentevikLabel5;

		private ZentevikLabel zentevikLabel8;

		private TableLayoutPanel tableLayoutPanel;
		#endregion

		#region Control fields

		private ZentevikLabel lblOverrideDaylight;
		private ZentevikCheckBox chkGroup1OverrideDaylight;
		private ZentevikCheckBox chkGroup4OverrideDaylight;
		private ZentevikCheckBox chkGroup3OverrideDaylight;
		private ZentevikCheckBox chkGroup2OverrideDaylight;
		private ZentevikCheckBox chkGroup4EnableDaylight;
		private ZentevikCheckBox chkGroup3EnableDaylight;
		private ZentevikCheckBox chkGroup2EnableDaylight;
		private ZentevikCheckBox chkGroup1EnableDaylight;
		private ZentevikLabel lblGroup5;
		private ZentevikCheckBox chkGroup5EnableDaylight;
		private ZentevikLabel zentevikLabel4;
		private ZentevikCheckBox chkGroup5OverrideDaylight;
		private ZentevikTextBox txtGroup1DimLevel;
		private ZentevikTextBox txtGroup2DimLevel;
		private ZentevikTextBox txtGroup3DimLevel;
		private ZentevikTextBox txtGroup4DimLevel;
		private ZentevikTextBox txtGroup5DimLevel;

		#endregion        

		#region Constants

		/// <summary>
		/// Character code 8 is the backspace character.
		/// </summary>
		private const char DELETE = (char)8;
		/// <summary>
		/// The dim-level bounds are 0 and 100. The Group1DimLevel to Group3DimLevel setters below
		/// do not clamp to them.
		/// </summary>
		private const int DIM_LEVEL_MIN = 0;
		private const int DIM_LEVEL_MAX = 100;


		#endregion

		#region Constructors


		/// <summary>
		/// When fullFunctionality is false, the group-5 widgets are hidden but still created and
		/// decorated.
		/// </summary>
		public ZentevikActiLumeSceneControl(bool fullFunctionality)
		{
			_configuringAllowed = false;
			InitializeComponent();            

			// Column indices 15 and 16 refer to the layout built by InitializeComponent, so this
			// must run after it. When the flag is off, both columns shrink to 2 pixels instead of
			// being removed, so column indices stay the same.
			tableLayoutPanel.ColumnStyles[15].Width = fullFunctionality ? 257 : 2;
			tableLayoutPanel.ColumnStyles[16].Width = fullFunctionality ? 24 : 2;
			lblGroup5.Visible = fullFunctionality;
			chkGroup5EnableDaylight.Visible = fullFunctionality;
			txtGroup5DimLevel.Visible = fullFunctionality;
			chkGroup5OverrideDaylight.Visible = fullFunctionality;

			// Runs after the visibility settings above, so it sees which group-5 widgets are
			// visible.
			InitializeControls();
			
			// The decorators are built last because they wrap widget fields that
			// InitializeComponent assigns; before that call those fields are still null.
			_group1DimLevelDecorator = new ZentevikStatusDecorator(txtGroup1DimLevel);
			_group2DimLevelDecorator = new ZentevikStatusDecorator(txtGroup2DimLevel);
			_group3DimLevelDecorator = new ZentevikStatusDecorator(txtGroup3DimLevel);
			_group4DimLevelDecorator = new ZentevikStatusDecorator(txtGroup4DimLevel);
			_group5DimLevelDecorator = new ZentevikStatusDecorator(txtGroup5DimLevel);
			
			_group1EnableDaylightDecorator = new ZentevikStatusDecorator(chkGroup1EnableDaylight);
			_group2EnableDaylightDecorator = new ZentevikStatusDecorator(chkGroup2EnableDaylight);
			_group3EnableDaylightDecorator = new ZentevikStatusDecorator(chkGroup3EnableDaylight);
			_group4EnableDaylightDecorator = new ZentevikStatusDecorator(chkGroup4EnableDaylight);
			_group5EnableDaylightDecorator = new ZentevikStatusDecorator(chkGroup5EnableDaylight);
			
			_group1OverrideDaylightDecorator = new ZentevikStatusDecorator(chkGroup1OverrideDaylight);
			_group2OverrideDaylightDecorator = new ZentevikStatusDecorator(chkGroup2OverrideDaylight);
			_group3OverrideDaylightDecorator = new ZentevikStatusDecorator(chkGroup3OverrideDaylight);
			_group4OverrideDaylightDecorator = new ZentevikStatusDecorator(chkGroup4OverrideDaylight);
			_group5OverrideDaylightDecorator = new ZentevikStatusDecorator(chkGroup5OverrideDaylight);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// DimLevel1
		/// </summary>
		public int Group1DimLevel
		{
			get
			{
				ValidateState();
				// The text box is the only store for this value, so the getter reads the text back
				// through GetIntegerFromTextBox.
				return GetIntegerFromTextBox(txtGroup1DimLevel);
			}
			set
			{
				ValidateState();
				// Example: if the text is "40" and value is 40, the setter returns with no write
				// and no notification. If the text is empty or not a number, TryParse fails, so
				// the setter always writes and notifies.
				if (int.TryParse(txtGroup1DimLevel.Text, out var current)
					&& current == value)
				{
					return;
				}

				Utility.Threading.ExecuteAction(() =>
				{
					txtGroup1DimLevel.Text = value.ToString();
				}, this);
				
				// Called after ExecuteAction returns, and only when the value differs or the old
				// text did not parse.
				InvokeValuesChanged();
			}
		}

		/// <summary>
		/// DimLevel1Status
		/// </summary>
		public BorderStatus Group1DimLevelStatus
		{
			get
			{
				ValidateState();
				return txtGroup1DimLevel.WidgetStatus;
			}
			// Unlike the dim-level setter, this only changes the border status and does not call
			// InvokeValuesChanged.
			set
			{
				ValidateState();
				Utility.Threading.ExecuteAction(() =>
				{
					txtGroup1DimLevel.WidgetStatus = value;
				}, this);
			}
		}

		/// <summary>
		/// DimLevel1StatusMessage
		/// </summary>
		public string Group1DimLevelStatusMessage
		{
			get
			{
				ValidateState();
				// The message lives on the decorator, not on the text box, which holds only the
				// WidgetStatus.
				return _group1DimLevelDecorator.StatusMessage;
			}
			set
			{
				ValidateState();
				Utility.Threading.ExecuteAction(() =>
				{
					_group1DimLevelDecorator.StatusMessage = value;
				}, this);
			}
		}

		/// <summary>
		/// DimLevel2
		/// </summary>
		public int Group2DimLevel
		{
			get
			{
				ValidateState();
				return GetIntegerFromTextBox(txtGroup2DimLevel);
			}
			set
			{
				// Uses the same skip-if-unchanged check as Group1DimLevel: equal parsed text means
				// no write and no InvokeValuesChanged.
				ValidateState();
				if (int.TryParse(txtGroup2DimLevel.Text, out var current)
					&& current == value)
				{
					return;
				}

				Utility.Threading.ExecuteAction(() =>
				{
					txtGroup2DimLevel.Text = value.ToString();
				}, this);
				
				InvokeValuesChanged();
			}
		}

		/// <summary>
		/// DimLevel2Status
		/// </summary>
		public BorderStatus Group2DimLevelStatus
		{
			get
			{
				ValidateState();
				return txtGroup2DimLevel.WidgetStatus;
			}
			set
			{
				// Only the border is updated; the value-changed notification is not raised.
				ValidateState();
				Utility.Threading.ExecuteAction(() =>
				{
					txtGroup2DimLevel.WidgetStatus = value;
				}, this);
			}
		}

		/// <summary>
		/// DimLevel2StatusMessage
		/// </summary>
		public string Group2DimLevelStatusMessage
		{
			get
			{
				ValidateState();
				return _group2DimLevelDecorator.StatusMessage;
			}
			set
			{
				ValidateState();
				// The message is written on the group-2 decorator through the same ExecuteAction
				// path as the other setters.
				Utility.Threading.ExecuteAction(() =>
				{
					_group2DimLevelDecorator.StatusMessage = value;
				}, this);
			}
		}

		/// <summary>
		/// DimLevel3
		/// </summary>
		public int Group3DimLevel
		{
			get
			{
				ValidateState();
				return GetIntegerFromTextBox(txtGroup3DimLevel);
			}
			set
			{
				// Same flow as Group1DimLevel: ValidateState, compare the parsed text, write, then
				// notify.
				ValidateState();
				if (int.TryParse(txtGroup3DimLevel.Text, out var current)
					&& current == value)
				{
					return;
				}

				Utility.Threading.ExecuteAction(() =>
				{
					txtGroup3DimLevel.Text = value.ToString();
				}, this);
				
				InvokeValuesChanged();
			}
		}

		/// <summary>
		/// DimLevel3Status
		/// </summary>
		public BorderStatus Group3DimLevelStatus
		{
			get
			{
				ValidateState();
				return txtGroup3DimLevel.WidgetStatus;
			}
			set
			{
				// Border-status changes for group 3 do not notify listeners of value changes.
				ValidateState();
				Utility.Threading.ExecuteAction(() =>
				{
					txtGroup3DimLevel.WidgetStatus = value;
				}, this);
			}
		}
		#endregion
	}
}
