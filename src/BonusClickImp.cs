using UnityEngine;

public class BonusClickImp : MonoBehaviour
{
    private int action;
    GameObject improvements;
    // Start is called before the first frame update
    void Start()
    {
        action = int.Parse(this.gameObject.name);
        improvements = GameObject.Find("ImprovementsManager");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnMouseUpAsButton()
    {
        improvements.GetComponent<improvements>().BonusClick(action);
    }
}
