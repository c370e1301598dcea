using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
   /// <summary>
   /// The zentevik lumistep control
   /// </summary>
   [System.Runtime.InteropServices.ComVisible(false)]
   public partial class ZentevikLumiStepControl : UserControl
   {
      /// <summary>
      /// Decorator of dim level slide trackbar
      /// </summary>
      private readonly ZentevikStatusDecorator _dimLevelDecorator;
      /// <summary>
      /// Decorator of dim period combo box
      /// </summary>
      private readonly ZentevikStatusDecorator _dimPeriodDecorator;
      /// <summary>
      /// enabled by controller
      /// </summary>
      private bool _enablingAllowed;
      /// <summary>
      /// configurable by user
      /// </summary>
      private bool _configuringAllowed;
      /// <summary>
      /// Event events can be fired
      /// </summary>
      private bool _fireEvents;
      #region Events
      /// <summary>
      /// Occurs when the enabled state of the LumiStep feature has been changed
      /// </summary>
      public event EventHandler<EventArgs> FeatureEnabledChanged;
      /// <summary>
      /// Occurs when the dim period has been changed
      /// </summary>
      public event EventHandler<EventArgs> DimPeriodChanged;
      /// <summary>
      /// Occurs when the dim level has been changed
      /// </summary>
      public event EventHandler<EventArgs> DimLevelChanged;
      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="ZentevikLumiStepControl"/> class.
      /// </summary>
      public ZentevikLumiStepControl()
      {
         // initialize controls
         InitializeComponent();

         // initialize the status decorators
         _dimLevelDecorator = new ZentevikStatusDecorator(sliderDimLevel, lblLumiStepDescription, lblDimLevel, lblUnit);
         // Both decorators are given lblLumiStepDescription, so the period status and the level
         // status share that label.
         _dimPeriodDecorator = new ZentevikStatusDecorator(cboLumiStepChoices, lblLumiStepDescription);
      }
      #endregion

      #region Properties
      /// <summary>
      /// Gets or sets a value indicating whether the LumiStep function is enabled
      /// </summary>
      /// <value><c>true</c> if the LumiStep function is enabled; otherwise, <c>false</c></value>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public bool FeatureEnabled
      {
         get
         {
            // Disposal is checked on the calling thread. The getters read the child control
            // directly and do not go through Utility.Threading.ExecuteAction as the setters do.
            EnsureNotDisposed();
            // return enabled value
            return chkEnabled.Checked;
         }

         set
         {
            // Setting Checked can raise chkEnabled's CheckChangedEvent, which reaches
            // FeatureEnabledChanged unless events are suspended.
            EnsureNotDisposed();
            // trigger event indirectly
            Utility.Threading.ExecuteAction(() => chkEnabled.Checked = value, this);
         }
      }

      /// <summary>
      /// Gets or sets the dim period.
      /// </summary>
      /// <value>
      /// The dim period.
      /// </value>
      /// <remarks>Writeable for testing purposes only</remarks>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public int DimPeriod
      {
         get
         {
            EnsureNotDisposed();
            // Requires SetConfigurations first. With no selection SelectedValue is null and the
            // unboxing cast throws.
            return (int) cboLumiStepChoices.SelectedValue;
         }

         set
         {
            EnsureNotDisposed();
            // A value that is not a key in the list does not throw. SetComboBoxValue selects the
            // first entry instead.
            Utility.Threading.ExecuteAction(() => SetComboBoxValue(cboLumiStepChoices, value), this);
         }
      }

      /// <summary>
      /// Gets or sets the border status of the LumiStep period combobox
      /// </summary>
      /// <value>
      /// The border status.
      /// </value>
      /// <remarks>
      /// This property is for test purposes only
      /// </remarks>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public BorderStatus DimPeriodStatus
      {
         get
         {
            EnsureNotDisposed();
            return cboLumiStepChoices.WidgetStatus;
         }

         set
         {
            EnsureNotDisposed();
            // Border status lives on the widget itself. The matching message lives in
            // _dimPeriodDecorator, so the two are set separately.
            Utility.Threading.ExecuteAction(() => cboLumiStepChoices.WidgetStatus = value, this);
         }
      }

      /// <summary>
      /// Gets or sets the status message of the LumiStep period combobox
      /// </summary>
      /// <value>
      /// The status message.
      /// </value>
      /// <remarks>
      /// This property is for test purposes only
      /// </remarks>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public string DimPeriodStatusMessage
      {
         get
         {
            EnsureNotDisposed();
            return _dimPeriodDecorator.StatusMessage;
         }

         set
         {
            EnsureNotDisposed();
            Utility.Threading.ExecuteAction(() => _dimPeriodDecorator.StatusMessage = value, this);
         }
      }

      /// <summary>
      /// Gets or sets the dim level.
      /// </summary>
      /// <value>
      /// The dim level.
      /// </value>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public int DimLevel
      {
         get
         {
            EnsureNotDisposed();
            return sliderDimLevel.Value;
         }
         set
         {
            EnsureNotDisposed();
            Utility.Threading.ExecuteAction(() => sliderDimLevel.Value = value, this);
         }
      }

      /// <summary>
      /// Gets or sets the min dim level.
      /// </summary>
      /// <value>
      /// The min dim level.
      /// </value>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public int MinDimLevel
      {
         get
         {
            EnsureNotDisposed();
            return sliderDimLevel.Minimum;
         }
         set
         {
            EnsureNotDisposed();
            Utility.Threading.ExecuteAction(() => sliderDimLevel.Minimum = value, this);
         }
      }

      /// <summary>
      /// Gets or sets the max dim level.
      /// </summary>
      /// <value>
      /// The max dim level.
      /// </value>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public int MaxDimLevel
      {
         get
         {
            EnsureNotDisposed();
            return sliderDimLevel.Maximum;
         }
         set
         {
            EnsureNotDisposed();
            Utility.Threading.ExecuteAction(() => sliderDimLevel.Maximum = value, this);
         }
      }

      /// <summary>
      /// Gets or sets the border status of the LumiStep Step Size trackbar
      /// </summary>
      /// <value>
      /// The border status.
      /// </value>
      /// <remarks>
      /// This property is for test purposes only
      /// </remarks>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public BorderStatus DimLevelStatus
      {
         get
         {
            EnsureNotDisposed();
            return sliderDimLevel.WidgetStatus;
         }

         set
         {
            EnsureNotDisposed();
            // Border status lives on the slider. The matching message lives in _dimLevelDecorator,
            // so the two are set separately.
            Utility.Threading.ExecuteAction(() => sliderDimLevel.WidgetStatus = value, this);
         }
      }

      /// <summary>
      /// Gets or sets the status message of the LumiStep Step Size trackbar
      /// </summary>
      /// <value>
      /// The status message.
      /// </value>
      /// <remarks>
      /// This property is for test purposes only
      /// </remarks>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public string DimLevelStatusMessage
      {
         get
         {
            EnsureNotDisposed();
            return _dimLevelDecorator.StatusMessage;
         }

         set
         {
            EnsureNotDisposed();
            Utility.Threading.ExecuteAction(() => _dimLevelDecorator.StatusMessage = value, this);
         }
      }



      /// <summary>
      /// Gets or sets a value indicating whether the LumiStep feature can be
      /// enabled by controller
      /// </summary>
      /// <value><c>true</c> if the LumiStep feature can be enabled; otherwise, <c>false</c></value>
      /// <exception cref="ObjectDisposedException">Control has been
      /// disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been
      /// disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public bool EnablingAllowed
      {

         get
         {
            EnsureNotDisposed();
            // return read-only property
            return _enablingAllowed;
         }
         // Only a change is applied. Setting false on a new control does nothing, because the
         // field already holds false and the widgets keep their designer default of enabled.
         set
         {
            EnsureNotDisposed();

            // has the value of the property been changed?
            if (_enablingAllowed != value)
            {
               // assign new value
               _enablingAllowed = value;

               // The field is written right away, and the widgets are updated through
               // ExecuteAction. ConfigureWidget reads both flags when it runs, so it applies the
               // latest pair.
               Utility.Threading.ExecuteAction(() => ConfigureWidget(), this);

            }
         }
      }

      /// <summary>
      /// Gets or sets a value indicating whether the LumiStep feature can be
      /// configured by the user
      /// </summary>
      /// <remarks>The UI must be in sync state when ConfiguringAllowed is set to true. This is being checked internally.</remarks>
      /// <value><c>true</c> if the LumiStep feature can be configured; otherwise, <c>false</c></value>
      /// <exception cref="ObjectDisposedException">Control has been
      /// disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been
      /// disposed</exception>
      [System.ComponentModel.Browsable(false)]
      public bool ConfiguringAllowed
      {
         get
         {

            EnsureNotDisposed();
            // return read-only property
            return _configuringAllowed;
         }
         // Same change-only rule as EnablingAllowed. Setting false on a new control leaves the
         // period box and slider enabled.
         set
         {
            EnsureNotDisposed();
            
            // has the value of the property been changed?
            if (_configuringAllowed != value)
            {
               // assign new value
               _configuringAllowed = value;

               Utility.Threading.ExecuteAction(() => ConfigureWidget(), this);
            }
         }
      }

      #endregion Properties

      /// <summary>
      /// Suspend events of the <see cref="ZentevikLumiStepControl"/> control.
      /// </summary>
      /// <remarks>Call this method to avoid firing command requests to the driver if the driver has been triggered to change the LumiStep state.</remarks>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      public void SuspendEvents()
      {
         EnsureNotDisposed();

         // The flag is a plain switch, not a counter: one ResumeEvents undoes any number of
         // SuspendEvents calls.
         _fireEvents = false;
      }

      /// <summary>
      /// Resume events of the <see cref="ZentevikLumiStepControl"/> control.
      /// </summary>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      public void ResumeEvents()
      {
         EnsureNotDisposed();

         // _fireEvents starts out false, so FeatureEnabledChanged, DimPeriodChanged and
         // DimLevelChanged stay silent until this has been called once.
         _fireEvents = true;
      }

      /// <summary>
      /// Sets the configurations
      /// </summary>
      /// <param name="configurations">The configurations.</param>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ObjectDisposedException">Control has been disposed</exception>
      /// <exception cref="ArgumentNullException">dataSource;configurations must not be null</exception>
      /// <exception cref="ArgumentOutOfRangeException">dataSource;configurations must contain one or more configuration pairs</exception>
      public void SetConfigurations(Dictionary<int, string> configurations)
      {
         EnsureNotDisposed();

         // The null and empty checks run inside the action passed to ExecuteAction, not on the
         // calling thread before it.
         Utility.Threading.ExecuteAction(() => InitializeComboBox(cboLumiStepChoices, configurations), this);
      }
      #region Methods
      /// <summary>
      /// Initializes the associated <see cref="ComboBox"/>.
      /// </summary>
      /// <param name="comboBox">The combo box.</param>
      /// <param name="dataSource">The data source.</param>
      /// <exception cref="ArgumentNullException">dataSource</exception>
      /// <exception cref="ArgumentOutOfRangeException">dataSource;dataSource must have 1 entry at least</exception>
      protected void InitializeComboBox(ComboBox comboBox, Dictionary<int, string> dataSource)
      {
         if (dataSource == null)
            throw new ArgumentNullException("dataSource");

         // Rejecting an empty dictionary guarantees that First() in SetComboBoxValue always has an
         // entry to return.
         if (dataSource.Count <= 0)
            throw new ArgumentOutOfRangeException("dataSource", "dataSource must have 1 entry at least");

         // ToList yields a List<KeyValuePair<int, string>>, the exact type SetComboBoxValue casts
         // DataSource back to. Any other collection type breaks that cast.
         var items = dataSource.ToList();
         comboBox.DataSource = items;
         // Until ValueMember is set, SelectedValue returns the whole pair rather than the int key
         // that DimPeriod casts to.
         comboBox.ValueMember = "Key";
         comboBox.DisplayMember = "Value";
      }
      /// <summary>
      /// Sets the value of the associated <see cref="ComboBox"/>.
      /// </summary>
      /// <param name="comboBox">The combo box.</param>
      /// <param name="value">The value.</param>
      protected void SetComboBoxValue(ComboBox comboBox, int value)
      {
         // select the value if available, otherwise the first entry
         int targetValue = value;
         // DataSource is null until SetConfigurations has run, and then this call throws. Example:
         // keys 10, 30, 60 and value 30 selects 30.
         if (((List<KeyValuePair<int, string>>)comboBox.DataSource)
            .Any(x => x.Key == targetValue))
         {
            // This can raise SelectedIndexChanged and thus DimPeriodChanged, unless events are
            // suspended.
            comboBox.SelectedValue = targetValue;
         }
         else
         {
            // Example: keys 10, 30, 60 and value 45 selects 10, the first pair in the list built
            // from the dictionary.
            comboBox.SelectedValue = ((List<KeyValuePair<int, string>>)comboBox.DataSource).First().Key;
         }
      }

      #endregion Methods

      #region Overridden methods

      /// <summary>
      /// Releases the unmanaged resources used by the control
      /// and optionally releases the managed resources.
      /// </summary>
      /// <param name="disposing">
      /// <c>true</c> to release both managed and unmanaged resources;
      /// <c>false</c> to release only unmanaged resources.
      /// </param>
      protected override void Dispose(bool disposing)
      {
         // The decorators are disposed on every call, whatever the value of disposing, and before
         // base.Dispose tears down the child controls they were built on.
         _dimLevelDecorator.Dispose();
         _dimPeriodDecorator.Dispose();

         base.Dispose(disposing);
      }

      #endregion

      #region Private methods     

      /// <summary>
      /// Ensures the control has not already been disposed.
      /// </summary>
      /// <exception cref="System.ObjectDisposedException"></exception>
      private void EnsureNotDisposed()
      {
         if (IsDisposed)
         {
            // The exception carries the runtime type name, so a derived control reports its own
            // name.
            throw new ObjectDisposedException(GetType().Name);
         }
      }

      /// <summary>
      /// Re-configures enabling states of all child widgets
      /// </summary>
      private void ConfigureWidget()
      {
         // The checkbox depends only on _enablingAllowed, and the two inputs depend only on
         // _configuringAllowed, so the switch can stay usable while configuring is locked.
         chkEnabled.Enabled = _enablingAllowed;
         cboLumiStepChoices.Enabled = _configuringAllowed;
         sliderDimLevel.Enabled = _configuringAllowed;
      }
      #endregion

      #region Event handlers

      /// <summary>
      /// handles switch on/off events
      /// </summary>
      /// <param name="sender">Sender</param>
      /// <param name="eventArgs">Event arguments</param>
      private void OnFunctionSwitchStateChanged(object sender, EventArgs eventArgs)
      {
         FireFeatureEnabledChanged();
      }

      /// <summary>
      /// Raised by the combo box's SelectedIndexChanged. Forwarded only while events are not
      /// suspended.
      /// </summary>
      private void OnDimPeriodChanged(object sender, EventArgs e)
      {
         FireDimPeriodChanged();
      }

      /// <summary>
      /// Raised by the slider's ValueChangedEvent. Forwarded only while events are not suspended.
      /// </summary>
      private void OnDimLevelChanged(object sender, EventArgs e)
      {
         FireDimLevelChanged();
      }

      /// <summary>
      /// Fires the <see cref="E:FeatureEnabledChanged" /> event.
      /// </summary>
      private void FireFeatureEnabledChanged()
      {
         // Like the other two events, this one is gated by _fireEvents, so SuspendEvents
         // silences it.
         if (_fireEvents)
         {
            if (FeatureEnabledChanged != null)
            {
               FeatureEnabledChanged(this, new EventArgs());
            }
         }
      }

      /// <summary>
      /// Fires the <see cref="E:DimLevelChanged" /> event.
      /// </summary>
      private void FireDimLevelChanged()
      {
         // Handlers run on whichever thread raised the slider's ValueChangedEvent.
         if (_fireEvents)
         {
            if (DimLevelChanged != null)
            {
               DimLevelChanged(this, new EventArgs());
            }
         }
      }

      /// <summary>
      /// Fires the <see cref="E:DimPeriodChanged" /> event.
      /// </summary>
      private void FireDimPeriodChanged()
      {
         if (_fireEvents)
         {
            if (DimPeriodChanged != null)
            {
               DimPeriodChanged(this, new EventArgs());
            }
         }
      }
      #endregion
   }
}
