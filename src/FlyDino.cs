/*
 * Animates a placed dino taking off, circling its spot and landing again, as a per-call state
 * machine on nState (0 idle, 2 takeoff, 3 pick a target, 4 fly, 5 land). It moves the "flydino"
 * child of gFlyObject in the x/z plane, with Vector2.y holding z. scFlyManager.Update drives every
 * visible entry: it starts one after fLoopTime seconds, steps its state, and every 0.06 s calls
 * Change to flip sprite frames. Land returns the entry to state 0 with a new wait, so the cycle
 * repeats. DBFile points the ObjectStream's stream s at a FileStream it opens.
 */
using UnityEngine;

[System.Serializable]
public class FlyDino
{
    /// <summary>
    /// Create must run before Start or Change, since both look up the "flydino" child of this
    /// object on every call.
    /// </summary>
    public virtual void Create(GameObject Obj) {gFlyObject = Obj;}
    /// <summary>
    /// Clears motion and visibility and hides the sprite. fLoopTime is kept, so the next wait uses
    /// the last value chosen by Land.
    /// </summary>
    public virtual void Init() {
        nState = 0;
        nFrame = 0;
        fTime = 0;
        fTexTime = 0;
         bStart = false;
         bVisible = false;
         bDir = false;
       
        // The null check lets Init run before Create, when there is no object yet to hide.
        if(gFlyObject)gFlyObject.transform.FindChild("flydino").gameObject.SetActiveRecursively(false);
        
    }
    public virtual void SetVisible(bool b) {bVisible = b;}
    public virtual bool IsVisible() {return bVisible;}
    public virtual bool IsStart() {return bStart;}
    /// <summary>
    /// Reads the dino's placed object and table row by nIndex. It lifts the sprite 2 above and 1
    /// along z from the dino's position, and sets takeoff 1.5 further along z and landing at the
    /// lifted spot. It shows the sprite and jumps straight to state 2.
    /// </summary>
    public virtual void Start()
    {
        DinoObj = scGameModel.GetArrangeObjByTableIndex(nIndex);
        DinoObjInfo = scDataTable.GetArrangeObjectInfo(nIndex);
        DinoObj.ViewObject.transform.FindChild("dinoview").localScale = new Vector3(4.0f, 4.0f, 1);       
        // Texture 1 stays on the ground object during the flight, and Land puts texture 0 back.
        DinoObj.ViewObjectRender.material.mainTexture = DinoObjInfo.tTextures[1];
        nState =2;

       gFlyObject.transform.FindChild("flydino").renderer.material.mainTexture = DinoObjInfo.tTextures[2];
       
       cNode Node = scGameModel.GetNode(DinoObj.iArrangeNodeIndex);
       Vector3 vecS = new Vector3(4.0f, 4.0f, 1);

       // The dino's world position is written as the child's local position.
       gFlyObject.transform.FindChild("flydino").transform.localPosition = DinoObj.ViewObject.transform.position;
       gFlyObject.transform.FindChild("flydino").transform.localScale = vecS;   
       Vector3 vecX = gFlyObject.transform.FindChild("flydino").transform.localPosition;
       vecX.x += 0.0000002373232f;
       gFlyObject.transform.FindChild("flydino").transform.localPosition = vecX;
       Vector3 vecY = gFlyObject.transform.FindChild("flydino").transform.localPosition;
       vecY.y += 2.0f;
       gFlyObject.transform.FindChild("flydino").transform.localPosition = vecY;
       Vector3 vecZ = gFlyObject.transform.FindChild("flydino").transform.localPosition;
       vecZ.z += 1.0f;
       gFlyObject.transform.FindChild("flydino").transform.localPosition = vecZ;
       vTakeoff.x = gFlyObject.transform.FindChild("flydino").transform.localPosition.x;
       vTakeoff.y = gFlyObject.transform.FindChild("flydino").transform.localPosition.z+1.5f;
       
       vLand.x = gFlyObject.transform.FindChild("flydino").transform.localPosition.x;
       vLand.y = gFlyObject.transform.FindChild("flydino").transform.localPosition.z;   
        
        gFlyObject.transform.FindChild("flydino").gameObject.SetActiveRecursively(true);
        if(DinoObj.bRot)nDir = 1;
        else nDir = 3;
        bDir = true;
        bStart = true;
        // vOldPos is the centre that every target chosen by RandPos is placed around.
        vOldPos = DinoObj.ViewObject.transform.localPosition;
        
        // The int overload returns 0 or 1, so this is an even coin flip for which way RandPos
        // steps nOld.
        int b = Random.Range(0, 2);
        if(b != 0)
            bRotate = true;
        else
            bRotate = false;
    }
    
    public virtual int GetState(){return nState;}
    public virtual void SetState(int n){nState = n;}
    public virtual void End(){nState = 0;}
    //--------------- 여기가 빈도 움직임
    public virtual void Update(float fTime)
    {
        switch(nState)
        {
        case 0 :
            break;
        case 1 :Start();
            break;
            
        case 2 :Takeoff();
            break;
        case 3 :FindTarget();
            break;
        case 4 :Fly();
            break;
        case 5:Land();
            break;
            
        }
        
    }
    
    /// <summary>
    /// Moves fSpeed (0.02) units toward vTakeoff on each call, not scaled by time. Once it is
    /// within 0.1, the state becomes 3.
    /// </summary>
    public virtual void Takeoff()
    {
        Vector2 vec;
        float fDis;
        Vector2 vLookVec;
        
        float fx = gFlyObject.transform.FindChild("flydino").transform.localPosition.x;
        vec = new Vector2(fx, gFlyObject.transform.FindChild("flydino").transform.localPosition.z);
                    
        fDis = Vector2.Distance(vec, vTakeoff);
        vLookVec = vTakeoff-vec;
        vLookVec.Normalize();
        
        if(fDis > 0.1f) {
            
            // x 좌표 계산
            float fx2 = gFlyObject.transform.FindChild("flydino").transform.localPosition.x +vLookVec.x*fSpeed;
            Vector3 vec2 = gFlyObject.transform.FindChild("flydino").transform.localPosition;
            vec2.x = fx2;
            gFlyObject.transform.FindChild("flydino").transform.localPosition= vec2;
            
            // z 좌표 계산
            float fz2 = gFlyObject.transform.FindChild("flydino").transform.localPosition.z +vLookVec.y*fSpeed;
            Vector3 vec2z = gFlyObject.transform.FindChild("flydino").transform.localPosition;
            vec2z.z = fz2;
            gFlyObject.transform.FindChild("flydino").transform.localPosition= vec2z;
        }
        else { 
            nState = 3;   
        }
    }
    
    /// <summary>
    /// Runs for one call only. It sets state 4, counts one more leg in nFlyFrame, and picks a new
    /// vFly.
    /// </summary>
    public virtual void FindTarget()
    {
        Vector2 vec;
        Vector2 vLookVec;
        
        nState = 4;
        
        nFlyFrame++;
        // nDir  : 0 : 우하(예정), 1: 좌하(현재), 2: 좌상(현재), 3: 우상(예정)
        
        RandPos();
        
         vec = new Vector2(gFlyObject.transform.FindChild("flydino").transform.localPosition.x,gFlyObject.transform.FindChild("flydino").transform.localPosition.z);
        vLookVec = vFly-vec;
        vLookVec.Normalize();
        
        // A normalized vector's parts are always within [-1,1], so these tests come down to signs.
        // (+,+) gives 0, (-,-) gives 1, (-,+) gives 2 and (+,-) gives 3. A zero x with a negative
        // y matches no branch and falls to 0.
        if(vLookVec.x <=1 && vLookVec.x >=0 && vLookVec.y <=1 && vLookVec.y >=0)
        {
            nDir = 0;        
        }
        else if(vLookVec.x <0 && vLookVec.x >=-1 && vLookVec.y<0 && vLookVec.y>=-1)
        {
            nDir = 1;        
        }
        else if(vLookVec.x <0 && vLookVec.x >=-1  && vLookVec.y<=1 && vLookVec.y>0)
        {
            nDir = 2;        
        }
        else if(vLookVec.x <=1 && vLookVec.x >0 && vLookVec.y<0 && vLookVec.y>=-1)
        {
            nDir = 3;        
        }
        else
        {
            nDir = 0;
        }
        // Directions 1 and 3 use the front frames in Change, and 0 and 2 use the back frames.
        if(nDir == 1 || nDir == 3)
            bDir = true;
        else
            bDir = false;
        
    }
    
    /// <summary>
    /// Sets vFly 9 to 13 units from vOldPos; the int Random.Range excludes 14. The first call picks
    /// a random quadrant, and later calls step to the next quadrant, wrapping within 0..3 in the
    /// bRotate direction.
    /// </summary>
    public virtual void RandPos()
    {
        Vector2 vPro = new Vector2(0,0);
        float dis = Random.Range(9,14);
        
        if(nOld <0)
            nOld = Random.Range(0,4);
        else
        {
            if(bRotate)nOld++;
            else nOld--;
            
            if(nOld < 0)
                nOld = 3;
            else if(nOld>3)
                nOld = 0;
        }
        
        // 4 방향을 랜덤으로 잡아준다.
        switch(nOld)
        {    
            // Each case picks components in [0,1] and negates them for its quadrant: 0 (+,+), 1
            // (+,-), 2 (-,+), 3 (-,-).
            case 0://우상
                vPro.x = Random.Range(0,1.0f);
                vPro.y = Random.Range(0,1.0f);
                break;
            case 1://우하
                vPro.x = Random.Range(0,1.0f);
                vPro.y = Random.Range(0,1.0f);
                vPro.y *= -1;
                break;
            case 2://좌상
                vPro.x = Random.Range(0,1.0f);
                vPro.y = Random.Range(0,1.0f);
                vPro.x *= -1;

                break;
            case 3://좌하
                vPro.x = Random.Range(0,1.0f);
                vPro.y = Random.Range(0,1.0f);
                vPro.x *= -1;
                vPro.y *= -1;
                break;
        }
        
        // For example, nOld 1 with (0.6,-0.8) and dis 10 places the target at vOldPos + (6,-8). If
        // both parts are 0, Normalize leaves zero and the target is vOldPos itself.
        vPro.Normalize();
        vPro *= dis;
        vFly = new Vector2(vOldPos.x + vPro.x, vOldPos.z + vPro.y);
    }
    /// <summary>
    /// Steps toward vFly like Takeoff. On arrival it flips the front/back side. nFlyFrame is 1 to 4
    /// when it reaches here, so four legs are flown before state 5.
    /// </summary>
    public virtual void Fly()
    {
        Vector2 vec;
        Vector2 vec2;
        Vector2 vLookVec;
        float fDis;
 
         float fx = gFlyObject.transform.FindChild("flydino").transform.localPosition.x;
        vec = new Vector2(fx, gFlyObject.transform.FindChild("flydino").transform.localPosition.z);
        vec2 = new Vector2(vFly.x,vFly.y);
            
        vLookVec = vec2-vec;
        vLookVec.Normalize();
        
        fDis = Vector2.Distance(vec,vec2);
        
        if(fDis>0.1f){
            // x 좌표 계산
            float fx2 = gFlyObject.transform.FindChild("flydino").transform.localPosition.x +vLookVec.x*fSpeed;
            Vector3 vec2a = gFlyObject.transform.FindChild("flydino").transform.localPosition;
            vec2a.x = fx2;
            gFlyObject.transform.FindChild("flydino").transform.localPosition= vec2a;
            
            // z 좌표 계산
            float fz2 = gFlyObject.transform.FindChild("flydino").transform.localPosition.z +vLookVec.y*fSpeed;
            Vector3 vec2z = gFlyObject.transform.FindChild("flydino").transform.localPosition;
            vec2z.z = fz2;
            gFlyObject.transform.FindChild("flydino").transform.localPosition= vec2z;
        }
        else{
            
            bDir = !bDir;
            
            nDir = 1;
            if(nFlyFrame <4){
                nState = 3;
            }
            else{
                nState = 5;
                nFlyFrame = 0;
            }
            
        }
    }
    
    /// <summary>
    /// The facing is recomputed on every call, with the same quadrant rules as FindTarget, so the
    /// sprite turns toward vLand while it descends.
    /// </summary>
    public virtual void Land()
    {
        Vector2 vec;
        float fDis;
        Vector2 vLookVec;
        
        float fx = gFlyObject.transform.FindChild("flydino").transform.localPosition.x;
        vec = new Vector2(fx, gFlyObject.transform.FindChild("flydino").transform.localPosition.z);
                    
        fDis = Vector2.Distance(vec, vLand);
        vLookVec = vLand-vec;
        vLookVec.Normalize();
        
      if(vLookVec.x <=1 && vLookVec.x >=0 && vLookVec.y <=1 && vLookVec.y >=0)
        {
            nDir = 0;        
        }
        else if(vLookVec.x <0 && vLookVec.x >=-1 && vLookVec.y<0 && vLookVec.y>=-1)
        {
            nDir = 1;        
        }
        else if(vLookVec.x <0 &&vLookVec.x >=-1 && vLookVec.y<=1 && vLookVec.y>0)
        {
            nDir = 2;        
        }
        else if(vLookVec.x <=1 && vLookVec.x >0 && vLookVec.y<0 && vLookVec.y>=-1)
        {
            nDir = 3;        
        }
        else
        {
            nDir = 0;
        }
   
         if(nDir == 1 || nDir == 3)
            bDir = true;
        else
            bDir = false;

        
        if(fDis > 0.1f) {
            
            // x 좌표 계산
            float fx2 = gFlyObject.transform.FindChild("flydino").transform.localPosition.x +vLookVec.x*fSpeed;
            Vector3 vec2 = gFlyObject.transform.FindChild("flydino").transform.localPosition;
            vec2.x = fx2;
            gFlyObject.transform.FindChild("flydino").transform.localPosition= vec2;
            
            // z 좌표 계산
            float fz2 = gFlyObject.transform.FindChild("flydino").transform.localPosition.z +vLookVec.y*fSpeed;
            Vector3 vec2z = gFlyObject.transform.FindChild("flydino").transform.localPosition;
            vec2z.z = fz2;
            gFlyObject.transform.FindChild("flydino").transform.localPosition= vec2z;
        }
        else { 
            DinoObj.ViewObjectRender.material.mainTexture = DinoObjInfo.tTextures[0];
            gFlyObject.transform.FindChild("flydino").gameObject.SetActiveRecursively(false);
            nState =0;
            fLoopTime = 3+Random.Range(5,15);
            fTime =0;
            bStart = false;
            
            if(DinoObj.bRot)nDir = 1;
            else nDir = 3;
        }
    }
    /// <summary>
    /// Ping-pongs nFrame through the frames of the current side. For example, with max 4 and
    /// counting up, 3 becomes 4, which is at max, so it drops to 2 and counts down. After 0 comes
    /// -1, which jumps to 1 and counts up.
    /// </summary>
    public virtual void Change()
    {
         if(!bType)
            nFrame++;
        else
            nFrame--;
        //bDir가 true일때, 앞면
        //bDir가 false일때, 뒷면
        int max = nBMax;
        if(bDir){
            max = nFMax;
        }
        
        if(nFrame >= max || nFrame < 0)
        {
            
            if(bType)
                nFrame +=2;
            else
                nFrame -= 2;
            
            bType = !bType;
        }    
        // The clamp covers a side switch when the other side has fewer frames, leaving nFrame past
        // the new max.
        nFrame = Mathf.Clamp(nFrame, 0, max - 1);
        
        int iFrame = 0;
        
        
        // Texture layout: front frames run from 2 to nFMax+1, and back frames from nFMax+2 to
        // nFMax+nBMax+1.
        if(bDir)
           iFrame = nFrame+2;
        else
            iFrame = nFrame+nFMax+2;
        
        // Only the four listed nDir values rotate the sprite; any other value keeps the last
        // rotation.
        switch(nDir){
            case 0://우하
                gFlyObject.transform.FindChild("flydino").rotation = Quaternion.Euler(270,180,0);
                break;
            
            case 1: //좌하
                gFlyObject.transform.FindChild("flydino").rotation = Quaternion.Euler(90, 180, 180);
                break;
            
            case 2://좌상
                gFlyObject.transform.FindChild("flydino").rotation = Quaternion.Euler(90, 0, 0);
                break;
            
            case 3://우상
                gFlyObject.transform.FindChild("flydino").rotation = Quaternion.Euler(270, 180, 0);
                break;
        }
        
        
        gFlyObject.transform.FindChild("flydino").renderer.material.mainTexture = DinoObjInfo.tTextures[iFrame];
    }
    
    public GameObject gFlyObject;// 꾸미기로 놓아줄 오브젝트
    public GameObject gDinoObject;
    public Renderer rRender;

 
    
    public cArrangeObject DinoObj;
    public cArrangeObjectInfo DinoObjInfo;
    public Vector3 vPos = new Vector3(0,0,0);
    public int nState;
    
    /// <summary>
    /// nTarget is not read in this file.
    /// </summary>
    public int nTarget = -1;        // 방향
    public int nFlyFrame;  
    
    public int nFrame;     // 현재  프레임.
    /// <summary>
    /// -1 means no quadrant chosen yet, so the first RandPos picks one at random.
    /// </summary>
    public int nOld = -1;
    public float fTime;    // 시간
    public float fLoopTime;
    public float fSpeed = 0.02f;   // 속도
    public float fTexTime;     // 텍스쳐용 시간
    
    public Texture2D[] FrontFly;  // 앞면
    public Texture2D[] BackFly;    // 뒷면
    
    public Vector3 vOldPos = new Vector3(0,0,0);   // 원래위치
    public Vector2 vTakeoff = new Vector2(0,0);   // 이륙지점
    public Vector2 vFly = new Vector3(0,0);   // 주위를 플 장소
    public Vector2 vLand = new Vector2(0,0);    // 착륙지점
    
    public bool bStart;      // 움직임 시작
    public bool bRotate;     // 영역계산 방향
    public int nIndex;         // 공룡 번호
    
    public int nFMax;       // 앞면 최대 프레임수
    public int nBMax;       // 뒷면 최대 프레임수
    public string sName;   // 공룡 이름
    
    public int nDir;       // 0:우하, 1:좌하, 2:좌상, 3:우상 ///scFlyGame.nDir과는 방향이 다르다
    public bool bDir;   // true : 앞면, false:뒷면
    /// <summary>
    /// The direction Change is counting frames in, flipped each time it hits an end.
    /// </summary>
    public bool bType;  // true : -, false : +
    
    public bool bVisible;   // true : 화면에 보임, false : 화면에 보이지 않음
}

[System.Serializable]
public static class scFlyManager
{
    
     /// <summary>
     /// Reads each CSV row as a FlyDino. It copies only the index, name and frame counts into a
     /// fresh instance and passes that to Add.
     /// </summary>
     public static void LoadTable(){
        UnityScript.Lang.Array a;
        FlyDino dinoData;
        a = scPackageSystem.ReadCSVObj("PetrosaurArt.csv", typeof(FlyDino), 3, 6);

        for(int n = 0; n< a.length; n++)
        {                
            FlyDino m = new FlyDino();
            dinoData = a[n] as FlyDino;
            
            m.nIndex = dinoData.nIndex;
            m.sName = dinoData.sName;
            m.nFMax = dinoData.nFMax;
            m.nBMax = dinoData.nBMax;
            
            Add(m);
        }
    }
    /// <summary>
    /// Resets every entry, then marks it visible if the dino is present. When CheckVandMy holds,
    /// presence means an arranged object with that table index. Otherwise it means any vdb item
    /// with a matching type id.
    /// </summary>
    public static void SetFlyDino(){
        for(int i = 0; i<aDinoArray.length; i++)
        {
            FlyDino pData = aDinoArray[i] as FlyDino;
            pData.Init();
            if(sGameDB.CheckVandMy()){
                if(scGameModel.GetArrangeObjByTableIndex(pData.nIndex) != null){
                    pData.SetVisible(true);
                }
            }
            else
            {
                foreach(System.Collections.DictionaryEntry pItem in sGameDB.vdb.items)
                {
                    sGameDB.Item pChar = (sGameDB.Item)pItem.Value;
                    if(pChar.iTypeId == pData.nIndex)
                        pData.SetVisible(true);
                }
            }
            
        }
    }
    /// <summary>
    /// Add only fires eDino with the entry, so what lands in aDinoArray depends on that event's
    /// listeners.
    /// </summary>
    public static void Add(FlyDino pData){eDino.invoke(pData);}
    
    public static UnityScript.Lang.Array aDinoArray = new UnityScript.Lang.Array();
    public static EventMulticaster eDino = new EventMulticaster();
    public static float fTime;
    public static float fGlobalTime;
    public static int nFlying;             // 날고 있는 수
    
    /// <summary>
    /// Only makes matching entries visible. The flight itself starts from scFlyManager.Update once
    /// the wait has passed.
    /// </summary>
    public static void CheckFlyDino(int nIndex)
    {
        for(int i = 0; i<aDinoArray.length; i++)
        {
            FlyDino pData = aDinoArray[i] as FlyDino;
            if(pData.nIndex == nIndex)
            {
                if(pData.bVisible == false)
                    pData.SetVisible(true);
            }
        }
    }
    /// <summary>
    /// Init hides the sprite and clears bVisible, so Update skips the entry until it is made
    /// visible again.
    /// </summary>
    public static void StopFlyDino(int nIndex)
    {
        for(int i = 0; i<aDinoArray.length; i++)
        {
            FlyDino pData = aDinoArray[i] as FlyDino;
            if(pData.nIndex == nIndex)
                pData.Init();
        }
    }
    
    
    public static void Update(){
         for(int i = 0; i<aDinoArray.length; i++)
        {
            FlyDino pData = aDinoArray[i] as FlyDino;
            // These checks return rather than continue, so entries after the first unready one are
            // not updated this frame.
            if(null == pData || null == pData.DinoObjInfo) return;
            // nFMax+nBMax+1 is the highest texture index that Change can pick, as
            // (nBMax-1)+nFMax+2. Requiring it means every frame is loaded.
            if(null == pData.DinoObjInfo.tTextures || null == pData.DinoObjInfo.tTextures[pData.nFMax+pData.nBMax+1]) return;
            
            if(pData.IsVisible() == false)
                continue;
            
            pData.fTime += Time.deltaTime;
            // fLoopTime starts at 0, so a newly visible entry takes off on its first frame.
            if(pData.fTime >= pData.fLoopTime)
            {
                if(!pData.IsStart())
                   pData.Start();
                
                pData.fTexTime += Time.deltaTime;
                
                  pData.Update(pData.fTexTime);  
                 // The state is stepped every frame, but frames change only once fTexTime passes
                 // 0.06 s and the state is 2 or higher.
                 if (pData.fTexTime > 0.06f && pData.GetState() >= 2) { pData.Change(); pData.fTexTime = 0; }
            }
        }
    }

    
}



/// <summary>
/// Open and Create also set the inherited stream s, so ObjectStream reads and writes go to this
/// file.
/// </summary>
[System.Serializable]
public class DBFile : ObjectStream
{
    public System.IO.FileStream f;

    public virtual void Open( object fn )
    {
        // FileMode.Open throws if the file does not exist; FileMode.Create below makes the file or
        // truncates it.
        f= System.IO.File.Open( fn as string, System.IO.FileMode.Open );
        s= f;
    }
    public virtual void Create( object fn )
    {
        f= System.IO.File.Open( fn as string, System.IO.FileMode.Create );
        s= f;
    }

    /// <summary>
    /// Closes the FileStream held in f.
    /// </summary>
    public virtual void Close()
    {
        // f is set to null, so a second Close does nothing.
        if(f != null){ f.Close(); f = null; }
    }
}
