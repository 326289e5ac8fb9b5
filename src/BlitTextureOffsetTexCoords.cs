/*
 * Camera image effect that draws a full-screen quad with a material into the destination, widening
 * its texture coordinates by offsets on each side; with no material it copies source to dest
 * unchanged.
 */
using UnityEngine;

[RequireComponent( typeof( Camera ) )]
public class BlitTextureOffsetTexCoords : MonoBehaviour
{
	public Material mMaterial;
	public Vector2 offsets = Vector2.zero;

	void OnRenderImage( RenderTexture source, RenderTexture dest )
	{					
		if( !mMaterial )
		{
			Graphics.Blit( source, dest );
			return;
		}

        RenderTexture.active = dest;
        GL.PushMatrix();		
		GL.LoadOrtho();
		
		mMaterial.SetPass( 0 );
		// Draw a textured quad		
		GL.Begin(GL.QUADS);
        // Offsets widen both ends: offsets.x = 0.1 spans u from -0.1 to 1.1, so the sampled image
        // appears shrunk within the quad.
        GL.TexCoord2(0.0F-offsets.x, 0.0F-offsets.y); GL.Vertex3(0.0F, 0.0F, 0.1F);
        GL.TexCoord2(1.0F+offsets.x, 0.0F-offsets.y); GL.Vertex3(1.0F, 0.0F, 0.1F);
        GL.TexCoord2(1.0F+offsets.x, 1.0F+offsets.y); GL.Vertex3(1.0F, 1.0F, 0.1F);
        GL.TexCoord2(0.0F-offsets.x, 1.0F+offsets.y); GL.Vertex3(0.0F, 1.0F, 0.1F);
        GL.End();

		GL.PopMatrix();
		
	}
}
