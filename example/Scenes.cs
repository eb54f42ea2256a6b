// The engine's part of the scenes and prefabs, which are not written as Unity files: builds them in
// their plainest form, with the fields that the scripts name set as a scene would set them.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.Scene("menu", Menu);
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
}
