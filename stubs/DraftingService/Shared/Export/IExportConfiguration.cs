// Stand-in for the drafting service's shared export model: what every export configuration has.
using System;

namespace DraftingService.Shared.Export
{
    public interface IExportConfiguration
    {
        Guid Id { get; }

        /// <summary>
        /// The export's kind, e.g. "ProtrackG3Export"; tells which configuration class it is.
        /// </summary>
        string ExportType { get; }
    }
}
