/*
 * Exposes per-channel short-address border statuses, short-address status messages and fade times
 * of this control as properties. Every setter follows one pattern: it stores the new value in a
 * backing field and, only when that value differs, hands the matching Apply method and this
 * control to Utility.Threading.ExecuteAction. Getters read from the widgets or decorators, not
 * from those backing fields. The properties hold no state in common; each has its own field,
 * widget and Apply method.
 */
using System;
using System.Windows.Forms;
using FeatureGenerics;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Status for the second short-address input; the numbered properties below repeat this
        /// shape for inputs three and four.
        /// </summary>
        public BorderStatus ShortAddressStatus2
        {
            get
            {
                // VerifyObjectIsNotDisposed runs first in both accessors, before any widget or field is
                // read.
                this.VerifyObjectIsNotDisposed();
                // The value comes from the widget, not from _shortAddressStatus2, so it can differ
                // from the value last passed to the setter.
                return this.nudShortAddress2.WidgetStatus;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // The comparison is against the stored field, not against what the getter returns,
                // so a set that matches the field skips ExecuteAction even if the widget shows
                // something else.
                if (this._shortAddressStatus2 != value)
                {
                    this._shortAddressStatus2 = value;
                    // The field is assigned before the action is queued, so
                    // ApplyShortAddressStatus2 can see the new value whenever it runs.
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyShortAddressStatus2), this);
                }
            }
        }

        public BorderStatus ShortAddressStatus3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.nudShortAddress3.WidgetStatus;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._shortAddressStatus3 != value)
                {
                    this._shortAddressStatus3 = value;
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyShortAddressStatus3), this);
                }
            }
        }

        public BorderStatus ShortAddressStatus4
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this.nudShortAddress4.WidgetStatus;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._shortAddressStatus4 != value)
                {
                    this._shortAddressStatus4 = value;
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyShortAddressStatus4), this);
                }
            }
        }

        /// <summary>
        /// Unlike the status properties, the message properties start at the unnumbered first
        /// input; each message is read from its own decorator.
        /// </summary>
        public string ShortAddressStatusMessage
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                // The getter returns the decorator's StatusMessage, not
                // _shortAddressStatusMessage.
                return this._decoratorShortAddress.StatusMessage;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // String inequality compares contents, so assigning an equal string makes no call,
                // while null and an empty string count as different values.
                if (this._shortAddressStatusMessage != value)
                {
                    this._shortAddressStatusMessage = value;
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyShortAddressStatusMessage), this);
                }
            }
        }

        public string ShortAddressStatusMessage2
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this._decoratorShortAddress_2.StatusMessage;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._shortAddressStatusMessage2 != value)
                {
                    this._shortAddressStatusMessage2 = value;
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyShortAddressStatusMessage2), this);
                }
            }
        }

        public string ShortAddressStatusMessage3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this._decoratorShortAddress_3.StatusMessage;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._shortAddressStatusMessage3 != value)
                {
                    this._shortAddressStatusMessage3 = value;
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyShortAddressStatusMessage3), this);
                }
            }
        }

        public string ShortAddressStatusMessage4
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return this._decoratorShortAddress_4.StatusMessage;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._shortAddressStatusMessage4 != value)
                {
                    this._shortAddressStatusMessage4 = value;
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyShortAddressStatusMessage4), this);
                }
            }
        }

        /// <summary>
        /// Fade time for the first channel; FadeTime2 and FadeTime3 use cboFadeTime2 and
        /// cboFadeTime3 the same way.
        /// </summary>
        public int FadeTime
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                // The cast unboxes SelectedValue, so it throws NullReferenceException when nothing
                // is selected and InvalidCastException when the boxed value is not an int.
                return (int)this.cboFadeTime.SelectedValue;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                // Only _fadeTime is compared, so repeated sets of the same number queue
                // ApplyFadeTime once; for example, setting 3 then 3 makes one call.
                if (this._fadeTime != value)
                {
                    this._fadeTime = value;
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyFadeTime), this);
                }
            }
        }

        /// <summary>
        /// Same getter cast and change check as FadeTime, bound to cboFadeTime2, _fadeTime2 and
        /// ApplyFadeTime2.
        /// </summary>
        public int FadeTime2
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (int)this.cboFadeTime2.SelectedValue;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._fadeTime2 != value)
                {
                    this._fadeTime2 = value;
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyFadeTime2), this);
                }
            }
        }

        /// <summary>
        /// Last of the fade-time properties, bound to cboFadeTime3, _fadeTime3 and ApplyFadeTime3.
        /// </summary>
        public int FadeTime3
        {
            get
            {
                this.VerifyObjectIsNotDisposed();
                return (int)this.cboFadeTime3.SelectedValue;
            }
            set
            {
                this.VerifyObjectIsNotDisposed();
                if (this._fadeTime3 != value)
                {
                    this._fadeTime3 = value;
                    Utility.Threading.ExecuteAction(new System.Action(this.ApplyFadeTime3), this);
                }
            }
        }
    }
}
