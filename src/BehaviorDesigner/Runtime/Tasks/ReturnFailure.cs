/*
 * Decorator that turns a child's Success into Failure and leaves every other status as it is. It
 * stores the child's latest status in OnChildExecuted, allows execution only while that status is
 * Inactive or Running, and clears it to Inactive in OnEnd for the next run.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("The return failure task will always return failure except when the child task is running.")]
    [TaskIcon("{SkinColor}ReturnFailureIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=38")]
    public class ReturnFailure : Decorator
    {
        private TaskStatus executionStatus = TaskStatus.Inactive;

        public override bool CanExecute()
        {
            return executionStatus == TaskStatus.Inactive || executionStatus == TaskStatus.Running;
        }

        public override void OnChildExecuted(TaskStatus childStatus)
        {
            executionStatus = childStatus;
        }

        public override TaskStatus Decorate(TaskStatus status)
        {
            // Only Success is rewritten; for example, Running passes through so the parent keeps
            // waiting.
            if (status == TaskStatus.Success) {
                return TaskStatus.Failure;
            }
            return status;
        }

        public override void OnEnd()
        {
            executionStatus = TaskStatus.Inactive;
        }
    }
}
