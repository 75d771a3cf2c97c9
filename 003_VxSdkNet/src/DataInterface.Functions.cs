namespace VxSdkNet
{
    /// <summary>
    /// The members of DataInterface that read the native data interface.
    /// </summary>
    public partial class DataInterface
    {
        public unsafe StreamProtocols Protocol
        {
            get { return (StreamProtocols)_dataInterface->protocol; }
        }

        public unsafe bool SupportsMulticast
        {
            get { return _dataInterface->supportsMulticast != 0; }
        }
    }
}
