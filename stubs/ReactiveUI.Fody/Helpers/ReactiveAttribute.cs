// Stands in for ReactiveUI.Fody.Helpers' ReactiveAttribute.
using System;

namespace ReactiveUI.Fody.Helpers
{
    /// <summary>
    /// Marks an auto-property whose setter the weaver makes raise PropertyChanging/PropertyChanged when the value changes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReactiveAttribute : Attribute
    {
    }
}
