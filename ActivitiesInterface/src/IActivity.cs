using System;

namespace ActivitiesInterface
{
	/// <summary>
	/// A step the executor runs; it reports its outcome only through Done.
	/// </summary>
	public interface IActivity
	{
		string Name { get; }

		void Run();
		void Terminate();

		event EventHandler<StateEventArgs> Done;
		event EventHandler<LoggableEventArgs> LoggableEvent;
	}
}
