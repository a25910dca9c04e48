using System;
using System.IO;
using System.Media;
using System.Reflection;
using TagChecker;

namespace Selromex.Utility
{
    public class W32Sounds
    {
        /// <summary>
        /// Plays a WAV that the program embeds under Name, e.g. "Sounds.SOUND19.WAV". Failures are
        /// only logged.
        /// </summary>
        public static void PlayWavResource(string Name)
        {
            try
            {
                Stream MyStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Name);
                SoundPlayer MyPlayer = new SoundPlayer(MyStream);
                MyPlayer.Play();
            }
            catch (Exception ex)
            {
                LogFile.LogToFile("Selromex:W32Sounds:PlayWavResource() EXCEPTION: " + ex.ToString());
            }
        }
    }
}
