namespace LANTENO
{
	using System.Net.Sockets;

	//--------------------------------------------------------------------------------------------------------------------------------
	public class LanteNoDouble
	{
		/// <summary>
		/// Value starts at 0.0 and is changed only through set, add and sub.
		/// </summary>
		double oVar;
		bool isSp;
		public LanteNoDouble(bool bIsSp = false)
		{
			oVar = 0.0d;
			isSp = bIsSp;
		}
		public double get() { return oVar; }
		public bool set(double  value) { oVar = value; return true; }
		/// <summary>
		/// When constructed with bIsSp true, add and sub leave the value unchanged and return
		/// whatever LanteNoSet.LogBreak returns; set still writes.
		/// </summary>
		public bool add(double value)
		{
			if (isSp == true)
				return LanteNoSet.LogBreak(@"LanteNoDouble : add isn't possible");
			oVar += value;
			return true;
		}
		public bool sub(double value)
		{
			if (isSp == true)
				return LanteNoSet.LogBreak(@"LanteNoDouble : sub isn't possible");
			oVar -= value;
			return true;
		}

	};
};
//LANTENO-------------------------------------------------------------------------------------------------------------
