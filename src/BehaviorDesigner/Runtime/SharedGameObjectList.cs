/*
 * Shared variable wrapping a list of GameObjects. A list converts implicitly into a new instance,
 * and ToString reports only the count, e.g. "4 GameObjects", or null when no list is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>>
    {
        public static implicit operator SharedGameObjectList(List<GameObject> value) { return new SharedGameObjectList { mValue = value }; }
        public override string ToString() { return mValue == null ? "null" : mValue.Count + " GameObjects"; }
    }
}
