/*
 * A power-up button whose object name is its index. A tap counts only while the game runs, after
 * the first start, with stock left and no cooldown. It then takes one from the stock, starts the
 * power-up on the ball for TimeBonusMax seconds, and starts a cooldown of timebonus seconds that
 * counts down only while unpaused.
 */
using UnityEngine;

public class bonusB : MonoBehaviour
{
    public int kol;
    public float timebonus;
    public float TimeBonusMax;
    private float timedo;
    private GameObject game;
    private GameObject ball;

    void Start()
    {
        game = GameObject.Find("GameManager");
        ball = GameObject.Find("ball");
    }

    void Update()
    {
        if (!game.GetComponent<GameController>().PauseGame)
        {
            timedo = Mathf.Max(timedo - Time.deltaTime, 0);
        }
    }
    public void OnMouseUpAsButton()
    {
        GameController gc = game.GetComponent<GameController>();
        if (!gc.PauseGame && !gc.firststart && kol > 0 && timedo <= 0)
        {
            kol -= 1;
            ball.GetComponent<ball>().Bonus(int.Parse(gameObject.name), TimeBonusMax);
            timedo = timebonus;
        }
    }

    public void Save(SaveGame save)
    {
        save.timedo[int.Parse(gameObject.name)] = timedo;
    }
    public void Load(SaveGame save)
    {
        timedo = save.timedo[int.Parse(gameObject.name)];
    }
}
