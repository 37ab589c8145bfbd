/*
 * Pools up to 128 sprite effects and 128 floating text labels in static arrays, fills free slots
 * with prefab instances and animates them each frame. Start must run scEffectSystem.init to fill
 * both pools before Add or AddText is used. Add reads a cEffectData template from aved by index
 * for its textures, size, frame time, velocity and lifetime rules, while AddText writes text onto
 * a prefab's RewardText child. Update advances timers, moves objects across the X–Z plane, flips
 * frames and frees expired slots through Del and TextDel, which destroy the spawned objects.
 */
using UnityEngine;
using System;

[Serializable]
public class cEffectData
{
	/// <summary>
	/// Frame textures in play order; Add shows vT[0], so the array needs at least one entry.
	/// </summary>
	public Texture2D[] vT;

	/// <summary>
	/// Units per second; x moves along world X and y along Z.
	/// </summary>
	public Vector2 vVelocity;

	public float fSize;

	/// <summary>
	/// Seconds each frame stays on screen before Update advances it.
	/// </summary>
	public float fAni;

	/// <summary>
	/// 0 removes the instance after its last frame; 1 loops the frames and lets fLifeTime decide
	/// removal.
	/// </summary>
	public int iLifeSystem;

	/// <summary>
	/// Total seconds before removal under iLifeSystem 1; -1 means no time limit.
	/// </summary>
	public float fLifeTime;

	public cEffectData()
	{
		this.vVelocity = new Vector2(0f, 0f);
		this.fSize = 1f;
		this.fAni = 1.1f;
	}
}

[System.Serializable]
public class cEffectInstance
{
	public bool bLive;

	public int iDataId;

	/// <summary>
	/// Index into the template's vT of the frame being shown.
	/// </summary>
	public int iCAni;

	/// <summary>
	/// Total age in seconds, checked against the template's fLifeTime.
	/// </summary>
	public float fAllAccTime;

	/// <summary>
	/// Seconds since the last frame switch; reset to 0 at each switch.
	/// </summary>
	public float fAccTime;

	public GameObject vObj;

	public Renderer vR;

	public cEffectInstance()
	{
		this.iDataId = -1;
	}
}

[System.Serializable]
public class cTextEffectInstance
{
	public bool bLive;

	public float fAccTime;

	/// <summary>
	/// Seconds before Update deletes the label; -1 keeps it until TextDel is called.
	/// </summary>
	public float fLifeTime;

	public Vector2 vVelocity;

	public GameObject TextObj;

	public Renderer TextRender;

	/// <summary>
	/// When true, scale is fSize times EffectSystem.g_fzr, recomputed every Update.
	/// </summary>
	public bool bZumRateUse;

	public float fSize;

	public cTextEffectInstance()
	{
		this.vVelocity = new Vector2(0f, 0f);
		this.bZumRateUse = true;
		this.fSize = 0.75f;
	}

	/// <summary>
	/// Resets fields to constructor defaults; TextRender is left alone because AddText overwrites
	/// it straight after.
	/// </summary>
	public virtual void clear()
	{
		this.bLive = false;
		this.fAccTime = 0f;
		this.fLifeTime = 0f;
		this.vVelocity = new Vector2(0f, 0f);
		this.TextObj = null;
		this.bZumRateUse = true;
		this.fSize = 0.75f;
	}
}

[System.Serializable]
public static class scEffectSystem
{
	public const int iMaxInstanceNum = 128;

	/// <summary>
	/// Effect slot pool; a slot's index is the id that Add returns and Del takes.
	/// </summary>
	public static UnityScript.Lang.Array avei;

	/// <summary>
	/// Text slot pool indexed the same way for AddText and TextDel.
	/// </summary>
	public static UnityScript.Lang.Array avtei;

	public static void init()
	{
		scEffectSystem.avei = new UnityScript.Lang.Array();
		scEffectSystem.avtei = new UnityScript.Lang.Array();
		for (int nIntIndex = 0; nIntIndex < scEffectSystem.iMaxInstanceNum; nIntIndex++)
		{
			cEffectInstance ci = new cEffectInstance();
			scEffectSystem.avei.push(ci);
			cTextEffectInstance cti = new cTextEffectInstance();
			scEffectSystem.avtei.push(cti);
		}
	}
}

[System.Serializable]
public class EffectSystem : MonoBehaviour
{
    public GameObject prefab_Effect_Model;

    public GameObject Prefab_Effect_Text;

    public cEffectData[] aved;

    public readonly int iMaxInstanceNum = 128;

    /// <summary>
    /// Multiplier for text labels that opt in; for example fSize 0.75 with g_fzr 2 gives scale 1.5.
    /// A new value from SetZumRate reaches live labels on the next Update.
    /// </summary>
    public float g_fzr = 1.0f;

    public virtual void SetZumRate(float vfzr)
    {
        g_fzr = vfzr;
    }
    public virtual void Start()
    {
        scEffectSystem.init();
    }
    /// <summary>
    /// Takes the first slot whose bLive is false and returns its index, or 0 when every slot is
    /// live.
    /// </summary>
    public virtual int AddText(Vector3 EffectPos, Vector2 Vel, string strText, float fLifeTime, bool bZumRate)
    {
        bool bExist = false;
        int i;
        int id = -1;
        i = 0;
        while (i < scEffectSystem.avtei.length)
        {
            object oSlot = scEffectSystem.avtei[i];
            cTextEffectInstance cti = oSlot is cTextEffectInstance ? (cTextEffectInstance)oSlot : (cTextEffectInstance)Boo.Lang.Runtime.RuntimeServices.Coerce(oSlot, typeof(cTextEffectInstance));
            if (!cti.bLive)
            {
                bExist = true;
                id = i;
                break;
            }
            i++;
        }
        if (!(bExist))
        {
            return 0;
        }
        object obj = scEffectSystem.avtei[id];
        cTextEffectInstance ti = obj is cTextEffectInstance ? (cTextEffectInstance)obj : (cTextEffectInstance)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(cTextEffectInstance));
        ti.clear();

        ti.bLive = true;
        ti.vVelocity = Vel;
        ti.fLifeTime = fLifeTime;
        ti.TextObj = (GameObject)GameObject.Instantiate(Prefab_Effect_Text, EffectPos, Quaternion.identity);
        // The text prefab must have a child named RewardText that carries a renderer and a
        // SpriteText component.
        ti.TextRender = ti.TextObj.transform.FindChild("RewardText").renderer;
        ti.bZumRateUse = bZumRate;

        GameObject go02 = ti.TextObj.transform.FindChild("RewardText").gameObject;
        SpriteText SpriteText_02 = (SpriteText)go02.GetComponent("SpriteText");
        SpriteText_02.Text = strText;

        if (ti.bZumRateUse == true)
        {
            float fscale = ti.fSize * g_fzr;
            ti.TextObj.transform.localScale = new Vector3(fscale, fscale, fscale);
        }
        else
        {
            float fscale = ti.fSize;
            ti.TextObj.transform.localScale = new Vector3(fscale, fscale, fscale);
        }

        return id;
    }
    /// <summary>
    /// Takes the first free slot by the same scan as AddText. idataid must be a valid index into
    /// aved. The object gets uniform scale from the template's fSize and shows its first frame.
    /// </summary>
    public virtual int Add(int idataid, Vector3 vec3pos)
    {
        bool bExist = false;
        int i;
        int id = -1;

        for (i = 0; i < scEffectSystem.avei.length; i++)
        {
            object oSlot = scEffectSystem.avei[i];
            cEffectInstance ci = oSlot is cEffectInstance ? (cEffectInstance)oSlot : (cEffectInstance)Boo.Lang.Runtime.RuntimeServices.Coerce(oSlot, typeof(cEffectInstance));
            if (!(ci.bLive))
            {
                bExist = true;
                id = i;
                break;
            }
        }

        if (!(bExist))
        {
            return 0;
        }

        object obj = scEffectSystem.avei[id];
        cEffectInstance c = obj is cEffectInstance ? (cEffectInstance)obj : (cEffectInstance)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(cEffectInstance));

        c.bLive = true;
        c.fAllAccTime = 0;
        c.fAccTime = 0;
        c.iDataId = idataid;
        c.iCAni = 0;

        c.vObj = (GameObject)GameObject.Instantiate(prefab_Effect_Model, new Vector3(0, 0, 0), Quaternion.identity);
        c.vObj.transform.position = vec3pos;
        c.vObj.transform.localScale = new Vector3(aved[c.iDataId].fSize, aved[c.iDataId].fSize, aved[c.iDataId].fSize);
        // The effect prefab must have a child named view whose renderer receives the frame
        // textures.
        c.vR = c.vObj.transform.FindChild("view").renderer;
        c.vR.material.mainTexture = aved[c.iDataId].vT[0];

        return id;
    }
    /// <summary>
    /// Frees the slot and destroys its object so Add can reuse the index.
    /// </summary>
    public virtual void Del(int id)
    {
        object obj = scEffectSystem.avei[id];
        cEffectInstance ci = obj is cEffectInstance ? (cEffectInstance)obj : (cEffectInstance)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(cEffectInstance));
        ci.bLive = false;
        GameObject.Destroy(ci.vObj);
    }
    public virtual void TextDel(int id)
    {
        object obj = scEffectSystem.avtei[id];
        cTextEffectInstance cti = obj is cTextEffectInstance ? (cTextEffectInstance)obj : (cTextEffectInstance)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(cTextEffectInstance));
        cti.bLive = false;
        cti.TextRender = null;
        GameObject.Destroy(cti.TextObj);
    }
    /// <summary>
    /// Text labels are handled first, then effects. In both loops an expired slot is deleted and
    /// skipped with continue, so its destroyed object is not touched again.
    /// </summary>
    public virtual void Update()
    {
        float ftime = Time.deltaTime;

        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(scEffectSystem.avtei, null))
        {
            return;
        }

        for (int tid = 0; tid < scEffectSystem.avtei.length; tid++)
        {
            object obj = scEffectSystem.avtei[tid];
            cTextEffectInstance cti = obj is cTextEffectInstance ? (cTextEffectInstance)obj : (cTextEffectInstance)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(cTextEffectInstance));
            if ((cti != null) && (cti.bLive))
            {
                cti.fAccTime += ftime;
                // Lifetime is checked before moving, so a label with fLifeTime 1.5 is removed on
                // the first tick after 1.5 seconds without a final move.
                if (-1.0f != cti.fLifeTime && cti.fAccTime > cti.fLifeTime)
                {
                    TextDel(tid);
                    continue;
                }
                Vector3 vTextPos = cti.TextObj.transform.localPosition;
                vTextPos.x = vTextPos.x + (cti.vVelocity.x * ftime);
                vTextPos.z = vTextPos.z + (cti.vVelocity.y * ftime);
                cti.TextObj.transform.localPosition = vTextPos;

                if (cti.bZumRateUse == true)
                {
                    float fscale = cti.fSize * g_fzr;
                    cti.TextObj.transform.localScale = new Vector3(fscale, fscale, fscale);
                }
            }
        }

        for (int id = 0; id < scEffectSystem.avei.length; id++)
        {
            object obj = scEffectSystem.avei[id];
            cEffectInstance ci = obj is cEffectInstance ? (cEffectInstance)obj : (cEffectInstance)Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(cEffectInstance));
            if ((ci != null) && (ci.bLive))
            {
                ci.fAllAccTime += ftime;
                ci.fAccTime += ftime;
                cEffectData d = aved[ci.iDataId];

                // The time limit applies only under iLifeSystem 1; under 0 the frame count ends
                // the instance.
                if (-1.0f != d.fLifeTime && 1 == d.iLifeSystem && ci.fAllAccTime > d.fLifeTime)
                {
                    Del(id);
                    continue;
                }

                // With fAni 1.1 and three textures, frames switch at about 1.1 s and 2.2 s. At
                // about 3.3 s the index reaches 3, so system 0 deletes the instance and system 1
                // wraps it to 0.
                if (ci.fAccTime > d.fAni)
                {
                    ci.fAccTime = 0;
                    ci.iCAni = (ci.iCAni + 1);

                    if (d.vT.Length <= ci.iCAni)
                    {
                        if (d.iLifeSystem == 0)
                        {
                            Del(id);
                            continue;
                        }
                        else
                        {
                            if (1 == d.iLifeSystem)
                            {
                                ci.iCAni = 0;
                            }
                        }
                    }

                }

                // Moves the object on X and Z only, scaled by elapsed time so speed does not
                // depend on frame rate.
                Vector3 vPos = ci.vObj.transform.localPosition;
                vPos.x = vPos.x + (d.vVelocity.x * ftime);
                vPos.z = vPos.z + (d.vVelocity.y * ftime);
                ci.vObj.transform.localPosition = vPos;


                ci.vR.material.mainTexture = d.vT[ci.iCAni];

            }
        }
    }
    public virtual void Main()
    {
    }
}
