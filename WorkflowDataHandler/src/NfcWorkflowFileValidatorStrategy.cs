/*
 * Handles workflow configurations for the NFC strategy. Plain validation accepts everything. The
 * protocol check requires the output folder to exist when EcoFactoryLink is enabled, then forces a
 * fixed set of flags.
 */
using System.IO;
using Languages;

namespace WorkflowDataHandler
{
    public class NfcWorkflowFileValidatorStrategy : IWorkflowFileValidator
    {

        public void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration)
        {
            workflowConfiguration.IsValid = true;
            workflowConfiguration.ErrorMessage = string.Empty;
        }

        public void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration)
        {
            ValidateWorkflowFile(workflowConfiguration);

            if (workflowConfiguration.EcoFactoryLinkEnabled)
            {
                // The error text is formatted with the missing path filling its placeholder.
                if (!Directory.Exists(workflowConfiguration.EcoFactoryLinkOutputLocation))
                {
                    workflowConfiguration.IsValid = false;
                    workflowConfiguration.ErrorMessage = string.Format(Languages.Languages.PrefixWithErrorNumber(
                        global::Languages.Resources.WorkflowStrings.WorkflowFileValidator_EcoFactoryLinkPathDoesNotExist), workflowConfiguration.EcoFactoryLinkOutputLocation);
                }
            }

            // These flags are overwritten whether or not the check above failed, so any values
            // read from the workflow file are replaced here.
            workflowConfiguration.WriteAndVerify = true;
            workflowConfiguration.IdentifyAlways = true;
            workflowConfiguration.MultipleDeviceConfiguring = false;
            workflowConfiguration.CommissionAll = false;
            workflowConfiguration.DaliFactoryNew = false;
            workflowConfiguration.CheckDevicePresent = false;
        }
    }
}
