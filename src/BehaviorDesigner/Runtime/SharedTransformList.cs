/*
 * Shared variable wrapping a list of Transforms. A list converts implicitly into a new instance,
 * and ToString reports only the count, e.g. "3 Transforms", or null when unset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedTransformList : SharedVariable<List<Transform>>
    {
        public static implicit operator SharedTransformList(List<Transform> value) { return new SharedTransformList { mValue = value }; }
        public override string ToString() { return mValue == null ? "null" : mValue.Count + " Transforms"; }
    }
}
