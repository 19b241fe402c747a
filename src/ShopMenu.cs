/*
 * Runs the shop screen where coins are spent on bonus items. Start finds the UI objects by name,
 * loads the coin balance and the per-bonus counts from binary files under
 * persistentDataPath/saves, sets the prices, and reselects the bonus stored in ShopImp.sv. Update
 * redraws the screen every frame from bonusbuy, to, money and kol, and enables the buy buttons
 * only when the total cost is affordable. Buy opens the Sure confirmation panel. Yes, reached
 * through YesSure, charges the cost, adds the items and rewrites both save files, while
 * CancelPurchase closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class ShopMenu : MonoBehaviour {

	GameObject TextMoney;
	GameObject TextBonus;
	GameObject Mor;
	GameObject Les;
	GameObject To;
	GameObject Improvements;
	GameObject BuyMoney;
	GameObject Buys;
	public GameObject Sure;

	public GameObject[] Light = new GameObject[5];
	public GameObject[] Size = new GameObject[5];

	long money;
	long record;

	string[] textbonus = new string[5];

	/// <summary>
	/// Index of the selected bonus; -1 means none is selected, which hides the price and
	/// improvement controls.
	/// </summary>
	public int bonusbuy = -1;
	/// <summary>
	/// Quantity to buy. Less keeps it at 1 or more, and it is reset to 1 after a purchase.
	/// </summary>
	int to = 1;

	long[] price = new long[5];

	/// <summary>
	/// Owned count per bonus. Only slots 0 to 5 are loaded and saved, and Update shows slots 0 to
	/// 4.
	/// </summary>
	int[] kol= new int[10];

	bool ads=true;
	/// <summary>
	/// Fraction of the height left uncovered at the top of the window: anchorMax.y becomes 1 -
	/// 0.068 = 0.932.
	/// </summary>
	float sizeads = 0.068f;

	// Use this for initialization
	void Start () {
		if (ads) {
			GameObject Window = GameObject.Find ("window");
			Window.GetComponent<RectTransform> ().anchorMax = new Vector2 (1, 1 - sizeads);
		}
		TextMoney = GameObject.Find ("Money");
		TextBonus = GameObject.Find ("TextBonus");
		Mor = GameObject.Find ("More");
		Les = GameObject.Find ("Less");
		To = GameObject.Find ("To");
		Improvements = GameObject.Find ("Improvements");
		BuyMoney = GameObject.Find ("Buy money");
		Buys = GameObject.Find ("Buy");
		Load ();
		LoadBonus ();
		TextMoney.GetComponent<Text> ().text = "" + money;
		textbonus[0] = "Магнит бла-бла-бла";
		textbonus[1] = "Свет и бла-бла-бла";
		textbonus[2] = "Радиус шара и бла-бла-бла";
		textbonus[3] = "Снижение вероятности потери жизни при столкновении с элементами игры";
		textbonus[4] = "Дополнительная жизнь ням-ням";

		for (int i = 0; i < 5; i++) {
			// Prices rise by 100 per index: 500, 600, 700, 800 and 900.
			price [i] = 500+i*100;
		}

		if (File.Exists (Application.persistentDataPath + "/saves/ShopImp.sv")) {
			FileStream stream = new FileStream (Application.persistentDataPath + "/saves/ShopImp.sv",
				FileMode.Open);
			BinaryFormatter formatter = new BinaryFormatter ();
			// The binder makes deserialization fail unless the stream holds a ShopImp; the error
			// is only logged.
			formatter.Binder = new SaveBinder (typeof(ShopImp));
			try{
				ShopImp save = (ShopImp)formatter.Deserialize(stream);
				int bon = save.BonusIndex;
				if (bon >= 0)
					BonusClick (bon);
			}catch(System.Exception e) {
				Debug.Log (e.Message);
			}
			finally {
				stream.Close ();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		To.GetComponent<Text> ().text = ""+to;
		TextMoney.GetComponent<Text> ().text = "" + money;
		if (bonusbuy >= 0) {
			BuyMoney.SetActive (true);
			BuyMoney.GetComponent<Text> ().text = "" + (price [bonusbuy] * to);
			Improvements.SetActive (true);
			TextBonus.GetComponent<Text> ().text = textbonus[bonusbuy];
			// Example: bonus 2 with to = 3 costs 700 * 3 = 2100, so a balance of 2000 disables
			// both buttons and colours them red.
			if (money < price [bonusbuy] * to) {
				BuyMoney.GetComponent<Button> ().interactable = false;
				Buys.GetComponent<Button> ().interactable = false;
				BuyMoney.GetComponent<Text> ().color = new Color (255, 0, 0);
				Buys.GetComponent<Text> ().color = new Color (255, 0, 0);
			}else{
				BuyMoney.GetComponent<Button> ().interactable = true;
				Buys.GetComponent<Button> ().interactable = true;
				BuyMoney.GetComponent<Text> ().color = new Color (255, 255, 255);
				Buys.GetComponent<Text> ().color = new Color (255, 255, 255);
			}
		} else {
			BuyMoney.SetActive(false);
			Improvements.SetActive(false);
			TextBonus.GetComponent<Text> ().text = "Выберите бонус";
		}
		for (int a = 0; a < 5; a++) {
			Size [a].GetComponent<Text> ().text="" + kol [a];
		}
	}

	public void Buy (){
		if (bonusbuy >= 0)
			Sure.SetActive (true);
	}

	public void Yes(){
		// The cost is checked again here, so an unaffordable confirmation leaves the balance, the
		// counts and the open panel unchanged.
		if (money < price [bonusbuy] * to)
			return;
		kol[bonusbuy]=kol[bonusbuy]+to;
		money = money - price [bonusbuy] * to;
		// Both files are rewritten right after the change, so the new balance and counts are on
		// disk before the panel closes.
		Save ();
		SaveBonus ();
		to = 1;
		Sure.SetActive (false);
	}

	public void CancelPurchase(){
		Sure.SetActive (false);
	}

	public void  BonusClick(int bon){
		bonusbuy = bon;
		for (int a = 0; a < 5; a++) {
			// All five highlights are turned off first, so only the chosen bonus stays lit.
			Light [a].SetActive (false);
		}
		Light [bon].SetActive (true);
	}

	public void More(){
		to = to + 1;
	}

	public void Less(){
		to = to - 1;
		// Going below 1 is clamped: from 1, to drops to 0 and Max(0, 1) restores 1.
		to = Mathf.Max (to, 1);
	}

	public void Save(){
		SaveMenu save = new SaveMenu ();
		save.money = money;
		save.record = record;
		if (!Directory.Exists (Application.persistentDataPath + "/saves")) {
			Directory.CreateDirectory (Application.persistentDataPath + "/saves");
		}
		FileStream stream = new FileStream (Application.persistentDataPath + "/saves/savemenu.sv",
			FileMode.Create);
		BinaryFormatter formatter = new BinaryFormatter ();
		formatter.Serialize (stream, save);
		stream.Close ();
	}


	public void Load(){
		if (File.Exists (Application.persistentDataPath + "/saves/savemenu.sv")) {
			FileStream stream = new FileStream (Application.persistentDataPath + "/saves/savemenu.sv",
				FileMode.Open);
			BinaryFormatter formatter = new BinaryFormatter ();
			formatter.Binder = new SaveBinder (typeof(SaveMenu));
			try{
				SaveMenu save = (SaveMenu)formatter.Deserialize(stream);
				money = save.money;
				record = save.record;
			}catch(System.Exception e) {
				Debug.Log (e.Message);
			}
			finally {
				stream.Close ();
			}
		} else {
			// With no file yet, the current values are written to create it; on a fresh object
			// these are zero.
			Save ();
		}
	}

	public void SaveBonus(){
		SaveBonus save = new SaveBonus ();
		for (int i = 0; i < 6; i++) {
			save.Bonuses [i] = kol [i];
		}
		if (!Directory.Exists (Application.persistentDataPath + "/saves")) {
			Directory.CreateDirectory (Application.persistentDataPath + "/saves");
		}
		FileStream stream = new FileStream (Application.persistentDataPath + "/saves/savebonus.sv",
			FileMode.Create);
		BinaryFormatter formatter = new BinaryFormatter ();
		formatter.Serialize (stream, save);
		stream.Close ();
	}


	public void LoadBonus(){
		if (File.Exists (Application.persistentDataPath + "/saves/savebonus.sv")) {
			FileStream stream = new FileStream (Application.persistentDataPath + "/saves/savebonus.sv",
				FileMode.Open);
			BinaryFormatter formatter = new BinaryFormatter ();
			formatter.Binder = new SaveBinder (typeof(SaveBonus));
			try{
				SaveBonus save = (SaveBonus)formatter.Deserialize(stream);
				for (int i = 0; i < 6; i++) {
					kol[i]=save.Bonuses [i];
				}
			}catch(System.Exception e) {
				Debug.Log (e.Message);
			}
			finally {
				stream.Close ();
			}
		} else {
			// A missing bonus file sets the first six counts to zero and writes a new file.
			for (int i = 0; i < 6; i++) {
				kol[i]=0;
			}
			SaveBonus ();
		}
	}

	/// <summary>
	/// Limits BinaryFormatter to one expected type. BindToType returns that type when the stored
	/// full name matches, and otherwise throws SerializationException, which the load methods catch
	/// and log.
	/// </summary>
	class SaveBinder : SerializationBinder {

		System.Type allowed;

		public SaveBinder (System.Type allowed){
			this.allowed = allowed;
		}

		public override System.Type BindToType (string assemblyName, string typeName){
			if (typeName == allowed.FullName)
				return allowed;
			throw new SerializationException ("Unexpected type in save file: " + typeName);
		}
	}

}
