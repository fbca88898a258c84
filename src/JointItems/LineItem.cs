/*
 * A JointItem whose value is the distance from itemRoot to targetConnect, read in itemRoot's local
 * space. Init sets the action range from initLength up to initLength plus the Length of each
 * connected item. Every new value is turned into a percent and pushed to the connected items at
 * once.
 */
using ExtensityMethodLibrary;
using UnityEngine;
namespace JointItems
{
    public class LineItem : JointItem
    {
        public Transform targetConnect;
        public Vector3 targetPointLocalPosition;

        public float initLength;

        [ContextMenu("FreshItem")]
        public override void FreshItem()
        {
            // Without a targetConnect nothing is measured and the current value stays as it is.
            if (targetConnect != null)
            {
                SetCurrentValue(GetDistance());
            }
            else
            {

            }
        }
        [ContextMenu("Init")]
        public override void Init()
        {
            CaculateLineItemLimit();
        }
        [ContextMenu("CaculateLineItemLimit")]
        public void CaculateLineItemLimit()
        {
            // Example: initLength 2 and connected items of Length 1 and 3 give a range of 2 to 6.
            actionLimit.x = initLength;
            actionLimit.y = initLength;
            for (int i = 0; i < connectedItems.Count; i++)
            {
                actionLimit.y += connectedItems[i].Length;
            }
        }
        public override void SetCurrentValue(float value)
        {
            base.SetCurrentValue(value);
            float percentValue =GetPercentValue();
            for (int i = 0; i < connectedItems.Count; i++)
            {
                // The connected items follow this item's percent immediately, so they stay in step
                // with the measured length.
                connectedItems[i].SetPercentValue(percentValue, true);
            }
        }
        float GetDistance()
        {
            float distance = 0;
            // The target position is taken relative to itemRoot and adjusted in place by the base
            // helper before its length is used, so that a scaled itemRoot still yields a usable
            // distance.
            targetPointLocalPosition = itemRoot.InverseTransformPoint(targetConnect.position);
            LocalScalePositionToNormalScale(ref targetPointLocalPosition);
            distance = targetPointLocalPosition.magnitude;
            Debug.Log(gameObject + " Distance " + distance);
            return distance;
        }
    }
}
