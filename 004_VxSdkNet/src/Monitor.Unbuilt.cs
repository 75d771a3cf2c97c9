
namespace VxSdkNet
{
    // Members of Monitor that nothing calls and that name classes left out of the build.
    public partial class Monitor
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
