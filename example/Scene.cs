// The start: Unity's part and no more. It starts the bridge as the game does at launch, loads the
// menu scene, runs frames and turns each typed line into the user's press (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    /// <summary>The dialogs, closed when the scene loads.</summary>
    static bool IsDialog(FieldInfo field) => field.FieldType == typeof(UIPanel)
        || new[] { "noVidDialog", "congratsRewardDialog", "congratsPurchaseDialog15", "congratsPurchaseDialog25" }.Contains(field.Name);

    /// <summary>The menu scene: "SoundManager", and the menu with each public field an object named after it holding its component.</summary>
    public static MManager LoadMenu()
    {
        Engine.LoadScene();
        new GameObject("SoundManager").AddComponent<SoundManager>();
        var menu = new GameObject("Menu").AddComponent<MManager>();
        foreach (var field in typeof(MManager).GetFields())
        {
            var holder = new GameObject(field.Name);
            if (field.FieldType == typeof(GameObject))
            {
                var label = new GameObject(field.Name + "Label");
                label.AddComponent<UILabel>();
                label.transform.SetParent(holder.transform);
                field.SetValue(menu, holder);
            }
            else
            {
                var component = holder.AddComponent(field.FieldType);
                field.SetValue(menu, component);
                if (component is UIPanel panel)
                    panel.alpha = 0;
            }
            holder.SetActive(!IsDialog(field));
        }
        return menu;
    }

    static void Main()
    {
        JCWrapper.initSDK();
        _ = Adunion4Unity.Instance;
        var menu = LoadMenu();
        Show(menu);
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "escape")
                Engine.Key(KeyCode.Escape);
            else if (words[0] == "tap")
                Engine.Touch(new Vector2(88, 17));
            else if (words[0] == "wait" && words.Length > 1)
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (typeof(MManager).GetField(words[0])?.GetValue(menu) is UISlider slider && words.Length > 1)
            {
                slider.value = float.Parse(words[1], CultureInfo.InvariantCulture);
                menu.gameObject.SendMessage(words[0] + "Changed");
            }
            else
                menu.gameObject.SendMessage(words[0]);
            Show(menu);
        }
        PlayerPrefs.Save();
    }

    /// <summary>About a second of frames, then one line of what the screen shows.</summary>
    static void Show(MManager menu)
    {
        Engine.Wait(1);
        GameObject Holder(FieldInfo field) => field.GetValue(menu) as GameObject ?? ((Component)field.GetValue(menu)).gameObject;
        var fields = typeof(MManager).GetFields();
        var open = fields.Where(f => IsDialog(f) && Holder(f).activeSelf).Select(f => f.Name);
        var hidden = fields.Where(f => f.Name.StartsWith("buy") && !Holder(f).activeSelf).Select(f => f.Name);
        var congrats = menu.congratsRewardDialog.activeSelf ? " | " + menu.label_congrats_text.text : "";
        Console.WriteLine("[screen] " + menu.totalCoinsLabel.text + " | open: " + string.Join(", ", open) + congrats
            + " | hidden: " + string.Join(", ", hidden));
    }
}
