// The short host: starts the game server stand-in on a free loopback port, points the client at it, creates the
// first scene object (GameManager) and runs the stand-in engine's frame loop, reading typed lines:
//   send PATH METHOD [ARG]   SendMessage to that object (what a button does)
//   frames N                 run N frames
//   show PATH                print the text of each active UILabel under that object
//   quit
// A PATH with spaces goes in double quotes: show "UI Root".
using System;
using System.IO;
using Server;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        using (GameServer server = new GameServer())
        {
            server.Start(0);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.BaseUrl);
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-example");
            new GameObject("GameManager").AddComponent<GameManager>();
            for (int i = 0; i < 3000 && (LoadMenuManager.instance == null || LoadMenuManager.instance.currentMenu == null); i++)
                Frames(1);
            Frames(300);
            Console.WriteLine("booted; type: send PATH METHOD [ARG] | frames N | show PATH | quit");

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] word = Words(line);
                if (word.Length == 0) continue;
                if (word[0] == "quit") break;
                if (word[0] == "frames" && word.Length == 2) Frames(int.Parse(word[1]));
                else if (word[0] == "show" && word.Length == 2) Show(word[1]);
                else if (word[0] == "send" && word.Length >= 3) Send(word[1], word[2], word.Length == 4 ? word[3] : null);
                else Console.WriteLine("?");
            }
        }
        return 0;
    }

    static string[] Words(string line)
    {
        var words = new System.Collections.Generic.List<string>();
        foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)"))
            words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
        return words.ToArray();
    }

    static void Send(string path, string method, string arg)
    {
        GameObject target = GameObject.Find(path);
        if (target == null) { Console.WriteLine("no " + path); return; }
        if (arg == null) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        Frames(30);
    }

    /// <summary>Runs frames at a pace that gives the loopback requests time to answer.</summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.Step();
            System.Threading.Thread.Sleep(1);
        }
    }

    static void Show(string path)
    {
        GameObject root = GameObject.Find(path);
        if (root == null) { Console.WriteLine("no " + path); return; }
        foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
            Console.WriteLine(label.gameObject.name + ": " + label.text);
    }
}
