using UnityEngine;
using UnityEngine.Rendering;
using System.Collections.Generic;

/// <summary>
/// Keeps a mip-mapped copy of each camera's last rendered image and publishes it to all shaders as
/// _CameraOpaqueTexture.
/// </summary>
[RequireComponent(typeof(Camera))]
public class RoughRefraction : MonoBehaviour
{
    private void OnDisable()
    {
        // Temporaries must be handed back here, because the cache is the only holder of them.
        if (renderTextureCache != null)
        {
            foreach (var kvp in renderTextureCache)
            {
                RenderTexture.ReleaseTemporary(kvp.Value);
            }
        }
        renderTextureCache?.Clear();
    }

    private void OnPreRender()
    {
        // Before a camera draws, shaders get that camera's copy from its previous frame.
        SetTexture();
    }

    private void SetTexture()
    {
        var cam = Camera.current;

        if (!renderTextureCache.ContainsKey(cam))
        {
            // Cameras that have not yet finished a frame get plain black.
            Shader.SetGlobalTexture(CameraOpaqueTexture, Texture2D.blackTexture);
        }
        else
        {
            Shader.SetGlobalTexture(CameraOpaqueTexture, renderTextureCache[cam]);
        }
    }

    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        var descriptor = src.descriptor;
        descriptor.useMipMap = true;
        descriptor.autoGenerateMips = false;
        descriptor.msaaSamples = 1;
        // ClosestPowerOfTwo rounds each side, e.g. 1920x1080 becomes 2048x1024.
        descriptor.width = Mathf.ClosestPowerOfTwo(descriptor.width);
        descriptor.height = Mathf.ClosestPowerOfTwo(descriptor.height);

        var cam = Camera.current;
        if (!renderTextureCache.ContainsKey(cam))
        {
            renderTextureCache.Add(cam, null);
        }

        // Unity's bool check on an object skips the null entry added just above.
        if (renderTextureCache[cam])
        {
            RenderTexture.ReleaseTemporary(renderTextureCache[cam]);
        }
        renderTextureCache[cam] = RenderTexture.GetTemporary(descriptor);

        renderTextureCache[cam].filterMode = FilterMode.Trilinear;
        Graphics.Blit(src, renderTextureCache[cam]);
        // Mips are built after the blit, because autoGenerateMips is off, so trilinear filtering
        // can blend between levels.
        renderTextureCache[cam].GenerateMips();
        Graphics.Blit(src, dest);
        // Republishes, since the earlier global texture was just released.
        SetTexture();
    }

    static readonly int CameraOpaqueTexture = Shader.PropertyToID("_CameraOpaqueTexture");
    private Dictionary<Camera, RenderTexture> renderTextureCache = new Dictionary<Camera, RenderTexture>();
}
