/*
 * Drives the example's scenes for the tests: Start clears PlayerPrefs, seeds chosen ints and
 * routes console output into a fresh writer before loading a scene, and Run feeds script lines to
 * the host in order. The helpers find components by object name, collect enemies, win a level by
 * force and read private fields.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene as the example does, from cleared PlayerPrefs, and keeps what the game printed.
static class Play
{
    public static StringWriter output;

    public static void Start(string scene, params (string key, int value)[] prefs)
    {
        PlayerPrefs.DeleteAll();
        foreach (var pref in prefs)
        {
            PlayerPrefs.SetInt(pref.key, pref.value);
        }
        output = new StringWriter();
        // Each start gets its own writer, so output holds only what this scene printed.
        Console.SetOut(output);
        Host.Start(scene);
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    public static T Find<T>(string name)
    {
        // Unity's GameObject.Find sees only active objects, so the named object must exist and be
        // active.
        return GameObject.Find(name).GetComponent<T>();
    }

    public static Enemy[] Enemies()
    {
        return Array.ConvertAll(GameObject.FindGameObjectsWithTag("Enemy"), go => go.GetComponent<Enemy>());
    }

    // Runs the level, striking down each enemy as it comes, until the level is won.
    public static void WinLevel()
    {
        // Stops when the level object, "_Level0" plus the level number plus "(Clone)", is gone, or
        // after 600 passes of 0.5.
        for (int i = 0; i < 600 && GameObject.Find("_Level0" + Game.Instance.level + "(Clone)") != null; i++)
        {
            foreach (Enemy enemy in Enemies())
            {
                enemy.Hit(100000);
            }
            Engine.Run(0.5f);
        }
        Assert.Equal(Game.GameState.Win, Game.Instance.State);
    }

    public static T Private<T>(object target, string field)
    {
        // Reads a non-public instance field by name on the object's runtime type and casts it to
        // T.
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
