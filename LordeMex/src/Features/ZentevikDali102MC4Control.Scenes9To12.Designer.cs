using System.Windows.Forms;


using System.Resources;



namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control : UserControl
    {
        private byte _scene9;
        private byte _scene10;
        private byte _scene11;
        private byte _scene12;
        private byte _scene9_2;
        private byte _scene10_2;
        private byte _scene11_2;
        private byte _scene9_3;
        private byte _scene10_3;
        private byte _scene11_3;
        private ZentevikNumericUpDown nudScene9;
        private ZentevikNumericUpDown nudScene10;
        private ZentevikNumericUpDown nudScene11;
        private ZentevikNumericUpDown nudScene12;
        private ZentevikNumericUpDown nudScene9_2;
        private ZentevikNumericUpDown nudScene10_2;
        private ZentevikNumericUpDown nudScene11_2;
        private ZentevikNumericUpDown nudScene9_3;
        private ZentevikNumericUpDown nudScene10_3;
        private ZentevikNumericUpDown nudScene11_3;

        public byte Scene9
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene9.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene9 != value)
                {
                    _scene9 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene9.Value = value; }, this);
                }
            }
        }
        public byte Scene9_2
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene9_2.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene9_2 != value)
                {
                    _scene9_2 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene9_2.Value = value; }, this);
                }
            }
        }
        public byte Scene9_3
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene9_3.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene9_3 != value)
                {
                    _scene9_3 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene9_3.Value = value; }, this);
                }
            }
        }
        public byte Scene10
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene10.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene10 != value)
                {
                    _scene10 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene10.Value = value; }, this);
                }
            }
        }
        public byte Scene10_2
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene10_2.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene10_2 != value)
                {
                    _scene10_2 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene10_2.Value = value; }, this);
                }
            }
        }
        public byte Scene10_3
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene10_3.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene10_3 != value)
                {
                    _scene10_3 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene10_3.Value = value; }, this);
                }
            }
        }
        public byte Scene11
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene11.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene11 != value)
                {
                    _scene11 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene11.Value = value; }, this);
                }
            }
        }
        public byte Scene11_2
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene11_2.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene11_2 != value)
                {
                    _scene11_2 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene11_2.Value = value; }, this);
                }
            }
        }
        public byte Scene11_3
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene11_3.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene11_3 != value)
                {
                    _scene11_3 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene11_3.Value = value; }, this);
                }
            }
        }
        public byte Scene12
        {
            get { VerifyObjectIsNotDisposed(); return (byte)nudScene12.Value; }
            set
            {
                VerifyObjectIsNotDisposed();
                if (_scene12 != value)
                {
                    _scene12 = value;
                    Utility.Threading.ExecuteAction(() => { nudScene12.Value = value; }, this);
                }
            }
        }
    }
}
