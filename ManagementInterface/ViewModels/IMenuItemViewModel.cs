/*
 * Describes a menu entry by name, order, an observable enabled state and a view-model type.
 */
using System;

namespace ManagementInterface.ViewModels
{
    public interface IMenuItemViewModel
    {
        IObservable<bool> Enabled { get; set; }
        string Name { get; set; }

        int Order { get; set; }

        Type ViewModelType { get; set; }
    }
}
