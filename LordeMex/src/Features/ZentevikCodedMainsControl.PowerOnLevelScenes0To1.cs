/*
 * Exposes the power-on level slider, the scene 0 and scene 1 numeric inputs, and their status and
 * message decorators as plain properties of the control. Each getter calls EnsureNotDisposed and
 * then reads the widget itself. Each setter compares the new value with a private backing field
 * holding the last value assigned, returns early on a match, stores the value and hands the widget
 * write to Threading.ExecuteAction with this control. The lambdas read the backing field when they
 * run, so the widget gets whatever the field holds at that moment.
 */
using System.Windows.Forms;
using LordeMex.Properties;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikCodedMainsControl : UserControl
    {
        public string FallbackDetectionTimeStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                // Reads from the decorator rather than _fallbackDetectionTimeStatusMessage, so the
                // getter shows what is currently displayed.
                return _decoratorFallbackDetectionTime.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                // The match is against the last string assigned through this property, not the
                // decorator's text, so assigning the same string twice skips the second write.
                if (_fallbackDetectionTimeStatusMessage == value)
                {
                    return;
                }

                _fallbackDetectionTimeStatusMessage = value;
                Threading.ExecuteAction(() => _decoratorFallbackDetectionTime.StatusMessage = _fallbackDetectionTimeStatusMessage, this);
            }
        }

        public int PowerOnLevel
        {
            get
            {
                EnsureNotDisposed();
                // Returns the slider's live value, which can differ from _powerOnLevel if the
                // slider is moved directly.
                return slPowerOnLevel.Value;
            }
            set
            {
                EnsureNotDisposed();
                if (_powerOnLevel == value)
                {
                    return;
                }

                _powerOnLevel = value;
                Threading.ExecuteAction(() => slPowerOnLevel.Value = _powerOnLevel, this);
            }
        }

        public int PowerOnLevelMax
        {
            get
            {
                EnsureNotDisposed();
                return slPowerOnLevel.Maximum;
            }
            set
            {
                EnsureNotDisposed();
                if (_powerOnLevelMax == value)
                {
                    return;
                }

                _powerOnLevelMax = value;
                // Maximum and Minimum are written separately, so the order in which callers set
                // PowerOnLevelMin, PowerOnLevelMax and PowerOnLevel decides which range is in
                // force when each write lands.
                Threading.ExecuteAction(() => slPowerOnLevel.Maximum = _powerOnLevelMax, this);
            }
        }

        public int PowerOnLevelMin
        {
            get
            {
                EnsureNotDisposed();
                return slPowerOnLevel.Minimum;
            }
            set
            {
                EnsureNotDisposed();
                if (_powerOnLevelMin == value)
                {
                    return;
                }

                _powerOnLevelMin = value;
                Threading.ExecuteAction(() => slPowerOnLevel.Minimum = _powerOnLevelMin, this);
            }
        }

        public BorderStatus PowerOnLevelStatus
        {
            get
            {
                EnsureNotDisposed();
                return slPowerOnLevel.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_powerOnLevelStatus == value)
                {
                    return;
                }

                _powerOnLevelStatus = value;
                // The status sets the slider's own WidgetStatus, while the matching message goes
                // to _decoratorPowerOnLevel.
                Threading.ExecuteAction(() => slPowerOnLevel.WidgetStatus = _powerOnLevelStatus, this);
            }
        }

        public string PowerOnLevelStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorPowerOnLevel.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_powerOnLevelStatusMessage == value)
                {
                    return;
                }

                _powerOnLevelStatusMessage = value;
                Threading.ExecuteAction(() => _decoratorPowerOnLevel.StatusMessage = _powerOnLevelStatusMessage, this);
            }
        }

        public BorderStatus ScenesStatus
        {
            get
            {
                EnsureNotDisposed();
                return grpScenes.WidgetStatus;
            }
            set
            {
                EnsureNotDisposed();
                if (_sceneStatus == value)
                {
                    return;
                }

                _sceneStatus = value;
                // This status applies to grpScenes as a whole, not to nudScene0 or nudScene1
                // separately.
                Threading.ExecuteAction(() => grpScenes.WidgetStatus = _sceneStatus, this);
            }
        }

        public string ScenesStatusMessage
        {
            get
            {
                EnsureNotDisposed();
                return _decoratorScenes.StatusMessage;
            }
            set
            {
                EnsureNotDisposed();
                if (_sceneStatusMessage == value)
                {
                    return;
                }

                _sceneStatusMessage = value;
                Threading.ExecuteAction(() => _decoratorScenes.StatusMessage = _sceneStatusMessage, this);
            }
        }

        public byte Scene0
        {
            get
            {
                EnsureNotDisposed();
                // When the keep-last box is checked, the getter returns the value from
                // ValueLookup.ltj(33) instead of nudScene0. It converts that value through decimal
                // so both branches of the conditional have the same type before the byte cast.
                return (byte)(cbScene0KeepLastDimLevel.Checked ? new decimal(ValueLookup.ltj(33)) : nudScene0.Value);
            }
            set
            {
                EnsureNotDisposed();
                // The value from ValueLookup.ltj(33) means "keep last dim level". It only checks
                // the box and returns, leaving _scene0 and nudScene0 unchanged.
                if (value == ValueLookup.ltj(33))
                {
                    Threading.ExecuteAction(() => cbScene0KeepLastDimLevel.Checked = true, this);
                    return;
                }
                if (_scene0 != value)
                {
                    _scene0 = value;
                    Threading.ExecuteAction(() => nudScene0.Value = _scene0, this);
                }

                // Runs for every other value, even when _scene0 already matched, so setting any
                // ordinary level clears a previously checked keep-last box.
                Threading.ExecuteAction(() => cbScene0KeepLastDimLevel.Checked = false, this);
            }
        }

        public byte Scene1
        {
            get
            {
                EnsureNotDisposed();
                return (byte)nudScene1.Value;
            }
            set
            {
                EnsureNotDisposed();
                // Scene1 has no keep-last value, so every byte goes straight to nudScene1.
                if (_scene1 == value)
                {
                    return;
                }

                _scene1 = value;
                Threading.ExecuteAction(() => nudScene1.Value = _scene1, this);
            }
        }
    }
}
