/*
 * Tests small effect and timing components one at a time on objects built in code, stepping the
 * engine one frame at a time or over a span of seconds. The assembly attribute turns off parallel
 * runs, so tests sharing the static engine and prefs never run at once. Private serialized fields
 * are set with Scenes.Serialized while the object is inactive.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UtilityTests
{
    public UtilityTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void ClickedButtonShakesAndComesBack()
    {
        GameObject obj = new GameObject("button");
        Button button = obj.AddComponent<Button>();
        obj.AddComponent<OnclickButton>();
        // One frame lets the added components start before the click. A frame after it the scale
        // has moved, and 0.3 s later it is back at one.
        Engine.Frame();
        button.onClick.Invoke();
        Engine.Frame();
        Assert.NotEqual(Vector3.one, obj.transform.localScale);
        Engine.Run(0.3f);
        Assert.Equal(Vector3.one, obj.transform.localScale);
    }

    [Fact]
    public void RewardButtonPulsesAroundOne()
    {
        GameObject obj = new GameObject("reward");
        obj.AddComponent<rewardshake>();
        List<float> scales = new List<float>();
        // Over 60 frames the x scale must reach about 0.9 and 1.1, a pulse of 0.1 either side of
        // one.
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            scales.Add(obj.transform.localScale.x);
        }
        Assert.InRange(scales.Min(), 0.899f, 0.905f);
        Assert.InRange(scales.Max(), 1.095f, 1.101f);
    }

    [Fact]
    public void ActivatorActsOnEachEntryAfterItsDelay()
    {
        int builds = 0;
        GameObject shown = null, hidden = null, doomed = null;
        // The builder counts its runs so the ReloadLevel entry can be seen rebuilding the scene.
        // The activator is built inactive and given its entries before it is activated.
        Engine.Scene("timed", () =>
        {
            builds++;
            shown = new GameObject("shown");
            shown.SetActive(false);
            hidden = new GameObject("hidden");
            doomed = new GameObject("doomed");
            GameObject obj = new GameObject("activator");
            obj.SetActive(false);
            obj.AddComponent<TimedObjectActivator>().entries.entries = new[]
            {
                Entry(shown, TimedObjectActivator.Action.Activate, 0.5f),
                Entry(hidden, TimedObjectActivator.Action.Deactivate, 1f),
                Entry(doomed, TimedObjectActivator.Action.Destroy, 1.5f),
                Entry(null, TimedObjectActivator.Action.ReloadLevel, 2f),
            };
            obj.SetActive(true);
        });
        SceneManager.LoadScene("timed");
        Engine.Frame();
        // Run totals 0.25, 0.75, 1.25, 1.75 and 2.25 s: shown appears after its 0.5 s delay,
        // hidden goes at 1 s, doomed is destroyed at 1.5 s, and the reload at 2 s builds the scene
        // a second time.
        Engine.Run(0.25f);
        Assert.False(shown.activeSelf);
        Engine.Run(0.5f);
        Assert.True(shown.activeSelf);
        Assert.True(hidden.activeSelf);
        Engine.Run(0.5f);
        Assert.False(hidden.activeSelf);
        Assert.True(doomed);
        Engine.Run(0.5f);
        Assert.False(doomed);
        Assert.Equal(1, builds);
        Engine.Run(0.5f);
        Assert.Equal(2, builds);
        Assert.False(shown.activeSelf);
    }

    static TimedObjectActivator.Entry Entry(GameObject target, TimedObjectActivator.Action action, float delay)
    {
        return new TimedObjectActivator.Entry { target = target, action = action, delay = delay };
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DestructorDestroysAfterTimeOut(bool detach)
    {
        GameObject obj = new GameObject("timed");
        // Kept inactive so the time-out and detach fields are set before it wakes. It must exist
        // at 0.45 s and be gone at 0.55 s; the child survives only when detached.
        obj.SetActive(false);
        GameObject child = new GameObject("child");
        child.transform.parent = obj.transform;
        TimedObjectDestructor destructor = obj.AddComponent<TimedObjectDestructor>();
        Scenes.Serialized(destructor, "m_TimeOut", 0.5f);
        Scenes.Serialized(destructor, "m_DetachChildren", detach);
        obj.SetActive(true);
        Engine.Run(0.45f);
        Assert.True(obj);
        Engine.Run(0.1f);
        Assert.False(obj);
        Assert.Equal(detach, (bool)child);
    }

    [Fact]
    public void CameraEndsBehindAndAboveTargetLookingAtIt()
    {
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(5, 0, 5);
        SmoothFollow follow = new GameObject("camera").AddComponent<SmoothFollow>();
        Scenes.Serialized(follow, "rotationDamping", 3f);
        Scenes.Serialized(follow, "heightDamping", 2f);
        // Five seconds let the camera settle at the target's x, 5 above it and 10 behind it (z
        // -5), tilted down about 26.57 degrees, the angle whose tangent is 5 over 10.
        follow.SetTarget = target.transform;
        Engine.Run(5);
        Vector3 position = follow.transform.position;
        Assert.Equal(5, position.x, 2);
        Assert.Equal(5, position.y, 2);
        Assert.Equal(-5, position.z, 2);
        Assert.Equal(26.57f, follow.transform.eulerAngles.x, 1);
        Assert.Equal(0, follow.transform.eulerAngles.y, 2);
    }
}
