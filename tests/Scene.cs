using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the managers keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does Unity's part for the tests: builds scene objects as a scene load does, and clears what a new
/// start of the game would clear.
/// </summary>
static class Scene
{
    public static T Build<T>(Action<T> fillFields) where T : Component
    {
        GameObject gameObject = new GameObject(typeof(T).Name);
        gameObject.SetActive(false);
        T component = gameObject.AddComponent(typeof(T)) as T;
        fillFields(component);
        gameObject.SetActive(true);
        return component;
    }

    public static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
