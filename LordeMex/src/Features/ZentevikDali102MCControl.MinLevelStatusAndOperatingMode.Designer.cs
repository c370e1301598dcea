using System;
using System.Windows.Automation;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    partial class ZentevikDali102MCControl
    {
        public int MinLevelMaxInner2
        {
            get
            {
                this.ThrowIfDisposed();
                return this.slMinLevel2.InnerMaxValue;
            }
            set
            {
                this.ThrowIfDisposed();
                this._minLevelMaxInner2 = value;
                Utility.Threading.ExecuteAction(new Action(() => this.slMinLevel2.InnerMaxValue = value), this);
            }
        }

        public int MinLevelMaxInner3
        {
            get
            {
                this.ThrowIfDisposed();
                return this.slMinLevel3.InnerMaxValue;
            }
            set
            {
                this.ThrowIfDisposed();
                this._minLevelMaxInner3 = value;
                Utility.Threading.ExecuteAction(new Action(() => this.slMinLevel3.InnerMaxValue = value), this);
            }
        }

        public BorderStatus MinLevelStatus
        {
            get
            {
                this.ThrowIfDisposed();
                return this.slMinLevel.WidgetStatus;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._minLevelStatus != value)
                {
                    this._minLevelStatus = value;
                    Utility.Threading.ExecuteAction(new Action(() => this.slMinLevel.WidgetStatus = value), this);
                }
            }
        }

        public BorderStatus MinLevelStatus2
        {
            get
            {
                this.ThrowIfDisposed();
                return this.slMinLevel2.WidgetStatus;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._minLevelStatus2 != value)
                {
                    this._minLevelStatus2 = value;
                    Utility.Threading.ExecuteAction(new Action(() => this.slMinLevel2.WidgetStatus = value), this);
                }
            }
        }

        public BorderStatus MinLevelStatus3
        {
            get
            {
                this.ThrowIfDisposed();
                return this.slMinLevel3.WidgetStatus;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._minLevelStatus3 != value)
                {
                    this._minLevelStatus3 = value;
                    Utility.Threading.ExecuteAction(new Action(() => this.slMinLevel3.WidgetStatus = value), this);
                }
            }
        }

        public string MinLevelStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                return this._decoratorMinLevel.StatusMessage;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._minLevelStatusMessage != value)
                {
                    this._minLevelStatusMessage = value;
                    Utility.Threading.ExecuteAction(new Action(() => this._decoratorMinLevel.StatusMessage = value), this);
                }
            }
        }

        public string MinLevelStatusMessage2
        {
            get
            {
                this.ThrowIfDisposed();
                return this._decoratorMinLevel_2.StatusMessage;
            }

            set
            {
                this.ThrowIfDisposed();
                if (this._minLevelStatusMessage2 != value)
                {
                    this._minLevelStatusMessage2 = value;
                    Utility.Threading.ExecuteAction(new Action(() => this._decoratorMinLevel_2.StatusMessage = value), this);
                }
            }

        }

        public string MinLevelStatusMessage3
        {
            get
            {
                this.ThrowIfDisposed();
                return this._decoratorMinLevel_3.StatusMessage;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._minLevelStatusMessage3 != value)
                {
                    this._minLevelStatusMessage3 = value;
                    Utility.Threading.ExecuteAction(new Action(() => this._decoratorMinLevel_3.StatusMessage = value), this);
                }
            }
        }

        public byte OperatingMode
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudOperatingMode.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._operatingMode != value)
                {
                    this._operatingMode = value;
                    Utility.Threading.ExecuteAction(new Action(() => this.nudOperatingMode.Value = value), this);
                }
            }
        }

        public byte OperatingMode2
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudOperatingMode2.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._operatingMode2 != value)
                {
                    this._operatingMode2 = value;
                    Utility.Threading.ExecuteAction(new Action(() => this.nudOperatingMode2.Value = value), this);
                }
            }
        }
    }
}
