/// <summary>
/// Game store item type.
/// </summary>
public enum GameStoreItemType
{
    dollar,
    coins,
    offerPack,
    collectionItem
}
