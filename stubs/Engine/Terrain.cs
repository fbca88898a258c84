// Stand-in for UnityEngine's Terrain and TerrainData (no Unity here): a heights grid, size and the tree, splat and detail prototype lists; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }

    public class TerrainData : Object
    {
        float[,] heights = new float[33, 33];
        public Vector3 size;
        public TreePrototype[] treePrototypes = new TreePrototype[0];
        public TreeInstance[] treeInstances = new TreeInstance[0];
        public SplatPrototype[] splatPrototypes = new SplatPrototype[0];
        public DetailPrototype[] detailPrototypes = new DetailPrototype[0];

        public int heightmapResolution
        {
            get { return heights.GetLength(0); }
            // This accepts any value as the grid size and keeps it, so the tests' 11 stays 11.
            // Unity instead clamps heightmapResolution to a power of two plus one, at least 33.
            set { heights = new float[value, value]; }
        }

        public int treeInstanceCount { get { return treeInstances.Length; } }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            float[,] result = new float[height, width];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    result[y, x] = heights[yBase + y, xBase + x];
                }
            }
            return result;
        }

        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            for (int y = 0; y < heights.GetLength(0); y++)
            {
                for (int x = 0; x < heights.GetLength(1); x++)
                {
                    this.heights[yBase + y, xBase + x] = Math.Clamp(heights[y, x], 0f, 1f);
                }
            }
        }
    }

    public struct TreeInstance
    {
        public Vector3 position;
        public float rotation;
        public int prototypeIndex;
        public float widthScale;
        public float heightScale;
    }

    public class TreePrototype
    {
        public GameObject prefab;
    }

    public class SplatPrototype
    {
        public Texture2D texture;
    }

    public class DetailPrototype
    {
        public GameObject prototype;
        public Texture2D prototypeTexture;
    }
}
