using UnityEngine;

/// <summary>
/// Confirm button of the purchase confirmation dialog.
/// </summary>
public class YesSure : MonoBehaviour {

	GameObject shop;

	// Use this for initialization
	void Start () {
		shop = GameObject.Find ("ShopManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Completes the purchase through ShopMenu.Yes; requires ShopManager to exist at Start.
	/// </summary>
	public void OnMouseUpAsButton(){
		shop.GetComponent<ShopMenu> ().Yes ();
	}
}
