using UnityEngine;
using Xunit;

public class GraphicsXTests
{
    readonly RenderTexture target = new RenderTexture();

    [Fact]
    public void BlitDrawsOneQuadCoveringTheTargetWithTheSourceAsMainTex()
    {
        Texture source = new Texture();
        GraphicsX.Blit(source, target, new Material());
        Quad quad = Assert.IsType<Quad>(Assert.Single(target.received));
        Assert.Same(source, quad.texture);
        Assert.Equal("(0, 0) at (0, 0, 0.1), (1, 0) at (1, 0, 0.1), (1, 1) at (1, 1, 0.1), (0, 1) at (0, 1, 0.1)", quad.corners);
    }

    [Fact]
    public void ImageEffectWidensTheSampledRangeByItsOffsetsOrCopiesTheFrameWithoutMaterial()
    {
        Camera camera = new GameObject("Cam").AddComponent<Camera>();
        BlitTextureOffsetTexCoords effect = camera.gameObject.AddComponent<BlitTextureOffsetTexCoords>();
        camera.targetTexture = target;
        effect.mMaterial = new Material();
        effect.offsets = new Vector2(0.1f, 0.2f);
        camera.Render();
        // Offsets (0.1, 0.2) widen the texture coordinates outward, 0 to -0.1 and 1 to 1.1 in x, 0
        // to -0.2 and 1 to 1.2 in y, while the vertices stay on 0..1.
        Assert.Equal("(-0.1, -0.2) at (0, 0, 0.1), (1.1, -0.2) at (1, 0, 0.1), (1.1, 1.2) at (1, 1, 0.1), (-0.1, 1.2) at (0, 1, 0.1)", ((Quad)target.received[0]).corners);

        effect.mMaterial = null;
        camera.Render();
        // With no material, the camera's frame, named "Cam frame" by Render, is copied in as the
        // second entry.
        Assert.Equal("Cam frame", target.received[1].ToString());
    }
}
