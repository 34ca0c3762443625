/*
 * Decorator that swaps its child's Success and Failure results. OnChildExecuted records the
 * child's latest status, and CanExecute lets the child run only while that status is Inactive or
 * Running, so one finished result stops it. OnEnd resets the status to Inactive so the decorator
 * can run again.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("The inverter task will invert the return value of the child task after it has finished executing. If the child returns success, the inverter task will return failure. If the child returns failure, the inverter task will return success.")]
    [TaskIcon("{SkinColor}InverterIcon.png")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=36")]
    public class Inverter : Decorator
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
            if (status == TaskStatus.Failure) {
                return TaskStatus.Success;
            } else if (status == TaskStatus.Success) {
                return TaskStatus.Failure;
            }
            // Running and Inactive pass through unchanged, so a child that is still running keeps
            // the inverter running.
            return status;
        }

        public override void OnEnd()
        {
            executionStatus = TaskStatus.Inactive;
        }
    }
}
