/*
 * On click, leaves the shop for the Improvements scene. First it calls End on the BannerResult of
 * a "Banner" object when one exists. It also records in ShopImp.sv that the move came from the
 * shop, together with the bonus currently chosen there.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary; 
using System.IO; 

public class improv : MonoBehaviour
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
        if (GameObject.Find("Banner"))
        {
            GameObject gm = GameObject.Find("Banner");
            gm.GetComponent<BannerResult>().End();
            print("ooo");
        }
        // Written before LoadScene so the file is complete when the next scene's scripts read it.
        Save();
        SceneManager.LoadScene("Improvements", LoadSceneMode.Single);
    }
    public void Save()
    {
        ShopImp sg = new ShopImp();
        // The true flag lets the return button go back to "Shop" rather than "Menu" and lets the
        // improvements screen preselect BonusIndex.
        sg.shop = true;
        sg.BonusIndex = shop.GetComponent<ShopMenu>().bonusbuy;

        // сериализуем переменную sg и записываем в файл
        if (!Directory.Exists(Application.persistentDataPath + "/saves"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/saves");
        }
        FileStream stream = new FileStream(Application.persistentDataPath + "/saves/ShopImp.sv", FileMode.Create);
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(stream, sg);
        stream.Close();
    }
}
