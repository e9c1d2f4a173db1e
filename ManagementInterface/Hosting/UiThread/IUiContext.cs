/*
 * Two settable flags for a UI thread: lifetime linkage and running state.
 */
namespace ManagementInterface.Hosting.UiThread
{
	public interface IUiContext
	{
		bool IsLifetimeLinked { get; set; }
		bool IsRunning { get; set; }
	}
}
