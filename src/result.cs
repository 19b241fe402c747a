/*
 * Results screen shown after a game. It reads the finished run from saveresult.sv, deletes that
 * file, and adds a level-based reward to the money loaded from savemenu.sv. The reward is scaled
 * by a coefficient derived from one upgrade level in SaveSpecifications.sv. Play time is shown as
 * days, hours, minutes and seconds, and a new-record marker appears when the level beats the
 * stored record. LoadMenu must run before the reward is added, and Save then writes the money and
 * the larger of level and record.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class result : MonoBehaviour {
    public GameObject TextTime;
    public GameObject TextLvl;
    public GameObject TextMoney;
    public GameObject NewRecord;
    private double timegame;
    private int Lvl;
    private long money;
    private long record;
    private String timeg;
    private double coefmoney = 1.1f;
    /// <summary>
    /// Only the first 6 rows and 3 columns are filled from the save; every other entry stays 0.
    /// </summary>
    private int[,] bonusSpec = new int[10, 10];
    private bool ads = true;
    private float sizeads = 0.068f;
    // Use this for initialization
    void Start() {
        if (ads)
        {
            GameObject window = GameObject.Find("window");
            window.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1 - sizeads);
        }
        LoadImprovements();
        // Example: bonusSpec[5,0] = 0 gives 0.83, 1 gives 1.0, and 3 gives 0.833 + 0.501 = 1.334,
        // rounded to 1.33.
        coefmoney = System.Math.Round((0.833f + 0.167f * bonusSpec[5, 0]), 2);
        LoadResult();
        // The result file is deleted right after it is read, so reopening this screen finds no
        // file, leaves Lvl at 0 and adds no money.
        SaveResultDestroy();
        //--- обработка результата 
        LoadMenu();
        // Example: Lvl 10 gives 10^2.5 ≈ 316.2, which is divided by 10 and truncated to 31; with
        // coefficient 1.33 the reward is (long)41.23 = 41.
        int money1 = (int)(Mathf.Pow(Lvl, 2.5f) / 10);
        TextMoney.GetComponent<Text>().text = money1 + " (x" + coefmoney + ") = " + (long)(money1 * coefmoney);
        money = money + (long)(money1 * coefmoney);
        TextLvl.GetComponent<Text>().text = Lvl + " ";
        int timeseconds = (int)timegame;

        // Example: 3725 s splits into 0 days, 1 hour, 2 minutes and 5 seconds, shown as "1 ч 2 м 5
        // c " because each zero unit except seconds is skipped.
        int days = timeseconds / (60 * 60 * 24);
        int hours = (timeseconds - days * 86400) / (60 * 60);
        int minutes = (timeseconds - days * 86400 - hours * 3600) / 60;
        int seconds = timeseconds - days * 86400 - hours * 3600 - minutes * 60;


        if (days != 0)
        {
            timeg += days + " д ";
        }

        if (hours != 0)
        {
            timeg += hours + " ч ";
        }

        if (minutes != 0)
        {
            timeg += minutes + " м ";
        }
        timeg += seconds + " c ";
        print(timeg);
        TextTime.GetComponent<Text>().text = timeg;
        // Only a strictly higher level shows the marker, while Save stores Mathf.Max(Lvl, record)
        // either way.
        if (record < Lvl)
        {
            NewRecord.gameObject.SetActive(true);
        }
        if (money < 0) money = 0;
        Save();
    }
    public void Save()
    {
        SaveMenu s = new SaveMenu();
        s.money = money;
        s.record = (long)Mathf.Max(Lvl, record);
        if (!Directory.Exists(Application.persistentDataPath + "/saves"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/saves");
        }
        FileStream file = new FileStream(Application.persistentDataPath + "/saves/savemenu.sv", FileMode.Create);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(file, s);
        file.Close();
    }

    public void LoadResult()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/saveresult.sv"))
        {
            FileStream file = new FileStream(Application.persistentDataPath + "/saves/saveresult.sv", FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                SaveResult s = (SaveResult)bf.Deserialize(file);
                // Lvl is one less than the stored value, so a stored 1 yields level 0 and no
                // reward.
                Lvl = s.Lvl - 1;
                timegame = s.timegame;
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
            finally
            {
                file.Close();
            }
        }
    }
    private void SaveResultDestroy()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/saveresult.sv"))
        {
            File.Delete(Application.persistentDataPath + "/saves/saveresult.sv");//уничтожить
        }
    }

    /// <summary>
    /// If the file is missing or unreadable, money and record keep their defaults of 0, and Save
    /// then writes only this run's reward and level.
    /// </summary>
    public void LoadMenu()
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
                Debug.Log(ex.Message);
            }
            finally
            {
                file.Close();
            }
        }
    }
    /// <summary>
    /// A missing or unreadable file leaves bonusSpec all zero, which gives the base coefficient
    /// 0.83.
    /// </summary>
    public void LoadImprovements()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/SaveSpecifications.sv"))
        {
            FileStream file = new FileStream(Application.persistentDataPath + "/saves/SaveSpecifications.sv", FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                SaveSpecifications s = (SaveSpecifications)bf.Deserialize(file);
                for (int i = 0; i < 6; ++i)
                {
                    for (int j = 0; j < 3; ++j)
                    {
                        bonusSpec[i, j] = s.bonusSpec[i, j];
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex.Message);
            }
            finally
            {
                file.Close();
            }
        }
    }
    // Update is called once per frame
    void Update () {
    }
}
