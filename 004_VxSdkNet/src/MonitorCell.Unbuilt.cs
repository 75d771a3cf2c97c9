
namespace VxSdkNet
{
    // Members of MonitorCell that nothing calls and that name classes left out of the build.
    public partial class MonitorCell
    {
		public ResourceLimits Limits
		{
			get
			{
				return this._GetLimits();
			}
		}
    }
}
