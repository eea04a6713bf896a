// A plain stand-in for the Unity engine: a texture holds a frame's label, not pixels.
using System.Reflection;

namespace UnityEngine;

public class MonoBehaviour
{
    /// <summary>
    /// Finds only non-public methods and throws when none matches; Unity also calls public ones and
    /// just logs a missing receiver.
    /// </summary>
    public void SendMessage(string name, params object[] args) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, args);
}

public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
public class Camera { public static Camera current; }
public enum FilterMode { Point, Trilinear }
public record struct RenderTextureDescriptor(int width, int height, int msaaSamples, bool useMipMap, bool autoGenerateMips);
public class Texture { public string frame; public static implicit operator bool(Texture texture) => texture != null; }
public class Texture2D : Texture { public static readonly Texture2D blackTexture = new(); }
public static class Graphics { public static void Blit(Texture src, Texture dest) => dest.frame = src.frame; }
public static class Mathf { public static int ClosestPowerOfTwo(int value) => 1 << (int)Math.Floor(Math.Log2(value / 1.5)) + 1; }

public class RenderTexture : Texture
{
    public static readonly List<RenderTexture> temporaries = new();
    public RenderTextureDescriptor descriptor;
    public FilterMode filterMode;
    public string mipsFrom;
    public void GenerateMips() => mipsFrom = frame;
    public static void ReleaseTemporary(RenderTexture texture) => temporaries.Remove(texture);
    public override string ToString() => $"{frame}, mips of {mipsFrom}, {filterMode}, {descriptor}";
    /// <summary>
    /// Always new; Unity may reuse a released texture.
    /// </summary>
    public static RenderTexture GetTemporary(RenderTextureDescriptor descriptor) { temporaries.Add(new() { descriptor = descriptor }); return temporaries[^1]; }
}

public static class Shader
{
    public static readonly Dictionary<int, Texture> globals = new();
    public static int PropertyToID(string name) => name.GetHashCode();
    public static void SetGlobalTexture(int id, Texture texture) => globals[id] = texture;
}
