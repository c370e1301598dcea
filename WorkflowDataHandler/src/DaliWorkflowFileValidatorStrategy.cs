/*
 * Checks a workflow configuration's flags for combinations that conflict, recording the outcome on
 * the configuration itself through IsValid and ErrorMessage instead of returning it. Three
 * independent rules run in sequence.
 */
namespace WorkflowDataHandler
{
    public class DaliWorkflowFileValidatorStrategy : IWorkflowFileValidator
    {
        public void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration)
        {
            // Starts as valid with no message. Each failing rule overwrites both fields, so only
            // the last failing rule's message survives; for example, multiple devices with
            // always-identify, plus commission-all with factory-new, reports the factory-new
            // conflict.
            workflowConfiguration.IsValid = true;
            workflowConfiguration.ErrorMessage = string.Empty;

            // Verify with multiple devices is rejected only when CommissionAll is off.
            if (!workflowConfiguration.CommissionAll)
            {
                if (workflowConfiguration.MultipleDeviceConfiguring)
                {
                    if (workflowConfiguration.WriteAndVerify)
                    {
                        workflowConfiguration.IsValid = false;
                        workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(
                            global::Languages.Resources.WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithVerifyWithoutCommissionAll);
                    }
                }
            }

            if (workflowConfiguration.MultipleDeviceConfiguring && workflowConfiguration.IdentifyAlways)
            {
                workflowConfiguration.IsValid = false;
                workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(
                    global::Languages.Resources.WorkflowStrings.WorkflowFileValidator_MultipleDevicesConflictsWithSingleIdentify);
            }

            if (workflowConfiguration.CommissionAll)
            {
                if (workflowConfiguration.DaliFactoryNew)
                {
                    workflowConfiguration.IsValid = false;
                    workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(
                        global::Languages.Resources.WorkflowStrings.WorkflowFileValidator_CommissionAllConflictsWithDaliFactoryNew);
                }
            }
        }

        /// <summary>
        /// The protocol-level check adds nothing beyond the flag rules.
        /// </summary>
        public void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration)
        {
            ValidateWorkflowFile(workflowConfiguration);
        }
    }
}
