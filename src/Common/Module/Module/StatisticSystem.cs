using UnityEngine;

namespace MIVIZA.Common
{
	/// <summary>
	/// Данные статистики, которые модули передают в StatisticSystem
	/// </summary>
	public abstract class AbstractStatisticData
	{
		public STAT_TYPE TypeStatistic { get; set; }
	}

	/// <summary>
	/// Общая система статистики модулей: модуль сообщает о событии (покупка, клик по баннеру)
	/// </summary>
	public class StatisticSystem
	{
		public void sendStatistic(AbstractStatisticData data)
		{
			Debug.Log("[Statistic] " + data.TypeStatistic + " (" + data.GetType().Name + ")");
		}
	}
}
