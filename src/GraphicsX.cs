using UnityEngine;

public class GraphicsX : MonoBehaviour 
{
	/// <summary>
	/// Blit image specified, with a material and a destination target texture.
	/// </summary>
	/// <param name="source">Source rendering Texture</param>
	/// <param name="target">Target rendering RenderTexture</param>
	/// <param name="material">The material used to render the texture</param>
	public static void Blit ( Texture source, RenderTexture target, Material material )
	{
		// A throwaway camera is built for each call; the quad is drawn by the component's
		// OnRenderImage during Render().
		GameObject proxyCam = new GameObject("Proxy Camera");
        proxyCam.AddComponent<Camera>();
		// Disabled so it renders only on the explicit Render() below, not every frame.
		proxyCam.GetComponent<Camera>().enabled = false;
        proxyCam.hideFlags = HideFlags.HideAndDontSave;		

		proxyCam.AddComponent<BlitTextureOffsetTexCoords>();

		BlitTextureOffsetTexCoords _Blit = proxyCam.GetComponent<BlitTextureOffsetTexCoords>();

		// The material's _MainTex is overwritten with the source, so callers sharing this material
		// see the change.
		material.SetTexture( "_MainTex", source );		
		_Blit.mMaterial = material;

		proxyCam.GetComponent<Camera>().targetTexture = target;
		proxyCam.GetComponent<Camera>().Render();

		Destroy( proxyCam );	
	}
}
