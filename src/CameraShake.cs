/*
 * Shakes a transform by offsetting it randomly from the local position saved on enable while
 * shakeDuration is positive, counting that duration down by decreaseFactor per second.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public Transform camTransform;
	public float shakeDuration;
	
	private Vector3 originalPos;
	public float shakeAmount= 0.7f;
	public float decreaseFactor= 1.0f;

	void Awake()
	{
		if (camTransform == null) {
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}

	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shakeDuration > 0)
		{
			// Offset up to shakeAmount in any direction, redrawn every frame.
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}
	public void Reset()
	{
		shakeDuration=0;
		camTransform.localPosition=originalPos;
	}
}
