/*
 * Builds a request telegram in a fixed order: it sets the port, stores the data, then formats the
 * message text.
 */
using System;
using QuadeDor.run.Devices;
using QuadeDor.run.Telegrams.Abstract;

namespace QuadeDor.run.Factories
{
    internal static class FactoryRequest<U>
    {
        internal static T BuildTelegram<T>( U data, DevPort port ) where T : RequestTelegram<U>, new()
        {
            // This check can only fire for reference types; a value-type U such as int is never
            // null.
            if( data == null )
                throw new ArgumentException( "User is null!" );
            T telegram = new T();
            telegram.Port = port;
            telegram.BuildData( data );
            // Must run after BuildData, because the subclasses format the fields that BuildData
            // stored.
            telegram.BuildFullMessage();
            return telegram;
        }
    }
}
