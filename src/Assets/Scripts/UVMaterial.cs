/*
 * Scrolls the materials' horizontal texture offset with the main camera's movement. On each frame
 * the camera moves, the offset grows by that movement times deltaTime, 0.6 and ratioSpeed. The new
 * offset is written to all materials with y kept at 0.
 */
using UnityEngine;

public class UVMaterial : MonoBehaviour
{
	protected Material textureToAnimate;
	public Material[] textureToAnimateArr;
	public float ratioSpeed;

	public string textureName = "_MainTex";
	[SerializeField]
	protected bool
		resetPositionToZero = true;
	protected Vector2 uvOffset = Vector2.zero;
	public MeshRenderer backgroundMeshRenderer;
	public Vector3 oldCamPos;

	protected void Start ()
	{
		oldCamPos = Camera.main.transform.position;



		backgroundMeshRenderer = GetComponent<MeshRenderer> ();
		if (backgroundMeshRenderer != null) {
			for (int i = 0; i < backgroundMeshRenderer.materials.Length; i++) {
				// textureToAnimateArr must already have at least as many slots as the renderer has
				// materials.
				textureToAnimateArr [i] = backgroundMeshRenderer.materials [i];
			}
		}

	}



	// Update is called once per frame
	protected void Update ()
	{
		if (Camera.main.transform.position != oldCamPos) {
			if (textureToAnimateArr != null) {
				if (uvOffset.x >= 1.0f) {
					uvOffset.x = 0f;
				}
				if (uvOffset.y >= 1.0f) {
					uvOffset.y = 0f;
				}
				uvOffset += ((Vector2)(Camera.main.transform.position - oldCamPos) * Time.deltaTime * 0.6f * ratioSpeed);

				for (int i = 0; i < textureToAnimateArr.Length; i++) {
					textureToAnimateArr [i].mainTextureOffset = new Vector2 (uvOffset.x, 0);
				}
			}

			oldCamPos = Camera.main.transform.position;
		}

	}
}
