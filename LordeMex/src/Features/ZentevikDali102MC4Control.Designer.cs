using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control
    {
        #region ExtendedFadeTimeMultiplier

        public int ExtendedFadeTimeMultiplier
        {
            get
            {
                ValidateInitialized();
                return (int)cboExtendedFadeTimeMultiplier.SelectedValue;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeMultiplier != value)
                {
                    _extendedFadeTimeMultiplier = value;
                    Threading.ExecuteAction(() => { cboExtendedFadeTimeMultiplier.SelectedValue = value; }, this);
                }
            }
        }

        public BorderStatus ExtendedFadeTimeMultiplierStatus
        {
            get
            {
                ValidateInitialized();
                return cboExtendedFadeTimeMultiplier.WidgetStatus;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeMultiplierStatus != value)
                {
                    _extendedFadeTimeMultiplierStatus = value;
                    Threading.ExecuteAction(() => { cboExtendedFadeTimeMultiplier.WidgetStatus = value; }, this);
                }
            }
        }

        #endregion

        #region ExtendedFadeTimeBaseStatusMessage2

        public string ExtendedFadeTimeBaseStatusMessage2
        {
            get
            {
                ValidateInitialized();
                return _decoratorExtendedFadeTimeBase_2.StatusMessage;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeBaseStatusMessage2 != value)
                {
                    _extendedFadeTimeBaseStatusMessage2 = value;
                    Threading.ExecuteAction(() => { _decoratorExtendedFadeTimeBase_2.StatusMessage = value; }, this);
                }
            }
        }

        #endregion

        #region ExtendedFadeTimeMultiplier2

        public int ExtendedFadeTimeMultiplier2
        {
            get
            {
                ValidateInitialized();
                return (int)cboExtendedFadeTimeMultiplier2.SelectedValue;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeMultiplier2 != value)
                {
                    _extendedFadeTimeMultiplier2 = value;
                    Threading.ExecuteAction(() => { cboExtendedFadeTimeMultiplier2.SelectedValue = value; }, this);
                }
            }
        }

        public BorderStatus ExtendedFadeTimeMultiplierStatus2
        {
            get
            {
                ValidateInitialized();
                return cboExtendedFadeTimeMultiplier2.WidgetStatus;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeMultiplierStatus2 != value)
                {
                    _extendedFadeTimeMultiplierStatus2 = value;
                    Threading.ExecuteAction(() => { cboExtendedFadeTimeMultiplier2.WidgetStatus = value; }, this);
                }
            }
        }

        #endregion

        #region ExtendedFadeTimeMultiplier3

        public int ExtendedFadeTimeMultiplier3
        {
            get
            {
                ValidateInitialized();
                return (int)cboExtendedFadeTimeMultiplier3.SelectedValue;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeMultiplier3 != value)
                {
                    _extendedFadeTimeMultiplier3 = value;
                    Threading.ExecuteAction(() => { cboExtendedFadeTimeMultiplier3.SelectedValue = value; }, this);
                }
            }
        }

        public BorderStatus ExtendedFadeTimeMultiplierStatus3
        {
            get
            {
                ValidateInitialized();
                return cboExtendedFadeTimeMultiplier3.WidgetStatus;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeMultiplierStatus3 != value)
                {
                    _extendedFadeTimeMultiplierStatus3 = value;
                    Threading.ExecuteAction(() => { cboExtendedFadeTimeMultiplier3.WidgetStatus = value; }, this);
                }
            }
        }

        #endregion

        #region ExtendedFadeTimeBaseStatusMessage3

        public string ExtendedFadeTimeBaseStatusMessage3
        {
            get
            {
                ValidateInitialized();
                return _decoratorExtendedFadeTimeBase_3.StatusMessage;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeBaseStatusMessage3 != value)
                {
                    _extendedFadeTimeBaseStatusMessage3 = value;
                    Threading.ExecuteAction(() => { _decoratorExtendedFadeTimeBase_3.StatusMessage = value; }, this);
                }
            }
        }

        #endregion

        #region ExtendedFadeTimeMultiplier4

        public int ExtendedFadeTimeMultiplier4
        {
            get
            {
                ValidateInitialized();
                return (int)cboExtendedFadeTimeMultiplier4.SelectedValue;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeMultiplier4 != value)
                {
                    _extendedFadeTimeMultiplier4 = value;
                    Threading.ExecuteAction(() => { cboExtendedFadeTimeMultiplier4.SelectedValue = value; }, this);
                }
            }
        }

        #endregion

        #region ExtendedFadeTimeBaseStatusMessage4

        public string ExtendedFadeTimeBaseStatusMessage4
        {
            get
            {
                ValidateInitialized();
                return _decoratorExtendedFadeTimeBase_4.StatusMessage;
            }
            set
            {
                ValidateInitialized();
                if (_extendedFadeTimeBaseStatusMessage4 != value)
                {
                    _extendedFadeTimeBaseStatusMessage4 = value;
                    Threading.ExecuteAction(() => { _decoratorExtendedFadeTimeBase_4.StatusMessage = value; }, this);
                }
            }
        }

        #endregion
    }
}
