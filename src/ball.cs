/*
 * Moves the ball and runs its six timed power-ups. Flight is kept as an angle in degrees plus a
 * speed: Update reads the heading back from the Rigidbody2D while the ball moves, and Pause and
 * SetAS turn the pair back into a velocity. The timers count down only while the GameController on
 * the GameManager object isn't paused. Their effects (markers, scale, the pull on the hp pickup,
 * lives, hit absorption) scale with improvement levels, which are read once at Start from
 * SaveSpecifications.sv. Save and Load carry position, heading, speed and timers through a
 * SaveGame.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class ball : MonoBehaviour
{
    public float speed;
    public GameObject MaxLight;
    public GameObject Stop;
    private float alpha;
    private Rigidbody2D ballrid;
    private Vector3 scale;
    private GameObject game;
    /// <summary>
    /// Seconds left for each power-up 0 to 5; zero means off. Bonus sets one timer and
    /// timebonuszero clears them all.
    /// </summary>
    private float[] timebonus = new float[6];
    /// <summary>
    /// Only rows 0 to 5 and columns 0 to 2 are loaded, and only column 2 is read, as each
    /// power-up's level. Without the file every level is zero.
    /// </summary>
    private int[,] bonusSpec = new int[10, 10];

    void Start()
    {
        ballrid = GetComponent<Rigidbody2D>();
        scale = transform.localScale;
        game = GameObject.Find("GameManager");
        LoadImprovements();
    }

    void Update()
    {
        // The heading is kept while the body is at rest. A pause that zeroes the velocity
        // therefore doesn't lose it, and Pause(false) restores the same direction.
        if (ballrid.velocity.x != 0 || ballrid.velocity.y != 0)
        {
            // E.g. a velocity of (0, 2) gives 90 degrees.
            alpha = Mathf.Atan2(ballrid.velocity.y, ballrid.velocity.x) * 180 / Mathf.PI;
        }
        if (!game.GetComponent<GameController>().PauseGame)
        {
            for (int i = 0; i < 6; i++)
            {
                timebonus[i] = Mathf.Max(timebonus[i] - Time.deltaTime, 0);
            }
            GameObject hp = GameObject.Find("hp(Clone)");
            if (timebonus[0] > 0 && hp != null)
            {
                // Power-up 0 draws the hp pickup toward the ball at 1 + 0.5 × level units a
                // second: 1 at level 0, 2 at level 2.
                hp.transform.position = Vector3.MoveTowards(hp.transform.position, transform.position, (1 + 0.5f * bonusSpec[0, 2]) * Time.deltaTime);
            }
        }
        // The markers and scale below follow the timers even during a pause, when the timers stand
        // still.
        MaxLight.SetActive(timebonus[1] > 0);
        if (timebonus[2] > 0)
        {
            // Power-up 2 enlarges the ball relative to its starting scale: 1.5 times at level 0,
            // 1.7 at level 2.
            transform.localScale = scale * (1.5f + 0.1f * bonusSpec[2, 2]);
        }
        else
        {
            transform.localScale = scale;
        }
        Stop.SetActive(timebonus[5] > 0);
    }
    /// <summary>
    /// Sets heading and speed and starts the ball moving at once.
    /// </summary>
    public void SetAS(float angle, float speedset)
    {
        alpha = angle;
        speed = speedset;
        Pause(false);
    }
    public void Pause(bool pause)
    {
        if (pause)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
        else
        {
            // E.g. alpha 90 and speed 2 give a velocity of about (0, 2).
            GetComponent<Rigidbody2D>().velocity = new Vector2(speed * Mathf.Cos(alpha * Mathf.PI / 180), speed * Mathf.Sin(alpha * Mathf.PI / 180));
        }
    }
    public void Bonus(int i, float time)
    {
        timebonus[i] = time;
        if (i == 4)
        {
            // Besides setting its timer, power-up 4 adds 1 + level lives at once: two at level 1.
            game.GetComponent<GameController>().Hp += 1 + bonusSpec[4, 2];
        }
    }
    public void timebonuszero()
    {
        for (int i = 0; i < 6; i++)
        {
            timebonus[i] = 0;
        }
    }
    /// <summary>
    /// True with chance 0.5 − 0.05 × the level of power-up 1: one half at level 0, 0.4 at level 2.
    /// </summary>
    public bool BonusLight()
    {
        return UnityEngine.Random.Range(0f, 1f) < 0.5f - 0.05f * bonusSpec[1, 2];
    }
    /// <summary>
    /// Hitting the hp pickup only destroys it here. Hitting a field bonus adds one to the stock of
    /// the bonusB whose index matches its kind. Any other hit costs a life, except while power-up 3
    /// runs: then the hit is absorbed when a roll falls at or below 0.5 + 0.05 × level, half the
    /// time at level 0.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "hp(Clone)")
        {
            Destroy(collision.gameObject);
        }
        else if (collision.gameObject.name == "Bonus(Clone)")
        {
            int n = collision.gameObject.GetComponent<bonus>().bonusnumber;
            game.GetComponent<GameController>().BonusB[n].GetComponent<bonusB>().kol += 1;
            Destroy(collision.gameObject);
        }
        else if (timebonus[3] <= 0 || UnityEngine.Random.Range(0f, 1f) > 0.5f + 0.05f * bonusSpec[3, 2])
        {
            game.GetComponent<GameController>().Hp -= 1;
        }
    }

    /// <summary>
    /// The velocity isn't saved. Load restores heading and speed, and Pause(false) rebuilds the
    /// velocity from them.
    /// </summary>
    public void Save(SaveGame save)
    {
        save.ballvalue[0] = transform.position.x;
        save.ballvalue[1] = transform.position.y;
        save.ballvalue[2] = transform.position.z;
        save.ballvalue[3] = alpha;
        save.ballvalue[4] = speed;
        for (int i = 0; i < 6; i++)
        {
            save.balltimebonus[i] = timebonus[i];
        }
    }
    public void Load(SaveGame save)
    {
        transform.position = new Vector3(save.ballvalue[0], save.ballvalue[1], save.ballvalue[2]);
        alpha = save.ballvalue[3];
        speed = save.ballvalue[4];
        for (int i = 0; i < 6; i++)
        {
            timebonus[i] = save.balltimebonus[i];
        }
    }
    void LoadImprovements()
    {
        // Without the file every level stays zero. A failure while reading is logged, only what
        // was copied before it is kept, and the stream is closed either way.
        if (File.Exists(Application.persistentDataPath + "/saves/SaveSpecifications.sv"))
        {
            FileStream stream = new FileStream(Application.persistentDataPath + "/saves/SaveSpecifications.sv", FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                SaveSpecifications sg = (SaveSpecifications)formatter.Deserialize(stream);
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
                Debug.Log(ex.Message);
            }
            finally
            {
                stream.Close();
            }
        }
    }
}
