/*
 * Declares five public change-notification events on the control, each with explicit add and
 * remove accessors that update a private delegate field without taking a lock. Every accessor
 * reads the field, builds a new combined or reduced delegate, and publishes it with
 * Interlocked.CompareExchange, retrying until no other thread has replaced the field in between.
 * Three events use plain EventHandler, while ChangedScenes and ChangedGearGroups pass
 * PropertyEventArgs.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace LordeMex.Features
{
  public partial class ZentevikDali102DCControl : UserControl
  {
    public event EventHandler ChangedExtendedFadeTimeMultiplier
    {
      add
      {
        // Delegates are immutable, so this snapshot stays valid while Combine builds a new
        // instance instead of altering a list another thread may be invoking.
        EventHandler current = _changedExtendedFadeTimeMultiplier;
        EventHandler previous;
        do
        {
          previous = current;
          EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
          // The write happens only if the field still equals previous, and the value actually
          // found is returned. If another thread subscribed in between, current differs and the
          // loop retries on top of that newer list, so neither subscription is lost.
          current = Interlocked.CompareExchange(ref _changedExtendedFadeTimeMultiplier, combined, previous);
        }
        while (current != previous);
      }
      remove
      {
        EventHandler current = _changedExtendedFadeTimeMultiplier;
        EventHandler previous;
        do
        {
          previous = current;
          // Remove drops the last occurrence of value. If value was never added, the list comes
          // back unchanged. Removing the only handler yields null, which returns the event to
          // having no subscribers.
          EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
          current = Interlocked.CompareExchange(ref _changedExtendedFadeTimeMultiplier, reduced, previous);
        }
        while (current != previous);
      }
    }

    /// <summary>
    /// Uses the same compare-and-swap retry pattern on the operating-mode field.
    /// </summary>
    public event EventHandler ChangedOperatingMode
    {
      add
      {
        EventHandler current = _changedOperatingMode;
        EventHandler previous;
        do
        {
          previous = current;
          EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
          current = Interlocked.CompareExchange(ref _changedOperatingMode, combined, previous);
        }
        while (current != previous);
      }
      remove
      {
        EventHandler current = _changedOperatingMode;
        EventHandler previous;
        do
        {
          previous = current;
          EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
          current = Interlocked.CompareExchange(ref _changedOperatingMode, reduced, previous);
        }
        while (current != previous);
      }
    }

    /// <summary>
    /// Uses the same pattern, so concurrent subscribe and unsubscribe calls on the short-address
    /// event stay consistent.
    /// </summary>
    public event EventHandler ChangedShortAddress
    {
      add
      {
        EventHandler current = _changedShortAddress;
        EventHandler previous;
        do
        {
          previous = current;
          EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
          current = Interlocked.CompareExchange(ref _changedShortAddress, combined, previous);
        }
        while (current != previous);
      }
      remove
      {
        EventHandler current = _changedShortAddress;
        EventHandler previous;
        do
        {
          previous = current;
          EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
          current = Interlocked.CompareExchange(ref _changedShortAddress, reduced, previous);
        }
        while (current != previous);
      }
    }

    public event EventHandler<PropertyEventArgs> ChangedScenes
    {
      add
      {
        EventHandler<PropertyEventArgs> current = _changedScenes;
        EventHandler<PropertyEventArgs> previous;
        do
        {
          previous = current;
          // The cast is needed because Delegate.Combine returns the base Delegate type. A null
          // previous simply yields value as the new list.
          EventHandler<PropertyEventArgs> combined = (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value);
          current = Interlocked.CompareExchange(ref _changedScenes, combined, previous);
        }
        while (current != previous);
      }
      remove
      {
        EventHandler<PropertyEventArgs> current = _changedScenes;
        EventHandler<PropertyEventArgs> previous;
        do
        {
          previous = current;
          EventHandler<PropertyEventArgs> reduced = (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value);
          current = Interlocked.CompareExchange(ref _changedScenes, reduced, previous);
        }
        while (current != previous);
      }
    }

    /// <summary>
    /// Uses the same pattern on the gear-group field with the PropertyEventArgs handler type.
    /// </summary>
    public event EventHandler<PropertyEventArgs> ChangedGearGroups
    {
      add
      {
        EventHandler<PropertyEventArgs> current = _changedGearGroups;
        EventHandler<PropertyEventArgs> previous;
        do
        {
          previous = current;
          EventHandler<PropertyEventArgs> combined = (EventHandler<PropertyEventArgs>)Delegate.Combine(previous, value);
          current = Interlocked.CompareExchange(ref _changedGearGroups, combined, previous);
        }
        while (current != previous);
      }
      remove
      {
        EventHandler<PropertyEventArgs> current = _changedGearGroups;
        EventHandler<PropertyEventArgs> previous;
        do
        {
          previous = current;
          EventHandler<PropertyEventArgs> reduced = (EventHandler<PropertyEventArgs>)Delegate.Remove(previous, value);
          // With duplicate subscriptions, each remove call takes out only one copy, so the handler
          // keeps firing until every copy is removed.
          current = Interlocked.CompareExchange(ref _changedGearGroups, reduced, previous);
        }
        while (current != previous);
      }
    }
  }
}
