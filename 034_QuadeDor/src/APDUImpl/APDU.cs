/*
 * Builds smart-card command APDUs as raw bytes. An APDU holds four header bytes plus optional LC,
 * data and LE. Serialize concatenates them in that order, skipping any part that is unset. Callers
 * receive replies through the deserializer interface, whose implementation hands itself to a
 * caller-supplied converter.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace QuadeDor.APDUImpl {
	interface ISerialisable {
		int Lenght{get;}
		byte[] Serialize();
	}

    interface IDeserializer {
        T Deserialize<T>(
			Func<APDUResponse,T> func); 
	}

	class APDU:ISerialisable {
		internal byte CLA {get;private set;}
	    internal byte INS {get;private set;}
	    internal byte P1 {get;private set;}
		internal byte P2 {get;private set;}
        
		int? _lc=null;
		public int LC {
			// -1 means absent, so Serialize writes no length byte.
			get { return _lc.HasValue ? _lc.Value : -1; }
			protected set {
				if(value<0 || value>65535)
					throw new NotSupportedException();
				_lc=value;
			}
		}

		int? _le=null;
		public int LE {
			get { return _le.HasValue ? _le.Value : -1; }
			protected set {
				if(value<0 || value>65535)
					throw new NotSupportedException();
				_le=value;
			}
		}
		
		public int Lenght {
			// Recomputed by serializing on every read.
			get { return Serialize().Length; }
		}
		
		IEnumerable<byte> _data;
		
		APDU() {}
		
		internal APDU(byte cla,byte ins, byte p1, byte p2,int le) {
			LE=le;
			CLA=cla; INS=ins; P1=p1; P2=p2;
		}
		
		/// <summary>
		/// Values up to 255 take one byte. Larger ones become three big-endian bytes on a
		/// little-endian host, e.g. 300 gives 00 01 2C.
		/// </summary>
		IEnumerable<byte> getLenght(int l) {
			if(l>255) {
				return BitConverter.GetBytes(l).Reverse().Skip(1);
			}
			else {
                return new byte[] { (byte) l };
			}
		}

		public byte[] Serialize() {
			var bytes=new List<byte>() {CLA,INS,P1,P2};
			
			if(LC!=-1)
				bytes.AddRange(getLenght(LC));
			
			if(_data!=null)
				bytes.AddRange(_data);
			
			if(LE!=-1)
				bytes.AddRange(getLenght(LE));
			
			return bytes.ToArray();
		}
	}
}
