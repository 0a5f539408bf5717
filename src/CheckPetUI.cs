/*
 * Shows the pet given by petId as a model under petPosition with its name in a label.
 * ChangeShowPet clears and saves the previous on-board pet's flag, sets and saves this pet's flag,
 * records its id in PetManager, then rebuilds the view through Refresh.
 */
using UnityEngine;

public class CheckPetUI : MonoBehaviour
{
    public const string Name = "CheckPetUI";
    public int petId;
    public Transform petPosition;
    public UILabel nameLabel;
    private GameObject petModel;

    // The shown pet goes on board in place of the one there before (ConfirmChangeShowPetUI.OnConfirm).
    public void ChangeShowPet()
    {
        PetManager petManager = PetManager.SharedPetManager();
        // -1 means no pet is on board, so there is no earlier flag to clear.
        if (petManager.m_OnBoatPetId != -1)
        {
            PetAttribute onBoat = petManager.GetPetAttribute(petManager.m_OnBoatPetId);
            onBoat.m_IsOnBoat = false;
            onBoat.Save();
        }
        PetAttribute attribute = petManager.GetPetAttribute(petId);
        attribute.m_IsOnBoat = true;
        attribute.Save();
        petManager.m_OnBoatPetId = int.Parse(attribute.m_Config.m_PetId);
        Refresh();
    }

    public void Refresh()
    {
        // The old model goes first, so repeated refreshes don't stack models under petPosition.
        Destroy(petModel);
        petModel = PetModelManager.SharedPetModelManager().GetUIPetModel(petId);
        if (petModel)
        {
            petModel.transform.parent = petPosition;
            petModel.transform.localPosition = Vector3.zero;
            petModel.transform.localRotation = Quaternion.identity;
            petModel.transform.localScale = Vector3.one;
        }
        nameLabel.text = PetManager.SharedPetManager().GetPetItem(petId).name;
    }
}
