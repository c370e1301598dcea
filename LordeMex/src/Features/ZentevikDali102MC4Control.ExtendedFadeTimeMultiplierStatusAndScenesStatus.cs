/*
 * Exposes status values of this control's widgets as properties. It covers BorderStatus for one
 * extended fade time multiplier combo box and four scene group boxes, plus message strings for
 * four extended fade time multiplier decorators and one scenes decorator. Every getter calls
 * VerifyObjectIsNotDisposed and then reads the live value from the widget or decorator. Every
 * setter runs the same check and compares the incoming value with a private cached field. Only
 * when they differ does it store the value and pass the widget assignment to
 * Utility.Threading.ExecuteAction with this control, instead of assigning inline.
 */
using FeatureGenerics;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features {
    /// <summary>Represents the ZentevikDali102MC4Control class.</summary>
    public partial class ZentevikDali102MC4Control : System.Windows.Forms.UserControl {

        #region Properties
        /// <summary>Gets or sets the border status of the extended fade time multiplier 4 combo box.</summary>
        public BorderStatus ExtendedFadeTimeMultiplierStatus4 {
            get {
                // The disposal check runs before the widget is touched, in getters and setters
                // alike.
                VerifyObjectIsNotDisposed();
                // Reads the combo box itself rather than _extendedFadeTimeMultiplierStatus4, so
                // the result is whatever the widget holds at the moment of the read.
                return cboExtendedFadeTimeMultiplier4.WidgetStatus;
            }
            set {
                // The lambda below captures this local; every setter in this file copies value the
                // same way.
                BorderStatus innerValue = value;
                VerifyObjectIsNotDisposed();
                // Change detection uses the cached field, not the widget, so setting the same
                // status twice in a row stores and schedules an update only on the first call.
                if (_extendedFadeTimeMultiplierStatus4 != innerValue) {
                    _extendedFadeTimeMultiplierStatus4 = innerValue;
                    // The cached field is written before the action is handed off, so a repeat of
                    // the same value that arrives before the action runs is already filtered out.
                    Utility.Threading.ExecuteAction(() => cboExtendedFadeTimeMultiplier4.WidgetStatus = innerValue, this);
                }
            }
        }
        /// <summary>
        /// Message for the first decorator; the _2, _3 and _4 decorators below follow the same
        /// pattern, each with its own cached field.
        /// </summary>
        public string ExtendedFadeTimeMultiplierStatusMessage {
            get {
                VerifyObjectIsNotDisposed();
                return _decoratorExtendedFadeTimeMultiplier.StatusMessage;
            }
            set {
                string innerValue = value;
                VerifyObjectIsNotDisposed();
                // String != compares by value, so assigning an equal string is skipped, while null
                // and an empty string count as different and do trigger an update.
                if (_extendedFadeTimeMultiplierStatusMessage != innerValue) {
                    _extendedFadeTimeMultiplierStatusMessage = innerValue;
                    Utility.Threading.ExecuteAction(() => _decoratorExtendedFadeTimeMultiplier.StatusMessage = innerValue, this);
                }
            }
        }
        public string ExtendedFadeTimeMultiplierStatusMessage2 {
            get {
                VerifyObjectIsNotDisposed();
                return _decoratorExtendedFadeTimeMultiplier_2.StatusMessage;
            }
            set {
                string innerValue = value;
                VerifyObjectIsNotDisposed();
                if (_extendedFadeTimeMultiplierStatusMessage2 != innerValue) {
                    _extendedFadeTimeMultiplierStatusMessage2 = innerValue;
                    Utility.Threading.ExecuteAction(() => _decoratorExtendedFadeTimeMultiplier_2.StatusMessage = innerValue, this);
                }
            }
        }
        public string ExtendedFadeTimeMultiplierStatusMessage3 {
            get {
                VerifyObjectIsNotDisposed();
                return _decoratorExtendedFadeTimeMultiplier_3.StatusMessage;
            }
            set {
                string innerValue = value;
                VerifyObjectIsNotDisposed();
                if (_extendedFadeTimeMultiplierStatusMessage3 != innerValue) {
                    _extendedFadeTimeMultiplierStatusMessage3 = innerValue;
                    Utility.Threading.ExecuteAction(() => _decoratorExtendedFadeTimeMultiplier_3.StatusMessage = innerValue, this);
                }
            }
        }
        public string ExtendedFadeTimeMultiplierStatusMessage4 {
            get {
                VerifyObjectIsNotDisposed();
                return _decoratorExtendedFadeTimeMultiplier_4.StatusMessage;
            }
            set {
                string innerValue = value;
                VerifyObjectIsNotDisposed();
                if (_extendedFadeTimeMultiplierStatusMessage4 != innerValue) {
                    _extendedFadeTimeMultiplierStatusMessage4 = innerValue;
                    Utility.Threading.ExecuteAction(() => _decoratorExtendedFadeTimeMultiplier_4.StatusMessage = innerValue, this);
                }
            }
        }
        /// <summary>
        /// The four scenes status properties share one pattern, each bound to its own group box,
        /// grpScenes through grpScenes4, and its own _sceneStatus field.
        /// </summary>
        public BorderStatus ScenesStatus {
            get {
                VerifyObjectIsNotDisposed();
                return grpScenes.WidgetStatus;
            }
            set {
                BorderStatus innerValue = value;
                VerifyObjectIsNotDisposed();
                // Because the comparison is against _sceneStatus, a status applied to grpScenes by
                // other code is not seen here, and reassigning the value this property last set
                // leaves the group box as it is.
                if (_sceneStatus != innerValue) {
                    _sceneStatus = innerValue;
                    Utility.Threading.ExecuteAction(() => grpScenes.WidgetStatus = innerValue, this);
                }
            }
        }
        public BorderStatus ScenesStatus2 {
            get {
                VerifyObjectIsNotDisposed();
                return grpScenes2.WidgetStatus;
            }
            set {
                BorderStatus innerValue = value;
                VerifyObjectIsNotDisposed();
                if (_sceneStatus2 != innerValue) {
                    _sceneStatus2 = innerValue;
                    Utility.Threading.ExecuteAction(() => grpScenes2.WidgetStatus = innerValue, this);
                }
            }
        }
        public BorderStatus ScenesStatus3 {
            get {
                VerifyObjectIsNotDisposed();
                return grpScenes3.WidgetStatus;
            }
            set {
                BorderStatus innerValue = value;
                VerifyObjectIsNotDisposed();
                if (_sceneStatus3 != innerValue) {
                    _sceneStatus3 = innerValue;
                    Utility.Threading.ExecuteAction(() => grpScenes3.WidgetStatus = innerValue, this);
                }
            }
        }
        public BorderStatus ScenesStatus4 {
            get {
                VerifyObjectIsNotDisposed();
                return grpScenes4.WidgetStatus;
            }
            set {
                BorderStatus innerValue = value;
                VerifyObjectIsNotDisposed();
                if (_sceneStatus4 != innerValue) {
                    _sceneStatus4 = innerValue;
                    Utility.Threading.ExecuteAction(() => grpScenes4.WidgetStatus = innerValue, this);
                }
            }
        }
        /// <summary>
        /// One message serves the scenes area through _decoratorScenes; this file has no separate
        /// message property for grpScenes2 to grpScenes4.
        /// </summary>
        public string ScenesStatusMessage {
            get {
                VerifyObjectIsNotDisposed();
                return _decoratorScenes.StatusMessage;
            }
            set {
                string innerValue = value;
                VerifyObjectIsNotDisposed();
                // Same string rule as above: equal text is skipped, and a change between null and
                // empty counts as a change.
                if (_sceneStatusMessage != innerValue) {
                    _sceneStatusMessage = innerValue;
                    Utility.Threading.ExecuteAction(() => _decoratorScenes.StatusMessage = innerValue, this);
                }
            }
        }
        #endregion
    } // ZentevikDali102MC4Control
} // LordeMex.Features
