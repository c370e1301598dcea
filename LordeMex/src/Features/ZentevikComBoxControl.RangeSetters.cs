#region

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace LordeMex.Features
{
    /// <summary>
    ///     It is a customized combo-box control.
    /// </summary>
    public partial class ZentevikComBoxControl : UserControl
    {
        #region Globals

        /// <summary>
        /// Configuring is allowed from construction until the host says otherwise.
        /// </summary>
        private bool _configuringAllowed;

        #endregion

        #region Public Functions

        /// <summary>
        ///     Gets or sets the Situation of whether Configuring of Combo Box is Allowed/Not Allowed
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                // The state check runs before the field is read, so a getter call is subject to
                // the same check as a setter call.
                ThrowIfDisposed();
                return _configuringAllowed;
            }
            set
            {
                // The check runs before the field is compared or changed, so if it throws, the
                // flag and the combo mode stay as they were.
                ThrowIfDisposed();
                // An unchanged value returns early, so setting the same flag twice does not run
                // the read-only refresh again.
                if (_configuringAllowed == value)
                {
                    return;
                }
                else _configuringAllowed = value;
                // The mode is refreshed only after the field holds the new value, so
                // SetComboReadOnlyMode reads the updated flag. The control is passed along so the
                // update can run on the thread that owns it.
                Utility.Threading.ExecuteAction(UpdateConfiguringState, this);
            }
        }


        
        /// <summary>
        ///     Sets the Invalbeto Lighting Minimum Possible Value in the Drop Box
        /// </summary>
        /// <param name="value"> An integer value that represents minimum value of Invalbeto Lighting Minimum</param>
        public void SetInvalbetoLuminairMin(int value)
        {
            // Each range setter checks state first, so an invalid call stops before any update is
            // queued for the control.
            ThrowIfDisposed();
            // The value is captured by the lambda and applied when ExecuteAction runs it against
            // this control, not necessarily on the calling thread.
            Utility.Threading.ExecuteAction(() => slrInvalbetoLuminair.Minimum = value, this);
        }



        /// <summary>
        ///     Sets the Invalbeto Lighting Maximum Possible Value in the Drop Box
        /// </summary>
        /// <param name="value">An integer value that represents maximum value of Invalbeto Lighting Maximum</param>
        public void SetInvalbetoLuminairMax(int value)
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => slrInvalbetoLuminair.Maximum = value, this);
        }



        /// <summary>
        ///     Sets the Miminum value of Photocell On level
        /// </summary>
        /// <param name="value">An integer value that represents Miminum possible value of Photocell On level</param>
        public void SetPhotocellOnLevelMin(int value)
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => slrPhotocellOnLevel.Minimum = value, this);
        }



        /// <summary>
        ///     Sets the Maximum value of Photocell On minimum
        /// </summary>
        /// <param name="value">
        ///     An integer value that represents maximum possible value of Photocell On minimum
        /// </param>
        public void SetPhotocellOnLevelMax(int value)
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => slrPhotocellOnLevel.Maximum = value, this);
        }

        
        /// <summary>
        ///     Sets the minimun value of Photocell off level
        /// </summary>
        /// <param name="value">An integer value that represents Minimum possible value of Photocell Off level</param>
        public void SetPhotocellOffLevelMin(int value)
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => slrPhotocellOffLevel.Minimum = value, this);
        }

        
        /// <summary>
        ///     Sets the maximum possible value of photocell on
        /// </summary>
        /// <param name="value">An integer value that represents maximum possible value of the Photocell Off level</param>
        public void SetPhotocellOffLevelMax(int value)
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => slrPhotocellOffLevel.Maximum = value, this);
        }

        
        /// <summary>
        /// Sets the Minimum value of lamp lifetime by increment
        /// </summary>
        /// <param name="value">An integer value that represents minimum possible value of Lamp Life Time</param>
        public void SetLampLifeTimeMin(int value) 
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => slrLampLifeTime.Minimum = value, this);
        }



        /// <summary>
        /// Sets the Maximum value of lamp lifetime by increment
        /// </summary>
        /// <param name="value">An integer value that represents Maximum possible value of Lamp Life Time</param>
       public void SetLampLifeTimeMax(int value) 
       {
           ThrowIfDisposed();
           Utility.Threading.ExecuteAction(() => slrLampLifeTime.Maximum = value, this);
       }



        /// <summary>
        ///     Sets the Minimum value of Dimmer Minimum possible value
        /// </summary>
        /// <param name="value"> An integer value that represents minimum value of  Dimmer Minimun</param>
       public void SetDimmingInterfaceMin(int value) 
       {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => slrDimmingInterface.Minimum = value, this);
       }
        


        /// <summary>
        ///     Sets the Maximum value of Dimmer Maximum possible value
        /// </summary>
        /// <param name="value"> An integer value that represents Maximum value of Dimmer Maximum</param>
        public void SetDimmingInterfaceMax(int value) 
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => slrDimmingInterface.Maximum = value, this);
            }



        /// <summary>
        ///     Sets the minimum value of Number of Drivers
        /// </summary>
        /// <param name="value"> An integer value that represents the  Minimum possible value of Number of Drivers</param>
        public void SetNumberOfDriversMin(int value) 
        {
            ThrowIfDisposed();
            Utility.Threading.ExecuteAction(() => slrNumberOfDrivers.Minimum = value, this);
        }
        #endregion
    }
}
