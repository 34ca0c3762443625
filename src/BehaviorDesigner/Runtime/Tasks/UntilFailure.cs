/*
 * Decorator that reruns its child for as long as the child succeeds. OnChildExecuted stores each
 * result, and CanExecute allows another run only after a Success or before the first run, so a
 * Failure ends the loop. OnEnd resets the stored status to Inactive.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("The until failure task will keep executing its child task until the child task returns failure.")]
    [TaskIcon("{SkinColor}UntilFailureIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=41")]
    public class UntilFailure : Decorator
    {
        private TaskStatus executionStatus = TaskStatus.Inactive;

        public override bool CanExecute()
        {
            return executionStatus == TaskStatus.Success || executionStatus == TaskStatus.Inactive;
        }

        public override void OnChildExecuted(TaskStatus childStatus)
        {
            executionStatus = childStatus;
        }

        public override void OnEnd()
        {
            executionStatus = TaskStatus.Inactive;
        }
    }
}
