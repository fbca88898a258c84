/*
 * Builds a column of ItemBuyButton entries by cloning a hidden template under a panel, one for
 * each GDEItemData, each moved a fixed step from the template. The first CreatList call makes the
 * clones and sets isFreash. Every later call only reloads data into the existing buttons by index.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
using UnityEngine.UI;

public class ItemListCtrl : MonoBehaviour
{

	public RectTransform plane;
	public GameObject copyobj;

	Vector2 startpos;

	public enum ItemType
	{
		paint,
		wheel
		}

		public Vector2 offectDistance;

		public bool isScroll;
		public bool isFreash;
		public ItemType itemType;

		public List<GameObject> list = new List<GameObject> ();
		public int NowItemIndex = -1;
		public List<ItemBuyButton> itemlist = new List<ItemBuyButton> ();

	// Use this for initialization
	void Start ()
	{
		// The template stays hidden; each clone is activated on its own.
		copyobj.SetActive (false);
	}

	public void CreatList (List<GDEItemData> datas)
	{
		if (isFreash) {
			FreashData (datas);
			return;
		}
		Debug.Log ("创建列表:" + itemType);

		list = new List<GameObject> ();
		startpos = copyobj.GetComponent<RectTransform> ().anchoredPosition;
		if (isScroll) {
			// The panel height is the item count times the absolute vertical step. For example, 5
			// items with a step of -60 give a height of 300, and the width is fixed at 140.
			plane.sizeDelta = new Vector2 (140, datas.Count * Mathf.Abs (offectDistance.y));
			plane.GetComponent<Image> ().enabled = false;
		}
		for (int i = 0; i < datas.Count; i++) {
			GameObject tempobj = Instantiate (copyobj);
			tempobj.transform.SetParent (plane);
			tempobj.transform.localScale = Vector3.one;
			tempobj.SetActive (true);
			tempobj.name = "ItemListInfo_[" + i + "]";
			// Item i sits at start + i * step, so item 0 takes the template's own position.
			tempobj.GetComponent<RectTransform> ().anchoredPosition =
				new Vector2 (startpos.x + i * offectDistance.x, startpos.y + i * offectDistance.y);
			ItemBuyButton infocontrol = tempobj.GetComponent<ItemBuyButton> ();
			list.Add (tempobj);
			itemlist.Add (infocontrol);
			infocontrol.LoadData (datas [i]);
		}
		isFreash = true;
	}

	public void FreashData (List<GDEItemData> datas)
	{
		isFreash = true;
		// Expects itemlist to hold at least as many buttons as datas, matched by index.
		for (int i = 0; i < datas.Count; i++) {
			itemlist [i].LoadData (datas [i]);
		}
	}
}
