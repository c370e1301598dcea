/*
 * The control offers five change notifications: fade time, fade rate, extended fade time base,
 * extended fade time multiplier and operating mode. Each one has its own delegate field.
 * Subscribing and unsubscribing go through explicit accessors that update that field without a
 * lock. Each accessor reads the current delegate, builds a new combined or reduced one, and stores
 * it with Interlocked.CompareExchange only if the field still holds what was read. If the field
 * has changed, it retries. Delegates are immutable, so any reader of a field sees the whole old
 * list or the whole new list, never a partial one.
 */
namespace LordeMex.Features
{
  using System;
  using System.Collections.Generic;
  using System.Threading;

  /// <summary>
  /// Zentevik DALI1.02 Wizard control.
  /// </summary>
  public partial class ZentevikDali102Control : System.Windows.Forms.UserControl 
  {
      /// <summary>
      /// PropertyChanged event add Fade Time.
      /// </summary>
      public event EventHandler ChangedFadeTime
      {
          // If two threads add A and B at once to an empty event, only one CompareExchange stores
          // its result, say A. The other thread gets A back instead of null, so it loops again,
          // combines A with B and stores both.
          add
          {
              // eventHandler is the snapshot this attempt assumes. eventHandler2 is what the field
              // actually held.
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.fadeTimeHandler;
              do
              {
                  eventHandler = eventHandler2;
                  // Combine with a null snapshot returns just value. Combine creates a new
                  // delegate and leaves the snapshot unchanged, so a failed attempt throws away
                  // nothing that is shared.
                  EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                  // The swap writes value2 only while the field still equals the snapshot, and it
                  // returns the field's prior contents either way. The loop ends once those
                  // contents match the snapshot, which means the write happened.
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.fadeTimeHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }

          // Removal uses the same retry loop, so it cannot lose a handler that another thread adds
          // at the same time.
          remove
          {
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.fadeTimeHandler;
              do
              {
                  eventHandler = eventHandler2;
                  // Remove drops the last occurrence of value. If value was never added, the
                  // result equals the snapshot. If value was the only handler, the result is null.
                  EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.fadeTimeHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }
      }

      /// <summary>
      /// PropertyChanged event add Fade Rate.
      /// </summary>
      public event EventHandler ChangedFadeRate
      {
          // The fade rate event has its own field, so its subscriber list is separate from the
          // fade time list.
          add
          {
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.fadeRateHandler;
              do
              {
                  eventHandler = eventHandler2;
                  EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.fadeRateHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }

          // Unsubscribing from fade rate follows the same read, reduce and swap steps as the fade
          // time remove.
          remove
          {
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.fadeRateHandler;
              do
              {
                  eventHandler = eventHandler2;
                  EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.fadeRateHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }
      }

      /// <summary>
      /// PropertyChanged event add Extended Fade Time Base.
      /// </summary>
      public event EventHandler ChangedExtendedFadeTimeBase
      {
          // The extended fade time base event follows the same lock-free add loop on its own
          // field.
          add
          {
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.extendedFadeTimeBaseHandler;
              do
              {
                  eventHandler = eventHandler2;
                  EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.extendedFadeTimeBaseHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }

          // The remove loop here matches the others, and an unknown handler leaves the list
          // unchanged.
          remove
          {
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.extendedFadeTimeBaseHandler;
              do
              {
                  eventHandler = eventHandler2;
                  EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.extendedFadeTimeBaseHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }
      }

      /// <summary>
      /// PropertyChanged event add Extended Fade Time Multiplier.
      /// </summary>
      public event EventHandler ChangedExtendedFadeTimeMultiplier
      {
          // The extended fade time multiplier event is kept apart from the base event, so each can
          // be subscribed to on its own.
          add
          {
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.extendedFadeTimeMultiplierHandler;
              do
              {
                  eventHandler = eventHandler2;
                  EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.extendedFadeTimeMultiplierHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }

          remove
          {
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.extendedFadeTimeMultiplierHandler;
              do
              {
                  eventHandler = eventHandler2;
                  EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.extendedFadeTimeMultiplierHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }
      }

      /// <summary>
      /// PropertyChanged event add Operating Mode.
      /// </summary>
      public event EventHandler ChangedOperatingMode
      {
          // The operating mode event uses the same compare-and-retry subscription as the fade
          // events.
          add
          {
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.operatingModeHandler;
              do
              {
                  eventHandler = eventHandler2;
                  EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.operatingModeHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }

          remove
          {
              EventHandler eventHandler;
              EventHandler eventHandler2 = this.operatingModeHandler;
              do
              {
                  eventHandler = eventHandler2;
                  EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                  // A failed swap returns the newer list, and that list becomes the next snapshot
                  // for the retry.
                  eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref this.operatingModeHandler, value2, eventHandler);
              }
              while (eventHandler2 != eventHandler);
          }
      }
  }
}
