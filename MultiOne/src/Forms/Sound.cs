using System.Media;

namespace MultiOne.Forms
{
    /// <summary>
    /// Plays the system sounds: Asterisk for a successful operation, Hand for a failed one.
    /// </summary>
    internal class Sound : IMakeSound
    {
        public void Success()
        {
            SystemSounds.Asterisk.Play();
        }

        public void Failure()
        {
            SystemSounds.Hand.Play();
        }
    }
}
