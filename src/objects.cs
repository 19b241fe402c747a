/*
 * Drives one obstacle. It spawns at a random place, size, angle and sprite, grows to full size
 * over time, and freezes its Rigidbody2D while the game is paused or while an object named Stop
 * exists. The real motion is kept in velx, vely and velrotz during either freeze, with stop and
 * paused recording which freeze holds them, so saves and resumes use the real values rather than
 * the zeroed body.
 */
using UnityEngine;

public class objects : MonoBehaviour {
    private Rigidbody2D objrid;
    private float velx;
    private float vely;
    private float velrotz;
    /// <summary>
    /// These are defaults only; GameController overwrites both before calling NewObject.
    /// </summary>
    public float Width = 2.8125f;
    public float Height = -5f;
    public float scalx;
    public float scaly;
    public float ScMin;
    public float ScMax;
    private float newscalx;
    private float newscaly;
    public Sprite[] sprite;
    public int spritenumber;
    public GameObject[] objs;
    private GameObject game;

    private bool stop;
    private bool paused;
    void Start()
    {
        game = GameObject.Find("GameManager");
    }
    void Update()
    {
        ScaleAnim();
        // Freezing for Stop is tracked separately from pausing, and the stop flag makes each
        // transition run only once.
        if (GameObject.Find("Stop") != null && !stop)
        {
            velx = objrid.velocity.x;
            vely = objrid.velocity.y;
            velrotz = objrid.angularVelocity;
            objrid.velocity = new Vector2(0, 0);
            objrid.angularVelocity = 0;
            stop = true;
        }
        else if (GameObject.Find("Stop") == null && stop)
        {
            objrid.velocity = new Vector2(velx, vely);
            objrid.angularVelocity = velrotz;
            stop = false;
        }
        // Catches a body that started moving during a pause, such as right after a load, and
        // zeroes it after storing its velocity.
        if (game.GetComponent<GameController>().PauseGame)
        {
            if (objrid.velocity.x != 0 || objrid.velocity.y != 0)
            {
                Pause(true);
            }
        }
    }
    public void NewObject()
    {
        // Spawns within 90% of the width and 70% of the height.
        transform.position = new Vector3(UnityEngine.Random.Range(-Width*0.9f, Width*0.9f), UnityEngine.Random.Range(-Height*0.7f, Height*0.7f), 0);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, UnityEngine.Random.Range(0, 359)));
        scalx = UnityEngine.Random.Range(ScMin, ScMax);
        scaly = UnityEngine.Random.Range(ScMin, ScMax);
        // The int range excludes 7, so the sprite index runs from 0 to 6, and sprite and objs need
        // at least 7 entries.
        spritenumber = UnityEngine.Random.Range(0, 7);
        NewColl();
    }

    public void NewColl()
    {
        GetComponent<SpriteRenderer>().sprite = sprite[spritenumber];
        // The collider is added after the sprite is set, so Unity builds the polygon from that
        // sprite's shape.
        gameObject.AddComponent(typeof(PolygonCollider2D));
        objrid = GetComponent<Rigidbody2D>();
        objs[spritenumber].SetActive(true);
    }
    /// <summary>
    /// Grows from the current scale at 0.5 units per second toward the target, for example from 0
    /// to 1.2 in 2.4 seconds. z is fixed at 3.2.
    /// </summary>
    private void ScaleAnim()
    {
        float speedscale = 0.5f;
        newscalx = newscalx + speedscale * Time.deltaTime;
        newscaly = newscaly + speedscale * Time.deltaTime;
        if (newscalx > scalx)
        {
            newscalx = scalx;
        }
        if (newscaly > scaly)
        {
            newscaly = scaly;
        }
        transform.localScale = new Vector3(newscalx, newscaly, 3.2f);
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
       
    }

    public void Pause(bool pause)
    {
        if (pause)
        {
            // Velocity is stored only when no freeze already holds it, so a second freeze cannot
            // overwrite the real values with zeros.
            if (!stop && !paused)
            {
                velx = objrid.velocity.x;
                vely = objrid.velocity.y;
                velrotz = objrid.angularVelocity;
            }
            objrid.velocity = new Vector2(0, 0);
            objrid.angularVelocity = 0;
        }
        else if (!stop)
        {
            objrid.velocity = new Vector2(velx, vely);
            objrid.angularVelocity = velrotz;
        }
        paused = pause;
    }

    public void Save(SaveGame save, int i)
    {
       
        save.objvalue[i,0] = transform.position.x;
        save.objvalue[i,1] = transform.position.y;
        save.objvalue[i,2] = transform.position.z;
        save.objvalue[i,3] = transform.eulerAngles.z;
        save.objvalue[i,4] = transform.localScale.x;
        save.objvalue[i,5] = transform.localScale.y;
        // While frozen the body reads zero, so the stored values are written instead.
        if (stop || paused)
        {
            save.objvalue[i, 6] = velx;
            save.objvalue[i, 7] = vely;
            save.objvalue[i, 8] = velrotz;
        }
        else
        {
            save.objvalue[i, 6] = GetComponent<Rigidbody2D>().velocity.x;
            save.objvalue[i, 7] = GetComponent<Rigidbody2D>().velocity.y;
            save.objvalue[i, 8] = GetComponent<Rigidbody2D>().angularVelocity;
        }
        save.objvalue[i,9] = spritenumber;
    }
    public void Load(SaveGame save, int i)
    {
      
        transform.position = new Vector3(save.objvalue[i, 0], save.objvalue[i, 1], save.objvalue[i, 2]);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, save.objvalue[i,3]));
        transform.localScale = new Vector3(save.objvalue[i, 4], save.objvalue[i, 5], 1);
        scalx = save.objvalue[i, 4];
        scaly = save.objvalue[i, 5];
        // Setting the current scale equal to the target skips the grow animation.
        newscalx = scalx;
        newscaly = scaly;
        velx = save.objvalue[i, 6];
        vely = save.objvalue[i, 7];
        velrotz = save.objvalue[i, 8];
        spritenumber = (int)save.objvalue[i,9];
        NewColl();
        // Marks the body as held by Stop, so the next Update without a Stop object applies the
        // loaded velocity. If the game is paused, the pause check right after that stores the
        // velocity and zeroes it again.
        stop = true;
    }
}
