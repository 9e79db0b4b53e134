/*
 * Animates the first material's _SnowAmount between 0 and 1 as a sine wave, so snow builds up and
 * melts in a loop.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class U10PS_SnowOverTime : MonoBehaviour {
	
	private MeshRenderer meshRenderer;
	public float speed = 0.6f;
	float totalTime;
	
	void Start()
	{
		meshRenderer = gameObject.GetComponent<MeshRenderer>();
		// Starting the sine argument at 4.71, where sin is about -1, makes the snow amount begin
		// near 0 and rise; at speed 0.6 one cycle takes about 10.5 seconds.
		totalTime = 1/speed * 4.71f;
	}
	
	void Update()
	{
		Material[] mats = meshRenderer.materials;
		mats[0].SetFloat("_SnowAmount", (Mathf.Sin(totalTime*speed) + 1)/2);
		totalTime += Time.deltaTime;
		meshRenderer.materials = mats;
	}
}
