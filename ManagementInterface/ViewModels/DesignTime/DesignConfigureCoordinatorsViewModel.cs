/*
 * Fills the coordinator configuration view with sample data at design time: two receivers, one
 * coordinator and one router, added in the constructor. The commands accept input and do nothing.
 * Both AnyCommandExecuting and ConfigurationHasErrored are true, so busy and error states can be
 * laid out together, while ErroredReceiverIeeeAddress stays 0.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using CoordinatorService.Grpc;
using ReactiveUI;

namespace ManagementInterface.ViewModels.DesignTime
{
  internal class DesignConfigureCoordinatorsViewModel : ReactiveObject, IConfigureCoordinatorsViewModel
  {
    /// <summary>
    /// Accepts any receiver and returns Unit without side effects.
    /// </summary>
    public ReactiveCommand<ReceiverInfo, Unit> ConfigureCoordinatorCommand { get; } = ReactiveCommand.Create<ReceiverInfo>(_ => { });
    public ViewModelActivator Activator { get; }
    public IScreen HostScreen { get; }

    public DesignConfigureCoordinatorsViewModel()
    {
      // The coordinator sample uses network address 0 and the router sample 57346, so both roles
      // appear in the list.
      Receivers.Add(new ReceiverInfo()
      {
        ComPort = "COM7",
        HardwareVersion = "V3.12",
        SoftwareVersion = "5.29",
        NetworkAddress = 0,
        IeeeAddress = 0xC0010000ABCDABCD,
        IsCoordinator = true,
        IsRouter = false
      });
      Receivers.Add(new ReceiverInfo()
      {
        ComPort = "COM6",
        HardwareVersion = "V3.12",
        SoftwareVersion = "5.29",
        NetworkAddress = 57346,
        IeeeAddress = 0xC0010000ABCDABC0,
        IsCoordinator = false,
        IsRouter = true
      });
    }

    public string UrlPathSegment => "Design Configure Coordinators";
    public ObservableCollection<ReceiverInfo> Receivers { get; } = new();
    public ReactiveCommand<Unit, Unit> ReloadDevicesCommand { get; } = ReactiveCommand.Create(() => { });
    public bool AnyCommandExecuting { get; } = true;
    public bool ConfigurationHasErrored { get; } = true;
    public ulong ErroredReceiverIeeeAddress { get; }
  }
}
