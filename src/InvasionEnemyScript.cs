/*
 * Spawns the UFO enemy and its warning banner, then drives the shared enemy state each frame.
 * Start subscribes funcCreate to the enemy manager's event and subscribes the manager's Create to
 * park load, so a park load runs funcCreate once, guarded by bCreate. funcCreate creates both
 * objects hidden and schedules the first appearance. Update waits for that time and then hands
 * each frame to scEnemyManager.Update.
 */
using System;
using UnityEngine;

[Serializable]
public class InvasionEnemyScript : MonoBehaviour
{
	public GameObject EnemyPrefab;
	public GameObject WarningPrefab;
	public virtual void Start()
	{
		scEnemyManager.eEvent.add(new CallableAction(this.funcCreate));
		sGameEvent.onParkLoad.add(new CallableAction(scEnemyManager.Create));
	}
	public virtual void funcCreate()
	{
		scEnemyManager.bVisible = true;
		int x = 0;
		int y = 0;
		// Picks one of eight screen points lying 10% beyond the view's edges or corners; for
		// example, rand 2 on a 1000x600 screen gives (1100, -60).
		int rand = UnityEngine.Random.Range(0, 8);
		if (rand == 0)
		{
			x = 0 - Screen.width / 10;
			y = 0 - Screen.height / 10;
		}
		else if (rand == 1)
		{
			x = Screen.width / 4;
			y = 0 - Screen.height / 10;
		}
		else if (rand == 2)
		{
			x = Screen.width + Screen.width / 10;
			y = 0 - Screen.height / 10;
		}
		else if (rand == 3)
		{
			x = 0 - Screen.width / 10;
			y = Screen.height / 4;
		}
		else if (rand == 4)
		{
			x = Screen.width + Screen.width / 10;
			y = Screen.height / 4;
		}
		else if (rand == 5)
		{
			x = 0 - Screen.width / 10;
			y = Screen.height + Screen.height / 10;
		}
		else if (rand == 6)
		{
			x = Screen.width / 4;
			y = Screen.height + Screen.height / 10;
		}
		else if (rand == 7)
		{
			x = Screen.width + Screen.width / 10;
			y = Screen.height + Screen.height / 10;
		}
		Vector3 screenPos = new Vector3(x, y, 0);
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		float fRayX = ray.origin.x;
		// The ray origin's x and doubled z are rotated by -45 degrees and divided by 1.414214. For
		// example, x 1 and z 0.5 give fRayX 1 and fRayZ 1, which yield ax 1 and dy 0.
		float fRayZ = ray.origin.z * 2.0f;
		float angle = -45 * Mathf.Deg2Rad;
		float ax = (fRayX * Mathf.Cos(angle) - fRayZ * Mathf.Sin(angle)) / 1.414214f;
		float dy = (fRayX * Mathf.Sin(angle) + fRayZ * Mathf.Cos(angle)) / 1.414214f;
		scEnemyManager.gUfoObj = (GameObject)Instantiate(EnemyPrefab, new Vector3(0, 0.2f, 0), Quaternion.identity);
		// y = -89 is the same height GetRandPos gives the flight targets.
		scEnemyManager.gUfoObj.transform.localPosition = new Vector3(ax, -89, dy);
		// Picks a delay of 10000 to 19000 in steps of 1000, in the units of sGameDB.GetTime; the
		// int overload of Range excludes 20.
		int t = UnityEngine.Random.Range(10, 20) * 1000;
        // When no stored reset time exists (below 1) or it has already passed, the delay counts
        // from now; otherwise it extends the stored time.
        if (sGameDB.GetUFOResetTime() < 1 || sGameDB.GetUFOResetTime() <= sGameDB.GetTime())
        {
            scEnemyManager.lResetTime = sGameDB.GetTime() + t;
        }
        else
        {
            scEnemyManager.lResetTime = sGameDB.GetUFOResetTime() + t;
        }
		scEnemyManager.gWarningObj = (GameObject)Instantiate(WarningPrefab);
		(scEnemyManager.gWarningObj.transform.FindChild("text").GetComponent("SpriteText") as SpriteText).text = scMultiLanguage.GetV("ufo");
		// Both objects start inactive; AppearUFO reactivates them.
		scEnemyManager.gWarningObj.gameObject.SetActiveRecursively(false);
		scEnemyManager.gUfoObj.gameObject.SetActiveRecursively(false);
	}
	public virtual void Update()
	{
		// Nothing runs until Create has fired funcCreate, because before that the UFO objects do
		// not exist.
		if (!scEnemyManager.bCreate)
			return;
		if (!scEnemyManager.IsVisible() || !sGameDB.CheckVandMy() || sGameDB.Level < 5)
			return;
		// Appearance can start only from idle state 0, so the timer is ignored while a UFO is
		// active.
		if (sGameDB.GetTime() >= scEnemyManager.lResetTime && scEnemyManager.GetState() == 0)
		{
			scEnemyManager.AppearUFO();
		}
		scEnemyManager.Update();
	}
	public void Main() { }

	/// <summary>
	/// Wraps a parameterless Action as a Boo ICallable so it can be added to the multicasters; any
	/// arguments are ignored and null is returned.
	/// </summary>
	private sealed class CallableAction : Boo.Lang.ICallable
	{
		private readonly Action action;
		public CallableAction(Action action)
		{
			this.action = action;
		}
		public object Call(object[] args)
		{
			action();
			return null;
		}
	}
}
