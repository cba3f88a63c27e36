/*
 * Tests TextureBlendAnimation, which each frame draws its textures through materials with a
 * per-texture alpha, keeps a render texture for its camera and loads its shader from Resources.
 * Each test starts from a reset engine with two 8×8 textures. GL.Drawn collects one material copy
 * per drawn pass, which is how the alphas are read.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TextureBlendAnimationTests
{
    private readonly TextureBlendAnimation blend;

    public TextureBlendAnimationTests()
    {
        Engine.Reset();
        this.blend = new GameObject("Blend").AddComponent<TextureBlendAnimation>();
        this.blend.textures.Add(new Texture2D(8, 8));
        this.blend.textures.Add(new Texture2D(8, 8));
    }

    [Theory]
    [InlineData(0, 1, 0)]
    [InlineData(0.5f, 1, 1)]
    [InlineData(0.6f, 0.6f, 1)]
    [InlineData(1, 0, 1)]
    public void TheAlphasDrawnFollowBlendPosition(float blendPosition, float first, float second)
    {
        this.blend.blendPosition = blendPosition;
        Engine.Frame(0.02f);

        // Drawn holds a copy for each pass, so each alpha is read as it was when drawn, not as the
        // material holds it now.
        Assert.Equal(2, GL.Drawn.Count);
        Assert.Same(this.blend.textures[0], GL.Drawn[0].GetTexture("_CamTex"));
        Assert.Equal(first, GL.Drawn[0].GetFloat("_Alpha"), 4);
        Assert.Same(this.blend.textures[1], GL.Drawn[1].GetTexture("_CamTex"));
        Assert.Equal(second, GL.Drawn[1].GetFloat("_Alpha"), 4);
    }

    [Fact]
    public void TheCameraTextureIsRemadeWhenTheSizeChanges()
    {
        Engine.Frame(0.02f);
        Camera cam = this.blend.GetComponent<Camera>();
        RenderTexture first = cam.targetTexture;
        Assert.Equal(256, first.width);

        this.blend.texWidth = 128;
        this.blend.texHeight = 64;
        Engine.Frame(0.02f);
        // When the size changes from 256 wide to 128×64, the old texture compares equal to null,
        // meaning it was destroyed, and a new one takes its place.
        Assert.True(first == null);
        Assert.Equal(128, cam.targetTexture.width);
        Assert.Equal(64, cam.targetTexture.height);
    }

    [Fact]
    public void AGivenTargetTexturesSizeWins()
    {
        var target = new RenderTexture(64, 32, 0);
        this.blend.targetTexture = target;
        Engine.Frame(0.02f);

        // A supplied target texture is used as it is, and its 64×32 size is written back over
        // texWidth and texHeight.
        Assert.Same(target, this.blend.GetComponent<Camera>().targetTexture);
        Assert.Equal(64, this.blend.texWidth);
        Assert.Equal(32, this.blend.texHeight);
    }

    [Fact]
    public void StartFailsWithoutTheShader()
    {
        string shader = Path.Combine(AppContext.BaseDirectory, "Resources", "Shaders", "TextureBlend.shader");
        string moved = Path.Combine(AppContext.BaseDirectory, "Moved.shader");
        // With the shader file moved away, Resources.Load gives null and the Material constructor
        // throws ArgumentNullException during the first frame; the finally puts the file back for
        // the other tests.
        File.Move(shader, moved);
        try
        {
            Assert.Throws<ArgumentNullException>(() => Engine.Frame(0.02f));
        }
        finally
        {
            File.Move(moved, shader);
        }
    }
}
