/*
 * Parent task that allows at most one child, since MaxChildren returns 1, and adds no other
 * behavior.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskIcon("{SkinColor}EntryIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=23")]
    public class EntryTask : ParentTask
    {
        public override int MaxChildren() { return 1; }
    }
}
