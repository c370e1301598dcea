/*
 * Stores lookup dictionaries from callers, disposes the control's decorators, and filters and
 * validates numeric text-box input. Each setter checks for disposal on the calling thread, then
 * passes its field assignment to Threading.ExecuteAction along with this control. FilterKeyPress
 * screens keys as they are typed, and ValidateTextBox later normalises the text and raises
 * InvokeValuesChanged unless the box was empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Languages;
using LordeMex.Features;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikActiLumeGeneralControl : ZentevikActiLumeParentControl
    {
        public void SetConfigurations(Dictionary<int, string> configurations)
        {
            // A disposed control throws ObjectDisposedException before any assignment is
            // attempted; every setter below opens with the same guard.
            this.ThrowIfDisposed();
            Threading.ExecuteAction((() =>
            {
                // The caller's dictionary reference is kept, so later changes the caller makes to
                // that dictionary are visible here.
                this.configurations = configurations;
            }), this);
        }

        public void SetIrChannels(Dictionary<int, string> irChannels)
        {
            this.ThrowIfDisposed();
            Threading.ExecuteAction((() =>
            {
                this.irChannels = irChannels;
            }), this);
        }

        public void SetRegions(Dictionary<int, string> regions)
        {
            this.ThrowIfDisposed();
            Threading.ExecuteAction((() =>
            {
                this.regions = regions;
            }), this);
        }

        public void SetFadeTimes(Dictionary<int, string> fadeTimes)
        {
            this.ThrowIfDisposed();
            Threading.ExecuteAction((() =>
            {
                this.fadeTimes = fadeTimes;
            }), this);
        }

        public void SetModes(Dictionary<int, string> modes)
        {
            this.ThrowIfDisposed();
            Threading.ExecuteAction((() =>
            {
                this.modes = modes;
            }), this);
        }

        public void SetOccupancyModes(Dictionary<int, string> occupancyModes)
        {
            this.ThrowIfDisposed();
            Threading.ExecuteAction((() =>
            {
                this.occupancyModes = occupancyModes;
            }), this);
        }

        protected override void Dispose(bool disposing)
        {
            // The decorators are disposed on every call, whatever the value of disposing, and
            // before base.Dispose runs.
            _configurationDecorator.Dispose();
            _modeDecorator.Dispose();
            _irChannelDecorator.Dispose();
            _deploymentRegionDecorator.Dispose();
            _fadeTimeDecorator.Dispose();
            _sendHvacMessagesDecorator.Dispose();
            _occupancySharingDecorator.Dispose();
            _calibratedSetpointDecorator.Dispose();
            _burnInDecorator.Dispose();
            _walkTestDecorator.Dispose();

            base.Dispose(disposing);
        }

        private void ThrowIfDisposed()
        {
            if(IsDisposed)
            {
                // Uses the runtime type's name, so a subclass reports its own name.
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void UpdateConfiguringState()
        {
            // Disabling the table layout also disables every child control it holds.
            tableLayoutPanel1.Enabled = _configuringAllowed;
        }
        
        private void HandleValuesChanged(object sender, EventArgs e)
        {
            InvokeValuesChanged();
        }

        private void ValidateTextBox(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A null sender casts to null and returns below; a sender of another type makes the
            // cast throw.
            ZentevikTextBox tb = (ZentevikTextBox)sender;

            if(tb == null) return;

            bool isEmpty = tb.Text == string.Empty;

            // An empty box gets a looked-up replacement text and returns without raising
            // InvokeValuesChanged.
            if(isEmpty)
            {
                tb.Text = StringLookup.ltg(63503);
                return;
            }

            bool isInteger = int.TryParse(tb.Text, out int value);

            // Text such as "12a" fails TryParse and gets the same replacement text, but here the
            // change event still fires.
            if(isInteger == false)
            {
                tb.Text = StringLookup.ltg(63503);
            }
            else
            {
                // Integers are clipped to bounds from ValueLookup and written back in invariant
                // culture, so the box shows the clamped number.
                value = Validation.Clip(value, ValueLookup.ltj(2), ValueLookup.ltj(380));
                tb.Text = value.ToString(CultureInfo.InvariantCulture);
            }

            InvokeValuesChanged();
        }

        private void FilterKeyPress(object sender, KeyPressEventArgs e)
        {
            // One looked-up key triggers form validation before the filter below decides whether
            // that key is kept.
            if(e.KeyChar == ValueLookup.ltj(87))
            {
                Validate();
            }

            // Only digits and one looked-up character pass; any other key is marked handled and
            // never reaches the box.
            if(char.IsDigit(e.KeyChar) || e.KeyChar == ValueLookup.ltj(14))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

            // When another looked-up key arrives while the box is empty, a looked-up default text
            // is filled in.
            if(e.KeyChar == ValueLookup.ltj(15))
            {
                ZentevikTextBox tb = (ZentevikTextBox)sender;

                if(tb != null)
                {
                    if(string.IsNullOrEmpty(tb.Text))
                    {
                        tb.Text = StringLookup.ltg(63497);
                    }
                }
            }
        }
    }
}
