/*
 * Part of a WinForms user control that exposes three parallel slots of power-on status, power-on
 * message and system-failure level. Each setter stores the new value in a backing field and, where
 * that field is compared first, skips work when the value is unchanged. Widget updates are handed
 * to Threading.ExecuteAction along with this control. Getters read back from the widgets rather
 * than the backing fields. A system-failure level of Int32.MinValue means the level is switched
 * off, which is shown by its checkbox.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
        /// <summary>
        /// The getter reads slPowerOnLevel.WidgetStatus, while the setter only drives
        /// _decoratorPowerOnLevel, so what is set here is not what is read back.
        /// </summary>
        public BorderStatus PowerOnLevelStatus
        {
            get
            {
                IsNotDisposed();

                return slPowerOnLevel.WidgetStatus;
            }
            set
            {
                IsNotDisposed();

                // The check is against the cached field, not the widget, so setting the same
                // status again does nothing even if the decorator was changed by another setter
                // since.
                if (_powerOnLevelStatus == value) return;

                _powerOnLevelStatus = value;

                // The delegate captures value, so the update uses the status passed to this call,
                // not a later one.
                Threading.ExecuteAction(delegate
                {
                    // The result of IsNotDisposed is acted on only here. If the control is disposed
                    // when this runs, the display keeps its old state while _powerOnLevelStatus
                    // already holds the new value.
                    if (!IsNotDisposed()) return;

                    // The decorator is first cleared and hidden. It is then filled in and made
                    // visible only at the end, after image, flag and message are all set.
                    _decoratorPowerOnLevel.StatusImage = null;
                    _decoratorPowerOnLevel.StatusMessage = String.Empty;
                    _decoratorPowerOnLevel.Visible = false;
                    _decoratorPowerOnLevel.StatusImagePosition = ImagePosition.Top;
                    _decoratorPowerOnLevel.ShowMessage = false;

                    _decoratorPowerOnLevel.StatusImage = ZentevikWidgetHelper.GetStatusImage(value);
                    // The global ShowMessage setting is read each time this runs, so a change to
                    // it only shows up on the next status change.
                    _decoratorPowerOnLevel.ShowMessage = LordeMexettings.ShowMessage;
                    _decoratorPowerOnLevel.StatusMessage = ZentevikWidgetHelper.GetStatusShortMessage(value);
                    _decoratorPowerOnLevel.Visible = true;

                }, this);
            }
        }

        /// <summary>
        /// Same pattern as PowerOnLevelStatus for the second slot; the getter reads
        /// slPowerOnSlider2.
        /// </summary>
        public BorderStatus PowerOnLevelStatus2
        {
            get
            {
                IsNotDisposed();

                return slPowerOnSlider2.WidgetStatus;
            }
            set
            {
                IsNotDisposed();

                if (_powerOnLevelStatus2 == value) return;

                _powerOnLevelStatus2 = value;

                Threading.ExecuteAction(delegate
                {
                    if (!IsNotDisposed()) return;

                    _decoratorPowerOnLevel_2.StatusImage = null;
                    _decoratorPowerOnLevel_2.StatusMessage = String.Empty;
                    _decoratorPowerOnLevel_2.Visible = false;
                    _decoratorPowerOnLevel_2.StatusImagePosition = ImagePosition.Top;
                    _decoratorPowerOnLevel_2.ShowMessage = false;

                    _decoratorPowerOnLevel_2.StatusImage = ZentevikWidgetHelper.GetStatusImage(value);
                    _decoratorPowerOnLevel_2.ShowMessage = LordeMexettings.ShowMessage;
                    _decoratorPowerOnLevel_2.StatusMessage = ZentevikWidgetHelper.GetStatusShortMessage(value);
                    _decoratorPowerOnLevel_2.Visible = true;

                }, this);
            }
        }

        /// <summary>
        /// Same pattern for the third slot; the getter reads slPowerOnSlider3.
        /// </summary>
        public BorderStatus PowerOnLevelStatus3
        {
            get
            {
                IsNotDisposed();

                return slPowerOnSlider3.WidgetStatus;
            }
            set
            {
                IsNotDisposed();

                if (_powerOnLevelStatus3 == value) return;

                _powerOnLevelStatus3 = value;

                Threading.ExecuteAction(delegate
                {
                    if (!IsNotDisposed()) return;

                    _decoratorPowerOnLevel_3.StatusImage = null;
                    _decoratorPowerOnLevel_3.StatusMessage = String.Empty;
                    _decoratorPowerOnLevel_3.Visible = false;
                    _decoratorPowerOnLevel_3.StatusImagePosition = ImagePosition.Top;
                    _decoratorPowerOnLevel_3.ShowMessage = false;

                    _decoratorPowerOnLevel_3.StatusImage = ZentevikWidgetHelper.GetStatusImage(value);
                    _decoratorPowerOnLevel_3.ShowMessage = LordeMexettings.ShowMessage;
                    _decoratorPowerOnLevel_3.StatusMessage = ZentevikWidgetHelper.GetStatusShortMessage(value);
                    _decoratorPowerOnLevel_3.Visible = true;

                }, this);
            }
        }

        /// <summary>
        /// The getter returns whatever text the decorator holds, and the status setter also writes
        /// a short message there. If a status is set after this message, the status text replaces
        /// it. Setting the same message again then returns early, because
        /// _powerOnLevelStatusMessage still matches.
        /// </summary>
        public string PowerOnLevelStatusMessage
        {
            get
            {
                IsNotDisposed();

                return _decoratorPowerOnLevel.StatusMessage;
            }
            set
            {
                IsNotDisposed();

                if (_powerOnLevelStatusMessage == value) return;

                _powerOnLevelStatusMessage = value;
                Threading.ExecuteAction(delegate
                {
                    if (!IsNotDisposed()) return;

                    // Only the text changes here; the image, visibility and ShowMessage flag stay
                    // as the last status set left them.
                    _decoratorPowerOnLevel.StatusMessage = value;

                }, this);
            }
        }
        /// <summary>
        /// Same as PowerOnLevelStatusMessage for the second decorator.
        /// </summary>
        public string PowerOnLevelStatusMessage2
        {
            get
            {
                IsNotDisposed();

                return _decoratorPowerOnLevel_2.StatusMessage;
            }
            set
            {
                IsNotDisposed();

                if (_powerOnLevelStatusMessage2 == value) return;

                _powerOnLevelStatusMessage2 = value;
                Threading.ExecuteAction(delegate
                {
                    if (!IsNotDisposed()) return;

                    _decoratorPowerOnLevel_2.StatusMessage = value;

                }, this);
            }
        }
        /// <summary>
        /// Same as PowerOnLevelStatusMessage for the third decorator.
        /// </summary>
        public string PowerOnLevelStatusMessage3
        {
            get
            {
                IsNotDisposed();

                return _decoratorPowerOnLevel_3.StatusMessage;
            }
            set
            {
                IsNotDisposed();

                if (_powerOnLevelStatusMessage3 == value) return;

                _powerOnLevelStatusMessage3 = value;
                Threading.ExecuteAction(delegate
                {
                    if (!IsNotDisposed()) return;

                    _decoratorPowerOnLevel_3.StatusMessage = value;
                }, this);
            }
        }
        /// <summary>
        /// Int32.MinValue stands for a switched-off level. While the checkbox is unchecked, the
        /// getter returns Int32.MinValue whatever the slider shows.
        /// </summary>
        public int SystemFailureLevel
        {
            get
            {
                IsNotDisposed();

                return chkSystemFailureLevel.Checked ? slSystemFailureLevel.Value : Int32.MinValue;
            }

            set
            {
                IsNotDisposed();

                // Turning the level off only unchecks the box; the slider and _systemFailureLevel
                // keep their last value.
                if (value == Int32.MinValue)
                {
                    Threading.ExecuteAction(delegate
                    {
                        chkSystemFailureLevel.Checked = false;
                    }, this);
                    return;
                }

                // This write runs only when the cached value changed, but the action below writes
                // the slider again in every case, so the slider is set even when this is skipped.
                if (_systemFailureLevel != value)
                {
                    _systemFailureLevel = value;
                    Threading.ExecuteAction(delegate
                    {
                        slSystemFailureLevel.Value = value;
                    }, this);
                }

                // Runs for every value other than Int32.MinValue. For example, set 5, then
                // Int32.MinValue, then 5: the cached 5 skips the block above, and this re-checks
                // the box and writes 5.
                Threading.ExecuteAction(delegate
                {
                    chkSystemFailureLevel.Checked = true;
                    slSystemFailureLevel.Value = value;
                }, this);

            }
        }

        /// <summary>
        /// Unlike SystemFailureLevel, the final action here only re-checks the box. Trace: set 7,
        /// then Int32.MinValue, then 7; the cached field is still 7, so the slider is not written,
        /// the box is checked, and the getter returns the slider's current value.
        /// </summary>
        public int SystemFailureLevel2
        {
            get
            {
                IsNotDisposed();

                return chkSystemFailureLevel2.Checked ? slSystemFailureLevel2.Value : Int32.MinValue;
            }

            set
            {
                IsNotDisposed();

                if (value == Int32.MinValue)
                {
                    Threading.ExecuteAction(delegate
                    {
                        chkSystemFailureLevel2.Checked = false;
                    }, this);
                    return;
                }

                // The cached field is not reset when the level is switched off, so a value equal
                // to it never reaches the slider.
                if (_systemFailureLevel2 != value)
                {
                    _systemFailureLevel2 = value;

                    Threading.ExecuteAction(delegate
                    {
                        slSystemFailureLevel2.Value = value;
                    }, this);
                }

                Threading.ExecuteAction(delegate
                {
                    chkSystemFailureLevel2.Checked = true;
                }, this);

            }
        }

        /// <summary>
        /// Same behaviour as SystemFailureLevel2 for the third slider and checkbox.
        /// </summary>
        public int SystemFailureLevel3
        {
            get
            {
                IsNotDisposed();

                return chkSystemFailureLevel3.Checked ? slSystemFailureLevel3.Value : Int32.MinValue;
            }

            set
            {
                IsNotDisposed();

                if (value == Int32.MinValue)
                {
                    Threading.ExecuteAction(delegate
                    {
                        chkSystemFailureLevel3.Checked = false;
                    }, this);
                    return;
                }

                if (_systemFailureLevel3 != value)
                {
                    _systemFailureLevel3 = value;

                    Threading.ExecuteAction(delegate
                    {
                        slSystemFailureLevel3.Value = value;
                    }, this);
                }

                // The box is checked for every value other than Int32.MinValue, even when the
                // slider write above was skipped.
                Threading.ExecuteAction(delegate
                {
                    chkSystemFailureLevel3.Checked = true;
                }, this);

            }
        }
    }
}
