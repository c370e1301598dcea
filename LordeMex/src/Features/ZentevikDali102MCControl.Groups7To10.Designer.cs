namespace LordeMex.Features {
    public partial class ZentevikDali102MCControl : System.Windows.Forms.UserControl {

        public bool Group7_2 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup7_2.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group7_2 != value) {
                    this._group7_2 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup7_2.Checked = value, this);
                }
            }
        }

        public bool Group7_3 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup7_3.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group7_3 != value) {
                    this._group7_3 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup7_3.Checked = value, this);
                }
            }
        }

        public bool Group8 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup8.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group8 != value) {
                    this._group8 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup8.Checked = value, this);
                }
            }
        }

        public bool Group8_2 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup8_2.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group8_2 != value) {
                    this._group8_2 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup8_2.Checked = value, this);
                }
            }
        }

        public bool Group8_3 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup8_3.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group8_3 != value) {
                    this._group8_3 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup8_3.Checked = value, this);
                }
            }
        }

        public bool Group9 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup9.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group9 != value) {
                    this._group9 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup9.Checked = value, this);
                }
            }
        }

        public bool Group9_2 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup9_2.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group9_2 != value) {
                    this._group9_2 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup9_2.Checked = value, this);
                }
            }
        }

        public bool Group9_3 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup9_3.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group9_3 != value) {
                    this._group9_3 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup9_3.Checked = value, this);
                }
            }
        }

        public bool Group10 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup10.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group10 != value) {
                    this._group10 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup10.Checked = value, this);
                }
            }
        }

        public bool Group10_2 {
            get {
                this.ThrowIfDisposed();
                return this.chkGroup10_2.Checked;
            }
            set {
                this.ThrowIfDisposed();
                if (this._group10_2 != value) {
                    this._group10_2 = value;
                    Utility.Threading.ExecuteAction(() => this.chkGroup10_2.Checked = value, this);
                }
            }
        }
    }
}
