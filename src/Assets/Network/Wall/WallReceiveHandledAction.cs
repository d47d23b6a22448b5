/*
 * Three handler classes turn wall network results into calls on optional delegates: an entry
 * added, an entry deleted, and a wall received. Each class has a success method that passes the
 * result to action and a failure method that calls failAction. Either method does nothing when its
 * delegate is unset; both delegate fields come from TwoStateHandler.
 */
using UnityEngine;
using System;
using Veltafen.Network;

[AddComponentMenu("Network/Wall Entry Added Handler")]
public class WallEntryAddedHandler : TwoStateHandler<Action<IWallEntry>,Action>
{
    public void OnWallEntryAdded(IWallEntry we)
    {
        if(this.action != null)
            this.action(we);
    }

    public void OnWallEntryAddedFail()
    {
        if (this.failAction != null)
            this.failAction();
    }
}


public class WallEntryDeletedHandler : TwoStateHandler<Action<long, long>, Action>
{
    public void OnWallEntryDeleted(long wallId, long msgId)
    {
        if (this.action != null)
            this.action(wallId, msgId);
    }

    public void OnWallEntryDeletedFail()
    {
        if (this.failAction != null)
            this.failAction();
    }
}

public class WallReceivedHandler : TwoStateHandler<Action<Wall>, Action>
{
    public void OnWallReceivedSuccess(Wall w)
    {
        if (this.action != null)
            this.action(w);
    }

    public void OnWallReceivedFailed()
    {
        if (this.failAction != null)
            this.failAction();
    }
}
