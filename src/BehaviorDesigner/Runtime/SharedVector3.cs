/*
 * Shared variable wrapping a Vector3. It prints through the vector's own ToString and is created
 * implicitly from any Vector3 value.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
        public override string ToString() { return mValue.ToString(); }

        public static implicit operator SharedVector3(Vector3 value)
        {
            return new SharedVector3 { mValue = value };
        }
    }
}
