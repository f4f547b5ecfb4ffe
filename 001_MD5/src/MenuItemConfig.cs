/// <summary>
/// Holds one menu item's unlock rule, unlock threshold and paw price. The price is read from
/// Constants.PawTradeItems when the object is built, and the two-argument constructor prices the
/// item as PawTradeType.GiveSoap.
/// </summary>
public class MenuItemConfig
{
    public MenuItemConfig(MenuItemValueToUnlockType menuItemValueToUnlockType, int valueToUnlock)
        : this (menuItemValueToUnlockType, valueToUnlock, PawTradeType.GiveSoap)
    {
    }

    public MenuItemConfig(MenuItemValueToUnlockType menuItemValueToUnlockType, int valueToUnlock, PawTradeType pawTradeType)
    {
        MenuItemValueToUnlockType = menuItemValueToUnlockType;
        ValueToUnlock = valueToUnlock;

        Price = Constants.PawTradeItems[pawTradeType].PawPrice;
    }

    public int ValueToUnlock { get; private set; }
 
    public MenuItemValueToUnlockType MenuItemValueToUnlockType { get; private set; }

    public float Price { get; private set; }
}
