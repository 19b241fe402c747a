/*
 * Runs one round of play. It lays out the play field and turns touch drags into one of two things:
 * the opening launch of the ball, or a new drawn wall. Each time the health pickup is gone, the
 * round moves up a level. Start reads the upgrade values and creates the pickup, then restores any
 * saved round over those defaults. Walls and obstacles live in growable arrays counted by iw and
 * io, which Pause, Save and Load all walk. Pausing writes the round to disk, and reaching zero hp
 * turns that save into a result record and opens the result scene.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

    /// <summary>
    /// Slots can hold null once an object is destroyed, and every loop over wall or obj checks for
    /// that. Only indices below iw or io are in use.
    /// </summary>
    private GameObject[] wall = new GameObject[1000];
    private GameObject[] obj = new GameObject[1000];
    private GameObject ball;
    private GameObject display;
    public GameObject hps;
    public GameObject walls;
    public GameObject objs;
    public GameObject starts;
    public GameObject bonuses;
    private GameObject TextHp;
    private GameObject TextLvl;
    public GameObject PauseGames;
    public int Hp;
    public int Lvl;
    /// <summary>
    /// Next free index in wall. NewWall and RestoreWall double the array when it is full, for
    /// example from 1000 to 2000 slots.
    /// </summary>
    private int iw = 0;
    private int io = 0;
    private GameObject bonus;
    private GameObject hp;
    private GameObject start;
    private GameObject starttrack;
    private GameObject ballstart;
    private double timeafter;
    private double timemin;
    private float Width;
    private float Height;
    private int XYMove = 0;
    private BoxCollider lineCollider;
    private Vector3 XYstart;
    private Vector3 XYmove;
    private Vector3 XYfinish;
    public bool PauseGame;
    private string path;
    private double timegame;
    public double TimeBonus;
    public double TimeBonusRandom;
    public GameObject[] BonusB;
    private float dW = 1080;
    private float dH = 1920;
    /// <summary>
    /// Upgrade levels filled by LoadImprovements. Only [5,2] is read here, and each level of it
    /// adds two starting hp.
    /// </summary>
    private int[,] bonusSpec = new int[10, 10];
    public bool firststart = true;
    /// <summary>
    /// Fraction of the half height inside which touches count. Start subtracts sizeads when the
    /// banner strip is on, so 0.835 minus 0.068 gives 0.767.
    /// </summary>
    private float sizebar = 0.835f;
    private float sizeads = 0.068f;
    /// <summary>
    /// Set whenever the ball moves and cleared after a save, so repeated pauses without movement
    /// write the file only once.
    /// </summary>
    private bool sv = true;
    private bool ads = true;

    void Start()
    {
            
        // Lowers the top anchor of the window object by the banner height so the play UI sits
        // below the banner.
        if (ads)
        {
            var window = GameObject.Find("window");
            window.GetComponent<RectTransform>().anchorMax = new Vector2(1, 1 - sizeads);
            sizebar = sizebar - sizeads;
        }
        // The first bonus appears after 60 seconds of play; Update drops later intervals to 30.
        TimeBonusRandom = 60;
        LoadImprovements();
        
        this.ball = GameObject.Find("ball");
        
        display = GameObject.Find("screen");
        TextHp = GameObject.Find("TextHp");
        TextLvl = GameObject.Find("TextLvl");
        // Creates one obstacle and destroys it straight away, which leaves a null in obj[0] that
        // the loops skip.
        NewObject();
        Destroy(obj[io - 1]);

        Width = display.transform.position.x;
        Height = display.transform.position.y;

        // Screen size in pixels, used as the input range for Map.
        dW = Screen.width;
        dH = Screen.height;
        
        
            Lvl = 1;
            // Example: with upgrade level 2 in bonusSpec[5,2] the round starts at 6 + 4 = 10 hp.
            // With no upgrade file it starts at 6.
            Hp = 6 + 2*bonusSpec[5, 2];
            NewBall();
            NewHp();
            // Load runs last so that a saved round overwrites these defaults and fills the pickup
            // already created by NewHp.
            Load();
        
    }
    void Update()
    {
        onClick();

        // The round timer and the bonus timer only advance after the launch and while the game is
        // not paused.
        if (!PauseGame && !firststart)
        {
            TimeBonus += Time.deltaTime;
            timegame += Time.deltaTime;
        }
        
        // A missing pickup marks the end of a level: hp is added, the level rises, and a new
        // pickup and usually a new obstacle are spawned.
        if (hp == null)
        {
            // The hp gain shrinks with level and never drops below 3. Lvl 1 gives (int)6.93 = 6,
            // Lvl 60 gives 3, and Lvl 90 would give 1, which is raised to 3.
            Hp += Mathf.Max((int)(7f - Lvl / 15f), 3);

            Lvl += 1;
            NewHp();
            // While a MaxLight object exists, a new obstacle is added only when the ball's
            // BonusLight returns true.
            if (GameObject.Find("MaxLight") != null)
            {
                if (ball.GetComponent<ball>().BonusLight())
                {
                    NewObject();
                }
            }
            else
            {
                NewObject();
            }

            
            // After the first bonus the interval drops to 30 seconds, and the timer restarts from
            // zero each time.
            if (TimeBonus > TimeBonusRandom)
            {
                TimeBonus = 0;
                TimeBonusRandom = 30;
                NewBonus();
            }
            
            
        }
        // This check runs every frame, so while hp stays at or below zero, Pause and the end
        // handling repeat on each frame.
        if (Hp <= 0)
        {
            TextHp.GetComponent<Text>().text = "Game over!";
            Pause(true);
            if (GameObject.Find("Banner"))
            {
                var banner = GameObject.Find("Banner");
                banner.GetComponent<BannerResult>().End();
            }
            // Pause(true) above writes save.sv when sv is set and the round has started. The
            // result scene opens only if that file exists, and deleting it stops Load from
            // restoring the finished round.
            if (File.Exists(Application.persistentDataPath + "/saves/save.sv"))
            {
                File.Delete(Application.persistentDataPath + "/saves/save.sv");
                
                SaveResults();
                SceneManager.LoadScene("Result", LoadSceneMode.Single);
            }
            
        }
        else
        {
            TextHp.GetComponent<Text>().text = Hp + " hp";
            TextLvl.GetComponent<Text>().text = Lvl + " lvl";
        }
        // Any ball movement since the last save arms the next save on pause.
        if (ball.GetComponent<ball>().speed != 0)
        {
            sv = true;
        }
        

    }
    /// <summary>
    /// Handles one pointer per frame. Before the launch, a press inside the allowed band spawns the
    /// aiming marker, dragging turns its particle trails, and releasing fires the ball. After the
    /// launch, each press inside the band creates a wall.
    /// </summary>
    private void onClick()
    {
        if (!PauseGame)
        {
                if (Input.GetMouseButtonDown(0))
                {
                    XYstart = ScreenPosition(Input.mousePosition);
                    XYmove = ScreenPosition(Input.mousePosition);
                    // This is the allowed band in world y. With Height at -5 and sizebar at 0.767
                    // it is -3.835 < y < 3.835; with a positive Height the range would be empty.
                    if (XYstart.y > sizebar * Height && XYstart.y < -sizebar * Height)
                    {
                        if (firststart)
                        {
                            start = Instantiate(starts);
                            start.transform.position = XYstart;
                        }
                        else
                        {
                            NewWall();
                        }
                    }
                }
                if (Input.GetMouseButton(0))
                {
                    XYmove = ScreenPosition(Input.mousePosition);

                    if (XYstart.y > sizebar * Height && XYstart.y < -sizebar * Height && firststart)
                    {
                        if (start != null)
                        {
                            // Both are looked up by name every frame while dragging, so they have
                            // to be present once the marker is spawned.
                            starttrack = GameObject.Find("StartTrack");
                            ballstart = GameObject.Find("BallStart");
                            starttrack.transform.rotation = Quaternion.Euler(new Vector3(GetAngle(XYstart, XYmove), -90, 90));
                            // Trail lifetime follows the drag distance. Distance never returns
                            // zero, so the lifetime stays above zero.
                            starttrack.GetComponent<ParticleSystem>().startLifetime = Distance(XYstart, XYmove) / 2;
                            // The launch trail is clamped at a drag of 4 units, which gives at
                            // most 2 seconds of particle lifetime.
                            float length = Vector3.Distance(XYstart, XYmove);
                            if (length > 4)
                            {
                                length = 4;
                            }
                            ballstart.transform.rotation = Quaternion.Euler(new Vector3(180 + GetAngle(XYstart, XYmove), -90, 90));
                            ballstart.GetComponent<ParticleSystem>().startLifetime = length / 2;
                        }
                    }
                    else
                    {
                    }

                }
                if (Input.GetMouseButtonUp(0))
                {

                    XYfinish = ScreenPosition(Input.mousePosition);

                    if (XYstart.y > sizebar * Height && XYstart.y < -sizebar * Height && firststart)
                    {
                        if (start != null)
                        {
                            Destroy(start);
                            // A drag of 1 unit or less cancels the launch and leaves firststart
                            // set, so the player can aim again.
                            if (Vector3.Distance(XYstart, XYfinish) > 1)
                            {
                                // GetAngle points from the release point back to the press point,
                                // so the ball is sent opposite to the drag.
                                ball.GetComponent<ball>().SetAS(GetAngle(XYstart, XYfinish), 2);
                                firststart = false;
                            }

                            // A near-zero lifetime hides the aiming particles without removing the
                            // particle system.
                            ballstart.GetComponent<ParticleSystem>().startLifetime = 0.0001f;
                        }

                    }
                    else
                    {
                    }
                }
            
        }

    }
    /// <summary>
    /// Maps the mouse pixel position to world space. x goes from 0..dW onto -Width..Width, and y
    /// uses a reversed input range, so pixel y dH lands on -Height and 0 lands on Height.
    /// </summary>
    private Vector3 ScreenPosition(Vector3 screenposition)
    {
        return new Vector3(Map(Input.mousePosition.x, 0, dW, -Width, Width), Map(Input.mousePosition.y, dH, 0, -Height, Height), 0);
    }
    private Vector3 MoveNotStart(Vector3 move)
    {
        return new Vector3(move.x + 0.05f, move.y, move.z);
    }
    /// <summary>
    /// Linear rescale. Example: Map(270, 0, 1080, -2, 2) = 270 * 4 / 1080 - 2 = -1.
    /// </summary>
    private float Map(float x, float in_min, float in_max, float out_min, float out_max)
    {
        return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
    }
    /// <summary>
    /// Returns the direction from finish toward start in degrees, from 0 up to under 360. acos
    /// gives 0 to 180, and a negative asin term selects the lower half. Example: start (0,0) and
    /// finish (1,-1) give l=-1 and d=1, acos 135, positive asin, so 135. Equal points give 0.
    /// </summary>
    private float GetAngle(Vector3 start, Vector3 finish)
    {
        float l = start.x - finish.x;
        float d = start.y - finish.y;
        float angle = 0;
        if (l != 0 || d != 0)
        {
            float t = Mathf.Acos(l / Mathf.Sqrt(l * l + d * d)) * 180 / Mathf.PI;
            float s = Mathf.Asin(d / Mathf.Sqrt(l * l + d * d)) * 180 / Mathf.PI;
            if (s < 0)
            {
                angle = 360 - t;
            }
            else
            {
                angle = t;
            }
        }
        else
        {
            angle = 0;
        }

        return angle;
    }
    private float Distance(Vector3 start, Vector3 finish)
    {
        // Euclidean length. A zero result becomes 0.01 so that callers using it as a particle
        // lifetime never get zero.
        float distance = Mathf.Pow(Mathf.Pow(start.x - finish.x, 2) + Mathf.Pow(start.y - finish.y, 2) + Mathf.Pow(start.z - finish.z, 2), 0.5f);
        if (distance == 0)
        {
            distance = 0.01f;
        }

        return distance;
    }
    private void NewBall()
    {

    }
    private void NewHp()
    {
        // Random starting heading from 0 to 358 degrees, because Random.Range with int arguments
        // excludes the upper bound.
        hp = Instantiate(hps);
        hp.GetComponent<HealthPickup>().alpha = UnityEngine.Random.Range(0, 359);
        // Before the launch, the pickup's y range ends at -2.5 instead of Height * 0.7.
        if (firststart)
        {
            hp.transform.position = new Vector3(UnityEngine.Random.Range(-Width * 0.8f, Width * 0.8f), UnityEngine.Random.Range(-Height * 0.7f, -2.5f), 0);
        }
        else
        {
            hp.transform.position = new Vector3(UnityEngine.Random.Range(-Width * 0.8f, Width * 0.8f), UnityEngine.Random.Range(-Height * 0.7f, Height * 0.7f), 0);
        }
        // Speed grows by 0.05 per level: level 1 is stationary and level 21 moves at 1.0.
        hp.GetComponent<HealthPickup>().SetS((Lvl - 1) * 0.05f);
        
    }
    private void NewBonus()
    {
        bonus = Instantiate(bonuses);
        bonus.GetComponent<bonus>().NewBonus();
        bonus.transform.position = new Vector3(UnityEngine.Random.Range(-Width * 0.8f, Width * 0.8f), UnityEngine.Random.Range(-Height * 0.7f, Height * 0.7f), 0);
    }
    /// <summary>
    /// Spawns a bare bonus for Load to fill from the save. Unlike NewBonus, it sets no type and no
    /// position.
    /// </summary>
    private void RestoreBonus()
    {
        bonus = Instantiate(bonuses);
    }
    /// <summary>
    /// Doubles the array when it is full. It then hands the play-area size to the wall before
    /// calling the wall's NewWall.
    /// </summary>
    private void NewWall()
    {
        if (iw == wall.Length)
        {
            System.Array.Resize(ref wall, 2 * iw);
        }
        wall[iw] = Instantiate(walls);
        wall[iw].GetComponent<DrawnWall>().Width = Width;
        wall[iw].GetComponent<DrawnWall>().Height = Height;
        wall[iw].GetComponent<DrawnWall>().NewWall();
        iw++;
    }
    /// <summary>
    /// Creates an empty wall that Load then fills from the save by index.
    /// </summary>
    private void RestoreWall()
    {
        if (iw == wall.Length)
        {
            System.Array.Resize(ref wall, 2 * iw);
        }
        wall[iw] = Instantiate(walls);
        iw++;
    }
    /// <summary>
    /// Same growth rule as NewWall. The obstacle receives Width and Height before its own NewObject
    /// places it at random.
    /// </summary>
    private void NewObject()
    {
        if (io == obj.Length)
        {
            System.Array.Resize(ref obj, 2 * io);
        }
        obj[io] = Instantiate(objs);
        obj[io].GetComponent<objects>().Width = Width;
        obj[io].GetComponent<objects>().Height = Height;
        obj[io].GetComponent<objects>().NewObject();
        io++;
    }
    private void RestoreObject()
    {
        if (io == obj.Length)
        {
            System.Array.Resize(ref obj, 2 * io);
        }
        obj[io] = Instantiate(objs);
        io++;
    }
    /// <summary>
    /// Unity also calls this with false when the app resumes; both cases pause the round.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        Pause(true);
    }
    /// <summary>
    /// Shows or hides the pause menu. Once the ball has been launched, it also freezes or resumes
    /// every live pickup, bonus, wall and obstacle; before the launch only the flag and the menu
    /// change.
    /// </summary>
    public void Pause(bool pause)
    {
        PauseGame = pause;

        PauseGames.SetActive(PauseGame);
        
        if (!firststart)
        {
            if (PauseGame)
            {
                // The save happens before the objects are frozen. sv blocks a second save until
                // the ball has moved again.
                if (sv)
                {
                    Save();
                    sv = false;
                }
                ball.GetComponent<ball>().Pause(true);
                if (hp != null)
                {
                    hp.GetComponent<HealthPickup>().Pause(true);
                }
                if (bonus != null)
                {
                    bonus.GetComponent<bonus>().Pause(true);
                }
                for (int i = 0; i < iw; i++)
                {
                    if (wall[i] != null)
                    {
                        wall[i].GetComponent<DrawnWall>().Pause(true);
                    }
                }
                for (int i = 0; i < io; i++)
                {
                    if (obj[i] != null)
                    {
                        obj[i].GetComponent<objects>().Pause(true);
                    }
                }
            }
            else
            {
                // A round with no hp left stays frozen even when Continue is pressed.
                if (Hp > 0)
                {
                    ball.GetComponent<ball>().Pause(false);
                    if (hp != null)
                    {
                        hp.GetComponent<HealthPickup>().Pause(false);
                    }
                    if (bonus != null)
                    {
                        bonus.GetComponent<bonus>().Pause(false);
                    }
                    for (int i = 0; i < iw; i++)
                    {
                        if (wall[i] != null)
                        {
                            wall[i].GetComponent<DrawnWall>().Pause(false);
                        }
                    }
                    for (int i = 0; i < io; i++)
                    {
                        if (obj[i] != null)
                        {
                            obj[i].GetComponent<objects>().Pause(false);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Writes only the reached level and play time to saveresult.sv, replacing any earlier result.
    /// The directory is created first if it is missing.
    /// </summary>
    public void SaveResults()
    {
        SaveResult save = new SaveResult();
        save.Lvl = Lvl;
        save.timegame = timegame;
        if (!Directory.Exists(Application.persistentDataPath + "/saves"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/saves");
        }
        FileStream stream = new FileStream(Application.persistentDataPath + "/saves/saveresult.sv", FileMode.Create);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(stream, save);
        stream.Close();
    }
    /// <summary>
    /// Serializes the round to save.sv. Walls and obstacles are written densely with null slots
    /// skipped, so save index i can differ from array index n; wallind and objind hold the counts
    /// Load reads back. bonusvalue[7] is 1 when a bonus exists and 0 otherwise.
    /// </summary>
    public void Save()
    {
        SaveGame save = new SaveGame();
        // Rows are sized by iw and io, which can exceed the live count because of null slots. Each
        // row has 100 columns.
        save.wallvalue = new float[iw, 100];
        save.objvalue = new float[io, 100];
        save.Hp = Hp;
        save.Lvl = Lvl;
        save.firstvalue = firststart;
        save.timegame = timegame;
        save.TimeBonus = TimeBonus;
        save.TimeBonusRandom = TimeBonusRandom;
        ball.GetComponent<ball>().Save(save);
        hp.GetComponent<HealthPickup>().Save(save);
        int i = 0;
        
        for (int n = 0; n < iw; n++)
        {
            if (wall[n] != null)
            {
                {
                    wall[n].GetComponent<DrawnWall>().Save(save, i);
                    i++;
                }
            }
        }
        save.wallind = i;
        i = 0;
        if (bonus != null)
        {
            bonus.GetComponent<bonus>().Save(save);
            i++;
        }
        save.bonusvalue[7] = i;
        i = 0;

        for (int n = 0; n < io; n++)
        {
            if (obj[n] != null)
            {
                {
                    obj[n].GetComponent<objects>().Save(save, i);
                    i++;
                }
            }
        }
        save.objind = i;
        // Exactly six BonusB entries are saved, so the array has to hold at least six.
        for (int n = 0; n < 6; n++)
        {
            BonusB[n].GetComponent<bonusB>().Save(save);
        }
        if (!Directory.Exists(Application.persistentDataPath + "/saves"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/saves");
        }
        FileStream stream = new FileStream(Application.persistentDataPath + "/saves/save.sv", FileMode.Create);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(stream, save);
        stream.Close();
    }
    /// <summary>
    /// Restores save.sv if it is present. It pauses first so that everything rebuilt starts frozen
    /// with the pause menu showing. Because firststart is still true at that moment, Pause does not
    /// write a save over the file being read.
    /// </summary>
    public void Load()
    {
        ball.GetComponent<ball>().timebonuszero();
        if (File.Exists(Application.persistentDataPath + "/saves/save.sv"))
        {
            FileStream stream = new FileStream(Application.persistentDataPath + "/saves/save.sv", FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                Pause(true);
                SaveGame save = bf.Deserialize(stream) as SaveGame;
                Hp = save.Hp;
                Lvl = save.Lvl;
                firststart = save.firstvalue;
                timegame = save.timegame;
                TimeBonus = save.TimeBonus;
                TimeBonusRandom = save.TimeBonusRandom;
                ball.GetComponent<ball>().Load(save);
                // Fills the pickup spawned by NewHp in Start rather than creating a new one.
                hp.GetComponent<HealthPickup>().Load(save);
                int i = save.wallind;
                // The counters are reset so restored entries overwrite slots from index 0. This
                // includes the null that Start left in obj[0].
                iw = 0;
                for (int j = 0; j < i; j++)
                {
                    RestoreWall();
                    wall[j].GetComponent<DrawnWall>().Load(save,j);
                }
                iw = i;
                // Matches the flag written by Save; any other value leaves bonus unset.
                if (save.bonusvalue[7] == 1)
                {
                    RestoreBonus();
                    bonus.GetComponent<bonus>().Load(save);
                }
                i = save.objind;
                io = 0;
                for (int j = 0; j < i; j++)
                {
                    RestoreObject();
                    obj[j].GetComponent<objects>().Load(save, j);
                }
                io = i;
                for (int n = 0; n < 6; n++)
                {
                    BonusB[n].GetComponent<bonusB>().Load(save);
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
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
    /// <summary>
    /// Copies the 6 by 3 block of upgrade levels from SaveSpecifications.sv into bonusSpec. With no
    /// file or a read error, the array keeps its zeros.
    /// </summary>
    public void LoadImprovements()
    {
        if (File.Exists(Application.persistentDataPath + "/saves/SaveSpecifications.sv"))
        {
            FileStream stream = new FileStream(Application.persistentDataPath + "/saves/SaveSpecifications.sv", FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            try
            {
                SaveSpecifications improvements = bf.Deserialize(stream) as SaveSpecifications;
                for (int i = 0; i < 6; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        bonusSpec[i, j] = improvements.bonusSpec[i, j];
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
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
