using System.Collections.Generic;

namespace VxSdkNet
{
    // Members of Situation that nothing calls and that name classes left out of the build.
    public partial class Situation
    {
		public ResourceLimits Limits
		{
			get
			{
				return this._GetLimits();
			}
		}
		public List<Notification> Notifications
		{
			get
			{
				return GetNotifications(null);
			}
		}
    }
}
