/*
 * API connection states and a generic handler for typed state-change events.
 */
namespace QuadeDor
{
    internal enum ApiState { Disconnected, Connected }

    internal delegate void StateEvent<T>(object sender, StateEventArgs<T> e);
}
