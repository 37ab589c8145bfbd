/*
 * Unity component that hooks the quest manager to the park-load and quest-update events and calls
 * scQuestMgr.Update every frame.
 */
using UnityEngine;

[System.Serializable]
public class QuestManager : MonoBehaviour {

	public virtual void Awake () {
	}
	
	public virtual void Start () {
		sGameEvent.onParkLoad.add		( scQuestMgr.FindUserQuest );
		sGameEvent.onGameLogicQuestUpdate.add( scQuestMgr.CheckQuest );
	}
	
	
	public virtual void Update ()
	{
		scQuestMgr.Update();
	}
	
	public virtual void Main () {
	}
}
