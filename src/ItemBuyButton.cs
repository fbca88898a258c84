/*
 * A shop entry for a wheel, paint or side-rail item backed by a GDEItemData record. LoadData draws
 * it locked or unlocked from data.isunlcok. Clicking an unlocked entry posts a change notification
 * for its type. Clicking a locked entry opens a WatchAdToUnlockItem dialog and passes it the
 * method names BuyYes and WatchBuyOk as strings. A purchase deducts data.money only when the
 * user's balance covers it; otherwise another dialog is opened with GoShop and OnClick.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemBuyButton : MonoBehaviour
{

	public enum ItemType
	{
		wheel,
		paint,
		board
		}

		public Image paintColor;
		public Image button;
	public Image carlock;
	public Text needmoney;
	public GDEItemData data;
	public ItemType type;
	public int nowLevel;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void LoadData (GDEItemData ndata)
	{
		data = ndata;
		if (data.isunlcok) {
			SetUnLock ();
		} else {
			SetLock ();
		}
	}

	public void OnClick ()
	{
		MasterAudio.PlaySound("Menu_Click01");

		if (data.isunlcok) {
			ChangeData ();
		} else {
			if (type == ItemType.paint) {
				WatchAdToUnlockItem.AddInfo(gameObject,"Do you wanna unlock this paint?",data.money.ToString (),"BuyYes","WatchBuyOk");
			}
			if (type == ItemType.wheel) {
				WatchAdToUnlockItem.AddInfo(gameObject,"Do you wanna unlock this tyre?",data.money.ToString (),"BuyYes","WatchBuyOk");
			}
			if (type == ItemType.board) {
				WatchAdToUnlockItem.AddInfo(gameObject,"Do you wanna unlock this side rail?",data.money.ToString (),"BuyYes","WatchBuyOk");
			}
		}
	}

	/// <summary>
	/// Unlocks the same way as BuyYes, but without the balance check or the deduction.
	/// </summary>
	void WatchBuyOk(){
		data.isunlcok = true;
		SetUnLock ();
		ChangeData ();
		MasterAudio.PlaySound("Buy");
	}

	void ChangeData ()
	{
		if (type == ItemType.paint) {
			NotificationCenter.DefaultCenter.PostNotification (this, "ChangeColor");
		}
		if (type == ItemType.wheel) {
			NotificationCenter.DefaultCenter.PostNotification (this, "ChangeWheel");
		}
		if (type == ItemType.board) {
			NotificationCenter.DefaultCenter.PostNotification (this, "ChangeBoard");
		}
	}

	void BuyYes ()
	{
	
		// Example: with a balance of 500 and a price of 300, 200 is left and the item unlocks.
		// With a balance of 200 and a price of 300, nothing changes and InfoWindowsCtrl is given
		// GoShop and OnClick by name.
		if (Main.Sington ().GetUserData ().money >= data.money) {
			Main.Sington ().GetUserData ().money = Main.Sington ().GetUserData ().money - data.money;
			data.isunlcok = true;
			SetUnLock ();
			ChangeData ();
			MasterAudio.PlaySound("Buy");
		} else {
			InfoWindowsCtrl.AddInfo(gameObject,
				"Not enough cash!\nDo you wanna buy some?","GoShop",false,"OnClick");
		}
	}

	void GoShop(){
		ChangeScene.StartChange("Shop",2);
	}

	void SetLock ()
	{
		// Halving an RGBA color also halves its alpha, so alpha is reset to 1. Paint shows its own
		// color darkened; for example, (1, 0.4, 0.2) becomes (0.5, 0.2, 0.1).
		Color color = data.paintcolor * 0.5f;
		if (type == ItemType.paint) {
			color.a = 1;
			paintColor.color = color;
		}
		if (type == ItemType.wheel) {
			color = Color.white * 0.5f;
			color.a = 1;
			paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
			paintColor.SetNativeSize ();
		}
		if(type == ItemType.board){
			color = Color.white * 0.5f;
			color.a = 1;
			paintColor.SetNativeSize ();
		}
		// Whatever the type, the button is dimmed to half grey, the lock shows, and the price is
		// written.
		color = Color.white * 0.5f;
		color.a = 1;
		button.color = color;
		carlock.gameObject.SetActive (true);
		needmoney.text = "" + data.money;
	}

	void SetUnLock ()
	{
		// Paint keeps its data color, while wheel and board reset the tint to white so their
		// sprites are not tinted.
		paintColor.color = data.paintcolor;
		if (type == ItemType.wheel) {
			paintColor.sprite = Resources.Load<Sprite>("Icon/" + data.icon);
			paintColor.SetNativeSize ();
			paintColor.color = Color.white;
		}
		if(type == ItemType.board){
			paintColor.sprite = Resources.Load<Sprite>("Icon/" + "Installed");
			paintColor.SetNativeSize ();
			paintColor.color = Color.white;
		}
		button.color = Color.white;
		carlock.gameObject.SetActive (false);
	}
}
