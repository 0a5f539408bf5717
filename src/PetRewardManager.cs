public class PetRewardManager
{
    static PetRewardManager _instance;
    public static PetRewardManager SharedPetRewardManager()
    {
        if (_instance == null) _instance = new PetRewardManager();
        return _instance;
    }

    // Opening the egg downloads the pet's model and calls back once it is loaded; false while
    // another download is running (the download panel shows that one).
    public bool OpenEgg(int petId, System.Action callBack)
    {
        PetModelManager models = PetModelManager.SharedPetModelManager();
        if (models.m_PetAssetFromWWW != null && !models.m_PetAssetFromWWW.isDone) return false;
        OnGameEvent onLoaded = null;
        onLoaded = delegate(object sender, GameEvent evt)
        {
            if (((PetUIDowloadEvent)evt).petId != petId) return;
            GameEventDispatcher.removeListener("PetUIDowloadEvent", onLoaded);
            callBack();
        };
        GameEventDispatcher.addListener("PetUIDowloadEvent", onLoaded);
        models.StartCoroutine("LoadPetAsset", petId);
        return true;
    }
}
