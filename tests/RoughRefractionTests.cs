/*
 * Drives Program.Render on the shared static script and checks the published copy's descriptor,
 * that each camera keeps its own copy, and that OnDisable releases all temporaries.
 */
using UnityEngine;
using Xunit;
using static Program;

public class RoughRefractionTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so these cameras start with no copy.
    /// </summary>
    readonly Camera a = new(), b = new();

    [Fact]
    public void RenderImageCopiesFrame()
    {
        var first = Render(a, "new");
        var copy = Render(a, "new");
        // The stub's ClosestPowerOfTwo turns 1920 by 1080 into 2048 by 1024.
        Assert.Equal("new, mips of new, Trilinear, RenderTextureDescriptor { width = 2048, height = 1024, " +
            "msaaSamples = 1, useMipMap = True, autoGenerateMips = False }", copy.ToString());
        Assert.Equal("new", dest.frame);
        Assert.DoesNotContain(first, RenderTexture.temporaries);
    }

    [Fact]
    public void PreRenderPublishesOwnCopyOrBlack()
    {
        Assert.Same(Texture2D.blackTexture, Render(a, null));
        var copy = Render(a, "new");
        Render(b, "new");
        Render(b, "new");
        Assert.Contains(copy, RenderTexture.temporaries);
        Assert.Same(copy, Render(a, null));
    }

    [Fact]
    public void DisableReleasesAll()
    {
        Render(a, "new");
        Render(b, "new");
        script.SendMessage("OnDisable");
        Assert.Empty(RenderTexture.temporaries);
        Assert.Same(Texture2D.blackTexture, Render(a, null));
    }
}
