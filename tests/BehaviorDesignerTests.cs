/*
 * Checks the behavior-tree decorators and the shared variables. One test feeds each decorator a
 * scripted sequence of child statuses and checks the status it reports and how many child runs it
 * allowed. The other checks that each shared variable type converts implicitly from its value and
 * prints it, including nulls, list counts and a destroyed object.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Xunit;

public class BehaviorDesignerTests
{
    /// <summary>
    /// Runs the child with the given statuses while the decorator lets it, as the runtime does,
    /// and answers the decorated status and how many of them ran.
    /// </summary>
    static (TaskStatus, int) Drive(ParentTask task, params TaskStatus[] childStatuses)
    {
        int runs = 0;
        TaskStatus status = TaskStatus.Inactive;
        // The loop ends when the scripted statuses run out or the decorator refuses another run,
        // so runs counts only the statuses fed in. With none fed, Inactive is what gets decorated.
        while (runs < childStatuses.Length && task.CanExecute())
        {
            status = childStatuses[runs++];
            task.OnChildExecuted(status);
        }
        status = task.Decorate(status);
        task.OnEnd();
        return (status, runs);
    }

    [Fact]
    public void DecoratorsMapAndRepeatTheirChild()
    {
        TaskStatus S = TaskStatus.Success, F = TaskStatus.Failure, R = TaskStatus.Running;
        Inverter inverter = new Inverter();
        // The inverter is expected to run Running, then Success, and stop there: two runs, with
        // the last status, Success, inverted to Failure. The one inverter is driven three times,
        // so each Drive must leave it ready for the next.
        Assert.Equal((F, 2), Drive(inverter, R, S, S));
        Assert.Equal((S, 1), Drive(inverter, F, F));
        Assert.Equal((R, 1), Drive(inverter, R));
        Assert.Equal((S, 1), Drive(new ReturnSuccess(), F, F));
        Assert.Equal((F, 2), Drive(new ReturnFailure(), R, S, S));
        Assert.Equal((F, 1), Drive(new ReturnFailure(), F));
        // UntilSuccess is expected to run its child through Failure, Failure and stop at the first
        // Success, leaving the fourth status unused: (Success, 3).
        Assert.Equal((S, 3), Drive(new UntilSuccess(), F, F, S, F));
        Assert.Equal((F, 3), Drive(new UntilFailure(), S, S, F, S));
        Assert.Equal(1, new EntryTask().MaxChildren());
        Assert.Equal(1, inverter.MaxChildren());
    }

    [Fact]
    public void SharedVariablesConvertAndPrintTheirValues()
    {
        Engine.Reset();
        GameObject box = new GameObject("box");
        Assert.Equal("5", ((SharedInt)5).ToString());
        Assert.Equal("True", ((SharedBool)true).ToString());
        Assert.Equal(1.5f, ((SharedFloat)1.5f).Value);
        // The casts pick each shared type's implicit conversion. A null string is expected to
        // print as empty, while null objects and lists print "null".
        Assert.Equal(string.Empty, ((SharedString)(string)null).ToString());
        Assert.Equal("hi", ((SharedString)"hi").ToString());
        Assert.Equal("box", ((SharedGameObject)box).ToString());
        Assert.Equal("box", ((SharedTransform)box.transform).ToString());
        Assert.Equal("box", ((SharedObject)(Object)box).ToString());
        Assert.Equal("null", ((SharedTransform)(Transform)null).ToString());
        Assert.Equal("2 GameObjects", ((SharedGameObjectList)new List<GameObject> { box, box }).ToString());
        Assert.Equal("1 Transforms", ((SharedTransformList)new List<Transform> { box.transform }).ToString());
        Assert.Equal("0 Objects", ((SharedObjectList)new List<Object>()).ToString());
        Assert.Equal("null", ((SharedGameObjectList)(List<GameObject>)null).ToString());
        Assert.Equal(new Vector3(1, 2, 3).ToString(), ((SharedVector3)new Vector3(1, 2, 3)).ToString());
        Assert.Equal(new Vector2(1, 2), ((SharedVector2)new Vector2(1, 2)).Value);
        Assert.Equal(Color.green, ((SharedColor)Color.green).Value);
        Assert.Equal(Quaternion.identity.ToString(), ((SharedQuaternion)Quaternion.identity).ToString());
        Assert.Equal(new Rect(1, 2, 3, 4).ToString(), ((SharedRect)new Rect(1, 2, 3, 4)).ToString());
        Assert.Equal(new Vector4(1, 2, 3, 4).ToString(), ((SharedVector4)new Vector4(1, 2, 3, 4)).ToString());
        Assert.Equal("metal", ((SharedMaterial)new Material { name = "metal" }).ToString());
        // Destroy takes effect at the end of the frame, so one Step is needed before the box
        // compares equal to null and prints as "null".
        Object.Destroy(box);
        Engine.Step(1);
        Assert.Equal("null", ((SharedGameObject)box).ToString());
        Assert.Equal("SharedString", new GenericVariable().type);
    }
}
