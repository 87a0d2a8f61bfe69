/*
 * Scrolls each material's main texture offset at its own constant rate from uvAnimationRate. With
 * getAllMaterialDynamic set, Start takes the materials from this object's MeshRenderer; otherwise
 * it uses the assigned array.
 */
using UnityEngine;

public class UIAnimatingBackground : MonoBehaviour
{
	public bool getAllMaterialDynamic = false;
	protected Material textureToAnimate;
	public Material[] textureToAnimateArr;
	protected Vector2[] uvOffset;
	public Vector2[] uvAnimationRate;
	public string textureName = "_MainTex";
	[SerializeField]
	protected bool
		resetPositionToZero = true;
	protected MeshRenderer
		backgroundMeshRenderer;
	private Vector3 oldCamPos;

	protected void Start ()
	{
		oldCamPos = Camera.main.transform.position;


		if (getAllMaterialDynamic) {
			backgroundMeshRenderer = GetComponent<MeshRenderer> ();
			textureToAnimateArr = new Material[backgroundMeshRenderer.materials.Length];
			uvOffset = new Vector2[textureToAnimateArr.Length];
			if (backgroundMeshRenderer != null) {
				for (int i = 0; i < backgroundMeshRenderer.materials.Length; i++) {
					textureToAnimateArr [i] = backgroundMeshRenderer.materials [i];
				}
			} 

		} else {

			uvOffset = new Vector2[textureToAnimateArr.Length];

		}
	}



	// Update is called once per frame
	protected void Update ()
	{
		if (textureToAnimateArr != null) {
			for (int i = 0; i < textureToAnimateArr.Length; i++) {
				// Each axis wraps to 0 once it reaches 1, one full texture width; e.g. a rate of
				// 0.5 per second wraps every 2 seconds.
				if (uvOffset [i].x >= 1.0f) {
					uvOffset [i].x = 0f;
				}
				if (uvOffset [i].y >= 1.0f) {
					uvOffset [i].y = 0f;
				}

				// uvAnimationRate needs an entry for every material index.
				uvOffset [i] += uvAnimationRate [i] * (Time.deltaTime);
				textureToAnimateArr [i].mainTextureOffset = uvOffset [i];
				
			}
		}
	}
}
