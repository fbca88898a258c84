/*
 * A road tile that caches its child renderers and static-batches itself 0.1 seconds after Awake.
 * ChooseRotateRandom loads the straight or the turn rule table and picks a random allowed exit for
 * the given entry code. It then turns the tile about Y to match and stores that exit in outMapVec
 * for the next tile.
 */
using UnityEngine;

public class Map : MonoBehaviour {
    public bool easy;
    public bool medium;
    public bool hard;
    Renderer[] list;



    public MapData[] mapDatas;
    public bool is90;//是否为转弯地形
    public Vector2 outMapVec;//出口地形编号
    void Awake()
    {
        list = transform.GetComponentsInChildren<Renderer>();
        Invoke("BatchObj", 0.1f);
    }
	// Use this for initialization
	void Start () {
	}
    //模型合批
    void BatchObj()
    {
        StaticBatchingUtility.Combine(gameObject);
    }
    void SetDisVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = false;
        }
    }

    public void ChooseRotateRandom(Vector2 mapVec)//根据入口获取随机地图旋转角度
    {
        if (!is90)
        {
            mapDatas = Resources.Load<GameObject>("RoadMapData/0Road").GetComponent<Map>().mapDatas;
        }
        else
        {
            mapDatas = Resources.Load<GameObject>("RoadMapData/90Road").GetComponent<Map>().mapDatas;
        }
        for (int i = 0; i < mapDatas.Length; i++)
        {
            if (mapDatas[i].inMap == mapVec)
            {
                // outMap and outRotate are parallel, so one index picks both an exit code and its
                // angle, and with no matching inMap the rotation and outMapVec stay unchanged.
                int index = Random.Range(0, mapDatas[i].outMap.Length);
                transform.eulerAngles = new Vector3(0, mapDatas[i].outRotate[index],0);
                outMapVec = mapDatas[i].outMap[index];
                return;
            }
        }
    }

    void SetVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled =true;
        }
    }
}
