/*
 * Declares five change events on the control, each backed by a private delegate field: four plain
 * EventHandler events and the Scenes3 one typed with PropertyEventArgs. Attaching and detaching a
 * handler goes through the same compare-and-swap retry loop instead of a lock. A subscription made
 * on another thread at the same moment is therefore merged in rather than overwritten. The five
 * accessor pairs differ only in the field they update.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Resources;
using System.Windows.Forms;
using System.Windows;

using Languages;

#endregion


namespace LordeMex.Features
{
  public partial class ZentevikDali102MC4Control : UserControl
  {
  #region Public C# Interface

    /// <summary>
    /// Triggered if the value of the public property ExtendedFadeTimeBase3 has changed.
    /// </summary>
    public event EventHandler ChangedExtendedFadeTimeBase3
    {
      // Builds a new combined delegate and publishes it only if no other thread replaced the field
      // in the meantime.
      add
      {
        // A snapshot of the current list. Delegates are immutable, so combining yields a new
        // instance and leaves this one untouched.
        EventHandler handler = _changedExtendedFadeTimeBase3;
        EventHandler comparand;
        do
        {
          comparand = handler;
          // With a null comparand, Combine returns the new handler itself. Adding null returns the
          // comparand unchanged.
          EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
          // CompareExchange writes value2 only while the field still equals comparand, and it
          // returns what the field held. For example, if this thread read A and built A+B while
          // another stored A+C, the return is A+C, not A. The loop then retries and produces
          // A+C+B.
          handler = Interlocked.CompareExchange(ref _changedExtendedFadeTimeBase3, value2, comparand);
        }
        while (handler != comparand);
      }
      // Mirrors add. A handler that is not subscribed leaves the list as it was, so the exchange
      // stores the same value and the loop exits after one pass.
      remove
      {
        EventHandler handler = _changedExtendedFadeTimeBase3;
        EventHandler comparand;
        do
        {
          comparand = handler;
          // Remove drops the last occurrence of the handler. Removing the only subscriber yields
          // null, which clears the field.
          EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
          handler = Interlocked.CompareExchange(ref _changedExtendedFadeTimeBase3, value2, comparand);
        }
        while (handler != comparand);
      }
    }

    /// <summary>
    /// Triggered if the value of the public property ExtendedFadeTimeMultiplier3 has changed.
    /// </summary>
    public event EventHandler ChangedExtendedFadeTimeMultiplier3
    {
      // Same retry scheme as above, applied to the ExtendedFadeTimeMultiplier3 field.
      add
      {
        EventHandler handler = _changedExtendedFadeTimeMultiplier3;
        EventHandler comparand;
        do
        {
          comparand = handler;
          EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
          handler = Interlocked.CompareExchange(ref _changedExtendedFadeTimeMultiplier3, value2, comparand);
        }
        while (handler != comparand);
      }
      remove
      {
        EventHandler handler = _changedExtendedFadeTimeMultiplier3;
        EventHandler comparand;
        do
        {
          comparand = handler;
          EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
          handler = Interlocked.CompareExchange(ref _changedExtendedFadeTimeMultiplier3, value2, comparand);
        }
        while (handler != comparand);
      }
    }

    /// <summary>
    /// Triggered if the value of the public property OperatingMode3 has changed.
    /// </summary>
    public event EventHandler ChangedOperatingMode3
    {
      // Same retry scheme, applied to the OperatingMode3 field.
      add
      {
        EventHandler handler = _changedOperatingMode3;
        EventHandler comparand;
        do
        {
          comparand = handler;
          EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
          handler = Interlocked.CompareExchange(ref _changedOperatingMode3, value2, comparand);
        }
        while (handler != comparand);
      }
      remove
      {
        EventHandler handler = _changedOperatingMode3;
        EventHandler comparand;
        do
        {
          comparand = handler;
          EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
          handler = Interlocked.CompareExchange(ref _changedOperatingMode3, value2, comparand);
        }
        while (handler != comparand);
      }
    }

    /// <summary>
    /// Triggered if the value of the public property ShortAddress3 has changed.
    /// </summary>
    public event EventHandler ChangedShortAddress3
    {
      // Same retry scheme, applied to the ShortAddress3 field.
      add
      {
        EventHandler handler = _changedShortAddress3;
        EventHandler comparand;
        do
        {
          comparand = handler;
          EventHandler value2 = (EventHandler)Delegate.Combine(comparand, value);
          handler = Interlocked.CompareExchange(ref _changedShortAddress3, value2, comparand);
        }
        while (handler != comparand);
      }
      remove
      {
        EventHandler handler = _changedShortAddress3;
        EventHandler comparand;
        do
        {
          comparand = handler;
          EventHandler value2 = (EventHandler)Delegate.Remove(comparand, value);
          handler = Interlocked.CompareExchange(ref _changedShortAddress3, value2, comparand);
        }
        while (handler != comparand);
      }
    }

    /// <summary>
    /// Triggered if the value of the public property Scenes3 has changed.
    /// </summary>
    public event EventHandler<PropertyEventArgs> ChangedScenes3
    {
      // Same loop as the others, but with the generic delegate type, so the casts and the
      // CompareExchange overload use EventHandler<PropertyEventArgs>.
      add
      {
        EventHandler<PropertyEventArgs> handler = _changedScenes3;
        EventHandler<PropertyEventArgs> comparand;
        do
        {
          comparand = handler;
          EventHandler<PropertyEventArgs> value2 = (EventHandler<PropertyEventArgs>)Delegate.Combine(comparand, value);
          handler = Interlocked.CompareExchange(ref _changedScenes3, value2, comparand);
        }
        while (handler != comparand);
      }
      // Unsubscribes from Scenes3 using the same compare-and-swap retry.
      remove
      {
        EventHandler<PropertyEventArgs> handler = _changedScenes3;
        EventHandler<PropertyEventArgs> comparand;
        do
        {
          comparand = handler;
          EventHandler<PropertyEventArgs> value2 = (EventHandler<PropertyEventArgs>)Delegate.Remove(comparand, value);
          handler = Interlocked.CompareExchange(ref _changedScenes3, value2, comparand);
        }
        while (handler != comparand);
      }
    }
  #endregion //Public C# interface
    
  #region Events Fields
    /// <summary>
    /// Invocation lists for the events above. These fields are written only through CompareExchange
    /// in the accessors, and each is null while it has no subscribers.
    /// </summary>
    private EventHandler _changedExtendedFadeTimeBase3;
    private EventHandler _changedExtendedFadeTimeMultiplier3;
    private EventHandler _changedOperatingMode3;
    private EventHandler _changedShortAddress3;
    /// <summary>
    /// Backing field for ChangedScenes3. It is typed to match that event, so its handlers receive
    /// PropertyEventArgs instead of EventArgs.
    /// </summary>
    private EventHandler<PropertyEventArgs> _changedScenes3;
  #endregion // Events Fields
  }
  
}
