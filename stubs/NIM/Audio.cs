// Stand-in for NIMAudio (the NetEase IM SDK's voice-message player on the native audio device, not
// served here): plays the local file with WPF's MediaPlayer.
using System;
using System.IO;
using System.Windows.Media;

namespace NIMAudio
{
    public static class AudioAPI
    {
        private static MediaPlayer _player;

        public static bool PlayAudio(string filePath, string callId, string resourceId, NIMAudioType audioType)
        {
            StopPlayAudio();
            if (!File.Exists(filePath)) return false;
            _player = new MediaPlayer();
            _player.Open(new Uri(Path.GetFullPath(filePath)));
            _player.Play();
            return true;
        }

        public static bool StopPlayAudio()
        {
            if (_player == null) return false;
            _player.Stop();
            _player.Close();
            _player = null;
            return true;
        }
    }
}
