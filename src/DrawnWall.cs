/*
 * Draws a wall segment that follows the mouse while the button is held, then leaves it as a
 * Rigidbody2D body. NewWall starts the drag at the pointer, and onClick, called from each Update,
 * stretches the segment to the clamped pointer and ends the drag when the button is released.
 * AddColliderToLine turns two endpoints into position, rotation and x-scale. Motion freezes while
 * a "Stop" object exists or the GameController pauses, with velocities cached in velx, vely and
 * velrotz, which Save and Load also carry.
 */
using UnityEngine;

public class DrawnWall : MonoBehaviour
{
    GameObject game;
    
    /// <summary>
    /// 1 while the wall is still being dragged out, 0 once it is finished; only while it is 1 do
    /// onClick and collisions reshape the wall.
    /// </summary>
    public int XYMove;
    Vector3 XYstart, XYmove, XYfinish, XYmoveLast;
    /// <summary>
    /// Half-extents of the playfield in world units; with Height negative the y mapping turns the
    /// screen bottom into -5 and the top into +5.
    /// </summary>
    public float Width = 2.8125f, Height = -5f; 
    Rigidbody2D wallrid;

    float velx, vely, velrotz;
    bool stop, paused;
 
    float dW = 1080f, dH = 1920f;
    float sizebar = 0.835f;

    // Start is called before the first frame update
    void Start()
    {
        wallrid = GetComponent<Rigidbody2D>();
        game = GameObject.Find("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        onClick();

        // Entering the stop state caches the current velocities and zeroes them, and the cached
        // values are restored once "Stop" is gone; the stop flag makes each branch run once per
        // change.
        if (GameObject.Find("Stop") != null && !stop)
        {
            velx = wallrid.velocity.x;
            vely = wallrid.velocity.y;
            velrotz = wallrid.angularVelocity;
            wallrid.velocity = new Vector2(0, 0);
            wallrid.angularVelocity = 0;
            stop = true;
        }
        else if (GameObject.Find("Stop") == null && stop)
        {
            wallrid.velocity = new Vector2(velx, vely);
            wallrid.angularVelocity = velrotz;
            stop = false;
        }

        if (game.GetComponent<GameController>().PauseGame)
        {
            if(wallrid.velocity.x != 0 || wallrid.velocity.y != 0)
            {
                Pause(true);
            }
        }
    }
    public void Pause(bool pause)
    {
        if(pause)
        {
            // Velocities are cached only when neither freeze is active; otherwise they already
            // hold the real motion and the current zeros would overwrite them.
            if(!stop && !paused)
            {
                velx = wallrid.velocity.x;
                vely = wallrid.velocity.y;
                velrotz = wallrid.angularVelocity;
            }
            wallrid.velocity = new Vector2(0, 0);
            wallrid.angularVelocity = 0;
        }
        else if(!stop)
        {
            wallrid.velocity = new Vector2(velx, vely);
            wallrid.angularVelocity = velrotz;
        }
        paused = pause;
        
    }

    public void NewWall()
    {
        dW = Screen.width;
        dH = Screen.height;
        XYMove = 1;
        // With a 1080x1920 screen a pointer at (540, 1920) maps to (0, 5) and one at (0, 0) to
        // (-2.8125, -5).
        XYstart = new Vector3(fmap(Input.mousePosition.x, 0, dW, -Width, Width), fmap(Input.mousePosition.y, dH, 0, -Height, Height), 0);
        XYmove = new Vector3(fmap(Input.mousePosition.x + 1, 0, dW, -Width, Width), fmap(Input.mousePosition.y + 1, dH, 0, -Height, Height), 0);
        AddColliderToLine(XYstart, XYmove);
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.name == "hp(Clone)")
        {
            // Touching a health pickup or bonus mid-drag ends the drag with the end at the
            // midpoint of the previous and current pointer positions; a health pickup is also
            // moved back to its veclast.
            if (XYMove == 1)
            {
                AddColliderToLine(XYstart, (XYmoveLast + XYmove) / 2);
                collision.gameObject.GetComponent<HealthPickup>().transform.position = collision.gameObject.GetComponent<HealthPickup>().veclast;
            }
            XYMove = 0;
        }
        if (collision.gameObject.name == "Bonus(Clone)")
        {
            if (XYMove == 1)
            {
                AddColliderToLine(XYstart, (XYmoveLast + XYmove) / 2);
            }
            XYMove = 0;
        }
    }
    void OnCollisionExit2D(Collision2D collision)
    {
    }
    public void AddColliderToLine(Vector3 startPoint, Vector3 endPoint)
    {
        Vector3 position = (startPoint + endPoint) / 2f;
        // Half the distance divided by 1.28, at least 0.08: ends 2.56 apart give an x-scale of 1.
        float length = Vector3.Distance(startPoint, endPoint)/2/1.28f;
        if (length < 0.08f)
        {
            length = 0.08f;
        }
        float angle;
       // Atan of the slope yields -90 to 90 degrees, enough for a segment that looks alike either
       // way round; equal x values would divide by zero, so a vertical segment gets 90 directly.
       if (endPoint.x != startPoint.x)
        {
            angle = 180 / Mathf.PI * Mathf.Atan((endPoint.y - startPoint.y) / (endPoint.x - startPoint.x));
        }
        else{
            angle = 90f;
        }
        transform.position = position;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
        transform.localScale = new Vector3(length, 0.08f, 1);
    }
    void onClick()
    {
        if(XYMove == 1)
        {
            XYmoveLast = XYmove;
            XYmove = new Vector3(fmap(Input.mousePosition.x, 0, dW, -Width, Width), fmap(Input.mousePosition.y, dH, 0, -Height, Height), 0);
            // Clamp to 83.5% of the half-height and 96% of the half-width: with the default sizes
            // y stays within ±4.175 and x within ±2.7.
            if(XYmove.y < Height * sizebar)
            {
                XYmove.y = Height * sizebar;
            }
            if(XYmove.y > -Height * sizebar)
            {
                XYmove.y = -Height * sizebar;
            }
            if(XYmove.x < -Width * 0.96f)
            {
                XYmove.x = -Width * 0.96f;
            }
            if(XYmove.x > Width * 0.96f)
            {
                XYmove.x = Width * 0.96f;
            }
            AddColliderToLine(XYstart, XYmove);
        }
        // On release the final pointer, clamped the same way, fixes the wall; a release with no
        // drag in progress changes nothing.
        if (Input.GetMouseButtonUp(0)) {
            if (XYMove == 1)
            {
                XYMove = 0;

                XYfinish = new Vector3(fmap(Input.mousePosition.x, 0, dW, -Width, Width), fmap(Input.mousePosition.y, dH, 0, -Height, Height), 0);
                if (XYfinish.y < Height * sizebar)
                {
                    XYfinish.y = Height * sizebar;
                }
                if (XYfinish.y > -Height * sizebar)
                {
                    XYfinish.y = -Height * sizebar;
                }
                if (XYfinish.x < -Width * 0.96f)
                {
                    XYfinish.x = -Width * 0.96f;
                }
                if (XYfinish.x > Width * 0.96f)
                {
                    XYfinish.x = Width * 0.96f;
                }
                AddColliderToLine(XYstart, XYfinish);

            }
        }
    }
    float fmap(float x, float in_min, float in_max, float out_min, float out_max)
    {
        return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
    }
    public void Save(SaveGame save, int i)
    {
        save.wallvalue[i, 0] = transform.position.x;
        save.wallvalue[i, 1] = transform.position.y;
        save.wallvalue[i, 2] = transform.position.z;
        save.wallvalue[i, 3] = transform.eulerAngles.z;
        save.wallvalue[i, 4] = transform.localScale.x;

        // While frozen the body's velocity is zero, so the cached values are stored to keep the
        // real motion.
        if (stop || paused)
        {
            save.wallvalue[i, 5] = velx;
            save.wallvalue[i, 6] = vely;
            save.wallvalue[i, 7] = velrotz;
        }
        else
        {
            save.wallvalue[i, 5] = GetComponent<Rigidbody2D>().velocity.x;
            save.wallvalue[i, 6] = GetComponent<Rigidbody2D>().velocity.y;
            save.wallvalue[i, 7] = GetComponent<Rigidbody2D>().angularVelocity;
        }

    }
    public void Load(SaveGame save, int i)
    {
        XYMove = 0;
        transform.position = new Vector3(save.wallvalue[i, 0], save.wallvalue[i, 1], save.wallvalue[i, 2]);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, save.wallvalue[i, 3]));
        transform.localScale = new Vector3(save.wallvalue[i, 4], 0.08f, 1);
        velx = save.wallvalue[i, 5];
        vely = save.wallvalue[i, 6];
        velrotz = save.wallvalue[i, 7];
        // The loaded wall stays still with its saved velocities cached; the first Update with no
        // "Stop" object restores them.
        stop = true;
    }
}
