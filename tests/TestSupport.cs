// Shared by the tests: every test starts from a fresh engine state with the example's builders
// registered, and the tests run one at a time since the engine state is static.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Game.Register();
        // The game's fixed server addresses point at a closed port here unless a test serves them.
        Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://127.0.0.1:9");
    }

    public void Dispose()
    {
        Host.Reset();
    }

    /// <summary>Runs frames until the condition holds, for at most the given game time.</summary>
    protected static bool StepUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += Host.frameTime)
        {
            if (condition()) return true;
            Host.Frame();
        }
        return condition();
    }

    /// <summary>Touches the object where the interface camera shows it and lifts the finger.</summary>
    protected static void Tap(Component target)
    {
        Vector3 p = GameObject.Find("InterfaceCamera").camera.WorldToScreenPoint(target.transform.position);
        foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
        {
            Input.touches = new[] { new Touch { fingerId = 0, phase = phase, position = p } };
            Host.Frame();
        }
        Input.touches = new Touch[0];
        Host.Frame();
    }
}
