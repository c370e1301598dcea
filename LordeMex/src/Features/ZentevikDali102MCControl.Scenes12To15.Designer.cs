using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl
    {
        #region Members

        private byte _scene12;
        public byte Scene12
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene12.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene12 != value)
                {
                    this._scene12 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene12.Value = value, this);
                }
            }
        }

        private byte _scene13;
        public byte Scene13
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene13.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene13 != value)
                {
                    this._scene13 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene13.Value = value, this);
                }
            }
        }

        private byte _scene14;
        public byte Scene14
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene14.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene14 != value)
                {
                    this._scene14 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene14.Value = value, this);
                }
            }
        }

        private byte _scene15;
        public byte Scene15
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene15.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene15 != value)
                {
                    this._scene15 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene15.Value = value, this);
                }
            }
        }

        private byte _scene12_2;
        public byte Scene12_2
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene12_2.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene12_2 != value)
                {
                    this._scene12_2 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene12_2.Value = value, this);
                }
            }
        }

        private byte _scene13_2;
        public byte Scene13_2
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene13_2.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene13_2 != value)
                {
                    this._scene13_2 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene13_2.Value = value, this);
                }
            }
        }

        private byte _scene14_2;
        public byte Scene14_2
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene14_2.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene14_2 != value)
                {
                    this._scene14_2 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene14_2.Value = value, this);
                }
            }
        }
        
        private byte _scene12_3;
        public byte Scene12_3
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene12_3.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene12_3 != value)
                {
                    this._scene12_3 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene12_3.Value = value, this);
                }
            }
        }

        private byte _scene13_3;
        public byte Scene13_3
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene13_3.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene13_3 != value)
                {
                    this._scene13_3 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene13_3.Value = value, this);
                }
            }
        }

        private byte _scene14_3;
        public byte Scene14_3
        {
            get
            {
                this.ThrowIfDisposed();
                return (byte)this.nudScene14_3.Value;
            }
            set
            {
                this.ThrowIfDisposed();
                if (this._scene14_3 != value)
                {
                    this._scene14_3 = value;
                    Utility.Threading.ExecuteAction(() => this.nudScene14_3.Value = value, this);
                }
            }
        }

        private ZentevikNumericUpDown nudScene12;
        private ZentevikNumericUpDown nudScene13;
        private ZentevikNumericUpDown nudScene14;
        private ZentevikNumericUpDown nudScene15;

        private ZentevikNumericUpDown nudScene12_2;
        private ZentevikNumericUpDown nudScene13_2;
        private ZentevikNumericUpDown nudScene14_2;

        private ZentevikNumericUpDown nudScene12_3;
        private ZentevikNumericUpDown nudScene13_3;
        private ZentevikNumericUpDown nudScene14_3;

        #endregion Members
    }
}
