using System;
using System.Threading;

namespace Valnotra.ValnotraRun.Objects.Commands
{
	/// <summary>
	/// Each command sets Trt and Pno, and subclasses add their own parameters to the apdu built
	/// here.
	/// </summary>
	abstract class BaseCommand
	{
		abstract protected uint Pno { get; }
		abstract protected uint Trt { get; }
		protected uint Mid { get; private set; }

		private static int lastMid;

		protected BaseCommand()
		{
			Mid = (uint)Interlocked.Increment(ref lastMid) % 16384;
		}

		public override string ToString()
		{
			return String.Format("{0} Pno: {1} Mid: {2}", GetType().Name, Pno, Mid);
		}

		internal virtual UalpApdu GetApdu()
		{
			UalpApdu ret = new UalpApdu();
			ret.trt = Trt;
			ret.pno = Pno;
			ret.mid = Mid;

			return ret;
		}

		/// <summary>
		/// An answer matches only when it is a reply (trt 2) with this command's Mid and Pno; a
		/// reply to another request is rejected.
		/// </summary>
		internal bool ParseAnswer(UalpApdu apdu)
		{
			return apdu.trt == 2 && apdu.mid == Mid && apdu.pno == Pno;
		}
	}
}
