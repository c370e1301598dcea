using System;

namespace Scheduler
{
    public partial class ScheduleFileHandler
    {
        /// <summary>
        /// Picks the reader for the file by its extension: plain XML files are read by the file
        /// accessor. The file accessor has no reader for encrypted Mos files.
        /// </summary>
        private Func<string, Type, object> GetLoadMethod(string filePath)
        {
            if (GetFileExtension(filePath) == FileExtension.Mos)
            {
                throw new NotSupportedException(filePath);
            }

            return _fileAccessor.Load;
        }
    }
}
