/*
 * Exposes the light-level slider, the current-level slider and the curve and fade-time combo boxes
 * of this user control as plain properties. Every getter checks for disposal and then reads the
 * child control directly on the calling thread. Every setter hands its assignment and this control
 * to Utility.Threading.ExecuteAction, and the disposal check is repeated inside that action. The
 * CanEnableDisable flag is the one value kept in a field of this class rather than on a child
 * control.
 */
using System.Windows.Forms;

using LordeMex;
using LordeMex.Features;

namespace LordeMex.Features
{
    public partial class ZentevikMinDimLevel1To10VFastFadeControl : UserControl
    {
        /// <summary>
        /// Upper bound of slLightLevel; the getter returns the slider's own Maximum, so it reflects
        /// whatever value was last applied there.
        /// </summary>
        public int LightLevelMaximum
        {
            get
            {
                ThrowIfObjectDisposed();
                return slLightLevel.Maximum;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    // The check sits inside the action rather than before it, so disposal is
                    // tested at the moment the assignment actually runs, not when the setter was
                    // called.
                    ThrowIfObjectDisposed();
                    slLightLevel.Maximum = value;
                }, this);
            }
        }

        public string LightLevelUnit
        {
            get
            {
                ThrowIfObjectDisposed();
                return slLightLevel.Unit;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfObjectDisposed();
                    slLightLevel.Unit = value;
                }, this);
            }
        }
    
        /// <summary>
        /// Current position of slLightLevel; the slider itself decides how values outside its
        /// Minimum and Maximum are handled.
        /// </summary>
        public int LightLevelValue 
        { 
            get
            {
                ThrowIfObjectDisposed();
                return slLightLevel.Value;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfObjectDisposed();
                    slLightLevel.Value = value;
                }, this);
            }
        }
        /// <summary>
        /// The next four properties mirror the light-level group but target slCurrentLevel2, and
        /// add a settable Minimum as well.
        /// </summary>
        public int DimCurrentLevelMinimum
        {
            get
            {
                ThrowIfObjectDisposed();
                return slCurrentLevel2.Minimum;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfObjectDisposed();
                    slCurrentLevel2.Minimum = value;
                }, this);
            }
        }
        
        public int DimCurrentLevelMaximum
        {
            get
            {
                ThrowIfObjectDisposed();
                return slCurrentLevel2.Maximum;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfObjectDisposed();
                    slCurrentLevel2.Maximum = value;
                }, this);
            }
        }
    
        public string DimCurrentLevelUnit
        {
            get
            {
                ThrowIfObjectDisposed();
                return slCurrentLevel2.Unit;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfObjectDisposed();
                    slCurrentLevel2.Unit = value;
                }, this);
            }
        }
    
        public int DimCurrentLevelValue
        {
            get
            {
                ThrowIfObjectDisposed();
                return slCurrentLevel2.Value;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfObjectDisposed();
                    slCurrentLevel2.Value = value;
                }, this);
            }
        }
        /// <summary>
        /// SelectedValue is an object, so the (byte) cast is an unboxing: it throws if nothing is
        /// selected (null) or if the combo's values are stored as another type, such as a boxed
        /// int.
        /// </summary>
        public byte CurveSelectionValue
        {
            get
            {
                ThrowIfObjectDisposed();
                return (byte)cboCurveSelection.SelectedValue;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfObjectDisposed();
                    // The byte is boxed on assignment, so it only matches an entry whose value is
                    // also a boxed byte.
                    cboCurveSelection.SelectedValue = value;
                }, this);
            }
        }
        /// <summary>
        /// Same unboxing rule as CurveSelectionValue, applied to cboFadeOnTime.
        /// </summary>
        public byte FadeOnTimeValue
        {
            get
            {
                ThrowIfObjectDisposed();
                return (byte)cboFadeOnTime.SelectedValue;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfObjectDisposed();
                    cboFadeOnTime.SelectedValue = value;
                }, this);
            }
        }
        /// <summary>
        /// Same unboxing rule as CurveSelectionValue, applied to cboFadeOffTime.
        /// </summary>
        public byte FadeOffTimeValue
        {
            get
            {
                ThrowIfObjectDisposed();
                return (byte)cboFadeOffTime.SelectedValue;
            }
            set
            {
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfObjectDisposed();
                    cboFadeOffTime.SelectedValue = value;
                }, this);
            }
        }

        public bool CanEnableDisable
        {
            get
            {
                ThrowIfObjectDisposed();
                return this._canEnableDisable;
            }
            set
            {
                // Unlike the other setters, this check runs on the calling thread before anything
                // is handed to ExecuteAction.
                ThrowIfObjectDisposed();
                // Assigning the value already held does nothing, so the background is not reset on
                // repeated writes.
                if (this._canEnableDisable != value)
                {
                    // The field changes immediately, while the colour change goes through
                    // ExecuteAction; a getter call in between already sees the new flag.
                    this._canEnableDisable = value;
                    Utility.Threading.ExecuteAction(() =>
                                                    {
                                                        // Both true and false lead to the same transparent
                                                        // background here.
                                                        this.BackColor = System.Drawing.Color.Transparent;
                                                    }, this);
                }
            }
        }
    }
}
