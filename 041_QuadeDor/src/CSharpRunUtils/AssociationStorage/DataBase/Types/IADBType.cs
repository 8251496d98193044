/*
 * Maps a value type T to an SQL column type, and converts values between T and object in both
 * directions.
 */
using System;

namespace CSharpRunUtils.AssociationStorage.DataBase.Types
{
    interface IADBType<T>
    {
        string SqlType { get; }

        T ToValue(Object value);
        Object ToObject(T value);
    }
}
