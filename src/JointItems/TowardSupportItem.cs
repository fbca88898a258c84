/*
 * Aims itemRoot at targetConnect, using the root object's up vector as the up direction, then adds
 * a world-space rotation offset. Depending on targetRotaitonOption, the target also gets this
 * transform's rotation, turned 180° about world up for InverseRotation. Reset looks for the target
 * among this object's siblings.
 */
using JointItems;
using UnityEngine;
namespace JointItems
{
    public class TowardSupportItem : JointItem
    {
        public Transform targetConnect;
        public Vector3 rotationAdjustValue;
        public ConnectItemRotaitonOption targetRotaitonOption;

        public override void Reset()
        {
            if (transform.parent != null)
            {
                // Example: an object named "ArmRoot" looks for a sibling "ArmTarget". Find returns
                // null if there is none.
                targetConnect = transform.parent.Find(name.Replace("Root", "Target"));
            }
            base.Reset();
        }

        [ContextMenu("FreshItem")]
        public override void FreshItem()
        {
            // Aiming runs before the base refresh so the base works with the new orientation.
            TowardLookAtForward();
            base.FreshItem();
        }
        [ContextMenu("TowardLookAtForward")]
        public void TowardLookAtForward()
        {
            itemRoot.LookAt(targetConnect, transform.root.up);
            itemRoot.Rotate(rotationAdjustValue, Space.World);
            // WorldRotation leaves the target's own rotation alone.
            if (targetRotaitonOption != ConnectItemRotaitonOption.WorldRotation)
            {
                targetConnect.rotation = transform.rotation;
            }
            if (targetRotaitonOption == ConnectItemRotaitonOption.InverseRotation)
            {
                targetConnect.Rotate(Vector3.up * 180, Space.World);
            }
        }
    }
}
