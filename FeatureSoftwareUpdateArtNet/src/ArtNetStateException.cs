/*
 * Exception thrown when an update request meets an unsupported state.
 */
using System;

namespace FeatureSoftwareUpdateArtNet
{
    public class ArtNetStateException : Exception
    {
        public ArtNetStateException(String message) : base(message)
        {
        }
    }
}
