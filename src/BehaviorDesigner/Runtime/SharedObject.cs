/*
 * Shared variable wrapping any Unity Object, printed by name or as null. Unlike the other
 * wrappers, its conversion is explicit, so a cast is needed.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedObject : SharedVariable<UnityEngine.Object>
    {
        public override string ToString() { return mValue == null ? "null" : mValue.name; }
        public static explicit operator SharedObject(UnityEngine.Object value) { return new SharedObject { mValue = value }; }
    }
}
