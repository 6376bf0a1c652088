/*
 * Event visibility states, numbered from 1, so zero matches neither.
 */
namespace GooglePlayGames.BasicApi.Events
{
    using UnityEngine;

    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2
    }
}
