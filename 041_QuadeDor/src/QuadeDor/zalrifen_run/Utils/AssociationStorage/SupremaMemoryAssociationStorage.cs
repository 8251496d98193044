/*
 * Keeps the four association tables only in memory. The constructor creates each table under the
 * base-class names with the same type pairs, and there is no open or close step.
 */
using CSharpRunUtils.AssociationStorage;
using CSharpRunUtils.AssociationStorage.Memory;

namespace QuadeDor.zalrifen_run.Utils.AssociationStorage
{
	internal sealed class SupremaMemoryAssociationStorage: SupremaAbstractAssociationStorage
	{
		private MemoryAssociationStorage _associationStorage;

		protected override IAssociationStorage AssociationStorage { get { return _associationStorage; } }

		public SupremaMemoryAssociationStorage()
		{
			_associationStorage = new MemoryAssociationStorage();
			_associationStorage.Create<int, uint>(TIME_ZONE);
			_associationStorage.Create<int, uint>(ACCESS_LEVEL);
			_associationStorage.Create<string, uint>(LOCK_UNLOCK_ZONE);
			_associationStorage.Create<string, string>(PERSON);
		}
	}
}
