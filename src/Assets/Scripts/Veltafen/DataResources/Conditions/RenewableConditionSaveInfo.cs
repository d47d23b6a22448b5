/*
 * A flat save record shared by several condition types; each type fills conditionType plus only
 * its own fields and leaves the rest at their defaults.
 */
using UnityEngine;

namespace Veltafen {
  public class RenewableConditionSaveInfo {
    public ConditionType   conditionType;
    public string conditionEnemyId;
    public int conditionCount;
    public string conditionQuestId;
    public string patientId;
    public int randomPercent;
    public int lastSearchRoomId;
    public int totalPatientCounter;
    public string conditionSideCollectionElementId;
  }
}
