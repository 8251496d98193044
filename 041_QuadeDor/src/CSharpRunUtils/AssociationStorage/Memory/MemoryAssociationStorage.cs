/*
 * Keeps named association collections in memory, each holding either pairs (an intellect id and
 * one device id) or triples (an intellect id and two device ids). Create registers an empty
 * collection under a name, and every other operation looks that name up through the private get
 * helpers. Those helpers return null both for an unknown name and for a name whose collection was
 * created with other type arguments, and every caller turns that null into NotFoundException.
 * Single-association operations act on the stored collection directly. SetAll and GetAll instead
 * work through a new collection built from the one passed in or stored.
 */
using System;
using System.Collections.Generic;

namespace CSharpRunUtils.AssociationStorage.Memory
{
	internal class MemoryAssociationStorage : IAssociationStorage
	{
		// Private members

		private Dictionary<string, object> _collections;

		// Constructors

		public MemoryAssociationStorage()
		{
			// Values are typed object so that one dictionary can hold collections of both arities
			// and of any type arguments; keys are the names given to Create, compared with the
			// default case-sensitive ordinal string comparer.
			_collections = new Dictionary<string, object>();
		}

		// IAssociationStorage Members

		public void Create<TIntellect, TDevice>(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}

			// The name check spans both arities, so a name already used by a pair collection
			// cannot be reused for a triple collection, and the reverse also holds.
			if (_collections.ContainsKey(name))
			{
				throw new AlreadyExistsException(name);
			}

			_collections.Add(name, new AssociationCollection<TIntellect, TDevice>());
		}

		public void Create<TIntellect, TDevice1, TDevice2>(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}

			if (_collections.ContainsKey(name))
			{
				throw new AlreadyExistsException(name);
			}

			_collections.Add(name, new AssociationCollection<TIntellect, TDevice1, TDevice2>());
		}

		public void SetAll<TIntellect, TDevice>(string name, AssociationCollection<TIntellect, TDevice> associationCollection)
		{
			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}

            if(associationCollection == null)
            {
                throw new ArgumentNullException(nameof(associationCollection));
            }

			// Existence is checked with the same type arguments, so SetAll only replaces an entry
			// that Create made with exactly these types and never adds a new name; after
			// Create<int, string>("a"), SetAll<int, int>("a", c) throws NotFoundException.
			if (get<TIntellect, TDevice>(name) == null)
			{
				throw new NotFoundException(name);
			}

			// The stored entry is a new collection constructed from the argument, not the argument
			// instance itself.
			_collections[name] = new AssociationCollection<TIntellect, TDevice>(associationCollection);
        }

		public AssociationCollection<TIntellect, TDevice> GetAll<TIntellect, TDevice>(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}

			var associationCollection = get<TIntellect, TDevice>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            // The caller receives a new collection built from the stored one rather than the
            // stored instance that Add, Update and the Remove methods change.
            return new AssociationCollection<TIntellect, TDevice>(associationCollection);
        }

        public bool Add<TIntellect, TDevice>(string name, Association<TIntellect, TDevice> association)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (association == null)
            {
                throw new ArgumentNullException(nameof(association));
            }

            var associationCollection = get<TIntellect, TDevice>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            // Unlike SetAll and GetAll, this works on the stored collection in place; the bool
            // result, including what happens on a duplicate, comes from AssociationCollection.Add.
            return associationCollection.Add(association);
        }

        public Association<TIntellect, TDevice> Update<TIntellect, TDevice>(string name, Association<TIntellect, TDevice> association)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (association == null)
            {
                throw new ArgumentNullException(nameof(association));
            }

            var associationCollection = get<TIntellect, TDevice>(name);
            if (associationCollection == null)
            {
                throw new NotFoundException(name);
            }

            // The result is whatever AssociationCollection.Update returns; this layer adds only
            // the null and name checks.
            return associationCollection.Update(association);
        }

        public Association<TIntellect, TDevice> RemoveByIntelelctId<TIntellect, TDevice>(string name, TIntellect intellectId)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // For a non-nullable value type such as int, comparing an unconstrained generic to
            // null is always false, so this check only fires for reference or nullable id types.
            if (intellectId == null)
            {
                throw new ArgumentNullException(nameof(intellectId));
            }

            var associationCollection = get<TIntellect, TDevice>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            // The removed association, or whatever the collection returns when no entry matches,
            // is passed back unchanged.
            return associationCollection.RemoveByIntellectId(intellectId);
        }

        public Association<TIntellect, TDevice> RemoveByDeviceId<TIntellect, TDevice>(string name, TDevice deviceId)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (deviceId == null)
            {
                throw new ArgumentNullException(nameof(deviceId));
            }

			var associationCollection = get<TIntellect, TDevice>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return associationCollection.RemoveByDeviceId(deviceId);
        }

        public Association<TIntellect, TDevice> FindByIntellectId<TIntellect, TDevice>(string name, TIntellect intellectId)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (intellectId == null)
            {
                throw new ArgumentNullException(nameof(intellectId));
            }

            var associationCollection = get<TIntellect, TDevice>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            // Lookups do not change the stored collection; a missing id is reported by the
            // collection's return value, not by an exception here.
            return associationCollection.FindByIntellectId(intellectId);
        }

        public Association<TIntellect, TDevice> FindByDeviceId<TIntellect, TDevice>(string name, TDevice deviceId)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (deviceId == null)
            {
                throw new ArgumentNullException(nameof(deviceId));
            }

			var associationCollection = get<TIntellect, TDevice>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return associationCollection.FindByDeviceId(deviceId);
        }

        public void SetAll<TIntellect, TDevice1, TDevice2>(string name, AssociationCollection<TIntellect, TDevice1, TDevice2> associationCollection)
		{
			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}

			if (associationCollection == null)
			{
				throw new ArgumentNullException(nameof(associationCollection));
			}

			// Mirrors the pair version: a name created as a pair collection, or with other type
			// arguments, counts as not found for this triple overload.
			if (get<TIntellect, TDevice1, TDevice2>(name) == null)
			{
				throw new NotFoundException(name);
			}

			// The triple collection is likewise replaced by a new instance constructed from the
			// argument.
			_collections[name] = new AssociationCollection<TIntellect, TDevice1, TDevice2>(associationCollection);
        }

		public AssociationCollection<TIntellect, TDevice1, TDevice2> GetAll<TIntellect, TDevice1, TDevice2>(string name)
		{
			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}

			var associationCollection = get<TIntellect, TDevice1, TDevice2>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return new AssociationCollection<TIntellect, TDevice1, TDevice2>(associationCollection);
        }

        public bool Add<TIntellect, TDevice1, TDevice2>(string name, Association<TIntellect, TDevice1, TDevice2> association)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (association == null)
            {
                throw new ArgumentNullException(nameof(association));
            }

            var associationCollection = get<TIntellect, TDevice1, TDevice2>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return associationCollection.Add(association);
        }

        public Association<TIntellect, TDevice1, TDevice2> Update<TIntellect, TDevice1, TDevice2>(string name, Association<TIntellect, TDevice1, TDevice2> association)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (association == null)
            {
                throw new ArgumentNullException(nameof(association));
            }

            var associationCollection = get<TIntellect, TDevice1, TDevice2>(name);
            if (associationCollection == null)
            {
                throw new NotFoundException(name);
            }

            return associationCollection.Update(association);
        }

        public Association<TIntellect, TDevice1, TDevice2> RemoveByIntelelctId<TIntellect, TDevice1, TDevice2>(string name, TIntellect intellectId)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (intellectId == null)
            {
                throw new ArgumentNullException(nameof(intellectId));
            }

            var associationCollection = get<TIntellect, TDevice1, TDevice2>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return associationCollection.RemoveByIntellectId(intellectId);
        }

        /// <summary>
        /// The two device-id variants differ only in which device column the collection is asked to
        /// search.
        /// </summary>
        public Association<TIntellect, TDevice1, TDevice2> RemoveByDeviceId1<TIntellect, TDevice1, TDevice2>(string name, TDevice1 deviceId1)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (deviceId1 == null)
            {
                throw new ArgumentNullException(nameof(deviceId1));
            }

			var associationCollection = get<TIntellect, TDevice1, TDevice2>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return associationCollection.RemoveByDeviceId1(deviceId1);
        }

        public Association<TIntellect, TDevice1, TDevice2> RemoveByDeviceId2<TIntellect, TDevice1, TDevice2>(string name, TDevice2 deviceId2)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (deviceId2 == null)
            {
                throw new ArgumentNullException(nameof(deviceId2));
            }

			var associationCollection = get<TIntellect, TDevice1, TDevice2>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return associationCollection.RemoveByDeviceId2(deviceId2);
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByIntellectId<TIntellect, TDevice1, TDevice2>(string name, TIntellect intellectId)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (intellectId == null)
            {
                throw new ArgumentNullException(nameof(intellectId));
            }

            var associationCollection = get<TIntellect, TDevice1, TDevice2>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return associationCollection.FindByIntellectId(intellectId);
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByDeviceId1<TIntellect, TDevice1, TDevice2>(string name, TDevice1 deviceId1)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (deviceId1 == null)
            {
                throw new ArgumentNullException(nameof(deviceId1));
            }

			var associationCollection = get<TIntellect, TDevice1, TDevice2>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return associationCollection.FindByDeviceId1(deviceId1);
        }

        public Association<TIntellect, TDevice1, TDevice2> FindByDeviceId2<TIntellect, TDevice1, TDevice2>(string name, TDevice2 deviceId2)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (deviceId2 == null)
            {
                throw new ArgumentNullException(nameof(deviceId2));
            }

			var associationCollection = get<TIntellect, TDevice1, TDevice2>(name);
			if (associationCollection == null)
			{
				throw new NotFoundException(name);
			}

            return associationCollection.FindByDeviceId2(deviceId2);
        }

		// Private Methods

		private AssociationCollection<TIntellect, TDevice> get<TIntellect, TDevice>(string name)
		{
			object _associationCollection = null;
			// Every public caller checks name for null first, because Dictionary.TryGetValue
			// throws ArgumentNullException on a null key; the is test then rejects an entry of the
			// other arity or with other type arguments, so a type mismatch looks the same as a
			// missing name.
			if (!_collections.TryGetValue(name, out _associationCollection) || (_associationCollection is AssociationCollection<TIntellect, TDevice>) == false)
			{
				return null;
			}

			// The as cast cannot yield null here, because the is test above has already passed.
			return _associationCollection as AssociationCollection<TIntellect, TDevice>;
		}

		private AssociationCollection<TIntellect, TDevice1, TDevice2> get<TIntellect, TDevice1, TDevice2>(string name)
		{
			object _associationCollection = null;
			// The same lookup as the pair helper, filtered on the three-argument collection type.
			if (!_collections.TryGetValue(name, out _associationCollection) || (_associationCollection is AssociationCollection<TIntellect, TDevice1, TDevice2>) == false)
			{
				return null;
			}

			return _associationCollection as AssociationCollection<TIntellect, TDevice1, TDevice2>;
		}
	}
}
