using StandIn;
using UnityEngine;
using Xunit;

public class Job27VisualEffectsTests : Scene
{
    static T Add<T>(GameObject go = null) where T : Component, new() =>
        (go ?? new GameObject(typeof(T).Name)).AddComponent<T>();

    static void Near(Color want, Color got) => Assert.True(Vector3.Distance(new Vector3(want.r, want.g, want.b), new Vector3(got.r, got.g, got.b)) < 0.03f, got.ToString());

    [Fact]
    public void Job27_VisualEffects()
    {
        var cam = new GameObject("cam") { tag = "MainCamera" };
        Add<Camera>(cam).transform.position = new Vector3(1, 2, 3);
        var light = Add<Light>();
        var glow = Add<GlowingLight>(light.gameObject);
        glow.ChageSpeed = 0.5f;
        glow.startColor = new Color(0, 0.5f, 1);
        var sign = Add<MeshRenderer>();
        Host.SharedMaterials(sign, Host.Asset<Material>("neon"));
        Add<GlowingSign>(sign.gameObject).ChageSpeed = 0.5f;
        Add<AutoRot>().rotSpeed = 90;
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
        Near(new Color(0.5f, 1, 0.5f), light.color);
        Near(new Color(0.5f, 1, 0.5f), sign.material.color);
        Assert.InRange(GameObject.Find("AutoRot").transform.eulerAngles.y, 90, 91);
        Assert.Equal(Mathf.Sin(0.49f), Host.Float(snow.materials[0], "_Cutoff").Value, 3);
        Assert.Equal((Mathf.Sin(4.71f + 0.588f) + 1) / 2, Host.Float(snow.materials[0], "_SnowAmount").Value, 3);
        Assert.Equal(new Vector3(1, -2, 3), probe.transform.position);
        Assert.Equal(new Vector3(1, 2, -3), probe1.transform.position);
        Assert.Equal(50, Host.Renders(probe1));
        Host.Frames(50);
        Near(new Color(1, 0.5f, 0), light.color);
        Assert.InRange(GameObject.Find("AutoRot").transform.eulerAngles.y, 180, 181);
        Assert.Equal(120f, blade.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void Job27_ExamplesStepWithoutWrappingAndFadesReachAlpha()
    {
        var review = Inactive("review").AddComponent<U10PS_ExampleReview>();
        review.exampleName = Add<UnityEngine.UI.Text>();
        var a = new GameObject("a");
        var b = new GameObject("b");
        review.examples = new[] { new Example { objects = new[] { a }, name = "A" }, new Example { objects = new[] { b }, name = "B" } };
        review.gameObject.SetActive(true);
        Host.Frames(1);
        Host.Press(KeyCode.LeftArrow);
        Assert.True(a.activeSelf && b.activeSelf && review.exampleName.text == "A");
        Host.Press(KeyCode.RightArrow);
        Host.Press(KeyCode.RightArrow);
        Assert.True(!a.activeSelf && b.activeSelf && review.exampleName.text == "B");
        Host.Press(KeyCode.LeftArrow);
        Assert.True(a.activeSelf && !b.activeSelf && review.exampleName.text == "A");

        var fade = Add<ScreenFade>(Add<UnityEngine.UI.Image>().gameObject);
        fade.BeginFadeOut();
        Assert.True(fade.GetComponent<UnityEngine.UI.Image>().color.a <= 0);
        fade.BeginFadeIn();
        Assert.True(fade.GetComponent<UnityEngine.UI.Image>().color.a >= 1);
    }
}
