namespace LordeMex.Features {
    using System.Windows.Forms;
    
    using Utility;
    
    
    public partial class ZentevikDali102MCControl : UserControl {

public int ExtendedFadeTimeBase {
    get {
        this.ThrowIfDisposed();
        return ((int)(this.cboExtendedFadeTimeBase.SelectedValue));
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeBase != value)) {
            this._extendedFadeTimeBase = value;
            Utility.Threading.ExecuteAction(delegate() {
                this.cboExtendedFadeTimeBase.SelectedValue = value;
            }, this);
        }
    }
}

public int ExtendedFadeTimeBase2 {
    get {
        this.ThrowIfDisposed();
        return ((int)(this.cboExtendedFadeTimeBase2.SelectedValue));
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeBase2 != value)) {
            this._extendedFadeTimeBase2 = value;
            Utility.Threading.ExecuteAction(delegate() {
                this.cboExtendedFadeTimeBase2.SelectedValue = value;
            }, this);
        }
    }
}

public int ExtendedFadeTimeBase3 {
    get {
        this.ThrowIfDisposed();
        return ((int)(this.cboExtendedFadeTimeBase3.SelectedValue));
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeBase3 != value)) {
            this._extendedFadeTimeBase3 = value;
            Utility.Threading.ExecuteAction(delegate() {
                this.cboExtendedFadeTimeBase3.SelectedValue = value;
            }, this);
        }
    }
}

public BorderStatus ExtendedFadeTimeBaseStatus {
    get {
        this.ThrowIfDisposed();
        return this.cboExtendedFadeTimeBase.WidgetStatus;
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeBaseStatus != value)) {
            this._extendedFadeTimeBaseStatus = value;
            Utility.Threading.ExecuteAction(delegate() {
                this.cboExtendedFadeTimeBase.WidgetStatus = value;
            }, this);
        }
    }
}

public BorderStatus ExtendedFadeTimeBaseStatus2 {
    get {
        this.ThrowIfDisposed();
        return this.cboExtendedFadeTimeBase2.WidgetStatus;
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeBaseStatus2 != value)) {
            this._extendedFadeTimeBaseStatus2 = value;
            Utility.Threading.ExecuteAction(delegate() {
                this.cboExtendedFadeTimeBase2.WidgetStatus = value;
            }, this);
        }
    }
}

public BorderStatus ExtendedFadeTimeBaseStatus3 {
    get {
        this.ThrowIfDisposed();
        return this.cboExtendedFadeTimeBase3.WidgetStatus;
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeBaseStatus3 != value)) {
            this._extendedFadeTimeBaseStatus3 = value;
            Utility.Threading.ExecuteAction(delegate() {
                this.cboExtendedFadeTimeBase3.WidgetStatus = value;
            }, this);
        }
    }
}

public string ExtendedFadeTimeBaseStatusMessage {
    get {
        this.ThrowIfDisposed();
        return this._decoratorExtendedFadeTimeBase.StatusMessage;
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeBaseStatusMessage != value)) {
            this._extendedFadeTimeBaseStatusMessage = value;
            Utility.Threading.ExecuteAction(delegate() {
                this._decoratorExtendedFadeTimeBase.StatusMessage = value;
            }, this);
        }
    }
}

public string ExtendedFadeTimeBaseStatusMessage2 {
    get {
        this.ThrowIfDisposed();
        return this._decoratorExtendedFadeTimeBase_2.StatusMessage;
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeBaseStatusMessage2 != value)) {
            this._extendedFadeTimeBaseStatusMessage2 = value;
            Utility.Threading.ExecuteAction(delegate() {
                this._decoratorExtendedFadeTimeBase_2.StatusMessage = value;
            }, this);
        }
    }
}

public string ExtendedFadeTimeBaseStatusMessage3 {
    get {
        this.ThrowIfDisposed();
        return this._decoratorExtendedFadeTimeBase_3.StatusMessage;
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeBaseStatusMessage3 != value)) {
            this._extendedFadeTimeBaseStatusMessage3 = value;
            Utility.Threading.ExecuteAction(delegate() {
                this._decoratorExtendedFadeTimeBase_3.StatusMessage = value;
            }, this);
        }
    }
}

public int ExtendedFadeTimeMultiplier {
    get {
        this.ThrowIfDisposed();
        return ((int)(this.cboExtendedFadeTimeMultiplier.SelectedValue));
    }
    set {
        this.ThrowIfDisposed();
        if ((this._extendedFadeTimeMultiplier != value)) {
            this._extendedFadeTimeMultiplier = value;
            Utility.Threading.ExecuteAction(delegate() {
                this.cboExtendedFadeTimeMultiplier.SelectedValue = value;
            }, this);
        }
    }
}
    }
}
