/*
 * Lists the result codes the wrapper returns, as a nested enum with explicit numbers from 0 to 55.
 * VxGlobal.SetLogLevel converts the native result to this type by a plain numeric cast, so each
 * number here has to match the native code it stands for.
 */
using VxSdk;
using VxSdkNet;

namespace VxSdkNet
{
    public class Results
    {
        /// <summary>
        /// Error types.
        /// </summary>
        public enum Value
        {
            /// <summary>
            /// UnknownError is 0, the default of an unassigned Results.Value, so a result that was
            /// never set reads as an error, not as success.
            /// </summary>
            UnknownError = 0,
            /// <summary>
            /// Success is 1, not 0, so callers should compare against OK rather than test for zero.
            /// </summary>
            OK = 1,
            UnsupportedVersion = 2,
            InsufficientSize = 3,
            InvalidLoginInfo = 4,
            ActionUnavailable = 5,
            InvalidParameters = 6,
            CommunicationError = 7,
            InvalidLicense = 8,
            CameraUnavailable = 9,
            EdgeOfStream = 10,
            EndOfStream = 11,
            NoAvailableStreams = 12,
            StorageUnavailable = 13,
            ExportDataUnretrievable = 14,
            ExportStorageFull = 15,
            ExportStorageUnauthenticated = 16,
            ExportStorageUnavailable = 17,
            Conflict = 18,
            InsufficientResources = 19,
            NotReady = 20,
            NotReadyUnauthenticated = 21,
            NotReadyUnauthorized = 22,
            OperationFailed = 23,
            ResponseTooLarge = 24,
            ActivationConflict = 25,
            ActivationHostNotFound = 26,
            ActivationFailed = 27,
            IncompatibleLicense = 28,
            LicenseCountExceeded = 29,
            LicenseRequired = 30,
            LicenseReqLdapAdmin = 31,
            NoLicense = 32,
            CameraInUse = 33,
            CameraLocked = 34,
            NeedOverride = 35,
            InvalidValue = 36,
            PortInUse = 37,
            ReadOnlyField = 38,
            ResourceLocked = 39,
            AuthExpired = 40,
            PasswordReqMoreDigits = 41,
            PasswordReqMoreLower = 42,
            PasswordReqMoreSpecial = 43,
            PasswordReqMoreUpper = 44,
            PasswordTooShort = 45,
            PasswordTooSimilar = 46,
            PermissionConflict = 47,
            Unauthenticated = 48,
            Unauthorized = 49,
            /// <summary>
            /// The six SdkLicense codes, 50 through 55, form the last block; a new code would take
            /// 56.
            /// </summary>
            SdkLicenseKeyEmpty = 50,
            SdkLicenseKeyInvalid = 51,
            SdkLicenseVersionInvalid = 52,
            SdkLicenseExpired = 53,
            SdkLicenseGracePeriodActive = 54,
            SdkLicenseGracePeriodExpired = 55
        }
    }
}
