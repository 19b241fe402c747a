/*
 * Xunit tests that drive the game through the Play base class. Each test seeds state with Write,
 * SavedGame, Owned or Coins, sends scripted input as Do command strings, and then checks on-screen
 * text, scene objects, or save files read back with Read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Play
{
    [Fact]
    public void ALevelUpAddsSevenLessALifeEveryFifteenLevelsButNeverUnderThree()
    {
        SavedGame(45, 5);
        // The life ball collision raises the level by one. The gain is seven less one per fifteen
        // levels: at level 46, 7 - 3 = 4, so 5 hp becomes 9.
        Do("collide ball hp(Clone)", "frames 2");
        Assert.Equal("46 lvl", Text("TextLvl"));
        Assert.Equal("9 hp", Text("TextHp"));
        SavedGame(100, 5);
        // At level 101, 7 - 6 = 1 is raised to the floor of three, so 5 hp becomes 8.
        Do("collide ball hp(Clone)", "frames 2");
        Assert.Equal("8 hp", Text("TextHp"));
    }

    [Fact]
    public void TheCoinUpgradeMultipliesTheCoinsAndAnOldRecordStands()
    {
        Write("SaveSpecifications.sv", new SaveSpecifications { bonusSpec = { [5, 0] = 3 } });
        Write("savemenu.sv", new SaveMenu { money = 100, record = 20 });
        Write("saveresult.sv", new SaveResult { Lvl = 13, timegame = 3725.5 });
        Do("scene Result");
        // The 49 earned coins times the shown x1.33 truncate to 65. This is added to the stored
        // 100, giving the 165 checked below.
        Assert.Equal("49 (x1.33) = 65", Text("TextMoney"));
        // 3725.5 seconds is 1 hour, 2 minutes and 5 seconds, with the fraction dropped.
        Assert.Equal("1 ч 2 м 5 c ", Text("TextTime"));
        Assert.Null(GameObject.Find("NewRecord"));
        SaveMenu menu = Read<SaveMenu>("savemenu.sv");
        Assert.Equal(165, menu.money);
        Assert.Equal(20, menu.record);
    }

    [Fact]
    public void AShortDragOrAPressOutsideTheFieldLaunchesNothing()
    {
        // The first drag covers only 100 pixels. The next two start at y 100 and y 1800, and none
        // of them may set the ball moving or spawn a wall.
        Do("click NewGame", "press 540 500", "move 540 400", "release 540 400");
        Do("press 540 100", "move 540 600", "release 540 600");
        Do("press 540 1800", "move 540 1000", "release 540 1000");
        Assert.Equal(0, GameObject.Find("ball").GetComponent<ball>().speed);
        Assert.Null(GameObject.Find("wall(Clone)"));
    }

    [Fact]
    public void APowerUpTapDoesNothingBeforeTheLaunchWhilePausedOrWithNoneOwned()
    {
        Owned(0, 1);
        Do("click NewGame", "click Bonuses/1");
        Launch();
        Do("click Pause", "click Bonuses/1", "click Continue", "click Bonuses/0");
        Assert.Null(GameObject.Find("MaxLight"));
        // Both owned counts are unchanged, so no tap spent a power-up.
        Assert.Equal(new[] { 0, 1 }, Read<SaveBonus>("savebonus.sv").Bonuses.Take(2));
    }

    [Fact]
    public void EachPowerUpDoesItsWork()
    {
        Owned(1, 1, 1, 1, 1);
        SavedGame(2, 100);
        Do("click Bonuses/0", "frames 10");
        // After power-up 0 and ten frames, the life ball sits at y 2.78, checked to two decimals.
        Assert.Equal(2.78f, GameObject.Find("hp(Clone)").transform.position.y, 2);
        Do("click Bonuses/1");
        for (int i = 0; i < 20; i++)
        {
            Do("collide ball hp(Clone)", "frames 2");
        }
        Assert.NotNull(GameObject.Find("MaxLight"));
        // Twenty hits under power-up 1 leave some, but not all, of the objects.
        Assert.InRange(Engine.Scene.Count(go => go.name == "object(Clone)"), 1, 19);
        Do("click Bonuses/2", "click Bonuses/4");
        Assert.Equal(1.5f, GameObject.Find("ball").transform.localScale.x, 3);
        Assert.Equal("215 hp", Text("TextHp"));
        Do("press 100 1000", "release 900 1000", "click Bonuses/3");
        for (int i = 0; i < 40; i++)
        {
            Do("collide ball wall(Clone)");
        }
        // Forty wall hits under power-up 3 cost some hp, but less than one per hit.
        Assert.InRange(int.Parse(Text("TextHp").Split(' ')[0]), 176, 214);
    }

    [Fact]
    public void ShopQuantityStaysAtLeastOneAndBuyIsOffWithoutTheCoins()
    {
        Coins(1000);
        Do("click Shop", "click Bonuses/0", "click Less");
        Assert.Equal("1", Text("To"));
        Do("click More");
        Assert.True(Interactable("Buy"));
        // A third unit costs 1500, which is more than the 1000 coins, so Buy turns off.
        Do("click More");
        Assert.Equal("1500", Text("Buy money"));
        Assert.False(Interactable("Buy"));
    }

    [Fact]
    public void AnImprovementCostsAThousandTimesItsLevelSquaredAndStopsAtSeven()
    {
        Write("SaveSpecifications.sv", new SaveSpecifications { bonusSpec = { [0, 0] = 7, [0, 1] = 3 } });
        Coins(5000);
        Do("click Improvements", "click Bonuses/0", "click Improv/0");
        Assert.Equal("7/7", Text("Improv/0/Size"));
        Assert.Null(GameObject.Find("Buy money"));
        Assert.False(Interactable("Buy"));
        Do("click Improv/1");
        // Level 3 prices the next step at 1000 × 3² = 9000, which is above the 5000 coins.
        Assert.Equal("9000", Text("Buy money"));
        Assert.False(Interactable("Buy"));
        // Yes after picking, in the open dialog, an upgrade past the coins or at seven
        Do("click Improv/2", "click Buy", "click Improv/1", "click Yes");
        Assert.Equal("3/7", Text("Improv/1/Size"));
        Coins(60000);
        Do("click Improvements", "click Bonuses/0", "click Improv/1", "click Buy", "click Improv/0", "click Yes");
        Assert.Equal("7/7", Text("Improv/0/Size"));
        // Confirming level 7 changes nothing and spends no coins.
        Assert.Equal("60000", Text("Money"));
    }

    [Fact]
    public void NewGameAndEndTheGameDropTheSavedGame()
    {
        Launch();
        Do("click Pause", "click Menu", "click NewGame");
        Assert.False(Saved("save.sv"));
        Do("press 540 500", "move 540 300", "release 540 300", "click Pause");
        // The save file appears only once a launch and a pause have happened, and End the game
        // removes it.
        Assert.True(Saved("save.sv"));
        Do("click End the game");
        Assert.False(Saved("save.sv"));
    }
}
