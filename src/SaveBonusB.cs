/*
 * Keeps the counts of six bonuses in step between savebonus.sv and six bonusB components. Start
 * loads the counts and the upgrade levels from SaveSpecifications.sv and pushes them into the
 * components, deriving each bonus's timing values from its levels. Update then polls the
 * components every frame and rewrites the count file whenever a count changes. Only the first six
 * entries of the ten-slot arrays are used.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary; 
using System.IO; 

public class SaveBonusB : MonoBehaviour
{
    public GameObject[] Bonus;
    int[] kol = new int[10];
    int[] kollast = new int[10];
    int[,] bonusSpec = new int[10, 10];
    float[] timebonus = new float[10];

    void Start()
    {
        LoadBonus();
        LoadImprovements();
     
        for(int i = 0; i < 6; i++)
        {
            Bonus[i].GetComponent<bonusB>().kol = kol[i];
            // timebonus falls by 10 per level of improvement 1 and TimeBonusMax rises by 3 per
            // level of improvement 0: level 1 gives 120 and 12, level 7 gives 60 and 30, and
            // levels left at 0 give 130 and 9.
            Bonus[i].GetComponent<bonusB>().timebonus = 130 - 10 * bonusSpec[i, 1];
            Bonus[i].GetComponent<bonusB>().TimeBonusMax = 9 + 3*bonusSpec[i, 0];
        }
    }
    void Update()
    {
        for(int i = 0; i < 6; i++)
        {
            // kollast holds the previous frame's count so a change made inside a bonusB component
            // is detected; several changes in one frame each trigger a full save.
            kollast[i] = kol[i];
            kol[i] = Bonus[i].GetComponent<bonusB>().kol;
            if(kollast[i] != kol[i])
            {
                SaveBonus();
            }
        }

    }
    public void SaveBonus()
    {
        SaveBonus sg = new SaveBonus();
        for(int i = 0; i < 6; i++)
        {
            sg.Bonuses[i] = kol[i];
        }
        if (!Directory.Exists(Application.persistentDataPath + "/saves"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/saves");
        }
        FileStream stream = new FileStream(Application.persistentDataPath + "/saves/savebonus.sv", FileMode.Create);
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(stream, sg);
        stream.Close();
    }
    public void LoadBonus()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/savebonus.sv"))
        {
            FileStream stream = new FileStream(Application.persistentDataPath + "/saves/savebonus.sv", FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                SaveBonus sg = (SaveBonus)formatter.Deserialize(stream);
                // записываем полученные значения в переменные игры
                for(int i = 0; i < 6; i++)
                {
                    kol[i]=sg.Bonuses[i];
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
            // With no save file every count starts at 0 and the file is created at once, so later
            // loads find it.
            for (int i = 0; i < 6; i++)
            {
                kol[i] = 0;
            }
            SaveBonus();
        }
    }
    public void LoadImprovements()
    {
        // A missing or unreadable specifications file leaves bonusSpec at zero and is not
        // recreated here.
        if(File.Exists(Application.persistentDataPath + "/saves/SaveSpecifications.sv"))
        {
            FileStream stream = new FileStream(Application.persistentDataPath + "/saves/SaveSpecifications.sv", FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                SaveSpecifications sg = (SaveSpecifications)formatter.Deserialize(stream);
                // записываем полученные значения в переменные игры
                for(int i = 0; i < 6; i++)
                {
                    for(int j = 0; j < 3; j++)
                    {
                        bonusSpec[i, j] = sg.bonusSpec[i,j];
                    }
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
