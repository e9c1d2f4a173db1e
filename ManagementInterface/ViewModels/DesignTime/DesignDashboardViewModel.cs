/*
 * Provides fixed status rows for the dashboard in the designer. The fields are a set of core
 * service states, four application service lines and one sub-state list, all built once for each
 * instance from literal names and status strings. Statuses use the strings "Ok", "Error" and
 * "Undefined", so every status style can appear in the preview.
 */
using System.Collections.Generic;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    internal class DesignDashboardViewModel : ReactiveObject, IDashboardViewModel
    {
        /// <summary>
        /// There is no initializer, so this is always 0.
        /// </summary>
        public int ShowSubStatusItem { get; }
        public string UrlPathSegment => "Design Dashboard";
        public IScreen HostScreen => throw new System.NotImplementedException();

        /// <summary>
        /// The backing value is an array seen through ICollection, so its size is fixed: Add or
        /// Remove throws NotSupportedException.
        /// </summary>
        public ICollection<IDashboardViewModel.StatusViewModel> CoreServiceStates { get; } = new[]
        {
            new IDashboardViewModel.StatusViewModel() {Name = "Internet Status", Status = "Ok"},
            new IDashboardViewModel.StatusViewModel() {Name = "CowManager server status", Status = "Error"},
            new IDashboardViewModel.StatusViewModel() {Name = "User access to server", Status = "Undefined"},
        };

        public IDashboardViewModel.StatusViewModel AppServiceStateLine1 { get; } = new ()
        {
            Name = "Sensor Network",
            Status = "Error"
        };

        public IDashboardViewModel.StatusViewModel AppServiceStateLine2 { get; } = new()
        {
            Name = "Drafting",
            Status = "Error"
        };

        /// <summary>
        /// The name comes from the Messages resource instead of a literal, so the preview shows the
        /// localized label.
        /// </summary>
        public IDashboardViewModel.StatusViewModel AppServiceStateLine3 { get; } = new()
        {
            Name = Messages.AlertExport,
            Status = "Error"
        };

        public IDashboardViewModel.StatusViewModel AppServiceStateLine4 { get; } = new()
        {
            Name = "CowData Exchange",
            Status = "Ok"
        };
        /// <summary>
        /// The header has the same text as AppServiceStateLine1's name, so the sub-state list below
        /// reads as the detail of that line.
        /// </summary>
        public string AppServiceSubStatesHeader { get; } = "Sensor Network";

        /// <summary>
        /// This is also a fixed-size array. It mixes one "Ok" entry with three "Error" entries.
        /// </summary>
        public ICollection<IDashboardViewModel.StatusViewModel> AppServiceSubStates { get; } = new[]
        {
            new IDashboardViewModel.StatusViewModel() {Name = "Service Active", Status = "Ok"},
            new IDashboardViewModel.StatusViewModel() {Name = "Coordinator configured", Status = "Error"},
            new IDashboardViewModel.StatusViewModel() {Name = "Coordinator active", Status = "Error"},
            new IDashboardViewModel.StatusViewModel() {Name = "Synchronization status", Status = "Error"},
        };
        public ViewModelActivator Activator { get; set; } = new ViewModelActivator();
    }
}
