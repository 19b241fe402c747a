/*
 * Forwards a click on this object to the Buy method of the improvements component on
 * "ImprovementsManager".
 */
using UnityEngine;

public class BuyImp : MonoBehaviour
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
        improvements.GetComponent<improvements>().Buy();
    }
}
