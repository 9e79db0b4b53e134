/*
 * Runs the visual effect components for fixed frame counts and checks the resulting colours,
 * rotations, material floats and probe placement. It also checks example paging and screen fades.
 * Near accepts a colour when the summed differences of its red, green and blue channels stay below
 * 0.05.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job27VisualEffectsTests : Scene
{
    static T Add<T>(GameObject go = null) where T : Component, new() =>
        (go ?? new GameObject(typeof(T).Name)).AddComponent<T>();

    static void Near(float r, float g, float b, Color c) =>
        Assert.True(System.Math.Abs(c.r - r) + System.Math.Abs(c.g - g) + System.Math.Abs(c.b - b) < 0.05f, c.ToString());

    [Fact]
    public void Job27_VisualEffects()
    {
        // The camera sits at (1,2,3). The two probes are expected at its mirror across y and
        // across z.
        Add<Camera>(new GameObject("cam") { tag = "MainCamera" }).transform.position = new Vector3(1, 2, 3);
        var light = Add<Light>();
        var glow = Add<GlowingLight>(light.gameObject);
        glow.ChageSpeed = 0.5f;
        glow.startColor = new Color(0, 0.5f, 1);
        var sign = Add<MeshRenderer>();
        Host.SharedMaterials(sign, Host.Asset<Material>("neon"));
        Add<GlowingSign>(sign.gameObject).ChageSpeed = 0.5f;
        var rot = Add<AutoRot>();
        rot.rotSpeed = 90;
        rot.transform.eulerAngles = new Vector3(20, 30, 0);
        var blade = Add<OutDoorBladeSpin>();
        var snow = Add<MeshRenderer>();
        Host.SharedMaterials(snow, Host.Asset<Material>("snow"), Host.Asset<Material>("ice"));
        Add<U10PS_SnowOverTime>(snow.gameObject);
        Add<U10PS_DissolveOverTime>(snow.gameObject);
        var probe = Add<ReflectionProbe>();
        Add<RealtimeReflection>(probe.gameObject);
        var probe1 = Add<ReflectionProbe>();
        Add<RealtimeReflection1>(probe1.gameObject);

        Host.Frames(50);
        // The light starts at (0,0.5,1) and must read about (0.5,1,0.5) after 50 frames and
        // (1,0.5,0) after 100.
        Near(0.5f, 1, 0.5f, light.color);
        Near(0.5f, 1, 0.5f, sign.material.color);
        // With rotSpeed 90, the y angle must go from 30 to 120 in 50 frames and to 210 in 100,
        // with x kept at 20.
        Assert.True(Vector3.Distance(new Vector3(20, 120, 0), rot.transform.eulerAngles) < 0.01f);
        var m = snow.materials[0];
        // Both the dissolve _Cutoff and the _SnowAmount values are read from the snow renderer's
        // first material.
        Assert.Equal(Mathf.Sin(0.49f), Host.Float(m, "_Cutoff").Value, 3);
        Assert.Equal((Mathf.Sin(4.71f + 0.588f) + 1) / 2, Host.Float(m, "_SnowAmount").Value, 3);
        Assert.Equal(new Vector3(1, -2, 3), probe.transform.position);
        Assert.Equal(new Vector3(1, 2, -3), probe1.transform.position);
        // probe1 must render once per frame, which gives 50 renders over 50 frames.
        Assert.Equal(50, Host.Renders(probe1));
        Host.Frames(50);
        Near(1, 0.5f, 0, light.color);
        Assert.Equal(210f, rot.transform.eulerAngles.y, 2);
        Assert.Equal(120f, blade.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void Job27_ExamplesStopAtEndsAndFadesReachAlpha()
    {
        var review = Inactive("review").AddComponent<U10PS_ExampleReview>();
        var text = review.exampleName = Add<Text>();
        var a = new GameObject("a");
        var b = new GameObject("b");
        review.examples = new[] { new Example { objects = new[] { a }, name = "A" }, new Example { objects = new[] { b }, name = "B" } };
        review.gameObject.SetActive(true);
        // A second RightArrow on the last example keeps B, and a second LeftArrow on the first
        // keeps A, so paging stops at both ends.
        Host.Press(KeyCode.RightArrow);
        Host.Press(KeyCode.RightArrow);
        Assert.True(!a.activeSelf && b.activeSelf && text.text == "B");
        Host.Press(KeyCode.LeftArrow);
        Host.Press(KeyCode.LeftArrow);
        Assert.True(a.activeSelf && !b.activeSelf && text.text == "A");

        var image = Add<Image>();
        var fade = Add<ScreenFade>(image.gameObject);
        fade.BeginFadeOut();
        Host.Frames(31);
        // Fading out reaches about half alpha after 31 frames and zero after 32 more, with five
        // frames at timeScale 0 in between.
        Assert.InRange(image.color.a, 0.45f, 0.55f);
        Time.timeScale = 0;
        Host.Frames(5);
        Time.timeScale = 1;
        Host.Frames(32);
        Assert.True(image.color.a <= 0);
        // Fading in from zero must reach full alpha within 63 frames.
        fade.BeginFadeIn();
        Host.Frames(63);
        Assert.True(image.color.a >= 1);
    }
}
