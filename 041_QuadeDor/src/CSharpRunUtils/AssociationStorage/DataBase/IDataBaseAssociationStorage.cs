/*
 * Extends the association storage contract with database lifecycle calls to create a file, open
 * and close it, and with table creation for associations of an intellect id with one or two device
 * ids, each id column typed by an IADBType.
 */
using CSharpRunUtils.AssociationStorage.DataBase.Types;

namespace CSharpRunUtils.AssociationStorage.DataBase
{
    interface IDataBaseAssociationStorage : IAssociationStorage
    {
        void CreateDataBase(string fileName);
        void Open();
        void Close();

        void CreateTable<TIntellect, TDevice>(string name, IADBType<TIntellect> intellectIdType, IADBType<TDevice> deviceIdType);
        void CreateTable<TIntellect, TDevice1, TDevice2>(string name, IADBType<TIntellect> intellectIdType, IADBType<TDevice1> deviceIdType1, IADBType<TDevice2> deviceIdType2);

    }
}
