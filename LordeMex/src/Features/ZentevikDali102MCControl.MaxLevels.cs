/*
 * Exposes the status text of two decorators and the value, maximum and minimum of three level
 * sliders as public properties of the control. Every accessor calls ThrowIfDisposed first. Getters
 * read straight from the slider or decorator. Setters compare the new value with a private cached
 * field, store it there, and only then pass the assignment to ExecuteAction together with this
 * control. The cached fields and the on-screen state can therefore differ when a slider or
 * decorator is changed by another path.
 */
using System.Windows.Forms;
using FeatureGenerics.Helpers;
using LordeMex.Properties;
using Utility;
using static Utility.Threading;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
        /// <summary>
        /// Status text of the second system-failure decorator. The getter returns the decorator's
        /// current StatusMessage rather than the cached field.
        /// </summary>
        public string SystemFailureLevelStatusMessage2
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorSystemFailureLevel_2.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                // An equal string skips both the cache write and the ExecuteAction call, so
                // assigning the same message again triggers no call. Null and empty strings count
                // as different values.
                if (_systemFailureLevelStatusMessage2 != value)
                {
                    _systemFailureLevelStatusMessage2 = value;
                    // The lambda captures value, so the decorator receives the same string that
                    // was cached, whenever ExecuteAction runs it.
                    ExecuteAction(() => { _decoratorSystemFailureLevel_2.StatusMessage = value; }, this);
                } // if
            }
        } // property SystemFailureLevelStatusMessage2

        /// <summary>
        /// Follows the same pattern as the second message, bound to the third decorator and its own
        /// cache field.
        /// </summary>
        public string SystemFailureLevelStatusMessage3
        {
            get
            {
                ThrowIfDisposed();
                return _decoratorSystemFailureLevel_3.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                if (_systemFailureLevelStatusMessage3 != value)
                {
                    _systemFailureLevelStatusMessage3 = value;
                    ExecuteAction(() => { _decoratorSystemFailureLevel_3.StatusMessage = value; }, this);
                } // if
            }
        } // property SystemFailureLevelStatusMessage3

        /// <summary>
        /// Current value of the first slider. MaxLevel2 and MaxLevel3 repeat this for the second
        /// and third sliders.
        /// </summary>
        public int MaxLevel
        {
            get
            {
                ThrowIfDisposed();
                return slMaxLevel.Value;
            }

            set
            {
                ThrowIfDisposed();
                // Only the cache is checked here. For example, with the cache at 40, assigning 40
                // does nothing even if the slider now shows 55. Assigning 55 stores 55 and passes
                // slMaxLevel.Value = 55 to ExecuteAction.
                if (_maxLevel != value)
                {
                    _maxLevel = value;
                    ExecuteAction(() => { slMaxLevel.Value = value; }, this);
                } // if
            }
        } // property MaxLevel

        public int MaxLevel2
        {
            get
            {
                ThrowIfDisposed();
                return slMaxLevel2.Value;
            }

            set
            {
                ThrowIfDisposed();
                if (_maxLevel2 != value)
                {
                    _maxLevel2 = value;
                    ExecuteAction(() => { slMaxLevel2.Value = value; }, this);
                } // if
            }
        } // property MaxLevel2

        public int MaxLevel3
        {
            get
            {
                ThrowIfDisposed();
                return slMaxLevel3.Value;
            }

            set
            {
                ThrowIfDisposed();
                if (_maxLevel3 != value)
                {
                    _maxLevel3 = value;
                    ExecuteAction(() => { slMaxLevel3.Value = value; }, this);
                } // if
            }
        } // property MaxLevel3

        /// <summary>
        /// Upper bound of the first slider, read from and written to its Maximum. MaxLevelMax2 and
        /// MaxLevelMax3 do the same for the other two sliders.
        /// </summary>
        public int MaxLevelMax
        {
            get
            {
                ThrowIfDisposed();
                return slMaxLevel.Maximum;
            }

            set
            {
                ThrowIfDisposed();
                if (_maxLevelMax != value)
                {
                    _maxLevelMax = value;
                    ExecuteAction(() => { slMaxLevel.Maximum = value; }, this);
                } // if
            }
        } // property MaxLevelMax

        public int MaxLevelMax2
        {
            get
            {
                ThrowIfDisposed();
                return slMaxLevel2.Maximum;
            }

            set
            {
                ThrowIfDisposed();
                if (_maxLevelMax2 != value)
                {
                    _maxLevelMax2 = value;
                    ExecuteAction(() => { slMaxLevel2.Maximum = value; }, this);
                } // if
            }
        } // property MaxLevelMax2

        public int MaxLevelMax3
        {
            get
            {
                ThrowIfDisposed();
                return slMaxLevel3.Maximum;
            }

            set
            {
                ThrowIfDisposed();
                if (_maxLevelMax3 != value)
                {
                    _maxLevelMax3 = value;
                    ExecuteAction(() => { slMaxLevel3.Maximum = value; }, this);
                } // if
            }
        } // property MaxLevelMax3

        /// <summary>
        /// Lower bound of the first slider, read from and written to its Minimum, with the same
        /// cached change check as the other setters.
        /// </summary>
        public int MaxLevelMin
        {
            get
            {
                ThrowIfDisposed();
                return slMaxLevel.Minimum;
            }

            set
            {
                ThrowIfDisposed();
                if (_maxLevelMin != value)
                {
                    _maxLevelMin = value;
                    ExecuteAction(() => { slMaxLevel.Minimum = value; }, this);
                } // if
            }
        } // property MaxLevelMin

        public int MaxLevelMin2
        {
            get
            {
                ThrowIfDisposed();
                return slMaxLevel2.Minimum;
            }

            set
            {
                ThrowIfDisposed();
                if (_maxLevelMin2 != value)
                {
                    _maxLevelMin2 = value;
                    // The getter reads slMaxLevel2.Minimum, not _maxLevelMin2, so it returns the
                    // new minimum only after this lambda has been run.
                    ExecuteAction(() => { slMaxLevel2.Minimum = value; }, this);
                } // if
            }
        } // property MaxLevelMin2
    } // class ZentevikDali102MCControl
} // namespace LordeMex.Features
