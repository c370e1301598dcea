using System.Linq;
using CommLayerInterface;

namespace WorkflowDataHandler
{
	public partial class WorkflowFileParser
	{
		/// <summary>
		/// Sets AllMandatoryFieldsProvided: true when every key the protocol needs is in the file.
		/// The output location, the device presence check and the file version may be missing;
		/// the DALI keys are needed only for DALI.
		/// </summary>
		private void ValidateMandatoryFields(CommType commType)
		{
			var mandatoryFields = commType == CommType.Dali
				? new[] { VERIFY, IDENTIFY_ALWAYS, MULTIPLE_DEVICE_CONFIGURING, COMMISSION_ALL, DALI_FACTORY_NEW, CHECK_DEVICE_MODEL }
				: new[] { CHECK_DEVICE_MODEL };

			AllMandatoryFieldsProvided = mandatoryFields.All(field => _settings.ContainsKey(field));
		}
	}
}
