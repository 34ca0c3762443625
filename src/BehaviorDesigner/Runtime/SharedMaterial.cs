/*
 * Shared variable wrapping a Material. ToString uses the material's own ToString or prints null
 * when unset, and materials convert implicitly.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedMaterial : SharedVariable<UnityEngine.Material>
    {
        public override string ToString() { return mValue == null ? "null" : mValue.ToString(); }
        public static implicit operator SharedMaterial(Material value) { return new SharedMaterial { mValue = value }; }
    }
}
