/*
 * Declares a marker attribute that may be placed on classes, structs, enums, constructors,
 * methods, properties, fields, events, interfaces and delegates. It carries two boolean fields,
 * has no behaviour of its own and is excluded from coverage.
 */
namespace ManagementInterface.RefitInternalGenerated
{
    using global::System;
    using global::System.Diagnostics;
    using global::System.Net.Http.Headers;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [AttributeUsage(AttributeTargets.Class |
        AttributeTargets.Struct |
        AttributeTargets.Enum |
        AttributeTargets.Constructor |
        AttributeTargets.Method |
        AttributeTargets.Property |
        AttributeTargets.Field |
        AttributeTargets.Event |
        AttributeTargets.Interface |
        AttributeTargets.Delegate)]
    sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
