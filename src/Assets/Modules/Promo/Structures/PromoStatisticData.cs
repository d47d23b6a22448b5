/*
 * Statistic record that adds a banner identifier to the inherited statistic fields.
 */
using MIVIZA.Common;

namespace MIVIZA.Promo
{
    public class PromoStatisticData : AbstractStatisticData
    {
        public string BannerID { get; set; }
    }
}
