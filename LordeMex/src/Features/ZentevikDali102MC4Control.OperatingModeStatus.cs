/*
 * Exposes per-field settings of the control as properties: maximums for operating-mode fields 2 to
 * 4, border statuses for fields 1 to 4, and status messages for decorators 1 to 3. Every setter
 * checks disposal and compares the new value with a private cache field. Only on a change does it
 * store the value and pass an assignment for the widget or decorator to ExecuteAction. Getters
 * read back from the widget or decorator, not from the cache, so a read reports what the control
 * currently holds.
 */
using System;
using System.Windows.Forms;

namespace LordeMex.Features
{
    using Utility;

    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Upper bound of the second operating-mode field; the setter pushes a change to
        /// nudOperatingMode2 only when it differs from _operatingModeMax2.
        /// </summary>
        public decimal OperatingModeMax2
        {
            set {
                // VerifyObjectIsNotDisposed runs first on both get and set, before the cache or the widget is
                // touched.
                VerifyObjectIsNotDisposed();
                // The check is against the cache, not the widget. For example, set 10, then the
                // widget's Maximum is changed to 5 elsewhere: setting 10 again is skipped and the
                // getter still returns 5.
                if ( _operatingModeMax2 != value ) {
                    _operatingModeMax2 = value;
                    // The cache is written before the action is handed off, so repeating the same
                    // value is skipped at once. The delegate captures this call's value, so the
                    // widget receives exactly what was passed.
                    this.ExecuteAction(new Action(delegate () {
                        nudOperatingMode2.Maximum = value;
                    }));
                }
            }
            get {
                VerifyObjectIsNotDisposed();
                // Reads the widget's Maximum rather than _operatingModeMax2, so this can differ
                // from the last value set if the widget was changed another way.
                return nudOperatingMode2.Maximum;
            }
        }
        /// <summary>
        /// Same cache-then-push pattern as OperatingModeMax2, applied to nudOperatingMode3.
        /// </summary>
        public decimal OperatingModeMax3
        {
            set {
                VerifyObjectIsNotDisposed();
                if ( _operatingModeMax3 != value ) {
                    _operatingModeMax3 = value;
                    this.ExecuteAction(new Action(delegate () {
                        nudOperatingMode3.Maximum = value;
                    }));
                }
            }
            get {
                VerifyObjectIsNotDisposed();
                return nudOperatingMode3.Maximum;
            }
        }

        /// <summary>
        /// Same pattern again, applied to nudOperatingMode4.
        /// </summary>
        public decimal OperatingModeMax4
        {
            set {
                VerifyObjectIsNotDisposed();
                if ( _operatingModeMax4 != value ) {
                    _operatingModeMax4 = value;
                    this.ExecuteAction(new Action(delegate () {
                        nudOperatingMode4.Maximum = value;
                    }));
                }
            }
            get {
                VerifyObjectIsNotDisposed();
                return nudOperatingMode4.Maximum;
            }
        }

        /// <summary>
        /// Border status of the first operating-mode field, kept in nudOperatingMode.WidgetStatus
        /// and cached in _operatingModeStatus.
        /// </summary>
        public BorderStatus OperatingModeStatus
        {
            get {
                VerifyObjectIsNotDisposed();
                return nudOperatingMode.WidgetStatus;
            }
            set {
                VerifyObjectIsNotDisposed();
                // Enum equality against the cache; assigning the status already cached never
                // touches the widget.
                if ( _operatingModeStatus != value ) {
                    _operatingModeStatus = value;
                    this.ExecuteAction(new Action(delegate () {
                        nudOperatingMode.WidgetStatus = value;
                    }));
                }
            }
        }

        /// <summary>
        /// Same status pattern for nudOperatingMode2.
        /// </summary>
        public BorderStatus OperatingModeStatus2
        {
            get {
                VerifyObjectIsNotDisposed();
                return nudOperatingMode2.WidgetStatus;
            }
            set {
                VerifyObjectIsNotDisposed();
                if ( _operatingModeStatus2 != value ) {
                    _operatingModeStatus2 = value;
                    this.ExecuteAction(new Action(delegate () {
                        nudOperatingMode2.WidgetStatus = value;
                    }));
                }
            }
        }

        /// <summary>
        /// Same status pattern for nudOperatingMode3.
        /// </summary>
        public BorderStatus OperatingModeStatus3
        {
            get {
                VerifyObjectIsNotDisposed();
                return nudOperatingMode3.WidgetStatus;
            }
            set {
                VerifyObjectIsNotDisposed();
                if ( _operatingModeStatus3 != value ) {
                    _operatingModeStatus3 = value;
                    this.ExecuteAction(new Action(delegate () {
                        nudOperatingMode3.WidgetStatus = value;
                    }));
                }
            }
        }

        /// <summary>
        /// Same status pattern for nudOperatingMode4.
        /// </summary>
        public BorderStatus OperatingModeStatus4
        {
            get {
                VerifyObjectIsNotDisposed();
                return nudOperatingMode4.WidgetStatus;
            }
            set {
                VerifyObjectIsNotDisposed();
                if ( _operatingModeStatus4 != value ) {
                    _operatingModeStatus4 = value;
                    this.ExecuteAction(new Action(delegate () {
                        nudOperatingMode4.WidgetStatus = value;
                    }));
                }
            }
        }
        /// <summary>
        /// Status text shown by the decorator for the first operating-mode field.
        /// </summary>
        public string OperatingModeStatusMessage
        {
            get {
                VerifyObjectIsNotDisposed();
                // Reads the decorator's own StatusMessage, not _operatingModeStatusMessage.
                return _decoratorOperatingMode.StatusMessage;
            }
            set {
                VerifyObjectIsNotDisposed();
                // String != compares contents, so equal text is skipped. Null and an empty string
                // compare unequal, so switching between them still reaches the decorator.
                if ( _operatingModeStatusMessage != value ) {
                    _operatingModeStatusMessage = value;
                    this.ExecuteAction(new Action(delegate () {
                        _decoratorOperatingMode.StatusMessage = value;
                    }));
                }
            }
        }

        /// <summary>
        /// Same message pattern, applied to _decoratorOperatingMode_2.
        /// </summary>
        public string OperatingModeStatusMessage2
        {
            get {
                VerifyObjectIsNotDisposed();
                return _decoratorOperatingMode_2.StatusMessage;
            }
            set {
                VerifyObjectIsNotDisposed();
                if ( _operatingModeStatusMessage2 != value ) {
                    _operatingModeStatusMessage2 = value;
                    this.ExecuteAction(new Action(delegate () {
                        _decoratorOperatingMode_2.StatusMessage = value;
                    }));
                }
            }
        }

        /// <summary>
        /// Same message pattern, applied to _decoratorOperatingMode_3.
        /// </summary>
        public string OperatingModeStatusMessage3
        {
            get {
                VerifyObjectIsNotDisposed();
                return _decoratorOperatingMode_3.StatusMessage;
            }
            set {
                VerifyObjectIsNotDisposed();
                if ( _operatingModeStatusMessage3 != value ) {
                    _operatingModeStatusMessage3 = value;
                    this.ExecuteAction(new Action(delegate () {
                        _decoratorOperatingMode_3.StatusMessage = value;
                    }));
                }
            }
        }


    }
}
