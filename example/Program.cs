// The start: builds the scene as the Unity player would and plays typed lines.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    static void Main() {
        Play(BuildScene(), Console.In);
    }

    /// <summary>
    /// Makes and wires the scene, sends Awake and Start, and returns the upgrade screen.
    /// </summary>
    public static UpGradeController BuildScene() {
        GameObject game = new GameObject("GameManager");
        GameManager manager = game.AddComponent<GameManager>();
        manager.LevelTx = new GameObject("LevelTx").AddComponent<Text>();
        manager.GearSizeTx = new GameObject("GearSizeTx").AddComponent<Text>();
        manager.CountDown = Hidden("CountDown");
        manager.SettingPanel = Hidden("SettingPanel");
        manager.OfflineProfitMain = Hidden("OfflineProfitMain");
        manager.ShakeOff = Hidden("ShakeOff");
        GameObject screen = new GameObject("UpGradeScreen");
        screen.AddComponent<AudioSource>();
        UpGradeController controller = screen.AddComponent<UpGradeController>();
        controller.obj = Hidden("RatingPanel");
        controller.text = Hidden("AdNotice");
        game.SendMessage("Awake");
        game.SendMessage("Start");
        screen.SendMessage("Start");
        return controller;
    }

    private static GameObject Hidden(string name) {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>
    /// "METHOD" or "METHOD N" clicks that button; "wait S" runs S seconds of frames.
    /// </summary>
    public static void Play(UpGradeController screen, TextReader input) {
        string line;
        while (!Application.isQuitting && (line = input.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 2 && words[0] == "wait") {
                for (int frames = (int)(float.Parse(words[1]) * 60); frames > 0; frames--) {
                    MonoBehaviour.Frame(1f / 60);
                }
            }
            else if (words.Length > 0) {
                screen.gameObject.SendMessage(words[0], words.Length > 1 ? int.Parse(words[1]) : null);
            }
        }
        GameManager.Instance().gameObject.SendMessage("OnApplicationQuit");
    }
}
