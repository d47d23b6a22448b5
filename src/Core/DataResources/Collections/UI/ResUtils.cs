/*
 * Gathers every item that can be described as an ICollectionInfo from the collection, store
 * difference and ingredient managers into one list, and finds one by id. The list is rebuilt from
 * the managers on every call, so it reflects their current contents.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
    public static class ResUtils
    {
        /// <summary>
        /// Order is fixed: collections, collection elements, chargeable objects, story chargeable
        /// objects, then ingredients.
        /// </summary>
        public static List<ICollectionInfo> GetCollectionInfosObjects()
        {
            List<ICollectionInfo> tempList = new List<ICollectionInfo>();

            foreach(CollectionData data in Res.GetCollectionDataManager().GetCollections())
                tempList.Add(data);

            foreach(CollectionElementData data in Res.GetCollectionDataManager().GetAllElements())
                tempList.Add(data);

            foreach(DifferentData data in Res.GetStoreResourceManager().GetDiffManager().GetChargeableObjects())
                tempList.Add((ChargeElementData)data);

            foreach(DifferentData data in Res.GetStoreResourceManager().GetDiffManager().GetStoryChargeableObjects())
                tempList.Add((ChargeStoryCollectionElementData)data);

            foreach(IngredientData data in Res.GetStoreResourceManager().GetIngredientManager().GetIngredients())
                tempList.Add(data);

            return tempList;
        }

        /// <summary>
        /// Linear scan over a freshly built list; on duplicate ids the first in the order above
        /// wins, and null means no match.
        /// </summary>
        public static ICollectionInfo GetCollectionInfo(string id)
        {
            foreach(ICollectionInfo info in GetCollectionInfosObjects())
            {
                if(info.GetId() == id)
                    return info;
            }

            return null;
        }
    }
}
