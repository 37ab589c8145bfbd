/*
 * Serializable per-NPC data: animation and skill textures, timers and play counts, scene object
 * and renderer references, and action, destination and direction values.
 */
using UnityEngine;

[System.Serializable]
public class NpcUse
{
	public		int			iArrangeInfoIndex;

	public		Texture2D[]	tAni_ud_Textures;
	public		Texture2D[]	tAni_skill_Textures;

	public		float		faccSkillGenTime;
	public		int			iCurrentSkillPlayCount;

	public		GameObject	gNpcObject;
	public		Renderer	rForAniNpcRender;

	public		int			iCurrentAniIndex;
	public		float		fAccAniTime;
	public		bool		bAniPMMode;

	public		int			iNpcAction;
	public		int			iNpcMoveDestination;
	public		Vector2		vDir;

	public NpcUse()
	{
		// Starts at -1 instead of the int default of 0.
		iArrangeInfoIndex		= -1;
		bAniPMMode				= true;

		vDir					= new Vector2(0, 0);
	}
}
