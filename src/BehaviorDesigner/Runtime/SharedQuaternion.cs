/*
 * Shared variable wrapping a Quaternion. It prints through the quaternion's own ToString and is
 * created implicitly from any Quaternion value.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedQuaternion : SharedVariable<Quaternion>
    {
        public override string ToString() { return mValue.ToString(); }
        public static implicit operator SharedQuaternion(Quaternion value) { return new SharedQuaternion { mValue = value }; }
    }
}
