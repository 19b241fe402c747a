using UnityEngine;

/// <summary>
/// Cancel button of the purchase confirmation dialog.
/// </summary>
public class NoSure : MonoBehaviour {

	GameObject shop;

	// Use this for initialization
	void Start () {
		shop = GameObject.Find ("ShopManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Closes the dialog without buying; needs Start to have found ShopManager.
	/// </summary>
	public void OnMouseUpAsButton(){
		shop.GetComponent<ShopMenu> ().CancelPurchase ();
	}
}
