/*
 * Declares contracts shared by game objects and data: searchable scene objects, tool effects,
 * data-bound views, enemy and patient icons, saving, storage, locations, store and bank products,
 * collection info, effect values and XML reading. Several build on others. IDataView<T> extends
 * IGameObject, ISaveable<T> extends ISaveableObject, IBankProductData extends
 * IBaseMoneyProductData and IEffectData<T> extends IEffectValue, so implementers must supply the
 * base members too.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Data;
using UnityEngine;

namespace Veltafen
{
    namespace DataResources
    {
        namespace JsonParsers
        {
        }
    }
    public interface ISearchable
    {
        bool IsActive();
        void Activate();
        void Take();
        string GetId();
    }

    public interface IToolObject
    {
        bool Verify();
        void StartEffect();
    }

    public interface IQuestStartPanelData
    {
        StartQuestPanel.Data GetStartQuestPanelData();
    }

    public interface IGameObject
    {
        GameObject GetGameObject();
    }

    /// <summary>
    /// Implementers must supply GetGameObject from IGameObject as well as Init and ResetView.
    /// </summary>
    public interface IDataView<T>
        : IGameObject
    {
        void Init(T data);
        void ResetView();
    }

    public interface IEnemyIcon
    {
        void Init(EnemyData enemy, int RoomId);
        EnemyData GetData();
        int GetRoomId();
    }

    public interface IPatientIcon
    {
        void Init(PatientData patient, int RoomId);
        PatientData GetData();
        int GetRoomId();
    }

    public interface ISaveableObject
    {
        void Save();
        void Load();
        string GetSaveKey();
    }

    /// <summary>
    /// Adds a typed getter for the saved value on top of Save, Load and GetSaveKey.
    /// </summary>
    public interface ISaveable<T>
        : ISaveableObject
    {
        T GetSaveable();
    }
      
}

namespace Veltafen.Data
{
    public interface IStorageManager
    {
        bool PlayerInitialized();
        UserDataManager GetUserManager();
        void Save();
        void Load();
        void WriteUser(string uname, int level, int avatar);
        
    }
}


namespace Veltafen.DataResources
{
    public interface ILocation
    {
        int GetId();
        List<int> GetLinkedLocations();
    }

    public interface IStoreElementData
    {
        string GetId();
        string GetName();
        string GetDescription();
        MoneyType GetMoneyType();
        int GetPrice();
        GameObject GetIconPrefab();
        StoreDataType GetStoreDataType();
        Texture2D GetTexture();
    }

    /// <summary>
    /// GetStoreId is declared both here and in IBaseMoneyProductData with the same signature, so
    /// one public GetStoreId on an implementing class serves both.
    /// </summary>
    public interface IBankProductData
        : IBaseMoneyProductData
    {
        string GetStoreId();
        int GetRealPrice();
        MoneyPackType GetPackType();

        bool IsBestChoice();
        bool IsMostPopular();
        bool IsStock();
        int GetStockFactor();
    }

    public interface ICollectionInfo
    {
        string GetId();
        string GetName();
        Texture2D GetTexture();
        CollectionInfoType GetInfoType();
    }

    public interface IBaseMoneyProductData
    {
        MoneyType GetMoneyType();
        int GetBaseCount();
        int GetAddition();
        int GetTotalCount();
        string GetId();
        string GetStoreId();
    }

    public interface IXmlReader<T>
    {
        List<T> Read(System.Xml.XmlNode parent);
    }

    /// <summary>
    /// The id type T is left to the implementer, while the value and tag come from IEffectValue.
    /// </summary>
    public interface IEffectData<T>
        : IEffectValue
    {
        T GetId();
    }

    public interface ISearchableInitData
    {
        string GetId();
        string GetText();
    }

    /// <summary>
    /// Takes an array of ISearchable objects and returns a list of ISearchableInitData.
    /// </summary>
    public interface ISearchableInitDataAdapter
    {
        List<ISearchableInitData> GetInitDataList(ISearchable[] objects);
    }

    public interface IEffectValue
    {
        int GetValue();
        int GetTag();
    }
}
