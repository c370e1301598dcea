namespace LordeMex.Features
{
    public partial class ZentevikDali102DCControl
    {
        #region Properties

        public byte Scene8_2
        {
	        get { EnsureNotDisposed(); return (byte)nudScene8_2.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene8_2 != value)
	            {
	                _scene8_2 = value;
	                Utility.Threading.ExecuteAction(() => nudScene8_2.Value = value, this);
	            }
	        }
        }
		
        public byte Scene9
        {
	        get { EnsureNotDisposed(); return (byte)nudScene9.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene9 != value)
	            {
	                _scene9 = value;
	                Utility.Threading.ExecuteAction(() => nudScene9.Value = value, this);
	            }
	        }
        }
		
        public byte Scene9_2
        {
	        get { EnsureNotDisposed(); return (byte)nudScene9_2.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene9_2 != value)
	            {
	                _scene9_2 = value;
	                Utility.Threading.ExecuteAction(() => nudScene9_2.Value = value, this);
	            }
	        }
        }
		
        public byte Scene10
        {
	        get { EnsureNotDisposed(); return (byte)nudScene10.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene10 != value)
	            {
	                _scene10 = value;
	                Utility.Threading.ExecuteAction(() => nudScene10.Value = value, this);
	            }
	        }
        }
		
        public byte Scene10_2
        {
	        get { EnsureNotDisposed(); return (byte)nudScene10_2.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene10_2 != value)
	            {
	                _scene10_2 = value;
	                Utility.Threading.ExecuteAction(() => nudScene10_2.Value = value, this);
	            }
	        }
        }
		
        public byte Scene11
        {
	        get { EnsureNotDisposed(); return (byte)nudScene11.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene11 != value)
	            {
	                _scene11 = value;
	                Utility.Threading.ExecuteAction(() => nudScene11.Value = value, this);
	            }
	        }
        }
		
        public byte Scene11_2
        {
	        get { EnsureNotDisposed(); return (byte)nudScene11_2.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene11_2 != value)
	            {
	                _scene11_2 = value;
	                Utility.Threading.ExecuteAction(() => nudScene11_2.Value = value, this);
	            }
	        }
        }
		
        public byte Scene12
        {
	        get { EnsureNotDisposed(); return (byte)nudScene12.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene12 != value)
	            {
	                _scene12 = value;
	                Utility.Threading.ExecuteAction(() => nudScene12.Value = value, this);
	            }
	        }
        }
		
        public byte Scene12_2
        {
	        get { EnsureNotDisposed(); return (byte)nudScene12_2.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene12_2 != value)
	            {
	                _scene12_2 = value;
	                Utility.Threading.ExecuteAction(() => nudScene12_2.Value = value, this);
	            }
	        }
        }
		
        public byte Scene13
        {
	        get { EnsureNotDisposed(); return (byte)nudScene13.Value; }
	        set
	        {
	            EnsureNotDisposed();
	            if (_scene13 != value)
	            {
	                _scene13 = value;
	                Utility.Threading.ExecuteAction(() => nudScene13.Value = value, this);
	            }
	        }
        }
		
        #endregion Properties
    }
}
