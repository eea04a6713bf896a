// The engine's part: renders two frames of two cameras through RoughRefraction.
using UnityEngine;

Camera[] cameras = { new(), new() };
for (int i = 0; i < 4; i++)
    Console.WriteLine($"camera {i % 2}: {Render(cameras[i % 2], $"frame {i}")}; dest {dest.frame}; live {RenderTexture.temporaries.Count}");
script.SendMessage("OnDisable");
Console.WriteLine($"OnDisable: live {RenderTexture.temporaries.Count}");

public partial class Program
{
    public static RoughRefraction script = new();
    public static RenderTexture dest = new();

    // A 1920x1080 frame as the engine renders it; with no frame, only OnPreRender.
    public static Texture Render(Camera camera, string frame)
    {
        Camera.current = camera;
        script.SendMessage("OnPreRender");
        if (frame != null)
            script.SendMessage("OnRenderImage", new RenderTexture { frame = frame, descriptor = { width = 1920, height = 1080, autoGenerateMips = true } }, dest);
        return Shader.globals[Shader.PropertyToID("_CameraOpaqueTexture")];
    }
}
