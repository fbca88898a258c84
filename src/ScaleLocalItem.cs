/*
 * A JointItem that drives itemRoot's local scale. Its value is the distance from itemRoot to
 * targetConnect divided by unitLength. CaculateUnitLength calibrates unitLength from the current
 * distance and the current value.
 */
using UnityEngine;
using JointItems;

    public class ScaleLocalItem : JointItem
{
    public Transform targetConnect;
    public Vector3 targetPointLocalPosition;
    public float unitLength = 1;
    [ContextMenu("FreshItem")]
    public override void FreshItem()
    {
        // A value of 0 is first raised to 1, because the distance below is read through itemRoot's
        // own transform, which includes its scale.
        if (GetCurrentValue()==0)
        {
            SetCurrentValue(1);
        }
        float distance = GetDistance();
        // Example: a distance of 3 with unitLength 1.5 gives a value of 2.
        SetCurrentValue((distance / unitLength));
    }
    float GetDistance()
    {
        float distance = 0;
        targetPointLocalPosition = itemRoot.InverseTransformPoint(targetConnect.position);
        LocalScalePositionToNormalScale(ref targetPointLocalPosition);
        distance = targetPointLocalPosition.magnitude;
        return distance;
    }

    public override void Init()
    {
        actionCurrentValue = itemRoot.localScale;
    }
    public override void SetCurrentValue(float value)
    {
        base.SetCurrentValue(value);
        itemRoot.localScale = actionCurrentValue;
        FreshConnectedItem();
    }
    [ContextMenu("CaculateUnitLength")]
    public void CaculateUnitLength()
    {
        // Example: a distance of 4 with a current value of 2 gives unitLength 2. A value of zero
        // leaves unitLength unchanged, which avoids a division by zero.
        actionCurrentValue = transform.localScale;
        if (Mathf.Abs(GetCurrentValue()) > float.Epsilon)
        {
            unitLength = GetDistance() / GetCurrentValue();
        }
    }
}
