namespace CSharpRunUtils.IntellectTree.Synchronization
{
    /// <summary>What Synchronizer may do with a node (007's SyncObject.cs holds the same enum beside its own SyncObject).</summary>
    internal enum SyncOptions
    {
        None = 0x0,
        Delete = 0x1,
        Update = 0x2,
        Create = 0x4,
        SyncChildren = 0x8,
        All = Delete | Update | Create | SyncChildren
    }
}
