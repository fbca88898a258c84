/*
 * Builds joint items as children of one shared base object, runs host frames and checks the values
 * they settle on. Item gives each item an action range from 0 to a chosen top, and Control
 * attaches a percent control to the base only after the items exist, so that it can collect them.
 */
using EngineStandIn;
using JointItems;
using UnityEngine;
using Xunit;

public class JointItemTests
{
    GameObject root;

    public JointItemTests()
    {
        Host.Reset();
        root = new GameObject("Base");
    }

    T Item<T>(string name, float high = 4) where T : JointItem
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(root.transform);
        T item = go.AddComponent<T>();
        item.Reset();
        item.actionLimit = new Vector2(0, high);
        return item;
    }

    /// <summary>
    /// GetJointItems runs once here, so only items made before this call are driven. With
    /// SetSpeedByTime(2) each item crosses its whole range in 2 seconds: after 0.5 s a range of 4
    /// has moved 1 and a range of 90 has turned 22.5.
    /// </summary>
    JointItemTargetPercentControl Control()
    {
        var c = root.AddComponent<JointItemTargetPercentControl>();
        c.GetJointItems();
        Host.Frame(0);
        c.SetSpeedByTime(2);
        return c;
    }

    [Fact]
    public void ControlBringsItemsToTargetPercent()
    {
        var move = Item<MoveLocalItem>("Move");
        var rot = Item<RotateLocalItem>("Rot", 90);
        var c = Control();
        c.targetPercentValue = 0.5f;
        Host.Frame(0);
        Host.Frame(0.5f);
        Assert.Equal((1f, 22.5f), (move.transform.localPosition.x, rot.GetCurrentValue()));
        Host.Frames(3, 0.5f);
        Assert.Equal((2f, 45f), (move.transform.localPosition.x, rot.GetCurrentValue()));
        Assert.Equal(45, rot.transform.localEulerAngles.x, 3);
        // With immediatelyFlag set, a single zero-length frame is enough to reach 100%.
        c.immediatelyFlag = true; c.targetPercentValue = 1;
        Host.Frame(0);
        Assert.Equal((4f, 90f), (move.GetCurrentValue(), rot.GetCurrentValue()));
    }

    [Fact]
    public void DirectionTurnsFullCircleOnAndStopsOthersAtLimits()
    {
        var move = Item<MoveLocalItem>("Move");
        var rot = Item<RotateLocalItem>("Rot", 360);
        var c = Control();
        c.SetActionDirection(1);
        Host.Frames(5, 0.5f);
        // After 2.5 s at full speed the move item is clamped at its top of 4. The 360 range turns
        // 450 and reads back as 90, wrapping past a full circle.
        Assert.Equal((4f, 90f), (move.GetCurrentValue(), rot.GetCurrentValue()));
        c.SetActionDirection(0);
        Host.Frames(2, 0.5f);
        Assert.Equal(90f, rot.GetCurrentValue());
        c.SetActionDirection(-1);
        Host.Frames(3, 0.5f);
        // Reversing for 1.5 s takes the move item from 4 to 1 and the rotation from 90 to -180,
        // which reads back as 180.
        Assert.Equal((1f, 180f), (move.GetCurrentValue(), rot.GetCurrentValue()));
    }

    [Fact]
    public void SupportItemsFollowTheirTargets()
    {
        var target = Item<MoveLocalItem>("ArmTarget");
        var toward = Item<TowardSupportItem>("ArmRoot");
        var line = Item<LineItem>("Line");
        line.targetConnect = target.transform; line.initLength = 1;
        var tele = Item<MoveLocalItem>("Tele");
        line.connectedItems.Add(tele);
        var beam = Item<ScaleLocalItem>("Beam");
        beam.targetConnect = target.transform;
        beam.transform.localScale = new Vector3(2, 1, 1);
        target.connectedItems.AddRange(new JointItem[] { toward, line, beam });
        foreach (JointItem j in new JointItem[] { line, tele, beam, target }) j.Init();
        target.SetPercentValue(0.75f, false);
        Host.Frames(4, 0.5f);
        Assert.Equal((1f, 2f), (tele.GetCurrentValue(), beam.transform.localScale.x));
        Host.Frames(4, 0.5f);
        Assert.Equal(1, toward.transform.forward.x, 4);
        Assert.Equal(1, target.transform.forward.x, 4);
        Assert.Equal((2f, 3f), (tele.GetCurrentValue(), beam.transform.localScale.x));
        toward.targetRotaitonOption = ConnectItemRotaitonOption.InverseRotation;
        toward.FreshItem();
        // FreshItem applies the new option at once, with no frame, and turns the target to face
        // -X.
        Assert.Equal(-1, target.transform.forward.x, 4);
    }
}
