/*
 * Checks the resource layer against the run's configs and assets: ResourcesManager playing audio,
 * spawning particle systems and reading config entries; its private config reader on a
 * hand-written file; AssetLoader loading from Resources or from a bundle archive with a name
 * cache; and VLabUtil pooling children. The managers, the LabModelInstance singleton and
 * AssetLoader's UseAB flag and HadLoadRes cache are static and outlive each test, so any test that
 * changes them puts them back in a finally block.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using RalvoRo;
using RalvoRo.LabFramework;
using UnityEngine;
using Xunit;

public class ResourcesTests : LabSceneTest
{
    [Fact]
    public void ResourcesManagerPlaysLoadsAndReadsItsConfigs()
    {
        ResourcesManager manager = ResourcesManager.Instance;
        AudioSource source = manager.PlayAudio("Click", true, 0.5f);
        Assert.Equal("Click", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.True(source.loop);
        Assert.Equal(0.5f, source.volume);
        Assert.Null(manager.PlayAudio("Unknown"));
        // With this setting off, PlayAudio returns null even for a known clip.
        Singleton<LabModelInstance>.Instance.settingModelInstance.QiDongYinXiao = false;
        try
        {
            Assert.Null(manager.PlayAudio("Click"));
        }
        finally
        {
            Singleton<LabModelInstance>.Instance.settingModelInstance.QiDongYinXiao = true;
        }

        ParticleSystem first = manager.LoadParticleSystem("Spark");
        Assert.NotNull(first);
        // Each call instantiates a fresh system, so two loads of the same name give different
        // objects.
        Assert.NotSame(first, manager.LoadParticleSystem("Spark"));
        Transform parent = new GameObject("Parent").transform;
        parent.position = new Vector3(1, 2, 3);
        // The ref overload parents the new system under the given transform and places it at the
        // parent's position.
        ParticleSystem child = manager.LoadParticleSystem("Spark", ref parent);
        Assert.Same(parent, child.transform.parent);
        AssertNear(parent.position, child.transform.position, 1e-5f);

        Assert.Equal("电池短路损坏", manager.BrokenReason("D", "电池"));
        // An unmatched code gives a fixed fallback text rather than null or an exception.
        Assert.Equal("损坏原因不正确", manager.BrokenReason("X", "电池"));

        // RRGGBBAA
        Color color = manager.ColorValue("Title");
        // Each two-digit hex channel is divided by 255, so a green byte of 128 gives 128/255, a
        // full byte gives 1 and a zero byte gives 0.
        Assert.Equal(new[] { 1f, 128 / 255f, 0f, 1f }, new[] { color.r, color.g, color.b, color.a });
        Assert.Equal("UITextures/Start", manager.ImgPath("Start"));
        Assert.Equal("虚拟实验室", manager.UIText("Title"));
    }

    [Fact]
    public void RepeatedConfigIdKeepsTheFirstEntry()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "<ResourcesConfig><Resources><Resource id=\"a\">First</Resource><Resource id=\"a\">Second</Resource></Resources></ResourcesConfig>");
        // Invoke fills the dictionary held in args[1], the same instance the assertion reads
        // afterwards.
        object[] args = { path, new Dictionary<string, string>() };
        typeof(ResourcesManager).GetMethod("GetConfigs", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ResourcesManager.Instance, args);
        File.Delete(path);

        // The second element with id a is dropped instead of overwriting the first.
        Assert.Equal(new Dictionary<string, string> { { "a", "First" } }, args[1]);
    }

    [Fact]
    public void AssetLoaderLoadsFromResourcesOrBundlesOnce()
    {
        Assert.Equal("Click", AssetLoader.Load<AudioClip>(AssetLoader.AssetType.Audio, "Click").name);
        Assert.NotNull(AssetLoader.Load<GameObject>("Effects/Spark").GetComponent<ParticleSystem>());
        Assert.Null(AssetLoader.Load<AudioClip>("Audio/Missing"));

        string bundle = LabConstants.LocalDataPath + ResoucesPathConfig.Bundle_Path + "audio/beep";
        Directory.CreateDirectory(Path.GetDirectoryName(bundle));
        using (ZipArchive zip = ZipFile.Open(bundle, ZipArchiveMode.Create))
        {
            zip.CreateEntry("assets/audio/beep.wav");
        }
        AssetLoader.UseAB = true;
        try
        {
            AudioClip clip = AssetLoader.Load<AudioClip>("audio/beep");
            // The bundle file is deleted before the later loads, so they can only come from the
            // HadLoadRes cache, which is keyed by the bare name beep whether the clip is asked for
            // by path or by type and name.
            File.Delete(bundle);

            Assert.Equal("beep", clip.name);
            Assert.Same(clip, AssetLoader.HadLoadRes["beep"]);
            Assert.Same(clip, AssetLoader.Load<AudioClip>("audio/beep"));
            Assert.Same(clip, AssetLoader.Load<AudioClip>(AssetLoader.AssetType.Audio, "beep"));
        }
        finally
        {
            AssetLoader.UseAB = false;
            AssetLoader.HadLoadRes.Clear();
        }
    }

    [Fact]
    public void DestroyAllChild2PoolTakesEveryChildOutOfTheScene()
    {
        GameObject parent = new GameObject("Parent");
        GameObject[] children = { new GameObject("A"), new GameObject("B"), new GameObject("C") };
        foreach (GameObject child in children)
        {
            child.transform.SetParent(parent.transform);
        }

        // Every child is deactivated and detached from the parent, which leaves childCount at
        // zero.
        VLabUtil.DestroyAllChild2Pool(parent);

        Assert.Equal(0, parent.transform.childCount);
        foreach (GameObject child in children)
        {
            Assert.False(child.activeSelf);
            Assert.Null(child.transform.parent);
        }
    }
}
