/*
 * Shared variable wrapping a Vector2. It prints through the vector's own ToString and is created
 * implicitly from any Vector2 value.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedVector2 : SharedVariable<Vector2>
    {
        public override string ToString() { return mValue.ToString(); }
        public static implicit operator SharedVector2(Vector2 value)
        {
            return new SharedVector2 { mValue = value };
        }
    }
}
