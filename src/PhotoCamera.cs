/*
 * Captures one frame. It moves the disabled photo camera to the main camera, waits for the end of
 * the frame, renders into the camera's target texture and copies the pixels into a new Texture2D.
 * It then restores the camera, shows the photo through FinishController, and writes it as
 * "myphoto.png" under persistentDataPath, replacing the previous file.
 */
using UnityEngine;
using System.Collections;

public class PhotoCamera : MonoBehaviour {
	
	public static PhotoCamera instance;
	public Camera mCam;
	public Texture2D lastPhoto;
	public UILabel scoreText;
	public Vector3 startPos;

	void Awake()
	{
		instance = this;
		mCam.enabled = false;
		startPos = transform.position;
	}

	public void TakePhoto()
	{
		StartCoroutine("TakePhotoRoutine");
	}
	
	public IEnumerator SavePhoto()
	{
		System.IO.File.WriteAllBytes(Application.persistentDataPath + "/myphoto.png", lastPhoto.EncodeToPNG());
		yield return null;
	}

	public IEnumerator TakePhotoRoutine()
	{
		mCam.enabled = true;
		transform.position = Camera.main.transform.position;
		yield return new WaitForEndOfFrame();
		mCam.Render();
		// ReadPixels reads from the active RenderTexture, so the camera's target has to be made
		// active first.
		RenderTexture.active = mCam.targetTexture;
		Texture2D myTexture2D = new Texture2D(mCam.targetTexture.width, mCam.targetTexture.height);
		
		myTexture2D.ReadPixels(new Rect(0, 0, mCam.targetTexture.width, mCam.targetTexture.height), 0, 0);
		myTexture2D.Apply();
		transform.position = startPos;
		mCam.enabled = false;
		lastPhoto = myTexture2D;
		FinishController.instance.ShowPhoto();
		StartCoroutine("SavePhoto");
	}
}
