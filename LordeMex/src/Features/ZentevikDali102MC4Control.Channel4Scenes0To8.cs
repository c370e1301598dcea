/*
 * Exposes byte-valued scene settings on this user control, each mirrored by a numeric input
 * control named after it. The getter of each property checks the object is not disposed and
 * returns the control's current Value, narrowed to byte. The setter checks disposal, compares the
 * new value with a private backing field, and on a change stores it and hands the assignment to
 * the control's Value to UT.ExecuteAction together with this control. Every property from
 * Scene15_3 through Scene8_4 repeats this same pattern and differs only in which field and control
 * it touches.
 */
using UT = Utility.Threading;

namespace LordeMex.Features {
    public partial class ZentevikDali102MC4Control : System.Windows.Forms.UserControl {
        /// <summary>
        /// Reads come from the on-screen control, while writes also keep a cached copy in
        /// _scene15_3, so the cached copy is used only for change detection.
        /// </summary>
        public byte Scene15_3 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene15_3.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                // An unchanged value skips the control update. For example, setting 40 when
                // _scene15_3 is already 40 does nothing; any other value stores 40 and assigns the
                // control.
                if (_scene15_3 != value) {
                    _scene15_3 = value;
                    // The control assignment goes through UT.ExecuteAction with this control
                    // passed in, rather than being written directly from the setter.
                    UT.ExecuteAction(() => nudScene15_3.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Follows the Scene15_3 pattern, paired with the _scene0_4 field and the nudScene0_4
        /// control.
        /// </summary>
        public byte Scene0_4 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene0_4.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_scene0_4 != value) {
                    _scene0_4 = value;
                    UT.ExecuteAction(() => nudScene0_4.Value = value, this);
                }
            }
        }

        public byte Scene1_4 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene1_4.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_scene1_4 != value) {
                    _scene1_4 = value;
                    UT.ExecuteAction(() => nudScene1_4.Value = value, this);
                }
            }
        }

        public byte Scene2_4 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene2_4.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_scene2_4 != value) {
                    _scene2_4 = value;
                    UT.ExecuteAction(() => nudScene2_4.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for scene 3, using _scene3_4 for change detection.
        /// </summary>
        public byte Scene3_4 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene3_4.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_scene3_4 != value) {
                    _scene3_4 = value;
                    UT.ExecuteAction(() => nudScene3_4.Value = value, this);
                }
            }
        }

        public byte Scene4_4 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene4_4.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_scene4_4 != value) {
                    _scene4_4 = value;
                    UT.ExecuteAction(() => nudScene4_4.Value = value, this);
                }
            }
        }

        public byte Scene5_4 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene5_4.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_scene5_4 != value) {
                    _scene5_4 = value;
                    UT.ExecuteAction(() => nudScene5_4.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern for scene 6, using the _scene6_4 field and the nudScene6_4
        /// control.
        /// </summary>
        public byte Scene6_4 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene6_4.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_scene6_4 != value) {
                    _scene6_4 = value;
                    UT.ExecuteAction(() => nudScene6_4.Value = value, this);
                }
            }
        }

        public byte Scene7_4 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene7_4.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_scene7_4 != value) {
                    _scene7_4 = value;
                    UT.ExecuteAction(() => nudScene7_4.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Last of the run; it follows the same check-store-update sequence with _scene8_4 and
        /// nudScene8_4.
        /// </summary>
        public byte Scene8_4 {
            get {
                VerifyObjectIsNotDisposed();
                return (byte)nudScene8_4.Value;
            }
            set {
                VerifyObjectIsNotDisposed();
                if (_scene8_4 != value) {
                    _scene8_4 = value;
                    UT.ExecuteAction(() => nudScene8_4.Value = value, this);
                }
            }
        }
    }
}
