/*
 * Raises or lowers terrain heightmap samples to match the top surface of a chosen collider. The
 * code converts between world points and heightmap grid indices with targetUnit, a per-sample cell
 * size in x and z plus the terrain height in y. FreshUnit must fill targetUnit before any
 * conversion, because its initial z is 0. SetTerrainPlane raycasts down over the collider's bounds
 * and writes each hit through SetTerrainHeight, which checks the index range and the mode before
 * editing.
 */
using UnityEngine;

public class TerrainPlaneSetter : MonoBehaviour
{
    public Terrain targetTerrain;
    TerrainCollider terrainCollider;
    public Collider targetShadeCollider;

    public float interval = .25f;
    public TerrainSetterMode setterMode;
    public float detectHighOffset = 1000;
    public Vector3 targetUnit = Vector2.one;


    public int testXIndex;
    public int testYIndex;
    public Transform testTransform;

    public void Reset()
    {
        targetShadeCollider = gameObject.GetComponent<Collider>();
    }

    [ContextMenu("FreshUnit")]
    public void FreshUnit()
    {
        // With a size x of 1000 and a heightmap resolution of 513, one sample spans 1000 / 512 ≈
        // 1.95 units, because the samples sit on the cell edges.
        targetUnit.x = targetTerrain.terrainData.size.x/(targetTerrain.terrainData.heightmapResolution - 1);
        // Storing the full height makes the converted y a 0–1 fraction, the scale that heightmap
        // calls use.
        targetUnit.y = targetTerrain.terrainData.size.y;
        targetUnit.z = targetTerrain.terrainData.size.z / (targetTerrain.terrainData.heightmapResolution - 1);
    }

    public Vector3 SetTerrainHeight(Vector3 worldPosition,TerrainSetterMode mode =TerrainSetterMode.TargetHeight)
    {
        Vector3 terrainPosition = WorldToTerrainPostion(worldPosition);
        if (IsAvailableIndex(terrainPosition.x, targetTerrain.terrainData.heightmapResolution) &&
            IsAvailableIndex(terrainPosition.z, targetTerrain.terrainData.heightmapResolution)
            && IsAvailableHeight(terrainPosition,mode))
        {
            // Writes a single 1×1 block at the rounded sample; the heightmap's x is the terrain's
            // x and its second index is the terrain's z.
            targetTerrain.terrainData.SetHeights((int)terrainPosition.x, (int)terrainPosition.z, new float[,] { { terrainPosition.y } });
        }
        return terrainPosition;
    }

    /// <summary>
    /// In TargetHeight mode every write passes. The other two modes compare against the stored
    /// height: with a stored 0.3, a new 0.5 passes only OnlyIncreaseHeight, and a new 0.1 passes
    /// only OnlyDecreaseHeigh.
    /// </summary>
    public bool IsAvailableHeight(Vector3 terrainPosition,TerrainSetterMode mode = TerrainSetterMode.TargetHeight )
    {
        bool availableFlag = false;
        if (!availableFlag && mode == TerrainSetterMode.TargetHeight)
        {
            availableFlag = true;
            return availableFlag;
        }

        float currentHeight = GetTerrainHeight((int)terrainPosition.x, (int)terrainPosition.z);
        if(!availableFlag && mode== TerrainSetterMode.OnlyIncreaseHeight)
        {
            if(currentHeight<terrainPosition.y)
            {
                availableFlag = true;
            }
        }
        if (!availableFlag && mode == TerrainSetterMode.OnlyDecreaseHeigh)
        {
            if (currentHeight > terrainPosition.y)
            {
                availableFlag = true;
            }
        }
        return availableFlag;
    }

    /// <summary>
    /// Valid sample indices run from 0 to resolution - 1.
    /// </summary>
    public bool IsAvailableIndex(float value,int heightmapReSolution)
    {
        if(value>=0 && value<heightmapReSolution)
        {
            return true;
        }
        return false;
    }

    public Vector3 WorldToTerrainPostion(Vector3 worldPosition)
    {
        Vector3 terrainPosition = targetTerrain.transform.InverseTransformPoint(worldPosition);
        // x and z are rounded to the nearest sample, while y stays fractional as the normalized
        // height.
        terrainPosition = new Vector3(Mathf.RoundToInt(terrainPosition.x/targetUnit.x), terrainPosition.y/targetUnit.y ,Mathf.RoundToInt(terrainPosition.z/targetUnit.z));
        return terrainPosition;
    }

    /// <summary>
    /// The y parameter is the heightmap row, which becomes the terrain z.
    /// </summary>
    public Vector3 TerrainToWorldPosition(int x,int y)
    {
        Vector3 terrainPosition = new Vector3(x,GetTerrainHeight(x,y),y);
        return TerrainToWorldPosition(terrainPosition);
    }

    float GetTerrainHeight(int x,int y)
    {
        return targetTerrain.terrainData.GetHeights(x, y, 1, 1)[0, 0];
    }

    public Vector3 TerrainToWorldPosition(Vector3 terrainPosition)
    {
        Vector3 temp = new Vector3(terrainPosition.x * targetUnit.x, terrainPosition.y * targetUnit.y, terrainPosition.z * targetUnit.z);
        return targetTerrain.transform.TransformPoint(temp);
    }

    [ContextMenu("SetTerrainPlane")]
    public void SetTerrainPlane()
    {
        Bounds bounds = targetShadeCollider.bounds;
        RaycastHit hit;
        // interval is a world-space step and must be positive for this loop to end; a step smaller
        // than a cell writes the same sample several times, and the last write wins.
        for (float x = bounds.min.x; x <= bounds.max.x; x += interval)
        {
            for (float z = bounds.min.z; z <= bounds.max.z; z += interval)
            {
                // Rays start detectHighOffset above the bounds, and only the nearest hit counts,
                // so points where another collider is hit first are skipped.
                if (Physics.Raycast(new Vector3(x, bounds.max.y + detectHighOffset, z), Vector3.down, out hit, float.MaxValue) && IsAvailableCollider(hit))
                {
                    SetTerrainHeight(hit.point, setterMode);
                }
            }
        }
    }

    bool IsAvailableCollider(RaycastHit hit)
    {
        bool available = false;
        // A hit counts if it is on the chosen collider or on any collider in its child hierarchy.
        if (hit.collider == targetShadeCollider)
        {
            available = true;
        }
        else if (hit.collider.transform.IsChildOf(targetShadeCollider.transform))
        {
            available = true;
        }
        return available;
    }

    [ContextMenu("GetToTargetPositionHeight")]
    public float GetToTargetPositionHeight()
    {
        // Reads the raw 0–1 height at the test indices, so the logged value is not in world units.
        float height = GetTerrainHeight(testXIndex,testYIndex);
        Debug.Log("Height :" +height);
        return height;
    }

    [ContextMenu("SetToTestPosition")]
    public void SetToTestPosition()
    {
        testTransform.position = TerrainToWorldPosition(new Vector3(testXIndex, GetToTargetPositionHeight(), testYIndex));
    }

    [ContextMenu("SetToTestHeight")]
    public void SetToTestHeight()
    {
        SetTerrainHeight(testTransform.position, setterMode);
    }


    /// <summary>
    /// Sets the rule IsAvailableHeight uses to accept or reject a height write.
    /// </summary>
    public enum TerrainSetterMode
    {
        /// <summary>
        /// 目标高度模式，只设置目标高度
        /// </summary>
        TargetHeight,
        /// <summary>
        /// 增高模式，只增高，不降低
        /// </summary>
        OnlyIncreaseHeight,
        /// <summary>
        /// 降低模式，只降低地形高度，不提升
        /// </summary>
        OnlyDecreaseHeigh,
    }
}
