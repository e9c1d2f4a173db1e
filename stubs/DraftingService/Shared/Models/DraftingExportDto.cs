// Stand-in for the drafting service's shared models: an export with its schedule.
using System;
using DraftingService.Shared.Export;

namespace DraftingService.Shared.Models
{
    public class DraftingExportDto
    {
        public DateTimeOffset? LastExportMoment { get; set; }

        public DateTimeOffset? NextExportMoment { get; set; }

        public IExportConfiguration Configuration { get; set; } = null!;
    }
}
