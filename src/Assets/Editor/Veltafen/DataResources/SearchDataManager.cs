/*
 * Finds search init data by id in a fixed list. It also hands out a single adapter, created on
 * first request, that maps searchable objects to their init data.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
	public class SearchDataManager
	{
		private List<ISearchableInitData> dataList;
		private ISearchableInitDataAdapter dataAdaper;
		
		public SearchDataManager (List<ISearchableInitData> dataList)
		{
			this.dataList = dataList;
		}
		
		public ISearchableInitData GetInitData(string elementId)
		{
			foreach(ISearchableInitData data in dataList)
			{
				// The first match wins; string == compares ordinally, so ids must match in case.
				if(data.GetId() == elementId)
				{
					return data;
				}
			}
			
			return null;
		}
		
		public ISearchableInitDataAdapter GetAdapter()
		{
			if(dataAdaper == null)
			{
				dataAdaper = new SearchableInitDataAdapter(this);
			}
			
			return dataAdaper;
		}
		
		public class SearchableInitDataAdapter : ISearchableInitDataAdapter
		{
			private SearchDataManager manager;
			
			public SearchableInitDataAdapter(SearchDataManager manager)
			{
				this.manager = manager;
			}
			
			#region ISearchableInitDataAdapter implementation
			
			public List<ISearchableInitData> GetInitDataList (ISearchable[] objects)
			{
				List<ISearchableInitData> initDatas = new List<ISearchableInitData>();
				foreach(ISearchable searchObject in objects)
				{
					// Adds one entry per object in array order; an id with no match adds null, so
					// the result always has the array's length.
					initDatas.Add(manager.GetInitData(searchObject.GetId()));
				}
				
				return initDatas;
			}
			
			#endregion
		}
		
	}
}
