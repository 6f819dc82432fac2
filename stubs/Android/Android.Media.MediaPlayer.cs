// Stand-in for the Android host (plain): the media player. It plays part of a file (an asset in the app package) on the
// host's speaker: the host prints what plays and keeps the list of what was started. Preparing reads the source; the
// Prepared listener hears of it on the main loop, and the Completion listener of the end of playback (at once), after
// which the player can be released.
using System;
using System.Collections.Generic;
using System.IO;
using Android.OS;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        static readonly List<string> played = new List<string>();
        string source;
        bool prepared;

        // The sources started on the host, the last one at the end.
        public static IReadOnlyList<string> Played { get { return played; } }

        public event EventHandler Prepared;
        public event EventHandler Completion;

        public bool IsPlaying { get; private set; }

        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length) { source = fd.Path; }

        public void Prepare()
        {
            if (source == null)
                throw new InvalidOperationException("prepare called with no data source");
            if (!File.Exists(source))
                throw new IOException("Prepare failed.: status=0x1");
            prepared = true;
            MainLoop.Post(() => Prepared?.Invoke(this, EventArgs.Empty));
        }

        public void Start()
        {
            if (!prepared)
                throw new InvalidOperationException("start called in state 0");
            IsPlaying = true;
            Console.WriteLine("[android] plays " + source);
            played.Add(source);
            MainLoop.Post(() => { IsPlaying = false; Completion?.Invoke(this, EventArgs.Empty); });
        }

        public void Release() { source = null; prepared = false; IsPlaying = false; }
    }
}
