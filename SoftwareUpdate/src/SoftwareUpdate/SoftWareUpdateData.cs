using System.Collections.Generic;

namespace SoftwareUpdate
{
    /// <summary>
    /// UU file format.
    /// </summary>
    public class UuFileFormat
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UuFileFormat"/> class.
        /// </summary>
        public UuFileFormat()
        {
            this.Tags = new List<UuTags>();
        }

        /// <summary>
        /// Gets or sets the tags.
        /// </summary>
        public List<UuTags> Tags { get; set; }
    }

    /// <summary>
    /// Uu File Tag.
    /// </summary>
    public class UuTags
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UuTags"/> class.
        /// </summary>
        public UuTags()
        {
            this.Tag = UuFileTags.UnknownTag;
            this.Size = 0;
            this.Value = new byte[0];
        }

        /// <summary>
        /// Gets or sets the UuFileTag.
        /// </summary>
        public UuFileTags Tag { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public byte[] Value { get; set; }
    }
}
