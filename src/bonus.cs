/*
 * A field bonus that drifts in a random direction and carries a random kind from 0 to 5. The kind
 * picks its sprite and, once the ball catches it, which power-up's stock grows. Pause stores and
 * restores the velocity, and Save and Load carry position, kind and velocity.
 */
using UnityEngine;

public class bonus : MonoBehaviour
{
    public Sprite[] sprite;
    public int bonusnumber;
    public float speed = 0.5f;
    private float velx;
    private float vely;
    private bool paused;

    public void NewBonus()
    {
        bonusnumber = UnityEngine.Random.Range(0, 6);
        GetComponent<SpriteRenderer>().sprite = sprite[bonusnumber];
        // A whole number of degrees from 0 to 358, since the int Range excludes its max.
        float alpha = UnityEngine.Random.Range(0, 359);
        GetComponent<Rigidbody2D>().velocity = new Vector2(speed * Mathf.Cos(alpha * Mathf.PI / 180), speed * Mathf.Sin(alpha * Mathf.PI / 180));
    }
    public void Pause(bool pause)
    {
        if (pause)
        {
            // Only the first of several pauses stores the velocity; a second would otherwise store
            // the zero set by the first.
            if (!paused)
            {
                velx = GetComponent<Rigidbody2D>().velocity.x;
                vely = GetComponent<Rigidbody2D>().velocity.y;
            }
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(velx, vely);
        }
        paused = pause;
    }

    public void Save(SaveGame save)
    {
        save.bonusvalue[0] = transform.position.x;
        save.bonusvalue[1] = transform.position.y;
        save.bonusvalue[2] = transform.position.z;
        save.bonusvalue[3] = bonusnumber;
        // While paused the body is at rest, so the stored velocity is the one saved.
        if (paused)
        {
            save.bonusvalue[4] = velx;
            save.bonusvalue[5] = vely;
        }
        else
        {
            save.bonusvalue[4] = GetComponent<Rigidbody2D>().velocity.x;
            save.bonusvalue[5] = GetComponent<Rigidbody2D>().velocity.y;
        }
    }
    public void Load(SaveGame save)
    {
        transform.position = new Vector3(save.bonusvalue[0], save.bonusvalue[1], save.bonusvalue[2]);
        bonusnumber = (int)save.bonusvalue[3];
        GetComponent<SpriteRenderer>().sprite = sprite[bonusnumber];
        velx = save.bonusvalue[4];
        vely = save.bonusvalue[5];
        // Load sets no velocity on the body; the saved one takes effect only when Pause(false)
        // applies it.
        paused = true;
    }
}
