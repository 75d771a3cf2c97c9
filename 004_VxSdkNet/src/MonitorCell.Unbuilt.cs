
namespace VxSdkNet
{
    // Members of MonitorCell that no job calls and that name classes left out of the build.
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
