namespace QuadeDor
{
    /// <summary>Objects of each registered type, looked up by index.</summary>
    internal interface IReadOnlyIndex<TIndex>
    {
        bool HasIndex<T>();
        bool Contains<T>(TIndex idx);
        T Find<T>(TIndex idx);
    }

    internal interface IIndex<TIndex> : IReadOnlyIndex<TIndex>
    {
        IIndex<TIndex> Register<T>();
        void Set<T>(TIndex idx, T value);
        bool Remove<T>(TIndex idx, out T value);
    }
}
