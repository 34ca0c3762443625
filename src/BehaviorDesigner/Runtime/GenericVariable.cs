/*
 * Serializable holder that pairs a shared variable with a type name string, which defaults to
 * SharedString.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class GenericVariable
    {
        [SerializeField] public SharedVariable value;
        [SerializeField] public string type = "SharedString";
    }
}
