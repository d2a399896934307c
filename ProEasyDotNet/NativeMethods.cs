using System.Runtime.InteropServices;

namespace ProEasyDotNet
{
    //Global functions of ProEasy.dll
    internal static unsafe class NativeMethods
    {
        //Cancel the queued access of the common server
        [DllImport("ProEasy.dll")]
        public static extern int CancelQueuingAccess();

        //Cancel the queued access of the server hProServer
        [DllImport("ProEasy.dll")]
        public static extern int CancelQueuingAccessM(void* hProServer);
    }
}
