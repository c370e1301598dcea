/*
 * Exposes one control's fade-time, fade-rate, border-status and status-message values as
 * properties. Every setter follows the same order: it checks that the control is not disposed,
 * compares the new value with a private backing field, returns early on a match, stores the value,
 * and then passes the widget update to Threading.ExecuteAction along with this control. Getters
 * read the live combo box or decorator rather than the backing field, so the two can drift apart.
 */
using System;

using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : System.Windows.Forms.UserControl
    {
        #region FadeTime4

        /// <summary>
        /// Reads the fourth fade-time combo box's selection and writes it through the _fadeTime4
        /// field, which suppresses repeated writes.
        /// </summary>
        public int FadeTime4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // Unboxes SelectedValue directly, so the combo box must have a boxed int selected;
                // a null selection makes the cast throw.
                return (int)cboFadeTime4.SelectedValue;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // The comparison uses the field, not the combo box. If _fadeTime4 is 5 and the
                // user picks 7 in the combo, setting FadeTime4 = 5 returns here and the combo
                // stays at 7.
                if (_fadeTime4.Equals(value))
                    return;
                _fadeTime4 = value;
                // The widget write is wrapped in a delegate and handed over together with this
                // control, so the combo box is not touched directly from the setter's caller.
                Threading.ExecuteAction(delegate
                {
                    cboFadeTime4.SelectedValue = value;
                }, this);
            }
        }

        #endregion FadeTime4

        #region FadeTimeStatus

        /// <summary>
        /// Sets the border status of the first fade-time combo box. The FadeTimeStatus2 to
        /// FadeTimeStatus4 properties repeat this pattern for cboFadeTime2 to cboFadeTime4, each
        /// with its own backing field.
        /// </summary>
        public BorderStatus FadeTimeStatus
        {
            get
            {
                VerifyObjectIsNotDisposed();
                // Returns the widget's current status, which may differ from _fadeTimeStatus if
                // something else changed the widget.
                return cboFadeTime.WidgetStatus;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // A repeated assignment of the same status does no widget work. Because the check
                // runs against the field, a status changed on the widget elsewhere is not restored
                // by reassigning the field's value.
                if (_fadeTimeStatus.Equals(value))
                    return;
                _fadeTimeStatus = value;
                Threading.ExecuteAction(delegate
                {
                        cboFadeTime.WidgetStatus = value;
                },this);
            }
        }

        #endregion FadeTimeStatus

        #region FadeTimeStatus2

        public BorderStatus FadeTimeStatus2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return cboFadeTime2.WidgetStatus;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_fadeTimeStatus2.Equals(value))
                    return;
                _fadeTimeStatus2 = value;
                Threading.ExecuteAction(delegate
                {
                        cboFadeTime2.WidgetStatus = value;
                },this);
            }
        }

        #endregion FadeTimeStatus2

        #region FadeTimeStatus3

        public BorderStatus FadeTimeStatus3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return cboFadeTime3.WidgetStatus;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_fadeTimeStatus3.Equals(value))
                    return;
                _fadeTimeStatus3 = value;
                Threading.ExecuteAction(delegate
                {
                        cboFadeTime3.WidgetStatus = value;
                },this);
            }
        }

        #endregion FadeTimeStatus3

        #region FadeTimeStatus4

        public BorderStatus FadeTimeStatus4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return cboFadeTime4.WidgetStatus;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_fadeTimeStatus4.Equals(value))
                    return;
                _fadeTimeStatus4 = value;
                Threading.ExecuteAction(delegate
                {
                        cboFadeTime4.WidgetStatus = value;
                },this);
            }
        }

        #endregion FadeTimeStatus4

        #region FadeTimeStatusMessage

        /// <summary>
        /// Sets the status text on the decorator for the first fade time. The numbered variants
        /// target _decoratorFadeTime_2 to _decoratorFadeTime_4 with separate backing fields.
        /// </summary>
        public string FadeTimeStatusMessage
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return _decoratorFadeTime.StatusMessage;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // String == compares contents, so an equal text is skipped. Null and an empty
                // string count as different, so moving from one to the other still updates the
                // decorator.
                if (_fadeTimeStatusMessage == value)
                    return;
                _fadeTimeStatusMessage = value;
                Threading.ExecuteAction(delegate
                    {
                        _decoratorFadeTime.StatusMessage = value;
                    },this); 
            }
        }

        #endregion FadeTimeStatusMessage

        #region FadeTimeStatusMessage2

        public string FadeTimeStatusMessage2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return _decoratorFadeTime_2.StatusMessage;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_fadeTimeStatusMessage2 == value)
                    return;
                _fadeTimeStatusMessage2 = value;
                Threading.ExecuteAction(delegate
                {
                        _decoratorFadeTime_2.StatusMessage = value;
                },this);
            }
        }



        #endregion

        #region FadeTimeStatusMessage3

        public string FadeTimeStatusMessage3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return _decoratorFadeTime_3.StatusMessage;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_fadeTimeStatusMessage3 == value)
                    return;
                _fadeTimeStatusMessage3 = value;
                Threading.ExecuteAction(delegate
                {
                        _decoratorFadeTime_3.StatusMessage = value;
                },this);
            }
        }



        #endregion

        #region FadeTimeStatusMessage4

        public string FadeTimeStatusMessage4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return _decoratorFadeTime_4.StatusMessage;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_fadeTimeStatusMessage4 == value)
                    return;
                _fadeTimeStatusMessage4 = value;
                Threading.ExecuteAction(delegate
                    {
                        _decoratorFadeTime_4.StatusMessage = value;
                },this);
            }
        }

        #endregion FadeTimeStatusMessage4

        #region FadeRate
        /// <summary>
        /// Same pattern as FadeTime4, applied to the fade-rate combo box and the _fadeRate field.
        /// </summary>
        public int FadeRate
		{
			get
			{
				VerifyObjectIsNotDisposed();
				// As with the fade-time getter, this needs an int selection in cboFadeRate, or the
				// unboxing cast throws.
				return (int)cboFadeRate.SelectedValue;
			}
			set
			{
				VerifyObjectIsNotDisposed();
				// Skips the UI update when the value matches _fadeRate, even if the combo box
				// currently shows something else.
				if (_fadeRate.Equals(value))
					return;
				_fadeRate = value;
                Threading.ExecuteAction(delegate
                {
                        cboFadeRate.SelectedValue = value;
                }, this);
            }
        }
        #endregion FadeRate
    }
}
