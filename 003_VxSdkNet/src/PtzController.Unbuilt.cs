
namespace VxSdkNet
{
    // Members of PtzController that nothing calls and that name classes left out of the build.
    public partial class PtzController
    {
        public ResourceLimits Limits
        {
            get
            {
                return _GetLimits();
            }
        }
        public PtzLimits PTZLimits
        {
            get
            {
                return _GetPtzLimits();
            }
        }
        public PtzLock PTZLock
        {
            get
            {
                return _GetPtzLock();
            }
        }
    }
}
