/*
 * Holds the settings a workflow file parser produces and fixes the order of a parse:
 * ParseWorkflowFile resets every property to false or empty, then calls the subclass's Parse. A
 * key missing from the file therefore keeps its default rather than a value from an earlier parse.
 */
using System;
using CommLayerInterface;
using Languages;

namespace WorkflowDataHandler
{
	public abstract class WorkflowFileParserBase
	{
		public Boolean WriteAndVerify { get; protected set; }
		public Boolean IdentifyAlways { get; protected set; }
		public Boolean MultipleDeviceConfiguring { get; protected set; }
		public Boolean CommissionAll { get; protected set; }
		public Boolean CheckDeviceModel { get; protected set; }
		public Boolean DaliFactoryNew { get; protected set; }
		public String EcoFactoryLinkOutputLocation { get; protected set; }
		public Boolean EcoFactoryLinkEnabled { get; protected set; }
		public Boolean CheckDevicePresent { get; protected set; }
		/// <summary>
		/// These four have public setters, so code outside the parser hierarchy can set them; the
		/// rest are set only by subclasses.
		/// </summary>
		public Boolean AllMandatoryFieldsProvided { get; set; }
		public Boolean LabelDataPrinterEnable { get; set; }
		public String LabelDataPrinter { get; set; }
		public String LabelDataLabel { get; set; }
		public Boolean CheckDeviceNameOnly { get; protected set; }
		public Boolean NoCheckDeviceNameAnd12NC { get; protected set; }

		/// <summary>
		/// Each call starts from the defaults, so one instance can be reused for several files.
		/// </summary>
		public void ParseWorkflowFile(String fileLocation,CommType commType)
		{
			DefaultState();
			Parse(fileLocation,commType);
		}

		private void DefaultState()
		{
			AllMandatoryFieldsProvided = false;
			LabelDataPrinterEnable = false;
			LabelDataPrinter = String.Empty;
			LabelDataLabel = String.Empty;
			IdentifyAlways = false;
			CommissionAll = false;
			EcoFactoryLinkEnabled = false;
			DaliFactoryNew = false;
			MultipleDeviceConfiguring = false;
			CheckDeviceNameOnly = false;
			WriteAndVerify = false;
			NoCheckDeviceNameAnd12NC = false;
			EcoFactoryLinkOutputLocation = String.Empty;
			CheckDeviceModel = false;
			CheckDevicePresent = false;
		}

		protected abstract void Parse(String fileLocation, CommType commType);
	}
}
