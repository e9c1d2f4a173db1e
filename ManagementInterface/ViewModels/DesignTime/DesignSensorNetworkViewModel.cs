/*
 * Gives the sensor network screen a real activator and a reload command that does nothing, for the
 * designer.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    public class DesignSensorNetworkViewModel : ReactiveObject, ISensorNetworkViewModel
    {
        public ViewModelActivator Activator { get; } = new ViewModelActivator();
        /// <summary>
        /// The empty action means reload finishes at once with no effect.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ReloadCommand { get; } = ReactiveCommand.Create(() => {
        });
        public string UrlPathSegment => "Design Sensor Network";
        public IScreen HostScreen { get; }
    }
}
