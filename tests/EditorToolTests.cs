/*
 * Runs editor-side scene tools on small hand-built hierarchies and checks what they produce:
 * selector conditions that narrow a list of components, material replacement, renaming, fraction
 * reduction, pivot grounding, cubemap rendering, OBJ export, transform snapping, and terrain data
 * and height setting. The constructor resets the Host world and builds a fresh Root object and two
 * materials before every test. Tree builds the shared selector scene and Cull reruns one
 * condition, so the selector tests go: Tree, add a condition, set its lists, Cull, compare. Setter
 * builds the terrain fixture that the two height tests share.
 */
using System.IO;
using EngineStandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Mode = TerrainPlaneSetter.TerrainSetterMode;

public class EditorToolTests
{
    GameObject root;
    /// <summary>
    /// ma is named "A", which is the name the OBJ export writes after usemtl and usemap. mb is left
    /// unnamed and serves as the replacement or non-matching material.
    /// </summary>
    Material ma, mb;
    /// <summary>
    /// Filled in by Tree, so they stay null in tests that do not call it.
    /// </summary>
    MeshRenderer wall, door;
    Image icon;

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one. Host.Reset clears
    /// the one shared static world first, which is why AssemblyInfo turns off parallel runs.
    /// </summary>
    public EditorToolTests()
    {
        Host.Reset();
        root = new GameObject("Root");
        ma = new Material(Shader.Find("A")) { name = "A" };
        mb = new Material(Shader.Find("B"));
    }

    /// <summary>
    /// Creates a GameObject with the given name and parents it under parent only when one is given.
    /// The if uses Unity's implicit bool, which is false for null or destroyed objects. Returns the
    /// newly added component.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent) go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Calls Reset on the condition and then CullResultWithResearch, and copies the results of the
    /// selector the condition points at. Every selector assertion compares against this array, so
    /// its order matters to the Assert.Equal checks.
    /// </summary>
    static Component[] Cull(SelectorCondition c)
    {
        c.Reset(); c.CullResultWithResearch();
        return c.targetSelector.results.ToArray();
    }

    /// <summary>
    /// Shorthand for the search-filter string the selector builds for a type. The last assertion of
    /// the first test pins GameObject to t:Prefab and MonoBehaviour to t:Script, while the other
    /// types use their own names.
    /// </summary>
    static string F<T>() where T : Object => GameObjectSelector.GetFilterStr<T>();

    /// <summary>
    /// Builds four children of Root. Wall has a MeshRenderer with A, a BoxCollider and tag Finish.
    /// Door has a MeshRenderer with B, a MeshFilter whose mesh is DoorMesh, and layer 8. Icon is an
    /// Image with a sprite, then made inactive. Icon2 is an Image without a sprite. The
    /// GameObjectSelector goes on Root and is Reset only after all the children exist.
    /// </summary>
    GameObjectSelector Tree()
    {
        wall = Add<MeshRenderer>("Wall", root);
        wall.sharedMaterials = new[] { ma };
        wall.gameObject.AddComponent<BoxCollider>();
        wall.tag = "Finish";
        door = Add<MeshRenderer>("Door", root);
        door.sharedMaterials = new[] { mb };
        door.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "DoorMesh" };
        door.gameObject.layer = 8;
        icon = Add<Image>("Icon", root);
        icon.sprite = new Sprite();
        icon.gameObject.SetActive(false);
        Add<Image>("Icon2", root);
        var sel = root.AddComponent<GameObjectSelector>();
        sel.Reset();
        return sel;
    }

    /// <summary>
    /// Each condition is added to Root beside the selector and culled on its own; the expected
    /// results show which child each kind of rule lets through.
    /// </summary>
    [Fact]
    public void SelectorFindsTypesAndConditionsCull()
    {
        Tree();
        var cc = root.AddComponent<SelectorComponentCondition>();
        cc.expectComponent = true;
        Assert.Equal(new Component[] { wall.transform }, Cull(cc));
        var ic = root.AddComponent<SelectorImageCondition>();
        ic.expectSprites.Add(icon.sprite);
        // Icon is inactive yet is expected to pass, so inactive objects are searched by default;
        // SelectorRules turns includeInactive off.
        Assert.Equal(new Component[] { icon }, Cull(ic));
        var mc = root.AddComponent<SelectorMeshFilterCondition>();
        mc.selfExpectWords.Add("Door");
        // Only the count is checked here: one component is expected for the word Door.
        Assert.Single(Cull(mc));
        var rc = root.AddComponent<SelectorRendererCondition>();
        rc.expectMaterials.Add(ma);
        Assert.Equal(new Component[] { wall }, Cull(rc));
        var nc = root.AddComponent<SelectorNameCondition>();
        // The lowercase word "wall" is expected to exclude the object named Wall, so the name
        // match ignores case.
        nc.selfExceptWords.Add("wall");
        Assert.Equal(new Component[] { door }, Cull(nc));
        var tc = root.AddComponent<SelectorTagAndLayerCondition>();
        // expectLayers is a bit mask: 1 << 8 is 256, the bit for Door's layer 8.
        tc.expectLayers = 1 << 8;
        Assert.Equal(new Component[] { door }, Cull(tc));
        // The mask goes back to 0 before the tag is added, so the second check is decided by the
        // Finish tag alone and picks Wall.
        tc.expectLayers = 0; tc.expectTags.Add("Finish");
        Assert.Equal(new Component[] { wall }, Cull(tc));
        Assert.Equal("t:Material t:Texture t:Prefab t:Script t:Cubemap t:GameObjectSelector", string.Join(" ", F<Material>(), F<Texture>(), F<GameObject>(), F<MonoBehaviour>(), F<Cubemap>(), F<GameObjectSelector>()));
    }

    /// <summary>
    /// Checks type search by a base class name and two culling rules: inactive objects are dropped
    /// when includeInactive is false, and destroyed objects are dropped on a plain CullResult.
    /// </summary>
    [Fact]
    public void SelectorRules()
    {
        GameObjectSelector sel = Tree();
        // "Collider" names the base class, yet Wall's BoxCollider is expected, so SearchType
        // matches subclasses of the named type.
        sel.targetTypeName = "Collider";
        sel.SearchType();
        Assert.Equal(new Component[] { wall.GetComponent<BoxCollider>() }, sel.results);
        var cc = root.AddComponent<SelectorComponentCondition>();
        sel.includeInactive = false;
        Assert.Equal(3, Cull(cc).Length);
        Object.Destroy(door.gameObject);
        // Door is destroyed and CullResult runs with no frame in between, yet the count is
        // expected to fall from 3 to 2.
        cc.CullResult();
        Assert.Equal(2, sel.results.Count);
    }

    /// <summary>
    /// The renderer condition is culled before Replace so that the selector holds renderers. No
    /// expectMaterials are set on it, and the swap is expected to turn Wall's single A into B.
    /// </summary>
    [Fact]
    public void MaterialReplaceSwapsInSelectedRenderers()
    {
        Tree();
        var mr = root.AddComponent<MaterialReplace>();
        mr.selector = root.AddComponent<SelectorRendererCondition>();
        Cull(mr.selector);
        mr.oldMaterials.Add(ma); mr.newMaterials.Add(mb);
        mr.Replace();
        Assert.Equal(new[] { mb }, wall.sharedMaterials);
    }

    /// <summary>
    /// Worked steps on Root: replacing "oo" with "_2" gives "R_2t". With addTailMark on, the second
    /// call is expected to give "R_2t_2" even though "oo" no longer occurs. RenameWithMeshName then
    /// takes the name of the MeshFilter's mesh, "Rock".
    /// </summary>
    [Fact]
    public void MultipleRenameRenames()
    {
        var r = root.AddComponent<MultipleRename>();
        r.oldName = "oo"; r.targetName = "_2";
        r.RenameGameObject();
        Assert.Equal("R_2t", r.name);
        r.addTailMark = true;
        r.RenameGameObject();
        Assert.Equal("R_2t_2", r.name);
        r.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "Rock" };
        r.RenameWithMeshName();
        Assert.Equal("Rock", r.name);
    }

    /// <summary>
    /// 6 and 8 share the factor 2, so the reduced result expected is 3/4.
    /// </summary>
    [Fact]
    public void ModNumbersReducesFraction()
    {
        var m = root.AddComponent<ModNumbers>();
        m.numerator = 6; m.denominator = 8;
        m.CaculeteFraction();
        Assert.Equal((3, 4), (m.resultNumerator, m.resultDenominator));
    }

    /// <summary>
    /// The mesh spans local y −1 to 1, so with Root at y 3 the lowest vertex sits at world y 2. The
    /// test runs CaculateOffset and then SetGroudPosition. Afterwards that vertex is expected at
    /// world y 0 (to 4 decimals), which puts Root at y 1.
    /// </summary>
    [Fact]
    public void PivotBottomOffsetGroundsLowestVertex()
    {
        var p = root.AddComponent<PivotBottomOffset>();
        Vector3 low = Vector3.down;
        root.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { low, Vector3.up } };
        root.transform.position = new Vector3(1, 3, 0);
        p.CaculateOffset();
        p.SetGroudPosition();
        Assert.Equal(0, root.transform.TransformPoint(low).y, 4);
    }

    /// <summary>
    /// RenderCubemap is reached through SendMessage, which calls a method by name whatever its
    /// access. The second slot holds a null material and an empty property name; only A is checked,
    /// for the rendered cubemap under _Cube.
    /// </summary>
    [Fact]
    public void RenderSkyboxCubemapFeedsMaterials()
    {
        var r = root.AddComponent<RenderSkyboxCubemap>();
        r.renderCamera = root.AddComponent<Camera>();
        r.targetMaterials = new[] { ma, null };
        r.targetProprotyNames = new[] { "_Cube", "" };
        r.SendMessage("RenderCubemap");
        Assert.Same(r.cubemap, ma.GetTexture("_Cube"));
    }

    /// <summary>
    /// Worked export: Root at (1.5, 2, 3) moves the vertices (0,0,0), (0,1,0) and (0,0,1) to world
    /// (1.5,2,3), (1.5,3,3) and (1.5,2,4), which are written with x negated. The normal (1,0,0)
    /// comes out as -1 0 0. Triangle 0,1,2 is written 1-based and in the order 2 1 3, the reversed
    /// winding. The material name A follows both usemtl and usemap, and the group line carries the
    /// object name Root.
    /// </summary>
    [Fact]
    public void MeshToFileWritesObj()
    {
        root.AddComponent<MeshRenderer>().sharedMaterials = new[] { ma };
        var mf = root.AddComponent<MeshFilter>();
        root.transform.position = new Vector3(1.5f, 2, 3);
        // A German culture formats 1.5 as "1,5"; the expected text still uses dots, so the export
        // is expected to format numbers independently of the current culture.
        System.Globalization.CultureInfo.CurrentCulture = new("de");
        Vector3 n = Vector3.right;
        mf.sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.forward }, normals = new[] { n, n, n }, uv = new[] { Vector2.zero, Vector2.right, Vector2.up }, triangles = new[] { 0, 1, 2 } };
        string f = Path.GetTempFileName();
        SaveMesh.MeshToFile(mf, f);
        Assert.Equal("g Root\nv -1.5 2 3\nv -1.5 3 3\nv -1.5 2 4\n\nvn -1 0 0\nvn -1 0 0\nvn -1 0 0\n\nvt 0 0\nvt 1 0\nvt 0 1\n\nusemtl A\nusemap A\nf 2/2/2 1/1/1 3/3/3\n", File.ReadAllText(f));
        File.Delete(f);
    }

    /// <summary>
    /// Each axis goes to the nearest multiple of its unit: 1.3/0.5 = 2.6 → 3 → 1.5, 2.6/0.5 = 5.2 →
    /// 5 → 2.5, and −1.3/0.5 = −2.6 → −3 → −1.5. The 44° x angle over a 45° unit rounds to one
    /// step, 45°. No scale unit is set, and the scale is expected to stay (1,1,1).
    /// </summary>
    [Fact]
    public void SnapTransformValueSnaps()
    {
        var s = root.AddComponent<SnapTransformValue>();
        Transform t = root.transform;
        t.localPosition = new Vector3(1.3f, 2.6f, -1.3f);
        t.localEulerAngles = new Vector3(44, 0, 0);
        s.localPositionSnapUnit = Vector3.one * 0.5f;
        s.localRotationSnapUnit = new Vector3(45, 0, 0);
        s.SnapValue();
        Assert.Equal(new Vector3(1.5f, 2.5f, -1.5f), t.localPosition);
        Assert.Equal(45, t.localEulerAngles.x, 3);
        Assert.Equal(Vector3.one, t.localScale);
    }

    /// <summary>
    /// Expected readings: the prefab of tree prototype 0 is Root, and treeCount is 2 from the two
    /// instances. Splat texture 0 is tex. Of the two detail prototypes, the one with a texture
    /// lands in detailTexture and the other in detailObject, one each. treeId[0] is 0, the default
    /// prototypeIndex of the first instance.
    /// </summary>
    [Fact]
    public void TerrainDataViewerListsData()
    {
        Texture2D tex = new Texture2D(1, 1);
        var v = root.AddComponent<TerrainDataViewer>();
        v.targetTerrain = root.AddComponent<Terrain>();
        v.targetTerrain.terrainData = new TerrainData
        {
            treePrototypes = new[] { new TreePrototype { prefab = root } },
            treeInstances = new[] { new TreeInstance(), new TreeInstance() },
            splatPrototypes = new[] { new SplatPrototype { texture = tex } },
            detailPrototypes = new[] { new DetailPrototype { prototype = root }, new DetailPrototype { prototype = root, prototypeTexture = tex } }
        };
        v.FreshData();
        Assert.Equal((root, 2, tex, 1, 1, 0), (v.prefabs[0], v.treeCount, v.terrainTextures[0], v.detailObject.Count, v.detailTexture.Count, v.treeId[0]));
    }

    /// <summary>
    /// Resolution 11 over 10 units puts a sample at every whole world unit from 0 to 10. A size.y
    /// of 10 makes a normalized height of 0.1 per world unit, which is how 3 units become 0.3
    /// below. FreshUnit runs after terrainData is set, and testTransform is a separate object, so
    /// moving it leaves the terrain in place.
    /// </summary>
    TerrainPlaneSetter Setter()
    {
        var t = root.AddComponent<TerrainPlaneSetter>();
        t.targetTerrain = root.AddComponent<Terrain>();
        t.targetTerrain.terrainData = new TerrainData { heightmapResolution = 11, size = new Vector3(10, 10, 10) };
        t.FreshUnit();
        t.testTransform = new GameObject("Test").transform;
        return t;
    }

    /// <summary>
    /// GetHeights takes the x base and then the y base and returns [row, column], so H(t, x, z)
    /// reads the single sample at column x, row z.
    /// </summary>
    static float H(TerrainPlaneSetter t, int x, int z) => t.targetTerrain.terrainData.GetHeights(x, z, 1, 1)[0, 0];

    /// <summary>
    /// Worked cases: the test object at (5, 3, 4) sets sample (5, 4) to 3/10 = 0.3, and
    /// SetToTestPosition lifts the object from y 0 back to 3. The box spans x and z from 2 to 4 and
    /// y from 0 to 2. In OnlyIncreaseHeight mode, cells under it rise to 2/10 = 0.2. Cell (3,3),
    /// preset to 0.5, keeps 0.5 because it is already higher. Cell (5,3), outside the box, stays 0.
    /// </summary>
    [Fact]
    public void TerrainPlaneSetterSetsHeights()
    {
        TerrainPlaneSetter t = Setter();
        t.testTransform.position = new Vector3(5, 3, 4);
        t.SetToTestHeight();
        t.testXIndex = 5; t.testYIndex = 4;
        Assert.Equal(0.3f, t.GetToTargetPositionHeight(), 5);
        t.testTransform.position = Vector3.zero;
        t.SetToTestPosition();
        Assert.Equal(3, t.testTransform.position.y, 4);
        var box = Add<BoxCollider>("Box");
        box.center = new Vector3(3, 1, 3); box.size = new Vector3(2, 2, 2);
        t.targetTerrain.terrainData.SetHeights(3, 3, new float[,] { { 0.5f } });
        t.targetShadeCollider = box;
        t.setterMode = Mode.OnlyIncreaseHeight;
        t.SetTerrainPlane();
        Assert.Equal((0.2f, 0.2f, 0.5f, 0f), (H(t, 2, 3), H(t, 4, 2), H(t, 3, 3), H(t, 5, 3)));
    }

    [Fact]
    public void TerrainHeightModesAndBounds()
    {
        TerrainPlaneSetter t = Setter();
        t.SetTerrainHeight(new Vector3(1, 4, 1));
        // OnlyDecreaseHeigh aims at 0.6 where the cell holds 0.4, so the cell is expected to stay
        // 0.4; the next call at 2 units lowers it to 0.2.
        t.SetTerrainHeight(new Vector3(1, 6, 1), Mode.OnlyDecreaseHeigh);
        Assert.Equal(0.4f, H(t, 1, 1), 5);
        t.SetTerrainHeight(new Vector3(1, 2, 1), Mode.OnlyDecreaseHeigh);
        // Index −1 on x and 11 on z fall outside the 0..10 grid; these calls are expected to
        // return without throwing and to leave (1,1) at 0.2.
        t.SetTerrainHeight(new Vector3(-1, 5, 1));
        t.SetTerrainHeight(new Vector3(1, 5, 11));
        Assert.Equal(0.2f, H(t, 1, 1), 5);
    }

    /// <summary>
    /// Adding SetGameObjectLayer to Root is expected, with no frame run, to put both Root and its
    /// grandchild Leaf on layer 8, so the change reaches down the hierarchy.
    /// </summary>
    [Fact]
    public void SetGameObjectLayerPutsTreeOnGround()
    {
        var leaf = Add<MeshFilter>("Leaf", Add<MeshFilter>("Branch", root).gameObject);
        root.AddComponent<SetGameObjectLayer>();
        Assert.Equal((8, 8), (root.layer, leaf.gameObject.layer));
    }
}
