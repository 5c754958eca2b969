// The start: a console host for the game on the stand-in engine. It puts the boot scene's Loader in
// place, then runs frames and reads commands, one a line, until quit or the end of the input:
// click NAME, key NAME (a KeyCode), swipe up|down, wait SECONDS, show (texts, the player, and the stars,
// obstacles and bonuses in the camera's view).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

bool quit = false;
Application.quitting += () => quit = true;
new GameObject("Loader").AddComponent<Loader>();
Engine.Run(0.1f);
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string arg = words.Length > 1 ? words[1] : "";
    switch (words[0])
    {
        case "click":
            if (GameObject.Find(arg)?.GetComponent<Button>()?.Press() != true) Console.WriteLine("no active button " + arg);
            break;
        case "key" when Enum.TryParse(arg, out KeyCode key):
            Input.PressKey(key);
            break;
        case "swipe":
            Engine.Swipe(new Vector2(960, 540), new Vector2(960, arg == "up" ? 740 : 340));
            break;
        case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            Engine.Run(seconds);
            break;
        case "show":
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(text.gameObject.name + ": " + text.text);
            foreach (Player player in UnityEngine.Object.FindObjectsOfType<Player>()) Console.WriteLine("Player at " + player.transform.position);
            Bounds view = EnemyGenerator.OrthographicBounds();
            foreach (Component thing in UnityEngine.Object.FindObjectsOfType<Star>().Concat<Component>(UnityEngine.Object.FindObjectsOfType<Enemy>()).Concat(UnityEngine.Object.FindObjectsOfType<Bonus>()))
                if (view.Intersects(new Bounds(thing.transform.position, default))) Console.WriteLine(thing.gameObject.name + " at " + thing.transform.position);
            break;
        case "quit":
            quit = true;
            break;
        default:
            Console.WriteLine("commands: click NAME, key Space|LeftControl, swipe up|down, wait SECONDS, show, quit");
            break;
    }
    Engine.Frame();
}
