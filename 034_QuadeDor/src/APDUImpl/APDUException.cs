/*
 * Carries a card reply's status bytes and optional payload alongside an error message.
 */
using System;
using System.Collections.ObjectModel;

namespace QuadeDor.APDUImpl {
	class APDUException:Exception {
		internal byte SW1 {get;private set;}
		internal byte SW2 {get;private set;}
        internal ReadOnlyCollection<byte> ResponseData {get;private set;}
		
		internal APDUException(byte sw1,byte sw2,byte[] data,string errorDescription):base(errorDescription) {
			SW1=sw1;
			SW2=sw2;
			// Null input stays null rather than becoming an empty collection.
			ResponseData=data!=null ? new ReadOnlyCollection<byte>(data) : null;
		}
	}
}
