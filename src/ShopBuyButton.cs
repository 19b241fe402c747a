/*
 * Forwards a click on this object to the Buy method of ShopMenu on "ShopManager".
 */
using UnityEngine;

public class ShopBuyButton : MonoBehaviour
{
    GameObject shop;
    void Start()
    {
        shop = GameObject.Find("ShopManager");
    }

    void Update()
    {
        
    }
    public void OnMouseUpAsButton()
    {
        shop.GetComponent<ShopMenu>().Buy();
    }
}
