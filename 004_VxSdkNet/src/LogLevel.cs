/*
 * Logging levels numbered 0 to 6, Trace through Fatal and then None; VxGlobal.SetLogLevel casts
 * these numbers straight to the native level type.
 */
using VxSdk;
using VxSdkNet;

namespace VxSdkNet
{
    public class LogLevel
    {
        /// <summary>
        /// Logging levels.
        /// </summary>
        public enum Value
        {
            Trace = 0,
            Debug = 1,
            Info = 2,
            Warning = 3,
            Error = 4,
            Fatal = 5,
            None = 6
        }
    }
}
