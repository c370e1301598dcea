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
                VerifyControlState();
                return this.chkGroup4EnableDaylight.WidgetStatus;
            }

            set
            {
                VerifyControlState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup4EnableDaylight.WidgetStatus = value; }), this);
            }
        }

        public string Group4EnableDaylightStatusMessage
        {
            get
            {
                VerifyControlState();
                return this._group4EnableDaylightDecorator.StatusMessage;
            }

            set
            {
                VerifyControlState();
                Utility.Threading.ExecuteAction(new Action(delegate { this._group4EnableDaylightDecorator.StatusMessage = value; }), this);
            }
        }

        public bool Group5EnableDaylight
        {
            get
            {
                VerifyControlState();
                bool enabled = false;
                Utility.Threading.ExecuteAction(new Action(delegate { enabled = (bool)this.chkGroup5EnableDaylight.Object; }), this);
                return enabled;
            }

            set
            {
                VerifyControlState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup5EnableDaylight.Object = value; }), this);
                Utility.Threading.ExecuteAction(new Action(this.UpdateDaylightControlStates), this);
            }
        }

        public BorderStatus Group5EnableDaylightStatus
        {
            get
            {
                VerifyControlState();
                return this.chkGroup5EnableDaylight.WidgetStatus;
            }

            set
            {
                VerifyControlState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup5EnableDaylight.WidgetStatus = value; }), this);
            }
        }

        public string Group5EnableDaylightStatusMessage
        {
            get
            {
                VerifyControlState();
                return this._group5EnableDaylightDecorator.StatusMessage;
            }

            set
            {
                VerifyControlState();
                Utility.Threading.ExecuteAction(new Action(delegate { this._group5EnableDaylightDecorator.StatusMessage = value; }), this);
            }
        }

        public bool Group1OverrideDaylight
        {
            get
            {
                VerifyControlState();
                bool enabled = false;
                Utility.Threading.ExecuteAction(new Action(delegate { enabled = (bool)this.chkGroup1OverrideDaylight.Object; }), this);
                return enabled;
            }

            set
            {
                VerifyControlState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup1OverrideDaylight.Object = value; }), this);
            }
        }

        public BorderStatus Group1OverrideDaylightStatus
        {
            get
            {
                VerifyControlState();
                return this.chkGroup1OverrideDaylight.WidgetStatus;
            }

            set
            {
                VerifyControlState();
                Utility.Threading.ExecuteAction(new Action(delegate { this.chkGroup1OverrideDaylight.WidgetStatus = value; }), this);
            }
        }

        public string Group1OverrideDaylightStatusMessage
        {
            get
            {
                VerifyControlState();
                return this._group1OverrideDaylightDecorator.StatusMessage;
            }

            set
            {
                VerifyControlState();
                Utility.Threading.ExecuteAction(new Action(delegate { this._group1OverrideDaylightDecorator.StatusMessage = value; }), this);
            }
        }
    }
}

#pragma warning restore SA1200
