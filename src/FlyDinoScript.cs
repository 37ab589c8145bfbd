/*
 * Hooks each FlyDino raised by scFlyManager.eDino to a new prefab instance and to table data found
 * by its nIndex, and runs scFlyManager's per-frame update from this component.
 */
using UnityEngine;

[System.Serializable]
public class FlyDinoScript : MonoBehaviour
{
    public GameObject FlyDinoPrefab;

    // Use this for initialization
    public void Start () {

        scFlyManager.eDino.add((System.Action<FlyDino>)funcAdd);
        sGameEvent.onParkLoad.add((System.Action)scFlyManager.SetFlyDino);   
    }



    public void funcAdd(FlyDino pData){
        pData.Create(Instantiate(FlyDinoPrefab, new Vector3(0,0.2f,0), Quaternion.identity) as GameObject);
        pData.DinoObj = scGameModel.GetArrangeObjByTableIndex(pData.nIndex);
        pData.DinoObjInfo = scDataTable.GetArrangeObjectInfo(pData.nIndex);
        
        
        // The integer Random.Range leaves out its upper bound, so this gives a whole number from 5
        // to 9.
        pData.fLoopTime = 3+Random.Range(2,7);
        
        
        scFlyManager.aDinoArray.Add(pData);
    }

    public void Update () {
        scFlyManager.Update();
    }
}
