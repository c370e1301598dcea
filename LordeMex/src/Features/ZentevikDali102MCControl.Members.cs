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
        // Backing delegates of the events that .LevelEvents, .GroupAndChannel2LevelEvents,
        // .Channel3LevelEvents and .Channel3SettingEvents declare with their own add and remove;
        // the raisers of .Handlers read them.
        private EventHandler _changedSystemFailureLevel, _changedMinLevel, _changedMaxLevel, _changedFadeTime, _changedFadeRate, _changedPowerOnLevel2, _changedSystemFailureLevel2, _changedMinLevel2, _changedMaxLevel2, _changedMinLevel3, _changedMaxLevel3, _changedFadeTime3, _changedFadeRate3, _changedExtendedFadeTimeBase3, _changedExtendedFadeTimeMultiplier3, _changedOperatingMode3, _changedShortAddress3;
        private EventHandler<PropertyEventArgs> _changedGearGroups, _changedScenes3, _changedGearGroups3;

        // Each piece guards its properties with a check of its own name; all of them refuse a
        // disposed control, as ThrowIfDisposed of .Handlers does.
        private void CheckDisposed() => ThrowIfDisposed();
        private void CheckWidgetDisposed() => ThrowIfDisposed();

        /// <summary>
        /// False once the control is disposed; the status setters of .PowerOnStatusAndSystemFailureLevels then leave the display.
        /// </summary>
        private bool IsNotDisposed() => !IsDisposed;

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

        // The setters of .SceneStatusAndFirstScenes store the value, then apply the stored values here.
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

        // The check box handlers of .CheckBoxHandlers raise the events through the raisers of .Handlers.
        private void FireOnPowerOnLevelChanged() => RaisePowerOnLevelChanged();
        private void FireOnPowerOnLevel2Changed() => RaisePowerOnLevel2Changed();
        private void FireOnPowerOnLevel3Changed() => RaisePowerOnLevel3Changed();
        private void FireOnSystemFailureLevelChanged() => RaiseSystemFailureLevelChanged();
        private void FireOnSystemFailureLevel2Changed() => RaiseSystemFailureLevel2Changed();
        private void FireOnSystemFailureLevel3Changed() => RaiseSystemFailureLevel3Changed();
        private void FireOnItemCheckChanged(PropertyEventArgs e) => RaiseGearGroups2Changed(e);
        private void FireOnItemCheckStateChanged(PropertyEventArgs e) => RaiseGearGroups3Changed(e);

        // The scenes that no piece holds, in the form of Scene8_3 of .Scenes8To11: reads come from the box,
        // writes pass the cached field and go to the box on the UI thread.
        public byte Scene2 { get { ThrowIfDisposed(); return (byte)nudScene2.Value; } set { ThrowIfDisposed(); if (_scene2 != value) { _scene2 = value; Threading.ExecuteAction(() => nudScene2.Value = value, this); } } }
        public byte Scene3 { get { ThrowIfDisposed(); return (byte)nudScene3.Value; } set { ThrowIfDisposed(); if (_scene3 != value) { _scene3 = value; Threading.ExecuteAction(() => nudScene3.Value = value, this); } } }
        public byte Scene4 { get { ThrowIfDisposed(); return (byte)nudScene4.Value; } set { ThrowIfDisposed(); if (_scene4 != value) { _scene4 = value; Threading.ExecuteAction(() => nudScene4.Value = value, this); } } }
        public byte Scene5 { get { ThrowIfDisposed(); return (byte)nudScene5.Value; } set { ThrowIfDisposed(); if (_scene5 != value) { _scene5 = value; Threading.ExecuteAction(() => nudScene5.Value = value, this); } } }
        public byte Scene6 { get { ThrowIfDisposed(); return (byte)nudScene6.Value; } set { ThrowIfDisposed(); if (_scene6 != value) { _scene6 = value; Threading.ExecuteAction(() => nudScene6.Value = value, this); } } }
        public byte Scene7 { get { ThrowIfDisposed(); return (byte)nudScene7.Value; } set { ThrowIfDisposed(); if (_scene7 != value) { _scene7 = value; Threading.ExecuteAction(() => nudScene7.Value = value, this); } } }
        public byte Scene8 { get { ThrowIfDisposed(); return (byte)nudScene8.Value; } set { ThrowIfDisposed(); if (_scene8 != value) { _scene8 = value; Threading.ExecuteAction(() => nudScene8.Value = value, this); } } }
        public byte Scene2_2 { get { ThrowIfDisposed(); return (byte)nudScene2_2.Value; } set { ThrowIfDisposed(); if (_scene2_2 != value) { _scene2_2 = value; Threading.ExecuteAction(() => nudScene2_2.Value = value, this); } } }
        public byte Scene3_2 { get { ThrowIfDisposed(); return (byte)nudScene3_2.Value; } set { ThrowIfDisposed(); if (_scene3_2 != value) { _scene3_2 = value; Threading.ExecuteAction(() => nudScene3_2.Value = value, this); } } }
        public byte Scene4_2 { get { ThrowIfDisposed(); return (byte)nudScene4_2.Value; } set { ThrowIfDisposed(); if (_scene4_2 != value) { _scene4_2 = value; Threading.ExecuteAction(() => nudScene4_2.Value = value, this); } } }
        public byte Scene5_2 { get { ThrowIfDisposed(); return (byte)nudScene5_2.Value; } set { ThrowIfDisposed(); if (_scene5_2 != value) { _scene5_2 = value; Threading.ExecuteAction(() => nudScene5_2.Value = value, this); } } }
        public byte Scene6_2 { get { ThrowIfDisposed(); return (byte)nudScene6_2.Value; } set { ThrowIfDisposed(); if (_scene6_2 != value) { _scene6_2 = value; Threading.ExecuteAction(() => nudScene6_2.Value = value, this); } } }
        public byte Scene7_2 { get { ThrowIfDisposed(); return (byte)nudScene7_2.Value; } set { ThrowIfDisposed(); if (_scene7_2 != value) { _scene7_2 = value; Threading.ExecuteAction(() => nudScene7_2.Value = value, this); } } }
        public byte Scene8_2 { get { ThrowIfDisposed(); return (byte)nudScene8_2.Value; } set { ThrowIfDisposed(); if (_scene8_2 != value) { _scene8_2 = value; Threading.ExecuteAction(() => nudScene8_2.Value = value, this); } } }
        public byte Scene2_3 { get { ThrowIfDisposed(); return (byte)nudScene2_3.Value; } set { ThrowIfDisposed(); if (_scene2_3 != value) { _scene2_3 = value; Threading.ExecuteAction(() => nudScene2_3.Value = value, this); } } }
        public byte Scene3_3 { get { ThrowIfDisposed(); return (byte)nudScene3_3.Value; } set { ThrowIfDisposed(); if (_scene3_3 != value) { _scene3_3 = value; Threading.ExecuteAction(() => nudScene3_3.Value = value, this); } } }
        public byte Scene4_3 { get { ThrowIfDisposed(); return (byte)nudScene4_3.Value; } set { ThrowIfDisposed(); if (_scene4_3 != value) { _scene4_3 = value; Threading.ExecuteAction(() => nudScene4_3.Value = value, this); } } }
        public byte Scene5_3 { get { ThrowIfDisposed(); return (byte)nudScene5_3.Value; } set { ThrowIfDisposed(); if (_scene5_3 != value) { _scene5_3 = value; Threading.ExecuteAction(() => nudScene5_3.Value = value, this); } } }
        public byte Scene6_3 { get { ThrowIfDisposed(); return (byte)nudScene6_3.Value; } set { ThrowIfDisposed(); if (_scene6_3 != value) { _scene6_3 = value; Threading.ExecuteAction(() => nudScene6_3.Value = value, this); } } }
        public byte Scene7_3 { get { ThrowIfDisposed(); return (byte)nudScene7_3.Value; } set { ThrowIfDisposed(); if (_scene7_3 != value) { _scene7_3 = value; Threading.ExecuteAction(() => nudScene7_3.Value = value, this); } } }
    }
}
