public class PetRewardManager
{
    static PetRewardManager _instance;
    public static PetRewardManager SharedPetRewardManager()
    {
        if (_instance == null) _instance = new PetRewardManager();
        return _instance;
    }

    public bool OpenEgg(int petId, System.Action callBack)
    {
        throw new System.NotImplementedException();
    }
}
