/*
 * Measures how far the object's pivot sits above its lowest mesh vertex, then moves the object
 * vertically by adding world-space offsets through a TransformAdjust component. CaculateOffset
 * must run first, because the move commands read the stored lowest and offset values.
 */
using System.Collections.Generic;
using UnityEngine;

public class PivotBottomOffset : MonoBehaviour
{
    public float offset;
    public float lowest;


	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    [ContextMenu("CaculateOffset")]
    public void CaculateOffset()
    {
        MeshFilter meshFilter = gameObject.GetComponent<MeshFilter>();
        List<Vector3> vertexs = new List<Vector3>();
        vertexs.AddRange(meshFilter.sharedMesh.vertices);
        // The vertices are the mesh's local coordinates, so neither rotation nor scale is applied
        // to the lowest value.
        lowest = float.MaxValue;
        for (int i = 0; i < vertexs.Count; i++)
        {
            if(vertexs[i].y<lowest)
            {
                lowest = vertexs[i].y;
            }
        }
        // For example, a world y of 5 and a lowest vertex of -1 give an offset of 6.
        offset = gameObject.transform.position.y - lowest;
    }


    [ContextMenu("MoveOffset")]
    public void MoveOffset()
    {
        MoveTargetOffset(offset);
    }

    [ContextMenu("MoveLower")]
    public void MoveLower()
    {
        MoveTargetOffset(lowest);
    }

    [ContextMenu("SetGroudPosition")]
    public void SetGroudPosition()
    {
        // With y 5 and lowest -1, this passes -5 - (-1) = -4.
        MoveTargetOffset(-gameObject.transform.position.y-lowest);
    }

    /// <summary>
    /// Reuses the object's TransformAdjust, or adds one if it has none. The code sets the space,
    /// property and calculation fields to World, Position and Addition and adjustValue to straight
    /// up times targetOffset, then calls Adjust.
    /// </summary>
    public void MoveTargetOffset(float targetOffset)
    {
        TransformAdjust tf = gameObject.GetComponent<TransformAdjust>();
        if (tf == null)
            tf = gameObject.AddComponent<TransformAdjust>();

        tf.targetSpace = TransformAdjustSpace.World;
        tf.targetProperties = TransformProperties.Position;
        tf.targetCaculation = TransformAdjustCalculation.Addition;
        tf.adjustValue = Vector3.up * targetOffset;
        tf.Adjust();
    }
}
