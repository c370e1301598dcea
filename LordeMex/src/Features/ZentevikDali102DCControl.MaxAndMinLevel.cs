/*
 * Exposes limit, inner-limit, status and message settings of the level sliders as properties whose
 * getters read live state straight from a slider or decorator after a disposal check. Each setter
 * packs this control and the new value into a small context object, records the value in a private
 * backing field and passes the context's Apply to Threading.ExecuteAction together with this
 * control. The setter bodies never write to the child controls themselves; that change is left to
 * Apply.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl : UserControl
    {
        /// <summary>
        /// Reads the Minimum of the second max-level slider, while the setter caches into
        /// _maxLevelMin2.
        /// </summary>
        public int MaxLevelMin2
        {
            get
            {
                EnsureNotDisposed();
                return slMaxLevel2.Minimum;
            }
            set
            {
                // The context is filled before EnsureNotDisposed runs, but if that check stops the
                // setter, nothing has been stored or dispatched yet.
                var context = new MaxLevelMin2Context();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                // The comparison is against the cached field, not the slider Minimum the getter
                // returns. So setting 5 twice in a row dispatches once, because the second call
                // finds _maxLevelMin2 already equal to 5.
                if (_maxLevelMin2 != context.value)
                {
                    _maxLevelMin2 = context.value;
                    // Apply gets the value from the context rather than the field, so it carries
                    // the value captured by this particular call.
                    Threading.ExecuteAction(new Action(context.Apply), this);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters here, both inner-minimum setters skip the equality check, so
        /// every assignment stores and dispatches Apply again, even with an unchanged value.
        /// </summary>
        public int MaxLevelMinInner
        {
            get
            {
                EnsureNotDisposed();
                return slMaxLevel.InnerMinValue;
            }
            set
            {
                var context = new MaxLevelMinInnerContext();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                _maxLevelminInner = context.value;
                Threading.ExecuteAction(new Action(context.Apply), this);
            }
        }

        /// <summary>
        /// Mirrors MaxLevelMinInner for the second max-level slider and its _maxLevelminInner2
        /// field.
        /// </summary>
        public int MaxLevelMinInner2
        {
            get
            {
                EnsureNotDisposed();
                return slMaxLevel2.InnerMinValue;
            }
            set
            {
                var context = new MaxLevelMinInner2Context();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                _maxLevelminInner2 = context.value;
                Threading.ExecuteAction(new Action(context.Apply), this);
            }
        }

        /// <summary>
        /// Status is read from the first max-level slider's WidgetStatus, while the setter caches
        /// the BorderStatus in _maxLevelStatus and dispatches only when it changes.
        /// </summary>
        public BorderStatus MaxLevelStatus
        {
            get
            {
                EnsureNotDisposed();
                return slMaxLevel.WidgetStatus;
            }
            set
            {
                var context = new MaxLevelStatusContext();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                if (_maxLevelStatus != context.value)
                {
                    _maxLevelStatus = context.value;
                    Threading.ExecuteAction(new Action(context.Apply), this);
                }
            }
        }

        public BorderStatus MaxLevelStatus2
        {
            get
            {
                EnsureNotDisposed();
                return slMaxLevel2.WidgetStatus;
            }
            set
            {
                var context = new MaxLevelStatus2Context();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                if (_maxLevelStatus2 != context.value)
                {
                    _maxLevelStatus2 = context.value;
                    Threading.ExecuteAction(new Action(context.Apply), this);
                }
            }
        }

        /// <summary>
        /// The getter reads StatusMessage from _decoratorMaxLevel rather than a slider. The setter
        /// compares against _maxLevelStatusMessage with string value equality, so null and an empty
        /// string count as different and switching between them dispatches.
        /// </summary>
        public string MaxLevelStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorMaxLevel.StatusMessage;
            }
            set
            {
                var context = new MaxLevelStatusMessageContext();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                if (_maxLevelStatusMessage != context.value)
                {
                    _maxLevelStatusMessage = context.value;
                    Threading.ExecuteAction(new Action(context.Apply), this);
                }
            }
        }

        /// <summary>
        /// Same pattern as the first message, paired with _decoratorMaxLevel_2 and
        /// _maxLevelStatusMessage2.
        /// </summary>
        public string MaxLevelStatusMessage2
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorMaxLevel_2.StatusMessage;
            }
            set
            {
                var context = new MaxLevelStatusMessage2Context();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                if (_maxLevelStatusMessage2 != context.value)
                {
                    _maxLevelStatusMessage2 = context.value;
                    Threading.ExecuteAction(new Action(context.Apply), this);
                }
            }
        }

        /// <summary>
        /// Reads the current Value of the first min-level slider. MinLevel2 below does the same for
        /// slMinLevel2 with its own cached field.
        /// </summary>
        public int MinLevel
        {
            get
            {
                EnsureNotDisposed();
                return slMinLevel.Value;
            }
            set
            {
                var context = new MinLevelContext();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                if (_minLevel != context.value)
                {
                    _minLevel = context.value;
                    Threading.ExecuteAction(new Action(context.Apply), this);
                }
            }
        }

        public int MinLevel2
        {
            get
            {
                EnsureNotDisposed();
                return slMinLevel2.Value;
            }
            set
            {
                var context = new MinLevel2Context();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                if (_minLevel2 != context.value)
                {
                    _minLevel2 = context.value;
                    Threading.ExecuteAction(new Action(context.Apply), this);
                }
            }
        }

        /// <summary>
        /// Reads the Maximum of the first min-level slider, caching set values in _minLevelMax, and
        /// uses the same change-only dispatch as the other checked setters.
        /// </summary>
        public int MinLevelMax
        {
            get
            {
                EnsureNotDisposed();
                return slMinLevel.Maximum;
            }
            set
            {
                var context = new MinLevelMaxContext();
                context.Owner = this;
                context.value = value;
                EnsureNotDisposed();
                if (_minLevelMax != context.value)
                {
                    _minLevelMax = context.value;
                    Threading.ExecuteAction(new Action(context.Apply), this);
                }
            }
        }
    }
}
