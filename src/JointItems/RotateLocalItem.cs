/*
 * A JointItem that turns itemRoot locally, using actionCurrentValue as Euler angles. When unlimit
 * is set and the range Length is exactly 360, values wrap around inside the range instead of
 * stopping at its ends. SetActionDirection switches looping on for a full-turn item given a new
 * target, and any non-immediate SetTargetValue switches it off.
 */
using UnityEngine;
namespace JointItems
{
    public class RotateLocalItem : JointItem
    {
        public bool unlimit;

        public override bool CheckEndActionFlag(ref float value, float LowLimit, float highLimit)
        {
            if (CheckRotationLoop())
            {
                // Example: actionLimit.x -180 and value 200 give Repeat(380, 360) = 20, then -160.
                // Returning false means a looping rotation never reports that it reached an end.
                value = Mathf.Repeat(value - actionLimit.x, Length) + actionLimit.x;
                return false;
            }
            if (base.CheckEndActionFlag(ref value, LowLimit, highLimit))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public override void SetCurrentValue(float value)
        {
            if (CheckRotationLoop())
            {
                // Wraps the same way as CheckEndActionFlag so the stored value stays inside the
                // range.
                value = Mathf.Repeat(value - actionLimit.x, Length) + actionLimit.x;
            }
            base.SetCurrentValue(value);
            itemRoot.localRotation = Quaternion.Euler(actionCurrentValue);
            FreshConnectedItem();
        }
        public override void SetTargetValue(float value, bool immediatelyFlag)
        {
            if (!immediatelyFlag)
            {
                // An eased move to a set target turns looping off so the base end check stops the
                // item at its limits again.
                unlimit = false;
            }
            base.SetTargetValue(value, immediatelyFlag);
        }
        public override void SetActionDirection(int targetDirection, float newTargetValue)
        {
            // Only a full 360 range with a target that really changes turns on looping.
            if (Length == 360 && newTargetValue != targetValue)
            {
                unlimit = true;
            }
            base.SetActionDirection(targetDirection, newTargetValue);
        }

        public bool CheckRotationLoop()
        {
            return unlimit && Length == 360;
        }
        public void ToggleUnlimit(bool unlimitFlag)
        {
            unlimit = unlimitFlag;
        }
    }
}
