namespace pridelin.Implementation
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    /// <summary>
    /// The "scanning" animation: shows the frames of the program's animated GIF in turn while
    /// started.
    /// </summary>
    public class AnimatedGIFControl : Image
    {
        /// <summary>
        /// The screen that shows the animation last ("splash" on the scan screen, "" elsewhere).
        /// </summary>
        public static string bitmapstatus = "";

        private GifBitmapDecoder decoder;
        private int frame;
        private DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };

        public AnimatedGIFControl()
        {
            decoder = new GifBitmapDecoder(new Uri("pack://application:,,,/media/scanning.gif"), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
            Source = decoder.Frames[0];
            timer.Tick += (s, e) =>
            {
                frame = (frame + 1) % decoder.Frames.Count;
                Source = decoder.Frames[frame];
            };
        }

        public void StartAnimate()
        {
            timer.Start();
        }

        public void StopAnimate()
        {
            timer.Stop();
        }
    }
}
