/*
 * Shared variable wrapping a GameObject. ToString gives the object's name, or the text null when
 * unset, and GameObjects convert implicitly.
 */
using UnityEngine;
using System;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedGameObject : SharedVariable<GameObject>
    {
        public override string ToString() { return mValue == null ? "null" : mValue.name; }
        public static implicit operator SharedGameObject(GameObject value) { return new SharedGameObject { mValue = value }; }
    }
}
