using UnityEngine;

/// <summary>
/// One role property row: its name and the value it adds for the role.
/// </summary>
public class RolePropertyPrefab : MonoBehaviour
{
    public int propertyId;
    public UILabel nameLabel;
    public UILabel valueLabel;

    void Awake()
    {
        nameLabel = new GameObject("Name").AddComponent<UILabel>();
        nameLabel.transform.parent = transform;
        valueLabel = new GameObject("Value").AddComponent<UILabel>();
        valueLabel.transform.parent = transform;
    }

    public void Init(int roleId, int propertyId, PayPos pos)
    {
        this.propertyId = propertyId;
        RolePropertyConfig rpc = RolePropertyManager.instance.GetRoleProperty(roleId);
        nameLabel.text = rpc.GetPropertyName(propertyId);
        valueLabel.text = rpc.GetPropertyAdd(propertyId).ToString();
    }
}
