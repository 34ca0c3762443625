/*
 * Shared variable wrapping a Rect. It prints through Rect's ToString and is created implicitly
 * from a Rect.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedRect : SharedVariable<Rect>
    {
        public override string ToString() { return mValue.ToString(); }
        public static implicit operator SharedRect(Rect value) { return new SharedRect { mValue = value }; }
    }
}
