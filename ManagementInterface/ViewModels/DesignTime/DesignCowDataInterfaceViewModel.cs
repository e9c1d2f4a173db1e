/*
 * Supplies fixed values for the data export settings screen in the designer. The text and flag
 * properties have setters and preset values, so bound inputs show sample content.
 */
using System;
using System.Reactive;
using ReactiveUI;

namespace ManagementInterface.ViewModels.DesignTime
{
    internal class DesignCowDataInterfaceViewModel : ReactiveObject, ICowDataInterfaceViewModel
    {
        public string UrlPathSegment => "DesignCowDataInterface";
        public IScreen HostScreen => throw new NotImplementedException();
        /// <summary>
        /// Null is the third state of the nullable flag, so the preview shows neither changed nor
        /// unchanged. SettingsAreSaved below is null in the same way.
        /// </summary>
        public bool? IsChanged => null;
        public bool Enabled { get; set; } = true;
        public ViewModelActivator Activator => throw new NotImplementedException();
        public string ExportDirectory { get; set; } = "C:\\CowManagerExport";
        public bool CowDataExportEnabled { get; set; } = true;
        /// <summary>
        /// A new array is built on each read. The default ExportType "Type 2" is one of its
        /// entries, so a bound selector shows a matching item.
        /// </summary>
        public string[] SupportedExportTypes => new[] {"Type 1", "Type 2", "Type 3"};
        public string ExportType { get; set; } = "Type 2";
        public string[] SupportedExportVersions => new[] {"v1", "v2", "v3"};
        /// <summary>
        /// Each header and filter pair is preset in the same way, so both filter rows have content
        /// in the preview.
        /// </summary>
        public string FileFilterHeader { get; set; } = "CowData:";
        public string FileFilter { get; set; } = "status.txt";
        public string EventFilterHeader { get; set; } = "EventData:";
        public string EventFilter { get; set; } = "status.txt";
        public ReactiveCommand<Unit, Unit> ManualTriggerUploadCommand => throw new NotImplementedException();
        public ReactiveCommand<Unit, Unit> ManualTriggerOkCommand => throw new NotImplementedException();
        public ReactiveCommand<Unit, Unit> ManualTriggerCancelCommand => throw new NotImplementedException();
        public ReactiveCommand<Unit, Unit> BrowseCowDataExportFolderCommand => throw new NotImplementedException();
        public bool? SettingsAreSaved => null;
    }
}
