/*
 * Reads a key=value settings file line by line into a dictionary, then turns each known key into a
 * property on the base class. ParseFile passes each line to HandleLine, which lowercases and trims
 * it, skips blanks and '#' comments, and stores the pair. Validate then applies the known keys one
 * at a time, removing each from _settings, and CheckRemainingParameters throws for any key left
 * over. A file may therefore hold only the recognised keys, each at most once. Malformed lines and
 * bad values surface as ArgumentException, while file access errors are wrapped in
 * WorkflowFileParserException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CommLayerInterface;
using Languages;
using Languages.Resources;

namespace WorkflowDataHandler
{
	/// <summary>
	/// Parses the workflow files.
	/// </summary>
	public partial class WorkflowFileParser : WorkflowFileParserBase
	{
		#region Boolean strings

		private const String VERIFY = "daliverify";
		private const String IDENTIFY_ALWAYS = "daliidentifyalways";
		private const String MULTIPLE_DEVICE_CONFIGURING = "dalimultidevice";
		private const String COMMISSION_ALL = "dalicommissionall";
		private const String CHECK_DEVICE_MODEL = "checkdevicemodel";
		private const String DALI_FACTORY_NEW = "dalifactorynew";
		private const String ECO_FACTORYLINK_OUTPUT_LOCATION = "ecofactorylinkoutputlocation";
		private const String CHECK_DEVICE_PRESENT = "dalicheckdevicepresent";
		/// <summary>
		/// TRUE and FALSE are the only accepted boolean values; NAME_ONLY is a third value accepted
		/// only for checkdevicemodel.
		/// </summary>
		private const String TRUE = "true";
		private const String FALSE = "false";
		private const String NAME_ONLY = "nameonly";
		private const String VERSION = "fileversion";

		#endregion

		private const char LINE_DIVIDER = '=';
		private const char COMMENT = '#';

		/// <summary>
		/// Holds the pairs read from the file until Validate consumes them; a repeated key fails
		/// because Dictionary.Add throws on a duplicate.
		/// </summary>
		private readonly Dictionary<String, String> _settings = new Dictionary<string, string>();

		/// <summary>
		/// A null or empty location parses nothing, leaving the defaults set by ParseWorkflowFile.
		/// Mandatory fields are checked before Validate, because Validate removes keys from
		/// _settings as it applies them.
		/// </summary>
		protected override void Parse(string fileLocation, CommType commType)
		{
			if (!String.IsNullOrEmpty(fileLocation))
			{
				ParseFile(fileLocation);
				ValidateMandatoryFields(commType);
				Validate();
			}
		}

		private void ParseFile(String fileLocation)
		{
			StreamReader sr = null;
			try
			{
				sr = new StreamReader(fileLocation);
				string line;

				// An ArgumentException thrown by HandleLine is not caught below, so a malformed
				// line escapes unwrapped.
				while ((line = sr.ReadLine()) != null)
				{
					HandleLine(line);
				}
			}
			catch (FileNotFoundException fileNotFoundException)
			{
				// FileNotFoundException and DirectoryNotFoundException derive from IOException, so
				// they are caught first to get their own messages; the IOException handler takes
				// any other read failure.
				throw new WorkflowFileParserException(
					string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowFileParser_WorkflowFileNotFound), fileLocation), fileNotFoundException);
			}
			catch (DirectoryNotFoundException directoryNotFoundException)
			{
				throw new WorkflowFileParserException(
					string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowFileParser_WorkflowFilePathNotFound), fileLocation), directoryNotFoundException);
			}
			catch (IOException ioException)
			{
				throw new WorkflowFileParserException(
					string.Format(Languages.Languages.PrefixWithErrorNumber(WorkflowStrings.WorkflowCore_WorkflowFileCouldNotBeParsed), fileLocation), ioException);
			}
			finally
			{
				if (sr != null)
				{
					sr.Close();
				}
			}
		}

		private void HandleLine(String line)
		{
			// Lowercasing with the invariant culture makes keys and values case-insensitive, e.g.
			// 'DaliVerify = True' becomes key 'daliverify' and value 'true'; free-text values such
			// as the output location are lowercased too.
			String lowerCaseLine = line.ToLower(CultureInfo.InvariantCulture);

			// Leading white space is stripped, so a line starting with '#' after it is skipped
			// as a comment and a blank line becomes empty and is ignored.
			lowerCaseLine = lowerCaseLine.TrimStart();
		
			//break out if the line is empty
			if (String.IsNullOrEmpty(lowerCaseLine)) return;
			if (lowerCaseLine[0] == COMMENT) return;

			// A value containing '=' splits into more than two parts and is rejected, as is a line
			// with no '=' at all.
			var lineSplit = lowerCaseLine.Split(LINE_DIVIDER);
			if (lineSplit.Length != 2)
			{
				throw new ArgumentException(string.Format(WorkflowStrings.WorkflowFileParser_InvalidLineInFile, lowerCaseLine));
			}

			String key = lineSplit[0].Trim();
			String value = lineSplit[1].Trim();

			// A side that is empty after trimming, e.g. 'dalimultidevice =', is rejected.
			if (String.IsNullOrEmpty(key) || String.IsNullOrEmpty(value))
			{
				throw new ArgumentException(string.Format(WorkflowStrings.WorkflowFileParser_InvalidParameterInFile, lowerCaseLine));
			}

			_settings.Add(key, value);
		}

		private void Validate()
		{
			// fileversion is accepted but discarded. Each step below applies at most one key and
			// removes it, so CheckRemainingParameters must run last to see only unknown keys.
			RemoveFileVersion();
			ValidateWriteAndVerify();
			ValidateIdentifyAlways();
			ValidateMultipleDeviceConfiguring();
			ValidateCommissionAll();
			ValidateDaliFactoryNew();
			ValidateCheckDevicePresent();
			ValidateEcoFactoryLinkOutputLocation();
			ValidateCheckDeviceModel();

			CheckRemainingParameters();
		}

		private void CheckRemainingParameters()
		{
			//should have removed all the variables by now
			if (_settings.Count > 0)
			{
				//if we have any variables left then the file contains variables maybe trying to trick the user into believing they exist
				StringBuilder extraFields = new StringBuilder(String.Empty);

				// Every leftover pair is listed as key=value on its own line in the error, e.g. a
				// misspelt 'daliverfy=true'.
				foreach (KeyValuePair<string, string> kvp in _settings)
				{
					extraFields.Append(String.Format("{0}={1}{2}", kvp.Key, kvp.Value, Environment.NewLine));
				}

				throw new ArgumentException(String.Format(WorkflowStrings.WorkflowFileParser_TooManyFieldsInFile, extraFields));
			}
		}

		private void RemoveFileVersion()
		{
			if(_settings.ContainsKey(VERSION))
			{
				_settings.Remove(VERSION);
			}
		}

		private void ValidateWriteAndVerify()
		{
			if(_settings.ContainsKey(VERIFY))
			{
				WriteAndVerify = ValidateBooleanEntry(_settings[VERIFY]);
				_settings.Remove(VERIFY);
			}
		}

		private void ValidateIdentifyAlways()
		{
			//daliidentifyalways
			if(_settings.ContainsKey(IDENTIFY_ALWAYS))
			{
				IdentifyAlways = ValidateBooleanEntry(_settings[IDENTIFY_ALWAYS]);
				_settings.Remove(IDENTIFY_ALWAYS);
			}
		}

		private void ValidateMultipleDeviceConfiguring()
		{
			if(_settings.ContainsKey(MULTIPLE_DEVICE_CONFIGURING))
			{
				MultipleDeviceConfiguring = ValidateBooleanEntry(_settings[MULTIPLE_DEVICE_CONFIGURING]);
				_settings.Remove(MULTIPLE_DEVICE_CONFIGURING);
			}
		}

		private void ValidateCommissionAll()
		{
			if(_settings.ContainsKey(COMMISSION_ALL))
			{
				CommissionAll = ValidateBooleanEntry(_settings[COMMISSION_ALL]);
				_settings.Remove(COMMISSION_ALL);
			}
		}

		private void ValidateCheckDeviceModel()
		{
			if (_settings.ContainsKey(CHECK_DEVICE_MODEL))
			{
				string value = _settings[CHECK_DEVICE_MODEL];
				
				// Unlike the plain boolean keys, this accepts three values: true enables the full
				// model check, nameonly checks the name alone, and false disables both; every case
				// clears NoCheckDeviceNameAnd12NC.
				switch (value)
				{
					case TRUE:
						CheckDeviceModel = TRUE == "true";
						CheckDeviceNameOnly = false;
						NoCheckDeviceNameAnd12NC = false;
						break;
					
					case NAME_ONLY:
						CheckDeviceModel = false;
						CheckDeviceNameOnly = true;
						NoCheckDeviceNameAnd12NC = false;
						break;
					
					case FALSE:
						CheckDeviceModel = false;
						CheckDeviceNameOnly = false;
						NoCheckDeviceNameAnd12NC = false;
						break;
					
					default:
						// The key stays in _settings when this throws, because removal happens
						// only after a recognised value.
						throw new ArgumentException(string.Format(WorkflowStrings.WorkflowFileParser_InvalidArguments, value));
				}
				_settings.Remove(CHECK_DEVICE_MODEL);
			}
		}

		private void ValidateDaliFactoryNew()
		{
			if(_settings.ContainsKey(DALI_FACTORY_NEW))
			{
				DaliFactoryNew = ValidateBooleanEntry(_settings[DALI_FACTORY_NEW]);
				_settings.Remove(DALI_FACTORY_NEW);
			}
		}

		private void ValidateEcoFactoryLinkOutputLocation()
		{
			//Eco-FactoryLinkOutputLocation

			if(!_settings.ContainsKey(ECO_FACTORYLINK_OUTPUT_LOCATION))
			{
				//okay this is allowed to be missing
				return;
			}

			// The presence of the key alone enables the feature. HandleLine already guarantees a
			// non-empty value, but the path is stored lowercased and is not checked further.
			EcoFactoryLinkEnabled = true;
			EcoFactoryLinkOutputLocation = _settings[ECO_FACTORYLINK_OUTPUT_LOCATION];
			_settings.Remove(ECO_FACTORYLINK_OUTPUT_LOCATION);

		}

		private void ValidateCheckDevicePresent()
		{
			//daliCheckDevicePresent
			if(!_settings.ContainsKey(CHECK_DEVICE_PRESENT))
			{
				//okay this is allowed to be missing
				return;
			}
			CheckDevicePresent = ValidateBooleanEntry(_settings[CHECK_DEVICE_PRESENT]);
			_settings.Remove(CHECK_DEVICE_PRESENT);
		}

		/// <summary>
		/// Validates that the boolean is true or false and returns the value.
		/// </summary>
		/// <param name="boolean">true/false</param>
		private Boolean ValidateBooleanEntry(string boolean)
		{
			// This is an exact match against the lowercased text: 'TRUE' in the file passes
			// because the line was lowercased, while 'yes' or '1' throws.
			if (boolean == TRUE)
				return true;
			else if (boolean == FALSE)
				return false;

			throw new ArgumentException(string.Format(WorkflowStrings.WorkflowFileParser_InvalidArguments, boolean));
		}
	}
}
