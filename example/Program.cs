// The host part as a console program: it boots the game, prints the saved progress, and plays level 1-1 of
// "level001" in real time. Keys come from standard input (arrows, or letters when piped: d right, a left,
// w jump, s crouch, space stop/continue, p pause, r restart, i tasks, q quit); the contacts the stand-in does
// not detect (the torso reaching the star, the rock's run-under zone and the finish) are delivered from the
// objects' positions, and the hero's body falls back to the floor after a jump. It prints the HUD's texts
// as they change, then the results and the saved progress. It ends when the game quits (the exit button).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static readonly Dictionary<char, KeyCode> pismena = new Dictionary<char, KeyCode>
    {
        { 'd', KeyCode.RightArrow }, { 'a', KeyCode.LeftArrow }, { 'w', KeyCode.UpArrow }, { 's', KeyCode.DownArrow },
        { ' ', KeyCode.Space }, { 'p', KeyCode.P }, { 'r', KeyCode.R }, { 'i', KeyCode.I }, { 'q', KeyCode.Q }
    };
    static readonly ConcurrentQueue<KeyCode> klavesy = new ConcurrentQueue<KeyCode>();
    static volatile bool koniec_vstupu;

    public static void Main()
    {
        Scenes.RegisterAll();
        Host.SceneChanged += name => Console.WriteLine("scene: " + name);
        Host.LoadScene("boot");
        Host.RunUntil(() => SceneManager.GetActiveScene().name == "_menu", 3);
        Console.WriteLine("saved progress: " + Postup());
        // The player picks level 1-1 in the menu; the loading screen opens it.
        _menu.hrana_levelka = 1;
        _menu.whole_stage_level = 0;
        _menu.scena_po_medziscene = "level001";
        Host.LoadScene("_scene_medzi");
        new Thread(Citaj) { IsBackground = true }.Start();
        Hraj();
    }

    static void Citaj()
    {
        while (true)
        {
            if (Console.IsInputRedirected)
            {
                int c = Console.In.Read();
                if (c < 0) break;
                if (pismena.TryGetValue(char.ToLower((char)c), out KeyCode k)) klavesy.Enqueue(k);
                continue;
            }
            ConsoleKeyInfo i = Console.ReadKey(true);
            KeyCode s = i.Key == ConsoleKey.RightArrow ? KeyCode.RightArrow : i.Key == ConsoleKey.LeftArrow ? KeyCode.LeftArrow
                : i.Key == ConsoleKey.UpArrow ? KeyCode.UpArrow : i.Key == ConsoleKey.DownArrow ? KeyCode.DownArrow : KeyCode.None;
            if (s != KeyCode.None || pismena.TryGetValue(char.ToLower(i.KeyChar), out s)) klavesy.Enqueue(s);
        }
        koniec_vstupu = true;
    }

    /// <summary>Frames in real time; in a level a key every quarter second; after the input ends, at most 60 s more.</summary>
    static void Hraj()
    {
        Stopwatch hodiny = Stopwatch.StartNew();
        Dictionary<string, string> hud = new Dictionary<string, string>();
        HashSet<Collider> dnu = new HashSet<Collider>();
        _game hra = null;
        float podlaha = 0;
        double posledna_klavesa = 0, vysledky = -1, koniec = double.MaxValue;
        for (int snimka = 1; hodiny.Elapsed.TotalSeconds < koniec; snimka++)
        {
            double t = hodiny.Elapsed.TotalSeconds;
            if (hra != null && t - posledna_klavesa >= 0.25 && klavesy.TryDequeue(out KeyCode k))
            {
                if (k == KeyCode.Q) break;
                Host.Press(k);
                posledna_klavesa = t;
            }
            Host.Frame();
            if (Host.QuitAsked) break;
            if (Camera.main != null && Camera.main.GetComponent<_game>() != hra)
            {
                hra = Camera.main.GetComponent<_game>();
                podlaha = GameObject.Find("panko/ragdoll_panko").transform.position.y;
                dnu.Clear();
                hud.Clear();
                vysledky = -1;
            }
            Zem(podlaha);
            Dotyky(dnu);
            foreach (string meno in new[] { "level_txt", "time_txt", "zivoty_txt", "napoveda_txt" })
            {
                GameObject g = GameObject.Find("Canvas/" + meno);
                string text = g == null ? null : g.GetComponent<TextMeshProUGUI>().text;
                if (!string.IsNullOrEmpty(text) && (!hud.TryGetValue(meno, out string bolo) || bolo != text)) Console.WriteLine("HUD " + meno + ": " + (hud[meno] = text));
            }
            if (vysledky < 0 && (_game.well_done_vybehlo || _game.failed_vybehlo)) vysledky = t + 4;
            if (vysledky > 0 && t >= vysledky)
            {
                Vysledky();
                vysledky = 0;
                if (koniec_vstupu) koniec = Math.Min(koniec, t + 2);
            }
            if (koniec_vstupu && klavesy.IsEmpty) koniec = Math.Min(koniec, t + 60);
            Thread.Sleep(Math.Max(0, (int)((snimka * Host.FrameTime - hodiny.Elapsed.TotalSeconds) * 1000)));
        }
    }

    /// <summary>The floor and gravity the stand-in leaves out: the hero's body falls back to the height it started at.</summary>
    static void Zem(float podlaha)
    {
        GameObject rag = GameObject.Find("panko/ragdoll_panko");
        if (rag == null) return;
        Rigidbody rb = rag.GetComponent<Rigidbody>();
        if (rag.transform.position.y > podlaha || rb.velocity.y > 0) rb.velocity += Physics.gravity * Time.deltaTime;
        else if (rb.velocity.y < 0)
        {
            rb.velocity = new Vector3(rb.velocity.x, 0, 0);
            rag.transform.position = new Vector3(rag.transform.position.x, podlaha, 0);
        }
    }

    /// <summary>Trigger enter and exit between the hero's torso and the level's trigger zones, by position.</summary>
    static void Dotyky(HashSet<Collider> dnu)
    {
        GameObject torso = GameObject.Find("panko/ragdoll_panko/torso");
        if (torso == null) return;
        foreach (Collider zona in UnityEngine.Object.FindObjectsOfType<Collider>().Where(c => c.isTrigger && c.transform.root.name != "panko"))
        {
            Vector3 d = torso.transform.position - zona.bounds.center;
            bool blizko = Math.Abs(d.x) <= zona.bounds.extents.x + 0.15f && Math.Abs(d.y) <= zona.bounds.extents.y + 0.3f;
            if (blizko != dnu.Contains(zona) && Host.Trigger(torso, zona.gameObject, blizko ? "Enter" : "Exit"))
            {
                if (blizko) dnu.Add(zona);
                else dnu.Remove(zona);
            }
        }
    }

    static void Vysledky()
    {
        Transform panel = GameObject.Find("Canvas").transform.Find(_game.well_done_vybehlo ? "well_done" : "failed");
        Console.WriteLine(_game.well_done_vybehlo ? "results:" : "level failed");
        foreach (TextMeshProUGUI text in panel.GetComponentsInChildren<TextMeshProUGUI>().Where(x => x.text != ""))
        {
            Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
        }
        Console.WriteLine("saved progress: " + Postup());
    }

    static string Postup()
    {
        if (!PlayerPrefs.HasKey("levelka")) return "none (a new game), in " + Application.persistentDataPath;
        int i = Math.Max(_menu.hrana_levelka, 1) - 1;
        return "levelka " + PlayerPrefs.GetInt("levelka") + ", level " + (i + 1) + " score " + PlayerPrefs.GetString("pole_score").Split(',')[i]
            + ", stars " + PlayerPrefs.GetString("pole_hviezdy").Split(',')[i] + ", in " + Application.persistentDataPath;
    }
}
