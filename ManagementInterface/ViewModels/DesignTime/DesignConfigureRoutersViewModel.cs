/*
 * Provides fixed sample data for the router configuration screen in the designer. The constructor
 * fills the receiver list with two devices, and the commands accept input but do nothing. Both
 * status flags are set to true, so the busy and error states of the screen can be seen at design
 * time.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    internal class DesignConfigureRoutersViewModel : ReactiveObject, IConfigureRoutersViewModel
    {
        public ReactiveCommand<CoordinatorService.Grpc.ReceiverInfo, Unit> ConfigureRouterCommand { get; } = ReactiveCommand.Create<CoordinatorService.Grpc.ReceiverInfo>(_ => { });
        public ObservableCollection<CoordinatorService.Grpc.ReceiverInfo> Receivers { get; } = new ObservableCollection<CoordinatorService.Grpc.ReceiverInfo>();
        public ReactiveCommand<Unit, Unit> ReloadDevicesCommand { get; } = ReactiveCommand.Create(() => { });
        /// <summary>
        /// Both flags are true together, so busy and error visuals render at the same time in the
        /// preview.
        /// </summary>
        public bool AnyCommandExecuting { get; } = true;
        public bool ConfigurationHasErrored { get; } = true;
        public DesignConfigureRoutersViewModel()
        {
            // This sample is the coordinator: network address 0, IsCoordinator true and IsRouter
            // false.
            Receivers.Add(new CoordinatorService.Grpc.ReceiverInfo
            {
                ComPort = "COM7",
                HardwareVersion = "V3.12",
                SoftwareVersion = "5.29",
                NetworkAddress = 0,
                IeeeAddress = 0xC0010000ABCDABCDUL,
                IsCoordinator = true,
                IsRouter = false
            });
            // This sample is the router, the counterpart of the coordinator entry. It has a
            // non-zero network address and the flags are reversed.
            Receivers.Add(new CoordinatorService.Grpc.ReceiverInfo
            {
                ComPort = "COM6",
                HardwareVersion = "V3.12",
                SoftwareVersion = "5.29",
                NetworkAddress = 0xE002,
                IeeeAddress = 0xC0010000ABCDABC0UL,
                IsCoordinator = false,
                IsRouter = true
            });
        }

        public ViewModelActivator Activator => throw new NotImplementedException();
        public IScreen HostScreen => throw new NotImplementedException();
        public string UrlPathSegment => "Design Configure Routers";
        /// <summary>
        /// This stays at its default of 0, which matches neither sample receiver's IeeeAddress, so
        /// no row in the list is marked as the errored one.
        /// </summary>
        public ulong ErroredReceiverIeeeAddress { get; }
    }
}
