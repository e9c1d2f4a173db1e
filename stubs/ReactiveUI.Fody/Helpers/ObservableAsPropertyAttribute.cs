// Stands in for ReactiveUI.Fody.Helpers' ObservableAsPropertyAttribute.
using System;

namespace ReactiveUI.Fody.Helpers
{
    /// <summary>
    /// Marks a get-only auto-property (or its getter) whose getter the weaver makes return the value of the
    /// helper that ToPropertyEx stores.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
    public sealed class ObservableAsPropertyAttribute : Attribute
    {
    }
}
