/*
 * Defines log levels in rising severity with None last; VxGlobal.SetLogLevel casts these by number
 * to VxLogLevel.Value, so the order must match it.
 */
namespace VxSdkNet
{
    public class LogLevel
    {
        public LogLevel()
        {
        }

        /// <summary>
        /// Trace is 0, Warning 3, Fatal 5 and None 6.
        /// </summary>
        public enum Value
        {
            Trace,   // VxSdk.VxLogLevel.Value                                                           
            Debug,   // VxSdk.VxLogLevel.Value                                                           
            Info,    // VxSdk.VxLogLevel.Value                                                           
            Warning, // VxSdk.VxLogLevel.Value                                                           
            Error,   // VxSdk.VxLogLevel.Value                                                           
            Fatal,   // VxSdk.VxLogLevel.Value                                                           
            None,    // VxSdk.VxLogLevel.Value
        }
    }
}
