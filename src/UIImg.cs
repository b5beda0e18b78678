using UnityEngine;
using UnityEngine.UI;

public class UIImg: MonoBehaviour {

	public Camera Camera;
	public RawImage rawimg;
	public RenderTexture rt;
	public int point=2;
	// Use this for initialization
	void Start () {
		 // 256x256 texture with a 16-bit depth buffer; the camera renders into it and the raw
		 // image displays it.
		 rt=new RenderTexture (256, 256, 16);
		Camera.targetTexture = rt;

	}
	
	// Update is called once per frame
	void Update () {
		rt.Release();
		rawimg.texture=rt;
	}
}
