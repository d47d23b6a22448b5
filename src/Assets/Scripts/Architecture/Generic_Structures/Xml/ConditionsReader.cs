/*
 * Turns the condition elements under one XML node into a list of Condition objects. Read walks the
 * node's direct children and keeps only elements named condition. For each one it picks a
 * Condition subclass by the name attribute and passes that class the other attributes, read as
 * int, string or GameMode. The list keeps document order and keeps duplicates as separate entries.
 * Unknown names are logged and skipped, but a missing attribute, a non-numeric int or an unknown
 * enum name throws and ends the whole read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

namespace Veltafen {
	/// <summary>
	/// Holds no state, so one instance can read any number of nodes.
	/// </summary>
	public class ConditionsReader {	
		public ConditionsReader() {
			
		}
	
	
  	/// <summary>
  	/// Only direct children are scanned, so deeper conditions are not found; a null parent throws
  	/// on ChildNodes.
  	/// </summary>
  	public List<Condition>  Read( XmlNode parent ) {
      List<Condition>    result = new List<Condition>();
			foreach (XmlNode node in parent.ChildNodes) {
        // Text and comment nodes and other elements fail this case-sensitive test and are ignored.
        if ( node.Name == "condition" ) {
					// A condition element with no name attribute gets null from the indexer, so
					// .Value throws NullReferenceException here.
					switch (node.Attributes["name"].Value ) {
						
						case "player_level_ge":           result.Add(new PlayerLevelGECondition( int.Parse( node.Attributes["value"].Value ) ) );
							break;
							
							
						case "last_search_room":          result.Add(new LastSearchRoomIdCondition( int.Parse( node.Attributes["value"].Value ) ) );
							break;
							
							
						// Enum.Parse is case-sensitive, throws ArgumentException for a name that
						// is not a GameMode member, and also accepts a numeric string as the
						// underlying value.
						case "last_search_mode":          result.Add( new LastSearchModeCondition( (GameMode) System.Enum.Parse( typeof( GameMode ), node.Attributes["value"].Value ) ) );
							break;
							
							
						case "rnd":                       result.Add( new RandomCondition( int.Parse ( node.Attributes["value"].Value ) ) ); 
							break;
							
							
						// The constructor takes the counter first and then the quest id, the
						// reverse of the order the attributes are read elsewhere.
						case "search_counter_ge":         result.Add( new SearchCounterGECondition( int.Parse ( node.Attributes["value"].Value ),  node.Attributes["quest"].Value ) ); 							
							break;
							
							
						case "prequest_completed":        result.Add( new PreQuestCompletedCondition( node.Attributes["value"].Value ) );
							break;			
							
							
            case "story_collection_is_charged": result.Add( new StoryCollectionIsChargedCondition( node.Attributes["collection_id"].Value ) );
              break;
              
							
            case "current_chapter_equal":     result.Add( new CurrentChapterEqualCondition( int.Parse( node.Attributes["value"].Value ) ) );
              break;
							
							
            case "last_killed_enemy_id":      result.Add( new LastKilledEnemyIdCondition( node.Attributes["value"].Value ) );
              break;
              
              
            // The constructor order is quest id, enemy id, count, so the attributes must be passed
            // in that order.
            case "number_killed_enemies_ge":  result.Add( new NumberKilledEnemiesGECondition( node.Attributes["quest"].Value, node.Attributes["enemy_id"].Value, int.Parse ( node.Attributes["value"].Value ) ) );
              break;
							
							
						case "quest_running":             result.Add( new QuestRunningCondition( node.Attributes["quest"].Value ) );
							break;
							
			
						case "last_helped_patient":       result.Add( new LastHelpedPatientCondition( node.Attributes["value"].Value ) );
							break;
							
							
						case "current_game_mode_is":      result.Add( new CurrentGameModeIsCondition( (GameMode) System.Enum.Parse( typeof( GameMode ), node.Attributes["value"].Value ) ) );
							break;
							
							
            case "achievment_rank_opened":    result.Add( new AchievmentRankOpenedCondition( node.Attributes["achievment_id"].Value, int.Parse( node.Attributes["rank"].Value ) ) );
              break;
              
              
            case "game_counter_var_ge":       result.Add( new GameCounterVarGECondition( node.Attributes["var_name"].Value, int.Parse( node.Attributes["count"].Value ) ) );
              break;
						
						
						case "custom_action":							result.Add( new CustomActionCondition( node.Attributes["action"].Value ) ); 
							break;
							
							
						// This name builds LastChargedCollectionIsCondition, while
						// story_collection_is_charged above builds
						// StoryCollectionIsChargedCondition.
						case "collection_is_charged":     result.Add( new LastChargedCollectionIsCondition( node.GetStringAttribute( "collection_id" ) ) );
							break;
							
							
						case "total_patient_counter_ge":  result.Add( new TotalPatientCounterGeCondition( node.Attributes["quest"].Value, int.Parse( node.Attributes["value"].Value ) ) );
							break;
							
							
				    case "side_collection_element_found": result.Add( new CollectionElementFindedCondition( node.GetStringAttribute( "element_id" ) ) );
							break;
              
              
						// Logging and skipping lets the rest of the list still be built.
						default:                          Debug.LogError ( "Not exist condition with name: " + node.Attributes["name"].Value ); break;
						              
					}//end switch
				}
			}
			// The list is empty when parent has no condition children.
			return result;
		}
	}
}
