/*
 * Shared variable wrapping an int. It prints as its number and is created implicitly from any int
 * value.
 */
using System;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedInt : SharedVariable<int>
    {
        public override string ToString() { return mValue.ToString(); }
        public static implicit operator SharedInt(int value) { return new SharedInt { mValue = value }; }
    }
}
