// The engine's part of the scenes and prefabs, which are not written as Unity files: builds them in
// their plainest form, with the fields that the scripts name set as a scene would set them.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static class Scenes
{
    public static void Register()
    {
        Engine.Scene("menu", Menu);
        Engine.Scene("game", Game);
        GameObject ads = Engine.Prefab("Ads");
        ads.AddComponent<Ads>();
        Engine.Resource("Ads", ads);
    }

    // Sets a private [SerializeField] field, as loading a scene does.
    public static void Serialized(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Button Button(string name, Component parent, UnityAction click, bool shakes = false)
    {
        Button button = Add<Button>(name, parent.transform);
        button.gameObject.AddComponent<OnclickButton>();
        button.onClick.AddListener(click);
        if (shakes)
        {
            button.gameObject.AddComponent<rewardshake>();
        }
        return button;
    }

    static void Menu()
    {
        MenuScript menu = Add<MenuScript>("MenuScript", null);
        menu.cam = Obj("cam", null, 0, 5, -20);
        for (int i = 0; i < 7; i++)
        {
            menu.campos[i] = Obj("campos" + i, null, i * 10, 2, -6).transform;
        }
        menu.Price = new[] { "", "150", "300", "500", "1000", "2500", "5000" };

        menu.canvas1 = Add<Canvas>("canvas1", null);
        Button("play", menu.canvas1, menu.ToCars);
        Button("site", menu.canvas1, () => menu.OpenUrl("https://example.com/"));

        menu.canvas2 = Add<Canvas>("canvas2", null);
        menu.coincount = Add<Text>("coincount", menu.canvas2.transform);
        menu.left = Button("left", menu.canvas2, menu.Prev);
        menu.right = Button("right", menu.canvas2, menu.Next);
        menu.reward = Button("reward", menu.canvas2, menu.Reward, true);
        menu.buyvehicle = Button("buyvehicle", menu.canvas2, menu.BuyVehicle);
        menu.price = Add<Text>("price", menu.buyvehicle.transform);
        menu.panel = Obj("panel", menu.canvas2.transform);
        menu.PowerFilled = Add<Image>("PowerFilled", menu.panel.transform);
        menu.SpeedFilled = Add<Image>("SpeedFilled", menu.panel.transform);
        menu.ControlFilled = Add<Image>("ControlFilled", menu.panel.transform);
        menu.Powerbutton = Button("Powerbutton", menu.panel.transform, menu.PowerButton);
        menu.Speedbutton = Button("Speedbutton", menu.panel.transform, menu.SpeedButton);
        menu.Controlbutton = Button("Controlbutton", menu.panel.transform, menu.ControlButton);
        menu.tomaps = Button("tomaps", menu.canvas2, menu.ToMaps);

        menu.canvas3 = Add<Canvas>("canvas3", null);
        for (int i = 0; i < 6; i++)
        {
            int map = i;
            menu.MapButton[i] = Add<Image>("lock" + i, Button("map" + i, menu.canvas3, () => menu.MapChoise(map)).transform);
        }
    }

    static void Game()
    {
        StartScript start = Add<StartScript>("StartScript", null);
        start.sf = Add<SmoothFollow>("camera", null);
        Serialized(start.sf, "rotationDamping", 3f);
        Serialized(start.sf, "heightDamping", 2f);
        for (int i = 0; i < 6; i++)
        {
            start.Level[i] = Engine.Prefab("level" + i);
            Add<Collider>("Finish", start.Level[i].transform).gameObject.AddComponent<Finish>();
            Add<Collider>("LoseTrigger", start.Level[i].transform).gameObject.AddComponent<LoseTrigger>();
            start.LevelStartPoint[i] = Obj("start" + i, null, i * 100, 0, -50);
        }
        for (int i = 0; i < 7; i++)
        {
            start.Car[i] = Engine.Prefab("car" + i);
            start.Car[i].tag = "Player";
            start.Car[i].AddComponent<Rigidbody>();
            start.Car[i].AddComponent<Collider>();
            RCC_CarControllerV3 car = start.Car[i].AddComponent<RCC_CarControllerV3>();
            car.steerAngle = 40;
            car.point = Obj("point", start.Car[i].transform, 0, 1, 0).transform;
        }

        GameMenuScript menu = Add<GameMenuScript>("GameMenuScript", null);
        menu.RCCCanvas = Add<Canvas>("RCCCanvas", null);
        menu.Timer = Add<Text>("Timer", menu.RCCCanvas.transform);
        Button("pause", menu.RCCCanvas, menu.Pause);
        menu.reward = Button("reward", menu.RCCCanvas, menu.RewardTime, true);
        menu.reward.gameObject.SetActive(false);

        menu.PauseCanvas = Add<Canvas>("PauseCanvas", null);
        menu.pause_mm = Button("pause_mm", menu.PauseCanvas, menu.MainMenu);
        menu.pause_res = Button("pause_res", menu.PauseCanvas, menu.Restart);
        menu.pause_con = Button("pause_con", menu.PauseCanvas, menu.Pause);

        menu.WinCanvas = Add<Canvas>("WinCanvas", null);
        menu.rewardtext = Add<Text>("rewardtext", menu.WinCanvas.transform);
        menu.win_con = Button("win_con", menu.WinCanvas, menu.NextLevel);
        menu.rewardc = Button("rewardc", menu.WinCanvas, menu.RewardCoin, true);

        menu.LoseCanvas = Add<Canvas>("LoseCanvas", null);
        menu.lose_mm = Button("lose_mm", menu.LoseCanvas, menu.MainMenu);
        menu.lose_res = Button("lose_res", menu.LoseCanvas, menu.Restart);
    }
}
