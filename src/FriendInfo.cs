/*
 * Holds a friend's user id, online flag and room, and works out from the last two whether the
 * friend is inside a room.
 */
using System;

public class FriendInfo
{
    [Obsolete("Use UserId.")]
    public string Name
    {
        get { return UserId; }
    }

    public string UserId { get; protected internal set; }
    public bool IsOnline { get; protected internal set; }

    public string Room { get; protected internal set; }
    public bool IsInRoom { get { return this.IsOnline && !string.IsNullOrEmpty(this.Room); } }


    public override string ToString()
    {
        // Online with a room gives "playing", online without a room gives "on master", and offline
        // gives "offline".
        return string.Format("{0}\t is: {1}", this.UserId, this.IsOnline ? this.IsInRoom ? "playing" : "on master" : "offline");
    }
}
