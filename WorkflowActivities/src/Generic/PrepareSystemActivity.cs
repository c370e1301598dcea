using System.IO;
using ActivitiesInterface;
using DatabaseHandler;
using WorkflowActivities.Storage;

namespace WorkflowActivities.Generic
{
	/// <summary>
	/// First step of a workflow: checks, as the program does at start, that the conversion
	/// algorithm policy holds and that both databases can be opened. Either check failing ends the
	/// step unsuccessfully.
	/// </summary>
	public class PrepareSystemActivity : ActivitiesInterface.Activity
	{
		public PrepareSystemActivity(WorkflowStorage workflowStorage, bool waitForUserInput)
			: base(workflowStorage, waitForUserInput)
		{
		}

		public override string Name
		{
			get { return "PrepareSystem"; }
		}

		protected override void ResetActivity()
		{
		}

		protected override void RunActivity()
		{
			if (!ConversionWrapper.ConversionWrapper.ValidateAlgorithmPolicy())
			{
				InvokeLoggableEvent("The conversion algorithm policy is not valid.", LoggableEventArgs.Levels.Error);
				FinishAsUnsuccessful();
				return;
			}

			try
			{
				SqliteDatabaseHandler.Instance.ValidateDatabaseConnection();
				MemoryBanksDatabaseHandler.Instance.ValidateDatabaseConnection();
			}
			catch (FileNotFoundException fileNotFoundException)
			{
				InvokeLoggableEvent(fileNotFoundException.Message, LoggableEventArgs.Levels.Error);
				FinishAsUnsuccessful();
				return;
			}

			InvokeDone(new SuccessPurpose());
		}
	}
}
