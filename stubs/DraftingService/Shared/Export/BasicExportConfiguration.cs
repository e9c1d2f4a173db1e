// Stand-in for the drafting service's shared export model: the fields common to all exports.
using System;

namespace DraftingService.Shared.Export
{
    /// <summary>
    /// Base of the concrete configurations, and the shape any export reads as when only its type
    /// is needed. A new configuration gets a fresh id.
    /// </summary>
    public class BasicExportConfiguration : IExportConfiguration
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string ExportType { get; set; } = "";
    }
}
