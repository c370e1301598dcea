namespace WorkflowDataHandler
{
    /// <summary>
    /// Configuration for current workflow. Parameters that changes behaviour of some commands.
    /// </summary>
    public class WorkflowConfiguration
    {
        /// <summary>
        /// WriteDIDatasetToConfiguredDevice does not allow GTIN mismatch In case user copy paste profile or control gear tile data.
        /// If user creates new Gear Tile Dataset, setting this parameter to true removes the restriction and allow writing with different GTIN.
        /// </summary>
        public bool IdentifyAlways { get; set; }

        /// <summary>
        /// True if dialog with settings is used form multi device configuration.
        /// </summary>
        public bool MultipleDeviceConfiguring { get; set; }

        /// <summary>
        /// If true WriteDeviceConfiguration command will check current written value for error.
        /// </summary>
        public bool WriteAndVerify { get; set; }

        /// <summary>
        /// True if we valid all inputs before invoking PreWrite steps
        /// </summary>
        public bool IsValid { get; set; }
        /// <summary>
        /// True if all mandatory and optional fields in the active display are provided
        /// </summary>
        public bool AllMandatoryFieldsProvided { get; set; }
        /// <summary>
        /// Error message box when mandatory fields are missing or validations fail
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// if warning is provided or not in any of the fields
        /// </summary>
        public bool IgnoreWarnings { get; set; }

        // A03 -- Commission All user input
        public bool CommissionAll { get; set; }

        /// <summary>
        /// Set by callers of the workflow; nothing in this class reads it.
        /// </summary>
        public bool CheckDeviceModel { get; set; }

        public bool DaliFactoryNew { get; set; }

        /// <summary>
        /// Directory to generate output files
        /// </summary>
        public string EcoFactoryLinkOutputLocation { get; set; }

        /// <summary>
        /// Control for sending asset data to eco factory link
        /// </summary>
        public bool EcoFactoryLinkEnabled { get; set; }
        /// <summary>
        /// Controls whether check device applies or not
        /// </summary>
        public bool CheckDevicePresent { get; set; }
        /// <summary>
        /// true, if command copy device is configured for name only check - with no further searching for 12NC & GTIN
        /// </summary>
        public bool CheckDeviceNameOnly { get; set; }

        /// <summary>
        /// Lives next to CheckDeviceNameOnly, which is documented above as a name-only check with
        /// no search for 12NC and GTIN.
        /// </summary>
        public bool NoCheckDeviceNameAnd12NC { get; set; }
    }
}
