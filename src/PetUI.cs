public static class PetUI
{
    public const string Name = "PetUI";
}
