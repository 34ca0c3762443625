/*
 * Shared variable wrapping a Color. ToString prints the color, and a plain Color converts
 * implicitly into a new instance.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedColor : SharedVariable<Color>
    {
        public override string ToString() { return mValue.ToString(); }
        public static implicit operator SharedColor(Color value)
        {
            return new SharedColor { mValue = value };
        }
    }
}
