/*
 * Checks the decoration and scenery scripts by building small object graphs, running frames or
 * timed steps through Host, and reading back transforms, materials, layers and colliders.
 * Scenes.Build registers the builder as a scene named test and loads it, so scripts built there
 * wake only after every field set in the builder is in place, as a saved scene would give them
 * their values. CoinRotation in the first test is added outside a build instead. Scenes.Place is
 * the shared helper for positioning and parenting during a build.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DecorationTests : GameTest
{
    [Fact]
    public void CoinRotationTurnsByItsStepAfterEachPauseThroughUpdateCenter()
    {
        // Added outside Scenes.Build, so its rotation amount is set after AddComponent and before
        // any step runs.
        var coin = new GameObject("coin").AddComponent<CoinRotation>();
        coin.rotationAmount = 90;
        // No turn by 2.9 s, one 90-degree step by 3.3 s in all, and a second by 6.6 s: the coin
        // turns in steps after a pause rather than smoothly.
        Host.Step(2.9f);
        Assert.Equal(0f, coin.transform.eulerAngles.y, 1);
        Host.Step(0.4f);
        Assert.Equal(90f, coin.transform.eulerAngles.y, 1);
        Host.Step(3.3f);
        Assert.Equal(180f, coin.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void DecorationsTurnScrollHoldTheirFirstFrameAndSlideInAndOut()
    {
        var water = new Material();
        RotateModel spin = null;
        RotateModelScale spinBack = null;
        Animation cloth = null;
        TweenController message = null;
        Scenes.Build(() =>
        {
            spin = new GameObject("spin").AddComponent<RotateModel>();
            // Speed factors act as degrees per second: 90 gives 45 after 0.5 s, and -45 gives
            // -22.5, read back as 337.5 because euler angles come back in 0..360.
            spin.speedFactor = 90;
            spinBack = new GameObject("spinBack").AddComponent<RotateModelScale>();
            spinBack.speedFactor = -45;
            var scroll = new GameObject("water").AddComponent<MaterialOffsetController>();
            scroll.materials = new[] { water };
            // The offset starts at offset and moves by displace per second, wrapped into 0..1:
            // after 0.5 s x is 0.9 + 0.3 = 1.2, read as 0.2, and y is 0.1 - 0.15 = -0.05, read as
            // 0.95.
            scroll.displace = new[] { new Vector2(0.6f, -0.3f) };
            scroll.offset = new[] { new Vector2(0.9f, 0.1f) };
            var flag = new GameObject("flag").AddComponent<AnimationDelay>();
            // cloth is a child of the AnimationDelay object; its clip is playing but nearly frozen
            // (speed 0.001) at 0.5 s and runs at speed 1 by 1.1 s.
            cloth = Scenes.Place(new GameObject("cloth"), 0, 0, 0, flag.transform).AddComponent<Animation>();
            cloth.AddClip(new AnimationClip(), "wave");
            message = Scenes.Place(new GameObject("message"), 1, 2, 0).AddComponent<TweenController>();
            // autoDestruct is set, yet the message still exists 3.5 s later for the position
            // checks.
            message.autoDestruct = true;
        });
        // The test calls setup itself: it hides the message, and TweenInOut shows it again.
        message.setup();
        Assert.False(message.gameObject.active);
        message.TweenInOut();
        Assert.True(message.gameObject.active);
        Host.Step(0.5f);
        Assert.Equal(45f, spin.transform.eulerAngles.y, 1);
        Assert.Equal(337.5f, spinBack.transform.eulerAngles.y, 1);
        Assert.Equal(0.2f, water.mainTextureOffset.x, 3);
        Assert.Equal(0.95f, water.mainTextureOffset.y, 3);
        Assert.True(cloth.isPlaying);
        Assert.Equal(0.001f, cloth["wave"].speed);
        Host.Step(0.6f);
        Assert.Equal(1f, cloth["wave"].speed);
        // The message holds its placed position at 1.1 s and has slid 20 along x by 3.5 s.
        Assert.Equal(new Vector3(1, 2, 0), message.transform.position);
        Host.Step(2.4f);
        Assert.Equal(new Vector3(21, 2, 0), message.transform.position);
    }

    [Fact]
    public void DecorationSetupPicksTexturesReparentsAndSharesColliderSettings()
    {
        var material = new Material();
        var heavy = new Texture();
        GameObject scenery = null, rock = null, hidden = null;
        Scenes.Build(() =>
        {
            scenery = new GameObject("scenery");
            scenery.AddComponent<MeshRenderer>();
            var scaler = scenery.AddComponent<MaterialScaler>();
            scaler.materials = new[] { material };
            // Both a light and a heavy texture set are given; after a frame the heavy texture is
            // the one set as the material's main texture.
            scaler.lightTextures = new[] { new Texture() };
            scaler.heavyTextures = new[] { heavy };
            rock = new GameObject("rock");
            rock.AddComponent<MeshRenderer>();
            rock.AddComponent<MeshCollider>().smoothSphereCollisions = true;
            hidden = new GameObject("hidden");
            hidden.AddComponent<BoxCollider>();
            // hidden is inactive, yet it is still reparented and still receives the shared
            // collider material.
            hidden.active = false;
            scenery.AddComponent<ChildrenAssignment>().children = new[] { rock.transform, hidden.transform };
            scenery.AddComponent<SetColliderParams>().bouncyness = 0.8f;
            scenery.AddComponent<forceSphereCollisionOn>();
        });
        // One frame runs the setup scripts: both children end up under scenery, every renderer
        // below it is disabled including those on inactive objects, the mesh collider's smooth
        // sphere flag is cleared, and both colliders share one physic material with bounciness
        // 0.8.
        Host.Frame();
        Assert.Same(scenery.transform, rock.transform.parent);
        Assert.Same(scenery.transform, hidden.transform.parent);
        Assert.Same(heavy, material.mainTexture);
        Assert.All(scenery.GetComponentsInChildren<Renderer>(true), r => Assert.False(r.enabled));
        var meshCollider = rock.GetComponent<MeshCollider>();
        Assert.False(meshCollider.smoothSphereCollisions);
        Assert.Same(meshCollider.material, hidden.GetComponent<BoxCollider>().material);
        Assert.Equal(0.8f, meshCollider.material.bounciness);
    }

    [Fact]
    public void IsolationMovesRenderersToLayer12AndResetPutsThemBack()
    {
        Camera isolation = null;
        GameObject glow = null, car = null, wheel = null;
        Scenes.Build(() =>
        {
            // The main camera's position (0, 3, -10) is where the isolation camera must be once a
            // group is isolated.
            Scenes.Place(new GameObject("_MainCamera"), 0, 3, -10).AddComponent<Camera>();
            var rig = new GameObject("_IsolationCamera").AddComponent<IsolationCamera>();
            isolation = Scenes.Place(new GameObject("camera"), 0, 0, 0, rig.transform).AddComponent<Camera>();
            rig.isolationCamera = isolation;
            glow = Scenes.Place(new GameObject("glow"), 0, 0, 0, rig.transform);
            glow.AddComponent<MeshRenderer>();
            car = new GameObject("car") { layer = 8 };
            car.AddComponent<MeshRenderer>();
            wheel = Scenes.Place(new GameObject("wheel") { layer = 8 }, 0, 0, 0, car.transform);
            wheel.AddComponent<MeshRenderer>();
        });
        // After the first frame the isolation camera and the renderer under the rig stay off until
        // isolation starts.
        Host.Frame();
        Assert.False(isolation.enabled);
        Assert.False(glow.renderer.enabled);
        // The array holds a null entry, which IsolateGroup must get past; the car and its child
        // wheel both move from layer 8 to 12.
        IsolationCamera.IsolateGroup(new[] { car, null });
        Assert.Equal(12, car.layer);
        Assert.Equal(12, wheel.layer);
        Assert.True(isolation.enabled);
        Assert.True(glow.renderer.enabled);
        Assert.Equal(new Vector3(0, 3, -10), isolation.transform.position);
        // Reset returns the wheel to its former layer 8 and turns the camera and the rig's
        // renderer off again.
        IsolationCamera.ResetIsolation();
        Assert.Equal(8, wheel.layer);
        Assert.False(isolation.enabled);
        Assert.False(glow.renderer.enabled);
    }

    [Fact]
    public void SoftBodyMakesABallPerDistinctVertexHingedAlongTheEdgesAndTheMeshFollows()
    {
        GameObject body = null;
        Scenes.Build(() =>
        {
            body = new GameObject("softBody");
            // Six vertices in two triangles: vertex 4 lies 0.03 from vertex 1 and vertex 3 lies
            // 0.02 from vertex 2, so those pairs merge into four balls and the triangles end up
            // using four distinct indices.
            body.AddComponent<MeshFilter>().mesh = new Mesh
            {
                vertices = new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0.02f, 1, 0), new Vector3(1, 0.03f, 0), new Vector3(1, 1, 0) },
                triangles = new[] { 0, 1, 2, 3, 4, 5 },
            };
            body.AddComponent<SoftBodyScript>();
        });
        Host.Frame();
        Mesh mesh = body.GetComponent<MeshFilter>().mesh;
        Assert.Equal(4, mesh.triangles.Distinct().Count());
        GameObject[] balls = Host.AllObjects().Where(o => o.name == "ballObject(Clone)").ToArray();
        Assert.Equal(4, balls.Length);
        // Each hinge becomes a pair of ball indices, ordered low to high and de-duplicated, so a
        // hinge stored on either ball, or on an edge two triangles share, counts once.
        var links = balls.SelectMany(b => b.GetComponents(typeof(HingeJoint)).Cast<HingeJoint>()
            .Select(j => (System.Array.IndexOf(balls, b), System.Array.IndexOf(balls, j.connectedBody.gameObject))))
            .Select(l => l.Item1 < l.Item2 ? l : (l.Item2, l.Item1)).Distinct().OrderBy(l => l).ToArray();
        // With balls numbered by their first vertex, triangle (0,1,2) gives edges 0-1, 0-2 and
        // 1-2; triangle (3,4,5) maps to balls 2, 1, 3 and adds 1-3 and 2-3, while the shared 1-2
        // edge appears once.
        Assert.Equal(new[] { (0, 1), (0, 2), (1, 2), (1, 3), (2, 3) }, links);
        // Once ball 2 is at (0, 1, 1), the body sits at (1, 0, 0) and both vertices of ball 2 read
        // (0, 1, 1) - (1, 0, 0) = (-1, 1, 1), relative to the body.
        balls[2].rigidbody.position = new Vector3(0, 1, 1);
        Host.Frame();
        Assert.Equal(new Vector3(1, 0, 0), body.transform.position);
        Assert.Equal(new Vector3(-1, 1, 1), mesh.vertices[2]);
        Assert.Equal(new Vector3(-1, 1, 1), mesh.vertices[3]);

        // Away from the origin the vertices still share their balls.
        Scenes.Build(() =>
        {
            // Placed at x 5, the two vertices 0.02 apart still merge into one ball, so merging
            // does not depend on lying near the world origin.
            body = Scenes.Place(new GameObject("softBody"), 5, 0, 0);
            body.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(0.02f, 0, 0) }, triangles = new int[0] };
            body.AddComponent<SoftBodyScript>();
        });
        Host.Frame();
        Assert.Single(Host.AllObjects(), o => o.name == "ballObject(Clone)");
    }
}

/// <summary>Builds objects as a scene file would hold them: scripts wake after the build, with their fields set.</summary>
static class Scenes
{
    /// <summary>
    /// Registers build as the scene named test and loads it at once; loading again discards the
    /// earlier build's objects, which the single-ball check after the second soft-body build relies
    /// on.
    /// </summary>
    public static void Build(System.Action build)
    {
        Host.RegisterScene("test", build);
        Host.LoadLevel("test");
    }

    /// <summary>
    /// Sets the world position first, then the parent, and returns the object so AddComponent can
    /// be chained; a null parent leaves the object at the root.
    /// </summary>
    public static GameObject Place(GameObject go, float x, float y, float z, Transform parent = null)
    {
        go.transform.position = new Vector3(x, y, z);
        go.transform.parent = parent;
        return go;
    }
}
