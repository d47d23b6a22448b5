/*
 * Base type for checks that report validity and a ConditionType. RestoreRenewaleCondition rebuilds
 * a concrete condition from saved info for three types.
 */
using UnityEngine;


namespace Veltafen
{
	public abstract class Condition
	{
		public abstract bool IsValid();

		public abstract ConditionType GetConditionType();

		
		/// <summary>
		/// Any other saved type yields null, so callers must handle a null result.
		/// </summary>
		public static Condition RestoreRenewaleCondition(RenewableConditionSaveInfo saveInfo)
		{
			if(saveInfo.conditionType == ConditionType.random)
			{
				return new RandomCondition(saveInfo.randomPercent);
			}
			else if(saveInfo.conditionType == ConditionType.last_search_room_id)
			{
				return new LastSearchRoomIdCondition(saveInfo.lastSearchRoomId);
			}
			else if(saveInfo.conditionType == ConditionType.last_helped_patient)
			{
				return new LastHelpedPatientCondition(saveInfo.patientId);
			}

			return null;
		}
	}
}
