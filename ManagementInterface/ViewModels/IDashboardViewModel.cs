/*
 * Dashboard contract: a list of core service states, plus the sub-states of one app service shown
 * under a header; each is a name and status pair.
 */
using System.Collections.Generic;
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
	public interface IDashboardViewModel : IRoutableViewModel, IActivatableViewModel
	{
		ICollection<StatusViewModel> CoreServiceStates { get; }

		string AppServiceSubStatesHeader { get; }

		ICollection<StatusViewModel> AppServiceSubStates { get; }

		public class StatusViewModel
		{
			public string Name { get; set; }

			public string Status { get; set; }
		}
	}
}
