using System;

internal class ClockOverride : IDisposable
{
	/// <summary>
	/// Per thread, so an injected time affects only the thread that called Inject and leaves other
	/// threads on the system clock.
	/// </summary>
	[ThreadStatic]
	private static DateTime? _injectedDateTime;

    /// <summary>
    /// Gets the current date.
    /// </summary>
    public static DateTime Now => _injectedDateTime.HasValue ? _injectedDateTime.GetValueOrDefault() : DateTime.Now;

	/// <summary>
	/// Injects the given date time and returns a disposable instance that restores the system clock.
	/// </summary>
	/// <param name="actualDateTime">The actual date time.</param>
	/// <returns></returns>
	public static IDisposable Inject(DateTime actualDateTime)
	{
		// A second Inject on the same thread replaces the first, and disposing either instance
		// restores the system clock.
		_injectedDateTime = new DateTime?(actualDateTime);
		return new ClockOverride();
	}

    public void Dispose()
    {
        Reset();
    }

    private static void Reset()
    {
        _injectedDateTime = null;
    }

    private ClockOverride() { }
}
