// The start: does the Unity engine's part. It makes the scenes' objects and runs a frame of 0.02 s for each line of standard input.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// serialize and call look members up with these flags, so they reach private and protected
// instance fields and methods but never public ones.
var members = BindingFlags.Instance | BindingFlags.NonPublic;
Image image = null;
Transform camera = null;
Playerdetection detection = null;

SceneManager.buildScenes = [
    ("Menu", () => {
        // rect spans (-80, -15) to (80, 15) about this position; the tests expect hover only
        // strictly inside x 320..480, y 285..315.
        var menuButton = new GameObject("Button", new RectTransform { position = new(400, 300, 0), rect = new(-80, -15, 160, 30) }).AddComponent<button>();
        image = menuButton.gameObject.AddComponent<Image>();
        menuButton.defaultColor = new(1, 1, 1, 1);
        menuButton.hoverColor = new(0.5f, 0.5f, 0.5f, 1);
        menuButton.clickColor = new(0.25f, 0.25f, 0.25f, 1);
        new GameObject("Scene check").AddComponent<checkscene>();
    }),
    ("Game", () => {
        // Layer 3 is the only bit of detection.mask (1 << 3 = 8), so a raycast with that mask sees
        // the floor but not the player's box on layer 0.
        box("Floor", -0.5f, new(20, 1, 20)).layer = 3;
        // A 2 high box centred at y 1 has its bottom at 0, the floor's top (-0.5 + 1/2).
        var player = box("Player", 1, new(1, 2, 1));
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        serialize(player.AddComponent<Playeractions>(), ("maxSpeed", 6f), ("acceleration", 4f), ("drag", 1f), ("yForce", 300f), ("dashCooldownTimer", 1f), ("maxDashSpeed", 12f));
        serialize(detection = player.AddComponent<Playerdetection>(), ("range", 1.1f));
        detection.mask = 1 << 3;
        player.AddComponent<Inputsystem>();
        var look = new GameObject("Camera").AddComponent<PlayerCamera>();
        look.cameraSensX = look.cameraSensY = 2;
        camera = look.transform;
        new GameObject("Scene check").AddComponent<checkscene>();
    })
];

// Each script gets Start once: objects built by a load in EndFrame are new, so they start in the
// next frame.
var started = new HashSet<MonoBehaviour>();
// LoadScene only records the name; EndFrame builds the Menu before the first input line is read.
SceneManager.LoadScene("Menu");
SceneManager.EndFrame();
for (string line; (line = Console.ReadLine()) != null;) {
    var keys = new HashSet<string>();
    Input.axes.Clear();
    // A bare item is a held key, "mouse=x y" sets the mouse position and "name=v" an axis:
    // "mouse=400 300,mouse 0" moves the mouse and holds mouse 0.
    foreach (var item in line.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries)) {
        var parts = item.Split('=');
        if (parts.Length == 1) { keys.Add(item); continue; }
        var values = parts[1].Split(' ').Select(float.Parse).ToArray();
        if (parts[0] == "mouse") Input.mousePosition = new(values[0], values[1], 0);
        else Input.axes[parts[0]] = values[0];
    }
    Input.Hold(keys);
    var scripts = GameObject.scene.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
    foreach (var script in scripts) if (started.Add(script)) call(script, "Start");
    foreach (var script in scripts) call(script, "FixedUpdate");
    // One physics step per frame, between FixedUpdate and Update, as deltaTime and fixedDeltaTime
    // are both 0.02 s.
    Physics.Simulate(Time.fixedDeltaTime);
    foreach (var script in scripts) call(script, "Update");
    SceneManager.EndFrame();
    Console.WriteLine(SceneManager.GetActiveScene().name == "Menu" ? $"Menu {image.color}"
        : $"Game {detection.transform.position} {detection.transform.forward} {camera.forward} {detection.floorContact}");
}

GameObject box(string name, float y, Vector3 size) {
    var o = new GameObject(name);
    o.transform.position = new(0, y, 0);
    o.AddComponent<BoxCollider>().size = size;
    return o;
}

// sets [SerializeField] fields, as Unity's serializer does from the inspector
void serialize(object script, params (string name, object value)[] fields) {
    foreach (var (name, value) in fields) script.GetType().GetField(name, members).SetValue(script, value);
}

void call(MonoBehaviour script, string method) => script.GetType().GetMethod(method, members)?.Invoke(script, null);
