/*
 * Shared variable wrapping a bool. It prints as its value and is created from a plain bool by
 * implicit conversion.
 */
using System;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedBool : SharedVariable<bool>
    {
        public override string ToString() { return mValue.ToString(); }
        public static implicit operator SharedBool(bool value) { return new SharedBool { mValue = value }; }
    }
}
