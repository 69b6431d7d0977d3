// The example host: plays Unity's part for the game's start. It loads SplashLevel, then reads one
// command a line from standard input (click NAME, tap X Y, key NAME, wait SECONDS) until the input
// ends or the game quits, printing each dialog line as it appears and, after each command, the
// active scene (and in GameLevel the room state and the character's x).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static string lastDialog;

    public static void Main()
    {
        GameScenes.AddAll();
        SceneManager.LoadScene("SplashLevel");
        Frame();
        string line;
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (!Run(words))
            {
                Console.WriteLine("usage: click NAME | tap X Y | key NAME | wait SECONDS");
                continue;
            }
            string scene = SceneManager.GetActiveScene().name;
            Console.WriteLine(scene == "GameLevel"
                ? string.Format(CultureInfo.InvariantCulture, "{0} state {1} x {2:F2}", scene, GameManagerScript.cameraScript.curState, GameManagerScript.characterScript.transform.position.x)
                : scene);
        }
    }

    static bool Run(string[] words)
    {
        float x = 0, y = 0;
        switch (words[0])
        {
            case "click" when words.Length == 2 && GameObject.Find(words[1]) != null:
                Player.Click(GameObject.Find(words[1]));
                Frame();
                return true;
            case "tap" when words.Length == 3 && Number(words[1], out x) && Number(words[2], out y):
                Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
                Player.MouseDown(screen);
                Frame();
                Player.MouseUp(screen);
                Frame();
                return true;
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Player.KeyDown(key);
                Frame();
                return true;
            case "wait" when words.Length == 2 && Number(words[1], out x):
                for (int i = (int)Math.Ceiling(x / Player.FrameTime - 0.001); i > 0 && !Player.quit; i--) Frame();
                return true;
            default:
                return false;
        }
    }

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static void Frame()
    {
        Player.Frame();
        DialogManagerScript[] dialogs = UnityEngine.Object.FindObjectsOfType<DialogManagerScript>();
        string shown = dialogs.Length > 0 && dialogs[0].dialogGameObject.activeSelf ? dialogs[0].dialogText.text : null;
        if (shown != null && shown != lastDialog) Console.WriteLine("dialog: " + shown);
        lastDialog = shown;
    }
}
