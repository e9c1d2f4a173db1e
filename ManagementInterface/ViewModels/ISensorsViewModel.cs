/*
 * Contract for a sensor joining session: start and stop commands, a running flag with a
 * disabled-reason string, joined device rows, and a ulong stream for a hardware defect popup.
 */
using DynamicData;
using ReactiveUI;
using System;
using System.Collections.ObjectModel;
using System.Reactive;

namespace ManagementInterface.ViewModels
{
	public interface ISensorsViewModel : IRoutableViewModel, IActivatableViewModel
	{
		ObservableCollection<JoiningSensorRowViewModel> JoinedDevices { get; }

		bool JoiningSessionIsRunning { get; }


		IObservable<ulong> ShowHardwareDefectPopup { get; }

		string JoiningSessionDisabledReason { get; }

		ReactiveCommand<Unit, Unit> StartJoiningSessionCommand { get; }

		ReactiveCommand<Unit, Unit> StopJoiningSessionCommand { get; }
	}
}
