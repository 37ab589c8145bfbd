/*
 * Serializable state records for dino cards and hybrid cards, tracking indexes, texture-loading
 * and creation status, rank or hybrid check, and a list item.
 */
using UnityEngine;

[System.Serializable]
public class DinoCardData
{
	public int iObjindex;
	public bool bTextureLoading;
	public bool bCardCreate;
	public int iRank;
	public UIListItemContainer item;

	public DinoCardData()
	{
		// Starts at -1, which is never a valid array index.
		iObjindex = -1;
		bTextureLoading = false;
		bCardCreate = false;
		iRank = 0;
		item = null;
	}
};

[System.Serializable]
public class DinoHybridCardData
{
	public int iCardIndex;
	public int iTextureLoading;
	public int iCardCreate;
	public int iDinoIndex;
	public UIListItemContainer item;
	public bool bCheckHybrid;



	public DinoHybridCardData()
	{
		iTextureLoading = 0;
		// Starts at 1, while DinoCardData's creation flag starts false.
		iCardCreate = 1;
		item = null;
		bCheckHybrid = true;
	}
};
