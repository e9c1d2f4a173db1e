/*
 * Provides one sample joined sensor row for the sensors screen in the designer. The commands are
 * empty actions and the popup stream is silent.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using CoordinatorService.Grpc;
using Google.Protobuf.WellKnownTypes;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    public class DesignSensorsViewModel : ReactiveObject, ISensorsViewModel
    {
        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        public DesignSensorsViewModel()
        {
            // The device info and the join result carry the same IEEE and network addresses, so
            // they describe one device. JoinDateTime uses UtcNow because the protobuf ToTimestamp
            // conversion accepts only UTC DateTime values.
            JoinedDevices.Add(new JoiningSensorRowViewModel
            {
                Info = new DeviceInfo
                {
                    HardwareVersion = "3.21",
                    IeeeAddress = 13835615292930195490,
                    NetworkAddress = 0x1234,
                    SoftwareVersion = "5.75",
                    HasHardwareDefect = false,
                },
                JoinResult = new JoinResult
                {
                    IeeeAddress = 13835615292930195490,
                    NetworkAddress = 0x1234,
                    Status = JoinResult.Types.JoinStatus.Unknown,
                    JoinDateTime = DateTime.UtcNow.ToTimestamp()
                },
            });
        }

        /// <summary>
        /// This has no initializer, so it is false and the preview shows the idle state.
        /// </summary>
        public bool JoiningSessionIsRunning { get; }
        public ObservableCollection<JoiningSensorRowViewModel> JoinedDevices { get; } = new ObservableCollection<JoiningSensorRowViewModel>();
        /// <summary>
        /// Observable.Never emits no values and never completes, so the hardware defect popup is
        /// never triggered.
        /// </summary>
        public IObservable<ulong> ShowHardwareDefectPopup { get; } = Observable.Never<ulong>();
        public ReactiveCommand<Unit, Unit> StartJoiningSessionCommand { get; } = ReactiveCommand.Create(() => {});
        public ReactiveCommand<Unit, Unit> StopJoiningSessionCommand { get; } = ReactiveCommand.Create(() => {});
        public string UrlPathSegment => "Design Sensors";
        public IScreen HostScreen { get; }
        public string JoiningSessionDisabledReason => "Cus.. reasons..";
    }
}
