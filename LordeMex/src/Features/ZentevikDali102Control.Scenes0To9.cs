/*
 * Exposes ten byte-valued scene settings, Scene0 through Scene9, each backed by a numeric up-down
 * control nudSceneN and a cached field _sceneN. Every getter reads the numeric up-down directly.
 * Every setter checks disposal, returns early when the value equals the cached field, updates the
 * cache, then passes the matching binding method and this control to Threading.ExecuteAction. Each
 * binding object holds this control and the new value for that action.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikDali102Control : UserControl
    {
        public Byte Scene0
        {
            get
            {
                // A disposed control throws here before the numeric up-down is read.
                ThrowIfDisposed();
                // The decimal-to-byte cast drops any fraction, so 12.7 reads as 12, and throws
                // OverflowException for values outside 0 to 255.
                return (Byte)nudScene0.Value;
            }

            set
            {
                // Owner and value are stored on the binding before the disposal check, but no
                // field of the control changes until that check passes.
                Scene0Binding binding = new Scene0Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                // The comparison is against _scene0, the last value accepted by this setter, not
                // against what the numeric up-down shows; setting 5 twice in a row returns early
                // the second time without calling ExecuteAction.
                if (_scene0 == binding.value) return;
                // The cache is written before the action is handed off, so a repeat of the same
                // value made during that call returns early.
                _scene0 = binding.value;
                // SetScene0Value reads its value from the binding, not from _scene0, so each call
                // carries the value from its own set.
                Threading.ExecuteAction(new Action(binding.SetScene0Value), this);
            }
        }

        public Byte Scene1
        {
            get
            {
                ThrowIfDisposed();
                // Same truncating, range-checked cast as Scene0.
                return (Byte)nudScene1.Value;
            }
            set
            {
                Scene1Binding binding = new Scene1Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                // An equal value leaves the cache unchanged and starts no action.
                if (_scene1 == binding.value) return;
                _scene1 = binding.value;
                Threading.ExecuteAction(new Action(binding.SetScene1Value), this);
            }
        }

        public Byte Scene2
        {
            get
            {
                ThrowIfDisposed();
                // Reads nudScene2 live rather than the cached _scene2.
                return (Byte)nudScene2.Value;
            }
            set
            {
                Scene2Binding binding = new Scene2Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                // Skips values already accepted by this setter.
                if (_scene2 == binding.value) return;
                _scene2 = binding.value;
                Threading.ExecuteAction(new Action(binding.SetScene2Value), this);
            }
        }

        public Byte Scene3
        {
            get
            {
                ThrowIfDisposed();
                return (Byte)nudScene3.Value;
            }
            set
            {
                Scene3Binding binding = new Scene3Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                // Compares against the cache, so changes made directly on nudScene3 are not seen
                // here.
                if (_scene3 == binding.value) return;
                _scene3 = binding.value;
                Threading.ExecuteAction(new Action(binding.SetScene3Value), this);
            }
        }

        public Byte Scene4
        {
            get
            {
                ThrowIfDisposed();
                return (Byte)nudScene4.Value;
            }

            set
            {
                Scene4Binding binding = new Scene4Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                if (_scene4 == binding.value) return;
                _scene4 = binding.value;
                // Hands the binding's SetScene4Value method and this control to ExecuteAction.
                Threading.ExecuteAction(new Action(binding.SetScene4Value), this);
            }
        }

        public Byte Scene5
        {
            get
            {
                ThrowIfDisposed();
                return (Byte)nudScene5.Value;
            }
            set
            {
                Scene5Binding binding = new Scene5Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                // Equal values return before any action is started.
                if (_scene5 == binding.value) return;
                _scene5 = binding.value;
                Threading.ExecuteAction(new Action(binding.SetScene5Value), this);
            }
        }

        public Byte Scene6
        {
            get
            {
                ThrowIfDisposed();
                return (Byte)nudScene6.Value;
            }
            set
            {
                Scene6Binding binding = new Scene6Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                // Skips values already accepted by this setter.
                if (_scene6 == binding.value) return;
                _scene6 = binding.value;
                Threading.ExecuteAction(new Action(binding.SetScene6Value), this);
            }
        }

        public Byte Scene7
        {
            get
            {
                ThrowIfDisposed();
                return (Byte)nudScene7.Value;
            }
            set
            {
                Scene7Binding binding = new Scene7Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                // Compares against the cache, so changes made directly on nudScene7 are not seen
                // here.
                if (_scene7 == binding.value) return;
                _scene7 = binding.value;
                Threading.ExecuteAction(new Action(binding.SetScene7Value), this);
            }
        }

        public Byte Scene8
        {
            get
            {
                ThrowIfDisposed();
                return (Byte)nudScene8.Value;
            }
            set
            {
                Scene8Binding binding = new Scene8Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                if (_scene8 == binding.value) return;
                _scene8 = binding.value;
                // Only a value that differs from _scene8 reaches this call.
                Threading.ExecuteAction(new Action(binding.SetScene8Value), this);
            }
        }

        public Byte Scene9
        {
            get
            {
                ThrowIfDisposed();
                // Values outside 0 to 255 throw OverflowException here.
                return (Byte)nudScene9.Value;
            }
            set
            {
                Scene9Binding binding = new Scene9Binding();
                binding.Owner = this;
                binding.value = value;
                ThrowIfDisposed();
                if (_scene9 == binding.value) return;
                _scene9 = binding.value;
                // The last property follows the same check, cache and hand-off order as Scene0.
                Threading.ExecuteAction(new Action(binding.SetScene9Value), this);
            }
        }

    }
}
