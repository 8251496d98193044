/*
 * Declares a store of associations between an intellect id and device ids, in two parallel shapes:
 * one device id per association, or two of them typed TDevice1 and TDevice2. Each shape has the
 * same set of operations: hand over or read a whole collection, add, update, and remove or find a
 * single association by any one of its ids. Every method takes a string name first, the same kind
 * of name that CreateTable in the database variant takes for a table.
 */
namespace CSharpRunUtils.AssociationStorage
{
    interface IAssociationStorage
    {
        void SetAll<TIntelelct, TDevice>(string name, AssociationCollection<TIntelelct, TDevice> associationCollection);
        AssociationCollection<TIntelelct, TDevice> GetAll<TIntelelct, TDevice>(string name);
        /// <summary>
        /// Add reports its outcome as a bool, while Update and the Remove and Find methods each
        /// return an Association object rather than a flag.
        /// </summary>
        bool Add<TIntelelct, TDevice>(string name, Association<TIntelelct, TDevice> association);
        Association<TIntelelct, TDevice> Update<TIntelelct, TDevice>(string name, Association<TIntelelct, TDevice> association);
        /// <summary>
        /// Removal and lookup are offered from either side of the pair, by the intellect id or by
        /// the device id.
        /// </summary>
        Association<TIntelelct, TDevice> RemoveByIntelelctId<TIntelelct, TDevice>(string name, TIntelelct intellectId);
        Association<TIntelelct, TDevice> RemoveByDeviceId<TIntelelct, TDevice>(string name, TDevice deviceId);
        Association<TIntelelct, TDevice> FindByIntellectId<TIntelelct, TDevice>(string name, TIntelelct intellectId);
        Association<TIntelelct, TDevice> FindByDeviceId<TIntelelct, TDevice>(string name, TDevice deviceId);

        /// <summary>
        /// The three-type overloads mirror the two-type ones, with separate remove and find methods
        /// for each device id, because TDevice1 and TDevice2 can be different types.
        /// </summary>
        void SetAll <TIntelelct, TDevice1, TDevice2>(string name, AssociationCollection<TIntelelct, TDevice1, TDevice2> associationCollection);
        AssociationCollection<TIntelelct, TDevice1, TDevice2> GetAll<TIntelelct, TDevice1, TDevice2>(string name);
        bool Add<TIntelelct, TDevice1, TDevice2>(string name, Association<TIntelelct, TDevice1, TDevice2> association);
        Association<TIntelelct, TDevice1, TDevice2> Update<TIntelelct, TDevice1, TDevice2>(string name, Association<TIntelelct, TDevice1, TDevice2> association);
        Association<TIntelelct, TDevice1, TDevice2> RemoveByIntelelctId<TIntelelct, TDevice1, TDevice2>(string name, TIntelelct intellectId);
        Association<TIntelelct, TDevice1, TDevice2> RemoveByDeviceId1<TIntelelct, TDevice1, TDevice2>(string name, TDevice1 deviceId1);
        Association<TIntelelct, TDevice1, TDevice2> RemoveByDeviceId2<TIntelelct, TDevice1, TDevice2>(string name, TDevice2 deviceId2);
        Association<TIntelelct, TDevice1, TDevice2> FindByIntellectId<TIntelelct, TDevice1, TDevice2>(string name, TIntelelct intellectId);
        Association<TIntelelct, TDevice1, TDevice2> FindByDeviceId1<TIntelelct, TDevice1, TDevice2>(string name, TDevice1 deviceId1);
        Association<TIntelelct, TDevice1, TDevice2> FindByDeviceId2<TIntelelct, TDevice1, TDevice2>(string name, TDevice2 deviceId2);
    }
}
