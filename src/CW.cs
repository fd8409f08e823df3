namespace ZalleDor
{
    internal static class CW
    {
        public static bool processingCWBuffer = false;
        public static bool keyboardSending = false;
        public static bool RepeatOn = false;
        public static double RepeatDelay = 2;
        public static int KeyingOption = 3;

        public static void StopSendingNow()
        {
        }
    }

    internal static class Winkey
    {
        public static int WKStatus = 0;
        public static bool WinkeyOpen = false;

        public static void CloseWinkey()
        {
        }
    }
}
