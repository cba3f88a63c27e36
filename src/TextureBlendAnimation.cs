/*
 * Cross-fades a list of textures into a render texture, either targetTexture or one it creates at
 * texWidth by texHeight. Start adds a hidden orthographic Camera that clears to transparent black
 * and renders no scene objects into that texture. In OnPostRender each non-null texture is drawn
 * as a quad with the TextureBlend material at its own alpha. LateUpdate keeps one alpha level per
 * texture and recomputes them whenever blendPosition changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Unity.JalvoDor.Utils;

[ExecuteInEditMode]
public class TextureBlendAnimation : MonoBehaviour 
{
    private Camera cam;
    private Material texMat;

    public List<Texture2D> textures = new List<Texture2D>();
    /// <summary>
    /// Alpha per texture, matched to textures by index; LateUpdate rebuilds it when the counts
    /// differ.
    /// </summary>
    private List<float> texLevels = new List<float>();

    /// <summary>
    /// -1 lies outside blendPosition's 0..1 range, so it forces the levels to be recomputed on the
    /// next LateUpdate.
    /// </summary>
    private float prevBlendPosition = -1.0f;

    public RenderTexture targetTexture;
    private bool hasTargetTexture = false;

    [Range(0, 1)]
    public float blendPosition = 0;

    [Range(2, 4096)]
    public int texWidth = 256;

    [Range(2, 4096)]
    public int texHeight = 256;

    RenderTexture rendTex;
    bool hasRendTex = false;
    bool isDisabling = false;

    private void LateUpdate()
    {
        // The level list is resized to match the texture list, which may change in the inspector,
        // and the levels are computed again.
        if (textures.Count != this.texLevels.Count)
        {
            this.texLevels.Clear();
            this.texLevels.AddRange(new float[textures.Count]);
            this.prevBlendPosition = -1.0f;
        }
        // Only a texture created here is rebuilt when the size fields change, because Start copied
        // a supplied target's size into texWidth and texHeight. The camera is detached before the
        // old texture is destroyed, so it never renders into a destroyed texture.
        if (hasRendTex && !hasTargetTexture && (this.rendTex.width != this.texWidth || this.rendTex.height != this.texHeight) && this.rendTex)
        {
            this.cam.targetTexture = null;
            DestroyImmediate(this.rendTex);
            this.rendTex = new RenderTexture(texWidth, texHeight, 0);
            this.cam.targetTexture = this.rendTex;
        }

        if (this.prevBlendPosition != this.blendPosition)
        {
            this.prevBlendPosition = blendPosition;
            // Each texture owns one step of the 0..1 range; with 4 textures the step is 0.25.
            float step = 1.0f / this.textures.Count;

            for (int i = 0; i < textures.Count; i++)
            {
                float prevStepPos = step * (i - 1);
                float stepPos = step * i;

                // Texture i's level maps a window of blendPosition onto 0..2. The window runs from
                // half a step before i*step to half a step after it; with step 0.25 and i 1 that
                // is 0.125 to 0.375.
                this.texLevels[i] = Misc.MapValue(blendPosition, prevStepPos + step * 0.5f, stepPos + step * 0.5f, 0, 2);


                if (i > 0)
                {
                    // A level above 1 is folded back onto the previous texture: a level of 1.4
                    // sets the previous one to 0.6 and caps this one at 1, overwriting the
                    // previous level computed in the last iteration.
                    if (texLevels[i] > 1)
                    {
                        texLevels[i - 1] = 2 - texLevels[i];
                        texLevels[i] = 1;
                    }

                }
                else
                {
                    // The first texture has no predecessor to take the surplus, so its level is
                    // only capped.
                    if (texLevels[i] > 1)
                        texLevels[i] = 1;
                }
            }
        }

        if (Application.isEditor && !Application.isPlaying)
        {
            hasTargetTexture = targetTexture != null;
        }
    }

    // Use this for initialization
    void Start()
    {
        this.texMat = new Material(Resources.Load<Shader>("Shaders/TextureBlend"));

        for (int i = 0; i < textures.Count; i++)
            this.texLevels.Add(0);

        this.hasTargetTexture = targetTexture != null;
        if (hasTargetTexture)
        {
            this.rendTex = this.targetTexture;
            this.texWidth = this.rendTex.width;
            this.texHeight = this.rendTex.height;
        }
        else
        {
            this.rendTex = new RenderTexture(texWidth, texHeight, 0);
        }

        this.rendTex.filterMode = FilterMode.Trilinear;
        cam = this.gameObject.AddComponent<Camera>();
        cam.clearFlags = CameraClearFlags.SolidColor;
        cam.backgroundColor = new Color(0, 0, 0, 0);
        cam.orthographic = true;
        cam.nearClipPlane = 0.1f;
        cam.farClipPlane = 0.2f;
        cam.orthographicSize = 0.1f;
        cam.useOcclusionCulling = false;
        cam.renderingPath = RenderingPath.Forward;
        cam.targetTexture = this.rendTex;
        cam.cullingMask = 0;
        cam.hideFlags = HideFlags.HideAndDontSave;

        hasRendTex = true;
    }

    void OnDisabled()
    {
        if (Application.isEditor)
        {
            isDisabling = true;
            OnDestroy();
            isDisabling = false;
        }

    }

    void OnDestroy()
    {
        if (isDisabling)
            return;
        if (texMat != null)
        {
            if (Application.isEditor)
                DestroyImmediate(texMat);
            else
                Destroy(texMat);

            texMat = null;
        }

        // A supplied targetTexture is never destroyed here; only a texture created in Start or
        // LateUpdate is.
        if (!hasTargetTexture && rendTex != null)
        {
            this.cam.targetTexture = null;
            if (Application.isEditor)
                DestroyImmediate(this.rendTex);
            else
                Destroy(this.rendTex);

            rendTex = null;
        }


        if (cam != null)
        {
            if (cam.targetTexture != null)
                cam.targetTexture = null;
            if (Application.isEditor)
                DestroyImmediate(cam);
            else
                Destroy(cam);
            cam = null;
        }

        if (texMat)
        {
            if (Application.isEditor)
                DestroyImmediate(texMat);
            else
                Destroy(texMat);
        }
    }

    private void OnPostRender()
    {
        if (!this.hasRendTex)
            return;

        for (int i = 0; i < this.textures.Count; i++)
        {
            var texture = textures[i];
            if (texture != null)
            {
                // Each quad covers the orthographic 0..1 square over the whole render texture
                // viewport, so every texture fills the target, and later textures are drawn over
                // earlier ones.
                GL.LoadOrtho();
                GL.Viewport(new Rect(0, 0, this.rendTex.width, this.rendTex.height));
                this.texMat.SetTexture("_CamTex", texture);
                this.texMat.SetFloat("_Alpha", this.texLevels[i]);
                this.texMat.SetPass(0);
                GL.Begin(GL.QUADS);
                GL.TexCoord2(0, 0);
                GL.Vertex3(0, 0, 0);
                GL.TexCoord2(0, 1);
                GL.Vertex3(0, 1, 0);
                GL.TexCoord2(1, 1);
                GL.Vertex3(1, 1, 0);
                GL.TexCoord2(1, 0);
                GL.Vertex3(1, 0, 0);
                GL.End();
            }
        }

        GL.PushMatrix();
        GL.LoadOrtho();
        GL.PopMatrix();
    }
}
