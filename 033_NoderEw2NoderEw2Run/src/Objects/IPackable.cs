/*
 * Contract for objects that serialize themselves to a string and restore their state from one.
 */
using System;

namespace NoderEw2.NoderEw2Run.Objects {
	internal interface IPackable {

		String Pack();

		void Unpack(String val);

	}

}
