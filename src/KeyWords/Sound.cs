using System.Media;
using System.Threading;
namespace Telnorel.KeyWords
{
    /// <summary>
    /// Plays a .wav file on the system's sound device.
    /// </summary>
    public class Sound
    {
        private SoundPlayer player;

        public Sound(string path)
        {
            player = new SoundPlayer(path);
        }

        /// <summary>
        /// The file is read here, so a missing file is reported on the program's line; it then
        /// plays on its own thread while the program goes on. PlaySync is used there because
        /// under Mono SoundPlayer.Play() was seen to leave the device without samples.
        /// </summary>
        public void Play()
        {
            player.Load();
            new Thread(new ThreadStart(player.PlaySync)).Start();
        }
    }
}
