/*
 * Exposes five change notifications on the tunable-white control, each through explicit add and
 * remove accessors that route to two shared helpers. The helpers update a handler field by
 * reference with a compare-and-swap retry loop, so concurrent subscribes or unsubscribes on
 * different threads do not overwrite each other's change.
 */
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikTunableWhiteControl : UserControl
    {
        public event System.EventHandler ChangedCoolRatedLumen
        {
            add { AddHandler(ref coolRatedLumenChanged, value); }
            remove { RemoveHandler(ref coolRatedLumenChanged, value); }
        }

        public event System.EventHandler ChangedWarmRatedLumen
        {
            add { AddHandler(ref warmRatedLumenChanged, value); }
            remove { RemoveHandler(ref warmRatedLumenChanged, value); }
        }

        public event System.EventHandler ChangedLightOutputOverTcRange
        {
            add { AddHandler(ref lightOutputOverTcRangeChanged, value); }
            remove { RemoveHandler(ref lightOutputOverTcRangeChanged, value); }
        }

        public event System.EventHandler ChangedCoolLedLm
        {
            add { AddHandler(ref coolLedLmChanged, value); }
            remove { RemoveHandler(ref coolLedLmChanged, value); }
        }

        public event System.EventHandler ChangedWarmLedLm
        {
            add { AddHandler(ref warmLedLmChanged, value); }
            remove { RemoveHandler(ref warmLedLmChanged, value); }
        }

        private static void AddHandler(ref System.EventHandler field, System.EventHandler value)
        {
            System.EventHandler current = field;
            System.EventHandler original;
            do
            {
                original = current;
                System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(original, value);
                // CompareExchange writes combined only if field still holds original, and returns
                // what it found; if another thread changed field meanwhile, current differs from
                // original and the loop retries on the newer list.
                current = Interlocked.CompareExchange(ref field, combined, original);
            }
            while (current != original);
        }

        private static void RemoveHandler(ref System.EventHandler field, System.EventHandler value)
        {
            System.EventHandler current = field;
            System.EventHandler original;
            do
            {
                original = current;
                // Delegate.Remove drops the last matching occurrence of value and yields null when
                // it was the only handler; if value is absent, reduced equals original and the
                // exchange rewrites the same list.
                System.EventHandler reduced = (System.EventHandler)System.Delegate.Remove(original, value);
                current = Interlocked.CompareExchange(ref field, reduced, original);
            }
            while (current != original);
        }
    }
}
