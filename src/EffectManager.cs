/*
 * Plays flipbook texture animations on spawned objects. EffectNode loads a numbered run of
 * textures, swaps its object's main texture as time passes, and hides the object when a
 * non-looping run ends. cEffectManager keeps nodes in a static Hashtable keyed by int.
 * EffectManager.Awake must run first: it creates that table and registers nodes under keys 1 to 6,
 * and its per-frame Update then drives every playing node. Play, LoopPlay and Stop each set the
 * playing flag and the object's active state together.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class EffectNode
{
	/// <summary>
	/// Count of textures in the sequence; valid frame indices run from 0 to m_nMaxFrame - 1.
	/// </summary>
	public int m_nMaxFrame;

	public int m_nFrame;

	/// <summary>
	/// Seconds gathered since the last frame switch; reset to 0 once it passes m_fOffset.
	/// </summary>
	public float m_fFrame;

	/// <summary>
	/// Seconds each frame stays on screen before Update moves to the next.
	/// </summary>
	public float m_fOffset;

	/// <summary>
	/// Length of one full pass, set by Create as m_fOffset times frame count.
	/// </summary>
	public float m_fPlayTime;

	public bool m_bPlay;

	public bool m_bLoop;

	public GameObject m_EffectObj;

	public Texture2D[] m_apTexture;

	/// <summary>
	/// Loads textures named strName plus 1 to nMaxFrame into indices 0 to nMaxFrame-1 through
	/// TMgr.Get; for example "Battle/Effect/Attack1/a" with 14 frames fetches a1 to a14. nMaxFrame
	/// must be at least 1 because index 0 is read at once. Play time then becomes 0.1 * 14 = 1.4
	/// seconds.
	/// </summary>
	public virtual void Create(GameObject @object, float fOffset, int nMaxFrame, string strName)
	{
		this.m_EffectObj = @object;
		this.m_fOffset = fOffset;
		this.m_nMaxFrame = nMaxFrame;
		this.m_apTexture = new Texture2D[this.m_nMaxFrame];
		for (int nIntIndex = 0; nIntIndex < this.m_nMaxFrame; nIntIndex++)
		{
			int nNumber = nIntIndex + 1;
			string strTexName = strName + nNumber;
			this.m_apTexture[nIntIndex] = TMgr.Get(strTexName);
		}
		this.m_EffectObj.gameObject.renderer.material.mainTexture = ((Texture)Boo.Lang.Runtime.RuntimeServices.Coerce(this.m_apTexture[0], typeof(Texture)));
		// The object stays hidden until Play or LoopPlay activates it.
		this.m_EffectObj.gameObject.SetActiveRecursively(false);
		this.m_fPlayTime = fOffset * (float)nMaxFrame;
	}

	public virtual void SetScale(Vector3 vScale)
	{
		this.m_EffectObj.gameObject.transform.localScale = vScale;
	}

	public virtual void SetPos(Vector3 vPos)
	{
		this.m_EffectObj.gameObject.transform.position = vPos;
	}

	public virtual void Play()
	{
		this.m_bPlay = true;
		this.m_EffectObj.gameObject.SetActiveRecursively(true);
	}

	public virtual void Stop()
	{
		this.m_bPlay = false;
		this.m_bLoop = false;
		this.m_EffectObj.gameObject.SetActiveRecursively(false);
	}

	public virtual float GetPlayTime()
	{
		return this.m_fPlayTime;
	}

	public virtual bool IsPlay()
	{
		return this.m_bPlay;
	}

	public virtual void LoopPlay()
	{
		this.m_bPlay = true;
		this.m_bLoop = true;
		this.m_EffectObj.gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// Advances at most one frame per call, and only after the gathered time passes m_fOffset. Past
	/// the last index it wraps to 0. A looping node keeps going; any other node stops, hides its
	/// object and resets to the first texture.
	/// </summary>
	public virtual void Update()
	{
		if (!this.m_bPlay)
		{
			return;
		}
		this.m_fFrame += Time.deltaTime;
		if (!(this.m_fFrame <= this.m_fOffset))
		{
			// Zeroing rather than subtracting m_fOffset drops leftover time, so a long frame still
			// moves the animation by a single step.
			this.m_fFrame = 0.0f;
			this.m_nFrame++;
			// With 14 frames, reaching index 14 triggers the wrap back to 0.
			if (this.m_nFrame > this.m_nMaxFrame - 1)
			{
				if (!this.m_bLoop)
				{
					this.m_bPlay = false;
					this.m_EffectObj.gameObject.SetActiveRecursively(false);
					this.m_EffectObj.gameObject.renderer.material.mainTexture = ((Texture)Boo.Lang.Runtime.RuntimeServices.Coerce(this.m_apTexture[0], typeof(Texture)));
				}
				this.m_nFrame = 0;
			}
			this.m_EffectObj.gameObject.renderer.material.mainTexture = ((Texture)Boo.Lang.Runtime.RuntimeServices.Coerce(this.m_apTexture[this.m_nFrame], typeof(Texture)));
		}
	}

	public EffectNode()
	{
	}
}

[System.Serializable]
public static class cEffectManager
{
	/// <summary>
	/// Stays null until Create runs; GetNode and Add dereference it, so they need Create first,
	/// while Update checks for null.
	/// </summary>
	public static Hashtable EffectTable;

	public static void Create()
	{
		cEffectManager.EffectTable = new Hashtable();
	}

	/// <summary>
	/// Returns null when no node is registered under nIndex.
	/// </summary>
	public static EffectNode GetNode(int nIndex)
	{
		if (cEffectManager.EffectTable.ContainsKey(nIndex))
		{
			object obj = cEffectManager.EffectTable[nIndex];
			EffectNode Node = obj is EffectNode ? (EffectNode)obj : (EffectNode)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(EffectNode));
			return (Node != null ? Node : null);
		}
		return null;
	}

	public static void Add(int nIndex, EffectNode Node)
	{
		// Hashtable.Add throws on a key that is already present, so each index can be registered
		// once.
		cEffectManager.EffectTable.Add(nIndex, Node);
	}

	/// <summary>
	/// Walks keys 1 through Count, so nodes must sit under consecutive keys starting at 1 to be
	/// updated. A missing key reads as null from the Hashtable and is skipped, as are nodes that
	/// are not playing.
	/// </summary>
	public static void Update()
	{
		if (cEffectManager.EffectTable == null)
		{
			return;
		}
		int count = cEffectManager.EffectTable.Count;
		for (int nIndex = 1; nIndex < count + 1; nIndex++)
		{
			object obj = cEffectManager.EffectTable[nIndex];
			EffectNode Node = ((obj != null) ? ((obj is EffectNode) ? ((EffectNode)obj) : ((EffectNode)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(EffectNode)))) : null);
			if (Node != null && Node.IsPlay())
			{
				Node.Update();
			}
		}
	}
}

[System.Serializable]
public class EffectManager : MonoBehaviour
{
	public GameObject Effect;

	/// <summary>
	/// Each of the six Effect clones gets its own node. Nodes 1–4 use per-frame times of 0.1 or
	/// 0.06 seconds and are registered stopped. Nodes 5 and 6 share the quest texture sequence at
	/// 0.26 seconds per frame, but only node 5 starts looping here.
	/// </summary>
	public virtual void Awake()
	{
		cEffectManager.Create();
		GameObject objAttack1 = (GameObject)Instantiate(Effect);
		GameObject objAttack2 = (GameObject)Instantiate(Effect);
		GameObject objAttack3 = (GameObject)Instantiate(Effect);
		GameObject objAttack4 = (GameObject)Instantiate(Effect);
		GameObject objQuest1 = (GameObject)Instantiate(Effect);
		GameObject objQuest2 = (GameObject)Instantiate(Effect);

		EffectNode Node1 = new EffectNode();
		Node1.Create(objAttack1, 0.1f, 14, "Battle/Effect/Attack1/a");
		Node1.SetScale(new Vector3(10f, 0f, 10f));
		cEffectManager.Add(1, Node1);

		EffectNode Node2 = new EffectNode();
		Node2.Create(objAttack2, 0.1f, 12, "Battle/Effect/Attack2/ice_");
		Node2.SetScale(new Vector3(10f, 0f, 10f));
		cEffectManager.Add(2, Node2);

		EffectNode Node3 = new EffectNode();
		Node3.Create(objAttack3, 0.1f, 8, "Battle/Effect/Attack3/mouse_");
		Node3.SetScale(new Vector3(10f, 0f, 10f));
		cEffectManager.Add(3, Node3);

		EffectNode Node4 = new EffectNode();
		Node4.Create(objAttack4, 0.06f, 8, "Battle/Effect/Attack4/hand_");
		Node4.SetScale(new Vector3(10f, 0f, 10f));
		cEffectManager.Add(4, Node4);

		EffectNode Node5 = new EffectNode();
		Node5.Create(objQuest1, 0.26f, 2, "Quest/qu_ip");
		cEffectManager.Add(5, Node5);
		Node5.LoopPlay();
		Node5.SetScale(new Vector3(5f, 5f, 5f));
		Node5.SetPos(new Vector3(-14.18971f, 79.8f, -494.6649f));

		EffectNode Node6 = new EffectNode();
		Node6.Create(objQuest2, 0.26f, 2, "Quest/qu_ip");
		cEffectManager.Add(6, Node6);
		Node6.SetScale(new Vector3(5f, 5f, 5f));
		Node6.SetPos(new Vector3(14.61952f, 80f, -495.8611f));
	}

	/// <summary>
	/// Forwards the per-frame tick to every registered node that is playing.
	/// </summary>
	public virtual void Update()
	{
		cEffectManager.Update();
	}

	public virtual void Main()
	{
	}

	public EffectManager()
	{
	}
}
