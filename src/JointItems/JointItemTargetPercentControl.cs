/*
 * Drives every JointItem under this object toward one shared percent value. Start initialises each
 * item and snaps it straight to targetPercentValue. Update then sends targetPercentValue to all
 * items whenever it differs from currentPercentValue, which holds the last value sent. A UI slider
 * can write the target, optionally mirrored, and speed and direction requests are forwarded to
 * each item. Null list entries are skipped everywhere.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ExtensityMethodLibrary;
namespace JointItems
{
    public class JointItemTargetPercentControl : MonoBehaviour {

        public float targetPercentValue;
        public float currentPercentValue;
        public bool immediatelyFlag;
        public bool reverseSliderValue;

        public bool ignoreTargetValue;

        /// <summary>
        /// Filled by GetJointItems from Reset or the context menu; it keeps whatever was found at
        /// that time, including items later destroyed, which the loops skip as null.
        /// </summary>
        public List<JointItem> itemList = new List<JointItem>();

        void Reset()
        {
            GetJointItems();
        }

        [ContextMenu("GetJointItems")]
        public void GetJointItems()
        {
            // Cleared first so running the context menu again does not add each item a second
            // time.
            itemList.Clear();
            itemList.AddRange(gameObject.GetComponentsInChildren<JointItem>());
        }
        void Start()
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    itemList[i].Init();
                    // Passing true applies the start value at once instead of easing toward it.
                    itemList[i].SetPercentValue(targetPercentValue, true);
                }
            }
        }

        void Update()
        {
            // Exact float comparison: any change to the target triggers one call, which sets
            // currentPercentValue equal to the target, so the next frames do nothing until the
            // target moves again.
            if (targetPercentValue !=currentPercentValue)
            {
                 SetTargetPercentValue(targetPercentValue, immediatelyFlag);
            }
        }
        [ContextMenu("SetTargetPercentValue")]
        public void SetTargetPercentValue()
        {
            // Re-sends the last applied value rather than targetPercentValue, which is useful
            // after items were re-initialised.
            SetTargetPercentValue(currentPercentValue, immediatelyFlag);
        }

        public void SetTargetPercentValue(float percent, bool immediately = false)
        {
            currentPercentValue = percent;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    itemList[i].SetPercentValue(percent, immediately);
                }
            }
        }
        public void SetSpeedByTime(float time)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    itemList[i].RecaculateActionSpeed(time);
                }
            }
        }

        public void OnSliderValueControl(Slider slider)
        {
            targetPercentValue = slider.value;
            if (reverseSliderValue)
            {
                // Mirrors the slider so its top end gives the lowest target, e.g. maxValue 1 and
                // value 0.25 give a target of 0.75.
                targetPercentValue = slider.maxValue - slider.value;
            }
        }
        public void SetActionDirection(int direction)
        {
            // Direction 1 gives +float.MaxValue and -1 gives -float.MaxValue, a target no item can
            // reach, so items keep moving that way.
            float targetSpeed = direction * float.MaxValue;

            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    // For direction 0 the item is handed its own current targetValue instead of 0
                    // × MaxValue.
                    if (direction == 0)
                    {
                        itemList[i].SetActionDirection(direction, itemList[i].targetValue);
                    }
                    else
                    {
                        itemList[i].SetActionDirection(direction, targetSpeed);
                    }
                }
            }
        }
    }
}
