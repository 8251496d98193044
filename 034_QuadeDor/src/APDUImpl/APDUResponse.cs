/*
 * Splits a raw card reply into its trailing two status bytes and the preceding payload. Callers
 * convert it to another type through a delegate.
 */
using System;
using System.Linq;

namespace QuadeDor.APDUImpl {
    class APDUResponse:IDeserializer {
        internal const byte OK=0x90;

		internal byte SW1 {get;private set;}
		internal byte SW2 {get;private set;}
        internal byte[] Data {get;private set;}

		APDUResponse() {}
		
	    internal static APDUResponse Parse(byte[] data){
			var l=data.Length;
			var r=new APDUResponse();
			
			// Input shorter than two bytes throws on indexing; a two-byte reply gives empty Data.
			r.SW1=data[l-2];
			r.SW2=data[l-1];
			r.Data=data.Take(l-2).ToArray();
			
			return r;
	    }
		
        public T Deserialize<T>(Func<APDUResponse,T> func) {
			if(func==null)
				throw new NullReferenceException();
			
			return func.Invoke(this); 
        }
	}
}
