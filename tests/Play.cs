using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's and the game's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and fresh saved values, with the example's recipes, at
/// Login, and plays with the commands a player types.
/// </summary>
public class Play
{
    protected static readonly string[] Combo = { "click Attack", "wait 0.4", "click Attack", "wait 0.4", "click Attack", "wait 0.9" };

    static readonly List<(FieldInfo, object)> initial = new List<(FieldInfo, object)>();

    // The static values as the engine and the game first hold them.
    static Play()
    {
        foreach (Type t in typeof(Host).Assembly.GetTypes().Concat(typeof(GameManager).Assembly.GetTypes()))
        {
            if (!t.IsGenericTypeDefinition && !t.Name.Contains('<'))
            {
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsLiteral && !f.IsInitOnly)
                    {
                        initial.Add((f, f.GetValue(null)));
                    }
                }
            }
        }
    }

    // Collections start empty again; other values as they first were.
    public Play()
    {
        foreach ((FieldInfo f, object v) in initial)
        {
            bool fresh = v != null && !(v is string) && !v.GetType().IsValueType && v.GetType().GetConstructor(Type.EmptyTypes) != null;
            f.SetValue(null, fresh ? Activator.CreateInstance(v.GetType()) : v);
        }
        Program.Start();
    }

    // Runs the commands and returns what they printed.
    protected static string Do(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
            {
                Program.Run(line);
            }
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    protected static void ToLevel(int level, bool talk = true)
    {
        Do("click StartBtn", "wait 1", "click Level" + level + "Btn", "wait 1");
        for (int i = 0; talk && i < level + 2; i++)
        {
            Do("click Dialog");
        }
        Do(talk ? "wait 1.2" : "wait 0");
    }

    // Walks up the level's first pair of zombies and lets them come into reach.
    protected static void WalkUp()
    {
        Do("drag Joystick 0 100", "wait 0.8", "release Joystick", "wait 1.5");
    }

    protected static string Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    protected static GameObject Player
    {
        get { return GameManager.Instance.player; }
    }

    protected static Enemy0[] Enemies
    {
        get { return UnityEngine.Object.FindObjectsOfType<Enemy0>(); }
    }

    protected static bool Shown(string name)
    {
        return Host.Find(name) != null;
    }

    protected static string TextOf(string name)
    {
        return Host.Find(name).GetComponent<Text>().text;
    }
}
