using System;
using ActivitiesInterface;

namespace WorkflowActivities.Storage
{
	/// <summary>
	/// The content all activities of a workflow share: the user's choice, whether an earlier
	/// activity failed, and the workflow's settings.
	/// </summary>
	public class WorkflowStorage : IActivityContent
	{
		private UserAction _userAction;

		/// <summary>
		/// Setting it raises StorageChangedEvent, which wakes an activity waiting for the user.
		/// </summary>
		public UserAction UserAction
		{
			get { return _userAction; }
			set
			{
				_userAction = value;
				OnStorageChanged();
			}
		}

		public bool EarlierActivityFailed { get; set; }

		/// <summary>
		/// Culture name the workflow's activities run in; null or empty means the invariant culture.
		/// </summary>
		public string SelectedLanguage { get; set; }

		public event EventHandler StorageChangedEvent;

		protected void OnStorageChanged()
		{
			EventHandler handler = StorageChangedEvent;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
