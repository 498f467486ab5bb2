using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state, as in Unity: the tests run one after another and each starts afresh.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static StringWriter log;

    /// <summary>An empty save, nothing owned, the bridge started as the game starts it, what is pending done, and a new log.</summary>
    public static void Start()
    {
        PlayerPrefs.DeleteAll();
        Globals.hasCar2 = Globals.hasCar3 = Globals.hasCar4 = Globals.hasCar5 = Globals.hasLevel2 = Globals.openedMainMenu = false;
        JCWrapper.initSDK();
        _ = Adunion4Unity.Instance;
        Engine.Wait(1);
        NewLog();
    }

    public static void NewLog() => Console.SetOut(log = new StringWriter());

    public static bool Logged(string text) => log.ToString().Contains(text);

    /// <summary>The menu scene as the start loads it, after its first frame, with these coins saved.</summary>
    public static MManager Menu(int coins = 0)
    {
        Start();
        SecureSaveGameManager.saveTotalCoins(coins, false);
        var menu = Scene.LoadMenu();
        Engine.Step();
        return menu;
    }

    /// <summary>A button press as NGUI sends it, then a second of frames.</summary>
    public static void Press(this MManager menu, string button)
    {
        menu.gameObject.SendMessage(button);
        Engine.Wait(1);
    }
}
