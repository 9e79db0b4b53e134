/*
 * Animates the first material's _Cutoff value as a sine wave over time, which makes the mesh
 * dissolve and reappear.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class U10PS_DissolveOverTime : MonoBehaviour {
	
	private MeshRenderer meshRenderer;
	private float t;
	public float speed = 0.5f;

	void Start () {
		meshRenderer = GetComponent<MeshRenderer>();
	}
	
	void Update () {
		
		Material[] mats = meshRenderer.materials;
		// The value swings between -1 and 1; at speed 0.5, one cycle takes about 12.6 seconds.
		mats[0].SetFloat("_Cutoff", Mathf.Sin((t)*speed));
		t += Time.deltaTime;
		meshRenderer.materials = mats;
	}
}
