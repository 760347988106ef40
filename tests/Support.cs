using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a phone screen with an empty data folder of its own.</summary>
public abstract class AppTest
{
    protected readonly string data = Directory.CreateTempSubdirectory("photo_").FullName;

    protected AppTest()
    {
        Application.persistentDataPath = data;
        Application.isEditor = false;
        Screen.width = 1080;
        Screen.height = 1920;
        WebCamTexture.devicePicture = null;
        WebCamTexture.deviceMirrored = false;
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    protected static T Find<T>(string name, int k = 1)
    {
        return Player.objects.Where(o => o.name == name).ElementAt(k - 1).GetComponent<T>();
    }

    protected static GameObject Find(string name) => Find<Transform>(name).gameObject;

    protected static bool Loaded(string scene) => SceneManager.loaded.Contains(scene);

    protected string[] Files() => Directory.GetFiles(data).Select(Path.GetFileName).OrderBy(f => f).ToArray();
}
