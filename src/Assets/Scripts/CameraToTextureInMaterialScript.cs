/*
 * Copies a second camera's image onto this object's material every frame. A coroutine renders
 * targetCamera, reads its target texture into a new Texture2D, and assigns that texture to the
 * material, then restarts itself after the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraToTextureInMaterialScript : MonoBehaviour {

	public Camera			targetCamera;

	Texture2D				texture2D;
	RenderTexture			lastRenderTexture;
	MeshRenderer meshRenderer;

	void Start () {
		meshRenderer = GetComponent<MeshRenderer>();
		StartCoroutine(CaptureAndSetTextureIEnumerator());
	}
	
	void Update () {
		
	}

	/// <summary>
	/// The previous frame's texture is destroyed before a new one is made, so only one copy is
	/// kept. ReadPixels reads from the active RenderTexture, which is why the active one is swapped
	/// and then restored.
	/// </summary>
	IEnumerator CaptureAndSetTextureIEnumerator() {
		lastRenderTexture = RenderTexture.active;
		targetCamera.Render();
		Destroy(texture2D);
		texture2D = new Texture2D(targetCamera.pixelWidth, targetCamera.pixelHeight);
		RenderTexture.active = targetCamera.targetTexture;
		texture2D.ReadPixels(new Rect(0, 0, targetCamera.pixelWidth, targetCamera.pixelHeight), 0, 0);
		texture2D.Apply();
		RenderTexture.active = lastRenderTexture;
		Camera.main.Render();
		meshRenderer.material.mainTexture = texture2D;
		yield return new WaitForEndOfFrame();
		// Each frame starts a fresh coroutine instead of looping inside this one.
		StartCoroutine(CaptureAndSetTextureIEnumerator());
	}

}
