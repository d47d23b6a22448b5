/*
 * Holds the player's friend list, plus a pool of random users stored both as user data and as a
 * separate id list, and a timer value. Every lookup matches on GetId. GetRandomUsers drops anyone
 * who is now a friend, and AddFriendFromRandomUser moves matching entries from the pool into
 * friends. The lists are kept as the references passed in, so callers holding them see these
 * changes.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.Data;

namespace Veltafen.Network {
  public class FriendsManager {
    private List<UserData> friends;
    private List<long> randomUsersIds;
    private List<UserData> randomUsers;
    private int randomTimer;

   
    public FriendsManager(List<UserData> friends) {
      this.friends = friends;
    }

    /// <summary>
    /// friends stays null until SetFriends is called. IsFriend returns false on null, but
    /// GetFriend, AddFriend, ContainsFriend and DeleteFriend iterate friends directly and need it
    /// set first.
    /// </summary>
    public FriendsManager() {
      this.friends = null;
    }

    public void SetFriends(List<UserData> fr) {
      this.friends = fr;
    }

    public List<UserData> GetFriends() {
      return this.friends;
    }

    public bool IsFriend(long id) {
      if (friends != null) {
        foreach (UserData d in friends) {
          if (d.GetId() == id) {
            return true;
          }
        }
      }
      return false;
    }

    public void SetRandomUsersIds(List<long> ids) {
      this.randomUsersIds = ids;
    }

    public List<long> GetRandomUsersIds() {
      return this.randomUsersIds;
    }

    public void SetRandomUsers(List<UserData> randUsers) {
      this.randomUsers = randUsers;
    }

    /// <summary>
    /// Rebuilds the pool without current friends and stores that list back, so the returned list is
    /// the stored one. For example, pool ids 1, 2, 3 with friend 2 yields and keeps 1, 3. A null
    /// pool becomes empty.
    /// </summary>
    public List<UserData> GetRandomUsers() {
      List<UserData> result = new List<UserData>();

      if (this.randomUsers == null) {
        this.randomUsers = new List<UserData>();
      }
      
      foreach (UserData d in randomUsers) {
        if (!IsFriend(d.GetId())) {
          result.Add(d);
        }
      }
      this.randomUsers = result;
      return this.randomUsers;
    }

    public int GetRandomTimer() {
      return this.randomTimer;
    }

    public void SetRandomTimer(int tm) {
      this.randomTimer = tm;
    }

    /// <summary>
    /// Checks the saved id list, not randomUsers, so it can be true before any user data is loaded.
    /// </summary>
    public bool HasSavedRandomUsers() {
      if (randomUsersIds != null && randomUsersIds.Count != 0) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Needs randomUsers set first, through SetRandomUsers or GetRandomUsers.
    /// </summary>
    public bool ContainsRandomUser(long randomUserId) {
      foreach (UserData d in this.randomUsers) {
        if (d.GetId() == randomUserId) {
          return true;
        }
      }
      return false;
    }

    public UserData GetRandomUser(long randomUserId) {
      foreach (UserData d in this.randomUsers) {
        if (d.GetId() == randomUserId) {
          return d;
        }
      }
      return null;
    }

    public void AddFriendFromRandomUser(long randomUserId) {
      if (ContainsRandomUser(randomUserId) && !IsFriend(randomUserId)) {
        // Matches are collected first and removed afterwards, because removing from a List inside
        // its own foreach throws.
        List<UserData> toRemove = new List<UserData>();
        foreach (UserData d in this.randomUsers) {
          if (d.GetId() == randomUserId) {
            toRemove.Add(d);
          }
        }
        
        foreach (UserData d in toRemove) {
          this.randomUsers.Remove(d);
          // randomUsersIds must be non-null here. Each Remove drops one occurrence of the id.
          this.randomUsersIds.Remove(d.GetId());
        }

        foreach (UserData d in toRemove) {
          this.friends.Add(d);
        }
      }
    }

    public UserData GetFriend(long id) {
      foreach (UserData d in friends) {
        if (d.GetId() == id) {
          return d;
        }
      }
      // An id not in friends falls back to the storage user manager, so a non-friend can be
      // returned. The result is null only if neither has it.
      UserData ud = Game.StorageManager.GetUserManager().GetUser(id);
      if (ud != null) {
        return ud;
      }
      return null;
    }

    public void AddFriend(UserData data) {
      // A second entry with an existing id is ignored.
      if (!this.ContainsFriend(data.GetId())) {
        this.friends.Add(data);
      }
    }

    public bool ContainsFriend(long id) {
      foreach (UserData d in friends) {
        if (d.GetId() == id) {
          return true;
        }
      }
      return false;
    }

    public void DeleteFriend(long second) {
      // Uses the same collect-then-remove pattern, and every entry with the id is removed.
      List<UserData> toRemove = new List<UserData>();
      foreach (UserData d in friends) {
        if (d.GetId() == second) {
          toRemove.Add(d);
        }
      }

      foreach (UserData d in toRemove) {
        friends.Remove(d);
      }
    }
  }
}
