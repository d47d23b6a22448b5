/*
 * Tracks which story-collection elements and complete sets the player holds, as two lists of
 * string ids saved under one key. AddElement and Collect ignore duplicates and trigger a full
 * Game.Save. The Remove methods only reset memory and leave saving to the caller. IsFullCollection
 * checks a collection definition from the resources against the held elements.
 */
using System;
using System.Collections.Generic;
using Veltafen;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
  public class PlayerStoryCollectionManager : ISaveableObject, ISaveable<PlayerStoryCollectionManager.SaveData>
  {
    private List<string> elements = new List<string>();
    private List<string> collectedSets = new List<string>();

    public PlayerStoryCollectionManager()
    {
    }

    public bool Contains(string id)
    {
      bool flag = this.elements.Contains(id);
      return flag;
    }

    /// <summary>
    /// Returns true when every element id of the collection is held, so a collection with no
    /// elements counts as full.
    /// </summary>
    public bool IsFullCollection(string collectionId)
    {
      bool result = true;
      StoryCollectionData collection = Res.GetStoryCollectionManager().GetCollection(collectionId);
      foreach (StoryCollectionElementData current in collection.GetElements())
      {
        if (!this.elements.Contains(current.GetId()))
        {
          result = false;
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// A repeated id returns early, so no log and no save happen for it.
    /// </summary>
    public void AddElement(string id)
    {
      if (this.Contains(id))
      {
        return;
      }
      Debug.Log("AddElement with id= " + id);
      this.elements.Add(id);
      Game.Save();
    }

    /// <summary>
    /// The set message goes out only the first time a set is collected, but Game.Save runs on every
    /// call.
    /// </summary>
    public void Collect(string collection)
    {
      if (!this.collectedSets.Contains(collection))
      {
        this.collectedSets.Add(collection);
        MessageSender.StorySetWasCharged(collection);
      }
      Game.Save();
    }

    public bool IsCollectedSet(string collection)
    {
      return this.collectedSets.Contains(collection);
    }

    /// <summary>
    /// New lists are assigned rather than the old ones being cleared, so a SaveData built earlier
    /// keeps the old contents.
    /// </summary>
    public void RemoveAll()
    {
      this.elements = new List<string>();
      this.collectedSets = new List<string>();
    }

    public void Clear()
    {
      this.RemoveAll();
    }

    public void RemoveElements()
    {
      this.elements = new List<string>();
    }

    public void RemoveCollections()
    {
      this.collectedSets = new List<string>();
    }

    public class SaveData
    {
      public List<string> Elements;
      public List<string> Sets;
    }

    /// <summary>
    /// The SaveData shares the live lists, so elements added later appear in it until the lists are
    /// replaced.
    /// </summary>
    public PlayerStoryCollectionManager.SaveData GetSaveable()
    {
      PlayerStoryCollectionManager.SaveData result = new PlayerStoryCollectionManager.SaveData
      {
        Elements = this.elements,
        Sets = this.collectedSets
      };
      return result;
    }

    public void Save()
    {
      SaveManager.Save<PlayerStoryCollectionManager.SaveData>(this);
    }

    /// <summary>
    /// Saved lists are adopted as they are. With no save, both lists start empty.
    /// </summary>
    public void Load()
    {
      PlayerStoryCollectionManager.SaveData saveData = SaveManager.Load<PlayerStoryCollectionManager.SaveData>(this);
      if (saveData != null)
      {
        this.elements = saveData.Elements;
        this.collectedSets = saveData.Sets;
      }
      else
      {
        this.elements = new List<string>();
        this.collectedSets = new List<string>();
      }
    }

    public string GetSaveKey()
    {
      return "STORY_COLLECTIONS";
    }
  }
}
