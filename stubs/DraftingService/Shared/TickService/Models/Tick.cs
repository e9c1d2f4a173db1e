// Stand-in for the drafting service's shared tick models: the uptime hub's message.
using System;

namespace DraftingService.Shared.TickService.Models
{
    public class Tick
    {
        public TimeSpan Uptime { get; set; }
    }
}
