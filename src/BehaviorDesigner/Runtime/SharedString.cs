/*
 * Shared variable wrapping a string. ToString returns an empty string for both null and empty
 * values, and strings convert implicitly.
 */
using System;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedString : SharedVariable<string>
    {
        public override string ToString() { return string.IsNullOrEmpty(mValue) ? string.Empty : mValue.ToString(); }
        public static implicit operator SharedString(string value) { return new SharedString { mValue = value }; }
    }
}
