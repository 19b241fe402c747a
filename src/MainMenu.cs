/*
 * Main menu screen that reserves a top strip for ads, then loads the saved money and record from
 * savemenu.sv and shows them. It also resets the shop state file. Save and Load share the saves
 * folder under the persistent data path and serialize SaveMenu with BinaryFormatter. When the file
 * is missing, Load falls back to Save, so the first launch writes a file holding zeros.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
    public GameObject TextMoney;
    public GameObject TextRecord;
    private long money;
    private long record;
    private bool ads = true;
    /// <summary>
    /// Fraction of the parent height kept free at the top; the window's anchorMax y becomes 1 -
    /// 0.068 = 0.932.
    /// </summary>
    private float sizeads = 0.068f;
    // Use this for initialization
    void Start () {
        if (ads)
        {
            GameObject window = GameObject.Find("window");
            window.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1 - sizeads);
        }
        // Load must run before the texts are filled, otherwise they show the default 0.
        Load();
        TextMoney.GetComponent<Text>().text = money + "";
        TextRecord.GetComponent<Text>().text = "Рекорд: " + record;
        ShopImp p = new ShopImp();
        p.shop = false;
        p.BonusIndex = -1;
        if (!Directory.Exists(Application.persistentDataPath + "/saves"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/saves");
        }
        // FileMode.Create overwrites any existing ShopImp.sv, so every menu start resets shop to
        // false and BonusIndex to -1.
        FileStream file = new FileStream(Application.persistentDataPath + "/saves/ShopImp.sv", FileMode.Create);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(file, p);
        file.Close();

    }

    // Update is called once per frame
    void Update () {
    }

    public void Save()
    {
        SaveMenu s = new SaveMenu();
        s.money = money;
        s.record = record;
        if (!Directory.Exists(Application.persistentDataPath + "/saves"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/saves");
        }
        FileStream file = new FileStream(Application.persistentDataPath + "/saves/savemenu.sv", FileMode.Create);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(file, s);
        file.Close();
    }
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/savemenu.sv"))
        {
            FileStream file = new FileStream(Application.persistentDataPath + "/saves/savemenu.sv", FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                SaveMenu s = (SaveMenu)bf.Deserialize(file);
                money = s.money;
                record = s.record;
            }
            catch (System.Exception ex)
            {
                // On an unreadable file the error is only logged, money and record keep their
                // previous values, and the file is not rewritten.
                Debug.Log(ex.Message);
            }
            finally
            {
                file.Close();
            }
        }
        else
        {
            //Создаем файл
            Save();
        }
    }
}
