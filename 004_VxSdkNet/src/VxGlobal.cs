using VxSdk;
using static VxSdkNet.VxSdkWrapper;

namespace VxSdkNet
{
    public class VxGlobal
    {
        /// <summary>
        /// Assign the SDK log level.
        /// </summary>
        /// <param name="logLevel">Log level</param>
        /// <returns>Result</returns>
        public static Results.Value SetLogLevel(LogLevel.Value logLevel)
        {
            // Both casts rely on LogLevel.Value and Results.Value matching the native numbering
            // exactly.
            return (Results.Value)VxSetLogLevel((VxLogLevel.Value)logLevel);
        }
    }
}
