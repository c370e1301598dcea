#pragma warning disable SA1200
using System;
using System.Windows.Forms;
using LordeMex.Features;

namespace LordeMex.Features
{
    partial class ZentevikActiLumeSceneControl
    {
        public BorderStatus Group4EnableDaylightStatus
        {
            get
            {
                ValidateState();
                return this.chkGroup4EnableDaylight.WidgetStatus;
            }

            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup4EnableDaylight.WidgetStatus = value; }), this);
            }
        }

        public string Group4EnableDaylightStatusMessage
        {
            get
            {
                ValidateState();
                return this._group4EnableDaylightDecorator.StatusMessage;
            }

            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(new Action(delegate { this._group4EnableDaylightDecorator.StatusMessage = value; }), this);
            }
        }

        public bool Group5EnableDaylight
        {
            get
            {
                ValidateState();
                bool enabled = false;
                Utility.Threading.ExecuteAction(new Action(delegate { enabled = (bool)this.chkGroup5EnableDaylight.Checked; }), this);
                return enabled;
            }

            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup5EnableDaylight.Checked = value; }), this);
                Utility.Threading.ExecuteAction(new Action(this.UpdateDaylightControlStates), this);
            }
        }

        public BorderStatus Group5EnableDaylightStatus
        {
            get
            {
                ValidateState();
                return this.chkGroup5EnableDaylight.WidgetStatus;
            }

            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup5EnableDaylight.WidgetStatus = value; }), this);
            }
        }

        public string Group5EnableDaylightStatusMessage
        {
            get
            {
                ValidateState();
                return this._group5EnableDaylightDecorator.StatusMessage;
            }

            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(new Action(delegate { this._group5EnableDaylightDecorator.StatusMessage = value; }), this);
            }
        }

        public bool Group1OverrideDaylight
        {
            get
            {
                ValidateState();
                bool enabled = false;
                Utility.Threading.ExecuteAction(new Action(delegate { enabled = (bool)this.chkGroup1OverrideDaylight.Checked; }), this);
                return enabled;
            }

            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup1OverrideDaylight.Checked = value; }), this);
            }
        }

        public BorderStatus Group1OverrideDaylightStatus
        {
            get
            {
                ValidateState();
                return this.chkGroup1OverrideDaylight.WidgetStatus;
            }

            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup1OverrideDaylight.WidgetStatus = value; }), this);
            }
        }

        public string Group1OverrideDaylightStatusMessage
        {
            get
            {
                ValidateState();
                return this._group1OverrideDaylightDecorator.StatusMessage;
            }

            set
            {
                ValidateState();
                Utility.Threading.ExecuteAction(new Action(delegate { this._group1OverrideDaylightDecorator.StatusMessage = value; }), this);
            }
        }
    }
}

#pragma warning restore SA1200
