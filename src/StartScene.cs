/*
 * Loading screen that starts loading the game scene in the background, shows a progress label and
 * spins a loading image. The spin angle lives in the static scLoadingRotate, so it carries over
 * between instances of the component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public static class	scLoadingRotate
{
	public static float	vfRot = 360;
}


[System.Serializable]
public class StartScene : MonoBehaviour 
{
	public GameObject		g_loadtext;
	
	protected SpriteText	vcloadtext;
	
	protected float			vadddelta;
	protected string		vshowtext;
	protected string[]		vsmemo = new string[6];
	protected string		vsresult = "공원을 불려오고 있습니다♥♥♥♥";
	protected int			icurrentmemo;
	
	public Texture2D[]		g_RTex;
	protected int			icurrentrt;
	
	public GameObject		g_RTGO;

	public GameObject		g_Text;
	
	protected AsyncOperation async = null;
	public bool readynow = true;
	public int iCount = 0;

	public bool vfcheck;
	public float vzr;
	
	public virtual void Awake()
	{
		int iWidth = Screen.width;
		int iHeight = Screen.height;
		Screen.SetResolution( iWidth, iHeight, true );
		Application.runInBackground = true;
	}

	public virtual void Start () 
	{
		vcloadtext = (SpriteText)g_loadtext.GetComponent("SpriteText");
		vcloadtext.Text = string.Empty;

		// icurrentrt starts at 0, so the first texture in g_RTex is shown.
		g_RTGO.renderer.material.mainTexture = g_RTex[icurrentrt];
		
		async = Application.LoadLevelAsync("game");	
	}
	
	/// <summary>
	/// The percentage is simulated: each 0.2 second step adds 5 to 19, since integer Random.Range
	/// excludes its maximum, and once it reaches 100 the label switches to a wait message. readynow
	/// stops Update from starting a second coroutine while one is waiting.
	/// </summary>
	public virtual IEnumerator DoCount()
	{
		readynow = false;
		SpriteText Temp = (SpriteText)g_Text.GetComponent("SpriteText");
		if(iCount < 100)
		{
			Temp.Text = "File Load : " + iCount + "%";
			Temp.transform.localPosition = new Vector3(-2.175558f, 0.1861709f, -0.1f);
			iCount += Random.Range(5,20);
		}
		else
		{
			Temp.Text = "Please wait for a little..";
			Temp.transform.localPosition = new Vector3(-2.954546f, 0.186171f, -0.1f);
		}
		yield return new WaitForSeconds(0.2f);
		readynow = true;
	}
	
	public virtual void LoadLevelWithProgress(AsyncOperation async)
	{
	}
	
	// Update는 frame마다 호출됩니다.
	public virtual void Update () 
	{	
		float fTemp = Time.deltaTime;
		vadddelta += fTemp;
		if(readynow)
			StartCoroutine(DoCount());
	
		// On the first frame only, repeats the Awake screen settings and applies the stored angle.
		if (!vfcheck)
		{
			vfcheck = true;		
			int iWidth = Screen.width;
			int iHeight = Screen.height;
			Screen.SetResolution( iWidth, iHeight, true );
			Application.runInBackground = true;
			g_RTGO.transform.localRotation = Quaternion.Euler( 0, 0, scLoadingRotate.vfRot );		
		}
	
		vadddelta = 0;
		// Turns 30 degrees per second, capped at 10 per frame. At 0.02 seconds per frame it moves
		// 0.6 degrees, and the cap applies only to frames longer than a third of a second. Below
		// zero, the angle wraps back to 360.
		float fStep = 30 * fTemp;
		if (fStep > 10)
			fStep = 10;
		scLoadingRotate.vfRot -= fStep;
		if (scLoadingRotate.vfRot < 0)
			scLoadingRotate.vfRot = 360;
		
		g_RTGO.transform.localRotation = Quaternion.Euler( 0, 0, scLoadingRotate.vfRot );
	}
	
	public virtual void Main ()
	{
		vsmemo[0] = "공룡을 읽어오고 있어요♥";
		vsmemo[1] = "공룡을 읽어오고 있어요♥♥";
		vsmemo[2] = "공룡을 읽어오고 있어요♥♥♥";
		vsmemo[3] = "잠시만 기다려 주세요♥";
		vsmemo[4] = "잠시만 기다려 주세요♥♥";
		vsmemo[5] = "잠시만 기다려 주세요♥♥♥";
	}
}
