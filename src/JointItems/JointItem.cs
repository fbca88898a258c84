/*
 * A jointed part that moves one axis of actionCurrentValue toward targetValue at actionSpeed units
 * per second, bounded by actionLimit. SetTargetValue, SetPercentValue and SetActionDirection
 * choose the target and decide whether Update keeps moving. Update stops and pins the target once
 * either limit is reached. FreshItem cascades through connectedItems, and subclasses can override
 * the virtual hooks.
 */
using System.Collections.Generic;
using UnityEngine;
namespace JointItems
{
    public enum ConnectItemRotaitonOption
    {
        None,
        WorldRotation,
        InverseRotation
    }

    public class JointItem : MonoBehaviour
    {
        public Transform itemRoot;
        /// <summary>
        /// 0 selects x, 1 selects y, and any other value selects z.
        /// </summary>
        public int axis;
        public Vector2 actionLimit = new Vector2(0, 1);
        public Vector3 actionCurrentValue;
        public float targetValue;
        public float actionSpeed = 1;
        public List<JointItem> connectedItems = new List<JointItem>();
        bool actionFlag;

        public float Length
        {
            get { return actionLimit.y - actionLimit.x; }
        }

        public virtual void Reset()
        {
            // Unity calls Reset in the editor when the component is added or reset.
            itemRoot = transform;
        }

        public virtual void Init()
        {
            if (itemRoot == null)
            {
                // Keeps an itemRoot that is already assigned and only fills in a missing one.
                itemRoot = transform;
            }
        }

        void Update()
        {
            float value = GetCurrentValue();
            // Skips the step when no action is running, when the target is already reached, or
            // when time is paused (deltaTime 0).
            if (!actionFlag || value == targetValue || Time.deltaTime == 0)
            {
                return;
            }
            value = Mathf.MoveTowards(value, targetValue, actionSpeed * Time.deltaTime);
            // Example: limits (0,1), value 0.98, target 2, speed 1, deltaTime 0.05: MoveTowards
            // gives 1.03, which is clamped to 1, and targetValue becomes 1, so the next Update
            // stops.
            if (CheckEndActionFlag(ref value, actionLimit.x, actionLimit.y))
            {
                targetValue = value;
            }
            SetCurrentValue(value);
        }

        public virtual bool CheckEndActionFlag(ref float value, float lowLimit, float highLimit)
        {
            if (value <= lowLimit || value >= highLimit)
            {
                // A value that exactly equals a limit also ends the action.
                value = value <= lowLimit ? lowLimit : highLimit;
                return true;
            }
            return false;
        }

        public float GetCurrentValue()
        {
            return axis == 0 ? actionCurrentValue.x : axis == 1 ? actionCurrentValue.y : actionCurrentValue.z;
        }

        public virtual void SetCurrentValue(float value)
        {
            if (axis == 0)
                actionCurrentValue.x = value;
            else if (axis == 1)
                actionCurrentValue.y = value;
            else
                actionCurrentValue.z = value;
        }

        public float GetPercentValue()
        {
            // Example: limits (2,6) and value 3 give (3-2)/4 = 0.25.
            return (GetCurrentValue() - actionLimit.x) / Length;
        }

        public void SetPercentValue(float percent, bool immediately)
        {
            // Percent is not clamped: if immediately is true, an out-of-range target is set as is;
            // a moving action stops at the limit instead.
            SetTargetValue(actionLimit.x + percent * Length, immediately);
        }

        public virtual void SetTargetValue(float value, bool immediately)
        {
            targetValue = value;
            // immediately applies the value now and leaves no action running; otherwise Update
            // moves toward it.
            actionFlag = !immediately;
            if (immediately)
            {
                SetCurrentValue(value);
            }
        }

        public virtual void SetActionDirection(int direction, float target)
        {
            // Direction 0 stops the action by targeting the current value. Any other direction
            // moves toward target, and its sign is ignored.
            targetValue = direction == 0 ? GetCurrentValue() : target;
            actionFlag = direction != 0;
        }

        public void RecaculateActionSpeed(float time)
        {
            // Gives the speed that crosses the whole range in time seconds: a Length of 4 over 2
            // seconds gives 2 per second.
            actionSpeed = Length / time;
        }

        public virtual void FreshItem()
        {
            FreshConnectedItem();
        }

        public void FreshConnectedItem()
        {
            // connectedItems must not form a cycle, because each FreshItem call comes back into
            // this loop.
            for (int i = 0; i < connectedItems.Count; i++)
            {
                connectedItems[i].FreshItem();
            }
        }

        public void LocalScalePositionToNormalScale(ref Vector3 position)
        {
            Vector3 scale = itemRoot.lossyScale;
            // Multiplies each component by itemRoot's world scale: (1,2,3) with a scale of
            // (2,2,0.5) gives (2,4,1.5).
            position = new Vector3(position.x * scale.x, position.y * scale.y, position.z * scale.z);
        }
    }
}
