using System;
using UnityEngine;

[Serializable]
public class Dontdestroyonload : MonoBehaviour
{
	public int first;

	public virtual void Awake ()
	{
	}

	public virtual void Update ()
	{
		// From the second Update onward, every frame destroys each other GameObject with this name
		// (inactive ones included), so copies from a reloaded scene go and this one stays.
		if (first == 1) {
			int i = 0;
			UnityEngine.Object[] objects = UnityEngine.Object.FindObjectsOfTypeAll (typeof(GameObject));
			while (i < objects.Length) {
				if (((GameObject)objects [i]).name == gameObject.name && ((GameObject)objects [i]).GetInstanceID () != gameObject.GetInstanceID ()) {
					UnityEngine.Object.Destroy (objects [i]);
				}
				i++;
			}
		} else {
			// On the first Update only, this object is kept across scene loads.
			UnityEngine.Object.DontDestroyOnLoad (transform.gameObject);
			first = 1;
		}
	}
}
