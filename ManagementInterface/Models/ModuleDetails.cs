using System.Collections.Generic;
using System.Linq;

namespace ManagementInterface.Models
{
    /// <summary>
    /// The sub-module states of one module, keyed by the untranslated labels of ServiceMonitoring.
    /// </summary>
    public class ModuleDetails
    {
        public Dictionary<string, bool> SubModuleStates { get; } = new Dictionary<string, bool>();

        /// <summary>
        /// True when every sub-module state is true.
        /// </summary>
        public bool? OverallState => SubModuleStates.Values.All(state => state);
    }
}
