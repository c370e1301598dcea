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
        /// Status text for the second failure level. The getter reads it from
        /// _decoratorSystemFailureLevel_2, but the setter keeps its own copy in
        /// _systemFailureLevelStatusMessage2.
        /// </summary>
        public string SystemFailureLevelStatusMessage2
        {
            get
            {
                ShowFailedSyncStatus();
                return _decoratorSystemFailureLevel_2.StatusMessage;
            }

            set
            {
                var message = value;
                ShowFailedSyncStatus();
                // This compares against the last message set here, so setting the same text again
                // does not trigger another refresh.
                if (_systemFailureLevelStatusMessage2 != message)
                {
                    _systemFailureLevelStatusMessage2 = message;
                    ExecuteAction(() => { _decoratorSystemFailureLevel_2.StatusMessage = message; }, this);
                } // if
            }
        } // property SystemFailureLevelStatusMessage2

        public string SystemFailureLevelStatusMessage3
        {
            get
            {
                ShowFailedSyncStatus();
                return _decoratorSystemFailureLevel_3.StatusMessage;
            }

            set
            {
                var message = value;
                ShowFailedSyncStatus();
                if (_systemFailureLevelStatusMessage3 != message)
                {
                    _systemFailureLevelStatusMessage3 = message;
                    ExecuteAction(() => { _decoratorSystemFailureLevel_3.StatusMessage = message; }, this);
                } // if
            }
        } // property SystemFailureLevelStatusMessage3

        /// <summary>
        /// Maximum light level of the first channel. Both reads and writes refresh the sync status
        /// first.
        /// </summary>
        public int MaxLevel
        {
            get
            {
                ShowFailedSyncStatus();
                // This reads the slider itself, so it can differ from the last set value until the
                // queued UI update has run.
                return slMaxLevel.Value;
            }

            set
            {
                var intValue = value;
                ShowFailedSyncStatus();
                // This compares with the cached value, not the slider, so a repeated value is
                // skipped even if the slider was moved in between.
                if (_maxLevel != intValue)
                {
                    // The cache changes before the UI action runs, so an identical set made in the
                    // meantime is dropped.
                    _maxLevel = intValue;
                    // The slider is changed only through the interface thread, never from the
                    // caller's thread.
                    ExecuteAction(() => { slMaxLevel.Value = intValue; }, this);
                } // if
            }
        } // property MaxLevel

        public int MaxLevel2
        {
            get
            {
                ShowFailedSyncStatus();
                return slMaxLevel2.Value;
            }

            set
            {
                var intValue = value;
                ShowFailedSyncStatus();
                if (_maxLevel2 != intValue)
                {
                    _maxLevel2 = intValue;
                    ExecuteAction(() => { slMaxLevel2.Value = intValue; }, this);
                } // if
            }
        } // property MaxLevel2

        public int MaxLevel3
        {
            get
            {
                ShowFailedSyncStatus();
                return slMaxLevel3.Value;
            }

            set
            {
                var intValue = value;
                ShowFailedSyncStatus();
                if (_maxLevel3 != intValue)
                {
                    _maxLevel3 = intValue;
                    ExecuteAction(() => { slMaxLevel3.Value = intValue; }, this);
                } // if
            }
        } // property MaxLevel3

        /// <summary>
        /// Upper bound of the first channel's slider. MaxLevelMin sets the lower bound on the same
        /// slider.
        /// </summary>
        public int MaxLevelMax
        {
            get
            {
                ShowFailedSyncStatus();
                return slMaxLevel.Maximum;
            }

            set
            {
                var intValue = value;
                ShowFailedSyncStatus();
                // The same cached-value rule applies to the range, so a bound repeated after the
                // slider was changed elsewhere is not reapplied.
                if (_maxLevelMax != intValue)
                {
                    _maxLevelMax = intValue;
                    ExecuteAction(() => { slMaxLevel.Maximum = intValue; }, this);
                } // if
            }
        } // property MaxLevelMax

        public int MaxLevelMax2
        {
            get
            {
                ShowFailedSyncStatus();
                return slMaxLevel2.Maximum;
            }

            set
            {
                var intValue = value;
                ShowFailedSyncStatus();
                if (_maxLevelMax2 != intValue)
                {
                    _maxLevelMax2 = intValue;
                    ExecuteAction(() => { slMaxLevel2.Maximum = intValue; }, this);
                } // if
            }
        } // property MaxLevelMax2

        public int MaxLevelMax3
        {
            get
            {
                ShowFailedSyncStatus();
                return slMaxLevel3.Maximum;
            }

            set
            {
                var intValue = value;
                ShowFailedSyncStatus();
                if (_maxLevelMax3 != intValue)
                {
                    _maxLevelMax3 = intValue;
                    ExecuteAction(() => { slMaxLevel3.Maximum = intValue; }, this);
                } // if
            }
        } // property MaxLevelMax3

        public int MaxLevelMin
        {
            get
            {
                ShowFailedSyncStatus();
                return slMaxLevel.Minimum;
            }

            set
            {
                var intValue = value;
                ShowFailedSyncStatus();
                if (_maxLevelMin != intValue)
                {
                    _maxLevelMin = intValue;
                    ExecuteAction(() => { slMaxLevel.Minimum = intValue; }, this);
                } // if
            }
        } // property MaxLevelMin

        public int MaxLevelMin2
        {
            get
            {
                ShowFailedSyncStatus();
                return slMaxLevel2.Minimum;
            }

            set
            {
                var intValue = value;
                ShowFailedSyncStatus();
                if (_maxLevelMin2 != intValue)
                {
                    _maxLevelMin2 = intValue;
                    ExecuteAction(() => { slMaxLevel2.Minimum = intValue; }, this);
                } // if
            }
        } // property MaxLevelMin2
    } // class ZentevikDali102MCControl
} // namespace LordeMex.Features
