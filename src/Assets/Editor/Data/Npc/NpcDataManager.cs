/*
 * collects all NPC data under one parent node: enemies, patients, one patient reward row per
 * player level, two reward chances read from the parent's own attributes and, per room, the rooms
 * it affects. Getters hand out stored lists, look enemies up by id or location, and turn a player
 * level into a reward row.
 */
using System.Collections.Generic;
using System.Xml;

namespace Veltafen.DataResources
{
	public class NpcDataManager
	{
		private List<EnemyData> enemies;
		private List<PatientData> patients;
		private List<int> patientExp;      // per player level (index level - 1)
		/// <summary>
		/// same index as patientExp; Read fills both from the same &lt;patient_reward&gt; node, so
		/// lists built there have equal length
		/// </summary>
		private List<int> patientSilver;
		private float patientExpProb;
		private float patientSilverProb;
		private Dictionary<int, List<int>> affectedLocations;

		public NpcDataManager(List<EnemyData> enemies, List<PatientData> patients, List<int> patientExp, List<int> patientSilver,
			float patientExpProb, float patientSilverProb, Dictionary<int, List<int>> affectedLocations)
		{
			this.enemies = enemies;
			this.patients = patients;
			this.patientExp = patientExp;
			this.patientSilver = patientSilver;
			this.patientExpProb = patientExpProb;
			this.patientSilverProb = patientSilverProb;
			this.affectedLocations = affectedLocations;
		}

		public EnemyData GetEnemy(string id)
		{
			foreach (EnemyData enemy in enemies)
			{
				if (enemy.GetId() == id)
				{
					return enemy;
				}
			}
			return null;
		}

		public List<EnemyData> GetEnemiesForLocation(int locationId)
		{
			List<EnemyData> result = new List<EnemyData>();
			foreach (EnemyData enemy in enemies)
			{
				// an enemy listed under several locations appears in the result for each of them,
				// in XML order
				if (enemy.GetLocations().Contains(locationId))
				{
					result.Add(enemy);
				}
			}
			return result;
		}

		public List<PatientData> GetPatients()
		{
			return patients;
		}

		// the rooms that an enemy or a patient in this room acts on
		public List<int> GetAffectedLocationsForRoom(int roomId)
		{
			List<int> rooms;
			// a room with no <affected> node gets a fresh empty list; a known room gets the stored
			// list itself, so changing it changes later results
			return affectedLocations.TryGetValue(roomId, out rooms) ? rooms : new List<int>();
		}

		public ExpReward GetPatientExpReward(int playerLevel)
		{
			// the level is clamped to the rows there are: with 3 rows, level 5 reads index 2 and
			// level 0 reads index 0; with no rows, index 0 throws ArgumentOutOfRangeException
			return new ExpReward(patientExp[System.Math.Max(1, System.Math.Min(playerLevel, patientExp.Count)) - 1]);
		}

		public SilverReward GetPatientSilverReward(int playerLevel)
		{
			return new SilverReward(patientSilver[System.Math.Max(1, System.Math.Min(playerLevel, patientSilver.Count)) - 1]);
		}

		public float GetPatientExpRewardProb()
		{
			return patientExpProb;
		}

		public float GetPatientSilverRewardProb()
		{
			return patientSilverProb;
		}

		public static NpcDataManager Read(XmlNode parent)
		{
			List<EnemyData> enemies = new List<EnemyData>();
			List<PatientData> patients = new List<PatientData>();
			List<int> exp = new List<int>();
			List<int> silver = new List<int>();
			Dictionary<int, List<int>> affected = new Dictionary<int, List<int>>();
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node.Name == "enemy")
				{
					enemies.Add(EnemyData.Read(node));
				}
				else if (node.Name == "patient")
				{
					patients.Add(new PatientData(node.GetStringAttribute("id"), node.GetStringAttribute("reward_text")));
				}
				else if (node.Name == "patient_reward")
				{
					exp.Add(node.GetIntAttribute("exp"));
					silver.Add(node.GetIntAttribute("silver"));
				}
				else if (node.Name == "affected")
				{
					List<int> rooms = new List<int>();
					// unlike enemy locations, empty entries are kept here, so an empty or
					// trailing-comma attribute makes int.Parse throw
					foreach (string s in node.GetStringAttribute("locations").Split(','))
					{
						rooms.Add(int.Parse(s));
					}
					// a room listed twice keeps only the later list
					affected[node.GetIntAttribute("room")] = rooms;
				}
			}
			return new NpcDataManager(enemies, patients, exp, silver, parent.GetFloatAttribute("exp_prob"),
				parent.GetFloatAttribute("silver_prob"), affected);
		}
	}
}
