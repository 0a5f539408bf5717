/*
 * Loads pet model prefabs into parallel arrays indexed by zero-based pet index, then hands out
 * fresh instances of them on request. At Start the arrays are sized from PetManager's pet count,
 * so that manager must already be available. They are filled either all from Resources, or with
 * the first pet from Resources and the rest from downloaded asset bundles. Ids of 31 or more are
 * shifted down by 31 before indexing, so both table ids and indexes are accepted. Every download
 * coroutine shares the single m_PetAssetFromWWW field, and LoadModelFormWWW reads it after each
 * yield. When a game model is still missing, the getters return spine animations or egg prefabs
 * instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PetModelManager : MonoBehaviour {

    public string VERSION="V1";
    /// <summary>
    /// Records which coroutine owns the current download: 0 for none, 1 for LoadPetAsset, 2 for
    /// InitAllPetPrefab_Cor. CancelDownLoadPetAsset uses it to choose which coroutine to stop.
    /// </summary>
    private int coroutineId = 0;
    private string m_ServerURL = "http://res.example/236/";

    public const string PREFAB_EGG_PATH = "Pets/SpriteModel/";
    public const string Pet_PREFAB_PATH = "Pets/Prefab/";
    public const string Model_PATH = "Pets/Model/";
    public const string PetSpine_PATH = "Pets/PetSpine/";
    public bool isLoadLocal;
    public GameObject m_EggPrefab;
    public GameObject m_SuperEggPrefab;
    public GameObject m_EggShadowPrefab;
    /// <summary>
    /// Holds the id exactly as passed to LoadPetAsset, before the 31 offset is removed.
    /// </summary>
    public int curLoadId = -1;
    public GameObject[] m_PetModels;                //宠物3d模型
    public GameObject[] m_PetGameModels;            //游戏内宠物3d模型
    public GameObject[] m_PetPrefabs;               //游戏外宠物预制
    public GameObject[] gamePetPrefabs;             //游戏内宠物的预制
    /// <summary>
    /// One request shared by every download path; each coroutine overwrites it before yielding, and
    /// LoadModelFormWWW reads whatever it holds at that moment.
    /// </summary>
    public WWW m_PetAssetFromWWW;
    private static PetModelManager m_Instance;
    public GameObject[] m_PetSpines;
    public delegate void LoadModelCallBack();
    private LoadModelCallBack m_LoadModelcb;
    /// <summary>
    /// Number of downloads finished in the current InitAllPetPrefab_Cor pass, exposed through
    /// GetLoadIndex for progress display.
    /// </summary>
    private int loadIndex;
    public void Awake()
    {
        // Set in Awake, so other components can reach the singleton from their own Start.
        m_Instance = this;
    }
    public void Start() {

        // Keeps the loaded model arrays alive across scene loads.
        DontDestroyOnLoad(this);
        Initialize();
    }

    public static PetModelManager SharedPetModelManager()
    {
        return m_Instance;
    }
	public void Initialize()
	{
        InitPetPrefabs();
        InitPetSpines();
		
	}
    //资源初始化
	private void InitPetPrefabs()
	{
		// Loading runs only when m_PetModels is a non-null empty array, such as an empty
		// serialized field. A null array or an already filled one skips all loading.
		if(m_PetModels != null && m_PetModels.Length==0 ){
            int totalPetCount = PetManager.SharedPetManager().m_PetConfigs.m_TotalPetCount;
            m_PetPrefabs = new GameObject[totalPetCount];
            m_PetModels = new GameObject[totalPetCount];//宠物3D模型
            gamePetPrefabs = new GameObject[totalPetCount];//游戏内宠物预制
            m_PetGameModels = new GameObject[totalPetCount];
            // The local path loads every pet synchronously, while the remote path spreads the work
            // over a coroutine with one download per yield.
            if (isLoadLocal == false)
            {
                StartCoroutine ("InitPetPrefab_Cor");
            }
            else {
                for (int i = 0; i < m_PetPrefabs.Length;i++) {
                    m_PetPrefabs[i] = Resources.Load(Pet_PREFAB_PATH+"Pet_UI_"+(i+1), typeof(GameObject)) as GameObject;
                    gamePetPrefabs[i] = Resources.Load(Pet_PREFAB_PATH + "Pet_Game_" + (i + 1), typeof(GameObject)) as GameObject;
                    // Both model arrays receive the same asset; for example, i = 2 loads
                    // "Pets/Model/Pet_Game_3" into each.
                    m_PetModels[i] = Resources.Load(Model_PATH + "Pet_Game_" + (i + 1), typeof(GameObject)) as GameObject;
                    m_PetGameModels[i] = Resources.Load(Model_PATH + "Pet_Game_" + (i + 1), typeof(GameObject)) as GameObject;
                }
            }
         }  
	}
    IEnumerator InitPetPrefab_Cor()
    {
        for (int i = 0; i < m_PetPrefabs.Length; i++ )
        {
            m_PetPrefabs[i] = Resources.Load(Pet_PREFAB_PATH+"Pet_UI_" + (i + 1), typeof(GameObject)) as GameObject;
            gamePetPrefabs[i] = Resources.Load(Pet_PREFAB_PATH+"Pet_Game_" + (i + 1), typeof(GameObject)) as GameObject;
            // The first pet's model always comes from Resources and is never downloaded.
            if (i == 0)
            {
                m_PetModels[i] = m_PetGameModels[i] = Resources.Load(Model_PATH+"Pet_Game_" + (i + 1), typeof(GameObject)) as GameObject;
                Resources.UnloadUnusedAssets();
                continue;
            }
            PetAttribute attribute = PetManager.SharedPetManager().GetPetAttribute(i);
            Item item = ItemManager.instance.GetItem(attribute.m_Config.m_PetId);
            bool isLoaded = GetIsPetModelLoaded(item.itemId);
            // A download is skipped only when the player has none of the pet's item, the atlas
            // flag is off, and no earlier download was recorded. Any one of these being true
            // triggers the download.
            if (item.Count <= 0 && !PetManager.SharedPetManager().IsPetAtlasLoad && !isLoaded) {
                continue;
            }
            // Passing the config version to LoadFromCacheOrDownload reuses a cached bundle when
            // the versions match and downloads it again otherwise.
            m_PetAssetFromWWW = WWW.LoadFromCacheOrDownload(m_ServerURL + GetPetAssetBundleFileName(i), attribute.m_Config.m_Version);
            yield return m_PetAssetFromWWW;
            Debug.Log(m_PetAssetFromWWW);
            LoadModelFormWWW(i);
        }

    }

    /// <summary>
    /// Expects a zero-based index and uses the shared request, so it must only be called after that
    /// request has finished. A failed request is logged and leaves the arrays unchanged.
    /// </summary>
    public void LoadModelFormWWW(int petid) {
        if (String.IsNullOrEmpty(m_PetAssetFromWWW.error))
        {
 
            // The same loaded object is stored as both the UI model and the in-game model.
            m_PetModels[petid] = m_PetGameModels[petid] = m_PetAssetFromWWW.assetBundle.Load("Pet_Game_" + (petid + 1)) as GameObject;
            // Unload(false) frees the bundle's data but keeps the object just loaded from it.
            m_PetAssetFromWWW.assetBundle.Unload(false);
            // The record and the event use index + 31; for example, index 4 is saved under
            // "IsPetModelLoaded35" and the event carries 35.
            SetIsPetModelLoaded(petid + 31);
            PetUIDowloadEvent evt = new PetUIDowloadEvent(petid + 31);
            GameEventDispatcher.dispatcherEvent("PetUIDowloadEvent", evt);
        }
        else
        {
            Debug.LogError("LoadFromCache ----->" + m_ServerURL + GetPetAssetBundleFileName(petid) + " Error. " + m_PetAssetFromWWW.error);
        }
    }

    /// <summary>
    /// 获取宠物资源文件(UI和游戏内)
    /// </summary>
    /// <param name="petId"></param>
    public string GetPetAssetBundleFileName(int petId)
    {
        // Accepts either form of id: 35 and 4 both give "pet5_1.unity3d".
        if (petId >= 31)
        {
            petId -= 31;
        }
        return "pet" + (petId + 1) + "_1.unity3d";
    }

    /// <summary>
    /// 判断宠物是否下载
    /// </summary>
    /// <param name="petId"></param>
    /// <returns></returns>
    private bool GetIsPetModelLoaded(int petId)
    {
        // A missing key falls back to 0, so a pet reads as not downloaded until
        // SetIsPetModelLoaded stores 1.
        return PlayerUtils.GetInt("IsPetModelLoaded" + petId, 0) == 0 ? false : true;
    }
    /// <summary>
    /// 记录该宠物是否下载
    /// </summary>
    /// <param name="petId"></param>
    private void SetIsPetModelLoaded(int petId)
    {
        PlayerUtils.Save("IsPetModelLoaded" + petId, 1);
    }

	
    /// <summary>
    /// 获取蛋的3d模型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameObject GetPetEggModel(int id)
    {
        if (id >= 31)
        {
            id -= 31;
        }
        // The egg prefab is loaded on first use and kept in the field for later calls.
        if (m_EggPrefab == null)
        {
           m_EggPrefab = Resources.Load(PREFAB_EGG_PATH + "PetEgg", typeof(GameObject)) as GameObject;
        }
        if (m_EggPrefab != null)
        {
            GameObject egg = Instantiate(m_EggPrefab) as GameObject;
            egg.name = "PetEgg";
            // Unloads assets that are no longer referenced; the cached prefab survives because the
            // field still points to it.
            Resources.UnloadUnusedAssets();
            return egg;
        }
        else
        {
            return null;
        }
    }

    public GameObject GetPetShadowModel(int id)
    {
        if (id >= 31)
        {
            id -= 31;
        }
        // Unlike the egg getters, this per-pet prefab is loaded on every call without caching; id
        // 35 loads "Pets/SpriteModel/PetEgg5".
        GameObject prefab = Resources.Load(PREFAB_EGG_PATH + "PetEgg" + (id+1), typeof(GameObject)) as GameObject;
        GameObject shadow = Instantiate(prefab) as GameObject;
        shadow.name = "PetEgg";
        Resources.UnloadUnusedAssets();
        return shadow;
    }

    public GameObject GetUIPetShadow(int id)
    {
        if (id >= 31)
        {
            id -= 31;
        }
        // For example, id 2 becomes "Pets/SpriteModel/Pet_UI_Egg_3".
        string path = PREFAB_EGG_PATH + "Pet_UI_Egg_" + (id + 1);
        
        GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            Debug.Log("null object path is" + path);
        }
        GameObject shadow = Instantiate(prefab) as GameObject;
        shadow.name = "PetEgg";
        Resources.UnloadUnusedAssets();
        return shadow;
    }


    //孵出生灵之蛋
    public GameObject GetSuperPetEggModel(int id)
    {
        if (id >= 31)
        {
            id -= 31;
        }
        // Cached the same way as m_EggPrefab: loaded once, then instantiated on each call.
        if (m_SuperEggPrefab == null)
        {
            m_SuperEggPrefab = Resources.Load(PREFAB_EGG_PATH + "SuperEgg", typeof(GameObject)) as GameObject;
        }
        if (m_SuperEggPrefab != null)
        {
            GameObject egg = Instantiate(m_SuperEggPrefab) as GameObject;
            egg.name = "PetEgg";
            Resources.UnloadUnusedAssets();
            return egg;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 获取蛋的投影
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameObject GetPetEggShadowModel(int id)
    {
        if (id >= 31)
        {
            id -= 31;
        }
        // Cached the same way as m_EggPrefab: loaded once, then instantiated on each call.
        if (m_EggShadowPrefab == null)
        {
            m_EggShadowPrefab = Resources.Load(PREFAB_EGG_PATH + "PetEggShadow", typeof(GameObject)) as GameObject;
        }
        if (m_EggShadowPrefab != null)
        {
            GameObject eggShadow = Instantiate(m_EggShadowPrefab) as GameObject;
            eggShadow.name = "PetEgg";
            Resources.UnloadUnusedAssets();
            return eggShadow;
        }
        else
        {
            return null;
        }
    }

    public bool IsLoadPetModel(int petId)
    {
        // Always subtracts 31, so this expects a table id; 33 checks index 2.
        return m_PetGameModels[petId - 31] != null;
    }
    /// <summary>
    /// 获取当前的3D模型
    /// </summary>
    /// <returns></returns>
    public GameObject GetCurUIPetModel() {
        return GetUIPetModel(PetManager.SharedPetManager().GetSelectedPetId());
    }
    public GameObject GetUIPetModel(int id)
    {
        return GetPetModel(id,ModelType.UI);
    }
    public GameObject GetCurPetModel()
    {
        return GetPetModel(PetManager.SharedPetManager().GetSelectedPetId());
    }
    /// <summary>
    /// 获取宠物的3d模型
    /// </summary>
    /// <param name="PetId">宠物表Id</param>
    /// <param name="type">模型的类型</param>
    /// <returns></returns>
    public GameObject GetPetModel(int id , ModelType type = ModelType.UI)//宠物表ID
    {
        if (id >= 31)
        {
            id -= 31;
        }
        PetAttribute petAttribute = PetManager.SharedPetManager().GetPetAttribute(id);
        // A missing game model means the bundle has not been loaded yet. UI requests then get a
        // spine animation and game requests get the per-pet egg.
        if (m_PetGameModels[id] == null)
        {
            if (type == ModelType.UI)
            {
                return getPetSpine(id);
            }
            else
            {
                return GetPetShadowModel(id);
            }

        }
        if (id >= 0 && id < m_PetModels.Length && m_PetModels[id] != null)
        {

            if (type == ModelType.UI)
            {
                // The UI instance is built from a container made from the Pet_UI_ prefab, with the
                // model placed under it. PetAnimsCtrl is then initialized and the whole object is
                // prepared for the UI layer.
                GameObject containerModel = Instantiate(m_PetPrefabs[id]) as GameObject;
                GameObject model = Instantiate(m_PetModels[id]) as GameObject;
                model.transform.parent = containerModel.transform;
                model = InitChildModelTransform(model);
                containerModel.GetComponent<PetAnimsCtrl>().Init();
                return InitUIModel(containerModel);
            }
            else
            {
                var containerModel = Instantiate(gamePetPrefabs[id]) as GameObject;
                var model = Instantiate(m_PetGameModels[id]) as GameObject;
                model.transform.parent = containerModel.transform;
                model = InitChildModelTransform(model);
                // Calls AutoFit on components of the game container. SendMessage's default options
                // log an error when no component receives it.
                containerModel.SendMessage("AutoFit");
                return containerModel;
            }
        }
        return null;
    }
    /// <summary>
    /// 设置子模型的transform
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    private GameObject InitChildModelTransform(GameObject model)
    {
        // Resetting the local transform places the model exactly at the container's origin,
        // whatever transform the prefab was saved with.
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = Vector3.one;
        return model;
    }
    /// <summary>
    /// UI下初始化对象
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    public GameObject InitUIModel(GameObject model) {
        // Looks for a child named "cushion" under the container's first child, which is where
        // GetPetModel places the model, and shows its mesh in UI views.
        Transform trans = model.transform.GetChild(0).FindChild("cushion");
        if (trans != null)
        {
            trans.GetComponent<MeshRenderer>().enabled = true;
        }
        if (model != null) GameUtil.SetGameObjectLayer(model, LayerMask.NameToLayer("UI"));
        return model;
    }

    public GameObject GetPetModelInLevel(int id, ModelType type = ModelType.UI)
    {

        if (id >= 31)
        {
            id -= 31;
        }
        // Inside levels, a pet whose model has not loaded falls back to its UI egg rather than a
        // spine.
        if (m_PetGameModels[id] == null)
        {
            return GetUIPetShadow(id);
        }
        return GetPetModel(id, type);
    }

    IEnumerator LoadPetAsset(int petID)
    {
        curLoadId = petID;
        if (petID >= 31)
        {
            petID -= 31;
        }
        string fileName = GetPetAssetBundleFileName(petID);
        // Marks this coroutine as the owner so that CancelDownLoadPetAsset stops it by name.
        coroutineId = 1;
        m_PetAssetFromWWW = WWW.LoadFromCacheOrDownload(m_ServerURL + fileName, PetManager.SharedPetManager().GetPetAttribute(petID).m_Config.m_Version);
        yield return m_PetAssetFromWWW;
        LoadModelFormWWW(petID);
        
    }
    /// <summary>
    /// The callback runs only if the coroutine completes its loop. Stopping it through
    /// CancelDownLoadPetAsset means the callback is never reached.
    /// </summary>
    public void InitAllPetPrefabs(LoadModelCallBack callBack) {
        Debug.Log("InitAllPetPrefabs");
        m_LoadModelcb = callBack;
        Debug.Log(m_PetPrefabs.Length);
        StartCoroutine("InitAllPetPrefab_Cor");
    }

    IEnumerator InitAllPetPrefab_Cor()
    {
        for (int i = 0; i < m_PetPrefabs.Length; i++)
        {

            if (i == 0)
            {
                loadIndex = 0;
            }
            // Models already present are skipped, so loadIndex counts only the downloads made in
            // this pass.
            if (m_PetModels[i] != null) {
                continue;
            }
            PetAttribute attribute = PetManager.SharedPetManager().GetPetAttribute(i);
            Debug.Log("InitAllPetPrefab_Co");
            coroutineId = 2;
            m_PetAssetFromWWW = WWW.LoadFromCacheOrDownload(m_ServerURL + GetPetAssetBundleFileName(i), attribute.m_Config.m_Version);
            yield return m_PetAssetFromWWW;
            // The count is raised before the result is checked, so failed downloads are counted as
            // well.
            loadIndex++;
            LoadModelFormWWW(i);    
        }
        if (m_LoadModelcb != null)
        {
            m_LoadModelcb();
        }
    }
    /// <summary>
    /// 获取当前加载的资源index
    /// </summary>
    /// <returns></returns>
    public int GetLoadIndex() {
        return loadIndex;
    }
    /// <summary>
    /// 取消下载资源
    /// </summary>
    public void CancelDownLoadPetAsset() {
        // Disposing the shared request aborts any transfer in progress. The coroutine is then
        // stopped by name according to coroutineId.
        m_PetAssetFromWWW.Dispose();
        Debug.Log("coroutineId  LoadPetAsset  " + coroutineId);
        if (coroutineId == 1)
        {
            Debug.Log("coroutineId  LoadPetAsset  " + coroutineId);
            StopCoroutine("LoadPetAsset");
            coroutineId = 0;
        }
        else if (coroutineId == 2) {
            Debug.Log("coroutineId  InitAllPetPrefab_Cor  " + coroutineId);
            StopCoroutine("InitAllPetPrefab_Cor");
            coroutineId = 0;
        }
    }

    /// <summary>
    /// 资源是否全部下载
    /// </summary>
    /// <returns></returns>
    public bool IsAllPetLoaded()
    {
        // Walks the length of m_PetPrefabs but checks m_PetModels; InitPetPrefabs creates both
        // arrays with the same length.
        for (int i = 0; i < m_PetPrefabs.Length; i++)
        {
            if (m_PetModels[i] == null) {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 获取未下载的数量
    /// </summary>
    /// <returns></returns>
    public int GetNullModelCount()
    {
        int loadingCount = 0;
        // Before initialization the array is empty, so this returns 0 even though nothing has been
        // loaded.
        foreach (GameObject go in m_PetModels)
        {
            if (go == null)
            {
                loadingCount++;
            }
        }
        Debug.Log("loadingCount:" + loadingCount);
        return loadingCount;
    }

    /// <summary>
    /// 初始化宠物的骨骼动画资源
    /// </summary>
    public void InitPetSpines()
    {
        // Four spine slots are filled from pet2 to pet5, so slot k holds "pet" + (k + 2); a
        // missing asset is logged and its slot stays null.
        m_PetSpines = new GameObject[4];
        for (int i = 0; i < m_PetSpines.Length; i++)
        {
            string path = PetSpine_PATH + "pet" + (i + 2);//从第二只开始
            m_PetSpines[i] = Resources.Load(path, typeof(GameObject)) as GameObject;
            if (m_PetSpines[i] == null)
            {
                Debug.LogError(path + " does not exist.");
            }
        }
    }

    /// <summary>
    /// 获取宠物的骨骼动画
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameObject getPetSpine(int id)
    {
        GameObject spine = null;
        if (id > 31)
        {
            id -= 31;
        }
        // Index id uses slot id - 1, which holds the same "pet" + (id + 1) asset that the fallback
        // would load; for example, id 2 uses slot 1, which is "pet3".
        if (m_PetSpines[id - 1] != null)
        {
            spine = (GameObject)Instantiate(m_PetSpines[id - 1]);
        }
        else{
            string path = PetSpine_PATH + "pet" + (id+1);
            GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
            if (prefab == null)
            {
                Debug.LogError(path + " does not exist.");
            }
            spine = (GameObject)Instantiate(prefab);
            Resources.UnloadUnusedAssets();
        }
        spine.name = "PetSpine";
        
        return spine;
    }
}
