// The engine's part: builds the objects that the menu and game scenes would hold, starts UIManager as
// the engine does when the menu scene loads, then passes typed lines to it as button presses.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each test here and Main call BuildScene to make the objects; the tests run UIManager.Start
/// themselves.
/// </summary>
public static class Example {
    /// <summary>
    /// Every public GameObject field of UIManager gets a new object named after the field, and only
    /// _MainMenu starts active. Every public Text field gets a new Text. This lets OpenMenus and
    /// the tests name menus by their field names.
    /// </summary>
    public static UIManager BuildScene() {
        var ui = new GameObject("UIManager").AddComponent<UIManager>();
        foreach (var field in typeof(UIManager).GetFields()) {
            if (field.FieldType == typeof(GameObject)) {
                var menu = new GameObject(field.Name);
                menu.SetActive(field.Name == "_MainMenu");
                field.SetValue(ui, menu);
            } else if (field.FieldType == typeof(Text)) {
                field.SetValue(ui, new GameObject(field.Name).AddComponent<Text>());
            }
        }
        // Index i of each price list belongs to the label Car_(i+1) or Env_(i+1). The tests read
        // 250 on Car_2 and 200 on Env_2.
        ui.CarPrices = new[] { 0, 250, 1000 };
        ui.EnvironmentPrices = new[] { 0, 200, 800 };
        for (int i = 0; i < 3; i++) {
            Label("Car_" + (i + 1), "CarUI");
            Label("Env_" + (i + 1), "EnvUI");
        }
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        // The sources are assigned after AddComponent, so AudioManager's Awake has already run
        // while they were null. Status reads MenuMusic.isPlaying from them.
        audio.MenuMusic = audio.gameObject.AddComponent<AudioSource>();
        audio.ClickSound = audio.gameObject.AddComponent<AudioSource>();
        new GameObject("AdsManager").AddComponent<AdsManager>();
        // Both components sit on one object named Controller, and Main and Status look it up by
        // that name.
        var controller = new GameObject("Controller");
        controller.AddComponent<GameController>();
        controller.AddComponent<EVP.VehicleManager>();
        var player = new GameObject("Player");
        player.tag = "Player";
        // The revive test expects this position to end at (0, 1, 40).
        player.transform.position = new Vector3(3, 1, 40);
        player.AddComponent<EVP.VehicleDamage>();
        return ui;
    }

    // A price label: the tagged object, with a child "Image" that holds the price text.
    static void Label(string name, string tag) {
        var label = new GameObject(name);
        label.tag = tag;
        var image = new GameObject("Image");
        image.transform.SetParent(label.transform);
        image.AddComponent<Text>();
    }

    static void Main() {
        var ui = BuildScene();
        // Start is sent only after every object exists, since the managers set their Instance
        // values in Awake.
        ui.gameObject.SendMessage("Start");
        // Order matters: a button name is looked up on UIManager before the pause button's
        // VehicleManager.
        var buttons = new object[] { ui, GameObject.Find("Controller").GetComponent<EVP.VehicleManager>() };
        Console.WriteLine("Type a button with its number (OnCarSelection 1) or a field with its value (score 150); an empty line quits.");
        Status(ui);
        string line;
        // A blank line, or the end of input (when ReadLine gives null), stops the loop.
        while (!string.IsNullOrWhiteSpace(line = Console.ReadLine())) {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try {
                var field = typeof(UIManager).GetField(words[0]);
                if (field != null) {
                    // Only int fields take a value. Any other field type, a missing value or a
                    // non-number throws, and the catch below reports it.
                    field.SetValue(ui, int.Parse(words[1]));
                } else {
                    var target = buttons.FirstOrDefault(b => b.GetType().GetMethod(words[0]) != null) ?? throw new ArgumentException("no button " + words[0]);
                    // Each word after the name is parsed as an int argument, so "OnCarSelection 1"
                    // calls OnCarSelection(1). A wrong argument count throws.
                    target.GetType().GetMethod(words[0]).Invoke(target, words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
                }
            } catch (Exception e) {
                // Invoke wraps whatever the called method throws, so the inner message is the one
                // printed.
                Console.WriteLine("Not done: " + (e.InnerException ?? e).Message);
            }
            Status(ui);
        }
    }

    public static string OpenMenus(UIManager ui) {
        // Lists the active menus in field order. When no menu is open it gives an empty string.
        return string.Join(", ", typeof(UIManager).GetFields().Select(f => f.GetValue(ui)).OfType<GameObject>().Where(g => g.activeSelf).Select(g => g.name));
    }

    static void Status(UIManager ui) {
        Console.WriteLine("> cash " + PlayerPrefs.GetInt("_Cash", 0) + " | open: " + OpenMenus(ui)
            + " | scene " + SceneManager.GetActiveScene().buildIndex + " | time scale " + Time.timeScale
            + " | music " + (AudioManager.Instance.MenuMusic.isPlaying ? "on" : "off")
            + " | game running " + GameObject.Find("Controller").GetComponent<GameController>().isGameRunning);
    }
}
