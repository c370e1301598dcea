namespace WorkflowDataHandler
{
    /// <summary>
    /// Checks a <see cref="WorkflowConfiguration"/> and records the outcome in its IsValid and
    /// ErrorMessage properties.
    /// </summary>
    public interface IWorkflowFileValidator
    {
        void ValidateWorkflowFile(WorkflowConfiguration workflowConfiguration);

        void ValidateWorkflowFileForProtocol(WorkflowConfiguration workflowConfiguration);
    }
}
