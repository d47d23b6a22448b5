/*
 * Holds one store element list per shop tab; Shop.GetInitData fills all five lists, and
 * ToolsStorePanel reads Tools.
 */
namespace Veltafen
{
    using System.Collections.Generic;
    using Veltafen.DataResources;

    public class ShopInitData
    {
        public List<IStoreElementData> Tools { get; set; }
        public List<IStoreElementData> Bonuses { get; set; }
        public List<IStoreElementData> Foods { get; set; }
        public List<IStoreElementData> Different { get; set; }
        public List<IStoreElementData> Ingredient { get; set; }
    }
}
