/*
 * Shared variable wrapping a float. Unlike its sibling wrappers, it reads and writes through the
 * Value property rather than the mValue field.
 */
using System;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        public override string ToString() { return Value.ToString(); }
        public static implicit operator SharedFloat(float value)
        {
            return new SharedFloat { Value = value };
        }
    }
}
