/*
 * Saves a Schedule either encrypted or as XML, depending on the FileExtension value, and loads one
 * back through the injected file accessor. Loading first tries the whole-Schedule format. On
 * InvalidOperationException it reads the file as a bare list of schedule items and wraps them in a
 * version-0 Schedule. Either way, a loaded schedule is then upgraded, its memory bank details are
 * parsed and its command names are refreshed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Permissions;
using System.Windows;
using System.Xml.Serialization;
using ActivitiesInterface;
using CommLayerInterface;
using DeviceLayerInterface;
using NetworkLayout;
using Traceability;
using Utility;

namespace Scheduler
{
    /// <summary>
    /// Contains schedule file handling logic, 
    /// where read/write operations are delegated 
    /// to the FileAccessor instance.
    /// </summary>
    public partial class ScheduleFileHandler
    {
        #region Fields

        /// <summary>
        /// All file reads and writes go through this accessor, which is set once in the
        /// constructor.
        /// </summary>
        private readonly FileHandler.INonStaticFileAccessor _fileAccessor;

        #endregion Fields

        #region Constructors

        public ScheduleFileHandler(FileHandler.INonStaticFileAccessor fileAccessor)
        {
            _fileAccessor = fileAccessor;
        }

        #endregion Constructors

        #region Methods

        public void SaveToFile(
            string filePath,
            Schedule scheduleToSave,
            FileExtension fileExtension)
        {
            // Only Mos takes the encrypted path; Xml and every other value are written as plain
            // XML.
            if (fileExtension == FileExtension.Mos)
            {
                EncryptAndSaveToFile(filePath, scheduleToSave);
            }
            else
            {
                SaveToXmlFile(filePath, scheduleToSave);
            }
        }

        public Schedule Load(string filePath, bool showMemoryBankDetails, Dictionary<int, string> commandsDictionary)
        {
            // The returned loader is invoked with the path and the target type.
            var loadMethod = GetLoadMethod(filePath);

            Schedule loadedSchedule = null;

            try
            {
                loadedSchedule = (Schedule)loadMethod.Invoke(filePath, typeof(Schedule));
                // The caller's settings are assigned here only when the first load succeeds; the
                // fallback passes them to the constructor instead.
                loadedSchedule.ShowMemoryBankDetails = showMemoryBankDetails;
                loadedSchedule.CommandsDictionary = commandsDictionary;
            }
            catch (InvalidOperationException)
            {
                // Backward compatibility
                // Try to load as scheduleItem list
                var loadedList =
                    (List<ScheduleItem>)
                        _fileAccessor.Load(
                            filePath,
                            typeof(List<ScheduleItem>));
                // Version 0 is set before the finally block calls Upgrade.
                loadedSchedule = new Schedule(showMemoryBankDetails, commandsDictionary) { FileVersion = 0 };
                foreach (var si in loadedList)
                {
                    loadedSchedule.ScheduleItems.AddLast(si);
                }
            }
            finally
            {
                // The finally block also runs when the fallback load throws. In that case
                // loadedSchedule is null, these steps are skipped and the exception propagates.
                if (loadedSchedule != null)
                {
                    loadedSchedule.Upgrade();
                    loadedSchedule.ParseMemoryBankDetails();
                    loadedSchedule.UpdateCommandNames();
                }
            }

            return loadedSchedule;
        }

        /// <summary>
        /// Maps a path to a format by its extension text, and throws FileFormatException when there
        /// is none. For example, "plan.mos" gives "mos" and so Mos, while "plan.MOS" or "plan.txt"
        /// give Xml because the comparison is case-sensitive.
        /// </summary>
        private FileExtension GetFileExtension(string filePath)
        {
            var extension = Path.GetExtension(filePath);
            if (string.IsNullOrEmpty(extension))
            {
                throw new FileFormatException();
            }
            extension = extension.Replace(".", string.Empty);

            return
                extension.Equals(
                    FileExtension.Mos.ToString()
                        .ToLower(CultureInfo.InvariantCulture))
                    ? FileExtension.Mos
                    : FileExtension.Xml;
        }

        private void SaveToXmlFile(string filePath, Schedule schedule)
        {
            _fileAccessor.SaveObjectToXml(
                filePath,
                schedule,
                schedule.GetType());
        }

        private void EncryptAndSaveToFile(string filePath, Schedule schedule)
        {
            _fileAccessor.SerializeObjectAndEncrypt(schedule, filePath);
        }

        #endregion Methods

        public enum FileExtension
        {
            Xml,
            Mos
        }
    }
}
