/*
 * Shared variable wrapping a list of Unity Objects. A list converts implicitly into a new
 * instance, and ToString shows only the element count, e.g. "2 Objects", or null.
 */
using System;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedObjectList : SharedVariable<List<UnityEngine.Object>>
    {
        public static implicit operator SharedObjectList(List<UnityEngine.Object> value) { return new SharedObjectList { mValue = value }; }
        public override string ToString() { return mValue == null ? "null" : mValue.Count + " Objects"; }
    }
}
