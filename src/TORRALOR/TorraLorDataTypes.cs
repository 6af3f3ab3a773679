/*
 * Wraps short, int, long, float and double values in objects that keep each value in a native
 * CTorraLorWrapper variable, addressed by a handle, along with a local copy used as a fallback.
 * create allocates the handle, using the sp calls when bIsSp is true; get, set, add and sub go to
 * the native variable while the handle is nonzero and no wrapper call has thrown. Once any call
 * throws, m_bIsExc switches that object to the local copy for good. The finalizer releases the
 * handle with the matching release call.
 */
using System;

namespace TORRALOR
{
	/// <summary>
	/// Short-valued holder. The int and long classes repeat this pattern with wider types; float
	/// and double keep their local copy without masking.
	/// </summary>
	public class TorraLorShort
	{
		public TorraLorShort()
		{
			create(false);
		}

		public TorraLorShort(bool bIsSp)
		{
			create(bIsSp);
		}

		/// <summary>
		/// The finalizer runs on the garbage collector's thread; a zero handle, meaning allocation
		/// failed, skips the release, and an exception from the release is swallowed.
		/// </summary>
		~TorraLorShort()
		{
			if (m_handle == 0)
			{
				return;
			}

			try
			{
				if (m_bIsSp)
				{
					CTorraLorWrapper.rlsvarsp(m_handle);
				}
				else
				{
					CTorraLorWrapper.rlsvar(m_handle);
				}
			}
			catch (Exception)
			{
			}

			m_handle = 0;
		}

		/// <summary>
		/// The native variable is preferred. The local copy is decoded only when there is no handle
		/// or an earlier call threw, and a throw here switches all later calls to the local copy
		/// too.
		/// </summary>
		public short get()
		{
			if (m_handle == 0 || true == m_bIsExc)
			{
				return (short)CTorraLorWrapper.getXorValue(m_value);
			}

			try
			{
				return ((true == m_bIsSp) ? (short)CTorraLorWrapper.getnvlsp(m_handle) : (short)CTorraLorWrapper.getnvl(m_handle));
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return (short)CTorraLorWrapper.getXorValue(m_value);
		}

		public bool set(short value)
		{
			// The local copy is written first, so it holds the new value even if the native set
			// throws or returns false. With a live handle the native result is returned; otherwise
			// the result is always true.
			m_value = (short)CTorraLorWrapper.getXorValue(value);
			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return (true == m_bIsSp) ? CTorraLorWrapper.setnvlsp(m_handle, value) : CTorraLorWrapper.setnvl(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return true;
		}

		/// <summary>
		/// The sp variant rejects add and sub, returning false with neither copy changed.
		/// </summary>
		public bool add(short value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			// The value is decoded, changed, then masked again; for example, a stored 10 plus 5 is
			// decoded to 10, summed to 15, and stored as the masked form of 15.
			m_value = (short)CTorraLorWrapper.getXorValue(CTorraLorWrapper.getXorValue(m_value) + value);

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.nvlad(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		public bool sub(short value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			m_value = (short)CTorraLorWrapper.getXorValue(CTorraLorWrapper.getXorValue(m_value) - value);

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.nvlsu(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		/// <summary>
		/// If allocation throws, the handle stays 0 and m_bIsExc is set, so the object runs on the
		/// local copy from the start.
		/// </summary>
		private void create(bool bIsSp)
		{
			m_bIsSp = bIsSp;
			try
			{
				m_handle = (true == m_bIsSp) ? CTorraLorWrapper.ctsvarsp(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_SHORT) : CTorraLorWrapper.ctsvar(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_SHORT);
			}
			catch (Exception)
			{
				m_bIsExc = true;
				m_handle = 0;
			}
		}

		/// <summary>
		/// 0 when no native variable was allocated or after release.
		/// </summary>
		long m_handle;
		/// <summary>
		/// Masked local copy; get, add and sub pass it back through getXorValue to recover the
		/// number.
		/// </summary>
		short m_value;

		/// <summary>
		/// Fixed at construction; selects the sp wrapper calls and disables add and sub.
		/// </summary>
		bool m_bIsSp;
		/// <summary>
		/// Set the first time any wrapper call throws and never cleared.
		/// </summary>
		bool m_bIsExc;
	}

	/// <summary>
	/// The int form of TorraLorShort, with the same fallback rules.
	/// </summary>
	public class TorraLorInt
	{
		public TorraLorInt()
		{
			create(false);
		}

		public TorraLorInt(bool bIsSp)
		{
			create(bIsSp);
		}

		~TorraLorInt()
		{
			if (m_handle == 0)
			{
				return;
			}

			try
			{
				if (m_bIsSp)
				{
					CTorraLorWrapper.rlsvarsp(m_handle);
				}
				else
				{
					CTorraLorWrapper.rlsvar(m_handle);
				}
			}
			catch (Exception)
			{
			}

			m_handle = 0;
		}

		public int get()
		{
			if (m_handle == 0 || true == m_bIsExc)
			{
				return (int)CTorraLorWrapper.getXorValue(m_value);
			}

			try
			{
				return ((true == m_bIsSp) ? (int)CTorraLorWrapper.getnvlsp(m_handle) : (int)CTorraLorWrapper.getnvl(m_handle));
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return (int)CTorraLorWrapper.getXorValue(m_value);
		}

		public bool set(int value)
		{
			m_value = (int)CTorraLorWrapper.getXorValue(value);
			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return (true == m_bIsSp) ? CTorraLorWrapper.setnvlsp(m_handle, value) : CTorraLorWrapper.setnvl(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return true;
		}

		public bool add(int value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			m_value = (int)CTorraLorWrapper.getXorValue(CTorraLorWrapper.getXorValue(m_value) + value);

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.nvlad(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		public bool sub(int value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			// Same decode, change, re-mask order as the short form, with int casts; for example, a
			// stored 100 minus 30 is stored as the masked form of 70.
			m_value = (int)CTorraLorWrapper.getXorValue(CTorraLorWrapper.getXorValue(m_value) - value);

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.nvlsu(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		private void create(bool bIsSp)
		{
			m_bIsSp = bIsSp;
			try
			{
				// Only the INT type tag differs from the short form's allocation.
				m_handle = (true == m_bIsSp) ? CTorraLorWrapper.ctsvarsp(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_INT) : CTorraLorWrapper.ctsvar(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_INT);
			}
			catch (Exception)
			{
				m_bIsExc = true;
				m_handle = 0;
			}
		}
		long m_handle;
		int m_value;

		bool m_bIsSp;
		bool m_bIsExc;
	}

	/// <summary>
	/// Long holder; getXorValue needs no cast here, so both the masked copy and the arithmetic stay
	/// in long.
	/// </summary>
	public class TorraLorLong
	{
		public TorraLorLong()
		{
			create(false);
		}

		public TorraLorLong(bool bIsSp)
		{
			create(bIsSp);
		}

		~TorraLorLong()
		{
			if (m_handle == 0)
			{
				return;
			}

			try
			{
				if (m_bIsSp)
				{
					CTorraLorWrapper.rlsvarsp(m_handle);
				}
				else
				{
					CTorraLorWrapper.rlsvar(m_handle);
				}
			}
			catch (Exception)
			{
			}

			m_handle = 0;
		}

		public long get()
		{
			if (m_handle == 0 || true == m_bIsExc)
			{
				return CTorraLorWrapper.getXorValue(m_value);
			}

			try
			{
				return (true == m_bIsSp) ? CTorraLorWrapper.getnvlsp(m_handle) : CTorraLorWrapper.getnvl(m_handle);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return CTorraLorWrapper.getXorValue(m_value);
		}

		public bool set(long value)
		{
			m_value = CTorraLorWrapper.getXorValue(value);
			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return (true == m_bIsSp) ? CTorraLorWrapper.setnvlsp(m_handle, value) : CTorraLorWrapper.setnvl(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return true;
		}

		public bool add(long value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			// Example: a stored 7 plus 3 is decoded to 7, summed to 10, and re-masked before nlvad
			// is tried.
			m_value = CTorraLorWrapper.getXorValue(CTorraLorWrapper.getXorValue(m_value) + value);

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.nvlad(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		public bool sub(long value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			m_value = CTorraLorWrapper.getXorValue(CTorraLorWrapper.getXorValue(m_value) - value);

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.nvlsu(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		private void create(bool bIsSp)
		{
			m_bIsSp = bIsSp;
			try
			{
				m_handle = (true == m_bIsSp) ? CTorraLorWrapper.ctsvarsp(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_LONG) : CTorraLorWrapper.ctsvar(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_LONG);
			}
			catch (Exception)
			{
				m_bIsExc = true;
				m_handle = 0;
			}
		}

		long m_handle;
		long m_value;

		bool m_bIsSp;
		bool m_bIsExc;
	}

	/// <summary>
	/// Float holder. Its local copy is the plain value with no getXorValue step, and it uses the
	/// f-prefixed wrapper calls.
	/// </summary>
	public class TorraLorFloat
	{
		public TorraLorFloat()
		{
			create(false);
		}

		public TorraLorFloat(bool bIsSp)
		{
			create(bIsSp);
		}

		~TorraLorFloat()
		{
			if (m_handle == 0)
			{
				return;
			}

			try
			{
				if (m_bIsSp)
				{
					CTorraLorWrapper.rlsvarsp(m_handle);
				}
				else
				{
					CTorraLorWrapper.rlsvar(m_handle);
				}
			}
			catch (Exception)
			{
			}

			m_handle = 0;
		}

		public float get()
		{
			if (m_handle == 0 || true == m_bIsExc)
			{
				return m_value;
			}

			try
			{
				return (true == m_bIsSp) ? CTorraLorWrapper.getfvlsp(m_handle) : CTorraLorWrapper.getfvl(m_handle);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return m_value;
		}

		public bool set(float value)
		{
			m_value = value;
			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return (true == m_bIsSp) ? CTorraLorWrapper.setfvlsp(m_handle, value) : CTorraLorWrapper.setfvl(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return true;
		}

		public bool add(float value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			// Plain arithmetic on the local copy, e.g. 1.5 plus 0.25 leaves 1.75, kept even if
			// fvlad then throws.
			m_value += value;

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.fvlad(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		public bool sub(float value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			m_value -= value;

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.fvlsu(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		private void create(bool bIsSp)
		{
			m_bIsSp = bIsSp;
			try
			{
				// Allocates with the FLOAT type tag; on failure, get returns the plain local copy.
				m_handle = (true == m_bIsSp) ? CTorraLorWrapper.ctsvarsp(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_FLOAT) : CTorraLorWrapper.ctsvar(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_FLOAT);
			}
			catch (Exception)
			{
				m_bIsExc = true;
				m_handle = 0;
			}
		}

		long m_handle;
		float m_value;

		bool m_bIsSp;
		bool m_bIsExc;
	}

	/// <summary>
	/// The double form of TorraLorFloat. Its local copy is likewise kept unmasked.
	/// </summary>
	public class TorraLorDouble
	{
		public TorraLorDouble()
		{
			create(false);
		}

		public TorraLorDouble(bool bIsSp)
		{
			create(bIsSp);
		}

		~TorraLorDouble()
		{
			if (m_handle == 0)
			{
				return;
			}

			try
			{
				if (m_bIsSp)
				{
					CTorraLorWrapper.rlsvarsp(m_handle);
				}
				else
				{
					CTorraLorWrapper.rlsvar(m_handle);
				}
			}
			catch (Exception)
			{
			}

			m_handle = 0;
		}

		/// <summary>
		/// Falls back to the plain local copy when there is no handle or after a throw, with no
		/// decoding step.
		/// </summary>
		public double get()
		{
			if (m_handle == 0 || true == m_bIsExc)
			{
				return m_value;
			}

			try
			{
				return (true == m_bIsSp) ? CTorraLorWrapper.getdvlsp(m_handle) : CTorraLorWrapper.getdvl(m_handle);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return m_value;
		}

		public bool set(double value)
		{
			m_value = value;
			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return (true == m_bIsSp) ? CTorraLorWrapper.setdvlsp(m_handle, value) : CTorraLorWrapper.setdvl(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}
			return true;
		}

		public bool add(double value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			// Updated before the native call so the fallback stays current; e.g. 2.0 plus 0.5
			// leaves 2.5 locally.
			m_value += value;

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.dvlad(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		public bool sub(double value)
		{
			if (true == m_bIsSp)
			{
				return false;
			}

			m_value -= value;

			if (m_handle == 0 || true == m_bIsExc)
			{
				return true;
			}

			try
			{
				return CTorraLorWrapper.dvlsu(m_handle, value);
			}
			catch (Exception)
			{
				m_bIsExc = true;
			}

			return true;
		}

		private void create(bool bIsSp)
		{
			m_bIsSp = bIsSp;
			try
			{
				// Allocates with the DOUBLE type tag; a failure here leaves every later call on
				// the local copy.
				m_handle = (true == m_bIsSp) ? CTorraLorWrapper.ctsvarsp(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_DOUBLE) : CTorraLorWrapper.ctsvar(CTorraLorWrapper.E_NMSS_SV_DATA_TYPE.NMSS_SV_DOUBLE);
			}
			catch (Exception)
			{
				m_bIsExc = true;
				m_handle = 0;
			}
		}

		long m_handle;
		double m_value;

		bool m_bIsSp;
		bool m_bIsExc;
	}
}
