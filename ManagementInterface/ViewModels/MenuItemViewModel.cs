/*
 * Holds one menu entry's data in settable properties, with no logic; Enabled is a stream of
 * states, not a fixed flag.
 */
using System;
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
    public class MenuItemViewModel : ReactiveObject, IMenuItemViewModel
    {
        public string Name { get; set; }
        public int Order { get; set; }
        public Type ViewModelType { get; set; }
        public IObservable<bool> Enabled { get; set; }
    }
}
