/*
 * Forwards a click on this object to CancelPurchase on the improvements component of
 * "ImprovementsManager", which hides the confirmation panel.
 */
using UnityEngine;

public class CancelImprovementButton : MonoBehaviour
{
    GameObject improvements;
    void Start()
    {
        improvements = GameObject.Find("ImprovementsManager");
    }

    void Update()
    {
        
    }
    public void OnMouseUpAsButton()
    {
        improvements.GetComponent<improvements>().CancelPurchase();
    }
}
