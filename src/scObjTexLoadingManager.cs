/*
 * Forwards object and card texture-load requests by object id to the MainObjectScript on the
 * scene's "MainObject", which is looked up once when the class is first used.
 */
using System;
using UnityEngine;

[Serializable]
public static class scObjTexLoadingManager
{
    public static MainObjectScript vMainObjScript = (MainObjectScript)GameObject.Find( "MainObject" ).GetComponent("MainObjectScript");
    
    public static void ReserveLoad(int iObjectID)
    {
        vMainObjScript._ArrangeObjectInfoTextureLoad(iObjectID);
    }
    public static void ReserveLoadCard(int iObjectID)
    {
        vMainObjScript._ArrangeObjectInfoCardTextureLoad(iObjectID);    
    }

}
