// Electric parts are pick ids 7..11 (GameRunUI.PlayElectricAni); ElectricItem6 ends the range.
public enum PickUpTypeExtend
{
    ElectricItem1 = 7,
    ElectricItem6 = 12,
}
