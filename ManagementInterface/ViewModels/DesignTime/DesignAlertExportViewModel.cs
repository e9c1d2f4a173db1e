/*
 * Gives the alert export view fixed sample values at design time; HostScreen, Activator and
 * ManualTriggerCommand are never assigned, so they stay null.
 */
using System;
using ReactiveUI;

namespace ManagementInterface.ViewModels.DesignTime
{
    internal class DesignAlertExportViewModel: ReactiveObject, IAlertExportViewModel
    {
        public string UrlPathSegment => "DesignAlertExport";
        public IScreen HostScreen { get; }
        public ViewModelActivator Activator { get; }

        /// <summary>
        /// Null shows the undecided saved state.
        /// </summary>
        public bool? IsSaved => null;
        public bool Enabled { get; set; } = true;
        public string[] SupportedExportTypes => new[] { "Type 1", "Type 2", "Type 3" };
        public string ExportDirectory { get; set; } = @"C:\CowManagerExport";
        /// <summary>
        /// The preselected type is one of SupportedExportTypes, so a selection control finds a
        /// match.
        /// </summary>
        public string ExportType { get; set; } = "Type 2";

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ManualTriggerCommand { get; }
    }
}
