/*
 * Wraps objective data looked up by id when constructed; a failed lookup is logged, and GetData
 * then returns null.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen.Quests
{
	public class Objective
	{
		private ObjectiveData objectiveData;
		public Objective( string id )
		{ 
			this.objectiveData = DataResources.Res.GetQuestInfoResourceManager().GetObjective( id );
			if ( objectiveData == null )
			{
				UnityEngine.Debug.LogError( "Objective data for objective id: " + id + " is null " );
			}
		}

		public ObjectiveData GetData()
		{
			return this.objectiveData;
		}

	}

}
