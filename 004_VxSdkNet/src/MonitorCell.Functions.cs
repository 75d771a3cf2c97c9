namespace VxSdkNet
{
    /// <summary>
    /// The calls of MonitorCell that go to the native monitor cell.
    /// </summary>
    public partial class MonitorCell
    {
        public unsafe Results.Value GoToLive()
        {
            return (Results.Value)_monitorCell->GoToLive();
        }

        public unsafe Results.Value Disconnect()
        {
            return (Results.Value)_monitorCell->Disconnect();
        }

        private unsafe void ReleaseNative()
        {
            if (_monitorCell != null)
                _monitorCell->Delete();
            _monitorCell = null;
        }
    }
}
