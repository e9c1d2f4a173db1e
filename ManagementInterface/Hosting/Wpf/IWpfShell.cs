namespace ManagementInterface.Hosting.Wpf
{
	/// <summary>
	/// Marks the windows shown when WPF starts; the first becomes the application's main window.
	/// </summary>
	public interface IWpfShell
	{
	}
}
