/*
 * One rule: for entry code inMap, the allowed exit codes with their matching Y rotations.
 */
using System;
using UnityEngine;

[Serializable]
public class MapData
{
    public Vector2 inMap;
    public Vector2[] outMap;//出口地形编号
    public float[] outRotate;//出口角度   
}
