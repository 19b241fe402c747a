/*
 * Runs the upgrade screen, where the player picks one of six bonuses and one of its three
 * improvements, then buys a level after confirming. Levels live in bonusSpec (1 to 7) and
 * SaveSpecifications.sv, and money and record live in savemenu.sv. NewPrice recomputes price from
 * the levels. Start loads both files, then reads ShopImp.sv to preselect a bonus. Update redraws
 * labels and button states every frame from bonusbuy, bonusimp, money and price, while the click
 * handlers only change those fields and the highlights.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary; 
using System.IO; 

public class improvements : MonoBehaviour
{
    GameObject TextMoney, TextBonus, BuyMoney, Buys;
    public GameObject Sure;
    public GameObject[] Light;
    public GameObject[] Improv;
    public GameObject[] ImprovOval;
    public GameObject[] LightImp, Size;
    
    public long money;
    long record;
    public Sprite[] spec;
    public Sprite[] spec5;
    int[,] bonusSpec = new int[10, 10];
    /// <summary>
    /// Selected bonus (0-5) and improvement (0-2); -1 means nothing chosen, and BonusClick resets
    /// bonusimp to -1 whenever the bonus changes.
    /// </summary>
    int bonusbuy = -1, bonusimp = -1;
    string[] textbonus = new string[6];
    string[,] textimp = new string[6, 3];
    long[,] price = new long[6,6];
    Color[] col = new Color[6];

    /// <summary>
    /// When true, Start lowers the top anchor of the "window" RectTransform to 1 - sizeads, leaving
    /// the top 6.8% of the screen outside it.
    /// </summary>
    bool ads = true;
    float sizeads = 0.068f;

    // Start is called before the first frame update
    void Start()
    {
        if (ads)
        {
            GameObject window = GameObject.Find("window");
            window.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1 - sizeads);
        }
        for (int i = 0; i < 6; i++)
        {
            // Every level defaults to 1 before loading, so on a first run, when LoadImprovements
            // finds no file, level 1 is saved and used everywhere.
            for (int j = 0; j < 3; j++) {
                this.bonusSpec[i, j] = 1;
            }
        }

        LoadImprovements();
        // Must follow LoadImprovements, since prices derive from the loaded levels.
        NewPrice();
        TextMoney = GameObject.Find("Money");
        TextBonus = GameObject.Find("TextBonus");
        BuyMoney = GameObject.Find("Buy money");
        Buys = GameObject.Find("Buy");

        textbonus[0] = "Магнит бла-бла-бла";
        textbonus[1] = "Свет и бла-бла-бла";
        textbonus[2] = "Радиус шара и бла-бла-бла";
        textbonus[3] = "Снижение вероятности потери жизни при столкновении с элементами игры";
        textbonus[4] = "Дополнительная жизнь ням-ням";
        textbonus[5] = "Ещё вкусняшки";

        col[0] = Color.magenta;
        col[1] = Color.yellow;
        col[2] = Color.blue;
        col[3] = Color.green;
        col[4] = Color.red;
        col[5] = Color.white;

        // Money is loaded before its label is first set; LoadShop runs last because BonusClick
        // needs Light, the colors and the UI objects found above.
        Load();
        TextMoney.GetComponent<Text>().text = money + string.Empty;
        Light[5].SetActive(true);
        
        LoadShop();
    }
    void NewPrice()
    {
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                // Price grows with the square of the current level: level 1 costs 1000, level 3
                // costs 9000 and level 6 costs 36000.
                price[i, j] = 1000 * bonusSpec[i, j] * bonusSpec[i, j];
            }
        }

    }
    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < 3; i++)
        {
            // Shows each improvement level of the selected bonus out of the maximum of 7.
            Size[i].GetComponent<Text>().text = bonusSpec[bonusbuy, i] + "/7";
        }
        TextMoney.GetComponent<Text>().text = money + string.Empty;
        if (bonusimp >= 0)
        {
            BuyMoney.SetActive(true);
            BuyMoney.GetComponent<Text>().text =
                price[bonusbuy, bonusimp] + string.Empty;
            TextBonus.GetComponent<Text>().text = textbonus[bonusbuy];

            // Too little money disables both buttons and turns their text red; at level 7 the
            // price is hidden and the text is white in either branch, and the buttons stay
            // disabled.
            if (money < price[bonusbuy, bonusimp]) {
                BuyMoney.GetComponent<Button>().interactable = false;
                Buys.GetComponent<Button>().interactable = false;
                BuyMoney.GetComponent<Text>().color = new Color(255, 0, 0);
                Buys.GetComponent<Text>().color = new Color(255, 0, 0);

                if(bonusSpec[bonusbuy, bonusimp] == 7)
                {
                    BuyMoney.SetActive(false);
                    BuyMoney.GetComponent<Button>().interactable = false;
                    Buys.GetComponent<Button>().interactable = false;
                    BuyMoney.GetComponent<Text>().color = new Color(255, 255, 255);
                    Buys.GetComponent<Text>().color = new Color(255, 255, 255);
                }
            }
            else
            {
                if (bonusSpec[bonusbuy, bonusimp] == 7)
                {

                    BuyMoney.SetActive(false);
                    BuyMoney.GetComponent<Button>().interactable = false;
                    Buys.GetComponent<Button>().interactable = false;
                }
                else
                {
                    BuyMoney.GetComponent<Button>().interactable = true;
                    Buys.GetComponent<Button>().interactable = true;
                }
                BuyMoney.GetComponent<Text>().color = new Color(255, 255, 255);
                Buys.GetComponent<Text>().color = new Color(255, 255, 255);

            }
        }
        else
        {
            BuyMoney.SetActive(false);
            Buys.GetComponent<Button>().interactable = false;
            TextBonus.GetComponent<Text>().text = "Выберите бонус и улучшение";
        }
        
        // Bonus 5 has its own three icons; every other bonus shares spec[5] and spec[6] and shows
        // its own icon spec[bonusbuy] in the third slot.
        if(bonusbuy == 5)
        {
            Improv[0].GetComponent<Image>().sprite = spec5[0];
            Improv[1].GetComponent<Image>().sprite = spec5[1];
            Improv[2].GetComponent<Image>().sprite = spec5[2];

        }
        else
        {
            Improv[0].GetComponent<Image>().sprite = spec[5];
            Improv[1].GetComponent<Image>().sprite = spec[6];
            Improv[2].GetComponent<Image>().sprite = spec[bonusbuy];
        }
    }
    public void BonusClick(int bon)
    {
        // Moves the highlight to the chosen bonus and tints all three improvement slots, their
        // lights and level labels with its color. It also clears the improvement choice, so a new
        // one must be picked.
        bonusbuy = bon;
        for (int i = 0; i < 6; i++)
        {
            Light[i].SetActive(false);
        }
        Light[bon].SetActive(true);
        for (int i = 0; i < 3; i++)
        {
            LightImp[i].SetActive(false);
            Improv[i].GetComponent<Image>().color = col[bon];
            ImprovOval[i].GetComponent<Image>().color = col[bon];
            LightImp[i].GetComponent<Light>().color = col[bon];
            Size[i].GetComponent<Text>().color = col[bon];
            bonusimp = -1;
        }
        BuyMoney.GetComponent<Text>().color = new Color(255, 255, 255);
        Buys.GetComponent<Text>().color = new Color(255, 255, 255);
    }
    public void BonusClickImprov(int bon)
    {
        bonusimp = bon;
        for (int i = 0; i < 3; i++)
        {
            LightImp[i].SetActive(false);
        }
        LightImp[bon].SetActive(true);
    }
    public void Buy()
    {
        // Only opens the Sure confirmation panel; the money and level checks happen in Yes.
        if(bonusbuy >= 0)
        {
            Sure.SetActive(true);
        }
    }
    public void Yes()
    {
        // Repeats Update's checks so confirming cannot spend more than money or raise a level past
        // 7.
        if (money < price[bonusbuy, bonusimp] || bonusSpec[bonusbuy, bonusimp] == 7)
        {
            return;
        }
        // The price paid is for the level before the increment: going from level 2 to 3 costs
        // 4000, and NewPrice then sets the next step to 9000. Both files are written before prices
        // are recomputed.
        this.bonusSpec[bonusbuy, bonusimp]++;
        this.money -= price[bonusbuy, bonusimp];
        SaveImprovements();
        Save();
        NewPrice();
        Sure.SetActive(false);
    }
    public void CancelPurchase()
    {
       Sure.SetActive(false);
    }

    public void Save()
    {
        SaveMenu sg = new SaveMenu();
        // записываем все нужные значения из игры в поля класса SaveMenu
        sg.money = money;
        // record is written back as loaded, so overwriting savemenu.sv keeps it.
        sg.record = record;
        // сериализуем переменную sg и записываем в файл
        if (!Directory.Exists(Application.persistentDataPath + "/saves"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/saves");
        }
        FileStream stream = new FileStream(Application.persistentDataPath + "/saves/savemenu.sv", FileMode.Create);
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(stream, sg);
        stream.Close();
    }
    public void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/savemenu.sv"))
        {
            FileStream stream = new FileStream(Application.persistentDataPath + "/saves/savemenu.sv", FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                SaveMenu sg = (SaveMenu)formatter.Deserialize(stream);
                // записываем полученные значения в переменные игры
                money = sg.money;
                record = sg.record;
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
            // With no file, Save writes the current money and record, creating the file for later
            // loads.
            Save();
        }
    }

    public void LoadImprovements()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/SaveSpecifications.sv"))
        {
            FileStream stream = new FileStream(Application.persistentDataPath + "/saves/SaveSpecifications.sv", FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                SaveSpecifications sg = (SaveSpecifications)formatter.Deserialize(stream);
                // записываем полученные значения в переменные игры
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        bonusSpec[i, j] = sg.bonusSpec[i, j];
                    }
                }

            }
            catch (System.Exception ex)
            {
                // An unreadable file leaves the level-1 defaults in use without rewriting it.
                Debug.Log(ex.Message);
            }
            finally
            {
                stream.Close();
            }
        }
        else
        {
            // A missing specifications file is created from the level-1 defaults set in Start.
            SaveImprovements();
        }
    }
    public void SaveImprovements()
    {
        SaveSpecifications sg = new SaveSpecifications();
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                sg.bonusSpec[i, j] = bonusSpec[i, j];
            }
        }
        if (!Directory.Exists(Application.persistentDataPath + "/saves"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/saves");
        }
        FileStream stream = new FileStream(Application.persistentDataPath + "/saves/SaveSpecifications.sv", FileMode.Create);
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(stream, sg);
        stream.Close();
    }
    void LoadShop()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/ShopImp.sv"))
        {
            FileStream stream = new FileStream(Application.persistentDataPath + "/saves/ShopImp.sv", FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                ShopImp sg = (ShopImp)formatter.Deserialize(stream);
                // записываем полученные значения в переменные игры
                if(sg.shop)
                {
                    BonusClick(sg.BonusIndex);
                }
                else
                {
                    BonusClick(5);
                }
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
}
