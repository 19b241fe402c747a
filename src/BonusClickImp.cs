using UnityEngine;

public class BonusClickImp : MonoBehaviour
{
    private int action;
    GameObject shop;
    // Start is called before the first frame update
    void Start()
    {
        action = int.Parse(this.gameObject.name);
        shop = GameObject.Find("ImprovementsManager");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnMouseUpAsButton()
    {
        shop.GetComponent<improvements>().BonusClick(action);
    }
}
