using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays on its own data folder through the example's host and commands.
public abstract class Play : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;

    protected Play()
    {
        Host.Start(data);
    }

    public void Dispose()
    {
        Directory.Delete(data, true);
    }

    // Runs the commands and returns what they logged.
    protected string Do(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            foreach (string line in lines)
            {
                Host.Do(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    protected void Launch()
    {
        Do("click NewGame", "press 540 500", "move 540 300", "release 540 300");
    }

    protected static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    protected static bool Interactable(string path)
    {
        return GameObject.Find(path).GetComponent<Button>().interactable;
    }

    protected static T Get<T>(string path) where T : Component
    {
        return GameObject.Find(path).GetComponent<T>();
    }

    protected bool Saved(string file)
    {
        return File.Exists(data + "/saves/" + file);
    }

    protected T Read<T>(string file)
    {
        using (FileStream stream = File.OpenRead(data + "/saves/" + file))
        {
            return (T)new BinaryFormatter().Deserialize(stream);
        }
    }

    // Writes a save file, then starts again from the menu so that it is read.
    protected void Write(string file, object save)
    {
        Directory.CreateDirectory(data + "/saves");
        using (FileStream stream = File.Create(data + "/saves/" + file))
        {
            new BinaryFormatter().Serialize(stream, save);
        }
        Host.Start(data);
    }

    protected void Coins(long money)
    {
        Write("savemenu.sv", new SaveMenu { money = money });
    }

    protected void Owned(params int[] counts)
    {
        SaveBonus save = new SaveBonus();
        counts.CopyTo(save.Bonuses, 0);
        Write("savebonus.sv", save);
    }

    // A saved game at this level with these lives, the ball launched upward from the middle and
    // the hp above it.
    protected void SavedGame(int lvl, int hp)
    {
        SaveGame save = new SaveGame { Lvl = lvl, Hp = hp, TimeBonusRandom = 60 };
        save.ballvalue[3] = 90;
        save.ballvalue[4] = 2;
        save.hpvalue[1] = 3;
        Write("save.sv", save);
        Do("click Continue", "click Continue");
    }
}
