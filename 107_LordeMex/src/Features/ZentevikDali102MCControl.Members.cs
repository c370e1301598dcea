using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Members of ZentevikDali102MCControl that the other pieces call but none of them holds.
    /// </summary>
    public partial class ZentevikDali102MCControl
    {
        // Backing delegates of the events that .2, .4, .6 and .7 declare with their own add and
        // remove; the raisers of .24 read them.
        private EventHandler fqx, fqy, fqz, fra, frb, fri, frj, frk, frl, frw, frx, fry, frz, fsa, fsb, fsc, fsd;
        private EventHandler<PropertyEventArgs> frh, fse, fsf;

        // Each piece guards its properties with a check of its own name; all of them refuse a
        // disposed control, as ThrowIfDisposed of .24 does.
        private void CheckAccess() => ThrowIfDisposed();
        private void CheckDisposed() => ThrowIfDisposed();
        private void CheckRestricted() => ThrowIfDisposed();
        private void CheckWidgetDisposed() => ThrowIfDisposed();
        private void checkReady() => ThrowIfDisposed();
        private void EnsureInitialized() => ThrowIfDisposed();
        private void LockReadUI() => ThrowIfDisposed();
        private void Prepare() => ThrowIfDisposed();
        private void RequireAccess() => ThrowIfDisposed();
        private void ShowFailedSyncStatus() => ThrowIfDisposed();
        private void UiThreadCheck() => ThrowIfDisposed();
        private void VerifyAssemblyChecksum() => ThrowIfDisposed();
        private void VerifyForAccessOnUIThread() => ThrowIfDisposed();
        private void fsh() => ThrowIfDisposed();

        /// <summary>
        /// False once the control is disposed; the status setters of .9 then leave the display.
        /// </summary>
        private bool _InitWidget() => !IsDisposed;

        private static void InvokeIfRequired(Control control, Action<Control> action) =>
            Threading.ExecuteAction(() => action(control), control);

        private static void UpdateCheckBox(ZentevikCheckBox checkBox, bool value) => checkBox.Checked = value;

        private void UpdateReadOnlyState() => InspectControl(this, control =>
        {
            if (control is ZentevikNumericUpDown || control is ZentevikCheckBox || control is ZentevikComboBox || control is ZentevikDali102Slider)
            {
                control.Enabled = _configuringAllowed;
            }
        });

        // The setters of ZentevikDali102.MC1.cs store the value, then apply it to the slider here.
        private void OnMinLevelChanged(EventArgs e) => slMinLevel.Value = _minLevel;
        private void OnMinLevel2Changed(EventArgs e) => slMinLevel2.Value = _minLevel2;
        private void OnMinLevel3Changed(EventArgs e) => slMinLevel3.Value = _minLevel3;
        private void OnMinLevelMaxChanged(EventArgs e) => slMinLevel.Maximum = _minLevelMax;
        private void OnMinLevelMax2Changed(EventArgs e) => slMinLevel2.Maximum = _minLevelMax2;
        private void OnMinLevelMax3Changed(EventArgs e) => slMinLevel3.Maximum = _minLevelMax3;
        private void OnMinLevelMinChanged(EventArgs e) => slMinLevel.Minimum = _minLevelMin;
        private void OnMinLevelMin2Changed(EventArgs e) => slMinLevel2.Minimum = _minLevelMin2;
        private void OnMinLevelMin3Changed(EventArgs e) => slMinLevel3.Minimum = _minLevelMin3;
        private void OnMinLevelMaxInnerChanged(EventArgs e) => slMinLevel.InnerMaxValue = _minLevelMaxInner;

        // The setters of .17 store the value, then apply the stored values here.
        private void OnSceneChanged(EventArgs e)
        {
            nudScene0.Value = _scene0;
            nudScene0_2.Value = _scene0_2;
            nudScene0_3.Value = _scene0_3;
            nudScene1.Value = _scene1;
            nudScene1_2.Value = _scene1_2;
            nudScene1_3.Value = _scene1_3;
        }

        private void OnStatusChanged(EventArgs e)
        {
            grpScenes3.WidgetStatus = _sceneStatus3;
            _decoratorScenes.StatusMessage = _sceneStatusMessage;
            _decoratorScenes_2.StatusMessage = _sceneStatusMessage2;
            _decoratorScenes_3.StatusMessage = _sceneStatusMessage3;
        }

        // The check box handlers of .25 raise the events through the raisers of .24.
        private void FireOnPowerOnLevelChanged() => OnBtnReadOperatingModeClick();
        private void FireOnPowerOnLevel2Changed() => OnBtnReadOperatingMode2Click();
        private void FireOnPowerOnLevel3Changed() => OnBtnReadOperatingMode3Click();
        private void FireOnSystemFailureLevelChanged() => OnBtnReadShortAddressClick();
        private void FireOnSystemFailureLevel2Changed() => OnBtnReadShortAddress2Click();
        private void FireOnSystemFailureLevel3Changed() => OnBtnReadShortAddress3Click();
        private void FireOnItemCheckChanged(PropertyEventArgs e) => OnCheckBox2CheckedChanged(e);
        private void FireOnItemCheckStateChanged(PropertyEventArgs e) => OnCheckBox3CheckedChanged(e);
    }
}
