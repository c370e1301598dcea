/*
 * Exposes the rated-lumen and light-output settings of this control as properties that read and
 * write its child widgets. Each field has a value property and a BorderStatus property, and all
 * but CoolLedLm also have a message property held by a matching decorator. Getters read the widget
 * directly, while every setter wraps its write in an Action passed with this control to
 * Threading.ExecuteAction. Value setters reapply the numeric limits and then call UpdateStatus, so
 * the status is worked out after the new value and limits are in place.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikFlexTuneWithoutDALI209 : UserControl
   {
        /// <summary>
        /// The value is kept as the box's text string; the setter does no parsing of its own and
        /// stores the text exactly as given.
        /// </summary>
        public string CoolRatedLumen
        {
            get
            {
				DN();
                return tbCoolRatedLumen.Text;
            }

            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                    {
						DN();
                        tbCoolRatedLumen.Text = value;
						// The limits are reapplied on every write, after the text and before
						// UpdateStatus, so UpdateStatus sees the new text together with no maximum
						// (null), a minimum of 0.0 and 0 decimal places.
						tbCoolRatedLumen.SetMaximim(null);
						tbCoolRatedLumen.SetMinimum(0.0);
						tbCoolRatedLumen.SetDecimalPlaces(0);
						
                        this.UpdateStatus();
                    }), this);
            }
        }

		/// <summary>
		/// The getter returns the widget's current WidgetStatus, but the setter only queues the
		/// change, so a get straight after a set reflects it only once ExecuteAction has run the
		/// action.
		/// </summary>
		public BorderStatus CoolRatedLumenStatus
        {
            get
            {
				DN();
				return tbCoolRatedLumen.WidgetStatus;
            }
            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                    {
						DN();
						this.tbCoolRatedLumen.WidgetStatus = value;
                    }), this);
            }
        }
		
		/// <summary>
		/// The message is stored on _decoratorCoolRatedLumen rather than on the text box, so status
		/// and message are set through separate properties and may be changed independently.
		/// </summary>
		public string CoolRatedLumenMessage
        {
			get
            {
				DN();
                return this._decoratorCoolRatedLumen.StatusMessage;
            }

            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                {
					DN();
                    this._decoratorCoolRatedLumen.StatusMessage = value;

                }), this);
            }
        }
        /// <summary>
        /// Works like CoolRatedLumen but on the warm box: it writes the text, reapplies the same
        /// limits, then calls UpdateStatus.
        /// </summary>
        public string WarmRatedLumen
        {
            get
            {
				DN();
                return tbWarmRatedLumen.Text;
            }

            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                    {
						DN();
                        tbWarmRatedLumen.Text = value;
						tbWarmRatedLumen.SetMaximim(null);
						tbWarmRatedLumen.SetMinimum(0.0);
						tbWarmRatedLumen.SetDecimalPlaces(0);
						
                        this.UpdateStatus();
                    }), this);
            }
        }

		public BorderStatus WarmRatedLumenStatus
        {
            get
            {
				DN();
				return tbWarmRatedLumen.WidgetStatus;
            }
            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                    {
						DN();
						this.tbWarmRatedLumen.WidgetStatus = value;
                    }), this);
            }
        }
		
		public string WarmRatedLumenMessage
        {
			get
            {
				DN();
                return this._decoratorWarmRatedLumen.StatusMessage;
            }

            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                {
					DN();
                    this._decoratorWarmRatedLumen.StatusMessage = value;

                }), this);
            }
        }
        /// <summary>
        /// The value is the combo box's SelectedIndex, an index into its item list rather than a
        /// text value like the lumen fields.
        /// </summary>
        public int LightOutputOverTcRange
        {
            get
            {
				DN();
                return cbsLightOutputOverTcRange.SelectedIndex;
            }

            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                    {
						cbsLightOutputOverTcRange.SelectedIndex = value;
						this.DN();
                        this.UpdateStatus();
                    }), this);
                // A second, separate action calls the SelectionChanged handler directly with this
                // as sender and null EventArgs, after the index change and UpdateStatus have been
                // queued, so the handler must not depend on its event argument.
                Threading.ExecuteAction(new Action(() => { this.cbsLightOutputOverTcRange_SelectionChanged(this, null); }), this);
            }
        }

		public BorderStatus LightOutputOverTcRangeStatus
        {
            get
            {
				DN();
				return cbsLightOutputOverTcRange.WidgetStatus;
            }
            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                    {
						this.cbsLightOutputOverTcRange.WidgetStatus = value;
						this.DN();
                    }), this);
            }
        }
		
		public string LightOutputOverTcRangeMessage
        {
			get
            {
				DN();
                return this._decoratorLightOutputOverTcRange.StatusMessage;
            }

            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                {
					DN();
                    this._decoratorLightOutputOverTcRange.StatusMessage = value;

                }), this);
            }
        }
		/// <summary>
		/// Follows the rated-lumen pattern with the same limits and UpdateStatus call, but here it
		/// has only value and status properties and no message property.
		/// </summary>
		public string CoolLedLm
        {
            get
            {
				DN();
                return tbCoolLedLm.Text;
            }

            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                    {
						DN();
                        tbCoolLedLm.Text = value;
						tbCoolLedLm.SetMaximim(null);
						tbCoolLedLm.SetMinimum(0.0);
						tbCoolLedLm.SetDecimalPlaces(0);
						
                        this.UpdateStatus();
                    }), this);
            }
        }

		public BorderStatus CoolLedLmStatus
        {
            get
            {
				DN();
				return tbCoolLedLm.WidgetStatus;
            }
            set
            {
				DN();
                Threading.ExecuteAction(new Action(() =>
                    {
						DN();
						this.tbCoolLedLm.WidgetStatus = value;
                    }), this);
            }
        }
		
    }	
}
