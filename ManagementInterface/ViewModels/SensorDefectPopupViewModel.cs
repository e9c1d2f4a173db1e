using ReactiveUI;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// The sensor named by the hardware defect popup.
    /// </summary>
    public class SensorDefectPopupViewModel : ReactiveObject
    {
        public ulong IeeeAddress { get; set; }
    }
}
