using UnityEngine;

public class IpadRotation : MonoBehaviour {
	private DeviceOrientation orientation;
	
	// Use this for initialization
	void Start () {
		// Kept alive across scene loads so the orientation check runs in every scene.
		DontDestroyOnLoad(this);
		AdjustOrientation();
	}
	
	// Update is called once per frame
	void Update () {
		if(orientation != Input.deviceOrientation)
		{
			AdjustOrientation();
		}	
	}

	void AdjustOrientation()
	{
	}
}
