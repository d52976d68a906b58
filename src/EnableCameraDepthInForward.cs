/*
 * At start, asks this camera for a depth texture, but only when it has no depth texture mode set
 * yet.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour {

	void Start () 
	{
		Set();
	}
	
	void Set () 
	{
		if (camera.depthTextureMode == DepthTextureMode.None)
		{
			camera.depthTextureMode = DepthTextureMode.Depth;
		}
	}

}
