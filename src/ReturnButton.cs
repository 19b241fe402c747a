/*
 * Leaves the current scene on click. It goes to "Shop" when ShopImp.sv, read once in Start, says
 * the player came from the shop, and to "Menu" otherwise. Before leaving it rewrites that file
 * with the flag cleared and the stored bonus index kept, so a later return goes to the menu unless
 * the shop sets the flag again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary; 
using System.IO; 

public class ReturnButton : MonoBehaviour
{
    bool shop;
    int bon;

    void Start()
    {
        // Reading in Start fixes the destination for this object's lifetime; a missing or
        // unreadable file leaves shop false, so the button goes to "Menu".
        Load();
    }
    void Update()
    {
        
    }
    public void OnMouseUpAsButton()
    {
        // Save writes false to the file but leaves this object's shop field as loaded, which still
        // picks the scene below.
        Save();
        if (GameObject.Find("Banner"))
        {
            GameObject gm = GameObject.Find("Banner");
            gm.GetComponent<BannerResult>().End();
        }
        if (!this.shop)
        {
            SceneManager.LoadScene("Menu", LoadSceneMode.Single);
        }
        else
        {
            SceneManager.LoadScene("Shop", LoadSceneMode.Single);
        }
    }
    void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/ShopImp.sv"))
        {
            FileStream stream = new FileStream(Application.persistentDataPath + "/saves/ShopImp.sv", FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                ShopImp sg = (ShopImp)formatter.Deserialize(stream);
                // записываем полученные значения в переменные игры
                this.shop = sg.shop;
                this.bon = sg.BonusIndex;
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
            finally
            {
                stream.Close();
            }
        }
        else
        {
        }
    }
    public void Save()
    {
        ShopImp sg = new ShopImp();
        sg.shop = false;
        sg.BonusIndex = this.bon;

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
