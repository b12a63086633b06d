// Stand-in for the StuckPixel Android share plugin (device share sheet): a small working replacement, not the real library.
using System;

namespace StuckPixel
{
    public static class SPAndroidShare
    {
        public static byte[] lastBytes;
        public static string lastTitle, lastText;

        public static void ShareByteArray(byte[] bytes, string title, string text, bool chooser)
        {
            lastBytes = bytes;
            lastTitle = title;
            lastText = text;
            Console.WriteLine("Share: " + title + ": " + text + " (" + (bytes == null ? 0 : bytes.Length) + " bytes)");
        }
    }
}
