using System;
using CoordinatorService.Grpc;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// One sensor of a joining session; Message and Failed always follow the current join status.
    /// </summary>
    public class JoiningSensorRowViewModel : ReactiveObject
    {
        public JoiningSensorRowViewModel()
        {
            // The status is also changed in place, so the derived values are computed on read and
            // announced again whenever JoinResult or Info is set.
            this.WhenAnyValue(x => x.JoinResult, x => x.Info)
                .Subscribe(_ =>
                {
                    this.RaisePropertyChanged(nameof(IeeeAddress));
                    this.RaisePropertyChanged(nameof(Failed));
                    this.RaisePropertyChanged(nameof(Message));
                    this.RaisePropertyChanged(nameof(SoftwareVersionAsVersion));
                });
        }

        [Reactive]
        public JoinResult JoinResult { get; set; }

        [Reactive]
        public DeviceInfo Info { get; set; }

        public ulong IeeeAddress => JoinResult?.IeeeAddress ?? Info?.IeeeAddress ?? 0;

        /// <summary>
        /// True for the statuses that are neither a success nor pending; false while no result is known.
        /// </summary>
        public bool Failed => JoinResult?.Status is JoinResult.Types.JoinStatus.Unknown
            or JoinResult.Types.JoinStatus.Denyincompatiblefirmware
            or JoinResult.Types.JoinStatus.Hardwaredefect;

        public string Message => JoinResult?.Status switch
        {
            JoinResult.Types.JoinStatus.Accept or JoinResult.Types.JoinStatus.Alreadyjoined => Messages.ActivationMessageSuccess,
            JoinResult.Types.JoinStatus.Unknown => Messages.ActivationMessageFailedShort,
            JoinResult.Types.JoinStatus.Denyincompatiblefirmware => Messages.IncompatibleSensoor,
            JoinResult.Types.JoinStatus.Hardwaredefect => Messages.ActivationMessageHardwareDefectShort,
            // Queued, Denyalreadyqueued, or no result yet.
            _ => Messages.ActivationMessagePendingShort,
        };

        /// <summary>
        /// Info.SoftwareVersion as a version; 0.0 when absent or unparsable.
        /// </summary>
        public Version SoftwareVersionAsVersion =>
            Version.TryParse(Info?.SoftwareVersion, out var version) ? version : new Version(0, 0);
    }
}
