/*
 * Shared variable wrapping a Transform. It prints as the transform's name, or null when unset, and
 * is created implicitly from a Transform.
 */
using UnityEngine;
using System;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedTransform : SharedVariable<Transform>
    {
        public override string ToString() { return mValue == null ? "null" : mValue.name; }
        public static implicit operator SharedTransform(Transform value) { return new SharedTransform { mValue = value }; }
    }
}
