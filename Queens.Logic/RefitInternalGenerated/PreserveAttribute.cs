/*
 * Declares a marker attribute with two flag fields, AllMembers and Conditional. It has no behavior
 * of its own and may be placed on types, constructors, methods, fields, properties and events.
 */
using System;

namespace Queens.Logic.RefitInternalGenerated
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
    internal sealed class PreserveAttribute : System.Attribute {
        public bool AllMembers;
        public bool Conditional;
    }
}
