/*
 * Rejects every configuration it is given, setting IsValid to false with the invalid-protocol
 * message.
 */
namespace WorkflowDataHandler
{
    public class NullWorkflowFileValidatorStrategy : IWorkflowFileValidator
    {
        public void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration)
        {
            workflowConfiguration.IsValid = false;
            workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(
                Languages.Resources.WorkflowStrings.WorkflowFileValidator_InvalidProtocolProvided);
        }

        /// <summary>
        /// Writes the same result the call above already set, so the outcome matches
        /// ValidateWorkflowFile.
        /// </summary>
        public void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration)
        {
            ValidateWorkflowFile(workflowConfiguration);

            workflowConfiguration.IsValid = false;
            workflowConfiguration.ErrorMessage = Languages.Languages.PrefixWithErrorNumber(
                global::Languages.Resources.WorkflowStrings.WorkflowFileValidator_InvalidProtocolProvided);
        }
    }
}
