/*
 * Exercises smaller components, each on objects built by hand: frame-rate text, a pooled mesh
 * generator, a tilt controller, a pickup, a click spawner and the instructions loader. `Prefab`
 * registers a factory with the host and loads it back by name through `Resources`, so game code
 * can instantiate it. `Count` counts live objects by name, and instantiated copies carry the
 * "(Clone)" suffix.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests : GameTest
{
    class ResourceProbe : MonoBehaviour
    {
        public string data;

        /// <summary>
        /// Receives the notification by method name and keeps its data for the test to assert.
        /// </summary>
        void OnResourceLoaded(Notification notification)
        {
            data = notification.data;
        }
    }

    static GameObject Prefab(string name, params System.Type[] scripts)
    {
        // Registration must come before `Resources.Load`, which looks up the name.
        Host.RegisterPrefab(name, () => new GameObject(name, scripts));
        return (GameObject)Resources.Load(name);
    }

    static int Count(string name)
    {
        return Host.AllObjects().Count(o => o.name == name);
    }

    [Fact]
    public void FramesPerSecondWritesTheFrameRateToItsGUIText()
    {
        var text = new GameObject("fps", typeof(GUIText), typeof(framespersecond)).guiText;
        Host.Step(0.6f);
        // Written with two decimals.
        Assert.Equal("60.00", text.text);
    }

    [Fact]
    public void MeshManagerBuildsItsGeneratorsPoolOfMeshObjects()
    {
        new GameObject("meshes").AddComponent<MeshManager>();
        Host.Frame();
        // One frame creates a single generator and a pool of 100 mesh objects.
        Assert.Equal(1, Count("MeshGenerator"));
        GameObject[] pool = Host.AllObjects().Where(o => o.name == "meshObject").ToArray();
        Assert.Equal(100, pool.Length);
        Assert.All(pool, o => Assert.NotNull(o.GetComponent<MeshObject>().GetComponent<MeshFilter>()));
    }

    [Fact]
    public void ControllerPushesItsBodyByTiltOrByTheAxes()
    {
        var body = new GameObject("ball", typeof(Rigidbody), typeof(Controller));
        body.GetComponent<Controller>().force = 10;
        Input.acceleration = new Vector3(3, -4, 0);
        Host.Step(0.05f);
        // The tilt (3, -4) has length 5, and the expected force (8, 0, 6) has length 10, the force
        // setting. Its x comes from -y and its z from x.
        Assert.Equal(new Vector3(8, 0, 6), body.rigidbody.addedForce);
        body.GetComponent<Controller>().simulateAccelerometer = true;
        Input.axes["Horizontal"] = 0.5f;
        Input.axes["Vertical"] = -1;
        Host.Step(0.05f);
        // Axes are used unscaled: 0.5 and -1 times 10 give (5, 0, -10).
        Assert.Equal(new Vector3(5, 0, -10), body.rigidbody.addedForce);
    }

    [Fact]
    public void PickupMovesAwayWhenThePlayerTouchesItAndItsStardustGoesAfterTwoSeconds()
    {
        GameObject star = Prefab("starburst", typeof(stardustdeath));
        GameObject coin = null;
        Scenes.Build(() =>
        {
            coin = Scenes.Place(new GameObject("pickup", typeof(SphereCollider), typeof(pickup)), 2, 0.5f, 2);
            coin.collider.isTrigger = true;
            coin.GetComponent<pickup>().starburst = star.transform;
            Scenes.Place(new GameObject("rock", typeof(BoxCollider), typeof(Rigidbody)), 2, 0.5f, 2);
        });
        Host.Step(0.1f);
        // The rock overlapping the pickup leaves it in place.
        Assert.Equal(new Vector3(2, 0.5f, 2), coin.transform.position);
        Scenes.Place(new GameObject("player", typeof(BoxCollider), typeof(Rigidbody)) { tag = "Player" }, 2, 0.5f, 2);
        Host.Step(0.1f);
        // Only the "Player"-tagged body moves the pickup up, to y 0.7, and makes one starburst.
        Assert.Equal(0.7f, coin.transform.position.y);
        Assert.Equal(1, Count("starburst(Clone)"));
        Host.Step(1.8f);
        Assert.Equal(1, Count("starburst(Clone)"));
        Host.Step(0.2f);
        // The starburst goes between 1.9 and 2.1 s after it appeared.
        Assert.Equal(0, Count("starburst(Clone)"));
    }

    [Fact]
    public void CreateInstanceMakesItsTwoPrefabsOnAClick()
    {
        var maker = new GameObject("maker").AddComponent<createInstance>();
        maker.pref = Prefab("box");
        maker.pref2 = Prefab("sphere");
        Host.Frame();
        Input.mouseHeld[0] = true;
        Host.Step(0.1f);
        // Holding the button for 0.1 s yields one clone of each prefab, not one per frame.
        Assert.Equal(1, Count("box(Clone)"));
        Assert.Equal(1, Count("sphere(Clone)"));
    }

    [Fact]
    public void GameInterfaceProxyLoadsTheInstructionsForTheQualityAndTellsTheScene()
    {
        const string asset = "gamecomponents/_GameInstructions_Asset";
        Prefab(asset);
        Prefab(asset + "_low");
        var probe = new GameObject("scene").AddComponent<ResourceProbe>();
        // The observer is added before the proxy's first frame, so the notification it posts is
        // caught.
        NotificationCenter.DefaultCenter().AddObserver(probe.gameObject, "OnResourceLoaded");
        var proxy = new GameObject("interface").AddComponent<GameInterfaceProxy>();
        Application.isEditor = true;
        Host.Frame();
        // In the editor the "_low" instructions are loaded. The notification data is the proxy's
        // object name.
        Assert.Equal(asset + "_low(Clone)", proxy.transform.GetChild(0).name);
        Assert.Equal("interface", probe.data);
        Application.isEditor = false;
        proxy.LoadObjects();
        // A direct `LoadObjects` call adds a second child alongside the first.
        Assert.Equal(asset + "(Clone)", proxy.transform.GetChild(1).name);
    }
}
