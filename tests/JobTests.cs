/*
 * Plays the game end to end through the example host. Each test starts at the menu, sends typed
 * commands through the helpers it inherits, and checks scene names, label texts, bodies' motion
 * and the save files in the data folder. A frame lasts 0.02 s, so 50 frames make a second, which
 * the timed checks count on.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

// One test a job, played from the menu as a player would.
public class JobTests : Play
{
    [Fact]
    public void MenuShowsCoinsAndRecordAndContinueOnlyWithASavedGame()
    {
        // The menu shows the coins and record from this file. Continue stays disabled until a game
        // has been launched and left through the pause menu, which writes a save.
        Write("savemenu.sv", new SaveMenu { money = 1234, record = 17 });
        Assert.Equal("1234", Text("TextMoney"));
        Assert.Equal("Рекорд: 17", Text("TextRecord"));
        Assert.False(Interactable("Continue"));
        // A refused tap is reported by the host and runs no frame.
        Assert.Contains("not interactable: Continue", Do("click Continue"));
        Launch();
        Do("click Pause", "click Menu");
        Assert.True(Interactable("Continue"));
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensAndExitQuits()
    {
        // These three come from the default branch of Scenes.Build, which holds nothing but a Menu
        // button.
        foreach (string screen in new[] { "Settings", "Instructions", "AboutTheGame" })
        {
            Do("click " + screen);
            Assert.Equal(screen, Engine.SceneName);
            Do("click Menu");
            Assert.Equal("Menu", Engine.SceneName);
        }
        // Shop and Improvements go back with Return instead of Menu.
        foreach (string screen in new[] { "Shop", "Improvements" })
        {
            Do("click " + screen);
            Assert.Equal(screen, Engine.SceneName);
            Do("click Return");
        }
        Launch();
        // Continue reopens the game paused, so the next "click Menu" hits the pause menu's Menu
        // button.
        Do("click Pause", "click Menu", "click Continue");
        Assert.Equal("Game", Engine.SceneName);
        Do("click Menu", "click Exit");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void ADragInsideTheFieldLaunchesTheBallOppositeToIt()
    {
        Do("click NewGame", "press 540 500", "move 540 300");
        // the track is half the drag long: 200 px of 192 px a unit
        Assert.Equal(200 / 192f / 2, Get<ParticleSystem>("StartTrack").startLifetime, 3);
        Do("release 540 300");
        // The ball leaves at speed 2 straight along y, with no x component.
        Vector2 velocity = Get<Rigidbody2D>("ball").velocity;
        Assert.Equal(0, velocity.x, 3);
        Assert.Equal(2, velocity.y, 3);
    }

    [Fact]
    public void AWallIsDrawnBetweenThePointsAndKeptInsideTheField()
    {
        Launch();
        Do("press 100 1000", "move 500 1500", "release 1070 1900");
        Transform wall = GameObject.Find("wall(Clone)").transform;
        // from (-2.292, 0.208) to the end (2.760, 4.896) held at the field's edge (2.7, 4.175)
        Assert.Equal((-2.2917f + 2.7f) / 2, wall.position.x, 3);
        Assert.Equal((0.2083f + 4.175f) / 2, wall.position.y, 3);
        // The angle of the clamped line: atan(3.967 / 4.992) is 38.47 degrees.
        Assert.Equal(38.47f, wall.eulerAngles.z, 1);
        // a thousand walls and obstacles, then one more of each, are kept and saved
        Write("save.sv", new SaveGame { Lvl = 2, Hp = 5, ballvalue = { [4] = 2 }, wallind = 1000, wallvalue = new float[1000, 100], objind = 1000, objvalue = new float[1000, 100] });
        // The first Continue loads the save from the menu and the second resumes from its pause
        // menu. The drawn wall and the obstacle from the caught hp make 1001 of each, and the
        // final pause writes them.
        Do("click Continue", "click Continue", "press 100 1000", "release 900 1000", "collide ball hp(Clone)", "frames 2", "click Pause");
        Assert.Equal(1001, Read<SaveGame>("save.sv").wallind);
        Assert.Equal(1001, Read<SaveGame>("save.sv").objind);
    }

    [Fact]
    public void CatchingTheHpGivesALevelLivesAFasterHpAndAnObstacle()
    {
        Launch();
        Assert.Null(GameObject.Find("object(Clone)"));
        // Two frames let the caught hp be destroyed at the end of the frame and the next level be
        // set up.
        Do("collide ball hp(Clone)", "frames 2");
        Assert.Equal("2 lvl", Text("TextLvl"));
        Assert.Equal("12 hp", Text("TextHp"));
        Assert.Equal(0.05f, Get<HealthPickup>("hp(Clone)").speed, 3);
        Assert.NotNull(GameObject.Find("object(Clone)"));
    }

    [Fact]
    public void ACollisionCostsALifeAndTheLastOneEndsTheGame()
    {
        Launch();
        // One hit leaves five lives, and five more hits end the game.
        Do("press 100 1000", "release 900 1000", "collide ball wall(Clone)");
        Assert.Equal("5 hp", Text("TextHp"));
        // The label is kept so its last text can still be read after the Result scene replaces the
        // Game scene.
        UnityEngine.UI.Text hp = Get<UnityEngine.UI.Text>("TextHp");
        Do("collide ball wall(Clone)", "collide ball wall(Clone)", "collide ball wall(Clone)", "collide ball wall(Clone)", "collide ball wall(Clone)");
        Assert.Equal("Game over!", hp.text);
        Assert.Equal("Result", Engine.SceneName);
        Assert.Equal("0 ", Text("TextLvl"));
        // No save is left after game over.
        Assert.False(Saved("save.sv"));
    }

    [Fact]
    public void PauseSavesAndFreezesAndItsMenuResumesEndsOrLeaves()
    {
        Launch();
        Do("collide ball hp(Clone)", "frames 2", "click Pause");
        // Pausing writes the save and zeroes the motion of the ball and the hp pickup.
        Assert.True(Saved("save.sv"));
        Assert.NotNull(GameObject.Find("PauseGames"));
        Assert.Equal(0, Get<Rigidbody2D>("ball").velocity.y);
        Assert.Equal(0, Get<HealthPickup>("hp(Clone)").GetComponent<Rigidbody2D>().velocity.x);
        Do("click Continue");
        Assert.Null(GameObject.Find("PauseGames"));
        // Continue gives the ball back its speed of 2 along its kept heading.
        Assert.Equal(2, Get<Rigidbody2D>("ball").velocity.y, 3);
        Do("click Pause", "click Menu");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.True(Saved("save.sv"));
        Do("click Continue", "click End the game");
        Assert.Equal("Result", Engine.SceneName);
        // The result counts levels passed: one hp caught means level 2, shown as 1.
        Assert.Equal("1 ", Text("TextLvl"));
    }

    [Fact]
    public void ContinueBringsTheSavedGameBackPaused()
    {
        Owned(0, 0, 2);
        Launch();
        // 3000 frames are 60 s, so the next catch brings a field bonus. Power-up 2 is then used
        // and ten frames pass.
        Do("collide ball hp(Clone)", "frames 2", "press 100 1000", "release 900 1200", "frames 3000",
            "collide ball hp(Clone)", "frames 2", "click Bonuses/2", "frames 10");
        string[] bodies = { "ball", "hp(Clone)", "wall(Clone)", "object(Clone)", "Bonus(Clone)" };
        Vector3[] before = bodies.Select(b => GameObject.Find(b).transform.position).ToArray();
        int kind = Get<bonus>("Bonus(Clone)").bonusnumber;
        // the wall and the obstacle pushed by the ball
        Get<Rigidbody2D>("wall(Clone)").velocity = new Vector2(0.5f, 0);
        Get<Rigidbody2D>("object(Clone)").velocity = new Vector2(0, 0.5f);
        Vector2 drift = Get<Rigidbody2D>("Bonus(Clone)").velocity;
        Do("click Pause", "click Menu", "click Continue");
        Assert.Equal("Game", Engine.SceneName);
        Assert.NotNull(GameObject.Find("PauseGames"));
        Assert.Equal("3 lvl", Text("TextLvl"));
        Assert.Equal("18 hp", Text("TextHp"));
        // Positions, the bonus's kind, level and lives all come back, with the game paused.
        Assert.Equal(before, bodies.Select(b => GameObject.Find(b).transform.position).ToArray());
        Assert.Equal(kind, Get<bonus>("Bonus(Clone)").bonusnumber);
        Assert.Equal(0, Get<Rigidbody2D>("ball").velocity.y);
        // Power-up 2 still runs after the reload: 1.5 times the scale at level 0.
        Assert.Equal(1.5f, GameObject.Find("ball").transform.localScale.x, 3);
        // a second pause keeps and saves their motion
        Do("click Pause");
        SaveGame save = Read<SaveGame>("save.sv");
        // Column 5 of the wall's row and column 7 of the obstacle's row hold the velocity
        // component set above: x for the wall, y for the obstacle.
        Assert.Equal(new[] { 0.5f, 0.5f, drift.x, drift.y }, new[] { save.wallvalue[0, 5], save.objvalue[0, 7], save.bonusvalue[4], save.bonusvalue[5] });
        // the restored wall and obstacle have started before the tap resumes them
        Assert.DoesNotContain("Exception", Do("click Continue"));
        Assert.Equal(new[] { new Vector2(0.5f, 0), new Vector2(0, 0.5f), drift }, new[] { "wall(Clone)", "object(Clone)", "Bonus(Clone)" }.Select(b => Get<Rigidbody2D>(b).velocity));
        Do("click Bonuses/2");
        Assert.Equal(2, Get<Rigidbody2D>("ball").velocity.y, 3);
        Assert.Equal(1, Read<SaveBonus>("savebonus.sv").Bonuses[2]);
        Do("click Pause", "click End the game");
        // About 3000 frames of 0.02 s were played, shown as one minute and zero seconds.
        Assert.Equal("1 м 0 c ", Text("TextTime"));
    }

    [Fact]
    public void AFieldBonusComesAfterAMinuteThenHalfAMinuteAndAddsOneOfItsPowerUp()
    {
        Launch();
        // 2990 frames plus two are 59.84 s, under a minute, so no field bonus comes; ten more
        // frames pass the minute.
        Do("frames 2990", "collide ball hp(Clone)", "frames 2");
        Assert.Null(GameObject.Find("Bonus(Clone)"));
        Do("frames 10", "collide ball hp(Clone)", "frames 2");
        int kind = Get<bonus>("Bonus(Clone)").bonusnumber;
        Do("collide ball Bonus(Clone)", "frames 2");
        Assert.Null(GameObject.Find("Bonus(Clone)"));
        Assert.Equal(1, Read<SaveBonus>("savebonus.sv").Bonuses[kind]);
        // The next bonus needs another half minute: 1490 frames, 29.8 s, are too few, and ten more
        // suffice.
        Do("frames 1490", "collide ball hp(Clone)", "frames 2");
        Assert.Null(GameObject.Find("Bonus(Clone)"));
        Do("frames 10", "collide ball hp(Clone)", "frames 2");
        Assert.NotNull(GameObject.Find("Bonus(Clone)"));
    }

    [Fact]
    public void APowerUpIsUsedWorksItsTimeAndRecharges()
    {
        Owned(0, 0, 0, 0, 0, 2);
        Launch();
        Do("press 100 1000", "release 900 1000");
        Get<Rigidbody2D>("wall(Clone)").velocity = new Vector2(0.5f, 0);
        // a pause while Stop works keeps the wall's motion for after it
        Do("click Bonuses/5", "click Pause", "click Continue");
        Assert.Equal(1, Read<SaveBonus>("savebonus.sv").Bonuses[5]);
        Assert.NotNull(GameObject.Find("Stop"));
        Assert.Equal(0, Get<Rigidbody2D>("wall(Clone)").velocity.x);
        // Stop still shows after 445 frames (8.9 s) and is gone after 455 (9.1 s), when the wall's
        // kept velocity returns.
        Do("frames 445");
        Assert.NotNull(GameObject.Find("Stop"));
        Do("frames 10");
        Assert.Null(GameObject.Find("Stop"));
        Assert.Equal(0.5f, Get<Rigidbody2D>("wall(Clone)").velocity.x);
        // A tap during the cooldown is refused; 6100 frames (122 s) later, the last unit is used.
        Do("click Bonuses/5");
        Assert.Null(GameObject.Find("Stop"));
        Do("frames 6100", "click Bonuses/5");
        Assert.NotNull(GameObject.Find("Stop"));
        Assert.Equal(0, Read<SaveBonus>("savebonus.sv").Bonuses[5]);
    }

    [Fact]
    public void TheResultShowsLevelTimeAndCoinsAndKeepsThem()
    {
        Launch();
        // 100 frames are 2 s and four catches pass four levels. 3 × 0.83 = 2.49 pays 2 coins, and
        // 4 becomes the record.
        Do("frames 100", "collide ball hp(Clone)", "frames 2", "collide ball hp(Clone)", "frames 2",
            "collide ball hp(Clone)", "frames 2", "collide ball hp(Clone)", "frames 2", "click Pause", "click End the game");
        Assert.Equal("4 ", Text("TextLvl"));
        Assert.Equal("2 c ", Text("TextTime"));
        Assert.Equal("3 (x0.83) = 2", Text("TextMoney"));
        Assert.NotNull(GameObject.Find("NewRecord"));
        SaveMenu menu = Read<SaveMenu>("savemenu.sv");
        Assert.Equal(2, menu.money);
        Assert.Equal(4, menu.record);
    }

    [Fact]
    public void TheShopSellsAPickedPowerUpByQuantity()
    {
        Coins(2000);
        // Bonus 1 costs 600 a unit: two units are 1200, and buying them leaves 2000 − 1200 = 800.
        Do("click Shop", "click Bonuses/1", "click More");
        Assert.Equal("2", Text("To"));
        Assert.Equal("1200", Text("Buy money"));
        // No closes the dialog and charges nothing.
        Do("click Buy", "click No");
        Assert.Null(GameObject.Find("Sure"));
        Assert.Equal("2000", Text("Money"));
        Do("click Buy", "click Yes");
        Assert.Equal("800", Text("Money"));
        Assert.Equal("2", Text("Bonuses/1/Size"));
        // After a purchase the quantity drops back to 1.
        Assert.Equal("1", Text("To"));
        Assert.Equal(800, Read<SaveMenu>("savemenu.sv").money);
        Assert.Equal(2, Read<SaveBonus>("savebonus.sv").Bonuses[1]);
        // more than the coins can pay, raised while the dialog is open
        Do("click Buy", "click More", "click Yes");
        Assert.Equal("800", Text("Money"));
        Assert.Equal("2", Text("Bonuses/1/Size"));
    }

    [Fact]
    public void ReturnGoesBackToWhereTheImprovementsWereOpenedFrom()
    {
        // Opening the improvements from the shop with Bonuses/3 picked keeps that power-up
        // highlighted, and Return goes back to the shop. Opened from the menu, Return leads to the
        // menu.
        Do("click Shop", "click Bonuses/3", "click Improvements");
        Assert.Equal("Improvements", Engine.SceneName);
        Assert.NotNull(GameObject.Find("Bonuses/3/Light"));
        Do("click Return");
        Assert.Equal("Shop", Engine.SceneName);
        Assert.Equal("800", Text("Buy money"));
        Do("click Return", "click Improvements", "click Return");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void AnImprovementIsBoughtSavedAndUsedByTheGame()
    {
        Coins(10000);
        Do("click Improvements", "click Bonuses/5", "click Improv/2");
        // Level 1 of 7 costs 1000. After buying, level 2 shows, the next costs 4000, and 10000 −
        // 1000 = 9000 is left.
        Assert.Equal("1/7", Text("Improv/2/Size"));
        Assert.Equal("1000", Text("Buy money"));
        Do("click Buy", "click Yes");
        Assert.Equal("2/7", Text("Improv/2/Size"));
        Assert.Equal("4000", Text("Buy money"));
        Assert.Equal("9000", Text("Money"));
        // The level is stored in column 2 of the power-up's row, the column the game reads as a
        // level.
        Assert.Equal(2, Read<SaveSpecifications>("SaveSpecifications.sv").bonusSpec[5, 2]);
        Do("click Return", "click NewGame");
        Assert.Equal("10 hp", Text("TextHp"));
    }

    [Fact]
    public void EachScreenHasABannerGoneBeforeTheNextAndGameOverShowsAnInterstitial()
    {
        Assert.Equal("YOUR_ADMOB_APP_ID", MobileAds.AppId);
        string log = Do("click Shop", "click Return");
        // Each scene change removes the old banner and loads a blank new one, so two changes give
        // this block twice.
        string change = "ads: BannerView YOUR_BANNER_AD_UNIT_ID removed\nads: BannerView YOUR_BANNER_AD_UNIT_ID loaded, blank\nHandleAdLoaded event received\n";
        Assert.Equal(change + change, log.Replace("ooo\n", ""));
        log = Do("scene Result", "send Ads GameOver");
        // Game over on the Result screen shows an interstitial, whose opening and closing both
        // arrive within the same command.
        Assert.Contains("ads: InterstitialAd ca-app-pub-3940256099942544/1033173712 shown\nHandleAdOpened event received\nHandleAdClosed event received", log);
    }

    [Fact]
    public void TheShopRefusesASaveFileHoldingAnotherType()
    {
        Write("savemenu.sv", new SaveBonus());
        string log = Do("click Shop");
        // A save file holding the wrong type is refused with a message, and the money shows 0.
        Assert.Contains("Unexpected type in save file: SaveBonus", log);
        Assert.Equal("0", Text("Money"));
    }
}
