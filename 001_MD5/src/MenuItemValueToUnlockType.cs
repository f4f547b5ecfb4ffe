/*
 * Two unlock criteria: MaxPetLevel as 0 and PetLevel as 1.
 */
#region

#endregion

public enum MenuItemValueToUnlockType
{
    MaxPetLevel,
    PetLevel
}
