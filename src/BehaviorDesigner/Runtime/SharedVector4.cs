/*
 * Shared variable wrapping a Vector4. It prints through the vector's own ToString and is created
 * implicitly from any Vector4 value.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedVector4 : SharedVariable<Vector4>
    {
        public override string ToString() { return mValue.ToString(); }
        public static implicit operator SharedVector4(Vector4 value)
        {
            return new SharedVector4 { mValue = value };
        }
    }
}
