/*
 * Exposes the range limits of four sliders (slMaxLevel through slMaxLevel4) as integer properties,
 * plus the inner minimum of the first slider and the current value of the fourth. Getters read
 * straight from the slider, while setters record the new value in a backing field and hand the
 * slider update to Utility.Threading.ExecuteAction, passing this control. Every getter and setter
 * calls VerifyObjectIsNotDisposed before touching any slider.
 */
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Reads come from slMaxLevel itself, not from _maxLevelMax, so they show whatever limit
        /// the slider holds, even one set without going through this property.
        /// </summary>
        public int MaxLevelMax
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // This compares against the last value stored through this property, not the
                // slider's current Maximum. Setting the same number twice reaches the slider only
                // once, even if the slider's limit was changed elsewhere in between.
                if (_maxLevelMax == value)
                    return;
                _maxLevelMax = value;
                // The backing field is updated before the slider write is handed off, so the next
                // call's equality check sees the new value right away.
                Utility.Threading.ExecuteAction(() => { slMaxLevel.Maximum = value; }, this);
            }
        }

        public int MaxLevelMin
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel.Minimum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_maxLevelMin == value)
                    return;
                _maxLevelMin = value;
                Utility.Threading.ExecuteAction(() => { slMaxLevel.Minimum = value; }, this);
            }
        }

        /// <summary>
        /// Unlike the other setters here, this one has no equality check. Every assignment,
        /// including a repeat of the same value, is passed on to slMaxLevel.InnerMinValue.
        /// </summary>
        public int MaxLevelMinInner
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel.InnerMinValue;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                _maxLevelminInner = value;
                Utility.Threading.ExecuteAction(() => { slMaxLevel.InnerMinValue = value; }, this);
            }
        }

        public int MaxLevelMax2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel2.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_maxLevelMax2 == value)
                    return;
                _maxLevelMax2 = value;
                Utility.Threading.ExecuteAction(() => { slMaxLevel2.Maximum = value; }, this);
            }
        }

        public int MaxLevelMin2
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel2.Minimum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_maxLevelMin2 == value)
                    return;
                _maxLevelMin2 = value;
                Utility.Threading.ExecuteAction(() => { slMaxLevel2.Minimum = value; }, this);
            }
        }

     
        public int MaxLevelMax3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel3.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_maxLevelMax3 == value)
                    return;
                _maxLevelMax3 = value;
                Utility.Threading.ExecuteAction(() => { slMaxLevel3.Maximum = value; }, this);
            }
        }

        public int MaxLevelMin3
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel3.Minimum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_maxLevelMin3 == value)
                    return;
                _maxLevelMin3 = value;
                Utility.Threading.ExecuteAction(() => { slMaxLevel3.Minimum = value; }, this);
            }
        }


        /// <summary>
        /// This is the only property here that sets a slider position rather than a limit. The
        /// getter returns slMaxLevel4.Value, which can differ from _maxLevel4 if the slider moves
        /// by other means.
        /// </summary>
        public int MaxLevel4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel4.Value;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // Because this check uses the cached _maxLevel4, assigning the value last set here
                // does nothing, even if the slider has since moved. For example, set 5, the slider
                // moves to 8, set 5 again: the slider stays at 8.
                if (_maxLevel4 == value)
                    return;
                _maxLevel4 = value;
                Utility.Threading.ExecuteAction(() => { slMaxLevel4.Value = value; }, this);
            }
        }

        public int MaxLevelMax4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel4.Maximum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_maxLevelMax4 == value)
                    return;
                _maxLevelMax4 = value;
                Utility.Threading.ExecuteAction(() => { slMaxLevel4.Maximum = value; }, this);
            }
        }

        public int MaxLevelMin4
        {
            get
            {
                VerifyObjectIsNotDisposed();
                return slMaxLevel4.Minimum;
            }
            set
            {
                VerifyObjectIsNotDisposed();
                // Same pattern as the other limit setters, applied to the minimum of slMaxLevel4.
                if (_maxLevelMin4 == value)
                    return;
                _maxLevelMin4 = value;
                Utility.Threading.ExecuteAction(() => { slMaxLevel4.Minimum = value; }, this);
            }
        }
    }
}
