namespace LordeMex.Features
{
	using System;
	using System.Threading;
	using System.Windows.Forms;
	using Utility;

    public partial class ZentevikDali102DCControl : UserControl
    {
        public event EventHandler<PropertyEventArgs> ChangedScenes2
        {
            add
            {
                EventHandler<PropertyEventArgs> eventHandler = this.scenes2Handler;
                EventHandler<PropertyEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    eventHandler = Interlocked.CompareExchange<EventHandler<PropertyEventArgs>>(ref this.scenes2Handler, (EventHandler<PropertyEventArgs>)Delegate.Combine(eventHandler2, value), eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<PropertyEventArgs> eventHandler = this.scenes2Handler;
                EventHandler<PropertyEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    eventHandler = Interlocked.CompareExchange<EventHandler<PropertyEventArgs>>(ref this.scenes2Handler, (EventHandler<PropertyEventArgs>)Delegate.Remove(eventHandler2, value), eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        public event EventHandler<PropertyEventArgs> ChangedGearGroups2
        {
            add
            {
                EventHandler<PropertyEventArgs> eventHandler = this.gearGroups2Handler;
                EventHandler<PropertyEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    eventHandler = Interlocked.CompareExchange<EventHandler<PropertyEventArgs>>(ref this.gearGroups2Handler, (EventHandler<PropertyEventArgs>)Delegate.Combine(eventHandler2, value), eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<PropertyEventArgs> eventHandler = this.gearGroups2Handler;
                EventHandler<PropertyEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    eventHandler = Interlocked.CompareExchange<EventHandler<PropertyEventArgs>>(ref this.gearGroups2Handler, (EventHandler<PropertyEventArgs>)Delegate.Remove(eventHandler2, value), eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        public int PowerOnLevel
        {
            get
            {
                EnsureNotDisposed();
                if (chkPowerOnLevel.Checked)
                {
                    return ValueLookup.ltj(33);
                }
                return slPowerOnLevel.Value;
            }
            set
            {
                int value2 = value;
                EnsureNotDisposed();
                if (value2 == ValueLookup.ltj(33))
                {
                    Utility.Threading.ExecuteAction(delegate
                    {
                        chkPowerOnLevel.Checked = true;
                    }, this);
                    return;
                }
                Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel.Checked = false; }, this);
                if (slPowerOnLevel.Value != value2)
                {
                    _powerOnLevel = value2;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnLevel.Value = value2;
                    }, this);
                }
                Utility.Threading.ExecuteAction(delegate
                {
                    slPowerOnLevel.SetTextToBarSlider(value2);
                }, this);
            }
        }

        public int PowerOnLevel2
        {
            get
            {
                EnsureNotDisposed();
                if (chkPowerOnLevel2.Checked)
                {
                    return ValueLookup.ltj(33);
                }
                return slPowerOnSlider2.Value;
            }
            set
            {
                int value2 = value;
                EnsureNotDisposed();
                if (value2 == ValueLookup.ltj(33))
                {
                    Utility.Threading.ExecuteAction(delegate
                    {
                        chkPowerOnLevel2.Checked = true;
                    }, this);
                    return;
                }
                Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel2.Checked = false; }, this);
                if (slPowerOnSlider2.Value != value2)
                {
                    _powerOnLevel2 = value2;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnSlider2.Value = value2;
                    }, this);
                }
                Utility.Threading.ExecuteAction(delegate
                {
                    slPowerOnSlider2.SetTextToBarSlider(value2);
                }, this);
            }
        }

        public int PowerOnLevelMax
        {
            get
            {
                EnsureNotDisposed();
                return slPowerOnLevel.Maximum;
            }
            set
            {
                int value2 = value;
                EnsureNotDisposed();
                if (_powerOnLevelMax != value2)
                {
                    _powerOnLevelMax = value2;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnLevel.Maximum = value2;
                    }, this);
                }
            }
        }

        public int PowerOnLevelMax2
        {
            get
            {
                EnsureNotDisposed();
                return slPowerOnSlider2.Maximum;
            }
            set
            {
                int value2 = value;
                EnsureNotDisposed();
                if (_powerOnLevelMax2 != value2)
                {
                    _powerOnLevelMax2 = value2;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnSlider2.Maximum = value2;
                    }, this);
                }
            }
        }

        public int PowerOnLevelMin
        {
            get
            {
                EnsureNotDisposed();
                return slPowerOnLevel.Minimum;
            }
            set
            {
                int value2 = value;
                EnsureNotDisposed();
                if (_powerOnLevelMin != value2)
                {
                    _powerOnLevelMin = value2;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnLevel.Minimum = value2;
                    }, this);
                }
            }
        }

        public int PowerOnLevelMin2
        {
            get
            {
                EnsureNotDisposed();
                return slPowerOnSlider2.Minimum;
            }
            set
            {
                int value2 = value;
                EnsureNotDisposed();
                if (_powerOnLevelMin2 != value2)
                {
                    _powerOnLevelMin2 = value2;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnSlider2.Minimum = value2;
                    }, this);
                }
            }
        }
    }
}
