using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes and plays them with the example's input lines.
/// </summary>
public abstract class SceneTest
{
    protected static void Load(string scene)
    {
        Time.timeScale = 1;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Run("");
    }

    protected static void Run(string line) => Program.Step(line);
    protected static GameObject Find(string name) => Scenes.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string ActiveScene => SceneManager.GetActiveScene().name;

    // The sine of an angle in degrees, as a turned vector shows it.
    protected static float Sin(float degrees) => System.MathF.Sin(degrees * System.MathF.PI / 180);
}
