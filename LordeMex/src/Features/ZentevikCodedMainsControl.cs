/*
 * Holds the state of a partial Windows Forms user control covering an override flag, fade time,
 * fast fade time, fallback detection time, power-on level and thirteen scene bytes. Each setting
 * keeps its value together with a BorderStatus and a status message, and five of the settings also
 * have a status decorator. Five events let other code watch for changes to these settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    [ComVisible(false)]
    public partial class ZentevikCodedMainsControl : UserControl
    {
        const byte MASK = 0xFF;

        /// <summary>
        /// As readonly fields, the decorators can only be assigned in a constructor or initializer
        /// of this class, so each one stays the same object for the life of the control.
        /// </summary>
        private readonly ZentevikStatusDecorator _decoratorOverride;
        private readonly ZentevikStatusDecorator _decoratorFadeTime;
        private readonly ZentevikStatusDecorator _decoratorFastFadeTime;
        private readonly ZentevikStatusDecorator _decoratorFallbackDetectionTime;
        private readonly ZentevikStatusDecorator _decoratorPowerOnLevel;
        private readonly ZentevikStatusDecorator _decoratorScenes;

        /// <summary>
        /// Neither map is readonly, so each can be replaced after construction.
        /// </summary>
        private Dictionary< int , string> _fadeTimeSeconds;
        private Dictionary< int, string> _fastFadeTimeSeconds;

        private bool _showEnabled;
        private bool _showOverride;

        private bool _overrideHandledByInterfaceSelection;
        private bool _enablingAllowed;
        private bool _configuringAllowed;
        private bool _holdEvents;

        private bool _override;
        private BorderStatus _overrideStatus;
        private string _overrideStatusMessage;

        private int _fadeTime;
        private BorderStatus _fadeTimeStatus;
        private string _fadeTimeStatusMessage;

        private int _fastFadeTime;
        private BorderStatus _fastFadeTimeStatus;
        private string _fastFadeTimeStatusMessage;

        private int _fallbackDetectionTime;
        private int _fallbackDetectionTimeMax;
        private int _fallbackDetectionTimeMin;
        private BorderStatus _fallbackDetectionTimeStatus;
        private string _fallbackDetectionTimeStatusMessage;

        private int _powerOnLevel;
        private int _powerOnLevelMax;
        private int _powerOnLevelMin;
        private BorderStatus _powerOnLevelStatus;
        private string _powerOnLevelStatusMessage;

        private BorderStatus _sceneStatus;
        private string _sceneStatusMessage;

        /// <summary>
        /// The thirteen scene values are numbered 0 to 12, and each holds a value from 0 to 255.
        /// </summary>
        byte _scene0;
        byte _scene1;
        byte _scene2;
        byte _scene3;
        byte _scene4;
        byte _scene5;
        byte _scene6;
        byte _scene7;
        byte _scene8;
        byte _scene9;
        byte _scene10;
        byte _scene11;
        byte _scene12;

        public event EventHandler ChangedEnable;
        public event EventHandler ChangedOverride;
        public event EventHandler ChangedFadeTime;
        public event EventHandler ChangedFastFadeTime;
        /// <summary>
        /// Unlike the four events above, which use plain EventArgs, this event carries a
        /// PropertyEventArgs.
        /// </summary>
        public event EventHandler<PropertyEventArgs> ChangedProperty;
    }
}
