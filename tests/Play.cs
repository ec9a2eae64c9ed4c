/*
 * Base for every test class: its constructor resets the static input and time settings, registers
 * the scene builders and loads level 1, and its helpers step frames, search the active scene's
 * object tree and read private fields by reflection. Tests run one at a time because the world,
 * input and time are static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's level on the engine's stand-in, a frame at a time: one static world, one test at a time.
public abstract class Play
{
    /// <summary>
    /// Collects everything written to the console so tests can assert on logged lines.
    /// </summary>
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        Time.timeScale = 1f;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Input.mousePosition = new Vector3(700, 300, 0);
        // LoadScene indexes SceneManager.buildSettings, so the builders must be registered before
        // Load.
        Scenes.Register();
        Load(1);
    }

    protected static PhysicsMovement player => UnityEngine.Object.FindObjectOfType<PhysicsMovement>();

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Frames(1);
    }

    protected static void Frames(int count)
    {
        for (; count > 0; count--)
        {
            Engine.RunFrame();
        }
    }

    protected static IEnumerable<GameObject> All()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree);
    }

    static IEnumerable<GameObject> Tree(GameObject gameObject)
    {
        return gameObject.transform.Cast<Transform>().SelectMany(child => Tree(child.gameObject)).Prepend(gameObject);
    }

    protected static GameObject Find(string name) => All().FirstOrDefault(o => o.name == name);

    protected static int Count<T>() => All().Count(o => o.GetComponent<T>() != null);

    protected static void Put(Component thing, float x, float y) => thing.transform.position = new Vector3(x, y, 0);

    protected static T Get<T>(object target, string field)
    {
        // A field name that does not exist makes GetField return null, so this throws
        // NullReferenceException.
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }
}
