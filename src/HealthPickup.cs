/*
 * Moves the health pickup at a constant speed along a heading that it reads back from its own
 * velocity, so bounces change direction but not speed. GameController sets the heading and speed,
 * pauses it through speednow, and saves or restores its position, heading and speed.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour {

    public float alpha;
    public float speed;
    private float speednow;
    private Rigidbody2D hprid;
    private float angleC;
    private float angleS;
    private float velx;
    private float vely;
    private float alphalast;
    private Vector3 vec;
    public Vector3 veclast;
    private GameObject game;

    void Start()
    {
        hprid = GetComponent<Rigidbody2D>();
        NewSpeed();
        game = GameObject.Find("GameManager");

    }

	/// <summary>
	/// GetAngle runs before NewSpeed so that the velocity is re-aimed along the heading the body
	/// currently has.
	/// </summary>
	void Update ()
    {
        GetAngle();
        NewSpeed();
        // While the game is paused, or while a Stop object exists, the pickup is put back at the
        // position stored on the previous frame.
        if (game.GetComponent<GameController>().PauseGame)
        {
            vec = veclast;
            transform.position = vec;
        }
        if (GameObject.Find("Stop") != null)
        {
            vec = veclast;

            transform.position = vec;
        }
        if (game.GetComponent<GameController>().PauseGame)
        {
            if (hprid.velocity.x != 0 || hprid.velocity.y != 0)
            {
                Pause(true);
            }
        }
    }
    /// <summary>
    /// speed is the level value kept for resuming. speednow is what NewSpeed enforces, and it drops
    /// to 0 while paused.
    /// </summary>
    public void SetS(float speedset)
    {
        speednow = speedset;
        speed = speedset;
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        GetAngle();
        NewSpeed();
    }
    public void Pause(bool pause)
    {
        if (pause)
        {
            speednow = 0;
        }
        else
        {
            speednow = speed;
        }
    }
    private void GetAngle()
    {
        alphalast = alpha;
        velx = hprid.velocity.x;
        vely = hprid.velocity.y;
        if (vely != 0 || velx != 0)
        {
            angleC = Mathf.Acos(velx / Mathf.Sqrt(velx * velx + vely * vely)) * 180 / Mathf.PI;
            angleS = Mathf.Asin(vely / Mathf.Sqrt(velx * velx + vely * vely)) * 180 / Mathf.PI;
        }
        else
        {
            angleC = 0;
        }
        // When the velocity is zero, angleS keeps its value from the last frame that had motion.
        if (angleS < 0)
        {
            alpha = 360 - angleC;
        }
        else
        {
            alpha = angleC;
        }
    }
    private void NewSpeed()
    {
        veclast = vec;
        vec = transform.position;
        velx = hprid.velocity.x;
        vely = hprid.velocity.y;
        // Velocity is rewritten only when its magnitude differs from speednow, and it is always
        // aimed along alpha.
        if (Mathf.Sqrt(velx * velx + vely * vely) != speednow)
        {
            hprid.velocity = new Vector2(speednow * Mathf.Cos(alpha * Mathf.PI / 180), speednow * Mathf.Sin(alpha * Mathf.PI / 180));
        }
    }

    public void Save(SaveGame save)
    {
        save.hpvalue[0] = transform.position.x;
        save.hpvalue[1] = transform.position.y;
        save.hpvalue[2] = transform.position.z;
        save.hpvalue[3] = alpha;
        save.hpvalue[4] = speed;
    }
    /// <summary>
    /// speednow is not restored here. GameController pauses before calling this, and resuming then
    /// sets speednow from the loaded speed.
    /// </summary>
    public void Load(SaveGame save)
    {
        transform.position = new Vector3(save.hpvalue[0], save.hpvalue[1], save.hpvalue[2]);
        alpha = save.hpvalue[3];
        speed = save.hpvalue[4];

    }

}
