/*
 * Serializable subclass of ExternalBehavior that adds no members of its own.
 */
using System;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class ExternalBehaviorTree : ExternalBehavior { }
}
