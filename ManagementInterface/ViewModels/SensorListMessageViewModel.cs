using ReactiveUI;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// A text line shown among the sensor rows.
    /// </summary>
    public class SensorListMessageViewModel : ReactiveObject
    {
        public string Message { get; set; }
    }
}
