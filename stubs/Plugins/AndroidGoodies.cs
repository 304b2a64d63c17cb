// Stand-in for the Android Goodies plug-in (the device's share sheet and toasts) and for the
// MobileNativeMessage dialog: each prints what the device would show.
using System;

namespace DeadMosquito.AndroidGoodies
{
    public static class AGShare
    {
        public static void ShareText(string subject, string body, bool withChooser = true, string chooserTitle = "Share via...")
        {
            Console.WriteLine("[share] " + (withChooser ? chooserTitle + " " : "") + "\"" + subject.Trim() + "\" " + body);
        }
    }

    public static class AGUIMisc
    {
        public enum ToastLength { Short, Long }

        public static void ShowToast(string text, ToastLength length = ToastLength.Short)
        {
            Console.WriteLine("[toast] " + text);
        }
    }
}

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message)
    {
        Console.WriteLine("[dialog] " + (string.IsNullOrEmpty(title) ? "" : title + ": ") + message);
    }
}
