/*
 * On wake, sizes the background quad to four camera widths by one camera height and passes the
 * camera size to its material's shader.
 */
using UnityEngine;

public class Background : MonoBehaviour 
{
	public Material backgroundMaterial;

	private void Awake() {
		float width = SlideCamera.Instance.CameraWidth * 4f;
		float height = SlideCamera.Instance.CameraHeight;
		transform.localScale = new Vector3(width, height, 1f);
		// The shader gets the plain camera width, not the quad's fourfold width.
		backgroundMaterial.SetFloat("_CameraHeight", height);
		backgroundMaterial.SetFloat("_CameraWidth", SlideCamera.Instance.CameraWidth);
	}
}
