/*
 * The console player: the host program's part of the engine stand-in. It loads a scene, then reads
 * one command a line from standard input, turns touches, clicks, the back key and pop-up answers
 * into engine input, runs frames, and prints what the game shows (see README).
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        return Run(args, Console.In, Console.Out);
    }

    /// <summary>
    /// Starts the game with the given options and plays the commands until quit or their end.
    /// </summary>
    public static int Run(string[] args, TextReader input, TextWriter output)
    {
        string scene = "SceneTitle";
        string dataDir = "data";
        RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--platform": platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]); break;
                case "--data": dataDir = args[i + 1]; break;
                case "--scene": scene = args[i + 1]; break;
                default: output.WriteLine("unknown option " + args[i]); return 2;
            }
        }

        Host.Reset();
        Host.Out = output;
        Host.Platform = platform;
        Host.DataDir = Path.GetFullPath(dataDir).Replace('\\', '/');
        Scenes.Register();
        Host.LoadScene(scene);

        string line;
        while (!Host.HasQuit && (line = input.ReadLine()) != null)
        {
            if (!Execute(line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries)))
                break;
        }
        output.Flush();
        return 0;
    }

    static bool Execute(string[] cmd)
    {
        if (cmd.Length == 0) return true;
        string arg = cmd.Length > 1 ? cmd[1].Trim() : string.Empty;
        float x = 0, y = 0;
        switch (cmd[0])
        {
            case "wait":
                int nFrames = (int)Math.Round(Number(arg) / Host.FRAME_TIME);
                for (int i = 0; i < nFrames && !Host.HasQuit; i++) Host.Frame();
                return true;
            case "tap":
                Point(arg, out x, out y);
                Down(x, y);
                Up(x, y);
                return true;
            case "down":
                Point(arg, out x, out y);
                Down(x, y);
                return true;
            case "drag":
                Point(arg, out x, out y);
                Host.SetTouch(x, y, TouchPhase.Moved);
                // DeltaMove is left at zero, unlike FingerGestures, which fills it with the
                // finger's movement since the previous drag update.
                DragGesture drag = new DragGesture();
                drag.Position = new Vector2(x, y);
                Host.Broadcast("OnDrag", drag);
                Host.Frame();
                return true;
            case "up":
                Point(arg, out x, out y);
                Up(x, y);
                return true;
            case "click":
                // The button is found by its name alone and sent OnClick directly, so no collider,
                // camera or covering object is tested, unlike NGUI, which sends OnClick to the
                // collider under the touch.
                GameObject button = GameObject.Find(arg);
                if (button == null) Host.Write("no active object " + arg);
                else button.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
                Host.Frame();
                return true;
            case "back":
                Host.PressKeyUp(KeyCode.Escape);
                Host.Frame();
                return true;
            case "answer":
                Action<string> answer = Host.PopupAnswer;
                Host.PopupAnswer = null;
                if (answer == null) Host.Write("no pop-up is open");
                else answer(arg);
                Host.Frame();
                return true;
            case "screen":
                Screen();
                return true;
            case "quit":
                return false;
        }
        Host.Write("unknown command " + cmd[0]);
        return true;
    }

    static void Down(float x, float y)
    {
        Host.SetTouch(x, y, TouchPhase.Began);
        FingerDownEvent e = new FingerDownEvent();
        e.Position = new Vector2(x, y);
        Host.Broadcast("OnFingerDown", e);
        Host.Frame();
    }

    static void Up(float x, float y)
    {
        Host.ReleaseTouch();
        FingerUpEvent e = new FingerUpEvent();
        e.Position = new Vector2(x, y);
        Host.Broadcast("OnFingerUp", e);
        Host.Frame();
    }

    /// <summary>
    /// One line for each active object that shows something: a label, a sprite, a renderer or a
    /// collider.
    /// </summary>
    static void Screen()
    {
        foreach (GameObject go in Host.ActiveObjects())
        {
            StringBuilder sb = new StringBuilder();
            UILabel label = go.GetComponent<UILabel>();
            if (label != null) sb.Append(" text=\"" + label.text + "\"");
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null) sb.Append(" sprite=" + sprite.spriteName);
            tk2dSprite tkSprite = go.GetComponent<tk2dSprite>();
            if (tkSprite != null) sb.Append(" sprite=" + tkSprite.spriteName);
            BoxCollider box = go.GetComponent<BoxCollider>();
            if (box != null)
            {
                Vector3 scale = go.transform.lossyScale;
                sb.Append(" box=" + Math.Round(Math.Abs(box.size.x * scale.x)) + "x" + Math.Round(Math.Abs(box.size.y * scale.y)));
            }
            if (sb.Length == 0 && go.GetComponent<Renderer>() == null) continue;

            Vector3 pos = go.transform.position;
            Host.Write(go.name + " x=" + Math.Round(pos.x) + " y=" + Math.Round(pos.y) + sb);
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Point(string arg, out float x, out float y)
    {
        string[] parts = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        x = Number(parts[0]);
        y = Number(parts[1]);
    }
}
