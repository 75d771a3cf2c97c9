
namespace VxSdkNet
{
    // Members of Event that nothing calls and that name classes left out of the build.
    public partial class Event
    {
		public User SourceUser
		{
			get
			{
				return this._GetSourceUser();
			}
		}
    }
}
