using System;

namespace ActivitiesInterface
{
	/// <summary>
	/// Storage shared between the workflow and its activities; each activity's own content
	/// interface extends it.
	/// </summary>
	public interface IActivityContent
	{
		/// <summary>
		/// The user's latest choice; Unknown while none has been made.
		/// </summary>
		UserAction UserAction { get; set; }

		/// <summary>
		/// Set once an activity ends with Skip, Cancel, Failure or Terminated.
		/// </summary>
		bool EarlierActivityFailed { get; set; }

		/// <summary>
		/// Raised whenever the storage changes, for example when the user makes a choice.
		/// </summary>
		event EventHandler StorageChangedEvent;
	}
}
