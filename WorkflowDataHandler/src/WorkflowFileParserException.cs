/*
 * Wraps workflow file read failures, keeping the cause as the inner exception.
 */
using System;

namespace WorkflowDataHandler
{
	public class WorkflowFileParserException: Exception
	{
		public WorkflowFileParserException(string message, Exception innerException):base(message,innerException)
		{}
	}
}
