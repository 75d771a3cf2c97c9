/*
 * Sets the native log level by casting the enum numerically both ways.
 */
using VxSdk;

namespace VxSdkNet
{
    public partial class VxGlobal
    {
        //
        // Log
        //
        public static Results.Value SetLogLevel(LogLevel.Value logLevel)
        {
            return (Results.Value)VxSetLogLevel((VxLogLevel.Value) logLevel);
        }

        public VxGlobal()
        {
        }
    }
}
