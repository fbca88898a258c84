/*
 * Its Adjust method runs from the inspector's context menu and moves the transform by adjustValue
 * in world space. Each enum here has a single member.
 */
using UnityEngine;

public enum TransformAdjustSpace
{
    World
}

public enum TransformProperties
{
    Position
}

public enum TransformAdjustCalculation
{
    Addition
}

public class TransformAdjust : MonoBehaviour
{
    public TransformAdjustSpace targetSpace;
    public TransformProperties targetProperties;
    public TransformAdjustCalculation targetCaculation;
    public Vector3 adjustValue;

    [ContextMenu("Adjust")]
    public void Adjust()
    {
        transform.position += adjustValue;
    }
}
