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
                EnsureNotDisposed();
                if (value == ValueLookup.ltj(33))
                {
                    Utility.Threading.ExecuteAction(delegate
                    {
                        chkPowerOnLevel.Checked = true;
                    }, this);
                    return;
                }
                Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel.Checked = false; }, this);
                if (slPowerOnLevel.Value != value)
                {
                    _powerOnLevel = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnLevel.Value = value;
                    }, this);
                }
                Utility.Threading.ExecuteAction(delegate
                {
                    slPowerOnLevel.SetTextToBarSlider(value);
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
                EnsureNotDisposed();
                if (value == ValueLookup.ltj(33))
                {
                    Utility.Threading.ExecuteAction(delegate
                    {
                        chkPowerOnLevel2.Checked = true;
                    }, this);
                    return;
                }
                Utility.Threading.ExecuteAction(delegate { chkPowerOnLevel2.Checked = false; }, this);
                if (slPowerOnSlider2.Value != value)
                {
                    _powerOnLevel2 = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnSlider2.Value = value;
                    }, this);
                }
                Utility.Threading.ExecuteAction(delegate
                {
                    slPowerOnSlider2.SetTextToBarSlider(value);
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
                EnsureNotDisposed();
                if (_powerOnLevelMax != value)
                {
                    _powerOnLevelMax = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnLevel.Maximum = value;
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
                EnsureNotDisposed();
                if (_powerOnLevelMax2 != value)
                {
                    _powerOnLevelMax2 = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnSlider2.Maximum = value;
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
                EnsureNotDisposed();
                if (_powerOnLevelMin != value)
                {
                    _powerOnLevelMin = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnLevel.Minimum = value;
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
                EnsureNotDisposed();
                if (_powerOnLevelMin2 != value)
                {
                    _powerOnLevelMin2 = value;
                    Utility.Threading.ExecuteAction(delegate
                    {
                        slPowerOnSlider2.Minimum = value;
                    }, this);
                }
            }
        }
    }
}
